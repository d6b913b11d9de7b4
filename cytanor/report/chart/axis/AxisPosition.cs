/*
 * Defines the three fixed axis positions (none, on the minimum, on the maximum) as shared
 * singletons that are told apart by their name string. FromElement maps an XML element's
 * "position" attribute back to one of them, and ToAttributeString writes the matching attribute
 * text. Equality and hashing both use the name alone, so a copy equals the singleton with the same
 * name. After .NET deserialization, GetRealObject calls readResolve, which swaps the copy for the
 * shared instance so the set of positions stays closed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;



namespace cytanor.report.chart.axis
{
	/// <summary>
	/// Instances come only from the static constructor, through the private name constructor, or
	/// from the serialization constructor; the last path yields copies that readResolve folds back.
	/// </summary>
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public class AxisPosition : global::java.lang.Object, global::java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IObjectReference
	{
		internal static AxisPosition NoneValue;

		internal static AxisPosition OnMinValue;

		internal static AxisPosition OnMaxValue;

		// Lookup table for FromElement, filled in the static constructor in the order none,
		// on-min, on-max.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static AxisPosition[] allPositions;
		// Both the identity of the position and its serialized text in XML attributes.
		private string name;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void EnsureConstants()
		{
		}

		// Two positions are equal when their names match, even if they are different objects, e.g.
		// a deserialized copy of ON_MIN equals OnMinValue. Any non-AxisPosition argument,
		// including null, gives false.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 127, 66, 101, 131, 105, 131, 104,
			116, 131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!(obj is AxisPosition))
			{
				return false;
			}
			AxisPosition axisPosition = (AxisPosition)obj;
			if (global::java.lang.String.instancehelper_equals(this.name, axisPosition.toString()))
			{
				return true;
			}
			return false;
		}

		// Returns null when the attribute is absent or empty, or when it matches no known name.
		// For example position="AxisPosition.ON_MAX" scans the table, matches at index 2 and
		// returns OnMaxValue. The match is exact and case-sensitive.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 117, 130, 99, 109, 106, 108, 117,
			105, 227, 61, 231, 72
		})]
		internal static AxisPosition FromElement(org.w3c.dom.Element element)
		{
			AxisPosition result = null;
			string attribute = element.getAttribute("position");
			if (global::java.lang.String.instancehelper_length(attribute) > 0)
			{
				for (int i = 0; i < AxisPosition.allPositions.Length; i++)
				{
					if (global::java.lang.String.instancehelper_equals(AxisPosition.allPositions[i].toString(), attribute))
					{
						result = AxisPosition.allPositions[i];
						break;
					}
				}
			}
			return result;
		}

		// Produces the text position="NAME" followed by a trailing space, so several attribute
		// strings can be appended one after another inside a start tag. It is the counterpart
		// FromElement reads back.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 130, 127, 0, 109, 106, 106,
			110, 106, 106
		})]
		internal virtual global::java.lang.StringBuilder ToAttributeString()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length("position") + global::java.lang.String.instancehelper_length(this.toString()) + 2);
			stringBuilder.append("position");
			stringBuilder.append('=');
			stringBuilder.append('"');
			stringBuilder.append(this.toString());
			stringBuilder.append('"');
			stringBuilder.append(' ');
			return stringBuilder;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 162, 105, 104 })]
		private AxisPosition(string name)
		{
			this.name = name;
		}

		[LineNumberTable(52)]
		public override string toString()
		{
			return this.name;
		}

		// Hashes the same name that equals compares, so equal positions always share a hash code.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(78)]
		public override int hashCode()
		{
			return global::java.lang.String.instancehelper_hashCode(this.name);
		}

		// Maps a deserialized copy to the shared instance with the same name by trying NONE, then
		// ON_MAX, then ON_MIN. If the name matches none of the three, the result is null.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[] {
			159, 112, 130, 99, 110, 105, 110, 105,
			110, 135
		})]
		private object readResolve()
		{
			AxisPosition result = null;
			if (this.equals((object)AxisPosition.NoneValue))
			{
				result = AxisPosition.NoneValue;
			}
			else
			{
				if (this.equals((object)AxisPosition.OnMaxValue))
				{
					result = AxisPosition.OnMaxValue;
				}
				else
				{
					if (this.equals((object)AxisPosition.OnMinValue))
					{
						result = AxisPosition.OnMinValue;
					}
				}
			}
			return result;
		}

		// The three singletons must exist before allPositions is built from them. Otherwise the
		// array would hold nulls and FromElement would fail on them.
		[LineNumberTable(new byte[] {
			159, 138, 162, 240, 70, 240, 70, 144
		})]
		static AxisPosition()
		{
			AxisPosition.NoneValue = new AxisPosition("AxisPosition.NONE");
			AxisPosition.OnMinValue = new AxisPosition("AxisPosition.ON_MIN");
			AxisPosition.OnMaxValue = new AxisPosition("AxisPosition.ON_MAX");
			AxisPosition.allPositions = new AxisPosition[]
			{
				AxisPosition.NoneValue,
				AxisPosition.OnMinValue,
				AxisPosition.OnMaxValue
			};
		}

		[HideFromJava]
		[SecurityCritical]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected AxisPosition(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		// Only an object of exactly this type is swapped for its singleton. An instance of a
		// derived type is returned unchanged, so subclasses keep their own identity.
		[HideFromJava]
		[SecurityCritical]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		object System.Runtime.Serialization.IObjectReference.GetRealObject(StreamingContext context)
		{
			AxisPosition axisPosition = this;
			if (axisPosition.GetType() != (object)typeof(AxisPosition)) return this;
			return readResolve();
		}

		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
		public static AxisPosition NONE
		{
			[HideFromJava]
			get
			{
				return AxisPosition.NoneValue;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
		public static AxisPosition ON_MIN
		{
			[HideFromJava]
			get
			{
				return AxisPosition.OnMinValue;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
		public static AxisPosition ON_MAX
		{
			[HideFromJava]
			get
			{
				return AxisPosition.OnMaxValue;
			}
		}
	}
}
