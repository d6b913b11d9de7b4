/*
 * Pairs an offset and length, fixed at construction, with the ByteReader they point into; only
 * code in the same assembly can create or read one.
 */
namespace cytanor.font.type1.structs
{
    public class IndexSegment : java.lang.Object
    {
        private readonly int offset;

        private readonly int length;

        private ByteReader data;

        internal virtual ByteReader GetData()
        {
            return this.data;
        }

        /// <summary>
        /// Values are stored unchecked, so negative or out-of-range ones pass through as given.
        /// </summary>
        internal IndexSegment(int offset, int length, ByteReader reader)
        {
            this.offset = offset;
            this.length = length;
            this.data = reader;
        }

        internal virtual int getOffset()
        {
            return this.offset;
        }

        internal virtual int getLength()
        {
            return this.length;
        }
    }
}
