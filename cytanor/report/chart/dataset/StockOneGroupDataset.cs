/*
 * Adds a category group to the stock dataset of StockForAllRecordsDataset. setCategoryGroup finds
 * or creates the group for a field, sets it on every current data field and refreshes the chart
 * references. verify appends a message while the group is missing, and SaveGroups nests the group
 * inside a Groups element. LoadFromNodes reads the first Groups element after the base data.
 */
using java.io;
using org.w3c.dom;

namespace cytanor.report.chart.dataset
{
	/// <summary>Stock dataset with one entry (low, high, open, close) per value of the category group.</summary>
	[System.Serializable]
	public class StockOneGroupDataset : StockForAllRecordsDataset
	{
		private Group categoryGroup;

		public StockOneGroupDataset(Chart2 chart) : base(chart)
		{
		}

		protected StockOneGroupDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected internal override Group getCategoryGroup()
		{
			return categoryGroup;
		}

		public virtual void setCategoryGroup(Field field)
		{
			categoryGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, getChart());
			java.util.List fields = getDataFields();
			for (int i = 0; i < fields.size(); i++)
			{
				// Null entries are skipped. Only the fields present at this call receive the group
				// here.
				if (fields.get(i) != null)
				{
					((SummaryField)fields.get(i)).setGroup(categoryGroup);
				}
			}
			updateReferences();
		}

		public override string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			string result = base.verify(style);
			return categoryGroup == null ? result + "Category group is null. " : result;
		}

		protected internal override string getName()
		{
			return "StockOneGroupDataset";
		}

		protected internal override void SaveGroups(PrintWriter pw, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, false);
			// depth + 1 indents the group one level inside the Groups tags, which are written at
			// depth.
			ChartXmlReader.WriteGroup(pw, depth + 1, getCategoryGroup(), true);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, true);
		}

		internal override void LoadFromNodes(NodeList nl)
		{
			base.LoadFromNodes(nl);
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
