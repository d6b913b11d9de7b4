// Stand-in for java.util AbstractCollection, AbstractList, AbstractSequentialList, AbstractSet, AbstractQueue.
using java.util.function;
using Sys = global::System;

namespace java.util
{
    public abstract partial class AbstractCollection : java.lang.Object, Collection
    {
        protected AbstractCollection() { }
        public abstract Iterator iterator();
        public abstract int size();
        public virtual bool isEmpty() => size() == 0;
        public virtual bool contains(object o)
        {
            for (Iterator it = iterator(); it.hasNext();) if (JU.Eq(o, it.next())) return true;
            return false;
        }
        public virtual object[] toArray()
        {
            var l = new Sys.Collections.Generic.List<object>(size());
            for (Iterator it = iterator(); it.hasNext();) l.Add(it.next());
            return l.ToArray();
        }
        public virtual object[] toArray(object[] a)
        {
            object[] src = toArray();
            if (a.Length < src.Length) a = (object[])Sys.Array.CreateInstance(a.GetType().GetElementType(), src.Length);
            Sys.Array.Copy(src, a, src.Length);
            if (a.Length > src.Length) a[src.Length] = null;
            return a;
        }
        public virtual bool add(object e) => throw new java.lang.UnsupportedOperationException();
        public virtual bool remove(object o)
        {
            for (Iterator it = iterator(); it.hasNext();)
                if (JU.Eq(o, it.next())) { it.remove(); return true; }
            return false;
        }
        public virtual bool containsAll(Collection c)
        {
            for (Iterator it = c.iterator(); it.hasNext();) if (!contains(it.next())) return false;
            return true;
        }
        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            for (Iterator it = c.iterator(); it.hasNext();) if (add(it.next())) changed = true;
            return changed;
        }
        public virtual bool removeAll(Collection c)
        {
            if (c == null) throw new java.lang.NullPointerException();
            bool changed = false;
            for (Iterator it = iterator(); it.hasNext();) if (c.contains(it.next())) { it.remove(); changed = true; }
            return changed;
        }
        public virtual bool retainAll(Collection c)
        {
            if (c == null) throw new java.lang.NullPointerException();
            bool changed = false;
            for (Iterator it = iterator(); it.hasNext();) if (!c.contains(it.next())) { it.remove(); changed = true; }
            return changed;
        }
        public virtual void clear()
        {
            for (Iterator it = iterator(); it.hasNext();) { it.next(); it.remove(); }
        }
        public virtual bool removeIf(Predicate filter) => Collection.__DefaultMethods.removeIf(this, filter);
        public virtual java.util.stream.Stream stream() => Collection.__DefaultMethods.stream(this);
        public virtual java.util.stream.Stream parallelStream() => Collection.__DefaultMethods.stream(this);
        public virtual Spliterator spliterator() => Collection.__DefaultMethods.spliterator(this);
        /// <summary>
        /// A null action is only dereferenced once an element exists, so an empty collection
        /// returns quietly. Java's Iterable.forEach throws NullPointerException in that case.
        /// </summary>
        public virtual void forEach(Consumer action) { for (Iterator it = iterator(); it.hasNext();) action.accept(it.next()); }
        public override string toString()
        {
            var sb = new Sys.Text.StringBuilder("[");
            bool first = true;
            for (Iterator it = iterator(); it.hasNext();)
            {
                object o = it.next();
                if (!first) sb.Append(", ");
                first = false;
                sb.Append(ReferenceEquals(o, this) ? "(this Collection)" : JU.Str(o));
            }
            return sb.Append(']').ToString();
        }
        Sys.Collections.IEnumerator Sys.Collections.IEnumerable.GetEnumerator() => new JU.IterEnumerator(this);
    }

    public abstract partial class AbstractList : AbstractCollection, List
    {
        [Sys.NonSerialized] protected internal int modCount;
        protected AbstractList() { }
        public abstract object get(int index);
        public override bool add(object e) { add(size(), e); return true; }
        public virtual object set(int index, object element) => throw new java.lang.UnsupportedOperationException();
        public virtual void add(int index, object element) => throw new java.lang.UnsupportedOperationException();
        public virtual object remove(int index) => throw new java.lang.UnsupportedOperationException();
        public virtual int indexOf(object o)
        {
            for (int i = 0, n = size(); i < n; i++) if (JU.Eq(o, get(i))) return i;
            return -1;
        }
        public virtual int lastIndexOf(object o)
        {
            for (int i = size() - 1; i >= 0; i--) if (JU.Eq(o, get(i))) return i;
            return -1;
        }
        public override void clear() => removeRange(0, size());
        protected internal virtual void removeRange(int fromIndex, int toIndex)
        {
            for (int i = toIndex - 1; i >= fromIndex; i--) remove(i);
        }
        /// <summary>
        /// No index check runs before the loop, so an empty c with a bad index returns false.
        /// Java's AbstractList checks the index first and throws IndexOutOfBoundsException.
        /// </summary>
        public virtual bool addAll(int index, Collection c)
        {
            bool changed = false;
            for (Iterator it = c.iterator(); it.hasNext();) { add(index++, it.next()); changed = true; }
            return changed;
        }
        public override Iterator iterator() => new Itr(this, 0);
        public virtual ListIterator listIterator() => new Itr(this, 0);
        public virtual ListIterator listIterator(int index)
        {
            if (index < 0 || index > size()) throw new java.lang.IndexOutOfBoundsException("Index: " + index);
            return new Itr(this, index);
        }
        public virtual List subList(int fromIndex, int toIndex)
        {
            if (fromIndex < 0 || toIndex > size() || fromIndex > toIndex) throw new java.lang.IndexOutOfBoundsException("fromIndex: " + fromIndex + ", toIndex: " + toIndex);
            return new SubList(this, fromIndex, toIndex);
        }
        public virtual void replaceAll(UnaryOperator op) => List.__DefaultMethods.replaceAll(this, op);
        public virtual void sort(Comparator c) => List.__DefaultMethods.sort(this, c);
        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this)) return true;
            if (!(o is List other)) return false;
            Iterator a = iterator(), b = other.iterator();
            while (a.hasNext() && b.hasNext()) if (!JU.Eq(a.next(), b.next())) return false;
            return !(a.hasNext() || b.hasNext());
        }
        public override int hashCode()
        {
            int h = 1;
            for (Iterator it = iterator(); it.hasNext();) h = 31 * h + JU.Hash(it.next());
            return h;
        }

        internal sealed class Itr : java.lang.Object, ListIterator
        {
            readonly AbstractList list; int cursor, last = -1, expected;
            internal Itr(AbstractList list, int index) { this.list = list; cursor = index; expected = list.modCount; }
            void Check() { if (list.modCount != expected) throw new ConcurrentModificationException(); }
            public bool hasNext() => cursor < list.size();
            public object next()
            {
                Check();
                if (cursor >= list.size()) throw new NoSuchElementException();
                object o = list.get(cursor);
                last = cursor++;
                return o;
            }
            public bool hasPrevious() => cursor > 0;
            public object previous()
            {
                Check();
                if (cursor <= 0) throw new NoSuchElementException();
                object o = list.get(--cursor);
                last = cursor;
                return o;
            }
            public int nextIndex() => cursor;
            public int previousIndex() => cursor - 1;
            public void remove()
            {
                if (last < 0) throw new java.lang.IllegalStateException();
                Check();
                list.remove(last);
                if (last < cursor) cursor--;
                last = -1;
                expected = list.modCount;
            }
            public void set(object e)
            {
                if (last < 0) throw new java.lang.IllegalStateException();
                Check();
                list.set(last, e);
                expected = list.modCount;
            }
            public void add(object e)
            {
                Check();
                list.add(cursor++, e);
                last = -1;
                expected = list.modCount;
            }
            public void forEachRemaining(Consumer action) { while (hasNext()) action.accept(next()); }
        }

        internal sealed class SubList : AbstractList
        {
            readonly AbstractList parent; readonly int offset; int count;
            internal SubList(AbstractList parent, int from, int to) { this.parent = parent; offset = from; count = to - from; modCount = parent.modCount; }
            void Check() { if (parent.modCount != modCount) throw new ConcurrentModificationException(); }
            void Range(int i, int max) { if (i < 0 || i >= max) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + count); }
            public override object get(int index) { Range(index, count); Check(); return parent.get(offset + index); }
            public override int size() { Check(); return count; }
            public override object set(int index, object e) { Range(index, count); Check(); return parent.set(offset + index, e); }
            public override void add(int index, object e) { Range(index, count + 1); Check(); parent.add(offset + index, e); modCount = parent.modCount; count++; }
            public override object remove(int index) { Range(index, count); Check(); object o = parent.remove(offset + index); modCount = parent.modCount; count--; return o; }
            protected internal override void removeRange(int from, int to) { Check(); parent.removeRange(offset + from, offset + to); modCount = parent.modCount; count -= to - from; }
        }
    }

    public abstract partial class AbstractSequentialList : AbstractList
    {
        /// <summary>
        /// This class is empty in the stub, so subclasses still supply get(int) and iterate through
        /// AbstractList.Itr. Java's AbstractSequentialList instead makes listIterator(int) abstract
        /// and builds get, set, add and remove on top of it.
        /// </summary>
        protected AbstractSequentialList() { }
    }

    public abstract partial class AbstractSet : AbstractCollection, Set
    {
        protected AbstractSet() { }
        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this)) return true;
            if (!(o is Set s) || s.size() != size()) return false;
            try { return containsAll(s); } catch (java.lang.ClassCastException) { return false; } catch (java.lang.NullPointerException) { return false; }
        }
        public override int hashCode()
        {
            int h = 0;
            for (Iterator it = iterator(); it.hasNext();) h += JU.Hash(it.next());
            return h;
        }
        /// <summary>
        /// The stub always walks c and removes each element using this set's equality. Java's
        /// AbstractSet picks by size: when this set is not larger than c, it walks this set and
        /// drops the elements that c.contains. Results can therefore differ when c's contains uses
        /// a different equality.
        /// </summary>
        public override bool removeAll(Collection c)
        {
            if (c == null) throw new java.lang.NullPointerException();
            bool changed = false;
            for (Iterator it = c.iterator(); it.hasNext();) changed |= remove(it.next());
            return changed;
        }
    }

    public abstract partial class AbstractQueue : AbstractCollection, Queue
    {
        /// <summary>
        /// addAll is inherited from AbstractCollection, so adding a queue to itself is not
        /// rejected. Java's AbstractQueue.addAll throws IllegalArgumentException when c is this
        /// queue.
        /// </summary>
        protected AbstractQueue() { }
        public abstract bool offer(object e);
        public abstract object poll();
        public abstract object peek();
        public override bool add(object e) => offer(e) ? true : throw new java.lang.IllegalStateException("Queue full");
        public virtual object remove() { object o = poll(); return o ?? throw new NoSuchElementException(); }
        public virtual object element() { object o = peek(); return o ?? throw new NoSuchElementException(); }
        public override void clear() { while (poll() != null) { } }
    }
}
