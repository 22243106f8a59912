// Additions for 012 to the replacement of the product's RepClient library (not in this repository): array columns (array_accum of
// 012's markdown plan list) carried through the service's XML rows, which a DataTable cannot write as arrays.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace RepClient.RepMessaging
{
    /// <summary>
    /// Colonnes tableaux d'une réponse "sql" : le service les écrit en texte (chaque élément en base 64 précédé de "=",
    /// "!" pour NULL, séparés par ","), avec le type de leurs éléments dans la propriété "tableau" de la colonne ; le
    /// client les relit en tableaux de ce type.
    /// </summary>
    public static partial class TableauxSql
    {
        private const string Propriete = "tableau";

        /// <summary>La table, ses colonnes tableaux en texte (la table elle-même si elle n'en a pas).</summary>
        public static DataTable VersTexte(DataTable Table)
        {
            // Npgsql gives an array column the type System.Array: its elements' type is read on its values.
            if (!_A(Table, _Tableau)) return Table;
            DataTable T = new DataTable(Table.TableName);
            foreach (object K in Table.ExtendedProperties.Keys) T.ExtendedProperties[K] = Table.ExtendedProperties[K];
            foreach (DataColumn C in Table.Columns)
            {
                DataColumn N = T.Columns.Add(C.ColumnName, _Tableau(C) ? typeof(string) : C.DataType);
                if (!_Tableau(C)) continue;
                Type E = C.DataType.IsArray ? C.DataType.GetElementType() : null;
                foreach (DataRow R in Table.Rows) if (E == null && R[C] is Array) E = R[C].GetType().GetElementType();
                N.ExtendedProperties[Propriete] = (E ?? typeof(string)).FullName;
            }
            foreach (DataRow R in Table.Rows)
            {
                object[] V = R.ItemArray;
                for (int i = 0; i < V.Length; i++)
                    if (V[i] is Array) V[i] = _Texte((Array)V[i]);
                T.Rows.Add(V);
            }
            return T;
        }

        /// <summary>La table lue, ses colonnes marquées "tableau" rendues en tableaux (la table elle-même s'il n'y en a pas).</summary>
        public static DataTable DepuisTexte(DataTable Table)
        {
            if (!_A(Table, C => C.ExtendedProperties.ContainsKey(Propriete))) return Table;
            DataTable T = new DataTable(Table.TableName);
            foreach (object K in Table.ExtendedProperties.Keys) T.ExtendedProperties[K] = Table.ExtendedProperties[K];
            Type[] Elements = new Type[Table.Columns.Count];
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                DataColumn C = Table.Columns[i];
                Elements[i] = C.ExtendedProperties.ContainsKey(Propriete) ? Type.GetType(Convert.ToString(C.ExtendedProperties[Propriete])) : null;
                T.Columns.Add(C.ColumnName, Elements[i] == null ? C.DataType : Elements[i].MakeArrayType());
            }
            foreach (DataRow R in Table.Rows)
            {
                object[] V = R.ItemArray;
                for (int i = 0; i < V.Length; i++)
                    if (Elements[i] != null && V[i] is string) V[i] = _Tableau((string)V[i], Elements[i]);
                T.Rows.Add(V);
            }
            return T;
        }

        private static bool _Tableau(DataColumn C) { return C.DataType == typeof(Array) || C.DataType.IsArray; }

        private static bool _A(DataTable Table, Func<DataColumn, bool> Test)
        {
            foreach (DataColumn C in Table.Columns) if (Test(C)) return true;
            return false;
        }

        private static string _Texte(Array Valeurs)
        {
            List<string> L = new List<string>();
            foreach (object V in Valeurs)
            {
                if (V == null || V is DBNull) { L.Add("!"); continue; }
                string S = V is DateTime ? ((DateTime)V).ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(V, CultureInfo.InvariantCulture);
                L.Add("=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(S)));
            }
            return string.Join(",", L);
        }

        private static Array _Tableau(string Texte, Type Element)
        {
            string[] P = Texte.Length == 0 ? new string[0] : Texte.Split(',');
            Array A = Array.CreateInstance(Element, P.Length);
            for (int i = 0; i < P.Length; i++)
            {
                if (P[i] == "!") continue;
                string S = Encoding.UTF8.GetString(Convert.FromBase64String(P[i].Substring(1)));
                A.SetValue(Element == typeof(DateTime) ? DateTime.Parse(S, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : Convert.ChangeType(S, Element, CultureInfo.InvariantCulture), i);
            }
            return A;
        }
    }
}
