// Additions for 020_norteRo (restocking task) to the replacement of the product's RepCommon library (not in this repository): an internal number as shown to users.
namespace RepCommon
{
    public static partial class NoInterneExtensions
    {
        /// <summary>Numéro interne affiché « réplicateur-compteur » (16386 : « 2-1 ») ; le texte tel quel s'il n'est pas un numéro.</summary>
        public static string FormatNoInterne(this string No)
        {
            long N;
            return long.TryParse(No, out N) ? (N & 16383) + "-" + (N >> 14) : No;
        }
    }
}
