/*
 * Helpers for formula functions: one builds a date range between two offsets from the current
 * date, one forwards two arguments to the weekday-name lookup, and one turns hour, minute and
 * second values into a SQL time.
 */
using System.Runtime.CompilerServices;
using cytanor.report.i18n;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CreateDurationNode(SourceSpan position)
		{
			// The range's first bound uses the offset -60 and its second -30, both passed to
			// DateAdd against the same current date and converted with ToSqlDate.
			return new RangeExpression(this.ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(-60), GetCurrentDate())), this.ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(-30), GetCurrentDate())), "d", true, false, position);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object EvaluatePair(object obj1, object obj2)
		{
			// The third argument is passed as null.
			return this.GetWeekDayName(obj1, obj2, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.sql.Time BuildTime(object obj1, object obj2, object obj3)
		{
			if (obj1 == null || obj2 == null || obj3 == null)
			{
				// Any null part yields a null time instead of an error.
				return null;
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number && obj3 is java.lang.Number)
			{
				// intValue truncates fractional numbers, so 2.9 becomes hour 2.
				int hours = ((java.lang.Number)obj1).intValue();
				int minutes = ((java.lang.Number)obj2).intValue();
				int seconds = ((java.lang.Number)obj3).intValue();
				java.sql.Time time = new java.sql.Time(hours, minutes, seconds);
				return new java.sql.Time(time.getHours(), time.getMinutes(), time.getSeconds());
			}
			// Any non-numeric part raises an error naming timeSerial, with the three values joined
			// by spaces.
			throw FormulaException.create(ReportErrorCode.ffu, this.location, new object[]
			{
				"timeSerial",
				"number",
				new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).append(" ").append(obj3).toString()
			});
		}
	}
}
