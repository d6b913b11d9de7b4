/*
 * Models a closed set of four legend positions as shared singleton objects, each carrying a name
 * such as "LegendPlacement.LEFT". Equality and hashing go by that name, and ToXmlAttribute renders
 * it as a placement attribute. Serialization goes through the IKVM helpers, and after
 * deserialization GetRealObject calls readResolve to swap the fresh copy for the matching shared
 * instance, so the four instances stay unique for reference comparisons.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.report.chart
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class LegendPlacement : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable, IObjectReference
	{
		// Created once in the static constructor; the public NONE, LEFT, RIGHT and BOTTOM
		// properties return these fields.
		internal static global::cytanor.report.chart.LegendPlacement NoneInstance;

		internal static global::cytanor.report.chart.LegendPlacement LeftInstance;

		internal static global::cytanor.report.chart.LegendPlacement RightInstance;

		internal static global::cytanor.report.chart.LegendPlacement BottomInstance;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string name;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::cytanor.report.chart.LegendPlacement NONE
		{
			[HideFromJava]
			get
			{
				return NoneInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::cytanor.report.chart.LegendPlacement LEFT
		{
			[HideFromJava]
			get
			{
				return LeftInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::cytanor.report.chart.LegendPlacement RIGHT
		{
			[HideFromJava]
			get
			{
				return RightInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::cytanor.report.chart.LegendPlacement BOTTOM
		{
			[HideFromJava]
			get
			{
				return BottomInstance;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 98, 101, 131, 105, 131, 104, 116, 131
		})]
		public override bool equals(object obj)
		{
			// Compares names rather than references, so a deserialized copy equals its shared
			// counterpart; readResolve depends on this.
			if (this == obj)
			{
				return true;
			}
			if (!(obj is global::cytanor.report.chart.LegendPlacement))
			{
				return false;
			}
			global::cytanor.report.chart.LegendPlacement legendPlacement = (global::cytanor.report.chart.LegendPlacement)obj;
			if (!global::java.lang.String.instancehelper_equals(toString(), legendPlacement.toString()))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 130, 105, 104 })]
		private LegendPlacement(string name)
		{
			this.name = name;
		}

		[LineNumberTable(45)]
		public override string toString()
		{
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(71)]
		public override int hashCode()
		{
			// Hashes the same name that equals compares, so equal placements share a hash code.
			return global::java.lang.String.instancehelper_hashCode(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 127, 0, 109, 106, 106, 110, 106,
			106
		})]
		internal virtual global::java.lang.StringBuilder ToXmlAttribute()
		{
			// Produces, for LEFT, the text placement="LegendPlacement.LEFT" with a trailing space
			// so further attributes can be appended directly.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length("placement") + global::java.lang.String.instancehelper_length(toString()) + 2);
			stringBuilder.append("placement");
			stringBuilder.append(global::java.lang.Character.valueOf('='));
			stringBuilder.append(global::java.lang.Character.valueOf('\"'));
			stringBuilder.append(toString());
			stringBuilder.append(global::java.lang.Character.valueOf('\"'));
			stringBuilder.append(global::java.lang.Character.valueOf(' '));
			return stringBuilder;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			// Hands the writing of the instance fields, here the name, to the IKVM serialization
			// helper.
			global::ikvm.@internal.Serialization.writeObject(this, serializationInfo);
		}

		[HideFromJava]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			this.GetObjectData(serializationInfo, streamingContext);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 99, 110, 105, 110, 105, 110, 105,
			110, 135
		})]
		private object readResolve()
		{
			// Maps this object to the shared instance with the same name; a name matching none of
			// the four yields null.
			LegendPlacement legendPlacement = null;
			if (equals(NoneInstance))
			{
				legendPlacement = NoneInstance;
			}
			else if (equals(LeftInstance))
			{
				legendPlacement = LeftInstance;
			}
			else if (equals(RightInstance))
			{
				legendPlacement = RightInstance;
			}
			else if (equals(BottomInstance))
			{
				legendPlacement = BottomInstance;
			}
			return legendPlacement;
		}

		[HideFromJava]
		protected LegendPlacement(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			ikvm.@internal.Serialization.readObject(this, serializationInfo);
		}

		[HideFromJava]
		[SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext streamingContext)
		{
			LegendPlacement legendPlacement = this;
			// Only objects of exactly this type are swapped for a shared instance; subclass
			// objects are returned unchanged.
			if (legendPlacement.GetType() != typeof(LegendPlacement))
			{
				return this;
			}
			return readResolve();
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 98, 144, 144, 144
		})]
		static LegendPlacement()
		{
			// These full strings become both the toString result and the XML attribute value, so
			// renaming them changes the written XML and what equals matches.
			NoneInstance = new LegendPlacement("LegendPlacement.NONE");
			LeftInstance = new LegendPlacement("LegendPlacement.LEFT");
			RightInstance = new LegendPlacement("LegendPlacement.RIGHT");
			BottomInstance = new LegendPlacement("LegendPlacement.BOTTOM");
		}

		// Lets a placement be passed where the Java Serializable interface type is expected.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(LegendPlacement legendPlacement)
		{
			return global::java.io.Serializable.Cast(legendPlacement);
		}
	}
}
