// Stand-in for the IKVM runtime's bridge from java.lang.Iterable to .NET enumeration (ikvm.lang.IterableEnumerator).
namespace ikvm.lang
{
    public sealed class IterableEnumerator : System.Collections.IEnumerator
    {
        private readonly java.util.Iterator iterator;
        private object current;

        public IterableEnumerator(java.lang.Iterable iterable) { iterator = iterable.iterator(); }

        public object Current => current;

        public bool MoveNext()
        {
            if (!iterator.hasNext()) return false;
            current = iterator.next();
            return true;
        }

        public void Reset() => throw new System.NotSupportedException();
    }
}
