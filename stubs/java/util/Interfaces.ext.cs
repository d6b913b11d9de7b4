// Stand-in for the java.util interfaces the ext group needs (minimum until the util group's versions land).
namespace java.util
{
    public partial interface Enumeration { bool hasMoreElements(); object nextElement(); }
    public partial interface Collection : java.lang.Iterable { bool add(object o); }
    public partial interface List : Collection { }
    public partial interface Set : Collection { }
    public partial interface Map { object get(object key); object put(object key, object value); void putAll(Map m); }
    public partial interface EventListener { }
    public partial class EventObject : java.lang.Object, java.io.Serializable.__Interface
    {
        protected object source;
        public EventObject(object source) { this.source = source; }
        public virtual object getSource() => source;
    }
    public partial class Locale : java.lang.Object { }
    public partial class Properties : java.lang.Object { }
}
