// Stand-in for java.util.Collections (algorithms, empty/singleton/unmodifiable/synchronized wrappers).
using java.util.function;
using Sys = global::System;
using SCG = global::System.Collections.Generic;

namespace java.util
{
    public partial class Collections : java.lang.Object
    {
        Collections() { }
        public static readonly List EMPTY_LIST = new UnmodList(new ArrayList());
        public static readonly Set EMPTY_SET = new UnmodSet(new HashSet());
        public static readonly Map EMPTY_MAP = new UnmodMap(new HashMap());

        public static void sort(List list) => list.sort(null);
        public static void sort(List list, Comparator c) => list.sort(c);
        public static List emptyList() => EMPTY_LIST;
        public static Set emptySet() => EMPTY_SET;
        public static Map emptyMap() => EMPTY_MAP;
        public static SortedSet emptySortedSet() => new UnmodSortedSet(new TreeSet());
        /// <summary>
        /// Calling remove on this iterator throws UnsupportedOperationException, from RoItr,
        /// whereas Java's empty iterator throws IllegalStateException.
        /// </summary>
        public static Iterator emptyIterator() => EMPTY_LIST.iterator();
        public static ListIterator emptyListIterator() => EMPTY_LIST.listIterator();
        public static Enumeration emptyEnumeration() => new IterEnumeration(emptyIterator());
        public static List singletonList(object o) { var l = new ArrayList(1); l.add(o); return new UnmodList(l); }
        public static Set singleton(object o) { var s = new HashSet(1); s.add(o); return new UnmodSet(s); }
        public static Map singletonMap(object k, object v) { var m = new HashMap(1); m.put(k, v); return new UnmodMap(m); }
        public static List nCopies(int n, object o)
        {
            if (n < 0) throw new java.lang.IllegalArgumentException("List length = " + n);
            var l = new ArrayList(n); for (int i = 0; i < n; i++) l.add(o); return new UnmodList(l);
        }
        public static Collection unmodifiableCollection(Collection c) => new UnmodCollection(c);
        public static List unmodifiableList(List l) => new UnmodList(l);
        public static Set unmodifiableSet(Set s) => new UnmodSet(s);
        public static SortedSet unmodifiableSortedSet(SortedSet s) => new UnmodSortedSet(s);
        public static Map unmodifiableMap(Map m) => new UnmodMap(m);
        public static SortedMap unmodifiableSortedMap(SortedMap m) => new UnmodMap(m);
        public static Collection synchronizedCollection(Collection c) => new SyncCollection(c, null);
        public static List synchronizedList(List l) => new SyncList(l, null);
        public static Set synchronizedSet(Set s) => new SyncSet(s, null);
        public static Map synchronizedMap(Map m) => new SyncMap(m, null);
        public static SortedMap synchronizedSortedMap(SortedMap m) => new SyncMap(m, null);
        public static Set newSetFromMap(Map m)
        {
            if (!m.isEmpty()) throw new java.lang.IllegalArgumentException("Map is non-empty");
            return new MapSet(m);
        }
        public static bool addAll(Collection c, params object[] elements)
        {
            bool changed = false;
            foreach (var e in elements) changed |= c.add(e);
            return changed;
        }
        public static Enumeration enumeration(Collection c) => new IterEnumeration(c.iterator());
        public static ArrayList list(Enumeration e) { var l = new ArrayList(); while (e.hasMoreElements()) l.add(e.nextElement()); return l; }
        public static int binarySearch(List list, object key) => binarySearch(list, key, null);
        public static int binarySearch(List list, object key, Comparator c)
        {
            var cmp = JU.Cmp(c);
            int lo = 0, hi = list.size() - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int r = cmp(list.get(mid), key);
                if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid;
            }
            return -(lo + 1);
        }
        public static void reverse(List list)
        {
            for (int i = 0, j = list.size() - 1; i < j; i++, j--) { object t = list.get(i); list.set(i, list.get(j)); list.set(j, t); }
        }
        public static void swap(List list, int i, int j) => list.set(i, list.set(j, list.get(i)));
        public static void shuffle(List list) => shuffle(list, new Random());
        public static void shuffle(List list, Random rnd)
        {
            for (int i = list.size(); i > 1; i--) swap(list, i - 1, rnd.nextInt(i));
        }
        public static Comparator reverseOrder() => Comparator.__Methods.reverseOrder();
        public static Comparator reverseOrder(Comparator c) => c == null ? reverseOrder() : Comparator.__DefaultMethods.reversed(c);
        public static object max(Collection c) => max(c, null);
        public static object max(Collection c, Comparator cmp)
        {
            var f = JU.Cmp(cmp); Iterator it = c.iterator(); object best = it.next();
            while (it.hasNext()) { object o = it.next(); if (f(o, best) > 0) best = o; }
            return best;
        }
        public static object min(Collection c) => min(c, null);
        public static object min(Collection c, Comparator cmp)
        {
            var f = JU.Cmp(cmp); Iterator it = c.iterator(); object best = it.next();
            while (it.hasNext()) { object o = it.next(); if (f(o, best) < 0) best = o; }
            return best;
        }
        public static int frequency(Collection c, object o) { int n = 0; for (Iterator it = c.iterator(); it.hasNext();) if (JU.Eq(o, it.next())) n++; return n; }
        public static bool disjoint(Collection a, Collection b) { for (Iterator it = a.iterator(); it.hasNext();) if (b.contains(it.next())) return false; return true; }
        public static int indexOfSubList(List source, List target)
        {
            int n = source.size(), m = target.size();
            for (int i = 0; i + m <= n; i++)
            {
                int j = 0;
                while (j < m && JU.Eq(source.get(i + j), target.get(j))) j++;
                if (j == m) return i;
            }
            return -1;
        }
        public static void fill(List list, object o) { for (int i = 0; i < list.size(); i++) list.set(i, o); }
        public static void copy(List dest, List src)
        {
            if (src.size() > dest.size()) throw new java.lang.IndexOutOfBoundsException("Source does not fit in dest");
            for (int i = 0; i < src.size(); i++) dest.set(i, src.get(i));
        }

        // Helpers the other stand-ins share.
        public sealed class IterEnumeration : java.lang.Object, Enumeration, Iterator
        {
            readonly Iterator it;
            public IterEnumeration(Iterator it) => this.it = it;
            public bool hasMoreElements() => it.hasNext();
            public object nextElement() => it.next();
            public bool hasNext() => it.hasNext();
            public object next() => it.next();
            public void remove() => throw new java.lang.UnsupportedOperationException();
        }
        public sealed class SeqIterator : java.lang.Object, Iterator, Enumeration
        {
            readonly SCG.IEnumerator<object> e; bool peeked, has;
            public SeqIterator(SCG.IEnumerator<object> e) => this.e = e;
            public bool hasNext() { if (!peeked) { has = e.MoveNext(); peeked = true; } return has; }
            public object next() { if (!hasNext()) throw new NoSuchElementException(); peeked = false; return e.Current; }
            public void remove() => throw new java.lang.UnsupportedOperationException();
            public bool hasMoreElements() => hasNext();
            public object nextElement() => next();
        }
        internal sealed class ReverseItr : java.lang.Object, Iterator
        {
            readonly ListIterator it;
            internal ReverseItr(List l) => it = l.listIterator(l.size());
            public bool hasNext() => it.hasPrevious();
            public object next() => it.previous();
            public void remove() => it.remove();
        }
        sealed class RoItr : java.lang.Object, ListIterator
        {
            readonly Iterator it;
            internal RoItr(Iterator it) => this.it = it;
            public bool hasNext() => it.hasNext();
            public object next() => it.next();
            public void remove() => throw new java.lang.UnsupportedOperationException();
            public bool hasPrevious() => ((ListIterator)it).hasPrevious();
            public object previous() => ((ListIterator)it).previous();
            public int nextIndex() => ((ListIterator)it).nextIndex();
            public int previousIndex() => ((ListIterator)it).previousIndex();
            public void set(object e) => throw new java.lang.UnsupportedOperationException();
            public void add(object e) => throw new java.lang.UnsupportedOperationException();
        }

        internal class UnmodCollection : AbstractCollection, java.io.Serializable.__Interface
        {
            internal readonly Collection c;
            internal UnmodCollection(Collection c) => this.c = c ?? throw new java.lang.NullPointerException();
            public override Iterator iterator() => new RoItr(c.iterator());
            public override int size() => c.size();
            public override bool contains(object o) => c.contains(o);
            public override object[] toArray() => c.toArray();
            public override bool add(object e) => throw new java.lang.UnsupportedOperationException();
            public override bool remove(object o) => throw new java.lang.UnsupportedOperationException();
            public override bool addAll(Collection x) => throw new java.lang.UnsupportedOperationException();
            public override bool removeAll(Collection x) => throw new java.lang.UnsupportedOperationException();
            public override bool retainAll(Collection x) => throw new java.lang.UnsupportedOperationException();
            public override bool removeIf(Predicate p) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
            public override string toString() => java.lang.Object.instancehelper_toString(c);
        }
        internal class UnmodSet : UnmodCollection, Set
        {
            internal UnmodSet(Set s) : base(s) { }
            public override bool equals(object o) => ReferenceEquals(o, this) || JU.Eq(c, o);
            public override int hashCode() => JU.Hash(c);
        }
        internal sealed class UnmodSortedSet : UnmodSet, SortedSet
        {
            SortedSet S => (SortedSet)c;
            internal UnmodSortedSet(SortedSet s) : base(s) { }
            public Comparator comparator() => S.comparator();
            public SortedSet subSet(object a, object b) => new UnmodSortedSet(S.subSet(a, b));
            public SortedSet headSet(object b) => new UnmodSortedSet(S.headSet(b));
            public SortedSet tailSet(object a) => new UnmodSortedSet(S.tailSet(a));
            public object first() => S.first();
            public object last() => S.last();
        }
        /// <summary>
        /// UnmodList always declares RandomAccess, so results of unmodifiableList, singletonList,
        /// nCopies and emptyList always pass a RandomAccess test. Java gives a RandomAccess view
        /// from unmodifiableList only when the wrapped list is RandomAccess.
        /// </summary>
        internal sealed class UnmodList : AbstractList, RandomAccess, java.io.Serializable.__Interface
        {
            readonly List l;
            internal UnmodList(List l) => this.l = l ?? throw new java.lang.NullPointerException();
            public override object get(int index) => l.get(index);
            public override int size() => l.size();
            public override bool contains(object o) => l.contains(o);
            public override int indexOf(object o) => l.indexOf(o);
            public override int lastIndexOf(object o) => l.lastIndexOf(o);
            public override bool add(object e) => throw new java.lang.UnsupportedOperationException();
            public override bool remove(object o) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
            public override bool removeIf(Predicate p) => throw new java.lang.UnsupportedOperationException();
            public override void sort(Comparator c) => throw new java.lang.UnsupportedOperationException();
            public override void replaceAll(UnaryOperator op) => throw new java.lang.UnsupportedOperationException();
            public override List subList(int from, int to) => new UnmodList(l.subList(from, to));
            public override bool equals(object o) => ReferenceEquals(o, this) || JU.Eq(l, o);
            public override int hashCode() => JU.Hash(l);
        }
        /// <summary>
        /// UnmodMap implements SortedMap for every wrapped map, so results of unmodifiableMap,
        /// singletonMap and emptyMap pass a SortedMap type test, unlike Java's plain unmodifiable
        /// maps. The SortedMap members cast the wrapped map, so they fail with InvalidCastException
        /// when that map is not sorted.
        /// </summary>
        internal sealed class UnmodMap : AbstractMap, SortedMap, java.io.Serializable.__Interface
        {
            readonly Map m;
            internal UnmodMap(Map m) => this.m = m ?? throw new java.lang.NullPointerException();
            public override int size() => m.size();
            public override bool containsKey(object k) => m.containsKey(k);
            public override bool containsValue(object v) => m.containsValue(v);
            public override object get(object k) => m.get(k);
            public override object getOrDefault(object k, object d) => m.getOrDefault(k, d);
            public override Set keySet() => new UnmodSet(m.keySet());
            public override Collection values() => new UnmodCollection(m.values());
            public override Set entrySet() => new UnmodSet(new EntryWrap(m.entrySet()));
            public override object put(object k, object v) => throw new java.lang.UnsupportedOperationException();
            public override object remove(object k) => throw new java.lang.UnsupportedOperationException();
            public override void putAll(Map x) => throw new java.lang.UnsupportedOperationException();
            public override void clear() => throw new java.lang.UnsupportedOperationException();
            public override object putIfAbsent(object k, object v) => throw new java.lang.UnsupportedOperationException();
            public override object computeIfAbsent(object k, Function f) => throw new java.lang.UnsupportedOperationException();
            public override object merge(object k, object v, BiFunction f) => throw new java.lang.UnsupportedOperationException();
            public override bool equals(object o) => ReferenceEquals(o, this) || JU.Eq(m, o);
            public override int hashCode() => JU.Hash(m);
            public override string toString() => JU.Str(m);
            SortedMap S => (SortedMap)m;
            public Comparator comparator() => S.comparator();
            public SortedMap subMap(object a, object b) => new UnmodMap(S.subMap(a, b));
            public SortedMap headMap(object b) => new UnmodMap(S.headMap(b));
            public SortedMap tailMap(object a) => new UnmodMap(S.tailMap(a));
            public object firstKey() => S.firstKey();
            public object lastKey() => S.lastKey();
            sealed class EntryWrap : AbstractSet
            {
                readonly Set s;
                internal EntryWrap(Set s) => this.s = s;
                public override int size() => s.size();
                public override Iterator iterator() => new AbstractMap.Mapped(s.iterator(), e => new AbstractMap.SimpleImmutableEntry(e));
            }
        }

        internal class SyncCollection : AbstractCollection, java.io.Serializable.__Interface
        {
            internal readonly Collection c; internal readonly object mutex;
            internal SyncCollection(Collection c, object mutex) { this.c = c ?? throw new java.lang.NullPointerException(); this.mutex = mutex ?? this; }
            public override Iterator iterator() => c.iterator();
            public override int size() { lock (mutex) return c.size(); }
            public override bool isEmpty() { lock (mutex) return c.isEmpty(); }
            public override bool contains(object o) { lock (mutex) return c.contains(o); }
            public override object[] toArray() { lock (mutex) return c.toArray(); }
            public override bool add(object e) { lock (mutex) return c.add(e); }
            public override bool remove(object o) { lock (mutex) return c.remove(o); }
            public override bool addAll(Collection x) { lock (mutex) return c.addAll(x); }
            public override bool removeAll(Collection x) { lock (mutex) return c.removeAll(x); }
            public override bool retainAll(Collection x) { lock (mutex) return c.retainAll(x); }
            public override bool removeIf(Predicate p) { lock (mutex) return c.removeIf(p); }
            public override void clear() { lock (mutex) c.clear(); }
            public override string toString() { lock (mutex) return JU.Str(c); }
        }
        internal sealed class SyncSet : SyncCollection, Set
        {
            internal SyncSet(Set s, object mutex) : base(s, mutex) { }
            public override bool equals(object o) { if (ReferenceEquals(o, this)) return true; lock (mutex) return JU.Eq(c, o); }
            public override int hashCode() { lock (mutex) return JU.Hash(c); }
        }
        /// <summary>
        /// SyncList always declares RandomAccess, whereas Java's synchronizedList returns a
        /// RandomAccess view only when the wrapped list is RandomAccess.
        /// </summary>
        internal sealed class SyncList : AbstractList, RandomAccess, java.io.Serializable.__Interface
        {
            readonly List l; readonly object mutex;
            internal SyncList(List l, object mutex) { this.l = l ?? throw new java.lang.NullPointerException(); this.mutex = mutex ?? this; }
            public override object get(int i) { lock (mutex) return l.get(i); }
            public override int size() { lock (mutex) return l.size(); }
            public override object set(int i, object e) { lock (mutex) return l.set(i, e); }
            public override void add(int i, object e) { lock (mutex) l.add(i, e); }
            public override bool add(object e) { lock (mutex) return l.add(e); }
            public override object remove(int i) { lock (mutex) return l.remove(i); }
            public override bool remove(object o) { lock (mutex) return l.remove(o); }
            public override bool contains(object o) { lock (mutex) return l.contains(o); }
            public override int indexOf(object o) { lock (mutex) return l.indexOf(o); }
            public override void clear() { lock (mutex) l.clear(); }
            public override bool addAll(Collection c) { lock (mutex) return l.addAll(c); }
            public override object[] toArray() { lock (mutex) return l.toArray(); }
            public override Iterator iterator() => l.iterator();
            public override ListIterator listIterator() => l.listIterator();
            public override ListIterator listIterator(int i) => l.listIterator(i);
            public override void sort(Comparator c) { lock (mutex) l.sort(c); }
            public override bool removeIf(Predicate p) { lock (mutex) return l.removeIf(p); }
            public override bool equals(object o) { if (ReferenceEquals(o, this)) return true; lock (mutex) return JU.Eq(l, o); }
            public override int hashCode() { lock (mutex) return JU.Hash(l); }
            public override string toString() { lock (mutex) return JU.Str(l); }
        }
        /// <summary>
        /// SyncMap implements SortedMap even when synchronizedMap wraps an unsorted map, which
        /// Java's result does not. Its SortedMap members then fail with InvalidCastException when
        /// they cast the wrapped map.
        /// </summary>
        internal sealed class SyncMap : AbstractMap, SortedMap, java.io.Serializable.__Interface
        {
            readonly Map m; readonly object mutex;
            internal SyncMap(Map m, object mutex) { this.m = m ?? throw new java.lang.NullPointerException(); this.mutex = mutex ?? this; }
            public override int size() { lock (mutex) return m.size(); }
            public override bool isEmpty() { lock (mutex) return m.isEmpty(); }
            public override bool containsKey(object k) { lock (mutex) return m.containsKey(k); }
            public override bool containsValue(object v) { lock (mutex) return m.containsValue(v); }
            public override object get(object k) { lock (mutex) return m.get(k); }
            public override object put(object k, object v) { lock (mutex) return m.put(k, v); }
            public override object remove(object k) { lock (mutex) return m.remove(k); }
            public override void putAll(Map x) { lock (mutex) m.putAll(x); }
            public override void clear() { lock (mutex) m.clear(); }
            public override object getOrDefault(object k, object d) { lock (mutex) return m.getOrDefault(k, d); }
            public override object putIfAbsent(object k, object v) { lock (mutex) return m.putIfAbsent(k, v); }
            public override object computeIfAbsent(object k, Function f) { lock (mutex) return m.computeIfAbsent(k, f); }
            public override object compute(object k, BiFunction f) { lock (mutex) return m.compute(k, f); }
            public override object merge(object k, object v, BiFunction f) { lock (mutex) return m.merge(k, v, f); }
            public override Set keySet() => new SyncSet(m.keySet(), mutex);
            public override Collection values() => new SyncCollection(m.values(), mutex);
            public override Set entrySet() => new SyncSet(m.entrySet(), mutex);
            public override bool equals(object o) { if (ReferenceEquals(o, this)) return true; lock (mutex) return JU.Eq(m, o); }
            public override int hashCode() { lock (mutex) return JU.Hash(m); }
            public override string toString() { lock (mutex) return JU.Str(m); }
            SortedMap S => (SortedMap)m;
            public Comparator comparator() => S.comparator();
            public SortedMap subMap(object a, object b) { lock (mutex) return new SyncMap(S.subMap(a, b), mutex); }
            public SortedMap headMap(object b) { lock (mutex) return new SyncMap(S.headMap(b), mutex); }
            public SortedMap tailMap(object a) { lock (mutex) return new SyncMap(S.tailMap(a), mutex); }
            public object firstKey() { lock (mutex) return S.firstKey(); }
            public object lastKey() { lock (mutex) return S.lastKey(); }
        }
        internal sealed class MapSet : AbstractSet, Set, java.io.Serializable.__Interface
        {
            readonly Map m;
            internal MapSet(Map m) => this.m = m;
            public override Iterator iterator() => m.keySet().iterator();
            public override int size() => m.size();
            public override bool contains(object o) => m.containsKey(o);
            public override bool add(object e) => m.put(e, java.lang.Boolean.TRUE) == null;
            public override bool remove(object o) => m.remove(o) != null;
            public override void clear() => m.clear();
        }
    }
}
