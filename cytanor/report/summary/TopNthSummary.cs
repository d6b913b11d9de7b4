/*
 * Keeps the nth distinct non-null value in comparator order. It holds at most nth values in a
 * sorted list and returns the last one once the list is full.
 */
using java.lang;
using java.util;

namespace cytanor.report.summary
{
	
	public class TopNthSummary : SummaryAccumulator
	{
		private Comparator comparator;

		private int nth;

		private ArrayList values;
		
		public TopNthSummary(int nth, Comparator comparator)
		{
			bool flag = nth < 1;
			if (flag)
			{
				throw new IllegalArgumentException("param 'nth' must be >= 1");
			}
			this.nth = nth;
			this.comparator = comparator;
			this.values = new ArrayList(nth + 1);
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			bool flag = value != null;
			if (flag)
			{
				int num = Collections.binarySearch(this.values, value, this.comparator);
				bool flag2 = num < 0;
				if (flag2)
				{
					num = -num - 1;
				}
				int num2 = this.values.size();
				// Duplicates are skipped, as are values past the end of a full list: with nth 2,
				// input 7, 3, 9, 3 ends as [3, 7] and Result gives 7.
				bool flag3 = flag2 && (num != num2 || num2 < this.nth);
				if (flag3)
				{
					this.values.add(num, value);
					bool flag4 = num2 + 1 > this.nth;
					if (flag4)
					{
						this.values.remove(num2);
					}
				}
			}
		}
		
		internal override object Result()
		{
			int num = this.values.size();
			return (num >= this.nth) ? this.values.get(num - 1) : null;
		}
		
		internal override void reset()
		{
			this.values.clear();
		}
	}
}
