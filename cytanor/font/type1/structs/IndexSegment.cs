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

        internal IndexSegment(int i1, int i2, ByteReader reader)
        {
            this.offset = i1;
            this.length = i2;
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
