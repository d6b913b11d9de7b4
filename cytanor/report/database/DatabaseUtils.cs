/*
 * Static helpers for the database layer. parseSourceName splits a dotted name into catalog, schema
 * and table. executeQuery logs the SQL, applies the configured query timeout and runs either a
 * prepared or a plain statement. getReportData runs a Database subclass's own getReportData
 * override when there is one, and otherwise the engine's default fetch. The timeout setting lives
 * in one static ConfigValue shared by all calls.
 */
namespace cytanor.report.database
{
    public class DatabaseUtils : global::java.lang.Object
    {
        /// <summary>
        /// Created once in the static constructor. Its value is unboxed to an int on every
        /// executeQuery call.
        /// </summary>
        private static global::cytanor.config.ConfigValue queryTimeout;

        /// <summary>
        /// Returns {catalog, schema, table}, splitting at the last dots from the right. For
        /// example, "cat.sch.tbl" gives table "tbl", then schema "sch" from "cat.sch", leaving
        /// catalog "cat". "a.b.c.d" gives catalog "a.b", and "tbl" gives {null, null, "tbl"}.
        /// </summary>
        public static string[] parseSourceName(global::cytanor.report.DatabaseConfiguration config, string sqlSource)
        {
            int tableDot;
            // With escape-everything on, no dot is treated as a separator. "a.b" becomes the whole
            // table name, with null schema and catalog.
            if (config.isUseEscapeEverything())
            {
                tableDot = -1;
            }
            else
            {
                tableDot = sqlSource.LastIndexOf('.');
            }
            string[] parts = new string[3];
            if (tableDot >= 0)
            {
                parts[2] = sqlSource.Substring(tableDot + 1);
                sqlSource = sqlSource.Substring(0, tableDot);
            }
            else
            {
                parts[2] = sqlSource;
                sqlSource = "";
            }
            // Only a missing part becomes null; an empty one does not. "a..b" gives table "b",
            // schema "" and catalog "a".
            int schemaDot = sqlSource.LastIndexOf('.');
            if (schemaDot >= 0)
            {
                parts[1] = sqlSource.Substring(schemaDot + 1);
                sqlSource = sqlSource.Substring(0, schemaDot);
            }
            else
            {
                if (sqlSource.Length > 0)
                {
                    parts[1] = sqlSource;
                }
                else
                {
                    parts[1] = null;
                }
                sqlSource = "";
            }
            if (sqlSource.Length > 0)
            {
                parts[0] = sqlSource;
            }
            else
            {
                parts[0] = null;
            }
            return parts;
        }

        [global::IKVM.Attributes.ThrowsAttribute(new string[]{"java.sql.SQLException"})]
        public static global::java.sql.ResultSet executeQuery(global::java.sql.Statement st, string sql, object parameter)
        {
            if (sql != null && global::cytanor.report.BaseUtils.isInfo())
            {
                global::cytanor.report.BaseUtils.info(new global::java.lang.StringBuilder().append("Execute query:\n").append(sql).toString());
            }
            // A negative value leaves the statement's own timeout alone. Any error while setting
            // it is ignored, so the query still runs.
            int timeout = ((global::java.lang.Integer)queryTimeout.get()).intValue();
            if (timeout >= 0)
            {
                try
                {
                    st.setQueryTimeout(timeout);
                }
                catch (global::System.Exception)
                {
                }
            }
            // A non-null parameter means st must already be a prepared PreparedStatement. In that
            // case sql is used only for logging, and the parameter value itself is not read.
            if (parameter != null)
            {
                return ((global::java.sql.PreparedStatement)st).executeQuery();
            }
            return st.executeQuery(sql);
        }

        public static bool useJdbcDriver(global::cytanor.report.database.DataFactory factory)
        {
            // True only when the factory is a Database and that Database reports using the JDBC
            // driver.
            return factory is global::cytanor.report.Database && ((global::cytanor.report.Database)factory).useJdbcDriver();
        }

        [global::IKVM.Attributes.ThrowsAttribute(new string[]{"cytanor.report.ReportException"})]
        public static void getReportData(global::cytanor.report.database.DataFactory factory, global::cytanor.report.Engine engine, string dataSourceConfigurationName)
        {
            if (factory is global::cytanor.report.Database)
            {
                try
                {
                    // Looks up the public getReportData(Engine, String) of the factory's runtime
                    // class. If a subclass declares it, that override runs and the default fetch
                    // is skipped. If Database itself declares it, or the factory is not a
                    // Database, the engine's database fetch runs. A missing method is logged and
                    // also falls through to the default fetch.
                    global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass(factory).getMethod("getReportData", new global::java.lang.Class[]{global::ikvm.@internal.ClassLiteral<global::cytanor.report.Engine>.Value, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value});
                    if (method.getDeclaringClass() != global::ikvm.@internal.ClassLiteral<global::cytanor.report.Database>.Value)
                    {
                        ((global::cytanor.report.Database)factory).getReportData(engine, dataSourceConfigurationName);
                        return;
                    }
                }
                catch (global::java.lang.NoSuchMethodException ex)
                {
                    global::cytanor.report.BaseUtils.error(ex);
                }
            }
            global::cytanor.report.ReportRuntimeSupport.GetEngineHolder(engine).GetDatabaseFetch().FetchData();
        }

        public DatabaseUtils()
        {
        }

        [global::IKVM.Attributes.ThrowsAttribute(new string[]{"cytanor.report.ReportException"})]
        public static string getTableAlias(global::cytanor.report.Datasource datasource, string tableName)
        {
            return global::cytanor.report.ReportHelpers.getTableAlias(datasource, tableName);
        }

        public static int getTypeIntern(global::cytanor.report.TableSource ts)
        {
            return global::cytanor.report.ReportHelpers.getTypeIntern(ts);
        }

        static DatabaseUtils()
        {
            queryTimeout = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.QUERY_TIMEOUT);
        }
    }
}
