/*
 * Exposes ApiEssai through the service's HTTP API and checks it end to end. The test adds a
 * profile without rights, starts a RepDaemon on two free ports and calls ApiEssai's methods with
 * Get. Get carries optional Basic credentials and an Accept header, and it returns the status code
 * even on error responses. The checks cover XML and JSON answers, a missing parameter, the admin
 * policy's 401 and 403 answers, the documentation page and CORS headers. A separate test feeds the
 * policy parser valid and malformed texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RepDaemon;
using WebServiceCore.API;
using WebServiceCore.SecurityPolicy.Parser;
using Xunit;

namespace Tests.WebServiceCore
{
    /// <summary>API publiée par un plug-in : trouvée par le service dans les assemblies chargées.</summary>
    public class ApiEssai : IPHCAPI
    {
        /// <summary>
        /// Field names become the XML element names and JSON keys that the test asserts, such as
        /// Utilisateur and Numero.
        /// </summary>
        public class Profil { public string Utilisateur; public long Numero; }

        /// <summary>
        /// utilisateur comes from the query string; without it the call answers 500 and names the
        /// parameter, as the test checks.
        /// </summary>
        [PHCAPI]
        public Profil[] Profils(HttpComponentAPIManager api, string utilisateur)
        {
            // The connection is returned by Delock in the finally block, even when the query
            // throws.
            IDbConnection c = api.Service.SqlPool.GetConnection(new TemplateObjet.ProgressTraitment());
            try
            {
                IDbCommand cmd = global::RepGestionBase.Replication.Instruction._Command(c, "SELECT utilisateur, no_profil FROM profil WHERE utilisateur = @p0", utilisateur);
                var l = new List<Profil>();
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read()) l.Add(new Profil { Utilisateur = r.GetString(0), Numero = r.GetInt64(1) });
                // An empty array when no profile has that user name.
                return l.ToArray();
            }
            finally { api.Service.SqlPool.Delock(c); }
        }

        /// <summary>
        /// The "admin" policy makes anonymous calls and bad passwords answer 401, and a profile
        /// without rights answer 403.
        /// </summary>
        [PHCAPI("admin")]
        public Profil[] Administration() { return new Profil[0]; }
    }

    // PostgreSQL of .ci/setup-db.sh (profile admin/admin); a profile without rights is added for the refusal.
    [Collection("service")]
    public class WebServiceCoreJobs
    {
        /// <summary>
        /// Binds port 0 so the system picks a free port, reads it, then releases it for the
        /// service.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        static HttpStatusCode Get(string url, out string body, string user = null, string accept = null)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            // user is passed as "name:password", for example "vendeur:vendeur", and is
            // Base64-encoded from UTF-8.
            if (user != null) req.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user));
            if (accept != null) req.Accept = accept;
            HttpWebResponse rep;
            try { rep = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) { rep = (HttpWebResponse)e.Response; }
            using (rep) using (var r = new StreamReader(rep.GetResponseStream())) { body = r.ReadToEnd(); return rep.StatusCode; }
        }

        [Fact]
        public void Api_AnswersXmlAndJson_AndRefusesPolicy()
        {
            using (var c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=rensaren;Username=rensaren;Password=rensaren"))
            {
                c.Open();
                // HAVING NOT EXISTS makes the SELECT return no row once 'vendeur' exists, so
                // repeated runs insert it only once; its number is the highest no_profil plus 1.
                new Npgsql.NpgsqlCommand("INSERT INTO profil (no_profil, utilisateur, password, rights, no_magasin) SELECT MAX(no_profil) + 1, 'vendeur', '_' || upper(md5('vendeur')), '', 16385 FROM profil HAVING NOT EXISTS (SELECT 1 FROM profil WHERE utilisateur = 'vendeur')", c).ExecuteNonQuery();
            }
            int http = FreePort();
            // The two ports are the service's listening port and its HTTP port; only the HTTP port
            // is called.
            var service = new RepDaemon.RepDaemon("", new RepConfig { ListenPort = (uint)FreePort(), HttpPort = http, SGBDPassword = "rensaren" });
            service.Start();
            try
            {
                // The method name is appended after the trailing dot.
                string url = "http://127.0.0.1:" + http + "/core/api/ApiEssai.", body;
                Assert.Equal(HttpStatusCode.OK, Get(url + "Profils?utilisateur=admin", out body));
                Assert.Contains("<Utilisateur>admin</Utilisateur>", body);
                Assert.Contains("<Numero>16385</Numero>", body);
                Assert.Equal(HttpStatusCode.OK, Get(url + "Profils?utilisateur=admin", out body, accept: "application/json"));
                Assert.Equal("[{\"Utilisateur\":\"admin\",\"Numero\":16385}]", body);
                Assert.Equal(HttpStatusCode.InternalServerError, Get(url + "Profils?output=json", out body));
                Assert.Contains("utilisateur", body);

                Assert.Equal(HttpStatusCode.Unauthorized, Get(url + "Administration", out body));
                Assert.Equal(HttpStatusCode.Unauthorized, Get(url + "Administration", out body, "vendeur:faux"));
                Assert.Equal(HttpStatusCode.Forbidden, Get(url + "Administration", out body, "vendeur:vendeur"));
                // ?doc answers without credentials, even for the admin method.
                Assert.Equal(HttpStatusCode.OK, Get(url + "Administration?doc", out body));
                Assert.Contains("administrateur du système", body);

                // CORS : un autre site n'a que l'accès anonyme, l'origine du service elle-même garde ses identifiants
                foreach (string origine in new[] { "http://ailleurs.example", "http://127.0.0.1:" + http })
                {
                    var req = (HttpWebRequest)WebRequest.Create(url + "Profils?utilisateur=admin");
                    req.Headers["Origin"] = origine;
                    using (var rep = (HttpWebResponse)req.GetResponse())
                    {
                        // Only the service's own origin ends with its port; it gets its origin
                        // echoed and credentials allowed, while any other origin gets "*".
                        bool memeOrigine = origine.EndsWith(":" + http);
                        Assert.Equal(memeOrigine ? origine : "*", rep.Headers["Access-Control-Allow-Origin"]);
                        Assert.Equal(memeOrigine ? "true" : null, rep.Headers["Access-Control-Allow-Credentials"]);
                    }
                }
            }
            finally { service.Close(); }
        }

        [Fact]
        public void PolicyParser_RejectsBadTexts()
        {
            var p = new Parser();
            // Empty text gives no policy, null, rather than an error.
            Assert.Null(p.Parse(""));
            Assert.NotNull(p.Parse("id & (admin | repservice)"));
            // Assert.Throws requires exactly Exception for a call syntax, a leading operator and
            // an unknown name.
            Assert.Throws<Exception>(() => p.Parse("admin(id)"));
            Assert.Throws<Exception>(() => p.Parse("& admin"));
            Assert.Throws<Exception>(() => p.Parse("inconnu"));
        }
    }
}
