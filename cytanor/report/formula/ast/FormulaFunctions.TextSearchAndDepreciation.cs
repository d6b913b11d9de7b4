/*
 * Spreadsheet-style functions for report formulas: depreciation and present value, substring and
 * reverse search, number-to-words, report summary fields, relative date ranges, and evaluation at
 * a neighbouring row. Most value functions return null when a required argument is null and throw
 * a FormulaException carrying the function name and offending values on a wrong type. Numeric
 * results go through FutureValue with the argument 2. Several thin wrappers only fix arguments
 * before delegating, such as ToWordsDefault to FindPosition to InStrRev. The row helpers move the
 * shared row source cursor and always move it back.
 */
namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Divides the depreciable amount evenly over the life: cost 1000, salvage 100 and life 9
		/// give (1000 - 100) / 9 = 100, which is passed to FutureValue.
		/// </summary>
		private object Sln(object costValue, object salvageValue, object lifeValue)
		{
			if (null == costValue || null == salvageValue || null == lifeValue)
			{
				return null;
			}
			if (!(costValue is java.lang.Number) || !(salvageValue is java.lang.Number) || !(lifeValue is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
								"SLN", "number",
								new java.lang.StringBuilder().append(costValue).append(" ").append(salvageValue).append("  ").append(lifeValue).toString()});
			}
			double life = ((java.lang.Number)lifeValue).doubleValue();
			// A zero or negative life yields null instead of dividing by it.
			if (life <= 0d)
			{
				return null;
			}
			double cost = ((java.lang.Number)costValue).doubleValue();
			double salvage = ((java.lang.Number)salvageValue).doubleValue();
			return FutureValue(java.lang.Double.valueOf((cost - salvage) / life), java.lang.Integer.valueOf(2));
		}

		/// <summary>
		/// Passes null as the fifth argument, so the payment type defaults to 0.
		/// </summary>
		private object Pv(object obj1, object obj2, object obj3, object obj4)
		{
			return Pv(obj1, obj2, obj3, obj4, null);
		}

		private object Pv(object obj1, object obj2, object obj3, object obj4, object obj5)
		{
			// The future value and type may be null and default to 0, but rate, periods and
			// payment may not.
			if (null == obj1 || null == obj2 || null == obj3)
			{
				return null;
			}
			if (!(obj1 is java.lang.Number) || !(obj2 is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
								"PV", "number",
								new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).toString()});
			}
			double rate = ((java.lang.Number)obj1).doubleValue();
			// intValue truncates periods, so 2.9 counts as 2, and anything below 1 returns null.
			int periods = ((java.lang.Number)obj2).intValue();
			if (periods < 1)
			{
				return null;
			}
			double payment = ((java.lang.Number)obj3).doubleValue();
			double futureValue = 0d;
			if (null != obj4)
			{
				futureValue = ((java.lang.Number)obj4).doubleValue();
			}
			int type = 0;
			if (null != obj5)
			{
				type = ((java.lang.Number)obj5).intValue();
				// Any nonzero type is treated as 1, which scales each payment by (1 + rate).
				if (0 != type)
				{
					type = 1;
				}
			}
			double result = 0d;
			// A rate of zero gives minus payment times periods minus future value, and below zero
			// the result stays 0. Neither case divides by the rate.
			if (0d == rate)
			{
				result = -(payment * periods) - futureValue;
			}
			else if (0 < rate)
			{
				// Example with rate 0.1, periods 2, payment 100 and type 0: annuity = -(100 *
				// (1.21 - 1) / 0.1) = -210, and the result is -210 / 1.21, about -173.55.
				double annuity = -(payment * (1d + rate * type) *
				                   ((global::System.Math.Pow(1d + rate, periods) - 1d) / rate));
				result = (annuity - futureValue) / global::System.Math.Pow(1d + rate, periods);
			}
			return FutureValue(java.lang.Double.valueOf(result), java.lang.Integer.valueOf(2));
		}

		/// <summary>
		/// Returns the element count itself, not the last index, and throws ArithmeticException
		/// instead of returning a value for a null array.
		/// </summary>
		protected internal static java.lang.Integer UBound(object[] objarr)
		{
			if (null != objarr)
			{
				return java.lang.Integer.valueOf(objarr.Length);
			}
			throw new java.lang.ArithmeticException("uBound: Array variable required here:" + java.lang.String.valueOf((object)objarr));
		}

		protected internal virtual string GetFormulaText(cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			try
			{
				// The source name goes through ApplyNullBehavior with mode 11 before being cast to
				// string.
				return (string)FormulaBuiltins.ApplyNullBehavior(((cytanor.report.formula.IFieldContext)runtimeContext).GetSourceName(), 11, runtimeContext);
			}
			catch (global::System.Exception firstEx)
			{
				var lastEx = global::ikvm.runtime.Util.mapException(firstEx);
				if (!(lastEx is java.lang.Exception)) throw;
				// Unlike the summary getters, a FormulaErrorException propagates here, while any
				// other Java exception turns the text into an empty string.
				if (lastEx is FormulaErrorException)
				{
					throw;
				}
				return "";
			}
		}

		/// <summary>
		/// Starts on the first of the current month one year back and ends the day after today's
		/// day in that month a year ago. If today is day 15 of month M in year Y, the range runs
		/// from day 1 of M in Y-1 up to day 16 of M in Y-1.
		/// </summary>
		private object BuildDateRange(SourceSpan position)
		{
			java.lang.Integer year = context.GetAstRoot().GetYear(DateAdd("yyyy", java.lang.Integer.valueOf(-1), GetCurrentDate()));
			java.lang.Integer month = context.GetAstRoot().GetMonth(GetCurrentDate());
			java.sql.Date startDate = MakeDate(year, month, java.lang.Integer.valueOf(1));
			java.util.Date endDate = NextDay((java.util.Date)MakeDate(year, month, context.GetAstRoot().GetDay(GetCurrentDate())));
			return new RangeExpression(startDate, endDate, "d", true, false, position);
		}

		/// <summary>
		/// Passes -1 as the start, so InStrRev searches the whole first string with compare mode 0.
		/// </summary>
		private java.lang.Number ToWordsDefault(object obj1, object obj2)
		{
			return FindPosition(obj1, obj2, java.lang.Integer.valueOf(-1));
		}

		/// <summary>
		/// A null number returns null before the second argument is checked, and both must be
		/// Numbers. The optional locale text picks the FormulaLang bundle, with the context's
		/// fallback locale used when it is null or empty.
		/// </summary>
		protected internal virtual object ToWords(object obj1, object obj2, object obj3)
		{
			if (null == obj1)
			{
				return null;
			}
			if (!(obj1 is java.lang.Number) || !(obj2 is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
								"ToWords", "number",
								new java.lang.StringBuilder().append(obj1).append(", ").append(obj2).append(" )").toString()});
			}
			java.util.Locale locale;
			if (null != obj3 && 0 < java.lang.String.valueOf(obj3).Length)
			{
				string localeText = java.lang.String.valueOf(obj3);
				// checkLocaleString returns an error message for bad locale text, and that message
				// is raised as ffn.
				string localeError = cytanor.lib.util.LocaleUtils.checkLocaleString(localeText);
				if (null != localeError)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffn, location, new object[]{localeError});
				}
				locale = cytanor.lib.util.LocaleUtils.valueOf(localeText);
			}
			else
			{
				locale = ((cytanor.report.formula.ILocaleContext)context).GetFallbackLocale();
			}
			try
			{
				// The bundle is loaded through this class's class loader, and a missing bundle
				// makes the function return null instead of failing.
				cytanor.report.i18n.FormulaLang formulaLang =
					(cytanor.report.i18n.FormulaLang)(object)java.util.ResourceBundle.getBundle("cytanor.report.i18n.FormulaLang", locale, ikvm.@internal.ClassLiteral<FormulaFunctions>.Value.getClassLoader());
				return formulaLang.toWords((java.lang.Number)obj1, (java.lang.Number)obj2);
			}
			catch (java.util.MissingResourceException)
			{
				return null;
			}
		}

		/// <summary>
		/// Both overloads forward to Rate and fill the missing trailing arguments with null.
		/// </summary>
		protected internal virtual object RoundTo(object obj1, object obj2, object obj3, object obj4)
		{
			return Rate(obj1, obj2, obj3, obj4, null, null);
		}

		protected internal virtual object RoundTo(object obj1, object obj2, object obj3, object obj4, object obj5)
		{
			return Rate(obj1, obj2, obj3, obj4, obj5, null);
		}

		protected internal virtual string GetReportTitle(cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			try
			{
				// GetReportTitle, GetComments and GetAuthor share one pattern: read a summary
				// field, apply null mode 11, and turn any Java exception into an empty string
				// while rethrowing non-Java ones.
				return (string)FormulaBuiltins.ApplyNullBehavior(((cytanor.report.formula.IFieldContext)runtimeContext).getSummaryInfo().getReportTitle(), 11, runtimeContext);
			}
			catch (global::System.Exception firstEx)
			{
				var lastEx = global::ikvm.runtime.Util.mapException(firstEx);
				if (!(lastEx is java.lang.Exception)) throw;
				return "";
			}
		}

		/// <summary>
		/// Covers the previous year from the first day of its first month up to the day after
		/// today's month and day in that year.
		/// </summary>
		private object BuildRange(SourceSpan position)
		{
			java.lang.Integer year = context.GetAstRoot().GetYear(DateAdd("yyyy", java.lang.Integer.valueOf(-1), GetCurrentDate()));
			java.sql.Date startDate = MakeDate(year, java.lang.Integer.valueOf(1), java.lang.Integer.valueOf(1));
			java.util.Date endDate = NextDay((java.util.Date)MakeDate(year, context.GetAstRoot().GetMonth(GetCurrentDate()), context.GetAstRoot().GetDay(GetCurrentDate())));
			return new RangeExpression(startDate, endDate, "d", true, false, position);
		}

		private object SearchText(object obj1, object obj2)
		{
			return Mid(obj1, obj2, null, location);
		}

		private java.lang.Number FindPosition(object obj1, object obj2, object obj3)
		{
			// Fixes compare mode 0, so the reverse search stays case-sensitive.
			return InStrRev(obj1, obj2, obj3, java.lang.Integer.valueOf(0));
		}

		/// <summary>
		/// Sum-of-years'-digits depreciation: cost 1000, salvage 100, life 5 and period 1 give 900
		/// * 5 * 2 / (5 * 6) = 300.
		/// </summary>
		private object Syd(object costValue, object salvageValue, object lifeValue, object periodValue)
		{
			if (null == costValue || null == salvageValue || null == lifeValue)
			{
				return null;
			}
			// The period has no null check, so a null period fails the Number test and throws
			// instead of returning null.
			if (!(costValue is java.lang.Number) || !(salvageValue is java.lang.Number) || !(lifeValue is java.lang.Number) || !(periodValue is java.lang.Number))
			{
				throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
								"SYD", "number",
								new java.lang.StringBuilder().append(costValue).append(" ").append(salvageValue).append("  ").append(lifeValue).append("  ").append(periodValue).toString()});
			}
			double life = ((java.lang.Number)lifeValue).doubleValue();
			if (life <= 0d)
			{
				return null;
			}
			double period = ((java.lang.Number)periodValue).doubleValue();
			// A period beyond the life returns null, as does a non-positive life.
			if (period > life)
			{
				return null;
			}
			double cost = ((java.lang.Number)costValue).doubleValue();
			double salvage = ((java.lang.Number)salvageValue).doubleValue();
			double numerator = (cost - salvage) * (life - period + 1d) * 2d;
			double denominator = life * (life + 1d);
			return FutureValue(java.lang.Double.valueOf(numerator / denominator), java.lang.Integer.valueOf(2));
		}

		/// <summary>
		/// Sets iterationTolerance from the size of d in tiers: above 10000 gives 0.025, above 700
		/// gives 0.005, and above 100 gives 0.001 only while the tolerance is at least 0.001.
		/// </summary>
		private void AdjustRateStep(double d)
		{
			if (global::System.Math.Abs(d) > 10000d)
			{
				iterationTolerance = 0.025;
			}
			else
			{
				if (global::System.Math.Abs(d) > 700d)
				{
					iterationTolerance = 0.005;
				}
				else
				{
					if (global::System.Math.Abs(d) > 100d && 0.001 <= iterationTolerance)
					{
						iterationTolerance = 0.001;
					}
					else
					{
						// In every other case the tolerance shrinks by 0.0001 on each call, so
						// repeated small values keep narrowing it.
						iterationTolerance -= 0.0001;
					}
				}
			}
		}

		protected internal virtual string GetComments(cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			try
			{
				return (string)FormulaBuiltins.ApplyNullBehavior(((cytanor.report.formula.IFieldContext)runtimeContext).getSummaryInfo().getComments(), 11, runtimeContext);
			}
			catch (global::System.Exception firstEx)
			{
				var lastEx = global::ikvm.runtime.Util.mapException(firstEx);
				if (!(lastEx is java.lang.Exception)) throw;
				return "";
			}
		}

		private object BuildCurrentRange(SourceSpan position)
		{
			// The range is open, starting today with a null end.
			return new RangeExpression(ToSqlDate(GetCurrentDate()), null, "d", true, false, position);
		}

		private object Left(object obj1, object obj2)
		{
			if (null == obj1)
			{
				return null;
			}
			// A null length leaves 0, so a string yields an empty result.
			int length = 0;
			if (obj2 is java.lang.Number)
			{
				length = ((java.lang.Number)obj2).intValue();
				// A negative length is rejected here, which Right does not do.
				if (length < 0)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
									"Left", "positive number",
									"length = " + length});
				}
			}
			else
			{
				if (null != obj2)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
									"Left", "number", obj2});
				}
			}
			if (obj1 is string)
			{
				string text = (string)obj1;
				if (text.Length == 0)
				{
					return "";
				}
				// The length is clamped to the text, so "hello" with 10 returns "hello".
				if (length > text.Length)
				{
					length = text.Length;
				}
				return text.Substring(0, length);
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
							"Left", "string", obj1});
		}

		private object SearchFromStart(object obj1, object obj2, object obj3)
		{
			// Fixes the fourth argument to 1, the fifth to -1 and the sixth to null.
			return cytanor.report.formula.FormulaComparer.ReplaceSubstring(obj1, obj2, obj3, java.lang.Integer.valueOf(1), java.lang.Integer.valueOf(-1), null);
		}

		/// <summary>
		/// Returns a 1-based position, or 0 when not found or when either string is null. "abcabc"
		/// searching for "bc" gives LastIndexOf 4 and so 5.
		/// </summary>
		private java.lang.Number InStrRev(object obj1, object obj2, object obj3, object obj4)
		{
			if (null == obj1 || null == obj2)
			{
				return java.lang.Integer.valueOf(0);
			}
			int start = -1;
			if (obj3 is java.lang.Number)
			{
				start = ((java.lang.Number)obj3).intValue();
				// A start of 0 is treated as 1.
				if (0 == start)
				{
					start = 1;
				}
				// Starts below -1 or past the text length fall back to -1, which searches the
				// whole text.
				if (-1 > start || start > ((string)obj1).Length)
				{
					start = -1;
				}
			}
			int compareMode = 1;
			if (obj4 is java.lang.Number)
			{
				compareMode = ((java.lang.Number)obj4).intValue();
			}
			if (obj1 is string && obj2 is string)
			{
				string text = (string)obj1;
				string search = (string)obj2;
				// Any nonzero compare mode, including the default 1, lowercases both strings to
				// match case-insensitively.
				if (0 != compareMode)
				{
					text = text.ToLower();
					search = search.ToLower();
				}
				if (-1 == start)
				{
					return java.lang.Integer.valueOf(1 + text.LastIndexOf(search, global::System.StringComparison.Ordinal));
				}
				// With a start, only the first start characters are searched: "abcabc", "bc" and
				// start 3 search "abc" and return 2.
				return java.lang.Integer.valueOf(1 + text.Substring(0, start).LastIndexOf(search, global::System.StringComparison.Ordinal));
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
							"inStrRev", "string",
							new java.lang.StringBuilder().append(obj1).append("  ").append(obj2).toString()});
		}

		protected internal virtual object EvaluatePrevious(Evaluable e)
		{
			// Evaluates the expression with the row source stepped back one row and returns null
			// when no row source is set.
			cytanor.report.formula.IFieldContext fieldContext = (cytanor.report.formula.IFieldContext)context;
			if (null == fieldContext.GetFieldKind() || null == fieldContext.GetFieldKind().GetRowSource())
			{
				return null;
			}
			cytanor.report.rowsource.IRowSource rowSource = fieldContext.GetFieldKind().GetRowSource();
			if (rowSource.GetColumnCount() <= 0)
			{
				return null;
			}
			try
			{
				rowSource.previous();
				return e.Evaluate(context);
			}
			finally
			{
				// The finally block steps forward again even if evaluation throws, so the cursor
				// stays on its original row.
				rowSource.next();
			}
		}

		protected internal virtual string GetAuthor(cytanor.report.formula.IFormulaRuntimeContext runtimeContext)
		{
			try
			{
				return (string)FormulaBuiltins.ApplyNullBehavior(((cytanor.report.formula.IFieldContext)runtimeContext).getSummaryInfo().getAuthor(), 11, runtimeContext);
			}
			catch (global::System.Exception firstEx)
			{
				var lastEx = global::ikvm.runtime.Util.mapException(firstEx);
				if (!(lastEx is java.lang.Exception)) throw;
				return "";
			}
		}

		private object BuildPreviousRange(SourceSpan position)
		{
			// The open range starts tomorrow, one day after the current date.
			return new RangeExpression(ToSqlDate(DateAdd("d", java.lang.Integer.valueOf(1), GetCurrentDate())), null, "d", true, false, position);
		}

		private object Right(object obj1, object obj2)
		{
			if (null == obj1)
			{
				return null;
			}
			int length = 0;
			if (obj2 is java.lang.Number)
			{
				// Negative lengths are not rejected here as they are in Left.
				length = ((java.lang.Number)obj2).intValue();
			}
			else
			{
				if (null != obj2)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
									"Right", "number", obj2});
				}
			}
			if (obj1 is string)
			{
				string text = (string)obj1;
				if (text.Length == 0)
				{
					return "";
				}
				if (length > text.Length)
				{
					length = text.Length;
				}
				// Takes the last length characters: "hello" with 2 takes Substring(3) and gives
				// "lo", and a null length gives "".
				return text.Substring(text.Length - length);
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[]{
							"Right", "string", obj1});
		}

		private object[] SearchWithDefaults(object obj1, object obj2, object obj3)
		{
			// Forwards to Split with 0 as the fourth argument.
			return Split(obj1, obj2, obj3, java.lang.Integer.valueOf(0));
		}

		private object SearchWithMode(object obj1, object obj2, object obj3, object obj4)
		{
			return cytanor.report.formula.FormulaComparer.ReplaceSubstring(obj1, obj2, obj3, obj4, java.lang.Integer.valueOf(-1), null);
		}

		protected internal virtual object EvaluateNext(Evaluable e)
		{
			// Mirror of EvaluatePrevious: it steps forward for the evaluation and back afterwards.
			cytanor.report.formula.IFieldContext fieldContext = (cytanor.report.formula.IFieldContext)context;
			if (null == fieldContext.GetFieldKind() || null == fieldContext.GetFieldKind().GetRowSource())
			{
				return null;
			}
			cytanor.report.rowsource.IRowSource rowSource = fieldContext.GetFieldKind().GetRowSource();
			// Returns null without moving when the column count is at least the row count.
			if (rowSource.GetColumnCount() >= rowSource.getRowCount())
			{
				return null;
			}
			try
			{
				rowSource.next();
				return e.Evaluate(context);
			}
			finally
			{
				// Stepping back in finally restores the cursor even when evaluation fails.
				rowSource.previous();
			}
		}
	}
}
