/*
 * Sums the numeric values fed to it as doubles, using NegativeInfinity to mean that no number has
 * arrived yet, so Result can tell an empty group (null) from a real sum.
 */
using System;

using Double = java.lang.Double;
using Long = java.lang.Long;

namespace cytanor.report.summary
{
	public class SumSummary : SummaryAccumulator
	{
		private double sum;

		public SumSummary() : base()
		{
			this.sum = double.NegativeInfinity;
		}

		internal override void Accumulate(object value, object additional)
		{
			if (!(value is java.lang.Number))
			{
				return;
			}
			// The first number swaps the marker for zero before the addition.
			if (this.sum == double.NegativeInfinity)
			{
				this.sum = 0f;
			}
			this.sum = this.sum + ((java.lang.Number)value).doubleValue();
		}

		internal override object Result()
		{
			// The marker still in place means no number was added.
			return (this.sum != double.NegativeInfinity) ? Double.valueOf(this.sum) : null;
		}

		internal override void reset()
		{
			this.sum = double.NegativeInfinity;
		}

		internal override object EmptyResult()
		{
			return Long.valueOf(0L);
		}
	}
}
