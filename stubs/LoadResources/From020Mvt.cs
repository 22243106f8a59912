// Additions for 020_norteRo's movements to the stand-in for the product's LoadResources library (not in this repository): the formatting extension method.
namespace LoadResources
{
    public static partial class LoadPackExtensions
    {
        /// <summary>Texte traduit puis formaté (LoadPack.StringFormat) écrit comme « texte {0} ».StringFormat(valeur).</summary>
        public static string StringFormat(this string format, params object[] args) { return LoadPack.StringFormat(format, args); }
    }
}
