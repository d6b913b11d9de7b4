/*
 * A render command for a signed cell, storing a rectangle, a BoxStyle and a CertificateInfo.
 * Execute passes them to IDocumentPainter.DrawSignedCell, so this command holds no logic of its
 * own beyond that forwarding.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.certificate;
using IKVM.Attributes;
using cytanor.report.renderer.doc;
namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class SignatureCommand : RenderCommand
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int x;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int width;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int height;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int y;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CertificateInfo certificateInfo;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BoxStyle style;
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105,
			104, 104, 104, 105,
			105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SignatureCommand(int x, int y, int width, int height, BoxStyle style, CertificateInfo ci)
		{
			// Constructor arguments come in x, y, width, height order even though the fields are
			// declared in a different order.
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.style = style;
			this.certificateInfo = ci;
		}
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 127,
			14
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Execute(IDocumentPainter painter)
		{
			// Any ReportException from the painter propagates to the caller.
			painter.DrawSignedCell(this.x, this.y, this.width, this.height, this.style, this.certificateInfo);
		}
		[HideFromJava]
		protected SignatureCommand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
