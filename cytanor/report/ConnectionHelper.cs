/*
 * Obtains a JDBC connection for a report datasource and sets up the datasource's database class
 * from it. ConfigureDatabase uses a connection the datasource already holds, or else asks
 * getConnection. getConnection looks the configured name up through JNDI under three naming
 * patterns in turn, reusing one InitialContext kept in a shared static field. With a connection,
 * the database product name and version go onto the report renderer, then the connection and a
 * factory-built Database go onto the datasource. Failures are mostly logged rather than thrown,
 * and exceptions with no Java mapping propagate.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.database.@base;
using java.sql;

namespace cytanor.report
{
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	public class ConnectionHelper : java.lang.Object , java.io.Serializable.__Interface
    {
        // Created lazily by getConnection on first use and reused for every later lookup. The
        // second and third lookup patterns call it directly, without the null check.
        [NonSerialized]
        internal static javax.naming.InitialContext JndiContext;

        internal ConnectionHelper()
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        [LineNumberTable(new byte[]
        {
            159, 118, 162, 163, 137, 104, 191, 1, 167, 110, 131, 255, 1, 70, 227, 60, 130, 127, 
            6, 195, 99, 100, 208, 137, 115, 105, 252, 71, 255, 1, 60, 163, 191, 6, 115, 105, 
            252, 71, 255, 1, 60, 163, 159, 6, 127, 27, 104, 114, 237, 78, 220, 227, 61, 131, 
            159, 7, 100, 127, 6, 104, 137, 111, 162, 127, 22, 130
        })]
        internal static void ConfigureDatabase(Datasource datasource, ReportRendererBase reportInfo)
        {
            // Stays null unless the datasource already has a valid connection. Only in that case
            // is the JNDI lookup skipped.
            Connection connection = null;
            if (datasource.hasValidConnection())
            {
                connection = datasource.getConnection();
                BaseUtils.info(new java.lang.StringBuilder().append("Using setConnection in Servlet: ").append(connection).toString());
            }
            if (connection == null)
            {
                try
                {
                    // An empty configuration name leaves nothing to look up, so the method returns
                    // without a connection and without setting a data factory.
                    if (datasource.getDataSourceConfigurationName().Length == 0)
                    {
                        return;
                    }
                    connection = getConnection(datasource);
                }
                catch (System.Exception exception)
                {
                    // MapException converts the .NET exception to its Java counterpart. A null
                    // result means there is no Java mapping, so the exception is rethrown.
                    // Otherwise the failure is only logged and treated as having no connection.
                    var javaException = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
                    if (javaException == null)
                        throw;
                    BaseUtils.info(new java.lang.StringBuilder().append("Warning: ").append(javaException.getMessage()).toString());
                    connection = null;
                }
            }
            Database database = null;
            // Without a connection nothing is configured on the datasource, not even the default
            // Database below. The log message says the regular pool is used instead.
            if (connection == null)
            {
                BaseUtils.info("Warning: No application server connection obtained, continue anyway with normal solrivik Clear Reports database pool: ");
                return;
            }
            try
            {
                DatabaseMetaData databaseMetaData = connection.getMetaData();
                try
                {
                    // The version is stored in reportName and the product name in reportComment,
                    // both lowercased, with null becoming an empty string. If reading either one
                    // throws SQLException, that exception's text is stored instead and the other
                    // value is still read.
                    reportInfo.reportName = databaseMetaData.getDatabaseProductVersion();
                    reportInfo.reportName = (object) reportInfo.reportName == null ? "" : java.lang.String.instancehelper_toLowerCase(reportInfo.reportName);
                }
                catch (SQLException exception4)
                {
                    var sqlException1 = ByteCodeHelper.MapException<SQLException>(exception4, ByteCodeHelper.MapFlags.NoRemapping);
                    reportInfo.reportName = java.lang.Throwable.instancehelper_toString(sqlException1);
                }
                try
                {
                    reportInfo.reportComment = databaseMetaData.getDatabaseProductName();
                    reportInfo.reportComment = (object) reportInfo.reportComment == null ? "" : java.lang.String.instancehelper_toLowerCase(reportInfo.reportComment);
                }
                catch (SQLException exception7)
                {
                    var sqlException = ByteCodeHelper.MapException<SQLException>(exception7, ByteCodeHelper.MapFlags.NoRemapping);
                    reportInfo.reportComment = java.lang.Throwable.instancehelper_toString(sqlException);
                }
                BaseUtils.info("Database Info: " + reportInfo.reportComment + ", Version: " + reportInfo.reportName);
                // The connection is set on the datasource before the factory builds the Database
                // class for it. scanIdentifierQuoteString is called only after both are in place.
                datasource.setConnection(connection);
                datasource.setDataFactory(DatabaseFactory.getInstance().createDatabaseClass(datasource));
                // database stays null if any step from getMetaData up to here throws SQLException.
                // A null here triggers the default class below.
                database = (Database) (object) datasource.getDataFactory();
                database.scanIdentifierQuoteString(datasource);
            }
            catch (SQLException exception6)
            {
                var exception = ByteCodeHelper.MapException<SQLException>(exception6, ByteCodeHelper.MapFlags.NoRemapping);
                BaseUtils.info("Warning: No application server connection obtained, continue anyway with normal solrivik Clear Reports database pool: " + exception.getMessage());
            }
            // Reached only when a connection was obtained but the factory steps did not finish. A
            // plain Database still gives the datasource a data factory.
            if (database == null)
            {
                BaseUtils.info("Warning: Using default database class for datasource name " + datasource.getDataSourceConfigurationName());
                var database1 = new Database();
                datasource.setDataFactory(database1);
            }
            // If the report already has datasources the method returns silently. Otherwise it only
            // logs the connection and the subreport id.
            if (reportInfo.GetDatabaseTables().getDatasourceCount() > 0)
            {
                return;
            }
            BaseUtils.info(new java.lang.StringBuilder().append("creating connection:").append(connection).append(" for engine: ").append(reportInfo.subreportId).toString());
        }

		// Tries three JNDI names built from the configuration name, in order, until one yields a
		// DataSource. For the name sales these are java:comp/env/jdbc/sales on the shared context,
		// jdbc/sales inside the java:comp/env subcontext, then java:jdbc/sales. Returns null when
		// no connection is obtained.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 99, 99, 99, 131, 168, 124, 114, 114, 104, 127, 1, 255, 33, 
            73, 230, 56, 99, 104, 255, 11, 70, 227, 59, 99, 104, 191, 7, 3, 99, 
            200, 167, 119, 127, 9, 127, 1, 255, 2, 69, 227, 61, 99, 255, 23, 71, 
            167, 127, 13, 127, 2, 255, 3, 69, 227, 61, 99, 255, 23, 69
        })]
        public static Connection getConnection(Datasource datasource)
        {
            Connection connection = null;
            string name = null;
            javax.sql.DataSource dataSource = null;
            string dataSourceConfigurationName = datasource.getDataSourceConfigurationName();
            try
            {
                name = "java:comp/env/jdbc/" + dataSourceConfigurationName;
                if (null == JndiContext)
                    JndiContext = new javax.naming.InitialContext();
                dataSource = (javax.sql.DataSource) JndiContext.lookup(name);
                if (BaseUtils.isInfo())
                {
                    BaseUtils.info(new java.lang.StringBuilder().append("lookup of ds okay : ").append(dataSource)
                                 .toString());
                }
                connection = dataSource.getConnection();
            }
            catch (javax.naming.NameNotFoundException)
            {
                if (BaseUtils.isWarning())
                {
                    BaseUtils.warning(new java.lang.StringBuilder().append("datasource not found: >").append(name)
                                  .append("<").toString());
                }
            }
            catch (javax.naming.NamingException exception1)
            {
                var exception4 = ByteCodeHelper.MapException<javax.naming.NamingException>(exception1, ByteCodeHelper.MapFlags.NoRemapping);
                if (BaseUtils.isWarning())
                {
                    BaseUtils.warning(new java.lang.StringBuilder().append("JNDI problems: ").append(exception4.getMessage())
                                  .toString());
                }
            }
            catch (System.Exception exception2)
            {
                var javaException = ByteCodeHelper.MapException<java.lang.Exception>(exception2, ByteCodeHelper.MapFlags.None);
                if (javaException == null)
                    throw;
                BaseUtils.printStackTrace(javaException);
            }
            // This fallback runs only when no DataSource was found. If one was found but its
            // getConnection failed, no other names are tried and null is returned.
            if (dataSource == null)
            {
                try
                {
                    var context = (javax.naming.Context) JndiContext.lookup("java:comp/env");
                    dataSource = (javax.sql.DataSource) context.lookup("jdbc/" + dataSourceConfigurationName);
                    BaseUtils.info(new java.lang.StringBuilder().append("lookup of ds okay : ").append(dataSource)
                                 .toString());
                    connection = dataSource.getConnection();
                }
                catch (System.Exception exception6)
                {
                    var javaException = ByteCodeHelper.MapException<java.lang.Exception>(exception6, ByteCodeHelper.MapFlags.None);
                    if (javaException == null)
                        throw;
                    BaseUtils.info(new java.lang.StringBuilder().append("Could not find jdbc driver in environment:java:comp/env->jdbc/")
                                   .append(dataSourceConfigurationName).append(" ").append(javaException.getMessage())
                                   .toString());
                }
            }
            if (dataSource == null)
            {
                try
                {
                    // The result is held only in a local, so this third pattern is the last
                    // attempt whether it succeeds or not.
                    var datasource2 = (javax.sql.DataSource) JndiContext.lookup("java:jdbc/" + dataSourceConfigurationName);
                    BaseUtils.info(new java.lang.StringBuilder().append("lookup of ds okay : ").append(datasource2)
                                 .toString());
                    connection = datasource2.getConnection();
                }
                catch (System.Exception exception8)
                {
                    var javaException = ByteCodeHelper.MapException<java.lang.Exception>(exception8, ByteCodeHelper.MapFlags.None);
                    if (javaException == null)
                        throw;
                    BaseUtils.info(new java.lang.StringBuilder().append("Could not find jdbc driver in environment:java:jdbc/")
                                  .append(dataSourceConfigurationName).append(" ").append(javaException.getMessage())
                                  .toString());
                }
            }
            return connection;
        }
    }
}
