// Stand-in for java.lang.System: Java system properties (seeded from the .NET runtime), time, arraycopy and exit.
using global::System.Collections.Concurrent;
using global::System.Diagnostics;

namespace java.lang
{
    public sealed partial class System
    {
        // The live system properties, as Java's System.getProperties() hands them out (a synchronized Hashtable).
        private static java.util.Properties props = fill(new java.util.Properties());
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        private System() { }

        private static java.util.Properties fill(java.util.Properties p)
        {
            foreach (var kv in defaults()) p.setProperty(kv.Key, kv.Value);
            return p;
        }

        private static global::System.Collections.Generic.Dictionary<string, string> defaults()
        {
            var d = new global::System.Collections.Generic.Dictionary<string, string>();
            string home = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile);
            d["user.home"] = string.IsNullOrEmpty(home) ? global::System.IO.Path.GetTempPath() : home;
            d["user.dir"] = global::System.IO.Directory.GetCurrentDirectory();
            d["user.name"] = global::System.Environment.UserName;
            d["java.io.tmpdir"] = global::System.IO.Path.GetTempPath();
            d["file.separator"] = global::System.IO.Path.DirectorySeparatorChar.ToString();
            d["path.separator"] = global::System.IO.Path.PathSeparator.ToString();
            d["line.separator"] = global::System.Environment.NewLine;
            d["file.encoding"] = "UTF-8";
            // Only three names come out, and any other system is reported as Linux; Java gives
            // names such as Windows 10.
            d["os.name"] = global::System.OperatingSystem.IsWindows() ? "Windows" : global::System.OperatingSystem.IsMacOS() ? "Mac OS X" : "Linux";
            // The .NET names such as x64 and arm64 pass through, where Java reports amd64 or
            // aarch64.
            d["os.arch"] = global::System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant();
            d["os.version"] = global::System.Environment.OSVersion.Version.ToString();
            // This is a fixed value, whatever runtime is in use.
            d["java.version"] = "1.8.0";
            d["java.vendor"] = "IKVM.NET";
            d["java.home"] = global::System.AppContext.BaseDirectory;
            d["java.class.path"] = global::System.AppContext.BaseDirectory;
            d["user.language"] = global::System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            d["user.country"] = new global::System.Globalization.RegionInfo(global::System.Globalization.CultureInfo.CurrentCulture.LCID == 127 ? "US" : global::System.Globalization.CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
            return d;
        }

        public static string getProperty(string key)
        {
            if (key == null) throw new NullPointerException("key can't be null");
            return props.getProperty(key);
        }
        public static string getProperty(string key, string def) => getProperty(key) ?? def;
        public static string setProperty(string key, string value)
        {
            if (key == null) throw new NullPointerException("key can't be null");
            if (value == null) throw new NullPointerException();
            return (string)props.setProperty(key, value);
        }
        public static string clearProperty(string key)
        {
            if (key == null) throw new NullPointerException("key can't be null");
            return (string)props.remove(key);
        }
        internal static global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, string>> propertyEntries()
        {
            var r = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
            lock (props)
                for (java.util.Iterator it = props.entrySet().iterator(); it.hasNext();)
                {
                    var e = (java.util.Map.Entry)it.next();
                    if (e.getKey() is string k && e.getValue() is string v) r.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(k, v));
                }
            return r;
        }
        public static java.util.Properties getProperties() => props;
        public static void setProperties(java.util.Properties p) { props = p ?? fill(new java.util.Properties()); }

        public static string getenv(string name) => global::System.Environment.GetEnvironmentVariable(name);
        public static string lineSeparator() => global::System.Environment.NewLine;

        public static long currentTimeMillis() => global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public static long nanoTime() => (long)(clock.ElapsedTicks * (1_000_000_000.0 / Stopwatch.Frequency));
        public static int identityHashCode(object o) => o == null ? 0 : global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        public static void gc() => global::System.GC.Collect();
        public static void runFinalization() => global::System.GC.WaitForPendingFinalizers();

        public static void exit(int status)
        {
            global::System.Environment.ExitCode = status;
            Runtime.getRuntime().runShutdownHooks();
            global::System.Environment.Exit(status);
        }

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null) throw new NullPointerException();
            if (!(src is global::System.Array s) || !(dest is global::System.Array d)) throw new ArrayStoreException("arraycopy: source type " + src.GetType().FullName + " is not an array");
            // srcPos + length can overflow past this test, and Array.Copy then throws
            // ArgumentException rather than Java's ArrayIndexOutOfBoundsException.
            if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > s.Length || destPos + length > d.Length)
                throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds for length " + s.Length);
            try
            {
                // Array.Copy widens between primitive arrays, so copying int[] into long[]
                // succeeds here, where Java throws ArrayStoreException.
                global::System.Array.Copy(s, srcPos, d, destPos, length);
            }
            catch (global::System.ArrayTypeMismatchException e) { throw new ArrayStoreException(e.Message); }
            catch (global::System.InvalidCastException e) { throw new ArrayStoreException(e.Message); }
        }
    }

    public partial class Runtime : Object
    {
        private static readonly Runtime current = new Runtime();
        private readonly global::System.Collections.Generic.List<Thread> hooks = new global::System.Collections.Generic.List<Thread>();
        private Thread[] running;

        private readonly global::System.Collections.Generic.List<global::System.Runtime.InteropServices.PosixSignalRegistration> signals = new global::System.Collections.Generic.List<global::System.Runtime.InteropServices.PosixSignalRegistration>();

        // As the JVM does: the shutdown hooks run when the program ends, and on SIGINT/SIGTERM, which end it
        // with 128 + the signal number; the program ends once every hook has run to its end.
        private Runtime()
        {
            global::System.AppDomain.CurrentDomain.ProcessExit += (s, e) => runShutdownHooks();
            signals.Add(global::System.Runtime.InteropServices.PosixSignalRegistration.Create(global::System.Runtime.InteropServices.PosixSignal.SIGINT, c => { c.Cancel = true; System.exit(130); }));
            signals.Add(global::System.Runtime.InteropServices.PosixSignalRegistration.Create(global::System.Runtime.InteropServices.PosixSignal.SIGTERM, c => { c.Cancel = true; System.exit(143); }));
        }

        public static Runtime getRuntime() => current;
        public int availableProcessors() => global::System.Environment.ProcessorCount;
        public long maxMemory() => global::System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        public long totalMemory() => global::System.Math.Max(global::System.GC.GetTotalMemory(false), global::System.GC.GetGCMemoryInfo().HeapSizeBytes);
        public long freeMemory() => global::System.Math.Max(0, totalMemory() - global::System.GC.GetTotalMemory(false));
        public void gc() => global::System.GC.Collect();
        /// <summary>
        /// There is no check for a duplicate or already started hook, where Java throws
        /// IllegalArgumentException, and a hook added after the hooks have started never runs.
        /// </summary>
        public void addShutdownHook(Thread hook) { lock (hooks) hooks.Add(hook); }
        public bool removeShutdownHook(Thread hook) { lock (hooks) return hooks.Remove(hook); }
        public void exit(int status) => System.exit(status);
        /// <summary>
        /// Environment.Exit raises ProcessExit, so the shutdown hooks run here, unlike Java's halt.
        /// </summary>
        public void halt(int status) => global::System.Environment.Exit(status);

        internal void runShutdownHooks()
        {
            // Started once; a later caller (the .NET exit that follows when the hooks end the last foreground
            // thread) waits for the same hooks.
            Thread[] all;
            lock (hooks)
            {
                if (running == null) { running = hooks.ToArray(); hooks.Clear(); foreach (Thread t in running) t.start(); }
                all = running;
            }
            foreach (Thread t in all) t.join();
        }
    }
}
