// Stand-in for java.util.EventListenerProxy.
namespace java.util
{
    public abstract partial class EventListenerProxy : java.lang.Object, EventListener
    {
        private readonly EventListener listener;
        public EventListenerProxy(EventListener listener) { this.listener = listener; }
        /// <summary>
        /// This class is not generic. Java's EventListenerProxy&lt;T&gt; returns T from
        /// getListener.
        /// </summary>
        public virtual EventListener getListener() => listener;
    }
}
