/*
 * Reads encoded bytes and pushes each number onto the shared OperandStack until it meets an
 * operator, which it returns. Callers therefore alternate Interpret with reading and clearing
 * operands. Two-byte operators come back as 1000 plus their second byte. The isType2 flag decides
 * how bytes 29, 30 and 255 are read.
 */
namespace cytanor.font.type1.structs
{
    public class CharStringInterpreter : java.lang.Object
    {
        private bool isType2;

        private OperandStack stack;

        internal CharStringInterpreter(OperandStack stack, bool isType2)
        {
            this.stack = stack;
            this.isType2 = isType2;
        }

        internal virtual int Interpret(ByteReader reader, int end)
        {
            while (reader.GetPosition() < end)
            {
                // Masking to 0–255 lets the range checks below see an unsigned byte.
                int num = (sbyte)reader.ReadByte() & 0xFF;
                if (num == 30 && !this.isType2)
                {
                    // Outside Type2 mode, byte 30 starts a real number, and ReadReal consumes it
                    // in full.
                    double d = reader.ReadReal();
                    stack.OffsetSizes(d);
                }
                else if (num == 28)
                {
                    // Casting the first byte to sbyte before shifting keeps its sign, so the pair
                    // is a signed 16-bit value: 0xFF 0xFE gives -256 + 254 = -2.
                    int high = (sbyte)reader.ReadByte() << 8;
                    int low = (sbyte)reader.ReadByte() & 0xFF;
                    stack.OffsetSizes(high + low);
                }
                else
                {
                    if (num == 29)
                    {
                        if (this.isType2)
                            return num;
                        // Four bytes, most significant first, form a 32-bit integer; continue
                        // skips the range checks below.
                        int value = ((sbyte)reader.ReadByte() & 0xFF) << 24 | ((sbyte)reader.ReadByte() & 0xFF) << 16
                                    | ((sbyte)reader.ReadByte() & 0xFF) << 8 | (sbyte)reader.ReadByte() & 0xFF;
                        stack.OffsetSizes(value);
                        continue;
                    }

                    if (num == 12)
                    {
                        int escape = (sbyte)reader.ReadByte() & 0xFF;
                        // The second byte 5 returns 1005, so escaped operators never collide with
                        // one-byte ones.
                        return 1000 + escape;
                    }

                    if (num < 32)
                        return num;

                    if (num < 247)
                    {
                        // One-byte numbers centre on 139: byte 139 pushes 0, 32 pushes -107 and
                        // 246 pushes 107.
                        stack.OffsetSizes(num - 139);
                    }
                    else if (num < 251)
                    {
                        // Bytes 247–250 with one more byte give 108 to 1131: 248 then 10 gives 256
                        // + 10 + 108 = 374.
                        int value = (num - 247) * 256 + ((sbyte)reader.ReadByte() & 0xFF) + 108;
                        stack.OffsetSizes(value);
                    }
                    else if (num < 255)
                    {
                        int value = -(num - 251) * 256 - ((sbyte)reader.ReadByte() & 0xFF) - 108;
                        stack.OffsetSizes(value);
                    }
                    else if (this.isType2)
                    {
                        // Byte 255 is followed by a 16.16 fixed value, so 0x00018000 becomes 98304
                        // / 65536 = 1.5.
                        int fixedValue = ((sbyte)reader.ReadByte() & 0xFF) << 24 | ((sbyte)reader.ReadByte() & 0xFF) << 16
                                         | ((sbyte)reader.ReadByte() & 0xFF) << 8 | (sbyte)reader.ReadByte() & 0xFF;
                        double d = fixedValue / 65536f;
                        stack.OffsetSizes(d);
                    }
                }
            }

            // -1 means end was reached with no operator; operands read on the way stay on the
            // stack.
            return -1;
        }
    }
}
