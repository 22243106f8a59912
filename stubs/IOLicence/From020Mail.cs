// Additions for 020_norteRo (Fidelisa import task) to the replacement of the product's IOLicence library (not in this repository): the MD5 digest in hexadecimal.
namespace IOLicence
{
    public static partial class Md5Hash
    {
        /// <summary>Empreinte MD5 des données, en hexadécimal majuscule (comme les mots de passe de profil).</summary>
        public static string HexaHash(byte[] Data)
        {
            using (System.Security.Cryptography.MD5 M = System.Security.Cryptography.MD5.Create())
                return System.BitConverter.ToString(M.ComputeHash(Data)).Replace("-", "");
        }
    }
}
