/*
 * Collects numeric values and, when a result is requested, sorts them with the supplied comparator
 * and reports the one at a fixed percentile. reset empties the list for the next pass.
 */
namespace cytanor.report.summary
{
	using System;
	using Comparator = java.util.Comparator;
	using ArrayList = java.util.ArrayList;
	using Collections = java.util.Collections;
	using List = java.util.List;
	using Double = java.lang.Double;
	using IllegalArgumentException = java.lang.IllegalArgumentException;
	using Number = java.lang.Number;

	public class PercentileStore : SummaryAccumulator
	{
		public PercentileStore(int i, Comparator comparator) 
		{
			// Only percentiles from 0 through 100 inclusive are accepted.
			if (i < 0 || i > 100)
			{
				string s = "Argument pth must be between 0 and 100";
				throw new IllegalArgumentException(s);
			}
			else
			{
				percentile = i;
				this.comparator = comparator;
				values = new ArrayList();
				return;
			}
		}

		internal override void Accumulate(object obj1, object obj2)
		{
			// Anything that is not a Number, including null, is skipped, and the second argument
			// is never read.
			if (obj1 is Number)
			{
				values.add((Number)obj1);
			}
		}

		internal override object Result()
		{
			if (values.isEmpty())
			{
				return null;
			}
			else
			{
				int i = values.size();
				Collections.sort(values, comparator);
				// Example with 4 sorted values: d is 20, so percentiles up to 20 give the first
				// value and 80 or more give the last. A percentile of 50 gives 1.5, so values 1
				// and 2 are averaged, while 60 gives exactly 2 and returns value 2.
				double d = (double)(100 / ((double)(i + 1)));
				if (percentile <= d)
				{
					return values.get(0);
				}
				if (percentile >= 100 - d)
				{
					return values.get(i - 1);
				}
				double d1 = (double)(percentile / d - 1);
				int j = (int)d1;
				if (j != d1)
				{
					if (j + 1 >= i)
					{
						return values.get(i - 1);
					}
					else
					{
						double d3 = (double)((Number)values.get(j)).doubleValue();
						double d4 = (double)((Number)values.get(j + 1)).doubleValue();
						return Double.valueOf((d3 + d4) / 2);
					}
				}
				else
				{
					return values.get(j);
				}
			}
		}

		internal override void reset()
		{
			values.clear();
		}

		private ArrayList values;

		private int percentile;

		private Comparator comparator;
	}
}
