// Additions for 020_norteRo to the stand-in for the product's LoadResources library (not in this repository): the text extension method.
namespace LoadResources
{
    public static partial class LoadPackExtensions
    {
        /// <summary>Texte traduit (LoadPack.Translate) écrit comme « texte ».Translate().</summary>
        public static string Translate(this string text) { return LoadPack.Translate(text); }
    }
}
