/*
 * Starts the report web server inside the running JVM, either through the public constructor or
 * through the command-line main. main collects system properties whose keys start with "cc:" in
 * any letter case, strips that prefix and merges them with the current configuration's properties.
 * The internal constructor makes a non-empty property set into a new temporary configuration
 * through ApplyConfiguration, then calls StartServer. StartServer writes the port and bind options
 * into the plugin manager's start properties, registers the instance as properties validator only
 * for subclasses, triggers the locked startup, and throws IllegalStateException when the plugin
 * manager or the webserver plugin is not ready. The checkProperties hooks do nothing unless a
 * subclass overrides them.
 */
using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::IKVM.Attributes;
using global::IKVM.Runtime;
using global::java.lang;

namespace cytanor.report
{
    /// <summary>
    /// Marked obsolete for both .NET and Java callers. Its PropertiesChecker callbacks are empty in
    /// this class.
    /// </summary>
    [global::System.Obsolete]
    [SourceFile("SourceFile")]
    [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
    public class WebServerStarter : global::java.lang.Object, cytanor.report.PropertiesChecker
    {
        [LineNumberTable(new byte[] { 159, 122, 97, 67, 105, 104, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        internal WebServerStarter(bool autodetectPort, global::java.util.Properties properties)
        {
            // The supplied properties become the current configuration before StartServer runs the
            // startup sequence.
            this.ApplyConfiguration(properties);
            this.StartServer(true, autodetectPort, null, 0);
        }
        
        [LineNumberTable(new byte[] { 159, 107, 129, 67, 103, 110, 110, 145, 177, 104, 115, 
                100, 142, 102, 180, 99, 116, 131, 103, 134, 134, 110, 127, 8, 
                105, 101, 139, 137, 110, 145 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.IllegalStateException"
        })]
        private void StartServer(bool start, bool autodetectPort, string bindAddress, int port)
        {
            global::cytanor.plugin.ServerPluginManager serverPluginManager = global::cytanor.plugin.ServerPluginManager.getInstance();
            // If the manager already reports INIT before startup is triggered, the method throws.
            // The message depends on whether the webserver plugin is loaded.
            if (serverPluginManager.getState() == global::cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT)
            {
                if (serverPluginManager.isPluginLoaded("webserver"))
                {
                    global::System.String msg0 = "There is already one server running in this JVM. You can start only once.";
                    throw new global::java.lang.IllegalStateException(msg0);
                }
                global::System.String msg1 = "There is no webserver plugin. Please add webserver.zip to the plugins directory.";
                throw new global::java.lang.IllegalStateException(msg1);
            }
            global::java.util.Properties properties = serverPluginManager.getStartProperties();
            // autodetectPort is always written. bindAddress and serverPort are written only when
            // given, so a null address or a port of 0 or less leaves any existing value alone.
            // Port 8080, for example, stores "8080" under serverPort.
            properties.setProperty("autodetectPort", global::java.lang.Boolean.toString(autodetectPort));
            if (bindAddress != null)
            {
                properties.setProperty("bindAddress", bindAddress);
            }
            if (port > 0)
            {
                properties.setProperty("serverPort", global::java.lang.Integer.toString(port));
            }
            global::cytanor.report.WebServerStarter standaloneServerWrapper = null;
            // Only a subclass instance is registered as PropertiesValidator. A plain
            // WebServerStarter registers null.
            if (this.GetType() != typeof(global::cytanor.report.WebServerStarter))
            {
                standaloneServerWrapper = this;
            }
            global::cytanor.report.ReportRuntimeSupport.PropertiesValidator = standaloneServerWrapper;
            global::cytanor.report.LogConfiguration.SetDefaultLogFile();
            global::cytanor.report.ReportRuntimeSupport.StartupLocked();
            // After startup the manager must be in INIT. Any other state is reported with the
            // manager's stored throwable attached as the cause, when there is one.
            if (serverPluginManager.getState() != global::cytanor.plugin.ServerPluginManager.ServerPluginManagerState.INIT)
            {
                global::java.lang.IllegalStateException exp = new global::java.lang.IllegalStateException("Plugin Manager was not init: " + serverPluginManager.getState());
                global::System.Exception cause = serverPluginManager.getThrowable();
                if (cause != null)
                {
                    global::java.lang.Throwable.instancehelper_initCause(exp, cause);
                }
                throw exp;
            }
            // Even after a successful init, startup fails here when the webserver plugin is not
            // present.
            if (!serverPluginManager.isPluginLoaded("webserver"))
            {
                global::System.String msg2 = "There is no webserver plugin. Please add webserver.zip to the plugins directory.";
                throw new global::java.lang.IllegalStateException(msg2);
            }
        }
        
        [LineNumberTable(new byte[] { 159, 112, 66, 109, 103, 127, 1, 106, 104, 138 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyConfiguration(global::java.util.Properties p)
        {
            // A null or empty property set leaves the current configuration unchanged.
            if (p != null && p.size() > 0)
            {
                global::cytanor.config.ConfigurationManager configurationManager = global::cytanor.config.ConfigurationManager.getInstance();
                // The temporary name is "temp " followed by the millisecond clock value. The new
                // configuration receives every given property and then becomes current.
                global::System.String str = "temp " + global::java.lang.System.currentTimeMillis();
                global::cytanor.config.Configuration configuration = configurationManager.create(4, str);
                configuration.putAll(p);
                configurationManager.setCurrent(configuration);
            }
        }
        
        // Empty in this class, so engine property checks accept everything unless a subclass
        // overrides this method.
        [LineNumberTable(299)]
        [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        [global::System.Obsolete]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        public virtual void checkProperties(global::cytanor.report.Engine engine, global::java.util.Properties prop)
        {
        }
        
        // Empty in this class, so property checks pass unless a subclass overrides this method.
        [LineNumberTable(257)]
        [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        [global::System.Obsolete]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        public virtual void checkProperties(global::java.util.Properties props)
        {
        }
        
        [LineNumberTable(new byte[] { 159, 133, 98, 105, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        public WebServerStarter()
        {
            // Applies no configuration and turns port autodetection off, so startup uses only the
            // existing configuration and start properties.
            this.StartServer(true, false, null, 0);
        }
        
        [LineNumberTable(new byte[] { 
            159, 95, 130, 103, 104, 103, 127, 1, 106, 127, 3, 159, 6, 134, 106, 104, 
            106, 106, 105, 132, 221, 227, 61, 99, 109, 135
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void main(string[] argv)
        {
            try
            {
                // Only String keys starting with "cc:" in any letter case are taken. For
                // -Dcc:serverPort=9000, the key "cc:serverPort" becomes "serverPort" with value
                // "9000". The prefix is cut from the key as written, so the rest of the key keeps
                // its case.
                global::java.util.Properties sysProps = global::java.lang.System.getProperties();
                global::java.util.Set entrySs = sysProps.entrySet();
                global::java.util.Properties others = new global::java.util.Properties();
                
                global::java.util.Iterator entrySsIt = entrySs.iterator();
                while (entrySsIt.hasNext())
                {
                    global::java.util.Map.Entry entry = (global::java.util.Map.Entry)entrySsIt.next();
                    object entryKey = entry.getKey();
                    if (entryKey is global::System.String && global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase((global::System.String)entryKey), "cc:"))
                    {
                        global::System.String propName = global::java.lang.String.instancehelper_substring((global::System.String)entryKey, "cc:".Length);
                        others.put(propName, entry.getValue());
                    }
                }
                
                // When prefixed properties exist, they are added over the current configuration's
                // properties and that merged set is passed on. With none, an empty set reaches the
                // constructor and no new configuration is created.
                if (others.size() > 0)
                {
                    global::cytanor.config.ConfigurationManager useProps = global::cytanor.config.ConfigurationManager.getInstance();
                    global::cytanor.config.Configuration configuration = useProps.getCurrent();
                    global::java.util.Properties p = configuration.getProperties();
                    p.putAll(others);
                    others = p;
                }
                // The instance is not kept: constructing it does the configuration and startup.
                new global::cytanor.report.WebServerStarter(false, others);
            }
            catch (global::System.Exception e)
            {
                // Any failure during collection or startup is logged to the configuration logger
                // and ends the process with exit code 1.
                global::cytanor.logging.LogManager.getConfigLogger().error(e);
                global::java.lang.System.exit(1);
            }
        }
        
        [LineNumberTable(new byte[] { 159, 76, 130, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        [global::System.Obsolete]
        public virtual void checkProperties(global::java.util.Properties props, object req)
        {
            // Ignores the request object and forwards to the one-argument check.
            this.checkProperties(props);
        }
        
        [LineNumberTable(new byte[] { 159, 65, 66, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        [global::System.Obsolete]
        public virtual void checkProperties(global::cytanor.report.Engine engine, global::java.util.Properties prop, object req)
        {
            // Ignores the request object and forwards to the engine-and-properties check.
            this.checkProperties(engine, prop);
        }
        
        // Empty in this class, so HTML page properties pass unchanged unless a subclass overrides
        // this method.
        [LineNumberTable(319)]
        [global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        [global::System.Obsolete]
        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        public virtual void checkHtmlPageProperties(global::java.util.Properties props)
        {
        }
    }
}
