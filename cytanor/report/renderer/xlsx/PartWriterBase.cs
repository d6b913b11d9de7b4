/*
 * Writes one XML entry of the xlsx package. WritePart opens the entry named at construction,
 * writes the declaration and the root element, and lets the subclass fill the root through
 * WriteContent. It then closes the root and the document and flushes the entry. Subclasses reach
 * the shared XlsxWriter through GetPartWriter.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
    [SourceFile("SourceFile")]
    public abstract class PartWriterBase : java.lang.Object
    {
        private XlsxWriter writer;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private global::java.util.Map properties;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string entryName;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string rootElement;

        /// <summary>
        /// Runs inside the open root element, so any attribute written here before the first child
        /// lands on the root. ContentTypesPart relies on this for its xmlns.
        /// </summary>
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        protected internal abstract void WriteContent();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159,
            136,
            66,
            233,
            54,
            236,
            75,
            104,
            104,
            104
        })]
        protected internal PartWriterBase(XlsxWriter writer, string entryName, string rootElement)
        {
            properties = new HashMap();
            this.writer = writer;
            // entryName is the path of the entry inside the package, such as [Content_Types].xml.
            // rootElement names the element that wraps the content, such as Types.
            this.entryName = entryName;
            this.rootElement = rootElement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159,
            133,
            162,
            146,
            108,
            146,
            135,
            108,
            140,
            110
        })]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        public virtual void WritePart()
        {
            // The order matters: open the entry, write the declaration, then the root, then the
            // content, then close the root and the document. The entry is flushed only after it is
            // complete.
            writer.CreateEntry(entryName);
            writer.WriteXmlDeclaration();
            writer.StartElement(rootElement);
            WriteContent();
            writer.EndElement();
            writer.EndDocument();
            writer.FlushEntry();
        }

        /// <summary>
        /// The writer field is private, so subclasses reach it only through this accessor.
        /// </summary>
        [LineNumberTable(63)]
        protected internal virtual XlsxWriter GetPartWriter()
        {
            return writer;
        }
    }
}
