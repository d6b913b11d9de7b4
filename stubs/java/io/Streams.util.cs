// Stand-in for the java.io stream bases that java.util (Properties, zip) needs until the io group's land.
namespace java.io
{
    public partial interface Closeable : java.lang.AutoCloseable { }
    public partial interface Flushable { void flush(); }

    public abstract partial class InputStream : java.lang.Object
    {
        public abstract int read();
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++) { c = read(); if (c == -1) break; b[off + i] = (byte)c; }
            return i;
        }
        public virtual int available() => 0;
        public virtual void close() { }
    }

    public abstract partial class OutputStream : java.lang.Object
    {
        public abstract void write(int b);
        public virtual void write(byte[] b) => write(b, 0, b.Length);
        public virtual void write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) write(b[off + i]); }
        public virtual void flush() { }
        public virtual void close() { }
    }

    public partial class FilterInputStream : InputStream
    {
        protected volatile InputStream @in;
        protected FilterInputStream(InputStream @in) { this.@in = @in; }
        public override int read() => @in.read();
        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
        public override int available() => @in.available();
        public override void close() => @in.close();
    }

    public partial class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;
        public FilterOutputStream(OutputStream @out) { this.@out = @out; }
        public override void write(int b) => @out.write(b);
        public override void flush() => @out.flush();
        public override void close() { try { flush(); } finally { @out.close(); } }
    }

    public abstract partial class Reader : java.lang.Object
    {
        public abstract int read(char[] cbuf, int off, int len);
        public abstract void close();
        public virtual int read() { char[] c = new char[1]; return read(c, 0, 1) == -1 ? -1 : c[0]; }
    }

    public abstract partial class Writer : java.lang.Object
    {
        public abstract void write(char[] cbuf, int off, int len);
        public abstract void flush();
        public abstract void close();
        public virtual void write(string str) => write(str.ToCharArray(), 0, str.Length);
    }
}
