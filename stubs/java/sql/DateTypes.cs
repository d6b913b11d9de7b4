// Stand-in for java.sql.Date, java.sql.Time and java.sql.Timestamp (java.util.Date millis in the local time zone).
using DateTimeOffset = global::System.DateTimeOffset;
using TimeZoneInfo = global::System.TimeZoneInfo;

namespace java.sql
{
    internal static class LocalTime
    {
        internal static global::System.DateTime ToLocal(long millis) =>
            TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(millis), TimeZoneInfo.Local).DateTime;

        internal static long ToMillis(int year, int month0, int day, int hour, int minute, int second)
        {
            var local = new global::System.DateTime(year, 1, 1, 0, 0, 0, global::System.DateTimeKind.Unspecified)
                .AddMonths(month0).AddDays(day - 1).AddHours(hour).AddMinutes(minute).AddSeconds(second);
            return new DateTimeOffset(local, TimeZoneInfo.Local.GetUtcOffset(local)).ToUnixTimeMilliseconds();
        }

        internal static int Int(string s, int from, int to)
        {
            if (to <= from || to - from > 9) throw new java.lang.IllegalArgumentException();
            int v = 0;
            for (int i = from; i < to; i++)
            {
                char c = s[i];
                if (c < '0' || c > '9') throw new java.lang.IllegalArgumentException();
                v = v * 10 + (c - '0');
            }
            return v;
        }

        internal static string Two(int v) => v < 10 ? "0" + v : v.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
    }

    public partial class Date : java.util.Date
    {
        public Date(long date) : base(date) { }
        public Date(int year, int month, int day) : base(LocalTime.ToMillis(year + 1900, month, day, 0, 0, 0)) { }

        public static Date valueOf(string s)
        {
            if (s == null) throw new java.lang.IllegalArgumentException();
            int d1 = s.IndexOf('-'), d2 = d1 < 0 ? -1 : s.IndexOf('-', d1 + 1);
            if (d1 != 4 || d2 < 0) throw new java.lang.IllegalArgumentException();
            int month = LocalTime.Int(s, d1 + 1, d2), day = LocalTime.Int(s, d2 + 1, s.Length);
            if (d2 - d1 - 1 > 2 || s.Length - d2 - 1 > 2 || month < 1 || month > 12 || day < 1 || day > 31)
                throw new java.lang.IllegalArgumentException();
            return new Date(LocalTime.Int(s, 0, 4) - 1900, month - 1, day);
        }

        public override string toString()
        {
            var d = LocalTime.ToLocal(getTime());
            return d.Year.ToString("D4", global::System.Globalization.CultureInfo.InvariantCulture) + "-" + LocalTime.Two(d.Month) + "-" + LocalTime.Two(d.Day);
        }
    }

    public partial class Time : java.util.Date
    {
        public Time(long time) : base(time) { }
        public Time(int hour, int minute, int second) : base(LocalTime.ToMillis(1970, 0, 1, hour, minute, second)) { }

        public static Time valueOf(string s)
        {
            if (s == null) throw new java.lang.IllegalArgumentException();
            int c1 = s.IndexOf(':'), c2 = c1 < 0 ? -1 : s.IndexOf(':', c1 + 1);
            if (c1 < 0 || c2 < 0) throw new java.lang.IllegalArgumentException();
            return new Time(LocalTime.Int(s, 0, c1), LocalTime.Int(s, c1 + 1, c2), LocalTime.Int(s, c2 + 1, s.Length));
        }

        public override string toString()
        {
            var d = LocalTime.ToLocal(getTime());
            return LocalTime.Two(d.Hour) + ":" + LocalTime.Two(d.Minute) + ":" + LocalTime.Two(d.Second);
        }
    }

    public partial class Timestamp : java.util.Date
    {
        private int nanos;
        private long WholeMillis => base.getTime();

        public Timestamp(long time) : base((time / 1000) * 1000)
        {
            nanos = (int)((time % 1000) * 1000000);
            if (nanos < 0)
            {
                nanos += 1000000000;
                base.setTime(((time / 1000) - 1) * 1000);
            }
        }

        public Timestamp(int year, int month, int date, int hour, int minute, int second, int nano)
            : base(LocalTime.ToMillis(year + 1900, month, date, hour, minute, second))
        {
            if (nano < 0 || nano > 999999999) throw new java.lang.IllegalArgumentException("nanos > 999999999 or < 0");
            nanos = nano;
        }

        public override long getTime() => base.getTime() + nanos / 1000000;

        public override void setTime(long time)
        {
            base.setTime((time / 1000) * 1000);
            nanos = (int)((time % 1000) * 1000000);
            if (nanos < 0)
            {
                nanos += 1000000000;
                base.setTime(((time / 1000) - 1) * 1000);
            }
        }

        public virtual int getNanos() => nanos;

        public virtual void setNanos(int n)
        {
            if (n > 999999999 || n < 0) throw new java.lang.IllegalArgumentException("nanos > 999999999 or < 0");
            nanos = n;
        }

        /// <summary>
        /// Year, month and day here accept any count of digits up to nine, so a five-digit year
        /// passes, whereas Java requires a four-digit year and one or two digits each for month and
        /// day and throws IllegalArgumentException otherwise.
        /// </summary>
        public static Timestamp valueOf(string s)
        {
            if (s == null) throw new java.lang.IllegalArgumentException("null string");
            s = s.Trim();
            int space = s.IndexOf(' ');
            if (space < 0) throw new java.lang.IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
            string datePart = s.Substring(0, space), timePart = s.Substring(space + 1);
            int d1 = datePart.IndexOf('-'), d2 = d1 < 0 ? -1 : datePart.IndexOf('-', d1 + 1);
            int c1 = timePart.IndexOf(':'), c2 = c1 < 0 ? -1 : timePart.IndexOf(':', c1 + 1);
            int dot = c2 < 0 ? -1 : timePart.IndexOf('.', c2 + 1);
            if (d1 < 0 || d2 < 0 || c1 < 0 || c2 < 0)
                throw new java.lang.IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
            int year = LocalTime.Int(datePart, 0, d1), month = LocalTime.Int(datePart, d1 + 1, d2), day = LocalTime.Int(datePart, d2 + 1, datePart.Length);
            int hour = LocalTime.Int(timePart, 0, c1), minute = LocalTime.Int(timePart, c1 + 1, c2);
            int second = LocalTime.Int(timePart, c2 + 1, dot < 0 ? timePart.Length : dot);
            int nano = 0;
            if (dot >= 0)
            {
                string frac = timePart.Substring(dot + 1);
                if (frac.Length == 0 || frac.Length > 9) throw new java.lang.IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
                nano = LocalTime.Int(frac.PadRight(9, '0'), 0, 9);
            }
            if (month < 1 || month > 12 || day < 1 || day > 31)
                throw new java.lang.IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
            return new Timestamp(year - 1900, month - 1, day, hour, minute, second, nano);
        }

        public override string toString()
        {
            var d = LocalTime.ToLocal(base.getTime());
            string frac = nanos == 0 ? "0" : nanos.ToString("D9", global::System.Globalization.CultureInfo.InvariantCulture).TrimEnd('0');
            return d.Year.ToString("D4", global::System.Globalization.CultureInfo.InvariantCulture) + "-" + LocalTime.Two(d.Month) + "-" + LocalTime.Two(d.Day) + " "
                + LocalTime.Two(d.Hour) + ":" + LocalTime.Two(d.Minute) + ":" + LocalTime.Two(d.Second) + "." + frac;
        }

        public virtual bool equals(Timestamp ts) => ts != null && base.getTime() == ts.WholeMillis && nanos == ts.nanos;
        public override bool equals(object ts) => ts is Timestamp t && equals(t);
        public override int hashCode() => base.hashCode();

        public virtual bool before(Timestamp ts) => compareTo(ts) < 0;
        public virtual bool after(Timestamp ts) => compareTo(ts) > 0;

        public virtual int compareTo(Timestamp ts)
        {
            int c = base.getTime().CompareTo(ts.WholeMillis);
            return c != 0 ? c : nanos.CompareTo(ts.nanos);
        }

    }
}
