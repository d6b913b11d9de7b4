/*
 * Finds the value with the nth highest occurrence count among the non-null values accumulated.
 * Each distinct value, matched when the comparator returns 0, gets a counted RankedEntry. The
 * entries list stays in ascending CompareEntry order, so the most frequent value sits last. Each
 * change moves only the changed entry, through SortFrom.
 */
using java.lang;
using java.util;

namespace cytanor.report.summary
{
	
	public class MostFrequentNthSummary : SummaryAccumulator
	{
		private Comparator comparator;

		private int nth;

		private ArrayList entries;
		
		public MostFrequentNthSummary(int nth, Comparator comparator)
		{
			bool flag = nth < 1;
			if (flag)
			{
				throw new IllegalArgumentException("param 'nth' must be >= 1");
			}
			this.nth = nth;
			this.comparator = comparator;
			this.entries = new ArrayList();
		}
		
		/// <summary>
		/// Moves the entry at start - 1 to the right while it compares greater than its successor;
		/// the entries after it must already be in order.
		/// </summary>
		private void SortFrom(int start)
		{
			for (int i = start; i < this.entries.size(); i++)
			{
				MostFrequentNthSummary.RankedEntry entry = (MostFrequentNthSummary.RankedEntry)this.entries.get(i);
				MostFrequentNthSummary.RankedEntry previous = (MostFrequentNthSummary.RankedEntry)this.entries.get(i - 1);
				bool flag = previous.CompareEntry(entry) <= 0;
				if (flag)
				{
					break;
				}
				this.entries.set(i, previous);
				this.entries.set(i - 1, entry);
			}
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			bool flag = value == null;
			if (!flag)
			{
				int num = this.entries.size();
				for (int i = 0; i < num; i++)
				{
					MostFrequentNthSummary.RankedEntry entry = (MostFrequentNthSummary.RankedEntry)this.entries.get(i);
					bool flag2 = this.comparator.compare(MostFrequentNthSummary.RankedEntry.GetValue(entry), value) == 0;
					if (flag2)
					{
						entry.Increment();
						this.SortFrom(i + 1);
						return;
					}
				}
				// A new entry has count 1, the smallest possible, so it starts at index 0 and
				// SortFrom(1) moves it right past the entries that compare lower.
				this.entries.add(0, new MostFrequentNthSummary.RankedEntry(this, value));
				this.SortFrom(1);
			}
		}
		
		internal override object Result()
		{
			int num = this.entries.size();
			// nth counts from the end: after 5, 3, 5 the list is [3 (1), 5 (2)], so nth 1 gives 5,
			// nth 2 gives 3 and nth 3 gives null.
			return (num >= this.nth) ? MostFrequentNthSummary.RankedEntry.GetValue((MostFrequentNthSummary.RankedEntry)this.entries.get(num - this.nth)) : null;
		}
		
		internal override void reset()
		{
			this.entries.clear();
		}
		
		internal static Comparator GetComparer(MostFrequentNthSummary summary)
		{
			return summary.comparator;
		}
		
		internal class RankedEntry : Object, Comparable
		{
			
			internal RankedEntry(MostFrequentNthSummary owner, object value)
			{
				this.owner = owner;
				this.value = value;
				this.count = 1;
			}
			
			/// <summary>
			/// Orders by count first; on equal counts the value comparison is reversed, so the
			/// smaller value sorts later and wins ties in Result.
			/// </summary>
			public virtual int CompareEntry(MostFrequentNthSummary.RankedEntry other)
			{
				int num = this.count - other.count;
				bool flag = num != 0;
				int result;
				if (flag)
				{
					result = num;
				}
				else
				{
					result = MostFrequentNthSummary.GetComparer(this.owner).compare(other.value, this.value);
				}
				return result;
			}
			
			internal static object GetValue(MostFrequentNthSummary.RankedEntry entry)
			{
				return entry.value;
			}
			
			internal virtual void Increment()
			{
				this.count++;
			}
			
			public virtual int compareTo(object other)
			{
				return this.CompareEntry((MostFrequentNthSummary.RankedEntry)other);
			}
			
			int System.IComparable.CompareTo(object other)
			{
				return this.compareTo(other);
			}
			
			private object value;
			
			private int count;
			
			internal MostFrequentNthSummary owner;
		}
	}
}
