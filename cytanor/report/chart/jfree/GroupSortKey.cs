/*
 * Wraps a group value as a chart sort key, ordering and comparing keys by their raw key value
 * through collating comparison. Its text is the display value when one has been resolved or set,
 * and otherwise the key value, formatted for the group and cut to 100 characters.
 * ResolveDisplayName reads that display value from the data view, so SetGroupLevel must be called
 * first to pick the row it reads.
 */
using cytanor.report.rowsource;
namespace cytanor.report.chart.jfree
{
	public class GroupSortKey : SortKeyBase
	{
		private object displayValue;

		private readonly object keyValue;

		private bool hasDisplayValue = false;

		private readonly IReportDataView dataView;

		private readonly int groupIndex;

		private int groupLevel;

		public GroupSortKey(IReportDataView view, object value, int index)
		{
			dataView = view;
			groupIndex = index;
			keyValue = value;
		}

		public virtual void SetGroupLevel(int level)
		{
			groupLevel = level;
		}

		/// <summary>
		/// Does nothing for a collapsed group. It moves the data view's current row to groupLevel +
		/// 1 as a side effect before reading the group name formula; an "other" summary key takes
		/// its own other-name instead.
		/// </summary>
		public virtual void ResolveDisplayName()
		{
			if (!dataView.IsGroupExpanded(groupIndex))
			{
				return;
			}
			Group group = dataView.getGroup(groupIndex);
			dataView.SetCurrentRow(groupLevel + 1);
			object obj = keyValue;
			if (obj is SummaryKey)
			{
				SummaryKey summaryKey = (SummaryKey)obj;
				displayValue = (summaryKey.IsOther() ? summaryKey.getOtherName() : dataView.GetFieldValue(true, group.getGroupNameFormula()));
			}
			else
			{
				displayValue = dataView.GetFieldValue(true, group.getGroupNameFormula());
			}
			hasDisplayValue = true;
		}

		public override int compareTo(object that)
		{
			if (that is GroupSortKey)
			{
				return CollatingComparer.CompareWeighted(keyValue, ((GroupSortKey)that).GetKeyValue(), 0);
			}
			// Keys of any other type always sort before this one.
			return -1;
		}

		public override object GetKeyValue()
		{
			return keyValue;
		}

		public virtual void SetDisplayValue(bool hasValue, object value)
		{
			hasDisplayValue = hasValue;
			displayValue = value;
		}

		public override string toString()
		{
			object obj = (hasDisplayValue ? displayValue : keyValue);
			string text = ChartAxisUtil.GetGroupValueText(obj, groupIndex, dataView);
			if (java.lang.String.instancehelper_length(text) > 100)
			{
				text = java.lang.String.instancehelper_substring(text, 0, 100);
			}
			return text;
		}

		public override int CompareValue(object obj, int order)
		{
			// The order value, through MapCompareResult, sets whether the natural comparison is
			// kept or flipped.
			return SortKeyBase.MapCompareResult(order) * compareTo(obj);
		}

		public override bool equals(object that)
		{
			if (that is GroupSortKey)
			{
				// Equality uses the same collating rule as compareTo, so keys that compare as
				// equal also count as equal here.
				return CollatingComparer.AreEqual(GetKeyValue(), ((GroupSortKey)that).GetKeyValue());
			}
			return false;
		}

		/// <summary>
		/// Returns a constant hash, since the collating equality check may count values equal
		/// whose raw hashes differ.
		/// </summary>
		public override int hashCode()
		{
			return 0;
		}
	}
}
