/*
 * A render command that records a rectangle, a BoxStyle, a URL, a description and two flags.
 * Execute replays these values in a single IDocumentPainter.DrawFieldBox call, so the command only
 * stores data and hands it on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class LinkCommand : RenderCommand
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int x;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int y;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int width;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int height;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BoxStyle style;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string url;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string description;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool primaryFlag;
		private bool secondaryFlag;
		[LineNumberTable(new byte[]
		{
			159, 133, 129, 71,
			105, 104, 104, 104,
			105, 105, 105, 105,
			104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal LinkCommand(int x, int y, int width, int height, BoxStyle style, string url, string description, bool primaryFlag, bool secondaryFlag)
		{
			// The flags pass through int form and back, so each stored value equals the argument
			// given.
			int num = primaryFlag ? 1 : 0;
			int num2 = secondaryFlag ? 1 : 0;
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.style = style;
			this.url = url;
			this.description = description;
			this.primaryFlag = (num != 0);
			this.secondaryFlag = (num2 != 0);
		}
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 127,
			32
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Execute(IDocumentPainter painter)
		{
			// Arguments are passed in constructor order. Any ReportException from the painter
			// propagates to the caller.
			painter.DrawFieldBox(this.x, this.y, this.width, this.height, this.style, this.url, this.description, this.primaryFlag, this.secondaryFlag);
		}
		[HideFromJava]
		protected LinkCommand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
