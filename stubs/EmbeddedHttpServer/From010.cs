// Additions for 010 to the replacement of the embedded HTTP server library: URL decoding.
namespace System.Web
{
    public static partial class HttpUtility
    {
        public static string UrlDecode(string str) { return System.Net.WebUtility.UrlDecode(str); }
    }
}
