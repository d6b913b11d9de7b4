using System.Linq;
using cytanor.report;
using cytanor.report.config.datasource;
using cytanor.report.database;
using Xunit;

namespace tests.reportservices
{
    // JDBC data from the PostgreSQL server that .ci/run starts on 127.0.0.1:55432: the data source
    // configuration names the driver and URL, the connection's product name picks the PostgreSQL dialect,
    // and the factory lists the tables and columns and hands over the rows the report uses.
    public class JdbcDataTests
    {
        private const string Url = "jdbc:postgresql://127.0.0.1:55432/postgres";

        // A data source of the report that reads the test cluster through the PostgreSQL driver.
        private static Datasource PostgreSqlDatasource(Engine engine, string name)
        {
            var ds = engine.getDatabaseTables().createDatasource(null);
            var dsc = new DataSourceConfiguration(name);
            dsc.setDriverClassname("org.postgresql.Driver");
            dsc.setUrl(Url);
            dsc.setUser("postgres");
            ds.setDataSourceConfiguration(dsc);
            return ds;
        }

        [Fact]
        public void PostgreSqlTableGivesTablesColumnsAndRows()
        {
            var con = java.sql.DriverManager.getConnection(Url, "postgres", "");
            var st = con.createStatement();
            st.execute("DROP TABLE IF EXISTS w3_orders");
            st.execute("CREATE TABLE w3_orders (id integer, item varchar(20))");
            st.execute("INSERT INTO w3_orders VALUES (1, 'Pen'), (2, 'Ink')");
            con.close();

            var engine = RenderDataCache.createEmptyEngine("pdf");
            var ds = PostgreSqlDatasource(engine, "w3-jdbc-test");

            var factory = ds.getDataFactory();
            Assert.IsType<DatabasePostgreSql>(factory);
            var tables = factory.getTableSourceInfos(ds, null);
            Assert.True(tables.containsKey("postgres.public.w3_orders"));

            var ts = ds.createTableSource("postgres.public.w3_orders");
            var columns = factory.getColumns(ts);
            Assert.Equal(2, columns.size());
            Assert.Equal("id", ((ColumnInfo)columns.get(0)).getName());
            Assert.Equal("item", ((ColumnInfo)columns.get(1)).getName());
            for (int i = 0; i < columns.size(); i++)
            {
                var column = (ColumnInfo)columns.get(i);
                ts.addColumn(column.getName(), column.getDataType());
                engine.getArea(2).getSection(0).addFieldElement(ts.getDatabaseField(i), 0, 0, 1000, 200);
            }
            var rs = factory.getTableSourceData(ts).getData();
            var lines = new System.Collections.Generic.List<string>();
            while (rs.next()) lines.Add(java.lang.String.valueOf(rs.getObject(1)) + "|" + java.lang.String.valueOf(rs.getObject(2)));
            Assert.Equal("1|Pen;2|Ink", string.Join(";", lines));
        }

        // Several report threads ask the pool at once for a data source whose driver refuses its URL (connect gives no
        // connection): each is refused with fkk (2160), and the pool's list for it keeps whole entries.
        [Fact]
        public void PoolRefusesEveryCallForAnUnacceptedUrlFromManyThreads()
        {
            var pool = new cytanor.report.pool.InternalConnectionPool();
            cytanor.report.pool.InternalConnectionPool.SetMaxConnections(pool, 0); // the MaxConnections setting 0: no limit
            var props = new java.util.Properties();
            props.setProperty("user", "w3-pool-test");
            var codes = new System.Collections.Concurrent.ConcurrentBag<string>();
            System.Threading.Tasks.Parallel.For(0, 8, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 8 }, t =>
            {
                for (int i = 0; i < 500; i++)
                {
                    try { pool.getConnection("org.postgresql.Driver", "jdbc:w3pool://nowhere", props); codes.Add("connected"); }
                    catch (System.Exception e) { codes.Add(e is ReportException re ? re.getErrorCode().ToString() : e.GetType().Name); }
                }
            });
            Assert.Equal("2160", string.Join(",", codes.Distinct()));
            var entries = (java.util.ArrayList)pool.getPoolDS().get(new cytanor.report.pool.InternalConnectionPool.DataSource(pool, "org.postgresql.Driver", "jdbc:w3pool://nowhere", props));
            Assert.DoesNotContain(null, entries.toArray());
        }

        // At the pool's limit of one, a connection given back while another caller is on its way to the wait (held
        // here at the wait lock) notifies no one: the caller takes that idle connection instead of waiting out the 30 s.
        [Fact]
        public void PoolHandsOutAConnectionGivenBackJustBeforeTheCallerWaits()
        {
            var pool = new cytanor.report.pool.InternalConnectionPool();
            cytanor.report.pool.InternalConnectionPool.SetMaxConnections(pool, 1);
            cytanor.report.pool.InternalConnectionPool.SetLoginTimeout(pool, 30000);
            var props = new java.util.Properties();
            props.setProperty("user", "postgres");
            var first = pool.getConnection("org.postgresql.Driver", Url, props);
            cytanor.report.pool.PoolConnection second = null;
            var caller = new System.Threading.Thread(() => second = pool.getConnection("org.postgresql.Driver", Url, props)) { IsBackground = true };
            lock (cytanor.report.pool.InternalConnectionPool.GetWaitLock(pool))
            {
                caller.Start();
                while ((caller.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == 0) System.Threading.Thread.Sleep(10);
                first.close();
            }
            Assert.True(caller.Join(10000));
            second.closeNativeConnection();
        }

        // An Informix data factory scans the identifier quote string when its data source connects, and keeps the
        // driver's quote (here PostgreSQL's ") in its configuration, which quoteIdentifier then uses.
        [Fact]
        public void InformixFactoryKeepsTheScannedQuoteString()
        {
            var ds = PostgreSqlDatasource(RenderDataCache.createEmptyEngine("pdf"), "w3-informix-test");
            var informix = new DatabaseInformix();
            informix.setConfiguration(ds.getDataSourceConfiguration().getDatabaseConfiguration());
            ds.setDataFactory(informix);
            ds.getConnection().close();
            Assert.Equal("\"", informix.getIdentifierQuoteString());
        }
    }
}
