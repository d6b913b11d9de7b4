// Stand-in for the java.io byte streams (InputStream/OutputStream and their filters, buffers, arrays, files, data, print).
using IOFile = global::System.IO.File;

namespace java.io
{
    public partial interface Closeable : java.lang.AutoCloseable { }
    public partial interface Flushable { void flush(); }

    public abstract partial class InputStream : java.lang.Object, Closeable
    {
        public abstract int read();
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        /// <summary>
        /// Java catches an IOException thrown after the first byte and returns the count read so
        /// far. Here any exception from read() propagates, and the bytes already copied into b are
        /// not reported.
        /// </summary>
        public virtual int read(byte[] b, int off, int len)
        {
            if (b == null) throw new java.lang.NullPointerException();
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1) break;
                b[off + i] = (byte)c;
            }
            return i;
        }
        public virtual long skip(long n)
        {
            long left = n;
            byte[] buf = new byte[(int)global::System.Math.Min(2048, global::System.Math.Max(n, 1))];
            while (left > 0)
            {
                int r = read(buf, 0, (int)global::System.Math.Min(buf.Length, left));
                if (r < 0) break;
                left -= r;
            }
            return n - left;
        }
        public virtual int available() => 0;
        public virtual void close() { }
        public virtual void mark(int readlimit) { }
        public virtual void reset() => throw new IOException("mark/reset not supported");
        public virtual bool markSupported() => false;
        public virtual byte[] readAllBytes()
        {
            var ms = new global::System.IO.MemoryStream();
            byte[] buf = new byte[8192];
            int n;
            while ((n = read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            return ms.ToArray();
        }
        /// <summary>
        /// Java rejects a null out with NullPointerException before reading. Here a null out fails
        /// only when the first chunk is written, so an empty stream returns 0.
        /// </summary>
        public virtual long transferTo(OutputStream @out)
        {
            long t = 0; byte[] buf = new byte[8192]; int n;
            while ((n = read(buf, 0, buf.Length)) > 0) { @out.write(buf, 0, n); t += n; }
            return t;
        }
        void global::System.IDisposable.Dispose() => close();

        // A .NET stream reading from this Java stream, and a Java stream over a .NET one.
        public global::System.IO.Stream __toStream() => new ikvmInputStreamWrapper(this);
        public static InputStream __fromStream(global::System.IO.Stream s) => new NetInputStream(s);
    }

    public abstract partial class OutputStream : java.lang.Object, Closeable, Flushable
    {
        public abstract void write(int b);
        public virtual void write(byte[] b) => write(b, 0, b.Length);
        public virtual void write(byte[] b, int off, int len)
        {
            if (b == null) throw new java.lang.NullPointerException();
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            for (int i = 0; i < len; i++) write(b[off + i]);
        }
        public virtual void flush() { }
        public virtual void close() { }
        void global::System.IDisposable.Dispose() => close();

        public global::System.IO.Stream __toStream() => new ikvmOutputStreamWrapper(this);
        public static OutputStream __fromStream(global::System.IO.Stream s) => new NetOutputStream(s);
    }

    internal sealed class NetInputStream : InputStream
    {
        internal readonly global::System.IO.Stream s;
        private long markPos = -1;
        internal NetInputStream(global::System.IO.Stream s) { this.s = s; }
        public override int read()
        {
            try { return s.ReadByte(); } catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); }
        }
        public override int read(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            try { int n = s.Read(b, off, len); return n == 0 ? -1 : n; }
            catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); }
            catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); }
        }
        public override int available() { try { return s.CanSeek ? (int)global::System.Math.Min(int.MaxValue, global::System.Math.Max(0, s.Length - s.Position)) : 0; } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } }
        public override long skip(long n)
        {
            if (n <= 0) return 0;
            if (s.CanSeek) { long k = global::System.Math.Min(n, s.Length - s.Position); s.Position += k; return k; }
            return base.skip(n);
        }
        public override bool markSupported() => s.CanSeek;
        public override void mark(int readlimit) { if (s.CanSeek) markPos = s.Position; }
        public override void reset() { if (!s.CanSeek || markPos < 0) throw new IOException("Resetting to invalid mark"); s.Position = markPos; }
        public override void close() => s.Dispose();
    }

    internal sealed class NetOutputStream : OutputStream
    {
        internal readonly global::System.IO.Stream s;
        internal NetOutputStream(global::System.IO.Stream s) { this.s = s; }
        public override void write(int b) { try { s.WriteByte((byte)b); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); } }
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            try { s.Write(b, off, len); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); }
        }
        public override void flush() { try { s.Flush(); } catch (global::System.ObjectDisposedException) { } }
        public override void close() => s.Dispose();
    }

    internal sealed class ikvmInputStreamWrapper : global::System.IO.Stream
    {
        private readonly InputStream i;
        internal ikvmInputStreamWrapper(InputStream i) { this.i = i; }
        public override bool CanRead => true; public override bool CanSeek => false; public override bool CanWrite => false;
        public override long Length => throw new global::System.NotSupportedException();
        public override long Position { get => throw new global::System.NotSupportedException(); set => throw new global::System.NotSupportedException(); }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) { if (count == 0) return 0; int n = i.read(buffer, offset, count); return n < 0 ? 0 : n; }
        public override long Seek(long offset, global::System.IO.SeekOrigin origin) => throw new global::System.NotSupportedException();
        public override void SetLength(long value) => throw new global::System.NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new global::System.NotSupportedException();
        protected override void Dispose(bool disposing) { if (disposing) i.close(); base.Dispose(disposing); }
    }

    internal sealed class ikvmOutputStreamWrapper : global::System.IO.Stream
    {
        private readonly OutputStream o;
        internal ikvmOutputStreamWrapper(OutputStream o) { this.o = o; }
        public override bool CanRead => false; public override bool CanSeek => false; public override bool CanWrite => true;
        public override long Length => throw new global::System.NotSupportedException();
        public override long Position { get => throw new global::System.NotSupportedException(); set => throw new global::System.NotSupportedException(); }
        public override void Flush() => o.flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new global::System.NotSupportedException();
        public override long Seek(long offset, global::System.IO.SeekOrigin origin) => throw new global::System.NotSupportedException();
        public override void SetLength(long value) => throw new global::System.NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => o.write(buffer, offset, count);
        protected override void Dispose(bool disposing) { if (disposing) o.close(); base.Dispose(disposing); }
    }

    public partial class FilterInputStream : InputStream
    {
        protected volatile InputStream @in;
        protected FilterInputStream(InputStream @in) { this.@in = @in; }
        public override int read() => @in.read();
        public override int read(byte[] b) => read(b, 0, b.Length);
        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
        public override long skip(long n) => @in.skip(n);
        public override int available() => @in.available();
        public override void close() => @in.close();
        public override void mark(int readlimit) => @in.mark(readlimit);
        public override void reset() => @in.reset();
        public override bool markSupported() => @in.markSupported();
    }

    public partial class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;
        private bool closed;
        public FilterOutputStream(OutputStream @out) { this.@out = @out; }
        public override void write(int b) => @out.write(b);
        public override void write(byte[] b) => write(b, 0, b.Length);
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            for (int i = 0; i < len; i++) write(b[off + i]);
        }
        public override void flush() => @out.flush();
        public override void close()
        {
            if (closed) return;
            closed = true;
            try { flush(); } finally { @out.close(); }
        }
    }

    public partial class BufferedInputStream : FilterInputStream
    {
        protected byte[] buf;
        protected int count, pos, markpos = -1, marklimit;
        public BufferedInputStream(InputStream @in) : this(@in, 8192) { }
        public BufferedInputStream(InputStream @in, int size) : base(@in)
        {
            if (size <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            buf = new byte[size];
        }
        private InputStream getIn() => @in ?? throw new IOException("Stream closed");
        private void fill()
        {
            if (markpos < 0) pos = 0;
            else if (pos >= buf.Length)
            {
                if (markpos > 0) { int sz = pos - markpos; global::System.Array.Copy(buf, markpos, buf, 0, sz); pos = sz; markpos = 0; }
                else if (buf.Length >= marklimit) { markpos = -1; pos = 0; }
                else { int nsz = global::System.Math.Min(pos * 2, global::System.Math.Max(marklimit, pos + 1)); global::System.Array.Resize(ref buf, nsz); }
            }
            count = pos;
            int n = getIn().read(buf, pos, buf.Length - pos);
            if (n > 0) count = n + pos;
        }
        public override int read()
        {
            if (pos >= count) { fill(); if (pos >= count) return -1; }
            return buf[pos++] & 0xff;
        }
        /// <summary>
        /// Java's BufferedInputStream keeps reading chunks until len bytes arrive or the underlying
        /// available() is not positive. This returns after a single fill or direct read, so a call
        /// can yield fewer bytes than Java would.
        /// </summary>
        public override int read(byte[] b, int off, int len)
        {
            getIn();
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            int avail = count - pos;
            if (avail <= 0)
            {
                if (len >= buf.Length && markpos < 0) return getIn().read(b, off, len);
                fill();
                avail = count - pos;
                if (avail <= 0) return -1;
            }
            int cnt = global::System.Math.Min(avail, len);
            global::System.Array.Copy(buf, pos, b, off, cnt);
            pos += cnt;
            return cnt;
        }
        public override long skip(long n)
        {
            if (n <= 0) return 0;
            long avail = count - pos;
            if (avail <= 0) { if (markpos < 0) return getIn().skip(n); fill(); avail = count - pos; if (avail <= 0) return 0; }
            long k = global::System.Math.Min(avail, n); pos += (int)k; return k;
        }
        public override int available() { int n = count - pos; int a = getIn().available(); return n > int.MaxValue - a ? int.MaxValue : n + a; }
        public override void mark(int readlimit) { marklimit = readlimit; markpos = pos; }
        public override void reset() { getIn(); if (markpos < 0) throw new IOException("Resetting to invalid mark"); pos = markpos; }
        public override bool markSupported() => true;
        public override void close() { var i = @in; @in = null; buf = null; i?.close(); }
    }

    public partial class BufferedOutputStream : FilterOutputStream
    {
        protected byte[] buf;
        protected int count;
        public BufferedOutputStream(OutputStream @out) : this(@out, 8192) { }
        public BufferedOutputStream(OutputStream @out, int size) : base(@out)
        {
            if (size <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            buf = new byte[size];
        }
        private void flushBuffer() { if (count > 0) { @out.write(buf, 0, count); count = 0; } }
        public override void write(int b) { if (count >= buf.Length) flushBuffer(); buf[count++] = (byte)b; }
        public override void write(byte[] b, int off, int len)
        {
            if (len >= buf.Length) { flushBuffer(); @out.write(b, off, len); return; }
            if (len > buf.Length - count) flushBuffer();
            global::System.Array.Copy(b, off, buf, count, len);
            count += len;
        }
        public override void flush() { flushBuffer(); @out.flush(); }
    }

    public partial class ByteArrayInputStream : InputStream
    {
        protected byte[] buf;
        protected int pos, mark_, count;
        public ByteArrayInputStream(byte[] buf) : this(buf, 0, buf.Length) { }
        public ByteArrayInputStream(byte[] buf, int offset, int length)
        {
            this.buf = buf; pos = offset; count = global::System.Math.Min(offset + length, buf.Length); mark_ = offset;
        }
        public override int read() => pos < count ? buf[pos++] & 0xff : -1;
        public override int read(byte[] b, int off, int len)
        {
            if (b == null) throw new java.lang.NullPointerException();
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (pos >= count) return -1;
            int avail = count - pos;
            if (len > avail) len = avail;
            if (len <= 0) return 0;
            global::System.Array.Copy(buf, pos, b, off, len);
            pos += len;
            return len;
        }
        public override byte[] readAllBytes() { byte[] r = new byte[count - pos]; global::System.Array.Copy(buf, pos, r, 0, r.Length); pos = count; return r; }
        public override long skip(long n) { long k = count - pos; if (n < k) k = n < 0 ? 0 : n; pos += (int)k; return k; }
        public override int available() => count - pos;
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit) => mark_ = pos;
        public override void reset() => pos = mark_;
    }

    public partial class ByteArrayOutputStream : OutputStream
    {
        protected byte[] buf;
        protected int count;
        public ByteArrayOutputStream() : this(32) { }
        public ByteArrayOutputStream(int size)
        {
            if (size < 0) throw new java.lang.IllegalArgumentException("Negative initial size: " + size);
            buf = new byte[size];
        }
        private void ensure(int min) { if (min > buf.Length) global::System.Array.Resize(ref buf, global::System.Math.Max(buf.Length * 2, min)); }
        public override void write(int b) { lock (this) { ensure(count + 1); buf[count++] = (byte)b; } }
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            lock (this) { ensure(count + len); global::System.Array.Copy(b, off, buf, count, len); count += len; }
        }
        public virtual void writeBytes(byte[] b) => write(b, 0, b.Length);
        public virtual void writeTo(OutputStream @out) { lock (this) @out.write(buf, 0, count); }
        public virtual void reset() { lock (this) count = 0; }
        public virtual byte[] toByteArray() { lock (this) { byte[] r = new byte[count]; global::System.Array.Copy(buf, r, count); return r; } }
        public virtual int size() => count;
        public override string toString() { lock (this) return global::System.Text.Encoding.UTF8.GetString(buf, 0, count); }
        public virtual string toString(string charsetName) { lock (this) return java.lang.Charsets.forName(charsetName).GetString(buf, 0, count); }
        public virtual string toString(java.nio.charset.Charset cs) { lock (this) return cs.__encoding.GetString(buf, 0, count); }
    }

    public partial class FileInputStream : InputStream
    {
        private readonly global::System.IO.FileStream fs;
        private readonly string path;
        private long markPos = -1;
        public FileInputStream(string name) : this(name == null ? null : new File(name)) { }
        public FileInputStream(FileDescriptor fdObj) { fs = fdObj?.__fs ?? throw new java.lang.NullPointerException(); path = fs.Name; }
        public FileInputStream(File file)
        {
            if (file == null) throw new java.lang.NullPointerException();
            path = file.getPath();
            if (global::System.IO.Directory.Exists(path)) throw new FileNotFoundException(path + " (Is a directory)");
            try { fs = new global::System.IO.FileStream(path, global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read, global::System.IO.FileShare.ReadWrite | global::System.IO.FileShare.Delete); }
            catch (global::System.UnauthorizedAccessException) { throw new FileNotFoundException(path + " (Permission denied)"); }
            catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.ArgumentException) { throw new FileNotFoundException(path + " (No such file or directory)"); }
        }
        /// <summary>
        /// Only disposal is turned into a java IOException. A .NET IOException from the FileStream
        /// escapes unchanged here and in read(byte[], int, int), whereas Java throws
        /// java.io.IOException.
        /// </summary>
        public override int read() { try { return fs.ReadByte(); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } }
        public override int read(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            try { int n = fs.Read(b, off, len); return n == 0 ? -1 : n; } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); }
        }
        /// <summary>
        /// A negative n is clamped to 0 and skips nothing. Java's FileInputStream tries to skip
        /// backwards instead.
        /// </summary>
        public override long skip(long n) { try { long k = global::System.Math.Max(0, n); fs.Position += k; return k; } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } }
        public override int available() { try { return (int)global::System.Math.Min(int.MaxValue, global::System.Math.Max(0, fs.Length - fs.Position)); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } }
        public override void close() => fs.Dispose();
        internal global::System.IO.FileStream __stream => fs;
        /// <summary>
        /// A new channel object is built on every call, while Java returns the one channel bound to
        /// the stream.
        /// </summary>
        public virtual java.nio.channels.FileChannel getChannel() => new java.nio.channels.FileChannel.__Stream(fs);
    }

    public partial class FileOutputStream : OutputStream
    {
        private readonly global::System.IO.FileStream fs;
        public FileOutputStream(string name) : this(name, false) { }
        public FileOutputStream(FileDescriptor fdObj) { fs = fdObj?.__fs ?? throw new java.lang.NullPointerException(); }
        public FileOutputStream(string name, bool append) : this(name == null ? null : new File(name), append) { }
        public FileOutputStream(File file) : this(file, false) { }
        public FileOutputStream(File file, bool append)
        {
            if (file == null) throw new java.lang.NullPointerException();
            string path = file.getPath();
            if (global::System.IO.Directory.Exists(path)) throw new FileNotFoundException(path + " (Is a directory)");
            try { fs = new global::System.IO.FileStream(path, append ? global::System.IO.FileMode.Append : global::System.IO.FileMode.Create, global::System.IO.FileAccess.Write, global::System.IO.FileShare.ReadWrite | global::System.IO.FileShare.Delete); }
            catch (global::System.UnauthorizedAccessException) { throw new FileNotFoundException(path + " (Permission denied)"); }
            catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.ArgumentException) { throw new FileNotFoundException(path + " (No such file or directory)"); }
        }
        /// <summary>
        /// Bytes go into the FileStream's own buffer, so they may reach the file only on flush() or
        /// close(). Java's FileOutputStream writes each call straight to the file, and its flush
        /// does nothing.
        /// </summary>
        public override void write(int b) { try { fs.WriteByte((byte)b); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); } }
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            try { fs.Write(b, off, len); } catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); } catch (global::System.IO.IOException e) { throw new IOException(e.Message, e); }
        }
        public override void flush() { try { fs.Flush(); } catch (global::System.ObjectDisposedException) { } }
        public override void close() => fs.Dispose();
        /// <summary>
        /// Each call wraps the stream in a new FileDescriptor and getChannel builds a new channel.
        /// Java returns the same descriptor and channel every time.
        /// </summary>
        public virtual FileDescriptor getFD() => new FileDescriptor(fs);
        public virtual java.nio.channels.FileChannel getChannel() => new java.nio.channels.FileChannel.__Stream(fs);
    }

    public sealed partial class FileDescriptor : java.lang.Object
    {
        private readonly global::System.IO.FileStream fs;
        internal FileDescriptor(global::System.IO.FileStream fs) { this.fs = fs; }
        internal global::System.IO.FileStream __fs => fs;
        public bool valid() => fs != null && fs.CanWrite | fs.CanRead;
        public void sync() => fs?.Flush(true);
    }

    public partial class PushbackInputStream : FilterInputStream
    {
        protected byte[] buf;
        protected int pos;
        public PushbackInputStream(InputStream @in) : this(@in, 1) { }
        /// <summary>
        /// Java throws IllegalArgumentException when size &lt;= 0. Here size 0 is accepted, so
        /// every unread fails, and a negative size fails in array allocation with a .NET exception.
        /// </summary>
        public PushbackInputStream(InputStream @in, int size) : base(@in) { buf = new byte[size]; pos = size; }
        /// <summary>
        /// Close comes from FilterInputStream and leaves buf in place, so pushed-back bytes can
        /// still be read, and unread still works, after close. Java throws IOException("Stream
        /// closed") in that case.
        /// </summary>
        public override int read() => pos < buf.Length ? buf[pos++] & 0xff : base.read();
        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int avail = buf.Length - pos, done = 0;
            if (avail > 0) { done = global::System.Math.Min(avail, len); global::System.Array.Copy(buf, pos, b, off, done); pos += done; off += done; len -= done; }
            if (len > 0) { int n = base.read(b, off, len); if (n == -1) return done == 0 ? -1 : done; return done + n; }
            return done;
        }
        public virtual void unread(int b) { if (pos == 0) throw new IOException("Push back buffer is full"); buf[--pos] = (byte)b; }
        public virtual void unread(byte[] b) => unread(b, 0, b.Length);
        public virtual void unread(byte[] b, int off, int len)
        {
            if (len > pos) throw new IOException("Push back buffer is full");
            pos -= len; global::System.Array.Copy(b, off, buf, pos, len);
        }
        /// <summary>
        /// Java caps this sum at int.MaxValue. Here it can overflow to a negative value.
        /// </summary>
        public override int available() => (buf.Length - pos) + base.available();
        public override bool markSupported() => false;
        public override void mark(int readlimit) { }
        public override void reset() => throw new IOException("mark/reset not supported");
    }

    public partial class SequenceInputStream : InputStream
    {
        private readonly global::System.Collections.Generic.Queue<InputStream> rest = new global::System.Collections.Generic.Queue<InputStream>();
        private InputStream cur;
        /// <summary>
        /// Java throws NullPointerException for a null s1, and for a null s2 when it is reached.
        /// Here a null stream simply ends the sequence and read returns -1.
        /// </summary>
        public SequenceInputStream(InputStream s1, InputStream s2) { cur = s1; rest.Enqueue(s2); }
        private void next() { cur?.close(); cur = rest.Count > 0 ? rest.Dequeue() : null; }
        public override int read()
        {
            while (cur != null) { int c = cur.read(); if (c != -1) return c; next(); }
            return -1;
        }
        public override int read(byte[] b, int off, int len)
        {
            // A zero length returns 0 even after every stream is exhausted. Java returns -1 at
            // that point.
            if (len == 0) return 0;
            while (cur != null) { int n = cur.read(b, off, len); if (n > 0) return n; next(); }
            return -1;
        }
        public override int available() => cur == null ? 0 : cur.available();
        public override void close() { while (cur != null) next(); }
    }

    public partial interface DataInput
    {
        void readFully(byte[] b);
        void readFully(byte[] b, int off, int len);
        int skipBytes(int n);
        bool readBoolean();
        byte readByte();
        int readUnsignedByte();
        short readShort();
        int readUnsignedShort();
        char readChar();
        int readInt();
        long readLong();
        float readFloat();
        double readDouble();
        string readLine();
        string readUTF();
    }

    public partial interface DataOutput
    {
        void write(int b);
        void write(byte[] b);
        void write(byte[] b, int off, int len);
        void writeBoolean(bool v);
        void writeByte(int v);
        void writeShort(int v);
        void writeChar(int v);
        void writeInt(int v);
        void writeLong(long v);
        void writeFloat(float v);
        void writeDouble(double v);
        void writeBytes(string s);
        void writeChars(string s);
        void writeUTF(string s);
    }

    // Java's DataInput/DataOutput coding, shared by the data, object and random-access streams.
    internal static class DataCoding
    {
        internal static byte[] modifiedUtf8(string s)
        {
            var ms = new global::System.IO.MemoryStream();
            foreach (char c in s)
            {
                if (c >= 1 && c <= 0x7f) ms.WriteByte((byte)c);
                else if (c <= 0x7ff) { ms.WriteByte((byte)(0xc0 | (c >> 6))); ms.WriteByte((byte)(0x80 | (c & 0x3f))); }
                else { ms.WriteByte((byte)(0xe0 | (c >> 12))); ms.WriteByte((byte)(0x80 | ((c >> 6) & 0x3f))); ms.WriteByte((byte)(0x80 | (c & 0x3f))); }
            }
            if (ms.Length > 65535) throw new UTFDataFormatException("encoded string too long: " + ms.Length + " bytes");
            return ms.ToArray();
        }
        /// <summary>
        /// Continuation bytes are not checked for the 10xxxxxx form, which Java checks before
        /// throwing UTFDataFormatException. For example, 0xC3 0x41 decodes here to ((0x03 &lt;&lt;
        /// 6) | 0x01) = U+00C1 instead of failing.
        /// </summary>
        internal static string fromModifiedUtf8(byte[] b)
        {
            var sb = new global::System.Text.StringBuilder(b.Length);
            for (int i = 0; i < b.Length;)
            {
                int c = b[i];
                if (c < 0x80) { sb.Append((char)c); i++; }
                else if ((c & 0xe0) == 0xc0) { if (i + 1 >= b.Length) throw new UTFDataFormatException("malformed input: partial character at end"); sb.Append((char)(((c & 0x1f) << 6) | (b[i + 1] & 0x3f))); i += 2; }
                else if ((c & 0xf0) == 0xe0) { if (i + 2 >= b.Length) throw new UTFDataFormatException("malformed input: partial character at end"); sb.Append((char)(((c & 0x0f) << 12) | ((b[i + 1] & 0x3f) << 6) | (b[i + 2] & 0x3f))); i += 3; }
                else throw new UTFDataFormatException("malformed input around byte " + i);
            }
            return sb.ToString();
        }
    }

    public partial class DataInputStream : FilterInputStream, DataInput
    {
        public DataInputStream(InputStream @in) : base(@in) { }
        public override int read(byte[] b) => @in.read(b, 0, b.Length);
        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
        public void readFully(byte[] b) => readFully(b, 0, b.Length);
        /// <summary>
        /// Java throws IndexOutOfBoundsException for a negative len. Here the loop never runs and
        /// nothing is read.
        /// </summary>
        public void readFully(byte[] b, int off, int len)
        {
            int n = 0;
            while (n < len) { int c = @in.read(b, off + n, len - n); if (c < 0) throw new EOFException(); n += c; }
        }
        public int skipBytes(int n) { int t = 0; int c; while (t < n && (c = (int)@in.skip(n - t)) > 0) t += c; return t; }
        private int r1() { int c = @in.read(); if (c < 0) throw new EOFException(); return c; }
        public bool readBoolean() => r1() != 0;
        public byte readByte() => (byte)r1();
        public int readUnsignedByte() => r1();
        public short readShort() => (short)((r1() << 8) | r1());
        public int readUnsignedShort() => (r1() << 8) | r1();
        public char readChar() => (char)((r1() << 8) | r1());
        public int readInt() => (r1() << 24) | (r1() << 16) | (r1() << 8) | r1();
        public long readLong() => ((long)readInt() << 32) | (uint)readInt();
        public float readFloat() => global::System.BitConverter.Int32BitsToSingle(readInt());
        public double readDouble() => global::System.BitConverter.Int64BitsToDouble(readLong());
        public string readLine()
        {
            var sb = new global::System.Text.StringBuilder();
            int c = @in.read();
            if (c < 0) return null;
            while (c >= 0 && c != '\n')
            {
                if (c == '\r')
                {
                    if (!(@in is PushbackInputStream)) @in = new PushbackInputStream(@in);
                    int d = @in.read(); if (d != '\n' && d != -1) ((PushbackInputStream)@in).unread(d);
                    break;
                }
                sb.Append((char)c); c = @in.read();
            }
            return sb.ToString();
        }
        public string readUTF() => readUTF(this);
        public static string readUTF(DataInput @in)
        {
            byte[] b = new byte[@in.readUnsignedShort()];
            @in.readFully(b);
            return DataCoding.fromModifiedUtf8(b);
        }
    }

    public partial class DataOutputStream : FilterOutputStream, DataOutput
    {
        /// <summary>
        /// Java's counter stops at int.MaxValue. Here it wraps to a negative value after 2^31
        /// bytes.
        /// </summary>
        protected int written;
        public DataOutputStream(OutputStream @out) : base(@out) { }
        public override void write(int b) { @out.write(b); written++; }
        public override void write(byte[] b, int off, int len) { @out.write(b, off, len); written += len; }
        public override void flush() => @out.flush();
        public void writeBoolean(bool v) => write(v ? 1 : 0);
        public void writeByte(int v) => write(v);
        public void writeShort(int v) { write((v >> 8) & 0xff); write(v & 0xff); }
        public void writeChar(int v) { write((v >> 8) & 0xff); write(v & 0xff); }
        public void writeInt(int v) { write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
        public void writeLong(long v) { writeInt((int)(v >> 32)); writeInt((int)v); }
        public void writeFloat(float v) => writeInt(global::System.BitConverter.SingleToInt32Bits(v));
        public void writeDouble(double v) => writeLong(global::System.BitConverter.DoubleToInt64Bits(v));
        public void writeBytes(string s) { foreach (char c in s) write((byte)c); }
        public void writeChars(string s) { foreach (char c in s) writeChar(c); }
        public void writeUTF(string s) { byte[] b = DataCoding.modifiedUtf8(s); writeShort(b.Length); write(b, 0, b.Length); }
        public int size() => written;
    }

    public partial class PrintStream : FilterOutputStream, java.lang.Appendable
    {
        private readonly bool autoFlush;
        private readonly global::System.Text.Encoding enc;
        private bool error;
        public PrintStream(OutputStream @out) : this(@out, false) { }
        public PrintStream(OutputStream @out, bool autoFlush) : base(@out) { this.autoFlush = autoFlush; enc = new global::System.Text.UTF8Encoding(false); }
        public PrintStream(OutputStream @out, bool autoFlush, string encoding) : base(@out) { this.autoFlush = autoFlush; enc = java.lang.Charsets.forName(encoding); }
        public PrintStream(string fileName) : this(new FileOutputStream(fileName)) { }
        public PrintStream(string fileName, string csn) : this(new FileOutputStream(fileName), false, csn) { }
        public PrintStream(File file) : this(new FileOutputStream(file)) { }
        public PrintStream(File file, string csn) : this(new FileOutputStream(file), false, csn) { }
        public override void write(int b) { try { @out.write(b); if (autoFlush && b == '\n') @out.flush(); } catch (IOException) { error = true; } }
        public override void write(byte[] b, int off, int len) { try { @out.write(b, off, len); if (autoFlush) @out.flush(); } catch (IOException) { error = true; } }
        public override void flush() { try { @out.flush(); } catch (IOException) { error = true; } }
        public override void close() { try { base.close(); } catch (IOException) { error = true; } }
        /// <summary>
        /// Java returns the wrapped stream's checkError() when that stream is itself a PrintStream.
        /// This reports only this stream's own flag.
        /// </summary>
        public virtual bool checkError() { flush(); return error; }
        protected void setError() => error = true;
        /// <summary>
        /// Every print goes through write(byte[], int, int), so with autoFlush each print flushes.
        /// Java's print flushes only when the text contains '\n'.
        /// </summary>
        private void text(string s) { byte[] b = enc.GetBytes(s ?? "null"); write(b, 0, b.Length); }
        public virtual void print(string s) => text(s);
        public virtual void print(object o) => text(o == null ? "null" : java.lang.Object.instancehelper_toString(o));
        public virtual void print(bool b) => text(b ? "true" : "false");
        public virtual void print(char c) => text(c.ToString());
        public virtual void print(int i) => text(i.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        public virtual void print(long l) => text(l.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        public virtual void print(float f) => text(java.lang.Float.toString(f));
        public virtual void print(double d) => text(java.lang.Double.toString(d));
        /// <summary>
        /// new string(null) yields an empty string in .NET, so a null array prints nothing, where
        /// Java throws NullPointerException.
        /// </summary>
        public virtual void print(char[] s) => text(new string(s));
        public virtual void println() => text(java.lang.System.lineSeparator());
        public virtual void println(string s) { lock (this) { print(s); println(); } }
        public virtual void println(object o) { lock (this) { print(o); println(); } }
        public virtual void println(bool x) { lock (this) { print(x); println(); } }
        public virtual void println(char x) { lock (this) { print(x); println(); } }
        public virtual void println(int x) { lock (this) { print(x); println(); } }
        public virtual void println(long x) { lock (this) { print(x); println(); } }
        public virtual void println(float x) { lock (this) { print(x); println(); } }
        public virtual void println(double x) { lock (this) { print(x); println(); } }
        public virtual void println(char[] x) { lock (this) { print(x); println(); } }
        public virtual PrintStream printf(string format, params object[] args) => format_(format, args);
        public virtual PrintStream format(string format, params object[] args) => format_(format, args);
        private PrintStream format_(string f, object[] args) { text(JFormat.format(f, args)); return this; }
        public virtual java.lang.Appendable append(java.lang.CharSequence csq) { text(csq.isNull() ? "null" : csq.toString()); return this; }
        /// <summary>
        /// Bad start or end values throw .NET ArgumentOutOfRangeException from Substring rather
        /// than Java's IndexOutOfBoundsException.
        /// </summary>
        public virtual java.lang.Appendable append(java.lang.CharSequence csq, int start, int end) { text((csq.isNull() ? "null" : csq.toString()).Substring(start, end - start)); return this; }
        public virtual java.lang.Appendable append(char c) { text(c.ToString()); return this; }
    }
}

namespace java.io
{
    // The deprecated StringBufferInputStream: each char's low eight bits as a byte.
    public partial class StringBufferInputStream : InputStream
    {
        protected string buffer;
        protected int pos, count;
        public StringBufferInputStream(string s) { buffer = s; count = s.Length; }
        public override int read() { lock (this) return pos < count ? buffer[pos++] & 0xFF : -1; }
        public override int read(byte[] b, int off, int len)
        {
            lock (this)
            {
                if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
                if (pos >= count) return -1;
                int n = global::System.Math.Min(len, count - pos);
                for (int i = 0; i < n; i++) b[off + i] = (byte)buffer[pos++];
                return n;
            }
        }
        public override long skip(long n) { lock (this) { long k = global::System.Math.Max(0, global::System.Math.Min(n, count - pos)); pos += (int)k; return k; } }
        public override int available() => count - pos;
        public override void reset() => pos = 0;
    }
}
