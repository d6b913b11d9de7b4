/*
 * Supplies HTML documents that Swing builds in one synchronous pass and that drop tags the HTML
 * parser does not recognise.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.swing.text;
using javax.swing.text.html;
using System.Runtime.CompilerServices;

namespace cytanor.report.beans
{
    [SourceFile("SourceFile")]
    [System.Serializable]
    internal class HtmlDocumentEditorKit : HTMLEditorKit
    {
        [LineNumberTable(47)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal HtmlDocumentEditorKit()
        {
        }

        [LineNumberTable(new byte[] { 159, 129, 66, 109, 104, 105, 109, 145 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Document createDefaultDocument()
        {
            var abstractDocument = (AbstractDocument)base.createDefaultDocument();
            // In Swing a negative asynchronous load priority makes the document load
            // synchronously, so its content is complete as soon as reading returns.
            abstractDocument.setAsynchronousLoadPriority(-1);
            if (abstractDocument is HTMLDocument)
            {
                ((HTMLDocument)(object)abstractDocument).setPreservesUnknownTags(false);
                ((HTMLDocument)(object)abstractDocument).setTokenThreshold(100000);
            }

            return abstractDocument;
        }
    }
}
