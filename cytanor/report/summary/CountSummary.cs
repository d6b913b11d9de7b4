/*
 * Counts how many values reach the accumulator, skipping nulls, and reports the count; reset
 * brings it back to zero.
 */
using Integer = java.lang.Integer;
using Long = java.lang.Long;

namespace cytanor.report.summary
{
	public class CountSummary : SummaryAccumulator
	{
		private int count;

		public CountSummary() : base()
		{
			this.count = 0;
		}

		internal override void Accumulate(object value, object additional)
		{
			// Only null is skipped, so any non-null object counts, numeric or not.
			if (value != null)
			{
				this.count++;
			}
		}

		internal override object Result()
		{
			return Integer.valueOf(this.count);
		}

		internal override void reset()
		{
			this.count = 0;
		}

		internal override object EmptyResult()
		{
			return Long.valueOf(0L);
		}
	}
}
