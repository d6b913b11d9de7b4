/*
 * Evaluates report-formula functions, mostly financial ones: double-declining depreciation, the
 * principal share of a loan payment, future value and an iterative interest-rate search, along
 * with string joining, URL decoding, date ranges and date-time construction. The financial
 * functions return null when a required argument is null, throw a FormulaException when arguments
 * are not numbers, and round their results through the two-argument FutureValue overload. Rate
 * moves the iterationTolerance field and also calls AdjustRateStep, so that step size is held on
 * the instance. Optional arguments reach the full overloads as null through the shorter
 * FutureValue, CalcWithDefaults and InternalRateOfReturn overloads.
 */
namespace cytanor.report.formula.ast
{
	using cytanor.authentication;
	using cytanor.report.formula.number;
	using cytanor.report.i18n;
	using java.lang;
	using java.sql;

	public partial class FormulaFunctions : AstNode
	{
		/// <summary>
		/// Returns the depreciation of the period-th period, not a running total. For example, cost
		/// 1000, salvage 100, life 5, period 2 and factor 2 give 400 in the first pass (total 400),
		/// then min(600*2/5, 500) = 240, and the loop stops, returning 240.00.
		/// </summary>
		private object Ddb(object costValue, object salvageValue, object lifeValue, object periodValue, object factorValue)
		{
			// The factor argument is optional and defaults to 2.0, which gives double-declining
			// depreciation.
			if (costValue == null || salvageValue == null || lifeValue == null || periodValue == null)
			{
				return null;
			}
			double cost = ((Number)costValue).doubleValue();
			double salvage = ((Number)salvageValue).doubleValue();
			int life = ((Number)lifeValue).intValue();
			int period = ((Number)periodValue).intValue();
			double factor = 2.0;
			if (factorValue != null)
			{
				factor = ((Number)factorValue).doubleValue();
			}
			// Negative cost or salvage above cost throws instead of returning null.
			if (cost >= 0.0 && cost >= salvage)
			{
				double total = 0.0;
				double depreciation = 0.0;
				int index = 0;
				while (true)
				{
					if (index >= period)
					{
						break;
					}
					// In the last period of the life, all remaining depreciable value is taken, so
					// the book value ends exactly at salvage.
					if (index + 1 == life)
					{
						depreciation = cost - salvage - total;
						break;
					}
					// The min cap keeps the running total from ever going beyond cost minus
					// salvage.
					depreciation = Math.min((cost - total) * factor / life, cost - salvage - total);
					total += depreciation;
					index++;
				}
				return FutureValue(Double.valueOf(depreciation), Integer.valueOf(2));
			}
			throw FormulaException.create(ReportErrorCode.ffw, location, "DBB");
		}

		/// <summary>
		/// Rebuilds the schedule period by period with the payment from Payment and returns the
		/// principal figure of the requested period, rounded to 2 digits.
		/// </summary>
		private object PrincipalPayment(object rateValue, object periodValue, object periodsValue, object presentValue, object futureValue, object typeValue)
		{
			if (rateValue == null || periodValue == null || periodsValue == null || presentValue == null)
			{
				return null;
			}
			if (rateValue is Number && periodValue is Number && periodsValue is Number)
			{
				double rate = ((Number)rateValue).doubleValue();
				int period = ((Number)periodValue).intValue();
				int periods = ((Number)periodsValue).intValue();
				// A period outside 1..periods returns null rather than throwing.
				if (period < 1 || period > periods)
				{
					return null;
				}
				double present = ((Number)presentValue).doubleValue();
				// Any nonzero type is treated as 1, meaning payment at the start of the period,
				// so the first payment carries no interest.
				int type = 0;
				if (typeValue != null)
				{
					type = ((Number)typeValue).intValue();
					if (type != 0)
					{
						type = 1;
					}
				}
				double principal = 0.0;
				double balance = 0.0;
				// When rate is zero or negative, the loop is skipped and 0 is returned.
				if (rate > 0.0)
				{
					double payment = ((Number)Payment(rateValue, periodsValue, presentValue, futureValue, typeValue)).doubleValue();
					int i = 1;
					while (true)
					{
						if (i > period)
						{
							break;
						}
						// For a payment at the start of the period (type 1), the first period has
						// no interest; later periods charge rate on present minus the running
						// balance.
						double interest = (i == 1 && type == 1) ? 0.0 : (present - balance) * rate;
						principal = payment + interest;
						balance -= principal;
						i++;
					}
				}
				return FutureValue(Double.valueOf(principal), Integer.valueOf(2));
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "PPmt", "number", new StringBuilder().append(rateValue).append(" ").append(periodValue).append("  ").append(periodsValue).toString());
		}

		/// <summary>
		/// ExecuteFunction, ExecuteAlias and ExecuteLookup all call SetVariable and differ only in
		/// the kind code they pass.
		/// </summary>
		private object ExecuteFunction(string str, object obj)
		{
			return SetVariable(str, obj, 7);
		}

		/// <summary>
		/// Concatenates only string elements. The separator is used only when it is a string and
		/// falls back to a single space otherwise. A null array throws.
		/// </summary>
		protected internal virtual string Join(object[] values, object separator)
		{
			if (values != null)
			{
				string text = " ";
				if (separator is string)
				{
					text = Object.instancehelper_toString(separator);
				}
				StringBuilder stringBuilder = new StringBuilder();
				int i = 0;
				while (true)
				{
					if (i >= values.Length)
					{
						break;
					}
					if (values[i] is string)
					{
						// The check is on position, not on what was already appended, so if
						// element 0 is skipped, the first string that follows still gets a leading
						// separator. An empty separator adds nothing.
						if (String.instancehelper_length(text) > 0 && i > 0)
						{
							stringBuilder.append(text);
						}
						stringBuilder.append(Object.instancehelper_toString(values[i]));
					}
					else
					{
						// Non-string elements are logged and left out rather than failing the
						// whole join.
						BaseUtils.info(new StringBuilder().append("Join: String is required here: ").append(values[i]).toString());
					}
					i++;
				}
				return stringBuilder.toString();
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "Join", "Array variable", values);
		}

		/// <summary>
		/// Turns %XX escapes into byte values and '+' into a space, then puts every value, escaped
		/// or literal, through the same UTF-8 byte reassembly.
		/// </summary>
		public static string UrlDecode(string str)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int length = String.instancehelper_length(str);
			int remaining = -1;
			int codePoint = 0;
			for (int i = 0; i < length; i++)
			{
				char c = String.instancehelper_charAt(str, i);
				int value;
				if (c == '%')
				{
					string text = str;
					i++;
					char c2 = String.instancehelper_charAt(text, i);
					// A hex digit maps to 0-9 directly. A letter maps to 10 plus its offset from
					// 'a' after lowercasing, masked to four bits.
					int high = ((!Character.isDigit(c2)) ? (10 + Character.toLowerCase(c2) - 97) : (c2 - 48)) & 0xF;
					string text2 = str;
					i++;
					char c3 = String.instancehelper_charAt(text2, i);
					int low = ((!Character.isDigit(c3)) ? (10 + Character.toLowerCase(c3) - 97) : (c3 - 48)) & 0xF;
					value = ((high << 4) | low);
				}
				else if (c == '+')
				{
					value = 32;
				}
				else
				{
					value = c;
				}
				// Continuation bytes (10xxxxxx) shift six bits each into codePoint, and the
				// character is written when remaining reaches 0. For example, %C3 sets codePoint
				// 0x03 with 1 byte left, then %A9 gives (0x03<<6)|0x29 = 0xE9.
				if ((value & 0xC0) == 128)
				{
					codePoint <<= 6;
					codePoint |= (value & 0x3F);
					remaining += -1;
					if (remaining == 0)
					{
						stringBuilder.append((char)codePoint);
					}
				}
				else if ((value & 0x80) == 0)
				{
					stringBuilder.append((char)value);
				}
				else if ((value & 0xE0) == 192)
				{
					codePoint = (value & 0x1F);
					remaining = 1;
				}
				else if ((value & 0xF0) == 224)
				{
					codePoint = (value & 0xF);
					remaining = 2;
				}
				else if ((value & 0xF8) == 240)
				{
					codePoint = (value & 0x7);
					remaining = 3;
				}
				else if ((value & 0xFC) == 248)
				{
					codePoint = (value & 0x3);
					remaining = 4;
				}
				else
				{
					codePoint = (value & 0x1);
					remaining = 5;
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Returns false when no login processor is current.
		/// </summary>
		private bool IsUserInRole(string role)
		{
			LoginProcessor current = LoginProcessor.getCurrent();
			if (current != null)
			{
				return current.isWebUserInRole(role);
			}
			return false;
		}

		/// <summary>
		/// Builds a day-unit range from the 1st of the current month up to the day after today's
		/// date.
		/// </summary>
		private object MonthStart(SourceSpan position)
		{
			return new RangeExpression(MakeDate(context.GetAstRoot().GetYear(GetCurrentTimestamp()), context.GetAstRoot().GetMonth(GetCurrentTimestamp()), Integer.valueOf(1)), NextDay(ToSqlDate(GetCurrentTimestamp())), "d", true, false, position);
		}

		/// <summary>
		/// Rounding helper shared by the financial functions. Callers pass 2 digits for money
		/// amounts and 4 for Rate.
		/// </summary>
		private object FutureValue(object value, object digits)
		{
			return RoundNumber(value, digits, 4);
		}

		private object FutureValue(object rateValue, object periodsValue, object paymentValue)
		{
			return FutureValue(rateValue, periodsValue, paymentValue, null, null);
		}

		private object FutureValue(object rateValue, object periodsValue, object paymentValue, object presentValue)
		{
			return FutureValue(rateValue, periodsValue, paymentValue, presentValue, null);
		}

		/// <summary>
		/// Example: rate 0.1, periods 2, payment -100, no present value and type 0 give
		/// -(-100*(1.21-1)/0.1) = 210.00. Type 1 multiplies the payment part by 1.1, giving 231.00.
		/// </summary>
		private object FutureValue(object rateValue, object periodsValue, object paymentValue, object presentValue, object typeValue)
		{
			if (rateValue == null || periodsValue == null || paymentValue == null)
			{
				return null;
			}
			if (rateValue is Number && periodsValue is Number && paymentValue is Number)
			{
				double rate = ((Number)rateValue).doubleValue();
				int periods = ((Number)periodsValue).intValue();
				if (periods < 0)
				{
					return null;
				}
				double payment = ((Number)paymentValue).doubleValue();
				double present = 0.0;
				if (presentValue != null)
				{
					present = ((Number)presentValue).doubleValue();
				}
				int type = 0;
				if (typeValue != null)
				{
					type = ((Number)typeValue).intValue();
					if (type != 0)
					{
						type = 1;
					}
				}
				double result = 0.0;
				// A zero or negative rate leaves the result at 0.
				if (rate > 0.0)
				{
					double presentPart = -(present * Math.pow(1.0 + rate, periods));
					double paymentPart = -(payment * (1.0 + rate * type) * ((Math.pow(1.0 + rate, periods) - 1.0) / rate));
					result = presentPart + paymentPart;
				}
				return FutureValue(Double.valueOf(result), Integer.valueOf(2));
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "FV", "number", new StringBuilder().append(rateValue).append(" ").append(periodsValue).append(" ").append(paymentValue).toString());
		}

		/// <summary>
		/// Searches for the rate that brings the time-value equation to zero, stepping candidate up
		/// or down by iterationTolerance for at most 40 passes. It follows the sign of the residual
		/// and whether the residual grew or shrank, with the ascending flag holding the current
		/// direction.
		/// </summary>
		protected internal virtual object Rate(object periodsValue, object paymentValue, object presentValue, object futureValue, object typeValue, object guessValue)
		{
			if (periodsValue == null || paymentValue == null || presentValue == null)
			{
				return null;
			}
			if (periodsValue is Number && paymentValue is Number && presentValue is Number)
			{
				int periods = ((Number)periodsValue).intValue();
				if (periods < 1)
				{
					return null;
				}
				double payment = ((Number)paymentValue).doubleValue();
				double present = ((Number)presentValue).doubleValue();
				double future = 0.0;
				if (futureValue != null)
				{
					future = ((Number)futureValue).doubleValue();
				}
				int type = 0;
				if (typeValue != null)
				{
					type = ((Number)typeValue).intValue();
					if (type != 0)
					{
						type = 1;
					}
				}
				// The guess is optional and defaults to 0.1.
				double candidate = 0.1;
				if (guessValue != null)
				{
					candidate = ((Number)guessValue).doubleValue();
				}
				double rate = candidate;
				double previousResult = 0.0;
				int ascending = 1;
				int iteration = 0;
				while (true)
				{
					if (iteration >= 40)
					{
						break;
					}
					// Residual of present*(1+r)^n + payment*(1+r*type)*((1+r)^n-1)/r + future. It
					// is zero at the rate being sought.
					double presentPart = present * Math.pow(1.0 + rate, periods);
					double paymentPart = payment * (1.0 + rate * type) * ((Math.pow(1.0 + rate, periods) - 1.0) / rate);
					double result = presentPart + paymentPart + future;
					if (Math.abs(result) < 0.01)
					{
						break;
					}
					// Iteration 0 leaves rate unchanged, so iteration 1 gives the same residual.
					// Skipping this test there stops the search from ending at once.
					if (iteration != 1 && Math.abs(previousResult - result) < 0.0001)
					{
						break;
					}
					// The first pass only records the residual and its sign; candidate and rate do
					// not move yet.
					if (iteration == 0)
					{
						AdjustRateStep(result);
						if (result < 0.0)
						{
							ascending = 0;
						}
						previousResult = result;
					}
					else
					{
						if (ascending != 0)
						{
							if (!(result > 0.0))
							{
								AdjustRateStep(result);
								candidate += iterationTolerance;
								ascending = 0;
							}
							else if (previousResult >= result)
							{
								AdjustRateStep(result);
								candidate -= iterationTolerance;
							}
							else
							{
								AdjustRateStep(result);
								candidate += iterationTolerance;
								ascending = 0;
							}
						}
						else if (result > 0.0)
						{
							if (previousResult >= result)
							{
								AdjustRateStep(result);
								candidate += iterationTolerance;
								ascending = 1;
							}
							else
							{
								AdjustRateStep(result);
								candidate -= iterationTolerance;
								ascending = 1;
							}
						}
						else if (previousResult > result)
						{
							candidate -= iterationTolerance;
						}
						else
						{
							candidate += iterationTolerance;
						}
						// A negative candidate is not used as the rate. Instead the tolerance is
						// narrowed from 0.025 to 0.005 to 0.001, or cut by 0.0001 once below
						// 0.001, and rate is moved down by it without updating previousResult.
						if (candidate < 0.0)
						{
							if (iterationTolerance == 0.025)
							{
								iterationTolerance = 0.005;
							}
							else if (iterationTolerance == 0.005)
							{
								iterationTolerance = 0.001;
							}
							else if (iterationTolerance < 0.001)
							{
								iterationTolerance -= 0.0001;
							}
							rate -= iterationTolerance;
						}
						else
						{
							rate = candidate;
							previousResult = result;
						}
					}
					iteration++;
				}
				// The rate is rounded to 4 digits, unlike the 2 used for amounts.
				return FutureValue(Double.valueOf(rate), Integer.valueOf(4));
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "Rate", "number", new StringBuilder().append(periodsValue).append(" ").append(paymentValue).append(" ").append(presentValue).toString());
		}

		private object ExecuteAlias(string str, object obj)
		{
			return SetVariable(str, obj, 8);
		}

		/// <summary>
		/// Uses a starting guess of 0.1 when none is given.
		/// </summary>
		private object InternalRateOfReturn(object[] values)
		{
			return InternalRateOfReturn(values, Double.valueOf(0.1));
		}

		/// <summary>
		/// Builds a day-unit range from January 1 of the current year up to the day after today's
		/// date.
		/// </summary>
		private object YearStart(SourceSpan position)
		{
			return new RangeExpression(MakeDate(context.GetAstRoot().GetYear(GetCurrentTimestamp()), Integer.valueOf(1), Integer.valueOf(1)), NextDay(ToSqlDate(GetCurrentTimestamp())), "d", true, false, position);
		}

		/// <summary>
		/// Cuts to count digits through FormulaNumber.Round with mode 1. A null value returns null,
		/// but a null or non-number digits argument throws.
		/// </summary>
		private Number Truncate(object value, object digits)
		{
			if (value == null)
			{
				return null;
			}
			if (value is Number && digits is Number)
			{
				int count = ((Number)digits).intValue();
				return FormulaNumber.ToFormulaNumber((Number)value).Round(count, 1);
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "Truncate", "number", new StringBuilder().append(value).append(",").append(digits).append(" )").toString());
		}

		/// <summary>
		/// These overloads fill the missing trailing arguments with null, so the full
		/// NumberOfPeriods and InterestPayment use their own defaults.
		/// </summary>
		private object CalcWithDefaults(object rate, object payment, object presentValue)
		{
			return NumberOfPeriods(rate, payment, presentValue, null, null);
		}

		private object CalcWithDefaults(object rate, object period, object periods, object presentValue)
		{
			return InterestPayment(rate, period, periods, presentValue, null, null);
		}

		private object CalcWithDefaults(object rate, object period, object periods, object presentValue, object futureValue)
		{
			return InterestPayment(rate, period, periods, presentValue, futureValue, null);
		}

		/// <summary>
		/// Every part is required: any null part returns null, and any non-number part throws.
		/// </summary>
		private Timestamp DateTime(object year, object month, object day, object hour, object minute, object second)
		{
			if (year == null || month == null || day == null || hour == null || minute == null || second == null)
			{
				return null;
			}
			if (year is Number && month is Number && day is Number && hour is Number && minute is Number && second is Number)
			{
				// The java.sql.Timestamp constructor takes the year counted from 1900 and a
				// zero-based month, hence the offsets. Nanoseconds are set to 0.
				return new Timestamp(((Number)year).intValue() - 1900, ((Number)month).intValue() - 1, ((Number)day).intValue(), ((Number)hour).intValue(), ((Number)minute).intValue(), ((Number)second).intValue(), 0);
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, "DateTime", "number", new StringBuilder().append(year).append(" ").append(month).append(' ').append(day).append(' ').append(hour).append(' ').append(minute).append(' ').append(second).toString());
		}

		private object ExecuteLookup(string str, object obj)
		{
			return SetVariable(str, obj, 11);
		}

		protected internal virtual string JoinWithSpace(object[] values)
		{
			return Join(values, " ");
		}

		/// <summary>
		/// True only for the four listed codes; every other value gives false.
		/// </summary>
		private bool IsSpecialErrorCode(int code)
		{
			if (code == 1334 || code == 1500 || code == 1503 || code == 1504)
			{
				return true;
			}
			return false;
		}
	}
}
