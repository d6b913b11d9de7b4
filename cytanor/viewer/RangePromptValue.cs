/*
 * Represents a prompt whose value is a range between two SinglePromptValue bounds, each end marked
 * inclusive or exclusive. All bound and flag accessors read and write one Range object. getValue
 * and getSQLTypedValue return this object itself rather than a plain value. Display strings place
 * the two bounds around "to", with an underscore on the side of each excluded end. The
 * PromptValue-typed overloads at the end cast their argument to SinglePromptValue and forward to
 * the typed methods.
 */
using System.Runtime.Serialization;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using cytanor.annotations;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.viewer
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class RangePromptValue : PromptValue
	{
		
		
		private const long serialVersionUID = 92387615822531L;
		
		// Holds both bounds and both inclusion flags; the getters cast bounds back to
		// SinglePromptValue, so a bound of any other type makes them throw InvalidCastException.
		private cytanor.viewer.Range range;
		
		public static void ResetRangeStatics()
		{
		}
		
		[LineNumberTable(91)]
		public virtual SinglePromptValue getEndValue()
		{
			return (SinglePromptValue)range.getUpperValue();
		}
		
		[LineNumberTable(107)]
		public virtual SinglePromptValue getStartValue()
		{
			return (SinglePromptValue)range.getLowerValue();
		}
		
		[LineNumberTable(59)]
		public bool isIncludeHigh()
		{
			return range.isIncludeUpper();
		}
		
		[LineNumberTable(75)]
		public bool isIncludeLow()
		{
			return range.isIncludeLower();
		}
		
		[LineNumberTable(new byte[] { 159, 126, 161, 67, 111 })]
		public void setIncludeHigh(bool includeHigh)
		{
			int value = includeHigh ? 1 : 0;
			range.setIncludeUpper(value != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 122, 161, 67, 111 })]
		public void setIncludeLow(bool includeLow)
		{
			int value = includeLow ? 1 : 0;
			range.setIncludeLower(value != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 111, 98, 105, 124, 158 })]
		internal override void initValue()
		{
			// The null check matters because the base constructor calls this before range is
			// assigned. The second call, made once range exists, fills both bounds with empty
			// values of this prompt's type.
			if (range != null)
			{
				cytanor.viewer.Range obj = range;
				SinglePromptValue.InitializeStatics();
				obj.setLowerValue(new SinglePromptValue(getType()));
				cytanor.viewer.Range obj2 = range;
				SinglePromptValue.InitializeStatics();
				obj2.setUpperValue(new SinglePromptValue(getType()));
			}
		}
		
		[LineNumberTable(new byte[] { 159, 136, 66, 106, 112, 105 })]
		internal RangePromptValue(int type):base(type)
		{
			// New ranges start with both ends exclusive, and initValue then gives them fresh empty
			// bounds.
			range = new cytanor.viewer.Range(null, null, false, false);
			initValue();
		}
		
		[LineNumberTable(new byte[] { 159, 133, 129, 70, 112, 112 })]
		internal RangePromptValue(SinglePromptValue startValue, SinglePromptValue endValue, bool includeLow, bool includeHigh, int type):base("", type)
		{
			bool flag = includeLow;
			int value = flag ? 1 : 0;
			bool flag2 = includeHigh;
			int value2 = flag2 ? 1 : 0;
			range = new cytanor.viewer.Range(startValue, endValue, value != 0, value2 != 0);
		}
		
		[LineNumberTable(new byte[] { 159, 130, 66, 111, 104 })]
		public RangePromptValue(cytanor.viewer.Range range, int type):base("", type)
		{
			// The supplied Range reference is stored directly, so later changes made through it
			// show up here.
			this.range = range;
		}
		
		[LineNumberTable(new byte[] { 159, 118, 162, 111 })]
		public virtual void setEndValue(SinglePromptValue endValue)
		{
			range.setUpperValue(endValue);
		}
		
		[LineNumberTable(new byte[] { 159, 114, 162, 111 })]
		public virtual void setStartValue(SinglePromptValue startValue)
		{
			range.setLowerValue(startValue);
		}
		
		[LineNumberTable(136)]
		public override object getValue()
		{
			// Returns this RangePromptValue itself, so callers read the bounds and flags through
			// it.
			return this;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 66, 114, 124, 105, 156, 124,
			105, 156, 124, 127, 9
		})]
		internal override string getValueString()
		{
			// With lower "1", upper "9", the low end excluded and the high end included, the steps
			// give "1 ", "1 _", "1 _to", "1 _to " and finally "1 _to 9".
			string text = Object.instancehelper_toString(range.getLowerValue()) + " ";
			if (!isIncludeLow())
			{
				text = text + "_";
			}

			text = text + "to";
			if (!isIncludeHigh())
			{
				text = text + "_";
			}

			text = text + " ";
			text += Object.instancehelper_toString(range.getUpperValue());

			return text;
		}
		
		[LineNumberTable(new byte[] { 159, 101, 98, 123, 135 })]
		public override string getStringRepresentation()
		{
			// Returns "null" only when both bound values are null; if only one is null, that
			// bound's own string representation is still used.
			if (getStartValue().getValue() == null && getEndValue().getValue() == null)
			{
				return "null";
			}
			return string.Concat(new object[]
			{
				getStartValue().getStringRepresentation(),
				" ",
				(!isIncludeLow()) ? "_" : "",
				"to",
				(!isIncludeHigh()) ? "_" : "",
				" ",
				getEndValue().getStringRepresentation()
			});
		}
		
		[LineNumberTable(179)]
		public override object getSQLTypedValue()
		{
			return this;
		}
		
		[LineNumberTable(new byte[] { 159, 96, 162, 108, 104, 159, 74 })]
		public override bool equals(object obj)
		{
			// Two ranges are equal only when both flags, both bounds, the description and
			// onlyDescription all match; bounds are compared with their own equals.
			return obj is RangePromptValue && ((RangePromptValue)obj).isIncludeHigh() == isIncludeHigh() && ((RangePromptValue)obj).isIncludeLow() == isIncludeLow() && ((RangePromptValue)obj).getEndValue().equals(getEndValue()) && ((RangePromptValue)obj).getStartValue().equals(getStartValue()) && String.instancehelper_equals(((RangePromptValue)obj).getDescription(), getDescription()) && ((RangePromptValue)obj).isOnlyDescription() == isOnlyDescription();
		}
		
		[LineNumberTable(new byte[] { 159, 92, 66, 127, 47 })]
		public override int hashCode()
		{
			// Hashes a string built from the same fields that equals compares, so equal ranges
			// whose bounds print the same give equal hashes.
			string str = new StringBuilder().append(getDescription()).append(isOnlyDescription()).append(getStartValue()).append(getEndValue()).append(isIncludeLow()).append(isIncludeHigh()).toString();
			return String.instancehelper_hashCode(str);
		}
		
		[HideFromJava]
		static RangePromptValue()
		{
			// Calling a static member of PromptValue runs its static constructor first, so the
			// shared formats exist before this type is used.
			PromptValue.ResetStatics();
		}
		
		[HideFromJava]
		protected RangePromptValue(SerializationInfo info, StreamingContext context):base(info, context)
		{
		}
		
		[HideFromJava]
		[NameSig("getEndValue", "()Lcytanor.viewer.SinglePromptValue;")]
		public cytanor.viewer.PromptValue GetEndValueAsPromptValue()
		{
			return getEndValue();
		}
		
		[HideFromJava]
		[NameSig("setEndValue", "(Lcytanor.viewer.SinglePromptValue;)V")]
		public void setEndValue(cytanor.viewer.PromptValue endValue)
		{
			setEndValue((SinglePromptValue)endValue);
		}
		
		[HideFromJava]
		[NameSig("getStartValue", "()Lcytanor.viewer.SinglePromptValue;")]
		public cytanor.viewer.PromptValue GetStartValueAsPromptValue()
		{
			return getStartValue();
		}
		
		[HideFromJava]
		[NameSig("setStartValue", "(Lcytanor.viewer.SinglePromptValue;)V")]
		public void setStartValue(cytanor.viewer.PromptValue startValue)
		{
			setStartValue((SinglePromptValue)startValue);
		}
	}
}
