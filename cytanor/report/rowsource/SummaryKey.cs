/*
 * Provides a sort key for summary grouping. An ordinary key has a value and a rank, and an "Other"
 * key stands for a single catch-all group. Ordering puts each Other key after each non-Other key,
 * then sorts by rank, and only at equal rank compares values through CollatingComparer. equals and
 * hashCode treat all Other keys as one.
 */
using java.lang;
using Object = java.lang.Object;

namespace cytanor.report.rowsource
{
	public class SummaryKey : SortKeyBase
	{
		static SummaryKey()
		{
			// A fresh key has no value and is not Other, so this hashCode call returns
			// nullHashCode itself, which is still zero when it runs.
			nullHashCode = new SummaryKey().hashCode();
		}

		public virtual bool IsOther()
		{
			return isOther;
		}

		public virtual string getOtherName()
		{
			return otherName;
		}

		public override object GetKeyValue()
		{
			return value;
		}

		public virtual string getLabel()
		{
			return label;
		}

		public virtual int getRank()
		{
			return rank;
		}

		public SummaryKey()
		{
		}

		public virtual void setValue(object obj)
		{
			this.value = obj;
		}

		public virtual void setOther(bool isOther)
		{
			this.isOther = isOther;
		}

		public virtual void setLabel(string label)
		{
			this.label = label;
		}

		public virtual void setRank(int rank)
		{
			this.rank = rank;
		}

		public virtual void setOtherName(string otherName)
		{
			this.otherName = otherName;
		}

		/// <summary>
		/// Other keys go last, and rank decides before value: rank 1 against rank 2 gives -1
		/// whatever the values are. i is passed through to the weighted value compare.
		/// </summary>
		private int CompareKeys(SummaryKey other, int i)
		{
			int result;
			if (isOther)
			{
				if (other.IsOther())
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
			}
			else if (other.IsOther())
			{
				result = -1;
			}
			else if (rank < other.getRank())
			{
				result = -1;
			}
			else if (rank > other.getRank())
			{
				result = 1;
			}
			else
			{
				// Only keys of equal rank reach the value compare.
				result = CollatingComparer.CompareWeighted(GetKeyValue(), other.GetKeyValue(), i);
			}
			return result;
		}

		public override int hashCode()
		{
			int result;
			if (isOther)
			{
				// All Other keys share one hash, as equals treats all Other keys as equal whatever
				// their label.
				int num = java.lang.String.instancehelper_hashCode("Other");
				result = num;
			}
			else if (value == null)
			{
				result = nullHashCode;
			}
			else
			{
				result = Object.instancehelper_hashCode(value);
			}
			return result;
		}

		public override bool equals(object that)
		{
			if (that is SummaryKey)
			{
				SummaryKey other = (SummaryKey)that;
				if (isOther && other.IsOther())
				{
					return true;
				}
				if (isOther || other.IsOther())
				{
					return false;
				}
				// Equality ignores rank, even though ordering uses it.
				return CollatingComparer.AreEqual(GetKeyValue(), ((SummaryKey)that).GetKeyValue());
			}
			return false;
		}

		public override string toString()
		{
			string result;
			if (isOther)
			{
				result = "Other";
			}
			else
			{
				result = new StringBuilder().append("BySummary: ").append(value).toString();
			}
			return result;
		}

		public override int CompareValue(object obj, int i)
		{
			int result;
			if (obj is SummaryKey)
			{
				result = CompareKeys((SummaryKey)obj, i);
			}
			else
			{
				// A key compared with any object that is not a SummaryKey sorts first.
				result = -1;
			}
			return result;
		}

		public static void resetCounter()
		{
		}

		private static int nullHashCode;

		private object value;

		private string otherName;

		private bool isOther;

		private int rank;

		private string label;
	}
}
