// Stand-in for java.util.Map and java.util.HashMap (minimum for the awt group).
namespace java.util
{
    public partial interface Map
    {
        object get(object key);
        object put(object key, object value);
        bool containsKey(object key);
        int size();
    }

    public partial class HashMap : java.lang.Object, Map
    {
        private readonly global::System.Collections.Generic.Dictionary<object, object> awtMap = new(new AwtKeyComparer());
        public HashMap() { }
        public virtual object get(object key) => awtMap.TryGetValue(key ?? AwtKeyComparer.Null, out var v) ? v : null;
        public virtual object put(object key, object value) { var old = get(key); awtMap[key ?? AwtKeyComparer.Null] = value; return old; }
        public virtual bool containsKey(object key) => awtMap.ContainsKey(key ?? AwtKeyComparer.Null);
        public virtual int size() => awtMap.Count;
        private sealed class AwtKeyComparer : global::System.Collections.Generic.IEqualityComparer<object>
        {
            internal static readonly object Null = new object();
            public new bool Equals(object a, object b) => java.lang.Object.instancehelper_equals(a, b);
            public int GetHashCode(object o) => java.lang.Object.instancehelper_hashCode(o);
        }
    }

    public partial class Locale : java.lang.Object { }
}

namespace java.util
{
    public partial class Hashtable { }
    public partial class Vector { }
}

namespace java.util
{
    public partial interface List { }
}
