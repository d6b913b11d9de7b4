/*
 * Writes one drawing part of the workbook package, whose root element is xdr:wsDr at
 * xl/drawings/drawing{index}.xml. SetShapes must be called before the base class asks for the
 * content. WriteContent declares the two DrawingML namespaces on the root and then lets each
 * anchor in the list check itself against the writer's current row table and write itself with
 * this part's index.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using cytanor.report;
using cytanor.lib.util;
using java.lang;
using java.util;
namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	internal class DrawingPart : PartWriterBase
	{
		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			127,
			20,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrawingPart(XlsxWriter writer, int index) : base(writer, new StringBuilder().append("xl/drawings/drawing").append(index).append(".xml").toString(), "xdr:wsDr")
		{
			// The index is kept so that every anchor written later is given the same number that
			// appears in the part path; index 2 gives xl/drawings/drawing2.xml.
			this.drawingIndex = index;
		}

        [Signature("(Ljava/util/ArrayList<Lcom/solrivik/report/renderer/xlsx/ad;>;)V")]
        [LineNumberTable(new byte[]
        {
            159,
            122,
            66,
            104
        })]
        public virtual void SetShapes(ArrayList shapes)
        {
            // The list reference itself is stored, so changes made to it before WriteContent runs
            // are reflected in the output.
            this.shapes = shapes;
        }

        [LineNumberTable(new byte[]
        {
            159,
            130,
            98,
            104,
            136,
            113,
            177,
            182,
            159,
            2,
            137,
            110,
            227,
            72
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        protected internal override void WriteContent()
        {
            XlsxWriter writer = this.GetPartWriter();
            XlsxTable table = writer.GetCurrentRow();
            // The namespace declarations are written straight after the root opens and before any
            // anchor element, so they land on the root.
            writer.WriteAttribute("xmlns:xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
            writer.WriteAttribute("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            // A null or empty list leaves a root element that holds only the namespace
            // declarations.
            if (this.shapes != null && !this.shapes.isEmpty())
            {
                java.util.Iterator iterator = this.shapes.iterator();
                while (iterator.hasNext())
                {
                    // Every list element is cast to XlsxDrawingAnchor, so an element of another
                    // type stops writing with a cast exception.
                    XlsxDrawingAnchor anchor = (XlsxDrawingAnchor)iterator.next();
                    // The overlap check runs before the anchor writes itself, using the table
                    // fetched once at the start for all anchors.
                    anchor.CheckCellOverlap(table);
                    anchor.WriteTo(writer, this.drawingIndex);
                }
            }
        }

        private int drawingIndex;

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/xlsx/ad;>;")]
		private ArrayList shapes;
    }
}
