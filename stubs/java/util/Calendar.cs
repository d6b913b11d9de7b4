// Stand-in for java.util Calendar and GregorianCalendar: proleptic Gregorian field arithmetic with Java's lenient resolution.
using Sys = global::System;
using SG = global::System.Globalization;

namespace java.util
{
    public abstract partial class Calendar : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface, java.lang.Comparable
    {
        public const int ERA = 0, YEAR = 1, MONTH = 2, WEEK_OF_YEAR = 3, WEEK_OF_MONTH = 4, DATE = 5, DAY_OF_MONTH = 5, DAY_OF_YEAR = 6,
            DAY_OF_WEEK = 7, DAY_OF_WEEK_IN_MONTH = 8, AM_PM = 9, HOUR = 10, HOUR_OF_DAY = 11, MINUTE = 12, SECOND = 13, MILLISECOND = 14,
            ZONE_OFFSET = 15, DST_OFFSET = 16, FIELD_COUNT = 17;
        public const int SUNDAY = 1, MONDAY = 2, TUESDAY = 3, WEDNESDAY = 4, THURSDAY = 5, FRIDAY = 6, SATURDAY = 7;
        public const int JANUARY = 0, FEBRUARY = 1, MARCH = 2, APRIL = 3, MAY = 4, JUNE = 5, JULY = 6, AUGUST = 7, SEPTEMBER = 8,
            OCTOBER = 9, NOVEMBER = 10, DECEMBER = 11, UNDECIMBER = 12;
        public const int AM = 0, PM = 1;
        public const int ALL_STYLES = 0, SHORT = 1, LONG = 2, NARROW_FORMAT = 4, SHORT_FORMAT = 1, LONG_FORMAT = 2, SHORT_STANDALONE = 32769, LONG_STANDALONE = 32770;
        const long DayMs = 86400000L;

        protected int[] fields = new int[FIELD_COUNT];
        protected bool[] isSet_ = new bool[FIELD_COUNT];
        int[] stamp = new int[FIELD_COUNT];
        int nextStamp = 2;
        protected long time;
        protected bool isTimeSet, areFieldsSet;
        TimeZone zone;
        bool lenient = true;
        int firstDayOfWeek = SUNDAY, minimalDays = 1;

        protected Calendar() : this(TimeZone.getDefault(), Locale.getDefault()) { }
        protected Calendar(TimeZone zone, Locale locale)
        {
            this.zone = zone;
            try
            {
                var c = locale.toCultureInfo();
                if (locale.getCountry().Length > 0 || c.Name.Length > 0)
                {
                    firstDayOfWeek = (int)c.DateTimeFormat.FirstDayOfWeek + 1;
                    minimalDays = c.DateTimeFormat.CalendarWeekRule switch { SG.CalendarWeekRule.FirstFourDayWeek => 4, SG.CalendarWeekRule.FirstFullWeek => 7, _ => 1 };
                }
            }
            catch (Sys.Exception) { }
        }

        /// <summary>
        /// Every getInstance overload returns a GregorianCalendar. Java's factory gives a Buddhist
        /// calendar for a Thai locale and a Japanese imperial calendar for the ja_JP_JP locale.
        /// </summary>
        public static Calendar getInstance() => new GregorianCalendar();
        public static Calendar getInstance(TimeZone zone) => new GregorianCalendar(zone);
        public static Calendar getInstance(Locale locale) => new GregorianCalendar(locale);
        public static Calendar getInstance(TimeZone zone, Locale locale) => new GregorianCalendar(zone, locale);
        public static Locale[] getAvailableLocales() => Locale.getAvailableLocales();

        // ---- civil-day arithmetic (days since 1970-01-01, proleptic Gregorian) ----
        internal static long DaysFromCivil(long y, int m, int d)
        {
            y -= m <= 2 ? 1 : 0;
            long era = (y >= 0 ? y : y - 399) / 400;
            long yoe = y - era * 400;
            long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
            long doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
            return era * 146097 + doe - 719468;
        }
        internal static void CivilFromDays(long z, out long y, out int m, out int d)
        {
            z += 719468;
            long era = (z >= 0 ? z : z - 146096) / 146097;
            long doe = z - era * 146097;
            long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
            y = yoe + era * 400;
            long doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
            long mp = (5 * doy + 2) / 153;
            d = (int)(doy - (153 * mp + 2) / 5 + 1);
            m = (int)(mp < 10 ? mp + 3 : mp - 9);
            if (m <= 2) y++;
        }
        internal static bool Leap(long y) => (y % 4 == 0 && y % 100 != 0) || y % 400 == 0;
        internal static int MonthLength(long y, int m0) => m0 == 1 ? (Leap(y) ? 29 : 28) : (m0 == 3 || m0 == 5 || m0 == 8 || m0 == 10) ? 30 : 31;
        static long FloorDiv(long a, long b) => a >= 0 ? a / b : -((-a + b - 1) / b);
        static int Dow(long days) => (int)(((days + 4) % 7 + 7) % 7) + 1;
        long WeekOneStart(long firstOfPeriod)
        {
            int off = (Dow(firstOfPeriod) - firstDayOfWeek + 7) % 7;
            long start = firstOfPeriod - off;
            return 7 - off >= minimalDays ? start : start + 7;
        }

        protected virtual void computeFields()
        {
            int off = zone.getOffset(time);
            long local = time + off;
            long days = FloorDiv(local, DayMs);
            int ms = (int)(local - days * DayMs);
            CivilFromDays(days, out long y, out int m, out int d);
            fields[ERA] = y > 0 ? 1 : 0;
            fields[YEAR] = (int)(y > 0 ? y : 1 - y);
            fields[MONTH] = m - 1;
            fields[DAY_OF_MONTH] = d;
            fields[DAY_OF_WEEK] = Dow(days);
            fields[DAY_OF_YEAR] = (int)(days - DaysFromCivil(y, 1, 1) + 1);
            long w1 = WeekOneStart(DaysFromCivil(y, 1, 1));
            if (days < w1) fields[WEEK_OF_YEAR] = (int)((days - WeekOneStart(DaysFromCivil(y - 1, 1, 1))) / 7 + 1);
            else if (days >= WeekOneStart(DaysFromCivil(y + 1, 1, 1))) fields[WEEK_OF_YEAR] = 1;
            else fields[WEEK_OF_YEAR] = (int)((days - w1) / 7 + 1);
            fields[WEEK_OF_MONTH] = (int)FloorDiv(days - WeekOneStart(DaysFromCivil(y, m, 1)), 7) + 1;
            fields[DAY_OF_WEEK_IN_MONTH] = (d - 1) / 7 + 1;
            fields[HOUR_OF_DAY] = ms / 3600000;
            fields[AM_PM] = fields[HOUR_OF_DAY] / 12;
            fields[HOUR] = fields[HOUR_OF_DAY] % 12;
            fields[MINUTE] = ms / 60000 % 60;
            fields[SECOND] = ms / 1000 % 60;
            fields[MILLISECOND] = ms % 1000;
            fields[ZONE_OFFSET] = zone.getRawOffset();
            fields[DST_OFFSET] = off - zone.getRawOffset();
            for (int i = 0; i < FIELD_COUNT; i++) { isSet_[i] = true; stamp[i] = 1; }
            areFieldsSet = true;
        }

        int F(int field, int def) => stamp[field] > 0 ? fields[field] : def;
        int Newest(params int[] fs) { int s = 0; foreach (int f in fs) s = Sys.Math.Max(s, stamp[f]); return s; }

        protected virtual void computeTime()
        {
            if (!lenient) Validate();
            long y = F(YEAR, 1970);
            if (stamp[ERA] > 0 && fields[ERA] == 0) y = 1 - y;
            int md = Newest(DAY_OF_MONTH), doy = Newest(DAY_OF_YEAR), wy = Newest(WEEK_OF_YEAR), wm = Newest(WEEK_OF_MONTH), dim = Newest(DAY_OF_WEEK_IN_MONTH), dw = Newest(DAY_OF_WEEK);
            long days;
            int month = F(MONTH, 0);
            y += FloorDiv(month, 12);
            month = (int)(month - FloorDiv(month, 12) * 12);
            int dowTarget = F(DAY_OF_WEEK, firstDayOfWeek);
            int best = Sys.Math.Max(Sys.Math.Max(md, doy), Sys.Math.Max(Sys.Math.Max(wy, wm), Sys.Math.Max(dim, dw)));
            if (best == 0 || best == md && md >= dw) days = DaysFromCivil(y, month + 1, 1) + F(DAY_OF_MONTH, 1) - 1;
            else if (best == doy) days = DaysFromCivil(y, 1, 1) + fields[DAY_OF_YEAR] - 1;
            else if (best == wy || (best == dw && wy > wm && wy > dim))
                days = WeekOneStart(DaysFromCivil(y, 1, 1)) + (long)(F(WEEK_OF_YEAR, 1) - 1) * 7 + (dowTarget - firstDayOfWeek + 7) % 7;
            else if (best == dim || (best == dw && dim > wm))
            {
                long first = DaysFromCivil(y, month + 1, 1);
                int n = F(DAY_OF_WEEK_IN_MONTH, 1);
                if (n > 0) days = first + (dowTarget - Dow(first) + 7) % 7 + (long)(n - 1) * 7;
                else
                {
                    long last = first + MonthLength(y, month) - 1;
                    days = last - (Dow(last) - dowTarget + 7) % 7 + (long)(n + 1) * 7;
                }
            }
            else days = WeekOneStart(DaysFromCivil(y, month + 1, 1)) + (long)(F(WEEK_OF_MONTH, 1) - 1) * 7 + (dowTarget - firstDayOfWeek + 7) % 7;

            long hod = Newest(HOUR_OF_DAY) >= Newest(HOUR, AM_PM) ? F(HOUR_OF_DAY, 0) : F(HOUR, 0) + 12L * F(AM_PM, 0);
            long local = days * DayMs + ((hod * 60 + F(MINUTE, 0)) * 60 + F(SECOND, 0)) * 1000 + F(MILLISECOND, 0);
            int off = stamp[ZONE_OFFSET] > 1 ? fields[ZONE_OFFSET] + F(DST_OFFSET, 0) : zone.getOffset(local - zone.getRawOffset());
            if (stamp[ZONE_OFFSET] <= 1) off = zone.getOffset(local - off);
            time = local - off;
        }
        void Validate()
        {
            for (int f = 0; f < FIELD_COUNT; f++)
            {
                // Non-lenient checking here skips the three week-based fields and both offsets.
                // Java range-checks every field the caller set, and it also rejects sets of fields
                // whose values change when the fields are recomputed from the resolved time.
                if (stamp[f] < 2 || f == ZONE_OFFSET || f == DST_OFFSET || f == WEEK_OF_YEAR || f == WEEK_OF_MONTH || f == DAY_OF_WEEK_IN_MONTH) continue;
                int v = fields[f];
                int max = f == DAY_OF_MONTH ? MonthLength(F(YEAR, 1970), F(MONTH, 0)) : f == DAY_OF_YEAR ? (Leap(F(YEAR, 1970)) ? 366 : 365) : getMaximum(f);
                if (v < getMinimum(f) || v > max) throw new java.lang.IllegalArgumentException(FieldName(f) + ": " + v);
            }
        }
        static readonly string[] Names = { "ERA", "YEAR", "MONTH", "WEEK_OF_YEAR", "WEEK_OF_MONTH", "DAY_OF_MONTH", "DAY_OF_YEAR", "DAY_OF_WEEK", "DAY_OF_WEEK_IN_MONTH", "AM_PM", "HOUR", "HOUR_OF_DAY", "MINUTE", "SECOND", "MILLISECOND", "ZONE_OFFSET", "DST_OFFSET" };
        static string FieldName(int f) => f >= 0 && f < Names.Length ? Names[f] : "Field " + f;

        protected virtual void complete()
        {
            if (!isTimeSet) updateTime();
            if (!areFieldsSet) computeFields();
        }
        void updateTime() { computeTime(); isTimeSet = true; }

        public virtual int get(int field)
        {
            if (field < 0 || field >= FIELD_COUNT) throw new java.lang.ArrayIndexOutOfBoundsException(field);
            complete();
            return fields[field];
        }
        protected int internalGet(int field) => fields[field];
        public virtual void set(int field, int value)
        {
            if (field < 0 || field >= FIELD_COUNT) throw new java.lang.ArrayIndexOutOfBoundsException(field);
            if (!areFieldsSet && isTimeSet) computeFields();
            fields[field] = value;
            isSet_[field] = true;
            stamp[field] = nextStamp++;
            isTimeSet = false;
            areFieldsSet = false;
        }
        public void set(int year, int month, int date) { set(YEAR, year); set(MONTH, month); set(DATE, date); }
        public void set(int year, int month, int date, int hourOfDay, int minute) { set(year, month, date); set(HOUR_OF_DAY, hourOfDay); set(MINUTE, minute); }
        public void set(int year, int month, int date, int hourOfDay, int minute, int second) { set(year, month, date, hourOfDay, minute); set(SECOND, second); }
        public void clear()
        {
            for (int i = 0; i < FIELD_COUNT; i++) { fields[i] = 0; isSet_[i] = false; stamp[i] = 0; }
            isTimeSet = areFieldsSet = false;
        }
        /// <summary>
        /// complete() runs first here, so every other field becomes a computed value before this
        /// one is cleared. Java's clear(int) only resets this field and marks the time and fields
        /// stale, leaving unset fields unset.
        /// </summary>
        public void clear(int field)
        {
            complete();
            fields[field] = 0; isSet_[field] = false; stamp[field] = 0;
            isTimeSet = areFieldsSet = false;
        }
        public bool isSet(int field) => stamp[field] > 0;

        public Date getTime() => new Date(getTimeInMillis());
        public void setTime(Date date) => setTimeInMillis(date.getTime());
        public virtual long getTimeInMillis() { if (!isTimeSet) updateTime(); return time; }
        public virtual void setTimeInMillis(long millis)
        {
            time = millis; isTimeSet = true; areFieldsSet = false;
            computeFields();
        }
        public virtual TimeZone getTimeZone() => zone;
        /// <summary>
        /// The time is fixed in the old zone before the switch, so fields set earlier keep their
        /// instant. Java's setTimeZone only swaps the zone and marks fields stale, so pending
        /// fields are then read in the new zone.
        /// </summary>
        public virtual void setTimeZone(TimeZone value)
        {
            getTimeInMillis();
            zone = value;
            areFieldsSet = false;
            computeFields();
        }
        public virtual void setLenient(bool lenient) => this.lenient = lenient;
        public virtual bool isLenient() => lenient;
        public virtual void setFirstDayOfWeek(int value) { firstDayOfWeek = value; if (isTimeSet) computeFields(); }
        public virtual int getFirstDayOfWeek() => firstDayOfWeek;
        public virtual void setMinimalDaysInFirstWeek(int value) { minimalDays = value; if (isTimeSet) computeFields(); }
        public virtual int getMinimalDaysInFirstWeek() => minimalDays;

        public virtual void add(int field, int amount)
        {
            if (amount == 0) return;
            complete();
            switch (field)
            {
                case ERA: set(ERA, fields[ERA] + amount); break;
                case YEAR:
                case MONTH:
                    {
                        long y = fields[ERA] == 0 ? 1 - fields[YEAR] : fields[YEAR];
                        long m = fields[MONTH] + (field == YEAR ? 12L * amount : amount);
                        y += FloorDiv(m, 12); m -= FloorDiv(m, 12) * 12;
                        int d = Sys.Math.Min(fields[DAY_OF_MONTH], MonthLength(y, (int)m));
                        int h = fields[HOUR_OF_DAY], mi = fields[MINUTE], s = fields[SECOND], ms = fields[MILLISECOND];
                        clear();
                        set(ERA, y > 0 ? 1 : 0); set(YEAR, (int)(y > 0 ? y : 1 - y)); set(MONTH, (int)m); set(DAY_OF_MONTH, d);
                        set(HOUR_OF_DAY, h); set(MINUTE, mi); set(SECOND, s); set(MILLISECOND, ms);
                        complete();
                        break;
                    }
                case WEEK_OF_YEAR: case WEEK_OF_MONTH: case DAY_OF_WEEK_IN_MONTH: AddDays(7L * amount); break;
                case DAY_OF_MONTH: case DAY_OF_YEAR: case DAY_OF_WEEK: AddDays(amount); break;
                case AM_PM: setTimeInMillis(getTimeInMillis() + amount * 12L * 3600000); break;
                case HOUR: case HOUR_OF_DAY: setTimeInMillis(getTimeInMillis() + amount * 3600000L); break;
                case MINUTE: setTimeInMillis(getTimeInMillis() + amount * 60000L); break;
                case SECOND: setTimeInMillis(getTimeInMillis() + amount * 1000L); break;
                case MILLISECOND: setTimeInMillis(getTimeInMillis() + amount); break;
                case ZONE_OFFSET: case DST_OFFSET: throw new java.lang.IllegalArgumentException();
                default: throw new java.lang.IllegalArgumentException();
            }
        }
        void AddDays(long n)
        {
            // keep the wall-clock time
            long y = fields[ERA] == 0 ? 1 - fields[YEAR] : fields[YEAR];
            long days = DaysFromCivil(y, fields[MONTH] + 1, fields[DAY_OF_MONTH]) + n;
            CivilFromDays(days, out long ny, out int nm, out int nd);
            int h = fields[HOUR_OF_DAY], mi = fields[MINUTE], s = fields[SECOND], ms = fields[MILLISECOND];
            clear();
            set(ERA, ny > 0 ? 1 : 0); set(YEAR, (int)(ny > 0 ? ny : 1 - ny)); set(MONTH, nm - 1); set(DAY_OF_MONTH, nd);
            set(HOUR_OF_DAY, h); set(MINUTE, mi); set(SECOND, s); set(MILLISECOND, ms);
            complete();
        }
        public virtual void roll(int field, bool up) => roll(field, up ? 1 : -1);
        public virtual void roll(int field, int amount)
        {
            complete();
            int min = getActualMinimum(field), max = getActualMaximum(field), range = max - min + 1;
            int v = ((fields[field] - min + amount) % range + range) % range + min;
            if (field == MONTH)
            {
                long y = fields[ERA] == 0 ? 1 - fields[YEAR] : fields[YEAR];
                int d = Sys.Math.Min(fields[DAY_OF_MONTH], MonthLength(y, v));
                set(MONTH, v); set(DAY_OF_MONTH, d);
            }
            else if (field == HOUR || field == HOUR_OF_DAY || field == MINUTE || field == SECOND || field == MILLISECOND)
            {
                int h = fields[HOUR_OF_DAY];
                if (field == HOUR) h = fields[AM_PM] * 12 + v;
                else if (field == HOUR_OF_DAY) h = v;
                int mi = field == MINUTE ? v : fields[MINUTE], s = field == SECOND ? v : fields[SECOND], ms = field == MILLISECOND ? v : fields[MILLISECOND];
                set(HOUR_OF_DAY, h); set(MINUTE, mi); set(SECOND, s); set(MILLISECOND, ms);
            }
            else if (field == DAY_OF_WEEK || field == WEEK_OF_YEAR || field == WEEK_OF_MONTH) AddDays((long)(v - fields[field]) * (field == DAY_OF_WEEK ? 1 : 7));
            else set(field, v);
            complete();
        }

        static readonly int[] MinV = { 0, 1, 0, 1, 0, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, -13 * 3600000, 0 };
        static readonly int[] MaxV = { 1, 292278994, 11, 53, 6, 31, 366, 7, 6, 1, 11, 23, 59, 59, 999, 14 * 3600000, 2 * 3600000 };
        static readonly int[] LeastMaxV = { 1, 292269054, 11, 52, 4, 28, 365, 7, 4, 1, 11, 23, 59, 59, 999, 14 * 3600000, 20 * 60000 };
        public virtual int getMinimum(int field) => MinV[field];
        public virtual int getMaximum(int field) => MaxV[field];
        public virtual int getGreatestMinimum(int field) => field == WEEK_OF_MONTH ? 1 : MinV[field];
        public virtual int getLeastMaximum(int field) => LeastMaxV[field];
        public virtual int getActualMinimum(int field) => field == WEEK_OF_MONTH ? (Dow(DaysFromCivil(Y(), get(MONTH) + 1, 1)) == firstDayOfWeek || minimalDays == 1 ? 1 : 0) : MinV[field];
        long Y() { complete(); return fields[ERA] == 0 ? 1 - fields[YEAR] : fields[YEAR]; }
        public virtual int getActualMaximum(int field)
        {
            complete();
            long y = Y();
            switch (field)
            {
                case DAY_OF_MONTH: return MonthLength(y, fields[MONTH]);
                case DAY_OF_YEAR: return Leap(y) ? 366 : 365;
                case DAY_OF_WEEK_IN_MONTH: return (MonthLength(y, fields[MONTH]) - 1) / 7 + 1;
                case WEEK_OF_YEAR:
                    {
                        var c = (Calendar)clone();
                        c.clear(); c.set(ERA, fields[ERA]); c.set(YEAR, fields[YEAR]); c.set(MONTH, DECEMBER); c.set(DAY_OF_MONTH, 31);
                        int w = c.get(WEEK_OF_YEAR);
                        if (w == 1) { c.add(DAY_OF_MONTH, -7); w = c.get(WEEK_OF_YEAR); }
                        return w;
                    }
                case WEEK_OF_MONTH:
                    {
                        var c = (Calendar)clone();
                        c.set(DAY_OF_MONTH, MonthLength(y, fields[MONTH]));
                        return c.get(WEEK_OF_MONTH);
                    }
                default: return MaxV[field];
            }
        }

        public virtual string getDisplayName(int field, int style, Locale locale)
        {
            var f = locale.toCultureInfo().DateTimeFormat;
            // NARROW_FORMAT and the standalone styles fall through to full names here, and ERA is
            // always the English "AD"/"BC". Java returns narrow names for the narrow style and
            // localizes era names.
            bool shortStyle = (style & 3) == SHORT;
            switch (field)
            {
                case MONTH: return shortStyle ? f.AbbreviatedMonthNames[get(MONTH)] : f.MonthNames[get(MONTH)];
                case DAY_OF_WEEK: return shortStyle ? f.AbbreviatedDayNames[get(DAY_OF_WEEK) - 1] : f.DayNames[get(DAY_OF_WEEK) - 1];
                case AM_PM: return get(AM_PM) == AM ? (f.AMDesignator.Length > 0 ? f.AMDesignator : "AM") : (f.PMDesignator.Length > 0 ? f.PMDesignator : "PM");
                case ERA: return get(ERA) == 1 ? "AD" : "BC";
                default: return null;
            }
        }

        public virtual bool before(object when) => when is Calendar c && compareTo(c) < 0;
        public virtual bool after(object when) => when is Calendar c && compareTo(c) > 0;
        public virtual int compareTo(Calendar other) => getTimeInMillis().CompareTo(other.getTimeInMillis());
        public virtual int compareTo(object o) => compareTo((Calendar)o);
        int Sys.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) =>
            o is Calendar c && c.getTimeInMillis() == getTimeInMillis() && c.lenient == lenient && c.firstDayOfWeek == firstDayOfWeek && c.minimalDays == minimalDays && JU.Eq(c.zone, zone);
        /// <summary>
        /// Java's hash also folds in the zone's hashCode shifted left by 7 and joins these parts
        /// with OR. This stub leaves the zone out and XORs the parts, so its values differ from
        /// Java's.
        /// </summary>
        public override int hashCode() { long t = getTimeInMillis(); return (int)t ^ (int)(t >> 32) ^ (lenient ? 1 : 0) ^ (firstDayOfWeek << 1) ^ (minimalDays << 4); }
        public override object clone()
        {
            var c = (Calendar)MemberwiseClone();
            c.fields = (int[])fields.Clone(); c.isSet_ = (bool[])isSet_.Clone(); c.stamp = (int[])stamp.Clone();
            c.zone = (TimeZone)zone.clone();
            return c;
        }
        /// <summary>
        /// Java's toString also lists the week settings and every field value, not just these four
        /// items.
        /// </summary>
        public override string toString() => getClass().getName() + "[time=" + (isTimeSet ? time.ToString() : "?") + ",areFieldsSet=" + (areFieldsSet ? "true" : "false") + ",lenient=" + (lenient ? "true" : "false") + ",zone=" + JU.Str(zone) + "]";
    }

    public partial class GregorianCalendar : Calendar
    {
        public const int BC = 0, AD = 1;
        public GregorianCalendar() : this(TimeZone.getDefault(), Locale.getDefault()) { }
        public GregorianCalendar(TimeZone zone) : this(zone, Locale.getDefault()) { }
        public GregorianCalendar(Locale locale) : this(TimeZone.getDefault(), locale) { }
        public GregorianCalendar(TimeZone zone, Locale locale) : base(zone, locale) { setTimeInMillis(java.lang.System.currentTimeMillis()); }
        public GregorianCalendar(int year, int month, int dayOfMonth) : this(year, month, dayOfMonth, 0, 0, 0, 0) { }
        public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute) : this(year, month, dayOfMonth, hourOfDay, minute, 0, 0) { }
        public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute, int second) : this(year, month, dayOfMonth, hourOfDay, minute, second, 0) { }
        GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute, int second, int millis) : base(TimeZone.getDefault(), Locale.getDefault())
        {
            clear();
            set(YEAR, year); set(MONTH, month); set(DAY_OF_MONTH, dayOfMonth);
            set(HOUR_OF_DAY, hourOfDay); set(MINUTE, minute); set(SECOND, second); set(MILLISECOND, millis);
        }
        /// <summary>
        /// The Gregorian rule applies to every year here, so isLeapYear(1500) is false. Java's
        /// GregorianCalendar uses the Julian every-fourth-year rule before the cutover and returns
        /// true.
        /// </summary>
        public virtual bool isLeapYear(int year) => Leap(year);
    }
}
