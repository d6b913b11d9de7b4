using cytanor.report.parser;
using cytanor.report.rowsource;

namespace cytanor.report
{
	/// <summary>
	/// Sorts the groups of one group level by a summary value (sort type 4 of a <see cref="Group"/>): all groups
	/// (sort type 51), the top N (52, largest first) or the bottom N (53, smallest first). Groups past N go to the
	/// "other" group, are discarded or keep their own group (<see cref="getOther"/>, as SpecifiedOrder's
	/// OTHER_RECORDS_* values). For every row of the row source the order keeps the rank of the row's group
	/// (an Integer) or, for a row in the other group, that group's label (a string): <see cref="GetGroupIndexes"/>.
	/// </summary>
	public class BySummaryOrder : java.lang.Object, NodeParser
	{
		public const int SORT_ALL = 51;
		public const int SORT_TOP_N = 52;
		public const int SORT_BOTTOM_N = 53;
		public const int DIRECTION_ASCENDING = 1;
		public const int DIRECTION_DESCENDING = 2;
		public const int OTHER_RECORDS_GROUP_TO_OTHERS = 0;
		public const int OTHER_RECORDS_DISCARD = 1;
		public const int OTHER_RECORDS_LEAVE_IN_OWN_GROUP = 2;
		private const string DefaultOtherName = "Other";

		private readonly java.util.ArrayList summaryFields = new java.util.ArrayList();
		private int sortType = SORT_ALL;
		private int sortDirection = DIRECTION_DESCENDING;
		private int n;
		private int other;
		private string otherName = DefaultOtherName;
		private Group group;
		private IReportDataView rowSource;
		private object[] groupIndexes;

		public BySummaryOrder()
		{
		}

		public virtual BySummaryOrder copy()
		{
			BySummaryOrder order = new BySummaryOrder();
			order.summaryFields.addAll(this.summaryFields);
			order.sortType = this.sortType;
			order.sortDirection = this.sortDirection;
			order.n = this.n;
			order.other = this.other;
			order.otherName = this.otherName;
			order.group = this.group;
			order.rowSource = this.rowSource;
			return order;
		}

		public virtual void addSummaryField(SummaryField field)
		{
			this.summaryFields.add(field);
		}

		public virtual void removeSummaryField(int index)
		{
			this.summaryFields.remove(index);
		}

		public virtual SummaryField getSummaryField(int index)
		{
			return (SummaryField)this.summaryFields.get(index);
		}

		public virtual int getSummaryFieldCount()
		{
			return this.summaryFields.size();
		}

		public virtual void setSortType(int sortType)
		{
			this.sortType = sortType;
		}

		public virtual int getSortType()
		{
			return this.sortType;
		}

		public virtual void setSortDirection(int direction)
		{
			this.sortDirection = direction;
		}

		public virtual int getSortDirection()
		{
			return this.sortDirection;
		}

		public virtual void setN(int n)
		{
			this.n = n;
		}

		public virtual int getN()
		{
			return this.n;
		}

		public virtual void setOther(int other)
		{
			this.other = other;
		}

		public virtual int getOther()
		{
			return this.other;
		}

		public virtual void setOtherName(string otherName)
		{
			this.otherName = otherName;
		}

		public virtual string getOtherName()
		{
			return this.otherName;
		}

		public virtual void setGroup(Group group)
		{
			this.group = group;
		}

		internal virtual void SetRowSource(IReportDataView rowSource)
		{
			this.rowSource = rowSource;
		}

		/// <summary>Per row: the rank of the row's group (Integer) or the other group's label (string); null until computed.</summary>
		internal virtual object[] GetGroupIndexes()
		{
			return this.groupIndexes;
		}

		internal virtual void SetGroupIndexes(object[] indexes)
		{
			this.groupIndexes = indexes;
		}

		/// <summary>Gives the rows from..to-1 the entry of their group's key: its rank, or its label if it is the other group.</summary>
		internal virtual void FillGroupIndexes(SummaryKey key, int from, int to)
		{
			object entry = key.IsOther() ? key.getLabel() : java.lang.Integer.valueOf(key.getRank());
			for (int row = from; row < to && row < this.groupIndexes.Length; row++)
			{
				this.groupIndexes[row] = entry;
			}
		}

		/// <summary>
		/// Ranks the groups of level groupIndex (0-based) of the row source by the first summary field, within each
		/// group of the level above: the rows of one group follow each other, a group starts where the row source's
		/// marker (the outermost 1-based group level whose key changes at the row, as the grouping set it) is at
		/// most groupIndex + 1, a parent group where it is at most groupIndex; the summary is read at the group's
		/// first row. Groups past N of a top/bottom order go to the other group unless they keep their own one.
		/// </summary>
		internal virtual void ComputeGroups(int groupIndex)
		{
			int rowCount = this.rowSource.getRowCount();
			int currentRow = this.rowSource.GetColumnCount();
			object[] indexes = new object[rowCount];
			java.util.ArrayList starts = new java.util.ArrayList();
			java.util.ArrayList values = new java.util.ArrayList();
			int[] parents = new int[rowCount];
			int parentStart = 0;
			for (int row = 0; row < rowCount; row++)
			{
				this.rowSource.SetCurrentRow(row + 1);
				int marker = (sbyte)this.rowSource.GetRowSource().GetCellFlag(row);
				if (row == 0 || (marker > 0 && marker <= groupIndex + 1))
				{
					if (marker <= groupIndex)
					{
						parentStart = starts.size();
					}
					parents[starts.size()] = parentStart;
					starts.add(java.lang.Integer.valueOf(row));
					values.add(this.summaryFields.isEmpty() ? null : this.rowSource.GetFieldValue(false, this.getSummaryField(0)));
				}
			}
			int groupCount = starts.size();
			int[] order = new int[groupCount];
			for (int i = 0; i < groupCount; i++)
			{
				order[i] = i;
			}
			bool descending = this.sortType == SORT_TOP_N || (this.sortType == SORT_ALL && this.sortDirection == DIRECTION_DESCENDING);
			// a stable insertion sort keeps groups with equal summaries in row order, and each parent's groups in place
			for (int i = 1; i < groupCount; i++)
			{
				int current = order[i];
				int j = i - 1;
				while (j >= 0 && parents[order[j]] == parents[current] && Compare(values.get(order[j]), values.get(current), descending) > 0)
				{
					order[j + 1] = order[j];
					j--;
				}
				order[j + 1] = current;
			}
			bool limited = (this.sortType == SORT_TOP_N || this.sortType == SORT_BOTTOM_N) && this.n > 0;
			for (int rank = 0; rank < groupCount; rank++)
			{
				int g = order[rank];
				int from = ((java.lang.Integer)starts.get(g)).intValue();
				int to = g + 1 < groupCount ? ((java.lang.Integer)starts.get(g + 1)).intValue() : rowCount;
				// a parent's groups take the places from its first group on
				object entry = java.lang.Integer.valueOf(rank - parents[g]);
				if (limited && rank - parents[g] >= this.n && this.other != OTHER_RECORDS_LEAVE_IN_OWN_GROUP)
				{
					entry = this.otherName;
				}
				for (int row = from; row < to; row++)
				{
					indexes[row] = entry;
				}
			}
			this.groupIndexes = indexes;
			this.rowSource.SetCurrentRow(currentRow);
		}

		/// <summary>Nulls sort first; numbers by value, everything else by its text.</summary>
		private static int Compare(object a, object b, bool descending)
		{
			int result;
			if (a == null || b == null)
			{
				result = a == null ? (b == null ? 0 : -1) : 1;
			}
			else if (a is java.lang.Number && b is java.lang.Number)
			{
				result = java.lang.Double.compare(((java.lang.Number)a).doubleValue(), ((java.lang.Number)b).doubleValue());
			}
			else
			{
				result = java.lang.String.instancehelper_compareTo(java.lang.Object.instancehelper_toString(a), java.lang.Object.instancehelper_toString(b));
			}
			return descending ? -result : result;
		}

		internal virtual void WriteXml(java.lang.StringBuilder sb, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			sb.append(indent).append("<GroupBySummary>\n");
			depth++;
			XmlHelper.AppendProperty(sb, depth, "SortType", XmlHelper.IntToString(this.sortType));
			XmlHelper.AppendProperty(sb, depth, "SortDirection", XmlHelper.IntToString(this.sortDirection));
			XmlHelper.AppendProperty(sb, depth, "N", XmlHelper.IntToString(this.n));
			XmlHelper.AppendProperty(sb, depth, "Others", XmlHelper.IntToString(this.other));
			XmlHelper.AppendProperty(sb, depth, "OthersGroupName", this.otherName);
			for (int i = 0; i < this.summaryFields.size(); i++)
			{
				XmlHelper.AppendProperty(sb, depth, this.getSummaryField(i), "Reference");
			}
			sb.append(indent).append("</GroupBySummary>\n");
		}

		/// <summary>
		/// Reads the properties of a GroupBySummary element of the chart XML and returns the name its Reference child
		/// gives for the summary to sort by ("" if none).
		/// </summary>
		internal virtual string ReadReference(org.w3c.dom.Element element)
		{
			string reference = "";
			org.w3c.dom.NodeList children = element.getChildNodes();
			for (int i = 0; i < children.getLength(); i++)
			{
				if (!(children.item(i) is org.w3c.dom.Element))
				{
					continue;
				}
				org.w3c.dom.Element child = (org.w3c.dom.Element)children.item(i);
				string name = child.getNodeName();
				if ("Reference".Equals(name))
				{
					reference = child.getAttribute("refname");
					if (reference.Length == 0)
					{
						reference = child.getAttribute("value");
					}
				}
				else
				{
					this.ApplyProperty(name, child.getAttribute("value"));
				}
			}
			return reference;
		}

		private void ApplyProperty(string name, string value)
		{
			if (value == null || value.Length == 0)
			{
				return;
			}
			switch (name)
			{
				case "SortType":
					this.sortType = java.lang.Integer.parseInt(value);
					break;
				case "SortDirection":
					this.sortDirection = java.lang.Integer.parseInt(value);
					break;
				case "N":
					this.n = java.lang.Integer.parseInt(value);
					break;
				case "Others":
					this.other = java.lang.Integer.parseInt(value);
					break;
				case "OthersGroupName":
					this.otherName = value;
					break;
			}
		}

		public virtual NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
		{
			if ("Reference".Equals(tag))
			{
				Field field = Fields.ParseFieldElement(atts, this.rowSource.GetColumnMetadata());
				if (field is SummaryField)
				{
					this.addSummaryField((SummaryField)field);
				}
			}
			else
			{
				try
				{
					this.ApplyProperty(tag, atts.getValue("value"));
				}
				catch (java.lang.NumberFormatException)
				{
					BaseUtils.error(new java.lang.StringBuilder().append("problem with GroupBySummary tag: ").append(tag).toString());
				}
			}
			return null;
		}

		public virtual void parseText(string text, java.util.Map parserMap)
		{
		}

		public virtual void parseEndElement(XMLTag group, string tag, java.util.Map parserMap)
		{
		}

		public virtual bool isDOMParser()
		{
			return false;
		}

		public virtual void parseDOM(org.w3c.dom.Node node, java.util.Map parserMap)
		{
		}
	}
}
