// Replaces the embedded HTTP server library this repository does not hold: its URL and HTML encoding helpers (System.Web.dll not needed).
using System.Collections.Specialized;
using System.Net;

namespace System.Web
{
    public static partial class HttpUtility
    {
        public static string UrlEncode(string str) { return WebUtility.UrlEncode(str); }

        public static string HtmlEncode(string str) { return WebUtility.HtmlEncode(str); }

        /// <summary>Paires nom=valeur d'une chaîne de requête ("?" de tête ignoré)</summary>
        public static NameValueCollection ParseQueryString(string query)
        {
            NameValueCollection r = new NameValueCollection();
            foreach (string p in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = p.IndexOf('=');
                r.Add(WebUtility.UrlDecode(i < 0 ? p : p.Substring(0, i)), i < 0 ? "" : WebUtility.UrlDecode(p.Substring(i + 1)));
            }
            return r;
        }
    }
}
