/*
 * Holds an axis value range that either follows automatic ranging or carries explicit lower and
 * upper bounds, and writes it to or reads it from chart XML. Explicit construction and the bound
 * setters keep lower no greater than upper, checking each new bound against whichever bound is
 * already set. The no-argument constructor leaves both bounds null with auto range on, and
 * saveProperties writes nothing while auto range is on. readProperties turns auto range off before
 * applying any bounds.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;

namespace cytanor.report.chart.axis
{
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class NumberRange : Object, System.Runtime.Serialization.ISerializable, Serializable.__Interface
	{
		// Boxed so that an unset bound can be told apart from zero; null until set.
		private Double lowerBound;

		private Double upperBound;

		private bool autoRangeEnabled;

		[LineNumberTable(new byte[] { 159, 131, 66, 105, 103, 145, 104, 110, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumberRange(double lower, double upper)
		{
			// Equal bounds pass, so lower 5 and upper 5 gives a zero-width range.
			if (lower > upper)
			{
				string message = "Parameter 'upper' less than 'lower'.";
				throw new IllegalArgumentException(message);
			}
			autoRangeEnabled = false;
			lowerBound = new Double(lower);
			upperBound = new Double(upper);
		}

		[LineNumberTable(new byte[] { 159, 124, 65, 67, 104 })]
		public virtual void setAutoRange(bool autoRange)
		{
			autoRangeEnabled = autoRange;
		}

		[LineNumberTable(new byte[] { 159, 117, 130, 105, 116, 177, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLowerBound(Double lower)
		{
			// The check runs only when an upper bound exists, so on a range built without bounds
			// any lower value is accepted.
			if (upperBound != null && lower.doubleValue() > upperBound.doubleValue())
			{
				string message = "Parameter 'lower' greater than upper bound.";
				throw new IllegalArgumentException(message);
			}
			lowerBound = lower;
		}

		[LineNumberTable(new byte[] { 159, 108, 66, 105, 116, 177, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setUpperBound(Double upper)
		{
			if (lowerBound != null && upper.doubleValue() < lowerBound.doubleValue())
			{
				string message = "Parameter 'upper' less than 'lower'.";
				throw new IllegalArgumentException(message);
			}
			upperBound = upper;
		}

		[LineNumberTable(new byte[] { 159, 121, 98, 105, 131 })]
		public virtual Double getLowerBound()
		{
			// Both branches return the field itself, which stays null on a range built without
			// bounds until a setter runs.
			if (lowerBound == null)
			{
				return null;
			}
			return lowerBound;
		}

		[LineNumberTable(new byte[] { 159, 113, 162, 105, 131 })]
		public virtual Double getUpperBound()
		{
			if (upperBound == null)
			{
				return null;
			}
			return upperBound;
		}

		[LineNumberTable(61)]
		public virtual bool isAutoRange()
		{
			return autoRangeEnabled;
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumberRange()
		{
			autoRangeEnabled = true;
		}

		[LineNumberTable(new byte[] { 159, 103, 162, 108, 110, 109, 109, 106, 105, 151, 105, 151, 109, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void saveProperties(StringBuilder buffer, int depth)
		{
			// An auto range is written as no element at all.
			if (isAutoRange())
			{
				return;
			}
			buffer.append(BaseUtils.getIndent(depth));
			buffer.append("<");
			buffer.append("RangeNumber");
			buffer.append(' ');
			if (lowerBound != null)
			{
				// Each bound becomes an attribute only when set, so a range with only one bound
				// writes only that attribute.
				ChartXmlWriter.AppendAttribute(buffer, "lowerBound", lowerBound.toString());
			}
			if (upperBound != null)
			{
				ChartXmlWriter.AppendAttribute(buffer, "upperBound", upperBound.toString());
			}
			buffer.append("/");
			buffer.append(">\n");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(149)]
		internal virtual bool HasBounds()
		{
			// Goes through the virtual getters, so a subclass overriding them changes this result.
			return getUpperBound() != null && getLowerBound() != null;
		}

		[LineNumberTable(new byte[] { 159, 97, 130, 136, 109, 106, 141, 109, 106, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void readProperties(org.w3c.dom.Element element)
		{
			// Auto range is turned off even when the element has neither attribute.
			setAutoRange(false);
			string attribute = element.getAttribute("lowerBound");
			if (String.instancehelper_length(attribute) > 0)
			{
				// Lower is applied before upper and is checked against the current upper bound, so
				// on a range of 0 to 10 an element with lower 20 throws before upper 30 is read.
				// Text that does not parse as a number throws NumberFormatException.
				setLowerBound(new Double(attribute));
			}
			string attribute2 = element.getAttribute("upperBound");
			if (String.instancehelper_length(attribute2) > 0)
			{
				setUpperBound(new Double(attribute2));
			}
		}

		[HideFromJava]
		public static implicit operator Serializable(NumberRange range)
		{
			Serializable result = default(Serializable);
			// Wraps this range in the Serializable struct so it can be passed where the Java
			// interface type is expected.
			result.__ref__ = range;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected NumberRange(SerializationInfo info, StreamingContext context)
		{
			// Rebuilds the fields from data written by Serialization.writeObject in GetObjectData.
			Serialization.readObject(this, info);
		}
	}
}
