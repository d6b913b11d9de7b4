// Stand-in for the rest of java.lang's thread support: Thread.State, thread groups, uncaught-exception handlers,
// the live-thread registry, ThreadLocal/InheritableThreadLocal.
using global::System.Collections.Concurrent;
using global::System.Collections.Generic;

namespace java.lang
{
    public partial class Thread
    {
        private static readonly ConcurrentDictionary<long, global::System.WeakReference<Thread>> live = new ConcurrentDictionary<long, global::System.WeakReference<Thread>>();
        private static volatile UncaughtExceptionHandler defaultHandler;
        private UncaughtExceptionHandler handler;
        private ThreadGroup group = ThreadGroup.main;
        internal Dictionary<InheritableThreadLocal, object> inheritableValues;

        public Thread(ThreadGroup group, Runnable target) : this(target, null) { this.group = group ?? ThreadGroup.main; }
        public Thread(ThreadGroup group, Runnable target, string name) : this(target, name) { this.group = group ?? ThreadGroup.main; }
        public Thread(ThreadGroup group, Runnable target, string name, long stackSize) : this(group, target, name) { }
        public Thread(ThreadGroup group, string name) : this((Runnable)null, name) { this.group = group ?? ThreadGroup.main; }

        // Triggers the class's static initialisation (IKVM's static-init hook); nothing else to do here.
        public static void __clinit__() { }

        private void register() => live[id] = new global::System.WeakReference<Thread>(this);
        private void unregister() => live.TryRemove(id, out _);

        internal static List<Thread> liveThreads()
        {
            var r = new List<Thread>();
            foreach (var kv in live)
                if (kv.Value.TryGetTarget(out Thread t) && t.isAlive()) r.Add(t); else live.TryRemove(kv.Key, out _);
            return r;
        }
        internal global::System.Threading.Thread netThread => thread;

        private void inheritFrom(Thread parent)
        {
            if (parent.inheritableValues == null) return;
            inheritableValues = new Dictionary<InheritableThreadLocal, object>();
            foreach (var kv in parent.inheritableValues) inheritableValues[kv.Key] = kv.Key.childValueOf(kv.Value);
        }

        private void dispatchUncaught(global::System.Exception e)
        {
            // With a default handler set, this stub calls it straight away and bypasses the
            // thread's group. Java hands the exception to the group, whose uncaughtException
            // reaches the default handler only at the root, so an overriding ThreadGroup subclass
            // is skipped here.
            UncaughtExceptionHandler h = handler ?? defaultHandler;
            if (h != null)
            {
                try { h.uncaughtException(this, e); } catch (global::System.Exception) { }
                return;
            }
            group.uncaughtException(this, e);
        }

        public ThreadGroup getThreadGroup() => finished ? null : group;
        /// <summary>
        /// This counts every live thread in the registry. Java's Thread.activeCount counts only the
        /// current thread's group and its subgroups.
        /// </summary>
        public static int activeCount() => liveThreads().Count;
        public static Thread[] getAllThreads() => liveThreads().ToArray();
        public static void dumpStack() => global::System.Console.Error.WriteLine(new global::System.Diagnostics.StackTrace(1, true));
        public static bool holdsLock(object o) => global::System.Threading.Monitor.IsEntered(o);
        public void setUncaughtExceptionHandler(UncaughtExceptionHandler h) { handler = h; }
        public UncaughtExceptionHandler getUncaughtExceptionHandler() => handler ?? (UncaughtExceptionHandler)group;
        public static void setDefaultUncaughtExceptionHandler(UncaughtExceptionHandler h) { defaultHandler = h; }
        public static UncaughtExceptionHandler getDefaultUncaughtExceptionHandler() => defaultHandler;

        /// <summary>
        /// This stub never reports BLOCKED or TIMED_WAITING: sleeping, timed waits and joins all
        /// map to WAITING. Java reports TIMED_WAITING for timed waits and BLOCKED while a thread
        /// waits to enter a monitor.
        /// </summary>
        public State getState()
        {
            if (!started) return State.NEW;
            if (!isAlive()) return State.TERMINATED;
            if (thread == null) return State.RUNNABLE;
            var ts = thread.ThreadState;
            if ((ts & global::System.Threading.ThreadState.WaitSleepJoin) != 0) return State.WAITING;
            return State.RUNNABLE;
        }

        // Every live thread with its stack; .NET reads only the calling thread's stack, the others report none.
        public static java.util.Map getAllStackTraces()
        {
            java.util.Map m = new java.util.HashMap();
            foreach (Thread t in liveThreads()) m.put(t, t.getStackTrace());
            Thread me = currentThread();
            m.put(me, me.getStackTrace());
            return m;
        }

        public partial interface UncaughtExceptionHandler
        {
            void uncaughtException(Thread t, global::System.Exception e);
        }

        public sealed partial class State : Enum
        {
            public enum __Enum { NEW, RUNNABLE, BLOCKED, WAITING, TIMED_WAITING, TERMINATED }
            public static readonly State NEW = new State("NEW", 0), RUNNABLE = new State("RUNNABLE", 1), BLOCKED = new State("BLOCKED", 2),
                WAITING = new State("WAITING", 3), TIMED_WAITING = new State("TIMED_WAITING", 4), TERMINATED = new State("TERMINATED", 5);
            private State(string name, int ordinal) : base(name, ordinal) { }
            public static State[] values() => new[] { NEW, RUNNABLE, BLOCKED, WAITING, TIMED_WAITING, TERMINATED };
            public static State valueOf(string name) => (State)valueOf(ikvm.@internal.ClassLiteral<State>.Value, name);
        }
    }

    public partial class ThreadGroup : Object, Thread.UncaughtExceptionHandler
    {
        internal static readonly ThreadGroup system = new ThreadGroup(null, "system", true);
        internal static readonly ThreadGroup main = new ThreadGroup(system, "main", true);
        private readonly ThreadGroup parent;
        private readonly string name;
        private readonly List<ThreadGroup> children = new List<ThreadGroup>();
        private bool daemon;
        private int maxPriority = Thread.MAX_PRIORITY;

        /// <summary>
        /// Only the parent and name are set here. Java's ThreadGroup constructor also takes the
        /// parent's maximum priority and daemon flag, while a new group in this stub starts at
        /// MAX_PRIORITY and non-daemon.
        /// </summary>
        private ThreadGroup(ThreadGroup parent, string name, bool root)
        {
            this.parent = parent;
            this.name = name;
            if (parent != null) lock (parent.children) parent.children.Add(this);
        }
        public ThreadGroup(string name) : this(Thread.currentThread().getThreadGroup() ?? main, name) { }
        public ThreadGroup(ThreadGroup parent, string name) : this(parent ?? throw new NullPointerException(), name, false) { }

        public string getName() => name;
        public ThreadGroup getParent() => parent;
        public bool isDaemon() => daemon;
        public void setDaemon(bool daemon) { this.daemon = daemon; }
        public int getMaxPriority() => maxPriority;
        /// <summary>
        /// Out-of-range values are clamped in this stub. Java's setMaxPriority ignores them and
        /// also limits the value to the parent group's maximum priority.
        /// </summary>
        public void setMaxPriority(int pri) { maxPriority = global::System.Math.Clamp(pri, Thread.MIN_PRIORITY, Thread.MAX_PRIORITY); }
        public bool parentOf(ThreadGroup g)
        {
            for (; g != null; g = g.parent) if (g == this) return true;
            return false;
        }

        private List<Thread> threads(bool recurse)
        {
            var r = new List<Thread>();
            foreach (Thread t in Thread.liveThreads())
            {
                ThreadGroup g = t.getThreadGroup();
                if (g == this || (recurse && parentOf(g))) r.Add(t);
            }
            return r;
        }
        public int activeCount() => threads(true).Count;
        public int enumerate(Thread[] list) => enumerate(list, true);
        public int enumerate(Thread[] list, bool recurse)
        {
            List<Thread> all = threads(recurse);
            int n = global::System.Math.Min(all.Count, list.Length);
            for (int i = 0; i < n; i++) list[i] = all[i];
            return n;
        }
        /// <summary>
        /// This counts only direct child groups. Java's activeGroupCount also counts the subgroups
        /// of those children, recursively.
        /// </summary>
        public int activeGroupCount() { lock (children) return children.Count; }
        public void interrupt() { foreach (Thread t in threads(true)) t.interrupt(); }

        public virtual void uncaughtException(Thread t, global::System.Exception e)
        {
            if (parent != null) { parent.uncaughtException(t, e); return; }
            Thread.UncaughtExceptionHandler h = Thread.getDefaultUncaughtExceptionHandler();
            if (h != null) h.uncaughtException(t, e);
            else if (!(e is ThreadDeath)) global::System.Console.Error.Write("Exception in thread \"" + t.getName() + "\" " + Throwable.stackTraceText(e));
        }
        public override string toString() => "java.lang.ThreadGroup[name=" + name + ",maxpri=" + maxPriority + "]";
    }

    public partial class ThreadDeath : Error { }

    public partial class ThreadLocal : Object
    {
        private sealed class Slot { internal object value; }
        private readonly global::System.Threading.ThreadLocal<Slot> slots = new global::System.Threading.ThreadLocal<Slot>();

        public ThreadLocal() { }
        protected virtual object initialValue() => null;

        public static ThreadLocal withInitial(java.util.function.Supplier supplier) => new SuppliedThreadLocal(supplier ?? throw new NullPointerException());

        public virtual object get()
        {
            Slot s = slots.Value;
            if (s == null) { s = new Slot { value = initialValue() }; slots.Value = s; }
            return s.value;
        }
        public virtual void set(object value)
        {
            Slot s = slots.Value;
            if (s == null) slots.Value = new Slot { value = value }; else s.value = value;
        }
        public virtual void remove() => slots.Value = null;

        private sealed class SuppliedThreadLocal : ThreadLocal
        {
            private readonly java.util.function.Supplier supplier;
            internal SuppliedThreadLocal(java.util.function.Supplier supplier) { this.supplier = supplier; }
            protected override object initialValue() => supplier.get();
        }
    }

    // Values live on the java.lang.Thread and are copied (through childValue) into threads it creates.
    public partial class InheritableThreadLocal : ThreadLocal
    {
        private static readonly object unset = new object();
        public InheritableThreadLocal() { }
        protected virtual object childValue(object parentValue) => parentValue;
        internal object childValueOf(object v) => childValue(v);

        private static Dictionary<InheritableThreadLocal, object> map(bool create)
        {
            Thread t = Thread.currentThread();
            if (t.inheritableValues == null && create) t.inheritableValues = new Dictionary<InheritableThreadLocal, object>();
            return t.inheritableValues;
        }
        public override object get()
        {
            var m = map(true);
            if (!m.TryGetValue(this, out object v)) { v = initialValue(); m[this] = v; }
            return v;
        }
        public override void set(object value) => map(true)[this] = value;
        public override void remove() => map(false)?.Remove(this);
    }

    public sealed partial class Void
    {
        public static readonly Class TYPE = typeof(void);
        private Void() { }
    }

    // No security manager is ever installed: System.getSecurityManager() answers null, as on a default JVM.
    public partial class SecurityManager : Object
    {
        public SecurityManager() { }
        /// <summary>
        /// Every check here returns without throwing. Java's SecurityManager checks consult the
        /// access controller and can throw SecurityException.
        /// </summary>
        public virtual void checkPermission(java.security.Permission perm) { }
        public virtual void checkCreateClassLoader() { }
        public virtual void checkPropertyAccess(string key) { }
        public virtual void checkPropertiesAccess() { }
        public virtual void checkRead(string file) { }
        public virtual void checkWrite(string file) { }
        public virtual void checkExit(int status) { }
        public virtual void checkExec(string cmd) { }
        public virtual void checkConnect(string host, int port) { }
        public virtual void checkAccess(Thread t) { }
    }

    public partial interface Iterable
    {
        public static partial class __DefaultMethods
        {
            public static java.util.Spliterator spliterator(Iterable self) => new IteratorSpliterator(self.iterator());
        }

        // The mangled names IKVM gives the forEach/spliterator default helpers at some call sites.
        public static void __ne59e9dd628fffef8b27c7139(Iterable self, java.util.function.Consumer action) => __DefaultMethods.forEach(self, action);
        public static java.util.Spliterator __n1bd5dbd4bf6f78114827dc33(Iterable self) => __DefaultMethods.spliterator(self);
    }

    internal sealed class IteratorSpliterator : Object, java.util.Spliterator
    {
        private readonly java.util.Iterator it;
        internal IteratorSpliterator(java.util.Iterator it) { this.it = it; }
        public bool tryAdvance(java.util.function.Consumer action)
        {
            if (action == null) throw new NullPointerException();
            if (!it.hasNext()) return false;
            action.accept(it.next());
            return true;
        }
        public void forEachRemaining(java.util.function.Consumer action) { while (it.hasNext()) action.accept(it.next()); }
        public java.util.Spliterator trySplit() => null;
        public long estimateSize() => long.MaxValue;
        public long getExactSizeIfKnown() => -1;
        public int characteristics() => 0x10; // ORDERED
    }
}
