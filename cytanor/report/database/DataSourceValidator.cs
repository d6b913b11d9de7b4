/*
 * Checks a data source configuration by applying it to the first datasource of a new empty engine,
 * opening a connection and asking the data factory for table information. It returns the warning
 * the connection reports right after opening, or null if there is none. The connection is closed
 * on every path, and a failure during close is kept as a suppressed exception of the primary one.
 * Any failure is mapped to a Java exception and rethrown wrapped in a ReportException.
 */
namespace cytanor.report.database
{
    public class DataSourceValidator : global::java.lang.Object
    {
        public DataSourceValidator()
        {
        }

        [global::IKVM.Attributes.ThrowsAttribute(new string[]{"java.lang.ClassNotFoundException", "java.lang.InstantiationException", "java.lang.IllegalAccessException", "cytanor.report.ReportException"})]
        public static global::java.sql.SQLWarning validate(global::cytanor.report.config.datasource.DataSourceConfiguration configuration)
        {
            global::java.sql.SQLWarning sqlWarning = null;
            try
            {
                global::cytanor.report.Engine engine = global::cytanor.report.RenderDataCache.createEmptyEngine("java");
                global::cytanor.report.DatabaseTables databaseTables = engine.getDatabaseTables();
                global::cytanor.report.Datasource datasource = databaseTables.getDatasource(0);
                datasource.setDataSourceConfiguration(configuration);
                // May be null; every use below checks for that.
                global::java.sql.Connection connection = datasource.getConnection();
                global::System.Exception primaryException = null;
                try
                {
                    if (connection != null)
                    {
                        // Only warnings present right after connecting are returned. Warnings from
                        // the table lookup are not collected.
                        global::java.sql.SQLWarning connectionWarning = connection.getWarnings();
                        if (connectionWarning != null)
                        {
                            sqlWarning = connectionWarning;
                        }
                    }
                    global::cytanor.report.database.DataFactory dataFactory = datasource.getDataFactory();
                    // The result is discarded. The call serves as the test, and any exception it
                    // throws becomes the validation failure.
                    dataFactory.getTableSourceInfos(datasource, null);
                    // On success the connection must be a PoolConnection for the cast. Its native
                    // connection is closed here, and the finally block then closes the wrapper as
                    // well.
                    if (connection != null)
                    {
                        ((global::cytanor.report.pool.PoolConnection)connection).closeNativeConnection();
                    }
                }
                catch (global::System.Exception ex)
                {
                    // Recorded so that an exception from close in the finally block is attached as
                    // suppressed rather than replacing this one.
                    primaryException = ex;
                    throw;
                }
                finally
                {
                    if (connection != null)
                    {
                        if (primaryException != null)
                        {
                            try
                            {
                                connection.close();
                            }
                            catch (global::System.Exception closeException)
                            {
                                global::java.lang.Throwable.instancehelper_addSuppressed(primaryException, closeException);
                            }
                        }
                        else
                        {
                            connection.close();
                        }
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // A null result means the exception has no Java counterpart, so it is rethrown
                // unchanged.
                if (exception == null)
                    throw;
                throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(exception);
            }
            return sqlWarning;
        }
    }
}
