/*
 * Holds an interval with a lower and an upper bound plus one flag per end saying whether that
 * bound itself is included, and can be serialized through IKVM's Java serialization. The
 * constructor normalizes each bound: a PromptValue is stored as is, and any other value is
 * classified by extractValueType and wrapped in a SinglePromptValue, with a Date first turned into
 * a Calendar. Afterwards, the internal accessors read or replace each bound and flag on its own.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using cytanor.annotations;

namespace cytanor.viewer
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	[SourceFile("SourceFile")]
	public class Range : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(new byte[]
		{
			159,
			130,
			129,
			70,
			105,
			105,
			105,
			102,
			104,
			110,
			133,
			143,
			105,
			106,
			103,
			104,
			110,
			133,
			144,
			104,
			104,
			104,
			104
		})]
		public Range(object lower, object upper, bool includeLower, bool includeUpper)
		{
			// A value that is not already a PromptValue is wrapped in a SinglePromptValue with an
			// empty name and its detected type.
			int includeLower2 = includeLower ? 1 : 0;
			int includeUpper2 = includeUpper ? 1 : 0;
			if (!(lower is PromptValue))
			{
				// For example, a java.lang.Double gives 6 and is wrapped unchanged, while a
				// java.sql.Time gives 9 and so also goes through the Calendar conversion below.
				int num = Range.extractValueType(lower);
				// Type 9 is a java.util.Date, which is turned into a Calendar before wrapping so
				// the prompt value holds a Calendar.
				if (num == 9)
				{
					// getInstance uses the default time zone and locale, and setTime gives the
					// Calendar the same instant as the Date.
					java.util.Calendar instance = java.util.Calendar.getInstance();
					instance.setTime((java.util.Date)lower);
					lower = instance;
				}
				lower = new SinglePromptValue(lower, "", num);
			}
			if (!(upper is PromptValue))
			{
				int num2 = Range.extractValueType(upper);
				if (num2 == 9)
				{
					java.util.Calendar instance2 = java.util.Calendar.getInstance();
					instance2.setTime((java.util.Date)upper);
					upper = instance2;
				}
				upper = new SinglePromptValue(upper, "", num2);
			}
			// The bounds and flags are stored independently; nothing here compares lower with
			// upper.
			this.lower = lower;
			this.upper = upper;
			this.includeLower = (includeLower2 != 0);
			this.includeUpper = (includeUpper2 != 0);
		}

		[LineNumberTable(152)]
		internal object getLowerValue()
		{
			return this.lower;
		}

		[LineNumberTable(135)]
		internal object getUpperValue()
		{
			return this.upper;
		}

		[LineNumberTable(118)]
		internal bool isIncludeLower()
		{
			return this.includeLower;
		}

		[LineNumberTable(101)]
		internal bool isIncludeUpper()
		{
			return this.includeUpper;
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			129,
			67,
			104
		})]
		internal void setIncludeLower(bool includeLower)
		{
			int includeLower2 = includeLower ? 1 : 0;
			this.includeLower = (includeLower2 != 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			97,
			67,
			104
		})]
		internal void setIncludeUpper(bool includeUpper)
		{
			int includeUpper2 = includeUpper ? 1 : 0;
			this.includeUpper = (includeUpper2 != 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			102,
			66,
			104
		})]
		internal void setLowerValue(SinglePromptValue lowerValue)
		{
			// The new bound is stored directly, without the wrapping or Date-to-Calendar
			// conversion that the constructor applies, so the caller must pass an already built
			// SinglePromptValue.
			this.lower = lowerValue;
		}

		[LineNumberTable(new byte[]
		{
			159,
			107,
			162,
			104
		})]
		internal void setUpperValue(SinglePromptValue upperValue)
		{
			this.upper = upperValue;
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			105,
			100,
			105,
			99,
			105,
			100,
			105,
			100,
			105,
			132
		})]
		private static int extractValueType(object obj)
		{
			int result;
			// Order matters: java.sql.Time extends java.util.Date, so a Time object matches the
			// Date branch and gets 9, never 10.
			if (obj is string)
			{
				// Checked first, so any string gets 11 whatever its content.
				result = 11;
			}
			else if (obj is global::java.lang.Double)
			{
				result = 6;
			}
			else if (obj is global::java.util.Date)
			{
				result = 9;
			}
			else if (obj is global::java.sql.Time)
			{
				result = 10;
			}
			else if (obj is byte[])
			{
				// A byte array gives 14 and is wrapped like the other types.
				result = 14;
			}
			else
			{
				// Unknown types, including null, give -1 and are still wrapped.
				result = -1;
			}
			return result;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(Range range)
		{
			java.io.Serializable result;
			// The Range is stored by reference in IKVM's Serializable wrapper, so it can be passed
			// wherever java.io.Serializable is expected.
			result.__ref__ = range;
			return result;
		}

		[HideFromJava]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing goes through the same IKVM Java serialization that the protected
			// deserializing constructor reads back, which keeps the two directions symmetric.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected Range(SerializationInfo info, StreamingContext context)
		{
			// Deserialization is delegated to IKVM's Java serialization so fields are restored the
			// same way Java would read them.
			ikvm.@internal.Serialization.readObject(this, info);
		}

		private object lower;

		private object upper;

		private bool includeLower;

		private bool includeUpper;
	}
}
