// Stand-in for the java.util.function interfaces (default methods as interface members plus their __DefaultMethods helpers).
using Sys = global::System;

namespace java.util.function
{
    public partial interface Function
    {
        object apply(object t);
        Function compose(Function before) => __DefaultMethods.compose(this, before);
        Function andThen(Function after) => __DefaultMethods.andThen(this, after);
        static Function identity() => __Methods.identity();
        public static Function __n371e0bbe69d3da72c8a9571a(Function self, Function after) => __DefaultMethods.andThen(self, after);
        public static Function __n67dba47f1395bfb0dcac5b18(Function self, Function before) => __DefaultMethods.compose(self, before);

        public static class __DefaultMethods
        {
            /// <summary>
            /// Neither before (compose) nor after (andThen) is checked for null here; Java throws
            /// NullPointerException at once, while these fail only when the composed function is
            /// applied.
            /// </summary>
            public static Function compose(Function self, Function before) => new Fn.F(v => self.apply(before.apply(v)));
            public static Function andThen(Function self, Function after) => new Fn.F(v => after.apply(self.apply(v)));
        }
        public static class __Methods
        {
            public static Function identity() => new Fn.F(v => v);
        }
    }

    public partial interface UnaryOperator : Function
    {
        public static new class __Methods
        {
            public static UnaryOperator identity() => new Fn.U(v => v);
        }
    }

    public partial interface BiFunction
    {
        object apply(object t, object u);
        BiFunction andThen(Function after) => __DefaultMethods.andThen(this, after);

        public static class __DefaultMethods
        {
            /// <summary>
            /// A null after is accepted here and fails only when the result is applied; Java throws
            /// NullPointerException at once.
            /// </summary>
            public static BiFunction andThen(BiFunction self, Function after) => new Fn.BF((t, u) => after.apply(self.apply(t, u)));
        }
    }

    public partial interface BinaryOperator : BiFunction { }

    public partial interface BiConsumer
    {
        void accept(object t, object u);
        BiConsumer andThen(BiConsumer after) => __DefaultMethods.andThen(this, after);
        public static BiConsumer __n371e0bbe69d3da72c8a9571a(BiConsumer self, BiConsumer after) => __DefaultMethods.andThen(self, after);

        public static class __DefaultMethods
        {
            /// <summary>
            /// A null after is accepted here and fails only on accept; Java throws
            /// NullPointerException at once.
            /// </summary>
            public static BiConsumer andThen(BiConsumer self, BiConsumer after) => new Fn.BC((t, u) => { self.accept(t, u); after.accept(t, u); });
        }
    }

    public partial interface Predicate
    {
        bool test(object t);
        Predicate and(Predicate other) => __DefaultMethods.and(this, other);
        Predicate negate() => __DefaultMethods.negate(this);
        Predicate or(Predicate other) => __DefaultMethods.or(this, other);
        public static Predicate __n25bf7eae7cd432260432898c(Predicate self, Predicate other) => __DefaultMethods.and(self, other);
        public static Predicate __n5ac97d0c1e6e613eb5ff74ff(Predicate self, Predicate other) => __DefaultMethods.or(self, other);
        public static Predicate __nb80c15481f5b7b3aabb3d495(Predicate self) => __DefaultMethods.negate(self);

        public static class __DefaultMethods
        {
            /// <summary>
            /// A null other is accepted by and and or here and fails only when tested; Java throws
            /// NullPointerException at once.
            /// </summary>
            public static Predicate and(Predicate self, Predicate other) => new Fn.P(t => self.test(t) && other.test(t));
            public static Predicate negate(Predicate self) => new Fn.P(t => !self.test(t));
            public static Predicate or(Predicate self, Predicate other) => new Fn.P(t => self.test(t) || other.test(t));
        }
        public static class __Methods
        {
            public static Predicate isEqual(object target) => new Fn.P(t => java.util.Objects.equals(target, t));
        }
    }

    public partial interface BiPredicate
    {
        bool test(object t, object u);
        BiPredicate and(BiPredicate other) => __DefaultMethods.and(this, other);
        BiPredicate negate() => __DefaultMethods.negate(this);
        BiPredicate or(BiPredicate other) => __DefaultMethods.or(this, other);

        public static class __DefaultMethods
        {
            /// <summary>
            /// A null other is accepted by and and or here and fails only when tested; Java throws
            /// NullPointerException at once.
            /// </summary>
            public static BiPredicate and(BiPredicate self, BiPredicate other) => new Fn.BP((t, u) => self.test(t, u) && other.test(t, u));
            public static BiPredicate negate(BiPredicate self) => new Fn.BP((t, u) => !self.test(t, u));
            public static BiPredicate or(BiPredicate self, BiPredicate other) => new Fn.BP((t, u) => self.test(t, u) || other.test(t, u));
        }
    }

    public partial interface IntPredicate
    {
        bool test(int value);
        IntPredicate and(IntPredicate other) => __DefaultMethods.and(this, other);
        IntPredicate negate() => __DefaultMethods.negate(this);
        IntPredicate or(IntPredicate other) => __DefaultMethods.or(this, other);

        public static class __DefaultMethods
        {
            /// <summary>
            /// A null other is accepted by and and or here and fails only when tested; Java throws
            /// NullPointerException at once.
            /// </summary>
            public static IntPredicate and(IntPredicate self, IntPredicate other) => new Fn.IP(t => self.test(t) && other.test(t));
            public static IntPredicate negate(IntPredicate self) => new Fn.IP(t => !self.test(t));
            public static IntPredicate or(IntPredicate self, IntPredicate other) => new Fn.IP(t => self.test(t) || other.test(t));
        }
    }

    public partial interface Supplier { object get(); }
    public partial interface BooleanSupplier { bool getAsBoolean(); }
    public partial interface IntSupplier { int getAsInt(); }
    public partial interface LongSupplier { long getAsLong(); }
    public partial interface IntFunction { object apply(int value); }
    public partial interface ToIntFunction { int applyAsInt(object value); }
    public partial interface ToLongFunction { long applyAsLong(object value); }
    public partial interface ToDoubleFunction { double applyAsDouble(object value); }
    public partial interface IntConsumer { void accept(int value); }
    public partial interface IntUnaryOperator { int applyAsInt(int operand); }
    public partial interface IntBinaryOperator { int applyAsInt(int left, int right); }

    // .NET delegates wrapped as the Java functional interfaces, for the stand-in's own use.
    public static class Fn
    {
        public sealed class F : java.lang.Object, Function { readonly Sys.Func<object, object> f; public F(Sys.Func<object, object> f) => this.f = f; public object apply(object t) => f(t); }
        public sealed class U : java.lang.Object, UnaryOperator { readonly Sys.Func<object, object> f; public U(Sys.Func<object, object> f) => this.f = f; public object apply(object t) => f(t); }
        public sealed class BF : java.lang.Object, BiFunction, BinaryOperator { readonly Sys.Func<object, object, object> f; public BF(Sys.Func<object, object, object> f) => this.f = f; public object apply(object t, object u) => f(t, u); }
        public sealed class C : java.lang.Object, Consumer { readonly Sys.Action<object> f; public C(Sys.Action<object> f) => this.f = f; public void accept(object t) => f(t); }
        public sealed class BC : java.lang.Object, BiConsumer { readonly Sys.Action<object, object> f; public BC(Sys.Action<object, object> f) => this.f = f; public void accept(object t, object u) => f(t, u); }
        public sealed class P : java.lang.Object, Predicate { readonly Sys.Func<object, bool> f; public P(Sys.Func<object, bool> f) => this.f = f; public bool test(object t) => f(t); }
        public sealed class BP : java.lang.Object, BiPredicate { readonly Sys.Func<object, object, bool> f; public BP(Sys.Func<object, object, bool> f) => this.f = f; public bool test(object t, object u) => f(t, u); }
        public sealed class IP : java.lang.Object, IntPredicate { readonly Sys.Func<int, bool> f; public IP(Sys.Func<int, bool> f) => this.f = f; public bool test(int t) => f(t); }
        public sealed class S : java.lang.Object, Supplier { readonly Sys.Func<object> f; public S(Sys.Func<object> f) => this.f = f; public object get() => f(); }
        public sealed class Cmp : java.lang.Object, java.util.Comparator { readonly Sys.Func<object, object, int> f; public Cmp(Sys.Func<object, object, int> f) => this.f = f; public int compare(object a, object b) => f(a, b); }
        public sealed class R : java.lang.Object, java.lang.Runnable { readonly Sys.Action f; public R(Sys.Action f) => this.f = f; public void run() => f(); }
    }
}
