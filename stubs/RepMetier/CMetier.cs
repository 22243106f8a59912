// Replaces the product's RepMetier library (not in this repository): business objects over table rows, loaded from PostgreSQL and saved through the replication service.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace RepMetier
{
    /// <summary>Condition SQL posée sur une table (par son alias) au chargement d'un métier.</summary>
    public partial class ChampWhere
    {
        public readonly string Alias;
        public readonly string Where;
        /// <summary>Valeurs des {0}, {1}... de Where, passées en paramètres.</summary>
        public readonly object[] Valeurs = new object[0];
        public ChampWhere(string Alias, string Where) { this.Alias = Alias; this.Where = Where; }
        public ChampWhere(string Alias, string Where, object[] Valeurs) : this(Alias, Where) { this.Valeurs = Valeurs ?? new object[0]; }
        /// <summary>Condition Where et condition complémentaire (toutes deux requises).</summary>
        public ChampWhere(string Alias, string Where, string Jointure, string Condition)
            : this(Alias, string.IsNullOrEmpty(Condition) ? Where : string.IsNullOrEmpty(Where) ? Condition : "(" + Where + ") AND " + Condition) { }
    }

    /// <summary>Documente les codes d'erreur rendus par ListCheckData.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public partial class ErreurAttribut : Attribute
    {
        public readonly string Description;
        public ErreurAttribut(string Description) { this.Description = Description; }
    }

    /// <summary>Comportement d'écriture d'une ligne : insertion et/ou mise à jour.</summary>
    public enum TypeInsWrite
    {
        IU = 0, UI = IU, UpdateElseInsert = IU, AllLinesInsertedOrUpdated = IU, Reelle = IU, Inheritance = IU, AddLecture = IU, Reads = IU, ToClient = IU,
        Update = 1,
        Insert = 2, InsertOnly = Insert, OnlyInsert = Insert, Create = Insert, Ins = Insert, insCopy = Insert, InsertNow = Insert,
        AllLinesInserted = Insert, OnlyIfTheirIsSomethingToInsert = Insert,
        MergeInfosSup = 3,
        /// <summary>Écrite comme IU ; ses lignes liées (lues avec elle) se relisent au rechargement du métier.</summary>
        Lecture = 4,
        /// <summary>Les lignes retirées sont effacées (et non mises en quarantaine).</summary>
        Delete = 5,
    }

    /// <summary>Instructions d'une ligne, complétées par ses abonnés avant l'envoi.</summary>
    public partial class InstructionsEventArgs : EventArgs
    {
        public readonly List<Instruction> Instructions;
        public InstructionsEventArgs(List<Instruction> Instructions) { this.Instructions = Instructions; }
    }

    /// <summary>Ligne ajoutée à une liste, avec les valeurs données à l'ajout.</summary>
    public partial class EventArgsAddNewClassTable : EventArgs
    {
        public readonly TClassTable ClassTable;
        public readonly object[] Champs;
        public EventArgsAddNewClassTable(TClassTable ClassTable, object[] Champs) { this.ClassTable = ClassTable; this.Champs = Champs; }
    }

    /// <summary>Description d'une table d'un métier : nom, alias, lecture/écriture, construction de ses liens.</summary>
    public partial class TRefTable
    {
        public partial class EventArgsConstruction : EventArgs
        {
            public readonly TClassTable Parent;
            public EventArgsConstruction(TClassTable Parent) { this.Parent = Parent; }
        }

        public readonly string Table;
        public readonly string Alias;
        public TypeRW TypeRW = TypeRW.RW;
        public TypeInsWrite TypeInsWrite = TypeInsWrite.IU;
        public event EventHandler<EventArgsConstruction> EvConstruction;
        /// <summary>Une ligne est ajoutée à une liste de cette table (AddNewClassTable).</summary>
        public event EventHandler<EventArgsAddNewClassTable> EvAddNewClassTable;
        internal void OnAddNewClassTable(TClassTable L, object[] Champs) { if (EvAddNewClassTable != null) EvAddNewClassTable(this, new EventArgsAddNewClassTable(L, Champs)); }

        public TRefTable(string Table) : this(Table, Table) { }
        public TRefTable(string Table, string Alias)
        {
            this.Table = Table.ToLower();
            this.Alias = string.IsNullOrEmpty(Alias) ? this.Table : Alias.ToLower();
        }

        /// <summary>Instruction propre à la table pour écrire une ligne (null : insertion ou mise à jour ordinaire).</summary>
        public virtual Instruction OnCreateInstructionForManual(TClassTable obj, string table, Fields fields) { return null; }

        internal void OnConstruction(TClassTable ClassTable)
        {
            if (EvConstruction != null) EvConstruction(this, new EventArgsConstruction(ClassTable));
        }
    }

    /// <summary>Table ajoutée par un plug-in métier aux lignes de la table principale.</summary>
    public abstract partial class TPluginTable
    {
        public abstract void EvConstruction(object sender, TRefTable.EventArgsConstruction e);
    }

    /// <summary>Plug-in d'un métier : ajoute ses tables à la table principale (Parent) et suit ses chargements.</summary>
    public abstract partial class PluginMetier
    {
        public readonly string Table;
        protected TClassTable _Parent;
        public event EventHandler<CMetier.ContexteMetierForLoadEventArgs> EvAvantLoad;
        public event EventHandler<CMetier.ContexteMetierForLoadEventArgs> EvApresLoad;

        protected PluginMetier(string Table) { this.Table = Table.ToLower(); }
        protected abstract TPluginTable PluginTable { get; }

        internal void Attach(TClassTable Parent)
        {
            _Parent = Parent;
            PluginTable.EvConstruction(this, new TRefTable.EventArgsConstruction(Parent));
        }
        internal void OnAvantLoad(CMetier.ContexteMetierForLoadEventArgs e) { if (EvAvantLoad != null) EvAvantLoad(this, e); }
        internal void OnApresLoad(CMetier.ContexteMetierForLoadEventArgs e) { if (EvApresLoad != null) EvApresLoad(this, e); }
    }

    /// <summary>Lecture/écriture de chaque colonne d'une ligne.</summary>
    public partial class Comportement
    {
        private readonly TClassTable _Table;
        private readonly Dictionary<string, TypeRW> _Colonnes = new Dictionary<string, TypeRW>(StringComparer.OrdinalIgnoreCase);
        private TypeRW? _Tout;
        internal Comportement(TClassTable Table) { _Table = Table; }

        public string Table { get { return _Table.RefTable.Table; } }
        public string Alias { get { return _Table.RefTable.Alias; } }
        /// <summary>Colonne du numéro interne (« no_table »).</summary>
        public string NomNo_Interne { get { return "no_" + Table; } }

        public void Force(TypeRW TypeRW, params string[] Colonnes) { foreach (string C in Colonnes) _Colonnes[C] = TypeRW; }
        public void ForceAll(TypeRW TypeRW) { _Colonnes.Clear(); _Tout = TypeRW; }

        public TypeRW Get(string Colonne)
        {
            TypeRW T;
            return _Colonnes.TryGetValue(Colonne, out T) ? T : (_Tout ?? _Table.TypeRW);
        }
    }

    /// <summary>
    /// Une ligne d'une table, avec ses tables liées : lignes filles (TClassTables, clé « no_parent ») et ligne
    /// référencée (TClassTable enfant, clé « no_table » de la ligne parente).
    /// </summary>
    public partial class TClassTable : IEnumerable<TClassTable>
    {
        public readonly TRefTable RefTable;
        public readonly TClassTable Parent;
        public readonly TClassTables ParentList;
        public readonly Comportement Comportement;
        public MagicNumber MagicNumber { get; private set; } = MagicNumber.CreateMagic();
        /// <summary>Calculs faits par le réplicateur à l'insertion de la ligne (codes, numéros...).</summary>
        public readonly AutoCalCuls AutoCalCuls = new AutoCalCuls();
        protected internal CMetier.ContexteCMetier _ContexteCMetier;
        private Dictionary<string, object> _Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, object> _Old = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<TClassTables> _Listes = new List<TClassTables>();
        internal readonly List<TClassTable> _Liens = new List<TClassTable>();
        private bool _Creation = true;
        private bool _Supprime;

        /// <summary>Ligne principale d'un métier, ou ligne référencée par Parent.</summary>
        public TClassTable(TClassTable Parent, TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier)
            : this(null, Parent, RefTable, ContexteCMetier) { }

        public TClassTable(TClassTable Parent, TRefTable RefTable) : this(null, Parent, RefTable, Parent._ContexteCMetier) { }

        public TClassTable(TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier) : this(null, null, RefTable, ContexteCMetier) { }

        /// <summary>Ligne d'une liste de lignes filles.</summary>
        public TClassTable(TClassTables ParentList, TClassTable Parent, TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier)
        {
            this.ParentList = ParentList;
            this.Parent = Parent;
            this.RefTable = RefTable;
            _ContexteCMetier = ContexteCMetier ?? new CMetier.ContexteCMetier();
            _ContexteCMetier._Lignes.Add(this);
            Comportement = new Comportement(this);
            if (Parent != null && ParentList == null && !(this is TClassTables)) Parent._Liens.Add(this);
            if (!(this is TClassTables)) RefTable.OnConstruction(this);
        }

        private readonly Fields _Donnees = new Fields();
        /// <summary>Les instructions de la ligne sont construites : les abonnés les complètent.</summary>
        public event EventHandler<InstructionsEventArgs> EvConstructionInstructions;
        /// <summary>Première instruction écrite pour la ligne à la dernière sauvegarde.</summary>
        public Instruction Instruction;

        public bool IsCreation { get { return _Creation; } }
        public bool A_Supprimer { get { return _Supprime; } }
        public object GetValue(string Colonne) { return this[Colonne]; }

        /// <summary>Champ écrit tel quel avec la ligne (ex. numéro magique d'une ligne pas encore créée).</summary>
        public void SetChampDonnee(string Colonne, Field Champ) { Champ.Champ = Colonne.ToLower(); _Donnees.Add(Champ); }
        public Field GetChampDonnee(string Colonne) { return GetMagicField(Colonne); }
        public bool IsSupprime { get { return _Supprime; } }
        /// <summary>Vrai si la ligne existe en base (elle a son numéro interne).</summary>
        public bool IsPrimaryKey { get { return !_Creation; } }

        public object this[string Colonne]
        {
            get
            {
                object V;
                if (_Values.TryGetValue(Colonne, out V)) return V;
                // Colonne pointant sur une ligne qui existe (SetPointeurMemoire) : son numéro.
                Field P = _Donnees.Find(F => F.Champ == Colonne.ToLower());
                return P != null && !P.IsRef() ? (object)Convert.ToInt64(P.Value) : null;
            }
            set
            {
                if (!_Old.ContainsKey(Colonne)) _Old[Colonne] = this[Colonne];
                _Values[Colonne] = value;
            }
        }

        /// <summary>Valeur de départ d'une colonne (remplacée par celle de la base au chargement).</summary>
        public void SetLecture(string Colonne, object Valeur) { _Values[Colonne] = Valeur; }

        /// <summary>Ancienne valeur marquant une colonne à réécrire même inchangée (SetModifDonnee).</summary>
        private static readonly object _AReecrire = new object();

        public object GetOldValue(string Colonne) { object V; return _Old.TryGetValue(Colonne, out V) && V != _AReecrire ? V : this[Colonne]; }

        /// <summary>La colonne sera écrite à la prochaine sauvegarde même si sa valeur n'a pas changé.</summary>
        public void SetModifDonnee(string Colonne) { _Old[Colonne] = _AReecrire; }

        /// <summary>Vrai si une de ces colonnes a changé depuis le chargement.</summary>
        public bool GetIsModifDonnee(params string[] Colonnes)
        {
            foreach (string C in Colonnes)
                if (_Old.ContainsKey(C) && !Equals(_Old[C], this[C])) return true;
            return false;
        }

        public TClassTables GetTables(string Alias)
        {
            TClassTables L = _Listes.Find(T => T.RefTable.Alias == Alias.ToLower());
            if (L == null) throw new KeyNotFoundException(RefTable.Alias + " : " + Alias);
            return L;
        }

        /// <summary>Remplace la ligne référencée de cet alias.</summary>
        public void SetTable(string Alias, TClassTable Table)
        {
            _Liens.RemoveAll(T => T.RefTable.Alias == Alias.ToLower());
            _Liens.Add(Table);
        }

        /// <summary>Lignes d'une liste (aucune pour une ligne seule).</summary>
        public virtual IEnumerator<TClassTable> GetEnumerator() { yield break; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Ligne d'une liste par son numéro interne (null si absente).</summary>
        public virtual TClassTable GetNo(object No) { return null; }

        public TClassTable GetTable(string Alias)
        {
            TClassTable L = _Liens.Find(T => T.RefTable.Alias == Alias.ToLower());
            if (L == null) throw new KeyNotFoundException(RefTable.Alias + " : " + Alias);
            return L;
        }

        /// <summary>Champ du numéro interne : la valeur si la ligne existe, sinon le numéro magique de la ligne à créer.</summary>
        public MagicField GetMagicField(string Colonne)
        {
            object V = this[Colonne];
            // Colonne pointant sur une autre ligne (SetPointeurMemoire) : son champ.
            MagicField P = V == null ? _Donnees.Find(F => F.Champ == Colonne.ToLower()) as MagicField : null;
            if (P != null) return P;
            return V == null ? new MagicField(Colonne, "", MagicNumber) : new MagicField(Colonne, V, MagicNumber);
        }

        public void AddAutoCalcul(AutoCalCul AutoCalCul) { AutoCalCuls.Add(AutoCalCul); }

        /// <summary>La ligne et ses lignes filles deviennent des lignes à créer (copie du métier chargé).</summary>
        public virtual void CloneNew()
        {
            _Creation = true;
            _Ecrite = false;
            MagicNumber = MagicNumber.CreateMagic();
            _Values.Remove(Comportement.NomNo_Interne);
            _Old.Clear();
            foreach (TClassTable L in this) L.CloneNew();
            foreach (TClassTables T in _Listes) T.CloneNew();
        }

        public void Delete() { _Supprime = true; }
        /// <summary>Supprime la ligne ; Lignes : avec les lignes de ses listes.</summary>
        public void Delete(bool Lignes)
        {
            Delete();
            if (Lignes) foreach (TClassTables T in _Listes) foreach (TClassTable L in T) L.Delete(true);
        }
        public void Restore() { _Supprime = false; }

        /// <summary>Ligne d'une liste par son numéro magique.</summary>
        public virtual TClassTable this[MagicNumber Magic] { get { throw new KeyNotFoundException(); } }
        public virtual void Delete(MagicNumber Magic) { this[Magic].Delete(); }

        /// <summary>Charge la ligne (première ligne rendue) et ses tables liées.</summary>
        public virtual void Read(ContexteMetier Contexte, params ChampWhere[] ChampWheres)
        {
            Conditions Where = new Conditions();
            foreach (ChampWhere W in ChampWheres) if (W.Alias == RefTable.Alias && !string.IsNullOrEmpty(W.Where)) Where.Add(W);
            if (Parent != null)
            {
                string Cle = "no_" + RefTable.Table;
                // Sans colonne no_<table> chez le parent, c'est la ligne liée qui porte le numéro du parent.
                if (!Parent._Values.ContainsKey(Cle)) Cle = Parent.Comportement.NomNo_Interne;
                // Parent sans numéro : la ligne liée n'est lue que sur les conditions données pour elle.
                if (Parent[Cle] != null) Where.Add(RefTable.Alias + "." + Cle + " = {0}", Parent[Cle]);
                else if (Where.Count == 0) { _ReadLiens(Contexte, ChampWheres); return; }
            }
            List<Dictionary<string, object>> Lignes = Select(Contexte, RefTable, Where);
            if (Lignes.Count > 0) Fill(Lignes[0]);
            _ReadLiens(Contexte, ChampWheres);
        }

        internal void Fill(Dictionary<string, object> Ligne)
        {
            foreach (KeyValuePair<string, object> C in Ligne) _Values[C.Key] = C.Value;
            _Old.Clear();
            _Creation = false;
        }

        internal void _ReadLiens(ContexteMetier Contexte, ChampWhere[] ChampWheres)
        {
            foreach (TClassTable L in _Liens) L.Read(Contexte, ChampWheres);
            foreach (TClassTables L in _Listes) L.Read(Contexte, ChampWheres);
        }

        /// <summary>Conditions d'un chargement : leurs valeurs vont en paramètres @p0, @p1...</summary>
        internal partial class Conditions : List<string>
        {
            public readonly List<object> Valeurs = new List<object>();

            /// <summary>Ajoute la condition, ses {0}, {1}... remplacés par les paramètres de ses valeurs.</summary>
            public void Add(string Condition, params object[] V)
            {
                string[] Noms = new string[V.Length];
                for (int i = 0; i < V.Length; i++) { Noms[i] = "@p" + Valeurs.Count; Valeurs.Add(V[i]); }
                base.Add("(" + (V.Length == 0 ? Condition : string.Format(Condition, Noms)) + ")");
            }

            public void Add(ChampWhere W) { Add(W.Where, W.Valeurs); }
        }

        internal static List<Dictionary<string, object>> Select(ContexteMetier Contexte, TRefTable Ref, Conditions Where)
        {
            string Q = "SELECT " + Ref.Alias + ".* FROM " + Ref.Table + " " + Ref.Alias + (Where.Count > 0 ? " WHERE " + string.Join(" AND ", Where) : "");
            List<Dictionary<string, object>> Res = new List<Dictionary<string, object>>();
            IDbConnection Cnx = Contexte.Pool.GetConnection(Contexte.ProgressTraitment);
            try
            {
                IDbCommand Cmd = Cnx.CreateCommand();
                Cmd.CommandText = Q;
                for (int i = 0; i < Where.Valeurs.Count; i++) SqlConnectionsPool.AddParameter(Cmd, "p" + i, Where.Valeurs[i]);
                using (IDataReader R = Cmd.ExecuteReader())
                    while (R.Read())
                    {
                        Dictionary<string, object> L = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < R.FieldCount; i++) L[R.GetName(i)] = R.IsDBNull(i) ? null : R.GetValue(i);
                        Res.Add(L);
                    }
            }
            finally { Contexte.Pool.Delock(Cnx); }
            return Res;
        }

        /// <summary>Instruction de suppression de la ligne : mise en quarantaine (valeur Quarantaine) si sa table en a une, sinon (ou pour "0") effacement.</summary>
        protected virtual Instruction InstructionDelete(string reference, string Quarantaine)
        {
            TypeQuarantaine Q = (TypeQuarantaine)Convert.ToInt32(string.IsNullOrEmpty(Quarantaine) ? "0" : Quarantaine);
            if (Q == TypeQuarantaine.NonEnQuarantaine || (_ColonnesTable != null && !_ColonnesTable.Contains("quarantaine")))
                return new RepGestionBase.Replication.InstructionDelete(RefTable.Table, reference);
            return new InstructionQuarantaine(RefTable.Table, reference, Q);
        }

        /// <summary>Instructions qui écrivent la ligne : une insertion (ligne créée) ou une mise à jour des colonnes changées.</summary>
        protected virtual List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
        {
            List<Instruction> L = new List<Instruction>();
            // Ligne existante (ou écrite dans la transaction ouverte) sans changement : rien à écrire.
            if ((!_Creation || _Ecrite) && Fields.Count == 0) return L;
            // Ligne insérée par un bloc précédent de la transaction : mise à jour par son numéro magique.
            if (_Ecrite) { L.Add(new InsUpdateMagic(RefTable.Table, Fields, MagicNumber)); Pos += L.Count; return L; }
            Instruction Propre = RefTable.OnCreateInstructionForManual(this, RefTable.Table, _Creation ? Fields : _ToutesValeurs(Fields));
            if (Propre != null) L.Add(Propre);
            // Table de liens (sans numéro propre) : le lien est créé s'il n'existe pas déjà.
            else if (_Creation && _TableLien) L.Add(new InstInsertLienMagic(RefTable.Table, Fields));
            else if (_Creation) L.Add(AutoCalCuls.Count > 0 ? new InsInsertMagic(RefTable.Table, Fields, AutoCalCuls.ToArray()) : new InsInsertMagic(RefTable.Table, Fields));
            else if (Fields.Count > 0) L.Add(new InsUpdateMagic(RefTable.Table, Fields, Convert.ToString(this[Comportement.NomNo_Interne])));
            Pos += L.Count;
            return L;
        }

        /// <summary>Changements d'une ligne existante complétés de ses autres valeurs écrites et de son numéro (instruction propre à la table).</summary>
        private Fields _ToutesValeurs(Fields Changes)
        {
            Fields F = new Fields(Changes);
            foreach (KeyValuePair<string, object> C in _Values)
                if (C.Value != null && F.Find(X => string.Equals(X.Champ, C.Key, StringComparison.OrdinalIgnoreCase)) == null
                    && (string.Equals(C.Key, Comportement.NomNo_Interne, StringComparison.OrdinalIgnoreCase) || _Ecrit(Comportement.Get(C.Key), false))
                    && (_ColonnesTable == null || _ColonnesTable.Count == 0 || _ColonnesTable.Contains(C.Key))) F.Add(new Field(C.Key, C.Value));
            return F;
        }

        /// <summary>Complète les instructions de la ligne.</summary>
        protected virtual void ConstructionWrite(Fields Fields, List<Instruction> EnCours, int Pos) { }

        private static bool _Ecrit(TypeRW T, bool Creation)
        {
            return (T & TypeRW.RW) != 0 || (Creation && (T & TypeRW.PremierCree) == TypeRW.PremierCree);
        }

        /// <summary>Colonnes des tables de la base, lues une fois.</summary>
        private static readonly Dictionary<string, HashSet<string>> _Colonnes = new Dictionary<string, HashSet<string>>();
        /// <summary>Ligne liée qui porte le numéro de son parent (sinon c'est le parent qui porte le sien).</summary>
        private bool _Montante;
        /// <summary>Numéro (magique) du parent créé, écrit avec la ligne liée montante.</summary>
        private Field _CleParent;

        /// <summary>Sens de chaque ligne liée, d'après les colonnes de la table du parent.</summary>
        internal void PrepareLiens(ContexteMetier Contexte)
        {
            HashSet<string> C;
            lock (_Colonnes)
                if (!_Colonnes.TryGetValue(RefTable.Table, out C))
                {
                    C = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    Contexte.SQLReaderParam("SELECT column_name FROM information_schema.columns WHERE table_name = @p0", new object[] { RefTable.Table }, (SQLReaderResult D) => C.Add(D.DataReader.GetString(0)));
                    _Colonnes[RefTable.Table] = C;
                }
            _ColonnesTable = C;
            _TableLien = C.Count > 0 && !C.Contains(Comportement.NomNo_Interne);
            foreach (TClassTable L in _Liens)
            {
                L._Montante = !C.Contains("no_" + L.RefTable.Table);
                L.PrepareLiens(Contexte);
            }
            foreach (TClassTable L in this) L.PrepareLiens(Contexte);
            foreach (TClassTables T in _Listes) foreach (TClassTable L in T) L.PrepareLiens(Contexte);
        }

        /// <summary>Colonnes de la table de la ligne (connues après PrepareLiens).</summary>
        private HashSet<string> _ColonnesTable;
        /// <summary>La table n'a pas de numéro propre : ses lignes sont des liens entre lignes d'autres tables.</summary>
        private bool _TableLien;

        /// <summary>Ligne liée à créer sans aucune valeur donnée (ni écrite par un bloc précédent de la transaction) : elle n'est pas écrite.</summary>
        private bool _Vide { get { return _Creation && !_Ecrite && _Old.Count == 0 && _Donnees.Count == 0 && AutoCalCuls.Count == 0; } }

        /// <summary>Ajoute les instructions des lignes liées descendantes, de la ligne, des lignes liées montantes, puis des listes.</summary>
        internal virtual void Write(List<Instruction> EnCours, ref int Pos)
        {
            string Cle = Comportement.NomNo_Interne;
            if (_Supprime)
            {
                // Les lignes filles effacées avec elle (Delete(true)) s'effacent d'abord.
                foreach (TClassTables T in _Listes) T.Write(EnCours, ref Pos);
                if (!_Creation) EnCours.Add(InstructionDelete(Convert.ToString(this[Cle]), ((int)TypeQuarantaine.Quarantaine).ToString()));
                return;
            }
            // Les lignes référencées (à créer) s'écrivent d'abord : leur numéro magique sert à cette ligne.
            List<Field> Liens = new List<Field>();
            foreach (TClassTable L in _Liens)
                if (!L._Montante && !L._Vide)
                {
                    bool Cree = L._Creation;
                    L.Write(EnCours, ref Pos);
                    string K = L.Comportement.NomNo_Interne;
                    if (Cree || _Creation && this[K] == null && L[K] != null) Liens.Add(L.GetMagicField(K));
                }
            bool Ecrit = (TypeRW & TypeRW.RW) != 0;
            if ((!_Creation || _Ecrite) && RefTable.TypeInsWrite == TypeInsWrite.Insert) Ecrit = false;
            if (Ecrit)
            {
                Fields F = new Fields();
                foreach (KeyValuePair<string, object> C in _Values)
                {
                    if (string.Equals(C.Key, Cle, StringComparison.OrdinalIgnoreCase)) continue;
                    // Valeurs gardées sur la ligne qui ne sont pas des colonnes de sa table (objets liés) : non écrites.
                    if (_ColonnesTable != null && _ColonnesTable.Count > 0 && !_ColonnesTable.Contains(C.Key)) continue;
                    if (!_Ecrit(Comportement.Get(C.Key), _Creation)) continue;
                    if (_Creation && !_Ecrite ? C.Value != null : _Old.ContainsKey(C.Key) && !Equals(_Old[C.Key], C.Value)) F.Add(new Field(C.Key, C.Value));
                }
                // Numéros des lignes liées créées, et du parent créé pour une ligne liée montante.
                foreach (Field X in Liens) F.Add(X);
                if (_CleParent != null) F.Add(_CleParent);
                if (_Creation && !_Ecrite)
                {
                    if (!_TableLien) F.Add(new MagicField(Cle, "", MagicNumber));
                    if (ParentList != null && Parent != null) F.Add(Parent.GetMagicField(Parent.Comportement.NomNo_Interne));
                }
                foreach (Field D in _Donnees) F.Add(D);
                List<Instruction> L = ConstructionWrite(F, ref Pos);
                ConstructionWrite(F, L, Pos);
                if (EvConstructionInstructions != null) EvConstructionInstructions(this, new InstructionsEventArgs(L));
                Instruction = L.Count > 0 ? L[0] : null;
                EnCours.AddRange(L);
            }
            foreach (TClassTable L in _Liens)
                if (L._Montante && !L._Vide)
                {
                    L._CleParent = _Creation ? GetMagicField(Cle) : null;
                    L.Write(EnCours, ref Pos);
                    L._CleParent = null;
                }
            foreach (TClassTables T in _Listes) T.Write(EnCours, ref Pos);
        }

        /// <summary>Les lignes créées prennent le numéro interne que le réplicateur leur a rendu.</summary>
        internal void Numerote(NoReturns Retours)
        {
            string No = _Creation && Retours != null ? Retours.ReturnMagic(MagicNumber) : null;
            if (No != null) _Values[Comportement.NomNo_Interne] = Convert.ToInt64(No);
            foreach (TClassTable L in this) L.Numerote(Retours);
            foreach (TClassTable L in _Liens) L.Numerote(Retours);
            foreach (TClassTables T in _Listes) T.Numerote(Retours);
        }

        /// <summary>Ligne créée par un bloc d'une transaction encore ouverte : son numéro ne viendra qu'au COMMIT, elle est connue par son numéro magique.</summary>
        private bool _Ecrite;

        /// <summary>
        /// Oublie les changements : la ligne est telle qu'en base (après une sauvegarde). Attente : la sauvegarde est un bloc
        /// d'une transaction ouverte, une ligne créée sans numéro rendu y est écrite.
        /// </summary>
        internal void Valide(NoReturns Retours, bool Attente = false)
        {
            string No = _Creation && Retours != null ? Retours.ReturnMagic(MagicNumber) : null;
            if (No != null) { _Values[Comportement.NomNo_Interne] = Convert.ToInt64(No); _Creation = false; _Ecrite = false; _Donnees.Clear(); }
            else if (_Creation && Attente && Instruction != null && !_TableLien) _Ecrite = true;
            _Old.Clear();
            foreach (TClassTable L in this) L.Valide(Retours, Attente);
            foreach (TClassTable L in _Liens) L.Valide(Retours, Attente);
            foreach (TClassTables T in _Listes) T.Valide(Retours, Attente);
        }

        /// <summary>Fin de la transaction : les lignes écrites prennent le numéro rendu au COMMIT (Annule : elles sont de nouveau à créer).</summary>
        internal void FinTransaction(NoReturns Retours, bool Annule)
        {
            string No = _Ecrite && !Annule && Retours != null ? Retours.ReturnMagic(MagicNumber) : null;
            if (No != null) { _Values[Comportement.NomNo_Interne] = Convert.ToInt64(No); _Creation = false; _Donnees.Clear(); }
            if (No != null || Annule) _Ecrite = false;
            foreach (TClassTable L in this) L.FinTransaction(Retours, Annule);
            foreach (TClassTable L in _Liens) L.FinTransaction(Retours, Annule);
            foreach (TClassTables T in _Listes) T.FinTransaction(Retours, Annule);
        }
    }

    /// <summary>Lignes filles d'une ligne : celles dont la colonne « no_parent » vaut le numéro interne du parent.</summary>
    public partial class TClassTables : TClassTable
    {
        protected readonly TClassTable _Parent;
        protected readonly TRefTable _RefTable;
        private readonly List<TClassTable> _Lignes = new List<TClassTable>();
        public event EventHandler<TRefTable.EventArgsConstruction> EvAddNewClassTable;

        public TClassTables(TClassTable Parent, TRefTable RefTable) : this(Parent, RefTable, Parent._ContexteCMetier) { }

        /// <summary>Liste fille de Parent, ou liste principale d'un métier (Parent null).</summary>
        public TClassTables(TClassTable Parent, TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier) : base(null, Parent, RefTable, ContexteCMetier)
        {
            _Parent = Parent;
            _RefTable = RefTable;
            if (Parent != null) Parent._Listes.Add(this);
        }

        public virtual TClassTable NewClassTable() { return new TClassTable(this, _Parent, _RefTable, _ContexteCMetier); }

        /// <summary>Ajoute une ligne à créer ; Champs va aux abonnés de EvAddNewClassTable de la table.</summary>
        public TClassTable AddNewClassTable(params object[] Champs)
        {
            TClassTable L = NewClassTable();
            _Lignes.Add(L);
            _RefTable.OnAddNewClassTable(L, Champs);
            if (EvAddNewClassTable != null) EvAddNewClassTable(this, new TRefTable.EventArgsConstruction(L));
            return L;
        }

        /// <summary>Lignes à afficher : celles qui ne sont pas supprimées.</summary>
        public List<TClassTable> A_Afficher { get { return _Lignes.FindAll(L => !L.A_Supprimer); } }

        public void Sort(IComparer<TClassTable> Comparer) { _Lignes.Sort(Comparer); }

        public override int Count { get { return _Lignes.Count; } }
        public TClassTable this[int Index] { get { return _Lignes[Index]; } }
        public override TClassTable this[MagicNumber Magic]
        {
            get
            {
                TClassTable L = _Lignes.Find(T => T.MagicNumber.Magic == Magic.Magic);
                if (L == null) throw new KeyNotFoundException(_RefTable.Alias);
                return L;
            }
        }

        public override IEnumerator<TClassTable> GetEnumerator() { return _Lignes.GetEnumerator(); }

        public override TClassTable GetNo(object No)
        {
            string Cle = "no_" + _RefTable.Table;
            return _Lignes.Find(T => T[Cle] != null && Convert.ToString(T[Cle]) == Convert.ToString(No));
        }

        public override void Read(ContexteMetier Contexte, params ChampWhere[] ChampWheres)
        {
            // Liste en écriture seule (les lignes d'un mouvement, lues modèle par modèle) : non lue avec son parent.
            if ((TypeRW & TypeRW.Read) == 0) return;
            _Lignes.Clear();
            Conditions Where = new Conditions();
            if (_Parent != null)
            {
                string Cle = "no_" + _Parent.RefTable.Table;
                if (_Parent[Cle] == null) return;
                Where.Add(_RefTable.Alias + "." + Cle + " = {0}", _Parent[Cle]);
            }
            foreach (ChampWhere W in ChampWheres) if (W.Alias == _RefTable.Alias && !string.IsNullOrEmpty(W.Where)) Where.Add(W);
            foreach (Dictionary<string, object> Ligne in Select(Contexte, _RefTable, Where))
            {
                TClassTable L = NewClassTable();
                L.Fill(Ligne);
                _Lignes.Add(L);
                L._ReadLiens(Contexte, ChampWheres);
            }
        }

        internal override void Write(List<Instruction> EnCours, ref int Pos)
        {
            foreach (TClassTable L in _Lignes) if (!L._PlaceeDans(this)) L.Write(EnCours, ref Pos);
            _Lignes.RemoveAll(L => L.IsSupprime);
        }
    }

    /// <summary>Accès typé à une ligne d'un métier.</summary>
    public partial interface IMetierData { }

    public abstract partial class MetierData : IMetierData
    {
        protected readonly TClassTable _ClassTable;
        protected MetierData(TClassTable ClassTable) { _ClassTable = ClassTable; }
        public MagicNumber Magic { get { return _ClassTable.MagicNumber; } }
        public bool IsCreation { get { return _ClassTable.IsCreation; } }
    }

    public abstract partial class AutoMetierData : MetierData
    {
        protected AutoMetierData(TClassTable ClassTable) : base(ClassTable) { }
    }

    /// <summary>
    /// Objet métier : un ensemble de lignes (NewClass) chargées par Load et écrites par Sauvegarde, qui envoie
    /// leurs instructions au réplicateur.
    /// </summary>
    public abstract partial class CMetier
    {
        /// <summary>Lignes construites pour un métier, retrouvées par leur numéro magique.</summary>
        public partial class ContexteCMetier
        {
            internal readonly List<TClassTable> _Lignes = new List<TClassTable>();
            public TClassTable GetClassTable(MagicNumber Magic) { return _Lignes.Find(T => T.MagicNumber.Magic == Magic.Magic); }
        }

        public partial class ContexteMetierEventArgs : EventArgs
        {
            public readonly ContexteMetier ContexteMetier;
            public ContexteMetierEventArgs(ContexteMetier ContexteMetier) { this.ContexteMetier = ContexteMetier; }
        }

        public partial class ContexteMetierNoReturnsEventArgs : ContexteMetierEventArgs
        {
            public readonly NoReturns NoReturns;
            public ContexteMetierNoReturnsEventArgs(ContexteMetier ContexteMetier, NoReturns NoReturns) : base(ContexteMetier) { this.NoReturns = NoReturns; }
        }

        public partial class ContexteMetierNoReturnsEnTransactionEventArgs : ContexteMetierNoReturnsEventArgs
        {
            public ContexteMetierNoReturnsEnTransactionEventArgs(ContexteMetier ContexteMetier, NoReturns NoReturns) : base(ContexteMetier, NoReturns) { }
        }

        public partial class MetierEventArgs : EventArgs
        {
            public readonly CMetier Metier;
            public MetierEventArgs(CMetier Metier) { this.Metier = Metier; }
        }

        public partial class ContexteMetierForLoadEventArgs : ContexteMetierEventArgs
        {
            public readonly List<ChampWhere> ChampWheres;
            public ContexteMetierForLoadEventArgs(ContexteMetier ContexteMetier, List<ChampWhere> ChampWheres) : base(ContexteMetier) { this.ChampWheres = ChampWheres; }
        }

        /// <summary>Les instructions sont gardées dans la transaction du client (sinon envoyées tout de suite).</summary>
        public bool TransactionClient = true;
        public RepCommon.Constantes.RepPriorities RepPriorities = RepCommon.Constantes.RepPriorities.mid;
        public RepCommon.Constantes.JobTypes JobTypes = RepCommon.Constantes.JobTypes.immediat;
        /// <summary>Les opérations sont marquées du magasin du contexte.</summary>
        public bool SegmentationMagasin = true;
        /// <summary>Nombre d'instructions par opération envoyée (0 : une seule opération).</summary>
        public int TailleBlockInstructions;
        protected readonly List<PluginMetier> _PluginMetiers;
        /// <summary>Lignes principales du métier.</summary>
        public TClassTable[] ClassTables = new TClassTable[0];
        protected ContexteCMetier _ContexteCMetier = new ContexteCMetier();

        public event EventHandler<ContexteMetierForLoadEventArgs> EvAvantLoad;
        public event EventHandler<ContexteMetierForLoadEventArgs> EvApresLoad;
        public event EventHandler<ContexteMetierEventArgs> EvAvantSauvegarde;
        public event EventHandler<ContexteMetierNoReturnsEventArgs> EvApresSauvegarde;
        /// <summary>Après l'envoi des instructions, dans la transaction du contexte, avant son COMMIT.</summary>
        public event EventHandler<ContexteMetierNoReturnsEnTransactionEventArgs> EvApresSauvegardeAvantCommit;
        /// <summary>Avant la construction des instructions : les variables du métier sont reportées sur ses lignes.</summary>
        public event EventHandler<MetierEventArgs> EvMiseAjourVariable;

        protected CMetier(List<PluginMetier> PluginMetiers = null, bool AutoNew = true)
        {
            _PluginMetiers = PluginMetiers ?? new List<PluginMetier>();
            if (AutoNew) NewMetier();
        }

        /// <summary>Construit les lignes (vides) du métier.</summary>
        protected abstract TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier);

        /// <summary>Codes des erreurs qui empêchent la sauvegarde (vide : données valides).</summary>
        public virtual List<int> ListCheckData(ContexteMetier ContexteMetier) { return new List<int>(); }

        /// <summary>Ajoute un plug-in, attaché aux lignes de sa table au prochain NewMetier.</summary>
        protected void AddPlugin(PluginMetier Plugin) { _PluginMetiers.Add(Plugin); }

        /// <summary>Repart d'un métier à créer.</summary>
        public void NewMetier()
        {
            _ContexteCMetier = new ContexteCMetier();
            ClassTables = NewClass(null, _ContexteCMetier);
            foreach (PluginMetier P in _PluginMetiers)
                foreach (TClassTable T in ClassTables) if (T.RefTable.Table == P.Table) P.Attach(T);
        }

        public virtual bool IsCreation() { return ClassTables.Length > 0 && ClassTables[0].IsCreation; }

        /// <summary>Le métier chargé devient un métier à créer (copie).</summary>
        public virtual void CloneNew() { foreach (TClassTable T in ClassTables) T.CloneNew(); }

        /// <summary>Chargement d'une partie du métier ; Data précise la partie pour les métiers qui le redéfinissent.</summary>
        public void LoadPartiel(ContexteMetier Contexte, object Data, params ChampWhere[] ChampWheres) { _LoadPartiel(Contexte, Data, ChampWheres); }
        protected virtual void _LoadPartiel(ContexteMetier Contexte, object Data, params ChampWhere[] ChampWheres) { Load(Contexte, ChampWheres); }
        public bool IsModification() { return !IsCreation(); }

        /// <summary>Charge le métier : les lignes principales selon leurs conditions, puis leurs tables liées.</summary>
        public void Load(ContexteMetier Contexte, params ChampWhere[] ChampWheres)
        {
            NewMetier();
            ContexteMetierForLoadEventArgs E = new ContexteMetierForLoadEventArgs(Contexte, new List<ChampWhere>(ChampWheres));
            if (EvAvantLoad != null) EvAvantLoad(this, E);
            foreach (PluginMetier P in _PluginMetiers) P.OnAvantLoad(E);
            ChampWhere[] Wheres = E.ChampWheres.ToArray();
            foreach (TClassTable T in ClassTables) T.Read(Contexte, Wheres);
            // Rien de lu (aucune ligne ne répond) : le métier reste vide, sans traitement d'après chargement.
            if (!Array.Exists(ClassTables, T => T is TClassTables ? T.Count > 0 : T.IsPrimaryKey)) return;
            if (EvApresLoad != null) EvApresLoad(this, E);
            foreach (PluginMetier P in _PluginMetiers) P.OnApresLoad(E);
        }

        /// <summary>Envoie au réplicateur les écritures des lignes créées, changées ou supprimées ; Reload recharge le métier.</summary>
        public virtual void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            _ContexteSauvegarde = ContexteMetier;
            if (EvAvantSauvegarde != null && !_SansAvantSauvegarde) EvAvantSauvegarde(this, new ContexteMetierEventArgs(ContexteMetier));
            if (EvMiseAjourVariable != null) EvMiseAjourVariable(this, new MetierEventArgs(this));
            // Les métiers liés (EvAvantSauvegardeBlock) se sauvegardent d'abord, dans la même transaction.
            bool Block = EvAvantSauvegardeBlock != null;
            if (Block && TransactionClient) ContexteMetier.Transaction();
            try { if (Block) EvAvantSauvegardeBlock(this, new ContexteMetierNoReturnsEnTransactionEventArgs(ContexteMetier, null)); }
            catch { if (TransactionClient && ContexteMetier.IsTransaction) ContexteMetier.RollBack(); throw; }
            List<Instruction> EnCours = new List<Instruction>();
            int Pos = 0;
            foreach (TClassTable T in ClassTables) T.PrepareLiens(ContexteMetier);
            foreach (TClassTable T in ClassTables) T.Write(EnCours, ref Pos);
            NoReturns Retours = null;
            // Les instructions du métier et celles des abonnés avant COMMIT forment une seule opération.
            if (TransactionClient && !Block) ContexteMetier.Transaction();
            try
            {
            string[] Magasins = SegmentationMagasin && !string.IsNullOrEmpty(ContexteMetier.NoMagasin) ? new[] { ContexteMetier.NoMagasin } : null;
            int Bloc = TailleBlockInstructions > 0 ? TailleBlockInstructions : Math.Max(1, EnCours.Count);
            for (int i = 0; i < EnCours.Count; i += Bloc)
            {
                Instructions L = new Instructions();
                foreach (Instruction I in EnCours.GetRange(i, Math.Min(Bloc, EnCours.Count - i))) L.Add(I);
                NoReturns R = ContexteMetier.SendToReplicateur(L, RepPriorities, JobTypes, Magasins);
                if (Retours == null) Retours = R;
                else if (R != null) { Retours.ListReturn.AddRange(R.ListReturn); Retours.ListMagic.AddRange(R.ListMagic); }
            }
            if (EvApresSauvegardeAvantCommit != null) EvApresSauvegardeAvantCommit(this, new ContexteMetierNoReturnsEnTransactionEventArgs(ContexteMetier, Retours));
            if (TransactionClient) Retours = ContexteMetier.Commit() ?? Retours;
            }
            catch
            {
                if (TransactionClient && ContexteMetier.IsTransaction) ContexteMetier.RollBack();
                throw;
            }
            // Dans une transaction englobante, les numéros n'arrivent qu'à son COMMIT : l'après-sauvegarde les attend.
            if (ContexteMetier.IsTransaction)
            {
                // D'ici là, les lignes créées par ce bloc sont connues par leur numéro magique : le bloc suivant les met à jour.
                foreach (TClassTable T in ClassTables) T.Valide(Retours, true);
                ContexteMetier.Transaction().EvCloture += (s, a) => _ApresSauvegarde(ContexteMetier, a.NoReturns, Reload);
                ContexteMetier.Commit();
            }
            else _ApresSauvegarde(ContexteMetier, Retours, Reload);
        }

        /// <summary>Les lignes créées prennent leurs numéros, puis vient l'événement d'après sauvegarde, puis le rechargement ou la validation.</summary>
        private void _ApresSauvegarde(ContexteMetier ContexteMetier, NoReturns Retours, bool Reload)
        {
            foreach (TClassTable T in ClassTables) T.Numerote(Retours);
            if (EvApresSauvegarde != null) EvApresSauvegarde(this, new ContexteMetierNoReturnsEventArgs(ContexteMetier, Retours));
            if (Reload && ClassTables.Length > 0) _Recharge(ContexteMetier, Retours);
            else foreach (TClassTable T in ClassTables) T.Valide(Retours);
        }

        private void _Recharge(ContexteMetier Contexte, NoReturns Retours)
        {
            TClassTable T = ClassTables[0];
            string Cle = T.Comportement.NomNo_Interne;
            object No = T[Cle];
            if (No == null && Retours != null) No = Retours.ReturnMagic(T.MagicNumber);
            if (No != null) Load(Contexte, new ChampWhere(T.RefTable.Alias, T.RefTable.Alias + "." + Cle + " = {0}", new[] { No }));
        }

        /// <summary>Instructions qui suppriment le métier de ce numéro.</summary>
        public virtual Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            Instructions L = new Instructions();
            // avec quarantaine : la ligne est mise en quarantaine ; sans : elle est effacée
            if (ClassTables.Length > 0)
                L.Add(Quarantaine == TypeQuarantaine.NonEnQuarantaine ? new RepGestionBase.Replication.InstructionDelete(ClassTables[0].RefTable.Table, No_Metier) : new InstructionQuarantaine(ClassTables[0].RefTable.Table, No_Metier, Quarantaine));
            return L;
        }
    }
}
