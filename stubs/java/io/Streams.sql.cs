// Stand-in for java.io stream bases: the minimum java.sql needs until the io group's streams land.
namespace java.io
{
    public abstract partial class InputStream : java.lang.Object
    {
        public abstract int read();
        public virtual int read(byte[] b, int off, int len)
        {
            int n = 0;
            for (; n < len; n++)
            {
                int c = read();
                if (c < 0) return n == 0 ? -1 : n;
                b[off + n] = (byte)c;
            }
            return n;
        }
        public virtual void close() { }
    }

    public abstract partial class OutputStream : java.lang.Object
    {
        public abstract void write(int b);
        public virtual void write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) write(b[off + i]); }
        public virtual void flush() { }
        public virtual void close() { }
    }

    public abstract partial class Reader : java.lang.Object
    {
        public abstract int read(char[] cbuf, int off, int len);
        public abstract void close();
    }

    public abstract partial class Writer : java.lang.Object
    {
        public abstract void write(char[] cbuf, int off, int len);
        public abstract void flush();
        public abstract void close();
    }

    public partial class PrintStream { }
}
