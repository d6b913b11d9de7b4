/*
 * Grants read or write access keyed by an arbitrary object, with one counting lock record per key
 * held in a static map. Every read, update and wait uses the map itself as the monitor, so all
 * keys share one mutex. A caller takes access with getReadWriteLock (blocking) or
 * tryReadWriteLockInstance (non-blocking) and must later call unlock on the returned instance with
 * the same write flag. Unlock discards the record once no holds remain, so the next request builds
 * a fresh one.
 */
using cytanor.error;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.thread
{
    [SourceFile("SourceFile")]
    public class CountedReadWriteLock : java.lang.Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Ljava/util/HashMap<Ljava/lang/Object;Lcom/solrivik/thread/CountedReadWriteLock;>;")]
        private static java.util.HashMap locks;
        /// <summary>
        /// Kept so unlock can remove this record from the map.
        /// </summary>
        private object key;
        /// <summary>
        /// Thread that took write access; it is not reset on unlock because the whole record is
        /// dropped once released.
        /// </summary>
        private java.lang.Thread writeThread;
        private int writeCount;
        private int readCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 131, 65, 67, 141, 105, 100, 171, 219, byte.MaxValue,
            0, 61, 99, 104, 155, 106
        })]
        [DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nonnull;"
        })]
        public static CountedReadWriteLock getReadWriteLock(object key, bool write)
        {
            // Waiting on the map monitor releases it, letting other threads unlock while this one
            // sleeps.
            lock (CountedReadWriteLock.locks)
            {
                // Loops because notifyAll wakes every waiter, and another thread may take the lock
                // first.
                while (true)
                {
                    CountedReadWriteLock readWriteLock = CountedReadWriteLock.tryReadWriteLockInstance(key, write);
                    if (readWriteLock != null)
                        return readWriteLock;
                    try
                    {
                        // Woken only by unlock when some key becomes fully free, so waiters
                        // re-check whatever key they want.
                        java.lang.Object.instancehelper_wait(CountedReadWriteLock.locks);
                    }
                    catch (java.lang.InterruptedException ex)
                    {
                        // Whatever throwAny does, null is returned if it comes back normally.
                        ErrorCode.throwAny(ex);
                        return null;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 125, 129, 67, 109, 146, 100, 104, 174, 100,
            103, 123, 140, 108, 111, 99, 106, 140, 143, 124
        })]
        [DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nullable;"
        })]
        public static CountedReadWriteLock tryReadWriteLockInstance(object key, bool write)
        {
            lock (CountedReadWriteLock.locks)
            {
                // Records for keys that nobody holds are absent, so a missing entry means the key
                // is free.
                CountedReadWriteLock readWriteLock = (CountedReadWriteLock) CountedReadWriteLock.locks.get(key);
                if (readWriteLock == null)
                {
                    readWriteLock = new CountedReadWriteLock(key);
                    CountedReadWriteLock.locks.put(key, readWriteLock);
                }
                if (write)
                {
                    java.lang.Thread thread = java.lang.Thread.currentThread();
                    // Writes are refused while any reader holds the key or another thread writes;
                    // the same thread may take write again, e.g. two calls give writeCount 2.
                    if (readWriteLock.readCount > 0 || (readWriteLock.writeThread != null && readWriteLock.writeThread != thread))
                        return null;
                    readWriteLock.writeThread = thread;
                    ++readWriteLock.writeCount;
                }
                else
                {
                    // Reads are refused while any write hold exists, including one by the calling
                    // thread itself.
                    if (readWriteLock.writeCount > 0)
                        return null;
                    ++readWriteLock.readCount;
                }
                return readWriteLock;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 117, 129, 67, 109, 100, 145, 143, 115, 114,
            107, 139, 120
        })]
        public virtual bool unlock(bool write)
        {
            // Uses the same monitor as acquisition so counts and map contents change together.
            lock (CountedReadWriteLock.locks)
            {
                if (write)
                    --this.writeCount;
                else
                    --this.readCount;
                // True only after the last hold goes: a writer holding twice gets false, then true
                // on its second unlock(true).
                if (this.writeCount <= 0 && this.readCount <= 0)
                {
                    // Removing before notifying means woken waiters create a new record with zero
                    // counts.
                    CountedReadWriteLock.locks.remove(this.key);
                    java.lang.Object.instancehelper_notifyAll(CountedReadWriteLock.locks);
                    return true;
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 162, 105, 104 })]
        private CountedReadWriteLock(object key)
        {
            this.key = key;
        }

        [LineNumberTable(16)]
        static CountedReadWriteLock()
        {
            CountedReadWriteLock.locks = new java.util.HashMap();
        }
    }
}
