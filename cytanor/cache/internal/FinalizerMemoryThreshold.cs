/*
 * Measures heap use against two fractions of a cached maximum, notifies memory listeners, and uses
 * finalizable sentinel objects to react after garbage collections. The constructor caches the
 * maximum and fills a deque with ten reachable sentinels, plus one left unreachable. When the
 * collector finalizes a sentinel, its finalizer appends a fresh one, drops the oldest so the next
 * collection has one to finalize, and calls MemoryObserver.fireMemoryEvents. Threads registered
 * via incThreadCount() can be held in blockOnLowMemory() until usage drops or decThreadCount()
 * wakes them. Both fractions start at zero until setPercentageThresholds() is called.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.management;
using java.util;
using java.util.concurrent.atomic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    public class FinalizerMemoryThreshold : Object, MemoryThreshold
    {
        /// <summary>
        /// Cached by getMaxMemory(), where zero means not yet computed. The constructor fills it,
        /// and the threshold methods read the field directly, so they rely on that call.
        /// </summary>
        private long maxMemory;

        /// <summary>
        /// These are fractions of maxMemory, such as 0.9 for low and 0.7 for good. Both stay 0
        /// until setPercentageThresholds() runs, and until then all used memory counts as
        /// exceeding.
        /// </summary>
        private double lowMemoryPercentage;

        private double goodMemoryPercentage;

        /// <summary>
        /// Counts threads registered through incThreadCount(). blockOnLowMemory() waits only while
        /// it is above zero.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private AtomicInteger threadCount;

        /// <summary>
        /// Holds the strongly reachable sentinels. Each finalize adds one before removing one, so
        /// the size stays at ten.
        /// </summary>
        [Signature("Ljava/util/ArrayDeque<Lcom/solrivik/cache/internal/FinalizerMemoryThreshold$a;>;")]
        private ArrayDeque sentinels;

        [LineNumberTable(new byte[] { 159, 134, 130, 233, 52, 236, 70, 236, 71, 104, 104, 51, 167, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FinalizerMemoryThreshold()
        {
            threadCount = new AtomicInteger();
            sentinels = new ArrayDeque();
            getMaxMemory();
            int i = 0;
            while (i < 10)
            {
                sentinels.addLast(new FinalizerSentinel(this, null));
                i++;
            }
            // This sentinel is kept nowhere, so the first collection can finalize it and start the
            // chain.
            new FinalizerSentinel(this, null);
        }

        [LineNumberTable(new byte[] { 159, 123, 130, 103, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long exceedingLowMemoryThreshold()
        {
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long num = runtime.totalMemory() - runtime.freeMemory();
            // A positive result is the number of bytes in use above the low threshold, and a
            // negative one is headroom. Example: maxMemory 1000 MB with fraction 0.9 and 950 MB
            // used gives 50 MB.
            return num - ByteCodeHelper.d2l(maxMemory * lowMemoryPercentage);
        }

        [LineNumberTable(new byte[] { 159, 130, 66, 107, 136, 108, 141, 124, 127, 1, 168 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getMaxMemory()
        {
            if (maxMemory > 0)
            {
                return maxMemory;
            }
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long num2 = runtime.maxMemory();
            // Runtime.maxMemory() returns Long.MAX_VALUE when the heap has no limit. The estimate
            // then becomes current heap plus free physical memory, capped at 1493172224 only when
            // the data model property is "32". The cast requires the platform bean to be the
            // com.sun.management type.
            if (num2 == 9223372036854775807L)
            {
                java.lang.Runtime runtime2 = java.lang.Runtime.getRuntime();
                com.sun.management.OperatingSystemMXBean operatingSystemMXBean = (com.sun.management.OperatingSystemMXBean)ManagementFactory.getOperatingSystemMXBean();
                long num3 = runtime2.totalMemory() + operatingSystemMXBean.getFreePhysicalMemorySize();
                num2 = ((num3 <= 1493172224 || !java.lang.String.instancehelper_equals("32", java.lang.System.getProperty("sun.arch.data.model"))) ? num3 : 1493172224);
            }
            // Caches the result, so later calls return it without querying the runtime.
            return (maxMemory = num2);
        }

        [LineNumberTable(new byte[] { 159, 126, 162, 103, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long exceedingGoodMemoryThreshold()
        {
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long num = runtime.totalMemory() - runtime.freeMemory();
            return num - ByteCodeHelper.d2l(maxMemory * goodMemoryPercentage);
        }

        [LineNumberTable(new byte[] { 159, 120, 98, 136, 105, 104, 118, 106, 232, 69, 105, 189, 3, 195, 102, 112, 102, 200 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long exceedingLowMemoryThresholdWithGC()
        {
            long num = exceedingLowMemoryThreshold();
            if (num > 0)
            {
                long num2 = maxMemory;
                // When over the low threshold, this probes by allocating the free margin
                // maxMemory*(1-lowFraction), capped at 262144000 bytes. Example: 1000 MB with 0.9
                // gives a 100 MB probe.
                num = ByteCodeHelper.d2l(num2 * (1f - lowMemoryPercentage));
                if (num > 262144000L)
                {
                    num = 262144000L;
                }
                byte[] array;
                try
                {
                    array = new byte[(int)num];
                    // Reading the freshly zeroed array sets num to 0. A successful allocation
                    // therefore returns 0 and skips the collection.
                    num = array[0];
                }
                catch (System.Exception x)
                {
                    // Only OutOfMemoryError is swallowed, and other exceptions propagate. After
                    // the error, num keeps its positive value, so the collection below runs.
                    if (ByteCodeHelper.MapException<OutOfMemoryError>(x, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
                if (num > 0)
                {
                    MemoryObserver.logger.warn("There was a low memory, try a full gc");
                    java.lang.System.gc();
                    // The value measured after the collection is returned, and it is positive if
                    // usage is still over the threshold.
                    num = exceedingLowMemoryThreshold();
                }
            }
            return num;
        }

        [LineNumberTable(new byte[] { 159, 112, 98, 103, 149, 103, 183, 119, 102, 134, 101, 130, 164, 127, 1, 101, 139, 136, 131 })]
        [Signature("(Ljava/util/List<Lcom/solrivik/cache/MemoryListener;>;J)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void fireMemoryEvents(List memoryListeners, long exccededGoodMemory)
        {
            if (memoryListeners == null)
            {
                return;
            }
            // Usage is capped at the good threshold plus the caller's excess, then compared with
            // the low threshold. Example: max 1000, good 0.7, low 0.9. With 950 used and excess
            // 300, min(950, 1000) - 900 = 50 gives onLowMemory(50). With excess 100, usage becomes
            // 800, between the thresholds, so no event fires. With 600 used, listeners get
            // onGoodMemory().
            long num = ByteCodeHelper.d2l(maxMemory * goodMemoryPercentage);
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long num2 = java.lang.Math.min(runtime.totalMemory() - runtime.freeMemory(), num + exccededGoodMemory);
            long num3 = num2 - ByteCodeHelper.d2l(maxMemory * lowMemoryPercentage);
            int flag;
            if (num3 > 0)
            {
                flag = 1;
            }
            else
            {
                if (num2 > num)
                {
                    return;
                }
                flag = 0;
            }
            Iterator iterator = memoryListeners.iterator();
            while (iterator.hasNext())
            {
                MemoryListener memoryListener = (MemoryListener)iterator.next();
                if (flag != 0)
                {
                    memoryListener.onLowMemory(num3);
                }
                else
                {
                    memoryListener.onGoodMemory();
                }
            }
        }

        [LineNumberTable(new byte[] { 159, 104, 98, 127, 0, 105, 153, 102, 188, 19, 98, 180, 150 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void blockOnLowMemory()
        {
            // This unsynchronized fast path returns at once when no thread is registered or usage
            // is under the low threshold.
            if (threadCount.get() <= 0 || exceedingLowMemoryThreshold() <= 0)
            {
                return;
            }
            object obj;
            Monitor.Enter(obj = this);
            try
            {
                // Both conditions are rechecked under the monitor. Each pass requests a
                // collection, then waits up to two seconds or until decThreadCount() calls
                // notifyAll.
                while (threadCount.get() > 0 && exceedingLowMemoryThreshold() > 0)
                {
                    try
                    {
                        java.lang.System.gc();
                        Object.instancehelper_wait(this, 2000L);
                    }
                    catch (InterruptedException ex)
                    {
                        // An interruption is rethrown unchecked as a RuntimeException.
                        throw new RuntimeException(ex);
                    }
                }
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }

        [LineNumberTable(new byte[] { 159, 99, 66, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void incThreadCount()
        {
            // Needs no monitor or notify, because a higher count cannot end anyone's wait.
            threadCount.incrementAndGet();
        }

        [LineNumberTable(new byte[] { 159, 97, 66, 105, 109, 103, 112 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void decThreadCount()
        {
            object obj;
            Monitor.Enter(obj = this);
            try
            {
                // The decrement and notifyAll happen under the same monitor as the wait. A waiter
                // therefore either sees the new count before waiting or is woken by the notify.
                threadCount.decrementAndGet();
                Object.instancehelper_notifyAll(this);
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }

        [LineNumberTable(new byte[] { 159, 95, 162, 106, 106 })]
        public virtual void setPercentageThresholds(double goodMemoryThreshold, double lowMemoryThreshold)
        {
            goodMemoryPercentage = goodMemoryThreshold;
            lowMemoryPercentage = lowMemoryThreshold;
        }

        [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
        [LineNumberTable(14)]
        internal static ArrayDeque getSentinels(FinalizerMemoryThreshold fmt)
        {
            return fmt.sentinels;
        }

        /// <summary>
        /// A sentinel holds only its owner, and its finalizer is what reacts to a collection.
        /// </summary>
        [InnerClass(null, Modifiers.Private)]
        internal class FinalizerSentinel : Object
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal FinalizerMemoryThreshold owner;

            [Modifiers(Modifiers.Synthetic)]
            [LineNumberTable(198)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FinalizerSentinel(FinalizerMemoryThreshold owner, AccessMarker marker)
                : this(owner)
            {
                System.GC.KeepAlive(this);
            }

            [LineNumberTable(198)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private FinalizerSentinel(FinalizerMemoryThreshold owner)
            {
                this.owner = owner;
                System.GC.KeepAlive(this);
            }

            [LineNumberTable(new byte[] { 159, 92, 130, 124, 114, 109 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void finalize()
            {
                // Appending before removing brings the deque back to ten entries, and the removed
                // oldest entry becomes the next unreachable sentinel. The result of
                // MemoryObserver.freeMemory() is then passed to MemoryObserver.fireMemoryEvents.
                FinalizerMemoryThreshold.getSentinels(owner).addLast(new FinalizerSentinel(owner));
                FinalizerMemoryThreshold.getSentinels(owner).removeFirst();
                MemoryObserver.fireMemoryEvents(MemoryObserver.freeMemory());
            }
        }

        /// <summary>
        /// An empty marker type whose only use is as a parameter that selects the non-private
        /// sentinel constructor.
        /// </summary>
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [EnclosingMethod(null, null, null)]
        [SpecialName]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal class AccessMarker : Object
        {
        }
    }
}
