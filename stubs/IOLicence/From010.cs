// Additions for 010 to the plain stand-in of the product's licence library: a right among several; no option, no expiry date, no update key.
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

namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Titulaire de la licence : aucun.</summary>
        public string Name { get { return ""; } }
    }
}

namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Nombre d'unités d'une option : aucune.</summary>
        public int GetOptionNb(IOLicenceOptions Option) { return 0; }

        /// <summary>Fin de validité : aucune licence, donc déjà échue.</summary>
        public System.DateTime GetExpirationDate() { return System.DateTime.MinValue; }

        /// <summary>Clé publique qui signe les mises à jour : aucune (aucune mise à jour n'est acceptée).</summary>
        public static System.Security.Cryptography.RSACryptoServiceProvider VEGAPublicKey { get { return null; } }
    }
}
