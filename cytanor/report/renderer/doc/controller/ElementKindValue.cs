/*
 * Wraps a single int and reports itself as page information of the Marker layout type. Equality
 * and hashing depend only on that int and the exact runtime class. Serialization is handed off to
 * IKVM's helper so that the Java-style fields survive .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.renderer.doc.controller.IRenderedPageInfo"
	})]
	[Serializable]
	public class ElementKindValue : java.lang.Object, IRenderedPageInfo, java.io.Serializable.__Interface, ISerializable
	{
		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual LayoutType GetPageInfo()
		{
			// Returns Marker for every instance, whatever value it holds.
			return LayoutType.Marker;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			114,
			149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			// Comparing exact runtime classes means a subclass instance never equals a base
			// instance, even when both hold the same value.
			return o != null && (o.GetType() == (object)base.GetType() && value == ((ElementKindValue)o).value);
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			105,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementKindValue(int value)
		{
			this.value = value;
		}

		[LineNumberTable(46)]
		public override int hashCode()
		{
			// Using the value itself as the hash keeps hashCode consistent with equals, because
			// equal objects always hold equal ints.
			return value;
		}

		[HideFromJava]
		[NameSig("GetPageInfo", "()Lcytanor.report.renderer.doc.controller.LayoutType;")]
		public java.lang.Enum GetKindAsEnum()
		{
			// Exposes the same Marker result typed as java.lang.Enum.
			return GetPageInfo();
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the object's fields through IKVM's serialization helper. The protected
			// constructor below reads them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected ElementKindValue(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int value;
	}
}
