/*
 * Implements formula functions for date ranges built from the current date, remainder and
 * percentage arithmetic, Choose and Switch selection, and loan payment and period counts, plus the
 * rule for a call's evaluate time. Payment and NumberOfPeriods share one convention: null in any
 * of the first three arguments yields null, a missing fourth argument counts as 0, and any nonzero
 * fifth argument becomes 1. Both pass their raw result through FutureValue with a second argument
 * of 2. PaymentValue, AnnuityWithBalance and NumberOfPeriodsBasic forward to the full versions
 * with null for the omitted trailing arguments, and Annuity forwards to Pv the same way.
 */
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions
	{
		private object RecentWeeksRange(SourceSpan position)
		{
			// Spans from six weeks before GetCurrentDate() up to, but not including, the day after it. This
			// keeps GetCurrentDate()'s own day inside the range.
			return new RangeExpression(ToSqlDate(DateAdd("w", Integer.valueOf(-6), GetCurrentDate())), NextDay(ToSqlDate(GetCurrentDate())), "d", true, false, position);
		}

		/// <summary>
		/// The C# % operator on doubles keeps the dividend's sign, so Remainder(-7, 3) gives -1. A
		/// zero divisor raises ffv instead of yielding NaN, and non-number arguments raise ffu.
		/// </summary>
		private object Remainder(object obj1, object obj2)
		{
			if (obj1 == null || obj2 == null)
			{
				return null;
			}
			if (obj1 is Number && obj2 is Number)
			{
				double num = ((Number)obj2).doubleValue();
				double num2 = 0.0;
				if (num == num2)
				{
					throw FormulaException.create(ReportErrorCode.ffv, location, new object[]
					{
						"Remainder"
					});
				}
				double num3 = ((Number)obj1).doubleValue();
				return Double.valueOf(num3 % num);
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
			{
				"Remainder",
				"number",
				new StringBuilder().append(obj1).append(",").append(obj2).append(" )").toString()
			});
		}

		private object PaymentValue(object obj1, object obj2, object obj3)
		{
			return Payment(obj1, obj2, obj3, null, null);
		}

		private object NumberOfPeriodsBasic(object obj1, object obj2, object obj3, object obj4)
		{
			return NumberOfPeriods(obj1, obj2, obj3, obj4, null);
		}

		/// <summary>
		/// The arguments are read as rate, payment, present value, optional future value and
		/// optional type flag.
		/// </summary>
		private object NumberOfPeriods(object obj1, object obj2, object obj3, object obj4, object obj5)
		{
			if (obj1 == null || obj2 == null || obj3 == null)
			{
				return null;
			}
			if (obj1 is Number && obj2 is Number && obj3 is Number)
			{
				double num = ((Number)obj1).doubleValue();
				double num2 = ((Number)obj2).doubleValue();
				double num3 = ((Number)obj3).doubleValue();
				double num4 = 0.0;
				if (obj4 != null)
				{
					num4 = ((Number)obj4).doubleValue();
				}
				int num6 = 0;
				if (obj5 != null)
				{
					num6 = ((Number)obj5).intValue();
					if (num6 != 0)
					{
						num6 = 1;
					}
				}
				// This solves the annuity equation for the period count: ln(num7) / ln(1 + rate).
				// For example, rate 0.1, payment -100, present value 500, future value 0 and type
				// 0 give num7 = -100 / (-100 + 50) = 2, and ln 2 / ln 1.1 ≈ 7.27 periods.
				double num7 = ((num2 * (1.0 + num * num6) - num * num4) / (num2 * (1.0 + num * num6) + num * num3));
				double d = global::System.Math.Log(num7) / global::System.Math.Log(1.0 + num);
				return FutureValue(Double.valueOf(d), Integer.valueOf(2));
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
			{
				"NPer",
				"number",
				new StringBuilder().append(obj1).append(" ").append(obj2).append(" ").append(obj3).toString()
			});
		}

		private object CallFunction(string str, object obj)
		{
			return SetVariable(str, obj, 9);
		}

		internal static object ToDateOnly(Date d)
		{
			return GetWeekdayNumber(d, null);
		}

		/// <summary>
		/// The first slot is a 1-based index into the slots after it, so Choose(2, "a", "b")
		/// returns "b". intValue truncates a fractional index. An index of 0 or below, one past the
		/// last slot, or a non-number selector returns null.
		/// </summary>
		private object Choose(object[] objarr)
		{
			if (objarr[0] is Number)
			{
				Number number = (Number)objarr[0];
				int num2 = number.intValue();
				if (num2 >= 1 && num2 < objarr.Length)
				{
					return objarr[num2];
				}
				return null;
			}
			return null;
		}

		private object PreviousWeekRange(SourceSpan position)
		{
			// Steps back one week from the current date, then moves to the start of that week.
			java.sql.Timestamp val = DateAdd("ww", Integer.valueOf(-1), GetCurrentDate());
			Calendar val2 = FormatCache.GetCalendar(context.GetLocale());
			val2.setTime(val);
			// Calendar numbers days with SUNDAY = 1, so subtracting DAY_OF_WEEK - 1 days lands on
			// Sunday. A Wednesday (4) moves back 3 days. The range then spans seven days and
			// excludes its end.
			int num = val2.get(Calendar.DAY_OF_WEEK);
			java.sql.Timestamp val3 = DateAdd("d", Integer.valueOf(-num + 1), val);
			java.sql.Timestamp val4 = DateAdd("d", Integer.valueOf(7), val3);
			return new RangeExpression(val3, val4, "d", true, false, position);
		}

		/// <summary>
		/// Returns obj1 as a percentage of obj2, so PercentOf(25, 200) gives 12.5. A zero divisor
		/// returns 0 rather than an error.
		/// </summary>
		private object PercentOf(object obj1, object obj2)
		{
			if (obj1 == null || obj2 == null)
			{
				return null;
			}
			double num = ((Number)obj2).doubleValue();
			double num2 = 0.0;
			if (num == num2)
			{
				return Double.valueOf(0.0);
			}
			double num3 = ((Number)obj1).doubleValue();
			return Double.valueOf(100.0 * num3 / num);
		}

		private object Annuity(object obj1, object obj2, object obj3)
		{
			return Pv(obj1, obj2, obj3, null, null);
		}

		private object AnnuityWithBalance(object obj1, object obj2, object obj3, object obj4)
		{
			return Payment(obj1, obj2, obj3, obj4, null);
		}

		/// <summary>
		/// The arguments are read as rate, period count, present value, optional future value and
		/// optional type flag. intValue truncates the period count, and a count below 1 returns
		/// null.
		/// </summary>
		private object Payment(object obj1, object obj2, object obj3, object obj4, object obj5)
		{
			if (obj1 == null || obj2 == null || obj3 == null)
			{
				return null;
			}
			if (obj1 is Number && obj2 is Number)
			{
				double num = ((Number)obj1).doubleValue();
				int num2 = ((Number)obj2).intValue();
				if (num2 < 1)
				{
					return null;
				}
				double num3 = ((Number)obj3).doubleValue();
				double num4 = 0.0;
				if (obj4 != null)
				{
					num4 = ((Number)obj4).doubleValue();
				}
				int num6 = 0;
				if (obj5 != null)
				{
					num6 = ((Number)obj5).intValue();
					if (num6 != 0)
					{
						num6 = 1;
					}
				}
				double num7 = 0.0;
				// A zero rate spreads present and future value evenly over the periods; a negative
				// rate skips the formula and returns 0. Neither case divides by the rate.
				if (num == 0.0)
				{
					num7 = (0.0 - num3 - num4) / num2;
				}
				else if (num > 0.0)
				{
					// For example, rate 0.1, 2 periods, present value 100 and type 0 give num8 =
					// -121 and num9 = 0.21 / 0.1 = 2.1. The payment is then -121 / 2.1 ≈ -57.62.
					double num8 = (0.0 - num3 * global::System.Math.Pow(1.0 + num, num2));
					double num9 = (1.0 + num * num6) * ((global::System.Math.Pow(1.0 + num, num2) - 1.0) / num);
					num7 = ((num8 - num4) / num9);
				}
				return FutureValue(Double.valueOf(num7), Integer.valueOf(2));
			}
			throw FormulaException.create(ReportErrorCode.ffu, location, new object[]
			{
				"Pmt",
				"number",
				new StringBuilder().append(obj1).append(" ").append(obj2).toString()
			});
		}

		private Date NextDay(Date d)
		{
			return DateAdd("d", Integer.valueOf(1), d);
		}

		/// <summary>
		/// Arguments come in condition/value pairs, and the value after the first true condition is
		/// returned. A null condition is skipped. Switch(false, "a", true, "b") returns "b", and no
		/// true condition returns null.
		/// </summary>
		private object Switch(object[] objarr)
		{
			for (int i = 0; i < objarr.Length; i += 2)
			{
				if (objarr[i] != null && ((Boolean)objarr[i]).booleanValue())
				{
					return objarr[i + 1];
				}
			}
			return null;
		}

		/// <summary>
		/// The listed function codes report 2 whatever their arguments are. Code 1020 reports 2 as
		/// soon as any argument reports more than 0, and 0 otherwise. Every other code reports the
		/// largest value among its non-null arguments, or 0 when there are none.
		/// </summary>
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			switch (functionCode)
			{
				case 1014:
				case 1220:
				case 1221:
				case 1223:
				case 1224:
				case 1225:
				case 1226:
				case 1227:
				case 1228:
				case 1229:
				case 1232:
				case 1233:
				case 1234:
				case 1235:
				case 1236:
				case 1237:
				case 1305:
				case 1306:
				case 1307:
				case 1308:
				case 1309:
				case 1310:
				case 1311:
				case 1312:
				case 1313:
				case 1314:
				case 1507:
				case 1514:
					return 2;
				case 1020:
				{
					int num2 = 0;
					if (arguments != null)
					{
						for (int i = 0; i < arguments.Length; i++)
						{
							if (arguments[i] != null)
							{
								int evaluateTime = arguments[i].getEvaluateTime(formula);
								if (evaluateTime > num2)
								{
									return 2;
								}
							}
						}
					}
					return 0;
				}
				default:
				{
					int num3 = 0;
					if (arguments != null)
					{
						for (int j = 0; j < arguments.Length; j++)
						{
							if (arguments[j] != null)
							{
								int evaluateTime2 = arguments[j].getEvaluateTime(formula);
								if (evaluateTime2 > num3)
								{
									num3 = evaluateTime2;
								}
							}
						}
					}
					return num3;
				}
			}
		}
	}
}
