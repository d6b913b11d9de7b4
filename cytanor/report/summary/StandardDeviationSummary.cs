/*
 * Returns the population variance of the accumulated Number values, or its square root when
 * squareRoot is set, keeping every value and a running sum.
 */
using java.lang;
using java.util;

namespace cytanor.report.summary
{
	
	public class StandardDeviationSummary : SummaryAccumulator
	{
		private bool squareRoot;

		private double sum;

		private ArrayList values;
		
		public StandardDeviationSummary(bool squareRoot)
		{
			this.sum = 0.0;
			this.values = new ArrayList();
			this.squareRoot = squareRoot;
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			if (value is Number)
			{
				double num = ((Number)value).doubleValue();
				this.values.add((Number)value);
				this.sum += num;
			}
		}
		
		internal override object Result()
		{
			int num = this.values.size();
			// No values gives null here; EmptyResult supplies 0 instead.
			if (num == 0)
			{
				return null;
			}
			double num2 = 0.0;
			// Divides by n, not n - 1: for 1, 3, 5 the mean is 3, the squared deviations total 8,
			// the variance is 8 / 3 and the deviation is about 1.633.
			double num3 = this.sum / num;
			for (int i = 0; i < num; i++)
			{
				double num4 = ((Number)this.values.get(i)).doubleValue();
				double num5 = num4 - num3;
				num2 += num5 * num5;
			}
			return Double.valueOf((!this.squareRoot) ? (num2 / num) : Math.sqrt(num2 / num));
		}
		
		internal override void reset()
		{
			this.sum = 0.0;
			this.values.clear();
		}
		
		internal override object EmptyResult()
		{
			return Long.valueOf(0L);
		}
	}
}
