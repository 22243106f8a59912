// Addition for 018 to the stand-in for the product's IOLicence library: no licence, so no passphrase either.
namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Phrase secrète de la licence : aucune.</summary>
        public string Passphrase { get { return ""; } }
    }
}
