/*
 * Fixed-size stack of doubles, filled through OffsetSizes and read back by position with Get or
 * from the top with Pop and Peek.
 */
namespace cytanor.font.type1.structs
{
    public class OperandStack : java.lang.Object
    {
        private int depth;

        private double[] values;

        public OperandStack() : base()
        {
            // Capacity is 100; the 101st push throws.
            this.values = new double[100];
        }

        internal virtual void reset()
        {
            // Only depth is reset; old values stay in the array.
            this.depth = 0;
        }

        internal virtual void OffsetSizes(double d)
        {
            if (this.depth < 0 || this.depth >= this.values.Length)
                throw new java.lang.IllegalStateException("operand stack overflow");
            this.values[this.depth++] = d;
        }

        internal virtual int GetDepth()
        {
            return this.depth;
        }

        public virtual double Pop()
        {
            if (this.depth <= 0 || this.depth > this.values.Length)
                throw new java.lang.IllegalStateException("operand stack underflow");
            return this.values[--this.depth];
        }

        /// <summary>
        /// Depth never goes negative: dropping 5 from a depth of 3 gives 0.
        /// </summary>
        public virtual void Drop(int i)
        {
            this.depth -= i;
            if (this.depth >= 0) return;
            this.depth = 0;
        }

        /// <summary>
        /// i counts from the bottom (0 is the first value pushed) and is not checked against depth,
        /// so it can return values left from before a reset.
        /// </summary>
        public virtual double Get(int i)
        {
            return this.values[i];
        }

        public virtual double Peek()
        {
            if (this.depth <= 0 || this.depth > this.values.Length)
                throw new java.lang.IllegalStateException("operand stack underflow");
            return this.values[this.depth - 1];
        }
    }
}
