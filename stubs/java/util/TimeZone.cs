// Stand-in for java.util TimeZone and SimpleTimeZone, handing zone rules on to System.TimeZoneInfo.
using Sys = global::System;
using System.Linq;

namespace java.util
{
    public abstract partial class TimeZone : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const int SHORT = 0, LONG = 1;
        static TimeZone defaultZone;
        string id;

        public TimeZone() { }
        public abstract int getOffset(int era, int year, int month, int day, int dayOfWeek, int milliseconds);
        public abstract void setRawOffset(int offsetMillis);
        public abstract int getRawOffset();
        public abstract bool useDaylightTime();
        public abstract bool inDaylightTime(Date date);
        public virtual int getOffset(long date) => getRawOffset() + (inDaylightTime(new Date(date)) ? getDSTSavings() : 0);
        public virtual int getDSTSavings() => useDaylightTime() ? 3600000 : 0;
        public virtual bool observesDaylightTime() => useDaylightTime();
        public virtual string getID() => id;
        public virtual void setID(string id) => this.id = id ?? throw new java.lang.NullPointerException();
        public string getDisplayName() => getDisplayName(false, LONG, Locale.getDefault());
        public string getDisplayName(Locale locale) => getDisplayName(false, LONG, locale);
        public string getDisplayName(bool daylight, int style) => getDisplayName(daylight, style, Locale.getDefault());
        /// <summary>
        /// The locale argument is ignored and names come from System.TimeZoneInfo. An invalid style
        /// is not rejected, while Java throws IllegalArgumentException.
        /// </summary>
        public virtual string getDisplayName(bool daylight, int style, Locale locale)
        {
            if (this is Zone z && !z.fixedOffset)
            {
                var tz = z.info;
                string n = daylight ? tz.DaylightName : tz.StandardName;
                if (style == SHORT && n.Length > 5) return Gmt(getRawOffset() + (daylight ? getDSTSavings() : 0));
                return n;
            }
            return Gmt(getRawOffset() + (daylight ? getDSTSavings() : 0));
        }
        static string Gmt(int off)
        {
            int m = Sys.Math.Abs(off) / 60000;
            return "GMT" + (off < 0 ? "-" : "+") + (m / 60).ToString("00") + ":" + (m % 60).ToString("00");
        }
        public virtual bool hasSameRules(TimeZone other) => other != null && getRawOffset() == other.getRawOffset() && useDaylightTime() == other.useDaylightTime();
        public override object clone() => MemberwiseClone();

        public static TimeZone getTimeZone(string id)
        {
            if (id == null) throw new java.lang.NullPointerException();
            if (id == "UTC" || id == "GMT" || id == "Z") return new SimpleTimeZone(0, id == "Z" ? "UTC" : id);
            if ((id.StartsWith("GMT", Sys.StringComparison.Ordinal) || id.StartsWith("UTC", Sys.StringComparison.Ordinal)) && id.Length > 3 && (id[3] == '+' || id[3] == '-'))
            {
                int? off = ParseOffset(id.Substring(3));
                if (off != null) return new SimpleTimeZone(off.Value, off.Value == 0 ? "GMT" : Gmt(off.Value));
                return new SimpleTimeZone(0, "GMT");
            }
            try { return new Zone(id, Sys.TimeZoneInfo.FindSystemTimeZoneById(id)); }
            catch (Sys.Exception) { return new SimpleTimeZone(0, "GMT"); }
        }
        static int? ParseOffset(string s)
        {
            int sign = s[0] == '-' ? -1 : 1;
            string b = s.Substring(1);
            int h, m = 0;
            if (b.Contains(':')) { var p = b.Split(':'); if (!int.TryParse(p[0], out h) || !int.TryParse(p[1], out m)) return null; }
            else if (b.Length <= 2) { if (!int.TryParse(b, out h)) return null; }
            else if (b.Length == 4) { if (!int.TryParse(b.Substring(0, 2), out h) || !int.TryParse(b.Substring(2), out m)) return null; }
            else return null;
            if (h > 23 || m > 59) return null;
            return sign * (h * 60 + m) * 60000;
        }
        public static TimeZone getDefault()
        {
            if (defaultZone == null)
            {
                var local = Sys.TimeZoneInfo.Local;
                string id = java.lang.System.getProperty("user.timezone");
                defaultZone = !string.IsNullOrEmpty(id) ? getTimeZone(id) : new Zone(local.Id == "Etc/UTC" ? "UTC" : local.Id, local);
            }
            return (TimeZone)defaultZone.clone();
        }
        public static void setDefault(TimeZone zone) => defaultZone = zone;
        /// <summary>
        /// IDs come from the .NET system zone list, which on Windows holds Windows zone names
        /// rather than the IANA IDs that Java returns.
        /// </summary>
        public static string[] getAvailableIDs() => Sys.TimeZoneInfo.GetSystemTimeZones().Select(z => z.Id).ToArray();
        public static string[] getAvailableIDs(int rawOffset) => Sys.TimeZoneInfo.GetSystemTimeZones().Where(z => (int)z.BaseUtcOffset.TotalMilliseconds == rawOffset).Select(z => z.Id).ToArray();

        internal sealed class Zone : TimeZone
        {
            internal readonly Sys.TimeZoneInfo info;
            internal readonly bool fixedOffset;
            int raw;
            internal Zone(string id, Sys.TimeZoneInfo info) { setID(id); this.info = info; raw = (int)info.BaseUtcOffset.TotalMilliseconds; }
            /// <summary>
            /// Instants outside the DateTimeOffset range are clamped to its ends, which Java does
            /// not do.
            /// </summary>
            static Sys.DateTimeOffset At(long ms) => Sys.DateTimeOffset.FromUnixTimeMilliseconds(Sys.Math.Clamp(ms, -62135596800000L, 253402300799999L));
            public override int getOffset(long date) => (int)info.GetUtcOffset(At(date)).TotalMilliseconds;
            /// <summary>
            /// dayOfWeek is unused and no argument is range-checked as in Java. Values that
            /// DateTime rejects throw ArgumentOutOfRangeException instead of
            /// IllegalArgumentException.
            /// </summary>
            public override int getOffset(int era, int year, int month, int day, int dayOfWeek, int milliseconds)
            {
                if (era == 0) year = 1 - year;
                var local = new Sys.DateTime(year, month + 1, day, 0, 0, 0, Sys.DateTimeKind.Unspecified).AddMilliseconds(milliseconds);
                return (int)info.GetUtcOffset(local).TotalMilliseconds;
            }
            /// <summary>
            /// Only getRawOffset sees the new value, because getOffset and inDaylightTime still
            /// read the TimeZoneInfo. In Java, setRawOffset shifts those offsets too.
            /// </summary>
            public override void setRawOffset(int offsetMillis) => raw = offsetMillis;
            public override int getRawOffset() => raw;
            public override bool useDaylightTime() => info.SupportsDaylightSavingTime;
            public override bool inDaylightTime(Date date) => info.IsDaylightSavingTime(At(date.getTime()));
            public override int getDSTSavings()
            {
                if (!info.SupportsDaylightSavingTime) return 0;
                var rule = info.GetAdjustmentRules().LastOrDefault();
                return rule == null ? 3600000 : (int)rule.DaylightDelta.TotalMilliseconds;
            }
            public override bool equals(object o) => o is Zone z && z.getID() == getID() && z.raw == raw;
            public override int hashCode() => java.lang.String.instancehelper_hashCode(getID()) ^ raw;
            public override string toString() => "sun.util.calendar.ZoneInfo[id=\"" + getID() + "\",offset=" + raw + ",dstSavings=" + getDSTSavings() + ",useDaylight=" + (useDaylightTime() ? "true" : "false") + "]";
        }
    }

    // A fixed-offset zone (the daylight rules of the JDK class are not modelled).
    public partial class SimpleTimeZone : TimeZone
    {
        public const int WALL_TIME = 0, STANDARD_TIME = 1, UTC_TIME = 2;
        int raw;
        public SimpleTimeZone(int rawOffset, string id) { raw = rawOffset; setID(id); }
        public override int getOffset(int era, int year, int month, int day, int dayOfWeek, int milliseconds) => raw;
        public override int getOffset(long date) => raw;
        public override void setRawOffset(int offsetMillis) => raw = offsetMillis;
        public override int getRawOffset() => raw;
        public override bool useDaylightTime() => false;
        public override bool inDaylightTime(Date date) => false;
        public override bool equals(object o) => o is SimpleTimeZone z && z.getID() == getID() && z.raw == raw;
        public override int hashCode() => raw;
        public override string toString() => "java.util.SimpleTimeZone[id=" + getID() + ",offset=" + raw + ",dstSavings=0,useDaylight=false]";
    }
}
