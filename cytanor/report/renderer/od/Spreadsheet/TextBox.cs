/*
 * A drawing frame holding one piece of styled text. Its content is a draw:text-box containing a
 * text:p and a text:span that names the text style and carries the text, after which the frame's
 * own attribute writing runs. The graphic style, name, bounds, transform and z-index go to the
 * base frame.
 */
using System.Runtime.CompilerServices;
using java.awt.geom;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using IKVM.Attributes;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TextBox : DrawFrameElement
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private string text;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private string styleName;

		[LineNumberTable(new byte[]
		{
			159, 135, 130, 115, 105, 
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextBox(OdsWriter writer, GraphicStyle style, string name, string styleName, string text, Rectangle2D bounds, AffineTransform transform, int zIndex) : base(writer, style, name, bounds, transform, null, zIndex)
		{
			this.styleName = styleName;
			this.text = text;
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 104, 108, 
			108, 108, 114, 109, 103, 
			103, 103, 105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = base.GetWriter();
			// The three elements opened here are closed by the three EndElement calls before
			// base.WriteAttributes, so the base writes only after the text box is complete.
			writer.StartElement("draw:text-box");
			writer.StartElement("text:p");
			writer.StartElement("text:span");
			writer.WriteAttribute("text:style-name", this.styleName);
			writer.WriteText(this.text);
			writer.EndElement();
			writer.EndElement();
			writer.EndElement();
			base.WriteAttributes();
		}
	}
}
