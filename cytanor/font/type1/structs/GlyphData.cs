/*
 * Walks a dictionary held in this segment one operator at a time, treating operator 18 as the size
 * and offset of a second block. Load follows that pair to build and cache a CallSubroutine.
 * WriteGlyph instead copies every other operator with its operands into a stream, drops operator
 * 18 and pads the end with zeros sized for it. ReadStructure returns a result only after Load has
 * found a nonzero size.
 */
namespace cytanor.font.type1.structs
{
    using cytanor.shared.utils;
    using IKVM.Runtime;

    public class GlyphData : CharStringReader, IType1Parser
    {
        private int numberSize;

        private int privateOffset;

        private int privateSize;

        private int dataSize;

        internal int glyphStart;

        internal int glyphEnd;

        internal CallSubroutine charString;

        internal GlyphData(int i1, int i2, ByteReader reader) : base(i1, i2, reader)
        {
        }

        internal virtual CallSubroutine Load()
        {
            // Once charString is set the dictionary is not read again; a zero size leaves it null,
            // so the next call rereads.
            if (this.charString == null)
            {
                ByteReader reader = this.GetData();
                int offset = this.getOffset();
                int end = offset + this.getLength();
                reader.Seek(offset);
                // Each pass resumes where Decode left the reader; when Decode returns -1 the
                // position has reached end and the loop stops.
                for (int position = offset; position < end; position = reader.GetPosition())
                {
                    int op = Decode(end);
                    if (op == 18)
                    {
                        // Operands are indexed in push order, so operand 0 is the size and operand
                        // 1 the offset.
                        privateSize = ByteCodeHelper.d2i(GetOperand(0));
                        if (privateSize != 0)
                        {
                            privateOffset = ByteCodeHelper.d2i(GetOperand(1));
                            charString = new CallSubroutine(privateOffset, privateSize, reader);
                            charString.LoadCharString();
                        }
                    }

                    // Clearing after every operator ensures Get(0) on the next one sees only that
                    // operator's operands.
                    ClearOperands();
                }
            }

            return charString;
        }

        internal virtual void WriteGlyph(MemoryStream ms)
        {
            ByteReader reader = this.GetData();
            int size = reader.size();
            // numberSize is derived from the whole buffer's size, not from this segment's length.
            numberSize = CharStringEncoder.GetNumberSize(size);
            int offset = this.getOffset();
            int end = offset + this.getLength();
            reader.Seek(offset);
            int position = offset;
            int reserved = 0;
            while (position < end)
            {
                int start = position;
                int op = Decode(end);
                position = reader.GetPosition();
                // Every operator except 18 is copied byte for byte from start to the new position,
                // operands included.
                if (op == 18)
                {
                    privateSize = ByteCodeHelper.d2i(GetOperand(0));
                    if (privateSize != 0)
                    {
                        privateOffset = ByteCodeHelper.d2i(GetOperand(1));
                        // Room is kept for the operator plus two numbers of numberSize bytes each.
                        reserved += CharStringEncoder.GetCommandLength(op) + numberSize * 2;
                    }
                }
                else
                    ms.write(reader.getBuffer(), start, position - start);

                ClearOperands();
            }

            // dataSize counts everything in ms, including bytes written before this call, but not
            // the zero padding added next.
            dataSize = ms.size();
            for (int i = 0; i < reserved; i++)
            {
                ms.write(0);
            }
        }

        internal virtual int GetDataSize()
        {
            return this.dataSize;
        }

        public virtual SubFontIndex ReadStructure()
        {
            if (this.charString != null)
                return this.charString.LoadCharString();
            return null;
        }
    }
}
