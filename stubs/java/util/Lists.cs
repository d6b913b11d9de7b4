// Stand-in for java.util ArrayList, Vector, Stack, LinkedList, ArrayDeque (array-backed, Java semantics).
using java.util.function;
using Sys = global::System;
using SList = global::System.Collections.Generic.List<object>;

namespace java.util
{
    // Shared array-backed body of ArrayList, Vector and LinkedList.
    public abstract partial class __ArrayBackedList : AbstractList, RandomAccess, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        internal SList items;
        protected __ArrayBackedList() { items = new SList(); }
        protected __ArrayBackedList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        protected __ArrayBackedList(int capacity)
        {
            if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + capacity);
            items = new SList(capacity);
        }
        protected __ArrayBackedList(Collection c) { items = new SList(c.toArray()); }

        internal void Check(int index) { if (index < 0 || index >= items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count); }
        public override int size() => items.Count;
        public override bool isEmpty() => items.Count == 0;
        public override object get(int index) { Check(index); return items[index]; }
        public override object set(int index, object element) { Check(index); object o = items[index]; items[index] = element; return o; }
        public override bool add(object e) { modCount++; items.Add(e); return true; }
        public override void add(int index, object element)
        {
            if (index < 0 || index > items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            modCount++; items.Insert(index, element);
        }
        public override object remove(int index) { Check(index); modCount++; object o = items[index]; items.RemoveAt(index); return o; }
        public override bool remove(object o)
        {
            int i = indexOf(o);
            if (i < 0) return false;
            modCount++; items.RemoveAt(i);
            return true;
        }
        public override int indexOf(object o) { for (int i = 0; i < items.Count; i++) if (JU.Eq(o, items[i])) return i; return -1; }
        public override int lastIndexOf(object o) { for (int i = items.Count - 1; i >= 0; i--) if (JU.Eq(o, items[i])) return i; return -1; }
        public override bool contains(object o) => indexOf(o) >= 0;
        public override void clear() { modCount++; items.Clear(); }
        public override bool addAll(Collection c) { object[] a = c.toArray(); modCount++; items.AddRange(a); return a.Length != 0; }
        public override bool addAll(int index, Collection c)
        {
            if (index < 0 || index > items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            object[] a = c.toArray(); modCount++; items.InsertRange(index, a); return a.Length != 0;
        }
        protected internal override void removeRange(int fromIndex, int toIndex) { modCount++; items.RemoveRange(fromIndex, toIndex - fromIndex); }
        public override bool removeAll(Collection c) { if (c == null) throw new java.lang.NullPointerException(); modCount++; return items.RemoveAll(c.contains) > 0; }
        public override bool retainAll(Collection c) { if (c == null) throw new java.lang.NullPointerException(); modCount++; return items.RemoveAll(o => !c.contains(o)) > 0; }
        public override bool removeIf(Predicate filter) { int n = items.RemoveAll(filter.test); if (n > 0) modCount++; return n > 0; }
        public override object[] toArray() => items.ToArray();
        public override void forEach(Consumer action)
        {
            int mc = modCount;
            for (int i = 0; i < items.Count && mc == modCount; i++) action.accept(items[i]);
            if (mc != modCount) throw new ConcurrentModificationException();
        }
        public override void sort(Comparator c)
        {
            object[] a = items.ToArray();
            Arrays.sort(a, c);
            items.Clear(); items.AddRange(a);
            modCount++;
        }
        public override void replaceAll(UnaryOperator op) { for (int i = 0; i < items.Count; i++) items[i] = op.apply(items[i]); modCount++; }
        public override object clone()
        {
            var c = (__ArrayBackedList)MemberwiseClone();
            c.items = new SList(items);
            c.modCount = 0;
            return c;
        }
        public virtual void ensureCapacity(int minCapacity) { if (items.Capacity < minCapacity) items.Capacity = minCapacity; }
        public virtual void trimToSize() => items.TrimExcess();
    }

    public partial class ArrayList : __ArrayBackedList
    {
        public ArrayList() { }
        protected ArrayList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public ArrayList(int initialCapacity) : base(initialCapacity) { }
        public ArrayList(Collection c) : base(c) { }
    }

    public partial class Vector : __ArrayBackedList
    {
        /// <summary>
        /// Each read returns a fresh copy of the elements, so writing into it never changes the
        /// vector, unlike Java, where elementData is the live backing array.
        /// </summary>
        protected object[] elementData => items.ToArray();
        public Vector() { }
        protected Vector(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Vector(int initialCapacity) : base(initialCapacity) { }
        /// <summary>
        /// capacityIncrement is ignored here, so growth and capacity() follow the .NET list,
        /// whereas Java's Vector grows by this step whenever it is positive.
        /// </summary>
        public Vector(int initialCapacity, int capacityIncrement) : base(initialCapacity) { }
        public Vector(Collection c) : base(c) { }
        public virtual object elementAt(int index) { if (index >= items.Count) throw new java.lang.ArrayIndexOutOfBoundsException(index + " >= " + items.Count); return get(index); }
        public virtual object firstElement() => items.Count == 0 ? throw new NoSuchElementException() : items[0];
        public virtual object lastElement() => items.Count == 0 ? throw new NoSuchElementException() : items[items.Count - 1];
        public virtual void addElement(object o) => add(o);
        public virtual void insertElementAt(object o, int index) => add(index, o);
        public virtual void setElementAt(object o, int index) => set(index, o);
        public virtual void removeElementAt(int index) => remove(index);
        public virtual bool removeElement(object o) => remove(o);
        public virtual void removeAllElements() => clear();
        public virtual int indexOf(object o, int index) { for (int i = index; i < items.Count; i++) if (JU.Eq(o, items[i])) return i; return -1; }
        /// <summary>
        /// An index at or past the size reaches the .NET indexer and throws its exception, whereas
        /// Java's Vector throws IndexOutOfBoundsException for an index at or past the size.
        /// </summary>
        public virtual int lastIndexOf(object o, int index) { for (int i = index; i >= 0; i--) if (JU.Eq(o, items[i])) return i; return -1; }
        public virtual void copyInto(object[] array) => items.CopyTo(array);
        public virtual int capacity() => items.Capacity;
        public virtual void setSize(int newSize)
        {
            modCount++;
            if (newSize < items.Count) items.RemoveRange(newSize, items.Count - newSize);
            else while (items.Count < newSize) items.Add(null);
        }
        public virtual Enumeration elements() => new Collections.IterEnumeration(iterator());
    }

    public partial class Stack : Vector
    {
        public Stack() { }
        public virtual object push(object item) { add(item); return item; }
        public virtual object pop() { object o = peek(); remove(items.Count - 1); return o; }
        public virtual object peek() => items.Count == 0 ? throw new EmptyStackException() : items[items.Count - 1];
        public virtual bool empty() => items.Count == 0;
        public virtual int search(object o) { int i = lastIndexOf(o); return i >= 0 ? items.Count - i : -1; }
    }

    public partial class LinkedList : __ArrayBackedList, Deque
    {
        /// <summary>
        /// LinkedList here shares the array-backed body, so it implements RandomAccess, which
        /// Java's LinkedList does not, and code that branches on RandomAccess takes the other path.
        /// </summary>
        public LinkedList() { }
        protected LinkedList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public LinkedList(Collection c) : base(c) { }
        public virtual void addFirst(object e) => add(0, e);
        public virtual void addLast(object e) => add(e);
        public virtual bool offerFirst(object e) { addFirst(e); return true; }
        public virtual bool offerLast(object e) { addLast(e); return true; }
        public virtual bool offer(object e) => add(e);
        public virtual object removeFirst() => items.Count == 0 ? throw new NoSuchElementException() : remove(0);
        public virtual object removeLast() => items.Count == 0 ? throw new NoSuchElementException() : remove(items.Count - 1);
        public virtual object pollFirst() => items.Count == 0 ? null : remove(0);
        public virtual object pollLast() => items.Count == 0 ? null : remove(items.Count - 1);
        public virtual object getFirst() => items.Count == 0 ? throw new NoSuchElementException() : items[0];
        public virtual object getLast() => items.Count == 0 ? throw new NoSuchElementException() : items[items.Count - 1];
        public virtual object peekFirst() => items.Count == 0 ? null : items[0];
        public virtual object peekLast() => items.Count == 0 ? null : items[items.Count - 1];
        public virtual object remove() => removeFirst();
        public virtual object poll() => pollFirst();
        public virtual object element() => getFirst();
        public virtual object peek() => peekFirst();
        public virtual void push(object e) => addFirst(e);
        public virtual object pop() => removeFirst();
        public virtual bool removeFirstOccurrence(object o) => remove(o);
        public virtual bool removeLastOccurrence(object o) { int i = lastIndexOf(o); if (i < 0) return false; remove(i); return true; }
        public virtual Iterator descendingIterator() => new Collections.ReverseItr(this);
    }

    public partial class ArrayDeque : AbstractCollection, Deque, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        readonly LinkedList list;
        public ArrayDeque() { list = new LinkedList(); }
        public ArrayDeque(int numElements) : this() { }
        public ArrayDeque(Collection c) : this() { addAll(c); }
        static object NN(object e) => e ?? throw new java.lang.NullPointerException();
        public override Iterator iterator() => list.iterator();
        public override int size() => list.size();
        public override bool add(object e) => list.add(NN(e));
        public override bool remove(object o) => list.remove(o);
        public override bool contains(object o) => list.contains(o);
        public override void clear() => list.clear();
        public override object[] toArray() => list.toArray();
        public virtual void addFirst(object e) => list.addFirst(NN(e));
        public virtual void addLast(object e) => list.addLast(NN(e));
        public virtual bool offerFirst(object e) => list.offerFirst(NN(e));
        public virtual bool offerLast(object e) => list.offerLast(NN(e));
        public virtual bool offer(object e) => list.offer(NN(e));
        public virtual object removeFirst() => list.removeFirst();
        public virtual object removeLast() => list.removeLast();
        public virtual object pollFirst() => list.pollFirst();
        public virtual object pollLast() => list.pollLast();
        public virtual object getFirst() => list.getFirst();
        public virtual object getLast() => list.getLast();
        public virtual object peekFirst() => list.peekFirst();
        public virtual object peekLast() => list.peekLast();
        public virtual object remove() => list.removeFirst();
        public virtual object poll() => list.pollFirst();
        public virtual object element() => list.getFirst();
        public virtual object peek() => list.peekFirst();
        public virtual void push(object e) => list.push(NN(e));
        public virtual object pop() => list.pop();
        public virtual bool removeFirstOccurrence(object o) => list.removeFirstOccurrence(o);
        public virtual bool removeLastOccurrence(object o) => list.removeLastOccurrence(o);
        public virtual Iterator descendingIterator() => list.descendingIterator();
        /// <summary>
        /// The copy is always a plain ArrayDeque filled by adding the elements, whereas Java's
        /// clone goes through Object.clone and keeps the runtime subclass.
        /// </summary>
        public override object clone() { var d = new ArrayDeque(); d.addAll(this); return d; }
    }
}
