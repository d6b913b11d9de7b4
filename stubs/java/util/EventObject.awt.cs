// Stand-in for java.util.EventObject and java.util.EventListener (minimum for the awt group).
namespace java.util
{
    public partial class EventObject : java.lang.Object, java.io.Serializable.__Interface
    {
        [global::System.NonSerialized] protected object source;
        public EventObject(object source) { if (source == null) throw new java.lang.IllegalArgumentException("null source"); this.source = source; }
        public virtual object getSource() => source;
        public override string toString() => getClass().getName() + "[source=" + source + "]";
    }

    public partial interface EventListener { }
}

namespace java.util
{
    public abstract partial class EventListenerProxy : java.lang.Object, EventListener
    {
        private readonly EventListener listener;
        public EventListenerProxy(EventListener listener) { this.listener = listener; }
        public virtual EventListener getListener() => listener;
    }
}
