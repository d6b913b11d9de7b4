/*
 * Counts events over a sliding time window by keeping per-slice totals in a fixed array of buckets
 * that shifts as time passes. increment and getCount both first call advance with the current
 * clock. Under a lock, advance moves each completed slice of the atomic live count into the bucket
 * array and drops the oldest slice from the running total. getCount then adds the live count to
 * that total and subtracts the estimated share of the oldest bucket that has already slid out of
 * the window.
 */
namespace cytanor.shared.utils
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class FrequencyCounter : java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private long intervalMillis;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private int[] buckets;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private java.util.concurrent.atomic.AtomicInteger currentCount;
        /// <summary>
        /// Kept so that now - windowStart - intervalMillis is the time spent in the current,
        /// still-open slice.
        /// </summary>
        private long windowStart;
        /// <summary>
        /// Running sum of all buckets, updated on each shift instead of re-summing the array.
        /// </summary>
        private int total;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            130,
            66,
            233,
            38,
            236,
            91,
            110,
            107,
            159,
            7,
            109,
            115
        })]
        public FrequencyCounter(long interval, java.util.concurrent.TimeUnit unit, int precision)
        {
            this.currentCount = new java.util.concurrent.atomic.AtomicInteger();
            this.intervalMillis = unit.toMillis(interval);
            // Rejects zero or negative results, including intervals that truncate to zero
            // milliseconds after conversion.
            if (this.intervalMillis <= 0L)
            {
                throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Interval mus be a positive value:").append(interval).toString());
            }
            this.buckets = new int[precision];
            // Starting one full interval back makes the open slice begin now, with zero time
            // elapsed in it.
            this.windowStart = FrequencyCounter.currentTime() - this.intervalMillis;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(114)]
        private static long currentTime() => java.lang.System.currentTimeMillis();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            120,
            98,
            127,
            14,
            110,
            122,
            118,
            110,
            139,
            111,
            140,
            107,
            120,
            117,
            106,
            111,
            102,
            151
        })]
        private void advance(long now)
        {
            // Time spent in the open slice; this fast path returns without locking until that time
            // exceeds one slice width.
            long elapsed = now - this.windowStart - this.intervalMillis;
            long bucketWidth = this.intervalMillis / this.buckets.Length;
            if (elapsed <= bucketWidth)
                return;
            // Locking on the bucket array serializes shifts, and the loop re-reads windowStart, so
            // a thread that waited here finds the work already done and exits.
            lock (this.buckets)
            {
                long step = this.intervalMillis / this.buckets.Length;
                // Example: an interval of 1000 and 16 buckets give a step of 62; with 130 ms in
                // the open slice the loop shifts twice (130, then 68) and stops at 6. Only the
                // first pass collects the live count; later passes take whatever arrived
                // meanwhile, normally zero.
                while (now - this.windowStart - this.intervalMillis > step)
                {
                    int andSet = this.currentCount.getAndSet(0);
                    // When both the total and the live count are zero every bucket is empty, so
                    // the window jumps straight to now instead of shifting step by step through an
                    // idle stretch.
                    if ((this.total | andSet) == 0)
                    {
                        this.windowStart = now - this.intervalMillis;
                        break;
                    }
                    int last = this.buckets.Length - 1;
                    // Adds the newest slice and removes the oldest before the array shift
                    // overwrites buckets[0].
                    this.total += andSet - this.buckets[0];
                    // Moves slots 1 through last down by one, dropping the oldest slot.
                    global::IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_4(this.buckets, 1, this.buckets, 0, last);
                    this.buckets[last] = andSet;
                    this.windowStart += step;
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            133,
            98,
            109
        })]
        public FrequencyCounter(long interval, java.util.concurrent.TimeUnit unit)
          : this(interval, unit, 16)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            127,
            98,
            108,
            109
        })]
        public virtual void increment()
        {
            long now = FrequencyCounter.currentTime();
            this.advance(now);
            this.currentCount.incrementAndGet();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            125,
            162,
            103,
            104,
            241,
            69,
            118,
            114
        })]
        public virtual int getCount()
        {
            long now = FrequencyCounter.currentTime();
            this.advance(now);
            long num1 = now - this.windowStart - this.intervalMillis;
            // Fraction of the open slice already elapsed, normally between 0 and 1; the
            // multiplication is done in long before the division as double.
            double num2 = num1 * this.buckets.Length / (double)this.intervalMillis;
            // Treats the oldest bucket's events as evenly spread and removes the share that has
            // aged out. Example: with 1000 ms, 16 buckets and 31 ms elapsed the fraction is 0.496,
            // so an oldest count of 10 removes 4 after truncation.
            int num3 = global::IKVM.Runtime.ByteCodeHelper.d2i(this.buckets[0] * num2);
            // Reads total without taking the lock and combines it with the live count.
            return this.total + this.currentCount.get() - num3;
        }
    }
}
