// Replaces the replication service this repository does not hold: a stand-in for one site (no other sites to replicate to).
using System;
using System.Data;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using EmbeddedHttpServer;
using IOLicence;
using LoadResources;
using logger;
using NetworkLayer.Comm;
using RepClient.Utilitaires;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using WebServiceCore.API;
using WebServiceCore.SecurityPolicy;

namespace RepDaemon
{
    /// <summary>
    /// Service d'un site : réserve de connexions PostgreSQL, écoute VNW des clients (identification sur profil, lectures,
    /// listes d'instructions passées au moteur de 022), API HTTP de 023, tâches planifiées des plug-ins.
    /// </summary>
    public partial class RepDaemon : ReplicationDaemon
    {
        public static UpdateParams.ExecutingMethod _ExecutingMethod;
        /// <summary>Dossier du fichier de configuration par défaut</summary>
        public static string _ConfPath = "/etc/rensaren/";

        public readonly string ConfPath;
        public readonly RepConfig RepConfig;
        public readonly ULogSystem LogSystem = new ULogSystem();
        public readonly ULog Logs;
        public readonly ProgressTraitment MainTraitment;
        public bool AutoAcceptCertificateValidating;
        public bool StartByAnUpdate;

        private readonly VNWDaemon _Listener;
        private HttpServer _HttpServer;
        private readonly ManualResetEvent _Closed = new ManualResetEvent(false);

        public bool UltraDebugLog
        {
            get { return _Listener.UltraDebugLog; }
            set { _Listener.UltraDebugLog = value; }
        }

        public RepDaemon(string confPath, RepConfig conf)
        {
            ConfPath = confPath;
            RepConfig = conf;
            Config.ListenPort = conf.ListenPort;
            Config.RemoteConfiguration = conf.RemoteConfiguration;
            if (!string.IsNullOrEmpty(conf.LogFile)) LogSystem.Init(conf.LogFile, LogLevel.Info);
            Logs = new ULog(LogSystem, "repd", null);
            MainTraitment = new ProgressTraitment(Logs);
            _Listener = new VNWDaemon(Logs.CreateLogOperation("vnwd"));
            _Listener.CreateContext += (VNWDaemon d, out object ctx) => ctx = new RepSlotContext();
            _Listener.Queries.Add(new IVNWQuery[] { new RepQueryLogin(this), new RepQuerySql(this), new RepQuerySendOps(this), new RepQueryUserOk(this), new RepQueryPing(this), new RepQueryLogs(this), new RepQueryCronLaunch(this), new RepQueryInfos(this), new RepQueryImportSchema(this) }, false);
        }

        public void DebugMode() { LogSystem.MinLevel = LogLevel.Debug; }

        /// <summary>Ouvre la base, l'écoute des clients, les plug-ins, l'API HTTP et les tâches planifiées</summary>
        public void Start()
        {
            using (Logs.Do("Démarrage du service {0}", RepConfig.Nom))
            {
                SqlPool = new SqlConnectionsPool(RepConfig.ConnectionString);
                SqlPool.Delock(SqlPool.GetConnection(MainTraitment));

                _Listener.Start(new IPEndPoint(IPAddress.Parse(RepConfig.ListenAddress), (int)RepConfig.ListenPort));
                _LoadPlugins();

                if (RepConfig.HttpPort > 0)
                {
                    _HttpServer = new HttpServer(Logs.CreateLogOperation("http"));
                    HttpComponentAPIManager api = new HttpComponentAPIManager(_HttpServer, this, MainTraitment);
                    api.UserSessionEnvironmentDrainEvent += _DrainHttpUser;
                    _HttpServer.Start(RepConfig.HttpPort, RepConfig.ListenAddress);
                    Logs.Info(LoadPack.StringFormat("API HTTP sur {0}:{1}", RepConfig.ListenAddress, RepConfig.HttpPort));
                }

                new Thread(_ServiceProc) { Name = "repd" }.Start();
                Logs.Info(LoadPack.StringFormat("Service {0} démarré", RepConfig.Nom));
            }
        }

        /// <summary>Ferme le service dans Delay secondes</summary>
        public void PlanifyClose(ProgressTraitment traitment, int Delay)
        {
            Logs.Info(LoadPack.StringFormat("Fermeture du service dans {0} s", Delay));
            new Timer(o => Close(), null, Delay * 1000, Timeout.Infinite);
        }

        public void Close()
        {
            if (_Closed.WaitOne(0)) return;
            _Listener.Stop();
            if (_HttpServer != null) _HttpServer.Stop();
            _Closed.Set();
            Logs.Info(LoadPack.Translate("Service fermé"));
        }

        /// <summary>Fil du service : un tick (Tick) toutes les CronInterval secondes jusqu'à la fermeture</summary>
        private void _ServiceProc()
        {
            while (!_Closed.WaitOne(RepConfig.CronInterval * 1000)) Tick(MainTraitment);
        }

        /// <summary>Profil dont l'utilisateur et le mot de passe ("_" + MD5 hexadécimal) correspondent, sinon null</summary>
        public RepSlotContext CheckLogin(ProgressTraitment tt, string utilisateur, string motDePasse)
        {
            IDbConnection cnx = SqlPool.GetConnection(tt);
            try
            {
                using (IDbCommand cmd = RepGestionBase.Replication.Instruction._Command(cnx, "SELECT no_profil, password, rights FROM profil WHERE utilisateur = @p0 AND quarantaine = 0", utilisateur))
                {
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read()) return null;
                        string stored = r.IsDBNull(1) ? "" : r.GetValue(1).ToString();
                        if (!string.Equals(stored, _HashPassword(motDePasse), StringComparison.OrdinalIgnoreCase)) return null;
                        return new RepSlotContext
                        {
                            NoProfil = r.GetValue(0).ToString(),
                            Utilisateur = utilisateur,
                            Rights = Rights.FromString(r.IsDBNull(2) ? "" : r.GetValue(2).ToString(), false)
                        };
                    }
                }
            }
            finally { SqlPool.Delock(cnx); }
        }

        private static string _HashPassword(string motDePasse)
        {
            using (MD5 md5 = MD5.Create())
                return "_" + BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(motDePasse ?? ""))).Replace("-", "");
        }

        /// <summary>Droits d'un appel HTTP : ceux du profil de sa session, ouverte par une identification Basic sur profil</summary>
        private void _DrainHttpUser(PHCAPISecurityEnvironment env)
        {
            EmbeddedHttpServer.Core.HttpRequest req = env.HttpResponse.Request;
            string auth = req.Headers["Authorization"];
            if (req.Session == null && auth != null && auth.StartsWith("Basic "))
            {
                string[] a = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new[] { ':' }, 2);
                RepSlotContext profil = CheckLogin(env.Traitment, a[0], a.Length > 1 ? a[1] : "");
                if (profil != null) req.HttpServer.CreateSession(env.HttpResponse).SetData("profil", profil);
            }
            RepSlotContext p = req.Session == null ? null : req.Session.GetData("profil") as RepSlotContext;
            if (p != null) env.DefineRights(p.Rights);
        }
    }
}
