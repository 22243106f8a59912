/*
 * Wraps a ContexteReplicateur so that a SQL connection taken from the daemon's pool is handed back
 * when the context is disposed. Both Init overloads borrow a pool connection only when the caller
 * passes none, and they record that choice in _DisposeSqlConnection. A connection supplied by the
 * caller is never released here, because its owner stays responsible for it.
 */
using System.Data;
using TemplateObjet;

namespace RepGestionBase
{
    public class DisposableContexteReplicateur: ContexteReplicateur
    {
        /// <summary>
        /// True only while this instance holds a pool connection it borrowed itself and has not yet
        /// released.
        /// </summary>
        private bool _DisposeSqlConnection;

        private DisposableContexteReplicateur(ProgressTraitment progressTraitment, RepEnvironment repEnvironment, IDbConnection sqlConnection, bool disposeConnectionAfterUse) :
                base(progressTraitment, repEnvironment, sqlConnection)
        {
            _DisposeSqlConnection = disposeConnectionAfterUse;
        }

        public static DisposableContexteReplicateur Init(ProgressTraitment progressTraitment, RepEnvironment env, IDbConnection sqlConnection = null, int timeOut = -1)
        {
            bool NeedDispose = false;
            if (sqlConnection == null)
            {
                NeedDispose = true;
                sqlConnection = env.Daemon.SqlPool.GetConnection(progressTraitment, timeOut);
            }
            // If construction throws, the connection borrowed above goes back to the pool before
            // the exception is rethrown, so nothing is left locked.
            try
            {
                return new DisposableContexteReplicateur(progressTraitment, env, sqlConnection, NeedDispose);
            }
            catch
            {
                if (NeedDispose)
                    env.Daemon.SqlPool.Delock(sqlConnection);
                throw;
            }
        }

        public static DisposableContexteReplicateur Init(ProgressTraitment progressTraitment, ReplicationDaemon daemon, string no_profil = null, IDbConnection sqlConnection = null)
        {
            bool NeedDispose = false;
            if (sqlConnection == null)
            {
                NeedDispose = true;
                sqlConnection = daemon.SqlPool.GetConnection(progressTraitment);
            }
            try
            {
                // With no profile the daemon's default environment is used. Otherwise the
                // environment is built for no_profil through the same connection.
                return new DisposableContexteReplicateur(progressTraitment, (no_profil == null) ? daemon.CreateEnvironment() : daemon.CreateEnvironment(progressTraitment, sqlConnection, no_profil), sqlConnection, NeedDispose);
            }
            catch
            {
                if (NeedDispose)
                    daemon.SqlPool.Delock(sqlConnection);
                throw;
            }
        }
        public override void Dispose()
        {
            if (_DisposeSqlConnection)
            {
                Daemon.SqlPool.Delock(SqlConnection);
                // Clearing the flag makes a second Dispose call do nothing instead of releasing
                // the connection twice.
                _DisposeSqlConnection = false;
            }
        }
    }
}
