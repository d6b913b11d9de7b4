/*
 * Gives an index segment one OperandStack and one interpreter that share it, so operands pushed by
 * Decode stay readable through GetOperand until ClearOperands.
 */
namespace cytanor.font.type1.structs
{
    public abstract class CharStringReader : IndexSegment
    {
        private OperandStack stack;

        internal bool isType2;

        private CharStringInterpreter interpreter;

        internal CharStringReader(int i1, int i2, ByteReader reader) : base(i1, i2, reader)
        {
            this.stack = new OperandStack();
            this.isType2 = false;
            // isType2 is false when the interpreter is built, so bytes 29 and 30 are read as
            // numbers.
            this.interpreter = new CharStringInterpreter(this.stack, this.isType2);
        }

        internal virtual int Decode(int i)
        {
            // Decoding starts at the reader's current position, so callers Seek first; i is the
            // absolute stop position.
            return this.interpreter.Interpret(this.GetData(), i);
        }

        internal virtual double GetOperand(int i)
        {
            return this.stack.Get(i);
        }

        internal virtual int GetOperandCount()
        {
            return this.stack.GetDepth();
        }

        internal virtual void ClearOperands()
        {
            this.stack.reset();
        }
    }
}
