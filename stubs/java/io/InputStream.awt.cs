// Stand-in for java.io.InputStream and java.io.File (minimum for the awt group).
namespace java.io
{
    public abstract partial class InputStream : java.lang.Object
    {
        public abstract int read();
    }

    public partial class File : java.lang.Object
    {
        public virtual string getPath() => throw new java.lang.UnsupportedOperationException();
    }
}
