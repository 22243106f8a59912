// Additions for 012 to the replacement of the product's LoadResources library (not in this repository): a text formatted with a given number format.
namespace LoadResources
{
    public static partial class LoadPack
    {
        public static string StringFormat(System.IFormatProvider Format, string format, params object[] args) { return string.Format(Format, Translate(format), args); }
    }
}
