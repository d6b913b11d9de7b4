/*
 * Represents a straight line in the spreadsheet drawing layer. The open step is left empty.
 * WriteAttributes instead writes one complete draw:line element: first the style name, then both
 * endpoints taken from the stored Line2D, then the transform from TransformedShape, and finally it
 * closes the element.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class LineElement : TransformedShape
    {
        [Modifiers((Modifiers.Private | Modifiers.Final))]
        private java.awt.geom.Line2D line;

        [LineNumberTable(new byte[] {
            159, 135, 66, 111, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LineElement(OdsWriter writer, GraphicStyle style, java.awt.geom.Line2D line, java.awt.geom.Rectangle2D bounds, java.awt.geom.AffineTransform transform) : 
            base(writer, style, bounds, transform)
        {
            this.line = line;
        }

        /// <summary>
        /// This method is empty, so the open step emits nothing for a line and all of its output
        /// comes from WriteAttributes.
        /// </summary>
        [LineNumberTable(37)]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        internal override void WriteOpen()
        {
        }

        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [LineNumberTable(new byte[] {
            159, 131, 66, 232, 71, 104, 108, 
            114, 124, 124, 124, 124, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // base.WriteAttributes is never called, so the draw:line element holds everything
            // itself. Its style name comes from the owner that GetStyle returns.
            IStyleOwner style = this.GetStyle();
            writer.StartElement("draw:line");
            writer.WriteAttribute("draw:style-name", style.getName());
            writer.WriteAttribute("svg:x1", OdFormatter.FormatScaledCentimeters(this.line.getX1()));
            writer.WriteAttribute("svg:y1", OdFormatter.FormatScaledCentimeters(this.line.getY1()));
            writer.WriteAttribute("svg:x2", OdFormatter.FormatScaledCentimeters(this.line.getX2()));
            writer.WriteAttribute("svg:y2", OdFormatter.FormatScaledCentimeters(this.line.getY2()));
            // The transform is written while draw:line is still open, just before EndElement, so
            // it belongs to this element.
            this.WriteTransform(writer);
            writer.EndElement();
        }
    }
}
