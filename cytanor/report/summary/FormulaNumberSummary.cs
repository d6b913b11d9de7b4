/*
 * Averages the numeric values fed to it as FormulaNumber arithmetic. Accumulate keeps a running
 * total and a count, and Result divides one by the other, either plainly or with integer division
 * as chosen at construction. Reset clears both, so the next group starts fresh.
 */
using BaseUtils = cytanor.report.BaseUtils;
using FormulaNumber = cytanor.report.formula.number.FormulaNumber;
using FormulaException = cytanor.report.formula.FormulaException;
using DefaultValueNode = cytanor.report.formula.ast.DefaultValueNode;
using Integer = java.lang.Integer;

namespace cytanor.report.summary
{
	public class FormulaNumberSummary : SummaryAccumulator
	{
		private int count;
		private FormulaNumber accumulated;
		private bool integerDivide;

		public FormulaNumberSummary(bool integerDivide) : base()
		{
			this.count = 0;
			this.integerDivide = integerDivide;
		}

		internal override void Accumulate(object value, object additional)
		{
			// Non-numbers are ignored and do not raise the count, so they do not dilute the
			// average.
			if (!(value is java.lang.Number))
			{
				return;
			}
			// The first number seeds the total, so there is no zero start value to add onto.
			if (this.accumulated == null)
			{
				if (value is FormulaNumber)
				{
					this.accumulated = ((FormulaNumber)value).CloneNumber();
				}
				else
				{
					this.accumulated = FormulaNumber.ToFormulaNumber((java.lang.Number)value);
				}
			}
			else
			{
				// Later values are added, so the result is the sum divided by the count.
				this.accumulated = this.accumulated.Add((java.lang.Number)value);
			}
			this.count++;
		}

		internal override object Result()
		{
			try
			{
				// No numbers were seen, so there is no average and the total is still null.
				if (this.count == 0)
				{
					return null;
				}
				// Example: values 3 and 4 give total 7 and count 2; Divide gives 7/2, while
				// IntegerDivide uses the formula layer's integer division.
				if (this.integerDivide)
				{
					return this.accumulated.IntegerDivide(Integer.valueOf(this.count));
				}
				return this.accumulated.Divide(Integer.valueOf(this.count));
			}
			catch (FormulaException ex)
			{
				// A division failure is printed and the method falls through to return null.
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}

		internal override void reset()
		{
			this.count = 0;
			this.accumulated = null;
		}

		internal override object EmptyResult()
		{
			// Used in place of Result when a group has no rows.
			return DefaultValueNode.ZeroCurrency;
		}
	}
}
