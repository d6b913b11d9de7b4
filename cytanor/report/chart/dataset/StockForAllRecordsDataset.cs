/*
 * Keeps four summary fields for stock charts in fixed array slots (0 low, 1 high, 2 open, 3
 * close), computed over all records with no category group. Each typed setter goes through
 * setDataField, which builds the field with DatasetFactory, attaches it to the chart and sets its
 * group. It then replaces whatever was in the slot and notifies the chart through
 * updateReferences. Getters read the slots directly and return null for unset ones. verify reports
 * which slots a given stock style still needs, and a nested label provider supplies a localized
 * grand-totals label. State can be loaded from XML nodes or restored through serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.chart.plot;
using IKVM.Attributes;
using IKVM.Runtime;
using Serialization = ikvm.@internal.Serialization;
using java.lang;
using java.util;
using org.w3c.dom;
using java.io;

namespace cytanor.report.chart.dataset
{
	[SourceFile("StockForAllRecordsDataset.java")]
	[Implements(new string[] { "cytanor.report.chart.dataset.StockDataset" })]
	[Serializable]
	public class StockForAllRecordsDataset : AbstractDataset, StockDataset, BaseDataset, Serializable.__Interface, ISerializable
	{
		// Owning chart, set by the normal constructor and the target of each updateReferences
		// call.
		private Chart2 chart;

		// Length fixed at 4 by the constructor; a slot stays null until its setter runs, and
		// fields are replaced, never removed.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SummaryField[] dataFields;

		private LabelProvider labelProvider;

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			233,
			53,
			238,
			76,
			100,
			145,
			104,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StockForAllRecordsDataset(Chart2 chart)
		{
			// Created before the null check on chart, so it exists even when the constructor goes
			// on to throw.
			this.labelProvider = new StockForAllRecordsDataset.StockLabelProvider(this, null);
			if (chart == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("chart");
			}
			this.chart = chart;
			this.dataFields = new SummaryField[4];
		}

		[LineNumberTable(149)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SummaryField getCloseField()
		{
			// Returns null until setCloseField has run.
			return this.getDataField(3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public virtual SummaryField getHighField()
		{
			return this.getDataField(1);
		}

		[LineNumberTable(101)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SummaryField getLowField()
		{
			return this.getDataField(0);
		}

		[LineNumberTable(133)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SummaryField getOpenField()
		{
			return this.getDataField(2);
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			98,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCloseField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			// Replaces any existing close field; the previous one simply drops out of the slot.
			this.setDataField(3, summaryOperation, field, field2nd, nth);
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			98,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHighField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			this.setDataField(1, summaryOperation, field, field2nd, nth);
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLowField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			this.setDataField(0, summaryOperation, field, field2nd, nth);
		}

		[LineNumberTable(new byte[]
		{
			159,
			107,
			98,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOpenField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			this.setDataField(2, summaryOperation, field, field2nd, nth);
		}

		[LineNumberTable(93)]
		protected internal virtual Group getCategoryGroup()
		{
			// Returns null, so setDataField gives every field a null group; because it is virtual,
			// an override changes the group assigned to fields set afterwards.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			100,
			98,
			99,
			111,
			104,
			109,
			106,
			105
		})]
		private void setDataField(int index, int summaryOperation, Field field, Field field2nd, int nth)
		{
			// The field is fully attached and grouped before it is stored, and the chart is
			// notified last, after the slot already holds it.
			SummaryField summaryField = DatasetFactory.CreateSummaryField(this, summaryOperation, field, field2nd, nth, false);
			DatasetFactory.AttachToChart(this, summaryField);
			summaryField.setGroup(this.getCategoryGroup());
			// Index must be 0..3 or the array access throws IndexOutOfRangeException; only the
			// four typed setters call this, each with a constant index.
			this.dataFields[index] = summaryField;
			this.updateReferences();
		}

		[LineNumberTable(185)]
		protected internal virtual SummaryField getDataField(int index)
		{
			// Returns null for an unset slot, so callers must check before use.
			return this.dataFields[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			66,
			110
		})]
		public virtual void updateReferences()
		{
			this.chart.updateReferences();
		}

		[LineNumberTable(56)]
		public virtual Chart2 getChart()
		{
			return this.chart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			100,
			145,
			103,
			106,
			131,
			127,
			4,
			235,
			59,
			231,
			72
		})]
		public virtual SummaryField getDataField(string name)
		{
			if (name == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("name");
			}
			int i = 0;
			while (true)
			{
				// Scans all four slots, skipping empty ones and fields with null names; the first
				// match in slot order wins, so if low and close are both named "X", the low field
				// is returned.
				if (i >= 4)
				{
					break;
				}
				if (this.getDataField(i) != null)
				{
					if (this.getDataField(i).getName() != null && this.getDataField(i).getName().Equals(name))
					{
						return this.getDataField(i);
					}
				}
				i++;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(83)]
		public virtual List getDataFields()
		{
			// Fixed-size list view backed by the array: it always has 4 entries, including nulls
			// for unset slots; set writes through to the slot without notifying the chart, and add
			// or remove throw UnsupportedOperationException.
			return Arrays.asList(this.dataFields);
		}

		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			103,
			106,
			141,
			106,
			141,
			110,
			106,
			141,
			106,
			173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string verify(ChartStyle style)
		{
			// Slots 0 and 1 are required for every style, and slots 2 and 3 only for
			// StockHighLowOpenCloseInstance; with that style and only low and high set, the result
			// is "Open field is null. Close field is null. ", while an empty string means valid.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			if (this.getDataField(0) == null)
			{
				stringBuilder.append("Start field is null. ");
			}
			if (this.getDataField(1) == null)
			{
				stringBuilder.append("End field is null. ");
			}
			// style must not be null, since its equals method is called.
			if (style.equals(StockStyle.StockHighLowOpenCloseInstance))
			{
				if (this.getDataField(2) == null)
				{
					stringBuilder.append("Open field is null. ");
				}
				if (this.getDataField(3) == null)
				{
					stringBuilder.append("Close field is null. ");
				}
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			66,
			112
		})]
		internal override void LoadFromNodes(NodeList nl)
		{
			// Fills the slots from the XML node list through DatasetHelper.ReadSums, passing this
			// dataset and its chart.
			DatasetHelper.ReadSums(nl, this, this.chart);
		}

		[LineNumberTable(235)]
		protected internal override string getName()
		{
			return "StockForAllRecordsDataset";
		}

		[LineNumberTable(243)]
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
		protected StockForAllRecordsDataset(SerializationInfo info, StreamingContext context)
		{
			// Deserialization path: the normal constructor does not run, so the chart check and
			// array allocation are skipped and field values come from info.
			Serialization.readObject(this, info);
		}

		[SourceFile("StockForAllRecordsDataset.java")]
		[Serializable]
		[Implements(new string[] { "cytanor.report.chart.dataset.LabelProvider" })]
		[InnerClass(null, Modifiers.Private)]
		internal class StockLabelProvider : java.lang.Object, LabelProvider, Serializable.__Interface, ISerializable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal StockForAllRecordsDataset Owner;

			// Takes a StockDatasetSentinel only so the dataset can reach the private constructor;
			// the dataset passes null and the argument is unused.
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(249)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StockLabelProvider(StockForAllRecordsDataset sfard1, StockForAllRecordsDataset.StockDatasetSentinel sfard2) : this(sfard1)
			{
			}

			[LineNumberTable(249)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private StockLabelProvider(StockForAllRecordsDataset owner)
			{
				this.Owner = owner;
			}

			[LineNumberTable(new byte[]
			{
				159,
				78,
				66,
				140,
				158
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType)
			{
				// Only type 0 yields text, the localized ShowingGrandTotals message from the
				// owner's chart resources; any other value gives an empty string.
				int num = labelType;
				if (num == 0)
				{
					return ChartAxisUtil.getMsg("ShowingGrandTotals", this.Owner.getChart().getLocalizationResources());
				}
				return "";
			}

			[LineNumberTable(269)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
			{
				// The extra arguments are ignored; the label depends only on labelType.
				return this.getLabel(labelType);
			}

			[SecurityCritical]
			[HideFromJava]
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
			protected StockLabelProvider(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}
		}

		[SourceFile("StockForAllRecordsDataset.java")]
		[SpecialName]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class StockDatasetSentinel : java.lang.Object
		{
		}
	}
}
