// Stand-in for java.util.concurrent.locks (Lock, Condition, ReentrantLock, ReentrantReadWriteLock) over .NET monitors.
using Sys = global::System;
using ST = global::System.Threading;

namespace java.util.concurrent.locks
{
    public partial interface Lock
    {
        void @lock();
        void lockInterruptibly();
        bool tryLock();
        bool tryLock(long time, TimeUnit unit);
        void unlock();
        Condition newCondition();
    }
    public partial interface ReadWriteLock
    {
        Lock readLock();
        Lock writeLock();
    }
    public partial interface Condition
    {
        void await();
        void awaitUninterruptibly();
        long awaitNanos(long nanosTimeout);
        bool await(long time, TimeUnit unit);
        bool awaitUntil(java.util.Date deadline);
        void signal();
        void signalAll();
    }

    // Conditions share the lock's monitor: a signal wakes all waiters, which Java allows (spurious wake-ups).
    internal sealed class MonitorCondition : java.lang.Object, Condition
    {
        readonly object m; readonly Sys.Func<bool> held;
        internal MonitorCondition(object m, Sys.Func<bool> held) { this.m = m; this.held = held; }
        void Check() { if (!held()) throw new java.lang.IllegalMonitorStateException(); }
        static bool W(object m, long ms)
        {
            try { return ms < 0 ? ST.Monitor.Wait(m) : ST.Monitor.Wait(m, Sys.TimeSpan.FromMilliseconds(Sys.Math.Min(ms, int.MaxValue))); }
            catch (ST.ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
        }
        public void await() { Check(); W(m, -1); }
        public void awaitUninterruptibly() { Check(); try { W(m, -1); } catch (java.lang.InterruptedException) { } }
        public long awaitNanos(long nanos)
        {
            Check();
            long start = Sys.Diagnostics.Stopwatch.GetTimestamp();
            // Timeouts are whole milliseconds here, so a wait under one millisecond becomes a zero
            // wait, where Java can wait for less than a millisecond.
            W(m, Sys.Math.Max(0, nanos / 1000000));
            long spent = (long)((Sys.Diagnostics.Stopwatch.GetTimestamp() - start) * (1e9 / Sys.Diagnostics.Stopwatch.Frequency));
            return nanos - spent;
        }
        public bool await(long time, TimeUnit unit) => awaitNanos(unit.toNanos(time)) > 0;
        public bool awaitUntil(java.util.Date deadline) { Check(); return W(m, Sys.Math.Max(0, deadline.getTime() - java.lang.System.currentTimeMillis())); }
        public void signal() { Check(); ST.Monitor.PulseAll(m); }
        public void signalAll() { Check(); ST.Monitor.PulseAll(m); }
    }

    // A condition of a write lock: releases the write lock while it waits on a private monitor.
    internal sealed class RwCondition : java.lang.Object, Condition
    {
        readonly ST.ReaderWriterLockSlim rw; readonly object m = new object();
        internal RwCondition(ST.ReaderWriterLockSlim rw) => this.rw = rw;
        bool W(long ms)
        {
            if (!rw.IsWriteLockHeld) throw new java.lang.IllegalMonitorStateException();
            int n = rw.RecursiveWriteCount;
            bool r;
            lock (m)
            {
                for (int i = 0; i < n; i++) rw.ExitWriteLock();
                try { r = ms < 0 ? ST.Monitor.Wait(m) : ST.Monitor.Wait(m, Sys.TimeSpan.FromMilliseconds(Sys.Math.Min(ms, int.MaxValue))); }
                catch (ST.ThreadInterruptedException) { for (int i = 0; i < n; i++) rw.EnterWriteLock(); throw new java.lang.InterruptedException(); }
            }
            for (int i = 0; i < n; i++) rw.EnterWriteLock();
            return r;
        }
        public void await() => W(-1);
        public void awaitUninterruptibly() { try { W(-1); } catch (java.lang.InterruptedException) { } }
        public long awaitNanos(long nanos) { long t0 = Sys.Environment.TickCount64; W(Sys.Math.Max(0, nanos / 1000000)); return nanos - (Sys.Environment.TickCount64 - t0) * 1000000; }
        public bool await(long time, TimeUnit unit) => awaitNanos(unit.toNanos(time)) > 0;
        public bool awaitUntil(java.util.Date deadline) => W(Sys.Math.Max(0, deadline.getTime() - java.lang.System.currentTimeMillis()));
        public void signal() { if (!rw.IsWriteLockHeld) throw new java.lang.IllegalMonitorStateException(); lock (m) ST.Monitor.PulseAll(m); }
        public void signalAll() => signal();
    }

    public partial class ReentrantLock : java.lang.Object, Lock, java.io.Serializable.__Interface
    {
        readonly object m = new object();
        readonly bool fair;
        int holds;
        public ReentrantLock() { }
        protected ReentrantLock(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        /// <summary>
        /// The flag only feeds isFair. A .NET monitor hands the lock out in no first-come order,
        /// unlike Java's fair mode.
        /// </summary>
        public ReentrantLock(bool fair) { this.fair = fair; }
        public virtual void @lock() { ST.Monitor.Enter(m); holds++; }
        public virtual void lockInterruptibly()
        {
            try { ST.Monitor.Enter(m); } catch (ST.ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
            holds++;
        }
        public virtual bool tryLock() { if (!ST.Monitor.TryEnter(m)) return false; holds++; return true; }
        public virtual bool tryLock(long time, TimeUnit unit)
        {
            try { if (!ST.Monitor.TryEnter(m, Sys.TimeSpan.FromMilliseconds(Sys.Math.Max(0, unit.toMillis(time))))) return false; }
            catch (ST.ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
            holds++; return true;
        }
        public virtual void unlock()
        {
            if (!ST.Monitor.IsEntered(m)) throw new java.lang.IllegalMonitorStateException();
            holds--; ST.Monitor.Exit(m);
        }
        public virtual Condition newCondition() => new MonitorCondition(m, () => ST.Monitor.IsEntered(m));
        public virtual bool isHeldByCurrentThread() => ST.Monitor.IsEntered(m);
        public virtual bool isLocked() { if (ST.Monitor.IsEntered(m)) return true; if (ST.Monitor.TryEnter(m)) { ST.Monitor.Exit(m); return false; } return true; }
        public virtual int getHoldCount() => ST.Monitor.IsEntered(m) ? holds : 0;
        public bool isFair() => fair;
        public override string toString() => base.toString() + (isLocked() ? "[Locked]" : "[Unlocked]");
    }

    public partial class ReentrantReadWriteLock : java.lang.Object, ReadWriteLock, java.io.Serializable.__Interface
    {
        internal readonly ST.ReaderWriterLockSlim rw = new ST.ReaderWriterLockSlim(ST.LockRecursionPolicy.SupportsRecursion);
        readonly ReadLock r; readonly WriteLock w; readonly bool fair;
        public ReentrantReadWriteLock() : this(false) { }
        public ReentrantReadWriteLock(bool fair) { this.fair = fair; r = new ReadLock(this); w = new WriteLock(this); }
        protected ReentrantReadWriteLock(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this(false) { }
        public virtual ReadLock readLock() => r;
        public virtual WriteLock writeLock() => w;
        Lock ReadWriteLock.readLock() => r;
        Lock ReadWriteLock.writeLock() => w;
        public bool isFair() => fair;
        /// <summary>
        /// CurrentReadCount counts threads in read mode, so a reentrant read hold counts once,
        /// whereas Java counts every hold.
        /// </summary>
        public virtual int getReadLockCount() => rw.CurrentReadCount;
        /// <summary>
        /// IsWriteLockHeld reflects only the calling thread, so this gives false while another
        /// thread holds the write lock, unlike Java.
        /// </summary>
        public virtual bool isWriteLocked() => rw.IsWriteLockHeld;
        public virtual bool isWriteLockedByCurrentThread() => rw.IsWriteLockHeld;
        public virtual int getWriteHoldCount() => rw.RecursiveWriteCount;
        public virtual int getReadHoldCount() => rw.RecursiveReadCount;

        public partial class ReadLock : java.lang.Object, Lock, java.io.Serializable.__Interface
        {
            readonly ReentrantReadWriteLock o;
            protected internal ReadLock(ReentrantReadWriteLock lk) { o = lk; }
            public virtual void @lock() => o.rw.EnterReadLock();
            public virtual void lockInterruptibly() => o.rw.EnterReadLock();
            public virtual bool tryLock() => o.rw.TryEnterReadLock(0);
            /// <summary>
            /// A negative time of -1 ms waits forever here, and any other negative time throws
            /// ArgumentOutOfRangeException from ReaderWriterLockSlim, whereas Java returns at once.
            /// </summary>
            public virtual bool tryLock(long time, TimeUnit unit) => o.rw.TryEnterReadLock((int)Sys.Math.Min(int.MaxValue, unit.toMillis(time)));
            public virtual void unlock()
            {
                if (!o.rw.IsReadLockHeld) throw new java.lang.IllegalMonitorStateException("attempt to unlock read lock, not locked by current thread");
                o.rw.ExitReadLock();
            }
            public virtual Condition newCondition() => throw new java.lang.UnsupportedOperationException();
        }
        public partial class WriteLock : java.lang.Object, Lock, java.io.Serializable.__Interface
        {
            readonly ReentrantReadWriteLock o;
            protected internal WriteLock(ReentrantReadWriteLock lk) { o = lk; }
            /// <summary>
            /// If the thread already holds the read lock, ReaderWriterLockSlim throws
            /// LockRecursionException here instead of blocking as Java does.
            /// </summary>
            public virtual void @lock() => o.rw.EnterWriteLock();
            public virtual void lockInterruptibly() => o.rw.EnterWriteLock();
            public virtual bool tryLock() => o.rw.TryEnterWriteLock(0);
            public virtual bool tryLock(long time, TimeUnit unit) => o.rw.TryEnterWriteLock((int)Sys.Math.Min(int.MaxValue, unit.toMillis(time)));
            public virtual void unlock()
            {
                if (!o.rw.IsWriteLockHeld) throw new java.lang.IllegalMonitorStateException();
                o.rw.ExitWriteLock();
            }
            public virtual Condition newCondition() => new RwCondition(o.rw);
            public virtual bool isHeldByCurrentThread() => o.rw.IsWriteLockHeld;
            public virtual int getHoldCount() => o.rw.RecursiveWriteCount;
        }
    }
}
