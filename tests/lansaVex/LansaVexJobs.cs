/*
 * Checks that the TacheSplio cron plug-in loads but is withheld once plug-in entries are filtered
 * by a fresh daemon's licence. It then runs the task directly against a loopback HTTPS server,
 * Crm, built inside the test. Crm records each request that carries the expected Basic
 * credentials, answers every GET with 404 and echoes other bodies with 200. The process-wide
 * certificate callback is swapped to accept only Crm's self-signed certificate, and it is restored
 * in a finally block. The test then asserts that the task looked the store up by its code and
 * posted it with an extid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using global::PlugIns;
using global::piu_Systeme.Utilitaire;
using global::RepGestionBase;
using global::TemplateObjet;
using Tests.RepGestionBase;
using Xunit;

namespace Tests.lansaVex
{
    /// <summary>Job of 006: the CRM export cron task (TacheSplio) is a licensed feature; with no licence the service does not run it.</summary>
    public class LansaVexJobs
    {
        /// <summary>Stand-in of the CRM's REST API on loopback (HTTPS, Basic sign-in): no store is known (404), a posted one is kept.</summary>
        class Crm : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system pick a free port, and Port reads it back from
            /// LocalEndpoint.
            /// </summary>
            readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// This certificate is generated per instance, and its hash (Empreinte) is the only one
            /// the test's validation callback accepts.
            /// </summary>
            readonly X509Certificate2 _Certificat;
            /// <summary>
            /// The server thread and the test both touch this list, so both lock it. Each entry is
            /// the request line, a space, then the body, for example "POST /api/... HTTP/1.1
            /// {...}".
            /// </summary>
            public readonly List<string> Requetes = new List<string>();
            public int Port { get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; } }
            public string Empreinte { get { return _Certificat.GetCertHashString(); } }

            public Crm()
            {
                // A fresh temporary folder per instance keeps openssl's fixed file names (k.pem,
                // c.pem, c.pfx) from colliding between runs.
                string d = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(d);
                Openssl("req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -subj /CN=127.0.0.1 -days 1", d);
                // Packs the key and certificate into c.pfx with password "crm", the same password
                // used to load it on the next line.
                Openssl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -in c.pem -inkey k.pem -out c.pfx -passout pass:crm", d);
                _Certificat = new X509Certificate2(Path.Combine(d, "c.pfx"), "crm");
                // The listener must be started before the thread calls AcceptTcpClient.
                _Listener.Start();
                // A background thread does not keep the test process alive after the run.
                new Thread(Servir) { IsBackground = true }.Start();
            }

            static void Openssl(string args, string dir)
            {
                // Standard error is redirected and read to the end before WaitForExit, so the
                // child cannot block on a full pipe. The exit code is not read; a failed openssl
                // run surfaces when c.pfx is loaded.
                Process p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }

            void Servir()
            {
                while (true)
                {
                    TcpClient c;
                    // Once Dispose stops the listener, AcceptTcpClient throws and the serving
                    // thread ends.
                    try { c = _Listener.AcceptTcpClient(); } catch { return; }
                    // Serves one request per connection. Any exception, whether in the handshake,
                    // a bad header or parsing, drops only that connection.
                    try
                    {
                        using (c)
                        using (SslStream s = new SslStream(c.GetStream()))
                        {
                            s.AuthenticateAsServer(_Certificat);
                            StringBuilder entete = new StringBuilder();
                            // Reads the header one byte at a time until the blank line that ends
                            // it, so no body byte is consumed. If the stream ends first, the
                            // partial header is kept.
                            while (!entete.ToString().EndsWith("\r\n\r\n")) { int b = s.ReadByte(); if (b < 0) break; entete.Append((char)b); }
                            // The first header line is the request line, for example "GET
                            // /api/store/123 HTTP/1.1".
                            string h = entete.ToString(), ligne = h.Split('\r')[0];
                            int taille = 0;
                            foreach (string l in h.Split(new[] { "\r\n" }, StringSplitOptions.None))
                            {
                                // Substring(15) skips the 15 characters of "Content-Length:", so
                                // "Content-Length: 42" gives 42. With no such header the body
                                // length stays 0.
                                if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) taille = int.Parse(l.Substring(15).Trim());
                                // Sends an interim 100 Continue, so a client that waits for it
                                // goes on to send the body read below.
                                if (l.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase)) Ecrire(s, "HTTP/1.1 100 Continue\r\n\r\n");
                            }
                            byte[] corps = new byte[taille];
                            // Read may return fewer bytes than asked for, so the loop keeps
                            // reading until taille bytes are in.
                            for (int lu = 0; lu < taille;) lu += s.Read(corps, lu, taille - lu);
                            string reponse;
                            // The header must hold the exact Basic value for univers:cle, the
                            // Univers and CleAPI the test passes. Otherwise the reply is 401 with
                            // a challenge and nothing is recorded.
                            if (h.IndexOf("Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("univers:cle")), StringComparison.OrdinalIgnoreCase) < 0)
                                reponse = Reponse("401 Unauthorized", "WWW-Authenticate: Basic realm=\"crm\"\r\n", "{\"code\":\"401\"}");
                            else
                            {
                                lock (Requetes) Requetes.Add(ligne + " " + Encoding.UTF8.GetString(corps));
                                // Any GET gets 404, so no store is ever found. Every other method
                                // gets 200 with its own body echoed back.
                                reponse = ligne.StartsWith("GET") ? Reponse("404 Not Found", "", "{\"code\":\"404\"}") : Reponse("200 OK", "", Encoding.UTF8.GetString(corps));
                            }
                            Ecrire(s, reponse);
                        }
                    }
                    catch (Exception) { }
                }
            }

            static string Reponse(string etat, string entetes, string corps)
            {
                // Content-Length counts UTF-8 bytes, not characters. Connection: close matches the
                // one-request-per-connection loop.
                return "HTTP/1.1 " + etat + "\r\n" + entetes + "Content-Type: application/json\r\nContent-Length: " + Encoding.UTF8.GetByteCount(corps) + "\r\nConnection: close\r\n\r\n" + corps;
            }

            static void Ecrire(Stream s, string texte) { byte[] b = Encoding.UTF8.GetBytes(texte); s.Write(b, 0, b.Length); s.Flush(); }

            public void Dispose() { _Listener.Stop(); }
        }

        [Fact]
        public void SplioTaskNeedsTheLicence_BehindItSendsTheStoreToTheCrm()
        {
            PluginManager Manager = new PluginManager();
            Manager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", true, null, true);
            // Searches all entries without a licence filter, so the NotNull assertion proves the
            // plug-in itself loaded.
            PluginEntry Entree = Manager.GetAllEntries().Find(e => e is PluginCronTache && e.PlugType == typeof(global::lansaVex.TacheSplio));
            Assert.NotNull(Entree);
            ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
            // The same entry must be absent from the list filtered by the daemon's licence.
            Assert.Empty(Manager.GetEntriesByType(typeof(PluginCronTache), Daemon.Licence).FindAll(e => e == Entree));

            // Behind that check: the task run as the service would run it, its DSN pointing at the stand-in on this machine.
            using (Crm crm = new Crm())
            {
                // Stays null if Lancer throws; the finally block still restores the callback
                // before the exception leaves the test.
                CronTache.CronTacheRunOutArgs Sortie = null;
                // ServerCertificateValidationCallback is process-wide, so the previous one is kept
                // and put back in the finally block.
                RemoteCertificateValidationCallback avant = ServicePointManager.ServerCertificateValidationCallback;
                // Accepts a certificate only when its hash equals Crm's, whatever its name or
                // chain.
                ServicePointManager.ServerCertificateValidationCallback = (o, c, ch, e) => c.GetCertHashString() == crm.Empreinte;
                try
                {
                    // The DSN has no scheme; the requests recorded by Crm arrive on paths under
                    // /api/.
                    global::lansaVex.CronArgsSplio Args = new global::lansaVex.CronArgsSplio { DSN = "127.0.0.1:" + crm.Port + "/api/", Univers = "univers", CleAPI = "cle" };
                    Args.ListMagasin.Add("16385");
                    // Removes internaldatas rows whose data_name starts with splio_ so that
                    // nothing kept by earlier runs affects this one.
                    Db.Scalar("DELETE FROM internaldatas WHERE data_name LIKE 'splio_%'");
                    using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(new ProgressTraitment(logger.ULog.AppLog), Daemon.CreateEnvironment()))
                        Sortie = ((CronTache)Activator.CreateInstance(Entree.PlugType)).Lancer(Ctx, Args.ToXml());
                }
                finally { ServicePointManager.ServerCertificateValidationCallback = avant; }
                // The store's code is read from the base because the assertions below expect it in
                // both the GET path and the posted body.
                string code = Convert.ToString(Db.Scalar("SELECT code_magasin FROM magasin WHERE no_magasin = 16385"));
                // Locked because the server thread writes to the same list.
                lock (crm.Requetes)
                {
                    // The trailing space pins the whole path segment, so code 12 does not match
                    // /api/store/123. On failure, the message shows the task's output and every
                    // recorded request.
                    Assert.True(crm.Requetes.Exists(r => r.StartsWith("GET /api/store/" + code + " ")), Sortie.Message + " | " + string.Join(" | ", crm.Requetes));
                    // Looks for a POST under /api/ whose request line contains "store HTTP",
                    // meaning the path ends in store, and whose JSON body holds the store's code
                    // as extid.
                    Assert.True(crm.Requetes.Exists(r => r.StartsWith("POST /api/") && r.Contains("store HTTP") && r.Contains("\"extid\":\"" + code + "\"")), Sortie.Message + " | " + string.Join(" | ", crm.Requetes));
                }
            }
        }
    }
}
