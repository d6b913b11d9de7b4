// Stand-in for java.util.concurrent executors: FutureTask, ThreadPoolExecutor (workers are Java threads from the ThreadFactory), scheduling, ForkJoinPool over the .NET pool.
using Sys = global::System;
using ST = global::System.Threading;
using SCG = global::System.Collections.Generic;

namespace java.util.concurrent
{
    public partial class FutureTask : java.lang.Object, RunnableFuture
    {
        const int NEW = 0, RUNNING = 1, DONE = 2, FAILED = 3, CANCELLED = 4;
        Callable callable;
        object result; Sys.Exception error;
        int state;
        java.lang.Thread runner;
        public FutureTask(Callable callable) { this.callable = callable ?? throw new java.lang.NullPointerException(); }
        public FutureTask(java.lang.Runnable runnable, object result) : this(new RunnableAdapter(runnable, result)) { }
        sealed class RunnableAdapter : java.lang.Object, Callable
        {
            readonly java.lang.Runnable r; readonly object v;
            internal RunnableAdapter(java.lang.Runnable r, object v) { this.r = r; this.v = v; }
            public object call() { r.run(); return v; }
        }
        public virtual bool isCancelled() { lock (this) return state == CANCELLED; }
        public virtual bool isDone() { lock (this) return state >= DONE; }
        public virtual bool cancel(bool mayInterruptIfRunning)
        {
            lock (this)
            {
                if (state >= DONE) return false;
                state = CANCELLED;
                if (mayInterruptIfRunning) runner?.interrupt();
                ST.Monitor.PulseAll(this);
            }
            done();
            return true;
        }
        protected virtual void done() { }
        protected virtual void set(object v) { lock (this) { if (state >= DONE) return; result = v; state = DONE; ST.Monitor.PulseAll(this); } done(); }
        protected virtual void setException(Sys.Exception t) { lock (this) { if (state >= DONE) return; error = t; state = FAILED; ST.Monitor.PulseAll(this); } done(); }
        public virtual void run()
        {
            lock (this) { if (state != NEW) return; state = RUNNING; runner = java.lang.Thread.currentThread(); }
            try { set(callable.call()); }
            catch (Sys.Exception e) { setException(e); }
            finally { lock (this) runner = null; }
        }
        protected virtual bool runAndReset()
        {
            lock (this) { if (state != NEW) return false; state = RUNNING; runner = java.lang.Thread.currentThread(); }
            try { callable.call(); lock (this) { if (state == RUNNING) { state = NEW; return true; } return false; } }
            catch (Sys.Exception e) { lock (this) state = NEW; setException(e); return false; }
            finally { lock (this) runner = null; }
        }
        object Report()
        {
            if (state == CANCELLED) throw new CancellationException();
            if (state == FAILED) throw new ExecutionException(error);
            return result;
        }
        public virtual object get() { lock (this) { while (state < DONE) Waits.Wait(this, -1); return Report(); } }
        public virtual object get(long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (this)
            {
                while (state < DONE)
                {
                    long left = end - Waits.Now();
                    if (left <= 0) throw new TimeoutException();
                    Waits.Wait(this, left);
                }
                return Report();
            }
        }
    }

    public abstract partial class AbstractExecutorService : java.lang.Object, ExecutorService
    {
        public abstract void execute(java.lang.Runnable command);
        public abstract void shutdown();
        public abstract List shutdownNow();
        public abstract bool isShutdown();
        public abstract bool isTerminated();
        public abstract bool awaitTermination(long timeout, TimeUnit unit);
        protected virtual RunnableFuture newTaskFor(Callable c) => new FutureTask(c);
        protected virtual RunnableFuture newTaskFor(java.lang.Runnable r, object v) => new FutureTask(r, v);
        public virtual Future submit(Callable task) { var f = newTaskFor(task ?? throw new java.lang.NullPointerException()); execute(f); return f; }
        public virtual Future submit(java.lang.Runnable task, object result) { var f = newTaskFor(task ?? throw new java.lang.NullPointerException(), result); execute(f); return f; }
        public virtual Future submit(java.lang.Runnable task) => submit(task, null);
        public virtual List invokeAll(Collection tasks)
        {
            var list = new ArrayList();
            for (Iterator it = tasks.iterator(); it.hasNext();) list.add(submit((Callable)it.next()));
            for (int i = 0; i < list.size(); i++) { try { ((Future)list.get(i)).get(); } catch (ExecutionException) { } catch (CancellationException) { } }
            return list;
        }
        /// <summary>
        /// Tasks run one at a time, each awaited before the next is submitted, while Java runs them
        /// together and returns the first success; an empty collection gives ExecutionException
        /// wrapping IllegalArgumentException, where Java throws IllegalArgumentException itself.
        /// </summary>
        public virtual object invokeAny(Collection tasks)
        {
            ExecutionException last = null;
            for (Iterator it = tasks.iterator(); it.hasNext();)
            {
                try { return submit((Callable)it.next()).get(); } catch (ExecutionException e) { last = e; }
            }
            throw last ?? new ExecutionException(new java.lang.IllegalArgumentException());
        }
    }

    public partial class ThreadPoolExecutor : AbstractExecutorService
    {
        int core, max; long keepAliveMs;
        readonly BlockingQueue queue;
        ThreadFactory factory;
        RejectedExecutionHandler handler;
        readonly SCG.HashSet<java.lang.Thread> workers = new SCG.HashSet<java.lang.Thread>();
        int idle; bool shutdown_; long completed; bool allowCoreTimeout;

        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, Executors.defaultThreadFactory(), new AbortPolicy()) { }
        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, ThreadFactory threadFactory)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, threadFactory, new AbortPolicy()) { }
        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, RejectedExecutionHandler handler)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, Executors.defaultThreadFactory(), handler) { }
        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, ThreadFactory threadFactory, RejectedExecutionHandler handler)
        {
            if (corePoolSize < 0 || maximumPoolSize <= 0 || maximumPoolSize < corePoolSize || keepAliveTime < 0) throw new java.lang.IllegalArgumentException();
            core = corePoolSize; max = maximumPoolSize; keepAliveMs = unit.toMillis(keepAliveTime);
            queue = workQueue ?? throw new java.lang.NullPointerException();
            // A null threadFactory or handler is accepted here, while Java throws
            // NullPointerException for either.
            factory = threadFactory; this.handler = handler;
        }

        public override void execute(java.lang.Runnable command)
        {
            if (command == null) throw new java.lang.NullPointerException();
            lock (workers)
            {
                if (!shutdown_)
                {
                    if (workers.Count < core) { AddWorker(command); return; }
                    if (queue.offer(command)) { if (workers.Count == 0) AddWorker(null); return; }
                    if (workers.Count < max) { AddWorker(command); return; }
                }
            }
            handler.rejectedExecution(command, this);
        }
        void AddWorker(java.lang.Runnable first)
        {
            java.lang.Thread t = null;
            t = factory.newThread(new java.util.function.Fn.R(() => Work(t, first)));
            if (t == null) throw new RejectedExecutionException("thread factory gave no thread");
            workers.Add(t);
            t.start();
        }
        void Work(java.lang.Thread self, java.lang.Runnable task)
        {
            try
            {
                while (true)
                {
                    if (task == null) task = NextTask();
                    if (task == null) return;
                    beforeExecute(self, task);
                    Sys.Exception thrown = null;
                    // A task's exception is caught and dropped after afterExecute, whereas Java
                    // rethrows it so the worker thread dies and the exception reaches its
                    // uncaught-exception handler.
                    try { task.run(); } catch (Sys.Exception e) { thrown = e; }
                    afterExecute(task, thrown);
                    lock (workers) completed++;
                    task = null;
                    if (thrown != null) { lock (workers) { workers.Remove(self); if (!shutdown_) AddWorker(null); } return; }
                }
            }
            finally
            {
                lock (workers) { workers.Remove(self); if (workers.Count == 0) ST.Monitor.PulseAll(workers); }
            }
        }
        java.lang.Runnable NextTask()
        {
            while (true)
            {
                bool timed;
                lock (workers)
                {
                    if (shutdown_ && queue.isEmpty()) return null;
                    timed = allowCoreTimeout || workers.Count > core;
                    idle++;
                }
                object r;
                try { r = timed ? queue.poll(keepAliveMs, TimeUnit.MILLISECONDS) : queue.poll(200, TimeUnit.MILLISECONDS); }
                catch (java.lang.InterruptedException) { r = null; }
                finally { lock (workers) idle--; }
                if (r != null) return (java.lang.Runnable)r;
                if (timed) lock (workers) { if (workers.Count > (allowCoreTimeout ? 0 : core) || queue.isEmpty()) { workers.Remove(java.lang.Thread.currentThread()); return null; } }
            }
        }
        protected virtual void beforeExecute(java.lang.Thread t, java.lang.Runnable r) { }
        protected virtual void afterExecute(java.lang.Runnable r, Sys.Exception t) { }
        protected virtual void terminated() { }
        /// <summary>
        /// Only the flag is set, while Java also interrupts idle workers; here an idle worker sees
        /// the shutdown when its current poll times out.
        /// </summary>
        public override void shutdown() { lock (workers) shutdown_ = true; }
        public override List shutdownNow()
        {
            var l = new ArrayList();
            lock (workers)
            {
                shutdown_ = true;
                object o;
                while ((o = queue.poll()) != null) l.add(o);
                foreach (var w in workers) w.interrupt();
            }
            return l;
        }
        public override bool isShutdown() { lock (workers) return shutdown_; }
        public override bool isTerminated() { lock (workers) return shutdown_ && workers.Count == 0; }
        public virtual bool isTerminating() { lock (workers) return shutdown_ && workers.Count > 0; }
        public override bool awaitTermination(long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (workers)
            {
                while (!(shutdown_ && workers.Count == 0))
                {
                    long left = end - Waits.Now();
                    if (left <= 0) return false;
                    Waits.Wait(workers, Sys.Math.Min(left, 100));
                }
                return true;
            }
        }
        public virtual BlockingQueue getQueue() => queue;
        public virtual int getPoolSize() { lock (workers) return workers.Count; }
        public virtual int getActiveCount() { lock (workers) return workers.Count - idle; }
        public virtual long getCompletedTaskCount() { lock (workers) return completed; }
        public virtual long getTaskCount() { lock (workers) return completed + queue.size() + (workers.Count - idle); }
        public virtual int getCorePoolSize() => core;
        /// <summary>
        /// Stored without a check or thread adjustment, while Java throws IllegalArgumentException
        /// for a negative value or one above the maximum and starts or retires threads to match.
        /// </summary>
        public virtual void setCorePoolSize(int n) => core = n;
        public virtual int getMaximumPoolSize() => max;
        /// <summary>
        /// Stored unchecked, while Java throws IllegalArgumentException for a value that is not
        /// positive or is below the core size.
        /// </summary>
        public virtual void setMaximumPoolSize(int n) => max = n;
        /// <summary>
        /// Returns the configured maximum, whereas Java returns the most threads ever in the pool
        /// at once.
        /// </summary>
        public virtual int getLargestPoolSize() => max;
        public virtual void setKeepAliveTime(long t, TimeUnit unit) => keepAliveMs = unit.toMillis(t);
        public virtual long getKeepAliveTime(TimeUnit unit) => unit.convert(keepAliveMs, TimeUnit.MILLISECONDS);
        public virtual void allowCoreThreadTimeOut(bool value) => allowCoreTimeout = value;
        public virtual ThreadFactory getThreadFactory() => factory;
        public virtual void setThreadFactory(ThreadFactory f) => factory = f;
        public virtual RejectedExecutionHandler getRejectedExecutionHandler() => handler;
        public virtual void setRejectedExecutionHandler(RejectedExecutionHandler h) => handler = h;
        public virtual bool remove(java.lang.Runnable task) => queue.remove(task);
        public virtual int prestartAllCoreThreads() { lock (workers) { int n = 0; while (workers.Count < core) { AddWorker(null); n++; } return n; } }

        public partial class AbortPolicy : java.lang.Object, RejectedExecutionHandler
        {
            public virtual void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor e) => throw new RejectedExecutionException("Task " + JU.Str(r) + " rejected from " + JU.Str(e));
        }
        public partial class CallerRunsPolicy : java.lang.Object, RejectedExecutionHandler
        {
            public virtual void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor e) { if (!e.isShutdown()) r.run(); }
        }
        public partial class DiscardPolicy : java.lang.Object, RejectedExecutionHandler
        {
            public virtual void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor e) { }
        }
        public partial class DiscardOldestPolicy : java.lang.Object, RejectedExecutionHandler
        {
            public virtual void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor e) { if (!e.isShutdown()) { e.getQueue().poll(); e.execute(r); } }
        }
    }

    public partial class ScheduledThreadPoolExecutor : ThreadPoolExecutor, ScheduledExecutorService
    {
        public ScheduledThreadPoolExecutor(int corePoolSize) : base(System.Math.Max(1, corePoolSize), int.MaxValue, 10, TimeUnit.MILLISECONDS, new LinkedBlockingQueue()) { }
        public ScheduledThreadPoolExecutor(int corePoolSize, ThreadFactory f) : base(System.Math.Max(1, corePoolSize), int.MaxValue, 10, TimeUnit.MILLISECONDS, new LinkedBlockingQueue(), f) { }

        sealed class Task : FutureTask, ScheduledFuture
        {
            readonly ScheduledThreadPoolExecutor owner; readonly long period; readonly bool fixedRate;
            internal long due; ST.Timer timer;
            internal Task(ScheduledThreadPoolExecutor o, Callable c, long due, long period, bool fixedRate) : base(c) { owner = o; this.due = due; this.period = period; this.fixedRate = fixedRate; }
            internal void Arm()
            {
                long delay = Sys.Math.Max(0, due - Waits.Now());
                // After shutdown the rejection from execute cancels the task, so a one-shot task
                // that falls due then is dropped, while Java by default still runs delayed tasks
                // after shutdown(); pending tasks wait on timers, not in getQueue(), so
                // shutdownNow does not list them.
                timer = new ST.Timer(_ => { if (!isDone()) { try { owner.Exec(this); } catch (RejectedExecutionException) { cancel(false); } } }, null, delay, ST.Timeout.Infinite);
            }
            public override void run()
            {
                if (period == 0) { base.run(); return; }
                if (runAndReset() && !owner.isShutdown())
                {
                    due = fixedRate ? due + period : Waits.Now() + period;
                    Arm();
                }
            }
            public override bool cancel(bool mayInterrupt) { timer?.Dispose(); return base.cancel(mayInterrupt); }
            public long getDelay(TimeUnit unit) => unit.convert(due - Waits.Now(), TimeUnit.MILLISECONDS);
            public int compareTo(object o) => getDelay(TimeUnit.MILLISECONDS).CompareTo(((Delayed)o).getDelay(TimeUnit.MILLISECONDS));
            int Sys.IComparable.CompareTo(object o) => compareTo(o);
        }
        void Exec(java.lang.Runnable r) => base.execute(r);
        sealed class RunCall : java.lang.Object, Callable { readonly java.lang.Runnable r; internal RunCall(java.lang.Runnable r) => this.r = r; public object call() { r.run(); return null; } }
        ScheduledFuture Start(Callable c, long delay, long period, bool fixedRate, TimeUnit unit)
        {
            if (isShutdown()) throw new RejectedExecutionException("executor shut down");
            var t = new Task(this, c, Waits.Now() + unit.toMillis(delay), unit.toMillis(period), fixedRate);
            t.Arm();
            return t;
        }
        public override void execute(java.lang.Runnable command) => schedule(command, 0, TimeUnit.MILLISECONDS);
        public virtual ScheduledFuture schedule(java.lang.Runnable command, long delay, TimeUnit unit) => Start(new RunCall(command ?? throw new java.lang.NullPointerException()), delay, 0, false, unit);
        public virtual ScheduledFuture schedule(Callable callable, long delay, TimeUnit unit) => Start(callable ?? throw new java.lang.NullPointerException(), delay, 0, false, unit);
        public virtual ScheduledFuture scheduleAtFixedRate(java.lang.Runnable command, long initialDelay, long period, TimeUnit unit)
        {
            if (period <= 0) throw new java.lang.IllegalArgumentException();
            // A null command is not refused here or in scheduleWithFixedDelay, while Java throws
            // NullPointerException; it only fails when the task first runs.
            return Start(new RunCall(command), initialDelay, period, true, unit);
        }
        public virtual ScheduledFuture scheduleWithFixedDelay(java.lang.Runnable command, long initialDelay, long delay, TimeUnit unit)
        {
            if (delay <= 0) throw new java.lang.IllegalArgumentException();
            return Start(new RunCall(command), initialDelay, delay, false, unit);
        }
    }

    // ForkJoinPool: tasks go to the .NET thread pool.
    public partial class ForkJoinPool : AbstractExecutorService
    {
        static readonly ForkJoinPool common = new ForkJoinPool();
        bool shut; int running;
        public ForkJoinPool() { }
        /// <summary>
        /// parallelism is ignored without a check, while Java throws IllegalArgumentException when
        /// it is not positive and returns it from getParallelism.
        /// </summary>
        public ForkJoinPool(int parallelism) { }
        public static ForkJoinPool commonPool() => common;
        /// <summary>
        /// Reports the full processor count here and in getParallelism, while Java's common pool
        /// defaults to one less, at least 1.
        /// </summary>
        public static int getCommonPoolParallelism() => Sys.Environment.ProcessorCount;
        public virtual int getParallelism() => Sys.Environment.ProcessorCount;
        public override void execute(java.lang.Runnable command)
        {
            if (command == null) throw new java.lang.NullPointerException();
            if (shut && this != common) throw new RejectedExecutionException();
            ST.Interlocked.Increment(ref running);
            ST.ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                try { command.run(); }
                catch (Sys.Exception) { }
                finally { lock (this) { running--; ST.Monitor.PulseAll(this); } }
            }, null);
        }
        public override void shutdown() { if (this != common) shut = true; }
        /// <summary>
        /// Java's shutdownNow also tries to cancel queued and running tasks, while here tasks
        /// already handed to the .NET pool still run.
        /// </summary>
        public override List shutdownNow() { shutdown(); return new ArrayList(); }
        public override bool isShutdown() => shut;
        public override bool isTerminated() { lock (this) return shut && running == 0; }
        public override bool awaitTermination(long timeout, TimeUnit unit)
        {
            long end = Waits.Now() + unit.toMillis(timeout);
            lock (this)
            {
                while (running > 0) { long left = end - Waits.Now(); if (left <= 0) return false; Waits.Wait(this, left); }
                return shut;
            }
        }
        public virtual bool awaitQuiescence(long timeout, TimeUnit unit) { awaitTermination(timeout, unit); lock (this) return running == 0; }
    }

    public partial class Executors : java.lang.Object
    {
        Executors() { }
        sealed class DefaultFactory : java.lang.Object, ThreadFactory
        {
            static int poolNumber;
            readonly int pool = ST.Interlocked.Increment(ref poolNumber);
            int n;
            public java.lang.Thread newThread(java.lang.Runnable r)
            {
                var t = new java.lang.Thread(r, "pool-" + pool + "-thread-" + ST.Interlocked.Increment(ref n));
                t.setDaemon(false);
                return t;
            }
        }
        public static ThreadFactory defaultThreadFactory() => new DefaultFactory();
        public static ExecutorService newFixedThreadPool(int n) => new ThreadPoolExecutor(n, n, 0, TimeUnit.MILLISECONDS, new LinkedBlockingQueue());
        public static ExecutorService newFixedThreadPool(int n, ThreadFactory f) => new ThreadPoolExecutor(n, n, 0, TimeUnit.MILLISECONDS, new LinkedBlockingQueue(), f);
        public static ExecutorService newCachedThreadPool() => new ThreadPoolExecutor(0, int.MaxValue, 60, TimeUnit.SECONDS, new SynchronousQueue());
        public static ExecutorService newCachedThreadPool(ThreadFactory f) => new ThreadPoolExecutor(0, int.MaxValue, 60, TimeUnit.SECONDS, new SynchronousQueue(), f);
        public static ExecutorService newSingleThreadExecutor() => newFixedThreadPool(1);
        public static ExecutorService newSingleThreadExecutor(ThreadFactory f) => newFixedThreadPool(1, f);
        public static ScheduledExecutorService newScheduledThreadPool(int n) => new ScheduledThreadPoolExecutor(n);
        public static ScheduledExecutorService newScheduledThreadPool(int n, ThreadFactory f) => new ScheduledThreadPoolExecutor(n, f);
        public static ScheduledExecutorService newSingleThreadScheduledExecutor() => new ScheduledThreadPoolExecutor(1);
        public static ScheduledExecutorService newSingleThreadScheduledExecutor(ThreadFactory f) => new ScheduledThreadPoolExecutor(1, f);
        public static ExecutorService newWorkStealingPool() => new ForkJoinPool();
        public static Callable callable(java.lang.Runnable task, object result) => new FutureTaskCallable(task, result);
        public static Callable callable(java.lang.Runnable task) => new FutureTaskCallable(task, null);
        sealed class FutureTaskCallable : java.lang.Object, Callable
        {
            readonly java.lang.Runnable r; readonly object v;
            internal FutureTaskCallable(java.lang.Runnable r, object v) { this.r = r; this.v = v; }
            public object call() { r.run(); return v; }
        }
    }
}
