/*
 * Helpers behind formula built-in functions. They turn dates into times of day and seconds,
 * title-case text, round to a base, compute per-period interest, store and fetch typed variables,
 * parse charsets and SQL interval codes, read bytes from a URL or file, URL-encode text and build
 * week ranges. Several return null when a required argument is null. Several raise a
 * FormulaException coded ffu, naming the function and the bad values, when an argument has the
 * wrong type. They lean on other members of the same partial class, such as SetVariable,
 * GetTypedVariable, Payment, PrincipalPayment, DateAdd and GetCurrentDate. The shared location and
 * context fields supply error positions, locale, report file and the AST root.
 */
using cytanor.report.formula.number;
using cytanor.report.i18n;

using java.io;
using java.lang;
using java.math;
using java.net;
using java.text;
using java.util;

namespace cytanor.report.formula.ast
{
public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
{
	/// <summary>
	/// Drops the date part of a Date by rebuilding the Time from its hour, minute and second, so
	/// only the time of day is kept.
	/// </summary>
	private java.sql.Time ConvertToTime(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is Date)
		{
			Date date = (Date)obj;
			long num = date.getTime();
			java.sql.Time time2 = new java.sql.Time(num);
			return new java.sql.Time(time2.getHours(), time2.getMinutes(), time2.getSeconds());
		}
		throw FormulaException.create(ReportErrorCode.ffu, location, new object[] { "dateTimeToTime", "datetime", obj });
	}

	private object DateToSeconds(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is Date)
		{
			// Pattern "k" gives the hour as 1..24, with midnight shown as 24.
			SimpleDateFormat simpleDateFormat = new SimpleDateFormat("k");
			int num = ((Date)obj).getMinutes() * 60;
			int seconds = ((Date)obj).getSeconds();
			string s = simpleDateFormat.format(obj);
			int num2 = Integer.valueOf(s).intValue() * 3600;
			// At hour 24 with any minutes or seconds, the hour counts as 0, so 00:30:15 gives
			// 1815. Exactly midnight keeps 24 and gives 86400.
			if (String.instancehelper_equals(s, "24"))
			{
				if (num > 0 || seconds > 0)
				{
					num2 = 0;
				}
			}
			return Integer.valueOf(num2 + num + seconds);
		}
		throw FormulaException.create(ReportErrorCode.ffu, location, new object[] { "dateTimeToSeconds", "datetime", obj });
	}

	/// <summary>
	/// Capitalizes the first letter of each run of letters and lowercases the rest, and any
	/// non-letter starts a new run. For example, "hELLO o'neil 3rd" gives "Hello O'Neil 3Rd". Null
	/// gives an empty string.
	/// </summary>
	protected internal virtual string ToTitleCase(object obj)
	{
		if (obj == null)
		{
			return "";
		}
		string text = Object.instancehelper_toString(obj);
		StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(text));
		// flag is true while the next letter would start a word.
		bool flag = true;
		int num = 0;
		while (true)
		{
			if (num >= String.instancehelper_length(text))
			{
				break;
			}
			int num2 = String.instancehelper_charAt(text, num);
			bool flag2 = Character.isLetter((char)num2);
			if (flag)
			{
				if (flag2)
				{
					if (!Character.isTitleCase((char)num2))
					{
						stringBuilder.append(Character.toTitleCase((char)num2));
					}
					else
					{
						stringBuilder.append((char)num2);
					}
					flag = false;
				}
				else
				{
					stringBuilder.append((char)num2);
					flag = true;
				}
			}
			else
			{
				if (!flag2)
				{
					flag = true;
				}
				else
				{
					if (Character.isUpperCase((char)num2))
					{
						num2 = Character.toLowerCase((char)num2);
					}
				}
				stringBuilder.append((char)num2);
			}
			num++;
		}
		return stringBuilder.toString();
	}

	public virtual string FormatValue2(object obj)
	{
		return Translate(null, obj);
	}

	private object CallFunction(int summaryType, object obj, object obj2)
	{
		// This is read before the range checks, so obj2 must be a Number on every path.
		int num = ((Number)obj2).intValue();
		// Types 4 and 5 on a FormulaRange return its end and start directly instead of
		// summarizing.
		if (summaryType == 4)
		{
			if (obj is FormulaRange)
			{
				return GetRangeEnd(obj);
			}
		}
		if (summaryType == 5)
		{
			if (obj is FormulaRange)
			{
				return GetRangeStart(obj);
			}
		}
		// A single value is wrapped in a one-element array, while null and arrays pass through as
		// they are.
		if (obj != null && !(obj is object[]))
		{
			obj = new object[] { obj };
		}
		return (context.GetAstRoot()).EvaluateSummaryDefault(summaryType, (object[])obj, null, num);
	}

	/// <summary>
	/// Rounds obj to a multiple of the base obj2 using rounding mode num. A null base means 1 and a
	/// zero base throws ArithmeticException. A negative base is replaced by its absolute value, so
	/// -5 acts as 5.
	/// </summary>
	private Number RoundToBase(object obj, object obj2, int num)
	{
		if (!(obj is Number))
		{
			throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
			{
				"Round",
				"number",
				"->" + String.valueOf(obj) + "<- ," + String.valueOf(obj2) + " )"
			});
		}
		Number number;
		if (obj2 == null)
		{
			number = Integer.valueOf(1);
		}
		else
		{
			if (!(obj2 is Number))
			{
				throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
				{
					"Round",
					"number",
					obj + ", " + "->" + obj2 + "<- )"
				});
			}
			if (((Number)obj2).doubleValue() == 0.0)
			{
				string message = "Rounding base must not be zero";
				throw new ArithmeticException(message);
			}
			if (((Number)obj2).doubleValue() < 0.0)
			{
				if (obj2 is FormulaNumber)
				{
					number = ((FormulaNumber)obj2).Negate();
				}
				else if (obj2 is BigDecimal)
				{
					number = ((BigDecimal)obj2).negate();
				}
				else
				{
					number = Double.valueOf(-((Number)obj2).doubleValue());
				}
			}
			else
			{
				number = (Number)obj2;
			}
		}
		if (obj is FormulaNumber)
		{
			FormulaNumber formulaNumber = (FormulaNumber)obj;
			// An integral FormulaNumber is returned unchanged for any base, so 17 with base 5
			// stays 17 on this path.
			if (formulaNumber.IsIntegral())
			{
				return formulaNumber;
			}
			// num2 is 0 only for an Integer equal to 1, which is the null-base default, and that
			// case rounds a copy directly. Any other base, even a Double 1.0, goes through divide,
			// round and multiply.
			int num2 = (!Object.instancehelper_equals(number, Integer.valueOf(1))) ? 1 : 0;
			FormulaNumber divided = (num2 == 0) ? formulaNumber.CloneNumber() : formulaNumber.Divide(number);
			FormulaNumber rounded = divided.Round(0, num);
			return (num2 == 0) ? rounded : rounded.Multiply(number);
		}
		else
		{
			BigDecimal bigDecimal;
			if (obj is BigDecimal)
			{
				bigDecimal = (BigDecimal)obj;
			}
			else
			{
				// Other numbers are converted through their string form, so the decimal digits are
				// kept as printed.
				bigDecimal = new BigDecimal(Object.instancehelper_toString(obj));
			}
			BigDecimal bigDecimal2 = bigDecimal;
			BigDecimal bigDecimal3;
			if (number is BigDecimal)
			{
				bigDecimal3 = (BigDecimal)number;
			}
			else
			{
				bigDecimal3 = new BigDecimal(Object.instancehelper_toString(number));
			}
			BigDecimal bigDecimal4 = bigDecimal3;
			// Divides to scale 0 with mode num, then multiplies back. Under half-up rounding, 17
			// with base 5 gives 3.4, rounded to 3, so 15, and 18 gives 3.6, then 4, so 20.
			return bigDecimal2.divide(bigDecimal4, 0, num).multiply(bigDecimal4);
		}
	}

	/// <summary>
	/// Interest part of one payment, with rate obj, period obj2, period count obj3, present value
	/// obj4, optional future value obj5 and payment timing obj6, matching the order Payment reads
	/// them in.
	/// </summary>
	private object InterestPayment(object obj, object obj2, object obj3, object obj4, object obj5, object obj6)
	{
		if (obj == null || obj2 == null || obj3 == null || obj4 == null)
		{
			return null;
		}
		if (obj is Number && obj2 is Number && obj3 is Number)
		{
			double num = ((Number)obj).doubleValue();
			int num2 = ((Number)obj2).intValue();
			int num3 = ((Number)obj3).intValue();
			// A period outside 1..count returns null.
			if (num2 < 1 || num2 > num3)
			{
				return null;
			}
			int num4 = 0;
			// Any non-zero timing argument is normalized to 1.
			if (obj6 != null)
			{
				num4 = ((Number)obj6).intValue();
				if (num4 != 0)
				{
					num4 = 1;
				}
			}
			double num5 = 0.0;
			// Only a positive rate computes interest, so a zero or negative rate leaves it 0.
			if (num > 0.0)
			{
				// With payments at period start, the first period has no interest, so the zero
				// currency value is returned.
				if (num2 == 1 && num4 == 1)
				{
					return DefaultValueNode.ZeroCurrency;
				}
				// Interest is the full payment minus its principal part. Payments at start shift
				// the principal lookup back one period, so period 3 reads the principal for period
				// 2.
				double num6 = ((Number)Payment(obj, obj3, obj4, obj5, obj6)).doubleValue();
				double num7 = ((Number)PrincipalPayment(obj, Integer.valueOf(num2 - num4), obj3, obj4, obj5, null)).doubleValue();
				num5 = num6 - num7;
			}
			return FutureValue(Double.valueOf(num5), Integer.valueOf(2));
		}
		throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
		{
			"IPmt",
			"number",
			obj + " " + 
			obj2 + " " + 
			obj3
		});
	}

	private object StoreNumberVar(string str, object obj)
	{
		if (!(obj is Number))
		{
			throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
			{
				"storeNumberVar",
				"number",
				obj
			});
		}
		// After the Number check, the value is stored under type code 6.
		return SetVariable(str, obj, 6);
	}

	private string FormatMessage(string str, object[] array)
	{
		return MessageFormat.format(str, array);
	}

	internal virtual object[] EvaluateArgs(object[] array, object obj)
	{
		return FilterStrings(array, obj, Boolean.TRUE, Integer.valueOf(0));
	}

	/// <summary>
	/// Scans the semicolon-separated parts, with whitespace around each semicolon removed, for the
	/// first one holding charset= in any case, and returns the trimmed text after it. For example,
	/// "text/html; Charset=UTF-8" gives "UTF-8". An empty value or no match gives null.
	/// </summary>
	protected internal static string ExtractCharset(string str)
	{
		if (str == null)
		{
			return null;
		}
		string[] text = String.instancehelper_split(str, "\\s*;\\s*");
		string[] array = text;
		int num = array.Length;
		int i = 0;
		while (i < num)
		{
			string text2 = array[i];
			int num2 = String.instancehelper_indexOf(String.instancehelper_toLowerCase(text2), "charset=");
			if (num2 >= 0)
			{
				string text3 = String.instancehelper_trim(String.instancehelper_substring(text2, num2 + String.instancehelper_length("charset=")));
				return (String.instancehelper_length(text3) <= 0) ? null : text3;
			}
			i++;
		}
		return null;
	}

	private object FetchNumberVar(string str)
	{
		// Each fetch asks GetTypedVariable for the stored value under the expected class and
		// passes the function name along.
		return GetTypedVariable(str, ikvm.@internal.ClassLiteral<Number>.Value, "fetchNumberVar");
	}

	private object FetchCurrencyVar(string str)
	{
		return GetTypedVariable(str, ikvm.@internal.ClassLiteral<FormulaNumber>.Value, "fetchCurrencyVar");
	}

	private object FetchBooleanVar(string str)
	{
		return GetTypedVariable(str, ikvm.@internal.ClassLiteral<Boolean>.Value, "fetchBooleanVar");
	}

	private object FetchStringVar(string str)
	{
		return GetTypedVariable(str, ikvm.@internal.ClassLiteral<String>.Value, "fetchStringVar");
	}

	private object FetchDateVar(string str)
	{
		return GetTypedVariable(str, ikvm.@internal.ClassLiteral<Date>.Value, "fetchDateVar");
	}

	private static string ToSqlTsiInterval(string str)
	{
		// Parentheses become spaces and the result is trimmed, so "('q')" is matched as 'q'.
		string text = String.instancehelper_replace(str, '(', ' ');
		string text2 = String.instancehelper_replace(text, ')', ' ');
		string text3 = String.instancehelper_trim(text2);
		if (String.instancehelper_equalsIgnoreCase(text3, "'yyyy'"))
		{
			return "SQL_TSI_YEAR";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'q'"))
		{
			return "SQL_TSI_QUARTER";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'m'"))
		{
			return "SQL_TSI_MONTH";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'ww'"))
		{
			return "SQL_TSI_WEEK";
		}
		// Both 'd' and 'w' map to days.
		if (String.instancehelper_equalsIgnoreCase(text3, "'d'") || String.instancehelper_equalsIgnoreCase(text3, "'w'"))
		{
			return "SQL_TSI_DAY";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'h'"))
		{
			return "SQL_TSI_HOUR";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'n'"))
		{
			return "SQL_TSI_MINUTE";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'s'"))
		{
			return "SQL_TSI_SECOND";
		}
		if (String.instancehelper_equalsIgnoreCase(text3, "'ms'"))
		{
			return "SQL_TSI_FRAC_SECOND";
		}
		// An unmatched code is returned as the cleaned text, quotes included.
		return text3;
	}

	protected internal virtual byte[] ReadBytesFromFile(string str)
	{
		// The path is tried first relative to the report file, then as an absolute URL, then as a
		// local file path. Each failed step leaves url null for the next one.
		URL url = null;
		try
		{
			url = new URL(context.getReportFile(), str);
		}
		catch (MalformedURLException)
		{
		}
		catch (ReportException ex2)
		{
			BaseUtils.printStackTrace(ex2);
		}
		if (url == null)
		{
			try
			{
				url = new URL(str);
			}
			catch (MalformedURLException)
			{
				try
				{
					url = new File(str).toURI().toURL();
				}
				catch (MalformedURLException)
				{
				}
			}
		}
		if (url != null)
		{
			try
			{
				ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
				URLConnection uRLConnection = url.openConnection();
				uRLConnection.setAllowUserInteraction(false);
				InputStream inputStream;
				try
				{
					inputStream = uRLConnection.getInputStream();
				}
				catch (FileNotFoundException)
				{
					// A missing resource is rethrown at once to the outer handler, which logs it
					// and returns null.
					throw;
				}
				catch (IOException ex11)
				{
					// For HTTP, the body of an error response is read instead when the server sent
					// one. Otherwise the exception goes to the outer handler.
					if (uRLConnection is HttpURLConnection)
					{
						HttpURLConnection httpURLConnection = (HttpURLConnection)uRLConnection;
						inputStream = httpURLConnection.getErrorStream();
					}
					else
					{
						inputStream = null;
					}
					if (inputStream == null)
					{
						throw;
					}
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning(ex11);
					}
				}
				new cytanor.report.util.StreamPump(inputStream, byteArrayOutputStream).CopyRemainingAndClose();
				return byteArrayOutputStream.toByteArray();
			}
			catch (IOException ex19)
			{
				// Any read failure is logged when warnings are on, and the method then returns
				// null.
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("function bytesFromFile: unable to read data from " + url);
					BaseUtils.warning(ex19);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Letters, digits and !'()*-._~ are kept, and a space becomes '+'. Every other character is
	/// encoded as UTF-8, and each byte is looked up in PercentEncodingTable.
	/// </summary>
	public static string UrlEncode(string str)
	{
		if (str == null)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int num = String.instancehelper_length(str);
		int i = 0;
		while (i < num)
		{
			int num2 = String.instancehelper_charAt(str, i);
			if (65 <= num2 && num2 <= 90)
			{
				stringBuilder.append((char)num2);
			}
			else
			{
				if (97 <= num2 && num2 <= 122)
				{
					stringBuilder.append((char)num2);
				}
				else
				{
					if (48 <= num2 && num2 <= 57)
					{
						stringBuilder.append((char)num2);
					}
					else
					{
						if (num2 == 32)
						{
							stringBuilder.append('+');
						}
						else
						{
							switch ((char)num2)
							{
							case '!':
							case '\'':
							case '(':
							case ')':
							case '*':
							case '-':
							case '.':
							case '_':
							case '~':
								stringBuilder.append((char)num2);
								break;
							default:
								if (num2 <= 127)
								{
									stringBuilder.append(PercentEncodingTable[num2]);
								}
								else
								{
									if (num2 <= 2047)
									{
										// Two-byte form, used for chars 128..2047. For example,
										// 233 gives bytes 192|3 = 195 and 128|41 = 169.
										stringBuilder.append(PercentEncodingTable[192 | (num2 >> 6)]);
										stringBuilder.append(PercentEncodingTable[128 | (num2 & 63)]);
									}
									else
									{
										// Chars from 2048 up take three bytes, built from the top
										// 4, middle 6 and low 6 bits.
										stringBuilder.append(PercentEncodingTable[224 | (num2 >> 12)]);
										stringBuilder.append(PercentEncodingTable[128 | ((num2 >> 6) & 63)]);
										stringBuilder.append(PercentEncodingTable[128 | (num2 & 63)]);
									}
								}
								break;
							}
						}
					}
				}
			}
			i++;
		}
		return stringBuilder.toString();
	}

	/// <summary>
	/// Returns its input unchanged, and logs it only when debug output is on.
	/// </summary>
	public static string DebugTrace(string str)
	{
		if (BaseUtils.isDebug())
		{
			BaseUtils.debug(str);
		}
		return str;
	}

	/// <summary>
	/// Range from the Sunday of the current week to the end of today. The end is exclusive and set
	/// to the next day, so today is included.
	/// </summary>
	private object WeekStart(SourceSpan position)
	{
		Calendar instance = FormatCache.GetCalendar(context.GetLocale());
		instance.setTime(GetCurrentDate());
		// DAY_OF_WEEK numbers Sunday as 1 through Saturday as 7, so a Wednesday (4) steps back 3
		// days.
		int num = instance.get(Calendar.DAY_OF_WEEK);
		java.sql.Timestamp timestamp = DateAdd("d", Integer.valueOf(-num + 1), GetCurrentDate());
		return new RangeExpression(timestamp, this.NextDay(GetCurrentDate()), "d", true, false, position);
	}

	private object WeekStartDefault(object obj1, object obj2, object obj3, object obj4)
	{
		return this.Ddb(obj1, obj2, obj3, obj4, Integer.valueOf(2));
	}
}
}
