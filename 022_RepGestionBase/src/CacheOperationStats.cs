/*
 * Collects queue statistics from the operations table: the total row count, how many rows carry
 * the error flag, and the table's on-disk size. RefreshQueueStats runs two queries one after the
 * other on the caller's connection, and each query's result callback writes into one shared
 * CacheOperationStats instance. Any exception is swallowed, so callers always get an object back,
 * possibly with some fields still at zero.
 */
using RepCommon;
using RepGestionSQL;
using System;
using System.Data;
using System.Data.SqlClient;
using TemplateObjet;

namespace RepGestionBase
{
    public class CacheOperationStats
    {
        /// <summary>
        /// Table size in bytes as reported by PostgreSQL, stored as a double.
        /// </summary>
        public double Size;
        public int Nb;
        /// <summary>
        /// Number of operations whose flag includes the HaveError bit; always at most Nb.
        /// </summary>
        public int NbErr;

        public static CacheOperationStats RefreshQueueStats(ReplicationDaemon ParentDaemon, ProgressTraitment InterrogationTraitment, IDbConnection SqlConnection)
        {
            CacheOperationStats newCache = new CacheOperationStats();
            using (InterrogationTraitment.Logs.Do("Collection statistiques sur la queue des travaux..."))
            {
                try
                {
                    // The bitwise test counts a row as an error when flag shares any bit with
                    // HaveError, whatever its other bits are.
                    SQLDirectReader sqlReader1 =
                        new SQLDirectReader(
                                SqlConnection,
                                "SELECT COUNT(*), SUM(CASE WHEN (flag&" + Convert.ToInt32(OperationFlag.HaveError).ToString() + ") <> 0 THEN 1 ELSE 0 END) FROM operations"
                                );
                    // The callback writes straight into newCache, so its values are read only
                    // after Execute returns.
                    sqlReader1.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            newCache.Nb = SqlDataResult.DataReader.GetInt32(0);
                            newCache.NbErr = SqlDataResult.DataReader.GetInt32(1);
                        };
                    };
                    sqlReader1.ContextReturnData = null;
                    sqlReader1.Execute(InterrogationTraitment);

                    SQLDirectReader sqlReader2 =
                        new SQLDirectReader(
                                SqlConnection,
                                "SELECT pg_total_relation_size('operations')"
                                );
                    sqlReader2.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            // pg_total_relation_size counts the table together with its indexes
                            // and TOAST data.
                            newCache.Size = SqlDataResult.DataReader.GetInt64(0);
                        };
                    };
                    sqlReader2.Execute(InterrogationTraitment);
                }
                catch { }
            }
            return newCache;
        }
    }
}
