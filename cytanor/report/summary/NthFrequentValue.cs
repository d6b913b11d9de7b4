/*
 * Finds the value that ranks nth by how often it occurs. Accumulate tallies each non-null value in
 * a sorted map keyed by the given comparator. Result copies the entries out, sorts them by count
 * with ValueCountComparer, and reads from the end of that order. The comparer gets the comparator
 * back through GetValueComparator to break ties between equal counts.
 */
using System;

using Arrays = java.util.Arrays;
using Comparator = java.util.Comparator;
using Map = java.util.Map;
using TreeMap = java.util.TreeMap;
using Integer = java.lang.Integer;
using IllegalArgumentException = java.lang.IllegalArgumentException;

namespace cytanor.report.summary
{
	public class NthFrequentValue : SummaryAccumulator
	{
		private Comparator comparator;
		private int nth;
		/// <summary>
		/// Maps each value to its Integer count; values the comparator calls equal share one entry
		/// and one count.
		/// </summary>
		private TreeMap counts;

		internal static Comparator GetValueComparator(NthFrequentValue summary)
		{
			return summary.comparator;
		}

		public NthFrequentValue(int nth, Comparator comparator) : base()
		{
			// nth counts from 1; 1 means the most frequent value.
			if (nth < 1)
			{
				string text = "param 'nth' must be >= 1";
				throw new IllegalArgumentException(text);
			}
			this.nth = nth;
			this.comparator = comparator;
			this.counts = new TreeMap(comparator);
		}

		internal override void Accumulate(object value, object additional)
		{
			// Nulls are never counted and cannot be a result.
			if (value == null)
			{
				return;
			}
			object current = this.counts.@get(value);
			// A value seen for the first time starts at 0, so it is stored with a count of 1.
			int count = ((current != null) ? ((Integer)current).intValue() : 0);
			TreeMap map = this.counts;
			object key = value;
			count++;
			map.put(key, Integer.valueOf(count));
		}

		internal override object Result()
		{
			int size = this.counts.size();
			// There are fewer distinct values than nth, so no value holds that rank.
			if (size < this.nth)
			{
				return null;
			}
			Map.Entry[] array = (Map.Entry[])this.counts.entrySet().toArray(new Map.Entry[size]);
			// Sorts in ascending order of count, so the most frequent entry ends up last.
			Arrays.sort(array, new NthFrequentValue.ValueCountComparer(this));
			// Example: counts a=3, b=1, c=2 sort to b, c, a; nth 1 takes index 2 (a) and nth 2
			// takes index 1 (c).
			return array[size - this.nth].getKey();
		}

		internal override void reset()
		{
			this.counts.clear();
		}

		internal sealed class ValueCountComparer : object, Comparator
		{
			internal NthFrequentValue summary;

			public int CompareEntries(Map.Entry me1, Map.Entry me2)
			{
				// Both counts are at least 1, so the subtraction cannot overflow and its sign
				// orders by count.
				int difference = ((Integer)me1.getValue()).intValue() - ((Integer)me2.getValue()).intValue();
				if (difference != 0)
				{
					return difference;
				}
				// Keys are compared in reverse, so with equal counts the smaller key sorts later
				// and ranks first.
				return NthFrequentValue.GetValueComparator(this.summary).compare(me2.getKey(), me1.getKey());
			}

			internal ValueCountComparer(NthFrequentValue summary) : base()
			{
				this.summary = summary;
			}

			public int compare(object left, object right)
			{
				return this.CompareEntries((Map.Entry)left, (Map.Entry)right);
			}

			/// <summary>
			/// This method and the ones after it hand the interface's other members to its default
			/// implementations.
			/// </summary>
			public Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			/// <summary>
			/// Falls back to reference equality.
			/// </summary>
			bool Comparator.equals(object other)
			{
				return base.Equals(other);
			}
		}
	}
}
