// Additions for 020_norteRo (vouchers, invoices, companies) to the replacement of the product's RepMetier library (not in this repository).
using System;
using System.Collections.Generic;
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace RepMetier
{
    public abstract partial class CMetier
    {
        private ULog _Logs;

        /// <summary>Nom du journal du métier (par défaut le nom de sa classe).</summary>
        protected virtual string Journal { get { return GetType().Name; } }

        /// <summary>Journal du métier, sous le journal de l'application.</summary>
        public ULog Logs { get { return _Logs ?? (_Logs = ULog.AppLog.CreateLogOperation(Journal)); } }

        public partial class ContexteMetierNoReturnsEnTransactionEventArgs
        {
            /// <summary>Contexte de la transaction en cours.</summary>
            public ContexteMetier ContextTransaction { get { return ContexteMetier; } }
        }
    }

    public partial class TClassTable
    {
        /// <summary>Toutes les colonnes de la ligne passent en lecture seule : plus aucune n'est écrite.</summary>
        public void SetLectureAll() { Comportement.ForceAll(TypeRW.Lecture); }

        /// <summary>Colonnes changées depuis le chargement.</summary>
        public HashSet<string> GetModifiedFields()
        {
            HashSet<string> L = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string C in _Old.Keys) if (GetIsModifDonnee(C) || _Old[C] == _AReecrire) L.Add(C);
            return L;
        }

        /// <summary>Instructions qui écrivent la ligne et ses tables liées (ligne à créer après CloneNew).</summary>
        public List<Instruction> GetNewList(ContexteMetier Contexte)
        {
            List<Instruction> L = new List<Instruction>();
            int Pos = 0;
            PrepareLiens(Contexte);
            Write(L, ref Pos);
            return L;
        }
    }

    public partial class TClassTables
    {
        /// <summary>Lignes filles de la table des références (les métiers en donnent une).</summary>
        public TClassTables(TClassTable Parent, TRefTable[] RefTables) : this(Parent, RefTables[0]) { }
    }
}

namespace RepGestionBase
{
    public static partial class ContexteMetierRequetes
    {
        /// <summary>Ajoute une liste d'instructions.</summary>
        public static void Add(this Instructions Instructions, List<Instruction> Liste) { foreach (Instruction I in Liste) Instructions.Add(I); }
    }
}
