// Stand-in for java.lang.Thread over global::System.Threading.Thread, with Java's interrupt flag, daemon flag and context class loader.
using global::System.Threading;

namespace java.lang
{
    public partial class Thread : Object, Runnable
    {
        public const int MIN_PRIORITY = 1, NORM_PRIORITY = 5, MAX_PRIORITY = 10;
        private static int counter;
        private static readonly ThreadLocal<Thread> current = new ThreadLocal<Thread>();

        private readonly Runnable target;
        private global::System.Threading.Thread thread;
        private string name;
        private bool daemon;
        private int priority = NORM_PRIORITY;
        private volatile bool interruptFlag;
        private ClassLoader contextClassLoader = ClassLoader.getSystemClassLoader();
        private readonly long id = Interlocked.Increment(ref counter);
        private volatile bool started, finished;

        public Thread() : this((Runnable)null, (string)null) { }
        public Thread(Runnable target) : this(target, null) { }
        public Thread(string name) : this((Runnable)null, name) { }
        public Thread(Runnable target, string name)
        {
            this.target = target;
            this.name = name ?? "Thread-" + id;
            Thread parent = current.Value;
            if (parent != null) { daemon = parent.daemon; contextClassLoader = parent.contextClassLoader; inheritFrom(parent); }
        }

        private Thread(global::System.Threading.Thread existing)
        {
            thread = existing;
            name = existing.Name ?? (existing.ManagedThreadId == 1 ? "main" : "Thread-" + id);
            started = true;
            register();
        }

        public static Thread currentThread() => current.Value ??= new Thread(global::System.Threading.Thread.CurrentThread);

        public virtual void run() => target?.run();

        public virtual void start()
        {
            lock (this)
            {
                if (started) throw new IllegalThreadStateException();
                started = true;
            }
            thread = new global::System.Threading.Thread(body) { IsBackground = daemon, Name = name };
            register();
            thread.Start();
        }

        private void body()
        {
            current.Value = this;
            try { run(); }
            catch (global::System.Exception e) when (!(e is ThreadInterruptedException))
            {
                dispatchUncaught(e);
            }
            catch (ThreadInterruptedException) { }
            finally
            {
                lock (this) { finished = true; Monitor.PulseAll(this); }
                unregister();
            }
        }

        public void join() => join(0);
        public void join(long millis)
        {
            // Joining the calling thread returns at once, where Java waits forever.
            if (thread == null || thread == global::System.Threading.Thread.CurrentThread) return;
            try
            {
                if (millis == 0) thread.Join(); else thread.Join(global::System.TimeSpan.FromMilliseconds(millis));
            }
            catch (ThreadInterruptedException) { throw new InterruptedException(); }
        }

        public static void sleep(long millis)
        {
            Thread t = currentThread();
            if (t.interruptFlag) { t.interruptFlag = false; throw new InterruptedException("sleep interrupted"); }
            // Above int.MaxValue the sleep never ends; a negative millis is not rejected as Java
            // rejects it, so -1 sleeps forever and lower values make .NET throw
            // ArgumentOutOfRangeException.
            try { global::System.Threading.Thread.Sleep(millis > int.MaxValue ? Timeout.InfiniteTimeSpan : global::System.TimeSpan.FromMilliseconds(millis)); }
            catch (ThreadInterruptedException) { t.interruptFlag = false; throw new InterruptedException("sleep interrupted"); }
        }
        /// <summary>
        /// nanos is ignored, while Java rejects values outside 0 to 999999 and rounds millis up
        /// from 500000.
        /// </summary>
        public static void sleep(long millis, int nanos) => sleep(millis);
        public static void yield() => global::System.Threading.Thread.Yield();

        public void interrupt()
        {
            interruptFlag = true;
            if (thread != null && thread != global::System.Threading.Thread.CurrentThread) thread.Interrupt();
        }
        public bool isInterrupted() => interruptFlag;
        public static bool interrupted()
        {
            Thread t = currentThread();
            bool was = t.interruptFlag;
            t.interruptFlag = false;
            return was;
        }

        public bool isAlive() => thread != null && (thread.IsAlive && !finished);
        public void setDaemon(bool on)
        {
            if (started && thread != null && thread.IsAlive) throw new IllegalThreadStateException();
            daemon = on;
        }
        public bool isDaemon() => daemon;
        public void setName(string name) { this.name = name; }
        public string getName() => name;
        public long getId() => id;
        public void setPriority(int p)
        {
            if (p < MIN_PRIORITY || p > MAX_PRIORITY) throw new IllegalArgumentException();
            // The priority is only stored and is never set on the .NET thread.
            priority = p;
        }
        public int getPriority() => priority;
        public ClassLoader getContextClassLoader() => contextClassLoader;
        public void setContextClassLoader(ClassLoader loader) { contextClassLoader = loader; }
        // Only the calling thread's own stack can be read in .NET; other threads report none, as Java allows.
        public StackTraceElement[] getStackTrace() =>
            this == current.Value ? StackTraceElement.from(new global::System.Diagnostics.StackTrace(1, true)) : new StackTraceElement[0];
        /// <summary>
        /// The group is always printed as main.
        /// </summary>
        public override string toString() => "Thread[" + name + "," + priority + ",main]";
    }
}
