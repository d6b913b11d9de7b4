/*
 * Manages named configurations in three scopes: user and system configurations live in Java
 * Preferences nodes from a PreferencesProvider, and temp configurations live only in an in-memory
 * map. Reads go through get, which returns the cached current configuration when scope and name
 * match and otherwise builds a fresh object from the backing store. Writes through create, put,
 * copy and import can run registered migrators and then notify change listeners, unless the shared
 * suppressEvents flag is set. The current configuration is resolved lazily: system properties
 * first, then the default name, then a temporary fallback. Thread-sensitive steps lock on the
 * runtime class object, so every instance of the same class shares that lock.
 */
using cytanor.lib.util;
using cytanor.logging;
using cytanor.persistence;
using ikvm.extensions;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.prefs;

namespace cytanor.config
{
	/// <summary>
	/// Scope arguments are bit flags: getAll and the isXxxScope helpers test single bits, while
	/// other methods compare a scope with == against one scope constant.
	/// </summary>
	public abstract class ConfigurationManagerImplBase : ConfigurationManager
	{
		/// <summary>
		/// isLegalName compares this limit with the name's length after trimming, so surrounding
		/// spaces do not count.
		/// </summary>
		public const int MAX_LENGTH_OF_TRIMMED_CONFIGURATION_NAME = 500;

		/// <summary>
		/// Holds temp-scope configurations by name; a concurrent map, since readers and writers
		/// need no lock here.
		/// </summary>
		private Map tempConfigs;
		/// <summary>
		/// Cached current configuration; get returns this instance for a matching scope and name,
		/// and isCurrent compares against it.
		/// </summary>
		protected internal Configuration currentConfig;
		/// <summary>
		/// Written as the "timestamp" property into every non-null configuration stored through
		/// put, and re-read from the current configuration when it is loaded or replaced.
		/// </summary>
		protected internal long timestamp;
		private readonly List listeners;
		/// <summary>
		/// While true, both fire methods return at once, so every event from this manager is
		/// dropped, not just those of the operation that set it.
		/// </summary>
		private bool suppressEvents;
		private readonly PreferencesProvider preferencesProvider;
		/// <summary>
		/// Run in registration order by migrate; a copy-on-write list, so iteration needs no lock.
		/// </summary>
		private List migrators;
		/// <summary>
		/// Weak-keyed record of migrated configurations, used to apply a migrator added later to
		/// configurations still reachable; entries disappear once a configuration is no longer
		/// referenced elsewhere.
		/// </summary>
		private Map migratedConfigs;
		private readonly string prefPath;

		/// <summary>
		/// The flag argument asks for logging and a delayed flush, which happen only when the
		/// configuration is current and not temp scope. For a single changed key "port" the log
		/// argument is the quoted string "\"port\""; with several keys the list itself is logged.
		/// </summary>
		internal virtual void fireConfigurationModificationEvent(Configuration configuration, List list, bool flag)
		{
			if (suppressEvents)
			{
				return;
			}
			bool flag2 = isCurrent(configuration);
			ConfigurationModificationEvent configurationModificationEvent = new ConfigurationModificationEvent(configuration, flag2, list);
			notifyListeners(configurationModificationEvent);
			if (flag && flag2 && configuration.getScope() != Configuration.SCOPE_TEMP)
			{
				object[] args = new object[1];
				args[0] = ((list.size() == 1) ? new StringBuilder().append('"').append((string)list.get(0)).append('"').toString() : list);
				SystemEventLog.ConfigurationChanged.log(args);
				ForkJoinPool.commonPool().execute(new DelayedFlush(configuration));
			}
		}

		/// <summary>
		/// Computes isCurrent before notifying, so listeners learn whether the changed
		/// configuration is the active one.
		/// </summary>
		protected internal virtual void fireConfigurationChangeEvent(Configuration configuration, int eventType)
		{
			if (suppressEvents)
			{
				return;
			}
			bool flag = isCurrent(configuration);
			ConfigurationChangeEvent configurationChangeEvent = new ConfigurationChangeEvent(configuration, flag, eventType);
			notifyListeners(configurationChangeEvent);
		}

		/// <summary>
		/// Bit test, so a combined scope that includes the user bit also counts as user scope.
		/// </summary>
		private static bool isUserScope(int i)
		{
			return (i & Configuration.SCOPE_USER) != 0;
		}

		private static void logConfigurationCreated(int i, string name)
		{
			object[] args = new object[1];
			args[0] = ConfigurationUtils.toDisplayString(i, name);
			SystemEventLog.ConfigurationCreated.log(args);
		}

		/// <summary>
		/// Read-only scopes and empty configurations are left untouched; otherwise each migrator
		/// runs in order and the configuration is recorded so later migrators can reach it.
		/// </summary>
		private void migrate(Configuration config)
		{
			if (!preferencesProvider.isWriteable(config.getScope()))
			{
				return;
			}
			if (config.isEmpty())
			{
				return;
			}
			Iterator iterator = migrators.iterator();
			while (iterator.hasNext())
			{
				ConfigurationMigrator configurationMigrator = (ConfigurationMigrator)iterator.next();
				configurationMigrator.migrate(config);
			}
			migratedConfigs.put(config, config);
		}

		/// <summary>
		/// Iterates a snapshot array, so listeners added or removed during notification do not
		/// affect this round. Every listener is called even after one throws: each failure is
		/// logged, the first RuntimeException is kept and later ones are attached to it as
		/// suppressed, and it is rethrown after the loop.
		/// </summary>
		private void notifyListeners(ConfigurationChangeEvent cce)
		{
			RuntimeException ex = null;
			ConfigurationChangeListener[] array = (ConfigurationChangeListener[])listeners.toArray(new ConfigurationChangeListener[0]);
			foreach (ConfigurationChangeListener configurationChangeListener in array)
			{
				try
				{
					configurationChangeListener.configurationChanged(cce);
				}
				catch (RuntimeException ex4)
				{
					if (ex == null)
					{
						ex = ex4;
					}
					else
					{
						Throwable.instancehelper_addSuppressed(ex, ex4);
					}
					LogManager.getConfigLogger().error(ex4);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Besides registering the migrator, applies it at once to every configuration already
		/// migrated. The key set is copied while holding the synchronized map's lock, which
		/// iterating a synchronized map requires; null entries are skipped.
		/// </summary>
		public override void addConfigurationMigrator(ConfigurationMigrator migrator)
		{
			if (migrator == null)
			{
				throw new IllegalArgumentException("null is not allowed as a migrator");
			}
			migrators.add(migrator);
			Configuration[] array;
			lock (migratedConfigs)
			{
				array = (Configuration[])migratedConfigs.keySet().toArray(new Configuration[migratedConfigs.size()]);
			}
			foreach (Configuration configuration in array)
			{
				if (configuration != null)
				{
					migrator.migrate(configuration);
				}
			}
		}

		/// <summary>
		/// Hook called by create after the object is built and before migration and registration;
		/// empty here.
		/// </summary>
		protected internal virtual void afterCreate(Configuration configuration)
		{
		}

		/// <summary>
		/// Resolution order: configuration named by system properties, the default name in its
		/// default scope, the temp default, and only then creation. Creation uses the default scope
		/// when it is writeable; otherwise it falls back to a temp configuration, which is lost
		/// when the process ends.
		/// </summary>
		private Configuration findOrCreateDefault()
		{
			Configuration configuration = getFromSystemProperties();
			if (configuration != null)
			{
				return configuration;
			}
			int num = ConfigurationUtils.getDefaultConfigScope(ConfigurationManager.NAME_DEFAULT);
			lock (this.getClass())
			{
				Configuration configuration2 = get(num, ConfigurationManager.NAME_DEFAULT);
				if (configuration2 != null)
				{
					return configuration2;
				}
				configuration2 = get(Configuration.SCOPE_TEMP, NAME_TEMP_DEFAULT);
				if (configuration2 != null)
				{
					return configuration2;
				}
				Logger configLogger = LogManager.getConfigLogger();
				configLogger.setLogLevel(3);
				if (preferencesProvider.isWriteable(num))
				{
					configLogger.warn(new StringBuilder().append("No '").append(ConfigurationManager.NAME_DEFAULT).append("' configuration could be found! Creating it now.").toString());
					configuration = create(num, ConfigurationManager.NAME_DEFAULT);
				}
				else
				{
					configLogger.warn(new StringBuilder().append("No '").append(ConfigurationManager.NAME_DEFAULT).append("' configuration could be found! Creating a default, temporary(!) configuration called ").append(NAME_TEMP_DEFAULT).append("...").toString());
					configuration = create(Configuration.SCOPE_TEMP, NAME_TEMP_DEFAULT);
				}
				return configuration;
			}
		}

		private static bool isTempScope(int i)
		{
			return (i & Configuration.SCOPE_TEMP) != 0;
		}

		/// <summary>
		/// Persistent configurations match on scope and name, because get builds a new object for
		/// each read. Temp configurations must also be the same instance, since put may replace a
		/// temp entry with a copy under the same name.
		/// </summary>
		private bool isCurrent(Configuration config)
		{
			int num = (currentConfig != null && currentConfig.getScope() == config.getScope() && String.instancehelper_equals(currentConfig.getName(), config.getName())) ? 1 : 0;
			if (config.getScope() == Configuration.SCOPE_TEMP)
			{
				num &= ((config == currentConfig) ? 1 : 0);
			}
			return num != 0;
		}

		/// <summary>
		/// The first property has the form SCOPE/name: "user/myconfig" upper-cases to a USER
		/// prefix, the slash sits at index 4, and the name becomes "myconfig", trimmed with its
		/// case kept. A missing configuration is created when the scope is writeable. The second
		/// property is a properties file location, imported as a temp configuration. Returns null
		/// when neither yields a configuration, and any failure is only logged.
		/// </summary>
		private Configuration getFromSystemProperties()
		{
			string text;
			string text2;
			try
			{
				text = java.lang.System.getProperty(COMMAND_LINE_CONFIG_PROPERTY);
				text2 = java.lang.System.getProperty("clearreports.configfile");
			}
			catch (SecurityException)
			{
				text = null;
				text2 = null;
			}
			Logger configLogger = LogManager.getConfigLogger();
			if (text != null)
			{
				int num = 0;
				// Only the prefix is tested, so any text starting with SYSTEM, USER or TEMP
				// selects that scope.
				string text3 = String.instancehelper_toUpperCase(text);
				if (String.instancehelper_startsWith(text3, "SYSTEM"))
				{
					num = Configuration.SCOPE_SYSTEM;
				}
				else if (String.instancehelper_startsWith(text3, "USER"))
				{
					num = Configuration.SCOPE_USER;
				}
				else if (String.instancehelper_startsWith(text3, "TEMP"))
				{
					num = Configuration.SCOPE_TEMP;
				}
				if (num != 0)
				{
					int num2 = String.instancehelper_indexOf(text, 47);
					if (num2 != -1)
					{
						string text4 = String.instancehelper_trim(String.instancehelper_substring(text, num2 + 1));
						configLogger.status(new StringBuilder().append("setting configuration from system property: ").append(text).toString());
						try
						{
							if (ConfigurationManager.isReadable(num))
							{
								Configuration configuration = get(num, text4);
								if (configuration != null)
								{
									return configuration;
								}
								configLogger.warn(new StringBuilder().append("No config could be found at '").append(text).append("'!!!").toString());
								if (ConfigurationManager.isWriteable(num))
								{
									configLogger.info(new StringBuilder().append("Create the configuration '").append(text).append("'!!!").toString());
									return create(num, text4);
								}
								configLogger.warn(new StringBuilder().append("The scope '").append(ConfigurationManager.getScopeName(num)).append("' is not writable!!!").toString());
							}
							else
							{
								configLogger.error(new StringBuilder().append("The scope '").append(ConfigurationManager.getScopeName(num)).append("' not readable!!!").toString());
								if (num == Configuration.SCOPE_USER && !Persistence.isFilePersistence())
								{
									configLogger.error("If you does not use file based persistence then you must ever use SYSTEM scope.");
								}
							}
						}
						catch (SecurityException ex7)
						{
							configLogger.error(new StringBuilder().append("encountered SecurityException while trying to access ").append(text).append("!").toString());
							configLogger.error(ex7);
						}
					}
					else
					{
						configLogger.error(new StringBuilder().append("no slash found in '").append(text).append("' - ClearReports.config should have a form such as 'USER/myconfig'").toString());
					}
				}
				else
				{
					configLogger.error(new StringBuilder().append("scope could not be parsed from '").append(text).append("' - ClearReports.config should start with 'SYSTEM' or 'USER', e.g. 'USER/myconfig'").toString());
				}
			}
			if (text2 != null)
			{
				URL uRLFromString = IOFunctions.getURLFromString(text2);
				if (uRLFromString != null)
				{
					try
					{
						configLogger.status(new StringBuilder().append("manually importing ").append(text2).append(" and using as configuration...").toString());
						InputStream inputStream = uRLFromString.openStream();
						// Stored under a fixed temp name, so a second import replaces the first.
						importFromStream(Configuration.SCOPE_TEMP, "<imported config>", inputStream);
						return (ConfigurationImpl)this.get(Configuration.SCOPE_TEMP, "<imported config>");
					}
					catch (IOException ex13)
					{
						LogManager.getConfigLogger().error(ex13);
					}
					catch (SecurityException ex14)
					{
						LogManager.getConfigLogger().error(ex14);
					}
				}
				else
				{
					LogManager.getConfigLogger().error(new StringBuilder().append("could not find properties file at location given: ").append(text2).toString());
				}
			}
			return null;
		}

		private static bool isSystemScope(int i)
		{
			return (i & Configuration.SCOPE_SYSTEM) != 0;
		}

		/// <summary>
		/// Waits 100 ms before flushing and logs any failure, since it runs on a pool thread with
		/// no caller to report to.
		/// </summary>
		private static void flushDelayed(Configuration configuration)
		{
			try
			{
				java.lang.Thread.sleep(100L);
				configuration.flush();
			}
			catch (Exception ex5)
			{
				LogManager.getConfigLogger().error(ex5);
			}
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override void copy(int srcScope, string srcName, int destScope, string destName)
		{
			Configuration configuration = get(srcScope, srcName);
			if (configuration == null)
			{
				throw new IllegalArgumentException("trying to copy non-existent configuration");
			}
			Configuration configuration2 = get(destScope, destName);
			if (configuration2 != null)
			{
				throw new IllegalArgumentException("trying to copy to already existing configuration");
			}
			suppressEvents = true;
			Configuration configuration3;
			try
			{
				configuration3 = create(destScope, destName);
				configuration3.putAll(configuration.getProperties());
			}
			finally
			{
				suppressEvents = false;
			}
			fireConfigurationChangeEvent(configuration3, ConfigurationChangeEvent.TYPE_COPY);
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override Configuration create(int scope, string name)
		{
			if (!isLegalName(name))
			{
				throw new IllegalArgumentException(new StringBuilder().append("illegal name: ").append(name).toString());
			}
			Configuration configuration = get(scope, name);
			if (configuration != null)
			{
				throw new IllegalArgumentException(new StringBuilder().append("configuration already exists for scope ").append(scope).append(" and name ").append(name).toString());
			}
			ConfigurationImpl config = createConfiguration(scope, name);
			ForkJoinPool.commonPool().execute(new CreationLogger(scope, name));
			afterCreate(config);
			migrate(config);
			if (scope == Configuration.SCOPE_TEMP)
			{
				tempConfigs.put(name, config);
			}
			else
			{
				put(scope, name, config);
			}
			fireConfigurationChangeEvent(config, ConfigurationChangeEvent.TYPE_CREATE);
			return config;
		}

		/// <summary>
		/// Builds an object but registers nothing. Temp configurations are plain in-memory objects;
		/// for other scopes Preferences.node creates the node if it is absent.
		/// </summary>
		protected internal virtual ConfigurationImpl createConfiguration(int scope, string name)
		{
			if (scope == Configuration.SCOPE_TEMP)
			{
				return new TempConfiguration(name);
			}
			Preferences rootForScope = getRootForScope(scope);
			Preferences preferences;
			lock (this.getClass())
			{
				preferences = rootForScope.node(name);
			}
			ConfigurationHandler prefs = createPreferencesAccessor(preferences);
			return new ConfigurationImpl(prefs, scope, name);
		}

		protected internal virtual ConfigurationHandler createPreferencesAccessor(Preferences prefs)
		{
			return new PreferencesConfigurationHandler(prefs);
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override void delete(int scope, string name)
		{
			put(scope, name, null);
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override Configuration get(int scope, string name)
		{
			if (currentConfig != null && currentConfig.getScope() == scope && String.instancehelper_equals(currentConfig.getName(), name))
			{
				return currentConfig;
			}
			return getFromBackingStore(scope, name);
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		protected internal virtual Configuration getFromBackingStore(int scope, string name)
		{
			if (scope == Configuration.SCOPE_TEMP)
			{
				return (Configuration)tempConfigs.get(name);
			}
			try
			{
				Preferences preferences = getRootForScope(scope);
				try
				{
					if (preferences.nodeExists(name))
					{
						return createConfiguration(scope, name);
					}
					return null;
				}
				catch (BackingStoreException error)
				{
					LogManager.getConfigLogger().error(error);
					return null;
				}
			}
			catch (SecurityException)
			{
				if (preferencesProvider.isReadable(scope))
				{
					return null;
				}
				throw;
			}
		}

		protected internal virtual Preferences getRootForScope(int scope)
		{
			return preferencesProvider.getRootForScope(scope);
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException",
			"java.io.IOException"
		})]
		public override void importFromStream(int destScope, string destName, InputStream @in)
		{
			Properties properties = new Properties();
			properties.load(@in);
			Iterator iterator = properties.stringPropertyNames().iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				if (String.instancehelper_indexOf(text, 47) != -1)
				{
					properties.remove(text);
				}
			}
			suppressEvents = true;
			ConfigurationImpl config;
			try
			{
				config = createConfiguration(destScope, destName);
				config.putAll(properties);
				migrate(config);
				put(destScope, destName, config);
			}
			finally
			{
				suppressEvents = false;
			}
			fireConfigurationChangeEvent(config, ConfigurationChangeEvent.TYPE_IMPORT);
		}

		/// <summary>
		/// Examples: null, "   " and "a/b" are illegal, and so is a name longer than 500 characters
		/// after trimming.
		/// </summary>
		public static bool isLegalName(string name)
		{
			return name != null && String.instancehelper_length(String.instancehelper_trim(name)) > 0 && String.instancehelper_length(String.instancehelper_trim(name)) <= MAX_LENGTH_OF_TRIMMED_CONFIGURATION_NAME && String.instancehelper_indexOf(name, 47) == -1;
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override void put(int scope, string name, Configuration source)
		{
			if (source != null)
			{
				source.put("timestamp", String.valueOf(timestamp));
			}
			Configuration obj;
			if (scope == Configuration.SCOPE_TEMP)
			{
				if (source == null)
				{
					obj = (Configuration)tempConfigs.remove(name);
					migratedConfigs.remove(obj);
				}
				else
				{
					if (!(source is TempConfiguration) || !String.instancehelper_equals(name, source.getName()))
					{
						TempConfiguration tempConfiguration = new TempConfiguration(name);
						tempConfiguration.putAll(source.getProperties());
						source = tempConfiguration;
					}
					tempConfigs.put(name, source);
					obj = source;
				}
			}
			else
			{
				obj = get(scope, name);
				try
				{
					Preferences rootForScope = getRootForScope(scope);
					if (source != null)
					{
						Properties properties = source.getProperties();
						if (rootForScope.nodeExists(name))
						{
							rootForScope.node(name).clear();
						}
						Preferences node = rootForScope.node(name);
						replacePreferences(node, properties);
					}
					else
					{
						if (rootForScope.nodeExists(name))
						{
							rootForScope.node(name).removeNode();
							SystemEventLog.ConfigurationDeleted.log(new object[] { ConfigurationUtils.toDisplayString(scope, name) });
						}
						migratedConfigs.remove(obj);
					}
					rootForScope.flush();
				}
				catch (BackingStoreException be)
				{
					LogManager.getConfigLogger().error(be);
				}
			}
			if (currentConfig != null && String.instancehelper_equals(currentConfig.getName(), name) && currentConfig.getScope() == scope)
			{
				if (source != null)
				{
					currentConfig = getFromBackingStore(scope, name);
					string text = currentConfig.get("timestamp");
					if (text != null)
					{
						long num = Long.valueOf(text).longValue();
						if (timestamp != num)
						{
							timestamp = num;
						}
					}
				}
				else
				{
					setCurrent(null);
				}
			}
			if (source == null && obj != null)
			{
				this.fireConfigurationChangeEvent(obj, ConfigurationChangeEvent.TYPE_DELETE);
			}
		}

		[Throws(new string[]
		{
			"java.util.prefs.BackingStoreException"
		})]
		protected internal virtual void replacePreferences(Preferences configNode, Properties properties)
		{
			configNode.clear();
			ConfigurationHandler handler = createPreferencesAccessor(configNode);
			Iterator iterator = properties.keySet().iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				string text = (string)obj;
				handler.put(text, properties.getProperty(text));
			}
			configNode.flush();
		}

		/// <summary>
		/// A null argument resets the timestamp to 0 and resolves the default. Listeners are
		/// notified after the lock is released.
		/// </summary>
		public override void setCurrent(Configuration config)
		{
			lock (this.getClass())
			{
				if (config == null)
				{
					currentConfig = null;
					LogManager.getConfigLogger().debug("setCurrent(null) was called");
					timestamp = 0L;
					config = findOrCreateDefault();
				}
				currentConfig = config;
			}
			setCurrentNotify(config);
		}

		/// <summary>
		/// Migrates and fires TYPE_CHANGE; callers set currentConfig first, so isCurrent reports
		/// true for the event.
		/// </summary>
		public virtual void setCurrentNotify(Configuration config)
		{
			int scope = config.getScope();
			string name = config.getName();
			LogManager.getConfigLogger().status(new StringBuilder().append("Setting current configuration to: ").append(ConfigurationManager.getScopeName(scope)).append("/").append(name).toString());
			migrate(config);
			fireConfigurationChangeEvent(config, ConfigurationChangeEvent.TYPE_CHANGE);
		}

		/// <summary>
		/// Replaces any previous entry under the fixed temp name before filling it and making it
		/// current.
		/// </summary>
		public override Configuration setTemporaryProperties(Properties props)
		{
			ConfigurationImpl config = createConfiguration(Configuration.SCOPE_TEMP, Configuration.NAME_TEMP);
			tempConfigs.put(Configuration.NAME_TEMP, config);
			config.putAll(props);
			setCurrent(config);
			return config;
		}

		public ConfigurationManagerImplBase(PreferencesProvider prefProvider, string prefPath)
		{
			tempConfigs = new ConcurrentHashMap();
			listeners = new CopyOnWriteArrayList();
			migrators = new CopyOnWriteArrayList();
			// The collections are created before the built-in migrator is added, because
			// addConfigurationMigrator uses both migrators and migratedConfigs.
			migratedConfigs = Collections.synchronizedMap(new WeakHashMap());
			preferencesProvider = prefProvider;
			this.prefPath = prefPath;
			addConfigurationMigrator(new cytanor.config.migrator.SchedulerConfigurationMigrator());
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override void delete(Configuration config)
		{
			delete(config.getScope(), config.getName());
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException",
			"java.io.IOException"
		})]
		public override void exportToStream(int srcScope, string srcName, OutputStream @out)
		{
			Configuration configuration = get(srcScope, srcName);
			configuration.getProperties().store(@out, null);
		}

		/// <summary>
		/// Accepts 1 through 7 and gathers each scope whose bit is set. Persistent configurations
		/// are read one by one through get, so the current one appears as its cached instance. A
		/// scope that throws SecurityException is skipped silently.
		/// </summary>
		public override Configuration[] getAll(int scope)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			if (scope <= 0 || scope > 7)
			{
				throw new IllegalArgumentException(new StringBuilder().append("illegal scope: ").append(scope).toString());
			}
			try
			{
				if (isUserScope(scope))
				{
					Preferences rootForScope = getRootForScope(Configuration.SCOPE_USER);
					string[] array = rootForScope.childrenNames();
					foreach (string name in array)
					{
						arrayList.add(this.get(Configuration.SCOPE_USER, name));
					}
				}
			}
			catch (BackingStoreException error)
			{
				LogManager.getConfigLogger().error(error);
			}
			catch (SecurityException)
			{
			}
			try
			{
				if (isSystemScope(scope))
				{
					Preferences rootForScope2 = getRootForScope(Configuration.SCOPE_SYSTEM);
					string[] array3 = rootForScope2.childrenNames();
					foreach (string name2 in array3)
					{
						arrayList.add(this.get(Configuration.SCOPE_SYSTEM, name2));
					}
				}
			}
			catch (BackingStoreException error2)
			{
				LogManager.getConfigLogger().error(error2);
			}
			catch (SecurityException)
			{
			}
			if (isTempScope(scope))
			{
				arrayList.addAll(tempConfigs.values());
			}
			return (Configuration[])arrayList.toArray(new Configuration[arrayList.size()]);
		}

		/// <summary>
		/// Collects non-loopback IPv4 addresses. Those on interfaces whose display name starts with
		/// the Hyper-V adapter prefix are used only when no other address exists. If the result is
		/// still empty, every interface and its addresses are logged. A SocketException yields an
		/// empty array.
		/// </summary>
		public override InetAddress[] getAvailableIPAddresses()
		{
			try
			{
				Enumeration networkInterfaces = NetworkInterface.getNetworkInterfaces();
				java.util.ArrayList arrayList = new java.util.ArrayList();
				java.util.ArrayList arrayList2 = new java.util.ArrayList();
				while (networkInterfaces.hasMoreElements())
				{
					NetworkInterface networkInterface = (NetworkInterface)networkInterfaces.nextElement();
					Enumeration inetAddresses = networkInterface.getInetAddresses();
					while (inetAddresses.hasMoreElements())
					{
						InetAddress inetAddress = (InetAddress)inetAddresses.nextElement();
						if (inetAddress is Inet4Address && !inetAddress.isLoopbackAddress())
						{
							if (networkInterface.getDisplayName() != null && String.instancehelper_startsWith(networkInterface.getDisplayName(), "Hyper-V Virtual Ethernet Adapter"))
							{
								arrayList2.add(inetAddress);
							}
							else
							{
								arrayList.add(inetAddress);
							}
						}
					}
				}
				if (arrayList.isEmpty())
				{
					arrayList.addAll(arrayList2);
				}
				if (arrayList.isEmpty())
				{
					Logger configLogger = LogManager.getConfigLogger();
					configLogger.error("No IPv4 address found for this system.");
					Enumeration networkInterfaces2 = NetworkInterface.getNetworkInterfaces();
					while (networkInterfaces2.hasMoreElements())
					{
						NetworkInterface networkInterface2 = (NetworkInterface)networkInterfaces2.nextElement();
						configLogger.error(new StringBuilder().append("\t").append(networkInterface2).toString());
						Enumeration inetAddresses2 = networkInterface2.getInetAddresses();
						while (inetAddresses2.hasMoreElements())
						{
							InetAddress inetAddress2 = (InetAddress)inetAddresses2.nextElement();
							configLogger.error(new StringBuilder().append("\t\t").append(inetAddress2).toString());
						}
					}
				}
				return (InetAddress[])arrayList.toArray(new InetAddress[arrayList.size()]);
			}
			catch (SocketException ex4)
			{
				LogManager.getConfigLogger().error(ex4);
				return new InetAddress[0];
			}
		}

		/// <summary>
		/// Checks the field without locking, then checks again under the class lock, so only one
		/// thread resolves the default. setCurrentNotify runs outside the lock and only for the
		/// thread that set the field. Any exception is logged, or printed to stderr if logging
		/// fails, and the possibly null value read is returned.
		/// </summary>
		public override Configuration getCurrent()
		{
			Configuration configuration = currentConfig;
			try
			{
				if (configuration == null)
				{
					bool created = false;
					lock (this.getClass())
					{
						configuration = currentConfig;
						if (configuration == null)
						{
							LogManager.getConfigLogger().debug("currentConfig was null");
							configuration = findOrCreateDefault();
							string text = configuration.get("timestamp");
							if (text != null)
							{
								timestamp = Long.valueOf(text).longValue();
							}
							currentConfig = configuration;
							created = true;
						}
					}
					if (created)
					{
						setCurrentNotify(configuration);
					}
				}
			}
			catch (System.Exception ex5)
			{
				try
				{
					LogManager.getConfigLogger().error(ex5);
				}
				catch (System.Exception)
				{
					Throwable.instancehelper_printStackTrace(ex5, java.lang.System.err);
				}
			}
			return configuration;
		}

		[Throws(new string[]
		{
			"java.lang.SecurityException"
		})]
		public override void rename(int srcScope, string srcName, int destScope, string destName)
		{
			copy(srcScope, srcName, destScope, destName);
			delete(srcScope, srcName);
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override Configuration setTemporaryPropertiesFromURL(URL propsURL)
		{
			Properties props = new Properties();
			InputStream inputStream = propsURL.openStream();
			try
			{
				props.load(inputStream);
			}
			catch (System.Exception ex)
			{
				if (inputStream != null)
				{
					try
					{
						inputStream.close();
					}
					catch (System.Exception ex2)
					{
						Throwable.instancehelper_addSuppressed(ex, ex2);
					}
				}
				throw;
			}
			if (inputStream != null)
			{
				inputStream.close();
			}
			return setTemporaryProperties(props);
		}

		/// <summary>
		/// Duplicates and null are rejected, so a listener is notified at most once per event.
		/// </summary>
		public override void addConfigurationChangeListener(ConfigurationChangeListener listener)
		{
			if (listener == null)
			{
				throw new IllegalArgumentException("null is not allowed as a listener");
			}
			if (listeners.contains(listener))
			{
				throw new IllegalArgumentException("listener has already been added");
			}
			listeners.add(listener);
		}

		public override void removeConfigurationChangeListener(ConfigurationChangeListener listener)
		{
			if (listener == null)
			{
				throw new IllegalArgumentException("null can not be removed");
			}
			listeners.remove(listener);
		}

		public override void removeConfigurationMigrator(ConfigurationMigrator migrator)
		{
			migrators.remove(migrator);
		}

		internal override void stopImpl()
		{
		}

		/// <summary>
		/// Carries scope and name to the common pool so creation logging happens off the caller's
		/// thread.
		/// </summary>
		private sealed class CreationLogger : Runnable
		{
			private readonly int scope;
			private readonly string name;

			internal CreationLogger(int scope, string name)
			{
				this.scope = scope;
				this.name = name;
			}

			public void run()
			{
				logConfigurationCreated(scope, name);
			}
		}

		/// <summary>
		/// Runs flushDelayed on the common pool for a configuration changed by a modification
		/// event.
		/// </summary>
		private sealed class DelayedFlush : Runnable
		{
			private readonly Configuration configuration;

			internal DelayedFlush(Configuration configuration)
			{
				this.configuration = configuration;
			}

			public void run()
			{
				flushDelayed(configuration);
			}
		}
	}
}
