/*
 * A render command that places a LayoutElement at x and y with a given width. Execute hands these
 * values to IDocumentPainter.DrawLayoutElement.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.layout;
using IKVM.Attributes;
using cytanor.report.renderer.doc;
namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class PositionedLayoutCommand : RenderCommand
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LayoutElement layoutElement;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int x;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int y;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int width;
		/// <summary>
		/// Returns the stored element itself, not a copy.
		/// </summary>
		[LineNumberTable(49)]
		public virtual LayoutElement GetLayoutElement()
		{
			return this.layoutElement;
		}
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 105,
			104, 104, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PositionedLayoutCommand(LayoutElement element, int x, int y, int width)
		{
			this.layoutElement = element;
			this.x = x;
			this.y = y;
			this.width = width;
		}
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 127,
			2
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Execute(IDocumentPainter painter)
		{
			// Any ReportException thrown while drawing propagates to the caller.
			painter.DrawLayoutElement(this.layoutElement, this.x, this.y, this.width);
		}
		[HideFromJava]
		protected PositionedLayoutCommand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
