// Stand-in for java.text.DateFormat, SimpleDateFormat (Java pattern letters) and DateFormatSymbols, over System.Globalization and TimeZoneInfo.
using CI = global::System.Globalization.CultureInfo;

namespace java.text
{
    public partial class DateFormatSymbols : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Eras stay BC and AD for every locale, unlike Java, which localizes them.
        /// </summary>
        private string[] eras = { "BC", "AD" }, months, shortMonths, weekdays, shortWeekdays, ampms;
        public DateFormatSymbols() : this(java.util.Locale.getDefault()) { }
        public DateFormatSymbols(java.util.Locale locale)
        {
            var c = JText.culture(locale);
            var f = c.Equals(CI.InvariantCulture) ? CI.GetCultureInfo("en-US").DateTimeFormat : c.DateTimeFormat;
            months = (string[])f.MonthGenitiveNames.Clone();
            if (months[0].Length == 0 || c.TwoLetterISOLanguageName == "en") months = (string[])f.MonthNames.Clone();
            shortMonths = (string[])f.AbbreviatedMonthNames.Clone();
            weekdays = new string[8]; shortWeekdays = new string[8];
            weekdays[0] = shortWeekdays[0] = "";
            for (int i = 0; i < 7; i++) { weekdays[i + 1] = f.DayNames[i]; shortWeekdays[i + 1] = f.AbbreviatedDayNames[i]; }
            ampms = new[] { f.AMDesignator.Length > 0 ? f.AMDesignator : "AM", f.PMDesignator.Length > 0 ? f.PMDesignator : "PM" };
        }
        public static DateFormatSymbols getInstance() => new DateFormatSymbols();
        public static DateFormatSymbols getInstance(java.util.Locale l) => new DateFormatSymbols(l);
        public virtual string[] getEras() => (string[])eras.Clone(); public virtual void setEras(string[] v) => eras = (string[])v.Clone();
        public virtual string[] getMonths() => (string[])months.Clone(); public virtual void setMonths(string[] v) => months = (string[])v.Clone();
        public virtual string[] getShortMonths() => (string[])shortMonths.Clone(); public virtual void setShortMonths(string[] v) => shortMonths = (string[])v.Clone();
        public virtual string[] getWeekdays() => (string[])weekdays.Clone(); public virtual void setWeekdays(string[] v) => weekdays = (string[])v.Clone();
        public virtual string[] getShortWeekdays() => (string[])shortWeekdays.Clone(); public virtual void setShortWeekdays(string[] v) => shortWeekdays = (string[])v.Clone();
        public virtual string[] getAmPmStrings() => (string[])ampms.Clone(); public virtual void setAmPmStrings(string[] v) => ampms = (string[])v.Clone();
        public override object clone() => MemberwiseClone();
    }

    public abstract partial class DateFormat : Format
    {
        public const int FULL = 0, LONG = 1, MEDIUM = 2, SHORT = 3, DEFAULT = MEDIUM;
        public const int ERA_FIELD = 0, YEAR_FIELD = 1, MONTH_FIELD = 2, DATE_FIELD = 3, HOUR_OF_DAY1_FIELD = 4, HOUR_OF_DAY0_FIELD = 5, MINUTE_FIELD = 6,
            SECOND_FIELD = 7, MILLISECOND_FIELD = 8, DAY_OF_WEEK_FIELD = 9, DAY_OF_YEAR_FIELD = 10, DAY_OF_WEEK_IN_MONTH_FIELD = 11, WEEK_OF_YEAR_FIELD = 12,
            WEEK_OF_MONTH_FIELD = 13, AM_PM_FIELD = 14, HOUR1_FIELD = 15, HOUR0_FIELD = 16, TIMEZONE_FIELD = 17;
        protected NumberFormat numberFormat;
        private protected java.util.TimeZone zone = java.util.TimeZone.getDefault();
        private protected bool lenient = true;

        protected java.util.Calendar calendar;
        protected DateFormat() { }
        protected DateFormat(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual java.util.Calendar getCalendar() => calendar;
        public virtual void setCalendar(java.util.Calendar newCalendar) { calendar = newCalendar; if (newCalendar != null) zone = newCalendar.getTimeZone(); }
        public sealed override java.lang.StringBuffer format(object obj, java.lang.StringBuffer toAppendTo, FieldPosition fieldPosition)
        {
            if (obj is java.util.Date d) return format(d, toAppendTo, fieldPosition);
            if (obj is java.lang.Number n) return format(new java.util.Date(n.longValue()), toAppendTo, fieldPosition);
            if (obj is long l) return format(new java.util.Date(l), toAppendTo, fieldPosition);
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
        }
        public abstract java.lang.StringBuffer format(java.util.Date date, java.lang.StringBuffer toAppendTo, FieldPosition fieldPosition);
        public string format(java.util.Date date) => format(date, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.util.Date parse(string source, ParsePosition pos);
        public virtual java.util.Date parse(string source)
        {
            var pos = new ParsePosition(0);
            var r = parse(source, pos);
            if (pos.getIndex() == 0) throw new ParseException("Unparseable date: \"" + source + "\"", pos.getErrorIndex());
            return r;
        }
        public override object parseObject(string source, ParsePosition pos) => parse(source, pos);
        public virtual void setTimeZone(java.util.TimeZone zone) { this.zone = zone; calendar?.setTimeZone(zone); }
        public virtual java.util.TimeZone getTimeZone() => zone;
        public virtual void setLenient(bool lenient) => this.lenient = lenient;
        public virtual bool isLenient() => lenient;
        public virtual void setNumberFormat(NumberFormat nf) => numberFormat = nf;
        public virtual NumberFormat getNumberFormat() => numberFormat;

        public static DateFormat getInstance() => getDateTimeInstance(SHORT, SHORT);
        public static DateFormat getDateInstance() => getDateInstance(DEFAULT);
        public static DateFormat getDateInstance(int style) => getDateInstance(style, java.util.Locale.getDefault());
        public static DateFormat getDateInstance(int style, java.util.Locale l) => new SimpleDateFormat(datePattern(style, l), l);
        public static DateFormat getTimeInstance() => getTimeInstance(DEFAULT);
        public static DateFormat getTimeInstance(int style) => getTimeInstance(style, java.util.Locale.getDefault());
        public static DateFormat getTimeInstance(int style, java.util.Locale l) => new SimpleDateFormat(timePattern(style, l), l);
        public static DateFormat getDateTimeInstance() => getDateTimeInstance(DEFAULT, DEFAULT);
        public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle) => getDateTimeInstance(dateStyle, timeStyle, java.util.Locale.getDefault());
        public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle, java.util.Locale l) => new SimpleDateFormat(datePattern(dateStyle, l) + " " + timePattern(timeStyle, l), l);
        public static java.util.Locale[] getAvailableLocales() => NumberFormat.getAvailableLocales();

        private static bool isUS(java.util.Locale l) => l == null || l.getLanguage() == "en" && (l.getCountry() == "US" || l.getCountry() == "") || l.getLanguage() == "";
        /// <summary>
        /// Styles for locales other than US English come from .NET culture patterns turned into
        /// Java letters by fromNet, so they can differ from the patterns Java gives for the same
        /// locale.
        /// </summary>
        internal static string datePattern(int style, java.util.Locale l)
        {
            if (style < FULL || style > SHORT) throw new java.lang.IllegalArgumentException("Illegal date style " + style);
            if (isUS(l)) return style switch { FULL => "EEEE, MMMM d, yyyy", LONG => "MMMM d, yyyy", MEDIUM => "MMM d, yyyy", _ => "M/d/yy" };
            var f = JText.culture(l).DateTimeFormat;
            return style switch
            {
                FULL => fromNet(f.LongDatePattern),
                LONG => fromNet(f.LongDatePattern.Replace("dddd, ", "").Replace("dddd ", "").Replace(", dddd", "")),
                MEDIUM => fromNet(f.ShortDatePattern).Replace("yy", "yyyy").Replace("yyyyyyyy", "yyyy"),
                _ => fromNet(f.ShortDatePattern).Replace("yyyy", "yy")
            };
        }
        internal static string timePattern(int style, java.util.Locale l)
        {
            if (style < FULL || style > SHORT) throw new java.lang.IllegalArgumentException("Illegal time style " + style);
            if (isUS(l)) return style switch { FULL => "h:mm:ss a zzzz", LONG => "h:mm:ss a z", MEDIUM => "h:mm:ss a", _ => "h:mm a" };
            var f = JText.culture(l).DateTimeFormat;
            return style switch
            {
                FULL => fromNet(f.LongTimePattern) + " zzzz",
                LONG => fromNet(f.LongTimePattern) + " z",
                MEDIUM => fromNet(f.LongTimePattern),
                _ => fromNet(f.ShortTimePattern)
            };
        }
        // Turns a .NET date pattern into a Java one.
        internal static string fromNet(string p)
        {
            var sb = new global::System.Text.StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                int n = 1; while (i + n < p.Length && p[i + n] == c) n++;
                switch (c)
                {
                    case 'd': sb.Append(n >= 4 ? "EEEE" : n == 3 ? "EEE" : new string('d', n)); break;
                    case 't': sb.Append('a'); break;
                    case 'f': case 'F': sb.Append(new string('S', n)); break;
                    case 'g': sb.Append('G'); break;
                    case 'K': sb.Append("XXX"); break;
                    case 'z': sb.Append(n >= 3 ? "XXX" : "X"); break;
                    case '\'': case '"':
                        int e = p.IndexOf(c, i + 1); if (e < 0) e = p.Length;
                        sb.Append('\'').Append(p.Substring(i + 1, e - i - 1).Replace("'", "''")).Append('\''); i = e; continue;
                    case '\\': if (i + 1 < p.Length) { sb.Append('\'').Append(p[i + 1]).Append('\''); i++; } continue;
                    default:
                        if (char.IsAsciiLetter(c) && "yMHhms".IndexOf(c) < 0) sb.Append('\'').Append(new string(c, n)).Append('\'');
                        else sb.Append(new string(c, n));
                        break;
                }
                i += n - 1;
            }
            return sb.ToString();
        }
        public override object clone() => MemberwiseClone();
    }

    public partial class SimpleDateFormat : DateFormat
    {
        private string pattern;
        private DateFormatSymbols symbols;
        private readonly java.util.Locale locale;
        private readonly CI culture;
        private int defaultCenturyStartYear;
        private java.util.Date defaultCenturyStart;

        public SimpleDateFormat() : this(datePattern(SHORT, java.util.Locale.getDefault()) + " " + timePattern(SHORT, java.util.Locale.getDefault())) { }
        public SimpleDateFormat(string pattern) : this(pattern, java.util.Locale.getDefault()) { }
        public SimpleDateFormat(string pattern, java.util.Locale locale)
        {
            if (pattern == null || locale == null) throw new java.lang.NullPointerException();
            this.locale = locale;
            culture = JText.culture(locale);
            symbols = new DateFormatSymbols(locale);
            // The calendar is built here but formatting and parsing never read it; dates are
            // always proleptic Gregorian, unlike Java, which switches to the Julian calendar
            // before the Gregorian cutover.
            calendar = java.util.Calendar.getInstance(zone, locale);
            numberFormat = NumberFormat.getIntegerInstance(locale);
            numberFormat.setGroupingUsed(false);
            applyPattern(pattern);
            var start = global::System.DateTime.Now.AddYears(-80);
            defaultCenturyStartYear = start.Year;
            defaultCenturyStart = new java.util.Date(new global::System.DateTimeOffset(start).ToUnixTimeMilliseconds());
        }
        public SimpleDateFormat(string pattern, DateFormatSymbols symbols) : this(pattern, java.util.Locale.getDefault()) { this.symbols = (DateFormatSymbols)symbols.clone(); }

        public virtual void applyPattern(string pattern)
        {
            bool q = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'') q = !q;
                else if (!q && char.IsAsciiLetter(c) && "GyYMLwWDdFEuaHkKhmsSzZX".IndexOf(c) < 0) throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
            }
            if (q) throw new java.lang.IllegalArgumentException("Unterminated quote");
            this.pattern = pattern;
        }
        public virtual void applyLocalizedPattern(string pattern) => applyPattern(pattern);
        public virtual string toPattern() => pattern;
        public virtual string toLocalizedPattern() => pattern;
        public virtual DateFormatSymbols getDateFormatSymbols() => (DateFormatSymbols)symbols.clone();
        public virtual void setDateFormatSymbols(DateFormatSymbols s) => symbols = (DateFormatSymbols)s.clone();
        public virtual void set2DigitYearStart(java.util.Date startDate)
        {
            defaultCenturyStart = startDate;
            defaultCenturyStartYear = global::System.TimeZoneInfo.ConvertTime(global::System.DateTimeOffset.FromUnixTimeMilliseconds(startDate.getTime()), JText.zone(zone)).Year;
        }
        public virtual java.util.Date get2DigitYearStart() => defaultCenturyStart;

        /// <summary>
        /// Digits are always invariant ASCII and the numberFormat field is never used, unlike Java,
        /// which formats each number through it.
        /// </summary>
        private static string pad(long v, int n) => v < 0 ? "-" + (-v).ToString(CI.InvariantCulture).PadLeft(n, '0') : v.ToString(CI.InvariantCulture).PadLeft(n, '0');

        public override java.lang.StringBuffer format(java.util.Date date, java.lang.StringBuffer toAppendTo, FieldPosition pos)
        {
            var tz = JText.zone(zone);
            // FromUnixTimeMilliseconds throws ArgumentOutOfRangeException for instants outside
            // years 1 to 9999, unlike Java, which formats them; so the BC era of case G is never
            // reached.
            var t = global::System.TimeZoneInfo.ConvertTime(global::System.DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()), tz);
            var cal = culture.Calendar is global::System.Globalization.GregorianCalendar ? culture.Calendar : new global::System.Globalization.GregorianCalendar();
            var sb = new global::System.Text.StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { sb.Append('\''); i++; continue; }
                    int e = i + 1;
                    for (; e < pattern.Length; e++)
                    {
                        if (pattern[e] == '\'') { if (e + 1 < pattern.Length && pattern[e + 1] == '\'') { sb.Append('\''); e++; continue; } break; }
                        sb.Append(pattern[e]);
                    }
                    i = e; continue;
                }
                if (!char.IsAsciiLetter(c)) { sb.Append(c); continue; }
                int n = 1; while (i + n < pattern.Length && pattern[i + n] == c) n++;
                i += n - 1;
                int begin = sb.Length;
                switch (c)
                {
                    case 'G': sb.Append(symbols.getEras()[t.Year > 0 ? 1 : 0]); break;
                    case 'y': case 'Y':
                        {
                            // Y is always the ISO-8601 week-based year, unlike Java, which uses
                            // the locale's first day of week and minimal days in the first week.
                            int y = c == 'Y' ? global::System.Globalization.ISOWeek.GetYear(t.DateTime) : t.Year;
                            sb.Append(n == 2 ? pad(y % 100, 2) : pad(y, n));
                            break;
                        }
                    // L prints the same names as M, unlike Java, where L gives standalone month
                    // names.
                    case 'M': case 'L':
                        if (n >= 4) sb.Append(symbols.getMonths()[t.Month - 1]);
                        else if (n == 3) sb.Append(symbols.getShortMonths()[t.Month - 1]);
                        else sb.Append(pad(t.Month, n));
                        break;
                    case 'd': sb.Append(pad(t.Day, n)); break;
                    case 'D': sb.Append(pad(t.DayOfYear, n)); break;
                    case 'F': sb.Append(pad((t.Day - 1) / 7 + 1, n)); break;
                    // Week numbers use CalendarWeekRule.FirstDay for every locale, unlike Java,
                    // which follows the locale's minimal days in the first week, so results can
                    // differ where that minimum is above one.
                    case 'w': sb.Append(pad(cal.GetWeekOfYear(t.DateTime, global::System.Globalization.CalendarWeekRule.FirstDay, culture.DateTimeFormat.FirstDayOfWeek), n)); break;
                    case 'W':
                        {
                            var first = new global::System.DateTime(t.Year, t.Month, 1);
                            int offset = ((int)first.DayOfWeek - (int)culture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
                            sb.Append(pad((t.Day + offset - 1) / 7 + 1, n));
                            break;
                        }
                    case 'E': sb.Append(n >= 4 ? symbols.getWeekdays()[(int)t.DayOfWeek + 1] : symbols.getShortWeekdays()[(int)t.DayOfWeek + 1]); break;
                    case 'u': sb.Append(pad(t.DayOfWeek == global::System.DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek, n)); break;
                    case 'a': sb.Append(symbols.getAmPmStrings()[t.Hour < 12 ? 0 : 1]); break;
                    case 'H': sb.Append(pad(t.Hour, n)); break;
                    case 'k': sb.Append(pad(t.Hour == 0 ? 24 : t.Hour, n)); break;
                    case 'K': sb.Append(pad(t.Hour % 12, n)); break;
                    case 'h': sb.Append(pad(t.Hour % 12 == 0 ? 12 : t.Hour % 12, n)); break;
                    case 'm': sb.Append(pad(t.Minute, n)); break;
                    case 's': sb.Append(pad(t.Second, n)); break;
                    case 'S': sb.Append(pad(t.Millisecond, n)); break;
                    // Zone names come from TimeZoneInfo, and short names are built by shortZone
                    // from the name's initials or a GMT offset, unlike Java, which uses its own
                    // zone name data.
                    case 'z':
                        {
                            bool dst = tz.IsDaylightSavingTime(t);
                            if (n >= 4) sb.Append(tz == global::System.TimeZoneInfo.Utc ? "Coordinated Universal Time" : dst ? tz.DaylightName : tz.StandardName);
                            else sb.Append(shortZone(tz, t));
                            break;
                        }
                    case 'Z': { var o = t.Offset; sb.Append(o < global::System.TimeSpan.Zero ? '-' : '+').Append(pad(global::System.Math.Abs(o.Hours), 2)).Append(pad(global::System.Math.Abs(o.Minutes), 2)); break; }
                    case 'X':
                        {
                            var o = t.Offset;
                            if (o == global::System.TimeSpan.Zero) { sb.Append('Z'); break; }
                            sb.Append(o < global::System.TimeSpan.Zero ? '-' : '+').Append(pad(global::System.Math.Abs(o.Hours), 2));
                            if (n == 2) sb.Append(pad(global::System.Math.Abs(o.Minutes), 2));
                            else if (n >= 3) sb.Append(':').Append(pad(global::System.Math.Abs(o.Minutes), 2));
                            break;
                        }
                }
                // Letters Y, L, u, Z and X map to -1, so a FieldPosition never marks them, unlike
                // Java, which maps them to its year, month, day-of-week and time-zone fields.
                if (pos != null && pos.getField() == fieldOf(c) && pos.getEndIndex() == 0) { pos.setBeginIndex(toAppendTo.length() + begin); pos.setEndIndex(toAppendTo.length() + sb.Length); }
            }
            return toAppendTo.append(sb.ToString());
        }
        private static int fieldOf(char c) => "GyMdkHmsSEDFwWahKz".IndexOf(c);

        private static string shortZone(global::System.TimeZoneInfo tz, global::System.DateTimeOffset t)
        {
            if (tz == global::System.TimeZoneInfo.Utc || tz.Id == "UTC" || tz.Id == "Etc/UTC") return "UTC";
            string name = tz.IsDaylightSavingTime(t) ? tz.DaylightName : tz.StandardName;
            if (name.Length > 0 && name.Length <= 5 && name.ToUpperInvariant() == name) return name;
            var parts = name.Split(' ', global::System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length >= 2) { var sb = new global::System.Text.StringBuilder(); foreach (var p in parts) if (char.IsLetter(p[0])) sb.Append(char.ToUpperInvariant(p[0])); if (sb.Length >= 2 && sb.Length <= 5) return sb.ToString(); }
            var o = t.Offset;
            return "GMT" + (o < global::System.TimeSpan.Zero ? "-" : "+") + pad(global::System.Math.Abs(o.Hours), 2) + ":" + pad(global::System.Math.Abs(o.Minutes), 2);
        }

        private static int matchText(string text, int start, string[] options, out int index)
        {
            int best = -1, bestLen = 0; index = -1;
            for (int k = 0; k < options.Length; k++)
            {
                string o = options[k];
                if (string.IsNullOrEmpty(o) || o.Length <= bestLen) continue;
                if (string.Compare(text, start, o, 0, o.Length, true, CI.InvariantCulture) == 0 && start + o.Length <= text.Length) { best = k; bestLen = o.Length; }
            }
            index = best;
            return bestLen;
        }

        public override java.util.Date parse(string text, ParsePosition pos)
        {
            int start = pos.getIndex(), i = start;
            int year = 1970, month = 1, day = 1, hour = 0, minute = 0, second = 0, millis = 0, ampm = -1, hour12 = -1;
            global::System.TimeSpan? offset = null;
            bool twoDigitYear = false;
            for (int p = 0; p < pattern.Length; p++)
            {
                char c = pattern[p];
                if (c == '\'')
                {
                    if (p + 1 < pattern.Length && pattern[p + 1] == '\'') { if (i >= text.Length || text[i] != '\'') { pos.setErrorIndex(i); return null; } i++; p++; continue; }
                    int e = p + 1;
                    for (; e < pattern.Length && pattern[e] != '\''; e++) { if (i >= text.Length || text[i] != pattern[e]) { pos.setErrorIndex(i); return null; } i++; }
                    p = e; continue;
                }
                if (!char.IsAsciiLetter(c))
                {
                    if (i < text.Length && text[i] == c) { i++; continue; }
                    if (char.IsWhiteSpace(c) && lenient) continue;
                    pos.setErrorIndex(i); return null;
                }
                int n = 1; while (p + n < pattern.Length && pattern[p + n] == c) n++;
                p += n - 1;
                bool nextIsNumeric = p + 1 < pattern.Length && "yMdHhmsSkKDFwWu".IndexOf(pattern[p + 1]) >= 0 && pattern[p + 1] != '\'';
                int readNumber(out int value)
                {
                    int s = i; bool neg = false;
                    if (i < text.Length && (text[i] == '-' || text[i] == '+') && (c == 'y')) { neg = text[i] == '-'; i++; }
                    int limit = nextIsNumeric ? global::System.Math.Min(text.Length, i + n) : text.Length;
                    int ds = i;
                    while (i < limit && char.IsDigit(text[i])) i++;
                    if (i == ds) { value = 0; i = s; return -1; }
                    value = int.Parse(text.Substring(ds, i - ds), CI.InvariantCulture) * (neg ? -1 : 1);
                    return i - ds;
                }
                int v, len;
                switch (c)
                {
                    case 'G': len = matchText(text, i, symbols.getEras(), out v); if (len == 0) { pos.setErrorIndex(i); return null; } i += len; break;
                    case 'y': case 'Y':
                        len = readNumber(out v); if (len < 0) { pos.setErrorIndex(i); return null; }
                        year = v; twoDigitYear = n <= 2 && len == 2;
                        break;
                    case 'M': case 'L':
                        if (n >= 3)
                        {
                            len = matchText(text, i, symbols.getMonths(), out v);
                            int l2 = matchText(text, i, symbols.getShortMonths(), out int v2);
                            if (l2 > len) { len = l2; v = v2; }
                            if (len == 0) { pos.setErrorIndex(i); return null; }
                            i += len; month = v + 1;
                        }
                        else { if (readNumber(out v) < 0) { pos.setErrorIndex(i); return null; } month = v; }
                        break;
                    case 'E':
                        {
                            len = matchText(text, i, symbols.getWeekdays(), out v);
                            int l2 = matchText(text, i, symbols.getShortWeekdays(), out _);
                            len = global::System.Math.Max(len, l2);
                            if (len == 0) { pos.setErrorIndex(i); return null; }
                            i += len; break;
                        }
                    case 'a': len = matchText(text, i, symbols.getAmPmStrings(), out v); if (len == 0) { pos.setErrorIndex(i); return null; } i += len; ampm = v; break;
                    case 'd': if (readNumber(out day) < 0) { pos.setErrorIndex(i); return null; } break;
                    case 'H': if (readNumber(out hour) < 0) { pos.setErrorIndex(i); return null; } break;
                    case 'k': if (readNumber(out v) < 0) { pos.setErrorIndex(i); return null; } hour = v == 24 ? 0 : v; break;
                    case 'h': case 'K': if (readNumber(out v) < 0) { pos.setErrorIndex(i); return null; } hour12 = c == 'h' && v == 12 ? 0 : v; break;
                    case 'm': if (readNumber(out minute) < 0) { pos.setErrorIndex(i); return null; } break;
                    case 's': if (readNumber(out second) < 0) { pos.setErrorIndex(i); return null; } break;
                    case 'S': if (readNumber(out millis) < 0) { pos.setErrorIndex(i); return null; } break;
                    // D, F, w, W and u are read and then dropped, as is E above, so they never
                    // change the result, unlike Java, which can use them to resolve the date.
                    case 'D': case 'F': case 'w': case 'W': case 'u': if (readNumber(out v) < 0) { pos.setErrorIndex(i); return null; } break;
                    case 'z': case 'Z': case 'X':
                        {
                            if (i < text.Length && (text[i] == 'Z' || text[i] == 'z') && c != 'z') { offset = global::System.TimeSpan.Zero; i++; break; }
                            var m = global::System.Text.RegularExpressions.Regex.Match(text.Substring(i), @"^(?:GMT|UTC)?([+-])(\d{2}):?(\d{2})?");
                            if (m.Success && (m.Groups[1].Success))
                            {
                                var o = new global::System.TimeSpan(int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0, 0);
                                offset = m.Groups[1].Value == "-" ? -o : o; i += m.Length; break;
                            }
                            var m2 = global::System.Text.RegularExpressions.Regex.Match(text.Substring(i), @"^(GMT|UTC|UT)");
                            if (m2.Success) { offset = global::System.TimeSpan.Zero; i += m2.Length; break; }
                            var m3 = global::System.Text.RegularExpressions.Regex.Match(text.Substring(i), @"^[A-Za-z][A-Za-z/_ ]*[A-Za-z]");
                            if (m3.Success)
                            {
                                string z = m3.Value;
                                // Only these abbreviations are known; any other name must be a
                                // system time zone id and gets its standard offset even in summer,
                                // unlike Java, which resolves its own zone names.
                                var known = new global::System.Collections.Generic.Dictionary<string, int> { { "EST", -5 }, { "EDT", -4 }, { "CST", -6 }, { "CDT", -5 }, { "MST", -7 }, { "MDT", -6 }, { "PST", -8 }, { "PDT", -7 }, { "CET", 1 }, { "CEST", 2 }, { "BST", 1 }, { "WET", 0 }, { "EET", 2 } };
                                string first = z.Split(' ')[0];
                                if (known.TryGetValue(first, out int h)) { offset = global::System.TimeSpan.FromHours(h); i += first.Length; break; }
                                try { var tzi = global::System.TimeZoneInfo.FindSystemTimeZoneById(z); offset = tzi.BaseUtcOffset; i += z.Length; break; } catch (global::System.Exception) { }
                            }
                            pos.setErrorIndex(i); return null;
                        }
                }
            }
            if (hour12 >= 0) hour = hour12 + (ampm == 1 ? 12 : 0);
            else if (ampm == 1 && hour < 12) hour += 12;
            // Only the year is compared, not the full instant: with a start year of 1945, a parsed
            // 45 gives 1945, while Java gives 2045 for a date before the start instant and 1945
            // otherwise.
            if (twoDigitYear)
            {
                int ambiguous = defaultCenturyStartYear % 100;
                year = defaultCenturyStartYear / 100 * 100 + year;
                if (year % 100 < ambiguous) year += 100;
            }
            try
            {
                global::System.DateTime dt;
                if (lenient)
                {
                    // The year is clamped to 1 through 9999, unlike Java, which keeps years
                    // outside that range; other fields roll over as in Java, so month 13, day 1
                    // gives January of the next year.
                    dt = new global::System.DateTime(global::System.Math.Clamp(year, 1, 9999), 1, 1).AddMonths(month - 1).AddDays(day - 1).AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(millis);
                }
                else
                {
                    if (month < 1 || month > 12 || day < 1 || day > global::System.DateTime.DaysInMonth(year, month) || hour > 23 || minute > 59 || second > 59) { pos.setErrorIndex(start); return null; }
                    dt = new global::System.DateTime(year, month, day, hour, minute, second, millis);
                }
                long ms;
                if (offset.HasValue) ms = new global::System.DateTimeOffset(dt, offset.Value).ToUnixTimeMilliseconds();
                else
                {
                    var tz = JText.zone(zone);
                    var off = tz.IsInvalidTime(dt) ? tz.BaseUtcOffset : tz.GetUtcOffset(dt);
                    ms = new global::System.DateTimeOffset(dt, off).ToUnixTimeMilliseconds();
                }
                pos.setIndex(i);
                return new java.util.Date(ms);
            }
            catch (global::System.ArgumentException) { pos.setErrorIndex(start); return null; }
        }

        /// <summary>
        /// Only pattern and leniency are compared, unlike Java, which also compares the symbols,
        /// time zone and number format.
        /// </summary>
        public override bool equals(object o) => o is SimpleDateFormat s && s.pattern == pattern && s.lenient == lenient;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(pattern);
    }
}
