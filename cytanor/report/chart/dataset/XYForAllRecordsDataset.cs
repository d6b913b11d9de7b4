/*
 * An XY dataset that holds up to three summary fields in fixed slots: 0 is X, 1 is Y and 2 is the
 * bubble size. Each setter builds a SummaryField through DatasetFactory, attaches it to the chart,
 * gives it the category group, stores it in its slot and then asks the chart to update references.
 * verify reports empty slots as text, getDataField(string) searches the slots by name, and
 * LoadFromNodes reads only sum definitions. The label provider reports grand totals for label type
 * 0.
 */
using System;
using IKVM.Runtime;
using IKVM.Attributes;
using system = System;
 namespace cytanor{ namespace report{ namespace chart{ namespace dataset{ 
[Serializable]
[SourceFile("SourceFile")]
[Implements(new string[]{"cytanor.report.chart.dataset.XYDataset"})]
public class XYForAllRecordsDataset : AbstractDataset, XYDataset, System.Runtime.Serialization.ISerializable
{	
 // Set only by the public constructor, which rejects null. Reference updates and localization
 // lookups go through it.
 private Chart2 reportChart;
	
		
// Always length three and indexed by the slot numbers. A slot stays null until its setter runs.
[Modifiers(Modifiers.Private | Modifiers.Final)]		private SummaryField[] dataFields;
		private LabelProvider labelProvider;
	 
		[LineNumberTable(new byte[] {159, 132, 162, 233, 51, 238, 78, 100, 145, 104, 109})]
		public XYForAllRecordsDataset(Chart2 chart)
		{ unchecked {
			// The tag argument is unused; the provider only keeps this dataset as its owner.
			labelProvider = new GrandTotalLabelProvider(this, null);
			// A null chart throws the argument exception built by ArgumentChecks, so reportChart
			// is never null after the public constructor finishes.
			if (chart == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("chart");
			}
			reportChart = chart;
			dataFields = new SummaryField[3];
		}}
		
		[LineNumberTable(101)]
		public virtual SummaryField getSizeField()
		{
			return getDataField(2);
		}
		
		[LineNumberTable(117)]
		public virtual SummaryField getXField()
		{
			return getDataField(0);
		}
		
		[LineNumberTable(133)]
		public virtual SummaryField getYField()
		{
			return getDataField(1);
		}
		
		[LineNumberTable(new byte[] {159, 115, 98, 111})]
		public virtual void setSizeField(int summaryOperation, Field @field, Field field2nd, int nth)
		{
			setDataField(2, summaryOperation, @field, field2nd, nth);
		}
		
		[LineNumberTable(new byte[] {159, 111, 98, 111})]
		public virtual void setXField(int summaryOperation, Field @field, Field field2nd, int nth)
		{
			setDataField(0, summaryOperation, @field, field2nd, nth);
		}
		
		[LineNumberTable(new byte[] {159, 107, 98, 111})]
		public virtual void setYField(int summaryOperation, Field @field, Field field2nd, int nth)
		{
			setDataField(1, summaryOperation, @field, field2nd, nth);
		}
		
		// Returns null here, so fields made by setDataField get no group unless a subclass
		// overrides this.
		[LineNumberTable(93)]
		protected internal virtual Group getCategoryGroup()
		{
			return null;
		}
		
		// Replaces whatever field the slot held. The slot is filled before updateReferences runs,
		// so the chart sees the new field. An index outside 0 to 2 throws from the array store,
		// but only after the field has already been created and attached to the chart.
		[LineNumberTable(new byte[] {159, 104, 98, 99, 111, 104, 109, 106, 105})]
		private void setDataField(int index, int summaryOperation, Field @field, Field field2nd, int nth)
		{unchecked{
			SummaryField summaryField = DatasetFactory.CreateSummaryField(this, summaryOperation, @field, field2nd, nth, false);
			DatasetFactory.AttachToChart(this, summaryField);
			summaryField.setGroup(getCategoryGroup());
			dataFields[index] = summaryField;
			updateReferences();
		}}
		
		// The index must be 0, 1 or 2; any other value throws from the array access.
		[LineNumberTable(169)]
		protected internal virtual SummaryField getDataField(int index)
		{
			return dataFields[index];
		}
		
		
		
		[LineNumberTable(new byte[] {159, 85, 130, 110})]
		public virtual void updateReferences()
		{
			reportChart.updateReferences();
		}
		
		[LineNumberTable(56)]
		public virtual Chart2 getChart()
		{
			return reportChart;
		}
		
// A null name throws. Otherwise the slots are checked in the order X, Y, size, skipping empty
// slots and fields with a null name, and the first exact, case-sensitive match is returned, or
// null if none matches. For example, if X and size are both named "Total", the X field is
// returned.
[LineNumberTable(new byte[] {159, 126, 66, 100, 145, 103, 106, 131, 127, 4, 235, 59, 231, 72})]
		public virtual SummaryField getDataField(string name)
		{unchecked{
			
				if (name == null)
				{
					throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("name");
				}
			for (int index = 0; index < 3; index++)
			{
				if (getDataField(index) != null)
				{
					if (getDataField(index).getName() != null && 
						java.lang.String.instancehelper_equals(getDataField(index).getName(),
						name))
					{
						return getDataField(index);
					}
				}
			
			}
			return null;
	
		}}
		
		// Arrays.asList wraps the array itself, so the list always has three entries, includes
		// null slots and reflects later setter calls.
		[LineNumberTable(83)]
		public virtual java.util.List getDataFields()
		{
			return java.util.Arrays.asList(dataFields);
		}
		
// Returns "" when the dataset is complete, otherwise the joined messages. The size field is
// required only for the bubble style. For example, a non-bubble style with only X set returns "Y
// field is null. ". The style must not be null, because equals is called on it.
[LineNumberTable(new byte[] {159, 98, 98, 103, 106, 141, 106, 141, 119, 141})]
		public virtual string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			if (getDataField(0) == null)
			{
				stringBuilder.append("X field is null. ");
			}
			if (getDataField(1) == null)
			{
				stringBuilder.append("Y field is null. ");
			}
			if (style.equals((object)cytanor.report.chart.plot.XYStyle.BubbleInstance) && 
				getDataField(2) == null)
			{
				stringBuilder.append("Size field is null. ");
			}
			return stringBuilder.toString();
		}
		
		[LineNumberTable(195)]
		public virtual LabelProvider getLabelProvider()
		{
			return labelProvider;
		}
		
// Only sum definitions are read from the nodes, through DatasetHelper.ReadSums with this chart.
[LineNumberTable(new byte[] {159, 83, 130, 112})]
		internal override void LoadFromNodes(org.w3c.dom.NodeList nl)
		{
				DatasetHelper.ReadSums(nl, this, reportChart);
		}
		
		[LineNumberTable(246)]
		protected internal override string getName()
		{
			return "XYForAllRecordsDataset";
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected XYForAllRecordsDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

	[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
	[EnclosingMethod((string) null, (string) null, (string) null)]
	[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
	internal class AllRecordsConstructorTag : java.lang.Object
	{
		internal AllRecordsConstructorTag()
		{
		}
	}

	[Serializable]
	[InnerClass(null, Modifiers.Private)]
	[Implements(new string[]{"cytanor.report.chart.dataset.LabelProvider"})]
	internal class GrandTotalLabelProvider : java.lang.Object, LabelProvider, System.Runtime.Serialization.ISerializable
	{
		// Back reference used only to reach the chart's localization resources.
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal XYForAllRecordsDataset owner;
		
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(201)]
		internal GrandTotalLabelProvider(XYForAllRecordsDataset dataset, AllRecordsConstructorTag tag)
			: this(dataset)
		{
		}
		
		[LineNumberTable(201)]
		private GrandTotalLabelProvider(XYForAllRecordsDataset dataset)
		{
			owner = dataset;
		}
		
		// Type 0 gives the localized ShowingGrandTotals message; every other type gives "".
		[LineNumberTable(new byte[] {159, 90, 66, 140, 158})]
		public virtual string getLabel(int labelType)
		{
			switch (labelType)
			{
			case 0:
				return ChartAxisUtil.getMsg("ShowingGrandTotals", owner.getChart().getLocalizationResources());
			}
			return "";
		}
		
		// The extra arguments are ignored, so the result depends only on labelType.
		[LineNumberTable(221)]
		public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
		{
			return getLabel(labelType);
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected GrandTotalLabelProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
	}
}
}}}} // namespace cytanor.report.chart.dataset
