/*
 * Holds a database size and operation-queue cache statistics; the queue statistics object is
 * created up front.
 */
using RepCommon;

namespace RepGestionBase
{
    public class RepDbStats
    {
        public ulong DBSize;
        public CacheOperationStats OpQueue = new CacheOperationStats();
    }
}
