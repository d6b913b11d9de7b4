// Stand-in for java.io.OutputStream (minimum for the awt group).
namespace java.io
{
    public abstract partial class OutputStream : java.lang.Object
    {
        public abstract void write(int b);
    }
}
