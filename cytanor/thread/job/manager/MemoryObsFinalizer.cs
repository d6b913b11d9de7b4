/*
 * Tracks whether free heap is below a low threshold and reports the result to a
 * MemoryObserverListener after each garbage collection; memory held by the cache counts as free. A
 * GcRoundObserver object is created without any reference to it. When the collector finalizes it,
 * it creates its successor, recomputes the state and calls onGoodMemory or onLowMemory. A change
 * of state only takes effect after it has held for three seconds; until then memoryState answers
 * GOOD. The listener must be given in the constructor because computing the state asks it for the
 * cache size.
 */
using System;
using cytanor.cache.@internal;

namespace cytanor.thread.job.manager
{
    /// <summary>
    /// <p>A finalizer class that allow to observe memory state on each gc-round.</p>
    /// </summary>
    public class MemoryObsFinalizer : java.lang.Object
    {
        /// <summary>
        /// Threshold in MB, 13 percent of maxMemoryMB, fixed once by the static constructor;
        /// example: 4096 MB max gives (int)532.48 = 532 MB.
        /// </summary>
        internal static long memLowThreshold;

        /// <summary>
        /// determines how long we have to wait until new state is stable and we left the dynamic period
        /// </summary>
        private const int SECONDS_REQUIRED_TO_CONSIDER_STATE_TO_BE_CONSTANT_OVER_TIME = 3;

        // time when last state was changed
        private long lastStateChange;
        /// <summary>
        /// Last computed state, which may still be inside the three-second settling period.
        /// </summary>
        private MemoryObsFinalizer.MemoryState currentState;
        private MemoryObserverListener listener;

        public static long MEM_LOW_THRESHOLD
        {
            get
            {
                return memLowThreshold;
            }
        }

        private void updateState()
        {
            MemoryObsFinalizer.MemoryState state;
            // Only a real change resets lastStateChange, so repeated equal results let the state
            // settle.
            if (currentState != (state = computeState()))
            {
                lastStateChange = java.lang.System.currentTimeMillis();
                currentState = state;
            }
        }

        private MemoryObsFinalizer.MemoryState computeState()
        {
            long free = freeMemory();
            // Both sides are in MB, as freeMemory returns MB.
            if (free < memLowThreshold)
                return MemoryObsFinalizer.MemoryState.LOW;
            return MemoryObsFinalizer.MemoryState.GOOD;
        }

        public virtual long freeMemory()
        {
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long maxMemory = runtime.maxMemory();
            // The cache size is subtracted from VM usage below, so cache memory counts as free,
            // matching the "could be freed" figure in the log.
            long cacheMemory = listener.memoryUsedByCache();
            long vmUsed = runtime.totalMemory() - runtime.freeMemory();
            long used = vmUsed - cacheMemory;
            JobManager.LOGGER.debug(java.lang.String.format("Observer: used=%d (%d %%), really used(VM)=%d, could be freed = %d", new object[4]
            {
                java.lang.Long.valueOf(used / 1024 / 1024),
                java.lang.Long.valueOf((used * 100) / maxMemory),
                java.lang.Long.valueOf(vmUsed / 1024 / 1024),
                java.lang.Long.valueOf(cacheMemory / 1024 / 1024)
            }));
            // Example: 4096 MB max, 3500 MB VM used and 1000 MB cache give used = 2500 MB and a
            // result of 1596 MB, which is GOOD against a 532 MB threshold.
            return (maxMemory - used) / 1024 / 1024;
        }

        public static long maxMemoryMB()
        {
            return MemoryObserver.getMaxMemory() / 1024 / 1024;
        }

        public MemoryObsFinalizer(MemoryObserverListener listener)
        {
            // Zero makes the initial state count as settled at once, since the current time minus
            // zero is far above three seconds.
            lastStateChange = 0L;
            this.listener = listener;
            // Needs the listener already set, because computeState calls freeMemory, which asks
            // the listener for the cache size.
            currentState = computeState();
            // The new object is not stored anywhere, so it becomes collectable right away and its
            // finalizer runs during a later collection.
            new MemoryObsFinalizer.GcRoundObserver(this);
        }

        public virtual long maxMemory()
        {
            return maxMemoryMB();
        }

        public virtual MemoryObsFinalizer.MemoryState memoryState()
        {
            // Example: a change to LOW at 10,000 ms yields GOOD until 13,000 ms, and LOW from then
            // on.
            bool stable = java.lang.System.currentTimeMillis() - lastStateChange >= SECONDS_REQUIRED_TO_CONSIDER_STATE_TO_BE_CONSTANT_OVER_TIME * 1000L;
            return stable ? currentState : MemoryObsFinalizer.MemoryState.GOOD;
        }

        static MemoryObsFinalizer()
        {
            memLowThreshold = (int)(maxMemoryMB() * 0.13);
        }

        internal class GcRoundObserver : java.lang.Object
        {
            internal MemoryObsFinalizer owner;

            internal GcRoundObserver(MemoryObsFinalizer owner)
            {
                this.owner = owner;
                GC.KeepAlive(this);
            }

            protected override void finalize()
            {
                // Creating the successor first keeps one observer waiting for the next collection
                // round, so notifications continue round after round.
                new MemoryObsFinalizer.GcRoundObserver(owner);
                owner.updateState();
                MemoryObsFinalizer.MemoryState state = owner.memoryState();
                if (state == MemoryObsFinalizer.MemoryState.GOOD)
                {
                    owner.listener.onGoodMemory();
                }
                else if (state == MemoryObsFinalizer.MemoryState.LOW)
                {
                    owner.listener.onLowMemory();
                }
            }
        }

        /// <summary>
        /// <p>Defines the states where the memory observer is able to give informations about...</p>
        /// </summary>
        [Serializable]
        public sealed class MemoryState : java.lang.Enum
        {
            private static MemoryObsFinalizer.MemoryState low;

            private static MemoryObsFinalizer.MemoryState good;

            private static MemoryObsFinalizer.MemoryState[] allValues;

            public static MemoryObsFinalizer.MemoryState[] values()
            {
                // Cloned so callers cannot change the shared array.
                return (MemoryObsFinalizer.MemoryState[])MemoryObsFinalizer.MemoryState.allValues.Clone();
            }

            private MemoryState(string str, int i)
                : base(str, i)
            {
            }

            public static MemoryObsFinalizer.MemoryState valueOf(string name)
            {
                // Looks up by the names LOW and GOOD; any other name throws, as Enum.valueOf does.
                return (MemoryObsFinalizer.MemoryState)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<MemoryObsFinalizer.MemoryState>.Value, name);
            }

            static MemoryState()
            {
                low = new MemoryObsFinalizer.MemoryState("LOW", 0);
                good = new MemoryObsFinalizer.MemoryState("GOOD", 1);
                // This order gives LOW ordinal 0 and GOOD ordinal 1.
                MemoryObsFinalizer.MemoryState.allValues = new MemoryObsFinalizer.MemoryState[2]
                {
                    low,
                    good
                };
            }

            public static MemoryObsFinalizer.MemoryState LOW
            {
                get
                {
                    return low;
                }
            }

            public static MemoryObsFinalizer.MemoryState GOOD
            {
                get
                {
                    return good;
                }
            }
        }
    }
}
