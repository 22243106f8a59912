// Additions for 020_norteRo's movements to the plain stand-in of the product's licence library: options are never held (no licence).
namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Aucune licence : elle ne porte aucune des options demandées.</summary>
        public bool ContainsAll(params IOLicenceOptions[] Options) { return Options.Length == 0; }
    }
}
