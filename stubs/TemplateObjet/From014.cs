// Additions for 014 to the replacement of the product's TemplateObjet library (not in this repository): text helpers of the print preparations.
namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Texte coupé à Longueur caractères, le dernier remplacé par « … » s'il est coupé.</summary>
        public static string TruncateWithGlyph(string Texte, int Longueur)
        {
            Texte = Texte ?? "";
            return Texte.Length <= Longueur ? Texte : Texte.Substring(0, Longueur - 1) + "…";
        }

        /// <summary>Texte sur exactement Longueur caractères : complété d'espaces à droite, ou coupé.</summary>
        public static string PadRight(string Texte, int Longueur) { return (Texte ?? "").PadRight(Longueur).Substring(0, Longueur); }

        /// <summary>Texte sur exactement Longueur caractères : complété d'espaces à gauche, ou coupé.</summary>
        public static string PadLeft(string Texte, int Longueur) { return (Texte ?? "").PadLeft(Longueur).Substring(0, Longueur); }
    }

    public static partial class FormatStringExtensions
    {
        /// <summary>Texte brut mis en HTML : caractères protégés, retours à la ligne en &lt;br/&gt;.</summary>
        public static string Transform2HTML(this string Texte)
        {
            return System.Net.WebUtility.HtmlEncode(Texte ?? "").Replace("\r\n", "\n").Replace("\n", "<br/>");
        }
    }
}
