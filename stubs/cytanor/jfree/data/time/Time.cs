// Stand-in for the relocated chart library's time periods and time series (cytanor.jfree.data.time): periods computed in the given zone with .NET's calendar.
using System;
using System.Collections.Generic;
using System.Linq;
using cytanor.jfree.data.general;

namespace cytanor.jfree.data.time
{
    internal static class J
    {
        public static long Millis(java.util.Date d) => d.getTime();
        public static java.util.Date Date(long ms) => new java.util.Date(ms);
        public static TimeZoneInfo Zone(java.util.TimeZone tz)
        {
            if (tz == null) return TimeZoneInfo.Local;
            var id = tz.getID();
            try { return id == null ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(id); } catch { return TimeZoneInfo.Utc; }
        }
        public static DateTime Local(long ms, TimeZoneInfo z) => TimeZoneInfo.ConvertTimeFromUtc(DateTimeOffset.FromUnixTimeMilliseconds(ms).UtcDateTime, z);
        public static long Utc(DateTime local, TimeZoneInfo z) => new DateTimeOffset(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), z)).ToUnixTimeMilliseconds();
        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public partial interface TimePeriod : java.lang.Comparable { java.util.Date getStart(); java.util.Date getEnd(); }

    [Serializable]
    public partial class SimpleTimePeriod : java.lang.Object, TimePeriod, java.io.Serializable.__Interface
    {
        private readonly long start, end;
        public SimpleTimePeriod(long start, long end) { if (start > end) throw new java.lang.IllegalArgumentException("Requires start <= end."); this.start = start; this.end = end; }
        public SimpleTimePeriod(java.util.Date start, java.util.Date end) : this(J.Millis(start), J.Millis(end)) { }
        public virtual java.util.Date getStart() => J.Date(start);
        public virtual long getStartMillis() => start;
        public virtual java.util.Date getEnd() => J.Date(end);
        public virtual long getEndMillis() => end;
        public virtual int compareTo(object o)
        {
            var t = (TimePeriod)o;
            long s = J.Millis(t.getStart()), e = J.Millis(t.getEnd()), m1 = start + (end - start) / 2, m2 = s + (e - s) / 2;
            return m1 != m2 ? m1.CompareTo(m2) : (end - start).CompareTo(e - s);
        }
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is TimePeriod t && J.Millis(t.getStart()) == start && J.Millis(t.getEnd()) == end;
        public override int hashCode() => (int)(start ^ end);
    }

    // A regular period: [first, last] milliseconds in a zone; subclasses say how a local date-time maps to a period.
    [Serializable]
    public abstract partial class RegularTimePeriod : java.lang.Object, TimePeriod, MonthConstants, java.io.Serializable.__Interface
    {
        protected long firstMillisecond, lastMillisecond;
        protected TimeZoneInfo zone = TimeZoneInfo.Local;
        protected RegularTimePeriod() { }
        protected void Set(DateTime localStart, DateTime localEndExclusive, TimeZoneInfo z) { zone = z; firstMillisecond = J.Utc(localStart, z); lastMillisecond = J.Utc(localEndExclusive, z) - 1; }
        protected DateTime LocalStart => J.Local(firstMillisecond, zone);
        public abstract RegularTimePeriod previous();
        public abstract RegularTimePeriod next();
        public abstract long getSerialIndex();
        public virtual java.util.Date getStart() => J.Date(firstMillisecond);
        public virtual java.util.Date getEnd() => J.Date(lastMillisecond);
        public virtual long getFirstMillisecond() => firstMillisecond;
        public virtual long getLastMillisecond() => lastMillisecond;
        public virtual long getMiddleMillisecond() => firstMillisecond + (lastMillisecond - firstMillisecond) / 2;
        /// <summary>
        /// Both overloads ignore tz and return the bounds fixed at construction. JFreeChart works
        /// out the period's first and last millisecond in the given zone, so there one Day gives
        /// different bounds for different zones.
        /// </summary>
        public virtual long getFirstMillisecond(java.util.TimeZone tz) => firstMillisecond;
        public virtual long getLastMillisecond(java.util.TimeZone tz) => lastMillisecond;
        /// <summary>
        /// Here periods of any two subclasses are ordered by first millisecond, while in JFreeChart
        /// comparing a period with a RegularTimePeriod of another class gives 0.
        /// </summary>
        public virtual int compareTo(object o) => o is RegularTimePeriod r ? firstMillisecond.CompareTo(r.firstMillisecond) : 1;
        int IComparable.CompareTo(object o) => compareTo(o);
        /// <summary>
        /// Equality needs the same class and the same first millisecond, so the same calendar day
        /// built in two zones gives two unequal Day objects. JFreeChart compares calendar fields
        /// such as day, month and year, which makes them equal.
        /// </summary>
        public override bool equals(object o) => o != null && o.GetType() == GetType() && ((RegularTimePeriod)o).firstMillisecond == firstMillisecond;
        public override int hashCode() => (int)(firstMillisecond ^ (firstMillisecond >> 32)) * 31 + GetType().Name.GetHashCode();
        /// <summary>
        /// Hour, Minute and Second have no toString of their own, so they print their local start
        /// as yyyy-MM-dd HH:mm:ss in square brackets; JFreeChart prints the start as
        /// java.util.Date.toString formats it.
        /// </summary>
        public override string toString() => "[" + LocalStart.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "]";
        protected static TimeZoneInfo Z(java.util.TimeZone tz) => J.Zone(tz);
        protected static DateTime At(java.util.Date d, java.util.TimeZone tz) => J.Local(J.Millis(d), J.Zone(tz));
    }

    public partial interface MonthConstants { }

    [Serializable] public partial class Year : RegularTimePeriod
    {
        public Year() : this(J.Date(J.Now())) { }
        public Year(int year) { Set(new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1), TimeZoneInfo.Local); }
        public Year(java.util.Date time) : this(time, null) { }
        public Year(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Year(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); Set(new DateTime(t.Year, 1, 1), new DateTime(t.Year + 1, 1, 1), Z(zone)); }
        private Year(DateTime s, TimeZoneInfo z) { Set(s, s.AddYears(1), z); }
        public virtual int getYear() => LocalStart.Year;
        public override RegularTimePeriod previous() => new Year(LocalStart.AddYears(-1), zone);
        public override RegularTimePeriod next() => new Year(LocalStart.AddYears(1), zone);
        public override long getSerialIndex() => getYear();
        public override string toString() => getYear().ToString();
    }
    [Serializable] public partial class Quarter : RegularTimePeriod
    {
        public Quarter() : this(J.Date(J.Now())) { }
        /// <summary>
        /// A quarter outside 1 to 4 gives a month outside 1 to 12 (quarter 5 gives month 13), so
        /// DateTime throws ArgumentOutOfRangeException; JFreeChart throws IllegalArgumentException
        /// instead.
        /// </summary>
        public Quarter(int quarter, int year) { Set(new DateTime(year, (quarter - 1) * 3 + 1, 1), new DateTime(year, (quarter - 1) * 3 + 1, 1).AddMonths(3), TimeZoneInfo.Local); }
        public Quarter(java.util.Date time) : this(time, null) { }
        public Quarter(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Quarter(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); var s = new DateTime(t.Year, (t.Month - 1) / 3 * 3 + 1, 1); Set(s, s.AddMonths(3), Z(zone)); }
        private Quarter(DateTime s, TimeZoneInfo z) { Set(s, s.AddMonths(3), z); }
        public virtual int getQuarter() => (LocalStart.Month - 1) / 3 + 1;
        public virtual Year getYear() => new Year(LocalStart.Year);
        public override RegularTimePeriod previous() => new Quarter(LocalStart.AddMonths(-3), zone);
        public override RegularTimePeriod next() => new Quarter(LocalStart.AddMonths(3), zone);
        public override long getSerialIndex() => LocalStart.Year * 4L + getQuarter();
        public override string toString() => "Q" + getQuarter() + "/" + LocalStart.Year;
    }
    [Serializable] public partial class Month : RegularTimePeriod
    {
        public Month() : this(J.Date(J.Now())) { }
        /// <summary>
        /// A month outside 1 to 12 makes DateTime throw ArgumentOutOfRangeException, while
        /// JFreeChart throws IllegalArgumentException.
        /// </summary>
        public Month(int month, int year) { Set(new DateTime(year, month, 1), new DateTime(year, month, 1).AddMonths(1), TimeZoneInfo.Local); }
        public Month(java.util.Date time) : this(time, null) { }
        public Month(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Month(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); var s = new DateTime(t.Year, t.Month, 1); Set(s, s.AddMonths(1), Z(zone)); }
        private Month(DateTime s, TimeZoneInfo z) { Set(s, s.AddMonths(1), z); }
        public virtual int getMonth() => LocalStart.Month;
        public virtual int getYearValue() => LocalStart.Year;
        public virtual Year getYear() => new Year(LocalStart.Year);
        public override RegularTimePeriod previous() => new Month(LocalStart.AddMonths(-1), zone);
        public override RegularTimePeriod next() => new Month(LocalStart.AddMonths(1), zone);
        public override long getSerialIndex() => LocalStart.Year * 12L + LocalStart.Month;
        public override string toString() => System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(getMonth()) + " " + LocalStart.Year;
    }
    [Serializable] public partial class Week : RegularTimePeriod
    {
        public Week() : this(J.Date(J.Now())) { }
        public Week(java.util.Date time) : this(time, null, null) { }
        public Week(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        /// <summary>
        /// The locale is ignored and weeks start on Sunday (1). JFreeChart takes the first day of
        /// the week from a calendar for the given zone and locale, so for a locale whose weeks
        /// start on Monday its week bounds differ.
        /// </summary>
        public Week(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) : this(time, zone, locale, 1) { }
        // firstDayOfWeek as java.util.Calendar numbers it: 1 = Sunday … 7 = Saturday.
        public Week(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale, int firstDayOfWeek)
        {
            var t = At(time, zone).Date;
            int first = ((firstDayOfWeek - 1) % 7 + 7) % 7;
            var s = t.AddDays(-(((int)t.DayOfWeek - first + 7) % 7));
            Set(s, s.AddDays(7), Z(zone));
        }
        private Week(DateTime s, TimeZoneInfo z) { Set(s, s.AddDays(7), z); }
        public virtual int getWeek() => System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(LocalStart.AddDays(3), System.Globalization.CalendarWeekRule.FirstFourDayWeek, LocalStart.DayOfWeek);
        public virtual int getYearValue() => LocalStart.AddDays(3).Year;
        public override RegularTimePeriod previous() => new Week(LocalStart.AddDays(-7), zone);
        public override RegularTimePeriod next() => new Week(LocalStart.AddDays(7), zone);
        public override long getSerialIndex() => getYearValue() * 53L + getWeek();
        public override string toString() => "Week " + getWeek() + ", " + getYearValue();
    }
    [Serializable] public partial class Day : RegularTimePeriod
    {
        public Day() : this(J.Date(J.Now())) { }
        /// <summary>
        /// Any year that DateTime accepts works here. JFreeChart's Day accepts only years 1900 to
        /// 9999 and throws IllegalArgumentException for an invalid day, month or year, where this
        /// stub throws ArgumentOutOfRangeException.
        /// </summary>
        public Day(int day, int month, int year) { var s = new DateTime(year, month, day); Set(s, s.AddDays(1), TimeZoneInfo.Local); }
        public Day(java.util.Date time) : this(time, null) { }
        public Day(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Day(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var s = At(time, zone).Date; Set(s, s.AddDays(1), Z(zone)); }
        private Day(DateTime s, TimeZoneInfo z) { Set(s, s.AddDays(1), z); }
        public virtual int getDayOfMonth() => LocalStart.Day;
        public virtual int getMonth() => LocalStart.Month;
        public virtual int getYear() => LocalStart.Year;
        public override RegularTimePeriod previous() => new Day(LocalStart.AddDays(-1), zone);
        public override RegularTimePeriod next() => new Day(LocalStart.AddDays(1), zone);
        public override long getSerialIndex() => (long)(LocalStart - new DateTime(1899, 12, 30)).TotalDays;
        public override string toString() => LocalStart.ToString("d-MMMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
    }
    [Serializable] public partial class Hour : RegularTimePeriod
    {
        public Hour() : this(J.Date(J.Now())) { }
        public Hour(java.util.Date time) : this(time, null) { }
        public Hour(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Hour(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); var s = new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0); Set(s, s.AddHours(1), Z(zone)); }
        private Hour(DateTime s, TimeZoneInfo z) { Set(s, s.AddHours(1), z); }
        public virtual int getHour() => LocalStart.Hour;
        public override RegularTimePeriod previous() => new Hour(LocalStart.AddHours(-1), zone);
        public override RegularTimePeriod next() => new Hour(LocalStart.AddHours(1), zone);
        public override long getSerialIndex() => (long)(LocalStart - new DateTime(1899, 12, 30)).TotalHours;
    }
    [Serializable] public partial class Minute : RegularTimePeriod
    {
        public Minute() : this(J.Date(J.Now())) { }
        public Minute(java.util.Date time) : this(time, null) { }
        public Minute(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Minute(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); var s = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0); Set(s, s.AddMinutes(1), Z(zone)); }
        private Minute(DateTime s, TimeZoneInfo z) { Set(s, s.AddMinutes(1), z); }
        public virtual int getMinute() => LocalStart.Minute;
        public override RegularTimePeriod previous() => new Minute(LocalStart.AddMinutes(-1), zone);
        public override RegularTimePeriod next() => new Minute(LocalStart.AddMinutes(1), zone);
        public override long getSerialIndex() => (long)(LocalStart - new DateTime(1899, 12, 30)).TotalMinutes;
    }
    [Serializable] public partial class Second : RegularTimePeriod
    {
        public Second() : this(J.Date(J.Now())) { }
        public Second(java.util.Date time) : this(time, null) { }
        public Second(java.util.Date time, java.util.TimeZone zone) : this(time, zone, null) { }
        public Second(java.util.Date time, java.util.TimeZone zone, java.util.Locale locale) { var t = At(time, zone); var s = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second); Set(s, s.AddSeconds(1), Z(zone)); }
        private Second(DateTime s, TimeZoneInfo z) { Set(s, s.AddSeconds(1), z); }
        public virtual int getSecond() => LocalStart.Second;
        public override RegularTimePeriod previous() => new Second(LocalStart.AddSeconds(-1), zone);
        public override RegularTimePeriod next() => new Second(LocalStart.AddSeconds(1), zone);
        public override long getSerialIndex() => (long)(LocalStart - new DateTime(1899, 12, 30)).TotalSeconds;
    }

    [Serializable]
    public partial class TimeSeriesDataItem : java.lang.Object, java.lang.Comparable, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly RegularTimePeriod period; private java.lang.Number value;
        public TimeSeriesDataItem(RegularTimePeriod period, java.lang.Number value) { this.period = period ?? throw new java.lang.IllegalArgumentException("Null 'period' argument."); this.value = value; }
        public TimeSeriesDataItem(RegularTimePeriod period, double value) : this(period, new java.lang.Double(value)) { }
        public virtual RegularTimePeriod getPeriod() => period;
        public virtual java.lang.Number getValue() => value;
        public virtual void setValue(java.lang.Number v) => value = v;
        public virtual int compareTo(object o) => o is TimeSeriesDataItem d ? period.compareTo(d.period) : 1;
        int IComparable.CompareTo(object o) => compareTo(o);
        public virtual object clone() => MemberwiseClone();
    }

    [Serializable]
    public partial class TimeSeries : Series
    {
        protected List<TimeSeriesDataItem> data = new();
        private int maximumItemCount = int.MaxValue;
        public TimeSeries(IComparable name) : base(name) { }
        public TimeSeries(IComparable name, string domain, string range) : base(name) { }
        /// <summary>
        /// The period class is ignored, so one series accepts periods of mixed classes. JFreeChart
        /// remembers the class and throws SeriesException when an item of another class is added.
        /// </summary>
        public TimeSeries(IComparable name, java.lang.Class timePeriodClass) : base(name) { }
        public override int getItemCount() => data.Count;
        public virtual java.util.List getItems() => stubs.host.JavaUtil.NewList(data);
        public virtual int getMaximumItemCount() => maximumItemCount;
        /// <summary>
        /// There is no check for a negative maximum. With one, the loop empties the list and
        /// RemoveAt(0) then throws ArgumentOutOfRangeException, where JFreeChart throws
        /// IllegalArgumentException.
        /// </summary>
        public virtual void setMaximumItemCount(int m) { maximumItemCount = m; while (data.Count > m) data.RemoveAt(0); fireSeriesChanged(); }
        public virtual TimeSeriesDataItem getDataItem(int index) => data[index];
        public virtual TimeSeriesDataItem getDataItem(RegularTimePeriod period) { int i = getIndex(period); return i < 0 ? null : data[i]; }
        public virtual RegularTimePeriod getTimePeriod(int index) => data[index].getPeriod();
        public virtual java.lang.Number getValue(int index) => data[index].getValue();
        public virtual java.lang.Number getValue(RegularTimePeriod period) { int i = getIndex(period); return i < 0 ? null : data[i].getValue(); }
        public virtual int getIndex(RegularTimePeriod period) => data.BinarySearch(new TimeSeriesDataItem(period, null), Comparer<TimeSeriesDataItem>.Create((a, b) => a.compareTo(b)));
        public virtual void add(TimeSeriesDataItem item) => add(item, true);
        public virtual void add(TimeSeriesDataItem item, bool notify)
        {
            // A null item throws NullReferenceException here, while JFreeChart checks for it and
            // throws IllegalArgumentException.
            int i = getIndex(item.getPeriod());
            if (i >= 0) throw new SeriesException("You are attempting to add an observation for the time period " + item.getPeriod() + " but the series already contains an observation for that time period.");
            data.Insert(-i - 1, item);
            if (data.Count > maximumItemCount) data.RemoveAt(0);
            if (notify) fireSeriesChanged();
        }
        public virtual void add(RegularTimePeriod period, double value) => add(new TimeSeriesDataItem(period, value), true);
        public virtual void add(RegularTimePeriod period, java.lang.Number value) => add(new TimeSeriesDataItem(period, value), true);
        public virtual void add(RegularTimePeriod period, java.lang.Number value, bool notify) => add(new TimeSeriesDataItem(period, value), notify);
        public virtual TimeSeriesDataItem addOrUpdate(RegularTimePeriod period, java.lang.Number value)
        {
            int i = getIndex(period);
            if (i < 0) { add(period, value); return null; }
            var old = (TimeSeriesDataItem)data[i].clone(); data[i].setValue(value); fireSeriesChanged(); return old;
        }
        public virtual TimeSeriesDataItem addOrUpdate(RegularTimePeriod period, double value) => addOrUpdate(period, new java.lang.Double(value));
        public virtual void update(RegularTimePeriod period, java.lang.Number value) { int i = getIndex(period); if (i < 0) throw new SeriesException("There is no existing value for the specified 'period'."); data[i].setValue(value); fireSeriesChanged(); }
        public virtual void update(int index, java.lang.Number value) { data[index].setValue(value); fireSeriesChanged(); }
        public virtual void delete(RegularTimePeriod period) { int i = getIndex(period); if (i >= 0) { data.RemoveAt(i); fireSeriesChanged(); } }
        public virtual void clear() { if (data.Count > 0) { data.Clear(); fireSeriesChanged(); } }
        public override object clone() { var c = (TimeSeries)base.clone(); c.data = data.Select(d => (TimeSeriesDataItem)d.clone()).ToList(); return c; }
    }

    public partial class SeriesException : java.lang.RuntimeException { public SeriesException(string message) : base(message) { } }

    public sealed partial class TimePeriodAnchor : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly TimePeriodAnchor START = new("TimePeriodAnchor.START"), MIDDLE = new("TimePeriodAnchor.MIDDLE"), END = new("TimePeriodAnchor.END");
        private readonly string name; private TimePeriodAnchor(string n) { name = n; } public override string toString() => name;
    }

    [Serializable]
    public partial class TimeSeriesCollection : xy.AbstractIntervalXYDataset, xy.IntervalXYDataset, SeriesChangeListener
    {
        private readonly List<TimeSeries> data = new();
        private TimePeriodAnchor xPosition = TimePeriodAnchor.START;
        public TimeSeriesCollection() : this((TimeSeries)null) { }
        /// <summary>
        /// Every zone, locale and first-day-of-week argument of these constructors is ignored, so x
        /// values come from the bounds each period fixed when it was built. JFreeChart keeps a
        /// calendar for the zone and works out each period's milliseconds in it.
        /// </summary>
        public TimeSeriesCollection(java.util.TimeZone zone) : this(null, zone) { }
        public TimeSeriesCollection(TimeSeries series) { if (series != null) addSeries(series); }
        public TimeSeriesCollection(TimeSeries series, java.util.TimeZone zone) : this(series) { }
        public TimeSeriesCollection(TimeSeries series, java.util.TimeZone zone, java.util.Locale locale) : this(series) { }
        public TimeSeriesCollection(TimeSeries series, java.util.TimeZone zone, java.util.Locale locale, int firstDayOfWeek) : this(series) { }
        public virtual TimePeriodAnchor getXPosition() => xPosition; public virtual void setXPosition(TimePeriodAnchor a) { xPosition = a; fireDatasetChanged(); }
        public virtual java.util.List getSeries() => stubs.host.JavaUtil.NewList(data);
        public override int getSeriesCount() => data.Count;
        public virtual TimeSeries getSeries(int series) => series >= 0 && series < data.Count ? data[series] : throw new java.lang.IllegalArgumentException("The 'series' argument is out of bounds (" + series + ").");
        public virtual TimeSeries getSeries(IComparable key) => data.FirstOrDefault(s => java.lang.Object.instancehelper_equals(s.getKey(), key));
        public override IComparable getSeriesKey(int series) => getSeries(series).getKey();
        public virtual void addSeries(TimeSeries series) { data.Add(series ?? throw new java.lang.IllegalArgumentException("Null 'series' argument.")); series.addChangeListener(this); fireDatasetChanged(); }
        public virtual void removeSeries(TimeSeries series) { if (data.Remove(series)) { series.removeChangeListener(this); fireDatasetChanged(); } }
        public virtual void removeSeries(int index) { var s = getSeries(index); removeSeries(s); }
        public virtual void removeAllSeries() { foreach (var s in data) s.removeChangeListener(this); data.Clear(); fireDatasetChanged(); }
        public override int getItemCount(int series) => getSeries(series).getItemCount();
        private long X(RegularTimePeriod p) => xPosition == TimePeriodAnchor.START ? p.getFirstMillisecond() : xPosition == TimePeriodAnchor.MIDDLE ? p.getMiddleMillisecond() : p.getLastMillisecond();
        public override java.lang.Number getX(int series, int item) => new java.lang.Long(X(data[series].getTimePeriod(item)));
        public override double getXValue(int series, int item) => X(data[series].getTimePeriod(item));
        public override java.lang.Number getY(int series, int item) => data[series].getValue(item);
        public override java.lang.Number getStartX(int s, int i) => new java.lang.Long(data[s].getTimePeriod(i).getFirstMillisecond());
        public override java.lang.Number getEndX(int s, int i) => new java.lang.Long(data[s].getTimePeriod(i).getLastMillisecond());
        public override java.lang.Number getStartY(int s, int i) => getY(s, i);
        public override java.lang.Number getEndY(int s, int i) => getY(s, i);
        public virtual void seriesChanged(SeriesChangeEvent e) => fireDatasetChanged();
    }

    [Serializable]
    public partial class TimeTableXYDataset : xy.AbstractIntervalXYDataset, xy.TableXYDataset, xy.IntervalXYDataset
    {
        private readonly DefaultKeyedValues2D values = new(true);
        private TimePeriodAnchor xPosition = TimePeriodAnchor.START;
        public TimeTableXYDataset() { }
        public TimeTableXYDataset(java.util.TimeZone zone) { }
        public TimeTableXYDataset(java.util.TimeZone zone, java.util.Locale locale) { }
        public virtual TimePeriodAnchor getXPosition() => xPosition; public virtual void setXPosition(TimePeriodAnchor a) { xPosition = a; fireDatasetChanged(); }
        public virtual void add(TimePeriod period, double y, IComparable seriesName) => add(period, new java.lang.Double(y), seriesName, true);
        public virtual void add(TimePeriod period, java.lang.Number y, IComparable seriesName, bool notify) { values.addValue(y, period, seriesName); if (notify) fireDatasetChanged(); }
        public virtual void remove(TimePeriod period, IComparable seriesName) => remove(period, seriesName, true);
        public virtual void remove(TimePeriod period, IComparable seriesName, bool notify) { values.removeValue(period, seriesName); if (notify) fireDatasetChanged(); }
        public virtual void clear() { if (values.getRowCount() > 0) { values.clear(); fireDatasetChanged(); } }
        public virtual TimePeriod getTimePeriod(int item) => (TimePeriod)values.getRowKey(item);
        public virtual int getItemCount() => values.getRowCount();
        public override int getItemCount(int series) => getItemCount();
        public override int getSeriesCount() => values.getColumnCount();
        public override IComparable getSeriesKey(int series) => values.getColumnKey(series);
        private long X(TimePeriod p)
        {
            long s = J.Millis(p.getStart()), e = J.Millis(p.getEnd());
            return xPosition == TimePeriodAnchor.START ? s : xPosition == TimePeriodAnchor.MIDDLE ? s + (e - s) / 2 : e;
        }
        public override java.lang.Number getX(int series, int item) => new java.lang.Long(X(getTimePeriod(item)));
        public override double getXValue(int series, int item) => X(getTimePeriod(item));
        public override java.lang.Number getY(int series, int item) => values.getValue(item, series);
        public override java.lang.Number getStartX(int s, int i) => new java.lang.Long(J.Millis(getTimePeriod(i).getStart()));
        public override java.lang.Number getEndX(int s, int i) => new java.lang.Long(J.Millis(getTimePeriod(i).getEnd()));
        public override java.lang.Number getStartY(int s, int i) => getY(s, i);
        public override java.lang.Number getEndY(int s, int i) => getY(s, i);
    }
}
