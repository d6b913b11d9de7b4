/*
 * Records values at integer positions and answers, for any position, the value of the last entry
 * at or before it, or a default. Update keeps the entries in position order, appending when a
 * position is past the highest seen and otherwise using binary search to replace or insert.
 * GetValue keeps a cursor on the entry it last returned, so lookups that move forward one entry at
 * a time skip the search. A null value, or a position before the first entry, yields the default.
 */
using System;

using ArrayList = java.util.ArrayList;
using Collections = java.util.Collections;
using Comparator = java.util.Comparator;
using List = java.util.List;

namespace cytanor.report.summary
{
	public class ValueTimeline : SummaryFieldBase
	{
		/// <summary>
		/// Kept in ascending order of position with at most one entry per position.
		/// </summary>
		private List entries;
		/// <summary>
		/// Highest position taken by the append path; -1 when empty, so any position from 0 up
		/// appends.
		/// </summary>
		private int lastPosition;
		/// <summary>
		/// Index of the entry last used by GetValue, or -1 when nothing is cached.
		/// </summary>
		private int cursor;
		private static ValueTimeline.PositionComparer positionOrder;
		private object defaultValue;

		public ValueTimeline(object defaultValue) : base()
		{
			this.entries = new ArrayList(512);
			this.lastPosition = -1;
			this.cursor = -1;
			this.defaultValue = defaultValue;
		}

		public override void Update(object value, int position)
		{
			ValueTimeline.TimelineEntry entry = new ValueTimeline.TimelineEntry(this, position, value);
			// Positions usually rise, so a new highest position simply goes on the end.
			if (position > this.lastPosition)
			{
				this.entries.add(entry);
				this.lastPosition = position;
				return;
			}
			int index = Collections.binarySearch(this.entries, entry, ValueTimeline.positionOrder);
			if (index >= 0)
			{
				// An existing entry at the same position is overwritten by the new value.
				this.entries.set(index, entry);
				return;
			}
			// binarySearch returns -(insertion point) - 1 on a miss; -3 inserts at index 2, which
			// keeps the order.
			this.entries.add(-(index + 1), entry);
		}

		public override object GetValue(int position)
		{
			if (this.cursor < 0)
			{
				this.cursor = Collections.binarySearch(this.entries, new ValueTimeline.TimelineEntry(this, position, null), ValueTimeline.positionOrder);
				if (this.cursor < 0)
				{
					// On a miss this turns into insertion point - 1, the last entry before the
					// position. Example: entries at 10 and 20 and position 15 give -2, then index
					// 0, the entry at 10.
					this.cursor = -this.cursor - 2;
				}
				// Still negative means the position comes before every entry, e.g. position 5
				// above gives -1.
				if (this.cursor < 0)
				{
					return this.defaultValue;
				}
				object found = ValueTimeline.TimelineEntry.GetValue((ValueTimeline.TimelineEntry)this.entries.@get(this.cursor));
				return (found != null) ? found : this.defaultValue;
			}
			else
			{
				ValueTimeline.TimelineEntry current = (ValueTimeline.TimelineEntry)this.entries.@get(this.cursor);
				// The cached entry can only be reused if the position has not moved back before
				// it.
				if (ValueTimeline.TimelineEntry.GetPosition(current) <= position)
				{
					// The last entry covers every later position.
					if (this.cursor >= this.entries.size() - 1)
					{
						return (ValueTimeline.TimelineEntry.GetValue(current) != null) ? ValueTimeline.TimelineEntry.GetValue(current) : this.defaultValue;
					}
					ValueTimeline.TimelineEntry next = (ValueTimeline.TimelineEntry)this.entries.@get(this.cursor + 1);
					// The next entry starts past the position, so the current one still applies.
					if (ValueTimeline.TimelineEntry.GetPosition(next) > position)
					{
						return (ValueTimeline.TimelineEntry.GetValue(current) != null) ? ValueTimeline.TimelineEntry.GetValue(current) : this.defaultValue;
					}
					// Stepping exactly one entry forward just advances the cursor.
					if (ValueTimeline.TimelineEntry.GetPosition(next) == position)
					{
						this.cursor++;
						return (ValueTimeline.TimelineEntry.GetValue(next) != null) ? ValueTimeline.TimelineEntry.GetValue(next) : this.defaultValue;
					}
				}
				// The position moved back or jumped past the next entry, so the cursor is found
				// again by search.
				this.cursor = Collections.binarySearch(this.entries, new ValueTimeline.TimelineEntry(this, position, null), ValueTimeline.positionOrder);
				if (this.cursor < 0)
				{
					this.cursor = -this.cursor - 2;
				}
				if (this.cursor < 0)
				{
					return this.defaultValue;
				}
				object found = ValueTimeline.TimelineEntry.GetValue((ValueTimeline.TimelineEntry)this.entries.@get(this.cursor));
				return (found != null) ? found : this.defaultValue;
			}
		}

		/// <summary>
		/// The default value is kept across reset.
		/// </summary>
		public override void reset()
		{
			this.entries.clear();
			this.lastPosition = -1;
			this.cursor = -1;
		}

		/// <summary>
		/// Returns an empty timeline with the same default; no entries are carried over.
		/// </summary>
		public override SummaryFieldBase CreateCopy()
		{
			return new ValueTimeline(this.defaultValue);
		}

		static ValueTimeline()
		{
			ValueTimeline.positionOrder = new ValueTimeline.PositionComparer();
		}

		internal sealed class PositionComparer : object, Comparator
		{
			internal PositionComparer() : base()
			{
			}

			/// <summary>
			/// Orders entries by position alone and ignores their values, returning -1, 0 or 1
			/// without subtracting.
			/// </summary>
			public int CompareByPosition(ValueTimeline.TimelineEntry left, ValueTimeline.TimelineEntry right)
			{
				if (ValueTimeline.TimelineEntry.GetPosition(left) <= ValueTimeline.TimelineEntry.GetPosition(right))
				{
					if (ValueTimeline.TimelineEntry.GetPosition(left) == ValueTimeline.TimelineEntry.GetPosition(right))
					{
						return 0;
					}
					return -1;
				}
				else
				{
					return 1;
				}
			}

			public int compare(object left, object right)
			{
				return this.CompareByPosition((ValueTimeline.TimelineEntry)left, (ValueTimeline.TimelineEntry)right);
			}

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

			bool Comparator.equals(object other)
			{
				return base.Equals(other);
			}
		}

		/// <summary>
		/// Pairs a position with the value stored there; both are set only in the constructor.
		/// </summary>
		internal sealed class TimelineEntry : object
		{
			private int position;
			private object value;
			internal ValueTimeline owner;

			/// <summary>
			/// Static accessors let the outer class and the comparer read the private fields.
			/// </summary>
			internal static int GetPosition(ValueTimeline.TimelineEntry entry)
			{
				return entry.position;
			}

			internal static object GetValue(ValueTimeline.TimelineEntry entry)
			{
				return entry.value;
			}

			internal TimelineEntry(ValueTimeline owner, int position, object value)
			{
				this.owner = owner;
				this.position = position;
				this.value = value;
			}
		}
	}
}
