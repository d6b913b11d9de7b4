/*
 * Computes the pth percentile of the accumulated Number values, keeping them sorted by the
 * comparator through binary-search insertion. Result treats n values as splitting 0 to 100 into n
 * + 1 steps, then picks the value at the requested position or averages the two values around it.
 */
using java.lang;
using java.util;

namespace cytanor.report.summary
{
	
	public class PercentileSummary : SummaryAccumulator
	{
		private Comparator comparator;

		private int percentile;

		private ArrayList values;
		
		public PercentileSummary(int percentile, Comparator comparator)
		{
			bool flag = percentile < 0 || percentile > 100;
			if (flag)
			{
				throw new IllegalArgumentException("Argument pth must be between 0 and 100");
			}
			this.percentile = percentile;
			this.comparator = comparator;
			this.values = new ArrayList();
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			bool flag = value is Number;
			if (flag)
			{
				int num = Collections.binarySearch(this.values, value, this.comparator);
				bool flag2 = num < 0;
				if (flag2)
				{
					num = -num - 1;
				}
				this.values.add(num, (Number)value);
			}
		}
		
		internal override object Result()
		{
			bool flag = this.values.isEmpty();
			object result;
			if (flag)
			{
				result = null;
			}
			else
			{
				int num = this.values.size();
				double num2 = 100.0 / (double)(num + 1);
				// With step 100 / (n + 1), a percentile within one step of either end returns the
				// smallest or the largest value.
				bool flag2 = this.percentile <= num2;
				if (flag2)
				{
					result = this.values.get(0);
				}
				else
				{
					bool flag3 = this.percentile >= 100.0 - num2;
					if (flag3)
					{
						result = this.values.get(num - 1);
					}
					else
					{
						// Position is p / step - 1. With 3 values the step is 25: p 50 gives
						// position 1, the middle value, while p 40 gives 0.6 and averages values 0
						// and 1 as a Double.
						double num3 = this.percentile / num2 - 1.0;
						int num4 = (int)num3;
						bool flag4 = num4 != num3;
						if (flag4)
						{
							bool flag5 = num4 + 1 >= num;
							if (flag5)
							{
								result = this.values.get(num - 1);
							}
							else
							{
								double num5 = ((Number)this.values.get(num4)).doubleValue();
								double num6 = ((Number)this.values.get(num4 + 1)).doubleValue();
								result = Double.valueOf((num5 + num6) / 2.0);
							}
						}
						else
						{
							result = this.values.get(num4);
						}
					}
				}
			}
			return result;
		}
		
		internal override void reset()
		{
			this.values.clear();
		}
	}
}
