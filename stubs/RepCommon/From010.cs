// Additions for 010 to the replacement of the product's RepCommon library: the licence token a station works under (none here: the licence stand-in gives no token), a profile image read from base64.
namespace RepCommon.Licences
{
    /// <summary>Jeton de licence d'un poste : code de caisse, genre, jeton d'origine.</summary>
    public partial class Token
    {
        public string CodeCaisse = "";
        public string Kind = "";
        public Token OriginalToken;
    }
}

namespace RepCommon
{
    public static partial class StringSQL
    {
        /// <summary>Image lue de son texte base64 (colonne d'image de la base).</summary>
        public static System.Drawing.Image ImgFromBase64(string Base64)
        {
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.Convert.FromBase64String(Base64)));
        }
    }
}
