// Stand-in piece (lang group) for java.util.ArrayList until the util group's lands: the list RuntimeMXBean returns.
namespace java.util
{
    public partial class ArrayList : java.lang.Object, List
    {
        private readonly global::System.Collections.Generic.List<object> langItems = new global::System.Collections.Generic.List<object>();
        public ArrayList() { }
        public virtual bool add(object o) { langItems.Add(o); return true; }
        public virtual int size() => langItems.Count;
        public virtual object get(int index) => langItems[index];
    }
}
