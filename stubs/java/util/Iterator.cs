// Stand-in for java.util Iterator and Comparator (default methods as interface members plus __DefaultMethods/__Methods helpers).
using java.util.function;

namespace java.util
{
    public partial interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
        void forEachRemaining(Consumer action) => __DefaultMethods.forEachRemaining(this, action);

        // The mangled names IKVM gives these default helpers at some call sites.
        public static void __n8279145ba2c93ffdad0b098d(Iterator self, Consumer action) => __DefaultMethods.forEachRemaining(self, action);
        public static void __nac35fe882b61d97940b80ac3(Iterator self) => __DefaultMethods.remove(self);

        public static class __DefaultMethods
        {
            public static void remove(Iterator self) => throw new java.lang.UnsupportedOperationException("remove");
            public static void forEachRemaining(Iterator self, Consumer action)
            {
                while (self.hasNext()) action.accept(self.next());
            }
        }
    }

    public partial interface Comparator
    {
        int compare(object a, object b);
        // Java declares equals(Object) on Comparator; IKVM code implements it explicitly.
        bool equals(object obj) => java.lang.Object.instancehelper_equals(this, obj);
        Comparator reversed() => __DefaultMethods.reversed(this);
        Comparator thenComparing(Comparator other) => __DefaultMethods.thenComparing(this, other);
        Comparator thenComparing(Function keyExtractor, Comparator keyComparator) => __DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
        Comparator thenComparing(Function keyExtractor) => __DefaultMethods.thenComparing(this, keyExtractor);
        Comparator thenComparingInt(ToIntFunction keyExtractor) => __DefaultMethods.thenComparingInt(this, keyExtractor);
        Comparator thenComparingLong(ToLongFunction keyExtractor) => __DefaultMethods.thenComparingLong(this, keyExtractor);
        Comparator thenComparingDouble(ToDoubleFunction keyExtractor) => __DefaultMethods.thenComparingDouble(this, keyExtractor);

        // The mangled (and short) names IKVM gives the default helpers at some call sites.
        public static Comparator __n0fc25931f46fc65a052dbe47(Comparator self) => __DefaultMethods.reversed(self);
        public static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, Comparator other) => __DefaultMethods.thenComparing(self, other);
        public static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, Function key, Comparator keyComparator) => __DefaultMethods.thenComparing(self, key, keyComparator);
        public static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, Function key) => __DefaultMethods.thenComparing(self, key);
        public static Comparator __nb04b953c84fde04b7646fdaf(Comparator self, ToIntFunction key) => __DefaultMethods.thenComparingInt(self, key);
        public static Comparator __na9863834c1fecd6e3862a9ac(Comparator self, ToLongFunction key) => __DefaultMethods.thenComparingLong(self, key);
        public static Comparator __nf585929e0bbd59de4c59f838(Comparator self, ToDoubleFunction key) => __DefaultMethods.thenComparingDouble(self, key);
        public static Comparator __reversed(Comparator self) => __DefaultMethods.reversed(self);
        public static Comparator __thenComparing(Comparator self, Comparator other) => __DefaultMethods.thenComparing(self, other);
        public static Comparator __thenComparing(Comparator self, Function key, Comparator keyComparator) => __DefaultMethods.thenComparing(self, key, keyComparator);
        public static Comparator __thenComparing(Comparator self, Function key) => __DefaultMethods.thenComparing(self, key);
        public static Comparator __thenComparingInt(Comparator self, ToIntFunction key) => __DefaultMethods.thenComparingInt(self, key);
        public static Comparator __thenComparingLong(Comparator self, ToLongFunction key) => __DefaultMethods.thenComparingLong(self, key);
        public static Comparator __thenComparingDouble(Comparator self, ToDoubleFunction key) => __DefaultMethods.thenComparingDouble(self, key);

        public static Comparator naturalOrder() => __Methods.naturalOrder();
        public static Comparator reverseOrder() => __Methods.reverseOrder();
        public static Comparator comparing(Function key, Comparator cmp) => __Methods.comparing(key, cmp);
        public static Comparator comparing(Function key) => __Methods.comparing(key);
        public static Comparator comparingInt(ToIntFunction key) => __Methods.comparingInt(key);
        public static Comparator comparingLong(ToLongFunction key) => __Methods.comparingLong(key);
        public static Comparator comparingDouble(ToDoubleFunction key) => __Methods.comparingDouble(key);
        public static Comparator nullsFirst(Comparator c) => __Methods.nullsFirst(c);
        public static Comparator nullsLast(Comparator c) => __Methods.nullsLast(c);

        public static class __DefaultMethods
        {
            public static Comparator reversed(Comparator self) => new Fn.Cmp((a, b) => self.compare(b, a));
            public static Comparator thenComparing(Comparator self, Comparator other) => new Fn.Cmp((a, b) => { int r = self.compare(a, b); return r != 0 ? r : other.compare(a, b); });
            public static Comparator thenComparing(Comparator self, Function key, Comparator keyComparator) => thenComparing(self, __Methods.comparing(key, keyComparator));
            public static Comparator thenComparing(Comparator self, Function key) => thenComparing(self, __Methods.comparing(key));
            public static Comparator thenComparingInt(Comparator self, ToIntFunction key) => thenComparing(self, __Methods.comparingInt(key));
            public static Comparator thenComparingLong(Comparator self, ToLongFunction key) => thenComparing(self, __Methods.comparingLong(key));
            public static Comparator thenComparingDouble(Comparator self, ToDoubleFunction key) => thenComparing(self, __Methods.comparingDouble(key));
        }

        public static class __Methods
        {
            public static Comparator naturalOrder() => new Fn.Cmp(JU.Natural);
            public static Comparator reverseOrder() => new Fn.Cmp((a, b) => JU.Natural(b, a));
            public static Comparator comparing(Function key, Comparator cmp) => new Fn.Cmp((a, b) => cmp.compare(key.apply(a), key.apply(b)));
            public static Comparator comparing(Function key) => new Fn.Cmp((a, b) => JU.Natural(key.apply(a), key.apply(b)));
            public static Comparator comparingInt(ToIntFunction key) => new Fn.Cmp((a, b) => key.applyAsInt(a).CompareTo(key.applyAsInt(b)));
            public static Comparator comparingLong(ToLongFunction key) => new Fn.Cmp((a, b) => key.applyAsLong(a).CompareTo(key.applyAsLong(b)));
            public static Comparator comparingDouble(ToDoubleFunction key) => new Fn.Cmp((a, b) => java.lang.Double.compare(key.applyAsDouble(a), key.applyAsDouble(b)));
            public static Comparator nullsFirst(Comparator c) => new Fn.Cmp((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : c == null ? 0 : c.compare(a, b));
            public static Comparator nullsLast(Comparator c) => new Fn.Cmp((a, b) => a == null ? (b == null ? 0 : 1) : b == null ? -1 : c == null ? 0 : c.compare(a, b));
        }
    }
}
