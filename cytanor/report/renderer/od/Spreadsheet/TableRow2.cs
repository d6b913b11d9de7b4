/*
 * Describes a table-row style that is distinguished by its row height. The height is fixed at
 * construction and written as a style:table-row-properties child after the inherited opening.
 * equals and hashCode both take the height into account, so two rows match only when their base
 * state and their height are both equal.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class TableRow2 : IStyleOwner
    {
        [Modifiers((Modifiers.Final | Modifiers.Private))]
        private int rowHeight;

        [LineNumberTable(new byte[] { 159, 137, 130, 111, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TableRow2(OdsWriter writer, int rowHeight) : 
                base(writer, "table-row")
        {
            this.rowHeight = rowHeight;
        }

        [LineNumberTable(new byte[] { 159, 135, 162, 127, 4 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetNumberedName(int i)
        {
            // The name is ro followed by the number; for example, i = 3 gives ro3.
            this.setName(new java.lang.StringBuilder().append("ro").append(i).toString());
        }

        [LineNumberTable(new byte[] { 159, 133, 162, 103, 104, 108, 120, 105 })]
        [Throws(new string[] {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteOpen()
        {
            base.WriteOpen();
            OdsWriter writer = this.GetWriter();
            writer.StartElement("style:table-row-properties");
            writer.WriteAttribute("style:row-height", OdFormatter.FormatTwipsAsCentimeters(this.rowHeight));
            writer.EndElement();
        }

        [LineNumberTable(new byte[] { 159, 128, 162, 100, 104, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            int baseHash = base.hashCode();
            // Combines the inherited hash with the height; for example, a base hash of 10 and a
            // height of 240 give 31 * 10 + 240 = 550. This keeps hashCode consistent with equals,
            // which also compares the height.
            return 31 * baseHash + this.rowHeight;
        }

        [LineNumberTable(new byte[] { 159, 125, 130, 101, 131, 106, 131, 111, 131, 104, 111, 131 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (!base.equals(obj))
            {
                return false;
            }
            // The exact runtime types are compared, so an instance of a subclass never equals a
            // TableRow2, even with the same height.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            TableRow2 other = (TableRow2)obj;
            return this.rowHeight == other.rowHeight;
        }
    }
}
