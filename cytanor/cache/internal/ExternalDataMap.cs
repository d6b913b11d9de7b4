/*
 * Keeps cache entries in a concurrent map from key to ExternalDataMapEntry; a writer factory turns
 * values into ExternalData. Expiry is checked lazily. An expired entry found by containsKey, get,
 * resetTimeout or swap is dropped through removeInternal, which may notify registered timeout
 * listeners. MemoryObserver is told when entries are added, used or unregistered, and swap and
 * swapAll ask entries to move their values out. Each new entry is built with the entryTimeout
 * current when it is put. The key and entry views iterate over snapshots and send removals back
 * through remove.
 */
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.function;

namespace cytanor.cache.@internal
{
    public class ExternalDataMap : Object, StoreMap, Map
    {
        /// <summary>
        /// Used by internal_getExternalData to write values, and by needMemory, which compares its
        /// exact runtime type.
        /// </summary>
        private ExternalDataWriterFactory factory;
        /// <summary>
        /// Passed to every entry created by put or putExternalData. It stays 0 until setTimeout is
        /// called.
        /// </summary>
        private int entryTimeout;
        /// <summary>
        /// When true, expiry checks in containsKey and get pass entryTimeout to the entry instead
        /// of using the entry's own stored expiry.
        /// </summary>
        private bool restartTimeoutAfterUse;
        private CacheStrategy strategy;

        /// <summary>
        /// Holds ExternalDataMapEntry objects, not raw values. Every lookup casts the stored value
        /// back to an entry.
        /// </summary>
        private Map map = new ConcurrentHashMap();
        /// <summary>
        /// Created lazily by the first addTimeoutListener call, so a null check guards each use in
        /// removeInternal.
        /// </summary>
        private Set timeoutListener;
        /// <summary>
        /// Both views are created on first request and then reused for later calls.
        /// </summary>
        private Set keySetView;
        private Set entrySetView;

        internal ExternalDataMap(ExternalDataWriterFactory factory, CacheStrategy cacheStrategy)
        {
            this.factory = factory;
            strategy = cacheStrategy;
        }

        /// <summary>
        /// Listeners are kept in a concurrent set, so adding the same listener twice registers it
        /// once.
        /// </summary>
        public virtual void addTimeoutListener(CacheTimeoutListener listener)
        {
            if (listener == null)
            {
                throw new NullPointerException("listener is null");
            }
            if (timeoutListener == null)
            {
                timeoutListener = ConcurrentHashMap.newKeySet();
            }
            timeoutListener.add(listener);
        }

        /// <summary>
        /// The public clear also tells each entry to remove its external data; the internal
        /// overload lets callers skip that.
        /// </summary>
        public virtual void clear()
        {
            clear(needRemoveFromExternalData: true);
        }

        /// <summary>
        /// Finding an expired entry here removes it as a side effect, so a later size() can be
        /// smaller than before the call.
        /// </summary>
        public virtual bool containsKey(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return false;
            }
            bool expired = restartTimeoutAfterUse ? externalDataMapEntry.isExpired(entryTimeout) : externalDataMapEntry.isExpired();
            if (expired)
            {
                removeInternal(externalDataMapEntry);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null never matches. Otherwise this walks entrySet's snapshot and compares each entry's
        /// value with equals, which costs time proportional to the map size.
        /// </summary>
        public virtual bool containsValue(object value)
        {
            if (value == null)
            {
                return false;
            }
            Iterator iterator = entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                if (Object.instancehelper_equals(value, entry.getValue()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The returned set is backed by this map, but each iterator works from a copy taken when
        /// it is created.
        /// </summary>
        public virtual Set entrySet()
        {
            if (entrySetView == null)
            {
                entrySetView = new EntrySet(this);
            }
            return entrySetView;
        }

        /// <summary>
        /// Expiry is checked before the value is read, and markUse is called only after a live
        /// value is returned. Missing and expired keys both give null.
        /// </summary>
        public virtual object get(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return null;
            }
            bool expired = restartTimeoutAfterUse ? externalDataMapEntry.isExpired(entryTimeout) : externalDataMapEntry.isExpired();
            if (expired)
            {
                removeInternal(externalDataMapEntry);
                return null;
            }
            object value = externalDataMapEntry.getValue();
            MemoryObserver.markUse(externalDataMapEntry);
            return value;
        }

        /// <summary>
        /// Skips the expiry check and does not call markUse. It returns only what the entry holds
        /// in memory at this moment.
        /// </summary>
        public virtual object getIfInMemeory(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return null;
            }
            return externalDataMapEntry.getMemoryValue();
        }

        /// <summary>
        /// Adds up each entry's in-memory size; an empty map gives 0. For example, entries
        /// reporting 100 and 250 give 350.
        /// </summary>
        public virtual long getMemorySize()
        {
            long num = 0L;
            Iterator iterator = map.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                num += ((ExternalDataMapEntry)entry.getValue()).getMemorySize();
            }
            return num;
        }

        public virtual CacheStrategy getStrategy()
        {
            return strategy;
        }

        /// <summary>
        /// Adds up the external size across all entries, in the same way getMemorySize adds up
        /// memory sizes.
        /// </summary>
        public virtual long getSwapSize()
        {
            long num = 0L;
            Iterator iterator = map.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                num += ((ExternalDataMapEntry)entry.getValue()).getExternalSize();
            }
            return num;
        }

        /// <summary>
        /// A missing key reports 0 rather than throwing.
        /// </summary>
        public virtual long getSwapSize(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return 0L;
            }
            return externalDataMapEntry.getExternalSize();
        }

        /// <summary>
        /// Expired entries that have not yet been looked up still count here, as they do in size().
        /// </summary>
        public virtual bool isEmpty()
        {
            return map.isEmpty();
        }

        public virtual Set keySet()
        {
            if (keySetView == null)
            {
                keySetView = new KeySet(this);
            }
            return keySetView;
        }

        /// <summary>
        /// On a new key, an entry is created, stored and registered with MemoryObserver, and null
        /// is returned. On an existing key, the entry's expiry is reset first, even if it had
        /// already expired, and the entry is registered again. The result is whatever setValue
        /// returns.
        /// </summary>
        public virtual object put(object key, object value)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                ExternalDataMapEntry newEntry = new ExternalDataMapEntry(key, value, this, entryTimeout);
                map.put(key, newEntry);
                MemoryObserver.add(newEntry);
                return null;
            }
            externalDataMapEntry.resetExpired(entryTimeout);
            MemoryObserver.add(externalDataMapEntry);
            return externalDataMapEntry.setValue(value);
        }

        /// <summary>
        /// Each pair goes through put, so every key gets the same expiry reset and MemoryObserver
        /// registration as a single put.
        /// </summary>
        public virtual void putAll(Map m)
        {
            Iterator iterator = m.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                put(entry.getKey(), entry.getValue());
            }
        }

        /// <summary>
        /// Stores already-written ExternalData directly, replacing any existing entry for the key
        /// without clearing it.
        /// </summary>
        public virtual void putExternalData(object key, ExternalData data)
        {
            map.put(key, new ExternalDataMapEntry(key, data, this, entryTimeout));
        }

        /// <summary>
        /// Returns null whether or not the key was present. The removed entry is cleared with true,
        /// so its external data is dropped as well.
        /// </summary>
        public virtual object remove(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.remove(key);
            if (externalDataMapEntry != null)
            {
                externalDataMapEntry.clear(true);
            }
            return null;
        }

        /// <summary>
        /// Always checks expiry against the current entryTimeout, whatever restartTimeoutAfterUse
        /// says. A live entry is then marked as used.
        /// </summary>
        public virtual void resetTimeout(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return;
            }
            if (externalDataMapEntry.isExpired(entryTimeout))
            {
                removeInternal(externalDataMapEntry);
                return;
            }
            MemoryObserver.markUse(externalDataMapEntry);
        }

        /// <summary>
        /// The restart flag is kept only for a positive timeout. For example, setTimeout(0, true)
        /// stores 0 and false, so reads use each entry's own isExpired().
        /// </summary>
        public virtual void setTimeout(int timeout, bool restartTimeoutAfterUse)
        {
            entryTimeout = timeout;
            this.restartTimeoutAfterUse = restartTimeoutAfterUse && timeout > 0;
        }

        public virtual int size()
        {
            return map.size();
        }

        /// <summary>
        /// Iterates the live ConcurrentHashMap key set, which tolerates swap removing expired
        /// entries during the loop.
        /// </summary>
        public virtual void swapAll()
        {
            Iterator iterator = map.keySet().iterator();
            while (iterator.hasNext())
            {
                object key = iterator.next();
                swap(key);
            }
        }

        /// <summary>
        /// A missing key reports long.MaxValue, so it never looks due to expire.
        /// </summary>
        public virtual long timeout(object key)
        {
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return long.MaxValue;
            }
            return externalDataMapEntry.timeout();
        }

        public virtual Collection values()
        {
            throw new UnsupportedOperationException();
        }

        /// <summary>
        /// True only when the factory is exactly MemoryExternalDataWriterFactory; a subclass of it
        /// gives false.
        /// </summary>
        internal virtual bool needMemory()
        {
            return factory.GetType() == typeof(MemoryExternalDataWriterFactory);
        }

        /// <summary>
        /// The key, the memory value and the emptiness flag are read under the entry's lock before
        /// remove clears the entry, so they describe its state before removal. Listeners run
        /// outside the lock and are skipped for an entry that was already empty. An exception from
        /// one listener is logged and the remaining listeners still run.
        /// </summary>
        internal virtual void removeInternal(ExternalDataMapEntry externalDataMapEntry)
        {
            object key;
            object data;
            bool expiredByOldTimeout;
            lock (externalDataMapEntry)
            {
                key = externalDataMapEntry.getKey();
                data = externalDataMapEntry.getMemoryValue();
                expiredByOldTimeout = externalDataMapEntry.isEmpty();
                remove(key);
            }
            if (timeoutListener != null && !expiredByOldTimeout)
            {
                Iterator iterator = timeoutListener.iterator();
                while (iterator.hasNext())
                {
                    CacheTimeoutListener cacheTimeoutListener = (CacheTimeoutListener)iterator.next();
                    try
                    {
                        cacheTimeoutListener.timeout(key, data);
                    }
                    catch (global::System.Exception ex)
                    {
                        MemoryObserver.logger.error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The first pass unregisters every entry from MemoryObserver before any entry is cleared.
        /// The second pass unlinks each mapping and then clears its entry with the given flag.
        /// </summary>
        internal virtual void clear(bool needRemoveFromExternalData)
        {
            Iterator iterator = map.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                MemoryObserver.remove((ExternalDataMapEntry)entry.getValue());
            }
            Iterator iterator2 = map.entrySet().iterator();
            while (iterator2.hasNext())
            {
                Map.Entry entry2 = (Map.Entry)iterator2.next();
                iterator2.remove();
                ((ExternalDataMapEntry)entry2.getValue()).clear(needRemoveFromExternalData);
            }
            // Drops any mapping the weakly consistent iterators above did not reach.
            map.clear();
        }

        /// <summary>
        /// Returns 0 for a missing or expired key. Otherwise it returns whatever swapOut() reports.
        /// </summary>
        public virtual long swap(object key)
        {
            // Uses the entry's own isExpired() here, even when restartTimeoutAfterUse is set.
            ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)map.get(key);
            if (externalDataMapEntry == null)
            {
                return 0L;
            }
            if (externalDataMapEntry.isExpired())
            {
                removeInternal(externalDataMapEntry);
                return 0L;
            }
            return externalDataMapEntry.swapOut();
        }

        /// <summary>
        /// Runs the factory's write for one key/value pair and returns the ExternalData it
        /// produces.
        /// </summary>
        internal virtual ExternalData internal_getExternalData(object key, object value)
        {
            return factory.write(key, value);
        }

        /// <summary>
        /// These Map default methods are built on this class's get, put, containsKey and remove, so
        /// expiry checks and MemoryObserver calls still apply.
        /// </summary>
        public virtual object putIfAbsent(object key, object value)
        {
            return Map.__DefaultMethods.putIfAbsent(this, key, value);
        }

        public virtual object getOrDefault(object key, object defaultValue)
        {
            return Map.__DefaultMethods.getOrDefault(this, key, defaultValue);
        }

        public virtual void forEach(BiConsumer action)
        {
            Map.__DefaultMethods.forEach(this, action);
        }

        public virtual void replaceAll(BiFunction function)
        {
            Map.__DefaultMethods.replaceAll(this, function);
        }

        public virtual bool remove(object key, object value)
        {
            return Map.__DefaultMethods.remove(this, key, value);
        }

        public virtual bool replace(object key, object oldValue, object newValue)
        {
            return Map.__DefaultMethods.replace(this, key, oldValue, newValue);
        }

        public virtual object replace(object key, object value)
        {
            return Map.__DefaultMethods.replace(this, key, value);
        }

        public virtual object computeIfAbsent(object key, Function mappingFunction)
        {
            return Map.__DefaultMethods.computeIfAbsent(this, key, mappingFunction);
        }

        public virtual object computeIfPresent(object key, BiFunction remappingFunction)
        {
            return Map.__DefaultMethods.computeIfPresent(this, key, remappingFunction);
        }

        public virtual object compute(object key, BiFunction remappingFunction)
        {
            return Map.__DefaultMethods.compute(this, key, remappingFunction);
        }

        public virtual object merge(object key, object value, BiFunction remappingFunction)
        {
            return Map.__DefaultMethods.merge(this, key, value, remappingFunction);
        }

        bool Map.equals(object other)
        {
            return Object.instancehelper_equals(this, other);
        }

        int Map.hashCode()
        {
            return Object.instancehelper_hashCode(this);
        }

        /// <summary>
        /// Entry view whose elements are the ExternalDataMapEntry objects stored in the map.
        /// </summary>
        internal class EntrySet : AbstractSet
        {
            internal ExternalDataMap owner;

            internal EntrySet(ExternalDataMap externalDataMap)
            {
                owner = externalDataMap;
            }

            public override Iterator iterator()
            {
                return new EntryIterator(this);
            }

            public override void clear()
            {
                owner.clear();
            }

            /// <summary>
            /// Compares against the stored ExternalDataMapEntry objects, so a plain key/value pair
            /// of another type will not match.
            /// </summary>
            public override bool contains(object o)
            {
                return owner.map.values().contains(o);
            }

            public override int size()
            {
                return owner.size();
            }

            /// <summary>
            /// The entry is cleared, together with its external data, before it is unlinked from
            /// the map. The result tells whether a mapping for its key was still present.
            /// </summary>
            public override bool remove(object o)
            {
                if (o is ExternalDataMapEntry)
                {
                    ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)o;
                    externalDataMapEntry.clear(true);
                    return owner.map.remove(externalDataMapEntry.getKey()) != null;
                }
                return false;
            }

            /// <summary>
            /// Iterates a HashSet copy of the entries taken at construction, so puts and removals
            /// made later are not seen.
            /// </summary>
            internal class EntryIterator : Object, Iterator
            {
                private Iterator iterator;
                private ExternalDataMapEntry lastEntry;
                internal EntrySet owner;

                internal EntryIterator(EntrySet entrySet)
                {
                    owner = entrySet;
                    HashSet hashSet = new HashSet();
                    Iterator iterator = entrySet.owner.map.entrySet().iterator();
                    while (iterator.hasNext())
                    {
                        Map.Entry entry = (Map.Entry)iterator.next();
                        hashSet.add(entry.getValue());
                    }
                    this.iterator = hashSet.iterator();
                }

                public virtual Map.Entry next()
                {
                    lastEntry = (ExternalDataMapEntry)iterator.next();
                    return lastEntry;
                }

                public virtual bool hasNext()
                {
                    return iterator.hasNext();
                }

                /// <summary>
                /// next must have been called first, because the key comes from lastEntry. Removal
                /// goes through the map's remove, then drops the item from the snapshot.
                /// </summary>
                public virtual void remove()
                {
                    owner.owner.remove(lastEntry.getKey());
                    iterator.remove();
                }

                object Iterator.next()
                {
                    return next();
                }

                public virtual void forEachRemaining(Consumer action)
                {
                    Iterator.__DefaultMethods.forEachRemaining(this, action);
                }
            }
        }

        /// <summary>
        /// Key view that answers contains and remove through the owner map, so expiry rules apply.
        /// </summary>
        internal class KeySet : AbstractSet
        {
            internal ExternalDataMap owner;

            internal KeySet(ExternalDataMap externalDataMap)
            {
                owner = externalDataMap;
            }

            public override Iterator iterator()
            {
                return new KeyIterator(this);
            }

            public sealed override void clear()
            {
                owner.clear();
            }

            public override bool contains(object o)
            {
                return owner.containsKey(o);
            }

            /// <summary>
            /// containsKey runs first and may itself drop an expired entry, in which case this
            /// returns false even though a mapping existed.
            /// </summary>
            public sealed override bool remove(object key)
            {
                bool flag = owner.containsKey(key);
                owner.remove(key);
                return flag;
            }

            public override int size()
            {
                return owner.size();
            }

            /// <summary>
            /// Walks a copy of the keys taken at construction. remove deletes the last key returned
            /// by next from both the map and the copy.
            /// </summary>
            internal class KeyIterator : Object, Iterator
            {
                private Iterator iterator;
                private object key;
                internal KeySet owner;

                internal KeyIterator(KeySet keySet)
                {
                    owner = keySet;
                    HashSet hashSet = new HashSet(keySet.owner.map.keySet());
                    iterator = hashSet.iterator();
                }

                public virtual bool hasNext()
                {
                    return iterator.hasNext();
                }

                public virtual object next()
                {
                    key = iterator.next();
                    return key;
                }

                public virtual void remove()
                {
                    owner.owner.remove(key);
                    iterator.remove();
                }

                public virtual void forEachRemaining(Consumer action)
                {
                    Iterator.__DefaultMethods.forEachRemaining(this, action);
                }
            }
        }
    }
}
