// Stand-in for the legacy MySQL Connector/J driver class name, which extends the current one.
namespace com.mysql.jdbc
{
    public partial class Driver : com.mysql.cj.jdbc.Driver
    {
        public Driver() { }
    }
}
