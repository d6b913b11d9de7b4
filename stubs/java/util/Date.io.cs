// Stand-in for java.util.Date and TimeZone: the minimum the io group's java.text needs until the util group's land.
namespace java.util
{
    public partial class Date : java.lang.Object
    {
        private long fastTime;
        public Date() : this(java.lang.System.currentTimeMillis()) { }
        public Date(long date) { fastTime = date; }
        public virtual long getTime() => fastTime;
        public virtual void setTime(long time) => fastTime = time;
    }

    public abstract partial class TimeZone : java.lang.Object
    {
        public abstract string getID();
        public static TimeZone getDefault() => getTimeZone(global::System.TimeZoneInfo.Local.Id);
        public static TimeZone getTimeZone(string id) => new __TimeZone(id);
        private sealed class __TimeZone : TimeZone
        {
            private readonly string id;
            internal __TimeZone(string id) { this.id = id; }
            public override string getID() => id;
        }
    }
}
