/*
 * A stock chart variant of the all-records dataset that changes only its type name and its label
 * provider. The provider created in the constructor returns the localized "StockChart" message for
 * label type 0 and an empty string for any other type. Its five-argument overload ignores the
 * extra arguments and gives the same result as the one-argument form.
 */
using System;
using IKVM.Runtime;
using IKVM.Attributes;
using system = System;
 namespace cytanor{ namespace report{ namespace chart{ namespace dataset{ 
[Serializable]
[SourceFile("SourceFile")]
public class StockForEachRecordDataset : StockForAllRecordsDataset
{	
		
		
		/// <summary>
		/// Set by the public constructor and returned by getLabelProvider in place of the parent's
		/// provider.
		/// </summary>
		private LabelProvider labelProvider;
		
		[LineNumberTable(new byte[] {159, 136, 66, 234, 56, 238, 73})]
		public StockForEachRecordDataset(Chart2 chart) :  base(chart)
		{ unchecked {
			// The second argument is only a constructor tag and is ignored.
			labelProvider = new StockLabelProvider(this, null);
		}}
		
		[LineNumberTable(32)]
		protected internal override string getName()
		{
			return "StockForEachRecordDataset";
		}
		
		[LineNumberTable(40)]
		public override LabelProvider getLabelProvider()
		{
			return labelProvider;
		}
		
		[HideFromJava]
		protected StockForEachRecordDataset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ unchecked {
		}}

	[Serializable]
	[InnerClass(null, Modifiers.Private)]
	[Implements(new string[]{"cytanor.report.chart.dataset.LabelProvider"})]
	internal class StockLabelProvider : java.lang.Object, LabelProvider, System.Runtime.Serialization.ISerializable
	{
		// Back reference used only to reach the chart's localization resources.
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal StockForEachRecordDataset owner;
		
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(46)]
		internal StockLabelProvider(StockForEachRecordDataset stockForEachRecordDataset1, StockForEachRecordDataset.StockForEachRecordConstructorTag stockForEachRecordDataset2)
			: this(stockForEachRecordDataset1)
		{
		}
		
		[LineNumberTable(46)]
		private StockLabelProvider(StockForEachRecordDataset stockForEachRecordDataset)
		{
			owner = stockForEachRecordDataset;
		}
		
		// Only label type 0 has text. Types such as 2 or 4 fall through to "".
		[LineNumberTable(new byte[] {159, 129, 98, 140, 158})]
		public virtual string getLabel(int labelType)
		{
			switch (labelType)
			{
			case 0:
				return ChartAxisUtil.getMsg("StockChart", owner.getChart().getLocalizationResources());
			}
			return "";
		}
		
		// Category, series, data and footnote do not affect the result, so every call reduces to
		// the labelType lookup.
		[LineNumberTable(66)]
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
		protected StockLabelProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
	}

	[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
	[EnclosingMethod((string) null, (string) null, (string) null)]
	[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
	internal class StockForEachRecordConstructorTag : java.lang.Object
	{
		internal StockForEachRecordConstructorTag()
		{
		}
	}
}
}}}} // namespace cytanor.report.chart.dataset
