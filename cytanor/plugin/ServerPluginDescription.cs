/*
 * Describes one server plugin using a set of properties, which come either from its descriptor or
 * from the PluginInfo annotation copied by create, and builds the class loader the plugin runs in.
 * The constructor checks entrypoint and id, parses version and the semicolon lists, and, when a
 * loader is supplied, may push the plugin's internal jars into that loader. Without a supplied
 * loader, getClassLoader lazily calls createDependencyClassLoader. That method gathers URLs
 * through getClassPathURLs, which extracts internal jars from the plugin archive into a temp
 * directory, and then maps host package names onto the host loader. loadServerPlugin then
 * instantiates the entrypoint through that loader, and getDisplayName reads localized texts from a
 * bundle found through the same loader.
 */
namespace cytanor.plugin
{
	using System;

	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class ServerPluginDescription : global::java.lang.Object
	{
		/// <summary>
		/// Raw settings that every other field is derived from. Later calls also read entrypoint,
		/// version, description, icon, internal and external from it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.util.Properties props;

		/// <summary>
		/// Plugin resource holding the archive that extractJars reads internal jars from. It is
		/// null when the description comes from the two-argument create.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.plugin.fs.ResourceFile location;

		/// <summary>
		/// Required, since the constructor throws without it. It also names the classpath override
		/// property, the id.jar archive entry and the translation zip.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string id;

		/// <summary>
		/// Parsed from the version property, and 0 when that is missing or not a number.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private float version;

		/// <summary>
		/// Either the loader given to the constructor or one built on the first getClassLoader
		/// call, which locks this instance while creating it.
		/// </summary>
		private global::java.lang.ClassLoader classLoader;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private global::java.util.List dependencyIds;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private global::java.util.List optionalDependencyIds;

		/// <summary>
		/// Filled from the initAfter property.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private global::java.util.List preInitIds;

		/// <summary>
		/// Checked by createDependencyClassLoader for rootAccess.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.util.List flags;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string group;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private global::java.util.List permissions;

		/// <summary>
		/// Null when the packages property is blank, otherwise its semicolon-separated parts.
		/// </summary>
		private string[] packages;

		/// <summary>
		/// Set by create, setServerPlugin or loadServerPlugin; once set, loadServerPlugin leaves it
		/// alone.
		/// </summary>
		private global::cytanor.plugin.ServerPlugin serverPlugin;

		/// <summary>
		/// Target directory for extracted jars; null means the java.io.tmpdir system directory.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.io.File tempDir;

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 246, 98, 108, 105, 137, 220, 243, 61, 98,
			113, 185, 150
		})]
		public virtual global::java.lang.ClassLoader getClassLoader()
		{
			// Double-checked lazy creation. The outer test skips the lock once the loader exists,
			// and the inner test keeps a thread that waited on the lock from building a second
			// loader.
			if (this.classLoader == null)
			{
				lock (this)
				{
					if (this.classLoader == null)
					{
						try
						{
							this.classLoader = this.createDependencyClassLoader();
						}
						catch (global::java.lang.ClassNotFoundException ex)
						{
							// Fallback when the dependency loader can't be built, for example when
							// createDependencyClassLoader wraps an IOException. The plugin then
							// sees only system classes, and addDependency becomes a no-op.
							this.classLoader = global::java.lang.ClassLoader.getSystemClassLoader(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
							global::cytanor.logging.LogManager.getConfigLogger().error(ex);
						}
					}
				}
			}
			return this.classLoader;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(483)]
		public virtual global::java.util.List getDependencyIds()
		{
			return this.dependencyIds;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(669)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getDescription(global::java.util.Locale locale)
		{
			// Goes through getDisplayName, so a plugin.description bundle entry wins over the
			// description_<language> and description properties.
			return this.getDisplayName("description", locale);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 8, 98, 131, 114, 106, 127, 6, 111, 127,
			29, 227, 70, 159, 160, 68, 105, 134, 105, 134,
			127, 14, 101, 147, 132, 104, 159, 9, 191, 30,
			3, 163, 107, 142, 107, 102, 137, 163, 106, 132
		})]
		public virtual string getDisplayName(string key, global::java.util.Locale locale)
		{
			// Declared outside the try so the permissions branch can reuse the bundle; it stays
			// null when no bundle was found.
			global::java.util.ResourceBundle resourceBundle = null;
			try
			{
				string property = this.props.getProperty("entrypoint");
				int num = global::java.lang.String.instancehelper_lastIndexOf(property, 46);
				// The bundle lives in the entrypoint's package. For com.acme.Main, lastIndexOf
				// gives 8, substring(0, 9) keeps com.acme., and the bundle is
				// com.acme.structure.i18n.ConfigStructure. With no dot, -1 + 1 keeps nothing and
				// the bare name is used.
				string text = global::java.lang.String.instancehelper_substring(property, 0, num + 1) + "structure.i18n.ConfigStructure";
				resourceBundle = cytanor.classloader.LoaderUtils.getBundle(text, locale, this.getClassLoader());
				// A found key returns at once. A missing bundle or a missing plugin.<key> entry
				// throws MissingResourceException and falls through to the property-based values
				// below.
				return resourceBundle.getString("plugin." + key);
			}
			catch (global::java.util.MissingResourceException)
			{
			}
			string text3;
			switch (key)
			{
			// group and id share the capitalizing tail after the switch; every other case returns
			// directly.
			case "group":
				text3 = this.group;
				break;
			case "id":
				text3 = this.id;
				break;
			case "description":
				// Language-specific text comes first, such as description_de for a German locale,
				// then the plain description. The result is null when neither is set.
				string property2 = this.props.getProperty("description_" + locale.getLanguage());
				if (property2 == null)
				{
					property2 = this.props.getProperty("description");
				}
				return property2;
			case "permissions":
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				// Each permission name is translated through Permissions.<name> and joined with ",
				// ". No permissions gives an empty string.
				global::java.util.Iterator iterator = this.permissions.iterator();
				while (iterator.hasNext())
				{
					string text4 = (string)iterator.next();
					try
					{
						text4 = resourceBundle.getString("Permissions." + text4);
					}
					catch (global::System.Exception)
					{
					}
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append(", ");
					}
					stringBuilder.append(text4);
				}
				return stringBuilder.ToString();
			default:
				// Unknown keys yield null.
				return null;
			}
			// Empty values are returned as they are, since charAt(0) would fail on them; group
			// defaults to an empty string.
			if (cytanor.lib.util.StringFunctions.isEmpty(text3))
			{
				return text3;
			}
			// Only the first character is upper-cased, so group tools gives Tools and id myPlugin
			// gives MyPlugin.
			return new global::java.lang.StringBuilder().append(global::java.lang.Character.toUpperCase(global::java.lang.String.instancehelper_charAt(text3, 0))).append(global::java.lang.String.instancehelper_substring(text3, 1)).ToString();
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(509)]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::java.util.List getFlags()
		{
			return this.flags;
		}

		[global::IKVM.Attributes.LineNumberTable(518)]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getGroup()
		{
			// Empty string, never null, when the group property is absent.
			return this.group;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(492)]
		public virtual global::java.util.List getOptionalDependencyIds()
		{
			return this.optionalDependencyIds;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(527)]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::java.util.List getPermissions()
		{
			return this.permissions;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(678)]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getVersionString()
		{
			// Raw property text, unlike the parsed version field. loadServerPlugin compares this
			// value with the annotation's version.
			return this.props.getProperty("version");
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(176)]
		public static global::cytanor.plugin.ServerPluginDescription create(global::cytanor.plugin.ServerPlugin serverPlugin, global::java.lang.ClassLoader loader)
		{
			// Passes no location or temp directory, so the constructor skips internal-jar
			// injection and the loader defaults to the plugin class's own.
			return global::cytanor.plugin.ServerPluginDescription.create(serverPlugin, null, null, loader);
		}

		[global::IKVM.Attributes.LineNumberTable(428)]
		public virtual string getId()
		{
			return this.id;
		}

		/// <summary>
		/// Passes a null loader, so the class loader is built later by getClassLoader from the
		/// plugin archive and tempDir. Throws ClassNotFoundException when props has no entrypoint.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.ClassNotFoundException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 122, 66, 109
		})]
		public ServerPluginDescription(global::java.util.Properties props, global::cytanor.plugin.fs.ResourceFile location, global::java.io.File tempDir) : this(props, location, tempDir, null)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 241, 130, 104, 105, 144
		})]
		public virtual void addDependency(string packageName, global::java.lang.ClassLoader cl)
		{
			// Creates the loader if needed. A supplied or fallback loader is not a
			// DependencyClassLoader, so in that case the mapping is silently dropped.
			global::java.lang.ClassLoader classLoader = this.getClassLoader();
			if (classLoader is DependencyClassLoader)
			{
				((DependencyClassLoader)classLoader).addClassLoader(packageName, cl);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.ClassNotFoundException",
			"java.lang.InstantiationException",
			"java.lang.IllegalAccessException",
			"java.lang.IllegalStateException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 29, 66, 108, 114, 110, 173, 119, 113, 116,
			223, 64, 141
		})]
		protected internal virtual void loadServerPlugin()
		{
			// Returns early for descriptions made by create or setServerPlugin, and on repeat
			// calls.
			if (this.serverPlugin != null)
			{
				return;
			}
			string property = this.props.getProperty("entrypoint");
			// Loads through the plugin's loader, so the entrypoint resolves against the extracted
			// jars and the mapped host packages.
			global::java.lang.Class @class = this.getClassLoader().loadClass(property);
			// The class needs an accessible no-argument constructor.
			object obj = @class.newInstance(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
			global::cytanor.plugin.PluginInfo pluginInfo = (global::cytanor.plugin.PluginInfo)(object)global::java.lang.Object.instancehelper_getClass(obj).getAnnotation(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.PluginInfo>.Value);
			// Runs only in debug mode and only when the class carries PluginInfo. For example,
			// version 1.2 in props against 1.3 in the annotation throws and leaves serverPlugin
			// unset.
			if (global::cytanor.lib.util.DebugUtils.DEBUG && pluginInfo != null && !global::java.util.Objects.equals(this.getVersionString(), pluginInfo.version()))
			{
				string text = "Plugin declaration '" + pluginInfo.id() + "' version (" + this.getVersionString() + ") is different to its implemented version (" + pluginInfo.version() + ")";
				throw new global::java.lang.IllegalStateException(text);
			}
			// The cast comes last, so a class that isn't a ServerPlugin fails with
			// ClassCastException and nothing is stored.
			this.serverPlugin = (global::cytanor.plugin.ServerPlugin)obj;
		}

		[global::IKVM.Attributes.LineNumberTable(436)]
		internal virtual float getVersion()
		{
			return this.version;
		}

		[global::IKVM.Attributes.LineNumberTable(650)]
		public virtual global::cytanor.plugin.fs.ResourceFile getLocation()
		{
			return this.location;
		}

		[global::IKVM.Attributes.LineNumberTable(642)]
		public virtual string[] getPackages()
		{
			return this.packages;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(500)]
		public virtual global::java.util.List getPreInitIds()
		{
			return this.preInitIds;
		}

		[global::IKVM.Attributes.LineNumberTable(474)]
		public virtual global::cytanor.plugin.ServerPlugin getServerPlugin()
		{
			return this.serverPlugin;
		}

		/// <summary>
		/// Shared by the public constructor, which passes a null loader, and by create, which
		/// normally passes a non-null one.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.ClassNotFoundException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 119, 66, 105, 104, 104, 104, 109, 100, 145,
			114, 105, 241, 69, 191, 5, 3, 99, 135, 136,
			114, 114, 114, 114, 119, 146, 115, 112, 179, 104,
			137, 110, 122, 110, 125, 106, 159, 38, 127, 6,
			105, 123, 191, 27, 3, 99, 237, 55, 236, 79
		})]
		private ServerPluginDescription(global::java.util.Properties props, global::cytanor.plugin.fs.ResourceFile location, global::java.io.File tempDir, global::java.lang.ClassLoader loader)
		{
			this.props = props;
			this.location = location;
			this.tempDir = tempDir;
			// Checked before the id, so a missing entrypoint throws ClassNotFoundException even
			// when the id is also missing.
			string text = props.getProperty("entrypoint");
			if (text == null)
			{
				string text2 = "no entry point class specified";
				throw new global::java.lang.ClassNotFoundException(text2);
			}
			this.id = props.getProperty("id");
			if (this.id == null)
			{
				string text3 = "no id property!";
				throw new global::java.lang.IllegalArgumentException(text3);
			}
			float num;
			try
			{
				// parseFloat rejects both a missing value and text like 1.2.3; each falls into the
				// catch and leaves version at 0.
				num = global::java.lang.Float.parseFloat(props.getProperty("version"));
			}
			catch (global::System.Exception)
			{
				num = 0f;
			}
			this.version = num;
			// Each list keeps only the text before the first comma of every semicolon item (see
			// getList).
			this.dependencyIds = global::cytanor.plugin.ServerPluginDescription.getList(props, "dependencies");
			this.optionalDependencyIds = global::cytanor.plugin.ServerPluginDescription.getList(props, "optionalDependencies");
			this.preInitIds = global::cytanor.plugin.ServerPluginDescription.getList(props, "initAfter");
			this.flags = global::cytanor.plugin.ServerPluginDescription.getList(props, "flags");
			this.group = props.getProperty("group", "");
			this.permissions = global::cytanor.plugin.ServerPluginDescription.getList(props, "permissions");
			string property = props.getProperty("packages", "");
			// A blank value leaves packages null. Otherwise it is split on semicolons along with
			// any spaces around them, so "a.b ; c.d" gives a.b and c.d.
			if (global::java.lang.String.instancehelper_trim(property).Length > 0)
			{
				this.packages = global::java.lang.String.instancehelper_split(property, "\\s*;\\s*");
			}
			// A supplied loader is used as it is, so getClassLoader never builds a
			// DependencyClassLoader for this description.
			if (loader != null)
			{
				this.classLoader = loader;
				string property2 = props.getProperty("internal");
				// Runs only with a non-empty internal property and a location.
				// createDependencyClassLoader is called just for its URL list, and building it
				// extracts the internal jars into the temp directory.
				if (property2 != null && !global::java.lang.String.instancehelper_isEmpty(property2) && location != null)
				{
					global::java.net.URL[] uRLs = this.createDependencyClassLoader().getURLs();
					global::java.net.URL[] array = uRLs;
					int i = 0;
					int num2 = array.Length;
					while (i < num2)
					{
						global::java.net.URL url = array[i];
						string toString = url.getPath();
						// Skips URLs whose path contains / followed by the id and server, such as
						// /myPluginserver for id myPlugin.
						if (!toString.Contains("/" + this.id + "server"))
						{
							try
							{
								// URLClassLoader.addURL is protected, so it is reached by
								// reflection and made accessible. If the supplied loader isn't a
								// URLClassLoader, invoke fails; the failure is only logged and the
								// loop goes on.
								global::java.lang.reflect.Method declaredMethod = global::ikvm.@internal.ClassLiteral<global::java.net.URLClassLoader>.Value.getDeclaredMethod("addURL", new global::java.lang.Class[]
								{
									global::ikvm.@internal.ClassLiteral<global::java.net.URL>.Value
								}, global::cytanor.plugin.ServerPluginDescription.GetCallerId());
								declaredMethod.setAccessible(true);
								declaredMethod.invoke(loader, new object[]
								{
									url
								}, global::cytanor.plugin.ServerPluginDescription.GetCallerId());
								global::cytanor.logging.LogManager.getConfigLogger().debug("jar injected: " + url);
							}
							catch (global::System.Exception ex)
							{
								global::cytanor.logging.LogManager.getConfigLogger().error(ex);
							}
						}
						i++;
					}
				}
			}
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/net/URL;>;")]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 88, 162, 103, 103, 135, 127, 7, 199, 109,
			111, 109, 106, 111, 158, 125, 155, 111, 102, 109,
			99, 127, 8, 173, 115, 104, 111, 122, 106, 106,
			106, 234, 60, 233, 73, 169, 115, 104, 104, 111,
			125, 106, 109, 106, 106, 191, 27, 116, 239, 55,
			236, 78, 115, 191, 40
		})]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		internal virtual global::java.util.List getClassPathURLs()
		{
			// arrayList collects the URLs to return, arrayList2 the archive entry names still to
			// extract, and arrayList3 the jar names shown in the debug log.
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.ArrayList arrayList2 = new global::java.util.ArrayList();
			global::java.util.ArrayList arrayList3 = new global::java.util.ArrayList();
			// A system property such as myPlugin.classpath replaces the packaged id.jar and
			// server.jar with local paths.
			string property = global::java.lang.System.getProperty(this.id + ".classpath");
			if (property != null)
			{
				// Backslashes become slashes and a missing file: prefix is added. A path ending in
				// neither / nor .jar gets a trailing slash, so C:\dev\bin becomes file:C:/dev/bin/
				// and is treated as a directory.
				string text = global::java.lang.String.instancehelper_replace(property, '\\', '/');
				global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(text, ";");
				while (stringTokenizer.hasMoreElements())
				{
					string text2 = stringTokenizer.nextToken();
					if (!global::java.lang.String.instancehelper_startsWith(text2, "file:"))
					{
						text2 = "file:" + text2;
					}
					if (!global::java.lang.String.instancehelper_endsWith(text2, "/") && !global::java.lang.String.instancehelper_endsWith(text2, ".jar"))
					{
						text2 += "/";
					}
					arrayList.add(new global::java.net.URL(text2));
				}
				// Placeholder that matches no archive entry. Because extractJars stops once one
				// name is left, this lets every internal jar be extracted while the placeholder
				// remains.
				arrayList2.add("    ");
			}
			else
			{
				// Extraction ends when a single name is left, so one of these names or of the
				// internal jars may be absent from the archive without an error.
				arrayList2.add(this.id + ".jar");
				arrayList2.add("server.jar");
			}
			string property2 = this.props.getProperty("internal");
			if (property2 != null)
			{
				// Internal jars are semicolon-separated entry names inside the plugin archive;
				// parts that are blank after trimming are skipped.
				string[] array = global::java.lang.String.instancehelper_split(property2, ";");
				string[] array2 = array;
				int i = 0;
				int num = array2.Length;
				while (i < num)
				{
					string text3 = array2[i];
					string text4 = global::java.lang.String.instancehelper_trim(text3);
					if (!global::java.lang.String.instancehelper_isEmpty(text4))
					{
						arrayList2.add(text4);
						arrayList3.add(text4);
					}
					i++;
				}
			}
			// Needs a non-null location. Extracted jar URLs are appended after any override URLs,
			// in the order their entries appear in the archive.
			this.extractJars(arrayList2, arrayList);
			// External jars are file system paths; a missing file is logged and left out rather
			// than failing the call.
			string property3 = this.props.getProperty("external");
			global::cytanor.logging.Logger configLogger = global::cytanor.logging.LogManager.getConfigLogger();
			if (property3 != null)
			{
				string[] array3 = global::java.lang.String.instancehelper_split(property3, ";");
				string[] array4 = array3;
				int j = 0;
				int num2 = array4.Length;
				while (j < num2)
				{
					string text5 = array4[j];
					string text6 = global::java.lang.String.instancehelper_trim(text5);
					if (!global::java.lang.String.instancehelper_isEmpty(text6))
					{
						global::java.io.File file = new global::java.io.File(text6);
						if (!file.exists())
						{
							configLogger.error("warning: external jar file could not be found: " + text6 + " for plugin " + this.id);
						}
						else
						{
							arrayList.add(file.toURI().toURL());
							arrayList3.add(file.getName());
						}
					}
					j++;
				}
			}
			if (configLogger.isDebug() && arrayList3.size() > 0)
			{
				configLogger.debug(string.Concat(new string[]
				{
					"  Additional Jars for '",
					this.id,
					"': ",
					global::java.util.Arrays.toString(arrayList3.toArray(new string[0]))
				}));
			}
			// Order is override paths, then extracted jars, then external files.
			// createDependencyClassLoader then puts the translation zip in front.
			return arrayList;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 44, 130, 104, 99, 115, 177, 127, 7, 127,
			44, 119, 143, 106, 115, 107, 232, 72, 115, 142
		})]
		private global::java.net.URL extractJar(global::cytanor.plugin.fs.ArchiveFile af, global::java.util.zip.ZipEntry ze)
		{
			string name = ze.getName();
			string text = name;
			// The suffix test ignores case, and four characters are cut either way, so Lib.JAR
			// becomes Lib.
			if (global::java.lang.String.instancehelper_endsWith(global::java.lang.String.instancehelper_toLowerCase(name), ".jar"))
			{
				text = global::java.lang.String.instancehelper_substring(name, 0, name.Length - 4);
			}
			global::java.io.File file;
			if (this.tempDir != null)
			{
				file = this.tempDir;
			}
			else
			{
				file = new global::java.io.File(global::java.lang.System.getProperty("java.io.tmpdir"));
			}
			global::java.io.File file2 = file;
			// The cache name combines entry name, time and size, so foo.jar with time 12345 and
			// size 2048 becomes foo-12345-2048.jar in the temp directory.
			global::java.io.File file3 = new global::java.io.File(file2, text + "-" + ze.getTime() + "-" + ze.getSize() + ".jar");
			// A file with the same name and length is reused and only its modification time is
			// refreshed. Otherwise the entry is copied out through a 32768-byte buffer.
			if (file3.exists() && file3.length() == ze.getSize())
			{
				file3.setLastModified(global::java.lang.System.currentTimeMillis());
			}
			else
			{
				global::java.io.InputStream inputStream = af.getInputStream(ze);
				global::cytanor.lib.io.FastBufferedOutputStream fastBufferedOutputStream = new global::cytanor.lib.io.FastBufferedOutputStream(new global::java.io.FileOutputStream(file3), 32768);
				global::cytanor.lib.util.IOFunctions.copyData(inputStream, fastBufferedOutputStream);
				fastBufferedOutputStream.close();
			}
			// A shared lock is taken through a read-write channel on the extracted file before its
			// URL is returned.
			global::java.nio.channels.FileChannel channel = new global::java.io.RandomAccessFile(file3, "rw").getChannel();
			channel.@lock(0L, 0L, true);
			return file3.toURI().toURL();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;Ljava/util/ArrayList<Ljava/net/URL;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 50, 162, 111, 109, 104, 100, 159, 33, 104,
			106, 144, 114, 95, 29, 255, 40, 53, 238, 75,
			127, 23
		})]
		private void extractJars(global::java.util.ArrayList al1, global::java.util.ArrayList al2)
		{
			// Reads entries one by one from a freshly opened archive. Each matching name is
			// removed from al1 and its extracted jar's URL is appended to al2.
			global::cytanor.plugin.fs.ArchiveFile archiveFile = this.location.createArchiveFile();
			global::System.Exception ex = null;
			try
			{
				// Loops until only one name is left. Reaching the end of the archive first throws
				// an IOException that lists the remaining names.
				while (al1.size() > 1)
				{
					global::java.util.zip.ZipEntry nextEntry = archiveFile.getNextEntry();
					if (nextEntry == null)
					{
						string text = "no " + al1 + " in " + this.location.getPath();
						throw new global::java.io.IOException(text);
					}
					string name = nextEntry.getName();
					// remove matches the whole entry name, so a jar stored in a folder must be
					// listed with its folder path.
					if (al1.remove(name))
					{
						al2.add(this.extractJar(archiveFile, nextEntry));
					}
				}
			}
			catch (global::System.Exception ex2)
			{
				// Remembered so that a failure while closing is attached as suppressed to this
				// error instead of replacing it.
				ex = ex2;
				throw;
			}
			finally
			{
				if (archiveFile != null)
				{
					if (ex != null)
					{
						try
						{
							archiveFile.close();
						}
						catch (global::System.Exception ex3)
						{
							global::java.lang.Throwable.instancehelper_addSuppressed(ex, ex3);
						}
					}
					else
					{
						archiveFile.close();
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Properties;Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 103, 66, 110, 106, 109, 104, 51, 167, 138
		})]
		[return: global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private static global::java.util.List getList(global::java.util.Properties p, string str)
		{
			// A missing key reads as an empty string and yields an empty list.
			string property = p.getProperty(str, "");
			if (property.Length > 0)
			{
				string[] array = global::java.lang.String.instancehelper_split(property, "\\s*;\\s*");
				for (int i = 0; i < array.Length; i++)
				{
					// Keeps the text before the first comma, so "core, 1.0; mail" gives core and
					// mail.
					array[i] = global::java.lang.String.instancehelper_split(array[i], "\\s*,\\s*")[0];
				}
				// Fixed-size list. Java's split drops trailing empty parts, so a trailing
				// semicolon adds no entry.
				return global::java.util.Arrays.asList(array);
			}
			return global::java.util.Arrays.asList(new string[0]);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 95, 130, 103, 104, 114, 100, 159, 17, 113,
			121, 118, 101, 241, 61, 233, 70, 115, 100, 142,
			108, 105
		})]
		public static global::cytanor.plugin.ServerPluginDescription create(global::cytanor.plugin.ServerPlugin serverPlugin, global::cytanor.plugin.fs.ResourceFile location, global::java.io.File tempDir, global::java.lang.ClassLoader loader)
		{
			// Builds a description from the plugin object's class annotation and attaches that
			// object, so no entrypoint loading is needed later.
			global::java.util.Properties properties = new global::java.util.Properties();
			global::java.lang.Class @class = global::java.lang.Object.instancehelper_getClass(serverPlugin);
			global::cytanor.plugin.PluginInfo pluginInfo = (global::cytanor.plugin.PluginInfo)(object)@class.getAnnotation(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.PluginInfo>.Value);
			if (pluginInfo == null)
			{
				string text = "The Class '" + @class + "' has no PluginInfo annoation!";
				throw new global::java.lang.IllegalStateException(text);
			}
			// Reads every element of the PluginInfo annotation type by reflection and stores it
			// under its element name, mirroring a descriptor file. Elements whose value isn't a
			// String are stored, but Properties.getProperty does not return them.
			global::java.lang.reflect.Method[] declaredMethods = global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.PluginInfo>.Value.getDeclaredMethods(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
			int i = 0;
			int num = declaredMethods.Length;
			while (i < num)
			{
				global::java.lang.reflect.Method method = declaredMethods[i];
				object obj = method.invoke(pluginInfo, new object[0], global::cytanor.plugin.ServerPluginDescription.GetCallerId());
				if (obj != null)
				{
					properties.put(method.getName(), obj);
				}
				i++;
			}
			// Set after the copy, so it always names the annotated class.
			properties.put("entrypoint", @class.getName());
			if (loader == null)
			{
				// Defaults to the plugin class's own loader, so the constructor builds no
				// DependencyClassLoader here unless that loader is null.
				loader = @class.getClassLoader(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
			}
			return new global::cytanor.plugin.ServerPluginDescription(properties, location, tempDir, loader)
			{
				// Preset so that loadServerPlugin keeps this instance.
				serverPlugin = serverPlugin
			};
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.ClassNotFoundException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 69, 162, 104, 159, 28, 159, 9, 114, 100,
			140, 109, 109, 109, 109, 109, 109, 109, 109, 109,
			109, 109, 109, 109, 109, 109, 109, 109, 109, 109,
			109, 109, 109, 141, 109, 141, 109, 141, 109, 141,
			109, 141, 109, 141, 109, 141, 141, 109, 109, 173,
			109, 141, 115, 141, 122, 99, 111
		})]
		protected internal virtual DependencyClassLoader createDependencyClassLoader()
		{
			global::java.util.List list;
			try
			{
				list = this.getClassPathURLs();
				// Adds a translation zip named after the id, such as myPlugin.translation.zip in
				// the manager's translations directory, at index 0 of the URL array.
				list.add(0, global::cytanor.plugin.ServerPluginManager.getInstance().getTranslationsDir().createChild(this.id + ".translation.zip").getURL());
				DependencyClassLoader dependencyClassLoader = new DependencyClassLoader((global::java.net.URL[])list.toArray(new global::java.net.URL[list.size()]), this.id);
				// Host packages are mapped to the loader of this class, or to the system loader
				// when that is null.
				global::java.lang.ClassLoader classLoader = global::java.lang.Object.instancehelper_getClass(this).getClassLoader(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
				if (classLoader == null)
				{
					classLoader = global::java.lang.ClassLoader.getSystemClassLoader(global::cytanor.plugin.ServerPluginDescription.GetCallerId());
				}
				// Each call maps one package name to the host loader; this list decides which host
				// packages the plugin shares.
				dependencyClassLoader.addClassLoader("cytanor.report.config.structure.model", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.annotations", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.authentication", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.classloader", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.cache", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.config", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.error", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.http", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.id", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.plugin", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.logging", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.persistence", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.permissions", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.shared", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.lib", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.mail", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.mdns", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.file", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.search", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.theme", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.thread", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.usersandgroups", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.notification", classLoader);
				// The com mapping is added only when the DEBUG_LOCAL_CLASSPATH system property is
				// set, whatever its value.
				if (global::java.lang.System.getProperty("DEBUG_LOCAL_CLASSPATH") != null)
				{
					dependencyClassLoader.addClassLoader("com", classLoader);
				}
				dependencyClassLoader.addClassLoader("cytanor.html", classLoader);
				dependencyClassLoader.addClassLoader("cytanor.editor", classLoader);
				dependencyClassLoader.addClassLoader("javax.servlet", classLoader);
				dependencyClassLoader.addClassLoader("javax.websocket", classLoader);
				dependencyClassLoader.addClassLoader("org.apache.commons.logging", classLoader);
				dependencyClassLoader.addClassLoader("org.apache.log4j", classLoader);
				dependencyClassLoader.addClassLoader("org.slf4j", classLoader);
				dependencyClassLoader.addClassLoader("org.slf4j.spi", classLoader);
				dependencyClassLoader.addClassLoader("net.sourceforge.cobertura", classLoader);
				dependencyClassLoader.addClassLoader("com.vladium", classLoader);
				dependencyClassLoader.addClassLoader("com.vladium.emma.rt", classLoader);
				dependencyClassLoader.addClassLoader("com.vladium.emma", classLoader);
				dependencyClassLoader.addClassLoader("com.sun.mail", classLoader);
				dependencyClassLoader.addClassLoader("javax.mail", classLoader);
				// A plugin whose flags include rootAccess gets one more mapping, under an empty
				// package name.
				if (this.flags.contains("rootAccess"))
				{
					dependencyClassLoader.addClassLoader("", classLoader);
				}
				return dependencyClassLoader;
			}
			catch (global::java.io.IOException ex)
			{
				// Wrapped so that getClassLoader can catch it and fall back to the system loader.
				throw new global::java.lang.ClassNotFoundException("Classloader couldn't be created", ex);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 250, 66, 99, 114, 109, 142, 100, 146
		})]
		public virtual global::java.net.URL getIcon()
		{
			// Looks up the icon property's resource first, then icon.png, both through the plugin
			// loader; the result may be null.
			global::java.net.URL url = null;
			string property = this.props.getProperty("icon");
			if (property != null && property.Length > 0)
			{
				url = cytanor.classloader.LoaderUtils.getResource(property, this.getClassLoader());
			}
			if (url == null)
			{
				url = cytanor.classloader.LoaderUtils.getResource("icon.png", this.getClassLoader());
			}
			return url;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 234, 162, 104
		})]
		public virtual void setServerPlugin(global::cytanor.plugin.ServerPlugin serverPlugin)
		{
			// Replaces any current instance; loadServerPlugin then returns without loading.
			this.serverPlugin = serverPlugin;
		}

		internal static global::ikvm.@internal.CallerID GetCallerId()
		{
			// Created on first use and reused; it is passed to runtime calls that need a caller,
			// such as getSystemClassLoader and Method.invoke.
			if (global::cytanor.plugin.ServerPluginDescription.callerId == null)
			{
				global::cytanor.plugin.ServerPluginDescription.callerId = new global::cytanor.plugin.ServerPluginDescription.CallerIdImpl();
			}
			return global::cytanor.plugin.ServerPluginDescription.callerId;
		}

		/// <summary>
		/// Empty CallerID subclass whose single instance identifies this class to those calls.
		/// </summary>
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
