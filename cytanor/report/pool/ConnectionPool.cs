namespace cytanor.report.pool
{
    /// <summary>
    /// A pool of JDBC connections keyed by driver, URL and connection properties.
    /// </summary>
    public interface ConnectionPool
    {
        PoolConnection getConnection(string driverClassName, string connectionUrl, java.util.Properties properties);

        java.util.HashMap getPoolDS();

        void shutdown();
    }
}
