// Stand-in for java.time: Instant and Duration (as far as called), the temporal interfaces, and ISO DateTimeFormatter constants.
namespace java.time
{
    public sealed partial class Instant : java.lang.Object, java.time.temporal.TemporalAccessor, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly long seconds; private readonly int nanos;
        private Instant(long seconds, int nanos) { this.seconds = seconds; this.nanos = nanos; }
        public static readonly Instant EPOCH = new Instant(0, 0);
        public static Instant now() { long t = global::System.DateTime.UtcNow.Ticks - global::System.DateTime.UnixEpoch.Ticks; return new Instant(global::System.Math.DivRem(t, 10_000_000L, out long r), (int)(r * 100)); }
        public static Instant ofEpochMilli(long epochMilli) => new Instant(global::System.Math.DivRem(epochMilli, 1000, out long r) - (r < 0 ? 1 : 0), (int)((r < 0 ? r + 1000 : r) * 1_000_000));
        public static Instant ofEpochSecond(long epochSecond) => new Instant(epochSecond, 0);
        /// <summary>
        /// There is no range check here. Java throws DateTimeException for seconds outside
        /// Instant.MIN to Instant.MAX, but this stub builds the value anyway.
        /// </summary>
        public static Instant ofEpochSecond(long epochSecond, long nanoAdjustment) => new Instant(epochSecond + global::System.Math.DivRem(nanoAdjustment, 1_000_000_000L, out long r) - (r < 0 ? 1 : 0), (int)(r < 0 ? r + 1_000_000_000L : r));
        public static Instant parse(java.lang.CharSequence text)
        {
            // The stub takes any text that DateTimeOffset.TryParse accepts and keeps only 100 ns
            // ticks. Java's Instant.parse reads the ISO_INSTANT form, keeps all nanosecond digits,
            // and reports the real error index rather than 0.
            if (!global::System.DateTimeOffset.TryParse(text.toString(), global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.AssumeUniversal, out var d))
                throw new java.time.format.DateTimeParseException("Text '" + text.toString() + "' could not be parsed at index 0", text, 0);
            long t = d.UtcTicks - global::System.DateTime.UnixEpoch.Ticks;
            return new Instant(global::System.Math.DivRem(t, 10_000_000L, out long r), (int)(r * 100));
        }
        public long getEpochSecond() => seconds;
        public int getNano() => nanos;
        public long toEpochMilli() => checked(seconds * 1000 + nanos / 1_000_000);
        public Instant plusMillis(long m) => ofEpochSecond(seconds, nanos + m * 1_000_000L);
        public Instant plusSeconds(long s) => new Instant(checked(seconds + s), nanos);
        public Instant minusMillis(long m) => plusMillis(-m);
        public Instant minusSeconds(long s) => plusSeconds(-s);
        public Instant plus(Duration d) => ofEpochSecond(checked(seconds + d.getSeconds()), nanos + (long)d.getNano());
        public Instant minus(Duration d) => ofEpochSecond(checked(seconds - d.getSeconds()), nanos - (long)d.getNano());
        public bool isBefore(Instant o) => compareTo(o) < 0;
        public bool isAfter(Instant o) => compareTo(o) > 0;
        public int compareTo(object o) { var i = (Instant)o; int c = seconds.CompareTo(i.seconds); return c != 0 ? c : nanos.CompareTo(i.nanos); }
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Instant i && i.seconds == seconds && i.nanos == nanos;
        public override int hashCode() => ((int)(seconds ^ (seconds >> 32))) + 51 * nanos;
        public override string toString() => java.time.format.DateTimeFormatter.ISO_INSTANT.format(this);
        internal global::System.DateTime __utc() => global::System.DateTime.UnixEpoch.AddTicks(seconds * 10_000_000L + nanos / 100);
    }

    public sealed partial class Duration : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly long seconds; private readonly int nanos;
        private Duration(long seconds, int nanos) { this.seconds = seconds; this.nanos = nanos; }
        public static readonly Duration ZERO = new Duration(0, 0);
        private static Duration of(long s, long n) => new Duration(s + global::System.Math.DivRem(n, 1_000_000_000L, out long r) - (r < 0 ? 1 : 0), (int)(r < 0 ? r + 1_000_000_000L : r));
        public static Duration ofDays(long d) => new Duration(checked(d * 86400), 0);
        public static Duration ofHours(long h) => new Duration(checked(h * 3600), 0);
        public static Duration ofMinutes(long m) => new Duration(checked(m * 60), 0);
        public static Duration ofSeconds(long s) => new Duration(s, 0);
        /// <summary>
        /// m * 1_000_000L wraps for large m, while Java's ofMillis handles every long value.
        /// </summary>
        public static Duration ofMillis(long m) => of(0, m * 1_000_000L);
        public static Duration ofNanos(long n) => of(0, n);
        public static Duration between(Instant a, Instant b) => of(b.getEpochSecond() - a.getEpochSecond(), (long)b.getNano() - a.getNano());
        public long getSeconds() => seconds;
        public int getNano() => nanos;
        public long toMillis() => checked(seconds * 1000 + nanos / 1_000_000);
        public long toSeconds() => seconds;
        public long toMinutes() => seconds / 60;
        public long toHours() => seconds / 3600;
        public long toDays() => seconds / 86400;
        public bool isNegative() => seconds < 0;
        public bool isZero() => seconds == 0 && nanos == 0;
        public Duration plus(Duration d) => of(checked(seconds + d.seconds), (long)nanos + d.nanos);
        public Duration minus(Duration d) => of(checked(seconds - d.seconds), (long)nanos - d.nanos);
        public int compareTo(object o) { var d = (Duration)o; int c = seconds.CompareTo(d.seconds); return c != 0 ? c : nanos.CompareTo(d.nanos); }
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Duration d && d.seconds == seconds && d.nanos == nanos;
        public override int hashCode() => ((int)(seconds ^ (seconds >> 32))) + 51 * nanos;
        public override string toString()
        {
            if (isZero()) return "PT0S";
            // Negative durations with nanos print the stored fields as they are. For example,
            // -1.25 s is held as seconds -2 and nanos 750000000, so the stub gives PT-2.75S, where
            // Java prints PT-1.25S.
            long h = seconds / 3600; int m = (int)(seconds % 3600 / 60); int s = (int)(seconds % 60);
            var sb = new global::System.Text.StringBuilder("PT");
            if (h != 0) sb.Append(h).Append('H');
            if (m != 0) sb.Append(m).Append('M');
            if (s == 0 && nanos == 0 && sb.Length > 2) return sb.ToString();
            sb.Append(s);
            if (nanos > 0) sb.Append('.').Append(nanos.ToString("D9").TrimEnd('0'));
            return sb.Append('S').ToString();
        }
    }

    public partial class DateTimeException : java.lang.RuntimeException
    {
        public DateTimeException(string message) : base(message) { }
        public DateTimeException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}

namespace java.time.temporal
{
    public partial interface TemporalAccessor { }
    public partial interface Temporal : TemporalAccessor { }
}

namespace java.time.format
{
    public partial class DateTimeParseException : java.time.DateTimeException
    {
        private readonly string parsed; private readonly int errorIndex;
        public DateTimeParseException(string message, java.lang.CharSequence parsedData, int errorIndex) : base(message) { parsed = parsedData.toString(); this.errorIndex = errorIndex; }
        public virtual string getParsedString() => parsed;
        public virtual int getErrorIndex() => errorIndex;
    }

    public sealed partial class DateTimeFormatter : java.lang.Object
    {
        private readonly string kind;
        private DateTimeFormatter(string kind) { this.kind = kind; }
        public static readonly DateTimeFormatter ISO_INSTANT = new DateTimeFormatter("ISO_INSTANT");
        public string format(java.time.temporal.TemporalAccessor temporal)
        {
            var sb = new java.lang.StringBuilder();
            formatTo(temporal, sb);
            return sb.toString();
        }
        public void formatTo(java.time.temporal.TemporalAccessor temporal, java.lang.Appendable appendable)
        {
            // Only an Instant is accepted here. The DateTime conversion in __utc limits years to 1
            // through 9999 and throws outside that range. Java's ISO_INSTANT formats any accessor
            // that has instant seconds, and any Instant year.
            if (!(temporal is java.time.Instant i)) throw new java.time.DateTimeException("Unsupported field: InstantSeconds");
            var t = i.__utc();
            string s = t.ToString("yyyy-MM-dd'T'HH:mm:ss", global::System.Globalization.CultureInfo.InvariantCulture);
            int n = i.getNano();
            if (n > 0) s += "." + (n % 1_000_000 == 0 ? (n / 1_000_000).ToString("D3") : n % 1000 == 0 ? (n / 1000).ToString("D6") : n.ToString("D9"));
            appendable.append(java.lang.CharSequence.Cast(s + "Z"));
        }
        public override string toString() => kind == "ISO_INSTANT" ? "ParseCaseSensitive(false)InstantSeconds" : kind;
    }
}
