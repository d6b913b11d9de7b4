/*
 * Adds typed reads and comparisons on top of an IntObjectMap keyed by int, with each getter
 * casting what base.get returns. A null from base.get becomes 0, false, 0.0 or null. Each Matches
 * method compares against its getter, so a key that yields null matches the default; for example,
 * MatchesInt(k, 0) is then true. A stored value of another type makes the cast fail instead of
 * being converted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.lib.list;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.list
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class TypedValueMap : IntObjectMap
	{
		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TypedValueMap() : base()
		{
		}

		/// <summary>
		/// Compares both bools as 0 or 1, so an absent value matches only false.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			131,
			65,
			67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesBool(int i, bool b)
		{
			int num = b ? 1 : 0;
			return num == (this.GetBool(i) ? 1 : 0);
		}

		/// <summary>
		/// Two nulls match, and a null text never matches a stored string. A non-null text uses
		/// equals, which is false when the stored value is null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			105,
			105,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesString(int i, string text)
		{
			string text2 = this.GetString(i);
			if (text == null && text2 == null)
			{
				return true;
			}
			if (text == null)
			{
				return false;
			}
			return java.lang.String.instancehelper_equals(text, text2);
		}

		[LineNumberTable(55)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesInt(int i1, int i2)
		{
			return i2 == this.GetInt(i1);
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			110,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetInt(int i)
		{
			// The stored object must be an Integer; an absent value reads as 0.
			Integer integer = (Integer)base.get(i);
			if (integer == null)
			{
				return 0;
			}
			return integer.intValue();
		}

		[LineNumberTable(30)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetString(int i)
		{
			return (string)base.get(i);
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			110,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetBool(int i)
		{
			java.lang.Boolean @boolean = (java.lang.Boolean)base.get(i);
			if (@boolean == null)
			{
				return false;
			}
			return @boolean.booleanValue();
		}

		/// <summary>
		/// Uses ==, so a stored NaN never matches, not even a NaN argument.
		/// </summary>
		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesDouble(int i, double num2)
		{
			return num2 == this.GetDouble(i);
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			110,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetDouble(int i)
		{
			java.lang.Double @double = (java.lang.Double)base.get(i);
			if (@double == null)
			{
				return 0.0;
			}
			return @double.doubleValue();
		}

		[HideFromJava]
		protected TypedValueMap(SerializationInfo info, StreamingContext context) : this()
		{
			Serialization.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}
	}
}
