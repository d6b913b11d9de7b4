// Stand-in for the java.util.concurrent collections: blocking queues, ConcurrentHashMap, CopyOnWriteArrayList/Set, ConcurrentLinkedQueue.
using java.util.function;
using Sys = global::System;
using ST = global::System.Threading;
using SCG = global::System.Collections.Generic;

namespace java.util.concurrent
{
    public partial interface BlockingQueue : Queue
    {
        void put(object e);
        bool offer(object e, long timeout, TimeUnit unit);
        object take();
        object poll(long timeout, TimeUnit unit);
        int remainingCapacity();
        int drainTo(Collection c);
        int drainTo(Collection c, int maxElements);
    }
    public partial interface BlockingDeque : BlockingQueue, Deque { }
    public partial interface ConcurrentMap : Map { }
    public partial interface ConcurrentNavigableMap : ConcurrentMap, NavigableMap { }

    // A FIFO blocking queue on a monitor; capacity int.MaxValue by default.
    public partial class LinkedBlockingQueue : AbstractQueue, BlockingQueue, java.io.Serializable.__Interface
    {
        internal readonly SCG.LinkedList<object> items = new SCG.LinkedList<object>();
        internal readonly int capacity;
        internal int takers;
        public LinkedBlockingQueue() : this(int.MaxValue) { }
        public LinkedBlockingQueue(int capacity) { if (capacity <= 0 && !(this is SynchronousQueue)) throw new java.lang.IllegalArgumentException(); this.capacity = capacity; }
        public LinkedBlockingQueue(Collection c) : this() { addAll(c); }
        static object NN(object e) => e ?? throw new java.lang.NullPointerException();
        internal virtual bool HasRoom() => items.Count < capacity;
        public override Iterator iterator() { lock (items) return new Collections.SeqIterator(((SCG.IEnumerable<object>)new SCG.List<object>(items)).GetEnumerator()); }
        public override int size() { lock (items) return items.Count; }
        public override bool offer(object e)
        {
            NN(e);
            lock (items) { if (!HasRoom()) return false; items.AddLast(e); ST.Monitor.PulseAll(items); return true; }
        }
        public virtual bool offer(object e, long timeout, TimeUnit unit)
        {
            NN(e);
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (items)
            {
                while (!HasRoom()) { long left = end - Waits.Now(); if (left <= 0) return false; Waits.Wait(items, left); }
                items.AddLast(e); ST.Monitor.PulseAll(items); return true;
            }
        }
        public virtual void put(object e)
        {
            NN(e);
            lock (items) { while (!HasRoom()) Waits.Wait(items, -1); items.AddLast(e); ST.Monitor.PulseAll(items); }
        }
        object Take() { object o = items.First.Value; items.RemoveFirst(); ST.Monitor.PulseAll(items); return o; }
        public override object poll() { lock (items) return items.Count == 0 ? null : Take(); }
        public virtual object poll(long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (items)
            {
                takers++;
                try
                {
                    ST.Monitor.PulseAll(items);
                    while (items.Count == 0) { long left = end - Waits.Now(); if (left <= 0) return null; Waits.Wait(items, left); }
                    return Take();
                }
                finally { takers--; }
            }
        }
        public virtual object take()
        {
            lock (items)
            {
                takers++;
                try { ST.Monitor.PulseAll(items); while (items.Count == 0) Waits.Wait(items, -1); return Take(); }
                finally { takers--; }
            }
        }
        public override object peek() { lock (items) return items.Count == 0 ? null : items.First.Value; }
        /// <summary>
        /// A queue built without a bound reports int.MaxValue however many elements it holds,
        /// whereas Java's LinkedBlockingQueue reports Integer.MAX_VALUE minus its current size.
        /// </summary>
        public virtual int remainingCapacity() { lock (items) return capacity == int.MaxValue ? int.MaxValue : capacity - items.Count; }
        public override bool remove(object o) { lock (items) { var n = items.First; while (n != null) { if (JU.Eq(o, n.Value)) { items.Remove(n); ST.Monitor.PulseAll(items); return true; } n = n.Next; } return false; } }
        public override bool contains(object o) { lock (items) { foreach (var x in items) if (JU.Eq(o, x)) return true; return false; } }
        public override void clear() { lock (items) { items.Clear(); ST.Monitor.PulseAll(items); } }
        public override object[] toArray() { lock (items) { var a = new object[items.Count]; items.CopyTo(a, 0); return a; } }
        public virtual int drainTo(Collection c) => drainTo(c, int.MaxValue);
        /// <summary>
        /// This queue itself is not refused as a target, unlike Java, which throws
        /// IllegalArgumentException; a null target is not checked up front either, where Java
        /// throws NullPointerException.
        /// </summary>
        public virtual int drainTo(Collection c, int maxElements)
        {
            int n = 0;
            lock (items) { while (n < maxElements && items.Count > 0) { c.add(Take()); n++; } }
            return n;
        }
    }

    public partial class ArrayBlockingQueue : LinkedBlockingQueue
    {
        public ArrayBlockingQueue(int capacity) : base(capacity) { }
        /// <summary>
        /// The fair flag is ignored, while Java's ArrayBlockingQueue with fair set to true serves
        /// blocked threads in FIFO order.
        /// </summary>
        public ArrayBlockingQueue(int capacity, bool fair) : base(capacity) { }
    }
    public partial class LinkedBlockingDeque : LinkedBlockingQueue
    {
        public LinkedBlockingDeque() { }
        public LinkedBlockingDeque(int capacity) : base(capacity) { }
    }
    // Hands an element over only to a waiting taker.
    public partial class SynchronousQueue : LinkedBlockingQueue
    {
        public SynchronousQueue() : base(0) { }
        /// <summary>
        /// The fair flag is ignored, while Java's fair SynchronousQueue pairs waiting threads in
        /// FIFO order.
        /// </summary>
        public SynchronousQueue(bool fair) : base(0) { }
        /// <summary>
        /// An element offered to a waiting taker stays in items until that taker wakes, so size,
        /// peek, contains and iteration can see it, unlike Java's SynchronousQueue, whose size() is
        /// always 0 and peek() always null.
        /// </summary>
        internal override bool HasRoom() => takers > items.Count;
    }
    public partial class PriorityBlockingQueue : LinkedBlockingQueue
    {
        readonly Comparator cmp;
        public PriorityBlockingQueue() { }
        /// <summary>
        /// initialCapacity is ignored here and in the next constructor, check included, while Java
        /// throws IllegalArgumentException when it is below 1.
        /// </summary>
        public PriorityBlockingQueue(int initialCapacity) { }
        public PriorityBlockingQueue(int initialCapacity, Comparator comparator) { cmp = comparator; }
        public override bool offer(object e)
        {
            if (e == null) throw new java.lang.NullPointerException();
            var f = JU.Cmp(cmp);
            lock (items)
            {
                var n = items.First;
                while (n != null && f(n.Value, e) <= 0) n = n.Next;
                if (n == null) items.AddLast(e); else items.AddBefore(n, e);
                ST.Monitor.PulseAll(items);
                return true;
            }
        }
        public override void put(object e) => offer(e);
        public override bool offer(object e, long timeout, TimeUnit unit) => offer(e);
        public override bool add(object e) => offer(e);
    }

    public partial class ConcurrentLinkedQueue : LinkedBlockingQueue
    {
        /// <summary>
        /// Java's ConcurrentLinkedQueue is not a BlockingQueue; this one inherits blocking put,
        /// take and the timed offer and poll from LinkedBlockingQueue.
        /// </summary>
        public ConcurrentLinkedQueue() { }
        public ConcurrentLinkedQueue(Collection c) : base(c) { }
    }
    public partial class ConcurrentLinkedDeque : java.util.LinkedList
    {
        public ConcurrentLinkedDeque() { }
    }

    // ConcurrentHashMap: a locked HashMap; iterators work over snapshots (weakly consistent, never throw ConcurrentModificationException).
    public partial class ConcurrentHashMap : AbstractMap, ConcurrentMap, java.io.Serializable.__Interface
    {
        readonly HashMap m;
        public ConcurrentHashMap() { m = new HashMap(); }
        protected ConcurrentHashMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public ConcurrentHashMap(int initialCapacity) { m = new HashMap(initialCapacity); }
        public ConcurrentHashMap(int initialCapacity, float loadFactor) { m = new HashMap(initialCapacity, loadFactor); }
        /// <summary>
        /// concurrencyLevel is ignored without a check, while Java throws IllegalArgumentException
        /// when it is not positive.
        /// </summary>
        public ConcurrentHashMap(int initialCapacity, float loadFactor, int concurrencyLevel) { m = new HashMap(initialCapacity, loadFactor); }
        public ConcurrentHashMap(Map source) : this() { putAll(source); }
        static object NN(object o) => o ?? throw new java.lang.NullPointerException();

        public override int size() { lock (m) return m.size(); }
        public override bool isEmpty() { lock (m) return m.isEmpty(); }
        public virtual long mappingCount() => size();
        public override bool containsKey(object k) { NN(k); lock (m) return m.containsKey(k); }
        public override bool containsValue(object v) { NN(v); lock (m) return m.containsValue(v); }
        public virtual bool contains(object v) => containsValue(v);
        public override object get(object k) { NN(k); lock (m) return m.get(k); }
        public override object getOrDefault(object k, object d) { object v = get(k); return v ?? d; }
        public override object put(object k, object v) { NN(k); NN(v); lock (m) return m.put(k, v); }
        public override void putAll(Map src) { for (Iterator it = src.entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); } }
        public override object remove(object k) { NN(k); lock (m) return m.remove(k); }
        public override void clear() { lock (m) m.clear(); }
        public override object putIfAbsent(object k, object v) { NN(k); NN(v); lock (m) { object o = m.get(k); if (o == null) m.put(k, v); return o; } }
        public override bool remove(object k, object v) { NN(k); if (v == null) return false; lock (m) { if (!JU.Eq(m.get(k), v)) return false; m.remove(k); return true; } }
        public override bool replace(object k, object o, object n) { NN(k); NN(o); NN(n); lock (m) { if (!JU.Eq(m.get(k), o)) return false; m.put(k, n); return true; } }
        public override object replace(object k, object v) { NN(k); NN(v); lock (m) return m.containsKey(k) ? m.put(k, v) : null; }
        public override object computeIfAbsent(object k, Function f) { NN(k); lock (m) return Map.__DefaultMethods.computeIfAbsent(m, k, f); }
        public override object computeIfPresent(object k, BiFunction f) { NN(k); lock (m) return Map.__DefaultMethods.computeIfPresent(m, k, f); }
        public override object compute(object k, BiFunction f) { NN(k); lock (m) return Map.__DefaultMethods.compute(m, k, f); }
        public override object merge(object k, object v, BiFunction f) { NN(k); NN(v); lock (m) return Map.__DefaultMethods.merge(m, k, v, f); }
        public override void forEach(BiConsumer action) { foreach (Map.Entry e in Snapshot()) action.accept(e.getKey(), e.getValue()); }
        public override void replaceAll(BiFunction f) { lock (m) m.replaceAll(f); }
        internal Map.Entry[] Snapshot()
        {
            lock (m)
            {
                var a = new Map.Entry[m.size()]; int i = 0;
                for (Iterator it = m.entrySet().iterator(); it.hasNext();) a[i++] = (Map.Entry)it.next();
                return a;
            }
        }
        public override Set entrySet() => new View(this, 0);
        public override Set keySet() => new View(this, 1);
        public override Collection values() => new View(this, 2);
        public virtual Enumeration keys() => new Collections.IterEnumeration(keySet().iterator());
        public virtual Enumeration elements() => new Collections.IterEnumeration(values().iterator());
        public static Set newKeySet() => Collections.newSetFromMap(new ConcurrentHashMap());
        public static Set newKeySet(int initialCapacity) => Collections.newSetFromMap(new ConcurrentHashMap(initialCapacity));
        public override bool equals(object o) { lock (m) return ReferenceEquals(o, this) || m.equals(o); }
        public override int hashCode() { lock (m) return m.hashCode(); }
        public override string toString() { lock (m) return m.toString(); }

        sealed class View : AbstractSet
        {
            readonly ConcurrentHashMap c; readonly int kind;
            internal View(ConcurrentHashMap c, int kind) { this.c = c; this.kind = kind; }
            public override int size() => c.size();
            public override void clear() => c.clear();
            public override bool contains(object o) => kind == 1 ? c.containsKey(o) : kind == 2 ? c.containsValue(o) : o is Map.Entry e && e.getKey() != null && JU.Eq(c.get(e.getKey()), e.getValue());
            public override bool remove(object o)
            {
                if (kind == 1) return c.remove(o) != null;
                if (kind == 0) return o is Map.Entry e && c.remove(e.getKey(), e.getValue());
                return base.remove(o);
            }
            public override bool add(object e) => kind == 1 ? throw new java.lang.UnsupportedOperationException() : base.add(e);
            public override Iterator iterator() => new Itr(c, kind, c.Snapshot());
            public override bool equals(object o) => kind == 2 ? ReferenceEquals(this, o) : base.equals(o);
            public override int hashCode() => kind == 2 ? Sys.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) : base.hashCode();
        }
        sealed class Itr : java.lang.Object, Iterator, Enumeration
        {
            readonly ConcurrentHashMap c; readonly int kind; readonly Map.Entry[] snap; int pos; Map.Entry last;
            internal Itr(ConcurrentHashMap c, int kind, Map.Entry[] snap) { this.c = c; this.kind = kind; this.snap = snap; }
            public bool hasNext() => pos < snap.Length;
            public object next()
            {
                if (pos >= snap.Length) throw new NoSuchElementException();
                last = snap[pos++];
                return kind == 0 ? new Entry(c, last.getKey(), last.getValue()) : kind == 1 ? last.getKey() : last.getValue();
            }
            public void remove() { if (last == null) throw new java.lang.IllegalStateException(); c.remove(last.getKey()); last = null; }
            public bool hasMoreElements() => hasNext();
            public object nextElement() => next();
        }
        sealed class Entry : AbstractMap.SimpleEntry
        {
            readonly ConcurrentHashMap c;
            internal Entry(ConcurrentHashMap c, object k, object v) : base(k, v) => this.c = c;
            public override object setValue(object v) { c.put(getKey(), v); return base.setValue(v); }
        }
    }

    public partial class ConcurrentSkipListMap : TreeMap, ConcurrentNavigableMap
    {
        public ConcurrentSkipListMap() { }
        public ConcurrentSkipListMap(Comparator c) : base(c) { }
    }
    public partial class ConcurrentSkipListSet : TreeSet
    {
        public ConcurrentSkipListSet() { }
        public ConcurrentSkipListSet(Comparator c) : base(c) { }
    }

    // Copy-on-write list: every change copies the array; iterators walk the array they started with.
    public partial class CopyOnWriteArrayList : AbstractList, RandomAccess, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        volatile object[] arr = Sys.Array.Empty<object>();
        readonly object sync = new object();
        public CopyOnWriteArrayList() { }
        protected CopyOnWriteArrayList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public CopyOnWriteArrayList(Collection c) { arr = c.toArray(); }
        public CopyOnWriteArrayList(object[] a) { arr = (object[])a.Clone(); }
        void Range(int i, int n) { if (i < 0 || i >= n) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + n); }
        public override int size() => arr.Length;
        public override object get(int index) { var a = arr; Range(index, a.Length); return a[index]; }
        public override object set(int index, object e) { lock (sync) { var a = (object[])arr.Clone(); Range(index, a.Length); object o = a[index]; a[index] = e; arr = a; return o; } }
        public override bool add(object e) { lock (sync) { var a = arr; var b = new object[a.Length + 1]; a.CopyTo(b, 0); b[a.Length] = e; arr = b; return true; } }
        public override void add(int index, object e)
        {
            lock (sync)
            {
                var a = arr;
                if (index < 0 || index > a.Length) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + a.Length);
                var l = new SCG.List<object>(a); l.Insert(index, e); arr = l.ToArray();
            }
        }
        public override object remove(int index) { lock (sync) { var a = arr; Range(index, a.Length); var l = new SCG.List<object>(a); object o = l[index]; l.RemoveAt(index); arr = l.ToArray(); return o; } }
        public override bool remove(object o) { lock (sync) { int i = indexOf(o); if (i < 0) return false; remove(i); return true; } }
        public virtual bool addIfAbsent(object e) { lock (sync) { if (indexOf(e) >= 0) return false; return add(e); } }
        public virtual int addAllAbsent(Collection c) { int n = 0; lock (sync) for (Iterator it = c.iterator(); it.hasNext();) if (addIfAbsent(it.next())) n++; return n; }
        public override bool addAll(Collection c) { object[] x = c.toArray(); if (x.Length == 0) return false; lock (sync) { var l = new SCG.List<object>(arr); l.AddRange(x); arr = l.ToArray(); } return true; }
        /// <summary>
        /// An index outside 0..size makes List.InsertRange throw .NET's
        /// ArgumentOutOfRangeException, where Java throws IndexOutOfBoundsException.
        /// </summary>
        public override bool addAll(int index, Collection c) { object[] x = c.toArray(); lock (sync) { var l = new SCG.List<object>(arr); l.InsertRange(index, x); arr = l.ToArray(); } return x.Length > 0; }
        public override bool removeAll(Collection c) { lock (sync) { var l = new SCG.List<object>(arr); int n = l.RemoveAll(c.contains); arr = l.ToArray(); return n > 0; } }
        public override bool retainAll(Collection c) { lock (sync) { var l = new SCG.List<object>(arr); int n = l.RemoveAll(o => !c.contains(o)); arr = l.ToArray(); return n > 0; } }
        public override bool removeIf(Predicate p) { lock (sync) { var l = new SCG.List<object>(arr); int n = l.RemoveAll(p.test); arr = l.ToArray(); return n > 0; } }
        public override void clear() { lock (sync) arr = Sys.Array.Empty<object>(); }
        public override object[] toArray() => (object[])arr.Clone();
        public override int indexOf(object o) { var a = arr; for (int i = 0; i < a.Length; i++) if (JU.Eq(o, a[i])) return i; return -1; }
        public override bool contains(object o) => indexOf(o) >= 0;
        public override void sort(Comparator c) { lock (sync) { var a = (object[])arr.Clone(); Arrays.sort(a, c); arr = a; } }
        public override void forEach(Consumer action) { foreach (var o in arr) action.accept(o); }
        public override Iterator iterator() => new Snap(arr, 0);
        public override ListIterator listIterator() => new Snap(arr, 0);
        /// <summary>
        /// index is not checked, whereas Java throws IndexOutOfBoundsException for an index below 0
        /// or above size().
        /// </summary>
        public override ListIterator listIterator(int index) => new Snap(arr, index);
        public override object clone() { var c = (CopyOnWriteArrayList)MemberwiseClone(); return c; }
        sealed class Snap : java.lang.Object, ListIterator
        {
            readonly object[] a; int i;
            internal Snap(object[] a, int i) { this.a = a; this.i = i; }
            public bool hasNext() => i < a.Length;
            public object next() => i < a.Length ? a[i++] : throw new NoSuchElementException();
            public bool hasPrevious() => i > 0;
            public object previous() => i > 0 ? a[--i] : throw new NoSuchElementException();
            public int nextIndex() => i;
            public int previousIndex() => i - 1;
            public void remove() => throw new java.lang.UnsupportedOperationException();
            public void set(object e) => throw new java.lang.UnsupportedOperationException();
            public void add(object e) => throw new java.lang.UnsupportedOperationException();
        }
    }

    public partial class CopyOnWriteArraySet : AbstractSet, java.io.Serializable.__Interface
    {
        readonly CopyOnWriteArrayList al;
        public CopyOnWriteArraySet() { al = new CopyOnWriteArrayList(); }
        public CopyOnWriteArraySet(Collection c) : this() { al.addAllAbsent(c); }
        public override int size() => al.size();
        public override bool contains(object o) => al.contains(o);
        public override bool add(object e) => al.addIfAbsent(e);
        public override bool remove(object o) => al.remove(o);
        public override void clear() => al.clear();
        public override object[] toArray() => al.toArray();
        public override Iterator iterator() => al.iterator();
        public override bool removeIf(Predicate p) => al.removeIf(p);
    }
}
