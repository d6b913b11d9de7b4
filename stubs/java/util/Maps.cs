// Stand-in for java.util AbstractMap, HashMap, LinkedHashMap, IdentityHashMap, WeakHashMap, TreeMap (Java equality, real work).
using java.util.function;
using Sys = global::System;
using SCG = global::System.Collections.Generic;

namespace java.util
{
    public abstract partial class AbstractMap : java.lang.Object, Map
    {
        protected AbstractMap() { }
        public abstract Set entrySet();
        public virtual int size() => entrySet().size();
        public virtual bool isEmpty() => size() == 0;
        public virtual bool containsKey(object key)
        {
            for (Iterator it = entrySet().iterator(); it.hasNext();) if (JU.Eq(key, ((Map.Entry)it.next()).getKey())) return true;
            return false;
        }
        public virtual bool containsValue(object value)
        {
            for (Iterator it = entrySet().iterator(); it.hasNext();) if (JU.Eq(value, ((Map.Entry)it.next()).getValue())) return true;
            return false;
        }
        public virtual object get(object key)
        {
            for (Iterator it = entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); if (JU.Eq(key, e.getKey())) return e.getValue(); }
            return null;
        }
        public virtual object put(object key, object value) => throw new java.lang.UnsupportedOperationException();
        public virtual object remove(object key)
        {
            for (Iterator it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (JU.Eq(key, e.getKey())) { object v = e.getValue(); it.remove(); return v; }
            }
            return null;
        }
        public virtual void putAll(Map m)
        {
            for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); }
        }
        public virtual void clear() => entrySet().clear();
        /// <summary>
        /// A new view object is made on every call here, and likewise in HashMap and TreeMap,
        /// whereas Java caches these views so repeated calls return the same object.
        /// </summary>
        public virtual Set keySet() => new KeyView(this);
        public virtual Collection values() => new ValueView(this);
        public virtual object getOrDefault(object key, object defaultValue) => Map.__DefaultMethods.getOrDefault(this, key, defaultValue);
        public virtual void forEach(BiConsumer action) => Map.__DefaultMethods.forEach(this, action);
        public virtual void replaceAll(BiFunction function) => Map.__DefaultMethods.replaceAll(this, function);
        public virtual object putIfAbsent(object key, object value) => Map.__DefaultMethods.putIfAbsent(this, key, value);
        public virtual bool remove(object key, object value) => Map.__DefaultMethods.remove(this, key, value);
        public virtual bool replace(object key, object oldValue, object newValue) => Map.__DefaultMethods.replace(this, key, oldValue, newValue);
        public virtual object replace(object key, object value) => Map.__DefaultMethods.replace(this, key, value);
        public virtual object computeIfAbsent(object key, Function f) => Map.__DefaultMethods.computeIfAbsent(this, key, f);
        public virtual object computeIfPresent(object key, BiFunction f) => Map.__DefaultMethods.computeIfPresent(this, key, f);
        public virtual object compute(object key, BiFunction f) => Map.__DefaultMethods.compute(this, key, f);
        public virtual object merge(object key, object value, BiFunction f) => Map.__DefaultMethods.merge(this, key, value, f);
        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this)) return true;
            if (!(o is Map m) || m.size() != size()) return false;
            for (Iterator it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                object k = e.getKey(), v = e.getValue();
                if (v == null ? !(m.get(k) == null && m.containsKey(k)) : !JU.Eq(v, m.get(k))) return false;
            }
            return true;
        }
        public override int hashCode()
        {
            int h = 0;
            for (Iterator it = entrySet().iterator(); it.hasNext();) h += JU.Hash(it.next());
            return h;
        }
        public override string toString()
        {
            var sb = new Sys.Text.StringBuilder("{");
            bool first = true;
            for (Iterator it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (!first) sb.Append(", ");
                first = false;
                object k = e.getKey(), v = e.getValue();
                sb.Append(ReferenceEquals(k, this) ? "(this Map)" : JU.Str(k)).Append('=').Append(ReferenceEquals(v, this) ? "(this Map)" : JU.Str(v));
            }
            return sb.Append('}').ToString();
        }
        public override object clone() => MemberwiseClone();

        internal sealed class KeyView : AbstractSet
        {
            readonly Map m;
            internal KeyView(Map m) => this.m = m;
            public override Iterator iterator() => new Mapped(m.entrySet().iterator(), e => e.getKey());
            public override int size() => m.size();
            public override bool contains(object o) => m.containsKey(o);
            public override bool remove(object o) { if (!m.containsKey(o)) return false; m.remove(o); return true; }
            public override void clear() => m.clear();
        }
        internal sealed class ValueView : AbstractCollection
        {
            readonly Map m;
            internal ValueView(Map m) => this.m = m;
            public override Iterator iterator() => new Mapped(m.entrySet().iterator(), e => e.getValue());
            public override int size() => m.size();
            public override bool contains(object o) => m.containsValue(o);
            public override void clear() => m.clear();
        }
        internal sealed class Mapped : java.lang.Object, Iterator
        {
            readonly Iterator it; readonly Sys.Func<Map.Entry, object> f;
            internal Mapped(Iterator it, Sys.Func<Map.Entry, object> f) { this.it = it; this.f = f; }
            public bool hasNext() => it.hasNext();
            public object next() => f((Map.Entry)it.next());
            public void remove() => it.remove();
        }

        public partial class SimpleEntry : java.lang.Object, Map.Entry, java.io.Serializable.__Interface
        {
            readonly object key; object value;
            public SimpleEntry(object key, object value) { this.key = key; this.value = value; }
            public SimpleEntry(Map.Entry e) : this(e.getKey(), e.getValue()) { }
            public virtual object getKey() => key;
            public virtual object getValue() => value;
            public virtual object setValue(object v) { object o = value; value = v; return o; }
            public override bool equals(object o) => EntryEquals(this, o);
            public override int hashCode() => JU.Hash(key) ^ JU.Hash(value);
            public override string toString() => JU.Str(key) + "=" + JU.Str(value);
        }
        public partial class SimpleImmutableEntry : SimpleEntry
        {
            public SimpleImmutableEntry(object key, object value) : base(key, value) { }
            public SimpleImmutableEntry(Map.Entry e) : base(e) { }
            public override object setValue(object v) => throw new java.lang.UnsupportedOperationException();
        }
        internal static bool EntryEquals(Map.Entry a, object o) => o is Map.Entry b && JU.Eq(a.getKey(), b.getKey()) && JU.Eq(a.getValue(), b.getValue());
    }

    // HashMap keeps insertion order (Java leaves its order open); LinkedHashMap adds access order and removeEldestEntry.
    public partial class HashMap : AbstractMap, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        internal sealed class Node : java.lang.Object, Map.Entry
        {
            internal readonly object key; internal object value; internal Node prev, next; internal readonly HashMap owner;
            internal Node(HashMap owner, object k, object v) { this.owner = owner; key = k; value = v; }
            public object getKey() => key;
            public object getValue() => value;
            public object setValue(object v) { owner.CheckValue(v); object o = value; value = v; return o; }
            public override bool equals(object o) => EntryEquals(this, o);
            public override int hashCode() => JU.Hash(key) ^ JU.Hash(value);
            public override string toString() => JU.Str(key) + "=" + JU.Str(value);
        }
        static readonly object NullKey = new object();
        SCG.Dictionary<object, Node> index;
        Node head, tail;
        [Sys.NonSerialized] internal int modCount;
        internal bool accessOrder;

        public HashMap() : this(16, 0.75f) { }
        protected HashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public HashMap(int initialCapacity) : this(initialCapacity, 0.75f) { }
        /// <summary>
        /// loadFactor is ignored and never checked, whereas Java's HashMap throws
        /// IllegalArgumentException for a load factor that is not positive or is NaN.
        /// </summary>
        public HashMap(int initialCapacity, float loadFactor)
        {
            if (initialCapacity < 0) throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + initialCapacity);
            index = new SCG.Dictionary<object, Node>(Sys.Math.Min(initialCapacity, 1 << 16), MakeComparer());
        }
        public HashMap(Map m) : this(Sys.Math.Max(16, m.size())) { putAll(m); }
        internal virtual SCG.IEqualityComparer<object> MakeComparer() => JU.EqComparer.Instance;
        internal virtual void CheckKey(object k) { }
        internal virtual void CheckValue(object v) { }
        static object K(object k) => k ?? NullKey;

        Node Lookup(object key) => index.TryGetValue(K(key), out var n) ? n : null;
        void Unlink(Node n)
        {
            if (n.prev != null) n.prev.next = n.next; else head = n.next;
            if (n.next != null) n.next.prev = n.prev; else tail = n.prev;
            n.prev = n.next = null;
        }
        void Append(Node n)
        {
            n.prev = tail; n.next = null;
            if (tail != null) tail.next = n; else head = n;
            tail = n;
        }
        void Touch(Node n) { if (accessOrder && n != tail) { Unlink(n); Append(n); modCount++; } }
        internal void RemoveNode(Node n) { index.Remove(K(n.key)); Unlink(n); modCount++; }

        public override int size() => index.Count;
        public override bool isEmpty() => index.Count == 0;
        public override bool containsKey(object key) => index.ContainsKey(K(key));
        public override bool containsValue(object value)
        {
            for (Node n = head; n != null; n = n.next) if (JU.Eq(value, n.value)) return true;
            return false;
        }
        public override object get(object key)
        {
            Node n = Lookup(key);
            if (n == null) return null;
            Touch(n);
            return n.value;
        }
        public override object put(object key, object value)
        {
            CheckKey(key); CheckValue(value);
            Node n = Lookup(key);
            if (n != null) { object o = n.value; n.value = value; Touch(n); return o; }
            n = new Node(this, key, value);
            index[K(key)] = n;
            Append(n);
            modCount++;
            if (head != null && removeEldestEntry(head)) RemoveNode(head);
            return null;
        }
        protected internal virtual bool removeEldestEntry(Map.Entry eldest) => false;
        public override object remove(object key)
        {
            Node n = Lookup(key);
            if (n == null) return null;
            RemoveNode(n);
            return n.value;
        }
        public override void putAll(Map m)
        {
            for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); }
        }
        public override void clear() { index.Clear(); head = tail = null; modCount++; }
        /// <summary>
        /// No Touch is done here, so under access order a hit through getOrDefault leaves the entry
        /// where it is, unlike Java's LinkedHashMap, which moves it to the end just as get does.
        /// </summary>
        public override object getOrDefault(object key, object defaultValue) { Node n = Lookup(key); return n == null ? defaultValue : n.value; }
        public override void forEach(BiConsumer action)
        {
            int mc = modCount;
            // The check follows each action, so the walk stops right after the action that changed
            // the map and later entries are not visited, whereas Java's LinkedHashMap.forEach
            // finishes the walk and throws ConcurrentModificationException after it.
            for (Node n = head; n != null; n = n.next) { action.accept(n.key, n.value); if (mc != modCount) throw new ConcurrentModificationException(); }
        }
        public override Set entrySet() => new NodeSet(this, 0);
        public override Set keySet() => new NodeSet(this, 1);
        /// <summary>
        /// The values view is a NodeSet, so it is an instance of Set here, whereas Java's values()
        /// is only a Collection.
        /// </summary>
        public override Collection values() => new NodeSet(this, 2);
        public override object clone()
        {
            var c = (HashMap)MemberwiseClone();
            c.index = new SCG.Dictionary<object, Node>(MakeComparer());
            c.head = c.tail = null; c.modCount = 0;
            for (Node n = head; n != null; n = n.next) { var m = new Node(c, n.key, n.value); c.index[K(n.key)] = m; c.Append(m); }
            return c;
        }

        internal sealed class NodeSet : AbstractSet
        {
            readonly HashMap m; readonly int kind;
            internal NodeSet(HashMap m, int kind) { this.m = m; this.kind = kind; }
            public override Iterator iterator() => new NodeItr(m, kind);
            public override int size() => m.size();
            public override void clear() => m.clear();
            public override bool contains(object o)
            {
                switch (kind)
                {
                    case 1: return m.containsKey(o);
                    case 2: return m.containsValue(o);
                    default:
                        if (!(o is Map.Entry e)) return false;
                        Node n = m.Lookup(e.getKey());
                        return n != null && JU.Eq(n.value, e.getValue());
                }
            }
            public override bool remove(object o)
            {
                if (kind == 1) { Node n = m.Lookup(o); if (n == null) return false; m.RemoveNode(n); return true; }
                if (kind == 0) { if (!contains(o)) return false; m.RemoveNode(m.Lookup(((Map.Entry)o).getKey())); return true; }
                return base.remove(o);
            }
            // values() is a plain Collection in Java: its equality is identity.
            public override bool equals(object o) => kind == 2 ? ReferenceEquals(this, o) : base.equals(o);
            public override int hashCode() => kind == 2 ? Sys.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) : base.hashCode();
        }
        internal sealed class NodeItr : java.lang.Object, Iterator
        {
            readonly HashMap m; readonly int kind; Node nextNode, last; int expected;
            internal NodeItr(HashMap m, int kind) { this.m = m; this.kind = kind; nextNode = m.head; expected = m.modCount; }
            public bool hasNext() => nextNode != null;
            public object next()
            {
                if (m.modCount != expected) throw new ConcurrentModificationException();
                if (nextNode == null) throw new NoSuchElementException();
                last = nextNode; nextNode = nextNode.next;
                return kind == 0 ? last : kind == 1 ? last.key : last.value;
            }
            public void remove()
            {
                if (last == null) throw new java.lang.IllegalStateException();
                if (m.modCount != expected) throw new ConcurrentModificationException();
                m.RemoveNode(last); last = null; expected = m.modCount;
            }
        }
    }

    public partial class LinkedHashMap : HashMap
    {
        public LinkedHashMap() { }
        protected LinkedHashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public LinkedHashMap(int initialCapacity) : base(initialCapacity) { }
        public LinkedHashMap(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor) { }
        public LinkedHashMap(int initialCapacity, float loadFactor, bool accessOrder) : base(initialCapacity, loadFactor) { this.accessOrder = accessOrder; }
        public LinkedHashMap(Map m) : base(m) { }
    }

    public partial class IdentityHashMap : HashMap
    {
        public IdentityHashMap() { }
        public IdentityHashMap(int expectedMaxSize) : base(expectedMaxSize) { }
        public IdentityHashMap(Map m) : base(m) { }
        /// <summary>
        /// IdentityHashMap derives from HashMap here, so it is also an instance of HashMap, and
        /// only keys use the reference comparer: containsValue, entry equality and entry hash codes
        /// go through the base code with JU.Eq and JU.Hash, whereas Java's IdentityHashMap compares
        /// values and entries with == and hashes them with System.identityHashCode.
        /// </summary>
        internal override SCG.IEqualityComparer<object> MakeComparer() => JU.RefComparer.Instance;
    }

    // Entries are held strongly: .NET's collector does not tell when a key has gone.
    public partial class WeakHashMap : HashMap
    {
        public WeakHashMap() { }
        public WeakHashMap(int initialCapacity) : base(initialCapacity) { }
        public WeakHashMap(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor) { }
        public WeakHashMap(Map m) : base(m) { }
    }

    // TreeMap: a sorted array with binary search. Range views are live views over the same array.
    public partial class TreeMap : AbstractMap, NavigableMap, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        internal sealed class Node : java.lang.Object, Map.Entry
        {
            internal readonly object key; internal object value;
            internal Node(object k, object v) { key = k; value = v; }
            public object getKey() => key;
            public object getValue() => value;
            public object setValue(object v) { object o = value; value = v; return o; }
            public override bool equals(object o) => EntryEquals(this, o);
            public override int hashCode() => JU.Hash(key) ^ JU.Hash(value);
            public override string toString() => JU.Str(key) + "=" + JU.Str(value);
        }
        readonly Comparator cmp;
        readonly Sys.Func<object, object, int> cf;
        SCG.List<Node> nodes = new SCG.List<Node>();
        internal int modCount;

        public TreeMap() : this((Comparator)null) { }
        protected TreeMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public TreeMap(Comparator comparator) { cmp = comparator; cf = JU.Cmp(comparator); }
        public TreeMap(Map m) : this((Comparator)null) { putAll(m); }
        public TreeMap(SortedMap m) : this(m.comparator()) { putAll(m); }

        // index of key, or ~insertionPoint
        internal int Find(object key)
        {
            if (key == null && cmp == null) throw new java.lang.NullPointerException();
            int lo = 0, hi = nodes.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int c = cf(nodes[mid].key, key);
                if (c < 0) lo = mid + 1; else if (c > 0) hi = mid - 1; else return mid;
            }
            return ~lo;
        }
        internal int Compare(object a, object b) => cf(a, b);
        public virtual Comparator comparator() => cmp;
        public override int size() => nodes.Count;
        public override bool containsKey(object key) => Find(key) >= 0;
        public override object get(object key) { int i = Find(key); return i >= 0 ? nodes[i].value : null; }
        public override object put(object key, object value)
        {
            if (nodes.Count == 0) cf(key, key);
            int i = Find(key);
            if (i >= 0) { object o = nodes[i].value; nodes[i].value = value; return o; }
            nodes.Insert(~i, new Node(key, value));
            modCount++;
            return null;
        }
        public override object remove(object key)
        {
            int i = Find(key);
            if (i < 0) return null;
            object o = nodes[i].value;
            nodes.RemoveAt(i); modCount++;
            return o;
        }
        public override void clear() { nodes.Clear(); modCount++; }
        public override Set entrySet() => new RangeSet(new Range(this), 0);
        public override Set keySet() => navigableKeySet();
        /// <summary>
        /// As in HashMap, values here is a RangeSet and so an instance of Set, unlike Java's
        /// TreeMap.values(), which is only a Collection.
        /// </summary>
        public override Collection values() => new RangeSet(new Range(this), 2);
        public override object clone()
        {
            var c = (TreeMap)MemberwiseClone();
            c.nodes = new SCG.List<Node>();
            foreach (var n in nodes) c.nodes.Add(new Node(n.key, n.value));
            return c;
        }

        Range All => new Range(this);
        public virtual object firstKey() => All.firstKey();
        public virtual object lastKey() => All.lastKey();
        public virtual Map.Entry firstEntry() => All.firstEntry();
        public virtual Map.Entry lastEntry() => All.lastEntry();
        public virtual Map.Entry pollFirstEntry() => All.pollFirstEntry();
        public virtual Map.Entry pollLastEntry() => All.pollLastEntry();
        public virtual Map.Entry lowerEntry(object key) => All.lowerEntry(key);
        public virtual object lowerKey(object key) => All.lowerKey(key);
        public virtual Map.Entry floorEntry(object key) => All.floorEntry(key);
        public virtual object floorKey(object key) => All.floorKey(key);
        public virtual Map.Entry ceilingEntry(object key) => All.ceilingEntry(key);
        public virtual object ceilingKey(object key) => All.ceilingKey(key);
        public virtual Map.Entry higherEntry(object key) => All.higherEntry(key);
        public virtual object higherKey(object key) => All.higherKey(key);
        public virtual NavigableMap descendingMap() => All.descendingMap();
        public virtual NavigableSet navigableKeySet() => All.navigableKeySet();
        public virtual NavigableSet descendingKeySet() => All.descendingKeySet();
        public virtual NavigableMap subMap(object fromKey, bool fromInclusive, object toKey, bool toInclusive) => All.subMap(fromKey, fromInclusive, toKey, toInclusive);
        public virtual NavigableMap headMap(object toKey, bool inclusive) => All.headMap(toKey, inclusive);
        public virtual NavigableMap tailMap(object fromKey, bool inclusive) => All.tailMap(fromKey, inclusive);
        public virtual SortedMap subMap(object fromKey, object toKey) => subMap(fromKey, true, toKey, false);
        public virtual SortedMap headMap(object toKey) => headMap(toKey, false);
        public virtual SortedMap tailMap(object fromKey) => tailMap(fromKey, true);

        // A live range (optionally descending) of a TreeMap.
        internal sealed class Range : AbstractMap, NavigableMap
        {
            internal readonly TreeMap m;
            readonly bool hasLo, loIncl, hasHi, hiIncl, desc;
            readonly object lo, hi;
            internal Range(TreeMap m) { this.m = m; }
            internal Range(TreeMap m, bool hasLo, object lo, bool loIncl, bool hasHi, object hi, bool hiIncl, bool desc)
            { this.m = m; this.hasLo = hasLo; this.lo = lo; this.loIncl = loIncl; this.hasHi = hasHi; this.hi = hi; this.hiIncl = hiIncl; this.desc = desc; }
            bool TooLow(object k) { if (!hasLo) return false; int c = m.Compare(k, lo); return c < 0 || (c == 0 && !loIncl); }
            bool TooHigh(object k) { if (!hasHi) return false; int c = m.Compare(k, hi); return c > 0 || (c == 0 && !hiIncl); }
            internal bool In(object k) => !TooLow(k) && !TooHigh(k);
            // ascending bounds [start, end) in the node array
            internal int Start()
            {
                if (!hasLo) return 0;
                int i = m.Find(lo);
                return i >= 0 ? (loIncl ? i : i + 1) : ~i;
            }
            internal int End()
            {
                if (!hasHi) return m.nodes.Count;
                int i = m.Find(hi);
                return i >= 0 ? (hiIncl ? i + 1 : i) : ~i;
            }
            internal SCG.List<Node> Nodes()
            {
                int s = Start(), e = End();
                var l = e > s ? m.nodes.GetRange(s, e - s) : new SCG.List<Node>();
                if (desc) l.Reverse();
                return l;
            }
            Node At(int ascIndex) => ascIndex >= Start() && ascIndex < End() ? m.nodes[ascIndex] : null;
            // ascending neighbours
            Node Lower(object k, bool incl) { int i = m.Find(k); int j = i >= 0 ? (incl ? i : i - 1) : ~i - 1; return At(j); }
            Node Higher(object k, bool incl) { int i = m.Find(k); int j = i >= 0 ? (incl ? i : i + 1) : ~i; return At(j); }
            Node First() { var s = Start(); return s < End() ? m.nodes[s] : null; }
            Node Last() { var e = End(); return e > Start() ? m.nodes[e - 1] : null; }
            static object Key(Node n) => n?.key;
            static object KeyOrThrow(Node n) => n == null ? throw new NoSuchElementException() : n.key;
            static Map.Entry Snap(Node n) => n == null ? null : new SimpleImmutableEntry(n.key, n.value);

            public override int size() => Sys.Math.Max(0, End() - Start());
            public override bool containsKey(object key) => In(key) && m.containsKey(key);
            public override object get(object key) => In(key) ? m.get(key) : null;
            public override object put(object key, object value) => In(key) ? m.put(key, value) : throw new java.lang.IllegalArgumentException("key out of range");
            public override object remove(object key) => In(key) ? m.remove(key) : null;
            public override void clear() { int s = Start(), e = End(); if (e > s) { m.nodes.RemoveRange(s, e - s); m.modCount++; } }
            public override Set entrySet() => new RangeSet(this, 0);
            public override Set keySet() => navigableKeySet();
            public override Collection values() => new RangeSet(this, 2);
            public Comparator comparator() => desc ? Collections.reverseOrder(m.cmp) : m.cmp;
            public object firstKey() => KeyOrThrow(desc ? Last() : First());
            public object lastKey() => KeyOrThrow(desc ? First() : Last());
            public Map.Entry firstEntry() => Snap(desc ? Last() : First());
            public Map.Entry lastEntry() => Snap(desc ? First() : Last());
            public Map.Entry pollFirstEntry() { var n = desc ? Last() : First(); if (n != null) m.remove(n.key); return Snap(n); }
            public Map.Entry pollLastEntry() { var n = desc ? First() : Last(); if (n != null) m.remove(n.key); return Snap(n); }
            public Map.Entry lowerEntry(object k) => Snap(desc ? Higher(k, false) : Lower(k, false));
            public object lowerKey(object k) => Key(desc ? Higher(k, false) : Lower(k, false));
            public Map.Entry floorEntry(object k) => Snap(desc ? Higher(k, true) : Lower(k, true));
            public object floorKey(object k) => Key(desc ? Higher(k, true) : Lower(k, true));
            public Map.Entry ceilingEntry(object k) => Snap(desc ? Lower(k, true) : Higher(k, true));
            public object ceilingKey(object k) => Key(desc ? Lower(k, true) : Higher(k, true));
            public Map.Entry higherEntry(object k) => Snap(desc ? Lower(k, false) : Higher(k, false));
            public object higherKey(object k) => Key(desc ? Lower(k, false) : Higher(k, false));
            public NavigableMap descendingMap() => new Range(m, hasLo, lo, loIncl, hasHi, hi, hiIncl, !desc);
            /// <summary>
            /// The key views are TreeSet instances here, whereas Java's TreeMap returns its own
            /// key-set class, so an instanceof TreeSet test holds only in this stub.
            /// </summary>
            public NavigableSet navigableKeySet() => new TreeSet(this);
            public NavigableSet descendingKeySet() => new TreeSet((Range)descendingMap());
            NavigableMap Sub(bool hasA, object a, bool aIncl, bool hasB, object b, bool bIncl)
            {
                // a/b are in this view's order; convert to ascending bounds
                if (desc) { (hasA, a, aIncl, hasB, b, bIncl) = (hasB, b, bIncl, hasA, a, aIncl); }
                if (hasA && !In(a) && !(hasLo && m.Compare(a, lo) == 0)) throw new java.lang.IllegalArgumentException("fromKey out of range");
                if (hasB && !In(b) && !(hasHi && m.Compare(b, hi) == 0)) throw new java.lang.IllegalArgumentException("toKey out of range");
                return new Range(m, hasA || hasLo, hasA ? a : lo, hasA ? aIncl : loIncl, hasB || hasHi, hasB ? b : hi, hasB ? bIncl : hiIncl, desc);
            }
            public NavigableMap subMap(object fromKey, bool fromInclusive, object toKey, bool toInclusive)
            {
                if (m.Compare(fromKey, toKey) * (desc ? -1 : 1) > 0) throw new java.lang.IllegalArgumentException("fromKey > toKey");
                return Sub(true, fromKey, fromInclusive, true, toKey, toInclusive);
            }
            public NavigableMap headMap(object toKey, bool inclusive) => Sub(false, null, false, true, toKey, inclusive);
            public NavigableMap tailMap(object fromKey, bool inclusive) => Sub(true, fromKey, inclusive, false, null, false);
            public SortedMap subMap(object fromKey, object toKey) => subMap(fromKey, true, toKey, false);
            public SortedMap headMap(object toKey) => headMap(toKey, false);
            public SortedMap tailMap(object fromKey) => tailMap(fromKey, true);
        }

        internal sealed class RangeSet : AbstractSet
        {
            readonly Range r; readonly int kind;
            internal RangeSet(Range r, int kind) { this.r = r; this.kind = kind; }
            public override int size() => r.size();
            public override void clear() => r.clear();
            public override Iterator iterator() => new RangeItr(r, kind);
            public override bool contains(object o)
            {
                if (kind == 2) return base.contains(o);
                if (!(o is Map.Entry e) || !r.containsKey(e.getKey())) return false;
                return JU.Eq(r.get(e.getKey()), e.getValue());
            }
            public override bool remove(object o)
            {
                if (kind == 2 || !contains(o)) return kind == 2 && base.remove(o);
                r.remove(((Map.Entry)o).getKey());
                return true;
            }
            public override bool equals(object o) => kind == 2 ? ReferenceEquals(this, o) : base.equals(o);
            public override int hashCode() => kind == 2 ? Sys.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) : base.hashCode();
        }
        internal sealed class RangeItr : java.lang.Object, Iterator
        {
            readonly Range r; readonly int kind; readonly SCG.List<Node> snap; int pos, expected; Node last;
            internal RangeItr(Range r, int kind) { this.r = r; this.kind = kind; snap = r.Nodes(); expected = r.m.modCount; }
            public bool hasNext() => pos < snap.Count;
            public object next()
            {
                if (r.m.modCount != expected) throw new ConcurrentModificationException();
                if (pos >= snap.Count) throw new NoSuchElementException();
                last = snap[pos++];
                return kind == 0 ? last : kind == 1 ? last.key : last.value;
            }
            public void remove()
            {
                if (last == null) throw new java.lang.IllegalStateException();
                if (r.m.modCount != expected) throw new ConcurrentModificationException();
                r.m.remove(last.key); last = null; expected = r.m.modCount;
            }
        }
    }
}
