// Additions for 020_norteRo (vouchers) to the stand-in for the product's LoadResources library (not in this repository): formatting in a given culture.
namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Texte formaté dans la culture Culture.</summary>
        public static string StringLangFormat(System.Globalization.CultureInfo Culture, string Format, params object[] Args) { return string.Format(Culture, Format, Args); }
    }
}
