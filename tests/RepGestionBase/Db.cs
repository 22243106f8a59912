using System;
using System.Data;
using RepGestionSQL;

namespace Tests.RepGestionBase
{
    /// <summary>
    /// Base PostgreSQL des tests, créée par .ci/setup-db.sh : chaîne Npgsql de RENSAREN_PG,
    /// sinon 127.0.0.1:5432, base rensaren, rôle rensaren / rensaren.
    /// </summary>
    static class Db
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("RENSAREN_PG")
            ?? "Host=127.0.0.1;Port=5432;Database=rensaren;Username=rensaren;Password=rensaren";

        public static readonly SqlConnectionsPool Pool = new SqlConnectionsPool(ConnectionString);

        /// <summary>Première valeur d'une requête lue sur une connexion à part (valeurs : @p0, @p1...).</summary>
        public static object Scalar(string Sql, params object[] Valeurs)
        {
            IDbConnection C = Pool.GetConnection(null);
            try
            {
                IDbCommand Cmd = global::RepGestionBase.Replication.Instruction._Command(C, Sql, Valeurs);
                object R = Cmd.ExecuteScalar();
                return R is DBNull ? null : R;
            }
            finally { Pool.Delock(C); }
        }

        /// <summary>Après les écritures du service des tests (un autre processus) : le moteur de ce processus relit les numéros internes des tables qu'il garde en mémoire.</summary>
        public static void RelireNumeros(params string[] Tables)
        {
            var D = new global::RepGestionBase.ReplicationDaemon(Pool);
            IDbConnection C = Pool.GetConnection(null);
            try { foreach (string T in Tables) global::RepGestionBase.Replication.InstructionInsert.PreLoadMaxNoInterne(C, T, "no_" + T, D.Licence.LicenceID, D.Environment.NUR); }
            finally { Pool.Delock(C); }
        }

        /// <summary>Code unique pour les lignes d'un test.</summary>
        public static string Code() { return Guid.NewGuid().ToString("N").Substring(0, 12); }
    }
}
