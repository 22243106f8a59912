// Stands in for the Gecko browser engine's control, which is not rebuilt: fetches the page over HTTP, no rendering.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Gecko.Events;
using Gecko.IO;

namespace Gecko
{
    [Flags]
    public enum GeckoLoadFlags { None = 0 }

    public partial class GeckoWebBrowser : Control
    {
        public event EventHandler<GeckoNavigatingEventArgs> Navigating;
        public event EventHandler<GeckoNavigatedEventArgs> Navigated;
        /// <summary>
        /// This stub never raises this event, since it loads no frames.
        /// </summary>
        public event EventHandler<GeckoNavigatingEventArgs> FrameNavigating;
        public event EventHandler<GeckoDocumentCompletedEventArgs> DocumentCompleted;
        public event EventHandler DocumentTitleChanged;
        public event EventHandler<DomMouseEventArgs> DomMouseScroll;
        public event EventHandler<GeckoNavigationErrorEventArgs> NavigationError;
        public event EventHandler<GeckoNSSErrorEventArgs> NSSError;

        /// <summary>
        /// This value is only stored, because this stub shows no page and no menu.
        /// </summary>
        public bool NoDefaultContextMenu { get; set; }
        public GeckoDocument Document { get; private set; }
        public string DocumentTitle { get { return Document == null ? "" : Document.Title; } }

        public void Navigate(string url)
        {
            Navigate(url, GeckoLoadFlags.None, null, null);
        }

        public void Navigate(string url, GeckoLoadFlags loadFlags, string referrer, MimeInputStream postData)
        {
            // Unlike the engine, which loads in the background and raises its events later, this
            // stub fetches the page and raises every event before Navigate returns, and it ignores
            // loadFlags.
            Uri uri = new Uri(url);
            GeckoNavigatingEventArgs navigating = new GeckoNavigatingEventArgs(uri);
            Navigating?.Invoke(this, navigating);
            if (navigating.Cancel)
                return;

            string oldTitle = DocumentTitle;
            System.Security.Cryptography.X509Certificates.X509Certificate certificate = null;
            try
            {
                // about: pages (about:blank) are the engine's own empty page: nothing to fetch.
                if (uri.Scheme == "about")
                    Document = new GeckoDocument("");
                else
                {
                    WebRequest request = WebRequest.Create(uri);
                    HttpWebRequest http = request as HttpWebRequest;
                    if (http != null)
                    {
                        http.CookieContainer = CookieManager.Container;
                        if (referrer != null)
                            http.Referer = referrer;
                        http.ServerCertificateValidationCallback = (s, cert, chain, errors) =>
                        {
                            certificate = cert;
                            return errors == System.Net.Security.SslPolicyErrors.None || CertOverrideService.GetService().HasOverride(uri, cert);
                        };
                    }
                    if (postData != null)
                    {
                        request.Method = "POST";
                        foreach (var header in postData.Headers)
                        {
                            if (header.Key == "Content-Type")
                                request.ContentType = header.Value;
                            else
                                request.Headers[header.Key] = header.Value;
                        }
                        byte[] body = Encoding.UTF8.GetBytes(postData.Data ?? "");
                        using (Stream stream = request.GetRequestStream())
                            stream.Write(body, 0, body.Length);
                    }
                    // This stub always decodes the body as UTF-8, while a browser honours the
                    // charset that the response or the page declares.
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        Document = new GeckoDocument(reader.ReadToEnd());
                }
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.TrustFailure || e.Status == WebExceptionStatus.SecureChannelFailure)
                    NSSError?.Invoke(this, new GeckoNSSErrorEventArgs(uri, new Certificates.Certificate(certificate)));
                else
                    NavigationError?.Invoke(this, new GeckoNavigationErrorEventArgs(uri, e));
                return;
            }

            Navigated?.Invoke(this, new GeckoNavigatedEventArgs(uri));
            if (DocumentTitle != oldTitle)
                DocumentTitleChanged?.Invoke(this, EventArgs.Empty);
            DocumentCompleted?.Invoke(this, new GeckoDocumentCompletedEventArgs(uri));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            DomMouseEventArgs dom = new DomMouseEventArgs((ModifierKeys & Keys.Control) != 0);
            DomMouseScroll?.Invoke(this, dom);
            if (!dom.Handled)
                base.OnMouseWheel(e);
        }
    }
}
