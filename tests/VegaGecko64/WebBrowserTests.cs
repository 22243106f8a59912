/*
 * Tests the browser control against a small HTTP server on loopback that each test instance starts
 * and Dispose closes. A background thread answers every request with a page whose title is the
 * HTTP method, the request body and the SESSION_ID cookie value, joined by spaces, so a test reads
 * what the browser sent from DocumentTitle. A request counter lets a test prove that nothing
 * reached the server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests.VegaGecko64
{
    public class WebBrowserTests : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly string _Url;
        /// <summary>
        /// Incremented with Interlocked on the serving thread and read by the test thread.
        /// </summary>
        private int _Requests;

        // A small page on loopback: its title tells what the request carried (method, body, SESSION_ID cookie).
        public WebBrowserTests()
        {
            // Port 0 makes the OS pick a free loopback port; the TcpListener is stopped at once so
            // HttpListener can bind that same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _Url = "http://127.0.0.1:" + port + "/page";
            _Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _Listener.Start();
            // A background thread, so a serving loop still blocked in GetContext does not keep the
            // test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose has closed the listener; returning here is how
                // the serving thread ends.
                try { context = _Listener.GetContext(); } catch { return; }
                Interlocked.Increment(ref _Requests);
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Cookie session = context.Request.Cookies["SESSION_ID"];
                // A GET with no body and no cookie gives the title "GET" followed by two spaces; a
                // POST of "a=1" with cookie "abc" gives "POST a=1 abc".
                string html = "<html><head><title>" + context.Request.HttpMethod + " " + body + " " + (session == null ? "" : session.Value)
                    + "</title></head><body></body></html>";
                byte[] bytes = Encoding.UTF8.GetBytes(html);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _Listener.Close();
        }

        [Fact]
        public void NavigatesAndReportsTheTitle_PostsWithTheCookie()
        {
            using (var browser = new global::VegaGecko64.WebBrowser())
            {
                string titleSeen = null;
                browser.DocumentTitleChanged += (s, e) => titleSeen = browser.DocumentTitle;

                browser.Navigate(_Url);
                // Trim removes the two trailing spaces left by the empty body and the missing
                // cookie; the check relies on Navigate having raised DocumentTitleChanged before
                // it returns.
                Assert.Equal("GET", titleSeen.Trim());

                global::VegaGecko64.WebBrowser.Cookie("127.0.0.1", "abc");
                browser.Navigate(_Url, "a=1");
                Assert.Equal("POST a=1 abc", browser.DocumentTitle);
            }
        }

        [Fact]
        public void CancelledNavigationFetchesNothing()
        {
            using (var browser = new global::VegaGecko64.WebBrowser())
            {
                browser.Navigating += (s, e) => e.Cancel = true;
                browser.Navigate(_Url);
                // Cancelling in Navigating must stop the request before it is sent: the counter
                // stays 0 and no document is loaded.
                Assert.Equal(0, _Requests);
                Assert.Null(browser.Document);
            }
        }
    }
}
