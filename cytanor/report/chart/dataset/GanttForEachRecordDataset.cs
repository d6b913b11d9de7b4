/*
 * Keeps the summary fields of a Gantt dataset in three fixed slots (start, end and progress) and
 * gives each field the dataset's category group, which is always null at this level, so every
 * record stays its own task. Each setter builds a field through DatasetFactory, attaches it to the
 * chart, assigns the group, stores it and then has the chart refresh its references. Subclasses
 * that add a group override getCategoryGroup and call setGroupOnDataFields after changing it.
 * verify lists the missing required fields, and the nested label provider reads its text from the
 * chart's localization resources.
 */
using java.io;
using org.w3c.dom;

namespace cytanor.report.chart.dataset
{
	/// <summary>
	/// Gantt dataset with one task per record: a start, an end and an optional progress summary
	/// field. GanttOneGroupDataset and GanttTwoGroupsDataset add the grouping.
	/// </summary>
	[System.Serializable]
	public class GanttForEachRecordDataset : AbstractDataset, GanttDataset
	{
		/// <summary>
		/// Required and never null after the public constructor. Every change to the fields ends in
		/// chart.updateReferences, and labels are localized through it.
		/// </summary>
		private Chart2 chart;

		// Slots: 0 start, 1 end, 2 progress. Unset slots stay null.
		private SummaryField[] dataFields;

		private LabelProvider labelProvider;

		public GanttForEachRecordDataset(Chart2 chart)
		{
			if (chart == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("chart");
			}
			this.chart = chart;
			// The three slots match the indexes 0, 1 and 2 passed by the setters. Each getter
			// returns null until its setter has run.
			this.dataFields = new SummaryField[3];
			this.labelProvider = new GanttLabelProvider(this);
		}

		protected GanttForEachRecordDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual SummaryField getStartField()
		{
			return dataFields[0];
		}

		public virtual SummaryField getEndField()
		{
			return dataFields[1];
		}

		public virtual SummaryField getProgressField()
		{
			return dataFields[2];
		}

		/// <summary>
		/// Each call builds a new summary field and replaces whatever slot 0 held before. The three
		/// setters differ only in the slot index.
		/// </summary>
		public virtual void setStartField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			setDataField(0, summaryOperation, field, field2nd, nth);
		}

		public virtual void setEndField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			setDataField(1, summaryOperation, field, field2nd, nth);
		}

		public virtual void setProgressField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			setDataField(2, summaryOperation, field, field2nd, nth);
		}

		/// <summary>The group the tasks are summed over: none, so each record is a task.</summary>
		public virtual Group getCategoryGroup()
		{
			return null;
		}

		private void setDataField(int index, int summaryOperation, Field field, Field field2nd, int nth)
		{
			// Order matters here. The field is attached and given the group before it is stored,
			// and updateReferences runs last so the chart sees the finished field.
			// getCategoryGroup is virtual, so a subclass whose group is already set hands that
			// group to fields created afterwards.
			SummaryField summaryField = DatasetFactory.CreateSummaryField(this, summaryOperation, field, field2nd, nth, false);
			DatasetFactory.AttachToChart(this, summaryField);
			summaryField.setGroup(getCategoryGroup());
			dataFields[index] = summaryField;
			updateReferences();
		}

		/// <summary>Gives every data field the current category group (after the group changed).</summary>
		protected internal virtual void setGroupOnDataFields()
		{
			foreach (SummaryField summaryField in dataFields)
			{
				if (summaryField != null)
				{
					summaryField.setGroup(getCategoryGroup());
				}
			}
			updateReferences();
		}

		public virtual Chart2 getChart()
		{
			return chart;
		}

		/// <summary>
		/// Slots are searched in the order start, end, progress, and the first field whose name
		/// matches wins. Unset slots are skipped, and null is returned when nothing matches.
		/// </summary>
		public virtual SummaryField getDataField(string name)
		{
			if (name == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("name");
			}
			foreach (SummaryField summaryField in dataFields)
			{
				if (summaryField != null && name.Equals(summaryField.getName()))
				{
					return summaryField;
				}
			}
			return null;
		}

		public virtual java.util.List getDataFields()
		{
			// A new list is built on each call, in slot order and without unset slots. With only
			// start and progress set, it holds two fields.
			java.util.ArrayList list = new java.util.ArrayList();
			foreach (SummaryField summaryField in dataFields)
			{
				if (summaryField != null)
				{
					list.add(summaryField);
				}
			}
			return list;
		}

		/// <summary>Empty when the dataset is complete, else one sentence per missing part.</summary>
		public virtual string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			// Progress is optional and never reported. With neither start nor end set, the result
			// is "Start field is null. End field is null. ".
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			if (getStartField() == null)
			{
				sb.append("Start field is null. ");
			}
			if (getEndField() == null)
			{
				sb.append("End field is null. ");
			}
			return sb.toString();
		}

		public virtual LabelProvider getLabelProvider()
		{
			return labelProvider;
		}

		public override java.util.List getReferencedObject()
		{
			// When a category group exists, it goes to the front of the base list, ahead of
			// everything the base class reports.
			java.util.List list = base.getReferencedObject();
			if (getCategoryGroup() != null)
			{
				list.add(0, getCategoryGroup());
			}
			return list;
		}

		public virtual void updateReferences()
		{
			chart.updateReferences();
		}

		protected internal override string getName()
		{
			return "GanttForEachRecordDataset";
		}

		internal override void LoadFromNodes(NodeList nl)
		{
			DatasetHelper.ReadSums(nl, this, chart);
		}

		/// <summary>Labels: the localized "Records" as title and category name; nothing else.</summary>
		[System.Serializable]
		internal sealed class GanttLabelProvider : java.lang.Object, LabelProvider, java.io.Serializable.__Interface
		{
			private readonly GanttForEachRecordDataset owner;

			internal GanttLabelProvider(GanttForEachRecordDataset owner)
			{
				this.owner = owner;
			}

			public string getLabel(int labelType)
			{
				return getLabel(labelType, null, null, null, null);
			}

			/// <summary>
			/// Only label types 0 and 2 have text, both the localized "Records". Every other type
			/// gives the empty string, and the category, series, data and footnote arguments are
			/// not read.
			/// </summary>
			public string getLabel(int labelType, string category, string series, string data, string footnote)
			{
				if (labelType == 0 || labelType == 2)
				{
					return ChartAxisUtil.getMsg("Records", owner.getChart().getLocalizationResources());
				}
				return "";
			}
		}
	}
}
