/*
 * Lazily creates one InternalConnectionPool and returns that same instance from every getDefault
 * call.
 */
namespace cytanor.report.pool
{
    /// <summary>
    /// Holds the server's connection pool, created on first use.
    /// </summary>
    public class PoolManager : java.lang.Object
    {
        private static ConnectionPool defaultPool;

        private static readonly object lockObject = new object();

        public static ConnectionPool getDefault()
        {
            // Locking every call keeps concurrent first callers from creating two pools.
            lock (lockObject)
            {
                if (defaultPool == null)
                {
                    defaultPool = new InternalConnectionPool();
                }
                return defaultPool;
            }
        }

        private PoolManager()
        {
        }
    }
}
