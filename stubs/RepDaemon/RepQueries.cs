// Replaces the replication service this repository does not hold: the VNW commands a client sends to one site.
using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using IOLicence;
using LoadResources;
using NetworkLayer.Comm;
using RepGestionBase.Replication;
using TemplateObjet;

namespace RepDaemon
{
    /// <summary>Etat d'un client connecté : profil identifié et ses droits</summary>
    public partial class RepSlotContext
    {
        public string NoProfil;
        public string Utilisateur;
        public Rights Rights;
    }

    /// <summary>
    /// Commandes du service (réponse "=code - données") :
    /// login "utilisateur\nmot de passe" → no_profil ; sql "requête" ou RepSqlQuery (texte et paramètres) → DataTable XML (avec schéma) ;
    /// sendops "RepJob XML" → l'opération est enregistrée dans operations et appliquée, ses retours (NoReturns) en XML.
    /// </summary>
    public abstract partial class RepQuery : IVNWQuery
    {
        public const int Refuse = 10, NonIdentifie = 11, Erreur = 12;
        protected readonly RepDaemon Daemon;
        private readonly string _Cmd;
        private readonly bool _NeedLogin;

        protected RepQuery(RepDaemon daemon, string cmd, bool needLogin)
        {
            Daemon = daemon;
            _Cmd = cmd;
            _NeedLogin = needLogin;
        }

        public string GetQueryCmd() { return _Cmd; }

        public VNWPacket ValidateQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket packet, out object[] args)
        {
            args = null;
            if (_NeedLogin && ((RepSlotContext)slot.ContextData).NoProfil == null)
                return VNWPacket.BuildResponse(packet, NonIdentifie, LoadPack.Translate("Identification requise"));
            return null;
        }

        public VNWPacket ExecuteQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket packet, object[] args)
        {
            try
            {
                return VNWPacket.BuildResponse(packet, CodeOk, Run(slot, (RepSlotContext)slot.ContextData, tt, packet.Data));
            }
            catch (Exception e)
            {
                tt.Logs.Error(e);
                return VNWPacket.BuildResponse(packet, e is UnauthorizedAccessException ? Refuse : Erreur, e.Message);
            }
        }

        protected abstract string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data);

        /// <summary>Code de la réponse d'une requête faite.</summary>
        protected virtual int CodeOk { get { return 0; } }
    }

    /// <summary>Identification contre la table profil</summary>
    public partial class RepQueryLogin : RepQuery
    {
        public RepQueryLogin(RepDaemon daemon) : base(daemon, "login", false) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            string[] a = (data ?? "").Split(new[] { '\n' }, 2);
            RepSlotContext profil = Daemon.CheckLogin(tt, a[0], a.Length > 1 ? a[1] : "");
            if (profil == null)
            {
                tt.Logs.Warning(LoadPack.StringFormat("Identification refusée pour {0}", a[0]));
                throw new UnauthorizedAccessException(LoadPack.Translate("Utilisateur ou mot de passe incorrect"));
            }
            context.NoProfil = profil.NoProfil;
            context.Utilisateur = profil.Utilisateur;
            context.Rights = profil.Rights;
            slot.SlotName = profil.Utilisateur;
            tt.Logs.Info(LoadPack.StringFormat("{0} identifié", profil.Utilisateur));
            return profil.NoProfil;
        }
    }

    /// <summary>Lecture : la requête passe sur une connexion de la réserve, les lignes reviennent en XML</summary>
    public partial class RepQuerySql : RepQuery
    {
        public RepQuerySql(RepDaemon daemon) : base(daemon, "sql", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            IDbConnection cnx = Daemon.SqlPool.GetConnection(tt);
            try
            {
                RepClient.RepMessaging.RepSqlQuery q = RepClient.RepMessaging.RepSqlQuery.FromData(data);
                using (IDbCommand cmd = cnx.CreateCommand())
                {
                    cmd.CommandText = q.Sql;
                    foreach (RepClient.RepMessaging.RepSqlValue v in q.Valeurs) RepGestionSQL.SqlConnectionsPool.AddParameter(cmd, v.Nom, v.Valeur);
                    DataTable table = new DataTable("rows");
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        table.Load(reader);
                        table.ExtendedProperties["RecordsAffected"] = reader.RecordsAffected.ToString();
                    }
                    StringWriter sw = new StringWriter();
                    RepClient.RepMessaging.TableauxSql.VersTexte(table).WriteXml(sw, XmlWriteMode.WriteSchema);
                    return sw.ToString();
                }
            }
            finally { Daemon.SqlPool.Delock(cnx); }
        }
    }

    /// <summary>Liste d'instructions envoyée par un client (SendToReplicateur) : passe par le moteur de 022</summary>
    public partial class RepQuerySendOps : RepQuery
    {
        public RepQuerySendOps(RepDaemon daemon) : base(daemon, "sendops", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            RepJob job = SerializableXml<RepJob>.LoadFromXMLWithError(data);
            IDbConnection cnx = Daemon.SqlPool.GetConnection(tt);
            try
            {
                // opération différée : gardée dans operations pour plus tard, sans retour
                if ((job.F & RepJob.FlagTypes.StoreForLater) == RepJob.FlagTypes.StoreForLater)
                {
                    job.StoreForLater(tt, Daemon.CreateEnvironment(tt, cnx, context.NoProfil), cnx);
                    return "";
                }
                NoReturns r = new Operation(job).TraitementOperation(tt, Daemon.CreateEnvironment(tt, cnx, context.NoProfil), cnx, RepJob.OperationWay.Inner);
                StringWriter sw = new StringWriter();
                new XmlSerializer(typeof(NoReturns)).Serialize(sw, r);
                return sw.ToString();
            }
            finally { Daemon.SqlPool.Delock(cnx); }
        }
    }

    /// <summary>Maintien de la liaison d'un client (PING) : réponse sans donnée.</summary>
    public partial class RepQueryPing : RepQuery
    {
        public RepQueryPing(RepDaemon daemon) : base(daemon, "ping", false) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data) { return ""; }
    }

    /// <summary>Lignes de journal d'un client ("logs" : une par ligne, "date\tniveau\tjournal\tmessage") : écrites au journal du service, sous le nom du client.</summary>
    public partial class RepQueryLogs : RepQuery
    {
        public RepQueryLogs(RepDaemon daemon) : base(daemon, "logs", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            int n = 0;
            foreach (string ligne in (data ?? "").Split('\n'))
            {
                string[] c = ligne.Split(new[] { '\t' }, 4);
                if (c.Length < 4) continue;
                logger.LogLevel niveau;
                if (!Enum.TryParse(c[1], out niveau)) niveau = logger.LogLevel.Info;
                Daemon.Logs.CreateLogOperation(context.Utilisateur + "/" + c[2]).Log(niveau, "{0} {1}", c[0], c[3]);
                n++;
            }
            return n.ToString();
        }
    }

    /// <summary>
    /// Lancement d'une tâche planifiée ("cronlaunch &lt;launch libelle plugin operation options user&gt;arguments&lt;/launch&gt;") : la tâche
    /// d'un plug-in du service part sur un autre fil, pour le profil du client ; réponse 250 (lancée).
    /// </summary>
    public partial class RepQueryCronLaunch : RepQuery
    {
        public RepQueryCronLaunch(RepDaemon daemon) : base(daemon, "cronlaunch", true) { }

        protected override int CodeOk { get { return 250; } }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument { XmlResolver = null };
            doc.LoadXml(data);
            System.Xml.XmlElement e = doc.DocumentElement;
            string libelle = e.GetAttribute("libelle"), operation = e.GetAttribute("operation"), args = e.InnerText, noProfil = context.NoProfil;
            Daemon.FindCronTask(operation);
            new System.Threading.Thread(() =>
            {
                try { Daemon.RunCronTask(Daemon.MainTraitment, libelle, noProfil, operation, args); }
                catch (Exception ex) { Daemon.Logs.Error(ex, "Tâche {0}", libelle); }
            }) { IsBackground = true, Name = "cronlaunch" }.Start();
            return LoadPack.StringFormat("Tâche {0} lancée", libelle);
        }
    }

    /// <summary>Identité du service ("infos") : son numéro de réplicateur (NUR) et le port de son API HTTP, séparés par un espace.</summary>
    public partial class RepQueryInfos : RepQuery
    {
        public RepQueryInfos(RepDaemon daemon) : base(daemon, "infos", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            return Daemon.Environment.NUR + " " + Daemon.RepConfig.HttpPort;
        }
    }
}
