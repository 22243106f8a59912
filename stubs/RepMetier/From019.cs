// Additions for 019_torbeZo to the replacement of the product's RepMetier library (not in this repository): how a business object names itself, row helpers, list queries of a context.
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace RepMetier
{
    public abstract partial class CMetier
    {
        protected CMetier(bool AutoNew) : this(null, AutoNew) { }

        /// <summary>Numéro du métier : celui de sa ligne principale ("" à la création).</summary>
        public virtual string RetourRef()
        {
            return ClassTables.Length > 0 ? Convert.ToString(ClassTables[0][ClassTables[0].Comportement.NomNo_Interne]) : "";
        }

        /// <summary>Texte qui désigne le métier dans les messages.</summary>
        public virtual string GetQualification() { return ""; }

        /// <summary>Champ d'une colonne de la ligne principale (numéro magique si la ligne est à créer).</summary>
        protected MagicField GetPrincipalMagicField(string Colonne) { return ClassTables[0].GetMagicField(Colonne); }
    }

    public partial class TRefTable
    {
        public TRefTable(string Table, TypeRW TypeRW) : this(Table) { this.TypeRW = TypeRW; }
    }

    public partial class Comportement
    {
        /// <summary>Lecture/écriture de toutes les colonnes de la ligne.</summary>
        public TypeRW TypeRW { get { return _Tout ?? _Table.RefTable.TypeRW; } set { ForceAll(value); } }
    }

    public partial class TClassTable
    {
        /// <summary>Lignes non supprimées d'une liste (aucune pour une ligne seule).</summary>
        public List<TClassTable> A_Afficher
        {
            get { List<TClassTable> L = new List<TClassTable>(); foreach (TClassTable T in this) if (!T.A_Supprimer) L.Add(T); return L; }
        }

        /// <summary>Ajoute une ligne à créer à la liste.</summary>
        public TClassTable AddNewClassTable(params object[] Champs)
        {
            TClassTables L = this as TClassTables;
            if (L == null) throw new InvalidOperationException(RefTable.Alias + " n'est pas une liste");
            return L.AddNewClassTable(Champs);
        }

        public bool IsGetModificationChamp(string Colonne) { return GetIsModifDonnee(Colonne); }

        /// <summary>La colonne prend le numéro (éventuellement magique) d'une autre ligne.</summary>
        public void SetMagicField(string Colonne, MagicField Champ) { SetChampDonnee(Colonne, Champ); }

        /// <summary>
        /// La ligne et ses tables liées deviennent des lignes à créer (nouveaux numéros), sauf celles des alias Garder,
        /// qui restent les mêmes lignes et suivent la copie.
        /// </summary>
        public void CloneTClassTable(HashSet<string> Garder)
        {
            if (!Garder.Contains(RefTable.Alias))
            {
                _Creation = true;
                MagicNumber = MagicNumber.CreateMagic();
                _Values.Remove(Comportement.NomNo_Interne);
                _Old.Clear();
            }
            foreach (TClassTable L in _Liens) L.CloneTClassTable(Garder);
            foreach (TClassTables T in _Listes) foreach (TClassTable L in T) L.CloneTClassTable(Garder);
        }
    }
}

namespace RepGestionBase
{
    public static partial class ContexteMetierRequetes
    {
        /// <summary>Valeurs de la colonne Colonne des lignes de la requête.</summary>
        public static List<T> SqlQueryList<T>(this ContexteMetier Contexte, string Query, int Colonne)
        {
            List<T> L = new List<T>();
            Contexte.SQLReader(Query, (SQLReaderResult D) => L.Add((T)Convert.ChangeType(D.DataReader.GetValue(Colonne), typeof(T))));
            return L;
        }

        public static List<long> SqlQueryListInt64(this ContexteMetier Contexte, string Query) { return SqlQueryList<long>(Contexte, Query, 0); }

        /// <summary>Envoie une instruction seule au réplicateur.</summary>
        public static NoReturns SendToReplicateur(this ContexteMetier Contexte, Instruction Instruction, RepCommon.Constantes.RepPriorities RepPriorities, RepCommon.Constantes.JobTypes JobTypes, string[] No_Magasins = null, bool Differee = false)
        {
            Instructions L = new Instructions();
            L.Add(Instruction);
            return Contexte.SendToReplicateur(L, RepPriorities, JobTypes, No_Magasins, Differee);
        }

        /// <summary>Première valeur de la requête, du type T (défaut de T si aucune ligne).</summary>
        public static T SQLReader<T>(this ContexteMetier Contexte, string Query)
        {
            object V = Contexte.SQLReader(Query);
            return V == null ? default(T) : (T)Convert.ChangeType(V, typeof(T));
        }
    }
}
