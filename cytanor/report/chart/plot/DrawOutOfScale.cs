/*
 * Defines three named options for drawing values that fall outside a chart scale, kept as shared
 * instances in a fixed array. getDrawOutOfScale turns an XML element's value attribute back into
 * one of those instances by matching the full name that toString returns, which is the text plots
 * write out. Equality and hash code both rest on that name. Deserialization replaces a copy of the
 * exact type with the matching shared instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.report.chart.plot
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class DrawOutOfScale : java.lang.Object, java.io.Serializable.__Interface, ISerializable, IObjectReference
	{
		internal static DrawOutOfScale DrawOutOfScaleInstance;

		internal static DrawOutOfScale DrawOnMaxInstance;

		internal static DrawOutOfScale DoNotDrawInstance;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static DrawOutOfScale[] values;

		/// <summary>
		/// The full text, such as "DrawOutOfScale.DO_NOT_DRAW". It serves both as the XML value and
		/// as the basis of equals and hashCode.
		/// </summary>
		private string name;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 162, 99, 109, 106, 108, 117, 105, 227,
			61, 231, 71 })]
		public static DrawOutOfScale getDrawOutOfScale(org.w3c.dom.Element element)
		{
			DrawOutOfScale result = null;
			string attribute = element.getAttribute("value");
			// For value="DrawOutOfScale.DRAW_ON_MAX" the loop returns DrawOnMaxInstance. An empty
			// value, or one with no exact case-sensitive match, returns null.
			if (java.lang.String.instancehelper_length(attribute) > 0)
			{
				for (int i = 0; i < values.Length; i++)
				{
					if (java.lang.String.instancehelper_equals(values[i].toString(), attribute))
					{
						result = values[i];
						break;
					}
				}
			}
			return result;
		}

		[LineNumberTable(45)]
		public override string toString()
		{
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 162, 110, 103, 110, 135 })]
		internal virtual java.lang.Boolean getValue()
		{
			// Maps the options to a three-way flag: DRAW_ON_MAX gives TRUE, DO_NOT_DRAW gives
			// FALSE and DRAW_OUT_OF_SCALE gives null.
			if (equals(DrawOnMaxInstance))
			{
				return java.lang.Boolean.TRUE;
			}
			if (equals(DoNotDrawInstance))
			{
				return java.lang.Boolean.FALSE;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 66, 105, 104 })]
		private DrawOutOfScale(string name)
		{
			this.name = name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 129, 98, 101, 131, 105, 131, 104, 116,
			131 })]
		public override bool equals(object obj)
		{
			// The same reference returns true at once. Otherwise two options are equal when their
			// names match exactly.
			if (this == obj)
			{
				return true;
			}
			if (!(obj is DrawOutOfScale))
			{
				return false;
			}
			DrawOutOfScale drawOutOfScale = (DrawOutOfScale)obj;
			if (!java.lang.String.instancehelper_equals(name, drawOutOfScale.toString()))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(71)]
		public override int hashCode()
		{
			// Hashes the same name that equals compares, so equal options get equal hash codes.
			return java.lang.String.instancehelper_hashCode(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[] { 159, 114, 130, 99, 110, 105, 110, 105, 110, 135 })]
		private object readResolve()
		{
			DrawOutOfScale result = null;
			if (equals(DoNotDrawInstance))
			{
				result = DoNotDrawInstance;
			}
			else if (equals(DrawOnMaxInstance))
			{
				result = DrawOnMaxInstance;
			}
			else if (equals(DrawOutOfScaleInstance))
			{
				result = DrawOutOfScaleInstance;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 137, 130, 144, 144, 144 })]
		static DrawOutOfScale()
		{
			DrawOutOfScaleInstance = new DrawOutOfScale("DrawOutOfScale.DRAW_OUT_OF_SCALE");
			DrawOnMaxInstance = new DrawOutOfScale("DrawOutOfScale.DRAW_ON_MAX");
			DoNotDrawInstance = new DrawOutOfScale("DrawOutOfScale.DO_NOT_DRAW");
			// Built after the three instances exist, because the array initializer reads those
			// fields.
			values = new DrawOutOfScale[3]
			{
				DrawOutOfScaleInstance,
				DrawOnMaxInstance,
				DoNotDrawInstance
			};
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected DrawOutOfScale(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		[HideFromJava]
		[SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			Type type = GetType();
			// Only exact DrawOutOfScale objects are swapped for a shared instance through
			// readResolve; subclass objects stay as deserialized.
			if (type != typeof(DrawOutOfScale))
				return this;
			return readResolve();
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static DrawOutOfScale DRAW_OUT_OF_SCALE
		{
			[HideFromJava]
			get { return DrawOutOfScaleInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static DrawOutOfScale DRAW_ON_MAX
		{
			[HideFromJava]
			get { return DrawOnMaxInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static DrawOutOfScale DO_NOT_DRAW
		{
			[HideFromJava]
			get { return DoNotDrawInstance; }
		}
	}
}
