// Stand-in for the java.io character streams (Reader/Writer, buffered, string, char-array, stream bridges, print).
namespace java.io
{
    // A small printf for PrintStream/PrintWriter: %s %d %x %o %f %e %g %c %b %n %% with flags, width and precision.
    internal static class JFormat
    {
        private static readonly global::System.Text.RegularExpressions.Regex spec =
            new global::System.Text.RegularExpressions.Regex(@"%(\d+\$)?([-#+ 0,(]*)(\d+)?(\.\d+)?([a-zA-Z%])");
        private static object unbox(object a) => a switch
        {
            java.lang.Double d => d.doubleValue(), java.lang.Float x => (double)x.floatValue(), java.lang.Long l => l.longValue(),
            java.lang.Number n => (long)n.intValue(), java.lang.Character c => c.charValue(), java.lang.Boolean b => b.booleanValue(), _ => a
        };
        internal static string format(string f, object[] args)
        {
            int next = 0;
            var inv = global::System.Globalization.CultureInfo.InvariantCulture;
            return spec.Replace(f, m =>
            {
                char conv = m.Groups[5].Value[0];
                if (conv == 'n') return java.lang.System.lineSeparator();
                if (conv == '%') return "%";
                // Only the '-', '0', ',' and '+' flags take effect here, and '+' only for %d. Java
                // also applies '#' (such as the 0x prefix), ' ', '(' and '+' on floating
                // conversions.
                string flags = m.Groups[2].Value;
                int idx = m.Groups[1].Success ? int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1 : next++;
                // A missing argument throws plain IllegalArgumentException. Java throws
                // MissingFormatArgumentException, a subclass of it.
                object a = args != null && idx < args.Length ? unbox(args[idx]) : throw new java.lang.IllegalArgumentException("Format specifier '" + m.Value + "'");
                int prec = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1;
                string s;
                switch (char.ToLowerInvariant(conv))
                {
                    // A non-integral argument goes through Convert.ToInt64, so %d of 2.5 prints 2.
                    // Java throws IllegalFormatConversionException.
                    case 'd': s = global::System.Convert.ToInt64(a).ToString(flags.Contains(",") ? "#,0" : "0", inv); if (flags.Contains("+") && !s.StartsWith("-")) s = "+" + s; break;
                    case 'x': s = a is int i ? i.ToString("x") : a is long l ? l.ToString("x") : global::System.Convert.ToInt64(a).ToString("x"); break;
                    // The value is widened to long, so an int of -1 prints as 22 octal digits.
                    // Java prints 37777777777.
                    case 'o': s = global::System.Convert.ToString(global::System.Convert.ToInt64(a), 8); break;
                    case 'f': s = global::System.Convert.ToDouble(a).ToString((flags.Contains(",") ? "#,0." : "0.") + new string('0', prec < 0 ? 6 : prec), inv).TrimEnd('.'); break;
                    case 'e': s = global::System.Convert.ToDouble(a).ToString("0." + new string('0', prec < 0 ? 6 : prec) + "e+00", inv); break;
                    // %g uses .NET's G format, which drops trailing zeros, so 1.0 prints as 1.
                    // Java prints 1.00000.
                    case 'g': s = global::System.Convert.ToDouble(a).ToString("G" + (prec < 0 ? 6 : prec), inv); break;
                    case 'c': s = a is char c ? c.ToString() : char.ConvertFromUtf32(global::System.Convert.ToInt32(a)); break;
                    case 'b': s = a == null ? "false" : a is bool bb ? (bb ? "true" : "false") : "true"; break;
                    case 'h': s = a == null ? "null" : java.lang.Integer.toHexString(java.lang.Object.instancehelper_hashCode(a)); break;
                    // An unknown conversion such as %q falls through to toString. Java throws
                    // UnknownFormatConversionException.
                    default: s = a == null ? "null" : a is bool b2 ? (b2 ? "true" : "false") : java.lang.Object.instancehelper_toString(a); if (prec >= 0 && s.Length > prec) s = s.Substring(0, prec); break;
                }
                if (char.IsUpper(conv)) s = s.ToUpperInvariant();
                if (m.Groups[3].Success)
                {
                    int w = int.Parse(m.Groups[3].Value);
                    if (flags.Contains("-")) s = s.PadRight(w);
                    else if (flags.Contains("0") && s.Length < w) s = s.StartsWith("-") ? "-" + s.Substring(1).PadLeft(w - 1, '0') : s.PadLeft(w, '0');
                    else s = s.PadLeft(w);
                }
                return s;
            });
        }
    }

    public abstract partial class Reader : java.lang.Object, Closeable, java.lang.Readable
    {
        protected object @lock;
        protected Reader() { @lock = this; }
        protected Reader(object @lock) { this.@lock = @lock ?? throw new java.lang.NullPointerException(); }
        public abstract int read(char[] cbuf, int off, int len);
        public abstract void close();
        public virtual int read() { char[] c = new char[1]; return read(c, 0, 1) == -1 ? -1 : c[0]; }
        public virtual int read(char[] cbuf) => read(cbuf, 0, cbuf.Length);
        public virtual long skip(long n)
        {
            if (n < 0) throw new java.lang.IllegalArgumentException("skip value is negative");
            char[] b = new char[(int)global::System.Math.Min(n, 8192)];
            long r = n;
            while (r > 0) { int k = read(b, 0, (int)global::System.Math.Min(r, b.Length)); if (k == -1) break; r -= k; }
            return n - r;
        }
        public virtual bool ready() => false;
        public virtual bool markSupported() => false;
        public virtual void mark(int readAheadLimit) => throw new IOException("mark() not supported");
        public virtual void reset() => throw new IOException("reset() not supported");
        public virtual long transferTo(Writer @out)
        {
            long t = 0; char[] buf = new char[8192]; int n;
            while ((n = read(buf, 0, buf.Length)) >= 0) { @out.write(buf, 0, n); t += n; }
            return t;
        }
        void global::System.IDisposable.Dispose() => close();
    }

    public abstract partial class Writer : java.lang.Object, java.lang.Appendable, Closeable, Flushable
    {
        protected object @lock;
        protected Writer() { @lock = this; }
        protected Writer(object @lock) { this.@lock = @lock ?? throw new java.lang.NullPointerException(); }
        public abstract void write(char[] cbuf, int off, int len);
        public abstract void flush();
        public abstract void close();
        public virtual void write(int c) => write(new[] { (char)c }, 0, 1);
        public virtual void write(char[] cbuf) => write(cbuf, 0, cbuf.Length);
        public virtual void write(string str) => write(str, 0, str.Length);
        public virtual void write(string str, int off, int len) => write(str.ToCharArray(off, len), 0, len);
        public virtual Writer append(java.lang.CharSequence csq) { write(csq.isNull() ? "null" : csq.toString()); return this; }
        public virtual Writer append(java.lang.CharSequence csq, int start, int end) { string s = csq.isNull() ? "null" : csq.toString(); write(s, start, end - start); return this; }
        public virtual Writer append(char c) { write(c); return this; }
        java.lang.Appendable java.lang.Appendable.append(java.lang.CharSequence csq) => append(csq);
        java.lang.Appendable java.lang.Appendable.append(java.lang.CharSequence csq, int start, int end) => append(csq, start, end);
        java.lang.Appendable java.lang.Appendable.append(char c) => append(c);
        void global::System.IDisposable.Dispose() => close();
    }

    public partial class StringReader : Reader
    {
        private string str;
        private int next, mark_;
        public StringReader(string s) { str = s; }
        private void ensureOpen() { if (str == null) throw new IOException("Stream closed"); }
        public override int read() { lock (@lock) { ensureOpen(); return next >= str.Length ? -1 : str[next++]; } }
        public override int read(char[] cbuf, int off, int len)
        {
            lock (@lock)
            {
                ensureOpen();
                if (off < 0 || len < 0 || len > cbuf.Length - off) throw new java.lang.IndexOutOfBoundsException();
                if (len == 0) return 0;
                if (next >= str.Length) return -1;
                int n = global::System.Math.Min(str.Length - next, len);
                str.CopyTo(next, cbuf, off, n);
                next += n;
                return n;
            }
        }
        public override long skip(long ns) { lock (@lock) { ensureOpen(); if (next >= str.Length) return 0; long n = global::System.Math.Min(str.Length - next, ns); n = global::System.Math.Max(-next, n); next += (int)n; return n; } }
        public override bool ready() { ensureOpen(); return true; }
        public override bool markSupported() => true;
        /// <summary>
        /// A negative read-ahead limit is accepted. Java's StringReader.mark throws
        /// IllegalArgumentException for it.
        /// </summary>
        public override void mark(int readAheadLimit) { ensureOpen(); mark_ = next; }
        public override void reset() { ensureOpen(); next = mark_; }
        public override void close() => str = null;
    }

    public partial class StringWriter : Writer
    {
        private readonly java.lang.StringBuffer buf;
        public StringWriter() { buf = new java.lang.StringBuffer(); @lock = buf; }
        public StringWriter(int initialSize) { buf = new java.lang.StringBuffer(initialSize); @lock = buf; }
        public override void write(int c) => buf.append((char)c);
        public override void write(char[] cbuf, int off, int len) => buf.append(cbuf, off, len);
        public override void write(string str) => buf.append(str);
        public override void write(string str, int off, int len) => buf.append(str.Substring(off, len));
        public override Writer append(java.lang.CharSequence csq) { write(csq.isNull() ? "null" : csq.toString()); return this; }
        public override Writer append(char c) { write(c); return this; }
        public override string toString() => buf.toString();
        public virtual java.lang.StringBuffer getBuffer() => buf;
        public override void flush() { }
        public override void close() { }
    }

    public partial class CharArrayReader : Reader
    {
        protected char[] buf;
        protected int pos, markedPos, count;
        public CharArrayReader(char[] buf) : this(buf, 0, buf.Length) { }
        /// <summary>
        /// Offset and length are not checked. Java throws IllegalArgumentException for a negative
        /// offset, an offset past the array or a negative length.
        /// </summary>
        public CharArrayReader(char[] buf, int offset, int length) { this.buf = buf; pos = offset; markedPos = offset; count = global::System.Math.Min(offset + length, buf.Length); }
        public override int read() { if (buf == null) throw new IOException("Stream closed"); return pos >= count ? -1 : buf[pos++]; }
        /// <summary>
        /// Bounds are not checked, and a zero-length read at the end returns -1. Java checks bounds
        /// and returns 0 whenever len is 0.
        /// </summary>
        public override int read(char[] b, int off, int len)
        {
            if (buf == null) throw new IOException("Stream closed");
            if (pos >= count) return -1;
            int n = global::System.Math.Min(count - pos, len);
            global::System.Array.Copy(buf, pos, b, off, n);
            pos += n; return n;
        }
        /// <summary>
        /// ready, mark and reset skip the closed check. Java throws IOException from each after
        /// close.
        /// </summary>
        public override bool ready() => count - pos > 0;
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit) => markedPos = pos;
        public override void reset() => pos = markedPos;
        public override void close() => buf = null;
    }

    public partial class CharArrayWriter : Writer
    {
        protected char[] buf;
        protected int count;
        public CharArrayWriter() : this(32) { }
        /// <summary>
        /// A negative size fails with .NET's OverflowException. Java throws
        /// IllegalArgumentException.
        /// </summary>
        public CharArrayWriter(int initialSize) { buf = new char[initialSize]; }
        private void ensure(int n) { if (n > buf.Length) global::System.Array.Resize(ref buf, global::System.Math.Max(buf.Length * 2, n)); }
        public override void write(int c) { lock (@lock) { ensure(count + 1); buf[count++] = (char)c; } }
        public override void write(char[] c, int off, int len) { lock (@lock) { ensure(count + len); global::System.Array.Copy(c, off, buf, count, len); count += len; } }
        public override void write(string str, int off, int len) { lock (@lock) { ensure(count + len); str.CopyTo(off, buf, count, len); count += len; } }
        public virtual void writeTo(Writer @out) => @out.write(buf, 0, count);
        public virtual void reset() => count = 0;
        public virtual char[] toCharArray() { char[] r = new char[count]; global::System.Array.Copy(buf, r, count); return r; }
        public virtual int size() => count;
        public override string toString() => new string(buf, 0, count);
        public override void flush() { }
        public override void close() { }
    }

    public partial class InputStreamReader : Reader
    {
        private readonly InputStream @in;
        private readonly global::System.Text.Decoder dec;
        private readonly global::System.Text.Encoding enc;
        private readonly byte[] bbuf = new byte[8192];
        private readonly char[] cbuf = new char[8192 + 4];
        private int cpos, ccount;
        private bool eof;
        public InputStreamReader(InputStream @in) : this(@in, new global::System.Text.UTF8Encoding(false)) { }
        public InputStreamReader(InputStream @in, string charsetName) : this(@in, charsetName == null ? throw new java.lang.NullPointerException("charsetName") : java.lang.Charsets.forName(charsetName)) { }
        public InputStreamReader(InputStream @in, java.nio.charset.Charset cs) : this(@in, cs.__encoding) { }
        public InputStreamReader(InputStream @in, java.nio.charset.CharsetDecoder dec) : this(@in, dec.charset().__encoding) { }
        private InputStreamReader(InputStream @in, global::System.Text.Encoding e) : base(@in)
        {
            this.@in = @in ?? throw new java.lang.NullPointerException();
            enc = e; dec = e.GetDecoder();
        }
        /// <summary>
        /// The name is returned even after close. Java returns null once the reader is closed.
        /// </summary>
        public virtual string getEncoding() => java.nio.charset.Charset.__javaName(enc);
        private bool fill()
        {
            while (cpos >= ccount)
            {
                if (eof) return false;
                int n = @in.read(bbuf, 0, bbuf.Length);
                cpos = 0;
                if (n <= 0) { ccount = dec.GetChars(bbuf, 0, 0, cbuf, 0, true); eof = true; if (ccount == 0) return false; }
                else ccount = dec.GetChars(bbuf, 0, n, cbuf, 0, false);
            }
            return true;
        }
        public override int read() { lock (@lock) return fill() ? cbuf[cpos++] : -1; }
        public override int read(char[] b, int off, int len)
        {
            lock (@lock)
            {
                if (off < 0 || len < 0 || len > b.Length - off) throw new java.lang.IndexOutOfBoundsException();
                if (len == 0) return 0;
                if (!fill()) return -1;
                int n = global::System.Math.Min(len, ccount - cpos);
                global::System.Array.Copy(cbuf, cpos, b, off, n);
                cpos += n;
                return n;
            }
        }
        public override bool ready() => cpos < ccount || @in.available() > 0;
        public override void close() => @in.close();
    }

    public partial class OutputStreamWriter : Writer
    {
        private readonly OutputStream @out;
        private readonly global::System.Text.Encoder encr;
        private readonly global::System.Text.Encoding enc;
        public OutputStreamWriter(OutputStream @out) : this(@out, new global::System.Text.UTF8Encoding(false)) { }
        public OutputStreamWriter(OutputStream @out, string charsetName) : this(@out, charsetName == null ? throw new java.lang.NullPointerException("charsetName") : java.lang.Charsets.forName(charsetName)) { }
        public OutputStreamWriter(OutputStream @out, java.nio.charset.Charset cs) : this(@out, cs.__encoding) { }
        public OutputStreamWriter(OutputStream @out, java.nio.charset.CharsetEncoder ce) : this(@out, ce.charset().__encoding) { }
        private OutputStreamWriter(OutputStream @out, global::System.Text.Encoding e) : base(@out)
        {
            this.@out = @out ?? throw new java.lang.NullPointerException();
            enc = e; encr = e.GetEncoder();
        }
        public virtual string getEncoding() => java.nio.charset.Charset.__javaName(enc);
        /// <summary>
        /// Each write encodes its characters and passes the bytes straight to the stream. Java
        /// accumulates encoded bytes in a buffer and writes them when it fills or on flush.
        /// </summary>
        public override void write(char[] c, int off, int len)
        {
            lock (@lock)
            {
                byte[] b = new byte[encr.GetByteCount(c, off, len, false)];
                int n = encr.GetBytes(c, off, len, b, 0, false);
                @out.write(b, 0, n);
            }
        }
        public override void write(string str, int off, int len) => write(str.ToCharArray(off, len), 0, len);
        public override void flush() => @out.flush();
        public override void close()
        {
            lock (@lock)
            {
                byte[] b = new byte[16];
                int n = encr.GetBytes(new char[0], 0, 0, b, 0, true);
                if (n > 0) @out.write(b, 0, n);
                @out.flush();
                @out.close();
            }
        }
    }

    public partial class FileReader : InputStreamReader
    {
        public FileReader(string fileName) : base(new FileInputStream(fileName)) { }
        public FileReader(File file) : base(new FileInputStream(file)) { }
        public FileReader(string fileName, java.nio.charset.Charset cs) : base(new FileInputStream(fileName), cs) { }
        public FileReader(File file, java.nio.charset.Charset cs) : base(new FileInputStream(file), cs) { }
    }

    public partial class FileWriter : OutputStreamWriter
    {
        public FileWriter(string fileName) : base(new FileOutputStream(fileName)) { }
        public FileWriter(string fileName, bool append) : base(new FileOutputStream(fileName, append)) { }
        public FileWriter(File file) : base(new FileOutputStream(file)) { }
        public FileWriter(File file, bool append) : base(new FileOutputStream(file, append)) { }
        public FileWriter(File file, java.nio.charset.Charset cs) : base(new FileOutputStream(file), cs) { }
    }

    public partial class BufferedReader : Reader
    {
        private Reader @in;
        private char[] cb;
        private int nChars, nextChar, markedChar = -1, readAheadLimit;
        private bool skipLF, markedSkipLF;
        public BufferedReader(Reader @in) : this(@in, 8192) { }
        public BufferedReader(Reader @in, int sz) : base(@in)
        {
            if (sz <= 0) throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            this.@in = @in; cb = new char[sz];
        }
        private void ensureOpen() { if (@in == null) throw new IOException("Stream closed"); }
        private void fill()
        {
            int dst;
            if (markedChar <= -1) dst = 0;
            else
            {
                int delta = nextChar - markedChar;
                if (delta >= readAheadLimit) { markedChar = -2; readAheadLimit = 0; dst = 0; }
                else
                {
                    if (readAheadLimit <= cb.Length) global::System.Array.Copy(cb, markedChar, cb, 0, delta);
                    else { char[] ncb = new char[readAheadLimit]; global::System.Array.Copy(cb, markedChar, ncb, 0, delta); cb = ncb; }
                    markedChar = 0; dst = nChars = nextChar = delta;
                }
            }
            int n;
            do { n = @in.read(cb, dst, cb.Length - dst); } while (n == 0);
            if (n > 0) { nChars = dst + n; nextChar = dst; }
        }
        public override int read()
        {
            lock (@lock)
            {
                ensureOpen();
                for (;;)
                {
                    if (nextChar >= nChars) { fill(); if (nextChar >= nChars) return -1; }
                    if (skipLF) { skipLF = false; if (cb[nextChar] == '\n') { nextChar++; continue; } }
                    return cb[nextChar++];
                }
            }
        }
        private int read1(char[] cbuf, int off, int len)
        {
            if (nextChar >= nChars)
            {
                if (len >= cb.Length && markedChar <= -1 && !skipLF) return @in.read(cbuf, off, len);
                fill();
            }
            if (nextChar >= nChars) return -1;
            if (skipLF) { skipLF = false; if (cb[nextChar] == '\n') { nextChar++; if (nextChar >= nChars) fill(); if (nextChar >= nChars) return -1; } }
            int n = global::System.Math.Min(len, nChars - nextChar);
            global::System.Array.Copy(cb, nextChar, cbuf, off, n);
            nextChar += n;
            return n;
        }
        public override int read(char[] cbuf, int off, int len)
        {
            lock (@lock)
            {
                ensureOpen();
                if (off < 0 || len < 0 || len > cbuf.Length - off) throw new java.lang.IndexOutOfBoundsException();
                if (len == 0) return 0;
                int n = read1(cbuf, off, len);
                if (n <= 0) return n;
                while (n < len && @in.ready()) { int n1 = read1(cbuf, off + n, len - n); if (n1 <= 0) break; n += n1; }
                return n;
            }
        }
        public virtual string readLine()
        {
            lock (@lock)
            {
                ensureOpen();
                global::System.Text.StringBuilder s = null;
                bool omitLF = skipLF;
                for (;;)
                {
                    if (nextChar >= nChars) fill();
                    if (nextChar >= nChars) return s != null && s.Length > 0 ? s.ToString() : null;
                    bool eol = false; char c = '\0'; int i;
                    if (omitLF && cb[nextChar] == '\n') nextChar++;
                    skipLF = false; omitLF = false;
                    for (i = nextChar; i < nChars; i++) { c = cb[i]; if (c == '\n' || c == '\r') { eol = true; break; } }
                    int start = nextChar; nextChar = i;
                    if (eol)
                    {
                        string str = s == null ? new string(cb, start, i - start) : s.Append(cb, start, i - start).ToString();
                        nextChar++;
                        if (c == '\r') skipLF = true;
                        return str;
                    }
                    s ??= new global::System.Text.StringBuilder(80);
                    s.Append(cb, start, i - start);
                }
            }
        }
        /// <summary>
        /// A negative count returns 0, and there is no closed check. Java throws
        /// IllegalArgumentException for a negative value and IOException when closed.
        /// </summary>
        public override long skip(long n)
        {
            lock (@lock)
            {
                long r = n;
                while (r > 0)
                {
                    if (nextChar >= nChars) fill();
                    if (nextChar >= nChars) break;
                    if (skipLF) { skipLF = false; if (cb[nextChar] == '\n') nextChar++; }
                    long d = nChars - nextChar;
                    if (r <= d) { nextChar += (int)r; r = 0; break; }
                    r -= d; nextChar = nChars;
                }
                return n - r;
            }
        }
        public override bool ready()
        {
            lock (@lock)
            {
                ensureOpen();
                if (skipLF) { if (nextChar >= nChars && @in.ready()) fill(); if (nextChar < nChars) { if (cb[nextChar] == '\n') nextChar++; skipLF = false; } }
                return nextChar < nChars || @in.ready();
            }
        }
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit)
        {
            if (readAheadLimit < 0) throw new java.lang.IllegalArgumentException("Read-ahead limit < 0");
            lock (@lock) { ensureOpen(); this.readAheadLimit = readAheadLimit; markedChar = nextChar; markedSkipLF = skipLF; }
        }
        public override void reset()
        {
            lock (@lock)
            {
                ensureOpen();
                if (markedChar < 0) throw new IOException(markedChar == -2 ? "Mark invalid" : "Stream not marked");
                nextChar = markedChar; skipLF = markedSkipLF;
            }
        }
        public override void close() { lock (@lock) { if (@in == null) return; try { @in.close(); } finally { @in = null; cb = null; } } }
    }

    public partial class LineNumberReader : BufferedReader
    {
        private int lineNumber;
        private bool skipLF;
        /// <summary>
        /// mark, reset and skip are inherited, so reset does not restore the line number and skip
        /// does not count lines. Java's LineNumberReader overrides all three to do so.
        /// </summary>
        public LineNumberReader(Reader @in) : base(@in) { }
        public virtual int getLineNumber() => lineNumber;
        public virtual void setLineNumber(int n) => lineNumber = n;
        public override int read()
        {
            lock (@lock)
            {
                int c = base.read();
                if (skipLF) { if (c == '\n') c = base.read(); skipLF = false; }
                if (c == '\r') { skipLF = true; lineNumber++; return '\n'; }
                if (c == '\n') lineNumber++;
                return c;
            }
        }
        public override int read(char[] cbuf, int off, int len)
        {
            lock (@lock)
            {
                int n = base.read(cbuf, off, len);
                for (int i = off; i < off + n; i++)
                {
                    char c = cbuf[i];
                    if (skipLF) { skipLF = false; if (c == '\n') continue; }
                    if (c == '\r') { skipLF = true; lineNumber++; } else if (c == '\n') lineNumber++;
                }
                return n;
            }
        }
        public override string readLine()
        {
            // After read turns a '\r' into '\n', the following '\n' is left for
            // BufferedReader.readLine, which then returns an empty line. Java passes the pending
            // flag down so readLine skips that '\n'.
            lock (@lock) { string l = base.readLine(); skipLF = false; if (l != null) lineNumber++; return l; }
        }
    }

    public partial class PushbackReader : Reader
    {
        private readonly Reader @in;
        private readonly char[] buf;
        private int pos;
        public PushbackReader(Reader @in) : this(@in, 1) { }
        /// <summary>
        /// The size is not checked: 0 gives a reader that cannot unread, and a negative size throws
        /// OverflowException. Java throws IllegalArgumentException for any size of 0 or less.
        /// </summary>
        public PushbackReader(Reader @in, int size) : base(@in) { this.@in = @in; buf = new char[size]; pos = size; }
        public override int read() { lock (@lock) return pos < buf.Length ? buf[pos++] : @in.read(); }
        public override int read(char[] cbuf, int off, int len)
        {
            lock (@lock)
            {
                if (len == 0) return 0;
                int avail = buf.Length - pos;
                // After the pushed-back characters, the rest is read only if the inner reader is
                // ready. Java reads it regardless.
                if (avail > 0) { int n = global::System.Math.Min(avail, len); global::System.Array.Copy(buf, pos, cbuf, off, n); pos += n; if (n == len) return n; int m = @in.ready() ? @in.read(cbuf, off + n, len - n) : 0; return n + global::System.Math.Max(m, 0); }
                return @in.read(cbuf, off, len);
            }
        }
        public virtual void unread(int c) { lock (@lock) { if (pos == 0) throw new IOException("Pushback buffer overflow"); buf[--pos] = (char)c; } }
        public virtual void unread(char[] cbuf) => unread(cbuf, 0, cbuf.Length);
        public virtual void unread(char[] cbuf, int off, int len) { lock (@lock) { if (len > pos) throw new IOException("Pushback buffer overflow"); pos -= len; global::System.Array.Copy(cbuf, off, buf, pos, len); } }
        public override bool ready() => pos < buf.Length || @in.ready();
        public override void close() => @in.close();
    }

    public partial class BufferedWriter : Writer
    {
        private Writer @out;
        private readonly global::System.Text.StringBuilder buf = new global::System.Text.StringBuilder();
        private readonly int size;
        public BufferedWriter(Writer @out) : this(@out, 8192) { }
        /// <summary>
        /// A size of 0 or less is accepted and makes every write flush. Java throws
        /// IllegalArgumentException for it.
        /// </summary>
        public BufferedWriter(Writer @out, int sz) : base(@out) { this.@out = @out; size = sz; }
        private void ensureOpen() { if (@out == null) throw new IOException("Stream closed"); }
        private void flushBuffer() { ensureOpen(); if (buf.Length > 0) { @out.write(buf.ToString()); buf.Clear(); } }
        public override void write(int c) { lock (@lock) { ensureOpen(); buf.Append((char)c); if (buf.Length >= size) flushBuffer(); } }
        public override void write(char[] c, int off, int len) { lock (@lock) { ensureOpen(); buf.Append(c, off, len); if (buf.Length >= size) flushBuffer(); } }
        public override void write(string s, int off, int len) { lock (@lock) { ensureOpen(); buf.Append(s, off, len); if (buf.Length >= size) flushBuffer(); } }
        public virtual void newLine() => write(java.lang.System.lineSeparator());
        public override void flush() { lock (@lock) { flushBuffer(); @out.flush(); } }
        public override void close() { lock (@lock) { if (@out == null) return; try { flushBuffer(); @out.close(); } finally { @out = null; } } }
    }

    public partial class FilterWriter : Writer
    {
        protected Writer @out;
        protected FilterWriter(Writer @out) : base(@out) { this.@out = @out; }
        public override void write(int c) => @out.write(c);
        public override void write(char[] c, int off, int len) => @out.write(c, off, len);
        public override void write(string s, int off, int len) => @out.write(s, off, len);
        public override void flush() => @out.flush();
        public override void close() => @out.close();
    }

    public abstract partial class FilterReader : Reader
    {
        protected Reader @in;
        protected FilterReader(Reader @in) : base(@in) { this.@in = @in; }
        public override int read() => @in.read();
        public override int read(char[] c, int off, int len) => @in.read(c, off, len);
        public override long skip(long n) => @in.skip(n);
        public override bool ready() => @in.ready();
        public override bool markSupported() => @in.markSupported();
        public override void mark(int l) => @in.mark(l);
        public override void reset() => @in.reset();
        public override void close() => @in.close();
    }

    public partial class PrintWriter : Writer
    {
        protected Writer @out;
        private readonly bool autoFlush;
        private bool trouble;
        private readonly PrintStream psOut;
        public PrintWriter(Writer @out) : this(@out, false) { }
        public PrintWriter(Writer @out, bool autoFlush) : base(@out) { this.@out = @out; this.autoFlush = autoFlush; }
        public PrintWriter(OutputStream @out) : this(@out, false) { }
        public PrintWriter(OutputStream @out, bool autoFlush) : this(new BufferedWriter(new OutputStreamWriter(@out)), autoFlush) { psOut = @out as PrintStream; }
        public PrintWriter(string fileName) : this(new BufferedWriter(new OutputStreamWriter(new FileOutputStream(fileName))), false) { }
        public PrintWriter(string fileName, string csn) : this(new BufferedWriter(new OutputStreamWriter(new FileOutputStream(fileName), csn)), false) { }
        public PrintWriter(File file) : this(new BufferedWriter(new OutputStreamWriter(new FileOutputStream(file))), false) { }
        public PrintWriter(File file, string csn) : this(new BufferedWriter(new OutputStreamWriter(new FileOutputStream(file), csn)), false) { }
        private void ensureOpen() { if (@out == null) throw new IOException("Stream closed"); }
        public override void flush() { lock (@lock) { try { ensureOpen(); @out.flush(); } catch (IOException) { trouble = true; } } }
        public override void close() { lock (@lock) { try { if (@out != null) { @out.close(); @out = null; } } catch (IOException) { trouble = true; } } }
        /// <summary>
        /// After close this returns true. Java returns its error flag, which close alone does not
        /// set, and also reports a wrapped PrintWriter's or PrintStream's error.
        /// </summary>
        public virtual bool checkError() { if (@out != null) flush(); else return true; return trouble; }
        protected virtual void setError() => trouble = true;
        protected virtual void clearError() => trouble = false;
        public override void write(int c) { lock (@lock) { try { ensureOpen(); @out.write(c); } catch (IOException) { trouble = true; } } }
        public override void write(char[] buf, int off, int len) { lock (@lock) { try { ensureOpen(); @out.write(buf, off, len); } catch (IOException) { trouble = true; } } }
        public override void write(char[] buf) => write(buf, 0, buf.Length);
        public override void write(string s, int off, int len) { lock (@lock) { try { ensureOpen(); @out.write(s, off, len); } catch (IOException) { trouble = true; } } }
        public override void write(string s) => write(s, 0, s.Length);
        public virtual void print(bool b) => write(b ? "true" : "false");
        public virtual void print(char c) => write(c);
        public virtual void print(int i) => write(i.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        public virtual void print(long l) => write(l.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
        public virtual void print(float f) => write(java.lang.Float.toString(f));
        public virtual void print(double d) => write(java.lang.Double.toString(d));
        public virtual void print(char[] s) => write(s);
        public virtual void print(string s) => write(s ?? "null");
        public virtual void print(object o) => write(o == null ? "null" : java.lang.Object.instancehelper_toString(o));
        public virtual void println() { lock (@lock) { write(java.lang.System.lineSeparator()); if (autoFlush) flush(); } }
        public virtual void println(bool x) { lock (@lock) { print(x); println(); } }
        public virtual void println(char x) { lock (@lock) { print(x); println(); } }
        public virtual void println(int x) { lock (@lock) { print(x); println(); } }
        public virtual void println(long x) { lock (@lock) { print(x); println(); } }
        public virtual void println(float x) { lock (@lock) { print(x); println(); } }
        public virtual void println(double x) { lock (@lock) { print(x); println(); } }
        public virtual void println(char[] x) { lock (@lock) { print(x); println(); } }
        public virtual void println(string x) { lock (@lock) { print(x); println(); } }
        public virtual void println(object x) { lock (@lock) { print(x); println(); } }
        public virtual PrintWriter printf(string format, params object[] args) => this.format(format, args);
        /// <summary>
        /// JFormat always formats with the invariant culture. Java's format uses the default
        /// locale.
        /// </summary>
        public virtual PrintWriter format(string format, params object[] args) { lock (@lock) { write(JFormat.format(format, args)); if (autoFlush) flush(); } return this; }
        public override Writer append(java.lang.CharSequence csq) { write(csq.isNull() ? "null" : csq.toString()); return this; }
        public override Writer append(java.lang.CharSequence csq, int start, int end) { string s = csq.isNull() ? "null" : csq.toString(); write(s, start, end - start); return this; }
        public override Writer append(char c) { write(c); return this; }
    }
}
