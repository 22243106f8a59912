// Additions for 014 to the replacement of the product's RepCommon library (not in this repository): the code of an internal number, as printed under its barcode.
namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
        /// <summary>Code d'un numéro interne : ses chiffres.</summary>
        public static string RetourCode(long No) { return No.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }
}
