/*
 * Computes the sample variance, or its square root, of the numbers fed to it. Accumulate keeps a
 * running sum and every value, because Result needs the mean before it can add up squared
 * differences in a second pass. The constructor flag picks the standard deviation over the
 * variance.
 */
using System;

using ArrayList = java.util.ArrayList;
using Double = java.lang.Double;
using Long = java.lang.Long;
using Math = java.lang.Math;

namespace cytanor.report.summary
{
	public class StandardDeviationSummary2 : SummaryAccumulator
	{
		private bool deviation;
		private double sum;
		private ArrayList values;

		public StandardDeviationSummary2(bool deviation) : base()
		{
			this.sum = 0f;
			this.values = new ArrayList();
			this.deviation = deviation;
		}

		internal override void Accumulate(object value, object additional)
		{
			if (!(value is java.lang.Number))
			{
				return;
			}
			double number = ((java.lang.Number)value).doubleValue();
			// Each value is kept so the second pass can use it.
			this.values.add((java.lang.Number)value);
			this.sum = this.sum + number;
		}

		internal override object Result()
		{
			int count = this.values.size();
			if (count == 0)
			{
				return null;
			}
			// With one value the n-1 divisor would be zero, so the spread is reported as 0.0.
			if (count == 1)
			{
				return Double.valueOf(0.0);
			}
			double squares = 0.0;
			// Example: 2, 4, 6 give mean 4 and squared differences 4+0+4=8; 8/2 is a variance of 4
			// and a deviation of 2.
			double mean = this.sum / count;
			for (int i = 0; i < count; i++)
			{
				double number = ((java.lang.Number)this.values.@get(i)).doubleValue();
				double difference = number - mean;
				squares = squares + difference * difference;
			}
			// The divisor is count - 1, the sample rather than the population form.
			return Double.valueOf((!this.deviation) ? (squares / (count - 1)) : Math.sqrt(squares / (count - 1)));
		}

		internal override void reset()
		{
			this.sum = 0f;
			this.values.clear();
		}

		internal override object EmptyResult()
		{
			return Long.valueOf(0L);
		}
	}
}
