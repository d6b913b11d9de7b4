// Stand-in for java.util.Formatter: Java printf formatting (%s %d %o %x %X %f %e %g %c %b %h %n %% %t, widths, flags, argument indexes).
using Sys = global::System;
using SText = global::System.Text;
using SG = global::System.Globalization;
using BigInt = global::System.Numerics.BigInteger;

namespace java.util
{
    public sealed partial class Formatter : java.lang.Object, java.io.Closeable, java.io.Flushable
    {
        readonly SText.StringBuilder buf;
        readonly java.lang.Appendable dest;
        readonly Locale loc;
        bool closed;

        public Formatter() : this((java.lang.Appendable)null, Locale.getDefault()) { }
        public Formatter(Locale l) : this((java.lang.Appendable)null, l) { }
        public Formatter(java.lang.Appendable a) : this(a, Locale.getDefault()) { }
        public Formatter(java.lang.Appendable a, Locale l) { dest = a; loc = l; if (a == null) buf = new SText.StringBuilder(); }

        public Locale locale() { Open(); return loc; }
        /// <summary>
        /// With the no-argument or Locale constructors, dest is null, so this returns null. Java's
        /// Formatter returns the StringBuilder it writes to.
        /// </summary>
        public java.lang.Appendable @out() { Open(); return dest; }
        public void flush() { Open(); (dest as java.io.Flushable)?.flush(); }
        public void close() { if (closed) return; closed = true; (dest as java.lang.AutoCloseable)?.close(); }
        void Sys.IDisposable.Dispose() => close();
        void Open() { if (closed) throw new FormatterClosedException(); }
        public override string toString() { Open(); return buf != null ? buf.ToString() : JU.Str(dest); }
        public Formatter format(string format, params object[] args) => this.format(loc, format, args);
        public Formatter format(Locale l, string format, params object[] args)
        {
            Open();
            // A null args array becomes a single null argument, so a second specifier then throws
            // MissingFormatArgumentException. Java instead passes null to every specifier.
            string s = Format(l, format, args ?? new object[] { null });
            if (buf != null) buf.Append(s); else dest.append(s);
            return this;
        }

        internal static string Format(Locale l, string fmt, object[] args)
        {
            var sb = new SText.StringBuilder();
            int ordinary = 0, last = -1;
            for (int i = 0; i < fmt.Length; i++)
            {
                char c = fmt[i];
                if (c != '%') { sb.Append(c); continue; }
                int start = i;
                if (++i >= fmt.Length) throw new UnknownFormatConversionException("%");
                // argument index
                int argIndex = -2; // -2: ordinary
                int j = i;
                while (j < fmt.Length && char.IsDigit(fmt[j])) j++;
                if (j > i && j < fmt.Length && fmt[j] == '$') { argIndex = int.Parse(fmt.Substring(i, j - i)) - 1; i = j + 1; }
                string flags = "";
                // Flags are collected without checks. Java throws for a repeated flag, for '-' or
                // '0' without a width, and for flags the conversion does not allow. Here such
                // flags are either ignored or applied.
                while (i < fmt.Length && "-#+ 0,(<".IndexOf(fmt[i]) >= 0)
                {
                    if (fmt[i] == '<') argIndex = -1; else flags += fmt[i];
                    i++;
                }
                int width = -1, precision = -1;
                j = i;
                while (j < fmt.Length && char.IsDigit(fmt[j])) j++;
                if (j > i) { width = int.Parse(fmt.Substring(i, j - i)); i = j; }
                if (i < fmt.Length && fmt[i] == '.')
                {
                    j = ++i;
                    while (j < fmt.Length && char.IsDigit(fmt[j])) j++;
                    if (j == i) throw new IllegalFormatPrecisionException(-1);
                    precision = int.Parse(fmt.Substring(i, j - i)); i = j;
                }
                if (i >= fmt.Length) throw new UnknownFormatConversionException(fmt.Substring(start));
                char conv = fmt[i];
                bool upper = false;
                string dateConv = null;
                if (conv == 't' || conv == 'T')
                {
                    upper = conv == 'T';
                    if (++i >= fmt.Length) throw new UnknownFormatConversionException(fmt.Substring(start));
                    dateConv = fmt[i].ToString();
                }
                else if (char.IsUpper(conv) && "BHSCXEGA".IndexOf(conv) >= 0) { upper = true; conv = char.ToLowerInvariant(conv); }
                if (conv == 'n') { sb.Append(java.lang.System.lineSeparator()); continue; }
                if (conv == '%') { sb.Append(Pad("%", width, flags)); continue; }
                if ("bhscdoxefgat".IndexOf(conv) < 0) throw new UnknownFormatConversionException(conv.ToString());
                object arg;
                if (argIndex == -1)
                {
                    if (last < 0) throw new MissingFormatArgumentException(fmt.Substring(start, i - start + 1));
                    arg = args[last];
                }
                else
                {
                    int k = argIndex == -2 ? ordinary++ : argIndex;
                    if (k >= args.Length) throw new MissingFormatArgumentException(fmt.Substring(start, i - start + 1));
                    arg = args[k]; last = k;
                }
                string text = dateConv != null ? DateConv(l, dateConv[0], arg) : Convert(l, conv, flags, precision, arg);
                if (upper) text = text.ToUpperInvariant();
                if (flags.Contains('0') && width > text.Length && "doxefg".IndexOf(conv) >= 0 && dateConv == null)
                {
                    int at = 0;
                    while (at < text.Length && "-+ (".IndexOf(text[at]) >= 0) at++;
                    if (text.Length > at + 1 && text[at] == '0' && (text[at + 1] == 'x' || text[at + 1] == 'X')) at += 2;
                    text = text.Insert(at, new string('0', width - text.Length));
                }
                sb.Append(Pad(text, width, flags));
            }
            return sb.ToString();
        }

        static string Pad(string s, int width, string flags)
        {
            if (width <= s.Length) return s;
            return flags.Contains('-') ? s.PadRight(width) : s.PadLeft(width);
        }

        static object Unwrap(object o) => o switch
        {
            java.lang.Integer i => (long)i.intValue(),
            java.lang.Long v => v.longValue(),
            java.lang.Short v => (long)v.shortValue(),
            java.lang.Byte v => (long)(sbyte)v.byteValue(),
            java.lang.Double v => v.doubleValue(),
            java.lang.Float v => (double)v.floatValue(),
            java.lang.Character v => v.charValue(),
            java.lang.Boolean v => v.booleanValue(),
            int v => (long)v, long v => v, short v => (long)v, sbyte v => (long)v, byte v => (long)v,
            float v => (double)v, double v => v, decimal v => v,
            _ => o,
        };
        static int Bits(object o) => o switch
        {
            java.lang.Integer or int => 32, java.lang.Short or short => 16, java.lang.Byte or sbyte or byte => 8, _ => 64,
        };

        static string Convert(Locale l, char conv, string flags, int precision, object arg)
        {
            switch (conv)
            {
                case 'b':
                    {
                        var u = Unwrap(arg);
                        string s = arg == null ? "false" : u is bool b ? (b ? "true" : "false") : "true";
                        return precision >= 0 && precision < s.Length ? s.Substring(0, precision) : s;
                    }
                case 'h':
                    {
                        string s = arg == null ? "null" : java.lang.Integer.toHexString(JU.Hash(arg));
                        return precision >= 0 && precision < s.Length ? s.Substring(0, precision) : s;
                    }
                case 's':
                    {
                        string s = arg is Formattable f ? FormatTo(f, l, flags, precision) : JU.Str(arg);
                        return precision >= 0 && precision < s.Length ? s.Substring(0, precision) : s;
                    }
                case 'c':
                    {
                        if (arg == null) return "null";
                        var u = Unwrap(arg);
                        if (u is char ch) return ch.ToString();
                        // A long code point is accepted here, though Java takes only Byte, Short
                        // and Integer as code points and rejects Long. An invalid code point
                        // throws .NET's ArgumentOutOfRangeException rather than Java's
                        // IllegalFormatCodePointException.
                        if (u is long cp) return char.ConvertFromUtf32((int)cp);
                        throw new IllegalFormatConversionException('c', java.lang.Object.instancehelper_getClass(arg));
                    }
                case 'd': case 'o': case 'x':
                    {
                        if (arg == null) return "null";
                        var u = Unwrap(arg);
                        BigInt v;
                        bool isBig = false;
                        if (u is long lv) v = lv;
                        else if (u is BigInt bi) { v = bi; isBig = true; }
                        else if (arg.GetType().FullName == "java.math.BigInteger") { v = BigInt.Parse(JU.Str(arg), SG.CultureInfo.InvariantCulture); isBig = true; }
                        else throw new IllegalFormatConversionException(conv, java.lang.Object.instancehelper_getClass(arg));
                        if (conv == 'd') return Decimal(l, flags, v.Sign < 0, BigInt.Abs(v).ToString(SG.CultureInfo.InvariantCulture), true);
                        string digits;
                        bool neg = false;
                        if (!isBig && v.Sign < 0)
                        {
                            ulong bits = (ulong)(long)v;
                            int w = Bits(arg);
                            if (w < 64) bits &= (1UL << w) - 1;
                            digits = conv == 'x' ? bits.ToString("x") : Sys.Convert.ToString((long)bits, 8);
                        }
                        else
                        {
                            neg = v.Sign < 0;
                            var a = BigInt.Abs(v);
                            digits = conv == 'x' ? a.ToString("x").TrimStart('0') : ToOctal(a);
                            if (digits.Length == 0) digits = "0";
                        }
                        string prefix = flags.Contains('#') ? (conv == 'x' ? "0x" : "0") : "";
                        // The '+' and ' ' flags are also applied to %o and %x of non-BigInteger
                        // values, so 255 with %+x gives +ff. Java throws
                        // FormatFlagsConversionMismatchException for these flags.
                        return Sign(neg, flags, prefix + digits, flags.Contains('0'));
                    }
                case 'e': case 'f': case 'g': case 'a':
                    {
                        if (arg == null) return "null";
                        var u = Unwrap(arg);
                        double d;
                        decimal? exact = null;
                        if (u is double dv) d = dv;
                        else if (u is decimal m) { d = (double)m; exact = m; }
                        else if (arg.GetType().FullName == "java.math.BigDecimal") { decimal.TryParse(JU.Str(arg), SG.NumberStyles.Float, SG.CultureInfo.InvariantCulture, out var m2); exact = m2; d = (double)m2; }
                        else throw new IllegalFormatConversionException(conv, java.lang.Object.instancehelper_getClass(arg));
                        if (double.IsNaN(d)) return "NaN";
                        // The ' ' flag is ignored for positive infinity, which Java prints as "
                        // Infinity".
                        if (double.IsInfinity(d)) return d > 0 ? (flags.Contains('+') ? "+Infinity" : "Infinity") : (flags.Contains('(') ? "(Infinity)" : "-Infinity");
                        bool neg = d < 0 || (d == 0 && double.IsNegative(d));
                        double a = Sys.Math.Abs(d);
                        // Hexadecimal %a and %A always throw here, whereas Java formats them.
                        if (conv == 'a') throw new UnknownFormatConversionException("a");
                        if (precision < 0) precision = 6;
                        if (conv == 'g')
                        {
                            if (precision == 0) precision = 1;
                            double rounded = a == 0 ? 0 : double.Parse(a.ToString("E" + (precision - 1), SG.CultureInfo.InvariantCulture), SG.CultureInfo.InvariantCulture);
                            if (rounded != 0 && (rounded < 1e-4 || rounded >= Sys.Math.Pow(10, precision)))
                                return Sign(neg, flags, Sci(a, precision - 1, l), flags.Contains('0'));
                            int exp = rounded == 0 ? 0 : (int)Sys.Math.Floor(Sys.Math.Log10(rounded));
                            return Decimal(l, flags, neg, Fixed(a, exact, Sys.Math.Max(0, precision - exp - 1)), false);
                        }
                        if (conv == 'e') return Sign(neg, flags, Sci(a, precision, l), flags.Contains('0'));
                        return Decimal(l, flags, neg, Fixed(a, exact.HasValue ? Sys.Math.Abs(exact.Value) : null, precision), false);
                    }
                default: throw new UnknownFormatConversionException(conv.ToString());
            }
        }

        static string FormatTo(Formattable f, Locale l, string flags, int precision)
        {
            var fm = new Formatter(l);
            int fl = (flags.Contains('-') ? FormattableFlags.LEFT_JUSTIFY : 0) | (flags.Contains('#') ? FormattableFlags.ALTERNATE : 0);
            // The nested Formatter always gets width -1 and never the UPPERCASE flag; the caller
            // pads and upper-cases the returned text afterwards. Java instead calls formatTo on
            // the same Formatter with the real width and flags, and adds no padding of its own.
            f.formatTo(fm, fl, -1, precision);
            return fm.toString();
        }

        static string ToOctal(BigInt a)
        {
            if (a.IsZero) return "0";
            var sb = new SText.StringBuilder();
            while (!a.IsZero) { sb.Insert(0, (char)('0' + (int)(a % 8))); a /= 8; }
            return sb.ToString();
        }

        // Java rounds the shortest decimal form of the double HALF_UP.
        static string Fixed(double a, decimal? exact, int precision)
        {
            decimal m;
            if (exact.HasValue) m = exact.Value;
            else if (a >= 7.9e27 || !decimal.TryParse(a.ToString("R", SG.CultureInfo.InvariantCulture), SG.NumberStyles.Float, SG.CultureInfo.InvariantCulture, out m))
                return a.ToString("F" + precision, SG.CultureInfo.InvariantCulture);
            if (precision <= 28) m = decimal.Round(m, Sys.Math.Min(precision, 28), Sys.MidpointRounding.AwayFromZero);
            string s = m.ToString("F" + precision, SG.CultureInfo.InvariantCulture);
            return s;
        }

        static string Sci(double a, int precision, Locale l)
        {
            string s = a.ToString((precision == 0 ? "0" : "0." + new string('0', precision)) + "e+00", SG.CultureInfo.InvariantCulture);
            if (a != 0)
            {
                // re-round from the shortest representation, HALF_UP
                string r = a.ToString("R", SG.CultureInfo.InvariantCulture);
                if (decimal.TryParse(r, SG.NumberStyles.Float, SG.CultureInfo.InvariantCulture, out decimal m) && m != 0)
                {
                    int exp = 0;
                    while (m >= 10) { m /= 10; exp++; }
                    while (m < 1) { m *= 10; exp--; }
                    m = decimal.Round(m, precision, Sys.MidpointRounding.AwayFromZero);
                    if (m >= 10) { m /= 10; exp++; }
                    s = m.ToString("F" + precision, SG.CultureInfo.InvariantCulture) + "e" + (exp < 0 ? "-" : "+") + Sys.Math.Abs(exp).ToString("00");
                }
            }
            string dec = l.toCultureInfo().NumberFormat.NumberDecimalSeparator;
            return dec == "." ? s : s.Replace(".", dec);
        }

        static string Decimal(Locale l, string flags, bool neg, string digits, bool integral)
        {
            var nf = (l ?? Locale.US).toCultureInfo().NumberFormat;
            string intPart = digits, frac = "";
            int dot = digits.IndexOf('.');
            if (dot >= 0) { intPart = digits.Substring(0, dot); frac = digits.Substring(dot + 1); }
            if (flags.Contains(','))
            {
                string sep = nf.NumberGroupSeparator;
                var sb = new SText.StringBuilder();
                for (int i = 0; i < intPart.Length; i++)
                {
                    if (i > 0 && (intPart.Length - i) % 3 == 0) sb.Append(sep);
                    sb.Append(intPart[i]);
                }
                intPart = sb.ToString();
            }
            string body = dot >= 0 ? intPart + nf.NumberDecimalSeparator + frac : intPart;
            return Sign(neg, flags, body, flags.Contains('0'));
        }

        static string Sign(bool neg, string flags, string body, bool zeroPad)
        {
            string pre = neg ? (flags.Contains('(') ? "(" : "-") : flags.Contains('+') ? "+" : flags.Contains(' ') ? " " : "";
            string post = neg && flags.Contains('(') ? ")" : "";
            return pre + body + post;
        }

        static readonly string[] MonthsLong = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        static string DateConv(Locale l, char c, object arg)
        {
            if (arg == null) return "null";
            Calendar cal;
            var u = Unwrap(arg);
            // Calendar, Date and any integral value are accepted. Java accepts Long but rejects
            // Integer, Short and Byte here. Java also takes java.time values, which this stub
            // rejects.
            if (arg is Calendar ca) cal = ca;
            else if (arg is Date dt) { cal = Calendar.getInstance(l); cal.setTime(dt); }
            else if (u is long ms) { cal = Calendar.getInstance(l); cal.setTimeInMillis(ms); }
            else throw new IllegalFormatConversionException('t', java.lang.Object.instancehelper_getClass(arg));
            var dtf = l.toCultureInfo().DateTimeFormat;
            int Get(int f) => cal.get(f);
            string Two(int v) => v.ToString("00");
            switch (c)
            {
                case 'H': return Two(Get(Calendar.HOUR_OF_DAY));
                case 'I': return Two(Get(Calendar.HOUR) == 0 ? 12 : Get(Calendar.HOUR));
                case 'k': return Get(Calendar.HOUR_OF_DAY).ToString();
                case 'l': return (Get(Calendar.HOUR) == 0 ? 12 : Get(Calendar.HOUR)).ToString();
                case 'M': return Two(Get(Calendar.MINUTE));
                case 'S': return Two(Get(Calendar.SECOND));
                case 'L': return Get(Calendar.MILLISECOND).ToString("000");
                case 'N': return (Get(Calendar.MILLISECOND) * 1000000L).ToString("000000000");
                case 'p': return Get(Calendar.AM_PM) == 0 ? "am" : "pm";
                case 'z': { int off = Get(Calendar.ZONE_OFFSET) + Get(Calendar.DST_OFFSET); int m = Sys.Math.Abs(off) / 60000; return (off < 0 ? "-" : "+") + Two(m / 60) + Two(m % 60); }
                case 'Z': return cal.getTimeZone().getDisplayName(cal.getTimeZone().inDaylightTime(cal.getTime()), TimeZone.SHORT, l);
                case 's': return (cal.getTimeInMillis() / 1000).ToString();
                case 'Q': return cal.getTimeInMillis().ToString();
                case 'B': return dtf.MonthNames[Get(Calendar.MONTH)];
                case 'b': case 'h': return dtf.AbbreviatedMonthNames[Get(Calendar.MONTH)];
                case 'A': return dtf.DayNames[Get(Calendar.DAY_OF_WEEK) - 1];
                case 'a': return dtf.AbbreviatedDayNames[Get(Calendar.DAY_OF_WEEK) - 1];
                case 'C': return Two(Get(Calendar.YEAR) / 100);
                case 'Y': return Get(Calendar.YEAR).ToString("0000");
                case 'y': return Two(Get(Calendar.YEAR) % 100);
                case 'j': return Get(Calendar.DAY_OF_YEAR).ToString("000");
                case 'm': return Two(Get(Calendar.MONTH) + 1);
                case 'd': return Two(Get(Calendar.DAY_OF_MONTH));
                case 'e': return Get(Calendar.DAY_OF_MONTH).ToString();
                case 'R': return DateConv(l, 'H', cal) + ":" + DateConv(l, 'M', cal);
                case 'T': return DateConv(l, 'H', cal) + ":" + DateConv(l, 'M', cal) + ":" + DateConv(l, 'S', cal);
                case 'r': return DateConv(l, 'I', cal) + ":" + DateConv(l, 'M', cal) + ":" + DateConv(l, 'S', cal) + " " + DateConv(l, 'p', cal).ToUpperInvariant();
                case 'D': return DateConv(l, 'm', cal) + "/" + DateConv(l, 'd', cal) + "/" + DateConv(l, 'y', cal);
                case 'F': return DateConv(l, 'Y', cal) + "-" + DateConv(l, 'm', cal) + "-" + DateConv(l, 'd', cal);
                case 'c': return DateConv(l, 'a', cal) + " " + DateConv(l, 'b', cal) + " " + DateConv(l, 'd', cal) + " " + DateConv(l, 'T', cal) + " " + DateConv(l, 'Z', cal) + " " + DateConv(l, 'Y', cal);
                default: throw new UnknownFormatConversionException("t" + c);
            }
        }

        public sealed partial class BigDecimalLayoutForm : java.lang.Enum
        {
            public static readonly BigDecimalLayoutForm SCIENTIFIC = new BigDecimalLayoutForm("SCIENTIFIC", 0);
            public static readonly BigDecimalLayoutForm DECIMAL_FLOAT = new BigDecimalLayoutForm("DECIMAL_FLOAT", 1);
            BigDecimalLayoutForm(string n, int o) : base(n, o) { }
        }
    }

    public partial interface Formattable
    {
        void formatTo(Formatter formatter, int flags, int width, int precision);
    }
    public partial class FormattableFlags : java.lang.Object
    {
        public const int LEFT_JUSTIFY = 1, UPPERCASE = 2, ALTERNATE = 4;
    }
    public partial class FormatterClosedException : java.lang.IllegalStateException { public FormatterClosedException() { } }
    public partial class IllegalFormatPrecisionException : IllegalFormatException
    {
        public IllegalFormatPrecisionException(int p) : base(p.ToString()) { }
    }
}
