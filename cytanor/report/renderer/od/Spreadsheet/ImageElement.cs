/*
 * Represents a picture embedded in a drawing frame. The PNG bytes go to the writer as soon as the
 * element is built, and the reference the writer returns is kept. When the element is written, it
 * emits a draw:image child that points at that reference and then lets DrawFrameElement write the
 * rest.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class ImageElement : DrawFrameElement
    {
        [Modifiers((Modifiers.Final | Modifiers.Private))]
        private string imageHref;

        [LineNumberTable(new byte[] { 159, 135, 98, 148, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ImageElement(OdsWriter writer, GraphicStyle style, string name, byte[] data, java.awt.geom.Rectangle2D bounds, java.awt.geom.AffineTransform transform, string text, int index)
            : 
            base(writer, style, name, bounds, transform, text, index)
        {
            // The bytes are registered in the constructor, not at write time, so every constructed
            // element hands its data to the writer even if it is never written.
            this.imageHref = writer.AddPngImage(data);
        }

        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [LineNumberTable(new byte[] { 159, 133, 162, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [LineNumberTable(new byte[] { 159, 130, 66, 104, 108, 114, 113, 113, 113, 135, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // The image child is opened, given its four link attributes and closed completely
            // before base.WriteAttributes adds the frame's own output.
            writer.StartElement("draw:image");
            writer.WriteAttribute("xlink:href", this.imageHref);
            writer.WriteAttribute("xlink:type", "simple");
            writer.WriteAttribute("xlink:show", "embed");
            writer.WriteAttribute("xlink:actuate", "onLoad");
            writer.EndElement();
            base.WriteAttributes();
        }
    }
}
