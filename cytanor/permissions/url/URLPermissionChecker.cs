/*
 * Decides whether a report may be loaded from a URL, and throws AccessDeniedException when it may
 * not. checkReportLocation tries its rules in a fixed order: a global switch, plugin checkers, the
 * file, JNDI and local host switches, and then a configured list of allowed locations. The first
 * rule that accepts returns without error. The static constructor sets up the config values and
 * the plugin list, while initLocalHostNames fills the local host name set lazily for isLocalHost.
 * Directory entries for file URLs are tested by isInsideDirectory; all other entries go through
 * the prefix test in matchesLocation.
 */
namespace cytanor.permissions.url{
	using global::System;


	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class URLPermissionChecker : global::java.lang.Object
	{
	
	    /// <summary>
	    /// Checkers registered with the server plugin manager; any one of them may accept a URL
	    /// before the built-in rules run.
	    /// </summary>
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/permissions/url/PluginPermissionChecker;>;")]
	    private static global::java.util.List pluginCheckers;
	
	    /// <summary>
	    /// Lowercased names and addresses that count as this machine; stays null until
	    /// initLocalHostNames first runs.
	    /// </summary>
	    [global::IKVM.Attributes.Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
	    private static global::java.util.HashSet localHostNames;
	
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
	    private static global::cytanor.config.ConfigValue checkEnabled;
	
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
	    private static global::cytanor.config.ConfigValue allowFileLocations;
	
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
	    private static global::cytanor.config.ConfigValue allowJndiLocations;
	
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
	    private static global::cytanor.config.ConfigValue allowLocalHostLocations;
	
	    /// <summary>
	    /// Allowed location prefixes, read through StringArrayConfigValue so the raw setting
	    /// arrives already split into an array.
	    /// </summary>
	    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<[Ljava/lang/String;>;")]
	    private static global::cytanor.config.ConfigValue allowedLocations;
	
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 181, 117, 117, 117, 117 })]
	    static URLPermissionChecker()
	    {
	        pluginCheckers = global::cytanor.plugin.ServerPluginManager.getInstance().get(global::ikvm.@internal.ClassLiteral<global::cytanor.permissions.url.PluginPermissionChecker>.Value);
	        checkEnabled = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.REPOSITORY_ENABLED);
	        allowFileLocations = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.FILELOCATION_ENABLED);
	        allowJndiLocations = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.JNDILOCATION_ENABLED);
	        allowLocalHostLocations = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.LOCALHOST_ENABLED);
	        allowedLocations = new global::cytanor.permissions.url.URLPermissionChecker.StringArrayConfigValue(global::cytanor.config.ConfigKey.REPOSITORY);
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 66, 171, 107, 113, 113, 113, 113, 108, 146, 104, 
	116, 120, 24, 255, 1, 73, 227, 59, 131, 237, 69 })]
	    private static void initLocalHostNames()
	    {
	        // Runs only while the set is null, so the names are gathered once.
	        if (localHostNames == null)
	        {
	            try
	            {
	                URLPermissionChecker.localHostNames = new global::java.util.HashSet();
	                URLPermissionChecker.localHostNames.add("localhost");
	                URLPermissionChecker.localHostNames.add("127.0.0.1");
	                URLPermissionChecker.localHostNames.add("127.0.1.1");
	                URLPermissionChecker.localHostNames.add("0:0:0:0:0:0:0:1");
	                // Besides the fixed loopback names, the machine's own host name and every
	                // address and name it resolves to are added, lowercased to match isLocalHost.
	                var serverName = global::java.net.InetAddress.getLocalHost().getHostName();
	                URLPermissionChecker.localHostNames.add(serverName.ToLower());
	                foreach (var item in global::java.net.InetAddress.getAllByName(serverName))
	                {
	                    URLPermissionChecker.localHostNames.add(item.getHostAddress().ToLower());
	                    URLPermissionChecker.localHostNames.add(item.getHostName().ToLower());
	                }
	            }
	            catch (global::java.lang.Exception exception)
	            {
	                // The set was assigned before it was filled, so after a resolution failure the
	                // entries added so far are kept and the lookup is not tried again.
	                global::cytanor.logging.LogManager.getApplicationLogger().error(exception);
	            }
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 93, 98, 136, 104, 110, 156 })]
	    internal static bool isInsideDirectory(global::java.io.File f1, global::java.io.File f2)
	    {
	        // Both sides are compared after .. segments and links are resolved; getCanonicalPath
	        // may throw IOException, which the caller logs per entry.
	        global::System.String text = f1.getCanonicalPath();
	        global::System.String text2 = f2.getCanonicalPath();
	        {
	            // The trailing separator makes the test respect directory boundaries: with
	            // directory /reports, /reports/a.rpt matches, but /reports2/a.rpt and /reports
	            // itself do not.
	            if (!text2.EndsWith(global::java.io.File.separator, global::System.StringComparison.Ordinal))
	            {
	                text2 = new global::java.lang.StringBuilder().append(text2).append(global::java.io.File.separator).ToString();
	            }
	            return text.StartsWith(text2, global::System.StringComparison.Ordinal);
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.Throws(new string[] { "cytanor.permissions.AccessDeniedException" })]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 66, 119, 194, 127, 1, 138, 130, 131, 166, 104, 
	105, 104, 253, 69, 227, 61, 99, 127, 18, 173, 169, 127, 4, 183, 
	101, 194, 119, 111, 226, 69, 100, 151, 133, 105, 106, 194, 146, 106, 
	105, 142, 168, 147, 115, 149, 108, 131, 163, 127, 6, 226, 69, 3, 
	99, 237, 43, 236, 89, 140, 112, 127, 35, 124, 98, 99, 237, 70, 
	109, 144 })]
	    public static void checkReportLocation(global::java.net.URL url)
	    {
	        // With checking switched off, every URL is accepted.
	        if (!((global::java.lang.Boolean)URLPermissionChecker.checkEnabled.get()).booleanValue())
	        {
	            return;
	        }
	        global::java.util.Iterator iterator = URLPermissionChecker.pluginCheckers.iterator();
	        // The first plugin that returns true accepts the URL; a false result only moves on, so
	        // plugins can accept but never deny.
	        while (iterator.hasNext())
	        {
	            global::cytanor.permissions.url.PluginPermissionChecker pluginPermissionChecker = (global::cytanor.permissions.url.PluginPermissionChecker)iterator.next();
	            if (pluginPermissionChecker.checkReportLocation(url))
	            {
	                return;
	            }
	        }
	        URLPermissionChecker.initLocalHostNames();
	        try
	        {
	            // For a jar URL, the rules below look at the URL of the archive file rather than
	            // the entry inside it. If opening the connection fails, the error is logged and
	            // the original URL is checked unchanged.
	            global::java.net.URLConnection connection = url.openConnection();
	            if (connection is global::java.net.JarURLConnection)
	            {
	                global::java.net.JarURLConnection jarConnection = (global::java.net.JarURLConnection)connection;
	                url = jarConnection.getJarFileURL();
	            }
	        }
	        catch (global::System.Exception exception)
	        {
	            global::cytanor.logging.LogManager.getApplicationLogger().error(new global::java.lang.StringBuilder().append(global::java.lang.Throwable.instancehelper_getMessage(exception)).append("- while checking Report Location of ").append(url).ToString());
	            global::cytanor.logging.LogManager.getApplicationLogger().error(exception);
	        }
	        global::System.String protocol = url.getProtocol();
	        // persistence URLs are treated like file URLs, both for the file switch and for file:
	        // directory entries in the list.
	        global::System.Boolean isFile = global::System.String.Equals(protocol, "file") || global::System.String.Equals(protocol, "persistence");
	        if (((global::java.lang.Boolean)URLPermissionChecker.allowFileLocations.get()).booleanValue() && isFile)
	        {
	            return;
	        }
	        if (((global::java.lang.Boolean)URLPermissionChecker.allowJndiLocations.get()).booleanValue() && global::System.String.Equals(protocol, "jndi"))
	        {
	            return;
	        }
	        // url.getHost() can be empty, for example for file URLs, and isLocalHost rejects an
	        // empty host.
	        if (((global::java.lang.Boolean)URLPermissionChecker.allowLocalHostLocations.get()).booleanValue() && URLPermissionChecker.isLocalHost(url.getHost()))
	        {
	            return;
	        }
	        global::System.String[] array = (global::System.String[])URLPermissionChecker.allowedLocations.get();
	        // An empty list skips both the list match and the user info retry, so the URL is
	        // denied.
	        if (array.Length > 0)
	        {
	            global::System.String text = url.ToString();
	            global::System.Int32 i = 0;
	            while (i < array.Length)
	            {
	                try
	                {
	                    global::System.String text2 = array[i];
	                    if (isFile && text2.StartsWith("file:", global::System.StringComparison.Ordinal))
	                    {
	                        // A file URL is matched against a file: entry as a directory. The URL
	                        // path is percent-decoded, so %20 becomes a space, and the entry loses
	                        // its 5-character file: prefix.
	                        if (URLPermissionChecker.isInsideDirectory(new global::java.io.File(global::System.Uri.UnescapeDataString(url.getFile())), new global::java.io.File(text2.Substring(5))))
	                        {
	                            return;
	                        }
	                    }
	                    else
	                    {
	                        // Every other pair is a string prefix test on the full URL text; the
	                        // user info flag tells matchesLocation whether a ':' after the host
	                        // may be a port.
	                        if (URLPermissionChecker.matchesLocation(text, text2, url.getUserInfo() != null))
	                        {
	                            return;
	                        }
	                    }
	                }
	                catch (global::java.io.IOException ioException)
	                {
	                    // An IOException rules out only this entry; the loop goes on with the next
	                    // one.
	                    global::cytanor.logging.LogManager.getApplicationLogger().error(ioException);
	                }
	                i++;
	            }
	            if (url.getUserInfo() != null)
	            {
	                try
	                {
	                    global::System.Int32 num = text.IndexOf(url.getUserInfo(), global::System.StringComparison.Ordinal);
	                    global::java.net.URL url2 = new global::java.net.URL(new global::java.lang.StringBuilder().append(text.Substring(0, num)).append(text.Substring(num + url.getUserInfo().Length + 1)).ToString());
	                    URLPermissionChecker.checkReportLocation(url2);
	                    return;
	                }
	                catch (global::java.net.MalformedURLException malformedUrlException)
	                {
	                    // A URL that cannot be rebuilt is logged and then denied below.
	                    global::cytanor.logging.LogManager.getApplicationLogger().error(malformedUrlException);
	                }
	            }
	        }
	        if (global::cytanor.logging.LogManager.getApplicationLogger().isDebug())
	        {
	            global::cytanor.logging.LogManager.getApplicationLogger().debug("Report location invalid!");
	        }
	        // Reached only when no rule accepted; the URL is passed as the detail argument of the
	        // IllegalPath error.
	        throw new global::cytanor.permissions.AccessDeniedException(global::cytanor.error.BaseErrorCode.IllegalPath, new object[]
	        {
	            url
	        });
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    private static global::System.Boolean matchesLocation(global::System.String text, global::System.String prefix, global::System.Boolean hasUserInfo)
	    {
	        if (!text.StartsWith(prefix, global::System.StringComparison.Ordinal))
	        {
	            return false;
	        }
	        if (text.Length == prefix.Length)
	        {
	            return true;
	        }
	        global::System.Int32 schemeEnd = prefix.IndexOf("://", global::System.StringComparison.Ordinal);
	        if (schemeEnd < 0)
	        {
	            return true;
	        }
	        global::System.Int32 authorityStart = schemeEnd + 3;
	        if (prefix.Length == authorityStart || prefix.IndexOfAny(new global::System.Char[] { '/', '?', '#' }, authorityStart) >= 0)
	        {
	            return true;
	        }
	        global::System.Char next = text[prefix.Length];
	        return next == '/' || next == '?' || next == '#' || (next == ':' && !hasUserInfo);
	    }

	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 89, 66, 102, 105 })]
	    public static global::System.Boolean isLocalHost(global::System.String host)
	    {
	        {
	            URLPermissionChecker.initLocalHostNames();
	            // Lowercased to match the set, which holds only lowercase entries; an empty host
	            // is never local.
	            host = host.ToLower();
	            return !global::cytanor.lib.util.StringFunctions.isEmpty(host) && URLPermissionChecker.localHostNames.contains(host);
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(28)]
	    public URLPermissionChecker()
	        : base()
	    {
	    }
	
	    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<[Ljava/lang/String;>;")]
	    [global::IKVM.Attributes.EnclosingMethod(null, null, null)]
	    sealed class StringArrayConfigValue : global::cytanor.config.ConfigValue
	    {
	        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	        [global::IKVM.Attributes.LineNumberTable(37)]
	        internal StringArrayConfigValue(global::cytanor.config.ConfigKey ck)
	            : base(ck)
	        {
	        }
	
	        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	        [global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" })]
	        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 106, 143 })]
	        protected internal override global::System.Object convert([global::IKVM.Attributes.DynamicAnnotation(new object[]
	        {
	            (byte)64,
	            "Ljavax/annotation/Nonnull;"
	        })]global::System.String strValue)
	        {
	            global::System.String text = strValue;
	            return (text.Length <= 0) ? new global::System.String[0] : global::java.lang.String.instancehelper_split(text, "[;,]");
	        }
	    }
	}
}
