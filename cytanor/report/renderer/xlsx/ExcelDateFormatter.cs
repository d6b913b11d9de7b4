/*
 * Turns date and time format settings into numeric spreadsheet format ids, and turns Date values
 * into serial day numbers. ResolveDateFormatId, GetDateFormatId and GetTimeFormatId either pick a
 * built-in id or build a custom format code. The custom codes come from CreateDateFormatString or
 * CreateTimeFormatString, which clean the separators and pass them through BuildFormat to
 * BuildDateFormat or BuildTimeFormat. A new code takes its id from part.NextFormatId, is
 * registered with AddFormatCode, and the id is cached with PutFormatId, so the DrawingPart2
 * instance is the state shared across calls. DateToSerial and TimeToSerial read wall-clock fields
 * in the given zone and re-express them in GMT before dividing by a day's milliseconds.
 */
using cytanor.report.formula;
using cytanor.report.renderer.doc;
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class ExcelDateFormatter : Object
	{
		/// <summary>
		/// Set once in the static constructor and used by both serial conversions to re-express
		/// wall-clock fields without a zone offset.
		/// </summary>
		private static TimeZone gmtTimeZone;

		public static void Initialize()
		{
		}

		static ExcelDateFormatter()
		{
			gmtTimeZone = TimeZone.getTimeZone("GMT");
		}

		/// <summary>
		/// Picks the id for a combined date/time value from the order code. Code 2 delegates to
		/// GetDateFormatId and 3 to GetTimeFormatId. Code 0 writes date, separator, then time, and
		/// 1 writes time, an escaped space, then date. Date format types 1 and 3 fall back to
		/// built-in id 22, as do a blank code and an unknown order code. It does not look up a
		/// cached id first; it only stores its result under the order object.
		/// </summary>
		internal static int ResolveDateFormatId(DateOrderSeparator order, DateFormatSettings dateFormat, TimeFormatInfo timeFormat, DrawingPart2 part)
		{
			int result = 0;
			// num stays 1 while a format code string still has to be registered; the built-in
			// branches clear it.
			int num = 1;
			string text = "";
			switch (order.getDateTimeOrder())
			{
				case 2:
					return GetDateFormatId(dateFormat, part);
				case 3:
					return GetTimeFormatId(timeFormat, part);
				case 0:
					switch (dateFormat.getDateFormatType())
					{
						case 2:
						{
							string text2 = CreateDateFormatString(dateFormat, part);
							string dateTimeSeparator = order.getDateTimeSeparator();
							// A separator made only of spaces becomes one escaped space. One that
							// contains '?' or '%' is replaced as a whole by that escaped
							// character, so " ? " becomes \?, which the format code reads as
							// literal text.
							if (dateTimeSeparator.Contains(" ") && dateTimeSeparator.Trim().Length == 0)
							{
								dateTimeSeparator = "\\ ";
							}
							else if (dateTimeSeparator.Contains("?"))
							{
								dateTimeSeparator = "\\?";
							}
							else if (dateTimeSeparator.Contains("%"))
							{
								dateTimeSeparator = "\\%";
							}
							string str4 = new StringBuilder().append(text2).append(dateTimeSeparator).toString();
							text = new StringBuilder().append(str4).append(CreateTimeFormatString(timeFormat, part)).toString();
							break;
						}
						case 0:
							// Type 0 uses a fixed long pattern, with the date first and two
							// escaped spaces before the time.
							text = "dddd\\,\\ dd\\.mmmm\\ yyyy\\ \\ hh:mm:ss";
							break;
						case 1:
						case 3:
							result = 22;
							num = 0;
							break;
					}
					break;
				case 1:
					switch (dateFormat.getDateFormatType())
					{
						case 2:
						{
							string str5 = CreateTimeFormatString(timeFormat, part);
							string str6 = new StringBuilder().append(str5).append("\\ ").toString();
							text = new StringBuilder().append(str6).append(CreateDateFormatString(dateFormat, part)).toString();
							break;
						}
						case 0:
							text = "hh:mm:ss\\ \\ dddd\\,\\ dd\\.mmmm\\ yyyy";
							break;
						case 1:
						case 3:
							result = 22;
							num = 0;
							break;
					}
					break;
			}
			if (num != 0)
			{
				// A null or blank code gets built-in id 22 instead of registering an empty custom
				// code.
				if (text == null || text.Trim().Length == 0)
				{
					result = 22;
				}
				else
				{
					// The id from NextFormatId must be paired with its code through AddFormatCode
					// before PutFormatId caches it below.
					result = part.NextFormatId();
					part.AddFormatCode(result, text);
				}
			}
			// Codes 2 and 3 return early and are cached by the delegates under their own settings
			// objects, not under order.
			part.PutFormatId(order, result);
			return result;
		}

		/// <summary>
		/// Returns the date format id, or 0 for null settings. Built-in id 14 covers the default
		/// types and a blank built code. The cached id is reused unless GetFormatId returns -1.
		/// </summary>
		internal static int GetDateFormatId(DateFormatSettings dateFormat, DrawingPart2 part)
		{
			int result = 0;
			if (dateFormat != null)
			{
				// A result of -1 means no id is cached yet for this settings object; any other
				// value is returned as is.
				result = part.GetFormatId(dateFormat);
				if (result == -1)
				{
					result = 0;
					int num = 1;
					string text = "";
					switch (dateFormat.getDateFormatType())
					{
						case 2:
							text = CreateDateFormatString(dateFormat, part);
							break;
						case 0:
							// Type 0 uses a fixed long date code with a locale tag.
							text = "[$-F800]dddd\\,\\ mmmm\\ dd\\,\\ yyyy";
							break;
						case 3:
							result = 14;
							num = 0;
							break;
						case 1:
							result = 14;
							num = 0;
							break;
					}
					if (num != 0)
					{
						if (text == null || text.Trim().Length == 0)
						{
							result = 14;
						}
						else
						{
							result = part.NextFormatId();
							part.AddFormatCode(result, text);
						}
					}
					// Built-in id 14 is cached too, so later calls with the same settings skip the
					// switch.
					part.PutFormatId(dateFormat, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Time counterpart of GetDateFormatId. Null yields 0 without caching, and a cached id is
		/// reused. Type 1 maps to built-in 20, and type 3 or a blank custom code to 21. Type 0 gets
		/// a fixed 12-hour code, and type 2 a code built by CreateTimeFormatString.
		/// </summary>
		internal static int GetTimeFormatId(TimeFormatInfo timeFormat, DrawingPart2 part)
		{
			int result = 0;
			if (timeFormat != null)
			{
				result = part.GetFormatId(timeFormat);
				if (result == -1)
				{
					result = 0;
					int num = 1;
					string text = "";
					switch (timeFormat.getTimeFormatType())
					{
						case 2:
							text = CreateTimeFormatString(timeFormat, part);
							break;
						case 0:
							text = "[$-F400]h:mm:ss\\ AM/PM";
							break;
						case 3:
							result = 21;
							num = 0;
							break;
						case 1:
							result = 20;
							num = 0;
							break;
					}
					if (num != 0)
					{
						if (text == null || text.Trim().Length == 0)
						{
							result = 21;
						}
						else
						{
							result = part.NextFormatId();
							part.AddFormatCode(result, text);
						}
					}
					part.PutFormatId(timeFormat, result);
				}
			}
			return result;
		}

		internal static double DateToSerial(Date date, TimeZone timeZone)
		{
			// With a null zone the calendar keeps whatever zone it already has.
			Calendar instance = FormatCache.GetCalendar(Locale.getDefault());
			if (timeZone != null)
			{
				instance.setTimeZone(timeZone);
			}
			instance.setTimeInMillis(date.getTime());
			int @field = instance.get(Calendar.YEAR);
			int @field2 = instance.get(Calendar.MONTH);
			int @field3 = instance.get(Calendar.DAY_OF_MONTH);
			int @field4 = instance.get(Calendar.HOUR_OF_DAY);
			int @field5 = instance.get(Calendar.MINUTE);
			int @field6 = instance.get(Calendar.SECOND);
			// Setting the same wall-clock fields again in GMT makes the epoch milliseconds match
			// the local wall clock, so no zone offset reaches the serial: noon in a UTC+2 zone
			// still yields a fraction of .5.
			instance.setTimeZone(gmtTimeZone);
			instance.set(@field, @field2, @field3, @field4, @field5, @field6);
			// set(year, month, day, hour, minute, second) leaves MILLISECOND untouched, so it is
			// set here: a Timestamp's nanoseconds in whole milliseconds, otherwise 0.
			instance.set(Calendar.MILLISECOND, !(date is java.sql.Timestamp) ? 0 : ((java.sql.Timestamp) date).getNanos() / 1000000);
			long time = instance.getTime().getTime();
			// 2209161600000 ms is 25569 days, so the epoch instant gives 25569.0, and one and a
			// half days after it gives (129600000 + 2209161600000) / 86400000 = 25570.5.
			return (double)((time + 2209161600000L) / 86400000.0);
		}

		/// <summary>
		/// Keeps only hour, minute and second, plus Timestamp milliseconds, and returns the
		/// fraction of a day; 18:00:00 gives 64800000 / 86400000 = 0.75.
		/// </summary>
		internal static double TimeToSerial(Date date, TimeZone timeZone)
		{
			Calendar instance = FormatCache.GetCalendar(Locale.getDefault());
			if (timeZone != null)
			{
				instance.setTimeZone(timeZone);
			}
			instance.setTimeInMillis(date.getTime());
			int field = instance.get(Calendar.HOUR_OF_DAY);
			int field2 = instance.get(Calendar.MINUTE);
			int field3 = instance.get(Calendar.SECOND);
			instance.setTimeZone(gmtTimeZone);
			// Pinning the date to the epoch day in GMT makes the resulting milliseconds equal the
			// time since midnight.
			instance.set(1970, 0, 1, field, field2, field3);
			instance.set(Calendar.MILLISECOND, (!(date is java.sql.Timestamp)) ? 0 : ((java.sql.Timestamp)date).getNanos() / 1000000);
			long time = instance.getTime().getTime();
			return (time / 86400000.0);
		}

		/// <summary>
		/// Maps type codes to pattern letters. Day 0/1/2 gives d, dd or nothing. Month 0 to 3 gives
		/// m to mmmm, and 4 gives nothing. Year 0/1/2 gives yy, yyyy or nothing. Unknown codes fall
		/// back to dd, mm or yy and are logged. separators holds the prefix, first, second, suffix
		/// and day-of-week separators at indexes 0 to 4. The result is assembled in stringBuilder4,
		/// the head, and stringBuilder5, the tail.
		/// </summary>
		private static StringBuilder BuildDateFormat(int dateOrder, int yearType, int monthType, int dayType, int dayOfWeekType, string[] separators, int dayOfWeekPosition, int dayOfWeekEnclosure)
		{
			StringBuilder stringBuilder = new StringBuilder();
			StringBuilder stringBuilder2 = new StringBuilder();
			StringBuilder stringBuilder3 = new StringBuilder();
			StringBuilder stringBuilder4 = new StringBuilder();
			StringBuilder stringBuilder5 = new StringBuilder();
			switch (dayType)
			{
				case 0:
					stringBuilder.append('d');
					break;
				case 1:
					stringBuilder.append('d').append('d');
					break;
				case 2:
					break;
				default:
					stringBuilder.append('d').append('d');
					BaseUtils.info(new StringBuilder().append("day type not defined: ").append(dayType).toString());
					break;
			}
			switch (monthType)
			{
				case 0:
					stringBuilder2.append('m');
					break;
				case 1:
					stringBuilder2.append('m').append('m');
					break;
				case 2:
					stringBuilder2.append('m').append('m').append('m');
					break;
				case 3:
					stringBuilder2.append('m').append('m').append('m').append('m');
					break;
				case 4:
					break;
				default:
					stringBuilder2.append('m').append('m');
					BaseUtils.info(new StringBuilder().append("month type not defined: ").append(monthType).toString());
					break;
			}
			switch (yearType)
			{
				case 0:
					stringBuilder3.append('y').append('y');
					break;
				case 1:
					stringBuilder3.append('y').append('y').append('y').append('y');
					break;
				case 2:
					break;
				default:
					stringBuilder3.append('y').append('y');
					BaseUtils.info(new StringBuilder().append("year type not defined:").append(yearType).toString());
					break;
			}
			string item;
			string item2;
			// Enclosure 1 uses parentheses, 2 angle brackets, 3 escaped square brackets, and any
			// other value nothing.
			switch (dayOfWeekEnclosure)
			{
				case 1:
					item = "(";
					item2 = ")";
					break;
				case 2:
					item = "<";
					item2 = ">";
					break;
				case 3:
					item = "\\[";
					item2 = "\\]";
					break;
				default:
					item2 = (item = "");
					break;
			}
			// The tail starts with the suffix separator; every separator is wrapped in double
			// quotes so the format code shows it as literal text.
			AppendSeparator(stringBuilder5, new StringBuilder().append("\"").append(separators[3]).append("\"").toString());
			// Day-of-week type 0 gives ddd, 1 gives dddd, and others nothing. Position 1 puts it
			// after the date, behind the suffix and the day-of-week separator. Any other position
			// puts it first, followed by that separator; type 1, position 0 and enclosure 1 give
			// (dddd) ahead of the date.
			switch (dayOfWeekType)
			{
				case 0:
					switch (dayOfWeekPosition)
					{
						case 1:
							AppendSeparator(stringBuilder5, new StringBuilder().append("\"").append(separators[4]).append("\"").toString());
							stringBuilder5.append(item).append("ddd").append(item2);
							break;
						default:
							stringBuilder4.append(item).append("ddd").append(item2);
							AppendSeparator(stringBuilder4, new StringBuilder().append("\"").append(separators[4]).append("\"").toString());
							break;
					}
					break;
				case 1:
					switch (dayOfWeekPosition)
					{
						case 1:
							AppendSeparator(stringBuilder5, new StringBuilder().append("\"").append(separators[4]).append("\"").toString());
							stringBuilder5.append(item).append("dddd").append(item2);
							break;
						default:
							stringBuilder4.append(item).append("dddd").append(item2);
							AppendSeparator(stringBuilder4, new StringBuilder().append("\"").append(separators[4]).append("\"").toString());
							break;
					}
					break;
			}
			// The prefix separator comes after any leading day-of-week and before the first date
			// part.
			AppendSeparator(stringBuilder4, new StringBuilder().append("\"").append(separators[0]).append("\"").toString());
			StringBuilder[] array2 = new StringBuilder[3];
			// Order 0 is year-month-day, 2 is month-day-year, and 1 or any unknown code is
			// day-month-year.
			switch (dateOrder)
			{
				case 0:
					array2[0] = stringBuilder3;
					array2[1] = stringBuilder2;
					array2[2] = stringBuilder;
					break;
				case 2:
					array2[0] = stringBuilder2;
					array2[1] = stringBuilder;
					array2[2] = stringBuilder3;
					break;
				case 1:
					array2[0] = stringBuilder;
					array2[1] = stringBuilder2;
					array2[2] = stringBuilder3;
					break;
				default:
					BaseUtils.info(new StringBuilder().append("date order not defined: ").append(dateOrder).toString());
					array2[0] = stringBuilder;
					array2[1] = stringBuilder2;
					array2[2] = stringBuilder3;
					break;
			}
			// num is one past the index of the last part written, so the previous part's slot
			// picks the next separator. With all three parts, separators[1] and then [2] are used;
			// if the middle part is empty, the outer two are joined by separators[1].
			int num = -1;
			for (int j = 0; j < 3; j++)
			{
				if (array2[j].length() > 0)
				{
					if (num != -1)
					{
						AppendSeparator(stringBuilder4, new StringBuilder().append("\"").append(separators[num]).append("\"").toString());
					}
					stringBuilder4.append((object)array2[j]);
					num = j + 1;
				}
			}
			if (stringBuilder4 != null && stringBuilder5 != null && stringBuilder4.length() > 0 && stringBuilder5.length() > 0 && 'd' == stringBuilder4.charAt(stringBuilder4.length() - 1) && 'd' == stringBuilder5.charAt(0))
			{
				stringBuilder4.append(' ');
			}
			stringBuilder4.append((object)stringBuilder5);
			return stringBuilder4;
		}

		/// <summary>
		/// Dispatches on formatKind, 2 for date and 3 for time; only the argument group for that
		/// kind is read, and any other kind returns null.
		/// </summary>
		private static string BuildFormat(int dateOrder, int yearType, int monthType, int dayType, int dayOfWeekType, string[] dateSeparators, int dayOfWeekPosition, int dayOfWeekEnclosure, int formatKind, int timeBase, int hourType, int minuteType, int secondType, string[] timeSeparators, string[] amPmStrings, int amPmOrder, int localeMarker)
		{
			StringBuilder builder = null;
			switch (formatKind)
			{
				case 2:
					builder = BuildDateFormat(dateOrder, yearType, monthType, dayType, dayOfWeekType, dateSeparators, dayOfWeekPosition, dayOfWeekEnclosure);
					break;
				case 3:
					builder = BuildTimeFormat(timeBase, hourType, minuteType, secondType, timeSeparators, amPmStrings, amPmOrder);
					break;
			}
			if (builder == null)
			{
				return null;
			}
			string format = builder.toString();
			// A locale marker of -1 adds nothing. Marker 1 prefixes the code with the entry LocalePrefixes[1].
			if (localeMarker != -1)
			{
				string prefix = "";
				if (localeMarker == 1)
				{
					prefix = DrawingPart2.LocalePrefixes[1];
				}
				format = new StringBuilder().append(prefix).append(format).toString();
			}
			return format;
		}

		/// <summary>
		/// Hour 0/1 gives hh or h, minute 0/1 gives mm or m, second 0/1 gives ss or s, and 2 leaves
		/// the part out. flag records that something is already written, so separators[1] goes
		/// before minutes and separators[2] before seconds only when an earlier part exists;
		/// separators[0] is not read here.
		/// </summary>
		private static StringBuilder BuildTimeFormat(int timeBase, int hourType, int minuteType, int secondType, string[] separators, string[] amPmStrings, int amPmOrder)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = false;
			switch (hourType)
			{
				case 0:
					stringBuilder.append("hh");
					flag = true;
					break;
				case 1:
					stringBuilder.append("h");
					flag = true;
					break;
				case 2:
					break;
			}
			switch (minuteType)
			{
				case 0:
					if (flag)
					{
						stringBuilder.append(separators[1]);
					}
					else
					{
						flag = true;
					}
					stringBuilder.append("mm");
					break;
				case 1:
					if (flag)
					{
						stringBuilder.append(separators[1]);
					}
					else
					{
						flag = true;
					}
					stringBuilder.append("m");
					break;
				case 2:
					break;
			}
			switch (secondType)
			{
				case 0:
					if (flag)
					{
						stringBuilder.append(separators[2]);
					}
					stringBuilder.append("ss");
					break;
				case 1:
					if (flag)
					{
						stringBuilder.append(separators[2]);
					}
					stringBuilder.append("s");
					break;
				case 2:
					break;
			}
			// timeBase 0 adds AM/PM, after the time when amPmOrder is 1 and before it otherwise;
			// hh, mm and ss with ':' separators and amPmOrder 1 give hh:mm:ss AM/PM.
			if (timeBase == 0)
			{
				if (amPmOrder == 1)
				{
					stringBuilder.append(" AM/PM");
				}
				else
				{
					stringBuilder = new StringBuilder("AM/PM ").append((object)stringBuilder);
				}
			}
			return stringBuilder;
		}

		/// <summary>
		/// Returns 1 when the part's locale language is Arabic ("ar"), which makes BuildFormat add
		/// LocalePrefixes[1]; every other language gives -1 and no prefix.
		/// </summary>
		private static int GetLocaleMarker(DrawingPart2 part)
		{
			int result = -1;
			string language = part.getLocale().getLanguage();
			if ("ar".Equals(language))
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Only text that is exactly "/" gets a backslash before it; anything else is appended
		/// unchanged.
		/// </summary>
		private static void AppendSeparator(StringBuilder stringBuilder, string text)
		{
			if ("/".Equals(text))
			{
				stringBuilder.append('\\');
			}
			stringBuilder.append(text);
		}

		/// <summary>
		/// Any separator that contains ')' or ';' is swapped for the default at the same index,
		/// taken from DefaultDateSeparators for dates or DefaultTimeSeparators for times. Those characters would break the format code.
		/// </summary>
		private static void ReplaceInvalidSeparators(string[] array, bool isDate)
		{
			// The flag picks DefaultDateSeparators when true and DefaultTimeSeparators when false,
			// at the same index as the bad entry.
			int num = (isDate ? 1 : 0);
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				// Null entries are left as null.
				if (text == null)
				{
					continue;
				}
				// The scan keeps reading the original string after a replacement, so each further
				// ')' or ';' in it assigns the same default again and logs again.
				for (int j = 0; j < text.Length; j++)
				{
					int num2 = text[j];
					switch (num2)
					{
						default:
							continue;
						case 41:
						case 59:
							break;
					}
					if (num != 0)
					{
						array[i] = DrawingPart2.DefaultDateSeparators[i];
					}
					else
					{
						array[i] = DrawingPart2.DefaultTimeSeparators[i];
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new StringBuilder().append("Date-time separators with character ").append((char)num2).append(" can not be used; instead the character ").append(array[i])
							.append(" is applied")
							.toString());
					}
				}
			}
		}

		/// <summary>
		/// Returns null for null settings. Otherwise it puts the five separators in the index order
		/// BuildDateFormat expects, swaps out any that hold ')' or ';', and calls BuildFormat with
		/// kind 2, which does not read the time arguments.
		/// </summary>
		private static string CreateDateFormatString(DateFormatSettings date, DrawingPart2 part)
		{
			if (date == null)
			{
				return null;
			}
			date.getDateCalendarType();
			date.getDateEraType();
			int dateOrder = date.getDateOrder();
			int yearType = date.getYearType();
			int monthType = date.getMonthType();
			int dayType = date.getDayType();
			int dayOfWeekType = date.getDayOfWeekType();
			string datePrefixSeparator = date.getDatePrefixSeparator();
			string dateFirstSeparator = date.getDateFirstSeparator();
			string dateSecondSeparator = date.getDateSecondSeparator();
			string dateSuffixSeparator = date.getDateSuffixSeparator();
			string dayOfWeekSeparator = date.getDayOfWeekSeparator();
			int dayOfWeekPosition = date.getDayOfWeekPosition();
			int dayOfWeekEnclosure = date.getDayOfWeekEnclosure();
			string[] array = new string[5]
			{
				datePrefixSeparator,
				dateFirstSeparator,
				dateSecondSeparator,
				dateSuffixSeparator,
				dayOfWeekSeparator
			};
			ReplaceInvalidSeparators(array, true);
			return BuildFormat(dateOrder, yearType, monthType, dayType, dayOfWeekType, array, dayOfWeekPosition, dayOfWeekEnclosure, 2, 1, 2, 2, 2, null, null, 1, GetLocaleMarker(part));
		}

		private static string CreateTimeFormatString(TimeFormatInfo timeValue, DrawingPart2 part)
		{
			if (timeValue == null)
			{
				return null;
			}
			// The AM and PM strings are passed along, but BuildTimeFormat writes the literal AM/PM
			// token and does not read them.
			string[] array = new string[2] { timeValue.getAmString(), timeValue.getPmString() };
			int timeBase = timeValue.getTimeBase();
			int amPmOrder = timeValue.getAmPmOrder();
			int hourType = timeValue.getHourType();
			int minuteType = timeValue.getMinuteType();
			int secondType = timeValue.getSecondType();
			// Index 0 is a fixed space; indexes 1 and 2 are the hour-minute and minute-second
			// separators that BuildTimeFormat reads.
			string[] array2 = new string[3]
			{
				" ",
				timeValue.getHourMinuteSeparator(),
				timeValue.getMinuteSecondSeparator()
			};
			ReplaceInvalidSeparators(array2, false);
			// Any separator other than ":" gets a leading backslash so it shows as literal text,
			// so "." turns hh and mm into hh\.mm.
			for (int i = 1; i < 3; i++)
			{
				if (!":".Equals(array2[i]))
				{
					array2[i] = new StringBuilder().append("\\").append(array2[i]).toString();
				}
			}
			// Kind 3 reads only the time arguments; the date arguments are not used by that
			// branch.
			return BuildFormat(1, 2, 4, 2, 2, null, 1, 0, 3, timeBase, hourType, minuteType, secondType, array2, array, amPmOrder, GetLocaleMarker(part));
		}
	}
}
