/*
 * Adds a category group to the per-record Gantt dataset, so tasks are summed per group value.
 * setCategoryGroup finds or creates the group for a field, then pushes it onto every existing data
 * field. Fields set later receive it through the overridden getCategoryGroup. The group is written
 * inside a Groups element and read back from the first such element after the base sums are
 * loaded.
 */
using java.io;
using org.w3c.dom;

namespace cytanor.report.chart.dataset
{
	/// <summary>Gantt dataset with one task per group value (the category group).</summary>
	[System.Serializable]
	public class GanttOneGroupDataset : GanttForEachRecordDataset
	{
		private Group categoryGroup;

		public GanttOneGroupDataset(Chart2 chart) : base(chart)
		{
		}

		protected GanttOneGroupDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override Group getCategoryGroup()
		{
			return categoryGroup;
		}

		public virtual void setCategoryGroup(Field field)
		{
			categoryGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, getChart());
			// Must follow the assignment above, because setGroupOnDataFields reads the group
			// through getCategoryGroup.
			setGroupOnDataFields();
		}

		public override string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			string result = base.verify(style);
			return categoryGroup == null ? result + "Category group is null. " : result;
		}

		protected internal override string getName()
		{
			return "GanttOneGroupDataset";
		}

		protected internal override void SaveGroups(PrintWriter pw, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, false);
			WriteGroups(pw, depth + 1);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, true);
		}

		/// <summary>Writes the group elements inside "Groups": the category group.</summary>
		protected internal virtual void WriteGroups(PrintWriter pw, int depth)
		{
			ChartXmlReader.WriteGroup(pw, depth, getCategoryGroup(), true);
		}

		internal override void LoadFromNodes(NodeList nl)
		{
			base.LoadFromNodes(nl);
			// Only the first element named Groups is read; any later one is ignored.
			for (int i = 0; i < nl.getLength(); i++)
			{
				if (nl.item(i) is org.w3c.dom.Element && java.lang.String.instancehelper_equals(nl.item(i).getNodeName(), "Groups"))
				{
					ChartXmlReader.ReadGroups((org.w3c.dom.Element)nl.item(i), this, getChart());
					break;
				}
			}
		}
	}
}
