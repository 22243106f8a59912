using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using logger;
using NetworkLayer.Comm;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.API;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction qui peut arrêter la mise à jour répliquée qu'elle génère.
    /// </summary>
    public interface IInstructionCascade
    {
        void StopCascade();
        bool DoCascade();
        void SetReplicateurInstruction();
        Instruction GetInstruction();
    }

    /// <summary>
    /// Objet d'une instruction de masse dont un numéro peut être remplacé par son numéro local (mappage).
    /// </summary>
    public interface IMasseMappableObject
    {
        string GetNo(string Champ);
        void ChangeNo(string Champ, string NewNo);
    }

    /// <summary>
    /// Traitement d'un plug-in lancé par une InstructionTache : rend les instructions à écrire.
    /// </summary>
    public interface IInstructionPlugin
    {
        Instructions Run(Operation Operation, InstructionTache Instruction, object[] Args);
        ULogInfo ULogInfo { get; }
        string GetTraitmentName();
    }

    /// <summary>
    /// Instruction d'une opération de réplication : écrit une table de la base dans la transaction de l'opération.
    /// </summary>
    [Serializable]
    public abstract class Instruction
    {
        /// <summary>Table concernée.</summary>
        protected string _Table = "";

        [XmlAttribute("Table")]
        public string Table
        {
            get { return _Table; }
            set { _Table = value == null ? "" : value.ToLower(); }
        }

        /// <summary>Mode de traitement : Normal à l'envoi, Replicateur une fois appliquée.</summary>
        [XmlAttribute("TI"), System.ComponentModel.DefaultValue(TypeInstruction.Normal)]
        public TypeInstruction TypeInstruction = TypeInstruction.Normal;

        /// <summary>Identifiant de l'instruction générée par le réplicateur (0 : instruction d'un client).</summary>
        [XmlAttribute("IdR"), System.ComponentModel.DefaultValue(0L)]
        public long IdReplicateur;

        /// <summary>Ne pas répliquer vers les autres sites (Do Not Replicate At Master).</summary>
        [XmlAttribute("DNRAM"), System.ComponentModel.DefaultValue(false)]
        public bool DNRAM;

        /// <summary>Une instruction qui ne modifie aucune ligne lève une erreur.</summary>
        [XmlIgnore]
        public Erreur Erreur
        {
            get { return _ErreurSiPasDeModif; }
            set { _ErreurSiPasDeModif = value; }
        }

        [XmlAttribute("Err"), System.ComponentModel.DefaultValue(true)]
        public bool ErreurSiPasDeModif
        {
            get { return _ErreurSiPasDeModif; }
            set { _ErreurSiPasDeModif = value; }
        }

        [NonSerialized, XmlIgnore]
        protected bool _ErreurSiPasDeModif = true;

        /// <summary>Instructions filles, écrites après celle-ci.</summary>
        protected Instructions _Instructions = new Instructions();

        [XmlArray("Instrs")]
        public Instructions Instructions
        {
            get { return _Instructions; }
            set { _Instructions = value ?? new Instructions(); _Instructions.InstructionParent = this; }
        }

        /// <summary>Liste contenant l'instruction.</summary>
        [NonSerialized, XmlIgnore]
        public Instructions Parent;

        /// <summary>Opération en cours de traitement.</summary>
        [NonSerialized, XmlIgnore]
        protected internal Operation _Operation;

        protected Instruction()
        {
            _Instructions.InstructionParent = this;
        }

        /// <summary>Numéro du réplicateur (14 bits bas des numéros internes).</summary>
        [XmlIgnore]
        public int NUR
        {
            get { return _Operation._Environment.Daemon.Environment.NUR; }
        }

        protected internal abstract string _SqlQuery();

        protected internal abstract void _WriteSql(Operation Operation, double Version, NoReturns NoReturns);

        protected virtual void _InitEnvironement(Operation Operation)
        {
            _Operation = Operation;
        }

        public virtual bool CompareTo(Instruction Instr)
        {
            return TemplateObjet.AutoObject.StaticCompareTo(this, Instr) == 0;
        }

        /// <summary>Chiffrement demandé pour transporter l'instruction.</summary>
        public virtual VNWCrypting GetSecurity()
        {
            return 0;
        }

        private static long _LastIdReplicateur;

        /// <summary>Marque l'instruction comme générée par le réplicateur.</summary>
        public Instruction NewIdReplicateur()
        {
            IdReplicateur = System.Threading.Interlocked.Increment(ref _LastIdReplicateur);
            return this;
        }

        /// <summary>Liste racine de l'opération qui contient l'instruction.</summary>
        protected internal Instructions _DernierList()
        {
            Instructions L = Parent;
            while (L != null && L.InstructionParent != null && L.InstructionParent.Parent != null)
                L = L.InstructionParent.Parent;
            return L ?? _Instructions;
        }

        /// <summary>Valeurs des paramètres @p0, @p1... de la requête que l'instruction prépare (_Parametre), liées à sa prochaine exécution (_Execute).</summary>
        [NonSerialized, XmlIgnore]
        private List<object> _Valeurs;

        /// <summary>Nom du paramètre qui porte la valeur dans la requête en préparation.</summary>
        protected internal string _Parametre(object Valeur)
        {
            if (_Valeurs == null) _Valeurs = new List<object>();
            _Valeurs.Add(Valeur);
            return "@p" + (_Valeurs.Count - 1);
        }

        /// <summary>Exécute la requête de l'instruction.</summary>
        protected internal void _Execute()
        {
            if (_Valeurs != null) _Valeurs.Clear();
            _Execute(_SqlQuery());
        }

        /// <summary>Exécute une requête sans résultat (ses valeurs préparées par _Parametre en paramètres) ; aucune ligne modifiée est une erreur si l'instruction le demande.</summary>
        protected internal void _Execute(string Sql)
        {
            object[] Valeurs = _Valeurs == null ? new object[0] : _Valeurs.ToArray();
            if (_Valeurs != null) _Valeurs.Clear();
            if (string.IsNullOrEmpty(Sql)) return;
            IDbCommand Cmd = _Command(_Operation._SqlConnection, Sql, Valeurs);
            int N;
            try
            {
                N = Cmd.ExecuteNonQuery();
            }
            catch (Exception E)
            {
                throw new UEG_Exception(E, UEG_Errors.SQL_ExceptionWithDetail, Sql);
            }
            if (N == 0 && _ErreurSiPasDeModif)
                throw new UEG_Exception(UEG_Errors.SQL_ExceptionWithDetail, Sql);
        }

        /// <summary>Exécute une lecture dans la transaction de l'opération.</summary>
        protected internal void _Execute(string Sql, SQLDirectReader.DataTraitmentEventHandler Traitement)
        {
            SQLDirectReader Reader = new SQLDirectReader(_Operation._SqlConnection, Sql);
            Reader.DatasTraitment += Traitement;
            Reader.Execute(_Operation._OperationProgressTraitment);
        }

        /// <summary>Contexte métier sur la connexion de l'opération.</summary>
        protected ContexteReplicateur GetContexteMetier(Operation Operation)
        {
            return new ContexteReplicateur(Operation._OperationProgressTraitment, Operation._Environment, Operation._SqlConnection);
        }

        /// <summary>Ajoute à l'opération une mise à jour à répliquer, enregistrée à part après le COMMIT.</summary>
        protected void AddUpdate(Instruction Instr)
        {
            if (DNRAM) return;
            RepJob Job = new RepJob(Instr);
            Job.F = OperationFlag.Differee;
            _Operation._EspaceOperation.JobsAfterCommit.Add(Job);
        }

        /// <summary>
        /// Diffère une instruction en fin de transaction, rangée sous un tag ; Unique : une seule par clé.
        /// </summary>
        protected void AddDifferer(TagOperation Tag, Instruction Instr, string Cle, bool Unique, int Delai)
        {
            Dictionary<TagOperation, Dictionary<string, List<RepJob>>> Dic = _Operation._EspaceOperation._DicOperation;
            if (!Dic.ContainsKey(Tag)) Dic.Add(Tag, new Dictionary<string, List<RepJob>>());
            if (!Dic[Tag].ContainsKey(Cle)) Dic[Tag].Add(Cle, new List<RepJob>());
            if (Unique && Dic[Tag][Cle].Count > 0) return;
            RepJob Job = new RepJob(Instr);
            Job.F = OperationFlag.Differee;
            Job.UT = DateTime.UtcNow.AddSeconds(Delai);
            Dic[Tag][Cle].Add(Job);
        }

        /// <summary>Commande SQL dont les valeurs (@p0, @p1...) sont passées en paramètres (un texte sans type : PostgreSQL le lit au type de la colonne).</summary>
        public static IDbCommand _Command(IDbConnection SqlConnection, string Sql, params object[] Valeurs)
        {
            IDbCommand Cmd = SqlConnection.CreateCommand();
            Cmd.CommandText = Sql;
            for (int i = 0; i < Valeurs.Length; i++) SqlConnectionsPool.AddParameter(Cmd, "p" + i, Valeurs[i]);
            return Cmd;
        }

        /// <summary>Numéro local d'un numéro venu d'un autre site (table mappage), sinon le numéro lui-même.</summary>
        protected internal string _ReturnRNoInterne(string Champ, string Valeur, string Table, string Defaut = null)
        {
            if (string.IsNullOrEmpty(Valeur) || Valeur == Field.Nil) return Defaut ?? Valeur;
            object R = _Command(_Operation._SqlConnection, "SELECT rno_interne FROM mappage WHERE nomtable = @p0 AND vno_interne = @p1", Table, Valeur).ExecuteScalar();
            return R == null || R is DBNull ? Valeur : Convert.ToString(R);
        }

        /// <summary>Numéros locaux d'une liste de numéros (table mappage de la table de l'instruction).</summary>
        protected List<string> TraitementMasseMappage(List<string> Numeros)
        {
            List<string> L = new List<string>();
            foreach (string N in Numeros) L.Add(_ReturnRNoInterne(null, N, _Table, null));
            return L;
        }

        /// <summary>Remplace dans chaque objet le numéro du champ par son numéro local.</summary>
        protected void TraitementMasseMappage<T>(string Table, string Champ, IEnumerable<T> Objets) where T : IMasseMappableObject
        {
            foreach (T O in Objets)
            {
                string No = O.GetNo(Champ);
                string Local = _ReturnRNoInterne(null, No, Table, null);
                if (Local != No) O.ChangeNo(Champ, Local);
            }
        }

        /// <summary>Vide les caches statiques des instructions (après restauration ou rollback).</summary>
        public static void ClearBuffer()
        {
        }

        public override string ToString()
        {
            return GetType().Name + " " + _Table;
        }
    }
}
