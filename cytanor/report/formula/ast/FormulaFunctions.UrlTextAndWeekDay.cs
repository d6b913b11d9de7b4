/*
 * Supplies three helpers on the formula function node: a date range built relative to the current
 * date, text read from a location resolved against the report file, and a weekday name looked up
 * from its number. The two public-facing helpers take loosely typed object arguments and use
 * defaults when those are null or of the wrong type. The context field is cast to IFieldContext
 * for the report file and to ILocaleContext for the fallback locale.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CreateCalculation(SourceSpan position)
		{
			// Each bound calls GetCurrentDate separately, shifts it by -90 or -60 with the "w"
			// unit, and converts it with ToSqlDate before the range is built at the given
			// position.
			return new RangeExpression(ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(-90), GetCurrentDate())), ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(-60), GetCurrentDate())), "d", true, false, position);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string ReadTextFromUrl(object location, object encoding)
		{
			string path = java.lang.Object.instancehelper_toString(location);
			try
			{
				java.io.InputStream inputStream;
				try
				{
					// A relative path is resolved against the report file's URL. Text that cannot
					// form a URL falls to the catch below and is opened as a local file path
					// instead.
					java.net.URL url = new java.net.URL(((IFieldContext)context).getReportFile(), path);
					java.net.URLConnection connection = url.openConnection();
					string contentCharset = ExtractCharset(connection.getContentType());
					// The connection's charset is used only when the caller gave no encoding or an
					// empty one, so an explicit encoding always wins.
					if (contentCharset != null && (encoding == null || java.lang.String.instancehelper_equals("", encoding)))
					{
						encoding = contentCharset;
					}
					if (connection is java.net.HttpURLConnection)
					{
						connection.setAllowUserInteraction(false);
					}
					inputStream = connection.getInputStream();
				}
				catch (java.net.MalformedURLException)
				{
					inputStream = new java.io.FileInputStream(path);
				}
				string charset = encoding == null ? "" : java.lang.Object.instancehelper_toString(encoding);
				java.io.BufferedReader bufferedReader = java.lang.String.instancehelper_equals(charset, "") ? new java.io.BufferedReader(new java.io.InputStreamReader(inputStream)) : new java.io.BufferedReader(new java.io.InputStreamReader(inputStream, charset));
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				string line;
				while (true)
				{
					line = bufferedReader.readLine();
					if (line == null)
					{
						break;
					}
					// Lines are joined with a single '\n' and no trailing newline. This turns \r\n
					// input into \n, and an empty source yields an empty string.
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append('\n');
					}
					stringBuilder.append(line);
				}
				bufferedReader.close();
				return stringBuilder.toString();
			}
			catch (java.io.IOException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(java.lang.Throwable.instancehelper_toString(ex));
				}
				string userFriendlyErrorMessage = global::cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex);
				int num = -1;
				throw new ReportException(userFriendlyErrorMessage, num);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object GetWeekDayName(object obj, object obj2, object obj3)
		{
			if (obj == null)
			{
				return null;
			}
			bool flag = true;
			// Short names are used only when obj2 is a Boolean equal to TRUE. Null, other types
			// and FALSE all select the full names.
			if (obj2 == null || !(obj2 is java.lang.Boolean) || java.lang.Object.instancehelper_equals(obj2, java.lang.Boolean.FALSE))
			{
				flag = false;
			}
			int num = 1;
			// obj3 sets the starting day. A non-number or a value outside 1 to 7 silently becomes
			// 1, and fractional numbers are truncated by intValue.
			if (obj3 != null && obj3 is java.lang.Number)
			{
				num = ((java.lang.Number)obj3).intValue();
				if (num < 1 || num > 7)
				{
					num = 1;
				}
			}
			if (obj is java.lang.Number)
			{
				int num2 = ((java.lang.Number)obj).intValue();
				if (num2 < 1 || num2 > 7)
				{
					throw FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] { "weekDayName", "Number (1 ... 7)", obj });
				}
				java.text.DateFormatSymbols dateFormatSymbols = new java.text.DateFormatSymbols(((ILocaleContext)context).GetFallbackLocale());
				string[] array = (!flag) ? dateFormatSymbols.getWeekdays() : dateFormatSymbols.getShortWeekdays();
				// Java's weekday arrays leave index 0 empty and use 1 to 7, so the sum is wrapped
				// back into that range. For example, num2 3 with num 1 gives index 3, num2 7 with
				// num 2 gives 9 & 7 = 1, and num2 7 with num 7 gives 14 & 7 = 6. Sums never exceed
				// 14, so the mask is enough.
				if (num2 + num > 8)
				{
					return array[num2 + num & 7];
				}
				return array[num2 + num - 1];
			}
			throw FormulaException.create(global::cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] { "weekDayName", "Number", obj });
		}
	}
}
