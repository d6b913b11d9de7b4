// Stand-in for the MariaDB Connector/J JDBC driver class: a java.sql.Driver handing on to MySqlConnector (ADO.NET).
namespace org.mariadb.jdbc
{
    public partial class Driver : java.lang.Object, java.sql.Driver
    {
        private readonly java.sql.Driver ado = java.sql.DriverManager.AdoFor("MySql");
        public Driver() { }
        public virtual java.sql.Connection connect(string url, java.util.Properties info) => ado.connect(url, info);
        public virtual bool acceptsURL(string url) => ado.acceptsURL(url);
        public virtual java.sql.DriverPropertyInfo[] getPropertyInfo(string url, java.util.Properties info) => ado.getPropertyInfo(url, info);
        /// <summary>
        /// Reports the wrapped ADO.NET-backed driver's version, not a Connector/J release number.
        /// </summary>
        public virtual int getMajorVersion() => ado.getMajorVersion();
        public virtual int getMinorVersion() => ado.getMinorVersion();
        public virtual bool jdbcCompliant() => false;
        public virtual java.util.logging.Logger getParentLogger() => ado.getParentLogger();
    }
}
