// Stand-in for java.io.InputStream (ext group's minimum until the io group's version lands).
namespace java.io
{
    public abstract partial class InputStream : java.lang.Object
    {
        public abstract int read();
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        public virtual int read(byte[] b, int off, int len)
        {
            int n = 0;
            while (n < len) { int c = read(); if (c < 0) return n == 0 ? -1 : n; b[off + n++] = (byte)c; if (available() <= 0) break; }
            return n;
        }
        public virtual int available() => 0;
        public virtual void close() { }
    }
}
