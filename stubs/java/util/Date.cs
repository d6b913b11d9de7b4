// Stand-in for java.util.Date: milliseconds since the epoch, with the old local-time accessors through GregorianCalendar.
using Sys = global::System;

namespace java.util
{
    public partial class Date : java.lang.Object, java.lang.Cloneable.__Interface, java.lang.Comparable, java.io.Serializable.__Interface
    {
        long fastTime;
        public Date() : this(java.lang.System.currentTimeMillis()) { }
        public Date(long date) { fastTime = date; }
        /// <summary>
        /// The body is empty, so a Date built this way keeps time 0. Java's Date restores its
        /// millisecond value when it is deserialized.
        /// </summary>
        protected Date(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public Date(int year, int month, int date) : this(year, month, date, 0, 0, 0) { }
        public Date(int year, int month, int date, int hrs, int min) : this(year, month, date, hrs, min, 0) { }
        public Date(int year, int month, int date, int hrs, int min, int sec)
        {
            var c = new GregorianCalendar(year + 1900, month, date, hrs, min, sec);
            fastTime = c.getTimeInMillis();
        }
        public Date(string s) : this(parse(s)) { }

        public virtual long getTime() => fastTime;
        public virtual void setTime(long time) => fastTime = time;
        public virtual bool before(Date when) => fastTime < when.getTime();
        public virtual bool after(Date when) => fastTime > when.getTime();
        public virtual int compareTo(Date other) => fastTime.CompareTo(other.getTime());
        public virtual int compareTo(object o) => compareTo((Date)o);
        int Sys.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Date d && d.getTime() == getTime();
        public override int hashCode() { long t = getTime(); return (int)t ^ (int)(t >> 32); }
        public override object clone() => MemberwiseClone();

        GregorianCalendar Cal() { var c = new GregorianCalendar(); c.setTimeInMillis(getTime()); return c; }
        void Set(int field, int value) { var c = Cal(); c.set(field, value); setTime(c.getTimeInMillis()); }
        public virtual int getYear() => Cal().get(Calendar.YEAR) - 1900;
        public virtual void setYear(int year) => Set(Calendar.YEAR, year + 1900);
        public virtual int getMonth() => Cal().get(Calendar.MONTH);
        public virtual void setMonth(int month) => Set(Calendar.MONTH, month);
        public virtual int getDate() => Cal().get(Calendar.DAY_OF_MONTH);
        public virtual void setDate(int date) => Set(Calendar.DAY_OF_MONTH, date);
        public virtual int getDay() => Cal().get(Calendar.DAY_OF_WEEK) - 1;
        public virtual int getHours() => Cal().get(Calendar.HOUR_OF_DAY);
        public virtual void setHours(int h) => Set(Calendar.HOUR_OF_DAY, h);
        public virtual int getMinutes() => Cal().get(Calendar.MINUTE);
        public virtual void setMinutes(int m) => Set(Calendar.MINUTE, m);
        public virtual int getSeconds() => Cal().get(Calendar.SECOND);
        public virtual void setSeconds(int s) => Set(Calendar.SECOND, s);
        public virtual int getTimezoneOffset() => -TimeZone.getDefault().getOffset(getTime()) / 60000;

        static readonly string[] Days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        public override string toString()
        {
            var c = Cal();
            var tz = c.getTimeZone();
            bool dst = tz.inDaylightTime(this);
            string zone = tz.getID() == "UTC" || tz.getID() == "GMT" ? tz.getID() : tz.getDisplayName(dst, TimeZone.SHORT, Locale.US);
            return Days[c.get(Calendar.DAY_OF_WEEK) - 1] + " " + Months[c.get(Calendar.MONTH)] + " " + c.get(Calendar.DAY_OF_MONTH).ToString("00") + " "
                + c.get(Calendar.HOUR_OF_DAY).ToString("00") + ":" + c.get(Calendar.MINUTE).ToString("00") + ":" + c.get(Calendar.SECOND).ToString("00") + " "
                + zone + " " + c.get(Calendar.YEAR);
        }
        public virtual string toGMTString()
        {
            var d = Sys.DateTimeOffset.FromUnixTimeMilliseconds(getTime()).UtcDateTime;
            return d.Day + " " + Months[d.Month - 1] + " " + d.Year + " " + d.ToString("HH:mm:ss") + " GMT";
        }
        /// <summary>
        /// Returns the toString text. Java formats this in the default locale's medium date-time
        /// style instead, so its output differs from toString.
        /// </summary>
        public virtual string toLocaleString() => toString();

        public static long UTC(int year, int month, int date, int hrs, int min, int sec)
        {
            var c = new GregorianCalendar(TimeZone.getTimeZone("UTC"));
            c.clear(); c.set(year + 1900, month, date, hrs, min, sec);
            return c.getTimeInMillis();
        }
        public static long parse(string s)
        {
            // Accepts whatever DateTimeOffset.TryParse reads with the invariant culture, taking
            // local time when no offset is given. Java's Date.parse uses its own grammar instead.
            // Both throw IllegalArgumentException when nothing parses.
            if (Sys.DateTimeOffset.TryParse(s, Sys.Globalization.CultureInfo.InvariantCulture, Sys.Globalization.DateTimeStyles.AssumeLocal, out var d)) return d.ToUnixTimeMilliseconds();
            throw new java.lang.IllegalArgumentException();
        }
    }
}
