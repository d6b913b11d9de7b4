/*
 * Answers whether the system or user preferences store can be read or written at a given node
 * path, by probing the store and keeping the answer per path. The four public is...able methods
 * look in a per-path map and otherwise call isReadable or isWriteable. On Linux those probes first
 * check the backing directory on disk, and on Windows system-node probes also consult
 * getVirtualStoreState. They then touch the node through systemRoot or userRoot, which are built
 * once and adjusted by resolveRoot. The static constructor turns off java.util.prefs logging
 * before any probe runs.
 */
namespace cytanor.lib.util
{
    using ikvm.extensions;
    using java.io;
    using java.util;
    using java.util.concurrent;
    using java.util.logging;
    using java.util.prefs;

    public class PreferencesUtils : java.lang.Object
    {
        /// <summary>
        /// Built on the first systemRoot call and then reused. userRootPreferences above follows
        /// the same pattern through userRoot.
        /// </summary>
        private static java.util.prefs.Preferences userRootPreferences = null;
        private static java.util.prefs.Preferences systemRootPreferences = null;
        /// <summary>
        /// Per-path memo of probe results, holding java.lang.Boolean values. Entries are never
        /// cleared here, so a false result stays false for the process even if permissions later
        /// change.
        /// </summary>
        private static Map systemReadableCache;
        private static Map systemWriteableCache;
        private static Map userReadableCache;
        private static Map userWriteableCache;
        /// <summary>
        /// Set only on the pre-9 branch, to the PlatformLogger obtained by reflection.
        /// </summary>
        private static object platformLogger;

        static PreferencesUtils()
        {
            systemReadableCache = new ConcurrentHashMap();
            systemWriteableCache = new ConcurrentHashMap();
            userReadableCache = new ConcurrentHashMap();
            userWriteableCache = new ConcurrentHashMap();
            // Java 9 and later configure the prefs logger through java.util.logging. Older
            // runtimes use the internal PlatformLogger, reached by reflection so this compiles
            // without it. Any reflective failure is swallowed and leaves logging unchanged.
            if (cytanor.shared.utils.Version.getJavaVersion().getMajor() >= 9)
            {
                Logger.getLogger("java.util.prefs").setLevel(Level.OFF);
            }
            else
            {
                try
                {
                    java.lang.Class class2 = java.lang.Class.forName("sun.util.logging.PlatformLogger");
                    platformLogger = class2.getMethod("getLogger", new java.lang.Class[] { ikvm.runtime.Util.getClassFromTypeHandle(typeof(string).TypeHandle) }).invoke(null, new object[] { "java.util.prefs" });
                    java.lang.Class class3 = java.lang.Class.forName("sun.util.logging.PlatformLogger$Level");
                    class2.getMethod("setLevel", new java.lang.Class[] { class3 }).invoke(platformLogger, new object[] { java.lang.Enum.valueOf(class3, "OFF") });
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Probes writability by really writing: z selects the system store (true) or the user
        /// store (false). Any BackingStoreException or SecurityException during the probe yields
        /// false.
        /// </summary>
        private static bool isWriteable(string str, bool z)
        {
            try
            {
                // Without file persistence no probe runs and the answer is just z: the system
                // store reports writable and the user store does not.
                if (!cytanor.persistence.Persistence.isFilePersistence())
                {
                    return z;
                }
                if (!isRootDirectoryWriteable(z))
                {
                    return false;
                }
                java.util.prefs.Preferences preferences;
                if (z)
                {
                    // Any nonzero virtual-store state (1 = probe could not create a file, 2 =
                    // writes are virtualized) makes the system store unwritable. isReadable only
                    // rejects state 2.
                    if (getVirtualStoreState() >= 1)
                    {
                        return false;
                    }
                    preferences = systemRoot();
                }
                else
                {
                    preferences = userRoot();
                }
                // Records whether the node existed before the probe, so cleanup removes only what
                // the probe itself created.
                bool flag = false;
                // All store access, including lazy root creation, goes through the shared
                // WrappedPeferences.MONITOR. This keeps probes from racing each other and the wrapped
                // store.
                lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
                {
                    if (!preferences.nodeExists(str))
                    {
                        flag = true;
                    }
                    java.util.prefs.Preferences preferences2 = preferences.node(str);
                    // flush and sync push the dummy entry to the backing store, so a store that
                    // silently fails to persist raises an error here.
                    preferences2.put("dummy", "nothing");
                    preferences2.flush();
                    preferences2.sync();
                    if (flag)
                    {
                        // A node created by the probe is deleted whole. A node that already
                        // existed keeps its other keys and loses only the dummy entry.
                        preferences2.removeNode();
                        preferences2.flush();
                    }
                    else
                    {
                        preferences2.remove("dummy");
                        preferences2.flush();
                        preferences2.sync();
                    }
                }
            }
            catch (java.util.prefs.BackingStoreException)
            {
                return false;
            }
            catch (java.lang.SecurityException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Linux only: checks the root preferences directory itself. A missing directory counts as
        /// writable only if mkdirs succeeds, so this check can create it. Other platforms always
        /// pass.
        /// </summary>
        private static bool isRootDirectoryWriteable(bool z)
        {
            if (cytanor.lib.core.OS.isLinux())
            {
                lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
                {
                    bool flag;
                    File file = getPreferencesDirectory("", z);
                    if (!file.exists())
                    {
                        flag = file.mkdirs();
                    }
                    else
                    {
                        flag = file.canWrite();
                    }
                    return flag;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when no redirection is detected or the check does not apply, 1 when a file
        /// cannot be created in the program files folder, and 2 when a file created there shows up
        /// under the user's VirtualStore. Windows file virtualization redirects writes to protected
        /// folders into VirtualStore.
        /// </summary>
        private static int getVirtualStoreState()
        {
            try
            {
                if (!cytanor.lib.core.OS.isWindows())
                {
                    return 0;
                }
                string str = java.lang.System.getProperty("os.version");
                // Keeps only the leading number, e.g. "6.1 build" becomes "6.1". Versions below
                // 6.0 return 0 without probing.
                int index = str.IndexOf(' ');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }
                double num2 = java.lang.Double.parseDouble(str);
                if (num2 < 6.0)
                {
                    return 0;
                }
                string str2 = java.lang.System.getProperty("user.home");
                File file = new File(str2 + @"/AppData/Local/VirtualStore/Program Files");
                // Falls back to the x86 VirtualStore folder. If neither exists there is nothing to
                // compare against, so the result is 0.
                if (!file.exists())
                {
                    file = new File(str2 + @"/AppData/Local/VirtualStore/Program Files (x86)");
                    if (!file.exists())
                    {
                        return 0;
                    }
                }
                string str3 = java.lang.System.getenv("ProgramFiles");
                if (str3 == null)
                {
                    return 0;
                }
                File file2 = new File(str3);
                if (!file2.exists())
                {
                    string str4 = java.lang.System.getProperty("java.home");
                    // Falls back to the prefix of java.home up to the first backslash at or after
                    // index 3. For example, "C:\Program Files\Java\jre" finds index 16 and gives
                    // "C:\Program Files".
                    int num3 = str4.IndexOf('\\', 3);
                    if (num3 > 0)
                    {
                        file2 = new File(str4.Substring(0, num3));
                    }
                }
                if (!file2.exists())
                {
                    return 0;
                }
                File file3 = File.createTempFile("uac", null, file2);
                file3.deleteOnExit();
                // Looks for the same file name under VirtualStore. If it appears there, the write
                // to the program files folder was redirected rather than landing in place.
                File file4 = new File(file, file3.getName());
                int num4 = file4.exists() ? 1 : 0;
                file3.delete();
                return num4 != 0 ? 2 : 0;
            }
            catch (java.io.IOException)
            {
                return 1;
            }
        }

        /// <summary>
        /// Probes readability by syncing the node and listing its children. A node created only for
        /// the probe is removed again. Store errors yield false.
        /// </summary>
        private static bool isReadable(string str, bool z)
        {
            try
            {
                if (!isDirectoryReadable(str, z))
                {
                    return false;
                }
                java.util.prefs.Preferences preferences;
                if (z)
                {
                    if (getVirtualStoreState() >= 2)
                    {
                        return false;
                    }
                    preferences = systemRoot();
                }
                else
                {
                    preferences = userRoot();
                }
                lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
                {
                    // nodeExists is checked before node(), because node() creates the node when it
                    // is missing.
                    int num = !preferences.nodeExists(str) ? 1 : 0;
                    java.util.prefs.Preferences preferences2 = preferences.node(str);
                    preferences2.sync();
                    preferences2.childrenNames();
                    if (num != 0)
                    {
                        preferences2.removeNode();
                        preferences2.flush();
                    }
                }
            }
            catch (java.util.prefs.BackingStoreException)
            {
                return false;
            }
            catch (java.lang.SecurityException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Linux only: maps the node path onto the prefs directory and requires it to be readable,
        /// creating it with mkdirs if it is missing. Substring(1) drops the leading "/", so
        /// "/com/foo" resolves to root/com/foo, and an empty path checks the root itself.
        /// </summary>
        private static bool isDirectoryReadable(string str, bool z)
        {
            if (cytanor.lib.core.OS.isLinux())
            {
                lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
                {
                    bool flag;
                    File file = getPreferencesDirectory("", z);
                    if (str.Length > 0)
                    {
                        file = new File(file, str.Substring(1));
                    }
                    if (!file.exists())
                    {
                        if (!file.mkdirs())
                        {
                            flag = false;
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        if (file.canRead())
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    return flag;
                }
            }
            return true;
        }

        /// <summary>
        /// Resolves the on-disk prefs directory. The java.util.prefs.systemRoot or userRoot
        /// property wins when set; otherwise the default is /etc/.java/.systemPrefs or
        /// &lt;user.home&gt;/.java/.userPrefs. With str "" the result ends in "/", which
        /// java.io.File drops when it normalizes the path.
        /// </summary>
        private static File getPreferencesDirectory(string str, bool z)
        {
            string str2 = z ? "system" : "user";
            string str3 = java.lang.System.getProperty("java.util.prefs." + str2 + "Root");
            if (str3 == null)
            {
                string str4 = z ? "/etc" : java.lang.System.getProperty("user.home");
                str3 = str4 + @"/.java/." + str2 + "Prefs";
            }
            string name = str3 + "/" + str;
            return new File(name);
        }

        /// <summary>
        /// Turns the class's package into a node path, e.g. package a.b.c becomes "/a/b/c". A class
        /// with no Package object maps to "/".
        /// </summary>
        public static string getRelativePrefPath(java.lang.Class clazz)
        {
            java.lang.Package package = clazz.getPackage();
            if (package != null)
            {
                return "/" + package.getName().Replace('.', '/');
            }
            return "/";
        }

        private static java.util.prefs.Preferences resolveRoot(java.util.prefs.Preferences preferences)
        {
            // When the store is this particular hash-based implementation, it is replaced by the
            // JDK's own platform factory. The factory is built through its non-public constructor,
            // and the user or system root is chosen to match the original node. Any reflective
            // failure keeps the original store.
            if ("com.ibm.ws.util.prefs.HashPreferences".Equals(preferences.getClass().getName()))
            {
                try
                {
                    bool flag;
                    string str;
                    if (java.lang.System.getProperty("os.name").IndexOf("Windows", System.StringComparison.Ordinal) >= 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        str = "java.util.prefs.WindowsPreferencesFactory";
                    }
                    else
                    {
                        str = "java.util.prefs.FileSystemPreferencesFactory";
                    }
                    java.lang.Class class2 = java.lang.Class.forName(str);
                    java.lang.reflect.Constructor declaredConstructor = class2.getDeclaredConstructor(null);
                    declaredConstructor.setAccessible(true);
                    java.util.prefs.PreferencesFactory factory = (java.util.prefs.PreferencesFactory) declaredConstructor.newInstance(null);
                    preferences = !preferences.isUserNode() ? factory.systemRoot() : factory.userRoot();
                }
                catch (System.Exception)
                {
                }
            }
            // On Mac every root, replaced or not, is wrapped in WrappedPeferences.
            if (cytanor.lib.core.OS.isMac())
            {
                preferences = new cytanor.persistence.spi.WrappedPeferences(preferences);
            }
            return preferences;
        }

        /// <summary>
        /// Looks up the per-path cache and probes only on a miss. A null path fails in
        /// ConcurrentHashMap, which rejects null keys. The other three public checks work the same
        /// way with their own cache and flags.
        /// </summary>
        public static bool isSystemReadable(string path)
        {
            java.lang.Boolean local = (java.lang.Boolean) systemReadableCache.get(path);
            if (local == null)
            {
                local = java.lang.Boolean.valueOf(isReadable(path, true));
                systemReadableCache.put(path, local);
            }
            return local.booleanValue();
        }

        public static bool isUserReadable(string path)
        {
            java.lang.Boolean local = (java.lang.Boolean) userReadableCache.get(path);
            if (local == null)
            {
                local = java.lang.Boolean.valueOf(isReadable(path, false));
                userReadableCache.put(path, local);
            }
            return local.booleanValue();
        }

        public static bool isSystemWriteable(string path)
        {
            java.lang.Boolean local = (java.lang.Boolean) systemWriteableCache.get(path);
            if (local == null)
            {
                local = java.lang.Boolean.valueOf(isWriteable(path, true));
                systemWriteableCache.put(path, local);
            }
            return local.booleanValue();
        }

        public static bool isUserWriteable(string path)
        {
            java.lang.Boolean local = (java.lang.Boolean) userWriteableCache.get(path);
            if (local == null)
            {
                local = java.lang.Boolean.valueOf(isWriteable(path, false));
                userWriteableCache.put(path, local);
            }
            return local.booleanValue();
        }

        /// <summary>
        /// Double-checked lazy creation: the fast path skips the lock once the field is set, and
        /// the null check is repeated under MONITOR so only one root gets stored. Here
        /// getPreferences receives false, while userRoot passes true.
        /// </summary>
        public static java.util.prefs.Preferences systemRoot()
        {
            if (systemRootPreferences != null)
            {
                return systemRootPreferences;
            }
            lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
            {
                if (systemRootPreferences == null)
                {
                    systemRootPreferences = resolveRoot(cytanor.persistence.Persistence.getPreferences(false));
                }
            }
            return systemRootPreferences;
        }

        public static java.util.prefs.Preferences userRoot()
        {
            if (userRootPreferences != null)
            {
                return userRootPreferences;
            }
            lock (cytanor.persistence.spi.WrappedPeferences.MONITOR)
            {
                if (userRootPreferences == null)
                {
                    userRootPreferences = resolveRoot(cytanor.persistence.Persistence.getPreferences(true));
                }
            }
            return userRootPreferences;
        }

    }
}
