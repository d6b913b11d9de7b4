/*
 * Holds configuration values that follow changes in the shared configuration, and supplies the
 * preferences-backed manager and the background thread that drives those changes. A ConfigValue
 * reads its key from the current or recovery configuration when it is built, keeps both the raw
 * string and the converted object, and registers a ValueChangeListener with the manager. The
 * ConfigurationMonitor thread syncs the current configuration every 30 seconds. When the stored
 * timestamp moves, it reloads the configuration from the backing store, swaps it in and fires a
 * type 0 event. Each listener passes that event to its owner's update. PreferencesProviderImpl
 * maps scope 1 to the system preferences root and scope 2 to the user root.
 */
using System;
using ikvm.@internal;

#pragma warning disable 1591

namespace cytanor.config
{
	public class ConfigValue : global::cytanor.logging.StaticInit
	{
		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ans()
		{
			global::cytanor.logging.StaticInit.bxm();
		}

		/// <summary>
		/// Key whose name and default are looked up on every update and whose convert turns the raw
		/// string into the stored value.
		/// </summary>
		private global::cytanor.config.ConfigKey configKey;
		
		private bool useRecoveryConfig;
		
		/// <summary>
		/// Converted form of rawValue, returned by get; null when the configuration gives no string
		/// for the key.
		/// </summary>
		private object value;
		
		/// <summary>
		/// Last string seen from the configuration, compared in update to skip conversion when
		/// nothing changed.
		/// </summary>
		private object rawValue;
		
		private global::cytanor.config.ConfigurationChangeListener listener;
		
		public ConfigValue(global::cytanor.config.ConfigKey key) : this(key, true, false)
		{
		}
		
		public virtual object get()
		{
			return this.value;
		}
		
		// Java sets an inner class's outer reference and captured values before super(), so its first read (in
		// this constructor) sees them. A subclass whose convert or setValue needs them passes them on with
		// `: base(Outer(state, key))` and takes them in setOuter, which runs before that first read.
		[global::System.ThreadStatic]
		private static object outerState;

		/// <summary>
		/// Parks the state in the thread-static field and returns the key unchanged, so the call
		/// can sit inside a base(...) constructor argument.
		/// </summary>
		protected static global::cytanor.config.ConfigKey Outer(object state, global::cytanor.config.ConfigKey key)
		{
			outerState = state;
			return key;
		}

		protected virtual void setOuter(object state)
		{
		}

		internal ConfigValue(global::cytanor.config.ConfigKey key, bool addListener, bool useRecoveryConfig)
		{
			// Taking and clearing the parked state at once keeps a later construction on the same
			// thread from receiving stale state.
			object state = outerState;
			outerState = null;
			this.setOuter(state);
			// Seeding rawValue with this object makes the first update always differ, even when
			// the configuration returns null, so setValue runs once at construction.
			this.rawValue = this;
			this.configKey = key;
			this.useRecoveryConfig = useRecoveryConfig;
			if (addListener)
			{
				global::cytanor.config.ConfigurationManager configurationManager = global::cytanor.config.ConfigurationManager.getInstance();
				this.listener = new global::cytanor.config.ConfigValue.ValueChangeListener(this);
				// The source configuration is resolved before the listener is added, and update
				// then loads the initial value from it.
				global::cytanor.config.Configuration configuration = this.getConfiguration(configurationManager);
				configurationManager.addConfigurationChangeListener(this.listener);
				this.update(configuration);
				return ;
			}
		}
		
		/// <summary>
		/// Returns true only when the string differs from the last one seen. For example, if
		/// rawValue is "5" and the configuration still gives "5", the method returns false and
		/// convert is not called.
		/// </summary>
		internal virtual bool update(global::cytanor.config.Configuration config)
		{
			string strValue = config.get(this.configKey.getKey(), this.configKey.getDefault());
			if (global::java.util.Objects.equals((object) strValue, this.rawValue))
			{
				return false;
			}
			this.rawValue = strValue;
			this.setValue(strValue);
			return true;
		}
		
		/// <summary>
		/// Prefers the configuration named as the recovery configuration when this value asks for
		/// it. Falls back to the manager's current configuration when no name is set or no
		/// configuration has that name.
		/// </summary>
		private global::cytanor.config.Configuration getConfiguration(global::cytanor.config.ConfigurationManager cm)
		{
			if (this.useRecoveryConfig)
			{
				string text = global::cytanor.config.ConfigurationManager.getRecoveryConfiguration();
				if (text != null)
				{
					global::cytanor.config.Configuration configuration = cm.get(text);
					if (configuration != null)
					{
						return configuration;
					}
				}
			}
			return cm.getCurrent();
		}
		
		protected internal virtual object convert(string strValue)
		{
			return this.configKey.convert(strValue);
		}
		
		/// <summary>
		/// A null string clears the value without calling convert, so convert only ever sees
		/// non-null input from here.
		/// </summary>
		protected internal virtual void setValue(string strValue)
		{
			if (strValue == null)
			{
				this.value = null;
				return ;
			}
			this.value = this.convert(strValue);
		}
		
		/// <summary>
		/// When a recovery configuration is named, only events for that configuration update this
		/// value, and events for the current configuration are ignored. Otherwise only events
		/// flagged as the current configuration update it.
		/// </summary>
		protected internal virtual void fireValueChanged(global::cytanor.config.ConfigurationChangeEvent ev)
		{
			global::cytanor.config.Configuration changedConfiguration = ev.getChangedConfiguration();
			if (this.useRecoveryConfig)
			{
				string text = global::cytanor.config.ConfigurationManager.getRecoveryConfiguration();
				if (text != null)
				{
					global::cytanor.config.Configuration configuration = global::cytanor.config.ConfigurationManager.getInstance().get(text);
					if (changedConfiguration.equals(configuration))
					{
						this.update(changedConfiguration);
					}
					return ;
				}
			}
			if (ev.isCurrentConfiguration())
			{
				this.update(changedConfiguration);
			}
		}
		
		public virtual global::cytanor.config.ConfigKey getConfigKey()
		{
			return this.configKey;
		}
		
		internal static global::cytanor.config.ConfigKey keyOf(global::cytanor.config.ConfigValue cv)
		{
			return cv.configKey;
		}
		
		/// <summary>
		/// Bridges manager events to one ConfigValue. Type 0 events are always passed on. Type 2
		/// events are treated as modification events and passed on only when their changed keys
		/// include the owner's key.
		/// </summary>
		internal class ValueChangeListener : java.lang.Object, global::cytanor.config.ConfigurationChangeListener
		{
			internal global::cytanor.config.ConfigValue owner;
			
			internal ValueChangeListener(global::cytanor.config.ConfigValue cv)
			{
				this.owner = cv;
			}
			
			public virtual void configurationChanged(global::cytanor.config.ConfigurationChangeEvent ev)
			{
				if (ev.getType() == 0)
				{
					this.owner.fireValueChanged(ev);
					return ;
				}
				if (ev.getType() == 2 && ((global::cytanor.config.ConfigurationModificationEvent) ev).getChangedKeys().contains((object) global::cytanor.config.ConfigValue.keyOf(this.owner).getKey()))
				{
					this.owner.fireValueChanged(ev);
					return ;
				}
			}
		}
	}
	public class PreferencesProviderImpl : global::java.lang.Object, global::cytanor.config.PreferencesProvider
	{
		private string nodePath;
		
		public virtual bool isReadable(int scope)
		{
			return global::cytanor.config.ConfigurationManager.isReadable(scope);
		}
		
		public virtual bool isWriteable(int scope)
		{
			return global::cytanor.config.ConfigurationManager.isWriteable(scope);
		}
		
		public PreferencesProviderImpl(string prefNodePath)
		{
			this.nodePath = prefNodePath;
		}
		
		public virtual global::java.util.prefs.Preferences getRootForScope(int scope)
		{
			// System scope. The node is returned if it exists, or created if the scope is
			// writeable. A BackingStoreException is logged and then falls through to the
			// SecurityException, as does an unreadable scope.
			if (scope == 1)
			{
				if (this.isReadable(scope))
				{
					try
					{
						global::java.util.prefs.Preferences preferences = global::cytanor.lib.util.PreferencesUtils.systemRoot();
						if (preferences.nodeExists(this.nodePath))
						{
							return preferences.node(this.nodePath);
						}
						if (this.isWriteable(scope))
						{
							global::cytanor.logging.LogManager.getConfigLogger().info("Preferences node created: " + this.nodePath);
							return preferences.node(this.nodePath);
						}
					}
					catch (global::java.util.prefs.BackingStoreException backingStoreException)
					{
						global::cytanor.logging.LogManager.getConfigLogger().error(backingStoreException);
					}
				}
				throw new global::java.lang.SecurityException("cannot read from system prefs");
			}
			if (scope == 2)
			{
				// User scope needs no readable or writeable check, and node creates the path when
				// it is absent.
				return global::cytanor.lib.util.PreferencesUtils.userRoot().node(this.nodePath);
			}
			throw new global::java.lang.IllegalArgumentException("trying to sync to non-persistent scope " + scope);
		}
	}
	public class ConfigurationManagerImpl : global::cytanor.config.ConfigurationManagerImplBase
	{
		private bool stopped;
		
		private global::cytanor.config.ConfigurationManagerImpl.ConfigurationMonitor monitorThread;
		
		/// <summary>
		/// Uses the same fixed path for the provider and the base class, so both address one
		/// preferences node.
		/// </summary>
		public ConfigurationManagerImpl() : this(new global::cytanor.config.PreferencesProviderImpl("/com/solrivik/report/config/cc"), "/com/solrivik/report/config/cc")
		{
		}
		
		private ConfigurationManagerImpl(global::cytanor.config.PreferencesProvider prefProvider, string prefNodePath) : base(prefProvider, prefNodePath)
		{
			this.monitorThread = new global::cytanor.config.ConfigurationManagerImpl.ConfigurationMonitor(this);
			// The monitor starts here, before ISINIT is set, so its run loop may begin while
			// construction is still finishing.
			this.monitorThread.start();
			global::cytanor.config.ConfigurationManager.ISINIT = true;
		}
		
		public ConfigurationManagerImpl(string prefNodePath) : this(new global::cytanor.config.PreferencesProviderImpl(prefNodePath), prefNodePath)
		{
		}
		
		internal override void stopImpl()
		{
			// The flag is set before the thread is interrupted, so the monitor sees it in its
			// InterruptedException handler and exits without logging a warning.
			this.stopped = true;
			global::cytanor.thread.ThreadUtils.stopThread(this.monitorThread);
		}
		
		/// <summary>
		/// Scans the parsed license entries in order. It stops at the first valid entry, and also
		/// at an invalid entry for this application unless that entry is a trial whose version
		/// major differs from the running major. If no entry stops the scan, a trial key is
		/// requested and added to the front of the stored list unless the list already contains it.
		/// </summary>
		internal virtual void ensureTrialLicense()
		{
			try
			{
				global::cytanor.plugin.ServerPluginManager serverPluginManager = global::cytanor.plugin.ServerPluginManager.getInstance();
				// Waits for plugin initialisation before looking up the application description it
				// depends on.
				serverPluginManager.waitOnInitState(300);
				global::cytanor.plugin.ApplicationDescription applicationDescription = (global::cytanor.plugin.ApplicationDescription) serverPluginManager.getSingleInstance(ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value);
				string value = applicationDescription.getApplicationName();
				int major = applicationDescription.getVersion().getMajor();
				global::cytanor.config.Configuration current = base.getCurrent();
				string strValue = current.get(global::cytanor.config.ConfigKey.LICENSEKEY.getKey(), "");
				global::java.util.Iterator iterator = new global::cytanor.config.ConfigKeyParser().validate(strValue).iterator();
				while (iterator.hasNext())
				{
					global::cytanor.config.LicenseInfo licenseInfo = (global::cytanor.config.LicenseInfo) iterator.next();
					if (licenseInfo.isValid())
					{
						return ;
					}
					global::java.util.Map attributes = licenseInfo.getAttributes();
					if (global::java.lang.String.instancehelper_equals(value, attributes.get((object) "app")))
					{
						if (licenseInfo.isTrial())
						{
							string str = (string) attributes.get((object) "version");
							if (str == null)
							{
								return ;
							}
							if (major != new global::cytanor.shared.utils.Version(str).getMajor())
							{
								continue;
							}
							return ;
						}
						else
						{
							return ;
						}
					}
				}
				string text = global::cytanor.config.structure.core.CoreSystemStructureProvider.requestTrialLicenseKey();
				if (!strValue.Contains(text))
				{
					// For example, an empty stored value becomes just the trial key T, while a
					// stored value X becomes "T,X".
					current.put(global::cytanor.config.ConfigKey.LICENSEKEY.getKey(), global::java.lang.String.instancehelper_isEmpty(strValue) ? text : new global::java.lang.StringBuilder().append(text).append(',').append(strValue).toString());
					return ;
				}
			}
			catch (global::System.Exception exception)
			{
				global::cytanor.logging.LogManager.getConfigLogger().error(exception);
				return ;
			}
		}
		
		internal static bool isStopped(global::cytanor.config.ConfigurationManagerImpl cmi)
		{
			return cmi.stopped;
		}
		
		internal class ConfigurationMonitor : global::java.lang.Thread
		{
			internal global::cytanor.config.ConfigurationManagerImpl manager;
			
			internal ConfigurationMonitor(global::cytanor.config.ConfigurationManagerImpl cmi) : base("Configuration change monitor")
			{
				this.manager = cmi;
				// As a daemon, the monitor does not keep the JVM running once other threads end.
				this.setDaemon(true);
			}
			
			private void removeCryptoRestrictions()
			{
				// From Java 9 on, the crypto.policy security property selects the policy. Earlier
				// versions use reflection to clear the final bit (16) of JceSecurity.isRestricted
				// and set it to false. Failures on either path are only logged as warnings.
				if (global::cytanor.shared.utils.Version.getJavaVersion().getMajor() >= 9)
				{
					try
					{
						global::java.security.Security.setProperty("crypto.policy", "unlimited");
						return ;
					}
					catch (global::System.Exception exception)
					{
						global::cytanor.logging.LogManager.getConfigLogger().warn(exception);
						return ;
					}
				}
				try
				{
					global::java.lang.Class @class = global::java.lang.Class.forName("javax.crypto.JceSecurity");
					global::java.lang.reflect.Field declaredField = @class.getDeclaredField("isRestricted");
					((global::java.lang.reflect.AccessibleObject) declaredField).setAccessible(true);
					global::java.lang.reflect.Field declaredField2 = ClassLiteral<global::java.lang.reflect.Field>.Value.getDeclaredField("modifiers");
					((global::java.lang.reflect.AccessibleObject) declaredField2).setAccessible(true);
					declaredField2.setInt(declaredField, declaredField.getModifiers() & -17);
					declaredField.set(null, global::java.lang.Boolean.FALSE);
					return;
				}
				catch (global::System.Exception exception2)
				{
					global::cytanor.logging.LogManager.getConfigLogger().warn(exception2);
				}
			}

			public override void run()
			{
				cytanor.logging.LogID.setID("ConfMon");
				try
				{
					// Crypto setup and the first license parse run once before the loop, and any
					// exception from them is ignored so the monitor still starts polling.
					this.removeCryptoRestrictions();
					global::javax.crypto.Cipher.getInstance("RSA");
					global::cytanor.config.Configuration current = this.manager.currentConfig;
					if (current != null)
					{
						new global::cytanor.config.ConfigKeyParser().a(current.get(global::cytanor.config.ConfigKey.LICENSEKEY.getKey()));
					}
				}
				catch (global::System.Exception)
				{
				}
				this.manager.ensureTrialLicense();
				global::cytanor.persistence.Persistence.getInstance().registerListener(new global::cytanor.config.@internal.NodeRestarter());
				// Polls every 30000 ms. An interrupt ends the thread, and the stopped flag is
				// checked again after each sleep.
				for (;;)
				{
					try
					{
						global::java.lang.Thread.sleep(30000L);
					}
					catch (global::java.lang.InterruptedException interruptedException)
					{
						if (!global::cytanor.config.ConfigurationManagerImpl.isStopped(this.manager))
						{
							global::cytanor.logging.LogManager.getConfigLogger().warn(interruptedException);
						}
						return ;
					}
					if (global::cytanor.config.ConfigurationManagerImpl.isStopped(this.manager))
					{
						return ;
					}
					global::cytanor.config.ConfigurationImpl cut = (global::cytanor.config.ConfigurationImpl) this.manager.currentConfig;
					if (cut == null)
					{
						continue;
					}
					try
					{
						// Sync errors are logged but do not skip the timestamp check below.
						cut.sync();
					}
					catch (global::java.util.prefs.BackingStoreException backingStoreException)
					{
						global::cytanor.logging.LogManager.getConfigLogger().error(backingStoreException);
					}
					catch (global::java.lang.SecurityException securityException)
					{
						global::cytanor.logging.LogManager.getConfigLogger().error(securityException);
					}
					// A missing timestamp means nothing is reloaded for this round.
					string text = cut.get("timestamp");
					if (text == null)
					{
						continue;
					}
					long num = global::java.lang.Long.parseLong(text);
					if (this.manager.timestamp != num)
					{
						global::cytanor.logging.LogManager.getConfigLogger().debug("timestamp has changed ... fetching new configuration");
						// The timestamp is recorded before the reload, so a failed reload
						// returning null is not retried until the timestamp changes again.
						this.manager.timestamp = num;
						int scope = cut.getScope();
						string name = cut.getName();
						global::cytanor.config.Configuration fromBackingStore = this.manager.getFromBackingStore(scope, name);
						if (fromBackingStore != null)
						{
							// The swap is guarded by the lock on the manager's class. The type 0
							// event fired afterwards reaches every ValueChangeListener, and each
							// one re-reads its key from the new configuration.
							lock (global::java.lang.Object.instancehelper_getClass(this.manager))
							{
								this.manager.currentConfig = fromBackingStore;
							}
							this.manager.fireConfigurationChangeEvent(fromBackingStore, 0);
						}
					}
				}
			}
		}
	}
}
