/*
 * Remembers, per notification generator ID, which user IDs have already been evaluated, kept
 * separately for the web and external dispatcher types. It persists both that record and each
 * generator's current period key under a persistence entry named notificationgeneratorcache.
 * isEvaluated is the main entry point: when a generator's period key differs from the stored one,
 * it wipes that generator's user sets for both dispatcher types, stores the new key and reports
 * false; otherwise it checks the user set. User sets are loaded lazily the first time a generator
 * is touched, and setGeneratorEvaluated and clearGeneratorCache write their changes back
 * immediately. Work on one generator's sets is serialized by locking the object ThreadUtils
 * returns for that generator ID, while changes to the period map lock on the map itself.
 */
namespace cytanor.notification
{
    using ikvm.@internal;
    using IKVM.Attributes;
    using java.lang;
    using java.lang.reflect;
    using java.util;
    using cytanor.id;
    using cytanor.lib.json;
    using cytanor.persistence;
    using cytanor.thread;
    using System.Runtime.CompilerServices;

    [SourceFile("SourceFile")]
    public class NotificationGeneratorCache : Object
    {
        /// <summary>
        /// In-memory user sets for the external dispatcher type, keyed by generator ID; wrapped as
        /// a synchronized map in the constructor and filled lazily by getEvaluatedUsers.
        /// </summary>
        [Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/id/GUID;>;>;")]
        private Map externalEvaluatedUsers;
        /// <summary>
        /// Same as the external map but for the web dispatcher type; getEvaluatedUsers picks
        /// between the two.
        /// </summary>
        [Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/id/GUID;>;>;")]
        private Map webEvaluatedUsers;
        /// <summary>
        /// Generator ID to the period key last seen for it; when the stored key no longer matches
        /// the generator's current key, isEvaluated drops that generator's user sets.
        /// </summary>
        [Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/lang/String;>;")]
        private Map generatorPeriods;
        /// <summary>
        /// Parent entry under which the period file and one file per generator and dispatcher type
        /// are resolved.
        /// </summary>
        private PersistenceEntry persistenceRoot;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void loadPeriods()
        {
            // Restores the period map saved by savePeriods; with no saved entry the map stays
            // empty, so every generator looks new and triggers a reset on its first isEvaluated
            // call.
            PersistenceEntry entry = this.persistenceRoot.resolve("generatorperiods.keys");
            if (entry.exists())
            {
                // The JSON is parsed into a HashMap with GUID keys and String values and merged
                // into the existing map rather than replacing it.
                this.generatorPeriods.putAll((Map) new Json().fromJson(entry.getString(), new JsonParameterizedType(ClassLiteral<HashMap>.Value, new java.lang.reflect.Type[] { ClassLiteral<GUID>.Value, ClassLiteral<java.lang.String>.Value })));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/id/GUID;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/id/GUID;>;>;Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;)V")]
        private void saveEvaluatedUsers(GUID guid, Map cache, DispatcherType dispatcherType)
        {
            // Entry name is the generator ID's text plus the dispatcher name, e.g. "<id>.web", the
            // same name loadEvaluatedUsers reads.
            PersistenceEntry entry = this.persistenceRoot.resolve(guid.ToString() + "." + dispatcherType.name());
            Set users = (Set) cache.get(guid);
            // A present set, even an empty one, is written in full; an absent key means the
            // generator was cleared, so its file is deleted to keep a later load from bringing the
            // old users back.
            if (users != null)
            {
                entry.setString(new Json().toJson(users));
            }
            else if (entry.exists())
            {
                entry.deleteTree();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;Lcom/solrivik/id/GUID;)Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/id/GUID;>;>;")]
        private Map getEvaluatedUsers(DispatcherType dispatcherType, GUID guid)
        {
            // Returns the whole per-dispatcher map, not one set, so callers can both read and
            // remove the generator's entry; any type other than web falls to the external map.
            Map map = (dispatcherType == DispatcherType.web) ? this.webEvaluatedUsers : this.externalEvaluatedUsers;
            // Lazy load: the first access for a generator reads its file, or stores an empty set
            // if none exists, so after this call the key is present.
            if (!map.containsKey(guid))
            {
                map.put(guid, this.loadEvaluatedUsers(dispatcherType, guid));
            }
            return map;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void savePeriods()
        {
            PersistenceEntry entry = this.persistenceRoot.resolve("generatorperiods.keys");
            // Rewrites the whole period map on each call; both callers hold the lock on
            // generatorPeriods while doing so.
            entry.setString(new Json().toJson(this.generatorPeriods));
        }

        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;Lcom/solrivik/id/GUID;)Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
        private Set loadEvaluatedUsers(DispatcherType dispatcherType, GUID guid)
        {
            PersistenceEntry entry = this.persistenceRoot.resolve(guid.ToString() + "." + dispatcherType.name());
            // A missing file yields a fresh empty set, which getEvaluatedUsers then caches.
            if (!entry.exists())
            {
                return new HashSet();
            }
            // Parsed as a HashSet of GUIDs, matching what saveEvaluatedUsers wrote.
            return (Set) new Json().fromJson(entry.getString(), new JsonParameterizedType(ClassLiteral<HashSet>.Value, new java.lang.reflect.Type[] { ClassLiteral<GUID>.Value }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clearGeneratorCache(GUID generatorID)
        {
            // Per-generator lock object; holding it keeps this clear from interleaving with reads
            // and updates of the same generator's sets in the other methods.
            ThreadUtils.Semaphore semaphore = ThreadUtils.getSemaphore(generatorID);
            global::System.Exception primary = null;
            try
            {
                lock (semaphore)
                {
                    // Both dispatcher types are cleared. Trace: getEvaluatedUsers first loads the
                    // set into memory, remove then takes it out and returns it, and
                    // saveEvaluatedUsers, now finding no key, deletes the stored file if one
                    // exists.
                    DispatcherType[] values = DispatcherType.values();
                    int length = values.Length;
                    int i = 0;
                    while (i < length)
                    {
                        DispatcherType dispatcherType = values[i];
                        Map map = this.getEvaluatedUsers(dispatcherType, generatorID);
                        if (map.remove(generatorID) != null)
                        {
                            this.saveEvaluatedUsers(generatorID, map, dispatcherType);
                        }
                        i++;
                    }
                }
            }
            catch (global::System.Exception exc)
            {
                // Remembering the failure lets the finally block attach any exception from closing
                // the semaphore as suppressed instead of letting it replace the original one.
                primary = exc;
                throw;
            }
            finally
            {
                // The semaphore is closed after each use whether the body succeeded or threw.
                if (semaphore != null)
                {
                    if (primary != null)
                    {
                        try
                        {
                            semaphore.close();
                        }
                        catch (global::System.Exception closeException)
                        {
                            Throwable.instancehelper_addSuppressed(primary, closeException);
                        }
                    }
                    else
                    {
                        semaphore.close();
                    }
                }
            }

            // The period entry is dropped outside the semaphore, under the map's own lock; the
            // file is rewritten only if an entry existed.
            lock (this.generatorPeriods)
            {
                if (this.generatorPeriods.remove(generatorID) != null)
                {
                    this.savePeriods();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/id/GUID;Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;)Z")]
        public virtual bool isUserEvaluatedForGeneratorId(GUID generatorID, GUID userID, DispatcherType dispatcherType)
        {
            ThreadUtils.Semaphore semaphore = ThreadUtils.getSemaphore(generatorID);
            global::System.Exception primary = null;
            bool flag = false;
            try
            {
                lock (semaphore)
                {
                    // A missing set counts as not evaluated; getEvaluatedUsers normally loads one,
                    // so this mostly answers whether userID was recorded.
                    Set set = (Set) this.getEvaluatedUsers(dispatcherType, generatorID).get(generatorID);
                    if (set == null)
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = set.contains(userID);
                    }
                }
            }
            catch (global::System.Exception exc)
            {
                primary = exc;
                throw;
            }
            finally
            {
                if (semaphore != null)
                {
                    if (primary != null)
                    {
                        try
                        {
                            semaphore.close();
                        }
                        catch (global::System.Exception closeException)
                        {
                            Throwable.instancehelper_addSuppressed(primary, closeException);
                        }
                    }
                    else
                    {
                        semaphore.close();
                    }
                }
            }
            return flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotificationGeneratorCache()
        {
            // The user maps are synchronized because they are shared across all generators, while
            // each generator's semaphore only serializes work on that one generator.
            this.externalEvaluatedUsers = Collections.synchronizedMap(new HashMap());
            this.webEvaluatedUsers = Collections.synchronizedMap(new HashMap());
            // The period map is a plain HashMap; its writers lock on it explicitly.
            this.generatorPeriods = new HashMap();
            this.persistenceRoot = Persistence.getInstance().resolve("notificationgeneratorcache");
            // Periods are loaded eagerly, whereas user sets wait until a generator is first used.
            this.loadPeriods();
        }

        [MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/id/GUID;>;Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;)V")]
        public virtual void setGeneratorEvaluated(GUID generatorID, Set userIDs, DispatcherType dispatcherType)
        {
            ThreadUtils.Semaphore semaphore = ThreadUtils.getSemaphore(generatorID);
            global::System.Exception primary = null;
            try
            {
                lock (semaphore)
                {
                    // Creates the set if the key is missing, adds the new users to what was stored
                    // before, and persists the merged set. Example: stored {A} plus userIDs {B, C}
                    // gives {A, B, C} written back to the generator's file for this dispatcher
                    // type.
                    Map map = this.getEvaluatedUsers(dispatcherType, generatorID);
                    Set set = (Set) map.get(generatorID);
                    if (set == null)
                    {
                        set = new HashSet();
                        map.put(generatorID, set);
                    }
                    set.addAll(userIDs);
                    this.saveEvaluatedUsers(generatorID, map, dispatcherType);
                }
            }
            catch (global::System.Exception exc)
            {
                primary = exc;
                throw;
            }
            finally
            {
                if (semaphore != null)
                {
                    if (primary != null)
                    {
                        try
                        {
                            semaphore.close();
                        }
                        catch (global::System.Exception closeException)
                        {
                            Throwable.instancehelper_addSuppressed(primary, closeException);
                        }
                    }
                    else
                    {
                        semaphore.close();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEvaluated(NotificationGenerator generator, GUID userID, DispatcherType dispatcherType)
        {
            GUID id = generator.getId();
            string periodKey = generator.getPeriodKey();
            // Objects.equals treats two nulls as equal, so a generator with a null period key and
            // no stored period goes straight to the user check; any other mismatch, including the
            // first call for a generator, resets it.
            if (!Objects.equals(this.generatorPeriods.get(id), periodKey))
            {
                // The reset deletes the stored user sets for both dispatcher types before the new
                // key is recorded, so users from the previous period are evaluated again.
                this.clearGeneratorCache(id);
                lock (this.generatorPeriods)
                {
                    this.generatorPeriods.put(id, periodKey);
                    this.savePeriods();
                }
                // After a reset nobody has been evaluated in the new period, so the lookup is
                // skipped.
                return false;
            }
            return this.isUserEvaluatedForGeneratorId(id, userID, dispatcherType);
        }

        /// <summary>
        /// Enum of the two dispatcher channels; each has its own in-memory map and its own file
        /// suffix, taken from name().
        /// </summary>
        [global::System.Serializable, InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum), Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lcom/solrivik/notification/NotificationGeneratorCache$DispatcherType;>;")]
        public sealed class DispatcherType : Enum
        {
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static NotificationGeneratorCache.DispatcherType webType;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static NotificationGeneratorCache.DispatcherType externalType;
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static | Modifiers.Final)]
            private static NotificationGeneratorCache.DispatcherType[] allValues;

            static DispatcherType()
            {
                // The names given here become the file name suffixes via name(), so after renaming
                // a constant, sets stored under the old name would no longer be found.
                webType = new NotificationGeneratorCache.DispatcherType("web", 0);
                externalType = new NotificationGeneratorCache.DispatcherType("external", 1);
                allValues = new NotificationGeneratorCache.DispatcherType[] { webType, externalType };
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NotificationGeneratorCache.DispatcherType[] values()
            {
                // Returns a copy so callers cannot alter the shared array.
                return (NotificationGeneratorCache.DispatcherType[]) allValues.Clone();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private DispatcherType(string str, int i) : base(str, i)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static NotificationGeneratorCache.DispatcherType valueOf(string name)
            {
                // Looks the constant up by exact name, e.g. "web"; an unknown name makes
                // Enum.valueOf throw.
                return (NotificationGeneratorCache.DispatcherType) Enum.valueOf(ClassLiteral<NotificationGeneratorCache.DispatcherType>.Value, name);
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static NotificationGeneratorCache.DispatcherType web
            {
                [HideFromJava]
                get
                {
                    return NotificationGeneratorCache.DispatcherType.webType;
                }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static NotificationGeneratorCache.DispatcherType external
            {
                [HideFromJava]
                get
                {
                    return NotificationGeneratorCache.DispatcherType.externalType;
                }
            }
        }
    }
}
