// Stand-in for java.nio.charset: Charset (over System.Text.Encoding), StandardCharsets, the coders.
namespace java.nio.charset
{
    public abstract partial class Charset : java.lang.Object, java.lang.Comparable
    {
        internal readonly global::System.Text.Encoding __encoding;
        private readonly string name_;
        private readonly string[] aliases_;
        protected Charset(string canonicalName, string[] aliases) : this(canonicalName, aliases, java.lang.Charsets.forName(canonicalName)) { }
        private protected Charset(string canonicalName, string[] aliases, global::System.Text.Encoding e) { name_ = canonicalName; aliases_ = aliases ?? new string[0]; __encoding = e; }

        private sealed class NetCharset : Charset
        {
            internal NetCharset(string name, global::System.Text.Encoding e) : base(name, null, e) { }
        }

        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, Charset> cache = new global::System.Collections.Concurrent.ConcurrentDictionary<string, Charset>();

        internal static string __javaName(global::System.Text.Encoding e) => e.CodePage switch
        {
            65001 => "UTF-8", 1200 => "UTF-16LE", 1201 => "UTF-16BE", 28591 => "ISO-8859-1", 20127 => "US-ASCII",
            1252 => "windows-1252", 12000 => "UTF-32LE", 12001 => "UTF-32BE",
            _ => e.WebName.ToUpperInvariant().StartsWith("WINDOWS-") ? "windows-" + e.WebName.Substring(8) : e.WebName.ToUpperInvariant()
        };

        private static void checkName(string n)
        {
            if (n == null) throw new java.lang.IllegalArgumentException("Null charset name");
            if (n.Length == 0) throw new IllegalCharsetNameException(n);
            // Any listed character is accepted in any position here, while Java also rejects a
            // name whose first character is not a letter or digit, such as "-utf8".
            foreach (char c in n)
                if (!(char.IsAsciiLetterOrDigit(c) || c == '-' || c == '+' || c == ':' || c == '_' || c == '.')) throw new IllegalCharsetNameException(n);
        }

        public static Charset forName(string charsetName)
        {
            checkName(charsetName);
            string key = charsetName.ToUpperInvariant();
            if (cache.TryGetValue(key, out var c)) return c;
            global::System.Text.Encoding e;
            try { e = java.lang.Charsets.forName(charsetName); }
            catch (java.io.UnsupportedEncodingException) { throw new UnsupportedCharsetException(charsetName); }
            if (key == "UTF-16") c = new NetCharset("UTF-16", e);
            else c = new NetCharset(__javaName(e), e);
            return cache.GetOrAdd(key, c);
        }
        public static bool isSupported(string charsetName)
        {
            checkName(charsetName);
            try { java.lang.Charsets.forName(charsetName); return true; } catch (java.io.UnsupportedEncodingException) { return false; }
        }
        public static Charset defaultCharset() => forName("UTF-8");
        public static java.util.SortedMap availableCharsets()
        {
            var m = new java.util.TreeMap(java.lang.String.CASE_INSENSITIVE_ORDER);
            // Only this fixed list of names is offered, filtered by isSupported, where Java lists
            // every installed charset.
            foreach (string n in new[] { "US-ASCII", "ISO-8859-1", "UTF-8", "UTF-16", "UTF-16BE", "UTF-16LE", "UTF-32", "UTF-32BE", "UTF-32LE", "windows-1250", "windows-1251", "windows-1252", "windows-1253", "windows-1254", "windows-1257", "ISO-8859-2", "ISO-8859-5", "ISO-8859-7", "ISO-8859-9", "ISO-8859-15", "KOI8-R", "Shift_JIS", "EUC-JP", "GBK", "GB2312", "Big5", "EUC-KR" })
                if (isSupported(n)) m.put(n, forName(n));
            return (java.util.SortedMap)java.util.Collections.unmodifiableSortedMap(m);
        }
        public java.util.Set aliases()
        {
            var s = new java.util.HashSet();
            foreach (string a in aliases_) s.add(a);
            foreach (string a in __encoding.WebName == name_.ToLowerInvariant() ? new string[0] : new[] { __encoding.WebName }) s.add(a);
            return java.util.Collections.unmodifiableSet(s);
        }

        public string name() => name_;
        public virtual string displayName() => name_;
        public virtual bool canEncode() => true;
        public bool isRegistered() => true;
        /// <summary>
        /// Only a charset of the same name, or any charset when this one's name starts with UTF,
        /// counts as contained, so ISO-8859-1 does not contain US-ASCII here, unlike Java.
        /// </summary>
        public virtual bool contains(Charset cs) => cs.name_ == name_ || name_.StartsWith("UTF");
        public virtual CharsetDecoder newDecoder() => new CharsetDecoder(this);
        public virtual CharsetEncoder newEncoder() => new CharsetEncoder(this);
        public java.nio.ByteBuffer encode(string str) => java.nio.ByteBuffer.wrap(__encoding.GetBytes(str));
        public java.nio.CharBuffer decode(java.nio.ByteBuffer bb)
        {
            byte[] b = new byte[bb.remaining()];
            bb.get(b);
            return java.nio.CharBuffer.wrap(__encoding.GetString(b).ToCharArray());
        }
        public int compareTo(object o) => string.Compare(name_, ((Charset)o).name_, global::System.StringComparison.OrdinalIgnoreCase);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Charset c && c.name_ == name_;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name_);
        public override string toString() => name_;
    }

    public sealed partial class StandardCharsets
    {
        private StandardCharsets() { }
        public static readonly Charset US_ASCII = Charset.forName("US-ASCII");
        public static readonly Charset ISO_8859_1 = Charset.forName("ISO-8859-1");
        public static readonly Charset UTF_8 = Charset.forName("UTF-8");
        public static readonly Charset UTF_16BE = Charset.forName("UTF-16BE");
        public static readonly Charset UTF_16LE = Charset.forName("UTF-16LE");
        public static readonly Charset UTF_16 = Charset.forName("UTF-16");
    }

    public partial class CodingErrorAction : java.lang.Object
    {
        private readonly string n;
        private CodingErrorAction(string n) { this.n = n; }
        public static readonly CodingErrorAction IGNORE = new CodingErrorAction("IGNORE");
        public static readonly CodingErrorAction REPLACE = new CodingErrorAction("REPLACE");
        public static readonly CodingErrorAction REPORT = new CodingErrorAction("REPORT");
        public override string toString() => n;
    }

    public partial class CharsetDecoder : java.lang.Object
    {
        private readonly Charset cs;
        /// <summary>
        /// The unmappable action is stored but decode applies only the malformed one, unlike Java,
        /// which applies both.
        /// </summary>
        private CodingErrorAction malformed = CodingErrorAction.REPORT, unmappable = CodingErrorAction.REPORT;
        protected internal CharsetDecoder(Charset cs) { this.cs = cs; }
        public Charset charset() => cs;
        public CharsetDecoder onMalformedInput(CodingErrorAction a) { malformed = a; return this; }
        public CharsetDecoder onUnmappableCharacter(CodingErrorAction a) { unmappable = a; return this; }
        public CharsetDecoder reset() => this;
        /// <summary>
        /// Fixed at 1 for every charset, whereas Java gives charset-specific figures, for example
        /// 0.5 for UTF-16 decoding.
        /// </summary>
        public float averageCharsPerByte() => 1f;
        public float maxCharsPerByte() => 1f;
        public java.nio.CharBuffer decode(java.nio.ByteBuffer @in)
        {
            byte[] b = new byte[@in.remaining()];
            @in.get(b);
            var e = (global::System.Text.Encoding)cs.__encoding.Clone();
            e.DecoderFallback = malformed == CodingErrorAction.REPORT ? global::System.Text.DecoderFallback.ExceptionFallback
                : malformed == CodingErrorAction.IGNORE ? new global::System.Text.DecoderReplacementFallback("") : new global::System.Text.DecoderReplacementFallback("\uFFFD");
            try { return java.nio.CharBuffer.wrap(e.GetString(b).ToCharArray()); }
            catch (global::System.Text.DecoderFallbackException x) { throw new MalformedInputException(x.BytesUnknown?.Length ?? 1); }
        }
    }

    public partial class CharsetEncoder : java.lang.Object
    {
        private readonly Charset cs;
        private CodingErrorAction malformed = CodingErrorAction.REPORT, unmappable = CodingErrorAction.REPORT;
        protected internal CharsetEncoder(Charset cs) { this.cs = cs; }
        public Charset charset() => cs;
        public CharsetEncoder onMalformedInput(CodingErrorAction a) { malformed = a; return this; }
        public CharsetEncoder onUnmappableCharacter(CodingErrorAction a) { unmappable = a; return this; }
        public CharsetEncoder reset() => this;
        /// <summary>
        /// Fixed at 1, where Java's UTF-8 encoder reports 1.1 and its UTF-16 encoders report 2.
        /// </summary>
        public float averageBytesPerChar() => 1f;
        public float maxBytesPerChar() => cs.__encoding.GetMaxByteCount(1);
        private global::System.Text.Encoding strict()
        {
            var e = (global::System.Text.Encoding)cs.__encoding.Clone();
            e.EncoderFallback = global::System.Text.EncoderFallback.ExceptionFallback;
            return e;
        }
        public bool canEncode(char c) => canEncode(c.ToString());
        public bool canEncode(java.lang.CharSequence cs) => canEncode(cs.toString());
        private bool canEncode(string s)
        {
            try { strict().GetBytes(s); return true; } catch (global::System.Text.EncoderFallbackException) { return false; } catch (global::System.ArgumentException) { return false; }
        }
        public java.nio.ByteBuffer encode(java.nio.CharBuffer @in)
        {
            string s = @in.toString();
            @in.position(@in.limit());
            var e = (global::System.Text.Encoding)cs.__encoding.Clone();
            // Only the unmappable action picks the fallback and the malformed action is ignored; a
            // failure always reports length 1, where Java gives the real input length.
            e.EncoderFallback = unmappable == CodingErrorAction.REPORT ? global::System.Text.EncoderFallback.ExceptionFallback
                : unmappable == CodingErrorAction.IGNORE ? new global::System.Text.EncoderReplacementFallback("") : new global::System.Text.EncoderReplacementFallback("?");
            try { return java.nio.ByteBuffer.wrap(e.GetBytes(s)); }
            catch (global::System.Text.EncoderFallbackException) { throw new UnmappableCharacterException(1); }
        }
    }
}
