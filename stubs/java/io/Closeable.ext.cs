// Stand-in for java.io.Closeable (ext group's minimum until the io group's version lands).
namespace java.io
{
    public partial interface Closeable : java.lang.AutoCloseable { }
}
