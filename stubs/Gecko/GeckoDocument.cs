// Stands in for the Gecko browser engine's DOM, which is not rebuilt: title and elements read from the HTML text.
using System.Text.RegularExpressions;
using System.Web;

namespace Gecko
{
    public partial class GeckoDocument
    {
        private readonly string _Html;

        public GeckoDocument(string html)
        {
            _Html = html;
            Match title = Regex.Match(html, @"<title[^>]*>(.*?)</title\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Title = title.Success ? HttpUtility.HtmlDecode(title.Groups[1].Value.Trim()) : "";
        }

        public string Title { get; set; }

        public GeckoElement GetElementById(string id)
        {
            // Unlike a parsed DOM, the first closing tag with the same name ends the match, so an
            // element nested inside one of its own kind is cut short.
            Match element = Regex.Match(_Html, @"<(\w+)\b[^>]*\sid\s*=\s*[""']?" + Regex.Escape(id) + @"(?=[""'\s/>])[^>]*>(.*?)</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return element.Success ? new GeckoHtmlElement(element.Groups[2].Value) : null;
        }
    }

    public partial class GeckoElement
    {
    }

    public partial class GeckoHtmlElement : GeckoElement
    {
        public GeckoHtmlElement(string innerHtml)
        {
            InnerHtml = innerHtml;
        }

        public string InnerHtml { get; set; }
    }
}
