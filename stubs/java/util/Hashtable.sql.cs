// Stand-in for java.util.Hashtable: the minimum javax.naming needs until the util group's Hashtable lands.
namespace java.util
{
    public partial class Hashtable : java.lang.Object
    {
        internal readonly global::System.Collections.Generic.Dictionary<object, object> sqlTable = new global::System.Collections.Generic.Dictionary<object, object>();
        public Hashtable() { }
        public virtual object get(object key) => sqlTable.TryGetValue(key, out var v) ? v : null;
        public virtual object put(object key, object value) { sqlTable.TryGetValue(key, out var old); sqlTable[key] = value; return old; }
    }
}
