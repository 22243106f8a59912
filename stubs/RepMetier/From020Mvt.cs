// Additions for 020_norteRo (movements) to the replacement of the product's RepMetier library (not in this repository): saves by block, write blocks, pointers between rows, error texts.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace RepMetier
{
    /// <summary>Transaction ouverte par un métier sur son contexte (InterContexteTransaction : celle du contexte).</summary>
    public partial class ContextTransaction
    {
        public readonly ContexteMetier ContexteMetier;
        public readonly ContexteMetier.ContexteTransaction InterContexteTransaction;
        public ContextTransaction(ContexteMetier ContexteMetier, ContexteMetier.ContexteTransaction InterContexteTransaction)
        {
            this.ContexteMetier = ContexteMetier;
            this.InterContexteTransaction = InterContexteTransaction;
        }
    }

    public partial class ContexteDeLecture
    {
        /// <summary>Contexte de lecture des lignes déjà chargées sous une ligne.</summary>
        public static ContexteDeLecture ReBuildContexteDeLecture(TClassTable Table) { return ReBuildContexteDeLecture(new[] { Table }); }
    }

    /// <summary>Contexte d'une sauvegarde en cours.</summary>
    public partial class ContexteDeSauvegarde
    {
        public readonly ContexteMetier ContexteMetier;
        public ContexteDeSauvegarde(ContexteMetier ContexteMetier) { this.ContexteMetier = ContexteMetier; }
    }

    /// <summary>Instructions écrites pour des lignes, par blocs envoyés chacun en une opération.</summary>
    public partial class BlockInstructions : List<BlockInstructions.InformationBlock>
    {
        public partial class InformationBlock
        {
            private readonly Instructions _Instructions = new Instructions();
            public InformationBlock(IEnumerable<Instruction> L) { foreach (Instruction I in L) _Instructions.Add(I); }
            public Instructions GetInstuctions() { return _Instructions; }
        }
    }

    public abstract partial class CMetier
    {
        public partial class ContexteMetierNoReturnsEnTransactionEventArgs
        {
            public ContexteDeSauvegarde ContexteDeSauvegarde { get { return new ContexteDeSauvegarde(ContexteMetier); } }
        }

        /// <summary>Prévient les abonnés qu'une sauvegarde se prépare.</summary>
        protected void OnAvantSauvegarde(ContexteMetier Contexte)
        {
            if (EvAvantSauvegarde != null) EvAvantSauvegarde(this, new ContexteMetierEventArgs(Contexte));
        }

        /// <summary>
        /// Envoie les instructions par blocs de Taille, en une opération par bloc, lues par les magasins donnés ;
        /// dans la transaction ouverte par BeginTransation s'il y en a une.
        /// </summary>
        public void SauvegardeParBlock(int Taille, Instructions Instructions, string[] No_Magasins, RepCommon.Constantes.RepPriorities? Priorite = null, RepCommon.Constantes.JobTypes? JobType = null, bool Differee = false)
        {
            ContexteMetier Contexte = _ContexteSauvegarde;
            for (int i = 0; i < Instructions.Count; i += Taille)
            {
                Instructions Bloc = new Instructions();
                for (int j = i; j < i + Taille && j < Instructions.Count; j++) Bloc.Add(Instructions[j]);
                Contexte.SendToReplicateur(Bloc, Priorite ?? RepPriorities, JobType ?? JobTypes, No_Magasins, Differee);
            }
        }

        /// <summary>Texte de l'erreur Code documentée par l'attribut ErreurAttribut de ListCheckData (« n : texte »).</summary>
        public string DescriptionError(int Code)
        {
            foreach (ErreurAttribut A in GetType().GetMethod("ListCheckData").GetCustomAttributes(typeof(ErreurAttribut), true))
                foreach (string Ligne in A.Description.Split('\n'))
                {
                    Match M = Regex.Match(Ligne, @"^\s*(\d+)\s*:\s*(.*?)\s*$");
                    if (M.Success && int.Parse(M.Groups[1].Value) == Code) return M.Groups[2].Value;
                }
            return Code.ToString();
        }

        /// <summary>Supprime de la table, ligne par ligne, celles de clé double (Champ1, Champ2) que la requête rend (Condition : « a = {0} and b = {1} »).</summary>
        public static void DeleteMasseSQL(ContexteMetier Contexte, string Query, string Table, string Condition, string Champ1, string Champ2)
        {
            Instructions L = new Instructions();
            Contexte.SQLReader(Query, (SQLReaderResult D) =>
                L.Add(new InstructionDeleteMasse(Table, new List<string>(), Condition.Replace("{1}", "{2}").Replace("{0}", "{1}"),
                    new Field(Champ1, D.DataReader.GetValue(0)), new Field(Champ2, D.DataReader.GetValue(1)))));
            if (L.Count > 0) Contexte.SendToReplicateur(L);
        }
    }

    public partial class TClassTable
    {
        protected Comportement _Comportement { get { return Comportement; } }
        protected Instruction _Instruction { get { return Instruction; } set { Instruction = value; } }
        /// <summary>Vrai si la colonne (numéro interne) n'a pas encore de valeur : ligne à créer.</summary>
        protected bool IsNew(string Colonne) { return this[Colonne] == null; }

        /// <summary>La colonne reçoit la colonne ColonneSource de Table (son numéro magique tant qu'elle n'est pas créée).</summary>
        public void SetPointeurMemoire(TClassTable Table, string Colonne, string ColonneSource) { SetChampDonnee(Colonne, Table.GetMagicField(ColonneSource)); }

        /// <summary>Le calcul Index de la ligne prend la valeur calculée pour le calcul Index de Source (ForceValeur : valeur de référence du calcul).</summary>
        public void SetPointeurMemoireAutoCalcul(TClassTable Source, int Index, string ForceValeur)
        {
            AutoCalCuls[Index].ForceValeur = ForceValeur;
            if (!Source.AutoCalCuls[Index].Liens.Contains(AutoCalCuls[Index].IdAuto)) Source.AutoCalCuls[Index].Liens.Add(AutoCalCuls[Index].IdAuto);
        }

        /// <summary>Trie les lignes d'une liste.</summary>
        public void Sort(IComparer<TClassTable> Comparer) { ((TClassTables)this).Sort(Comparer); }

        /// <summary>Instructions qui écrivent la ligne et ses tables liées, en un bloc.</summary>
        public BlockInstructions Write(ContexteDeSauvegarde Contexte)
        {
            PrepareLiens(Contexte.ContexteMetier);
            List<Instruction> L = new List<Instruction>();
            int Pos = 0;
            Write(L, ref Pos);
            BlockInstructions B = new BlockInstructions();
            if (L.Count > 0) B.Add(new BlockInstructions.InformationBlock(L));
            return B;
        }
    }

    public partial class TClassTable
    {
        /// <summary>Ligne Index d'une liste.</summary>
        public TClassTable this[int Index] { get { return ((TClassTables)this)[Index]; } }
    }

    public partial class TClassTables
    {
        /// <summary>Liste principale d'un métier.</summary>
        public TClassTables(TRefTable RefTable, CMetier.ContexteCMetier ContexteCMetier) : this(null, RefTable, ContexteCMetier) { }
    }

    public partial class Comportement
    {
        /// <summary>Colonnes de la ligne qui sont lues et écrites.</summary>
        public List<string> GetListChampRW() { return _Table._NomsColonnes().FindAll(C => (Get(C) & TypeRW.Write) == TypeRW.Write); }
    }

    public partial class TClassTable
    {
        internal List<string> _NomsColonnes() { return new List<string>(_Values.Keys); }
    }

    public static partial class NoReturnsExtensions
    {
        /// <summary>Ajoute les retours d'une autre opération.</summary>
        public static void Add(this NoReturns N, NoReturns Autres)
        {
            if (Autres == null) return;
            N.ListReturn.AddRange(Autres.ListReturn);
            N.ListMagic.AddRange(Autres.ListMagic);
        }
    }
}
