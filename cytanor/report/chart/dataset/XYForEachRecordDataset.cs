/*
 * A per-record XY dataset that keeps the parent's X, Y and size slots and changes only its type
 * name and label provider. The provider reads the names of the three summary fields from its owner
 * and passes them through ChartAxisUtil.getFieldName. Label type 2 yields the X name, 4 the Y name
 * and 1 the size name, while type 0 and any other type yield an empty string.
 */
using System;
using IKVM.Runtime;
using IKVM.Attributes;
using system = System;
 namespace cytanor{ namespace report{ namespace chart{ namespace dataset{ 
[Serializable]
[SourceFile("SourceFile")]
public class XYForEachRecordDataset : XYForAllRecordsDataset
{	

	/// <summary>
	/// Separate from the parent's private provider; the getLabelProvider override returns this one
	/// instead.
	/// </summary>
	private LabelProvider labelProvider;
	
		
		
		[LineNumberTable(new byte[] {159, 136, 98, 234, 56, 238, 73})]
		public XYForEachRecordDataset(Chart2 chart) :  base(chart)
		{ unchecked {
			// The second argument is only a constructor tag and is ignored.
			labelProvider = new XYLabelProvider(this, null);
		}}
		
		[LineNumberTable(33)]
		protected internal override string getName()
		{
			return "XYForEachRecordDataset";
		}
		
		[LineNumberTable(41)]
		public override LabelProvider getLabelProvider()
		{
			return labelProvider;
		}
		
		[HideFromJava]
		protected XYForEachRecordDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ unchecked {
		}}
		
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod((string) null, (string) null, (string) null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class XYForEachRecordConstructorTag
			: java.lang.Object
		{
			internal XYForEachRecordConstructorTag()
			{
			}
		}
	

	[Serializable]
	[InnerClass(null, Modifiers.Private)]
	[Implements(new string[]{"cytanor.report.chart.dataset.LabelProvider"})]
	internal class XYLabelProvider : java.lang.Object, LabelProvider, System.Runtime.Serialization.ISerializable
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal XYForEachRecordDataset owner;
		
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(47)]
		internal XYLabelProvider(XYForEachRecordDataset xyForEachRecordDataset1, XYForEachRecordDataset.XYForEachRecordConstructorTag xyForEachRecordDataset2)
			: this(xyForEachRecordDataset1)
		{
		}
		
		[LineNumberTable(47)]
		private XYLabelProvider(XYForEachRecordDataset xyForEachRecordDataset)
		{
			owner = xyForEachRecordDataset;
		}
		
// The series argument is ignored. Category, data and footnote each pass through getFieldName
// before the switch picks one of them, and type 0 shares the empty default with unknown types.
[LineNumberTable(new byte[] {159, 122, 66, 104, 105, 137, 157, 131, 131, 195})]
		public virtual string getLabel(int labelType, string category, string series, string data, string footnote)
		{
			string text = ChartAxisUtil.getFieldName(category);
			string text2 = ChartAxisUtil.getFieldName(data);
			string text3 = ChartAxisUtil.getFieldName(footnote);
			switch (labelType)
			{
			case 2:
				return text;
			case 4:
				return text2;
			case 1:
				return text3;
			case 0:
			default:
				return "";
			}
		}
		
// Passes the X name as category, the Y name as data and the size name as footnote. A missing field
// contributes "" rather than null. For example, with X named "Price", Y named "Qty" and no size
// field, type 4 returns getFieldName("Qty") and type 1 returns getFieldName("").
[LineNumberTable(new byte[] {159, 129, 130, 103, 135, 109, 100, 168, 103, 110, 101, 169, 110, 146})]
		public virtual string getLabel(int labelType)
		{
			string text = "";
			string text2 = "";
			SummaryField xField = owner.getXField();
			if (xField != null)
			{
				text2 = xField.getName();
			}
			string text3 = "";
			SummaryField yField = owner.getYField();
			if (yField != null)
			{
				text3 = yField.getName();
			}
			if (owner.getSizeField() != null)
			{
				text = owner.getSizeField().getName();
			}
			return getLabel(labelType, text2, null, text3, text);
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected XYLabelProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
	}
}
}}}} // namespace cytanor.report.chart.dataset
