using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using IOLicence;
using logger;
using RepCommon.Constantes;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase
{
    /// <summary>Réglages d'un réplicateur utilisés par le moteur.</summary>
    public partial class ReplicationConfig
    {
        /// <summary>Réglages reçus du serveur parent.</summary>
        public partial class RemoteConfig
        {
            public string NoMagasin = "0";
            public bool RepFiltreMagasin;
            /// <summary>Serveur SMTP des messages envoyés par ce réplicateur (vide : aucun), son port et l'adresse de l'expéditeur.</summary>
            public string SmtpHost = "";
            public int SmtpPort = 25;
            public string SmtpUser = "";
        }

        public uint ListenPort = 3000;
        /// <summary>Dossier des fichiers reçus et temporaires.</summary>
        public string ZonePath = Path.Combine(Path.GetTempPath(), "rensaren");
        public RemoteConfig RemoteConfiguration = new RemoteConfig();
    }

    /// <summary>Identité du réplicateur.</summary>
    public partial class ReplicationEnvironment
    {
        /// <summary>Numéro du réplicateur (14 bits bas des numéros internes, 1 pour le serveur de données).</summary>
        public int NUR = 1;
    }

    /// <summary>Numéros d'opération : OPID = NUR &lt;&lt; 48 | numéro chez ce réplicateur.</summary>
    public static class OpIdUtils
    {
        public static int NUR(ulong OpId) { return (int)(OpId >> 48); }

        public static ulong ID(ulong OpId) { return OpId & 0xFFFFFFFFFFFFUL; }

        public static ulong Make(int NUR, ulong ID) { return ((ulong)NUR << 48) | ID; }

        public static string Format(ulong OpId) { return NUR(OpId) + "/" + ID(OpId); }

        /// <summary>Vrai si l'opération est déjà dans la table operations ; FlagOp reçoit son état.</summary>
        public static bool InBaseExists(ProgressTraitment Traitment, ReplicationDaemon Daemon, IDbConnection SqlConnection, RepPriorities Priority, ulong OpId, out RepCommon.OperationFlag FlagOp)
        {
            IDbCommand Cmd = SqlConnection.CreateCommand();
            Cmd.CommandText = "SELECT flag FROM operations WHERE op_id = @op_id";
            IDbDataParameter P = Cmd.CreateParameter();
            P.ParameterName = "op_id";
            P.Value = (long)OpId;
            Cmd.Parameters.Add(P);
            object R = Cmd.ExecuteScalar();
            FlagOp = R == null || R is DBNull ? 0 : (RepCommon.OperationFlag)Convert.ToUInt32(R);
            return R != null && !(R is DBNull);
        }
    }

    /// <summary>Dernier numéro d'opération connu par priorité et par réplicateur.</summary>
    public class ReplicationMap
    {
        private readonly Dictionary<KeyValuePair<RepPriorities, int>, ulong> _Map = new Dictionary<KeyValuePair<RepPriorities, int>, ulong>();

        public ulong this[RepPriorities Priority, int NUR]
        {
            get { lock (_Map) { ulong V; return _Map.TryGetValue(new KeyValuePair<RepPriorities, int>(Priority, NUR), out V) ? V : 0; } }
            set { lock (_Map) { KeyValuePair<RepPriorities, int> K = new KeyValuePair<RepPriorities, int>(Priority, NUR); if (!_Map.ContainsKey(K) || _Map[K] < value) _Map[K] = value; } }
        }
    }

    /// <summary>
    /// Démon de réplication : réserve de connexions, numérotation des opérations, déclencheurs et travaux en file.
    /// Un service le dérive, ouvre SqlPool puis fait exécuter les instructions par un ContexteReplicateur (DisposableContexteReplicateur.Init).
    /// </summary>
    public class ReplicationDaemon
    {
        public ReplicationConfig Config = new ReplicationConfig();
        public readonly ReplicationEnvironment Environment = new ReplicationEnvironment();
        public readonly ReplicationMap LocalReplicationMap = new ReplicationMap();
        public readonly RepDbStats Stats = new RepDbStats();

        /// <summary>Réserve de connexions PostgreSQL du service.</summary>
        public SqlConnectionsPool SqlPool { get; protected set; }

        /// <summary>Licence : aucune.</summary>
        public IOLicence.IOLicence Licence { get { return IOLicence.IOLicence.Aucune; } }

        public bool TestingMode;
        public int NoReplicateur = 1;
        /// <summary>Serveur de tête (Top Level Replicator) : un seul site ici, il l'est ; il n'a ni parent ni enfant.</summary>
        public bool IsTLR = true;
        public bool HaveChild;
        public bool IsIsolated;
        public bool ModeEcoleCaisse;

        /// <summary>Nouvelles opérations écrites (priorité, sens, slot d'origine).</summary>
        public event Action<RepPriorities, RepJob.OperationWay, int> NewOperations;
        /// <summary>Des opérations différées attendent.</summary>
        public event Action NewDelayedOperations;
        /// <summary>Après le COMMIT de chaque opération.</summary>
        public event EventHandler<OnOperationDoneMsgArgs> OperationDone;
        /// <summary>Après le COMMIT, pour chaque retour d'instruction.</summary>
        public event EventHandler<OnInstructionDoneMsgArgs> InstructionDone;

        private readonly HashSet<ulong> _OAEnCours = new HashSet<ulong>();
        private readonly object _ObjSync = new object();

        public ReplicationDaemon() { }

        public ReplicationDaemon(SqlConnectionsPool Pool)
        {
            SqlPool = Pool;
        }

        /// <summary>Environnement par défaut : slot -1, magasin de la configuration, sans droit de profil.</summary>
        public virtual RepEnvironment CreateEnvironment()
        {
            return new RepEnvironment(this, -1, 0, Config.RemoteConfiguration.NoMagasin, new Rights(), new ParamsValues(), "");
        }

        /// <summary>Environnement d'un profil (table profil) : ses droits.</summary>
        public virtual RepEnvironment CreateEnvironment(ProgressTraitment Traitment, IDbConnection SqlConnection, string no_profil)
        {
            object Droits = Instruction._Command(SqlConnection, "SELECT rights FROM profil WHERE no_profil = @p0", Convert.ToInt64(no_profil)).ExecuteScalar();
            if (Droits == null)
                throw new UEG_Exception(UEG_Errors.SQL_ExceptionWithDetail, "profil " + no_profil);
            return new RepEnvironment(this, -1, 0, Config.RemoteConfiguration.NoMagasin, Rights.FromString(Convert.ToString(Droits), false), new ParamsValues { No_Profil = no_profil }, "");
        }

        private ulong _NextVal(IDbConnection SqlConnection, string Sequence)
        {
            return Convert.ToUInt64(Instruction._Command(SqlConnection, "SELECT nextval(@p0)", Sequence).ExecuteScalar());
        }

        public ulong GetNewPKID(ProgressTraitment Traitment, IDbConnection SqlConnection) { return _NextVal(SqlConnection, "operations_pk_id_seq"); }

        public ulong GetNewOPID(ProgressTraitment Traitment, IDbConnection SqlConnection)
        {
            return OpIdUtils.Make(Environment.NUR, _NextVal(SqlConnection, "operations_op_id_seq"));
        }

        /// <summary>Nouvel ordre d'application, en cours jusqu'à ConfimOA.</summary>
        public ulong GetNewOA(ProgressTraitment Traitment, IDbConnection SqlConnection, RepPriorities Priority)
        {
            ulong OA = _NextVal(SqlConnection, "operations_oa_seq");
            lock (_OAEnCours) _OAEnCours.Add(OA);
            return OA;
        }

        public void ConfimOA(RepPriorities Priority, ulong OA)
        {
            lock (_OAEnCours) _OAEnCours.Remove(OA);
        }

        /// <summary>Plus petit ordre d'application encore en cours d'écriture (0 : aucun) : les opérations d'OA inférieur sont complètes.</summary>
        public ulong MinOAEnCours
        {
            get { lock (_OAEnCours) { ulong Min = 0; foreach (ulong O in _OAEnCours) if (Min == 0 || O < Min) Min = O; return Min; } }
        }

        public void SignalNewOperations(RepPriorities Priority, RepJob.OperationWay Way, int IdSlot)
        {
            if (NewOperations != null) NewOperations(Priority, Way, IdSlot);
        }

        public void OnNewDelayedOperations()
        {
            if (NewDelayedOperations != null) NewDelayedOperations();
        }

        /// <summary>Fichier temporaire neuf dans ZonePath.</summary>
        public string GetNewTmpFilename()
        {
            Directory.CreateDirectory(Config.ZonePath);
            return Path.Combine(Config.ZonePath, "tmp-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>Met un travail en file : il s'exécute à la date donnée sur un contexte à lui.</summary>
        public void EnqueueWork(ContexteMetier Contexte, RepQueuedWork Work, DateTime executionDate)
        {
            ProgressTraitment Traitment = Contexte.ProgressTraitment;
            ThreadPool.QueueUserWorkItem(o =>
            {
                TimeSpan Attente = executionDate - DateTime.Now;
                if (Attente > TimeSpan.Zero) Thread.Sleep(Attente);
                try
                {
                    using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Traitment, CreateEnvironment()))
                        Work.Run(Ctx);
                }
                catch (Exception E) { Traitment.Logs.Error(E); }
            });
        }

        internal void _PublishStats(CacheOperationStats OpStats)
        {
            lock (_ObjSync)
            {
                Stats.OpQueue.Nb += OpStats.Nb;
                Stats.OpQueue.NbErr += OpStats.NbErr;
                Stats.OpQueue.Size += OpStats.Size;
            }
        }

        /// <summary>Opérations traitées depuis le démarrage.</summary>
        public long NbOperations;

        internal void _StatsOperations(Operation Op)
        {
            Interlocked.Increment(ref NbOperations);
        }

        internal void _ExecuteTriggersOn(ContexteReplicateur Ctx, TriggersContext Triggers, Operation Op)
        {
            NoReturns Nos = Triggers.Results[Triggers.Operations.IndexOf(Op)];
            Dictionary<string, object> Context = new Dictionary<string, object>();
            if (InstructionDone != null)
                foreach (NoReturn No in Nos.ListReturn)
                    InstructionDone(this, new OnInstructionDoneMsgArgs(No, Ctx.SqlConnection, Ctx.ProgressTraitment, Context));
            if (OperationDone != null)
                OperationDone(this, new OnOperationDoneMsgArgs(Nos, Ctx.SqlConnection, Ctx.ProgressTraitment, Context));
        }

        internal void _FinalizeTriggersOn(ContexteReplicateur Ctx, TriggersContext Triggers)
        {
            Triggers.Operations.Clear();
            Triggers.Results.Clear();
        }
    }
}
