/*
 * A formula syntax-tree node that stores a numeric function code and its argument expressions,
 * along with helpers for date arithmetic, substring extraction, text-to-date parsing, weekday
 * numbering and Unix-time conversion. The constructor sizes the per-argument value and type arrays
 * to match the argument list. The quarter-range builders shift the current date with DateAdd,
 * convert it through ToSqlDate and wrap both ends in a RangeExpression. Bad input types are
 * reported as FormulaException with the function name, the expected type and the offending value,
 * except in DateAdd, which throws java ArithmeticException.
 */
using System;
using IKVM.Runtime;

namespace cytanor.report.formula.ast
{
	[Serializable]
	public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
	{
		public virtual int GetFunctionCode()
		{
			return this.functionCode;
		}

		/// <summary>
		/// A null argument array leaves both per-argument arrays null. Otherwise every type slot
		/// starts at int.MinValue and typesResolved starts false, so nothing about the argument
		/// types is taken as known at construction.
		/// </summary>
		public FormulaFunctions(int code, Evaluable[] args, SourceSpan position) : base(position)
		{
			this.typesResolved = false;
			this.cachedDate = null;
			this.cachedIndex = -1;
			this.iterationTolerance = 0.005D;
			this.functionCode = code;
			this.arguments = args;
			if (this.arguments != null)
			{
				this.argumentValues = new object[this.arguments.Length];
				this.argumentTypes = new int[this.arguments.Length];
				for (int i0 = 0; i0 < this.arguments.Length; i0 = i0 + 1)
				{
					this.argumentTypes[i0] = int.MinValue;
				}
			}
			else
			{
				this.argumentValues = null;
				this.argumentTypes = null;
			}
			// The same span is also passed to the base constructor. This copy is what ToInt and
			// UnixTimeStampToDateTime attach to their errors.
			this.location = position;
		}

		/// <summary>
		/// Marked NonSerialized, so .NET serialization leaves this field out of the serialized
		/// node.
		/// </summary>
		[NonSerialized]
		private cytanor.report.formula.IFormulaRuntimeContext context;

		private SourceSpan location;

		private int functionCode;

		private Evaluable[] arguments;

		private object[] argumentValues;

		private int[] argumentTypes;

		private bool typesResolved;

		private java.util.Date cachedDate;

		private int cachedIndex;

		private java.util.regex.Pattern cachedLikePattern;

		private static java.util.regex.Pattern numericPattern;

		private static long sharedTicks;

		private static int[] AlternateTypes;

		private static int[] NumberTypes;

		private static int[] DateTypes;

		private static java.util.Random random;

		private static double lastRandom;

		private double iterationTolerance;

		private SummaryField summaryField;

		private static cytanor.lib.list.IntStringMap functionNames;

		internal static string[] PercentEncodingTable;

		internal static object CompareValues(object first, object second)
		{
			return FormulaFunctions.DispatchByFirstArgument(java.lang.Integer.valueOf(1), first, second);
		}

		/// <summary>
		/// Returns null if any argument is null. The amount is cut to an int by intValue, so 2.9
		/// acts as 2, and an amount of 0 returns the input date as a Timestamp without touching the
		/// calendar.
		/// </summary>
		internal static java.sql.Timestamp DateAdd(object interval, object amount, object date)
		{
			if (interval == null || amount == null || date == null)
			{
				return null;
			}
			if (!(date is java.util.Date))
			{
				throw new java.lang.ArithmeticException("dateAdd: A DateTime is required here: " + date);
			}
			// A java.sql.Date is rebuilt as a plain java.util.Date from its millisecond value
			// before it is handed to the Calendar.
			if (date is java.sql.Date)
			{
				date = new java.util.Date(((java.sql.Date) date).getTime());
			}
			if (!(interval is string))
			{
				throw new java.lang.ArithmeticException("dateAdd: A String is required here: " + interval);
			}
			if (!(amount is java.lang.Number))
			{
				throw new java.lang.ArithmeticException("dateAdd: A Number is required here: " + amount);
			}
			int i = ((java.lang.Number) amount).intValue();
			if (i == 0)
			{
				if (date is java.sql.Timestamp)
				{
					return (java.sql.Timestamp) date;
				}
				else if (date is java.util.Date)
				{
					return new java.sql.Timestamp(((java.util.Date) date).getTime());
				}
				else
				{
					throw new java.lang.ArithmeticException("dateAdd: A Date or Datetime is required here: " + date);
				}
			}
			// The interval is lower-cased, so "Q" and "q" behave the same. Each test is a separate
			// if, and an unknown interval adds nothing, so it returns the original instant as a
			// new Timestamp. For example, "q" with 2 adds 6 months, and Calendar.add clamps the
			// day, so Aug 31 becomes Feb 28 or 29.
			string s = java.lang.String.instancehelper_toLowerCase((string) interval);
			java.util.Calendar calendar = cytanor.report.formula.FormatCache.GetCalendar(java.util.Locale.getDefault());
			calendar.setTime((java.util.Date) date);
			if (java.lang.String.instancehelper_equals(s, "yyyy"))
			{
				calendar.add(java.util.Calendar.YEAR, i);
			}
			if (java.lang.String.instancehelper_equals(s, "q"))
			{
				calendar.add(java.util.Calendar.MONTH, 3 * i);
			}
			if (java.lang.String.instancehelper_equals(s, "m"))
			{
				calendar.add(java.util.Calendar.MONTH, i);
			}
			if (java.lang.String.instancehelper_equals(s, "ww"))
			{
				calendar.add(java.util.Calendar.DAY_OF_MONTH, 7 * i);
			}
			// "w", "y" and "d" all add whole days, while "ww" adds weeks as 7 days each.
			if (java.lang.String.instancehelper_equals(s, "w") || (java.lang.String.instancehelper_equals(s, "y") || java.lang.String.instancehelper_equals(s, "d")))
			{
				calendar.add(java.util.Calendar.DAY_OF_MONTH, i);
			}
			if (java.lang.String.instancehelper_equals(s, "h"))
			{
				calendar.add(java.util.Calendar.HOUR, i);
			}
			if (java.lang.String.instancehelper_equals(s, "n"))
			{
				calendar.add(java.util.Calendar.MINUTE, i);
			}
			if (java.lang.String.instancehelper_equals(s, "s"))
			{
				calendar.add(java.util.Calendar.SECOND, i);
			}
			if (java.lang.String.instancehelper_equals(s, "ms"))
			{
				calendar.add(java.util.Calendar.MILLISECOND, i);
			}
			return new java.sql.Timestamp(calendar.getTimeInMillis());
		}

		/// <summary>
		/// Start is 1-based and defaults to 1 when null, and a start of 0 or below is clamped to
		/// the first character. A null count means "to the end", and a negative count becomes 0.
		/// Start and count are type-checked before text, so a bad start is reported even when text
		/// is not a string.
		/// </summary>
		internal static object Mid(object text, object start, object count, SourceSpan position)
		{
			if (text == null)
			{
				return null;
			}
			int num = 1;
			if (start is java.lang.Number)
			{
				num = ((java.lang.Number) start).intValue();
			}
			else if (start != null)
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, position, new object[]
				{
					"Mid",
					"number",
					java.lang.String.valueOf(text) + ", " + java.lang.String.valueOf(start) + ", " + java.lang.String.valueOf(count)
				});
			}
			int num2 = 0;
			if (count is java.lang.Number)
			{
				num2 = ((java.lang.Number) count).intValue();
				if (num2 < 0)
				{
					num2 = 0;
				}
			}
			else if (count != null)
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, position, new object[]
				{
					"Mid",
					"number",
					java.lang.String.valueOf(text) + ", " + java.lang.String.valueOf(start) + ", " + java.lang.String.valueOf(count)
				});
			}
			if (!(text is string))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, position, new object[]
				{
					"Mid",
					"string",
					java.lang.String.valueOf(text) + ", " + java.lang.String.valueOf(start) + ", " + java.lang.String.valueOf(count)
				});
			}
			int length = java.lang.String.instancehelper_length((string) text);
			if (length == 0)
			{
				return "";
			}
			num--;
			if (num < 0)
			{
				num = 0;
			}
			if (num > length)
			{
				return "";
			}
			// If start plus count runs past the end, the rest of the string is returned instead.
			// For example, Mid("report", 2, 3): num=1, 1+3=4 ≤ 6, giving substring(1,4)="epo".
			// Mid("abc", 2, 5): 1+5 > 3, giving "bc".
			if (num + num2 <= length && count != null)
			{
				return java.lang.String.instancehelper_substring((string) text, num, num2 + num);
			}
			return java.lang.String.instancehelper_substring((string) text, num);
		}

		public static java.util.Date ToDateTime(object value, cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			if (value == null)
			{
				return null;
			}
			if (value is java.util.Date)
			{
				return new java.sql.Timestamp(((java.util.Date) value).getTime());
			}
			// A number is read as a day count from 30 Dec 1899, since the deprecated Date
			// constructor takes year-1900 and a 0-based month and normalises overflowing days and
			// seconds. The fraction is truncated to whole seconds. For example, 1.5 gives day 31
			// and 43200 seconds, which is 31 Dec 1899 12:00.
			if (value is java.lang.Number)
			{
				double num = ((java.lang.Number) value).doubleValue();
				int num2 = ByteCodeHelper.d2i(num);
				int num3 = ByteCodeHelper.d2i((num - num2) * 86400.0);
				return new java.sql.Timestamp(new java.util.Date(-1, 11, 30 + num2, 0, 0, num3).getTime());
			}
			if (!(value is string))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, null, new object[]
				{
					"dateTime",
					"string",
					value
				});
			}
			try
			{
				try
				{
					return cytanor.report.formula.FormatCache.GetMediumDateTimeFormat(runtimeContext.GetLocale()).parse((string) value);
				}
				catch (java.text.ParseException)
				{
				}
				try
				{
					return cytanor.report.formula.FormatCache.GetShortDateTimeFormat(runtimeContext.GetLocale()).parse((string) value);
				}
				catch (java.text.ParseException)
				{
				}
				// Strict short-date attempt: it only succeeds when the whole trimmed text is
				// consumed. The format's own leniency is put back in finally, whether or not
				// parsing succeeded.
				java.text.DateFormat dateFormat = cytanor.report.formula.FormatCache.GetShortDateFormat(runtimeContext.GetLocale());
				bool lenient = dateFormat.isLenient();
				try
				{
					dateFormat.setLenient(false);
					java.text.ParsePosition parsePosition = new java.text.ParsePosition(0);
					string s = java.lang.String.instancehelper_trim((string) value);
					java.util.Date shortDate = dateFormat.parse(s, parsePosition);
					if (shortDate != null && parsePosition.getIndex() == java.lang.String.instancehelper_length(s))
					{
						return shortDate;
					}
				}
				finally
				{
					dateFormat.setLenient(lenient);
				}
				string[] array = new string[]
				{
					"M/d/yy h:mm a",
					"M/d/yy h:mma",
					"d. MMMM yyyy HH:mm:ss z",
					"dd.MM.yyyy HH:mm:ss",
					"dd.MM.yyyy HH:mm",
					"dd.MM.yyyy",
					"MMM dd, yy h:mm a",
					"MMM dd, yy h:mma",
					"MMM dd, yy HH:mm",
					"MMM dd, yy",
					"MMM dd yyyy",
					"MMM. dd, yy h:mm a",
					"MMM. dd, yy h:mma",
					"MMM. dd, yy HH:mm",
					"MMM. dd, yy",
					"MMMM dd, yy",
					"dd-MMM-yyyy hh:mm:ss a",
					"dd-MMM-yyyy hh:mm:ssa",
					"dd-MMM-yyyy HH:mm:ss",
					"dd MMM yyyy h:mm a",
					"dd MMM yyyy h:mma",
					"dd MMM yyyy HH:mm",
					"dd-MMM-yyyy h:mm a",
					"dd-MMM-yyyy h:mma",
					"dd-MMM-yyyy HH:mm",
					"dd-MM-yyyy hh:mm:ss a",
					"dd-MM-yyyy hh:mm:ssa",
					"dd-MM-yyyy HH:mm:ss",
					"dd-MM-yyyy h:mm a",
					"dd-MM-yyyy h:mma",
					"dd-MM-yyyy HH:mm",
					"dd-MM-yyyy",
					"dd-MMM-yyyy",
					"yyyy-MM-dd hh:mm:ss a",
					"yyyy-MM-dd hh:mm:ssa",
					"yyyy-MM-dd HH:mm:ss",
					"yyyy-MM-dd",
					"MM/dd/yy h:mm:ss a",
					"MM/dd/yy h:mm:ssa",
					"MM/dd/yy H:mm:ss",
					"yyyy/M/dd h:mm:ss a",
					"yyyy/M/dd h:mm:ssa",
					"yyyy/M/dd HH:mm:ss",
					"MM/dd/yy h:mm a",
					"MM/dd/yy h:mma",
					"MM/dd/yy H:mm",
					"MM/dd/yy",
					"MM-yy",
					"dd/MMM/yyyy:HH:mm:ss z",
					"h:mm:ss a",
					"h:mm:ssa",
					"HH:mm:ss",
					"h:mm a",
					"h:mma",
					"HH:mm",
					"E,MMM dd, yyyy",
					"yyyy.MM.dd",
					"dd MMM yy"
				};
				// Each pattern is tried in list order and parse(String, ParsePosition) accepts a
				// prefix match, so the first pattern that parses wins even if text remains.
				// Reordering the list can change results. A failed parse leaves the position index
				// unchanged, so one ParsePosition is reused.
				java.text.ParsePosition parsePosition2 = new java.text.ParsePosition(0);
				java.util.Date date = null;
				for (int i = 0; i < array.Length; i++)
				{
					java.text.DateFormat dateFormat2 = cytanor.report.formula.FormatCache.GetNamedDateFormat(array[i], runtimeContext.GetLocale());
					dateFormat2.setLenient(false);
					date = dateFormat2.parse(java.lang.String.instancehelper_trim((string) value), parsePosition2);
					if (date != null)
					{
						break;
					}
				}
				// Last resort: a strict short-date parse of the untrimmed text. If it also fails,
				// error ffy is raised with "Date" and the value.
				if (date == null)
				{
					java.text.DateFormat dateFormat3 = cytanor.report.formula.FormatCache.GetShortDateFormat(runtimeContext.GetLocale());
					bool lenient2 = dateFormat3.isLenient();
					try
					{
						dateFormat3.setLenient(false);
						return dateFormat3.parse((string) value);
					}
					catch (java.text.ParseException)
					{
					}
					finally
					{
						dateFormat3.setLenient(lenient2);
					}
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffy, null, new object[]
					{
						"Date",
						value
					});
				}
				return new java.sql.Timestamp(date.getTime());
			}
			catch (java.lang.IllegalArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Date.getDay is 0 for Sunday through 6 for Saturday. The first day of the week comes from
		/// n when it is 1 to 7, otherwise from FormulaComparer. The result is 1 to 7 counted from
		/// that day. For example, with first day 2: Monday (1) ≥ 1 gives 1-0=1, and Sunday (0)
		/// gives 0+6+1=7.
		/// </summary>
		public static java.lang.Integer GetWeekdayNumber(java.util.Date d, java.lang.Number n)
		{
			if (d == null)
			{
				return null;
			}
			int firstDayOfWeek = cytanor.report.formula.FormulaComparer.getFirstDayOfWeek();
			if (n != null)
			{
				int num = n.intValue();
				if (num >= 1 && num <= 7)
				{
					firstDayOfWeek = num;
				}
			}
			int num2 = firstDayOfWeek - 1;
			int num3 = d.getDay();
			int num4;
			if (num3 >= num2)
			{
				num4 = num3 - (num2 - 1);
			}
			else
			{
				num4 = num3 + (7 - num2 + 1);
			}
			return java.lang.Integer.valueOf(num4);
		}

		/// <summary>
		/// Uses a fixed function code and keeps the given index in cachedIndex, which the main
		/// constructor sets to -1.
		/// </summary>
		public FormulaFunctions(Evaluable[] args, SourceSpan position, int index) : this(1183, args, position)
		{
			this.cachedIndex = index;
		}

		/// <summary>
		/// Spans from 3 quarters to 4 quarters after the current date, so 15 Jan yields 15 Oct to
		/// 15 Jan of the next year, with unit "d".
		/// </summary>
		protected internal virtual object CreateQuarterRange(SourceSpan position)
		{
			java.sql.Date date = this.ToSqlDate(FormulaFunctions.DateAdd("q", java.lang.Integer.valueOf(3), this.GetCurrentDate()));
			java.sql.Date date0 = this.ToSqlDate(FormulaFunctions.DateAdd("q", java.lang.Integer.valueOf(4), this.GetCurrentDate()));
			return new RangeExpression(date, date0, "d", true, false, position);
		}

		/// <summary>
		/// Negative values are floored, so -2.5 gives -3. Non-negative values go through intValue,
		/// which truncates, so 2.7 gives 2. This makes the result the largest integer not above the
		/// input.
		/// </summary>
		private java.lang.Number ToInt(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			if (!(obj is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]
				{
					"Int",
					"Number",
					obj
				});
			}
			double num = ((java.lang.Number) obj).doubleValue();
			if (num < 0.0)
			{
				return java.lang.Integer.valueOf(ByteCodeHelper.d2i(java.lang.Math.floor(num)));
			}
			return java.lang.Integer.valueOf(((java.lang.Number) obj).intValue());
		}

		/// <summary>
		/// Seconds are multiplied by 1000 to get milliseconds since the epoch, so 86400 gives the
		/// epoch plus one day. Only a string time zone triggers conversion from the default zone's
		/// ID to that zone. Any other time-zone value is ignored.
		/// </summary>
		private java.sql.Timestamp UnixTimeStampToDateTime(object seconds, object timeZone)
		{
			if (seconds == null)
			{
				return null;
			}
			if (!(seconds is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]
				{
					"UnixTimeStampToDateTime",
					"number",
					seconds
				});
			}
			if (timeZone != null && timeZone is string)
			{
				java.util.Date date = new java.util.Date(((java.lang.Number) seconds).longValue() * 1000L);
				string iD = java.util.TimeZone.getDefault().getID();
				return this.ToTimestamp(date, iD, timeZone);
			}
			return new java.sql.Timestamp(((java.lang.Number) seconds).longValue() * 1000L);
		}

		/// <summary>
		/// A null result from ConvertTimeZone is passed on as null instead of being turned into a
		/// Timestamp.
		/// </summary>
		private java.sql.Timestamp ToTimestamp(object date, object fromZone, object toZone)
		{
			java.lang.Long l = this.ConvertTimeZone(date, fromZone, toZone);
			if (l == null)
			{
				return null;
			}
			return new java.sql.Timestamp(l.longValue());
		}

		/// <summary>
		/// Spans from the current date to two quarters (6 months) later, with unit "d".
		/// </summary>
		protected internal virtual object CreateQuarterStartRange(SourceSpan position)
		{
			java.sql.Date date = this.ToSqlDate(FormulaFunctions.DateAdd("q", java.lang.Integer.valueOf(2), this.GetCurrentDate()));
			return new RangeExpression(this.GetCurrentDate(), date, "d", true, false, position);
		}

		/// <summary>
		/// Delegates to Truncate with a second argument of 0.
		/// </summary>
		private java.lang.Number ToNumberValue(object obj)
		{
			return this.Truncate(obj, java.lang.Integer.valueOf(0));
		}
	}
}
