/*
 * Caches values through soft references, so the garbage collector may reclaim them when memory
 * runs low while their keys stay in the map. Each value is wrapped in a SoftEntry registered with
 * the shared queue. Once a value is reclaimed, its entry appears on the queue, and processQueue
 * removes its key from the backing map. All overriding methods are synchronized on the instance,
 * and all but get drain the queue first. Callers must treat a null result as a missing value,
 * since a value can vanish at any time.
 */
using java.lang.@ref;
using System.Runtime.CompilerServices;
using j = global::java;

#pragma warning disable 109

namespace cytanor.html.utils {
    public class SoftHashMap : j.util.AbstractMap {
        
        #region Static & implementation fields
        
        /// <summary>
        /// Maps each key to its SoftEntry, not to the value itself.
        /// </summary>
        private j.util.Map hash;
        
        /// <summary>
        /// Receives entries whose values have been reclaimed. It is drained by processQueue.
        /// </summary>
        private ReferenceQueue queue;
        #endregion
        
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        private void processQueue() {
            SoftEntry softEntry;
            while ((softEntry = (SoftEntry) this.queue.poll()) != null)
            {
                hash.remove(SoftEntry.keyOf(softEntry));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override object remove(object key) {
            processQueue();
            // Returns the previous value, which may already be null if it was reclaimed.
            SoftEntry softEntry = (SoftEntry) hash.remove(key);
            if (softEntry != null) {
                return softEntry.get();
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SoftHashMap() {
            hash = new j.util.HashMap();
            queue = new j.lang.@ref.ReferenceQueue();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override object get(object key) {
            object obj = null;
            // get does not drain the queue. When this key's value has been reclaimed, it removes
            // only this key and returns null.
            SoftReference softReference = (SoftReference) this.hash.get(key);
            if (softReference != null) {
                obj = softReference.get();
                if (obj == null) {
                    this.hash.remove(key);
                }
            }
            return obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override object put(object key, object value) {
            processQueue();
            // A null value is never stored. put(key, null) removes the key and returns its old
            // value.
            if (value == null) {
                return remove(key);
            }
            // Returns the replaced entry's value if it is still reachable, or null for a new key.
            SoftEntry softEntry = (SoftEntry) hash.put(key, new SoftEntry(this, key, value, queue));
            if (softEntry != null) {
                return softEntry.get();
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override void clear() {
            processQueue();
            hash.clear();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override int size() {
            processQueue();
            return hash.size();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override j.util.Set entrySet() {
            processQueue();
            // Builds a new set of the current entries. Later changes to the map are not reflected
            // in it, and an entry's value can still become null afterwards.
            j.util.HashSet hashSet = new j.util.HashSet();
            j.util.Iterator iterator = hash.values().iterator();
            while (iterator.hasNext()) {
                SoftEntry item = (SoftEntry) iterator.next();
                hashSet.add(item);
            }
            return hashSet;
        }
        #endregion
        
        /// <summary>
        /// A soft reference to the value that also carries its key, so processQueue can find which
        /// key to remove after the value is reclaimed.
        /// </summary>
        internal class SoftEntry : SoftReference, j.util.Map.Entry {
            
            #region Constructors
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SoftEntry(SoftHashMap shm, object key, object value, ReferenceQueue q) : base(value, q) {
                this.owner = shm;
                this.key = key;
            }
            #endregion
            
            #region Static & implementation fields
            
            private object key;
            
            internal SoftHashMap owner;
            #endregion
            
            #region Methods
            
            internal static object keyOf(SoftEntry entry) => entry.key;
            
            public virtual object getKey() => key;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual object getValue() => get();
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual object setValue(object value) {
                // Entries are read-only, and values change only through put.
                throw new j.lang.UnsupportedOperationException("SoftReferenced values cannot be updated!");
            }
            #endregion
        }
    }
}
