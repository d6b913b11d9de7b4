/*
 * Builds the number, date and time formatters used for report output and sets each one to a chosen
 * set of digit characters. Each create method either takes a locale-standard JDK format or builds
 * a report-specific one from many style options. It then passes the result through setZeroDigit,
 * so digits start from the zero character that FindZeroDigit picks. FindZeroDigit reads a fixed
 * table by numeral-language index and otherwise falls back to a per-locale cache shared by all
 * calls. The static constructor fills the table, the cache and a set of getter names before any
 * member runs.
 */
namespace cytanor.report.util
{
    using java.lang;
    using java.text;
    using java.util;

    public class FormatFactory : Object
    {
        /// <summary>
        /// Zero characters indexed by the numeral-language value; an index inside the array takes
        /// precedence over the locale's own zero.
        /// </summary>
        private static char[] ZeroDigits;

        /// <summary>
        /// Maps each Locale to the boxed zero character of that locale's default number format.
        /// FindZeroDigit fills it lazily and entries are kept for the life of the process.
        /// </summary>
        private static HashMap ZeroDigitCache;

        /// <summary>
        /// Method names held only as strings. The EXCLUDED_GETTER property hands out this same set,
        /// so an add made through it changes the contents for every caller.
        /// </summary>
        internal static HashSet ExcludedGetters;

        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Replaces the zero character in the format's decimal symbols with the one chosen for the
        /// locale and numeral language, which shifts every digit it prints. A null format is
        /// ignored; any non-null one must be a DecimalFormat or the cast throws.
        /// </summary>
        public static void setZeroDigit(NumberFormat numberFormat, Locale locale,
            int numeralLanguage)
        {
            if (numberFormat == null) return;
            char zeroDigit = FindZeroDigit(locale, numeralLanguage);
            if (zeroDigit != 0)
            {
                var decimalFormat = (DecimalFormat)numberFormat;
                var decimalFormatSymbols = decimalFormat.getDecimalFormatSymbols();
                // The symbols are touched only when the digit differs. They are read, changed and
                // then set back on the format so that the format uses the change.
                if (zeroDigit != decimalFormatSymbols.getZeroDigit())
                {
                    decimalFormatSymbols.setZeroDigit(zeroDigit);
                    decimalFormat.setDecimalFormatSymbols(decimalFormatSymbols);
                }
            }
        }

        /// <summary>
        /// Returns a Format for report numbers. Type 2 builds a PatternNumberFormat2 straight from
        /// the caller's detailed options. Every other type first builds a locale-standard JDK
        /// NumberFormat and tunes its fraction digits, then hands its pattern, its symbols and the
        /// currency symbol to PatternNumberFormat2. Separators, rounding and the negative style are
        /// passed on only in the type 2 path.
        /// </summary>
        public static Format createNumberFormat(Locale locale, Currency currency, int numberFormatType,
            bool suppressIfZero, int negativeType, bool useThousendSeperators, bool useLeadingZero, int nDecimalPlaces, int roundingDigits, int roundingMode,
            int currencySymbolType, bool useOneCurrencySymbolPerPage, int currencyPosition, string thousandSeperatorsSymbol, string decimalSeperatorsSymbol, string currencySymbol, string currencySeparator,
            int valueType, string showZeroAs, bool reverseSign, int numeralLanguage)
        {
            bool b = suppressIfZero;
            bool b2 = useThousendSeperators;
            bool b3 = useLeadingZero;
            bool b4 = reverseSign;
            if (numberFormatType != 2)
            {
                // Any currency symbol style turns the request into a currency format, except for
                // the integer (3) and percent (5) types. Example: type 4 with currencySymbolType 1
                // becomes type 6.
                if (currencySymbolType != 0 && numberFormatType != 3 && numberFormatType != 5)
                {
                    numberFormatType = 6;
                }
                NumberFormat numberFormat_;
                switch (numberFormatType)
                {
                    case 6:
                        {
                            numberFormat_ = NumberFormat.getCurrencyInstance(locale);
                            // Fraction digits start at 2 and follow the currency's default when a
                            // currency is given. A default of -1, which Currency returns when it
                            // has no fixed digit count, falls back to 2.
                            int n = 2;
                            if (currency != null)
                            {
                                currencySymbol = currency.getSymbol(locale);
                                n = currency.getDefaultFractionDigits();
                                if (n == -1)
                                {
                                    n = 2;
                                }
                            }
                            // When no symbol is wanted, the symbol is blanked and nDecimalPlaces
                            // wins unless it is 2. Example: a currency with 0 default digits keeps
                            // 0 when nDecimalPlaces is 2, but gets 3 when nDecimalPlaces is 3.
                            if (currencySymbolType == 0)
                            {
                                currencySymbol = "";
                                if (nDecimalPlaces != 2)
                                {
                                    n = nDecimalPlaces;
                                }
                            }
                            numberFormat_.setMinimumFractionDigits(n);
                            numberFormat_.setMaximumFractionDigits(n);
                            break;
                        }
                    case 4:
                        numberFormat_ = NumberFormat.getNumberInstance(locale);
                        numberFormat_.setMinimumFractionDigits(nDecimalPlaces);
                        numberFormat_.setMaximumFractionDigits(nDecimalPlaces);
                        break;
                    // The integer instance keeps its own fraction settings; nDecimalPlaces is not
                    // applied here.
                    case 3:
                        numberFormat_ = NumberFormat.getIntegerInstance(locale);
                        break;
                    case 5:
                        numberFormat_ = NumberFormat.getPercentInstance(locale);
                        numberFormat_.setMinimumFractionDigits(nDecimalPlaces);
                        numberFormat_.setMaximumFractionDigits(nDecimalPlaces);
                        currencySymbolType = 0;
                        break;
                    // Any other type value gets a plain locale number format with its default
                    // fraction digits.
                    default:
                        numberFormat_ = NumberFormat.getNumberInstance(locale);
                        break;
                }
                // The digit is swapped before getDecimalFormatSymbols is read, so the symbols
                // handed to PatternNumberFormat2 carry the chosen zero character. The cast assumes
                // the locale's NumberFormat is a DecimalFormat.
                setZeroDigit(numberFormat_, locale, numeralLanguage);
                // ClassInit runs before each construction of PatternNumberFormat2, on both paths.
                PatternNumberFormat2.ClassInit();
                return (Format)(object)new PatternNumberFormat2(((DecimalFormat)numberFormat_).toPattern(), ((DecimalFormat)numberFormat_).getDecimalFormatSymbols(), currencySymbol);
            }
            PatternNumberFormat2.ClassInit();
            // getZeroDigit is used here rather than FindZeroDigit, so a zero result arrives as
            // '0'.
            return (Format)(object)new PatternNumberFormat2(b, negativeType, b2, b3, nDecimalPlaces, roundingDigits, roundingMode, currencySymbolType, currencyPosition, thousandSeperatorsSymbol, decimalSeperatorsSymbol, currencySymbol, currencySeparator, showZeroAs, b4, getZeroDigit(locale, numeralLanguage));
        }

        /// <summary>
        /// Returns a date format. dateWindowsDefaultType 0, 3 and 1 pick the JDK FULL, MEDIUM and
        /// SHORT date styles for the locale. Any other value builds a ReportDateFormat from the
        /// order, the part types, the separators and the day-of-week layout. In both cases the
        /// inner number format gets the chosen zero character, and a non-null timezone replaces the
        /// default one.
        /// </summary>
        public static DateFormat createDateFormat(Locale locale, int dateOrder, int yearType, int monthType, int dayType, int dayOfWeekType, int dateWindowsDefaultType, int eraType, int calendarType, string datePrefix, string dateFirstSeparator, string dateSecondSeparator, string dateSufix, string weekSep, int dayOfWeekPosition, int dayOfWeekEnclosure, int numeralLanguage, TimeZone timezone)
        {
            DateFormat instance;
            switch (dateWindowsDefaultType)
            {
                case 0:
                    instance = DateFormat.getDateInstance(0, locale);
                    break;
                case 3:
                    instance = DateFormat.getDateInstance(2, locale);
                    break;
                case 1:
                    instance = DateFormat.getDateInstance(3, locale);
                    break;
                default:
                    // EnsureInitialized is called before the ReportDateFormat constructor runs.
                    ReportDateFormat.EnsureInitialized();
                    instance = new ReportDateFormat(dateOrder, yearType, monthType, dayType, dayOfWeekType, eraType, calendarType, datePrefix, dateFirstSeparator, dateSecondSeparator, dateSufix, weekSep, dayOfWeekPosition, dayOfWeekEnclosure, locale, getZeroDigit(locale, numeralLanguage));
                    break;
            }
            // Applied to both kinds of format. getNumberFormat must return a DecimalFormat for
            // setZeroDigit's cast, or null, which skips the change.
            setZeroDigit(instance.getNumberFormat(), locale, numeralLanguage);
            if (timezone != null)
            {
                instance.setTimeZone(timezone);
            }
            return instance;
        }

        /// <summary>
        /// Returns a time format. defaultTimeFormat 2 builds a ReportTimeFormat from the hour base,
        /// AM/PM order, part types, separators and AM/PM strings. Every other value takes a JDK
        /// time style for the locale. The zero digit and timezone are then applied as in
        /// createDateFormat.
        /// </summary>
        public static DateFormat createTimeFormat(Locale locale, int defaultTimeFormat, int timeBase, int amPmOrder, int hourType, int minuteType, int secondType, string hourMinuteSeperator, string minuteSecondSeperator, string amString, string pmString, int numeralLanguage, TimeZone timezone)
        {
            DateFormat instance;
            if (defaultTimeFormat != 2)
            {
                // JDK style constants: 0 maps to LONG (1), 1 maps to SHORT (3), and 3 or any
                // unlisted value keeps MEDIUM (2).
                int style = 2;
                switch (defaultTimeFormat)
                {
                    case 0:
                        style = 1;
                        break;
                    case 3:
                        style = 2;
                        break;
                    case 1:
                        style = 3;
                        break;
                }
                instance = DateFormat.getTimeInstance(style, locale);
            }
            else
            {
                // locale reaches ReportTimeFormat only through the zero character it selects.
                instance = new ReportTimeFormat(timeBase, amPmOrder, hourType, minuteType, secondType, hourMinuteSeperator, minuteSecondSeperator, amString, pmString, getZeroDigit(locale, numeralLanguage));
            }
            setZeroDigit(instance.getNumberFormat(), locale, numeralLanguage);
            if (timezone != null)
            {
                instance.setTimeZone(timezone);
            }
            return instance;
        }

        /// <summary>
        /// Picks the zero character. An index i inside ZeroDigits wins outright. Any other value,
        /// for example i = -1, reads the locale's own zero from its default number format once and
        /// reuses it from ZeroDigitCache afterwards.
        /// </summary>
        private static char FindZeroDigit(Locale l, int i)
        {
            if (i >= 0 && i < ZeroDigits.Length)
            {
                return ZeroDigits[i];
            }
            Character ch = (Character)ZeroDigitCache.get(l);
            if (ch == null)
            {
                // The cast requires getNumberInstance to yield a DecimalFormat for this locale.
                ch = Character.valueOf(((DecimalFormat)NumberFormat.getNumberInstance(l)).getDecimalFormatSymbols().getZeroDigit());
                ZeroDigitCache.put(l, ch);
            }
            return ch.charValue();
        }

        /// <summary>
        /// Makes the same choice as FindZeroDigit, but a zero char result is replaced by '0' (48),
        /// so callers never receive the char value 0.
        /// </summary>
        public static char getZeroDigit(Locale locale, int numeralLanguage)
        {
            int num = FindZeroDigit(locale, numeralLanguage);
            return (char)((num == 0) ? 48 : num);
        }

        public FormatFactory()
        {
        }

        /// <summary>
        /// Appends i1 as exactly i2 digits, adding each digit value to ch so that any zero
        /// character yields its matching digit run. When i2 is 0, the width becomes i1's digit
        /// count. Example: i1 = 7, i2 = 3, ch = '0' sets num2 = 100 and appends 0, 0, 7 as "007";
        /// i1 = 1234 with i2 = 2 keeps only the low digits, "34".
        /// </summary>
        internal static StringBuffer AppendPadded(StringBuffer sb, int i1, int i2, char ch)
        {
            int n = ch;
            // The do-while counts at least one digit, so i1 = 0 with i2 = 0 still writes a single
            // zero.
            if (i2 <= 0)
            {
                int num = i1;
                do
                {
                    i2++;
                    num /= 10;
                }
                while (num > 0);
            }
            // num2 becomes 10^(i2-1), the place value of the leftmost digit written.
            int num2 = 1;
            for (int i = 1; i < i2; i++)
            {
                num2 *= 10;
            }
            for (int j = 0; j < i2; j++)
            {
                sb.append((char)(i1 / num2 % 10 + n));
                num2 /= 10;
            }
            return sb;
        }

        /// <summary>
        /// Fills the digit table, creates the empty per-locale cache and loads the getter names
        /// when the class is first used.
        /// </summary>
        static FormatFactory()
        {
            ZeroDigits = new char[]{
            '0', '٠', '۰', '०', '০', '੦', '૦', '୦', '௦', '౦',
            '೦', '൦', '๐', '໐', '༠', '၀', '፩', '០', '᠐'
        };
            ZeroDigitCache = new HashMap();
            ExcludedGetters = new HashSet();
            ExcludedGetters.add("getDateWindowsDefaultType");
            ExcludedGetters.add("getReverseSignForDisplay");
            ExcludedGetters.add("getLineSpacing");
            ExcludedGetters.add("getUseSystemDefaultFormat");
            ExcludedGetters.add("getUnderline");
            ExcludedGetters.add("getEndSection");
            ExcludedGetters.add("getX2");
            ExcludedGetters.add("getY2");
            ExcludedGetters.add("getX");
            ExcludedGetters.add("getY");
            ExcludedGetters.add("getWidth");
            ExcludedGetters.add("getHeight");
            ExcludedGetters.add("getText");
            ExcludedGetters.add("getField");
            ExcludedGetters.add("getImageKeyFormula");
            ExcludedGetters.add("getImageLocationFormula");
            ExcludedGetters.add("getRealReferencedObjectCount");
            ExcludedGetters.add("getReferencedObjectCount");
            ExcludedGetters.add("getReferencedObjects");
            ExcludedGetters.add("getType");
            ExcludedGetters.add("getTypeAsString");
            ExcludedGetters.add("isInCrossTab");
            ExcludedGetters.add("getHyperlinkType");
            ExcludedGetters.add("getPropertyFormulas");
            ExcludedGetters.add("getEngine");
            ExcludedGetters.add("getParent");
            ExcludedGetters.add("getParentParagraph");
            ExcludedGetters.add("getPartCount");
            ExcludedGetters.add("getPart");
            ExcludedGetters.add("getClass");
            ExcludedGetters.add("isDOMParser");
        }

        public static HashSet EXCLUDED_GETTER
        {
            get
            {
                return ExcludedGetters;
            }
        }
    }
}
