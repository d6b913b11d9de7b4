// Stand-in for java.util HashSet, LinkedHashSet, TreeSet (backed by the stand-in maps).
using Sys = global::System;

namespace java.util
{
    public partial class HashSet : AbstractSet, Set, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        internal HashMap map;
        static readonly object Present = new java.lang.Object();
        public HashSet() { map = new HashMap(); }
        protected HashSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public HashSet(int initialCapacity) { map = new HashMap(initialCapacity); }
        public HashSet(int initialCapacity, float loadFactor) { map = new HashMap(initialCapacity, loadFactor); }
        public HashSet(Collection c) : this(Sys.Math.Max(16, c.size())) { addAll(c); }
        internal HashSet(HashMap m) { map = m; }
        public override Iterator iterator() => map.keySet().iterator();
        public override int size() => map.size();
        public override bool isEmpty() => map.isEmpty();
        public override bool contains(object o) => map.containsKey(o);
        public override bool add(object e) => map.put(e, Present) == null;
        public override bool remove(object o) => map.remove(o) == Present;
        public override void clear() => map.clear();
        public override object clone() { var c = (HashSet)MemberwiseClone(); c.map = (HashMap)map.clone(); return c; }
    }

    public partial class LinkedHashSet : HashSet
    {
        /// <summary>
        /// The inherited map is a plain HashMap, not a LinkedHashMap as in Java, so insertion order
        /// is kept only if that map keeps it.
        /// </summary>
        public LinkedHashSet() { }
        public LinkedHashSet(int initialCapacity) : base(initialCapacity) { }
        public LinkedHashSet(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor) { }
        public LinkedHashSet(Collection c) : base(c) { }
    }

    public partial class TreeSet : AbstractSet, NavigableSet, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        NavigableMap m;
        static readonly object Present = new java.lang.Object();
        public TreeSet() { m = new TreeMap(); }
        protected TreeSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public TreeSet(Comparator comparator) { m = new TreeMap(comparator); }
        public TreeSet(Collection c) : this() { addAll(c); }
        public TreeSet(SortedSet s) : this(s.comparator()) { addAll(s); }
        internal TreeSet(NavigableMap map) { m = map; }
        public override Iterator iterator() => new TreeMap.RangeItr(m as TreeMap.Range ?? new TreeMap.Range((TreeMap)m), 1);
        public override int size() => m.size();
        public override bool isEmpty() => m.isEmpty();
        public override bool contains(object o) => m.containsKey(o);
        public override bool add(object e) { if (m.containsKey(e)) return false; m.put(e, Present); return true; }
        public override bool remove(object o) { if (!m.containsKey(o)) return false; m.remove(o); return true; }
        public override void clear() => m.clear();
        public virtual Comparator comparator() => m.comparator();
        public virtual object first() => m.firstKey();
        public virtual object last() => m.lastKey();
        public virtual object lower(object e) => m.lowerKey(e);
        public virtual object floor(object e) => m.floorKey(e);
        public virtual object ceiling(object e) => m.ceilingKey(e);
        public virtual object higher(object e) => m.higherKey(e);
        public virtual object pollFirst() => m.pollFirstEntry()?.getKey();
        public virtual object pollLast() => m.pollLastEntry()?.getKey();
        public virtual NavigableSet descendingSet() => new TreeSet(m.descendingMap());
        public virtual Iterator descendingIterator() => descendingSet().iterator();
        public virtual NavigableSet subSet(object from, bool fromIncl, object to, bool toIncl) => new TreeSet(m.subMap(from, fromIncl, to, toIncl));
        public virtual NavigableSet headSet(object to, bool incl) => new TreeSet(m.headMap(to, incl));
        public virtual NavigableSet tailSet(object from, bool incl) => new TreeSet(m.tailMap(from, incl));
        public virtual SortedSet subSet(object from, object to) => subSet(from, true, to, false);
        public virtual SortedSet headSet(object to) => headSet(to, false);
        public virtual SortedSet tailSet(object from) => tailSet(from, true);
        public override object clone() => new TreeSet((SortedSet)this);
    }
}
