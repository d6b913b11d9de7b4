/*
 * Holds a chart dataset built from one summary data field that is split by two groups, a category
 * group and a series group, both obtained through the owning chart. Every setter and remover
 * changes one part and then calls updateReferences, which passes the change on to the chart. The
 * data field is kept tied to the series group: setDataField gives it the current series group, and
 * setting or removing the series group updates it. The dataset writes its two groups as XML and
 * reads groups and sums back from nodes. verify reports which parts are missing, and a nested
 * label provider builds labels from the current field names.
 */
using System;
using System.Runtime.CompilerServices;
namespace cytanor.report.chart.dataset
{
	[Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.report.chart.dataset.StandardDataset" })]
	public class TwoGroupsDataset : AbstractDataset, StandardDataset, global::System.Runtime.Serialization.ISerializable
	{
		// The owning chart. The public constructor rejects null, so updateReferences, group
		// lookups and label localization can use it directly.
		private Chart2 chart;

		private Group categoryGroup;

		private Group seriesGroup;

		private SummaryField dataField;

		private LabelProvider labelProvider;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 66, 233, 57, 238, 72, 100, 145, 104 })]
		public TwoGroupsDataset(Chart2 chart)
		{
			// The provider is created before the null check and holds this dataset. It reads the
			// groups and field anew on each call, so it stays correct as they change.
			this.labelProvider = new TwoGroupsLabelProvider(this);
			if (chart == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("chart");
			}
			this.chart = chart;
		}

		[global::IKVM.Attributes.LineNumberTable(72)]
		public virtual Group getCategoryGroup()
		{
			return this.categoryGroup;
		}

		[global::IKVM.Attributes.LineNumberTable(160)]
		public virtual SummaryField getDataField()
		{
			return this.dataField;
		}

		[global::IKVM.Attributes.LineNumberTable(113)]
		public virtual Group getSeriesGroup()
		{
			return this.seriesGroup;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 115, 105 })]
		public virtual void setCategoryGroup(Field field)
		{
			// The group comes from ChartAxisUtil using the chart. Unlike the series group, the
			// category group is not passed to the data field.
			this.categoryGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, this.chart);
			// Every mutator in this class ends with this call so that the chart sees the new
			// state.
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 91, 98, 110, 104, 109, 104, 105 })]
		public virtual void setDataField(int summaryOperation, Field field, Field field2nd, int nth)
		{
			// The new field is built first, passed to DatasetFactory.AttachToChart together with this dataset,
			// and only then stored, so the old data field stays in place until the new one is
			// ready.
			SummaryField summaryField = DatasetFactory.CreateSummaryField(this, summaryOperation, field, field2nd, nth, false);
			DatasetFactory.AttachToChart(this, summaryField);
			// The new field takes whatever series group is current, which may be null. A later
			// setSeriesGroup updates it.
			summaryField.setGroup(this.getSeriesGroup());
			this.dataField = summaryField;
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 130, 115, 105, 146, 105 })]
		public virtual void setSeriesGroup(Field field)
		{
			this.seriesGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, this.chart);
			// With no data field there is nothing to update. A field added later picks up the
			// group in setDataField.
			if (this.dataField != null)
			{
				this.dataField.setGroup(this.seriesGroup);
			}
			this.updateReferences();
		}

		[global::IKVM.Attributes.LineNumberTable(60)]
		public virtual Chart2 getChart()
		{
			return this.chart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 75, 130, 110 })]
		public virtual void updateReferences()
		{
			// All changes end up here, delegating to the chart, which can then collect the parts
			// through getReferencedObject.
			this.chart.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 66, 104, 105 })]
		public virtual void removeCategoryGroup()
		{
			this.categoryGroup = null;
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 98, 104, 105, 141, 105 })]
		public virtual void removeSeriesGroup()
		{
			this.seriesGroup = null;
			if (this.dataField != null)
			{
				// Clears the group on the field so that it does not keep the series group that was
				// just removed.
				this.dataField.setGroup(null);
			}
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 66, 100, 145, 105, 127, 2, 170 })]
		public virtual SummaryField getDataField(string name)
		{
			// A null name throws instead of returning null. A match needs the field's own name to
			// be non-null and equal to the argument, so the result is either the single data field
			// or null.
			if (name == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("name");
			}
			if (this.getDataField() != null && this.getDataField().getName() != null && this.getDataField().getName().Equals(name))
			{
				return this.getDataField();
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(184)]
		public virtual global::java.util.List getDataFields()
		{
			// Always a one-element list. With no data field set, it holds a single null rather
			// than being empty. Arrays.asList returns a fixed-size list backed by the array.
			return global::java.util.Arrays.asList(new SummaryField[1] { this.dataField });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 87, 66, 104, 105 })]
		public virtual void removeDataField()
		{
			// Unlike removeSeriesGroup, the dropped field's group is left as it is.
			this.dataField = null;
			this.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 85, 98, 103, 105, 141, 105, 106, 141, 105, 106, 141 })]
		public virtual string verify(global::cytanor.report.chart.plot.ChartStyle style)
		{
			// Returns an empty string when all three parts are set. Otherwise the messages are
			// appended in the order data field, category group, series group, and each group
			// message is preceded by a space. For example, with the data field set and both groups
			// missing, the text starts with a space and the two group messages are separated by
			// two spaces.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			if (this.dataField == null)
			{
				stringBuilder.append("Data field is null. ");
			}
			if (this.categoryGroup == null)
			{
				stringBuilder.append(' ');
				stringBuilder.append("Fist group is null. ");
			}
			if (this.seriesGroup == null)
			{
				stringBuilder.append(' ');
				stringBuilder.append("Second group is null. ");
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 80, 130, 103, 105, 142, 105, 142, 105, 142 })]
		public override global::java.util.List getReferencedObject()
		{
			// The order is category, series, then data. Null parts are skipped, so the list holds
			// zero to three entries.
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			if (this.getCategoryGroup() != null)
			{
				arrayList.add(this.getCategoryGroup());
			}
			if (this.getSeriesGroup() != null)
			{
				arrayList.add(this.getSeriesGroup());
			}
			if (this.getDataField() != null)
			{
				arrayList.add(this.getDataField());
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 73, 130, 104, 102, 111, 111, 111, 113 })]
		protected internal override void SaveGroups(global::java.io.PrintWriter pw, int i)
		{
			// The indent is taken at the current level before i is increased, so the group entries
			// are written one level deeper than the Groups tags.
			string indent = global::cytanor.report.BaseUtils.getIndent(i);
			i++;
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, false);
			// The category group is written first with the flag true, and the series group follows
			// with false.
			ChartXmlReader.WriteGroup(pw, i, this.getCategoryGroup(), true);
			ChartXmlReader.WriteGroup(pw, i, this.getSeriesGroup(), false);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 70, 162, 111, 111, 110, 115, 110, 131, 115, 110, 227, 55, 234, 77 })]
		internal override void LoadFromNodes(global::org.w3c.dom.NodeList nl)
		{
			// Non-element nodes are skipped. Elements named Sums are read as summary fields and
			// elements named Groups as groups; all other elements are ignored. Every matching
			// element is processed, so repeated Sums or Groups elements are each read.
			for (int i = 0; i < nl.getLength(); i++)
			{
				if (!(nl.item(i) is global::org.w3c.dom.Element))
				{
					continue;
				}
				global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)nl.item(i);
				if (element.getNodeName() == "Sums")
				{
					ChartXmlReader.ReadSummaryFields(element, this, this.chart);
				}
				else
				{
					if (element.getNodeName() != "Groups")
					{
						continue;
					}
					ChartXmlReader.ReadGroups(element, this, this.chart);
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTable(311)]
		protected internal override string getName()
		{
			// A fixed type name for this dataset.
			return "TwoGroupsDataset";
		}

		[global::IKVM.Attributes.LineNumberTable(319)]
		public virtual LabelProvider getLabelProvider()
		{
			return this.labelProvider;
		}

		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Both writing and the matching read constructor below go through the IKVM
			// serialization helper.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TwoGroupsDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Builds label text from the dataset's category, series and data names. It keeps only a
		// reference to the dataset, so labels follow its current state.
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		[Serializable]
		[global::IKVM.Attributes.Implements(new string[] { "cytanor.report.chart.dataset.LabelProvider" })]
		internal class TwoGroupsLabelProvider : global::java.lang.Object, LabelProvider, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			// Back-reference to the owning dataset, read on every getLabel call.
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::cytanor.report.chart.dataset.TwoGroupsDataset dataset;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(325)]
			internal TwoGroupsLabelProvider(global::cytanor.report.chart.dataset.TwoGroupsDataset dataset)
			{
				this.dataset = dataset;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 54, 98, 104, 104, 105, 159, 1, 127, 6, 127, 2, 159, 27, 255, 13, 61, 226, 72, 131, 131, 163 })]
			public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
			{
				// All three names pass through ChartAxisUtil.getFieldName first. Label types map
				// as follows: 0 gives a combined title, 2 the category, 3 the series, 4 the data
				// name, and any other value an empty string.
				string text = ChartAxisUtil.getFieldName(category);
				string text2 = ChartAxisUtil.getFieldName(series);
				string text3 = ChartAxisUtil.getFieldName(data);
				switch (labelType)
				{
				case 0:
					// The combined form is used only when all three names are non-empty; otherwise
					// the series name alone is returned. For example, data "Sales", category
					// "Region" and series "Year" give "Sales", the Title_Separator text, "Region",
					// the Group_Separator text, then "Year", joined by single spaces. Both
					// separators are looked up in the chart's localization resources.
					if (text.Length <= 0 || text2.Length <= 0 || text3.Length <= 0)
					{
						return text2;
					}
					return new global::java.lang.StringBuilder().append(text3).append(" ").append(ChartAxisUtil.getMsg("Title_Separator", dataset.getChart().getLocalizationResources())).append(" ")
						.append(text)
						.append(" ")
						.append(ChartAxisUtil.getMsg("Group_Separator", dataset.getChart().getLocalizationResources()))
						.append(" ")
						.append(text2)
						.toString();
				case 3:
					return text2;
				case 2:
					return text;
				case 4:
					return text3;
				default:
					return "";
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 59, 66, 99, 110, 151, 99, 110, 151, 99, 110, 178 })]
			public virtual string getLabel(int labelType)
			{
				// Each name stays null when its part is missing. Category and series names come
				// from their group's field through DChartUtilities, and the data name comes from
				// the summary field itself. The footnote passed on is always null.
				string categoryName = null;
				if (dataset.getCategoryGroup() != null)
				{
					categoryName = cytanor.report.DChartUtilities.getFieldName(dataset.getCategoryGroup().getField());
				}
				string seriesName = null;
				if (dataset.getSeriesGroup() != null)
				{
					seriesName = cytanor.report.DChartUtilities.getFieldName(dataset.getSeriesGroup().getField());
				}
				string dataField = null;
				if (dataset.getDataField() != null)
				{
					dataField = dataset.getDataField().getName();
				}
				return getLabel(labelType, categoryName, seriesName, dataField, null);
			}

			[global::System.Security.SecurityCritical]
			[global::IKVM.Attributes.HideFromJava]
			protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				global::ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				GetObjectData(info, context);
			}

			[global::IKVM.Attributes.HideFromJava]
			protected TwoGroupsLabelProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				global::ikvm.@internal.Serialization.readObject(this, info);
			}
		}
	}
}
