// Stand-in piece (lang group) for java.io.InputStream until the io group's lands: what Process and resources need.
namespace java.io
{
    public abstract partial class InputStream : java.lang.Object
    {
        public abstract int read();
        public virtual int read(byte[] b, int off, int len)
        {
            int i = 0;
            for (; i < len; i++)
            {
                int c = read();
                if (c < 0) break;
                b[off + i] = (byte)c;
            }
            return i == 0 && len > 0 ? -1 : i;
        }
        public virtual void close() { }
        public static InputStream __fromStream(global::System.IO.Stream s) => new LangNetInputStream(s);
    }

    internal sealed class LangNetInputStream : InputStream
    {
        private readonly global::System.IO.Stream s;
        internal LangNetInputStream(global::System.IO.Stream s) { this.s = s; }
        public override int read() => s.ReadByte();
        public override int read(byte[] b, int off, int len) { if (len == 0) return 0; int n = s.Read(b, off, len); return n == 0 ? -1 : n; }
        public override void close() => s.Dispose();
    }
}
