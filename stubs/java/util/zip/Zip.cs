// Stand-in for java.util.zip: checksums, Deflater/Inflater, deflate/gzip/zip streams over System.IO.Compression.
using Sys = global::System;
using SIO = global::System.IO;
using IOC = global::System.IO.Compression;
using SCG = global::System.Collections.Generic;
using System.Linq;

namespace java.util.zip
{
    public partial interface Checksum
    {
        void update(int b);
        void update(byte[] b, int off, int len);
        long getValue();
        void reset();
    }

    public partial class CRC32 : java.lang.Object, Checksum
    {
        static readonly uint[] Table = MakeTable();
        static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
            return t;
        }
        uint crc;
        public CRC32() { }
        public virtual void update(int b) { uint c = ~crc; c = Table[(c ^ (byte)b) & 0xff] ^ (c >> 8); crc = ~c; }
        public virtual void update(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || off > b.Length - len) throw new java.lang.ArrayIndexOutOfBoundsException();
            uint c = ~crc;
            for (int i = off; i < off + len; i++) c = Table[(c ^ b[i]) & 0xff] ^ (c >> 8);
            crc = ~c;
        }
        public virtual void update(byte[] b) => update(b, 0, b.Length);
        public virtual long getValue() => crc;
        public virtual void reset() => crc = 0;
        internal static long Of(byte[] b, int off, int len) { var c = new CRC32(); c.update(b, off, len); return c.getValue(); }
    }

    public partial class Adler32 : java.lang.Object, Checksum
    {
        uint a = 1, b;
        public Adler32() { }
        public virtual void update(int v) { a = (a + (byte)v) % 65521; b = (b + a) % 65521; }
        public virtual void update(byte[] buf, int off, int len)
        {
            if (off < 0 || len < 0 || off > buf.Length - len) throw new java.lang.ArrayIndexOutOfBoundsException();
            for (int i = off; i < off + len; i++) { a = (a + buf[i]) % 65521; b = (b + a) % 65521; }
        }
        public virtual void update(byte[] buf) => update(buf, 0, buf.Length);
        public virtual long getValue() => ((long)b << 16) | a;
        public virtual void reset() { a = 1; b = 0; }
    }

    public partial class ZipException : java.io.IOException
    {
        public ZipException() { }
        public ZipException(string s) : base(s) { }
    }
    public partial class DataFormatException : java.lang.Exception
    {
        public DataFormatException() { }
        public DataFormatException(string s) : base(s) { }
    }

    // .NET streams over Java ones.
    internal sealed class JIn : SIO.Stream
    {
        readonly java.io.InputStream i;
        internal JIn(java.io.InputStream i) => this.i = i;
        public override bool CanRead => true; public override bool CanSeek => false; public override bool CanWrite => false;
        public override long Length => throw new Sys.NotSupportedException();
        public override long Position { get => throw new Sys.NotSupportedException(); set => throw new Sys.NotSupportedException(); }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) { if (count == 0) return 0; int n = i.read(buffer, offset, count); return n < 0 ? 0 : n; }
        public override long Seek(long o, SIO.SeekOrigin s) => throw new Sys.NotSupportedException();
        public override void SetLength(long v) => throw new Sys.NotSupportedException();
        public override void Write(byte[] b, int o, int c) => throw new Sys.NotSupportedException();
    }
    internal sealed class JOut : SIO.Stream
    {
        readonly java.io.OutputStream o;
        internal JOut(java.io.OutputStream o) => this.o = o;
        public override bool CanRead => false; public override bool CanSeek => false; public override bool CanWrite => true;
        public override long Length => throw new Sys.NotSupportedException();
        public override long Position { get => throw new Sys.NotSupportedException(); set => throw new Sys.NotSupportedException(); }
        public override void Flush() => o.flush();
        public override int Read(byte[] b, int off, int c) => throw new Sys.NotSupportedException();
        public override long Seek(long off, SIO.SeekOrigin s) => throw new Sys.NotSupportedException();
        public override void SetLength(long v) => throw new Sys.NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) { if (count > 0) o.write(buffer, offset, count); }
    }
    internal static class Z
    {
        internal static IOC.CompressionLevel Level(int level) => level == 0 ? IOC.CompressionLevel.NoCompression : level >= 1 && level <= 3 ? IOC.CompressionLevel.Fastest : level == 9 ? IOC.CompressionLevel.SmallestSize : IOC.CompressionLevel.Optimal;
        internal static java.io.IOException Wrap(Sys.Exception e) => e is java.io.IOException j ? j : e is SIO.InvalidDataException ? new ZipException(e.Message) : new java.io.IOException(e.Message, e);
    }

    // Deflater: input is gathered until finish(); then the compressed bytes are handed out.
    public partial class Deflater : java.lang.Object
    {
        public const int DEFLATED = 8, NO_COMPRESSION = 0, BEST_SPEED = 1, BEST_COMPRESSION = 9, DEFAULT_COMPRESSION = -1,
            FILTERED = 1, HUFFMAN_ONLY = 2, DEFAULT_STRATEGY = 0, NO_FLUSH = 0, SYNC_FLUSH = 2, FULL_FLUSH = 3;
        internal int level; internal readonly bool nowrap;
        SIO.MemoryStream input = new SIO.MemoryStream();
        byte[] output; int outPos; bool finishCalled; long totalIn;
        public Deflater() : this(DEFAULT_COMPRESSION, false) { }
        public Deflater(int level) : this(level, false) { }
        public Deflater(int level, bool nowrap) { if ((level < 0 || level > 9) && level != -1) throw new java.lang.IllegalArgumentException("invalid compression level"); this.level = level; this.nowrap = nowrap; }
        public virtual void setInput(byte[] b, int off, int len) { input.Write(b, off, len); totalIn += len; }
        public virtual void setInput(byte[] b) => setInput(b, 0, b.Length);
        /// <summary>
        /// There is no range check here, whereas Java's setLevel throws IllegalArgumentException
        /// for a level outside 0 to 9 other than -1.
        /// </summary>
        public virtual void setLevel(int level) => this.level = level;
        /// <summary>
        /// Strategy and dictionary are ignored, whereas Java applies them to the compressed output.
        /// </summary>
        public virtual void setStrategy(int strategy) { }
        public virtual void setDictionary(byte[] b) { }
        /// <summary>
        /// Stays true until finish() is called, whatever has been supplied, whereas Java reports
        /// true only once the supplied input has been consumed.
        /// </summary>
        public virtual bool needsInput() => !finishCalled;
        public virtual void finish() => finishCalled = true;
        public virtual bool finished() => finishCalled && output != null && outPos >= output.Length;
        public virtual int deflate(byte[] b) => deflate(b, 0, b.Length, NO_FLUSH);
        public virtual int deflate(byte[] b, int off, int len) => deflate(b, off, len, NO_FLUSH);
        public virtual int deflate(byte[] b, int off, int len, int flush)
        {
            // There is no output before finish(), and the flush argument is ignored; Java can hand
            // out compressed bytes as input arrives and honours SYNC_FLUSH and FULL_FLUSH.
            if (!finishCalled) return 0;
            if (output == null)
            {
                var ms = new SIO.MemoryStream();
                using (SIO.Stream z = nowrap ? new IOC.DeflateStream(ms, Z.Level(level), true) : new IOC.ZLibStream(ms, Z.Level(level), true))
                    z.Write(input.GetBuffer(), 0, (int)input.Length);
                output = ms.ToArray();
            }
            int n = Sys.Math.Min(len, output.Length - outPos);
            Sys.Array.Copy(output, outPos, b, off, n);
            outPos += n;
            return n;
        }
        public virtual int getTotalIn() => (int)totalIn;
        public virtual long getBytesRead() => totalIn;
        public virtual int getTotalOut() => outPos;
        public virtual long getBytesWritten() => outPos;
        public virtual int getAdler() { var a = new Adler32(); a.update(input.GetBuffer(), 0, (int)input.Length); return (int)a.getValue(); }
        public virtual void reset() { input = new SIO.MemoryStream(); output = null; outPos = 0; finishCalled = false; totalIn = 0; }
        public virtual void end() { input = new SIO.MemoryStream(); output = null; }
    }

    // Inflater: decompresses all input given so far and hands out what has not been handed out yet.
    public partial class Inflater : java.lang.Object
    {
        internal readonly bool nowrap;
        SIO.MemoryStream input = new SIO.MemoryStream();
        byte[] output = Sys.Array.Empty<byte>(); int outPos; bool done, dirty;
        public Inflater() : this(false) { }
        public Inflater(bool nowrap) { this.nowrap = nowrap; }
        public virtual void setInput(byte[] b, int off, int len) { input.Write(b, off, len); dirty = true; }
        public virtual void setInput(byte[] b) => setInput(b, 0, b.Length);
        public virtual bool needsInput() => !done && outPos >= output.Length;
        /// <summary>
        /// Always false, so a stream that needs a preset dictionary is not reported the way Java
        /// reports it.
        /// </summary>
        public virtual bool needsDictionary() => false;
        public virtual bool finished() => done && outPos >= output.Length;
        /// <summary>
        /// Always 0, whereas Java returns the count of input bytes not yet consumed, such as data
        /// that follows the end of the compressed stream.
        /// </summary>
        public virtual int getRemaining() => 0;
        public virtual int inflate(byte[] b) => inflate(b, 0, b.Length);
        public virtual int inflate(byte[] b, int off, int len)
        {
            if (dirty)
            {
                dirty = false;
                var ms = new SIO.MemoryStream();
                var src = new SIO.MemoryStream(input.GetBuffer(), 0, (int)input.Length);
                try
                {
                    using (SIO.Stream z = nowrap ? new IOC.DeflateStream(src, IOC.CompressionMode.Decompress) : new IOC.ZLibStream(src, IOC.CompressionMode.Decompress))
                        z.CopyTo(ms);
                    done = true;
                }
                catch (SIO.InvalidDataException e) { throw new DataFormatException(e.Message); }
                catch (SIO.EndOfStreamException) { }
                output = ms.ToArray();
            }
            int n = Sys.Math.Min(len, output.Length - outPos);
            if (n <= 0) return 0;
            Sys.Array.Copy(output, outPos, b, off, n);
            outPos += n;
            return n;
        }
        public virtual int getTotalIn() => (int)input.Length;
        public virtual long getBytesRead() => input.Length;
        public virtual int getTotalOut() => outPos;
        public virtual long getBytesWritten() => outPos;
        public virtual void reset() { input = new SIO.MemoryStream(); output = Sys.Array.Empty<byte>(); outPos = 0; done = dirty = false; }
        public virtual void end() => reset();
    }

    public partial class InflaterInputStream : java.io.FilterInputStream
    {
        protected Inflater inf;
        /// <summary>
        /// buf is allocated but never filled and len stays 0, whereas Java reads compressed input
        /// into buf and sets len.
        /// </summary>
        protected byte[] buf;
        protected int len;
        SIO.Stream z;
        bool closed;
        public InflaterInputStream(java.io.InputStream @in) : this(@in, new Inflater(), 512) { }
        public InflaterInputStream(java.io.InputStream @in, Inflater inf) : this(@in, inf, 512) { }
        public InflaterInputStream(java.io.InputStream @in, Inflater inf, int size) : base(@in)
        {
            if (@in == null || inf == null) throw new java.lang.NullPointerException();
            if (size <= 0) throw new java.lang.IllegalArgumentException("buffer size <= 0");
            this.inf = inf; buf = new byte[size];
        }
        /// <summary>
        /// Decompresses straight from the underlying stream. The Inflater passed in is consulted
        /// only for nowrap, so its counters and state never change, unlike Java, which runs all
        /// input through it.
        /// </summary>
        internal virtual SIO.Stream Open() => inf.nowrap ? new IOC.DeflateStream(new JIn(@in), IOC.CompressionMode.Decompress) : new IOC.ZLibStream(new JIn(@in), IOC.CompressionMode.Decompress);
        SIO.Stream Z_() { if (closed) throw new java.io.IOException("Stream closed"); return z ??= Open(); }
        public override int read() { byte[] one = new byte[1]; return read(one, 0, 1) == -1 ? -1 : one[0]; }
        public override int read(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            try { int n = Z_().Read(b, off, len); return n == 0 ? -1 : n; }
            catch (SIO.InvalidDataException e) { throw new ZipException(e.Message); }
        }
        /// <summary>
        /// Returns 1 while the stream is open, even after the end of data, whereas Java returns 0
        /// once EOF has been reached.
        /// </summary>
        public override int available() => closed ? throw new java.io.IOException("Stream closed") : 1;
        public override void close() { if (closed) return; closed = true; z?.Dispose(); @in.close(); }
        public virtual bool markSupported() => false;
    }

    public partial class GZIPInputStream : InflaterInputStream
    {
        public const int GZIP_MAGIC = 0x8b1f;
        /// <summary>
        /// crc and eos are never updated here, whereas Java keeps crc over the inflated data and
        /// sets eos at the end of the stream.
        /// </summary>
        protected CRC32 crc = new CRC32();
        protected bool eos;
        public GZIPInputStream(java.io.InputStream @in) : this(@in, 512) { }
        public GZIPInputStream(java.io.InputStream @in, int size) : base(@in, new Inflater(true), size) { }
        internal override SIO.Stream Open() => new IOC.GZipStream(new JIn(@in), IOC.CompressionMode.Decompress);
    }

    public partial class DeflaterOutputStream : java.io.FilterOutputStream
    {
        protected Deflater def;
        protected byte[] buf;
        SIO.Stream z;
        readonly bool syncFlush;
        bool finished_, closed;
        public DeflaterOutputStream(java.io.OutputStream @out) : this(@out, new Deflater(), 512, false) { }
        public DeflaterOutputStream(java.io.OutputStream @out, bool syncFlush) : this(@out, new Deflater(), 512, syncFlush) { }
        public DeflaterOutputStream(java.io.OutputStream @out, Deflater def) : this(@out, def, 512, false) { }
        public DeflaterOutputStream(java.io.OutputStream @out, Deflater def, bool syncFlush) : this(@out, def, 512, syncFlush) { }
        public DeflaterOutputStream(java.io.OutputStream @out, Deflater def, int size) : this(@out, def, size, false) { }
        public DeflaterOutputStream(java.io.OutputStream @out, Deflater def, int size, bool syncFlush) : base(@out)
        {
            if (@out == null || def == null) throw new java.lang.NullPointerException();
            if (size <= 0) throw new java.lang.IllegalArgumentException("buffer size <= 0");
            this.def = def; buf = new byte[size]; this.syncFlush = syncFlush;
        }
        /// <summary>
        /// Writes through a .NET compressor instead of def, so def's counters stay at zero and the
        /// level is read only when the first write opens the compressor; buf is never used.
        /// </summary>
        internal virtual SIO.Stream Open() => def.nowrap ? new IOC.DeflateStream(new JOut(@out), Z.Level(def.level), true) : new IOC.ZLibStream(new JOut(@out), Z.Level(def.level), true);
        SIO.Stream Z_() { if (finished_) throw new java.io.IOException("write beyond end of stream"); return z ??= Open(); }
        public override void write(int b) => write(new[] { (byte)b }, 0, 1);
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            try { Z_().Write(b, off, len); } catch (SIO.IOException e) { throw Z.Wrap(e); }
        }
        public virtual void finish()
        {
            if (finished_) return;
            Z_();
            finished_ = true;
            z.Dispose();
        }
        public override void flush() { if (!finished_ && z != null && syncFlush) z.Flush(); @out.flush(); }
        public override void close()
        {
            if (closed) return;
            closed = true;
            try { finish(); } finally { @out.close(); }
        }
    }

    public partial class GZIPOutputStream : DeflaterOutputStream
    {
        /// <summary>
        /// Never updated, whereas Java's GZIPOutputStream keeps this CRC over the uncompressed data
        /// written.
        /// </summary>
        protected CRC32 crc = new CRC32();
        public GZIPOutputStream(java.io.OutputStream @out) : this(@out, 512, false) { }
        public GZIPOutputStream(java.io.OutputStream @out, int size) : this(@out, size, false) { }
        public GZIPOutputStream(java.io.OutputStream @out, bool syncFlush) : this(@out, 512, syncFlush) { }
        public GZIPOutputStream(java.io.OutputStream @out, int size, bool syncFlush) : base(@out, new Deflater(Deflater.DEFAULT_COMPRESSION, true), size, syncFlush) { }
        internal override SIO.Stream Open() => new IOC.GZipStream(new JOut(@out), Z.Level(def.level), true);
    }

    public partial class ZipEntry : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public const int STORED = 0, DEFLATED = 8;
        string name, comment;
        long time = -1, size = -1, csize = -1, crc = -1;
        int method = -1;
        byte[] extra;
        public ZipEntry(string name)
        {
            if (name == null) throw new java.lang.NullPointerException("name");
            if (name.Length > 0xFFFF) throw new java.lang.IllegalArgumentException("entry name too long");
            this.name = name;
        }
        public ZipEntry(ZipEntry e) { name = e.name; comment = e.comment; time = e.time; size = e.size; csize = e.csize; crc = e.crc; method = e.method; extra = e.extra; }
        public virtual string getName() => name;
        public virtual void setTime(long time) => this.time = time;
        public virtual long getTime() => time;
        public virtual void setSize(long size) { if (size < 0) throw new java.lang.IllegalArgumentException("invalid entry size"); this.size = size; }
        public virtual long getSize() => size;
        public virtual long getCompressedSize() => csize;
        public virtual void setCompressedSize(long csize) => this.csize = csize;
        public virtual void setCrc(long crc) { if (crc < 0 || crc > 0xFFFFFFFFL) throw new java.lang.IllegalArgumentException("invalid entry crc-32"); this.crc = crc; }
        public virtual long getCrc() => crc;
        public virtual void setMethod(int method) { if (method != STORED && method != DEFLATED) throw new java.lang.IllegalArgumentException("invalid compression method"); this.method = method; }
        public virtual int getMethod() => method;
        public virtual void setExtra(byte[] extra) => this.extra = extra;
        public virtual byte[] getExtra() => extra;
        public virtual void setComment(string comment) => this.comment = comment;
        public virtual string getComment() => comment;
        public virtual bool isDirectory() => name.EndsWith("/");
        public override string toString() => name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
        public override object clone() { var e = (ZipEntry)MemberwiseClone(); if (extra != null) e.extra = (byte[])extra.Clone(); return e; }
        internal static ZipEntry From(IOC.ZipArchiveEntry a)
        {
            var e = new ZipEntry(a.FullName);
            e.time = a.LastWriteTime.ToUnixTimeMilliseconds();
            e.size = a.Length; e.csize = a.CompressedLength; e.crc = a.Crc32;
            // The method is guessed from the sizes rather than read from the entry, so an empty
            // entry reads as DEFLATED and a deflated entry whose compressed size equals its size
            // reads as STORED.
            e.method = a.CompressedLength == a.Length && a.Length > 0 ? STORED : DEFLATED;
            e.comment = a.Comment.Length == 0 ? null : a.Comment;
            return e;
        }
    }

    public partial class ZipOutputStream : DeflaterOutputStream
    {
        public const int STORED = ZipEntry.STORED, DEFLATED = ZipEntry.DEFLATED;
        readonly java.io.OutputStream target;
        IOC.ZipArchive archive;
        SIO.Stream current;
        readonly SCG.HashSet<string> names = new SCG.HashSet<string>();
        int level = Deflater.DEFAULT_COMPRESSION, method = DEFLATED;
        string comment;
        bool finished_, closed;
        public ZipOutputStream(java.io.OutputStream @out) : base(@out, new Deflater(Deflater.DEFAULT_COMPRESSION, true)) { target = @out; }
        /// <summary>
        /// The charset is ignored, and entry names are always encoded as UTF-8.
        /// </summary>
        public ZipOutputStream(java.io.OutputStream @out, java.nio.charset.Charset charset) : this(@out) { }
        IOC.ZipArchive Archive() => archive ??= new IOC.ZipArchive(new JOut(target), IOC.ZipArchiveMode.Create, true, Sys.Text.Encoding.UTF8);
        public virtual void setComment(string comment) => this.comment = comment;
        public virtual void setMethod(int method) { if (method != STORED && method != DEFLATED) throw new java.lang.IllegalArgumentException("invalid compression method"); this.method = method; }
        public virtual void setLevel(int level) { if ((level < 0 || level > 9) && level != -1) throw new java.lang.IllegalArgumentException("invalid compression level"); this.level = level; }
        public virtual void putNextEntry(ZipEntry e)
        {
            if (finished_) throw new java.io.IOException("Stream closed");
            if (current != null) closeEntry();
            if (!names.Add(e.getName())) throw new ZipException("duplicate entry: " + e.getName());
            // A STORED entry is written without compression and needs no preset size or CRC,
            // whereas Java throws ZipException if those are missing; size, CRC and extra set on
            // the entry are not used.
            int m = e.getMethod() == -1 ? method : e.getMethod();
            try
            {
                var a = Archive().CreateEntry(e.getName(), m == STORED ? IOC.CompressionLevel.NoCompression : Z.Level(level));
                long t = e.getTime() == -1 ? java.lang.System.currentTimeMillis() : e.getTime();
                var dto = Sys.DateTimeOffset.FromUnixTimeMilliseconds(t);
                if (dto.Year < 1980) dto = new Sys.DateTimeOffset(1980, 1, 1, 0, 0, 0, Sys.TimeSpan.Zero);
                a.LastWriteTime = dto;
                if (e.getComment() != null) a.Comment = e.getComment();
                current = a.Open();
            }
            catch (Sys.Exception x) when (!(x is java.lang.Throwable)) { throw Z.Wrap(x); }
        }
        public virtual void closeEntry()
        {
            if (current == null) return;
            try { current.Dispose(); } catch (SIO.IOException x) { throw Z.Wrap(x); }
            current = null;
        }
        public override void write(int b) => write(new[] { (byte)b }, 0, 1);
        public override void write(byte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (current == null) throw new ZipException("no current ZIP entry");
            try { current.Write(b, off, len); } catch (SIO.IOException x) { throw Z.Wrap(x); }
        }
        public override void finish()
        {
            if (finished_) return;
            closeEntry();
            var a = Archive();
            if (comment != null) a.Comment = comment;
            if (names.Count == 0) throw new ZipException("ZIP file must have at least one entry");
            try { a.Dispose(); } catch (SIO.IOException x) { throw Z.Wrap(x); }
            finished_ = true;
        }
        public override void flush() => target.flush();
        public override void close()
        {
            if (closed) return;
            closed = true;
            try { finish(); } finally { target.close(); }
        }
    }

    // Reads the whole stream, then hands out the entries in archive order.
    public partial class ZipInputStream : InflaterInputStream
    {
        readonly java.io.InputStream source;
        IOC.ZipArchive archive;
        int index = -1;
        SIO.Stream current;
        bool closed, entryEof;
        public ZipInputStream(java.io.InputStream @in) : base(@in, new Inflater(true), 512) { source = @in; }
        /// <summary>
        /// The charset is ignored, and entry names are always decoded as UTF-8.
        /// </summary>
        public ZipInputStream(java.io.InputStream @in, java.nio.charset.Charset charset) : this(@in) { }
        IOC.ZipArchive Archive()
        {
            if (archive != null) return archive;
            // The whole source is read into memory on the first call, and entries come from the
            // central directory, whereas Java reads entries one by one from the local headers as
            // it goes.
            var ms = new SIO.MemoryStream();
            new JIn(source).CopyTo(ms);
            ms.Position = 0;
            try { archive = new IOC.ZipArchive(ms, IOC.ZipArchiveMode.Read, false, Sys.Text.Encoding.UTF8); }
            catch (SIO.InvalidDataException) { archive = null; }
            return archive;
        }
        public virtual ZipEntry getNextEntry()
        {
            if (closed) throw new java.io.IOException("Stream closed");
            closeEntry();
            var a = Archive();
            if (a == null || ++index >= a.Entries.Count) return null;
            var e = a.Entries[index];
            try { current = e.Open(); } catch (SIO.InvalidDataException x) { throw new ZipException(x.Message); }
            entryEof = false;
            return Fill(createZipEntry(e.FullName), e);
        }
        static ZipEntry Fill(ZipEntry z, IOC.ZipArchiveEntry e)
        {
            var src = ZipEntry.From(e);
            z.setTime(src.getTime()); if (src.getSize() >= 0) z.setSize(src.getSize()); z.setCompressedSize(src.getCompressedSize());
            z.setCrc(src.getCrc()); z.setMethod(src.getMethod()); z.setComment(src.getComment());
            return z;
        }
        protected virtual ZipEntry createZipEntry(string name) => new ZipEntry(name);
        public virtual void closeEntry() { current?.Dispose(); current = null; entryEof = true; }
        public override int read() { byte[] one = new byte[1]; return read(one, 0, 1) == -1 ? -1 : one[0]; }
        public override int read(byte[] b, int off, int len)
        {
            if (closed) throw new java.io.IOException("Stream closed");
            if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
            if (len == 0) return 0;
            if (current == null) return -1;
            try
            {
                int n = current.Read(b, off, len);
                if (n == 0) { entryEof = true; return -1; }
                return n;
            }
            catch (SIO.InvalidDataException x) { throw new ZipException(x.Message); }
        }
        public override int available() { if (closed) throw new java.io.IOException("Stream closed"); return entryEof || current == null ? 0 : 1; }
        public virtual long skip(long n)
        {
            // A negative n returns 0 here, whereas Java's ZipInputStream.skip throws
            // IllegalArgumentException.
            byte[] tmp = new byte[512]; long left = n;
            while (left > 0) { int r = read(tmp, 0, (int)Sys.Math.Min(tmp.Length, left)); if (r == -1) break; left -= r; }
            return n - left;
        }
        public override void close() { if (closed) return; closed = true; current?.Dispose(); archive?.Dispose(); source.close(); }
    }

    public partial class ZipFile : java.lang.Object, java.io.Closeable
    {
        public const int OPEN_READ = 1, OPEN_DELETE = 4;
        readonly string name;
        IOC.ZipArchive archive;
        readonly bool deleteOnClose;
        public ZipFile(string name) : this(name, OPEN_READ) { }
        public ZipFile(java.io.File file) : this(file.toString(), OPEN_READ) { }
        public ZipFile(java.io.File file, int mode) : this(file.toString(), mode) { }
        /// <summary>
        /// The charset is ignored, and names are decoded as UTF-8.
        /// </summary>
        public ZipFile(java.io.File file, java.nio.charset.Charset charset) : this(file.toString(), OPEN_READ) { }
        public ZipFile(string name, java.nio.charset.Charset charset) : this(name, OPEN_READ) { }
        ZipFile(string name, int mode)
        {
            this.name = name ?? throw new java.lang.NullPointerException();
            deleteOnClose = (mode & OPEN_DELETE) != 0;
            if (!SIO.File.Exists(name)) throw new java.io.FileNotFoundException(name + " (No such file or directory)");
            try { archive = new IOC.ZipArchive(SIO.File.OpenRead(name), IOC.ZipArchiveMode.Read, false, Sys.Text.Encoding.UTF8); }
            catch (SIO.InvalidDataException e) { throw new ZipException("zip file is empty or invalid: " + e.Message); }
            catch (SIO.IOException e) { throw new java.io.IOException(e.Message, e); }
        }
        IOC.ZipArchive A => archive ?? throw new java.lang.IllegalStateException("zip file closed");
        public virtual string getName() => name;
        public virtual string getComment() => A.Comment.Length == 0 ? null : A.Comment;
        public virtual ZipEntry getEntry(string entryName)
        {
            var e = A.GetEntry(entryName) ?? A.GetEntry(entryName + "/");
            return e == null ? null : ZipEntry.From(e);
        }
        public virtual java.io.InputStream getInputStream(ZipEntry entry)
        {
            var e = A.GetEntry(entry.getName());
            if (e == null) return null;
            var ms = new SIO.MemoryStream();
            // The whole entry is decompressed into memory before the stream is returned, whereas
            // Java decompresses while it is being read.
            lock (this) using (var s = e.Open()) s.CopyTo(ms);
            ms.Position = 0;
            return new BytesIn(ms.ToArray());
        }
        sealed class BytesIn : java.io.InputStream
        {
            readonly byte[] d; int p;
            internal BytesIn(byte[] d) => this.d = d;
            public override int read() => p < d.Length ? d[p++] : -1;
            public override int read(byte[] b, int off, int len) { if (len == 0) return 0; if (p >= d.Length) return -1; int n = Sys.Math.Min(len, d.Length - p); Sys.Array.Copy(d, p, b, off, n); p += n; return n; }
            public override int available() => d.Length - p;
        }
        public virtual Enumeration entries() => Collections.enumeration(Arrays.asList(A.Entries.Select(e => (object)ZipEntry.From(e)).ToArray()));
        public virtual java.util.stream.Stream stream() => java.util.stream.StreamSupport.Of(A.Entries.Select(e => (object)ZipEntry.From(e)).ToArray());
        public virtual int size() => A.Entries.Count;
        public virtual void close()
        {
            archive?.Dispose(); archive = null;
            if (deleteOnClose) try { SIO.File.Delete(name); } catch (SIO.IOException) { }
        }
        void Sys.IDisposable.Dispose() => close();
    }
}
