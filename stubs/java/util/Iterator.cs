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
        Comparator reversed() => __DefaultMethods.reversed(this);
        Comparator thenComparing(Comparator other) => __DefaultMethods.thenComparing(this, other);
        Comparator thenComparing(Function keyExtractor, Comparator keyComparator) => __DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
        Comparator thenComparing(Function keyExtractor) => __DefaultMethods.thenComparing(this, keyExtractor);
        Comparator thenComparingInt(ToIntFunction keyExtractor) => __DefaultMethods.thenComparingInt(this, keyExtractor);
        Comparator thenComparingLong(ToLongFunction keyExtractor) => __DefaultMethods.thenComparingLong(this, keyExtractor);
        Comparator thenComparingDouble(ToDoubleFunction keyExtractor) => __DefaultMethods.thenComparingDouble(this, keyExtractor);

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
