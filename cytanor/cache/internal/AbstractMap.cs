/*
 * Adapts an ExternalDataMap to the StoreMap and java.util.Map interfaces and forwards nearly every
 * call to it. The constructor builds the map from the given writer factory and attaches the map to
 * that factory. Close and finalize both end by shutting that factory down. Java default Map
 * methods are routed back through this object, so they reach the overridden get, put and remove.
 */
using System;
using cytanor.cache;

namespace cytanor.cache.@internal {

    public abstract class AbstractMap : java.lang.Object, StoreMap, java.util.Map {

        /// <summary>
        /// Kept so close and finalize can shut it down.
        /// </summary>
        private ExternalDataWriterFactory writerFactory;

        private ExternalDataMap map;
        /// <summary>
        /// Set by close. Only put checks it, so reads and removals still reach the map afterwards.
        /// </summary>
        private bool closed;

        public virtual object get(object key) => map.get(key);

        /// <summary>
        /// After close, adding entries throws IllegalStateException instead of reaching a writer
        /// factory that has been shut down.
        /// </summary>
        public virtual object put(object key, object value) {
            if (closed) {
                throw new java.lang.IllegalStateException("StoreMap is closed");
            }
            return map.put(key, value);
        }

        public virtual void setTimeout(int timeout, bool restartTimeoutAfterUse) {
            int restartTimeoutAfterUse2 = restartTimeoutAfterUse ? 1 : 0;
            map.setTimeout(timeout, restartTimeoutAfterUse2 != 0);
        }

        public virtual void addTimeoutListener(CacheTimeoutListener listener) => map.addTimeoutListener(listener);

        public virtual java.util.Set entrySet() => map.entrySet();

        /// <summary>
        /// The order matters: the map is built from the factory and only then attached to it, so
        /// attach receives a fully constructed map.
        /// </summary>
        protected internal AbstractMap(ExternalDataWriterFactory factory, CacheStrategy cacheStrategy) {
            writerFactory = factory;
            map = new ExternalDataMap(factory, cacheStrategy);
            writerFactory.attach(map);
            GC.KeepAlive(this);
        }

        public virtual void swapAll() {
            map.swapAll();
        }

        public virtual CacheStrategy getStrategy() => map.getStrategy();

        public virtual int size() => map.size();

        public virtual bool isEmpty() => map.isEmpty();

        public virtual bool containsKey(object key) => map.containsKey(key);

        public virtual bool containsValue(object value) => map.containsValue(value);

        public virtual object getIfInMemeory(object key) => map.getIfInMemeory(key);

        public virtual long getSwapSize() => map.getSwapSize();

        public virtual long getSwapSize(object key) => map.getSwapSize(key);

        public virtual void putExternalData(object key, ExternalData data) => map.putExternalData(key, data);

        public virtual object remove(object key) => map.remove(key);

        public virtual void putAll(java.util.Map m) => map.putAll(m);

        public virtual void clear() => map.clear();

        /// <summary>
        /// Clears the entries before shutting the factory down. The MemoryObserver thread count is
        /// raised around shutdown and lowered in finally, so it is restored even if shutdown
        /// throws.
        /// </summary>
        protected override void finalize() {
            map.clear();
            MemoryObserver.threshold.incThreadCount();
            try {
                writerFactory.shutdown();
            } finally {
                MemoryObserver.threshold.decThreadCount();
            }
        }

        /// <summary>
        /// Marks the map closed before shutting the factory down, so a put that starts afterwards
        /// fails instead of writing.
        /// </summary>
        public virtual void close() {
            closed = true;
            writerFactory.shutdown();
        }

        public virtual java.util.Set keySet() => map.keySet();

        public virtual java.util.Collection values() => map.values();

        public virtual void resetTimeout(object key) => map.resetTimeout(key);

        public virtual long timeout(object key) => map.timeout(key);

        public virtual long getMemorySize() => map.getMemorySize();

        /// <summary>
        /// Java's default implementation calls get and put on this object, so putIfAbsent for a
        /// missing key on a closed map throws from put.
        /// </summary>
        public virtual object putIfAbsent(object i, object j) => java.util.Map.__DefaultMethods.putIfAbsent(this, i, j);

        public virtual object getOrDefault(object i, object j) => java.util.Map.__DefaultMethods.getOrDefault(this, i, j);

        public virtual void forEach(java.util.function.BiConsumer i) => java.util.Map.__DefaultMethods.forEach(this, i);

        public virtual void replaceAll(java.util.function.BiFunction i) => java.util.Map.__DefaultMethods.replaceAll(this, i);

        public virtual bool remove(object i, object j) => java.util.Map.__DefaultMethods.remove(this, i, j);

        public virtual bool replace(object i, object j, object k) => java.util.Map.__DefaultMethods.replace(this, i, j, k);

        public virtual object replace(object i, object j) => java.util.Map.__DefaultMethods.replace(this, i, j);

        public virtual object computeIfAbsent(object i, java.util.function.Function j) => java.util.Map.__DefaultMethods.computeIfAbsent(this, i, j);

        public virtual object computeIfPresent(object i, java.util.function.BiFunction j) => java.util.Map.__DefaultMethods.computeIfPresent(this, i, j);

        public virtual object compute(object i, java.util.function.BiFunction j) => java.util.Map.__DefaultMethods.compute(this, i, j);

        public virtual object merge(object i, object j, java.util.function.BiFunction k) => java.util.Map.__DefaultMethods.merge(this, i, j, k);

        /// <summary>
        /// Uses identity equality and hash code from java.lang.Object rather than entry-based Map
        /// equality, so two maps with equal contents compare unequal.
        /// </summary>
        bool java.util.Map.equals(object i) => java.lang.Object.instancehelper_equals(this, i);

        int java.util.Map.hashCode() => java.lang.Object.instancehelper_hashCode(this);
    }
}
