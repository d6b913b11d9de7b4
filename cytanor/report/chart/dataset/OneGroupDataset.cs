/*
 * Extends a for-all-records dataset with one category group. Setting or removing that group also
 * applies it to every non-null data field and then refreshes references, which keeps the group and
 * the fields in step. The dataset adds its group to verification, to the referenced-object list
 * and to XML persistence: SaveGroups writes the group inside a Groups element, and LoadFromNodes
 * reads the inherited content and then the first Groups element. A label provider built in the
 * constructor turns the category field and the single data field into labels.
 */
using System.Runtime.CompilerServices;
using java.io;
using org.w3c.dom;
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace cytanor.report.chart.dataset
{
	[Serializable]
	[Implements(new string[] { "cytanor.report.chart.dataset.PieDataset", "cytanor.report.chart.dataset.StandardDataset" })]
	[SourceFile("SourceFile")]
	public class OneGroupDataset : ForAllRecordsDataset, PieDataset, StandardDataset, java.io.Serializable.__Interface
	{
		// Serves only as an extra parameter for reaching the private label-provider constructor;
		// the dataset passes null for it.
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal class ConstructorMarker : java.lang.Object
		{
			[LineNumberTable(new byte[] { 159, 131, 114 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ConstructorMarker()
			{
			}
		}

		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[] { "cytanor.report.chart.dataset.LabelProvider" })]
		internal class OneGroupLabelProvider : java.lang.Object, LabelProvider, java.io.Serializable.__Interface, ISerializable
		{
			// The dataset whose chart, fields and localization resources the labels read; it is
			// set once at construction.
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal OneGroupDataset owner;

			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(175)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal OneGroupLabelProvider(OneGroupDataset owner, ConstructorMarker marker)
				: this(owner)
			{
			}

			[LineNumberTable(175)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private OneGroupLabelProvider(OneGroupDataset owner)
			{
				this.owner = owner;
			}

			[LineNumberTable(new byte[] { 159, 91, 162, 105, 136, 159, 1, 115, 127, 2,
				159, 12, 131, 167, 131, 195 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
			{
				string fieldName = ChartAxisUtil.getFieldName(data);
				string fieldName2 = ChartAxisUtil.getFieldName(category);
				string text;
				switch (labelType)
				{
					// Type 0 joins the data name, the localized title separator and the category
					// name, giving "Sales <separator> Region" for data "Sales" and category
					// "Region". It returns empty if either name is empty.
					case 0:
						if (((java.lang.String.instancehelper_length(fieldName2) <= 0L) || (java.lang.String.instancehelper_length(fieldName) <= 0L)))
						{
							return "";
						}
						text = new java.lang.StringBuilder().append(fieldName).append(" ").append(ChartAxisUtil.getMsg("Title_Separator", this.owner.getChart().getLocalizationResources())).append(" ").append(fieldName2).toString();
						break;
					// Type 2 gives the category name alone and type 4 the data name alone; any
					// other type gives an empty label.
					case 2:
						return fieldName2;
					case 4:
						return fieldName;
					default:
						return "";
				}
				return text;
			}

			[LineNumberTable(new byte[]
			{
				159, 97, 162, 207, 167, 99,
				110, 151, 99, 111, 147
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(int labelType)
			{
				// Labels are only produced with exactly one data field; zero or several fields
				// give an empty string for every label type.
				if (this.owner.getDataFieldsCount() != 1)
				{
					return "";
				}
				string category = null;
				if (this.owner.getCategoryGroup() != null)
				{
					category = DChartUtilities.getFieldName(this.owner.getCategoryGroup().getField());
				}
				string data = null;
				if (this.owner.getDataFieldsCount() > 0)
				{
					data = this.owner.getDataField(0).getName();
				}
				// The series and footnote arguments are passed as null because this dataset has no
				// series group.
				return this.getLabel(labelType, category, null, data, null);
			}

			[HideFromJava]
			[SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				this.GetObjectData(info, context);
			}

			// The serialization constructor restores the fields, including owner, through the
			// runtime serialization helper.
			[HideFromJava]
			protected OneGroupLabelProvider(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		// Stays null until setCategoryGroup runs or a Groups element is loaded; verify reports
		// that state.
		private Group categoryGroup;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LabelProvider labelProvider;

		[LineNumberTable(new byte[] { 159, 132, 130, 234, 56, 238, 73 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OneGroupDataset(Chart2 chart)
			: base(chart)
		{
			// The provider is created once per dataset and is final, so getLabelProvider always
			// returns the same instance.
			this.labelProvider = new OneGroupLabelProvider(this, null);
		}

		[LineNumberTable(55)]
		public override Group getCategoryGroup()
		{
			return this.categoryGroup;
		}

		[LineNumberTable(new byte[] { 159, 125, 162, 115, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCategoryGroup(Field @field)
		{
			// The group is obtained through the chart, not constructed here, and is then pushed
			// onto the data fields.
			this.categoryGroup = ChartAxisUtil.getEqualsOrCreateGroup(@field, this.getChart());
			this.setGroupOnDataFields(this.categoryGroup);
		}

		[LineNumberTable(new byte[] { 159, 122, 66, 108, 105, 100, 232, 61, 231, 70,
			105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setGroupOnDataFields(Group group)
		{
			// Null data fields are skipped, and updateReferences runs once after every field has
			// been updated.
			for (int i = 0; i < this.getDataFieldsCount(); i++)
			{
				SummaryField dataField = this.getDataField(i);
				if (dataField != null)
				{
					dataField.setGroup(group);
				}
			}
			this.updateReferences();
		}

		[LineNumberTable(new byte[] { 159, 118, 98, 104, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeCategoryGroup()
		{
			// Clearing the group on the fields as well ensures that no data field keeps a group
			// the dataset no longer holds.
			this.categoryGroup = null;
			this.setGroupOnDataFields(null);
		}

		[LineNumberTable(new byte[] { 159, 116, 130, 103, 111, 105, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string verify(cytanor.report.chart.plot.ChartStyle style)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			// The base class's messages come first, and this class's message is appended after
			// them.
			stringBuilder.append(base.verify(style));
			if (this.categoryGroup == null)
			{
				stringBuilder.append("Category group is null. ");
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[] { 159, 113, 162, 104, 105, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.util.List getReferencedObject()
		{
			java.util.List referencedObject = base.getReferencedObject();
			// The list returned by the base class is extended in place and returned; the category
			// group is added only when it is set.
			if (this.getCategoryGroup() != null)
			{
				referencedObject.add(this.getCategoryGroup());
			}
			return referencedObject;
		}

		[LineNumberTable(new byte[] { 159, 110, 162, 104, 102, 111, 111, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void SaveGroups(PrintWriter pw, int indentLevel)
		{
			// The Groups tags use the given indent, and the group inside them is written one level
			// deeper.
			string indent = BaseUtils.getIndent(indentLevel);
			indentLevel++;
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, false);
			ChartXmlReader.WriteGroup(pw, indentLevel, this.getCategoryGroup(), true);
			ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, true);
		}

		[LineNumberTable(new byte[] { 159, 107, 162, 136, 108, 111, 110, 115, 110, 227,
			59, 231, 73 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void LoadFromNodes(NodeList nl)
		{
			// Inherited content is read first. Only the first Groups element is read, because the
			// loop stops at it.
			base.LoadFromNodes(nl);
			int num = 0;
			int length;
			while (true)
			{
				length = nl.getLength();
				if (num >= length)
				{
					break;
				}
				if (nl.item(num) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element = (org.w3c.dom.Element)nl.item(num);
					if (java.lang.String.instancehelper_equals(element.getNodeName(), "Groups"))
					{
						ChartXmlReader.ReadGroups(element, this, this.getChart());
						break;
					}
				}
				num++;
			}
		}

		[LineNumberTable(161)]
		protected internal override string getName()
		{
			return "OneGroupDataset";
		}

		[LineNumberTable(169)]
		public override LabelProvider getLabelProvider()
		{
			return this.labelProvider;
		}

		[HideFromJava]
		protected OneGroupDataset(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
