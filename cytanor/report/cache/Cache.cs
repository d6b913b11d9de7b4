using java.io;
using java.util;

namespace cytanor.report.cache
{
    /// <summary>
    /// The server's store of rendered reports: a report is rendered once per cache key (built by
    /// the engine factory from the request properties) and its pages, fonts and group tree are
    /// then served from the store. <see cref="getCache"/> gives the one instance
    /// (<see cref="cytanor.report.cache.store.ReportOutputCache"/>, which keeps the chunks in memory,
    /// on disk or in a database as configured).
    /// </summary>
    public abstract class Cache : java.lang.Object
    {
        private static Cache instance;

        private static EngineFactory engineFactory;

        private static readonly object lockObject = new object();

        /// <summary>
        /// Loads the class (IKVM's static-initialiser trigger).
        /// </summary>
        public static void Touch()
        {
        }

        public static Cache getCache()
        {
            lock (lockObject)
            {
                if (instance == null)
                {
                    instance = new cytanor.report.cache.store.ReportOutputCache();
                }
                return instance;
            }
        }

        /// <summary>
        /// The factory that makes engines (and their cache keys) from request properties.
        /// </summary>
        public static EngineFactory getEngineFactory()
        {
            lock (lockObject)
            {
                if (engineFactory == null)
                {
                    engineFactory = new EngineFactoryImpl();
                }
                return engineFactory;
            }
        }

        /// <summary>
        /// The configured checker of request properties, or null when none is configured.
        /// </summary>
        public static PropertiesChecker getPropertiesChecker()
        {
            return (PropertiesChecker)cytanor.report.servlets.PropertiesCheckerConfig.checkerValue.get();
        }

        /// <summary>
        /// Drops every cached report (stopping renders still running); the next
        /// <see cref="getCache"/> starts an empty cache.
        /// </summary>
        public static void shutdown()
        {
            Cache cache;
            lock (lockObject)
            {
                cache = instance;
                instance = null;
            }
            if (cache != null)
            {
                cache.clear();
            }
        }

        /// <summary>
        /// The key of the report the properties ask for: the checker (if any) sees the properties
        /// first, then the factory builds the key from them.
        /// </summary>
        public virtual ReportCacheKey createKey(Properties props, PropertiesChecker checker, EngineFactory factory, object req)
        {
            if (checker != null)
            {
                checker.checkProperties(props, req);
            }
            return factory.getKey(props);
        }

        public virtual ReportCacheKey createKey(Properties props, PropertiesChecker checker, object req)
        {
            return createKey(props, checker, getEngineFactory(), req);
        }

        /// <summary>
        /// The error a failed render left in place of its first page, or null when the report did
        /// not fail.
        /// </summary>
        public virtual System.Exception getFailureCause(ReportCacheKey key)
        {
            if (!isFailedReport(key))
            {
                return null;
            }
            byte[] data = getPageAndWait(key, 1, 0);
            try
            {
                cytanor.classloader.ObjectStreams.CacheObjectInputStream input = new cytanor.classloader.ObjectStreams.CacheObjectInputStream(new ByteArrayInputStream(data));
                System.Exception error = (System.Exception)input.readObject();
                input.close();
                return error;
            }
            catch (System.Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// The report's group tree (chunk 0), waiting up to timeout ms for the render to deliver it.
        /// The tree is handed out whole: group -1 is its root.
        /// </summary>
        public virtual byte[] getGroupTreeAndWait(ReportCacheKey key, int group, int depth, int timeout)
        {
            return getPageAndWait(key, 0, timeout);
        }

        public abstract void delete(ReportCacheKey key);

        public abstract void delete(string report);

        public abstract bool exists(ReportCacheKey key);

        /// <summary>
        /// The key for the properties; starts a render when the report is not in the cache yet.
        /// </summary>
        public abstract ReportCacheKey getKey(Properties props, PropertiesChecker checker, EngineFactory factory, object req);

        public abstract int getType();

        public abstract bool isFinished(ReportCacheKey key);

        public abstract byte[] getPageAndWait(ReportCacheKey key, int page, int timeout);

        public abstract int getPageCountAndWait(ReportCacheKey key, int timeout);

        public abstract int getTotalPageSizeAndWait(ReportCacheKey key, int timeout);

        public abstract bool isPageLimitExceeded(ReportCacheKey key);

        public abstract void @lock(ReportCacheKey key);

        public abstract void unlock(ReportCacheKey key);

        public abstract void clear();

        public abstract void addEngine(Engine engine, ReportCacheKey key);

        public abstract ReportCacheKey[] getReports();

        public abstract bool isFailedReport(ReportCacheKey key);

        public abstract int getMemoryUsage(ReportCacheKey key);

        public abstract int getMemoryUsage();

        public abstract long getSwapSize(ReportCacheKey key);

        public abstract long getSwapSize();

        public abstract void resetCacheTimeout(ReportCacheKey key);

        public abstract bool containsInRAM(ReportCacheKey key);

        public abstract bool isFinishWrittenToStore(ReportCacheKey key);

        public abstract ReportGenerator getEngine(ReportCacheKey key);
    }
}
