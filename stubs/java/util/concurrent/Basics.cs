// Stand-in for the java.util.concurrent interfaces, exceptions, TimeUnit, CountDownLatch, Semaphore.
using Sys = global::System;
using ST = global::System.Threading;

namespace java.util.concurrent
{
    public partial interface Callable { object call(); }
    public partial interface Executor { void execute(java.lang.Runnable command); }
    public partial interface ThreadFactory { java.lang.Thread newThread(java.lang.Runnable r); }
    public partial interface Future
    {
        bool cancel(bool mayInterruptIfRunning);
        bool isCancelled();
        bool isDone();
        object get();
        object get(long timeout, TimeUnit unit);
    }
    public partial interface RunnableFuture : java.lang.Runnable, Future { }
    public partial interface Delayed : java.lang.Comparable { long getDelay(TimeUnit unit); }
    public partial interface ScheduledFuture : Delayed, Future { }
    public partial interface ExecutorService : Executor
    {
        void shutdown();
        List shutdownNow();
        bool isShutdown();
        bool isTerminated();
        bool awaitTermination(long timeout, TimeUnit unit);
        Future submit(Callable task);
        Future submit(java.lang.Runnable task, object result);
        Future submit(java.lang.Runnable task);
        List invokeAll(Collection tasks);
        object invokeAny(Collection tasks);
    }
    public partial interface ScheduledExecutorService : ExecutorService
    {
        ScheduledFuture schedule(java.lang.Runnable command, long delay, TimeUnit unit);
        ScheduledFuture schedule(Callable callable, long delay, TimeUnit unit);
        ScheduledFuture scheduleAtFixedRate(java.lang.Runnable command, long initialDelay, long period, TimeUnit unit);
        ScheduledFuture scheduleWithFixedDelay(java.lang.Runnable command, long initialDelay, long delay, TimeUnit unit);
    }
    public partial interface RejectedExecutionHandler { void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor executor); }

    public partial class ExecutionException : java.lang.Exception
    {
        protected ExecutionException() { }
        protected ExecutionException(string message) : base(message) { }
        public ExecutionException(string message, Sys.Exception cause) : base(message, cause) { }
        public ExecutionException(Sys.Exception cause) : base(cause) { }
    }
    public partial class TimeoutException : java.lang.Exception
    {
        public TimeoutException() { }
        public TimeoutException(string message) : base(message) { }
    }
    public partial class CancellationException : java.lang.IllegalStateException
    {
        public CancellationException() { }
        public CancellationException(string message) : base(message) { }
    }
    public partial class CompletionException : java.lang.RuntimeException
    {
        protected CompletionException() { }
        protected CompletionException(string message) : base(message) { }
        public CompletionException(string message, Sys.Exception cause) : base(message, cause) { }
        public CompletionException(Sys.Exception cause) : base(cause) { }
    }
    public partial class RejectedExecutionException : java.lang.RuntimeException
    {
        public RejectedExecutionException() { }
        public RejectedExecutionException(string message) : base(message) { }
        public RejectedExecutionException(string message, Sys.Exception cause) : base(message, cause) { }
        public RejectedExecutionException(Sys.Exception cause) : base(cause) { }
    }
    public partial class BrokenBarrierException : java.lang.Exception
    {
        public BrokenBarrierException() { }
        public BrokenBarrierException(string message) : base(message) { }
    }

    public sealed partial class TimeUnit : java.lang.Enum
    {
        readonly long nanos;
        public static readonly TimeUnit NANOSECONDS = new TimeUnit("NANOSECONDS", 0, 1L);
        public static readonly TimeUnit MICROSECONDS = new TimeUnit("MICROSECONDS", 1, 1000L);
        public static readonly TimeUnit MILLISECONDS = new TimeUnit("MILLISECONDS", 2, 1000000L);
        public static readonly TimeUnit SECONDS = new TimeUnit("SECONDS", 3, 1000000000L);
        public static readonly TimeUnit MINUTES = new TimeUnit("MINUTES", 4, 60000000000L);
        public static readonly TimeUnit HOURS = new TimeUnit("HOURS", 5, 3600000000000L);
        public static readonly TimeUnit DAYS = new TimeUnit("DAYS", 6, 86400000000000L);
        TimeUnit(string name, int ordinal, long nanos) : base(name, ordinal) { this.nanos = nanos; }
        public static TimeUnit[] values() => new[] { NANOSECONDS, MICROSECONDS, MILLISECONDS, SECONDS, MINUTES, HOURS, DAYS };
        public static TimeUnit valueOf(string name) => (TimeUnit)valueOf(java.lang.Class.forType(typeof(TimeUnit)), name);
        static long Scale(long d, long from, long to)
        {
            if (from == to) return d;
            if (from > to)
            {
                long r = from / to;
                if (d > long.MaxValue / r) return long.MaxValue;
                if (d < long.MinValue / r) return long.MinValue;
                return d * r;
            }
            return d / (to / from);
        }
        public long convert(long duration, TimeUnit unit) => Scale(duration, unit.nanos, nanos);
        public long toNanos(long d) => Scale(d, nanos, 1L);
        public long toMicros(long d) => Scale(d, nanos, 1000L);
        public long toMillis(long d) => Scale(d, nanos, 1000000L);
        public long toSeconds(long d) => Scale(d, nanos, 1000000000L);
        public long toMinutes(long d) => Scale(d, nanos, 60000000000L);
        public long toHours(long d) => Scale(d, nanos, 3600000000000L);
        public long toDays(long d) => Scale(d, nanos, 86400000000000L);
        /// <summary>
        /// Sub-millisecond parts are dropped: NANOSECONDS.sleep(500000) converts to 0 ms and calls
        /// Thread.sleep(0), where Java passes the nanoseconds on.
        /// </summary>
        public void sleep(long timeout) { if (timeout > 0) java.lang.Thread.sleep(toMillis(timeout)); }
        public void timedWait(object obj, long timeout) { if (timeout > 0) java.lang.Object.instancehelper_wait(obj, Sys.Math.Max(1, toMillis(timeout))); }
        public void timedJoin(java.lang.Thread t, long timeout) { if (timeout > 0) t.join(Sys.Math.Max(1, toMillis(timeout))); }
        internal static long Millis(long d, TimeUnit u) => u.toMillis(d);
    }

    internal static class Waits
    {
        // Monitor.Wait with Java's InterruptedException.
        internal static bool Wait(object o, long millis)
        {
            try { return millis < 0 ? ST.Monitor.Wait(o) : ST.Monitor.Wait(o, Sys.TimeSpan.FromMilliseconds(Sys.Math.Min(millis, int.MaxValue))); }
            catch (ST.ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
        }
        internal static long Now() => Sys.Environment.TickCount64;
    }

    public partial class CountDownLatch : java.lang.Object
    {
        long count;
        public CountDownLatch(int count) { if (count < 0) throw new java.lang.IllegalArgumentException("count < 0"); this.count = count; }
        public virtual void await() { lock (this) while (count > 0) Waits.Wait(this, -1); }
        /// <summary>
        /// A timeout below one millisecond, such as 500 MICROSECONDS, converts to 0 ms. The call
        /// then returns false at once if the count is above zero, where Java waits that long.
        /// </summary>
        public virtual bool await(long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (this)
            {
                while (count > 0)
                {
                    long left = end - Waits.Now();
                    if (left <= 0) return false;
                    Waits.Wait(this, left);
                }
                return true;
            }
        }
        public virtual void countDown() { lock (this) { if (count > 0 && --count == 0) ST.Monitor.PulseAll(this); } }
        public virtual long getCount() { lock (this) return count; }
        public override string toString() => base.toString() + "[Count = " + getCount() + "]";
    }

    public partial class Semaphore : java.lang.Object, java.io.Serializable.__Interface
    {
        /// <summary>
        /// fair is only stored and reported by isFair. Waiters are woken together by PulseAll with
        /// no first-in-first-out order, unlike a fair Java Semaphore.
        /// </summary>
        int permits; readonly bool fair;
        public Semaphore(int permits) : this(permits, false) { }
        public Semaphore(int permits, bool fair) { this.permits = permits; this.fair = fair; }
        public virtual void acquire() => acquire(1);
        /// <summary>
        /// A negative n is not rejected here or in tryAcquire and release. Java throws
        /// IllegalArgumentException from each of those methods when given a negative permit count.
        /// </summary>
        public virtual void acquire(int n) { lock (this) { while (permits < n) Waits.Wait(this, -1); permits -= n; } }
        /// <summary>
        /// Maps to acquire, so a ThreadInterruptedException during the wait surfaces as
        /// InterruptedException, where Java's acquireUninterruptibly keeps waiting.
        /// </summary>
        public virtual void acquireUninterruptibly() => acquire(1);
        public virtual void acquireUninterruptibly(int n) => acquire(n);
        public virtual bool tryAcquire() => tryAcquire(1);
        public virtual bool tryAcquire(int n) { lock (this) { if (permits < n) return false; permits -= n; return true; } }
        public virtual bool tryAcquire(long timeout, TimeUnit unit) => tryAcquire(1, timeout, unit);
        public virtual bool tryAcquire(int n, long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (this)
            {
                while (permits < n)
                {
                    long left = end - Waits.Now();
                    if (left <= 0) return false;
                    Waits.Wait(this, left);
                }
                permits -= n;
                return true;
            }
        }
        public virtual void release() => release(1);
        public virtual void release(int n) { lock (this) { permits += n; ST.Monitor.PulseAll(this); } }
        public virtual int availablePermits() { lock (this) return permits; }
        public virtual int drainPermits() { lock (this) { int p = permits; permits = 0; return p; } }
        public bool isFair() => fair;
        public override string toString() => base.toString() + "[Permits = " + availablePermits() + "]";
    }
}
