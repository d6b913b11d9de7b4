/*
 * Sort key that holds a value and a range of integer steps, so rows are ordered by position while
 * values are matched for equality. Create turns mode 5 into type 1 and any other mode into type 0,
 * then stores the value and a zero-based step. For type 1 keys, equals is not a pure test: when
 * the values match and the other key's steps touch this key's range, the range grows and both keys
 * share the same StepBounds object. CompareValue orders keys only by their step ranges.
 */
using java.lang;

namespace cytanor.report.rowsource
{
	public class OriginalSortKey : SortKeyBase
	{
		private static int nullHashCode;

		private object value;

		private StepBounds bounds;

		private int type;

		public static void Initialize()
		{
		}

		public override object GetKeyValue()
		{
			return value;
		}

		public static OriginalSortKey Create(int mode, object obj, int position)
		{
			int originalType = 0;
			if (mode == 5)
			{
				originalType = 1;
			}
			OriginalSortKey key = new OriginalSortKey(originalType);
			key.SetValue(obj);
			// The position is one-based, so position 1 is stored as step 0.
			key.SetStep(position - 1);
			return key;
		}

		public OriginalSortKey(int originalType)
		{
			switch (originalType)
			{
			case 0:
			case 1:
				type = originalType;
				return;
			}
			throw new IllegalArgumentException("Unknown original type.");
		}

		/// <summary>
		/// Ranges that overlap compare as 0; for example, [3,4] against [1,2] gives 1, and [2,3]
		/// against [3,5] gives 0.
		/// </summary>
		private int CompareSteps(OriginalSortKey other)
		{
			if (StepBounds.LowerBound(bounds) > StepBounds.UpperBound(other.bounds))
			{
				return 1;
			}
			if (StepBounds.UpperBound(bounds) < StepBounds.LowerBound(other.bounds))
			{
				return -1;
			}
			return 0;
		}

		public virtual void SetValue(object obj)
		{
			value = obj;
		}

		public virtual void SetStep(int step)
		{
			bounds = new StepBounds(step, null);
		}

		public override int hashCode()
		{
			if (value == null)
			{
				return nullHashCode;
			}
			return Object.instancehelper_hashCode(value);
		}

		public override bool equals(object @object)
		{
			int result = 0;
			if (@object is OriginalSortKey)
			{
				OriginalSortKey other = (OriginalSortKey)@object;
				// Type 1 equality has a side effect: it merges adjacent step ranges into one
				// shared bounds object.
				if (type == 1)
				{
					if (CollatingComparer.AreEqual(GetKeyValue(), ((OriginalSortKey)@object).GetKeyValue()))
					{
						// The other key's upper bound is read first because the next block points
						// other.bounds at this key's range.
						int otherUpper = StepBounds.UpperBound(other.bounds);
						if (StepBounds.CanStep(bounds, StepBounds.LowerBound(other.bounds)))
						{
							StepBounds.Step(bounds, StepBounds.LowerBound(other.bounds));
							other.bounds = bounds;
							result = 1;
						}
						// Both ends are tried, so this [2,2] against other [3,4] grows to [3] and
						// then to [2,4].
						if (StepBounds.CanStep(bounds, otherUpper))
						{
							StepBounds.Step(bounds, otherUpper);
							other.bounds = bounds;
							result = 1;
						}
					}
				}
				else
				{
					return CollatingComparer.AreEqual(GetKeyValue(), other.GetKeyValue());
				}
			}
			return result != 0;
		}

		public override string toString()
		{
			return new StringBuilder().append("OriginalSort: ").append(value).toString();
		}

		public override int CompareValue(object obj, int index)
		{
			if (obj is OriginalSortKey)
			{
				return CompareSteps((OriginalSortKey)obj);
			}
			// Any object that is not an OriginalSortKey sorts after this key.
			return -1;
		}

		static OriginalSortKey()
		{
			nullHashCode = new OriginalSortKey(0).hashCode();
		}

		internal class StepBounds : Object
		{
			private int lower;

			private int upper;

			private StepBounds(int step)
			{
				lower = step;
				upper = step;
			}

			/// <summary>
			/// Grows the range by at most one step at either end and throws if the step is any
			/// further away.
			/// </summary>
			private void Extend(int step)
			{
				if (lower > step)
				{
					if (Math.abs(lower - step) > 1)
					{
						throw new IllegalArgumentException("The step is more than one");
					}
					lower = step;
				}
				if (upper < step)
				{
					if (Math.abs(step - upper) > 1)
					{
						throw new IllegalArgumentException("The step is more than one");
					}
					upper = step;
				}
			}

			/// <summary>
			/// True when the step is inside the range or one step beyond either end.
			/// </summary>
			private bool IsAdjacent(int step)
			{
				if (lower > step)
				{
					return Math.abs(lower - step) <= 1;
				}
				if (upper < step)
				{
					return Math.abs(step - upper) <= 1;
				}
				return true;
			}

			internal StepBounds(int step, SortStepMarker marker)
				: this(step)
			{
			}

			internal static int LowerBound(StepBounds bounds)
			{
				return bounds.lower;
			}

			internal static int UpperBound(StepBounds bounds)
			{
				return bounds.upper;
			}

			internal static bool CanStep(StepBounds bounds, int step)
			{
				return bounds.IsAdjacent(step);
			}

			internal static void Step(StepBounds bounds, int step)
			{
				bounds.Extend(step);
			}
		}

		internal class SortStepMarker : Object
		{
		}
	}
}
