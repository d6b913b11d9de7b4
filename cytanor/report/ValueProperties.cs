/*
 * Defines the formatting settings a report value carries for numbers, currency, dates, times and
 * booleans, plus the integer codes those settings take. Nearly every setting has a plain getter
 * and setter and a matching FormulaField getter and setter. The zero-value string and the numeral
 * language have only plain accessors, and the manual format exists only as a formula. Codes are
 * small ints reused across unrelated settings, so a value such as 2 only has meaning next to the
 * setting it belongs to. The nested __Fields class repeats every constant with the same name and
 * value.
 */
using cytanor.report;
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report {
[SourceFile("SourceFile")]
public interface ValueProperties {
/// <summary>
/// System-default time styles are long 0, short 1 and medium 3. Value 2 is taken by
/// NOT_USING_SYSTEM_DEFAULTS below, so the three styles skip it.
/// </summary>
public const int USE_SYSTEM_LONG_TIME = 0;
public const int USE_SYSTEM_MEDIUM_TIME = 3;
public const int USE_SYSTEM_SHORT_TIME = 1;
/// <summary>
/// Date styles reuse the time numbering exactly: long 0, short 1, medium 3.
/// </summary>
public const int USE_SYSTEM_LONG_DATE = 0;
public const int USE_SYSTEM_MEDIUM_DATE = 3;
public const int USE_SYSTEM_SHORT_DATE = 1;
/// <summary>
/// Fills the gap at 2 in the style codes above and equals USE_CUSTOM_FORMAT, so a test against
/// either constant also matches the other.
/// </summary>
public const int NOT_USING_SYSTEM_DEFAULTS = 2;
/// <summary>
/// Number format codes run from 3 to 6, above USE_CUSTOM_FORMAT at 2, so the values 2 through 6 are
/// all distinct.
/// </summary>
public const int NUMBER_FORMAT_INTEGER = 3;
public const int NUMBER_FORMAT_FRACTIONAL = 4;
public const int NUMBER_FORMAT_PERCENT = 5;
public const int NUMBER_FORMAT_CURRENCY = 6;
public const int USE_CUSTOM_FORMAT = 2;
/// <summary>
/// Calendar codes start at 1, not 0, and run to 7; no calendar constant is named 0.
/// </summary>
public const int GREGORIAN_CALENDAR = 1;
public const int GREGORIAN_US_CALENDAR = 2;
public const int JAPANESE_CALENDAR = 3;
public const int TAIWANESE_CALENDAR = 4;
public const int KOREAN_CALENDAR = 5;
public const int HIJRI_CALENDAR = 6;
public const int THAI_CALENDAR = 7;
/// <summary>
/// Era, day and year codes share one pattern: 0 and 1 are two display styles, and 2 leaves the part
/// out.
/// </summary>
public const int SHORT_ERA = 0;
public const int LONG_ERA = 1;
public const int NO_ERA = 2;
public const int NUMERIC_DAY = 0;
public const int LEADING_ZERO_NUMERIC_DAY = 1;
public const int NO_DAY = 2;
/// <summary>
/// Month codes are declared out of order. Sorted, they are numeric 0, leading-zero 1, short 2, long
/// 3 and none 4, so months have one more style than days and their omit code is 4, not 2.
/// </summary>
public const int LEADING_ZERO_NUMERIC_MONTH = 1;
public const int LONG_MONTH = 3;
public const int NO_MONTH = 4;
public const int NUMERIC_MONTH = 0;
public const int SHORT_MONTH = 2;
public const int SHORT_YEAR = 0;
public const int LONG_YEAR = 1;
public const int NO_YEAR = 2;
/// <summary>
/// Day-of-week position is leading 0 or trailing 1.
/// </summary>
public const int LEADING_DAY_OF_WEEK = 0;
public const int TRAILING_DAY_OF_WEEK = 1;
/// <summary>
/// Enclosure codes run from 0 to 3: none, parenthesis, angle and squared.
/// </summary>
public const int DAY_OF_WEEK_ENCLOSURE_NONE = 0;
public const int DAY_OF_WEEK_ENCLOSURE_PARENTHESIS = 1;
public const int DAY_OF_WEEK_ENCLOSURE_ANGLE = 2;
public const int DAY_OF_WEEK_ENCLOSURE_SQUARED = 3;
/// <summary>
/// Day-of-week style follows the era pattern: short 0, long 1, omitted 2.
/// </summary>
public const int SHORT_DAY_OF_WEEK = 0;
public const int LONG_DAY_OF_WEEK = 1;
public const int NO_DAY_OF_WEEK = 2;
/// <summary>
/// Date part order codes run from 0 to 2, and each name spells out its sequence; for example,
/// DAY_MONTH_YEAR is 1.
/// </summary>
public const int YEAR_MONTH_DAY = 0;
public const int DAY_MONTH_YEAR = 1;
public const int MONTH_DAY_YEAR = 2;
/// <summary>
/// Clock codes are TWELVE_HOURS 0 and TWENTY_FOUR_HOURS 1.
/// </summary>
public const int TWELVE_HOURS = 0;
public const int TWENTY_FOUR_HOURS = 1;
/// <summary>
/// AM/PM placement is before 0 or after 1.
/// </summary>
public const int AM_PM_BEFORE = 0;
public const int AM_PM_AFTER = 1;
/// <summary>
/// Hour, minute and second codes all use 0 for numeric and 1 for the no-leading-zero form. The
/// third value, 2, is named NO_HOUR, NO_MINUTE and NUMERIC_NO_SECOND respectively.
/// </summary>
public const int NO_HOUR = 2;
public const int NUMERIC_HOUR = 0;
public const int NUMERIC_HOUR_NO_LEADING_ZERO = 1;
public const int NO_MINUTE = 2;
public const int NUMERIC_MINUTE = 0;
public const int NUMERIC_MINUTE_NO_LEADING_ZERO = 1;
public const int NUMERIC_NO_SECOND = 2;
public const int NUMERIC_SECOND = 0;
public const int NUMERIC_NO_LEADING_ZERO = 1;
/// <summary>
/// Order codes cover both parts in either order (0 and 1), then date only at 2 and time only at 3.
/// </summary>
public const int DATE_TIME_ORDER = 0;
public const int TIME_DATE_ORDER = 1;
public const int DATE_ONLY_ORDER = 2;
public const int TIME_ONLY_ORDER = 3;
/// <summary>
/// Boolean output codes run from 0 to 4, and each names a pair of words.
/// </summary>
public const int TRUE_OR_FALSE = 0;
public const int T_OR_F = 1;
public const int YES_OR_NO = 2;
public const int Y_OR_N = 3;
public const int ONE_OR_ZERO = 4;
/// <summary>
/// Currency position combines leading or trailing placement with inside or outside the negative
/// sign, giving the four codes 0 to 3.
/// </summary>
public const int LEADING_CURRENCY_INSIDE_NEGATIVE = 0;
public const int LEADING_CURRENCY_OUTSIDE_NEGATIVE = 1;
public const int TRAILING_CURRENCY_INSIDE_NEGATIVE = 2;
public const int TRAILING_CURRENCY_OUTSIDE_NEGATIVE = 3;
/// <summary>
/// Currency symbol type is none 0, fixed 1 or floating 2.
/// </summary>
public const int NO_SYMBOL = 0;
public const int FIXED_SYMBOL = 1;
public const int FLOATING_SYMBOL = 2;
/// <summary>
/// Rounding mode codes run from 0 to 6 in the order up, down, ceiling, floor, half up, half down,
/// half even. The int passed to setRounding is a separate setting from setRoundingMode.
/// </summary>
public const int ROUND_UP = 0;
public const int ROUND_DOWN = 1;
public const int ROUND_CEILING = 2;
public const int ROUND_FLOOR = 3;
public const int ROUND_HALF_UP = 4;
public const int ROUND_HALF_DOWN = 5;
public const int ROUND_HALF_EVEN = 6;
/// <summary>
/// Negative display codes run from 0 to 3, with BRACKETED last.
/// </summary>
public const int NOT_NEGATIVE = 0;
public const int LEADING_MINUS = 1;
public const int TRAILING_MINUS = 2;
public const int BRACKETED = 3;
/// <summary>
/// The only non-int constant; __Fields holds the identical text.
/// </summary>
public const String DEFAULT_FORMAT = "<Default Format>";
/// <summary>
/// Numeral language codes run without gaps from 0 (European) to 18 (Mongolian).
/// </summary>
public const int NUMERAL_LANGUAGE_EUROPEAN = 0;
public const int NUMERAL_LANGUAGE_ARABIC = 1;
public const int NUMERAL_LANGUAGE_EASTERN_ARABIC = 2;
public const int NUMERAL_LANGUAGE_DEVANAGARI = 3;
public const int NUMERAL_LANGUAGE_BENGALI = 4;
public const int NUMERAL_LANGUAGE_GURMUKHI = 5;
public const int NUMERAL_LANGUAGE_GUJARATI = 6;
public const int NUMERAL_LANGUAGE_ORIYA = 7;
public const int NUMERAL_LANGUAGE_TAMIL = 8;
public const int NUMERAL_LANGUAGE_TELUGU = 9;
public const int NUMERAL_LANGUAGE_KANNADA = 10;
public const int NUMERAL_LANGUAGE_MALAYALAM = 11;
public const int NUMERAL_LANGUAGE_THAI = 12;
public const int NUMERAL_LANGUAGE_LAO = 13;
public const int NUMERAL_LANGUAGE_TIBETAN = 14;
public const int NUMERAL_LANGUAGE_MYANMAR = 15;
public const int NUMERAL_LANGUAGE_ETHIOPIC = 16;
public const int NUMERAL_LANGUAGE_KHMER = 17;
public const int NUMERAL_LANGUAGE_MONGOLIAN = 18;
/// <summary>
/// Number format type; its FormulaField pair follows, as for most settings below.
/// </summary>
int getNumberFormatType();
void setNumberFormatType(int i);
FormulaField getNumberFormatTypeFormula();
void setNumberFormatTypeFormula(FormulaField ff);
int getDateFormatType();
void setDateFormatType(int i);
FormulaField getDateFormatTypeFormula();
void setDateFormatTypeFormula(FormulaField ff);
int getTimeFormatType();
void setTimeFormatType(int i);
FormulaField getTimeFormatTypeFormula();
void setTimeFormatTypeFormula(FormulaField ff);
/// <summary>
/// Calendar type; the named calendar codes are 1 to 7.
/// </summary>
int getDateCalendarType();
void setDateCalendarType(int i);
FormulaField getDateCalendarTypeFormula();
void setDateCalendarTypeFormula(FormulaField ff);
int getDateEraType();
void setDateEraType(int i);
FormulaField getDateEraTypeFormula();
void setDateEraTypeFormula(FormulaField ff);
int getDayType();
void setDayType(int i);
FormulaField getDayTypeFormula();
void setDayTypeFormula(FormulaField ff);
/// <summary>
/// Month accessors list the setter first; member order in a C# interface does not affect
/// implementers.
/// </summary>
void setMonthType(int i);
int getMonthType();
void setMonthTypeFormula(FormulaField ff);
FormulaField getMonthTypeFormula();
void setYearType(int i);
int getYearType();
void setYearTypeFormula(FormulaField ff);
FormulaField getYearTypeFormula();
int getDayOfWeekPosition();
void setDayOfWeekPosition(int i);
FormulaField getDayOfWeekPositionFormula();
void setDayOfWeekPositionFormula(FormulaField ff);
int getDayOfWeekEnclosure();
void setDayOfWeekEnclosure(int i);
FormulaField getDayOfWeekEnclosureFormula();
void setDayOfWeekEnclosureFormula(FormulaField ff);
/// <summary>
/// Separators are Strings rather than codes, but they still have FormulaField companions.
/// </summary>
void setDayOfWeekSeparator(String str);
String getDayOfWeekSeparator();
void setDayOfWeekSeparatorFormula(FormulaField ff);
FormulaField getDayOfWeekSeparatorFormula();
int getDayOfWeekType();
void setDayOfWeekType(int i);
FormulaField getDayOfWeekTypeFormula();
void setDayOfWeekTypeFormula(FormulaField ff);
int getDateOrder();
void setDateOrder(int i);
FormulaField getDateOrderFormula();
void setDateOrderFormula(FormulaField ff);
/// <summary>
/// The four date separator strings are named prefix, first, second and suffix, and each has its own
/// formula pair.
/// </summary>
String getDatePrefixSeparator();
void setDatePrefixSeparator(String str);
FormulaField getDatePrefixSeparatorFormula();
void setDatePrefixSeparatorFormula(FormulaField ff);
String getDateFirstSeparator();
void setDateFirstSeparator(String str);
FormulaField getDateFirstSeparatorFormula();
void setDateFirstSeparatorFormula(FormulaField ff);
String getDateSecondSeparator();
void setDateSecondSeparator(String str);
FormulaField getDateSecondSeparatorFormula();
void setDateSecondSeparatorFormula(FormulaField ff);
String getDateSuffixSeparator();
void setDateSuffixSeparator(String str);
FormulaField getDateSuffixSeparatorFormula();
void setDateSuffixSeparatorFormula(FormulaField ff);
/// <summary>
/// Time base; the hour clock codes are 0 and 1.
/// </summary>
void setTimeBase(int i);
int getTimeBase();
void setTimeBaseFormula(FormulaField ff);
FormulaField getTimeBaseFormula();
/// <summary>
/// The AM and PM markers are free text, and each has its own formula slot.
/// </summary>
String getAmString();
void setAmString(String str);
FormulaField getAmStringFormula();
void setAmStringFormula(FormulaField ff);
String getPmString();
void setPmString(String str);
FormulaField getPmStringFormula();
void setPmStringFormula(FormulaField ff);
int getAmPmOrder();
void setAmPmOrder(int i);
FormulaField getAmPmOrderFormula();
void setAmPmOrderFormula(FormulaField ff);
void setHourType(int i);
int getHourType();
void setHourTypeFormula(FormulaField ff);
FormulaField getHourTypeFormula();
void setMinuteType(int i);
int getMinuteType();
void setMinuteTypeFormula(FormulaField ff);
FormulaField getMinuteTypeFormula();
void setSecondType(int i);
int getSecondType();
void setSecondTypeFormula(FormulaField ff);
FormulaField getSecondTypeFormula();
String getHourMinuteSeparator();
void setHourMinuteSeparator(String str);
void setHourMinuteSeparatorFormula(FormulaField ff);
FormulaField getHourMinuteSeparatorFormula();
void setMinuteSecondSeparator(String str);
String getMinuteSecondSeparator();
void setMinuteSecondSeparatorFormula(FormulaField ff);
FormulaField getMinuteSecondSeparatorFormula();
void setDateTimeOrder(int i);
int getDateTimeOrder();
void setDateTimeOrderFormula(FormulaField ff);
FormulaField getDateTimeOrderFormula();
void setDateTimeSeparator(String str);
String getDateTimeSeparator();
void setDateTimeSeparatorFormula(FormulaField ff);
FormulaField getDateTimeSeparatorFormula();
int getBooleanFormatOutputType();
void setBooleanFormatOutputType(int i);
void setBooleanFormatOutputTypeFormula(FormulaField ff);
FormulaField getBooleanFormatOutputTypeFormula();
int getCurrencyPosition();
void setCurrencyPosition(int i);
FormulaField getCurrencyPositionFormula();
void setCurrencyPositionFormula(FormulaField ff);
void setCurrencySymbol(String str);
String getCurrencySymbol();
void setCurrencySymbolFormula(FormulaField ff);
FormulaField getCurrencySymbolFormula();
void setCurrencySymbolType(int i);
int getCurrencySymbolType();
void setCurrencySymbolTypeFormula(FormulaField ff);
FormulaField getCurrencySymbolTypeFormula();
/// <summary>
/// Most boolean getters keep the get prefix, but reverse sign and field clipping use is, and
/// implementers must match each name exactly.
/// </summary>
void setUseOneCurrencySymbolPerPage(bool b);
bool getUseOneCurrencySymbolPerPage();
void setUseOneCurrencySymbolPerPageFormula(FormulaField ff);
FormulaField getUseOneCurrencySymbolPerPageFormula();
/// <summary>
/// The decimal place count is a plain int with no named codes.
/// </summary>
int getNDecimalPlaces();
void setNDecimalPlaces(int i);
FormulaField getNDecimalPlacesFormula();
void setNDecimalPlacesFormula(FormulaField ff);
String getDecimalSeparatorSymbol();
void setDecimalSeparatorSymbol(String str);
FormulaField getDecimalSeparatorSymbolFormula();
void setDecimalSeparatorSymbolFormula(FormulaField ff);
void setReverseSignForDisplay(bool b);
bool isReverseSignForDisplay();
FormulaField getReverseSignForDisplayFormula();
void setReverseSignForDisplayFormula(FormulaField ff);
void setSuppressIfZero(bool b);
bool getSuppressIfZero();
void setSuppressIfZeroFormula(FormulaField ff);
FormulaField getSuppressIfZeroFormula();
void setUseThousandsSeparator(bool b);
bool getUseThousandsSeparator();
void setUseThousandsSeparatorFormula(FormulaField ff);
FormulaField getUseThousandsSeparatorFormula();
void setThousandsSeparatorSymbol(String str);
String getThousandsSeparatorSymbol();
void setThousandsSeparatorSymbolFormula(FormulaField ff);
FormulaField getThousandsSeparatorSymbolFormula();
/// <summary>
/// Rounding is an int separate from RoundingMode, whose named codes are the ROUND_ constants.
/// </summary>
void setRounding(int i);
int getRounding();
void setRoundingFormula(FormulaField ff);
FormulaField getRoundingFormula();
void setRoundingMode(int i);
int getRoundingMode();
void setRoundingModeFormula(FormulaField ff);
FormulaField getRoundingModeFormula();
void setNegativeType(int i);
int getNegativeType();
void setNegativeTypeFormula(FormulaField ff);
FormulaField getNegativeTypeFormula();
void setUseLeadingZero(bool b);
bool getUseLeadingZero();
void setUseLeadingZeroFormula(FormulaField ff);
FormulaField getUseLeadingZeroFormula();
/// <summary>
/// The zero-value string has no FormulaField pair, unlike every other string setting here.
/// </summary>
void setZeroValueString(String str);
String getZeroValueString();
void setAllowFieldClipping(bool b);
bool isAllowFieldClipping();
void setAllowFieldClippingFormula(FormulaField ff);
FormulaField getAllowFieldClippingFormula();
/// <summary>
/// Numeral language uses codes 0 to 18 and also has no formula pair.
/// </summary>
void setNumeralLanguage(int i);
int getNumeralLanguage();
/// <summary>
/// The manual format exists only as a FormulaField, with no plain value accessor.
/// </summary>
FormulaField getManualFormatFormula();
void setManualFormatFormula(FormulaField ff);
/// <summary>
/// The currency separator follows the usual pattern of a string value plus a formula.
/// </summary>
String getCurrencySeparator();
void setCurrencySeparator(String str);
FormulaField getCurrencySeparatorFormula();
void setCurrencySeparatorFormula(FormulaField ff);
/// <summary>
/// Repeats every interface constant under the same name and value, so a change to one list must be
/// made in both.
/// </summary>
[HideFromJava]
public static class __Fields {public const int USE_SYSTEM_LONG_TIME = 0;
public const int USE_SYSTEM_MEDIUM_TIME = 3;
public const int USE_SYSTEM_SHORT_TIME = 1;
public const int USE_SYSTEM_LONG_DATE = 0;
public const int USE_SYSTEM_MEDIUM_DATE = 3;
public const int USE_SYSTEM_SHORT_DATE = 1;
public const int NOT_USING_SYSTEM_DEFAULTS = 2;
public const int NUMBER_FORMAT_INTEGER = 3;
public const int NUMBER_FORMAT_FRACTIONAL = 4;
public const int NUMBER_FORMAT_PERCENT = 5;
public const int NUMBER_FORMAT_CURRENCY = 6;
public const int USE_CUSTOM_FORMAT = 2;
public const int GREGORIAN_CALENDAR = 1;
public const int GREGORIAN_US_CALENDAR = 2;
public const int JAPANESE_CALENDAR = 3;
public const int TAIWANESE_CALENDAR = 4;
public const int KOREAN_CALENDAR = 5;
public const int HIJRI_CALENDAR = 6;
public const int THAI_CALENDAR = 7;
public const int SHORT_ERA = 0;
public const int LONG_ERA = 1;
public const int NO_ERA = 2;
public const int NUMERIC_DAY = 0;
public const int LEADING_ZERO_NUMERIC_DAY = 1;
public const int NO_DAY = 2;
public const int LEADING_ZERO_NUMERIC_MONTH = 1;
public const int LONG_MONTH = 3;
public const int NO_MONTH = 4;
public const int NUMERIC_MONTH = 0;
public const int SHORT_MONTH = 2;
public const int SHORT_YEAR = 0;
public const int LONG_YEAR = 1;
public const int NO_YEAR = 2;
public const int LEADING_DAY_OF_WEEK = 0;
public const int TRAILING_DAY_OF_WEEK = 1;
public const int DAY_OF_WEEK_ENCLOSURE_NONE = 0;
public const int DAY_OF_WEEK_ENCLOSURE_PARENTHESIS = 1;
public const int DAY_OF_WEEK_ENCLOSURE_ANGLE = 2;
public const int DAY_OF_WEEK_ENCLOSURE_SQUARED = 3;
public const int SHORT_DAY_OF_WEEK = 0;
public const int LONG_DAY_OF_WEEK = 1;
public const int NO_DAY_OF_WEEK = 2;
public const int YEAR_MONTH_DAY = 0;
public const int DAY_MONTH_YEAR = 1;
public const int MONTH_DAY_YEAR = 2;
public const int TWELVE_HOURS = 0;
public const int TWENTY_FOUR_HOURS = 1;
public const int AM_PM_BEFORE = 0;
public const int AM_PM_AFTER = 1;
public const int NO_HOUR = 2;
public const int NUMERIC_HOUR = 0;
public const int NUMERIC_HOUR_NO_LEADING_ZERO = 1;
public const int NO_MINUTE = 2;
public const int NUMERIC_MINUTE = 0;
public const int NUMERIC_MINUTE_NO_LEADING_ZERO = 1;
public const int NUMERIC_NO_SECOND = 2;
public const int NUMERIC_SECOND = 0;
public const int NUMERIC_NO_LEADING_ZERO = 1;
public const int DATE_TIME_ORDER = 0;
public const int TIME_DATE_ORDER = 1;
public const int DATE_ONLY_ORDER = 2;
public const int TIME_ONLY_ORDER = 3;
public const int TRUE_OR_FALSE = 0;
public const int T_OR_F = 1;
public const int YES_OR_NO = 2;
public const int Y_OR_N = 3;
public const int ONE_OR_ZERO = 4;
public const int LEADING_CURRENCY_INSIDE_NEGATIVE = 0;
public const int LEADING_CURRENCY_OUTSIDE_NEGATIVE = 1;
public const int TRAILING_CURRENCY_INSIDE_NEGATIVE = 2;
public const int TRAILING_CURRENCY_OUTSIDE_NEGATIVE = 3;
public const int NO_SYMBOL = 0;
public const int FIXED_SYMBOL = 1;
public const int FLOATING_SYMBOL = 2;
public const int ROUND_UP = 0;
public const int ROUND_DOWN = 1;
public const int ROUND_CEILING = 2;
public const int ROUND_FLOOR = 3;
public const int ROUND_HALF_UP = 4;
public const int ROUND_HALF_DOWN = 5;
public const int ROUND_HALF_EVEN = 6;
public const int NOT_NEGATIVE = 0;
public const int LEADING_MINUS = 1;
public const int TRAILING_MINUS = 2;
public const int BRACKETED = 3;
public const String DEFAULT_FORMAT = "<Default Format>";
public const int NUMERAL_LANGUAGE_EUROPEAN = 0;
public const int NUMERAL_LANGUAGE_ARABIC = 1;
public const int NUMERAL_LANGUAGE_EASTERN_ARABIC = 2;
public const int NUMERAL_LANGUAGE_DEVANAGARI = 3;
public const int NUMERAL_LANGUAGE_BENGALI = 4;
public const int NUMERAL_LANGUAGE_GURMUKHI = 5;
public const int NUMERAL_LANGUAGE_GUJARATI = 6;
public const int NUMERAL_LANGUAGE_ORIYA = 7;
public const int NUMERAL_LANGUAGE_TAMIL = 8;
public const int NUMERAL_LANGUAGE_TELUGU = 9;
public const int NUMERAL_LANGUAGE_KANNADA = 10;
public const int NUMERAL_LANGUAGE_MALAYALAM = 11;
public const int NUMERAL_LANGUAGE_THAI = 12;
public const int NUMERAL_LANGUAGE_LAO = 13;
public const int NUMERAL_LANGUAGE_TIBETAN = 14;
public const int NUMERAL_LANGUAGE_MYANMAR = 15;
public const int NUMERAL_LANGUAGE_ETHIOPIC = 16;
public const int NUMERAL_LANGUAGE_KHMER = 17;
public const int NUMERAL_LANGUAGE_MONGOLIAN = 18;}
}
}
