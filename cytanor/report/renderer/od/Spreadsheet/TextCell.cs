/*
 * Represents a string cell whose content is a list of paragraphs, each of which is a list of
 * TextSpan runs. Callers build the content with CreateGroup, which starts a paragraph, and
 * AddItem, which appends a run to the current one. When written, the cell declares value-type
 * string, emits one text:p per paragraph containing its spans, and then lets TableCell write the
 * shared attributes.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class TextCell : TableCell
    {
        [Modifiers((Modifiers.Final | Modifiers.Private))]
        [Signature("Ljava/util/Collection<Ljava/util/Collection<Lcom/solrivik/report/renderer/od/" +
            "ods/bk;>;>;")]
        private java.util.Collection paragraphs;

        [Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/bk;>;")]
        private java.util.Collection currentParagraph;

        /// <summary>
        /// Link given to each TextSpan when it is created. AddItem passes the current value along,
        /// so setUrl affects only spans added after the call.
        /// </summary>
        private string url;

        [LineNumberTable(new byte[] { 159, 134, 98, 108, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void CreateGroup()
        {
            this.currentParagraph = new java.util.ArrayList();
            // The new list becomes both the target of later AddItem calls and the last entry of
            // paragraphs, so runs added after this call go into a new text:p.
            this.paragraphs.add(this.currentParagraph);
        }

        [LineNumberTable(new byte[] { 159, 132, 162, 105, 135, 104, 112, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddItem(string text, TextStyle style)
        {
            // If AddItem is called before any CreateGroup, it opens a paragraph on demand, so a
            // run is never dropped for lack of one.
            if (this.currentParagraph == null)
            {
                this.CreateGroup();
            }
            OdsWriter writer = this.GetWriter();
            TextSpan span = new TextSpan(writer, text, style, this.url);
            this.currentParagraph.add(span);
        }

        [LineNumberTable(new byte[] { 159, 136, 130, 236, 54, 236, 75 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TextCell(OdsWriter writer, TableCellStyle style) : 
                base(writer, style, null)
        {
            // The cell starts with no paragraphs and no current paragraph. The base receives null
            // text, and the content lives in the spans instead.
            this.paragraphs = new java.util.ArrayList();
        }

        [LineNumberTable(new byte[] { 159, 128, 66, 105 })]
        [Throws(new string[] {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        [LineNumberTable(new byte[] { 159, 126, 66, 104, 145, 113, 127, 5, 108, 105, 125, 104, 131, 103, 166, 105 })]
        [Throws(new string[] {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            writer.WriteAttribute("office:value-type", "string");
            if (!this.paragraphs.isEmpty())
            {
                java.util.Iterator iterator = this.paragraphs.iterator();
                while (true && iterator.hasNext())
                {
                    java.util.Collection paragraph = (java.util.Collection)iterator.next();
                    // A paragraph without spans still produces an empty text:p, so each
                    // CreateGroup call yields exactly one paragraph in the output. A cell with no
                    // paragraphs gets no text:p at all.
                    writer.StartElement("text:p");
                    if (!paragraph.isEmpty())
                    {
                        java.util.Iterator iterator2 = paragraph.iterator();
                        while (true && iterator2.hasNext())
                        {
                            TextSpan span = (TextSpan)iterator2.next();
                            span.WriteElement();
                        }
                    }
                    writer.EndElement();
                }
            }
            base.WriteAttributes();
        }

        [LineNumberTable(new byte[] { 159, 121, 162, 104 })]
        internal virtual void setUrl(string url)
        {
            this.url = url;
        }
    }
}
