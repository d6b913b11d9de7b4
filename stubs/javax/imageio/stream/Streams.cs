// Stand-in for javax.imageio.stream: image input/output streams held in memory (read from or flushed to the underlying stream or file).
namespace javax.imageio.stream
{
    public partial interface ImageInputStream : java.io.Closeable
    {
        int read();
        int read(byte[] b);
        int read(byte[] b, int off, int len);
        void readFully(byte[] b);
        void readFully(byte[] b, int off, int len);
        long length();
        long getStreamPosition();
        void seek(long pos);
        int skipBytes(int n);
        long skipBytes(long n);
        int readInt();
        int readUnsignedShort();
        int readUnsignedByte();
        byte readByte();
        short readShort();
        long readLong();
        void mark();
        void reset();
        void flush();
        void flushBefore(long pos);
        long getFlushedPosition();
        bool isCached();
        bool isCachedMemory();
        bool isCachedFile();
    }

    public partial interface ImageOutputStream : ImageInputStream
    {
        void write(int b);
        void write(byte[] b);
        void write(byte[] b, int off, int len);
        void writeInt(int v);
        void writeShort(int v);
        void writeByte(int v);
        void writeBytes(string s);
    }

    // Common body: a growable byte buffer with a position.
    public abstract partial class ImageInputStreamImpl : java.lang.Object, ImageInputStream
    {
        internal byte[] buf = new byte[0];
        internal int count;
        protected long streamPos, flushedPos;
        private readonly global::System.Collections.Generic.Stack<long> marks = new();
        private bool closed, bigEndian = true;
        protected ImageInputStreamImpl() { }
        protected void checkClosed() { if (closed) throw new java.io.IOException("closed"); }
        internal virtual void Fill(long upTo) { }
        public virtual int read()
        {
            checkClosed(); Fill(streamPos + 1);
            return streamPos < count ? buf[streamPos++] : -1;
        }
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        public virtual int read(byte[] b, int off, int len)
        {
            checkClosed(); if (len == 0) return 0;
            Fill(streamPos + len);
            int n = (int)global::System.Math.Min(len, count - streamPos);
            if (n <= 0) return -1;
            global::System.Array.Copy(buf, streamPos, b, off, n); streamPos += n;
            return n;
        }
        public virtual void readFully(byte[] b) => readFully(b, 0, b.Length);
        public virtual void readFully(byte[] b, int off, int len)
        {
            while (len > 0) { int n = read(b, off, len); if (n < 0) throw new java.io.EOFException(); off += n; len -= n; }
        }
        private int U8() { int v = read(); if (v < 0) throw new java.io.EOFException(); return v; }
        public virtual byte readByte() => (byte)U8();
        public virtual int readUnsignedByte() => U8();
        public virtual short readShort() => (short)readUnsignedShort();
        public virtual int readUnsignedShort() { int a = U8(), b = U8(); return bigEndian ? (a << 8) | b : (b << 8) | a; }
        public virtual int readInt() { int a = readUnsignedShort(), b = readUnsignedShort(); return bigEndian ? (a << 16) | b : (b << 16) | a; }
        public virtual long readLong() { long a = (uint)readInt(), b = (uint)readInt(); return bigEndian ? (a << 32) | b : (b << 32) | a; }
        public virtual long length() => -1;
        public virtual long getStreamPosition() { checkClosed(); return streamPos; }
        public virtual void seek(long pos)
        {
            checkClosed();
            if (pos < flushedPos) throw new java.lang.IndexOutOfBoundsException("pos < flushedPos!");
            streamPos = pos;
        }
        public virtual int skipBytes(int n) { Fill(streamPos + n); int k = (int)global::System.Math.Max(0, global::System.Math.Min(n, count - streamPos)); streamPos += k; return k; }
        public virtual long skipBytes(long n) => skipBytes((int)global::System.Math.Min(n, int.MaxValue));
        public virtual void mark() => marks.Push(streamPos);
        public virtual void reset() { if (marks.Count > 0) streamPos = marks.Pop(); }
        public virtual void flush() => flushBefore(streamPos);
        public virtual void flushBefore(long pos) { if (pos < flushedPos) throw new java.lang.IndexOutOfBoundsException("pos < flushedPos!"); flushedPos = pos; }
        public virtual long getFlushedPosition() => flushedPos;
        /// <summary>
        /// This base class reports an in-memory cache, whereas Java's ImageInputStreamImpl returns
        /// false from isCached and isCachedMemory by default.
        /// </summary>
        public virtual bool isCached() => true;
        public virtual bool isCachedMemory() => true;
        public virtual bool isCachedFile() => false;
        public virtual void close() { checkClosed(); closed = true; }
        void global::System.IDisposable.Dispose() { if (!closed) close(); }
        internal void Append(byte[] b, int off, int len)
        {
            if (count + len > buf.Length) global::System.Array.Resize(ref buf, global::System.Math.Max(count + len, buf.Length * 2 + 256));
            global::System.Array.Copy(b, off, buf, count, len); count += len;
        }
        internal byte[] All() { Fill(long.MaxValue); var r = new byte[count]; global::System.Array.Copy(buf, r, count); return r; }
    }

    public partial class MemoryCacheImageInputStream : ImageInputStreamImpl
    {
        private java.io.InputStream stream;
        public MemoryCacheImageInputStream(java.io.InputStream stream) { this.stream = stream ?? throw new java.lang.IllegalArgumentException("stream == null!"); }
        internal override void Fill(long upTo)
        {
            var one = new byte[1];
            while (stream != null && count < upTo)
            {
                int b = stream.read();
                if (b < 0) { stream = null; break; }
                one[0] = (byte)b; Append(one, 0, 1);
            }
        }
        public override void close() { base.close(); stream = null; }
    }

    public partial class FileCacheImageInputStream : MemoryCacheImageInputStream
    {
        public FileCacheImageInputStream(java.io.InputStream stream, java.io.File cacheDir) : base(stream) { }
        /// <summary>
        /// The stream buffers in memory and ignores cacheDir, so this gives false; Java's class
        /// caches in a temporary file in cacheDir and returns true.
        /// </summary>
        public override bool isCachedFile() => false;
    }

    public partial class FileImageInputStream : ImageInputStreamImpl
    {
        public FileImageInputStream(java.io.File f)
        {
            if (f == null) throw new java.lang.IllegalArgumentException("f == null!");
            byte[] data;
            // The whole file is read into memory at construction, so later changes to the file are
            // not seen, unlike Java's class, which reads from the open file as it goes.
            try { data = global::System.IO.File.ReadAllBytes(f.getPath()); }
            catch (global::System.IO.FileNotFoundException) { throw new java.io.FileNotFoundException(f.getPath()); }
            catch (global::System.IO.IOException e) { throw new java.io.IOException(e.Message); }
            Append(data, 0, data.Length);
        }
        public override long length() => count;
        public override bool isCached() => false;
        public override bool isCachedMemory() => false;
    }

    internal sealed class ByteImageInputStream : ImageInputStreamImpl
    {
        internal ByteImageInputStream(byte[] data) { Append(data, 0, data.Length); }
        public override long length() => count;
    }

    public abstract partial class ImageOutputStreamImpl : ImageInputStreamImpl, ImageOutputStream
    {
        protected ImageOutputStreamImpl() { }
        public virtual void write(int b) { var one = new[] { (byte)b }; write(one, 0, 1); }
        public virtual void write(byte[] b) => write(b, 0, b.Length);
        public virtual void write(byte[] b, int off, int len)
        {
            checkClosed();
            if (streamPos == count) { Append(b, off, len); streamPos = count; return; }
            long end = streamPos + len;
            if (end > count) { var pad = new byte[end - count]; Append(pad, 0, pad.Length); }
            global::System.Array.Copy(b, off, buf, streamPos, len); streamPos = end;
        }
        public virtual void writeByte(int v) => write(v);
        public virtual void writeShort(int v) => write(new[] { (byte)(v >> 8), (byte)v });
        public virtual void writeInt(int v) => write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        public virtual void writeBytes(string s) { foreach (char c in s) write((byte)c); }
    }

    public partial class MemoryCacheImageOutputStream : ImageOutputStreamImpl
    {
        private java.io.OutputStream stream;
        private long written;
        public MemoryCacheImageOutputStream(java.io.OutputStream stream) { this.stream = stream ?? throw new java.lang.IllegalArgumentException("stream == null!"); }
        public override long length() => count;
        public override void flushBefore(long pos)
        {
            base.flushBefore(pos);
            for (long i = written; i < pos && i < count; i++) stream.write(buf[i]);
            written = global::System.Math.Max(written, global::System.Math.Min(pos, count));
        }
        public override void close() { flushBefore(count); base.close(); stream = null; }
    }

    public partial class FileCacheImageOutputStream : MemoryCacheImageOutputStream
    {
        /// <summary>
        /// cacheDir is ignored and the data stays in memory, so isCachedFile gives false, unlike
        /// Java's class, which caches in a temporary file.
        /// </summary>
        public FileCacheImageOutputStream(java.io.OutputStream stream, java.io.File cacheDir) : base(stream) { }
    }

    public partial class FileImageOutputStream : ImageOutputStreamImpl
    {
        private readonly string path;
        public FileImageOutputStream(java.io.File f) { path = f?.getPath() ?? throw new java.lang.IllegalArgumentException("f == null!"); }
        public override long length() => count;
        public override void close()
        {
            // Nothing reaches the file before close, which replaces its whole contents with the
            // buffer; Java's class opens the file for read-write at construction, writes as it
            // goes and keeps old bytes past the written end.
            try { global::System.IO.File.WriteAllBytes(path, All()); } catch (global::System.IO.IOException e) { throw new java.io.IOException(e.Message); }
            base.close();
        }
    }
}
