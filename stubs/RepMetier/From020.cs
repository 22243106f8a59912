// Additions for 020_norteRo (models, barcodes) to the replacement of the product's RepMetier library (not in this repository).
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace RepMetier
{
    public partial class TClassTable
    {
        /// <summary>Lecture/écriture de toutes les colonnes de la ligne.</summary>
        public void LectureON(TypeRW TypeRW) { Comportement.ForceAll(TypeRW); }

        /// <summary>La ligne sera créée à la sauvegarde, avec un nouveau numéro.</summary>
        public void SetCreation()
        {
            _Creation = true;
            _Ecrite = false;
            _Values.Remove(Comportement.NomNo_Interne);
        }

        /// <summary>Rétablit la ligne de ce numéro magique (elle-même ou une ligne de la liste).</summary>
        public void Restore(MagicNumber Magic) { (Magic.Magic == MagicNumber.Magic ? this : this[Magic]).Restore(); }

        /// <summary>Remplace la ligne référencée (catégorie, niveau) de cet alias.</summary>
        public void SetTableCategorie(string Alias, TClassTable Table) { SetTable(Alias, Table); }

        /// <summary>La colonne reçoit le numéro de la ligne Table (son numéro magique tant qu'elle n'est pas créée).</summary>
        public void SetPointeurMemoire(TClassTable Table, string Colonne) { SetChampDonnee(Colonne, Table.GetMagicField(Colonne)); }

        private TypeRW? _TypeRW;
        /// <summary>Lecture/écriture de la ligne ; par défaut celle de sa liste, sinon celle de sa table.</summary>
        public TypeRW TypeRW { get { return _TypeRW ?? (ParentList != null ? ParentList.TypeRW : RefTable.TypeRW); } set { _TypeRW = value; } }

        /// <summary>Numéro interne de la ligne (null tant qu'elle n'est pas créée).</summary>
        public long? PrimaryKey { get { object V = this[Comportement.NomNo_Interne]; return _Creation || V == null ? (long?)null : Convert.ToInt64(V); } }
        public bool IsModification { get { return !_Creation; } }
        /// <summary>Nombre de lignes d'une liste (0 pour une ligne seule).</summary>
        public virtual int Count { get { int N = 0; foreach (TClassTable T in this) N++; return N; } }

        /// <summary>
        /// Cette place reçoit la ligne Table, déjà construite ailleurs : une ligne liée, ou une ligne de liste qui reçoit une ligne
        /// liée (le prix d'un article de MetierSolde, écrit par sa propre ligne), est remplacée par elle ; une ligne de liste (ou
        /// seule) qui reçoit une ligne de liste ou une ligne seule devient elle (mêmes valeurs, partagées, même numéro magique,
        /// même état) et garde ses listes, où MetierMvt._LoadPartiel range les détails qu'il relie.
        /// </summary>
        public void LienTClassTable(TClassTable Table)
        {
            if (ParentList == null && Parent != null) { Parent.SetTable(RefTable.Alias, Table); return; }
            if (ParentList != null && Table.ParentList == null && Table.Parent != null) { ParentList._Remplace(this, Table); return; }
            _Values = Table._Values;
            _Old = Table._Old;
            _Creation = Table._Creation;
            _Supprime = Table._Supprime;
            MagicNumber = Table.MagicNumber;
        }

        /// <summary>Reprend les valeurs de Source, de ses lignes liées et de ses listes (sauf le numéro du parent).</summary>
        public void LienTClassTableFull(TClassTable Source)
        {
            foreach (KeyValuePair<string, object> C in Source._Values)
                if (Parent == null || !string.Equals(C.Key, Parent.Comportement.NomNo_Interne, StringComparison.OrdinalIgnoreCase)) this[C.Key] = C.Value;
            foreach (TClassTable L in _Liens)
            {
                TClassTable S = Source._Liens.Find(T => T.RefTable.Alias == L.RefTable.Alias);
                if (S != null) L.LienTClassTableFull(S);
            }
            foreach (TClassTables T in _Listes)
            {
                TClassTables S = Source._Listes.Find(X => X.RefTable.Alias == T.RefTable.Alias);
                if (S != null) foreach (TClassTable R in S) T.AddNewClassTable().LienTClassTableFull(R);
            }
        }

        /// <summary>Lit la ligne dans un contexte de lecture.</summary>
        public void Read(ContexteMetier Contexte, ContexteDeLecture Lecture, List<ChampWhere> ChampWheres) { Read(Contexte, ChampWheres.ToArray()); }
    }

    /// <summary>Lignes déjà chargées d'un métier, au moment d'une lecture complémentaire.</summary>
    public partial class ContexteDeLecture
    {
        public readonly TClassTable[] Tables;
        private ContexteDeLecture(TClassTable[] Tables) { this.Tables = Tables; }
        public static ContexteDeLecture ReBuildContexteDeLecture(TClassTable[] Tables) { return new ContexteDeLecture(Tables); }
    }

    public abstract partial class MetierData
    {
        /// <summary>Ligne qui porte celle de la donnée (ligne parente d'une ligne liée ou d'une ligne de liste).</summary>
        protected TClassTable ParentClassTable { get { return _ClassTable.Parent; } }
    }

    public partial class TClassTables
    {
        /// <summary>Vide la liste avant une nouvelle lecture : les lignes sont retirées de la mémoire, pas effacées en base (MetierMvt._ClearBuffer).</summary>
        public void RemoveAll() { _Lignes.Clear(); }

        /// <summary>Retire la ligne de la liste sans l'effacer en base.</summary>
        public void Remove(TClassTable Ligne) { _Lignes.Remove(Ligne); }
        internal void _Remplace(TClassTable Ancienne, TClassTable Nouvelle) { _Lignes[_Lignes.IndexOf(Ancienne)] = Nouvelle; }
        public void Sort(Comparison<TClassTable> Comparaison) { _Lignes.Sort(Comparaison); }
        /// <summary>Numéros internes des lignes créées en base.</summary>
        public List<long> PrimaryKeys { get { List<long> L = new List<long>(); foreach (TClassTable T in _Lignes) if (T.PrimaryKey != null) L.Add(T.PrimaryKey.Value); return L; } }
    }

    public abstract partial class CMetier
    {
        /// <summary>Contexte de la sauvegarde en cours.</summary>
        private ContexteMetier _ContexteSauvegarde;

        public RepCommon.Constantes.RepPriorities GetRepPriorities() { return RepPriorities; }

        /// <summary>Verrou des lectures et reconstructions des lignes du métier.</summary>
        protected readonly object MutexRead = new object();

        /// <summary>Dans la transaction, avant l'écriture des lignes : les métiers liés s'y sauvegardent.</summary>
        public event EventHandler<ContexteMetierNoReturnsEnTransactionEventArgs> EvAvantSauvegardeBlock;

        /// <summary>Oublie les lignes de T (et de ses tables liées) retrouvées par numéro magique.</summary>
        protected void Clear(TClassTable T)
        {
            _ContexteCMetier._Lignes.Remove(T);
            foreach (TClassTable L in T._Liens) Clear(L);
            foreach (TClassTables L in T._Listes) { foreach (TClassTable R in L) Clear(R); _ContexteCMetier._Lignes.Remove(L); }
        }

        /// <summary>Sauvegarde par blocs : une transaction ouverte, chaque BlockSauvegarde y envoie l'état du métier.</summary>
        public ContextTransaction BeginTransation(ContexteMetier ContexteMetier, bool Reload, bool PurgeOld)
        {
            _ContexteSauvegarde = ContexteMetier;
            _BlocsSuivants = false;
            return new ContextTransaction(ContexteMetier, ContexteMetier.Transaction(Reload, PurgeOld));
        }

        /// <summary>Un bloc a déjà été sauvegardé dans la transaction : l'avant-sauvegarde (EvAvantSauvegarde) n'est plus levée par les blocs suivants.</summary>
        private bool _BlocsSuivants;
        private bool _SansAvantSauvegarde;

        /// <summary>Sauvegarde un bloc ; seul le premier bloc de la transaction lève l'avant-sauvegarde (les appelants la lèvent eux-mêmes, OnAvantSauvegarde, avant les suivants).</summary>
        public void BlockSauvegarde()
        {
            _SansAvantSauvegarde = _BlocsSuivants;
            try { Sauvegarde(_ContexteSauvegarde); }
            finally { _SansAvantSauvegarde = false; }
            _BlocsSuivants = true;
        }
        public NoReturns Commit()
        {
            _BlocsSuivants = false;
            NoReturns R = _ContexteSauvegarde.Commit();
            if (!_ContexteSauvegarde.IsTransaction) foreach (TClassTable T in ClassTables) T.FinTransaction(R, false);
            return R;
        }
        public void RollBack()
        {
            _BlocsSuivants = false;
            if (_ContexteSauvegarde.IsTransaction) _ContexteSauvegarde.RollBack();
            foreach (TClassTable T in ClassTables) T.FinTransaction(null, true);
        }

        /// <summary>Vrai si la ligne de ce numéro existe encore (elle peut être effacée en masse).</summary>
        public static bool IsDeleteMasseSQL(ContexteMetier ContexteMetier, string Table, long No)
        {
            return Convert.ToInt64(ContexteMetier.SQLReaderParam(string.Format("SELECT count(*) FROM {0} WHERE no_{0} = @p0", Table), No)) > 0;
        }

        /// <summary>Efface les lignes de Table dont la requête rend les numéros internes.</summary>
        public static void DeleteMasseSQL(ContexteMetier ContexteMetier, string Query, string Table)
        {
            List<string> Nos = new List<string>();
            ContexteMetier.SQLReader(Query, (RepGestionSQL.SQLReaderResult D) => Nos.Add(Convert.ToString(D.DataReader.GetValue(0))));
            if (Nos.Count > 0) ContexteMetier.SendToReplicateur(new InstructionDeleteMasse(Table, Nos));
        }
        public static void DeleteMasseSQL(ContexteMetier ContexteMetier, string Table, long No) { ContexteMetier.SendToReplicateur(new RepGestionBase.Replication.InstructionDelete(Table, No.ToString())); }

        /// <summary>Envoie, dans le contexte de la sauvegarde en cours, les instructions par blocs de Taille.</summary>
        protected void SauvegardeParBlock(int Taille, Instructions Instructions)
        {
            for (int i = 0; i < Instructions.Count; i += Taille)
            {
                Instructions Bloc = new Instructions();
                for (int j = i; j < i + Taille && j < Instructions.Count; j++) Bloc.Add(Instructions[j]);
                _ContexteSauvegarde.SendToReplicateur(Bloc, RepPriorities, JobTypes);
            }
        }
    }
}
