/*
 * Holds an ordered, growable list of summary fields computed over all records of a chart, for pie
 * and standard charts, with no category group. Adds go through DatasetFactory, and both adds and
 * removals then call the owning chart's updateReferences so the chart sees the change. Edits made
 * directly to the list returned by getDataFields skip that call. A lookup by name scans the list
 * in order and returns the first match. A nested label provider bound to this dataset supplies a
 * localized grand-totals label, and state can also be loaded from XML nodes or restored through
 * serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using java.io;
using java.lang;
using java.util;
using cytanor.report.chart.plot;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;
using Serialization = ikvm.@internal.Serialization;

namespace cytanor.report.chart.dataset
{
	[SourceFile("ForAllRecordsDataset.java")]
	[Implements(new string[]
	{
		"cytanor.report.chart.dataset.PieDataset",
		"cytanor.report.chart.dataset.StandardDataset"
	})]
	[Serializable]
	public class ForAllRecordsDataset : AbstractDataset, PieDataset, BaseDataset, Serializable.__Interface, StandardDataset, ISerializable
	{
		// Owning chart, set once by the normal constructor and the target of every
		// updateReferences call.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Chart2 chart;

		// Summary fields in insertion order; after a removal, later fields shift down one index,
		// so stored indices go stale.
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/SummaryField;>;")]
		private ArrayList dataFields;

		private LabelProvider labelProvider;

		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			233,
			57,
			238,
			72,
			100,
			145,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ForAllRecordsDataset(Chart2 chart)
		{
			// Created before the null check on chart, so it exists even when the constructor goes
			// on to throw; it reads the chart only when a label is requested.
			this.labelProvider = new ForAllRecordsDataset.RecordsLabelProvider(this, null);
			if (chart == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("chart");
			}
			this.chart = chart;
			this.dataFields = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			130,
			110,
			104,
			110,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool addDataField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			// The field is built for this dataset and attached to the chart before it enters the
			// list, so the chart is notified only once the list already holds it.
			SummaryField summaryField = DatasetFactory.CreateSummaryField(this, summaryOperation, field, field2nd, nth, false);
			DatasetFactory.AttachToChart(this, summaryField);
			// java.util.ArrayList.add returns true, so the result is true unless add throws.
			bool result = this.dataFields.add(summaryField);
			this.updateReferences();
			return result;
		}

		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SummaryField getDataField(int index)
		{
			// Throws IndexOutOfBoundsException outside 0..count-1; the cast holds while items
			// enter only through addDataField.
			return (SummaryField)this.dataFields.get(index);
		}

		[LineNumberTable(166)]
		public virtual Group getCategoryGroup()
		{
			// Returns null: this dataset has no category group.
			return null;
		}

		[LineNumberTable(156)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getDataFieldsCount()
		{
			return this.dataFields.size();
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			110,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeDataField(int index)
		{
			// Removes by position rather than by value; fields after index move down by one.
			this.dataFields.remove(index);
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			95,
			66,
			110
		})]
		public virtual void updateReferences()
		{
			this.chart.updateReferences();
		}

		[LineNumberTable(49)]
		public virtual Chart2 getChart()
		{
			return this.chart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			98,
			100,
			145,
			108,
			127,
			4,
			11,
			231,
			69
		})]
		public virtual SummaryField getDataField(string name)
		{
			if (name == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("name");
			}
			// The count is re-read on each pass, and fields with a null name are skipped rather
			// than matched; for names [null, "Sum", "Sum"] and name "Sum" the field at index 1 is
			// returned.
			for (int i = 0; i < this.getDataFieldsCount(); i++)
			{
				if (this.getDataField(i).getName() != null && this.getDataField(i).getName().Equals(name))
				{
					return this.getDataField(i);
				}
			}
			return null;
		}

		[LineNumberTable(113)]
		public virtual List getDataFields()
		{
			// Returns the live list, not a copy, so changes through it do not call
			// updateReferences.
			return this.dataFields;
		}

		[LineNumberTable(new byte[]
		{
			159,
			107,
			98,
			108,
			40,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeAllDataFields()
		{
			// Walks from the last index down so each index stays valid while fields shift; with 3
			// fields it removes 2, 1, then 0, notifying the chart once per removal, and does
			// nothing on an empty list.
			for (int i = this.getDataFieldsCount() - 1; i >= 0; i--)
			{
				this.removeDataField(i);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			99,
			130,
			103,
			110,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string verify(ChartStyle style)
		{
			// An empty result means valid; the style argument is not consulted.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			if (this.dataFields.isEmpty())
			{
				stringBuilder.append("Data fields list is empty. ");
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			93,
			66,
			112
		})]
		internal override void LoadFromNodes(NodeList nl)
		{
			// Fills the data fields from the XML node list through DatasetHelper.ReadSums, passing
			// this dataset and its chart.
			DatasetHelper.ReadSums(nl, this, this.chart);
		}

		[LineNumberTable(206)]
		protected internal override string getName()
		{
			return "ForAllRecordsDataset";
		}

		[LineNumberTable(214)]
		public virtual LabelProvider getLabelProvider()
		{
			return this.labelProvider;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected ForAllRecordsDataset(SerializationInfo info, StreamingContext context)
		{
			// Deserialization path: the normal constructor does not run, so the chart check and
			// list creation are skipped and field values come from info.
			Serialization.readObject(this, info);
		}

		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[] { "cytanor.report.chart.dataset.LabelProvider" })]
		internal class RecordsLabelProvider : java.lang.Object, LabelProvider, Serializable.__Interface, ISerializable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ForAllRecordsDataset Owner;

			[LineNumberTable(new byte[]
			{
				159,
				86,
				162,
				157,
				254,
				70
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType)
			{
				// Only type 0 has text, the localized ShowingGrandTotals message read from the
				// owner's chart resources; types 1, 3, 4 and any other value, including 2, give an
				// empty string.
				switch (labelType)
				{
				case 0:
					return ChartAxisUtil.getMsg("ShowingGrandTotals", this.Owner.getChart().getLocalizationResources());
				case 1:
				case 3:
				case 4:
				default:
					return "";
				}
			}

			[LineNumberTable(244)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
			{
				// The extra arguments are ignored; the label depends only on labelType.
				return this.getLabel(labelType);
			}

			[HideFromJava]
			[SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				Serialization.writeObject(this, info);
			}

			[HideFromJava]
			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				GetObjectData(info, context);
			}

			[HideFromJava]
			protected RecordsLabelProvider(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}

			// Takes a RecordsDatasetSentinel only so the dataset can reach the private
			// constructor; the dataset passes null and the argument is unused.
			[LineNumberTable(220)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal RecordsLabelProvider(ForAllRecordsDataset fard1, ForAllRecordsDataset.RecordsDatasetSentinel fard2) : this(fard1)
			{
			}

			[LineNumberTable(220)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private RecordsLabelProvider(ForAllRecordsDataset owner)
			{
				this.Owner = owner;
			}
		}

		[SourceFile("ForAllRecordsDataset.java")]
		[SpecialName]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		internal class RecordsDatasetSentinel : java.lang.Object
		{
		}
	}
}
