/*
 * Starts an embedded server through the shared ServerPluginManager singleton and reports on it.
 * Every constructor goes through startServer, which writes the autodetect flag, bind address and
 * port into the manager's start properties. It then runs the startup calls and checks that the
 * manager reached INIT with the "webserver" plugin loaded. The static main gathers "cc:"-prefixed
 * JVM system properties and starts a listener with them as a temporary configuration. getUrlString
 * and getPort read the "UrlString" entry from the same start properties. stop resets the manager,
 * and isRunning repeats the INIT-plus-plugin test.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace cytanor.report
{
	public class Listener:
		global::java.lang.Object,
		global::cytanor.report.PropertiesChecker
	{
		
		/// <summary>
		/// Installs the temporary configuration before startup so that the server starts with it as
		/// the current configuration; main builds its listener through this constructor.
		/// </summary>
		internal Listener(bool autodetectPort, java.util.Properties tempConfig) : base()
		{
			bool flag = autodetectPort;
			this.setTemporaryConfiguration(tempConfig);
			this.startServer(true, flag, null, 0);
		}
		
		private void startServer(bool register, bool autodetectPort, string bindAddress, int port)
		{
			bool flag = autodetectPort;
			cytanor.plugin.ServerPluginManager serverPluginManager = cytanor.plugin.ServerPluginManager.getInstance();
			// INIT before anything has run means an earlier start in this process already
			// succeeded, or succeeded without the plugin, so a second start always throws.
			if (serverPluginManager.getState() == cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT)
			{
				if (serverPluginManager.isPluginLoaded("webserver"))
				{
					throw new global::java.lang.IllegalStateException("There is already one server running in this JVM. You can start only once.");
				}
				throw new global::java.lang.IllegalStateException("There is no webserver plugin. Please add webserver.zip to the plugins directory.");
			}
			// A null bind address or a port of zero or less leaves whatever those keys already
			// hold in the start properties.
			java.util.Properties startProperties = serverPluginManager.getStartProperties();
			startProperties.setProperty("autodetectPort", global::java.lang.Boolean.toString(flag));
			if (bindAddress != null)
			{
				startProperties.setProperty("bindAddress", bindAddress);
			}
			if (port > 0)
			{
				startProperties.setProperty("serverPort", global::java.lang.Integer.toString(port));
			}
			global::cytanor.report.Listener owner = null;
			// Only a subclass instance is stored as the owner; a plain Listener stores null.
			if (this.GetType() != typeof(global::cytanor.report.Listener))
			{
				owner = this;
			}
			DesignerSupport.acu = owner;
			d.ez();
			DesignerSupport.oq();
			// After the startup calls, any state other than INIT is a failure, and the manager's
			// throwable, if any, becomes the cause.
			if (serverPluginManager.getState() != cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT)
			{
				global::java.lang.IllegalStateException notInitialized = new global::java.lang.IllegalStateException("Plugin Manager was not init: " + serverPluginManager.getState());
				global::System.Exception cause = serverPluginManager.getThrowable();
				if (cause != null)
				{
					notInitialized.initCause(cause);
				}
				throw notInitialized;
			}
			// Reaching INIT without the plugin loaded also fails, with the same message as the
			// early check.
			if (!serverPluginManager.isPluginLoaded("webserver"))
			{
				throw new global::java.lang.IllegalStateException("There is no webserver plugin. Please add webserver.zip to the plugins directory.");
			}
		}
		
		private void setTemporaryConfiguration(java.util.Properties p)
		{
			// A null or empty set of properties leaves the current configuration untouched.
			if (p != null && ((java.util.Hashtable)(object)p).size() > 0)
			{
				cytanor.config.ConfigurationManager instance = cytanor.config.ConfigurationManager.getInstance();
				// The millisecond clock makes the name, for example "temp 12345" when the clock
				// reads 12345.
				string name = "temp " + java.lang.System.currentTimeMillis().ToString();
				cytanor.config.Configuration configuration = instance.create(4, name);
				configuration.putAll((java.util.Map)p);
				instance.setCurrent(configuration);
			}
		}
		
		[Obsolete]
		public virtual void checkProperties(global::cytanor.report.Engine engine, java.util.Properties prop)
		{
		}
		
		[Obsolete]
		public virtual void checkProperties(java.util.Properties props)
		{
		}
		
		/// <summary>
		/// Throws if the manager has no start properties or they contain no "UrlString" entry.
		/// </summary>
		public virtual string getUrlString()
		{
			java.util.Properties startProperties = cytanor.plugin.ServerPluginManager.getInstance().getStartProperties();
			if (startProperties == null || startProperties.getProperty("UrlString") == null)
			{
				throw new global::java.lang.IllegalStateException("No connector added to Listener. Please specify at least one connector.");
			}
			return startProperties.getProperty("UrlString");
		}
		
		public Listener() : base()
		{
			this.startServer(true, false, null, 0);
		}
		
		public Listener(bool autodetectPort) : base()
		{
			bool flag = autodetectPort;
			this.startServer(true, flag, null, 0);
		}
		
		public Listener(bool autodetectPort, string bindAddress) : base()
		{
			bool flag = autodetectPort;
			this.startServer(true, flag, bindAddress, 0);
		}
		
		/// <summary>
		/// The int-port constructors set "serverPort" only when the port is positive, so new
		/// Listener(0) keeps the existing setting.
		/// </summary>
		public Listener(int port) : base()
		{
			this.startServer(false, false, null, port);
		}
		
		public Listener(bool autodetectPort, int port) : base()
		{
			bool flag = autodetectPort;
			this.startServer(false, flag, null, port);
		}
		
		public static void main(string[] argv)
		{
			try
			{
				java.util.Properties properties = java.lang.System.getProperties();
				java.util.Set set = ((java.util.Hashtable)properties).entrySet();
				java.util.Properties properties2 = new java.util.Properties();
				java.util.Iterator iterator = set.iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)(object)iterator.next();
					object objectx = entry.getKey();
					// The prefix test ignores case, but the stored key keeps its own case, so
					// "CC:Foo" is stored as "Foo".
					if (objectx is string && java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toLowerCase((string)objectx), "cc:"))
					{
						((java.util.Hashtable)properties2).put((object)java.lang.String.instancehelper_substring((string)objectx, java.lang.String.instancehelper_length("cc:")), entry.getValue());
					}
				}
				// Matching keys are copied over the current configuration's properties, and that
				// merged set becomes the temporary configuration; with no matches an empty set is
				// passed and nothing is installed.
				if (((java.util.Hashtable)properties2).size() > 0)
				{
					cytanor.config.ConfigurationManager instance = cytanor.config.ConfigurationManager.getInstance();
					cytanor.config.Configuration current = instance.getCurrent();
					java.util.Properties properties3 = current.getProperties();
					((java.util.Hashtable)properties3).putAll((java.util.Map)properties2);
					properties2 = properties3;
				}
				// The instance is not kept; the server state lives in the plugin manager.
				new Listener(false, properties2);
			}
			catch (global::System.Exception ex)
			{
				// Any failure during collection or startup is logged and ends the process with
				// exit code 1.
				cytanor.logging.LogManager.getConfigLogger().error((object)ex);
				java.lang.System.exit(1);
			}
		}
		
		public virtual int getPort()
		{
			try
			{
				// java.net.URL returns -1 when the URL string has no explicit port.
				return new java.net.URL(this.getUrlString()).getPort();
			}
			catch (java.net.MalformedURLException x)
			{
				throw new global::java.lang.IllegalStateException(x);
			}
		}
		
		[Obsolete]
		public virtual void checkProperties(java.util.Properties props, object req)
		{
			this.checkProperties(props);
		}
		
		[Obsolete]
		public virtual void checkProperties(global::cytanor.report.Engine engine, java.util.Properties prop, object req)
		{
			this.checkProperties(engine, prop);
		}
		
		[Obsolete]
		public virtual void checkHtmlPageProperties(java.util.Properties props)
		{
		}
		
		/// <summary>
		/// Resetting the shared manager affects every Listener in the process, not just this one.
		/// </summary>
		public virtual void stop()
		{
			cytanor.plugin.ServerPluginManager.getInstance().reset();
		}
		
		/// <summary>
		/// Reads the state twice from the singleton; true only when it is INIT and the webserver
		/// plugin is loaded.
		/// </summary>
		public virtual bool isRunning()
		{
			return cytanor.plugin.ServerPluginManager.getInstance().getState() == cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT && cytanor.plugin.ServerPluginManager.getInstance().isPluginLoaded("webserver");
		}
	}
}
