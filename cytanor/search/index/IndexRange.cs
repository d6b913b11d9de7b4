/*
 * A plain holder that pairs a start and end AbstractBasicLayer with their Integer indices and one
 * associated value; it has no behaviour of its own.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.search;
using java.lang;

namespace cytanor.search.index
{
  [SourceFile("SourceFile")]
  internal class IndexRange : Object
  {
    internal AbstractBasicLayer start;
    internal AbstractBasicLayer end;
    internal Integer startIndex;
    internal Integer endIndex;
    internal object value;

    [LineNumberTable(6)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IndexRange()
    {
    }
  }
}
