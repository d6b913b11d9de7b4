/*
 * Abstract base for commands handled by an IValueFormatter. Every instance reports
 * LayoutType.ValueLayout, and each subclass supplies Accept. Serialized state is written and read
 * through the ikvm Serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;


namespace cytanor.report.renderer.doc.controller
{
	[Implements(new string[] { "cytanor.report.renderer.doc.controller.g" })]
	[Serializable]
	[SourceFile("SourceFile")]
	internal abstract class CommandBase : global::java.lang.Object, IRenderedPageInfo, global::java.io.Serializable.__Interface, ISerializable
	{
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CommandBase()
		{
		}

		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutType GetPageInfo()
		{
			return LayoutType.ValueLayout;
		}

		// This is a real C# abstract member, unlike the throwing stubs in the sibling bases, so a
		// concrete subclass that leaves it out fails to compile.
		[Throws(new string[] {"cytanor.report.ReportException"})]
		internal abstract void Accept(IValueFormatter formatter);

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo si, StreamingContext ctx)
        {
			Serialization.writeObject(this, si);
		}

		// Routes ISerializable calls to the protected virtual method so that subclass overrides
		// are honoured.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected CommandBase(SerializationInfo si, StreamingContext ctx)
        {
			Serialization.readObject(this, si);
		}
	}
}
