/*
 * Keeps cache entries in four circular queues, one for each cache strategy plus one for entries
 * already written out, and frees memory from them when a memory threshold reports too much use.
 * add and markUse link an entry into its strategy's queue under the lock of the single instance,
 * and add also starts two daemon writer threads the first time. Each writer removes expired
 * entries, swaps out RarelyUsed entries, writes Normal entries out and moves them to the written
 * queue, then waits until the earliest entry timeout or a notifyAll. freeMemory lets a caller
 * reclaim the excess directly, walking the queues in a fixed order and deleting entries if memory
 * stays low. Every queue change happens under the instance monitor, while swap-out, write-out and
 * map removal run outside it.
 */
using cytanor.cache.shutdown;
using cytanor.logging;
using cytanor.thread;
using java.lang;
using java.util;
using java.util.concurrent;
using Monitor = System.Threading.Monitor;

namespace cytanor.cache.@internal
{
    public class MemoryObserver : java.lang.Object
    {
        internal static Logger logger;

        /// <summary>
        /// Number of entries linked into any of the four queues; it is changed only while the
        /// instance monitor is held.
        /// </summary>
        private static int entryCount;

        /// <summary>
        /// Sentinel head of the circular queue for FrequentlyChanged entries; the second and third
        /// heads hold Normal and RarelyUsed entries, as chosen in assignQueue.
        /// </summary>
        private static ExternalDataMapEntry firstStrategyHead;

        private static ExternalDataMapEntry secondStrategyHead;

        /// <summary>
        /// Entries reach this queue only through processEntries after writeOut(), and assignQueue
        /// never picks it.
        /// </summary>
        private static ExternalDataMapEntry writtenHead;

        private static ExternalDataMapEntry thirdStrategyHead;

        private static MemoryObserver instance;

        /// <summary>
        /// Raised when add queues an entry or processEntries relinks one into the written queue; a
        /// writer compares it before and after a pass to see whether anything changed meanwhile.
        /// </summary>
        private static volatile int modCount;

        /// <summary>
        /// Earliest timeout over the three strategy queues, stored by a writer just before it
        /// waits, so add can wake it for an entry that expires sooner.
        /// </summary>
        private static long nextTimeout;

        /// <summary>
        /// The good and low bounds handed to the threshold in createThreshold.
        /// </summary>
        public const double GOOD_MEMEORY_THRESHOLD = 0.7;

        public const double LOW_MEMEORY_THRESHOLD = 0.85;

        internal static MemoryThreshold threshold;

        /// <summary>
        /// Null until the first add starts the writers, and set back to null by stopMemoryObserver.
        /// </summary>
        private static Thread[] writers;

        /// <summary>
        /// Never cleared here; once set, processEntries returns -1 and swallows errors without
        /// logging.
        /// </summary>
        private static bool stopped;

        /// <summary>
        /// Stays null until the first listener is added, and fireMemoryEvents passes it on as it
        /// is.
        /// </summary>
        private static List listeners;

        internal const int SHUTDOWN_ORDER = 1000000;

        private MemoryObserver()
        {
            // Registering here means onShutdown calls stopMemoryObserver at shutdown order
            // SHUTDOWN_ORDER.
            ShutdownManager.add(new ShutdownHandler(this));
        }

        public static void addMemoyListener(MemoryListener listener)
        {
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                // A copy-on-write list lets fireMemoryEvents iterate while listeners are added.
                if (listeners == null)
                {
                    listeners = new CopyOnWriteArrayList();
                }

                listeners.add(listener);
            }
            finally
            {
                Monitor.Exit(observer);
            }
        }

        public static bool checkMemory()
        {
            long num = freeMemory();
            // True when freeMemory ended at or below zero, that is, with no excess left to free.
            return num <= 0L;
        }

        public static void stopMemoryObserver()
        {
            // Set before the lock is taken so that a processEntries loop already running returns
            // -1 after its current step.
            stopped = true;
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            Thread[] array;
            try
            {
                // The array is taken and cleared under the lock, and the threads are stopped
                // outside it.
                array = writers;
                writers = null;
            }
            finally
            {
                Monitor.Exit(observer);
            }

            if (array != null)
            {
                Thread[] array2 = array;
                int num = array2.Length;
                int i = 0;
                while (true)
                {
                    if (i >= num)
                    {
                        break;
                    }

                    Thread thread = array2[i];
                    ThreadUtils.stopThread(thread);
                    i++;
                }
            }
        }

        internal static long freeMemory()
        {
            // A positive result is the amount to free; zero or less means nothing to do and is
            // returned unchanged.
            long num = threshold.exceedingGoodMemoryThreshold();
            if (num <= 0L)
            {
                return num;
            }

            long num2 = num;
            // The count is raised for the whole reclaim and lowered in the finally block,
            // whichever return is taken.
            threshold.incThreadCount();
            try
            {
                MemoryObserver observer;
                Monitor.Enter(observer = instance);
                try
                {
                    int num3 = getEntryCount();
                    // With no queued entry nothing can be freed, so the positive excess is
                    // returned as it is.
                    if (num3 == 0)
                    {
                        return num;
                    }

                    // Wakes writer threads waiting in BackgroundWriter.run so they start a pass
                    // alongside this one.
                    java.lang.Object.instancehelper_notifyAll(instance);
                }
                finally
                {
                    Monitor.Exit(observer);
                }

                // Expired entries go first; for example an excess of 1000 with 100, 0 and 200
                // freed from the three queues leaves 700 for processEntries.
                long num4 = num - removeExpired(thirdStrategyHead);
                long num5 = num4 - removeExpired(secondStrategyHead);
                long num6 = num5 - removeExpired(firstStrategyHead);
                // Queues are swapped out in the order RarelyUsed, written, Normal,
                // FrequentlyChanged, and each later step runs only while some excess is left.
                long result2 = processEntries(thirdStrategyHead, num6, null, false);
                if (result2 > 0L)
                {
                    result2 = processEntries(writtenHead, result2, null, false);
                }

                if (result2 > 0L)
                {
                    result2 = processEntries(secondStrategyHead, result2, null, false);
                }

                if (result2 > 0L)
                {
                    result2 = processEntries(firstStrategyHead, result2, null, false);
                }

                // Equal values mean neither expiry nor swapping freed anything; for example 1000
                // in and 1000 out leads to the low-threshold check.
                if (num2 == result2)
                {
                    long num7 = threshold.exceedingLowMemoryThresholdWithGC();
                    if (num7 > 0L)
                    {
                        // delete set to true means entries whose map needs memory are removed and
                        // released here instead of being skipped.
                        long value = processEntries(firstStrategyHead, num7, null, true);
                        logger.warn("There was a low memory situation and possibly some jobs were canceled. "
                                 + "Memory threshold before: " + num7 + " Memory threshold: " + value);
                    }
                }

                return result2;
            }
            finally
            {
                threshold.decThreadCount();
            }
        }

        private static long minTimeout(long l, ExternalDataMapEntry edme)
        {
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                // The walk starts after the sentinel and stops on coming back to it, returning the
                // smallest timeout found or l if the queue is empty.
                ExternalDataMapEntry entry = edme.getNext();
                while (entry != edme)
                {
                    l = Math.min(l, entry.timeout());
                    entry = entry.getNext();
                }
            }
            finally
            {
                Monitor.Exit(observer);
            }

            return l;
        }

        private static long removeExpired(ExternalDataMapEntry edme)
        {
            long num = java.lang.System.currentTimeMillis();
            ArrayList arrayList = null;
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                ExternalDataMapEntry entry = edme.getNext();
                while (entry != edme)
                {
                    // The next entry is read before remove unlinks the current one, so the walk
                    // can go on.
                    ExternalDataMapEntry next = entry.getNext();
                    if (entry.isExpired(num))
                    {
                        remove(entry);
                        if (arrayList == null)
                        {
                            arrayList = new ArrayList();
                        }

                        arrayList.add(entry);
                    }

                    // An entry whose next is itself is no longer in a queue, and following it
                    // would repeat the same entry forever.
                    if (next == entry)
                    {
                        break;
                    }

                    entry = next;
                }
            }
            finally
            {
                Monitor.Exit(observer);
            }

            // Sizes are summed and entries released outside the monitor, so removeInternal never
            // runs under the instance lock.
            long num2 = 0L;
            if (arrayList != null)
            {
                Iterator iterator = arrayList.iterator();
                while (iterator.hasNext())
                {
                    ExternalDataMapEntry externalDataMapEntry = (ExternalDataMapEntry)iterator.next();
                    ExternalDataMap map = externalDataMapEntry.getMap();
                    num2 += externalDataMapEntry.getMemorySize();
                    map.removeInternal(externalDataMapEntry);
                }
            }

            return num2;
        }

        /// <summary>
        /// Walks the circular queue headed by edme1 until num drops below zero. An expired entry is
        /// removed and released. For an entry where getMap().needMemory() is true, the entry is removed and
        /// released only when delete is set, and otherwise skipped. Any other entry is removed and
        /// then handled outside the monitor. With edme2 null, previous.swapOut() is subtracted from num;
        /// otherwise writeOut() is called on the entry and it is linked into edme2. Returns -1 once the
        /// observer is stopped.
        /// </summary>
        private static long processEntries(ExternalDataMapEntry edme1, long num, ExternalDataMapEntry edme2, bool delete)
        {
            ExternalDataMapEntry previous = null;
            ExternalDataMapEntry current = null;
            ExternalDataMapEntry released = null;
            while (true)
            {
                // Release happens at the top of the next pass, outside the monitor, so map.removeInternal is
                // never called while the instance lock is held.
                if (released != null)
                {
                    ExternalDataMap map = released.getMap();
                    long memorySize = released.getMemorySize();
                    map.removeInternal(released);
                    num -= memorySize;
                    released = null;
                }

                if (num < 0L)
                {
                    return num;
                }

                MemoryObserver observer;
                Monitor.Enter(observer = instance);
                try
                {
                    if (current == null)
                    {
                        // A null current means start, or restart, at the first entry after the
                        // head.
                        current = edme1.getNext();
                    }

                    // The walk ends on an entry with no map, on no progress, or on a self-linked
                    // entry, which includes the head of an empty queue.
                    if (current.getMap() == null || current == previous || current.getNext() == current)
                    {
                        break;
                    }

                    // Another thread may have moved the entry to another queue while the lock was
                    // released, so the walk starts over from the head.
                    if (!current.isInList(edme1))
                    {
                        current = null;
                        continue;
                    }

                    // previous is the entry handled in this pass and current already points past
                    // it, so another step can go on while previous is worked on unlocked.
                    previous = current;
                    if (previous.isExpired())
                    {
                        current = previous.getNext();
                        remove(previous);
                        released = previous;
                        continue;
                    }

                    // Without delete, such an entry stays in its queue and the walk moves on.
                    if (previous.getMap().needMemory())
                    {
                        current = previous.getNext();
                        if (delete)
                        {
                            remove(previous);
                            released = previous;
                        }

                        continue;
                    }

                    // The entry is unlinked before the lock is released so no other pass picks it
                    // up during swapOut or writeOut.
                    current = previous.getNext();
                    remove(previous);
                }
                finally
                {
                    Monitor.Exit(observer);
                }

                // Checked after unlocking and before any I/O, so a stop takes effect before the
                // next swap or write.
                if (stopped)
                {
                    return -1L;
                }

                try
                {
                    if (edme2 == null)
                    {
                        // swapOut returns the amount freed, which counts toward reaching zero.
                        num -= previous.swapOut();
                    }
                    else
                    {
                        previous.writeOut();
                        MemoryObserver observer2;
                        Monitor.Enter(observer2 = instance);
                        try
                        {
                            // The entry is relinked only if nothing put it back into a queue while
                            // writeOut() ran unlocked; entryCount goes up again because remove lowered
                            // it.
                            if (previous.getNext() == previous)
                            {
                                previous.addBefore(edme2);
                                modCount++;
                                entryCount++;
                            }
                        }
                        finally
                        {
                            Monitor.Exit(observer2);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors from swapping or writing are logged and the walk goes on; after a
                    // stop they are dropped.
                    if (!stopped)
                    {
                        logger.error(ex);
                    }
                }
            }

            return num;
        }

        private static void assignQueue(ExternalDataMapEntry edme)
        {
            CacheStrategy strategy = edme.getStrategy();
            if (strategy == CacheStrategy.FrequentlyChanged)
            {
                edme.addBefore(firstStrategyHead);
            }
            else if (strategy == CacheStrategy.Normal)
            {
                edme.addBefore(secondStrategyHead);
            }
            else if (strategy == CacheStrategy.RarelyUsed)
            {
                edme.addBefore(thirdStrategyHead);
            }
            else
            {
                // Any other strategy value, null included, ends up here.
                throw new IncompatibleClassChangeError();
            }
        }

        public static Thread[] getBackgroundWriter()
        {
            // Double-checked start: the unlocked test skips the lock once writers exist, and the
            // locked test keeps two callers from both starting threads.
            if (writers == null)
            {
                MemoryObserver observer;
                Monitor.Enter(observer = instance);
                try
                {
                    if (writers == null)
                    {
                        writers = new Thread[2];
                        int num = 0;
                        for (;;)
                        {
                            if (num >= writers.Length)
                            {
                                break;
                            }

                            // Threads are numbered from 1 in their names, giving "Heap Cache
                            // Writer 1" and "Heap Cache Writer 2".
                            writers[num] = new BackgroundWriter(num + 1);
                            writers[num].start();
                            num++;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(observer);
                }
            }

            return writers;
        }

        public static int getEntryCount() => entryCount;

        private static MemoryThreshold createThreshold()
        {
            FinalizerMemoryThreshold finalizerMemoryThreshold = new FinalizerMemoryThreshold();
            finalizerMemoryThreshold.setPercentageThresholds(GOOD_MEMEORY_THRESHOLD, LOW_MEMEORY_THRESHOLD);
            return finalizerMemoryThreshold;
        }

        /// <summary>
        /// entryCount goes down only when unlink() reports the entry was really unlinked, so removing it
        /// twice does not count twice.
        /// </summary>
        public static void remove(ExternalDataMapEntry entry)
        {
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                if (entry.unlink())
                {
                    entryCount--;
                }
            }
            finally
            {
                Monitor.Exit(observer);
            }
        }

        public static long getMaxMemory() => threshold.getMaxMemory();

        /// <summary>
        /// Blocks first while memory is low, before the lock is taken. An entry for which staysInMemory() is
        /// true is not queued. Re-adding an entry already linked keeps the count steady: it is
        /// decremented, then incremented again.
        /// </summary>
        public static void add(ExternalDataMapEntry entry)
        {
            threshold.blockOnLowMemory();

            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                if (entry.staysInMemory())
                {
                    return;
                }

                if (entry.unlink())
                {
                    entryCount--;
                }

                assignQueue(entry);
                modCount++;
                entryCount++;
                // Writers are woken when the entry's map does not need memory, so it can be
                // written or swapped, or when it expires before the time they would wake.
                if (!entry.getMap().needMemory() || entry.timeout() < nextTimeout)
                {
                    java.lang.Object.instancehelper_notifyAll(instance);
                }
            }
            finally
            {
                Monitor.Exit(observer);
            }

            // Starts the writer threads on the first add; later calls only return the array.
            getBackgroundWriter();
        }

        public static void markUse(ExternalDataMapEntry entry)
        {
            MemoryObserver observer;
            Monitor.Enter(observer = instance);
            try
            {
                // Only an entry that was linked is re-queued; entryCount stays the same since it
                // is unlinked and linked again at once.
                if (entry.unlink())
                {
                    assignQueue(entry);
                }
            }
            finally
            {
                Monitor.Exit(observer);
            }
        }

        internal static void fireMemoryEvents(long l)
        {
            // The amount passed is the one a writer computed from the good threshold after its
            // pass.
            threshold.fireMemoryEvents(listeners, l);
        }

        public static void setPercentageThresholds(double goodMemoryThreshold, double lowMemoryThreshold)
        {
            threshold.setPercentageThresholds(goodMemoryThreshold, lowMemoryThreshold);
        }

        static MemoryObserver()
        {
            // The heads and instance must exist before any method runs, since every method locks
            // instance and walks these heads.
            logger = LogManager.getLogger("Cache");
            firstStrategyHead = new ExternalDataMapEntry();
            secondStrategyHead = new ExternalDataMapEntry();
            writtenHead = new ExternalDataMapEntry();
            thirdStrategyHead = new ExternalDataMapEntry();
            instance = new MemoryObserver();
            threshold = createThreshold();
        }

        internal class ShutdownHandler : java.lang.Object, ShutdownFinalizer, java.lang.Comparable
        {
            internal MemoryObserver observer;

            internal ShutdownHandler(MemoryObserver mo)
            {
                this.observer = mo;
            }

            public virtual void onShutdown()
            {
                // Shutdown sets stopped and stops the writer threads through the same path as a
                // direct call.
                MemoryObserver.stopMemoryObserver();
            }

            public virtual int order() => MemoryObserver.SHUTDOWN_ORDER;

            public virtual int compareTo(object n) => ShutdownFinalizer.__DefaultMethods.compareTo(this, n);

            public virtual int compareTo(ShutdownFinalizer n) => ShutdownFinalizer.__DefaultMethods.compareTo(this, n);

            int System.IComparable.CompareTo(object n)
            {
                return this.compareTo(n);
            }
        }

        internal class BackgroundWriter : Thread
        {
            internal BackgroundWriter(int i) : base("Heap Cache Writer " + i)
            {
                base.setDaemon(true);
                base.setPriority(10);
            }

            public override void run()
            {
                while (true)
                {
                    // Entry count at the start of the cycle; the writer waits only if it is
                    // unchanged at the end.
                    int num = entryCount;

                    threshold.incThreadCount();
                    int num2;

                    try
                    {
                        do
                        {
                            // modCount also rises when this pass moves an entry into the written
                            // queue, so the loop runs again until a pass changes nothing.
                            num2 = modCount;
                            removeExpired(firstStrategyHead);
                            // int.MaxValue keeps num from going below zero, so the whole
                            // RarelyUsed queue is walked and swapped out.
                            processEntries(thirdStrategyHead, int.MaxValue, null, false);
                            // Normal entries are written out and moved to the written queue
                            // instead of being swapped.
                            processEntries(secondStrategyHead, int.MaxValue, writtenHead, false);
                        }
                        while (num2 != modCount);
                    }
                    finally
                    {
                        threshold.decThreadCount();
                    }

                    MemoryObserver.fireMemoryEvents(threshold.exceedingGoodMemoryThreshold());
                    MemoryObserver observer;
                    try
                    {
                        Monitor.Enter(observer = instance);
                        try
                        {
                            // If anything was queued or removed since the pass began, the writer
                            // skips the wait and starts another pass at once.
                            if (num2 == modCount && num == entryCount)
                            {
                                long num3 = minTimeout(long.MaxValue, firstStrategyHead);
                                long num5 = minTimeout(num3, thirdStrategyHead);
                                long num6 = minTimeout(num5, secondStrategyHead);
                                nextTimeout = num6;
                                // The wait is at least 1 ms, because wait(0) would block until
                                // notified; for example a timeout already past gives a 1 ms wait.
                                java.lang.Object.instancehelper_wait(instance, Math.max(1L, num6 - java.lang.System.currentTimeMillis()));
                            }
                        }
                        finally
                        {
                            Monitor.Exit(observer);
                        }
                    }
                    catch (InterruptedException)
                    {
                        // An interrupt ends this writer and stops every writer along with it.
                        MemoryObserver.logger.debug(this.getName() + " terminated");
                        MemoryObserver.stopMemoryObserver();

                        return;
                    }
                }
            }
        }
    }
}
