/*
 * Abstract base for commands that drive an IDocumentPageRenderer. A concrete subclass overrides
 * Accept to make its renderer call, and every instance reports LayoutType.StyledLayout as its page
 * info. Serialization goes through the ikvm Serialization helper: GetObjectData writes the object,
 * and the protected constructor reads it back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.renderer.doc.controller.g" })]
	public abstract class ActionBase : global::java.lang.Object, IRenderedPageInfo, global::java.io.Serializable.__Interface, ISerializable
    {
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActionBase()
		{
		}

		[HideFromJava]
		[NameSig("EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
		public global::java.lang.Enum GetKindEnum() => GetPageInfo();

		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutType GetPageInfo() => LayoutType.StyledLayout;

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(ActionBase action)
		{
			return global::java.io.Serializable.Cast(action);
		}

		// This behaves as an abstract method: any subclass that does not override it throws
		// AbstractMethodError when Accept is called.
		[Modifiers(Modifiers.Abstract)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void Accept(IDocumentPageRenderer renderer)
		{
			throw new global::java.lang.AbstractMethodError(
				"cytanor.report.renderer.doc.controller.ActionBase.Accept(Lcytanor.report.renderer.doc.IDocumentPageRenderer;)V");
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo si, StreamingContext ctx) =>
			Serialization.writeObject(this, si);

		// The explicit interface member forwards to the protected virtual method, so a subclass
		// override also runs when .NET serialization calls through ISerializable.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected ActionBase(SerializationInfo si, StreamingContext ctx) => Serialization.readObject(this, si);
	}
}
