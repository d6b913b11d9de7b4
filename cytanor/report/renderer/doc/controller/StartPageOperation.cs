/*
 * Holds a single stateless operation that starts a new page on a document session when Emit is
 * called. The instance is created once in the static constructor and shared by every caller.
 * Initialize has an empty body.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	internal class StartPageOperation : RenderItem
	{
		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static StartPageOperation Instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StartPageOperation()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Emit(IDocumentSession session)
		{
			// The operation carries no data of its own. Its whole effect is this one call.
			session.startPage();
		}

		[LineNumberTable(15)]
		static StartPageOperation()
		{
			// The private constructor means this is the only instance created outside
			// deserialization.
			StartPageOperation.Instance = new StartPageOperation();
		}

		[HideFromJava]
		protected StartPageOperation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
