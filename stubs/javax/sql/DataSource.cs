// Stand-in for javax.sql.DataSource.
namespace javax.sql
{
    public partial interface CommonDataSource
    {
        /// <summary>
        /// Lacks the getLogWriter, setLogWriter and getParentLogger methods of javax.sql.
        /// </summary>
        int getLoginTimeout();
        void setLoginTimeout(int seconds);
    }

    public partial interface DataSource : CommonDataSource, java.sql.Wrapper
    {
        java.sql.Connection getConnection();
        java.sql.Connection getConnection(string username, string password);
    }
}
