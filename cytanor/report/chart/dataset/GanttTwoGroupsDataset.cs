/*
 * Adds a series group to the category-group Gantt dataset. Each override extends the parent's
 * result: verify appends a message, getReferencedObject appends the series group last, and
 * WriteGroups writes it after the category group.
 */
using java.io;

namespace cytanor.report.chart.dataset
{
	/// <summary>
	/// Gantt dataset with a task per category group value in each series (the series group is the
	/// outer group, one task series per value).
	/// </summary>
	[System.Serializable]
	public class GanttTwoGroupsDataset : GanttOneGroupDataset
	{
		private Group seriesGroup;

		public GanttTwoGroupsDataset(Chart2 chart) : base(chart)
		{
		}

		protected GanttTwoGroupsDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual Group getSeriesGroup()
		{
			return seriesGroup;
		}

		public virtual void setSeriesGroup(Field field)
		{
			// Unlike setCategoryGroup, this does not hand the series group to the data fields;
			// only the chart references are refreshed.
			seriesGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, getChart());
			updateReferences();
		}

		public override string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			string result = base.verify(style);
			return seriesGroup == null ? result + "Series group is null. " : result;
		}

		public override java.util.List getReferencedObject()
		{
			// The resulting order is the category group first, then the base objects, then the
			// series group.
			java.util.List list = base.getReferencedObject();
			if (seriesGroup != null)
			{
				list.add(seriesGroup);
			}
			return list;
		}

		protected internal override string getName()
		{
			return "GanttTwoGroupsDataset";
		}

		protected internal override void WriteGroups(PrintWriter pw, int depth)
		{
			base.WriteGroups(pw, depth);
			ChartXmlReader.WriteGroup(pw, depth, getSeriesGroup(), false);
		}
	}
}
