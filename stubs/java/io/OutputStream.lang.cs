// Stand-in piece (lang group) for java.io.OutputStream until the io group's lands: what Process and System.out need.
namespace java.io
{
    public abstract partial class OutputStream : java.lang.Object
    {
        public abstract void write(int b);
        public virtual void write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) write(b[off + i]); }
        public virtual void flush() { }
        public virtual void close() { }
        public static OutputStream __fromStream(global::System.IO.Stream s) => new LangNetOutputStream(s);
    }

    internal sealed class LangNetOutputStream : OutputStream
    {
        private readonly global::System.IO.Stream s;
        internal LangNetOutputStream(global::System.IO.Stream s) { this.s = s; }
        public override void write(int b) => s.WriteByte((byte)b);
        public override void write(byte[] b, int off, int len) => s.Write(b, off, len);
        public override void flush() => s.Flush();
        public override void close() => s.Dispose();
    }
}
