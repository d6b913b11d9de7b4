/*
 * A chart dataset that extends the all-records dataset with an optional label field and a label
 * provider that builds per-record label text. Setting the label field calls updateReferences.
 * getReferencedObject adds the field to the base list, and saveProperties writes it as a
 * LabelField element after the sums and groups. LoadFromNodes lets the base class read its nodes
 * first and then passes the first LabelField element to ChartXmlReader. The provider keeps a
 * reference back to this dataset so it can reach the chart's localization resources and the data
 * fields.
 */
using System;
using IKVM.Runtime;
using IKVM.Attributes;
using system = System;
 namespace cytanor{ namespace report{ namespace chart{ namespace dataset{ 
[Serializable]
[SourceFile("SourceFile")]
[Implements(new string[]{"cytanor.report.chart.dataset.PieDataset", 
	"cytanor.report.chart.dataset.StandardDataset"})]
public class ForEachRecordDataset : ForAllRecordsDataset, PieDataset, StandardDataset
{	
	
	// Optional label field. When it is null, saveLabelField writes nothing and getReferencedObject
	// adds nothing.
	private Field labelSourceField;
	
		
// Set once by the public constructor to a RecordLabelProvider bound to this dataset, and returned
// by getLabelProvider.
[Modifiers(Modifiers.Private | Modifiers.Final)]		private LabelProvider labelProvider;
		
		[HideFromJava]
		protected ForEachRecordDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ unchecked {
		}}
		
		
		
		[LineNumberTable(new byte[] {159, 133, 66, 234, 56, 238, 73})]
		public ForEachRecordDataset(Chart2 chart) :  base(chart)
		{ unchecked {
			// The second argument is only a constructor tag; RecordLabelProvider ignores it and
			// keeps just the dataset.
			labelProvider = new RecordLabelProvider(this, null);
		}}
		
// Writes nothing when no label field is set. Otherwise it writes the opening LabelField tag at the
// current indent, the field id one level deeper, and then the closing tag.
[LineNumberTable(new byte[] {159, 118, 162, 104, 102, 105, 111, 110, 145})]
		private void saveLabelField(java.io.PrintWriter pw, int depth)
		{unchecked{
			string indent = BaseUtils.getIndent(depth) ;
			depth += 1;
			if (getLabelField() != null)
			{
				ChartXmlWriter.WriteTagToWriter(pw, indent, "LabelField", null, false);
				ChartXmlReader.WriteFieldId(pw, depth, getLabelField());
				ChartXmlWriter.WriteTagToWriter(pw, indent, "LabelField", null, true);
			}
		}}
		
		[LineNumberTable(46)]
		public virtual Field getLabelField()
		{
			return labelSourceField;
		}
		
		[LineNumberTable(130)]
		protected internal override string getName()
		{
			return "ForEachRecordDataset";
		}
		
		// A null argument clears the label field. The field is stored before updateReferences
		// runs, so getReferencedObject already includes the new value.
		[LineNumberTable(new byte[] {159, 128, 130, 104, 105})]
		public virtual void setLabelField(Field labelField)
		{
			labelSourceField = labelField;
			updateReferences();
		}
		
// Appends the label field, when one is set, to the list the base class returns, so the result has
// at most one more entry than the base list.
[LineNumberTable(new byte[] {159, 126, 162, 104, 105, 142})]
		public override java.util.List getReferencedObject()
		{
				java.util.List referencedObject = base.getReferencedObject();
			if (getLabelField() != null)
			{
				referencedObject.add(getLabelField());
			}
			return referencedObject;
		}
		
// Writes a Dataset element whose type attribute is getName(). The child sections go one level
// deeper, and the label field comes after WriteSums and WriteGroups.
[LineNumberTable(new byte[] {159, 123, 162, 104, 102, 103, 146, 111, 105, 105, 105, 113})]
		protected internal override void saveProperties(java.io.PrintWriter @out, int depth)
		{unchecked{
			string indent = BaseUtils.getIndent(depth);
			depth += 1;
		
				// The type attribute holds getName(), which is "ForEachRecordDataset" here or the
				// value from an overriding subclass.
				java.lang.StringBuilder attribAsString = new java.lang.StringBuilder();
				ChartXmlWriter.AppendAttribute(attribAsString, "type", getName());
			ChartXmlWriter.WriteTagToWriter(@out, indent, "Dataset", attribAsString,( false));
			WriteSums(@out, depth);
			WriteGroups(@out, depth);
			saveLabelField(@out, depth);
			ChartXmlWriter.WriteTagToWriter(@out, indent, "Dataset", null, true);
		}}
		
// Only the first element named LabelField is read, because the break skips any later ones.
// Non-element nodes such as text fail the type check and are passed over. If there is no
// LabelField element, this method leaves the label field as it was.
[LineNumberTable(new byte[] {159, 114, 98, 104, 108, 111, 110, 115, 110, 227, 59, 231, 73})]
		internal override void LoadFromNodes(org.w3c.dom.NodeList nl)
		{unchecked{
			base.LoadFromNodes(nl);
			for (int index = 0; index < nl.getLength(); index++)
			{
				if (nl.item(index) is org.w3c.dom.Element)
				{
						org.w3c.dom.Element element = (org.w3c.dom.Element)nl.item(index);
					if (java.lang.String.instancehelper_equals(element.getNodeName(), "LabelField"))
					{
						ChartXmlReader.ReadLabelField(element, this, getChart());
						break;
					}
				}
			}
		}}
		
		[LineNumberTable(138)]
		public override LabelProvider getLabelProvider()
		{
			return labelProvider;
		}
	
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod((string) null, (string) null, (string) null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class ForEachRecordConstructorTag
			: java.lang.Object
		{
			internal ForEachRecordConstructorTag()
			{
			}
		}
	

	[Serializable]
	[InnerClass(null, Modifiers.Private)]
	[Implements(new string[]{"cytanor.report.chart.dataset.LabelProvider"})]
	internal class RecordLabelProvider : java.lang.Object, LabelProvider, System.Runtime.Serialization.ISerializable
	{
		// Back reference used to reach the chart's localization resources and the dataset's data
		// fields.
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal ForEachRecordDataset owner;
		
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(144)]
		internal RecordLabelProvider(ForEachRecordDataset ferd1, ForEachRecordConstructorTag ferd2)
			: this(ferd1)
		{
		}
		
		[LineNumberTable(144)]
		private RecordLabelProvider(ForEachRecordDataset ferd)
		{
			owner = ferd;
		}
		
// Only the data argument is used; category, series and footnote are ignored. Type 0 gives "name
// separator Records" when the field name is non-empty and "" otherwise. Type 2 gives the Records
// message alone, type 4 the name alone, and any other type "". For example, if getFieldName yields
// "Sales", the separator message is ":" and the Records message is "Records", then type 0 returns
// "Sales : Records".
[LineNumberTable(new byte[] {159, 100, 162, 124, 105, 157, 106, 191, 46, 167, 131, 131})]
		public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
		{
			string msg = ChartAxisUtil.getMsg("Records", owner.getChart().getLocalizationResources());
			string text = ChartAxisUtil.getFieldName(data);
			switch (labelType)
			{
			case 0:
				if (java.lang.String.instancehelper_length(text) > 0)
				{
					return new java.lang.StringBuilder().append(text).append(" ").append(ChartAxisUtil.getMsg("Title_Separator", owner.getChart().getLocalizationResources())).append(" ").append(msg).toString();
				}
				
				return "";
			case 2:
				return msg;
			case 4:
				return text;
			default:
				return "";
			}
		}
		
// Returns "" unless the dataset has exactly one data field. In that case the field's name is
// passed as the data argument of the five-argument overload.
[LineNumberTable(new byte[] {159, 105, 162, 207, 167, 99, 111, 147})]
		public virtual string getLabel(int labelType)
		{
			if (owner.getDataFieldsCount() != 1)
			{
				return "";
			}
		
				string text = null;
			if (owner.getDataFieldsCount() > 0)
			{
				text = owner.getDataField(0).getName();
			}
			return getLabel(labelType, null, null, text, null);
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected RecordLabelProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
	}
}
}}}} // namespace cytanor.report.chart.dataset
