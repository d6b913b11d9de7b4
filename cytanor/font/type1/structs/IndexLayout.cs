/*
 * Records an index segment's offset, length, a kind and a start–end pair, passing no reader to the
 * base.
 */
namespace cytanor.font.type1.structs
{
    public class IndexLayout : IndexSegment
    {
        private int start;

        private int end;

        private int kind;

        internal IndexLayout(int offset, int length, int kind, int start, int end)
            : base(offset, length, null)
        {
            this.kind = kind;
            this.start = start;
            this.end = end;
        }
    }
}
