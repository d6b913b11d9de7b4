/*
 * A tree builder that counts finished elements that have child nodes, and reports no more events
 * once 1000 of them have been seen, which bounds how much of a document is walked.
 */
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.database.xml
{
    [SourceFile("SourceFile")]
    public class CountingWalker : XmlTreeBuilder
    {
        private int tableCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(6)]
        public CountingWalker()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 139, 162, 111, 143
        })]
        internal override void OnEndElement()
        {
            // Only elements with children count, so leaf values do not use up the limit.
            if (GetCurrentNode().GetChildCount() > 0)
            {
                tableCount++;
            }
        }

        [LineNumberTable(26)]
        internal override bool HasMoreEvents()
        {
            return tableCount < 1000;
        }
    }
}
