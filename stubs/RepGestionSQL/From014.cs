// Additions for 014 to the replacement of the product's RepGestionSQL library (not in this repository): work on a connection taken from a pool, and its planner settings.
using System.Data;

namespace RepGestionSQL
{
    public partial class SQLDirectReader
    {
        /// <summary>Travail sur la connexion prise (Raw.SQLConnection).</summary>
        public delegate void RawTraitementEventHandler(SQLDirectReader Raw);
    }
}

namespace TemplateObjet
{
    public static partial class PoolOptimisation
    {
        /// <summary>Règle le planificateur de la session de Connection pour les requêtes à nombreuses jointures.</summary>
        public static void SetOptimisation(this ISqlConnectionsPoolPrimaire Pool, IDbConnection Connection, int GeqoThreshold, int FromCollapseLimit, int JoinCollapseLimit)
        {
            IDbCommand Cmd = Connection.CreateCommand();
            Cmd.CommandText = string.Format("SET geqo_threshold = {0}; SET from_collapse_limit = {1}; SET join_collapse_limit = {2}", GeqoThreshold, FromCollapseLimit, JoinCollapseLimit);
            Cmd.ExecuteNonQuery();
        }

        /// <summary>Remet les réglages du planificateur de la session à leur valeur par défaut.</summary>
        public static void RestaureOptimisation(this ISqlConnectionsPoolPrimaire Pool, IDbConnection Connection)
        {
            IDbCommand Cmd = Connection.CreateCommand();
            Cmd.CommandText = "RESET geqo_threshold; RESET join_collapse_limit; RESET from_collapse_limit";
            Cmd.ExecuteNonQuery();
        }
    }
}
