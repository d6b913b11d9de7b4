// Stand-in for java.util.stream (Stream, IntStream, LongStream, DoubleStream, Collector(s), StreamSupport) over .NET sequences.
using java.util.function;
using Sys = global::System;
using SCG = global::System.Collections.Generic;
using System.Linq;

namespace java.util.stream
{
    public partial interface BaseStream : java.lang.AutoCloseable
    {
        Iterator iterator();
        bool isParallel();
        BaseStream sequential();
        BaseStream parallel();
        BaseStream unordered();
    }

    public partial interface Stream : BaseStream
    {
        Stream filter(Predicate p);
        Stream map(Function f);
        IntStream mapToInt(ToIntFunction f);
        LongStream mapToLong(ToLongFunction f);
        DoubleStream mapToDouble(ToDoubleFunction f);
        Stream flatMap(Function f);
        Stream distinct();
        Stream sorted();
        Stream sorted(Comparator c);
        Stream peek(Consumer c);
        Stream limit(long n);
        Stream skip(long n);
        void forEach(Consumer c);
        void forEachOrdered(Consumer c);
        object[] toArray();
        object[] toArray(IntFunction generator);
        object reduce(object identity, BinaryOperator op);
        Optional reduce(BinaryOperator op);
        object collect(Collector c);
        Optional min(Comparator c);
        Optional max(Comparator c);
        long count();
        bool anyMatch(Predicate p);
        bool allMatch(Predicate p);
        bool noneMatch(Predicate p);
        Optional findFirst();
        Optional findAny();

        public static class __Methods
        {
            public static Stream of(params object[] values) => new SeqStream(values);
            public static Stream empty() => new SeqStream(Sys.Array.Empty<object>());
            public static Stream concat(Stream a, Stream b) => new SeqStream(JU.Seq(a.iterator()).Concat(JU.Seq(b.iterator())));
        }
    }

    public partial interface IntStream : BaseStream
    {
        int sum();
        long count();
        int[] toArray();
        IntStream filter(IntPredicate p);
        Stream boxed();
        OptionalInt max();
        OptionalInt min();
    }
    public partial interface LongStream : BaseStream { long sum(); long count(); long[] toArray(); Stream boxed(); }
    public partial interface DoubleStream : BaseStream { double sum(); long count(); double[] toArray(); Stream boxed(); }

    public partial interface Collector
    {
        Supplier supplier();
        BiConsumer accumulator();
        BinaryOperator combiner();
        Function finisher();
    }

    /// <summary>
    /// Unlike a Java stream, which throws IllegalStateException when a second terminal operation is
    /// run on it, this stub enumerates the wrapped sequence again on every terminal call, so
    /// reusing a stream works without error.
    /// </summary>
    internal sealed class SeqStream : java.lang.Object, Stream
    {
        readonly SCG.IEnumerable<object> seq;
        internal SeqStream(SCG.IEnumerable<object> seq) => this.seq = seq;
        public Iterator iterator() => new Collections.SeqIterator(seq.GetEnumerator());
        public bool isParallel() => false;
        public BaseStream sequential() => this;
        /// <summary>
        /// Returns the same sequential stream, and isParallel stays false, whereas Java switches
        /// the stream to parallel execution.
        /// </summary>
        public BaseStream parallel() => this;
        public BaseStream unordered() => this;
        public void close() { }
        void Sys.IDisposable.Dispose() { }
        public Stream filter(Predicate p) => new SeqStream(seq.Where(p.test));
        public Stream map(Function f) => new SeqStream(seq.Select(f.apply));
        public IntStream mapToInt(ToIntFunction f) => new IntSeq(seq.Select(f.applyAsInt));
        public LongStream mapToLong(ToLongFunction f) => new LongSeq(seq.Select(f.applyAsLong));
        public DoubleStream mapToDouble(ToDoubleFunction f) => new DoubleSeq(seq.Select(f.applyAsDouble));
        /// <summary>
        /// Each inner stream is read through its iterator and never closed, whereas Java closes
        /// every inner stream once its elements have been passed on.
        /// </summary>
        public Stream flatMap(Function f) => new SeqStream(seq.SelectMany(o => { var s = (Stream)f.apply(o); return s == null ? Enumerable.Empty<object>() : JU.Seq(s.iterator()); }));
        public Stream distinct() => new SeqStream(seq.Distinct(JU.EqComparer.Instance));
        public Stream sorted() => sorted(null);
        public Stream sorted(Comparator c) => new SeqStream(Sorted(c));
        SCG.IEnumerable<object> Sorted(Comparator c) { object[] a = seq.ToArray(); Arrays.sort(a, c); return a; }
        public Stream peek(Consumer c) => new SeqStream(seq.Select(o => { c.accept(o); return o; }));
        /// <summary>
        /// A negative n gives an empty stream here through Take, and skip with a negative n skips
        /// nothing, whereas Java's limit and skip throw IllegalArgumentException.
        /// </summary>
        public Stream limit(long n) => new SeqStream(seq.Take((int)Sys.Math.Min(n, int.MaxValue)));
        public Stream skip(long n) => new SeqStream(seq.Skip((int)Sys.Math.Min(n, int.MaxValue)));
        public void forEach(Consumer c) { foreach (var o in seq) c.accept(o); }
        public void forEachOrdered(Consumer c) => forEach(c);
        public object[] toArray() => seq.ToArray();
        public object[] toArray(IntFunction generator)
        {
            object[] src = seq.ToArray();
            var dst = (object[])generator.apply(src.Length);
            Sys.Array.Copy(src, dst, src.Length);
            return dst;
        }
        public object reduce(object identity, BinaryOperator op) { object r = identity; foreach (var o in seq) r = op.apply(r, o); return r; }
        public Optional reduce(BinaryOperator op)
        {
            bool any = false; object r = null;
            foreach (var o in seq) { r = any ? op.apply(r, o) : o; any = true; }
            return any ? Optional.of(r) : Optional.empty();
        }
        public object collect(Collector c)
        {
            object acc = c.supplier().get();
            var add = c.accumulator();
            foreach (var o in seq) add.accept(acc, o);
            var fin = c.finisher();
            return fin == null ? acc : fin.apply(acc);
        }
        public Optional min(Comparator c) => reduce(new Fn.BF((a, b) => c.compare(a, b) <= 0 ? a : b));
        public Optional max(Comparator c) => reduce(new Fn.BF((a, b) => c.compare(a, b) >= 0 ? a : b));
        public long count() => seq.LongCount();
        public bool anyMatch(Predicate p) => seq.Any(p.test);
        public bool allMatch(Predicate p) => seq.All(p.test);
        public bool noneMatch(Predicate p) => !seq.Any(p.test);
        public Optional findFirst() { foreach (var o in seq) return Optional.of(o); return Optional.empty(); }
        public Optional findAny() => findFirst();
    }

    internal sealed class IntSeq : java.lang.Object, IntStream
    {
        readonly SCG.IEnumerable<int> seq;
        internal IntSeq(SCG.IEnumerable<int> seq) => this.seq = seq;
        public Iterator iterator() => boxed().iterator();
        public bool isParallel() => false;
        public BaseStream sequential() => this;
        public BaseStream parallel() => this;
        public BaseStream unordered() => this;
        public void close() { }
        void Sys.IDisposable.Dispose() { }
        public int sum() { int s = 0; foreach (int i in seq) s += i; return s; }
        public long count() => seq.LongCount();
        public int[] toArray() => seq.ToArray();
        public IntStream filter(IntPredicate p) => new IntSeq(seq.Where(p.test));
        public Stream boxed() => new SeqStream(seq.Select(i => (object)java.lang.Integer.valueOf(i)));
        public OptionalInt max() => seq.Any() ? OptionalInt.of(seq.Max()) : OptionalInt.empty();
        public OptionalInt min() => seq.Any() ? OptionalInt.of(seq.Min()) : OptionalInt.empty();
    }
    internal sealed class LongSeq : java.lang.Object, LongStream
    {
        readonly SCG.IEnumerable<long> seq;
        internal LongSeq(SCG.IEnumerable<long> seq) => this.seq = seq;
        public Iterator iterator() => boxed().iterator();
        public bool isParallel() => false;
        public BaseStream sequential() => this;
        public BaseStream parallel() => this;
        public BaseStream unordered() => this;
        public void close() { }
        void Sys.IDisposable.Dispose() { }
        public long sum() { long s = 0; foreach (long i in seq) s += i; return s; }
        public long count() => seq.LongCount();
        public long[] toArray() => seq.ToArray();
        public Stream boxed() => new SeqStream(seq.Select(i => (object)java.lang.Long.valueOf(i)));
    }
    internal sealed class DoubleSeq : java.lang.Object, DoubleStream
    {
        readonly SCG.IEnumerable<double> seq;
        internal DoubleSeq(SCG.IEnumerable<double> seq) => this.seq = seq;
        public Iterator iterator() => boxed().iterator();
        public bool isParallel() => false;
        public BaseStream sequential() => this;
        public BaseStream parallel() => this;
        public BaseStream unordered() => this;
        public void close() { }
        void Sys.IDisposable.Dispose() { }
        public double sum() { double s = 0; foreach (double i in seq) s += i; return s; }
        public long count() => seq.LongCount();
        public double[] toArray() => seq.ToArray();
        public Stream boxed() => new SeqStream(seq.Select(i => (object)java.lang.Double.valueOf(i)));
    }

    public static partial class StreamSupport
    {
        /// <summary>
        /// The parallel flag is ignored and the result is always sequential, unlike Java, which
        /// returns a parallel stream when the flag is true.
        /// </summary>
        public static Stream stream(Spliterator spliterator, bool parallel) => new SeqStream(Spliterators.Seq(spliterator));
        internal static Stream Of(SCG.IEnumerable<object> seq) => new SeqStream(seq);
    }

    public sealed partial class Collectors
    {
        sealed class C : java.lang.Object, Collector
        {
            readonly Supplier s; readonly BiConsumer a; readonly Function f;
            internal C(Supplier s, BiConsumer a, Function f) { this.s = s; this.a = a; this.f = f; }
            public Supplier supplier() => s;
            public BiConsumer accumulator() => a;
            /// <summary>
            /// Gives null, whereas the collectors that Java's Collectors builds always carry a
            /// combiner.
            /// </summary>
            public BinaryOperator combiner() => null;
            public Function finisher() => f;
        }
        public static Collector toList() => new C(new Fn.S(() => new ArrayList()), new Fn.BC((l, o) => ((List)l).add(o)), null);
        public static Collector toSet() => new C(new Fn.S(() => new HashSet()), new Fn.BC((l, o) => ((Set)l).add(o)), null);
        public static Collector toCollection(Supplier factory) => new C(factory, new Fn.BC((l, o) => ((Collection)l).add(o)), null);
        public static Collector joining() => joining("", "", "");
        public static Collector joining(java.lang.CharSequence delimiter) => joining(delimiter, "", "");
        public static Collector joining(java.lang.CharSequence delimiter, java.lang.CharSequence prefix, java.lang.CharSequence suffix) =>
            new C(new Fn.S(() => new ArrayList()), new Fn.BC((l, o) => ((List)l).add(JU.Str(o))),
                new Fn.F(l => prefix.toString() + string.Join(delimiter.toString(), JU.Seq((List)l)) + suffix.toString()));
        public static Collector toMap(Function key, Function value) =>
            new C(new Fn.S(() => new HashMap()), new Fn.BC((m, o) =>
            {
                var map = (Map)m; object k = key.apply(o), v = value.apply(o);
                if (v == null) throw new java.lang.NullPointerException();
                if (map.containsKey(k)) throw new java.lang.IllegalStateException("Duplicate key " + JU.Str(k));
                map.put(k, v);
            }), null);
        public static Collector toMap(Function key, Function value, BinaryOperator merge) => toMap(key, value, merge, new Fn.S(() => new HashMap()));
        public static Collector toMap(Function key, Function value, BinaryOperator merge, Supplier factory) =>
            new C(factory, new Fn.BC((m, o) => ((Map)m).merge(key.apply(o), value.apply(o), merge)), null);
        public static Collector groupingBy(Function classifier) =>
            new C(new Fn.S(() => new HashMap()), new Fn.BC((m, o) => ((List)((Map)m).computeIfAbsent(classifier.apply(o), new Fn.F(_ => new ArrayList()))).add(o)), null);
        public static Collector counting() => new C(new Fn.S(() => new long[1]), new Fn.BC((a, o) => ((long[])a)[0]++), new Fn.F(a => java.lang.Long.valueOf(((long[])a)[0])));
    }
}

namespace java.util
{
    public sealed partial class Optional : java.lang.Object
    {
        static readonly Optional EMPTY = new Optional(null);
        readonly object value;
        Optional(object v) => value = v;
        public static Optional empty() => EMPTY;
        public static Optional of(object v) => new Optional(v ?? throw new java.lang.NullPointerException());
        public static Optional ofNullable(object v) => v == null ? EMPTY : new Optional(v);
        public object get() => value ?? throw new NoSuchElementException("No value present");
        public bool isPresent() => value != null;
        public bool isEmpty() => value == null;
        public void ifPresent(Consumer c) { if (value != null) c.accept(value); }
        public Optional filter(Predicate p) => value == null || p.test(value) ? this : EMPTY;
        public Optional map(Function f) => value == null ? EMPTY : ofNullable(f.apply(value));
        /// <summary>
        /// A mapper that returns null makes this return null, whereas Java's Optional.flatMap
        /// throws NullPointerException.
        /// </summary>
        public Optional flatMap(Function f) => value == null ? EMPTY : (Optional)f.apply(value);
        public object orElse(object other) => value ?? other;
        public object orElseGet(Supplier s) => value ?? s.get();
        public object orElseThrow() => get();
        public object orElseThrow(Supplier s) => value ?? throw (Sys.Exception)s.get();
        public override bool equals(object o) => o is Optional p && JU.Eq(value, p.value);
        public override int hashCode() => JU.Hash(value);
        public override string toString() => value == null ? "Optional.empty" : "Optional[" + JU.Str(value) + "]";
    }

    public sealed partial class OptionalInt : java.lang.Object
    {
        readonly bool present; readonly int value;
        OptionalInt(bool p, int v) { present = p; value = v; }
        public static OptionalInt empty() => new OptionalInt(false, 0);
        public static OptionalInt of(int v) => new OptionalInt(true, v);
        public bool isPresent() => present;
        public int getAsInt() => present ? value : throw new NoSuchElementException("No value present");
        public int orElse(int other) => present ? value : other;
    }

    public partial interface Spliterator
    {
        bool tryAdvance(Consumer action);
        Spliterator trySplit();
        long estimateSize();
        int characteristics();
    }

    public static partial class Spliterators
    {
        sealed class ItSpliterator : java.lang.Object, Spliterator
        {
            internal readonly Iterator it; readonly long size; readonly int ch;
            internal ItSpliterator(Iterator it, long size, int ch) { this.it = it; this.size = size; this.ch = ch; }
            public bool tryAdvance(Consumer action) { if (!it.hasNext()) return false; action.accept(it.next()); return true; }
            public Spliterator trySplit() => null;
            public long estimateSize() => size;
            /// <summary>
            /// Returns the flags exactly as given, whereas Java's sized iterator spliterators add
            /// SIZED and SUBSIZED and spliteratorUnknownSize clears them.
            /// </summary>
            public int characteristics() => ch;
        }
        public static Spliterator spliteratorUnknownSize(Iterator iterator, int characteristics) => new ItSpliterator(iterator, long.MaxValue, characteristics);
        public static Spliterator spliterator(Iterator iterator, long size, int characteristics) => new ItSpliterator(iterator, size, characteristics);
        public static Spliterator spliterator(Collection c, int characteristics) => new ItSpliterator(c.iterator(), c.size(), characteristics);
        internal static SCG.IEnumerable<object> Seq(Spliterator s)
        {
            if (s is ItSpliterator i) return JU.Seq(i.it);
            return Drain(s);
        }
        static SCG.IEnumerable<object> Drain(Spliterator s)
        {
            var buf = new SCG.List<object>();
            var c = new Fn.C(buf.Add);
            while (true)
            {
                buf.Clear();
                if (!s.tryAdvance(c)) break;
                foreach (var o in buf.ToArray()) yield return o;
            }
        }
    }
}
