// Additions for 010 to the plain stand-in of the product's licence library: a right among several.
namespace IOLicence
{
    public partial class Rights
    {
        /// <summary>Vrai si le profil a au moins un des droits.</summary>
        public bool ContainsAtLeastOne(params CSTRights[] Droits)
        {
            foreach (CSTRights D in Droits) if (_Droits.Contains(D)) return true;
            return false;
        }
    }
}
