// Stand-in helpers shared by the javax.swing stand-ins: Java equality for hashed keys and enumerations over .NET lists.
using global::System.Collections.Generic;

namespace javax.swing
{
    internal sealed class JavaEquality : IEqualityComparer<object>
    {
        public static readonly JavaEquality Instance = new JavaEquality();
        public new bool Equals(object a, object b) => ReferenceEquals(a, b) || (a != null && b != null && java.lang.Object.instancehelper_equals(a, b));
        public int GetHashCode(object o) => o == null ? 0 : java.lang.Object.instancehelper_hashCode(o);
    }

    internal sealed class ListEnumeration : java.lang.Object, java.util.Enumeration, java.util.Iterator
    {
        private readonly IList<object> items;
        private int index;
        public ListEnumeration(IEnumerable<object> items) { this.items = new List<object>(items); }
        public bool hasMoreElements() => index < items.Count;
        public object nextElement()
        {
            if (index >= items.Count) throw new java.util.NoSuchElementException();
            return items[index++];
        }
        public bool hasNext() => hasMoreElements();
        public object next() => nextElement();
        public void remove() => throw new java.lang.UnsupportedOperationException();
    }

    internal sealed class ListenerList<T> where T : class
    {
        private readonly List<T> items = new List<T>();
        public void Add(T l) { if (l != null) lock (items) items.Add(l); }
        public void Remove(T l) { lock (items) items.Remove(l); }
        public T[] Snapshot() { lock (items) return items.ToArray(); }
        public int Count => items.Count;
    }
}
