// Stand-in for java.sql.DriverManager: registered drivers (the ADO.NET-backed ones first), chosen by URL.
namespace java.sql
{
    public partial class DriverManager : java.lang.Object
    {
        private static readonly global::System.Collections.Generic.List<Driver> drivers = new global::System.Collections.Generic.List<Driver>();
        private static java.io.PrintStream logStream;
        private static int loginTimeout;

        static DriverManager()
        {
            // The JDBC 4 drivers on the class path register themselves: PostgreSQL and MySQL/MariaDB, over ADO.NET.
            drivers.Add(new org.postgresql.Driver());
            drivers.Add(new com.mysql.cj.jdbc.Driver());
        }

        private DriverManager() { }

        internal static Driver AdoFor(string kind) => new AdoDriver(kind == "PostgreSql" ? AdoDriver.Kind.PostgreSql : AdoDriver.Kind.MySql);

        public static void registerDriver(Driver driver)
        {
            if (driver == null) throw new java.lang.NullPointerException();
            lock (drivers) { if (!drivers.Contains(driver)) drivers.Add(driver); }
        }

        public static void deregisterDriver(Driver driver)
        {
            lock (drivers) drivers.Remove(driver);
        }

        private static Driver[] Snapshot() { lock (drivers) return drivers.ToArray(); }

        public static Connection getConnection(string url, java.util.Properties info) => Connect(url, info ?? new java.util.Properties());
        /// <summary>
        /// The caller argument is dropped, so every registered driver is offered whoever asks;
        /// java.sql.DriverManager tries only drivers that the caller's class loader can see.
        /// </summary>
        public static Connection getConnection(string url, java.util.Properties info, ikvm.@internal.CallerID caller) => getConnection(url, info);

        public static Connection getConnection(string url, string user, string password)
        {
            var info = new java.util.Properties();
            if (user != null) info.setProperty("user", user);
            if (password != null) info.setProperty("password", password);
            return Connect(url, info);
        }
        public static Connection getConnection(string url, string user, string password, ikvm.@internal.CallerID caller) => getConnection(url, user, password);

        public static Connection getConnection(string url) => Connect(url, new java.util.Properties());
        public static Connection getConnection(string url, ikvm.@internal.CallerID caller) => getConnection(url);

        private static Connection Connect(string url, java.util.Properties info)
        {
            if (url == null) throw new SQLException("The url cannot be null", "08001");
            SQLException reason = null;
            foreach (Driver d in Snapshot())
            {
                try
                {
                    Connection c = d.connect(url, info);
                    if (c != null) return c;
                }
                catch (SQLException e) { if (reason == null) reason = e; }
            }
            if (reason != null) throw reason;
            throw new SQLException("No suitable driver found for " + url, "08001");
        }

        public static Driver getDriver(string url)
        {
            foreach (Driver d in Snapshot())
            {
                try { if (d.acceptsURL(url)) return d; }
                catch (SQLException) { }
            }
            throw new SQLException("No suitable driver", "08001");
        }
        public static Driver getDriver(string url, ikvm.@internal.CallerID caller) => getDriver(url);

        public static java.util.Enumeration getDrivers() => new DriverEnumeration(Snapshot());
        public static java.util.Enumeration getDrivers(ikvm.@internal.CallerID caller) => getDrivers();

        public static void setLoginTimeout(int seconds) => loginTimeout = seconds;
        public static int getLoginTimeout() => loginTimeout;

        public static java.io.PrintStream getLogStream() => logStream;
        public static void setLogStream(java.io.PrintStream @out) => logStream = @out;

        private sealed class DriverEnumeration : java.lang.Object, java.util.Enumeration
        {
            private readonly Driver[] items;
            private int index;
            internal DriverEnumeration(Driver[] items) { this.items = items; }
            public bool hasMoreElements() => index < items.Length;
            public object nextElement() => index < items.Length ? items[index++] : throw new java.util.NoSuchElementException();
        }
    }
}
