// Additions for 007_iCatalog to the replacement of the product's RepGestionSQL library (not in this repository): reads whose values are bound as parameters (@p0, @p1...).
using System;
using System.Data;
using TemplateObjet;

namespace RepGestionSQL
{
    public static partial class SqlParametres
    {
        /// <summary>Commande de la connexion, les valeurs liées aux paramètres @p0, @p1...</summary>
        public static IDbCommand Commande(IDbConnection Connexion, string Sql, params object[] Valeurs)
        {
            IDbCommand Cmd = Connexion.CreateCommand();
            Cmd.CommandText = Sql;
            for (int i = 0; i < Valeurs.Length; i++)
            {
                IDbDataParameter P = Cmd.CreateParameter();
                P.ParameterName = "p" + i;
                P.Value = Valeurs[i] ?? DBNull.Value;
                Cmd.Parameters.Add(P);
            }
            return Cmd;
        }

        /// <summary>Chaque ligne de la requête passée à Ligne, sur une connexion prise à la réserve.</summary>
        public static void Lire(ISqlConnectionsPool Pool, ProgressTraitment Traitment, string Sql, Action<IDataReader> Ligne, params object[] Valeurs)
        {
            IDbConnection C = Pool.GetConnection(Traitment);
            try
            {
                using (IDbCommand Cmd = Commande(C, Sql, Valeurs))
                using (IDataReader R = Cmd.ExecuteReader())
                    while (R.Read())
                    {
                        if (Traitment != null) Traitment.CancelCheck();
                        Ligne(R);
                    }
            }
            finally { Pool.Delock(C); }
        }

        /// <summary>Texte d'une colonne ("" pour NULL) : les numéros internes sont lus en texte.</summary>
        public static string Texte(IDataReader R, int i) { return R.IsDBNull(i) ? "" : Convert.ToString(R.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>Numéro interne à lier en paramètre (0 si vide ou invalide).</summary>
        public static long No(string Valeur) { long n; return long.TryParse(Valeur, out n) ? n : 0; }
    }
}
