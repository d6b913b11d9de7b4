/*
 * Abstract element base that passes the writer to IStyleOwner with null as the second argument, so
 * subclasses start without that value.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal abstract class ElementBase : IStyleOwner
    {
        [LineNumberTable(new byte[] { 159, 139, 130, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ElementBase(OdsWriter writer) : base(writer, null)
        {
        }
    }
}
