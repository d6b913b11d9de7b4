/*
 * Writes the package-level relationships part at _rels/.rels, with Relationships as its root. It
 * always emits the same three entries, pointing to the extended properties, the core properties
 * and the main workbook part. Each Target is a path inside the package, so the parts written under
 * those names must use exactly these paths.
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
    internal class RelationshipsPart : PartWriterBase
    {
        [LineNumberTable(new byte[]
        {
            159,
            133,
            130,
            116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RelationshipsPart(XlsxWriter writer)
            : base(writer, "_rels/.rels", "Relationships")
        {
        }

        [LineNumberTable(new byte[]
        {
            159,
            131,
            130,
            136,
            145,
            108,
            113,
            113,
            145,
            108,
            113,
            113,
            145,
            108,
            113,
            113,
            115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        protected internal override void WriteContent()
        {
            XlsxWriter writer = this.GetPartWriter();
            // The default namespace goes on the root before any Relationship child is written.
            writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
            // The ids appear as rId3, rId2, rId1; relationship ids only have to be unique within
            // this part, so their order does not matter.
            writer.EmptyElement("Relationship");
            writer.WriteAttribute("Id", "rId3");
            writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties");
            writer.WriteAttribute("Target", "docProps/app.xml");
            writer.EmptyElement("Relationship");
            writer.WriteAttribute("Id", "rId2");
            writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties");
            writer.WriteAttribute("Target", "docProps/core.xml");
            writer.EmptyElement("Relationship");
            // The officeDocument relationship is the one that leads from the package to the
            // workbook entry point.
            writer.WriteAttribute("Id", "rId1");
            writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
            writer.WriteAttribute("Target", "xl/workbook.xml");
        }
    }
}
