// Stand-in for java.util.Enumeration, EventListener and EventObject (minimum for the swing group).
namespace java.util
{
    public partial interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public partial interface EventListener { }

    public partial class EventObject : java.lang.Object, java.io.Serializable.__Interface
    {
        [global::System.NonSerialized] protected object source;
        public EventObject(object source) { if (source == null) throw new java.lang.IllegalArgumentException("null source"); this.source = source; }
        public virtual object getSource() => source;
        public override string toString() => getClass().getName() + "[source=" + source + "]";
    }
}
