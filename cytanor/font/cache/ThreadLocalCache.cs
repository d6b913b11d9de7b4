/*
 * Gives each thread its own FontCache. The first CreateFontCache call on a thread creates one
 * through initialValue, and later calls on that thread return the same instance, so one cache
 * never serves two threads.
 */
namespace cytanor.font.cache
{
    public class ThreadLocalCache : global::cytanor.font.cache.FontProvider2
    {
        private global::java.lang.ThreadLocal _threadLocal;

        public ThreadLocalCache()
        {
            _threadLocal = new global::cytanor.font.cache.ThreadLocalCache.PerThreadStore(this);
        }

        public override global::cytanor.font.cache.FontCache CreateFontCache()
        {
            return (global::cytanor.font.cache.FontCache)_threadLocal.get();
        }

        internal class PerThreadStore : global::java.lang.ThreadLocal
        {
            internal global::cytanor.font.cache.ThreadLocalCache owner;

            internal PerThreadStore(global::cytanor.font.cache.ThreadLocalCache owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Virtual, so a subclass of the store can supply a different FontCache for each new
            /// thread.
            /// </summary>
            protected internal virtual global::cytanor.font.cache.FontCache CreateState()
            {
                return new global::cytanor.font.cache.FontCache();
            }

            protected override object initialValue()
            {
                return CreateState();
            }
        }
    }
}
