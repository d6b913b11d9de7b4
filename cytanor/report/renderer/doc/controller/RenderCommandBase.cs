/*
 * Base for serializable commands that are replayed against an ITableRenderer through the abstract
 * Execute method. Every command reports LayoutType.TableLayout as its page info. .NET
 * serialization is routed through the IKVM Java serialization helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.report.renderer.doc;
namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.renderer.doc.controller.g"
	})]
	[Serializable]
	public abstract class RenderCommandBase : java.lang.Object, IRenderedPageInfo, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RenderCommandBase()
		{
		}
		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutType GetPageInfo()
		{
			return LayoutType.TableLayout;
		}
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal abstract void Execute([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] ITableRenderer renderer);
		// The explicit ISerializable implementation forwards to this virtual method, so subclasses
		// can override it.
		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		// This deserialization constructor pairs with GetObjectData and restores the fields
		// through the matching helper.
		[HideFromJava]
		protected RenderCommandBase(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		[NameSig("EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
		[HideFromJava]
		public java.lang.Enum GetModeValue()
		{
			// Returns the same constant as GetPageInfo, typed as java.lang.Enum.
			return this.GetPageInfo();
		}
	}
}
