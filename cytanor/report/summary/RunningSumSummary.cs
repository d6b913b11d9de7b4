/*
 * Totals the accumulated Number values into a FormulaNumber and ignores anything else. The first
 * number becomes the total, and each later one is combined with Add, or with Max in alternate
 * mode.
 */
using java.lang;
using cytanor.report.formula.ast;
using cytanor.report.formula.number;

namespace cytanor.report.summary
{
	
	public class RunningSumSummary : SummaryAccumulator
	{
		private FormulaNumber total;
		
		public RunningSumSummary(bool alternateMode)
		{
			this.alternateMode = alternateMode;
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			bool flag = value is Number;
			if (flag)
			{
				bool flag2 = this.total == null;
				if (flag2)
				{
					bool flag3 = this.alternateMode;
					if (flag3)
					{
						// In alternate mode a FormulaNumber input is taken through CloneNumber
						// instead of ToFormulaNumber.
						bool flag4 = value is FormulaNumber;
						if (flag4)
						{
							this.total = ((FormulaNumber)value).CloneNumber();
						}
						else
						{
							this.total = FormulaNumber.ToFormulaNumber((Number)value);
						}
					}
					else
					{
						this.total = FormulaNumber.ToFormulaNumber((Number)value);
					}
				}
				else
				{
					bool flag5 = this.alternateMode;
					if (flag5)
					{
						this.total = this.total.Max((Number)value);
					}
					else
					{
						this.total = this.total.Add((Number)value);
					}
				}
			}
		}
		
		internal override object Result()
		{
			return this.total;
		}
		
		internal override void reset()
		{
			this.total = null;
		}
		
		/// <summary>
		/// Used when no number was accumulated and Result is still null.
		/// </summary>
		internal override object EmptyResult()
		{
			return DefaultValueNode.ZeroCurrency;
		}
		
		private bool alternateMode;
	}
}
