/*
 * Discovers, filters, loads and initializes server plugins for the process through a lazily
 * created singleton, and keeps a registry from interface classes to the extension instances that
 * plugins register. init reads plugin archives from the plugin directories into pluginDesc and
 * copies their ids into pluginOrder. It then removes filtered, deactivated and dependency-broken
 * plugins, wires class loaders, loads plugin classes, and lets each plugin stage extensions that
 * are merged into extensionMap. Finally it initializes plugins in pre-init order. The state field
 * moves PRE_INIT → REGISTER → INIT, reset() moves it to RESET, and a later init restarts plugins
 * instead of reloading them. Lookups work only in INIT or RESET.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;

namespace cytanor.plugin
{
    public class ServerPluginManager : java.lang.Object
    {
        /// <summary>
        /// Copied from DebugUtils when the class is initialized. When true, get rejects interfaces
        /// that also have dynamic extensions, and init logs circular plugin dependencies.
        /// </summary>
        public static readonly bool DEBUG;

        /// <summary>
        /// True only when both probed servlet and websocket classes resolve in the static
        /// constructor. It is computed once and never changes afterwards.
        /// </summary>
        public static readonly bool IS_SERVLET_API;

        /// <summary>
        /// Reasons a plugin was dropped before it loaded. These values are stored in
        /// pluginLoadError. When loading, registration or init throws, the exception itself is
        /// stored there instead.
        /// </summary>
        public sealed class PluginLoadFailCause : java.lang.Enum
        {
            /// <summary>
            /// Recorded by checkMissingPlugins when pluginFilter rejects a plugin's description.
            /// </summary>
            public static readonly PluginLoadFailCause FILTER = new PluginLoadFailCause("FILTER", 0);

            /// <summary>
            /// Recorded by checkMissingPlugins when the activation map or the plugin's flags leave
            /// it inactive.
            /// </summary>
            public static readonly PluginLoadFailCause DISABLED = new PluginLoadFailCause("DISABLED", 1);

            public static readonly PluginLoadFailCause VERSION = new PluginLoadFailCause("VERSION", 2);

            /// <summary>
            /// Recorded by checkConstraints when a required dependency id is not in pluginOrder.
            /// </summary>
            public static readonly PluginLoadFailCause DEPENDENCY = new PluginLoadFailCause("DEPENDENCY", 3);

            private static readonly PluginLoadFailCause[] __values = new PluginLoadFailCause[4] { FILTER, DISABLED, VERSION, DEPENDENCY };

            public static PluginLoadFailCause[] values()
            {
                // Returns a clone so callers cannot reorder or overwrite the shared constant
                // array.
                return (PluginLoadFailCause[])__values.Clone();
            }

            public static PluginLoadFailCause valueOf(string name)
            {
                // Delegates to java.lang.Enum.valueOf, which throws IllegalArgumentException for a
                // name that matches no constant.
                return (PluginLoadFailCause)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<PluginLoadFailCause>.Value, name);
            }

            private PluginLoadFailCause(string str, int i)
              : base(str, i)
            {
            }
        }

        /// <summary>
        /// Lifecycle of the manager. PRE_INIT is set by the constructor, REGISTER lasts while init
        /// is running, INIT is set once extensions are merged, and RESET is set by reset(). An init
        /// call in RESET restarts plugins, an init call in REGISTER returns at once, and an init
        /// call in INIT throws.
        /// </summary>
        public sealed class ServerPluginManagerState : java.lang.Enum
        {
            public static readonly ServerPluginManagerState PRE_INIT = new ServerPluginManagerState("PRE_INIT", 0);

            public static readonly ServerPluginManagerState REGISTER = new ServerPluginManagerState("REGISTER", 1);

            public static readonly ServerPluginManagerState INIT = new ServerPluginManagerState("INIT", 2);

            public static readonly ServerPluginManagerState RESET = new ServerPluginManagerState("RESET", 3);

            private static readonly ServerPluginManagerState[] __values = new ServerPluginManagerState[4] { PRE_INIT, REGISTER, INIT, RESET };

            public static ServerPluginManagerState[] values()
            {
                return (ServerPluginManagerState[])__values.Clone();
            }

            public static ServerPluginManagerState valueOf(string name)
            {
                return (ServerPluginManagerState)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ServerPluginManagerState>.Value, name);
            }

            private ServerPluginManagerState(string str, int i)
              : base(str, i)
            {
            }
        }

        /// <summary>
        /// Maps plugin id to ServerPluginDescription for every discovered plugin, including ones
        /// later dropped from pluginOrder. init and uninstall replace the whole map.
        /// </summary>
        private java.util.Map pluginDesc;

        /// <summary>
        /// Ids of plugins that are still usable. The constructor makes it a live keySet view of
        /// pluginDesc. init and uninstall replace it with a TreeSet copy sorted by id, so later
        /// removals do not touch pluginDesc and iteration runs alphabetically.
        /// </summary>
        private java.util.Set pluginOrder;

        /// <summary>
        /// Maps a plugin id to either a PluginLoadFailCause or the exception that made it fail.
        /// Entries are only added, never cleared.
        /// </summary>
        private java.util.Map pluginLoadError;

        /// <summary>
        /// Merged registry from interface Class to a List of instances, filled by
        /// registerExtensions and registerHelps. Lookups read it only in INIT or RESET.
        /// </summary>
        private readonly java.util.concurrent.ConcurrentHashMap extensionMap;

        /// <summary>
        /// Staging area for register calls. registerExtensions moves its lists into extensionMap
        /// and empties it.
        /// </summary>
        private readonly java.util.concurrent.ConcurrentHashMap registerExtensionMap;

        private ServerPluginManagerState state;

        /// <summary>
        /// Set when a plugin's init throws a java.lang.Error. Lookups that reject the current state
        /// attach it as the cause of their IllegalStateException.
        /// </summary>
        private System.Exception fatalError;

        /// <summary>
        /// Override for getPluginDir. When it is null, the base directory's "plugins" child is
        /// used.
        /// </summary>
        private cytanor.plugin.fs.ResourceFile directory;

        /// <summary>
        /// Cache for getTranslationsDir. It is filled on the first call and never recomputed.
        /// </summary>
        private cytanor.plugin.fs.ResourceFile translationDir;

        private string corePluginId;

        private java.util.Properties startProperties;

        private PluginFilter pluginFilter;

        /// <summary>
        /// Optional activation map from plugin id to Boolean, given before init.
        /// checkMissingPlugins uses it once in place of the configured value and then sets it back
        /// to null.
        /// </summary>
        private java.util.Map actived;

        /// <summary>
        /// Created on demand by getInstance. ShutdownHandler reads it directly, so shutdown never
        /// creates an instance.
        /// </summary>
        private static ServerPluginManager INSTANCE;

        private static ikvm.@internal.CallerID __callerID;

        static ServerPluginManager()
        {
            DEBUG = cytanor.lib.util.DebugUtils.DEBUG;
            // The shutdown handler is registered when the class is first initialized, before any
            // instance exists. That is why onShutdown checks INSTANCE for null.
            cytanor.cache.shutdown.ShutdownManager.add(new ShutdownHandler());
            bool servletApi;
            // If either class is missing, Class.forName throws ClassNotFoundException and the flag
            // ends up false.
            try
            {
                java.lang.Class.forName("javax.servlet.http.HttpSessionListener", callerID());
                java.lang.Class.forName("javax.websocket.DeploymentException", callerID());
                servletApi = true;
            }
            catch (java.lang.ClassNotFoundException)
            {
                servletApi = false;
            }
            IS_SERVLET_API = servletApi;
        }

        /// <summary>
        /// Creates the CallerIdentity on first use and reuses it afterwards for every Class.forName
        /// and reflective call in this class.
        /// </summary>
        internal static ikvm.@internal.CallerID callerID()
        {
            if (__callerID == null)
                __callerID = new CallerIdentity();
            return __callerID;
        }

        /// <summary>
        /// Returns a fresh copy of the extensions registered for the interface, so it needs INIT or
        /// RESET state. In DEBUG mode it first throws if DynamicExtensionManager returns a non-null
        /// registration list for the same interface.
        /// </summary>
        public virtual java.util.List get(java.lang.Class interfaceClass)
        {
            if (DEBUG)
            {
                java.util.List list = DynamicExtensionManager.getInstance().getRegistered(interfaceClass);
                if (list != null)
                    throw new java.lang.IllegalStateException(interfaceClass + " has also dynamic extensions. Use the DynamicExtensionManager.\n" + list);
            }
            return getRegisterExtensions(interfaceClass);
        }

        /// <summary>
        /// Double-checked creation, locked on the ServerPluginManager class object. The new
        /// instance starts in PRE_INIT with empty maps.
        /// </summary>
        public static ServerPluginManager getInstance()
        {
            if (INSTANCE == null)
            {
                lock (ikvm.@internal.ClassLiteral<ServerPluginManager>.Value)
                {
                    if (INSTANCE == null)
                        INSTANCE = new ServerPluginManager();
                }
            }
            return INSTANCE;
        }

        /// <summary>
        /// Succeeds only when exactly one instance is registered. For example, two registered
        /// instances give "Instance count for X is: 2" followed by each class and its code source.
        /// A missing or empty list reports that a plugin seems to be missing.
        /// </summary>
        public virtual object getSingleInstance(java.lang.Class interfaceClass)
        {
            if (state != ServerPluginManagerState.INIT && state != ServerPluginManagerState.RESET)
                throw new java.lang.IllegalStateException(state.toString(), fatalError);
            // The list is the live one held in extensionMap; only the single element is handed
            // out.
            java.util.List list = (java.util.List)extensionMap.get(interfaceClass);
            if (list != null && list.size() == 1)
            {
                cytanor.logging.LogManager.getConfigLogger().debug("get extension for: " + interfaceClass.getName());
                return list.get(0);
            }
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder("Instance count for " + interfaceClass + " is: ");
            if (list == null || list.size() == 0)
                stringBuilder.append("0\nIt seems that a plugin is missing.");
            else
            {
                stringBuilder.append(list.size());
                stringBuilder.append("\nIt seems that there is a duplicate plugin:");
                stringBuilder.append(printExtensions(list));
            }
            throw new java.lang.IllegalStateException(stringBuilder.toString());
        }

        public virtual ServerPluginManagerState getState()
        {
            return state;
        }

        /// <summary>
        /// True only for ids still in pluginOrder, which excludes plugins that were filtered,
        /// deactivated, broken by a dependency, failed to load or failed to register. A plugin
        /// whose init threw stays in the set.
        /// </summary>
        public virtual bool isPluginLoaded(string id)
        {
            return pluginOrder.contains(id);
        }

        /// <summary>
        /// The array follows pluginOrder's iteration order, which is sorted by id after init.
        /// </summary>
        public virtual string[] getLoadedPlugins()
        {
            return (string[])pluginOrder.toArray(new string[pluginOrder.size()]);
        }

        /// <summary>
        /// Works for any discovered id, including plugins that were dropped. It returns null for an
        /// unknown id.
        /// </summary>
        public virtual ServerPluginDescription getPluginDescription(string id)
        {
            return (ServerPluginDescription)pluginDesc.get(id);
        }

        /// <summary>
        /// Polls once per second, at most seconds times, and returns as soon as the state is INIT.
        /// A timeout does not throw, a count of zero or less returns at once, and RESET does not
        /// count as done. An interrupt is handed to ErrorCode.throwAny.
        /// </summary>
        public virtual void waitOnInitState(int seconds)
        {
            for (int index = 0; index < seconds; ++index)
            {
                if (state == ServerPluginManagerState.INIT)
                    break;
                try
                {
                    java.lang.Thread.sleep(1000L);
                }
                catch (java.lang.InterruptedException ex)
                {
                    cytanor.error.ErrorCode.throwAny(ex);
                }
            }
        }

        public virtual string getCorePluginId()
        {
            return corePluginId;
        }

        /// <summary>
        /// Lists every discovered id, whether or not it is still in pluginOrder. The order follows
        /// the HashMap and is unspecified.
        /// </summary>
        public virtual string[] getAvailablePlugins()
        {
            return (string[])pluginDesc.keySet().toArray(new string[pluginDesc.size()]);
        }

        /// <summary>
        /// Returns a PluginLoadFailCause, the recorded exception, or null when the plugin had no
        /// recorded failure.
        /// </summary>
        public virtual object getPluginLoadError(string id)
        {
            return pluginLoadError.get(id);
        }

        /// <summary>
        /// Like getSingleInstance, except that a missing or empty list yields null instead of an
        /// exception. More than one instance still throws, and the message lists their classes and
        /// locations.
        /// </summary>
        public virtual object getOptionalInstance(java.lang.Class interfaceClass)
        {
            if (state != ServerPluginManagerState.INIT && state != ServerPluginManagerState.RESET)
                throw new java.lang.IllegalStateException(state.toString(), fatalError);
            java.util.List list = (java.util.List)extensionMap.get(interfaceClass);
            if (list != null)
            {
                if (list.size() == 1)
                {
                    cytanor.logging.LogManager.getConfigLogger().debug("get extension for: " + interfaceClass.getName());
                    return list.get(0);
                }
                if (list.size() > 1)
                    throw new java.lang.IllegalStateException("Instance count: " + list.size() + printExtensions(list));
            }
            cytanor.logging.LogManager.getConfigLogger().debug("get no extension for: " + interfaceClass.getName());
            return null;
        }

        public virtual java.util.Properties getStartProperties()
        {
            // Created empty on first access, so the method never returns null.
            if (startProperties == null)
                startProperties = new java.util.Properties();
            return startProperties;
        }

        /// <summary>
        /// Uses core as the core description and takes the core plugin id from it.
        /// </summary>
        public virtual void init(ServerPluginDescription core)
        {
            init(core, null);
        }

        /// <summary>
        /// Allowed in every state except INIT. Setting the same id again is accepted because
        /// Objects.equals compares the values. Any different value, including null, throws once an
        /// id is set.
        /// </summary>
        public virtual void setCorePluginId(string corePluginId)
        {
            if (state == ServerPluginManagerState.INIT)
                throw new java.lang.IllegalStateException("setCorePluginId is only allowed before INIT state");
            if (this.corePluginId != null && !java.util.Objects.equals(this.corePluginId, corePluginId))
                throw new java.lang.IllegalStateException("setCorePluginId is already set");
            this.corePluginId = corePluginId;
        }

        /// <summary>
        /// Stages an instance under its interface. Only INIT rejects it, so plugins may register
        /// during PRE_INIT, REGISTER and RESET. Help providers must go through registerHelps
        /// instead.
        /// </summary>
        public virtual void register(java.lang.Class interfaceClass, object instance)
        {
            if (state == ServerPluginManagerState.INIT)
                throw new java.lang.IllegalStateException(state.toString());
            if (interfaceClass == ikvm.@internal.ClassLiteral<cytanor.plugin.help.HelpProvider>.Value)
                throw new java.lang.IllegalArgumentException("Use registerHelp phase to register a HelpProvider");
            java.util.List list = (java.util.List)registerExtensionMap.get(interfaceClass);
            // The first instance for a type just creates its list and skips the name check,
            // because there is nothing yet to clash with.
            if (list == null)
            {
                list = new java.util.ArrayList();
                registerExtensionMap.put(interfaceClass, list);
            }
            else if (ikvm.@internal.ClassLiteral<NamedExtension>.Value.isAssignableFrom(interfaceClass))
            {
                string str = ((NamedExtension)instance).getExtensionName();
                if (list.stream().filter(new ExtensionNamePredicate(str)).findFirst().isPresent())
                    throw new java.lang.IllegalArgumentException("Cannot register duplicate name '" + str + "' for extension type " + interfaceClass);
            }
            list.add(instance);
            string name1 = interfaceClass.getName();
            string name2 = java.lang.Object.instancehelper_getClass(instance).getName();
            cytanor.logging.LogManager.getConfigLogger().debug("  - " + name1 + ": " + name2);
        }

        /// <summary>
        /// Stored as given. The next checkMissingPlugins uses it instead of the configured
        /// activation JSON and then clears it.
        /// </summary>
        public virtual void setActived(java.util.Map activated)
        {
            actived = activated;
        }

        /// <summary>
        /// A null filter disables the filter pass in checkMissingPlugins.
        /// </summary>
        public virtual void setPluginFilter(PluginFilter filter)
        {
            pluginFilter = filter;
        }

        /// <summary>
        /// Passes a null core, so init uses the description it builds from the bundled server
        /// plugin, while the given id becomes corePluginId.
        /// </summary>
        public virtual void init(string corePluginId)
        {
            init(null, corePluginId);
        }

        protected internal ServerPluginManager()
        {
            pluginDesc = new java.util.HashMap();
            // Before init, pluginOrder is a view of pluginDesc's keys, so both report the same
            // ids.
            pluginOrder = pluginDesc.keySet();
            pluginLoadError = new java.util.HashMap();
            extensionMap = new java.util.concurrent.ConcurrentHashMap();
            registerExtensionMap = new java.util.concurrent.ConcurrentHashMap();
            state = ServerPluginManagerState.PRE_INIT;
        }

        /// <summary>
        /// Removes plugins from pluginOrder in two passes: first by pluginFilter, then by
        /// activation. Removal goes through the iterator, which pluginOrder, a TreeSet after init,
        /// supports. Any exception in the activation pass is logged, and plugins not yet examined
        /// stay in the set.
        /// </summary>
        internal virtual void checkMissingPlugins()
        {
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            if (pluginFilter != null)
            {
                java.util.Iterator iterator = pluginOrder.iterator();
                while (iterator.hasNext())
                {
                    string str = (string)iterator.next();
                    if (!pluginFilter.accept((ServerPluginDescription)pluginDesc.get(str)))
                    {
                        iterator.remove();
                        configLogger.info("Plugin '" + str + "' can not be used due to being filtered.");
                        pluginLoadError.put(str, PluginLoadFailCause.FILTER);
                    }
                }
            }
            try
            {
                configLogger.info("Checking activated plugins");
                // An activation map given through setActived takes precedence and is consumed
                // here. Otherwise the JSON stored under the PLUGINS_ACTIVATED configuration key is
                // parsed.
                java.util.Map map = this.actived;
                if (map != null)
                {
                    this.actived = null;
                }
                else
                {
                    try
                    {
                        string json = cytanor.config.ConfigurationManager.getInstance().getCurrent().get(cytanor.config.ConfigKey.PLUGINS_ACTIVATED.getKey(), cytanor.config.ConfigKey.PLUGINS_ACTIVATED.getDefault());
                        map = (java.util.Map)new cytanor.lib.json.Json().fromJson(json, ikvm.@internal.ClassLiteral<java.util.Map>.Value);
                    }
                    catch (System.Exception ex)
                    {
                        // A Java RuntimeException while reading or parsing the configuration falls
                        // back to an empty map, so every plugin takes its default activation. Any
                        // other exception is rethrown to the outer handler.
                        java.lang.RuntimeException re = ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
                        if (re == null)
                            throw;
                        map = new java.util.HashMap();
                        cytanor.logging.LogManager.getConfigLogger().error(re);
                    }
                }
                java.util.Iterator iterator = this.pluginOrder.iterator();
                while (iterator.hasNext())
                {
                    string str = (string)iterator.next();
                    java.util.List flags = ((ServerPluginDescription)this.pluginDesc.get(str)).getFlags();
                    java.lang.Boolean active = (java.lang.Boolean)map.get(str);
                    // An explicit Boolean entry wins. Without an entry, a plugin is active if its
                    // flags contain "core" or do not contain "optional". For example, flags
                    // [optional] with no entry mean it is deactivated, flags [optional, core] mean
                    // it is active, and an entry of false deactivates even a core plugin.
                    if (!(active == null ? flags.contains("core") || !flags.contains("optional") : active.booleanValue()))
                    {
                        configLogger.info("Plugin '" + str + "' can not be used due to being deactivated.");
                        iterator.remove();
                        this.pluginLoadError.put(str, PluginLoadFailCause.DISABLED);
                    }
                }
                configLogger.info("Activated check finished");
            }
            catch (System.Exception ex)
            {
                configLogger.error(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
            }
        }

        /// <summary>
        /// Writes environment details to the log, and does nothing unless info logging is enabled.
        /// printSystemProperties puts "&lt;Unknown&gt;" in place of any property whose lookup
        /// throws.
        /// </summary>
        private void printSystemInformation(cytanor.logging.Logger systemLog)
        {
            if (!systemLog.isInfo())
                return;
            systemLog.info("Operating system name:               " + printSystemProperties("os.name") + " " + printSystemProperties("os.version") + " (" + printSystemProperties("os.arch") + ")");
            systemLog.info("OS patch:                            " + printSystemProperties("sun.os.patch.level"));
            systemLog.info("CPU:                                 " + printSystemProperties("sun.cpu.isalist"));
            systemLog.info("Java Runtime Environment vendor:     " + printSystemProperties("java.vendor"));
            systemLog.info("Java Runtime Environment version:    " + printSystemProperties("java.version"));
            systemLog.info("Java Virtual Machine name:           " + printSystemProperties("java.vm.name"));
            systemLog.info("Java Virtual Machine version:        " + printSystemProperties("java.vm.version"));
            systemLog.info("Java Virtual Machine info:           " + printSystemProperties("java.vm.info"));
            systemLog.info("Java class format version:           " + printSystemProperties("java.class.version"));
            // On .NET, the runtime version is read by reflection from the Version getter of the
            // Environment class. A Java exception there is logged and the remaining lines are
            // still written.
            if (cytanor.lib.util.DotNetUtils.isDotNet())
            {
                try
                {
                    java.lang.Class forName = java.lang.Class.forName("cli.System.Environment", callerID());
                    java.lang.reflect.Method method = forName.getMethod("get_Version", new java.lang.Class[0], callerID());
                    object invoke = method.invoke(null, new object[0], callerID());
                    systemLog.info(".NET runtime version:                " + invoke);
                }
                catch (System.Exception ex)
                {
                    java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (e == null)
                        throw;
                    systemLog.error(e);
                }
            }
            systemLog.info("Java class path:                     " + printSystemProperties("java.class.path"));
            systemLog.info("Java library path:                   " + printSystemProperties("java.library.path"));
            systemLog.info("Java default temp dir:               " + printSystemProperties("java.io.tmpdir"));
            systemLog.info("Java extension directory:            " + printSystemProperties("java.ext.dirs"));
            // Converts bytes to megabytes by integer division. For example, 2147483648 bytes gives
            // 2048 MB.
            long num = java.lang.Runtime.getRuntime().maxMemory() / 1024L / 1024L;
            systemLog.info("Maximum memory:                      " + num + " MB");
            systemLog.info("File encoding:                       " + printSystemProperties("file.encoding"));
            systemLog.info("AWT headless property:               " + printSystemProperties("java.awt.headless"));
            systemLog.info("User's account name:                 " + printSystemProperties("user.name"));
            systemLog.info("User's region:                       " + printSystemProperties("user.region"));
            systemLog.info("User's timezone:                     " + printSystemProperties("user.timezone"));
            systemLog.info("Default locale:                      " + java.util.Locale.getDefault().toString());
            systemLog.info("User's home directory:               " + printSystemProperties("user.home"));
            systemLog.info("User's current working directory:    " + printSystemProperties("user.dir"));
            systemLog.info("Current time:                        " + java.util.Calendar.getInstance().getTime());
            cytanor.config.Configuration current = cytanor.config.ConfigurationManager.getInstance().getCurrent();
            string scopeName = cytanor.config.ConfigurationManager.getScopeName(current.getScope());
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder("Current configuration (scope/name):  ");
            stringBuilder.append(scopeName);
            stringBuilder.append('/');
            stringBuilder.append(current.getName());
            // Only the "user" scope, compared without regard to case, appends the account name to
            // the configuration line.
            if (java.lang.String.instancehelper_equalsIgnoreCase(scopeName, "user"))
            {
                stringBuilder.append(" (User: ");
                stringBuilder.append(printSystemProperties("user.name"));
                stringBuilder.append(" )");
            }
            systemLog.info(stringBuilder.toString());
            // The full property listing of the current configuration is written only at debug
            // level.
            if (!systemLog.isDebug())
                return;
            systemLog.debug(cytanor.lib.util.StringFunctions.listProperties(current.getProperties(), "global config"));
        }

        /// <summary>
        /// Only the state check and transition run under the lock; the loading work runs outside
        /// it. A second caller during REGISTER returns immediately, a caller in RESET gets
        /// restartPlugins, and a caller in INIT gets an exception. PRE_INIT moves to REGISTER and
        /// continues.
        /// </summary>
        private void init(ServerPluginDescription core, string corePluginId)
        {
            lock (this)
            {
                if (state == ServerPluginManagerState.REGISTER)
                    return;
                if (state == ServerPluginManagerState.RESET)
                {
                    this.restartPlugins();
                    return;
                }
                if (state == ServerPluginManagerState.INIT)
                    throw new java.lang.IllegalStateException(state.toString());
                if (state == ServerPluginManagerState.PRE_INIT)
                    state = ServerPluginManagerState.REGISTER;
            }
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            ServerPluginDescription pluginDescription;
            try
            {
                // The bundled plugin's description is built with this class's class loader. A
                // failure here is passed to ErrorCode.throwAny.
                pluginDescription = ServerPluginDescription.create(new FenneroServerPlugin(), java.lang.Object.instancehelper_getClass(this).getClassLoader(callerID()));
            }
            catch (System.Exception ex)
            {
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                    throw;
                cytanor.error.ErrorCode.throwAny(e);
                pluginDescription = null;
            }
            // When no core description is given, the bundled plugin acts as core.
            if (core == null)
                core = pluginDescription;
            // An explicit id takes precedence over the core description's id. It has to be set
            // before getPluginDirs, which adds the persistence plugin folder only when
            // corePluginId is non-null.
            this.corePluginId = corePluginId != null ? corePluginId : core.getId();
            java.util.List pluginDirs = this.getPluginDirs();
            // The returned configuration manager is discarded here. printSystemInformation then
            // reads the current configuration through it.
            cytanor.config.ConfigurationManager.getInstance();
            this.printSystemInformation(configLogger);
            configLogger.info("Starting initialization of plugins with core version " + pluginDescription.getVersionString());
            cytanor.logging.SystemEventLog.ServerStarted.log(new object[0]);
            // Directories are merged with putAll in getPluginDirs order, so a plugin in a later
            // directory replaces one with the same id from an earlier directory. The core and
            // bundled descriptions are put last and override any archive with the same id.
            this.pluginDesc = new java.util.HashMap();
            java.util.Iterator iterator1 = pluginDirs.iterator();
            while (iterator1.hasNext())
            {
                cytanor.plugin.fs.ResourceFile resourceFile = (cytanor.plugin.fs.ResourceFile)iterator1.next();
                this.pluginDesc.putAll(this.loadDirectory(resourceFile));
            }
            this.pluginDesc.put(core.getId(), core);
            this.pluginDesc.put(pluginDescription.getId(), pluginDescription);
            // From here on, pluginOrder is a sorted copy. Dropping an id removes it from the
            // usable set while its description stays available in pluginDesc.
            this.pluginOrder = new java.util.TreeSet(this.pluginDesc.keySet());
            // The order matters. Pre-init references are only warned about. Then filtering and
            // activation, then transitive dependency removal, then class-loader wiring, which
            // needs the final set. Optional cycle logging follows, and class loading runs last.
            this.checkInitOrder();
            this.checkMissingPlugins();
            this.checkConstraints();
            this.checkDependencies();
            if (DEBUG)
                this.removeCircularDependencies();
            this.loadPlugins();
            // Merges anything registered before init started, then installs help providers, before
            // each plugin gets its own registration turn.
            this.registerExtensions();
            this.registerHelps();
            // Each plugin, in id order, stages its extensions and has them merged right away. If
            // registerExtension throws, the merge is skipped, the plugin leaves pluginOrder, and
            // the exception is recorded.
            java.util.Iterator iterator2 = this.pluginOrder.iterator();
            while (iterator2.hasNext())
            {
                string id = (string)iterator2.next();
                ServerPluginDescription pluginDescription1 = (ServerPluginDescription)this.pluginDesc.get(id);
                configLogger.info("Registering extensions of '" + pluginDescription1.getId() + "' (" + pluginDescription1.getVersion() + ")");
                try
                {
                    pluginDescription1.getServerPlugin().registerExtension(this);
                    this.registerExtensions();
                }
                catch (System.Exception ex)
                {
                    System.Exception ex1 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    checkPluginFault(pluginDescription1, ex1);
                    this.pluginLoadError.put(id, ex1);
                    iterator2.remove();
                }
                // Clearing after every plugin discards whatever a failing plugin staged before it
                // threw, so partial registrations never reach extensionMap.
                this.registerExtensionMap.clear();
            }
            // INIT is set before listeners fire and before plugin init runs, so lookups work
            // inside plugin init methods. From now on register throws.
            this.state = ServerPluginManagerState.INIT;
            this.fireServerPluginManagerListeners(null, false);
            DynamicExtensionManager.getInstance().notifyAllListeners();
            // Snapshot of the surviving plugins. initPlugins removes entries as it goes, which
            // makes each plugin initialize at most once.
            java.util.HashMap hashMap = new java.util.HashMap();
            java.util.Iterator iterator3 = this.pluginOrder.iterator();
            while (iterator3.hasNext())
            {
                string id = (string)iterator3.next();
                ServerPluginDescription pluginDescription1 = (ServerPluginDescription)this.pluginDesc.get(id);
                hashMap.put(id, pluginDescription1);
            }
            this.initPlugins(new java.util.ArrayList(this.pluginOrder), hashMap);
            this.fireServerPluginManagerListeners(null, true);
            cytanor.plugin.veto.VetoManager.getInstance();
            string str3;
            // The count covers every discovered plugin, not only the ones still usable. A single
            // entry gives "1 plugin available.".
            if (this.pluginDesc.size() != 1)
                str3 = this.pluginDesc.size() + " plugins available.";
            else
                str3 = "1 plugin available.";
            cytanor.logging.LogManager.getConfigLogger().info("Finished initialization of plugins. " + str3);
        }

        /// <summary>
        /// Logs the failure at fatal level, including the plugin's archive path, or an empty path
        /// when it has no location, and then sleeps 100 ms. An interrupt during the sleep is
        /// ignored.
        /// </summary>
        private static void checkPluginFault(ServerPluginDescription spd, System.Exception t)
        {
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            configLogger.fatal("Plugin '" + spd.getId() + "' (" + spd.getVersion() + ") failed with " + java.lang.Throwable.instancehelper_toString(t) + ".Please remove file " + (spd.getLocation() == null ? "" : spd.getLocation().getAbsolutePath()) + ".");
            configLogger.fatal(t);
            try
            {
                java.lang.Thread.sleep(100L);
            }
            catch (java.lang.InterruptedException)
            {
            }
        }

        /// <summary>
        /// For each dependency id, adds every non-blank package the dependency declares to spd,
        /// paired with the dependency's class loader. A missing required dependency is only warned
        /// about, and a missing optional one is silent. Lookups go through pluginDesc rather than
        /// pluginOrder.
        /// </summary>
        private void registerDependencies(ServerPluginDescription spd, java.util.List l, bool optional)
        {
            java.util.Iterator iterator = l.iterator();
            while (iterator.hasNext())
            {
                string id1 = (string)iterator.next();
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id1);
                if (pluginDescription == null)
                {
                    if (!optional)
                        cytanor.logging.LogManager.getConfigLogger().warn("Plugin '" + spd.getId() + "' required dependency is missing: " + id1);
                }
                else
                {
                    string[] packages = pluginDescription.getPackages();
                    if (packages == null || packages.Length == 0)
                    {
                        cytanor.logging.LogManager.getConfigLogger().warn("Plugin '" + spd.getId() + "' depends on '" + id1 + "' which provides no packages");
                    }
                    else
                    {
                        foreach (string str in packages)
                        {
                            if (java.lang.String.instancehelper_trim(str).Length > 0)
                                spd.addDependency(str, pluginDescription.getClassLoader());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Proves that f is writable by creating and deleting a temp file in it. The file's parent
        /// becomes the cache directory and is cleaned of old jars. An IOException, or a missing
        /// parent, is logged and yields null so the caller can try the next candidate.
        /// </summary>
        private static java.io.File getTempDirFile(java.io.File f)
        {
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            try
            {
                f.mkdirs();
                java.io.File file = java.io.File.createTempFile("inetjarcache", ".txt", f);
                java.io.File parentFile = file.getParentFile();
                file.delete();
                if (parentFile != null)
                {
                    configLogger.info("Using temp directory for extracting jar cache: " + parentFile.getAbsolutePath());
                    cleanTempDir(parentFile, true);
                    return parentFile;
                }
                configLogger.fatal("Temp directory for extracting jar cache not found.");
            }
            catch (java.io.IOException ex)
            {
                configLogger.fatal("There are no write permissions to the directory: " + f);
                configLogger.fatal(ex);
            }
            return null;
        }

        /// <summary>
        /// Deletes cached .jar files that no other holder has locked. With all true, files modified
        /// within the last 604800000 ms, which is 7 days, are kept. For example, a jar 3 days old
        /// is skipped and one 10 days old is deleted if it can be locked.
        /// </summary>
        private static void cleanTempDir(java.io.File tempDir, bool all)
        {
            if (tempDir == null || !tempDir.canRead())
                return;
            java.io.File[] files = tempDir.listFiles(new JarFileFilter());
            long num1 = java.lang.System.currentTimeMillis() - 604800000L;
            if (files != null && files.Length > 0)
            {
                cytanor.logging.LogManager.getConfigLogger().info("Clearing old jar cache.");
                foreach (java.io.File file1 in files)
                {
                    try
                    {
                        if (all && file1.lastModified() >= num1)
                            continue;
                        // Each file is opened read-write only to test the lock. tryLock returns
                        // null, or throws OverlappingFileLockException, when the file is already
                        // locked. The channel is closed, which releases any lock, before the
                        // delete.
                        java.nio.channels.FileChannel channel = new java.io.RandomAccessFile(file1, "rw").getChannel();
                        java.nio.channels.FileLock fileLock = null;
                        try
                        {
                            fileLock = channel.tryLock();
                        }
                        catch (java.nio.channels.OverlappingFileLockException)
                        {
                        }
                        channel.close();
                        if (fileLock != null)
                            file1.delete();
                    }
                    catch (System.Exception ex)
                    {
                        // Java exceptions for one file are swallowed so the remaining files are
                        // still processed. Any other exception is rethrown.
                        if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                            throw;
                    }
                }
            }
        }

        /// <summary>
        /// Requires INIT or RESET. It returns a new list, empty when nothing is registered, so
        /// callers can change it without affecting extensionMap.
        /// </summary>
        internal virtual java.util.List getRegisterExtensions(java.lang.Class c)
        {
            if (state != ServerPluginManagerState.INIT && state != ServerPluginManagerState.RESET)
                throw new java.lang.IllegalStateException(state.toString(), fatalError);
            java.util.ArrayList arrayList = new java.util.ArrayList();
            java.util.List list = (java.util.List)extensionMap.get(c);
            if (list != null)
                arrayList.addAll(list);
            cytanor.logging.LogManager.getConfigLogger().debug("get extensions for: " + c.getName() + " (" + arrayList.size() + ')');
            return arrayList;
        }

        /// <summary>
        /// Returns the property's value, which may be null for an unset key, or "&lt;Unknown&gt;"
        /// when the lookup throws, for example on a security check.
        /// </summary>
        private static string printSystemProperties(string str)
        {
            try
            {
                return java.lang.System.getProperty(str);
            }
            catch (System.Exception)
            {
            }
            return "<Unknown>";
        }

        /// <summary>
        /// Casts the candidate to NamedExtension and compares names with String.equals. A
        /// non-NamedExtension object throws ClassCastException.
        /// </summary>
        private static bool isSameExtensionName(string name, object extension)
        {
            return java.lang.String.instancehelper_equals(name, ((NamedExtension)extension).getExtensionName());
        }

        /// <summary>
        /// Goes through get, so the DEBUG dynamic-extension check and the INIT or RESET requirement
        /// both apply.
        /// </summary>
        public virtual NamedExtension getSingleInstanceByName(java.lang.Class interfaceClass, string instanceKey, bool useDefault)
        {
            return getInstanceByName(this.get(interfaceClass), interfaceClass, instanceKey, useDefault);
        }

        /// <summary>
        /// Notifies every ServerPluginManagerListener already merged into extensionMap. A null id
        /// with finish false calls initStarted, a null id with finish true calls initFinished, and
        /// a non-null id calls pluginInitialized. A listener's exception is logged and the
        /// remaining listeners still run.
        /// </summary>
        private void fireServerPluginManagerListeners(string id, bool finish)
        {
            java.util.List list = (java.util.List)this.extensionMap.get(ikvm.@internal.ClassLiteral<ServerPluginManagerListener>.Value);
            if (list == null)
                return;
            PluginEvent pluginEvent = new PluginEvent(id);
            java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                ServerPluginManagerListener pluginManagerListener = (ServerPluginManagerListener)iterator.next();
                try
                {
                    if (id == null)
                    {
                        if (finish)
                            pluginManagerListener.initFinished();
                        else
                            pluginManagerListener.initStarted();
                    }
                    else
                        pluginManagerListener.pluginInitialized(pluginEvent);
                }
                catch (System.Exception ex)
                {
                    System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    cytanor.logging.LogManager.getConfigLogger().error("Error in ServerPluginManagerListener:");
                    cytanor.logging.LogManager.getConfigLogger().error(e);
                }
            }
        }

        /// <summary>
        /// Builds one tab-indented line per instance, with its class and its code source location
        /// when one exists. The StringBuilder is returned as an object and joined into error
        /// messages.
        /// </summary>
        private static object printExtensions(java.util.List l)
        {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            if (l != null)
            {
                java.util.Iterator iterator = l.iterator();
                while (iterator.hasNext())
                {
                    object obj = iterator.next();
                    stringBuilder.append("\n\t");
                    stringBuilder.append(java.lang.Object.instancehelper_getClass(obj));
                    java.security.CodeSource codeSource = java.lang.Object.instancehelper_getClass(obj).getProtectionDomain().getCodeSource();
                    if (codeSource != null)
                    {
                        stringBuilder.append(" -> ");
                        stringBuilder.append(codeSource.getLocation());
                    }
                }
            }
            return stringBuilder;
        }

        /// <summary>
        /// Returns the first instance whose name equals str, in list order. Otherwise, with
        /// useDefault it returns the first element: for example, list [a, b] and name "c" give a.
        /// Without useDefault, or with an empty list, it throws.
        /// </summary>
        internal static NamedExtension getInstanceByName(java.util.List l, java.lang.Class c, string str, bool useDefault)
        {
            java.util.Iterator iterator = l.iterator();
            while (iterator.hasNext())
            {
                NamedExtension namedExtension = (NamedExtension)iterator.next();
                if (java.lang.String.instancehelper_equals(namedExtension.getExtensionName(), str))
                    return namedExtension;
            }
            if (!useDefault)
                throw new java.lang.IllegalStateException("No extension with name '" + str + "' found for type '" + c + "'");
            if (l.size() > 0)
            {
                NamedExtension namedExtension = (NamedExtension)l.get(0);
                if (cytanor.logging.LogManager.getConfigLogger().isDebug())
                    cytanor.logging.LogManager.getConfigLogger().debug("No extension with name '" + str + "' found for type '" + c + "', returning default instance with name '" + namedExtension.getExtensionName() + "'");
                return namedExtension;
            }
            throw new java.lang.IllegalStateException("There is no extension registered for type '" + c + "'");
        }

        /// <summary>
        /// Depth-first walk over required and optional dependency ids that only logs cycles. An id
        /// already on the stack closes a cycle, logged from its first occurrence with 4 more spaces
        /// per step. For A → B → A this gives "A --&gt; ", "    B --&gt; " and "        A --&gt; ".
        /// visited ensures a cycle starting at an id is logged once.
        /// </summary>
        private void circularDependencyLogging(java.util.List stack, string id, java.util.Set visited)
        {
            int index = stack.indexOf(id);
            stack.add(id);
            if (index >= 0)
            {
                if (!visited.contains(id))
                {
                    visited.add(id);
                    cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
                    configLogger.debug("Circular Dependency found");
                    for (int i = index; i < stack.size(); ++i)
                    {
                        char[] chArray = new char[(i - index) * 4];
                        java.util.Arrays.fill(chArray, ' ');
                        string spaces = new string(chArray);
                        configLogger.debug(spaces + (string)stack.get(i) + " --> ");
                    }
                }
            }
            else
            {
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                if (pluginDescription != null)
                {
                    java.util.Iterator iterator = pluginDescription.getDependencyIds().iterator();
                    while (iterator.hasNext())
                    {
                        string id1 = (string)iterator.next();
                        this.circularDependencyLogging(stack, id1, visited);
                    }
                    java.util.Iterator iterator1 = pluginDescription.getOptionalDependencyIds().iterator();
                    while (iterator1.hasNext())
                    {
                        string spDesc = (string)iterator1.next();
                        this.circularDependencyLogging(stack, spDesc, visited);
                    }
                }
            }
            // Pops the id pushed at entry so the stack matches the current path again when the
            // recursion returns.
            stack.remove(stack.size() - 1);
        }

        /// <summary>
        /// Initializes plugins in list order, but each plugin's pre-init ids go first through
        /// recursion. Removing an id from m before recursing makes it run once and stops pre-init
        /// cycles. Ids absent from m are skipped, whether they were already done, dropped or
        /// unknown. For example, with [a, b] and a requiring b first, b runs, then a, and b is
        /// skipped later.
        /// </summary>
        private void initPlugins(java.util.List l, java.util.Map m)
        {
            if (l.size() == 0)
                return;
            java.util.Iterator iterator = l.iterator();
            while (iterator.hasNext())
            {
                string str1 = (string)iterator.next();
                ServerPluginDescription serverPluginDescription = (ServerPluginDescription)m.remove(str1);
                if (serverPluginDescription != null)
                {
                    this.initPlugins(serverPluginDescription.getPreInitIds(), m);
                    cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
                    try
                    {
                        configLogger.info("Initializing '" + str1 + "'");
                        serverPluginDescription.getServerPlugin().init(this);
                        this.fireServerPluginManagerListeners(str1, true);
                    }
                    catch (System.Exception ex)
                    {
                        // A failed init is logged and recorded, and the plugin stays in
                        // pluginOrder. Only a java.lang.Error is stored in fatalError and
                        // rethrown, which stops the remaining plugins from initializing.
                        System.Exception ex1 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                        configLogger.fatal("Init of plugin '" + serverPluginDescription.getId() + "' failed!");
                        configLogger.fatal(ex1);
                        this.pluginLoadError.put(serverPluginDescription.getId(), ex1);
                        if (ex1 is java.lang.Error)
                        {
                            this.fatalError = ex1;
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats passes until nothing changes, so removals cascade. For example, if A needs Z and
        /// Z needs a missing Y, the first pass keeps A, because Z is still present, and drops Z.
        /// The second pass drops A, and the third changes nothing.
        /// </summary>
        internal virtual void checkConstraints()
        {
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            configLogger.info("Checking plugin dependencies");
            bool changed;
            do
            {
                changed = false;
                java.util.Iterator iterator = this.pluginOrder.iterator();
                while (iterator.hasNext())
                {
                    string str1 = (string)iterator.next();
                    ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(str1);
                    java.util.List dependencyIds = pluginDescription.getDependencyIds();
                    java.util.Iterator iterator1 = dependencyIds.iterator();
                    while (iterator1.hasNext())
                    {
                        string id = (string)iterator1.next();
                        if (!this.pluginOrder.contains(id))
                        {
                            configLogger.debug("Plugin '" + pluginDescription.getId() + "' can not be used due to missing dependency: '" + id + "'!");
                            // Stops at the first missing dependency, so each removed plugin gets
                            // one DEPENDENCY entry.
                            iterator.remove();
                            changed = true;
                            this.pluginLoadError.put(str1, PluginLoadFailCause.DEPENDENCY);
                            break;
                        }
                    }
                }
            }
            while (changed);
            configLogger.info("Dependencies check finished");
        }

        /// <summary>
        /// Wires class-loader package dependencies for every plugin in the load set. In help-center
        /// mode that set is every discovered plugin.
        /// </summary>
        internal virtual void checkDependencies()
        {
            java.util.Iterator iterator = this.getLoadOrderPluginIds().iterator();
            while (iterator.hasNext())
            {
                string id = (string)iterator.next();
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                this.registerDependencies(pluginDescription, pluginDescription.getDependencyIds(), false);
                this.registerDependencies(pluginDescription, pluginDescription.getOptionalDependencyIds(), true);
            }
        }

        /// <summary>
        /// Loads each plugin's classes. A failed plugin leaves pluginOrder: through the iterator
        /// when the loop runs over pluginOrder itself, or by a direct remove in help-center mode,
        /// where the loop runs over pluginDesc's keys.
        /// </summary>
        internal virtual void loadPlugins()
        {
            bool failed = false;
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            java.util.Set pluginIdsToLoad = this.getLoadOrderPluginIds();
            java.util.Iterator iterator = pluginIdsToLoad.iterator();
            while (iterator.hasNext())
            {
                string str1 = (string)iterator.next();
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(str1);
                configLogger.info("Load plugin '" + pluginDescription.getId() + "' (" + pluginDescription.getVersion() + ")");
                try
                {
                    pluginDescription.loadServerPlugin();
                }
                catch (System.Exception ex)
                {
                    System.Exception exception = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    configLogger.info("Plugin '" + pluginDescription.getId() + "' (" + pluginDescription.getVersion() + ") loading failed.");
                    configLogger.error(exception);
                    if (pluginIdsToLoad == this.pluginOrder)
                        iterator.remove();
                    else
                        this.pluginOrder.remove(str1);
                    failed = true;
                    this.pluginLoadError.put(str1, exception);
                }
            }
            // Any failure reruns checkConstraints so plugins that require the failed ones are
            // dropped as well.
            if (failed)
                this.checkConstraints();
        }

        /// <summary>
        /// Called by init in RESET state. It moves back to INIT before restarting each usable
        /// plugin. Ordinary exceptions are logged and the loop goes on. A java.lang.Error puts the
        /// state back to RESET and is rethrown, so a later init tries the restart again.
        /// </summary>
        private void restartPlugins()
        {
            cytanor.logging.SystemEventLog.ServerRestarted.log(new object[0]);
            this.state = ServerPluginManagerState.INIT;
            if (this.pluginOrder != null)
            {
                cytanor.logging.LogManager.getConfigLogger().info("Restart plugins");
                java.util.Iterator iterator = this.pluginOrder.iterator();
                while (iterator.hasNext())
                {
                    string id = (string)iterator.next();
                    try
                    {
                        ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                        pluginDescription.getServerPlugin().restart();
                    }
                    catch (System.Exception ex)
                    {
                        System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                        cytanor.logging.LogManager.getConfigLogger().error(e);
                        if (e is java.lang.Error)
                        {
                            this.state = ServerPluginManagerState.RESET;
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves staged lists into extensionMap. A new type takes the staged list object itself,
        /// and an existing type gets the staged instances appended.
        /// </summary>
        private void registerExtensions()
        {
            java.util.Iterator iterator = this.registerExtensionMap.entrySet().iterator();
            while (iterator.hasNext())
            {
                java.util.Map.Entry mapEntry = (java.util.Map.Entry)iterator.next();
                java.util.List list = (java.util.List)this.extensionMap.get(mapEntry.getKey());
                if (list == null)
                    this.extensionMap.put(mapEntry.getKey(), mapEntry.getValue());
                else
                    list.addAll((java.util.Collection)mapEntry.getValue());
            }
            // Staging must be emptied because the moved lists are now owned by extensionMap.
            // Otherwise the next register would append to a list that lookups already see.
            this.registerExtensionMap.clear();
        }

        /// <summary>
        /// Not cached: the override, when set, is returned; otherwise a "plugins" child of the base
        /// directory is created on each call.
        /// </summary>
        public virtual cytanor.plugin.fs.ResourceFile getPluginDir()
        {
            cytanor.plugin.fs.ResourceFile resourceFile = this.directory;
            if (resourceFile == null)
                resourceFile = cytanor.classloader.BaseLocator.getBaseDirectory().createChild("plugins");
            return resourceFile;
        }

        /// <summary>
        /// The main plugin directory always comes first. The persistence folder's "plugins"
        /// directory is added second only when corePluginId is set and persistence is file based.
        /// Order matters because init lets later directories override, and getTranslationsDir uses
        /// the last one.
        /// </summary>
        public virtual java.util.List getPluginDirs()
        {
            java.util.ArrayList arrayList = new java.util.ArrayList();
            cytanor.persistence.Persistence persistence = this.corePluginId == null ? null : cytanor.persistence.Persistence.getInstance();
            arrayList.add(this.getPluginDir());
            if (persistence is cytanor.persistence.file.FilePersistence)
                arrayList.add(new cytanor.plugin.fs.FileResourceFile(((cytanor.persistence.file.FilePersistence)cytanor.persistence.Persistence.getInstance()).getPersistenceFolder().resolve("plugins").toFile()));
            return arrayList;
        }

        /// <summary>
        /// The first choice is a per-user directory under the system temp directory: with user.name
        /// "svc" under /tmp this is /tmp/cytanor.plugin-svc. If that lookup throws a
        /// SecurityException, or the directory cannot be created, the fallbacks are the temp
        /// directory itself, a folder under the user's home, and a folder under the working
        /// directory. If all fail, the log spooler stops and the process exits with status 2.
        /// </summary>
        protected internal virtual java.io.File getTempDir()
        {
            java.io.File tempDirFile = null;
            try
            {
                string property1 = java.lang.System.getProperty("java.io.tmpdir");
                string property2 = java.lang.System.getProperty("user.name");
                tempDirFile = new java.io.File(new java.io.File(property1), "cytanor.plugin-" + property2);
            }
            catch (java.lang.SecurityException)
            {
            }
            if (tempDirFile != null && !tempDirFile.exists() && !tempDirFile.mkdir())
                tempDirFile = null;
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            if (tempDirFile != null)
            {
                configLogger.info("Using temp directory for extracting jar cache: " + tempDirFile.getAbsolutePath());
                // An existing or newly created per-user directory is cleaned of old cached jars
                // before use.
                cleanTempDir(tempDirFile, true);
            }
            else
            {
                tempDirFile = getTempDirFile(new java.io.File(java.lang.System.getProperty("java.io.tmpdir")));
                if (tempDirFile == null)
                {
                    tempDirFile = getTempDirFile(new java.io.File(new java.io.File(java.lang.System.getProperty("user.home")), "cytanor.plugin"));
                }
                if (tempDirFile == null)
                {
                    tempDirFile = getTempDirFile(new java.io.File(new java.io.File("."), "cytanor.plugin"));
                }
                if (tempDirFile == null)
                {
                    configLogger.fatal("No temp directory for extracting jar cache was found.");
                    cytanor.logging.LogManager.stopSpooler();
                    java.lang.System.exit(2);
                }
            }
            return tempDirFile;
        }

        /// <summary>
        /// Only warns about pre-init ids that match no discovered plugin, checked against
        /// pluginDesc rather than pluginOrder. Nothing is removed.
        /// </summary>
        private void checkInitOrder()
        {
            if (this.pluginDesc != null)
            {
                cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
                configLogger.info("Checking init constraints plugins");
                java.util.Iterator iterator = this.pluginDesc.values().iterator();
                while (iterator.hasNext())
                {
                    ServerPluginDescription pluginDescription = (ServerPluginDescription)iterator.next();
                    java.util.Iterator iterator1 = pluginDescription.getPreInitIds().iterator();
                    while (iterator1.hasNext())
                    {
                        string id = (string)iterator1.next();
                        if (!this.pluginDesc.containsKey(id))
                            configLogger.warn("Plugin requires to init '" + id + "' first, but the referenced plugin is not registered.");
                    }
                }
                configLogger.info("Checking init constraints finished");
            }
        }

        /// <summary>
        /// In help-center mode, returns the live key view of pluginDesc, which covers every
        /// discovered plugin. Otherwise it returns pluginOrder.
        /// </summary>
        private java.util.Set getLoadOrderPluginIds()
        {
            return !cytanor.config.ConfigurationManager.isHelpCenterMode() ? this.pluginOrder : this.pluginDesc.keySet();
        }

        /// <summary>
        /// Starts a fresh path stack from each plugin in the load set and shares one visited set.
        /// It only logs cycles; pluginOrder and pluginDesc are left unchanged.
        /// </summary>
        private void removeCircularDependencies()
        {
            java.util.HashSet hashSet = new java.util.HashSet();
            java.util.Iterator iterator = this.getLoadOrderPluginIds().iterator();
            while (iterator.hasNext())
            {
                string inId = (string)iterator.next();
                java.util.ArrayList arrayList = new java.util.ArrayList();
                this.circularDependencyLogging(arrayList, inId, hashSet);
            }
        }

        /// <summary>
        /// Runs only when a plugin with id "help" is usable. The container starts from any
        /// HelpProvider list already in extensionMap, which may be absent. Every loaded plugin then
        /// adds its help, and the container's providers replace that extensionMap entry.
        /// </summary>
        private void registerHelps()
        {
            if (!this.isPluginLoaded("help"))
                return;
            cytanor.logging.LogManager.getConfigLogger().info("Registering help of plugins");
            java.util.Set loadOrderPluginIds = this.getLoadOrderPluginIds();
            HelpProviderContainer helpProviderContainer = new HelpProviderContainer(loadOrderPluginIds, (java.util.List)this.extensionMap.get(ikvm.@internal.ClassLiteral<cytanor.plugin.help.HelpProvider>.Value));
            java.util.Iterator iterator = loadOrderPluginIds.iterator();
            while (iterator.hasNext())
            {
                string id = (string)iterator.next();
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                ServerPlugin serverPlugin = pluginDescription.getServerPlugin();
                if (serverPlugin != null)
                    serverPlugin.registerHelp(helpProviderContainer);
            }
            cytanor.logging.Logger logger = cytanor.logging.LogManager.getLogger("Help");
            if (logger.isDebug())
            {
                // Sorts a copy by ascending priority, only for the debug listing; the installed
                // list keeps its own order.
                java.util.ArrayList arrayList = new java.util.ArrayList(helpProviderContainer.getHelpProviders());
                arrayList.sort(java.util.Comparator.comparingInt(new HelpProviderPriority()));
                java.util.Iterator iterator1 = arrayList.iterator();
                while (iterator1.hasNext())
                {
                    cytanor.plugin.help.HelpProvider helpProvider = (cytanor.plugin.help.HelpProvider)iterator1.next();
                    cytanor.logging.LogManager.getLogger("Help").debug("helpProvider = " + helpProvider.getHelpSet() + "\tPrio => " + helpProvider.getPriority());
                }
            }
            this.extensionMap.put(ikvm.@internal.ClassLiteral<cytanor.plugin.help.HelpProvider>.Value, helpProviderContainer.getHelpProviders());
        }

        /// <summary>
        /// A missing or non-directory path yields an empty map, logged only at debug level, so init
        /// simply finds no plugins there.
        /// </summary>
        protected internal virtual java.util.Map loadDirectory(cytanor.plugin.fs.ResourceFile pluginsDir)
        {
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            configLogger.info("Searching for plugins in folder '" + pluginsDir.getPath() + "'");
            if (!pluginsDir.isDirectory())
            {
                configLogger.debug("plugin directory not found! " + pluginsDir.getAbsolutePath());
                return new java.util.HashMap();
            }
            cytanor.plugin.fs.ResourceFile[] files = pluginsDir.listFiles();
            return readPluginsFromDirectory(files);
        }

        /// <summary>
        /// Only .zip archives, matched without regard to case, that contain a plugin.properties
        /// entry become descriptions. getTempDir runs first and can end the process. Sorting by
        /// name without regard to case fixes the order in which duplicates are compared.
        /// </summary>
        protected internal virtual java.util.Map readPluginsFromDirectory(cytanor.plugin.fs.ResourceFile[] archives)
        {
            java.util.HashMap hashMap = new java.util.HashMap();
            java.io.File tempDir = this.getTempDir();
            java.util.Arrays.sort(archives, new PluginFileComparator());
            foreach (cytanor.plugin.fs.ResourceFile resourceFile in archives)
            {
                if (java.lang.String.instancehelper_endsWith(java.lang.String.instancehelper_toLowerCase(resourceFile.getName()), ".zip"))
                {
                    cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
                    try
                    {
                        cytanor.plugin.fs.ArchiveFile archive = resourceFile.createArchiveFile();
                        java.util.zip.ZipEntry entry = archive.getEntry("plugin.properties");
                        if (entry != null)
                        {
                            configLogger.info("Found plugin file: " + archive.getName());
                            java.util.Properties props = new java.util.Properties();
                            try
                            {
                                props.load(archive.getInputStream(entry));
                                ServerPluginDescription pluginDescription = new ServerPluginDescription(props, resourceFile, tempDir);
                                // For a duplicate id the higher version is kept. On a tie, the
                                // archive that sorts later replaces the earlier one. For example,
                                // a.zip with version 3 and b.zip with version 2 keep a.zip's
                                // description.
                                ServerPluginDescription serverPluginDescription = (ServerPluginDescription)hashMap.put(pluginDescription.getId(), pluginDescription);
                                if (serverPluginDescription != null)
                                {
                                    configLogger.error("Duplicate plugin ID: " + pluginDescription.getId() + " [" + serverPluginDescription.getVersion() + "," + pluginDescription.getVersion() + "]");
                                    java.lang.ClassLoader classLoader1 = serverPluginDescription.getClassLoader();
                                    java.lang.ClassLoader classLoader2 = pluginDescription.getClassLoader();
                                    if (classLoader1 is java.net.URLClassLoader && classLoader2 is java.net.URLClassLoader)
                                    {
                                        configLogger.error("\t" + ((java.net.URLClassLoader)classLoader1).getURLs()[0]);
                                        configLogger.error("\t" + ((java.net.URLClassLoader)classLoader2).getURLs()[0]);
                                    }
                                    if (serverPluginDescription.getVersion() > pluginDescription.getVersion())
                                        hashMap.put(pluginDescription.getId(), serverPluginDescription);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // A broken properties file or a failed description is logged, and
                                // the scan continues with the next archive, which is still closed
                                // below.
                                configLogger.error(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
                            }
                        }
                        archive.close();
                    }
                    catch (java.io.IOException ex)
                    {
                        configLogger.error(ex);
                    }
                }
            }
            return hashMap;
        }

        /// <summary>
        /// Rejected in INIT. Once a directory is set, a later non-null value is silently ignored.
        /// Passing null clears it, so the next non-null value takes effect.
        /// </summary>
        public virtual void setPluginDir(cytanor.plugin.fs.ResourceFile pluginDir)
        {
            if (state == ServerPluginManagerState.INIT)
                throw new java.lang.IllegalStateException("setPluginDir is only allowed before INIT state");
            if (this.directory != null && pluginDir != null)
                return;
            this.directory = pluginDir;
        }

        /// <summary>
        /// Has no effect in PRE_INIT or RESET. The state is set to RESET before plugins are told,
        /// so lookups stay allowed and the next init restarts rather than reloads. Each plugin's
        /// reset failure is logged without stopping the rest.
        /// </summary>
        public virtual void reset()
        {
            if (state == ServerPluginManagerState.PRE_INIT || state == ServerPluginManagerState.RESET)
                return;
            cytanor.logging.LogManager.getConfigLogger().info("Reset plugins");
            state = ServerPluginManagerState.RESET;
            if (this.pluginOrder != null)
            {
                java.util.Iterator iterator = this.pluginOrder.iterator();
                while (iterator.hasNext())
                {
                    try
                    {
                        string id = (string)iterator.next();
                        ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                        ServerPlugin serverPlugin = pluginDescription.getServerPlugin();
                        if (serverPlugin != null)
                            serverPlugin.reset();
                    }
                    catch (System.Exception ex)
                    {
                        cytanor.logging.LogManager.getConfigLogger().error(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
                    }
                }
            }
            cytanor.logging.SystemEventLog.ServerStopped.log(new object[0]);
        }

        /// <summary>
        /// Returns null for an unknown id, for a plugin without a location, and for a missing path.
        /// When the path is missing from the archive, class files are refused, matched without
        /// regard to case, and other resources come from the plugin's class loader, stamped with
        /// the archive's modification time and the stream's available() size.
        /// </summary>
        public virtual cytanor.plugin.fs.ResourceFile getPluginFile(string id, string path)
        {
            ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
            if (pluginDescription == null)
                return null;
            cytanor.plugin.fs.ResourceFile location = pluginDescription.getLocation();
            if (location == null)
                return null;
            cytanor.plugin.fs.ArchiveFile archive = location.createArchiveFile();
            java.util.zip.ZipEntry entry = null;
            try
            {
                entry = archive.getEntry(path);
                java.io.InputStream stream;
                long time;
                long size;
                if (entry == null)
                {
                    if (java.lang.String.instancehelper_endsWith(java.lang.String.instancehelper_toUpperCase(path), ".CLASS"))
                        return null;
                    stream = pluginDescription.getClassLoader().getResourceAsStream(path);
                    if (stream == null)
                        return null;
                    time = location.lastModified();
                    size = stream.available();
                }
                else
                {
                    // When the entry exists, the archive stays open and the returned stream owns
                    // it. Closing the stream is what closes the archive.
                    stream = new ArchiveEntryInputStream(archive.getInputStream(entry), archive);
                    time = entry.getTime();
                    size = entry.getSize();
                }
                return new cytanor.plugin.fs.VirtualFile(path, time, stream, size);
            }
            finally
            {
                // A null entry means the archive is not held by any returned stream, so it is
                // closed here. That covers the class-loader path, the null returns and a failing
                // getEntry.
                if (entry == null)
                    archive.close();
            }
        }

        /// <summary>
        /// Wraps the path in a FileResourceFile; the overload's rules then apply.
        /// </summary>
        public virtual void setPluginDir(string pluginDir)
        {
            this.setPluginDir(new cytanor.plugin.fs.FileResourceFile(pluginDir));
        }

        /// <summary>
        /// Uses the "translation" child of the last plugin directory, which is the persistence
        /// folder when present. The first result is cached, so later directory changes are not
        /// seen.
        /// </summary>
        public virtual cytanor.plugin.fs.ResourceFile getTranslationsDir()
        {
            if (this.translationDir != null)
                return this.translationDir;
            java.util.List pluginDirs = this.getPluginDirs();
            cytanor.plugin.fs.ResourceFile child = ((cytanor.plugin.fs.ResourceFile)pluginDirs.get(pluginDirs.size() - 1)).createChild("translation");
            this.translationDir = child;
            return child;
        }

        public virtual System.Exception getThrowable()
        {
            return fatalError;
        }

        /// <summary>
        /// Allowed only in PRE_INIT, and the state stays PRE_INIT. Plugins are read from the base
        /// "plugins" directory only, so the directory override and the persistence folder are
        /// ignored. Filter and activation checks are not applied, and a given core replaces any
        /// archive with the same id.
        /// </summary>
        public virtual void uninstall(ServerPluginDescription core, bool isFullUninstall)
        {
            if (state != ServerPluginManagerState.PRE_INIT)
                throw new java.lang.IllegalStateException("Uninstall tasks of available plugins can be executed only when ServerPluginManager's state is PRE_INIT.");
            cytanor.logging.Logger configLogger = cytanor.logging.LogManager.getConfigLogger();
            cytanor.plugin.fs.ResourceFile child = cytanor.classloader.BaseLocator.getBaseDirectory().createChild("plugins");
            this.pluginDesc = this.loadDirectory(child);
            if (core != null)
            {
                this.corePluginId = core.getId();
                this.pluginDesc.put(core.getId(), core);
            }
            this.pluginOrder = new java.util.TreeSet(this.pluginDesc.keySet());
            this.checkConstraints();
            this.checkDependencies();
            configLogger.info("Starting execution of uninstall tasks of available plugins.");
            java.util.Iterator iterator = this.pluginOrder.iterator();
            while (iterator.hasNext())
            {
                string id = (string)iterator.next();
                ServerPluginDescription pluginDescription = (ServerPluginDescription)this.pluginDesc.get(id);
                try
                {
                    // A plugin whose classes fail to load is skipped. A RuntimeException from its
                    // uninstall task is logged, while any other exception is rethrown and ends the
                    // loop.
                    pluginDescription.loadServerPlugin();
                }
                catch (System.Exception ex)
                {
                    System.Exception exception = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    configLogger.error("Error occurred during loading plugin " + id + ". Execution of uninstall tasks for that plugin will be skipped.");
                    configLogger.error(exception);
                    continue;
                }
                try
                {
                    configLogger.info("Executing uninstall task of '" + pluginDescription.getId() + "' (" + pluginDescription.getVersion() + ").");
                    pluginDescription.getServerPlugin().uninstall(isFullUninstall);
                }
                catch (System.Exception ex)
                {
                    java.lang.RuntimeException exception = ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
                    if (exception == null)
                        throw;
                    configLogger.error("Error occurred during uninstall of plugin " + id);
                    configLogger.error(exception);
                }
            }
            configLogger.info("Finished execution of uninstall tasks of available plugins.");
        }

        /// <summary>
        /// Shutdown hook registered by the static constructor. It resets the manager if one was
        /// created, using order -1000000 and the comparison behaviour of ShutdownFinalizer's
        /// default methods.
        /// </summary>
        internal sealed class ShutdownHandler : java.lang.Object, cytanor.cache.shutdown.ShutdownFinalizer, java.lang.Comparable
        {
            internal ShutdownHandler()
            {
            }

            public void onShutdown()
            {
                ServerPluginManager instance = INSTANCE;
                if (instance == null)
                    return;
                instance.reset();
            }

            public int order()
            {
                return -1000000;
            }

            public int compareTo(object o) => cytanor.cache.shutdown.ShutdownFinalizer.__DefaultMethods.compareTo(this, o);

            public int compareTo(cytanor.cache.shutdown.ShutdownFinalizer o) => cytanor.cache.shutdown.ShutdownFinalizer.__DefaultMethods.compareTo(this, o);

            int System.IComparable.CompareTo(object o) => compareTo(o);
        }

        /// <summary>
        /// Orders resource files by name without regard to case. readPluginsFromDirectory uses it
        /// so duplicate ids are resolved in the same order every run.
        /// </summary>
        internal class PluginFileComparator : java.lang.Object, java.util.Comparator
        {
            internal PluginFileComparator()
            {
            }

            public virtual int compareNames(cytanor.plugin.fs.ResourceFile rf1, cytanor.plugin.fs.ResourceFile rf2)
            {
                return java.lang.String.instancehelper_compareToIgnoreCase(rf1.getName(), rf2.getName());
            }

            public virtual int compare(object obj1, object obj2)
            {
                return this.compareNames((cytanor.plugin.fs.ResourceFile)obj1, (cytanor.plugin.fs.ResourceFile)obj2);
            }

            public virtual java.util.Comparator thenComparing(java.util.Comparator o) => java.util.Comparator.__DefaultMethods.thenComparing(this, o);

            public virtual java.util.Comparator reversed() => java.util.Comparator.__DefaultMethods.reversed(this);

            public virtual java.util.Comparator thenComparing(java.util.function.Function o, java.util.Comparator p) => java.util.Comparator.__DefaultMethods.thenComparing(this, o, p);

            public virtual java.util.Comparator thenComparing(java.util.function.Function o) => java.util.Comparator.__DefaultMethods.thenComparing(this, o);

            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction o) => java.util.Comparator.__DefaultMethods.thenComparingInt(this, o);

            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction o) => java.util.Comparator.__DefaultMethods.thenComparingLong(this, o);

            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction o) => java.util.Comparator.__DefaultMethods.thenComparingDouble(this, o);

            bool java.util.Comparator.equals(object o) => java.lang.Object.instancehelper_equals(this, o);
        }

        internal sealed class JarFileFilter : java.lang.Object, java.io.FileFilter
        {
            internal JarFileFilter()
            {
            }

            /// <summary>
            /// Accepts only non-directory files whose names end in ".jar", matched without regard
            /// to case. Null is rejected.
            /// </summary>
            public bool accept(java.io.File pathname)
            {
                if (pathname == null)
                    return false;
                if (pathname.isDirectory())
                    return false;
                return java.lang.String.instancehelper_endsWith(java.lang.String.instancehelper_toLowerCase(pathname.getName()), ".jar");
            }
        }

        /// <summary>
        /// Stream for one archive entry that also owns the open archive. Every method delegates to
        /// the entry stream, and close releases both.
        /// </summary>
        internal class ArchiveEntryInputStream : java.io.InputStream
        {
            internal readonly java.io.InputStream input;

            internal readonly cytanor.plugin.fs.ArchiveFile archive;

            internal ArchiveEntryInputStream(java.io.InputStream input, cytanor.plugin.fs.ArchiveFile archive)
            {
                this.input = input;
                this.archive = archive;
            }

            public override int read(byte[] b)
            {
                return input.read(b);
            }

            /// <summary>
            /// Locks this wrapper while delegating, matching the synchronized mark and reset
            /// methods of InputStream.
            /// </summary>
            [MethodImpl(MethodImplOptions.Synchronized)]
            public override void reset()
            {
                input.reset();
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            public override void mark(int readlimit)
            {
                input.mark(readlimit);
            }

            public override bool markSupported()
            {
                return input.markSupported();
            }

            public override long skip(long n)
            {
                return input.skip(n);
            }

            public override int available()
            {
                return input.available();
            }

            public override void close()
            {
                // The entry stream is closed before the archive that backs it.
                input.close();
                archive.close();
            }

            public override int read(byte[] b, int off, int len)
            {
                return input.read(b, off, len);
            }

            public override int read()
            {
                return input.read();
            }
        }

        /// <summary>
        /// Matches staged extensions whose name equals the given name. register uses it to reject
        /// duplicate names.
        /// </summary>
        private sealed class ExtensionNamePredicate : java.util.function.Predicate
        {
            private readonly string name;

            internal ExtensionNamePredicate(string name)
            {
                this.name = name;
            }

            public bool test(object o) => isSameExtensionName(name, o);

            public java.util.function.Predicate and(java.util.function.Predicate o) => java.util.function.Predicate.__DefaultMethods.and(this, o);

            public java.util.function.Predicate negate() => java.util.function.Predicate.__DefaultMethods.negate(this);

            public java.util.function.Predicate or(java.util.function.Predicate o) => java.util.function.Predicate.__DefaultMethods.or(this, o);
        }

        /// <summary>
        /// Type of the caller identity that callerID creates and caches.
        /// </summary>
        private sealed class CallerIdentity : ikvm.@internal.CallerID
        {
            internal CallerIdentity()
            {
            }
        }

        /// <summary>
        /// Supplies a help provider's priority as the sort key for the debug listing in
        /// registerHelps.
        /// </summary>
        private sealed class HelpProviderPriority : java.util.function.ToIntFunction
        {
            internal HelpProviderPriority()
            {
            }

            public int applyAsInt(object o)
            {
                return ((cytanor.plugin.help.HelpProvider)o).getPriority();
            }
        }
    }
}
