/*
 * Turns dates, or numbers read as milliseconds since the epoch, into text. Each date is first
 * moved back to the start of its period on a shared calendar and then formatted. There are three
 * entry points, each building a DateFormat its own way: FormatField works from a group field's
 * value type, FormatValue from a numeric style code, and FormatWithRenderer from renderer format
 * settings. All three share one cached dateFormat, and each checks its own key fields before
 * reusing it. When a method replaces the format, it clears the other methods' keys, so switching
 * between methods forces a rebuild. The calendar and the format are mutable instance state, so
 * calls on one instance must not overlap.
 */
using System;

namespace cytanor.report.rowsource
{
	public class DateFormatter : java.lang.Object
	{
		/// <summary>
		/// Last built format, reused while the calling method's cache key is unchanged; null until
		/// some method builds one.
		/// </summary>
		private java.text.DateFormat dateFormat;
		private int lastPeriod;
		private string lastFieldName;
		private int lastFormatStyle;
		private bool lastSystemFormat;
		private cytanor.report.renderer.doc.ITimeFormatInfo lastFormatInfo;
		/// <summary>
		/// Used only for truncation; each TruncateDate call overwrites its time, so its content is
		/// valid only until the next call.
		/// </summary>
		private readonly java.util.Calendar calendar;
		private readonly cytanor.report.chart.format.FormatingProperties properties;

		public DateFormatter(cytanor.report.chart.format.FormatingProperties fp)
		{
			lastPeriod = -1;
			// int.MinValue marks "no style" and is written back whenever FormatField or
			// FormatWithRenderer replaces the format, so the next FormatValue call rebuilds.
			lastFormatStyle = int.MinValue;
			// These week rules drive truncation for periods 1 and 2. A first day of week outside
			// 1..7 keeps the locale default, and a minimum of one day makes the week holding
			// January 1 week 1.
			calendar = java.util.Calendar.getInstance(fp.getTimeZone(), fp.getLocale());
			int firstDayOfWeek = fp.getFirstDayOfWeek();
			if (firstDayOfWeek > 0 && firstDayOfWeek <= 7)
			{
				calendar.setFirstDayOfWeek(firstDayOfWeek);
			}
			calendar.setMinimalDaysInFirstWeek(1);
			properties = fp;
		}

		public virtual string FormatField(cytanor.report.Field field, int period, java.util.Date date)
		{
			if (field == null)
			{
				string message = "Parameter 'field' is null";
				throw new java.lang.IllegalArgumentException(message);
			}
			// A missing date gives null here, where FormatValue and FormatWithRenderer give an
			// empty string.
			if (date == null)
				return null;
			// The format is rebuilt only when the period or field name changes (the other methods
			// clear the name when they replace the format), so a field whose value type changes
			// under the same name keeps the old format.
			if (period != lastPeriod || !java.lang.String.instancehelper_equals(field.getName(), lastFieldName))
			{
				lastPeriod = period;
				lastFieldName = field.getName();
				dateFormat = CreateGroupFormat(period, field.getValueType());
				// Resetting the other keys makes a later FormatValue or FormatWithRenderer call
				// build its own format, not reuse this one.
				lastFormatStyle = int.MinValue;
				lastFormatInfo = null;
			}
			java.util.Date truncated = TruncateDate(period, date);
			return dateFormat.format(truncated);
		}

		public virtual string FormatValue(int period, int formatStyle, bool systemFormat, object value)
		{
			// Style 2 is refused before anything else, even when systemFormat is false and the
			// style would not be used.
			if (formatStyle == 2)
			{
				string message = "Wrong using - this method is for system stadard format only.";
				throw new java.lang.IllegalStateException(message);
			}
			if (value == null)
				return "";
			java.util.Date date;
			if (value is java.util.Date)
				date = (java.util.Date) value;
			else
			{
				if (!(value is java.lang.Number))
				{
					string message = "Cannot format given Object as a Date";
					throw new java.lang.IllegalArgumentException(message);
				}
				// Example: the number 0 becomes the epoch start, shown in the time zone set by
				// ConfigureFormat.
				date = new java.util.Date(((java.lang.Number) value).longValue());
			}
			// The cache key is style, period and systemFormat.
			if (formatStyle != lastFormatStyle || period != lastPeriod || systemFormat != lastSystemFormat)
			{
				if (systemFormat)
					dateFormat = CreateStandardFormat(period, formatStyle);
				else
					dateFormat = CreateTimeFormat(period);
				lastFormatStyle = formatStyle;
				lastPeriod = period;
				lastSystemFormat = systemFormat;
				lastFormatInfo = null;
				lastFieldName = null;
			}
			if (dateFormat != null)
			{
				java.util.Date truncated = TruncateDate(period, date);
				return dateFormat.format(truncated);
			}
			return "";
		}

		public virtual string FormatWithRenderer(int period, cytanor.report.renderer.doc.ITimeFormatInfo formatInfo, object value)
		{
			if (value == null)
				return "";
			java.util.Date date;
			if (value is java.util.Date)
				date = (java.util.Date) value;
			else
			{
				if (!(value is java.lang.Number))
				{
					string message = "Cannot format given Object as a Date";
					throw new java.lang.IllegalArgumentException(message);
				}
				date = new java.util.Date(((java.lang.Number) value).longValue());
			}
			// Reuse is decided by equals on formatInfo, not by identity.
			if (dateFormat == null || !java.lang.Object.instancehelper_equals(formatInfo, lastFormatInfo))
			{
				if (formatInfo is cytanor.report.renderer.doc.DateFormatSettings)
				{
					cytanor.report.util.ReportDateFormat.EnsureInitialized();
					dateFormat = new cytanor.report.util.ReportDateFormat((cytanor.report.renderer.doc.DateFormatSettings) formatInfo, properties.getLocale(), cytanor.report.util.FormatFactory.getZeroDigit(properties.getLocale(), properties.getNumeralLanguage()));
				}
				else
				{
					if (formatInfo is cytanor.report.renderer.doc.TimeFormatInfo)
						dateFormat = new cytanor.report.util.ReportTimeFormat((cytanor.report.renderer.doc.TimeFormatInfo) formatInfo, cytanor.report.util.FormatFactory.getZeroDigit(properties.getLocale(), properties.getNumeralLanguage()));
				}
				lastFormatInfo = formatInfo;
				// lastPeriod is not part of this key, because here the period affects only the
				// truncation below.
				lastFormatStyle = int.MinValue;
				lastFieldName = null;
			}
			if (dateFormat != null)
			{
				// This is reapplied on every call, so the week start, time zone and digits hold
				// even for a reused format.
				ConfigureFormat(dateFormat);
				java.util.Date truncated = TruncateDate(period, date);
				return dateFormat.format(truncated);
			}
			return "";
		}

		/// <summary>
		/// Periods 0..7 count as date periods and 8..11 as time periods; any other value throws.
		/// </summary>
		public static bool IsDatePeriod(int period)
		{
			switch (period)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
					return true;

				case 8:
				case 9:
				case 10:
				case 11:
					return false;
			}
			string message = new java.lang.StringBuilder().append("Unsupported date/time period ").append(period).toString();
			throw new IllegalDatePeriodException(message);
		}

		/// <summary>
		/// Returns a new Date read from the shared calendar; the input date is left unchanged.
		/// </summary>
		private java.util.Date TruncateDate(int period, java.util.Date date)
		{
			TruncateCalendar(date, period);
			return calendar.getTime();
		}

		private void ConfigureFormat(java.text.DateFormat format)
		{
			// The week start here comes from FormulaComparer, not from the properties that set up
			// the truncation calendar.
			format.getCalendar().setFirstDayOfWeek(cytanor.report.formula.FormulaComparer.getFirstDayOfWeek());
			format.setTimeZone(properties.getTimeZone());
			cytanor.report.util.FormatFactory.setZeroDigit(format.getNumberFormat(), properties.getLocale(), properties.getNumeralLanguage());
		}

		private java.text.DateFormat CreateGroupFormat(int period, int valueType)
		{
			// Throws before any format is built if the value type, or its pairing with the period,
			// is rejected.
			CheckValueType(valueType, period);
			// Value type 10 is the only one treated as time-only; the others get a date part in
			// the pattern.
			bool isTime = valueType == 10;
			java.util.Locale locale = properties.getLocale();
			java.text.DateFormat format;
			switch (period)
			{
				case 9:
				case 10:
				{
					// Java style 3 is SHORT and 2 is MEDIUM.
					if (isTime)
						format = java.text.DateFormat.getTimeInstance(3, locale);
					else
						format = java.text.DateFormat.getDateTimeInstance(3, 3, locale);
					break;
				}
				case 8:
				{
					if (isTime)
						format = java.text.DateFormat.getTimeInstance(2, locale);
					else
						format = java.text.DateFormat.getDateTimeInstance(3, 2, locale);
					break;
				}
				case 11:
				{
					// For dates, the short locale date pattern gets " HH" appended; for example, a
					// pattern "M/d/yy" becomes "M/d/yy HH".
					if (isTime)
						format = new java.text.SimpleDateFormat("HH");
					else
					{
						string pattern = ((java.text.SimpleDateFormat) java.text.DateFormat.getDateInstance(3, locale)).toPattern();
						format = new java.text.SimpleDateFormat(new java.lang.StringBuilder().append(pattern).append(" HH").toString());
					}
					break;
				}
				case 0:
				case 1:
				case 2:
				case 3:
				{
					// Periods 0 to 3 show a short full date, since their truncated values can fall
					// on many days of a month.
					format = java.text.DateFormat.getDateInstance(3, locale);
					break;
				}
				case 4:
				case 5:
				case 6:
				{
					// Periods 4 to 6 are truncated to the first day of a month, so month and year
					// are enough to tell the values apart.
					format = new java.text.SimpleDateFormat("MMMM yyyy", locale);
					break;
				}
				case 7:
				{
					format = new java.text.SimpleDateFormat("yyyy", locale);
					break;
				}
				default:
				{
					string message = new java.lang.StringBuilder().append("Unsupported date/time period: ").append(period).toString();
					throw new java.lang.IllegalStateException(message);
				}
			}
			ConfigureFormat(format);
			return format;
		}

		private void CheckValueType(int valueType, int period)
		{
			switch (valueType)
			{
				case 9:
				case 15:
				case 10:
				{
					// For value types 9 and 15 the period is not checked here, so an unsupported
					// period reaches CreateGroupFormat's default case instead.
					if (valueType != 10 || !IsDatePeriod(period))
						break;
					string message = new java.lang.StringBuilder().append("Date period ").append(period).append(" is unsupported for field with value type Time.")
						.toString();
					throw new IllegalDatePeriodException(message);
				}
				default:
				{
					string message = "The group field has wrong value type.";
					throw new java.lang.IllegalStateException(message);
				}
			}
		}

		private java.text.DateFormat CreateStandardFormat(int period, int formatStyle)
		{
			java.util.Locale locale = properties.getLocale();
			java.text.DateFormat format;
			switch (period)
			{
				case 0:
				case 1:
				case 2:
				case 3:
					// ToDateStyle maps the style code to a java.text.DateFormat style constant.
					format = java.text.DateFormat.getDateInstance(ToDateStyle(formatStyle), locale);
					break;

				case 4:
				case 5:
				case 6:
				{
					// Style 0 gives the full month name, 3 the abbreviated one, and any other
					// style the numeric "MM.yy".
					switch (formatStyle)
					{
						case 0:
							format = new java.text.SimpleDateFormat("MMMM yyyy", locale);
							break;

						case 3:
							format = new java.text.SimpleDateFormat("MMM yyyy", locale);
							break;

						case 1:
						case 2:
						default:
							format = new java.text.SimpleDateFormat("MM.yy", locale);
							break;
					}
					break;
				}
				case 7:
				{
					switch (formatStyle)
					{
						case 0:
						case 3:
							format = new java.text.SimpleDateFormat("yyyy", locale);
							break;
						case 1:
						case 2:
						default:
							format = new java.text.SimpleDateFormat("yy", locale);
							break;
					}
					break;
				}
				default:
				{
					// Periods 8 to 11 also end here and are formatted as dates with no time part.
					format = java.text.DateFormat.getDateInstance(ToDateStyle(formatStyle), locale);
					break;
				}
			}
			ConfigureFormat(format);
			return format;
		}

		private void TruncateCalendar(java.util.Date date, int period)
		{
			// Cases chain with goto to clear ever smaller fields. Period 7 sets January, then day
			// 1 (case 4), hour 0 (case 0), minute 0 (case 10) and second 0 (case 9), so mid-May at
			// 14:35:20 becomes January 1 at 00:00:00 of that year. Period 8 and unknown periods
			// match no case and keep the date as set.
			calendar.setTime(date);
			switch (period)
			{
				case 4:
					calendar.set(java.util.Calendar.DAY_OF_MONTH, 1);
					goto case 0;
				case 0:
					calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
					goto case 10;
				case 10:
					calendar.set(java.util.Calendar.MINUTE, 0);
					goto case 9;
				case 9:
					calendar.set(java.util.Calendar.SECOND, 0);
					break;

				case 11:
				{
					if (calendar.get(java.util.Calendar.HOUR) < 12)
					{
						calendar.set(java.util.Calendar.HOUR, 0);
						break;
					}
					calendar.set(java.util.Calendar.HOUR, 12);
					break;
				}
				case 1:
				{
					// Steps back to the configured first day of week. With Monday (2) as first
					// day, a Thursday (5) moves back (5 - 2 + 7) % 7 = 3 days; the +7 keeps the
					// result non-negative, so Sunday (1) gives (1 - 2 + 7) % 7 = 6.
					calendar.add(java.util.Calendar.DAY_OF_WEEK, -((calendar.get(java.util.Calendar.DAY_OF_WEEK) - calendar.getFirstDayOfWeek() + 7) % 7));
					break;
				}
				case 2:
				{
					calendar.add(java.util.Calendar.DAY_OF_WEEK, -((calendar.get(java.util.Calendar.DAY_OF_WEEK) - calendar.getFirstDayOfWeek() + 7) % 7));
					// Two-week blocks start on odd week numbers: a week start in week 6 steps back
					// 7 days into week 5, while week 5 stays.
					int weekOfYear = calendar.get(java.util.Calendar.WEEK_OF_YEAR);
					if (weekOfYear % 2 != 0)
						break;
					calendar.add(java.util.Calendar.DAY_OF_YEAR, -7);
					break;
				}
				case 3:
				{
					// Days 1 to 15 map to day 1 and days 16 onward to day 16.
					if (calendar.get(java.util.Calendar.DAY_OF_MONTH) < 16)
					{
						calendar.set(java.util.Calendar.DAY_OF_MONTH, 1);
						break;
					}
					calendar.set(java.util.Calendar.DAY_OF_MONTH, 16);
					break;
				}
				case 5:
				{
					calendar.set(java.util.Calendar.DAY_OF_MONTH, 1);
					// Quarter start: months 0..2 map to 0, 3..5 to 3, 6..8 to 6 and the rest to 9;
					// for example, May (month 4) becomes April (month 3).
					int month = calendar.get(java.util.Calendar.MONTH);
					if (month < 3)
					{
						calendar.set(java.util.Calendar.MONTH, 0);
						break;
					}
					if (month < 6)
					{
						calendar.set(java.util.Calendar.MONTH, 3);
						break;
					}
					if (month < 9)
					{
						calendar.set(java.util.Calendar.MONTH, 6);
						break;
					}
					calendar.set(java.util.Calendar.MONTH, 9);
					break;
				}
				case 6:
				{
					calendar.set(java.util.Calendar.DAY_OF_MONTH, 1);
					// Half-year start: January for months 0..5, July otherwise.
					if (calendar.get(java.util.Calendar.MONTH) < 6)
					{
						calendar.set(java.util.Calendar.MONTH, 0);
						break;
					}
					calendar.set(java.util.Calendar.MONTH, 6);
					break;
				}
				case 7:
				{
					calendar.set(java.util.Calendar.MONTH, 0);
					goto case 4;
				}
			}
		}

		private java.text.DateFormat CreateTimeFormat(int period)
		{
			java.util.Locale locale = properties.getLocale();
			java.text.DateFormat format;
			switch (period)
			{
				case 8:
				{
					// Java style 2 is MEDIUM and 3 is SHORT; period 11 uses a bare 24-hour "HH"
					// pattern.
					format = java.text.DateFormat.getTimeInstance(2, locale);
					break;
				}
				case 11:
				{
					format = new java.text.SimpleDateFormat("HH", locale);
					break;
				}
				case 9:
				case 10:
				default:
					format = java.text.DateFormat.getTimeInstance(3, locale);
					break;
			}
			ConfigureFormat(format);
			return format;
		}

		private int ToDateStyle(int formatStyle)
		{
			// Maps 0 to DateFormat.LONG (1), 3 to MEDIUM (2) and any other code to SHORT (3).
			if (formatStyle == 0 || formatStyle == 0)
				return 1;
			if (formatStyle == 3 || formatStyle == 3)
				return 2;
			return 3;
		}
	}
}
