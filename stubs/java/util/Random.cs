// Stand-in for java.util.Random (Java's 48-bit linear congruential generator, same sequences as the JDK).
namespace java.util
{
    public partial class Random : java.lang.Object, java.io.Serializable.__Interface
    {
        const long Multiplier = 0x5DEECE66DL, Addend = 0xBL, Mask = (1L << 48) - 1;
        static long uniquifier = 8682522807148012L;
        long seed;
        double nextNextGaussian; bool haveNextNextGaussian;

        public Random() : this(NextUniquifier() ^ global::System.Diagnostics.Stopwatch.GetTimestamp()) { }
        public Random(long seed) => setSeed(seed);
        static long NextUniquifier() { lock (typeof(Random)) return uniquifier *= 1181783497276652981L; }

        public virtual void setSeed(long seed) { lock (this) { this.seed = (seed ^ Multiplier) & Mask; haveNextNextGaussian = false; } }
        protected virtual int next(int bits)
        {
            lock (this)
            {
                seed = (seed * Multiplier + Addend) & Mask;
                return (int)((ulong)seed >> (48 - bits));
            }
        }
        public virtual void nextBytes(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length;)
                for (int rnd = nextInt(), n = global::System.Math.Min(bytes.Length - i, 4); n-- > 0; rnd >>= 8) bytes[i++] = (byte)rnd;
        }
        public virtual int nextInt() => next(32);
        public virtual int nextInt(int bound)
        {
            if (bound <= 0) throw new java.lang.IllegalArgumentException("bound must be positive");
            int r = next(31), m = bound - 1;
            if ((bound & m) == 0) return (int)((bound * (long)r) >> 31);
            for (int u = r; u - (r = u % bound) + m < 0; u = next(31)) { }
            return r;
        }
        /// <summary>
        /// Ranges come from origin + nextInt(n), or from redrawing nextInt() when n overflows. The
        /// JDK's nextInt(origin, bound) draws a full nextInt() and maps it differently, so the same
        /// seed can give different results here.
        /// </summary>
        public virtual int nextInt(int origin, int bound)
        {
            if (origin >= bound) throw new java.lang.IllegalArgumentException("bound must be greater than origin");
            int n = bound - origin;
            if (n > 0) return origin + nextInt(n);
            int r;
            do r = nextInt(); while (r < origin || r >= bound);
            return r;
        }
        public virtual long nextLong() => ((long)next(32) << 32) + next(32);
        public virtual bool nextBoolean() => next(1) != 0;
        public virtual float nextFloat() => next(24) / (float)(1 << 24);
        public virtual double nextDouble() => (((long)next(26) << 27) + next(27)) * (1.0 / (1L << 53));
        public virtual double nextGaussian()
        {
            lock (this)
            {
                if (haveNextNextGaussian) { haveNextNextGaussian = false; return nextNextGaussian; }
                double v1, v2, s;
                do
                {
                    v1 = 2 * nextDouble() - 1;
                    v2 = 2 * nextDouble() - 1;
                    s = v1 * v1 + v2 * v2;
                } while (s >= 1 || s == 0);
                double multiplier = global::System.Math.Sqrt(-2 * global::System.Math.Log(s) / s);
                nextNextGaussian = v2 * multiplier;
                haveNextNextGaussian = true;
                return v1 * multiplier;
            }
        }
    }
}
