// Replaces the embedded HTTP server library this repository does not hold: a small HTTP server on HttpListener.
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net;
using System.Threading;
using EmbeddedHttpServer.Core;
using EmbeddedHttpServer.Sessions;
using logger;

namespace EmbeddedHttpServer
{
    /// <summary>Chemin par lequel la requête est arrivée</summary>
    public enum LinkType
    {
        [Description("Local")] Local,
        [Description("Anonyme")] Anonymous,
        [Description("Boucle locale")] Loop,
        [Description("Boucle locale SSL")] LoopSSL,
        [Description("Réseau")] Network,
        [Description("Réseau SSL")] NetworkSSL
    }

    /// <summary>Serveur HTTP : une ressource par chemin, une session par cookie</summary>
    public partial class HttpServer : IDisposable
    {
        public const string SessionCookie = "EHSID";
        public readonly ULog Logs;
        private readonly ConcurrentDictionary<string, HttpResource> _Resources = new ConcurrentDictionary<string, HttpResource>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, HttpSession> _Sessions = new ConcurrentDictionary<string, HttpSession>();
        private HttpListener _Listener;

        public int Port { get; private set; }

        public HttpServer(ULog logs)
        {
            Logs = logs ?? ULog.AppLog.CreateLogOperation("http");
        }

        public void AddResource(HttpResource resource)
        {
            _Resources[resource.Path] = resource;
        }

        /// <summary>Ecoute sur l'adresse et le port donnés (127.0.0.1 par défaut)</summary>
        public void Start(int port, string host = "127.0.0.1")
        {
            Port = port;
            _Listener = new HttpListener();
            _Listener.Prefixes.Add("http://" + host + ":" + port + "/");
            _Listener.Start();
            new Thread(() => {
                while (_Listener != null && _Listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _Listener.GetContext(); }
                    catch { break; }
                    ThreadPool.QueueUserWorkItem(o => Process(ctx));
                }
            }) { IsBackground = true, Name = "http" }.Start();
        }

        public void Stop()
        {
            var l = _Listener;
            _Listener = null;
            if (l != null) l.Close();
        }

        public void Dispose() { Stop(); }

        public HttpSession GetSession(string id)
        {
            HttpSession s;
            if (id != null && _Sessions.TryGetValue(id, out s)) return s;
            return null;
        }

        /// <summary>Ouvre une session pour le client de la réponse (cookie posé sur cette réponse)</summary>
        public HttpSession CreateSession(HttpResponse response)
        {
            var s = new HttpSession(Guid.NewGuid().ToString("N"));
            _Sessions[s.Id] = s;
            response.AddMiscHeader("Set-Cookie: " + SessionCookie + "=" + s.Id + "; Path=/; HttpOnly");
            response.Request.Session = s;
            return s;
        }

        private void Process(HttpListenerContext ctx)
        {
            var request = new HttpRequest(this, ctx.Request);
            var response = new HttpResponse(request, ctx.Response);
            try
            {
                HttpResource res;
                if (_Resources.TryGetValue(request.URI.AbsolutePath, out res))
                    res.Process(response);
                else
                    response.DoHttpError(HttpStatusCode.NotFound);
            }
            catch (Exception e)
            {
                request.Logs.Error(e);
                response.DiscardBuffer();
                response.BuildExceptionPage(e);
            }
            finally
            {
                response.Send();
            }
        }
    }
}
