/*
 * Represents a spreadsheet table cell that carries a java.util.Date next to its display text and
 * writes it as a typed cell value. The date is fixed at construction. When the cell is written,
 * WriteAttributes adds the value-type and time-value attributes and then hands over to TableCell
 * for the attributes every cell shares.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class DateCell : TableCell
    {
        [Modifiers((Modifiers.Final | Modifiers.Private))]
        private Date date;

        [LineNumberTable(new byte[] { 159, 136, 98, 109, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DateCell(OdsWriter writer, TableCellStyle style, Date date, string text) : 
                base(writer, style, text)
        {
            this.date = date;
        }

        [LineNumberTable(new byte[] { 159, 134, 130, 105 })]
        [Throws(new string[] {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        [LineNumberTable(new byte[] { 159, 132, 130, 104, 113, 151, 105 })]
        [Throws(new string[] {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // Both typed-value attributes are written before base.WriteAttributes, so they come
            // ahead of the shared cell attributes. The time-value text is whatever
            // FormatHelper.FormatDuration returns for the stored date.
            writer.WriteAttribute("office:value-type", "time");
            writer.WriteAttribute("office:time-value", FormatHelper.FormatDuration(this.date));
            base.WriteAttributes();
        }
    }
}
