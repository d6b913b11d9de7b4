// Stand-in for the java.util collection interfaces (raw, as IKVM shapes them; default methods carry C# default bodies).
using java.util.function;
using Sys = global::System;

namespace java.util
{
    public partial interface Collection : java.lang.Iterable
    {
        int size();
        bool isEmpty();
        bool contains(object o);
        object[] toArray();
        object[] toArray(object[] a);
        bool add(object e);
        bool remove(object o);
        bool containsAll(Collection c);
        bool addAll(Collection c);
        bool removeAll(Collection c);
        bool retainAll(Collection c);
        void clear();
        bool removeIf(Predicate filter) => __DefaultMethods.removeIf(this, filter);
        bool equals(object o) => ReferenceEquals(this, o) || Equals(o);
        int hashCode() => GetHashCode();
        java.util.stream.Stream stream() => __DefaultMethods.stream(this);
        java.util.stream.Stream parallelStream() => __DefaultMethods.stream(this);

        public static class __DefaultMethods
        {
            public static bool removeIf(Collection self, Predicate filter)
            {
                bool removed = false;
                for (Iterator it = self.iterator(); it.hasNext();)
                    if (filter.test(it.next())) { it.remove(); removed = true; }
                return removed;
            }
            public static java.util.stream.Stream stream(Collection self) => java.util.stream.StreamSupport.Of(JU.Seq(self));
            public static java.util.stream.Stream parallelStream(Collection self) => stream(self);
            public static Spliterator spliterator(Collection self) => Spliterators.spliterator(self, 0);
        }
    }

    public partial interface List : Collection
    {
        object get(int index);
        object set(int index, object element);
        void add(int index, object element);
        object remove(int index);
        int indexOf(object o);
        int lastIndexOf(object o);
        ListIterator listIterator();
        ListIterator listIterator(int index);
        List subList(int fromIndex, int toIndex);
        bool addAll(int index, Collection c);
        void replaceAll(UnaryOperator op) => __DefaultMethods.replaceAll(this, op);
        void sort(Comparator c) => __DefaultMethods.sort(this, c);

        public static new class __DefaultMethods
        {
            public static void replaceAll(List self, UnaryOperator op)
            {
                for (ListIterator it = self.listIterator(); it.hasNext();) it.set(op.apply(it.next()));
            }
            public static void sort(List self, Comparator c)
            {
                object[] a = self.toArray();
                Arrays.sort(a, c);
                ListIterator it = self.listIterator();
                foreach (object o in a) { it.next(); it.set(o); }
            }
        }
    }

    public partial interface Set : Collection { }
    public partial interface SortedSet : Set
    {
        Comparator comparator();
        SortedSet subSet(object fromElement, object toElement);
        SortedSet headSet(object toElement);
        SortedSet tailSet(object fromElement);
        object first();
        object last();
    }
    public partial interface NavigableSet : SortedSet
    {
        object lower(object e);
        object floor(object e);
        object ceiling(object e);
        object higher(object e);
        object pollFirst();
        object pollLast();
        NavigableSet descendingSet();
        Iterator descendingIterator();
    }

    public partial interface Queue : Collection
    {
        bool offer(object e);
        object remove();
        object poll();
        object element();
        object peek();
    }

    public partial interface Deque : Queue
    {
        void addFirst(object e);
        void addLast(object e);
        bool offerFirst(object e);
        bool offerLast(object e);
        object removeFirst();
        object removeLast();
        object pollFirst();
        object pollLast();
        object getFirst();
        object getLast();
        object peekFirst();
        object peekLast();
        bool removeFirstOccurrence(object o);
        bool removeLastOccurrence(object o);
        void push(object e);
        object pop();
        Iterator descendingIterator();
    }

    public partial interface ListIterator : Iterator
    {
        bool hasPrevious();
        object previous();
        int nextIndex();
        int previousIndex();
        void set(object e);
        void add(object e);
    }

    public partial interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public partial interface RandomAccess { }
    public partial interface EventListener { }

    public partial interface Map
    {
        int size();
        bool isEmpty();
        bool containsKey(object key);
        bool containsValue(object value);
        object get(object key);
        object put(object key, object value);
        object remove(object key);
        void putAll(Map m);
        void clear();
        Set keySet();
        Collection values();
        Set entrySet();
        bool equals(object o) => ReferenceEquals(this, o) || Equals(o);
        int hashCode() => GetHashCode();
        object getOrDefault(object key, object defaultValue) => __DefaultMethods.getOrDefault(this, key, defaultValue);
        void forEach(BiConsumer action) => __DefaultMethods.forEach(this, action);
        void replaceAll(BiFunction function) => __DefaultMethods.replaceAll(this, function);
        object putIfAbsent(object key, object value) => __DefaultMethods.putIfAbsent(this, key, value);
        bool remove(object key, object value) => __DefaultMethods.remove(this, key, value);
        bool replace(object key, object oldValue, object newValue) => __DefaultMethods.replace(this, key, oldValue, newValue);
        object replace(object key, object value) => __DefaultMethods.replace(this, key, value);
        object computeIfAbsent(object key, Function mappingFunction) => __DefaultMethods.computeIfAbsent(this, key, mappingFunction);
        object computeIfPresent(object key, BiFunction remappingFunction) => __DefaultMethods.computeIfPresent(this, key, remappingFunction);
        object compute(object key, BiFunction remappingFunction) => __DefaultMethods.compute(this, key, remappingFunction);
        object merge(object key, object value, BiFunction remappingFunction) => __DefaultMethods.merge(this, key, value, remappingFunction);

        // The mangled names IKVM gives the default helpers at some call sites.
        public static object __n2d092e2ebdd0158d49cc18bd(Map m, object key, object value) => __DefaultMethods.putIfAbsent(m, key, value);
        public static void __n432e52292cb106ad266d2a3b(Map m, BiFunction f) => __DefaultMethods.replaceAll(m, f);
        public static object __n52f06f0e840f22b0ee20d492(Map m, object key, object value, BiFunction f) => __DefaultMethods.merge(m, key, value, f);
        public static object __n77b49b5b5bc7e2d6f687d8ae(Map m, object key, Function f) => __DefaultMethods.computeIfAbsent(m, key, f);
        public static object __n9287d443068f2edc5e8919fc(Map m, object key, object value) => __DefaultMethods.replace(m, key, value);
        public static bool __n9287d443068f2edc5e8919fc(Map m, object key, object oldValue, object newValue) => __DefaultMethods.replace(m, key, oldValue, newValue);
        public static object __n967e560bc4930eccf54d789d(Map m, object key, BiFunction f) => __DefaultMethods.compute(m, key, f);
        public static object __nabc1f6a9935632db6aebd788(Map m, object key, BiFunction f) => __DefaultMethods.computeIfPresent(m, key, f);
        public static bool __nac35fe882b61d97940b80ac3(Map m, object key, object value) => __DefaultMethods.remove(m, key, value);
        public static void __ne59e9dd628fffef8b27c7139(Map m, BiConsumer action) => __DefaultMethods.forEach(m, action);
        public static object __ne89a871d7fd7360e6c9d3e3d(Map m, object key, object def) => __DefaultMethods.getOrDefault(m, key, def);

        public partial interface Entry
        {
            object getKey();
            object getValue();
            object setValue(object value);
            bool equals(object o) => ReferenceEquals(this, o) || Equals(o);
            int hashCode() => GetHashCode();
        }

        public static class __DefaultMethods
        {
            public static object getOrDefault(Map m, object key, object def)
            {
                object v = m.get(key);
                return v != null || m.containsKey(key) ? v : def;
            }
            public static void forEach(Map m, BiConsumer action)
            {
                // An IllegalStateException from getKey or getValue propagates unchanged here and
                // in replaceAll. Java's default forEach and replaceAll rethrow it as
                // ConcurrentModificationException.
                for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Entry)it.next(); action.accept(e.getKey(), e.getValue()); }
            }
            public static void replaceAll(Map m, BiFunction f)
            {
                for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Entry)it.next(); e.setValue(f.apply(e.getKey(), e.getValue())); }
            }
            public static object putIfAbsent(Map m, object key, object value)
            {
                object v = m.get(key);
                if (v == null) v = m.put(key, value);
                return v;
            }
            public static bool remove(Map m, object key, object value)
            {
                object cur = m.get(key);
                if (!Objects.equals(cur, value) || (cur == null && !m.containsKey(key))) return false;
                m.remove(key);
                return true;
            }
            public static bool replace(Map m, object key, object oldValue, object newValue)
            {
                object cur = m.get(key);
                if (!Objects.equals(cur, oldValue) || (cur == null && !m.containsKey(key))) return false;
                m.put(key, newValue);
                return true;
            }
            public static object replace(Map m, object key, object value)
            {
                object cur = m.get(key);
                if (cur != null || m.containsKey(key)) cur = m.put(key, value);
                return cur;
            }
            public static object computeIfAbsent(Map m, object key, Function f)
            {
                // A null function is only touched when the key maps to null, and the same holds
                // for computeIfPresent and compute below. Java's default methods throw
                // NullPointerException for a null function up front.
                object v = m.get(key);
                if (v == null)
                {
                    v = f.apply(key);
                    if (v != null) m.put(key, v);
                }
                return v;
            }
            public static object computeIfPresent(Map m, object key, BiFunction f)
            {
                object old = m.get(key);
                if (old == null) return null;
                object v = f.apply(key, old);
                if (v != null) m.put(key, v); else m.remove(key);
                return v;
            }
            public static object compute(Map m, object key, BiFunction f)
            {
                object old = m.get(key);
                object v = f.apply(key, old);
                if (v != null) m.put(key, v);
                else if (old != null || m.containsKey(key)) m.remove(key);
                return v;
            }
            public static object merge(Map m, object key, object value, BiFunction f)
            {
                object old = m.get(key);
                // The value is never checked for null here. A null value with an absent key just
                // removes nothing and returns null, and with a present key it reaches the
                // function. Java's Map.merge throws NullPointerException for a null value.
                object v = old == null ? value : f.apply(old, value);
                if (v == null) m.remove(key); else m.put(key, v);
                return v;
            }
        }
    }

    public partial interface SortedMap : Map
    {
        Comparator comparator();
        SortedMap subMap(object fromKey, object toKey);
        SortedMap headMap(object toKey);
        SortedMap tailMap(object fromKey);
        object firstKey();
        object lastKey();
    }

    public partial interface NavigableMap : SortedMap
    {
        Map.Entry lowerEntry(object key);
        object lowerKey(object key);
        Map.Entry floorEntry(object key);
        object floorKey(object key);
        Map.Entry ceilingEntry(object key);
        object ceilingKey(object key);
        Map.Entry higherEntry(object key);
        object higherKey(object key);
        Map.Entry firstEntry();
        Map.Entry lastEntry();
        Map.Entry pollFirstEntry();
        Map.Entry pollLastEntry();
        NavigableMap descendingMap();
        NavigableSet navigableKeySet();
        NavigableSet descendingKeySet();
        NavigableMap subMap(object fromKey, bool fromInclusive, object toKey, bool toInclusive);
        NavigableMap headMap(object toKey, bool inclusive);
        NavigableMap tailMap(object fromKey, bool inclusive);
    }

    // Java equality, hashing, ordering and printing for the stand-in collections.
    public static class JU
    {
        public static bool Eq(object a, object b) => a == null ? b == null : b != null && (ReferenceEquals(a, b) || java.lang.Object.instancehelper_equals(a, b));
        public static int Hash(object o) => o == null ? 0 : java.lang.Object.instancehelper_hashCode(o);
        public static string Str(object o) => o == null ? "null" : o is bool b ? (b ? "true" : "false") : java.lang.Object.instancehelper_toString(o);
        public static int Natural(object a, object b)
        {
            if (a == null || b == null) throw new java.lang.NullPointerException();
            return java.lang.Comparable.__Helper.compareTo(a, b);
        }
        public static Sys.Func<object, object, int> Cmp(Comparator c) => c == null ? Natural : c.compare;
        public static Sys.Collections.Generic.IEnumerable<object> Seq(Iterator it)
        {
            while (it.hasNext()) yield return it.next();
        }
        public static Sys.Collections.Generic.IEnumerable<object> Seq(Collection c) => Seq(c.iterator());
        public sealed class EqComparer : Sys.Collections.Generic.IEqualityComparer<object>
        {
            public static readonly EqComparer Instance = new EqComparer();
            bool Sys.Collections.Generic.IEqualityComparer<object>.Equals(object a, object b) => Eq(a, b);
            public int GetHashCode(object o) => Hash(o);
        }
        public sealed class RefComparer : Sys.Collections.Generic.IEqualityComparer<object>
        {
            public static readonly RefComparer Instance = new RefComparer();
            bool Sys.Collections.Generic.IEqualityComparer<object>.Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => Sys.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
        public sealed class CmpAdapter : Sys.Collections.Generic.IComparer<object>
        {
            readonly Sys.Func<object, object, int> f;
            public CmpAdapter(Comparator c) => f = Cmp(c);
            public int Compare(object a, object b) => f(a, b);
        }
        public sealed class IterEnumerator : Sys.Collections.IEnumerator
        {
            readonly java.lang.Iterable src; Iterator it; object cur;
            public IterEnumerator(java.lang.Iterable src) { this.src = src; it = src.iterator(); }
            public object Current => cur;
            public bool MoveNext() { if (!it.hasNext()) return false; cur = it.next(); return true; }
            public void Reset() => it = src.iterator();
        }
    }
}
