using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using logger;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase
{
    /// <summary>Travail mis en file par un contexte métier, exécuté plus tard par le démon.</summary>
    public abstract class RepQueuedWork
    {
        public abstract void Run(ContexteMetier Contexte);
    }

    /// <summary>
    /// Contexte métier : connexion à la base, droits et paramètres de l'utilisateur, envoi d'instructions au réplicateur.
    /// </summary>
    public abstract partial class ContexteMetier : IDisposable
    {
        /// <summary>Retours d'un COMMIT.</summary>
        public class ContextEventCommitArgs : EventArgs
        {
            public readonly NoReturns NoReturns;
            public ContextEventCommitArgs(NoReturns NoReturns) { this.NoReturns = NoReturns; }
        }

        /// <summary>Transaction ouverte : les opérations sont gardées sous son nom jusqu'au COMMIT.</summary>
        public class ContexteTransaction
        {
            public string TransactionName = "";
            public int Cpt;
            public event EventHandler<ContextEventCommitArgs> EvReload;
            public event EventHandler<ContextEventCommitArgs> EvCloture;
            public void OnEvReload(ContextEventCommitArgs Args) { if (EvReload != null) EvReload(this, Args); }
            public void OnEvCloture(ContextEventCommitArgs Args) { if (EvCloture != null) EvCloture(this, Args); }
        }

        public readonly ProgressTraitment ProgressTraitment;
        public readonly ISqlConnectionsPool Pool;
        public readonly IParamsValues UserParams;
        public readonly global::IOLicence.Rights UserRights;
        public readonly bool TestingMode;
        public readonly string NoMagasin;
        public readonly global::IOLicence.IOLicence Licence;
        /// <summary>Numéro du magasin du réplicateur.</summary>
        public string RepNoMagasin { get { return NoMagasin; } }
        /// <summary>L'utilisateur a le droit d'administration du système.</summary>
        public bool IsAdmin { get { return UserRights != null && UserRights.ContainsAll(global::IOLicence.CSTRights.Right_Admin_System); } }
        public readonly int NoReplicateur;
        public readonly bool IsTLR;
        public readonly int NUR;
        public readonly bool IsIsolated;
        public bool IsolatedMode { get { return IsIsolated; } }
        public readonly string MacHash;
        public readonly bool ModeEcoleCaisse;

        /// <summary>Opérations envoyées hors transaction par ce contexte.</summary>
        protected int _Compteur;

        protected RepClient.WebAPI _WebAPI;

        protected ContexteMetier(ProgressTraitment ProgressTraitment, ISqlConnectionsPool Pool, IParamsValues UserParams, global::IOLicence.Rights UserRights, bool TestingMode, string NoMagasin, int NoPoste, global::IOLicence.IOLicence Licence, int NoReplicateur, bool IsTLR, bool IsClient, int NUR, bool IsIsolated, string MacHash, bool ModeEcoleCaisse)
        {
            this.ProgressTraitment = ProgressTraitment;
            this.Pool = Pool;
            this.UserParams = UserParams;
            this.UserRights = UserRights;
            this.TestingMode = TestingMode;
            this.NoMagasin = NoMagasin;
            this.Licence = Licence;
            this.NoReplicateur = NoReplicateur;
            this.IsTLR = IsTLR;
            this.NUR = NUR;
            this.IsIsolated = IsIsolated;
            this.MacHash = MacHash;
            this.ModeEcoleCaisse = ModeEcoleCaisse;
        }

        public ULog Logs { get { return ProgressTraitment.Logs; } }

        /// <summary>Ouvre une étape nommée dans le journal du contexte.</summary>
        public ProgressTraitment.LogSwitch UseLog(string Nom) { return new ProgressTraitment.LogSwitch(Logs.Do(Nom)); }

        /// <summary>Ouvre une étape nommée ; Tracer : l'étape est aussi écrite au journal.</summary>
        public ProgressTraitment.LogSwitch UseLog(string Nom, bool Tracer) { return new ProgressTraitment.LogSwitch(Tracer ? Logs.DoAndLog(Nom) : Logs.Do(Nom)); }

        public virtual RepClient.WebAPI WebAPI { get { return _WebAPI; } }

        /// <summary>Ouvre une étape nommée ; les autres options du journal du produit ne sont pas tenues ici.</summary>
        public ProgressTraitment.LogSwitch UseLog(string Nom, bool Tracer, bool Chrono, bool Console, bool Fichier, object Tag = null) { return UseLog(Nom, Tracer); }

        /// <summary>Magasins auxquels l'utilisateur est limité (vide : tous).</summary>
        public virtual List<long> MagasinsSegmentation { get { return new List<long>(); } }
        public bool IsSegmentation { get { return MagasinsSegmentation.Count > 0; } }

        /// <summary>Dictionnaire colonne Cle -> colonne Valeur des lignes de la requête.</summary>
        public Dictionary<K, V> SqlQueryMap<K, V>(string Query, int Cle = 0, int Valeur = 1) { return SqlQueryMap<K, V>(Query, new object[0], Cle, Valeur); }

        /// <summary>Même dictionnaire, les valeurs de la requête passées en paramètres @p0, @p1...</summary>
        public Dictionary<K, V> SqlQueryMap<K, V>(string Query, object[] Valeurs, int Cle = 0, int Valeur = 1)
        {
            Dictionary<K, V> D = new Dictionary<K, V>();
            SQLReaderParam(Query, Valeurs, R => D[(K)Convert.ChangeType(R.DataReader.GetValue(Cle), typeof(K))] = R.DataReader.IsDBNull(Valeur) ? default(V) : (V)Convert.ChangeType(R.DataReader.GetValue(Valeur), typeof(V)));
            return D;
        }

        /// <summary>Envoie les instructions par opérations d'au plus Taille instructions.</summary>
        public NoReturns SendToReplicateur(int Taille, Instructions Instructions, RepCommon.Constantes.RepPriorities RepPriorities, RepCommon.Constantes.JobTypes JobTypes, string[] No_Magasins = null, bool Differee = false)
        {
            NoReturns Retours = null;
            for (int i = 0; i < Instructions.Count; i += Taille)
            {
                Instructions Bloc = new Instructions();
                for (int j = i; j < i + Taille && j < Instructions.Count; j++) Bloc.Add(Instructions[j]);
                NoReturns R = SendToReplicateur(Bloc, RepPriorities, JobTypes, No_Magasins, Differee);
                if (Retours == null) Retours = R;
                else if (R != null) { Retours.ListReturn.AddRange(R.ListReturn); Retours.ListMagic.AddRange(R.ListMagic); }
            }
            return Retours;
        }

        /// <summary>Première valeur de la requête (null si aucune ligne).</summary>
        public object SQLReader(string Query) { return SQLReaderParam(Query); }

        /// <summary>Première valeur de la requête, ses valeurs passées en paramètres @p0, @p1... (null si aucune ligne).</summary>
        public object SQLReaderParam(string Query, params object[] Valeurs)
        {
            object Result = null;
            SQLDirectReader Reader = new SQLDirectReader(Pool, "", new SQLQuery(0, TypeQuery.Scalar, Query, Valeurs));
            Reader.DatasTraitment += (R, D) => { Result = D.ScalarResult is DBNull ? null : D.ScalarResult; };
            Reader.Execute(ProgressTraitment);
            return Result;
        }

        /// <summary>Passe chaque ligne du résultat de la requête au traitement.</summary>
        public void SQLReader(string Query, Action<SQLReaderResult> Traitement) { SQLReaderParam(Query, new object[0], Traitement); }

        /// <summary>Passe chaque ligne au traitement, les valeurs de la requête passées en paramètres @p0, @p1...</summary>
        public void SQLReaderParam(string Query, object[] Valeurs, Action<SQLReaderResult> Traitement)
        {
            SQLDirectReader Reader = new SQLDirectReader(Pool, "", new SQLQuery(0, TypeQuery.Reader, Query, Valeurs));
            Reader.DatasTraitment += (R, D) => { while (D.DataReader.Read()) Traitement(D); };
            Reader.Execute(ProgressTraitment);
        }

        public abstract ContexteMetier GetNewConnexion();
        public abstract void EnqueueWork(RepQueuedWork Work, DateTime executionDate = default(DateTime));
        public abstract NoReturns SendToReplicateur(Instructions Instructions, RepCommon.Constantes.RepPriorities RepPriorities = RepCommon.Constantes.RepPriorities.mid, RepCommon.Constantes.JobTypes JobTypes = RepCommon.Constantes.JobTypes.immediat, string[] No_Magasins = null, bool Differee = false);
        public abstract NoReturns SendToReplicateur(RepJob Job);
        public abstract string GetTempFilename();
        public abstract ContexteTransaction Transaction(bool Reload = true, bool purgeOlD = false);
        public abstract bool IsTransaction { get; }
        public abstract string SendFilesToReplicateur(Stream data, string filename_to = null);
        public abstract NoReturns Commit();
        public abstract void RollBack();
        public abstract ContexteMetier LockContexteMetier();
        public abstract void UnLock();

        /// <summary>Envoie une instruction seule.</summary>
        public NoReturns SendToReplicateur(Instruction Instruction, RepCommon.Constantes.RepPriorities RepPriorities = RepCommon.Constantes.RepPriorities.mid)
        {
            Instructions L = new Instructions();
            L.Add(Instruction);
            return SendToReplicateur(L, RepPriorities);
        }

        public virtual void Dispose() { }

        /// <summary>Vide les caches des contextes (après restauration ou rollback).</summary>
        public static void ClearBuffer() { }
    }
}
