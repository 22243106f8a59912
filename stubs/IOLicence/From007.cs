// Addition for 007 to the plain stand-in of the product's licence library: no licence holds the specifics asked for (Colissimo).
namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Aucune option : la licence ne contient aucun des éléments demandés.</summary>
        public bool ContainsAllSpecifics(string[] Specifics) { return false; }
    }
}
