/*
 * Writes the workbook relationships part at xl/_rels/workbook.xml.rels. It emits one worksheet
 * relationship per level reported by the writer, numbered from 1, and then one relationship for
 * the styles part. Targets are relative to the xl folder, which holds the workbook part these
 * relationships belong to.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util.zip;

namespace cytanor.report.renderer.xlsx
{
    [SourceFile("SourceFile")]
    internal class WorkbookRelationshipsPart : PartWriterBase
    {
        [LineNumberTable(new byte[]
        {
            159,
            138,
            66,
            116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WorkbookRelationshipsPart(XlsxWriter writer)
            : base(writer, "xl/_rels/workbook.xml.rels", "Relationships")
        {
        }

        [LineNumberTable(new byte[]
        {
            159,
            136,
            66,
            136,
            145,
            195,
            104,
            104,
            108,
            127,
            7,
            113,
            255,
            17,
            60,
            234,
            74,
            108,
            127,
            11,
            113,
            243,
            83
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        protected internal override void WriteContent()
        {
            XlsxWriter writer = this.GetPartWriter();
            writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
            int i;
            // The writer's level count sets how many worksheet entries are written; with 0 the
            // loop is skipped.
            int count = writer.GetLevel();
            for (i = 1; i <= count; i++)
            {
                writer.EmptyElement("Relationship");
                // For a count of 3 this writes rId1, rId2 and rId3 pointing to
                // worksheets/sheet1.xml through worksheets/sheet3.xml.
                writer.WriteAttribute("Id", new StringBuilder().append("rId").append(i).toString());
                writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet");
                writer.WriteAttribute("Target", (new StringBuilder().append("worksheets/sheet").append(i).append(".xml")).toString());
            }
            writer.EmptyElement("Relationship");
            // After the loop, i is count plus one, so with 3 sheets the styles entry gets rId4,
            // and with no sheets it gets rId1; every id stays unique.
            writer.WriteAttribute("Id", (new StringBuilder().append("rId").append(i++)).toString());
            writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles");
            // styles.xml resolves to xl/styles.xml, because the path is relative to the workbook
            // part's folder.
            writer.WriteAttribute("Target", "styles.xml");
        }
    }
}
