// Stand-in for java.lang.management: runtime, thread, memory and operating-system beans read off the .NET runtime,
// the process and (on Linux) /proc.
using global::System.Linq;

namespace java.lang.management
{
    public partial interface PlatformManagedObject { }

    public partial interface RuntimeMXBean : PlatformManagedObject
    {
        java.util.List getInputArguments();
        string getClassPath();
        string getName();
        long getStartTime();
        long getUptime();
        string getVmName();
        string getVmVendor();
        string getVmVersion();
        string getSpecVersion();
        long getPid();
    }

    public partial interface ThreadMXBean : PlatformManagedObject
    {
        int getThreadCount();
        int getPeakThreadCount();
        int getDaemonThreadCount();
        long getTotalStartedThreadCount();
        long[] getAllThreadIds();
        bool isThreadCpuTimeSupported();
        bool isCurrentThreadCpuTimeSupported();
        bool isThreadCpuTimeEnabled();
        void setThreadCpuTimeEnabled(bool enable);
        long getCurrentThreadCpuTime();
        long getCurrentThreadUserTime();
        long getThreadCpuTime(long id);
        ThreadInfo getThreadInfo(long id);
        ThreadInfo getThreadInfo(long id, int maxDepth);
        ThreadInfo[] getThreadInfo(long[] ids);
        ThreadInfo[] dumpAllThreads(bool lockedMonitors, bool lockedSynchronizers);
        long[] findDeadlockedThreads();
        long[] findMonitorDeadlockedThreads();
    }

    public partial interface MemoryMXBean : PlatformManagedObject
    {
        MemoryUsage getHeapMemoryUsage();
        MemoryUsage getNonHeapMemoryUsage();
        int getObjectPendingFinalizationCount();
        void gc();
    }

    public partial interface OperatingSystemMXBean : PlatformManagedObject
    {
        string getName();
        string getArch();
        string getVersion();
        int getAvailableProcessors();
        double getSystemLoadAverage();
    }

    public partial class MemoryUsage : Object
    {
        private readonly long init, used, committed, max;
        public MemoryUsage(long init, long used, long committed, long max)
        {
            this.init = init; this.used = used; this.committed = committed; this.max = max;
        }
        public long getInit() => init;
        public long getUsed() => used;
        public long getCommitted() => committed;
        public long getMax() => max;
        public override string toString() => "init = " + init + "(" + (init >> 10) + "K) used = " + used + "(" + (used >> 10) + "K) committed = " + committed + "(" + (committed >> 10) + "K) max = " + max + "(" + (max >> 10) + "K)";
    }

    public partial class LockInfo : Object
    {
        private readonly string className;
        private readonly int identityHashCode;
        public LockInfo(string className, int identityHashCode) { this.className = className; this.identityHashCode = identityHashCode; }
        public string getClassName() => className;
        public int getIdentityHashCode() => identityHashCode;
        public override string toString() => className + "@" + Integer.toHexString(identityHashCode);
    }

    public partial class MonitorInfo : LockInfo
    {
        private readonly int depth;
        private readonly StackTraceElement frame;
        public MonitorInfo(string className, int identityHashCode, int stackDepth, StackTraceElement stackFrame) : base(className, identityHashCode)
        {
            depth = stackDepth; frame = stackFrame;
        }
        public int getLockedStackDepth() => depth;
        public StackTraceElement getLockedStackFrame() => frame;
    }

    // What .NET can tell about a thread: name, id, state, and the stack only for the calling thread.
    public partial class ThreadInfo : Object
    {
        private readonly Thread thread;
        private readonly Thread.State state;
        private readonly StackTraceElement[] stack;

        internal ThreadInfo(Thread thread, int maxDepth)
        {
            this.thread = thread;
            state = thread.getState();
            StackTraceElement[] st = thread.getStackTrace();
            stack = maxDepth >= 0 && st.Length > maxDepth ? st.Take(maxDepth).ToArray() : st;
        }

        public long getThreadId() => thread.getId();
        public string getThreadName() => thread.getName();
        public Thread.State getThreadState() => state;
        /// <summary>
        /// Blocked and waited counts are fixed at 0 and times at -1 in this stub, and lock, monitor
        /// and suspension details are null, empty or false whatever the thread is doing. Java
        /// reports these from the VM.
        /// </summary>
        public long getBlockedTime() => -1;
        public long getBlockedCount() => 0;
        public long getWaitedTime() => -1;
        public long getWaitedCount() => 0;
        public LockInfo getLockInfo() => null;
        public string getLockName() => null;
        public long getLockOwnerId() => -1;
        public string getLockOwnerName() => null;
        public StackTraceElement[] getStackTrace() => (StackTraceElement[])stack.Clone();
        public bool isSuspended() => false;
        public bool isInNative() => false;
        public bool isDaemon() => thread.isDaemon();
        public int getPriority() => thread.getPriority();
        public MonitorInfo[] getLockedMonitors() => new MonitorInfo[0];
        public LockInfo[] getLockedSynchronizers() => new LockInfo[0];
        public override string toString() => "\"" + getThreadName() + "\"" + (isDaemon() ? " daemon" : "") + " prio=" + getPriority() + " Id=" + getThreadId() + " " + state;
    }

    public sealed partial class ManagementFactory
    {
        private ManagementFactory() { }
        private static readonly Beans beans = new Beans();

        public static RuntimeMXBean getRuntimeMXBean() => beans;
        public static ThreadMXBean getThreadMXBean() => beans;
        public static MemoryMXBean getMemoryMXBean() => beans;
        public static OperatingSystemMXBean getOperatingSystemMXBean() => beans;

        private sealed class Beans : Object, RuntimeMXBean, ThreadMXBean, MemoryMXBean, com.sun.management.OperatingSystemMXBean
        {
            private static readonly long startTime = new global::System.DateTimeOffset(global::System.Diagnostics.Process.GetCurrentProcess().StartTime).ToUnixTimeMilliseconds();
            private bool cpuTimeEnabled = true;
            private int peak;

            // Runtime
            public java.util.List getInputArguments()
            {
                var list = new java.util.ArrayList();
                foreach (string a in global::System.Environment.GetCommandLineArgs().Skip(1))
                    if (a.StartsWith("-D") || a.StartsWith("-X")) list.add(a);
                return list;
            }
            public string getClassPath() => System.getProperty("java.class.path");
            public string getName() => global::System.Environment.ProcessId + "@" + global::System.Environment.MachineName;
            public long getStartTime() => startTime;
            public long getUptime() => System.currentTimeMillis() - startTime;
            public string getVmName() => global::System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;
            public string getVmVendor() => "Microsoft";
            public string getVmVersion() => global::System.Environment.Version.ToString();
            public string getSpecVersion() => System.getProperty("java.version");
            public long getPid() => global::System.Environment.ProcessId;

            // Threads
            public int getThreadCount()
            {
                int n = global::System.Math.Max(Thread.liveThreads().Count, 1);
                if (n > peak) peak = n;
                return n;
            }
            /// <summary>
            /// The peak rises only when getThreadCount is called, so threads that came and went
            /// between calls are missed. Java tracks the peak continuously.
            /// </summary>
            public int getPeakThreadCount() => global::System.Math.Max(peak, getThreadCount());
            public int getDaemonThreadCount() => Thread.liveThreads().Count(t => t.isDaemon());
            /// <summary>
            /// This is the number of live threads now. Java counts every thread started since the
            /// VM began.
            /// </summary>
            public long getTotalStartedThreadCount() => getThreadCount();
            public long[] getAllThreadIds() => Thread.liveThreads().Select(t => t.getId()).ToArray();
            public bool isThreadCpuTimeSupported() => false;
            public bool isCurrentThreadCpuTimeSupported() => global::System.IO.File.Exists("/proc/thread-self/stat");
            public bool isThreadCpuTimeEnabled() => cpuTimeEnabled;
            public void setThreadCpuTimeEnabled(bool enable) { cpuTimeEnabled = enable; }
            public long getCurrentThreadCpuTime() => threadTimes(true);
            public long getCurrentThreadUserTime() => threadTimes(false);
            /// <summary>
            /// For any other thread, this returns -1. Java throws UnsupportedOperationException
            /// when CPU time for other threads is not supported, as isThreadCpuTimeSupported
            /// reports here.
            /// </summary>
            public long getThreadCpuTime(long id) => id == Thread.currentThread().getId() ? getCurrentThreadCpuTime() : -1;

            // utime and stime of the calling OS thread, in clock ticks of 1/100 s, as nanoseconds.
            private long threadTimes(bool withSystem)
            {
                if (!cpuTimeEnabled) return -1;
                if (!isCurrentThreadCpuTimeSupported()) throw new UnsupportedOperationException("Current thread CPU time measurement is not supported.");
                string stat = global::System.IO.File.ReadAllText("/proc/thread-self/stat");
                string[] f = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                long ticks = long.Parse(f[11]) + (withSystem ? long.Parse(f[12]) : 0);
                return ticks * 10_000_000L;
            }

            public ThreadInfo getThreadInfo(long id) => getThreadInfo(id, 0);
            public ThreadInfo getThreadInfo(long id, int maxDepth)
            {
                Thread t = Thread.liveThreads().FirstOrDefault(x => x.getId() == id);
                return t == null ? null : new ThreadInfo(t, maxDepth);
            }
            public ThreadInfo[] getThreadInfo(long[] ids) => ids.Select(id => getThreadInfo(id)).ToArray();
            public ThreadInfo[] dumpAllThreads(bool lockedMonitors, bool lockedSynchronizers)
            {
                var threads = Thread.liveThreads();
                Thread me = Thread.currentThread();
                if (!threads.Contains(me)) threads.Add(me);
                return threads.Select(t => new ThreadInfo(t, -1)).ToArray();
            }
            /// <summary>
            /// Deadlocks are never detected, so this is always null. Java returns null only when no
            /// deadlocked threads are found.
            /// </summary>
            public long[] findDeadlockedThreads() => null;
            public long[] findMonitorDeadlockedThreads() => null;

            // Memory
            public MemoryUsage getHeapMemoryUsage()
            {
                var info = global::System.GC.GetGCMemoryInfo();
                long used = global::System.GC.GetTotalMemory(false);
                return new MemoryUsage(0, used, global::System.Math.Max(used, info.TotalCommittedBytes), info.TotalAvailableMemoryBytes);
            }
            public MemoryUsage getNonHeapMemoryUsage()
            {
                var p = global::System.Diagnostics.Process.GetCurrentProcess();
                long heap = global::System.GC.GetGCMemoryInfo().TotalCommittedBytes;
                long rest = global::System.Math.Max(0, p.WorkingSet64 - heap);
                return new MemoryUsage(0, rest, rest, -1);
            }
            public int getObjectPendingFinalizationCount() => 0;
            public void gc() => global::System.GC.Collect();

            // Operating system
            string OperatingSystemMXBean.getName() => System.getProperty("os.name");
            public string getArch() => System.getProperty("os.arch");
            public string getVersion() => System.getProperty("os.version");
            public int getAvailableProcessors() => global::System.Environment.ProcessorCount;
            public double getSystemLoadAverage()
            {
                try { return double.Parse(global::System.IO.File.ReadAllText("/proc/loadavg").Split(' ')[0], global::System.Globalization.CultureInfo.InvariantCulture); }
                catch (global::System.Exception) { return -1; }
            }
            private static long meminfo(string key)
            {
                try
                {
                    foreach (string line in global::System.IO.File.ReadLines("/proc/meminfo"))
                        if (line.StartsWith(key + ":")) return long.Parse(line.Substring(key.Length + 1).Trim().Split(' ')[0]) * 1024;
                }
                catch (global::System.Exception) { }
                return -1;
            }
            public long getTotalPhysicalMemorySize()
            {
                long v = meminfo("MemTotal");
                return v >= 0 ? v : global::System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
            }
            public long getFreePhysicalMemorySize()
            {
                long v = meminfo("MemAvailable");
                if (v >= 0) return v;
                var info = global::System.GC.GetGCMemoryInfo();
                return global::System.Math.Max(0, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
            }
            public long getTotalMemorySize() => getTotalPhysicalMemorySize();
            public long getFreeMemorySize() => getFreePhysicalMemorySize();
            public long getTotalSwapSpaceSize() => global::System.Math.Max(0, meminfo("SwapTotal"));
            public long getFreeSwapSpaceSize() => global::System.Math.Max(0, meminfo("SwapFree"));
            public long getCommittedVirtualMemorySize() => global::System.Diagnostics.Process.GetCurrentProcess().VirtualMemorySize64;
            public long getProcessCpuTime() => (long)(global::System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime.Ticks * 100);
            /// <summary>
            /// Here the load is total process CPU time averaged over the whole uptime and all
            /// processors, capped at 1. Java reports recent usage.
            /// </summary>
            public double getProcessCpuLoad()
            {
                double up = global::System.Math.Max(1, getUptime()) * global::System.Environment.ProcessorCount;
                return global::System.Math.Min(1.0, getProcessCpuTime() / 1e6 / up);
            }
            /// <summary>
            /// This derives system load from the load average divided by the processor count,
            /// capped at 1. Java measures recent CPU usage of the whole system.
            /// </summary>
            public double getSystemCpuLoad() => global::System.Math.Min(1.0, global::System.Math.Max(0, getSystemLoadAverage()) / global::System.Environment.ProcessorCount);
            public double getCpuLoad() => getSystemCpuLoad();
        }
    }
}
