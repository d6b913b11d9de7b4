// Stand-in for java.util.concurrent.atomic (AtomicInteger, AtomicLong, AtomicBoolean, AtomicReference) over System.Threading.Interlocked.
using java.util.function;
using ST = global::System.Threading;

namespace java.util.concurrent.atomic
{
    public partial class AtomicInteger : java.lang.Number
    {
        int value;
        public AtomicInteger() { }
        protected AtomicInteger(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public AtomicInteger(int initialValue) { value = initialValue; }
        public int get() => ST.Volatile.Read(ref value);
        public void set(int v) => ST.Volatile.Write(ref value, v);
        /// <summary>
        /// lazySet does a full volatile write here, which is stronger ordering than Java's lazySet
        /// guarantees.
        /// </summary>
        public void lazySet(int v) => set(v);
        public int getAndSet(int v) => ST.Interlocked.Exchange(ref value, v);
        public bool compareAndSet(int expect, int update) => ST.Interlocked.CompareExchange(ref value, update, expect) == expect;
        /// <summary>
        /// weakCompareAndSet is a plain compareAndSet here, so it never fails spuriously, which
        /// Java allows its version to do.
        /// </summary>
        public bool weakCompareAndSet(int expect, int update) => compareAndSet(expect, update);
        public int getAndIncrement() => ST.Interlocked.Increment(ref value) - 1;
        public int getAndDecrement() => ST.Interlocked.Decrement(ref value) + 1;
        public int getAndAdd(int delta) => ST.Interlocked.Add(ref value, delta) - delta;
        public int incrementAndGet() => ST.Interlocked.Increment(ref value);
        public int decrementAndGet() => ST.Interlocked.Decrement(ref value);
        public int addAndGet(int delta) => ST.Interlocked.Add(ref value, delta);
        public int getAndUpdate(IntUnaryOperator f) { int p, n; do { p = get(); n = f.applyAsInt(p); } while (!compareAndSet(p, n)); return p; }
        public int updateAndGet(IntUnaryOperator f) { int p, n; do { p = get(); n = f.applyAsInt(p); } while (!compareAndSet(p, n)); return n; }
        public int getAndAccumulate(int x, IntBinaryOperator f) { int p, n; do { p = get(); n = f.applyAsInt(p, x); } while (!compareAndSet(p, n)); return p; }
        public int accumulateAndGet(int x, IntBinaryOperator f) { int p, n; do { p = get(); n = f.applyAsInt(p, x); } while (!compareAndSet(p, n)); return n; }
        public override int intValue() => get();
        public override long longValue() => get();
        public override float floatValue() => get();
        public override double doubleValue() => get();
        public override string toString() => java.lang.Integer.toString(get());
    }

    public partial class AtomicLong : java.lang.Number
    {
        long value;
        public AtomicLong() { }
        protected AtomicLong(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public AtomicLong(long initialValue) { value = initialValue; }
        public long get() => ST.Interlocked.Read(ref value);
        public void set(long v) => ST.Interlocked.Exchange(ref value, v);
        public void lazySet(long v) => set(v);
        public long getAndSet(long v) => ST.Interlocked.Exchange(ref value, v);
        public bool compareAndSet(long expect, long update) => ST.Interlocked.CompareExchange(ref value, update, expect) == expect;
        public long getAndIncrement() => ST.Interlocked.Increment(ref value) - 1;
        public long getAndDecrement() => ST.Interlocked.Decrement(ref value) + 1;
        public long getAndAdd(long delta) => ST.Interlocked.Add(ref value, delta) - delta;
        public long incrementAndGet() => ST.Interlocked.Increment(ref value);
        public long decrementAndGet() => ST.Interlocked.Decrement(ref value);
        public long addAndGet(long delta) => ST.Interlocked.Add(ref value, delta);
        public override int intValue() => (int)get();
        public override long longValue() => get();
        public override float floatValue() => get();
        public override double doubleValue() => get();
        public override string toString() => java.lang.Long.toString(get());
    }

    public partial class AtomicBoolean : java.lang.Object, java.io.Serializable.__Interface
    {
        int value;
        public AtomicBoolean() { }
        protected AtomicBoolean(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public AtomicBoolean(bool initialValue) { value = initialValue ? 1 : 0; }
        public bool get() => ST.Volatile.Read(ref value) != 0;
        public void set(bool v) => ST.Volatile.Write(ref value, v ? 1 : 0);
        public void lazySet(bool v) => set(v);
        public bool getAndSet(bool v) => ST.Interlocked.Exchange(ref value, v ? 1 : 0) != 0;
        public bool compareAndSet(bool expect, bool update) => ST.Interlocked.CompareExchange(ref value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);
        public bool weakCompareAndSet(bool expect, bool update) => compareAndSet(expect, update);
        public override string toString() => get() ? "true" : "false";
    }

    public partial class AtomicReference : java.lang.Object, java.io.Serializable.__Interface
    {
        object value;
        public AtomicReference() { }
        protected AtomicReference(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public AtomicReference(object initialValue) { value = initialValue; }
        public object get() => ST.Volatile.Read(ref value);
        public void set(object v) => ST.Volatile.Write(ref value, v);
        public void lazySet(object v) => set(v);
        public object getAndSet(object v) => ST.Interlocked.Exchange(ref value, v);
        public bool compareAndSet(object expect, object update) => ReferenceEquals(ST.Interlocked.CompareExchange(ref value, update, expect), expect);
        public bool weakCompareAndSet(object expect, object update) => compareAndSet(expect, update);
        public object getAndUpdate(UnaryOperator f) { object p, n; do { p = get(); n = f.apply(p); } while (!compareAndSet(p, n)); return p; }
        public object updateAndGet(UnaryOperator f) { object p, n; do { p = get(); n = f.apply(p); } while (!compareAndSet(p, n)); return n; }
        public object getAndAccumulate(object x, BinaryOperator f) { object p, n; do { p = get(); n = f.apply(p, x); } while (!compareAndSet(p, n)); return p; }
        public object accumulateAndGet(object x, BinaryOperator f) { object p, n; do { p = get(); n = f.apply(p, x); } while (!compareAndSet(p, n)); return n; }
        public override string toString() => java.lang.String.valueOf(get());
    }
}
