/*
 * Runs a localhost recovery or help web server for the configuration system, and also handles
 * one-off command line configuration tasks. mainLoop sends each argument to consumeArgs. Some
 * arguments carry out a task at once: list, import, export, help, or setting a system property.
 * The other recognised options store server settings in fields and set isCLI. With no arguments,
 * or when isCLI ends up true, start picks a recovery configuration, builds temporary properties
 * with createProperties and applyTemporaryProperties, and boots the plugin manager through
 * startServer. It then either shows a Swing window that opens a browser, or prints the URL for a
 * remote client. The nested Swing helpers read urlString, linkLabel and linkAction, which start
 * sets.
 */
namespace cytanor.config.recovery
{
	/// <summary>
	/// Subclasses supply the core server plugin and may extend the URL path, the help text and
	/// argument handling. Scope number 1 is listed as the system scope and 2 as the user scope.
	/// </summary>
	public abstract class RecoveryConfiguration
	{
		/// <summary>
		/// Operating system codes returned by getOSType; openURL switches on them to choose a
		/// browser launch command.
		/// </summary>
		private const int LINUX = 0;
		private const int WINDOWS = 1;
		private const int MAC = 2;

		/// <summary>
		/// Plugin ids switched on in help center mode; in that mode every other plugin found in the
		/// plugins directory is explicitly switched off.
		/// </summary>
		private static readonly java.util.List ALWAYS_ACTIVATE_PLUGINS = java.util.Arrays.asList(new object[]
		{
			"webserver",
			"help",
			"remotegui",
			"theme",
			"reporting"
		});

		/// <summary>
		/// Client address from -client.ip. When set, start takes the console branch and passes it
		/// to the server as the clientIP start property.
		/// </summary>
		private string client;
		/// <summary>
		/// Raw -port text; createProperties parses it as an integer and stores one less as the
		/// listener port.
		/// </summary>
		private string port;
		/// <summary>
		/// Raw comma separated -plugins list; createProperties marks each trimmed, non-empty entry
		/// as activated.
		/// </summary>
		private string plugins;
		/// <summary>
		/// Text of the link label and of the copied URL: a placeholder until the server is up, then
		/// the http URL. The listener treats only values starting with "http" as clickable.
		/// </summary>
		private string urlString;
		/// <summary>
		/// Created only by initGUI, so they stay null in the client (console) branch of start.
		/// </summary>
		private javax.swing.JLabel linkLabel;
		private javax.swing.Action linkAction;
		/// <summary>
		/// Set to true when no arguments are given or a server option is parsed; mainLoop calls
		/// start only when it is true.
		/// </summary>
		private bool isCLI;
		/// <summary>
		/// Jar file name shown in usage lines; mainLoop sets it, with "server.jar" when the
		/// location cannot be resolved.
		/// </summary>
		private string jarName;

		/// <summary>
		/// Reads os.name and checks for "Win" first, then "Mac". For example, "Mac OS X" gives MAC
		/// and "Linux" gives LINUX. Any exception, such as a missing property, leaves the LINUX
		/// default.
		/// </summary>
		private static int getOSType()
		{
			int num = LINUX;
			try
			{
				string name = java.lang.System.getProperty("os.name");
				if (name.IndexOf("Win") != -1)
				{
					num = WINDOWS;
				}
				else
				{
					if (name.IndexOf("Mac") != -1)
					{
						num = MAC;
					}
				}
			}
			catch
			{
			}
			return num;
		}

		/// <summary>
		/// Core plugin that startServer initialises and whose id mainLoop registers when no server
		/// is started.
		/// </summary>
		protected internal abstract cytanor.plugin.ServerPlugin getCoreServerPlugin();

		/// <summary>
		/// Takes the port from the "UrlString" start property after the server has started.
		/// java.net.URL.getPort returns -1 when that URL has no explicit port.
		/// </summary>
		internal virtual int getPort()
		{
			java.util.Properties startProperties = cytanor.plugin.ServerPluginManager.getInstance().getStartProperties();
			string startUrl = startProperties.getProperty("UrlString");
			return new java.net.URL(startUrl).getPort();
		}

		/// <summary>
		/// Used for window titles, console messages and the login identity, so all of them switch
		/// together with help center mode.
		/// </summary>
		private static string getApplicationName()
		{
			return ConfigurationManager.isHelpCenterMode() ? "Help Center" : "Recovery Manager";
		}

		/// <summary>
		/// Compares case-insensitively against the names of scopes 2 and 1. For example, "user"
		/// matches when the scope 2 name is "User". Any other text returns -1, which both rights
		/// checks reject.
		/// </summary>
		private static int parseScope(string scopeName)
		{
			int scope = -1;
			if (java.lang.String.instancehelper_equalsIgnoreCase(scopeName, ConfigurationManager.getScopeName(2)))
			{
				scope = 2;
			}
			else
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(scopeName, ConfigurationManager.getScopeName(1)))
				{
					scope = 1;
				}
			}
			return scope;
		}

		/// <summary>
		/// Reports on stderr and returns false for an unknown scope (-1) or one the current user
		/// may not read. Export stops when it returns false.
		/// </summary>
		private static bool checkReadRights(int scope)
		{
			if (scope == -1)
			{
				java.lang.System.err.println("Only the export from scope \"" + ConfigurationManager.getScopeName(2) + "\" or \"" + ConfigurationManager.getScopeName(1) + "\" is possible.");
				return false;
			}
			if (!ConfigurationManager.isReadable(scope))
			{
				java.lang.System.err.println("You have no rights to read from scope \"" + ConfigurationManager.getScopeName(scope) + "\".");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same contract as checkReadRights, but for writing. It adds a hint for scope 2 when
		/// persistence is not file based.
		/// </summary>
		private static bool checkWriteRights(int scope)
		{
			if (scope == -1)
			{
				java.lang.System.err.println("Only the import to scope \"" + ConfigurationManager.getScopeName(2) + "\" or \"" + ConfigurationManager.getScopeName(1) + "\" is possible.");
				return false;
			}
			if (!ConfigurationManager.isWriteable(scope))
			{
				string message = "You have no writing rights to scope \"" + ConfigurationManager.getScopeName(scope) + "\".";
				// The extra hint applies only to scope 2 when not using file persistence; other
				// refusals print just the rights message.
				if (scope == 2 && !cytanor.persistence.Persistence.isFilePersistence())
				{
					message += "\nIf you does not use file based persistence then you must ever use SYSTEM scope.";
				}
				java.lang.System.err.println(message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks in order that the path exists, is a regular file, and is readable. It prints the
		/// first failing reason and returns false, so import stops before any configuration is
		/// deleted.
		/// </summary>
		private static bool check(java.io.File source)
		{
			if (!source.exists())
			{
				java.lang.System.err.println("A file with the name \"" + source.getName() + "\" does not exist.");
				return false;
			}
			if (!source.isFile())
			{
				java.lang.System.err.println("The specified source file \"" + source.getName() + "\" is not a file.");
				return false;
			}
			if (!source.canRead())
			{
				java.lang.System.err.println("The specified source file \"" + source.getName() + "\" is not readable.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Tries the platform Desktop browse first. Any failure, such as Desktop being unsupported,
		/// is logged as a warning and the OS-specific command fallback is tried.
		/// </summary>
		private static void openBrowser(java.net.URI uri)
		{
			try
			{
				java.awt.Desktop.getDesktop().browse(uri);
			}
			catch (System.Exception ex)
			{
				// The exception is only logged so the fallback below still gets its chance.
				cytanor.logging.LogManager.getConfigLogger().warn(ex);
				openURL(uri);
			}
		}

		/// <summary>
		/// Launches a browser with external commands chosen by getOSType. Failures of individual
		/// Linux candidates are ignored. Any other failure is rethrown as a RuntimeException that
		/// wraps the cause.
		/// </summary>
		private static void openURL(object url)
		{
			int osType = getOSType();
			string strURL = java.lang.Object.instancehelper_toString(url);
			try
			{
				switch (osType)
				{
				case WINDOWS:
					java.lang.Runtime.getRuntime().exec(new string[]
					{
						"explorer",
						strURL
					});
					break;
				case MAC:
				{
					// On macOS, "open" is run first and waited for; only a non-zero exit code
					// leads to the reflective FileManager call.
					java.lang.Process process = java.lang.Runtime.getRuntime().exec(new string[]
					{
						"open",
						strURL
					});
					if (process.waitFor() != 0)
					{
						// Looks up the class by name at run time, so this code does not need it at
						// compile time.
						java.lang.Class fileManager = java.lang.Class.forName("com.apple.eio.FileManager");
						java.lang.reflect.Method method = fileManager.getDeclaredMethod("openURL", new java.lang.Class[]
						{
							ikvm.@internal.ClassLiteral<java.lang.String>.Value
						});
						method.invoke(null, new object[]
						{
							url
						});
					}
					break;
				}
				default:
				{
					// Tried in this order until one exits with code 0. If all fail, the method
					// returns without an error.
					string[] browsers = new string[]
					{
						"xdg-open",
						"gnome-open",
						"kfmclient exec",
						"sensible-browser",
						"x-www-browser",
						"firefox",
						"google-chrome",
						"opera",
						"konqueror",
						"epiphany",
						"netscape",
						"mozilla"
					};
					foreach (string browser in browsers)
					{
						try
						{
							// Splits multi-word entries into separate arguments, so "kfmclient
							// exec" with a URL becomes {"kfmclient", "exec", url}.
							string[] command = java.lang.String.instancehelper_split(browser, "\\s+");
							string[] commandLine = new string[command.Length + 1];
							System.Array.Copy(command, commandLine, command.Length);
							commandLine[commandLine.Length - 1] = strURL;
							java.lang.Process browserProcess = java.lang.Runtime.getRuntime().exec(commandLine);
							// Waits for the command; exit code 0 stops the loop. A missing command
							// throws from exec and the catch moves on to the next candidate.
							if (browserProcess.waitFor() == 0)
							{
								break;
							}
						}
						catch (java.lang.Exception)
						{
						}
					}
					break;
				}
				}
			}
			catch (System.Exception ex)
			{
				// Wraps any failure from the Windows or Mac branch so openBrowser's caller sees an
				// unchecked exception.
				throw new java.lang.RuntimeException("The using the os specific fallback failed: " + java.lang.Throwable.instancehelper_getMessage(ex), ex);
			}
		}

		private static string getBindAddress()
		{
			try
			{
				java.util.Enumeration interfaces = java.net.NetworkInterface.getNetworkInterfaces();
				while (interfaces.hasMoreElements())
				{
					java.net.NetworkInterface networkInterface = (java.net.NetworkInterface)interfaces.nextElement();
					java.util.Enumeration addresses = networkInterface.getInetAddresses();
					while (addresses.hasMoreElements())
					{
						java.net.InetAddress address = (java.net.InetAddress)addresses.nextElement();
						// The first IPv6 address found on any interface is enough; no further
						// interfaces are examined.
						if (address is java.net.Inet6Address)
						{
							return "127.0.0.1,::1";
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				cytanor.logging.LogManager.getConfigLogger().debug(ex);
			}
			// Reached when no IPv6 address was found or enumeration failed.
			return "127.0.0.1";
		}

		/// <summary>
		/// Fills the shared start properties before init so the plugin manager sees them. A null
		/// bindAddress or client leaves that property as it was.
		/// </summary>
		private void startServer(string bindAddress)
		{
			cytanor.plugin.ServerPluginManager instance = cytanor.plugin.ServerPluginManager.getInstance();
			java.util.Properties startProperties = instance.getStartProperties();
			// Lets the server choose a free port; the chosen one is read back later by getPort.
			startProperties.setProperty("autodetectPort", "true");
			if (bindAddress != null)
			{
				startProperties.setProperty("bindAddress", bindAddress);
			}
			if (this.client != null)
			{
				startProperties.setProperty("clientIP", this.client);
			}
			// Builds the core plugin description with the updateable class loader, then starts the
			// plugin manager with it.
			cytanor.plugin.ServerPluginDescription pluginDescription = cytanor.plugin.ServerPluginDescription.create(this.getCoreServerPlugin(), cytanor.classloader.LoaderUtils.getUpdateableClassLoader());
			instance.init(pluginDescription);
			// Installed after init and applied to all threads, so web requests run as the built-in
			// recovery user from RecoveryLoginProcessor.
			cytanor.authentication.LoginProcessor.setCurrentForAllThreads(new RecoveryLoginProcessor(null));
			// Checked after init because only then is the loaded plugin set known. Without the
			// webserver plugin there is no URL to open, so start fails with this message.
			if (!instance.isPluginLoaded("webserver"))
			{
				throw new java.lang.Exception("There is no webserver plugin. Please add webserver.zip to the plugins directory.");
			}
		}

		/// <summary>
		/// Handles -exportConfig. After the checks pass, the configuration is written to the file
		/// through the manager. Exceptions from opening or writing the file propagate to
		/// consumeArgs, which prints their message.
		/// </summary>
		private void exportFile(string name, string file)
		{
			java.lang.System.@out.println("Export of configuration requested.");
			if (name == null || file == null)
			{
				java.lang.System.err.println("The configuration name (in the format scope/name, e.g. User/myConfig) and a file to export to must be specified.");
				java.lang.System.err.println("Usage: java -jar " + this.jarName + " -exportConfig <name> <file>");
				return;
			}
			// Only the first '/' splits the name. For example, "User/a/b" gives scope "User" and
			// name "a/b". A name without '/' is rejected.
			int separator = java.lang.String.instancehelper_indexOf(name, '/');
			if (separator < 0)
			{
				java.lang.System.err.println("The configuration name must be in the format scope/name, e.g. User/myConfig");
				return;
			}
			string scopeName = java.lang.String.instancehelper_substring(name, 0, separator);
			string configName = java.lang.String.instancehelper_substring(name, separator + 1);
			int scope = RecoveryConfiguration.parseScope(scopeName);
			// Scope rights are checked before the name length, so "Bad/" reports the scope error
			// rather than the missing name.
			if (!RecoveryConfiguration.checkReadRights(scope))
			{
				return;
			}
			// Catches inputs like "User/" that leave an empty configuration name.
			if (java.lang.String.instancehelper_length(configName) <= 0)
			{
				java.lang.System.err.println("A name for the configuration must be specified.");
				return;
			}
			// Looks the configuration up first so a missing name or denied access gives a clear
			// message before the target file is created.
			ConfigurationManager instance = ConfigurationManager.getInstance();
			try
			{
				Configuration configuration = instance.get(scope, configName);
				if (configuration == null)
				{
					java.lang.System.err.println("The Configuration " + ConfigurationManager.getScopeName(scope) + "/" + configName + " does not exist.");
					return;
				}
			}
			catch (java.lang.SecurityException)
			{
				java.lang.System.err.println("Access denied for the scope " + ConfigurationManager.getScopeName(scope) + ".");
				return;
			}
			// FileOutputStream creates or truncates the target file at this point.
			java.io.FileOutputStream fileOutputStream = new java.io.FileOutputStream(new java.io.File(file));
			instance.exportToStream(scope, configName, fileOutputStream);
		}

		/// <summary>
		/// Handles -importConfig and -forceImportConfig. The checks all happen before any change:
		/// arguments, name format, write rights, name conflict, then the source file. With
		/// overwrite, an existing configuration is deleted and then re-imported from the file.
		/// </summary>
		private void importFile(string name, string file, bool overwrite)
		{
			if (overwrite)
			{
				java.lang.System.@out.println("Forced import of configuration requested (will overwrite old configuration if necessary).");
			}
			else
			{
				java.lang.System.@out.println("Import of configuration requested.");
			}
			// Each missing argument prints the usage line of the command actually used, chosen by
			// overwrite.
			if (name == null)
			{
				java.lang.System.err.println("The new configuration name must be specified in the format scope/name, e.g. User/myConfig");
				if (overwrite)
				{
					java.lang.System.err.println("Usage: java -jar " + this.jarName + " -forceImportConfig <name> <file>");
				}
				else
				{
					java.lang.System.err.println("Usage: java -jar " + this.jarName + " -importConfig <name> <file>");
				}
				return;
			}
			if (file == null)
			{
				java.lang.System.err.println("A properties file must be specified.");
				if (overwrite)
				{
					java.lang.System.err.println("Usage: java -jar " + this.jarName + " -forceImportConfig <name> <file>");
				}
				else
				{
					java.lang.System.err.println("Usage: java -jar " + this.jarName + " -importConfig <name> <file>");
				}
				return;
			}
			int separator = java.lang.String.instancehelper_indexOf(name, '/');
			if (separator < 0)
			{
				java.lang.System.err.println("The configuration name must be in the format scope/name, e.g. User/myConfig");
				return;
			}
			string scopeName = java.lang.String.instancehelper_substring(name, 0, separator);
			string configName = java.lang.String.instancehelper_substring(name, separator + 1);
			int scope = RecoveryConfiguration.parseScope(scopeName);
			if (!RecoveryConfiguration.checkWriteRights(scope))
			{
				return;
			}
			if (java.lang.String.instancehelper_length(configName) <= 0)
			{
				java.lang.System.err.println("A name for the new configuration must be specified.");
				return;
			}
			ConfigurationManager instance = ConfigurationManager.getInstance();
			// Without overwrite, an existing configuration with that name stops the import and
			// suggests the force variant.
			if (instance.get(scope, configName) != null && !overwrite)
			{
				java.lang.System.err.println("A configuration with the name \"" + configName + "\" already exists in the scope \"" + ConfigurationManager.getScopeName(scope) + "\". Please specify another name,\nor use the command line argument forceImportConfig instead, to overwrite the configuration, e.g.:\njava -jar -forceImportConfig " + name + " " + file);
				return;
			}
			java.io.File sourceFile = new java.io.File(file);
			// Validates the source before touching the configuration store, so a bad path never
			// deletes anything.
			if (!RecoveryConfiguration.check(sourceFile))
			{
				return;
			}
			// Declared outside the try so the finally block can close it after any exception.
			java.io.FileInputStream fileInputStream = null;
			try
			{
				// The file is opened before the old configuration is deleted. If opening fails,
				// the IOException catch runs and the existing configuration is kept.
				fileInputStream = new java.io.FileInputStream(sourceFile);
				// Deletion happens only in forced mode and only when a configuration is present,
				// just before importFromStream fills the same name again.
				if (instance.get(scope, configName) != null && overwrite)
				{
					java.lang.System.@out.println("Deleting old configuration at " + name + "...");
					instance.delete(scope, configName);
				}
				java.lang.System.@out.println("Importing configuration into " + name + "...");
				instance.importFromStream(scope, configName, fileInputStream);
				// Closed right after the import. The finally block also covers paths where an
				// exception skipped this line.
				fileInputStream.close();
				instance.get(scope, configName);
				java.lang.System.@out.print("The configuration \"" + configName + "\" was successfully imported into the scope \"" + ConfigurationManager.getScopeName(scope) + "\"");
				// The scope 2 success message also names the OS user, taken from the user.name
				// system property.
				if (scope == 2)
				{
					java.lang.System.@out.println(" for the user \"" + java.lang.System.getProperty("user.name") + "\".");
				}
				else
				{
					java.lang.System.@out.println(".");
				}
			}
			catch (java.lang.SecurityException ex)
			{
				java.lang.System.err.println("A SecurityException occurred, please check your rights for the selected scope.");
				java.lang.System.err.println(ex.getLocalizedMessage());
			}
			catch (java.io.IOException ex)
			{
				java.lang.System.err.println("A exception occurred while reading from the specified file.");
				java.lang.System.err.println(ex.getLocalizedMessage());
			}
			catch (java.lang.IllegalArgumentException ex)
			{
				java.lang.System.err.println("Importing failed due to the following problem:");
				java.lang.System.err.println(ex.getLocalizedMessage());
			}
			finally
			{
				// Closes the stream on every path; an IOException from closing is ignored so it
				// cannot hide an earlier message.
				if (fileInputStream != null)
				{
					try
					{
						fileInputStream.close();
					}
					catch (java.io.IOException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Builds the temporary properties, and in help center mode copies selected keys from the
		/// current configuration over them. The result goes to setTemporaryProperties, so the
		/// stored configuration itself is not changed here.
		/// </summary>
		private void applyTemporaryProperties(bool logFile)
		{
			ConfigurationManager instance = ConfigurationManager.getInstance();
			java.util.Properties properties = this.createProperties(logFile);
			if (ConfigurationManager.isHelpCenterMode())
			{
				Configuration current = instance.getCurrent();
				// The user list always gets a comma appended, so an empty property yields a
				// leading empty entry. The length check below skips it. For example,
				// "-DpreserveConfigProperties=a, b" adds keys "a" and "b" to the application and
				// three theme keys.
				string property = java.lang.System.getProperty("preserveConfigProperties", "");
				string preserved = property + "," + string.Join(",", new string[]
				{
					ConfigKey.APPLICATION.getKey(),
					"theme.themename",
					"theme.themecolors",
					"theme.themepermissions"
				});
				// Entries are trimmed before use, so spaces after commas are allowed.
				string[] array = java.lang.String.instancehelper_split(preserved, ",");
				for (int i = 0; i < array.Length; i++)
				{
					string key = java.lang.String.instancehelper_trim(array[i]);
					if (java.lang.String.instancehelper_length(key) != 0)
					{
						string oldProp = current.get(key);
						// Keys with no value in the current configuration are skipped. Keys that
						// have one replace whatever createProperties set, including the activated
						// plugins key.
						if (oldProp != null)
						{
							properties.put(key, oldProp);
						}
					}
				}
			}
			// Applied last, after all overrides, so the server started next sees the final set.
			instance.setTemporaryProperties(properties);
		}

		/// <summary>
		/// Builds the temporary settings: query optimisation, optional listener port, fixed log
		/// levels, an optional temp log file, and a JSON map of plugin id to activation flag.
		/// Subclasses may override it to add entries.
		/// </summary>
		protected internal virtual java.util.Properties createProperties(bool logFile)
		{
			java.util.Properties properties = new java.util.Properties();
			properties.setProperty(ConfigKey.QUERY_OPTIMIZE.getKey(), "true");
			// The listener port is one below the -port value; for example, "-port 8080" stores
			// 8079. Non-numeric text makes Integer.parseInt throw NumberFormatException.
			if (this.port != null)
			{
				properties.setProperty(ConfigKey.LISTENER_PORT.getKey(), java.lang.Integer.toString(java.lang.Integer.parseInt(this.port) - 1));
			}
			properties.setProperty(ConfigKey.LOG_LEVELS.getKey(), "{'Reporting':4,'Config':4}");
			// If the temp file cannot be created, the error is logged as fatal and the properties
			// are returned without a log file entry.
			if (logFile)
			{
				try
				{
					java.io.File file = java.io.File.createTempFile("recovery-configuration-", ".log");
					java.lang.System.@out.println("Logging to: " + file);
					properties.setProperty(ConfigKey.LOG_FILE.getKey(), file.toString());
				}
				catch (java.io.IOException ex)
				{
					cytanor.logging.LogManager.getConfigLogger().fatal(ex);
				}
			}
			// Scans the plugins directory under the base directory. Only names ending in ".zip"
			// count, and the id is the name minus those 4 characters, so "webserver.zip" gives
			// "webserver".
			cytanor.plugin.fs.ResourceFile baseDirectory = cytanor.classloader.BaseLocator.getBaseDirectory();
			cytanor.plugin.fs.ResourceFile pluginsDirectory = baseDirectory.createChild("plugins");
			java.util.HashMap hashMap = new java.util.HashMap();
			cytanor.plugin.fs.ResourceFile[] array = pluginsDirectory.listFiles();
			for (int i = 0; i < array.Length; i++)
			{
				cytanor.plugin.fs.ResourceFile pluginFile = array[i];
				string name = pluginFile.getName();
				if (java.lang.String.instancehelper_endsWith(name, ".zip"))
				{
					string pluginId = java.lang.String.instancehelper_substring(name, 0, java.lang.String.instancehelper_length(name) - 4);
					// Help center mode writes an explicit true or false for every zip found.
					// Otherwise only files starting with "authentication." are put in the map, as
					// true, and all others are left out.
					if (ConfigurationManager.isHelpCenterMode())
					{
						hashMap.put(pluginId, java.lang.Boolean.valueOf(RecoveryConfiguration.ALWAYS_ACTIVATE_PLUGINS.contains(pluginId)));
					}
					else
					{
						if (java.lang.String.instancehelper_startsWith(name, "authentication."))
						{
							hashMap.put(pluginId, java.lang.Boolean.TRUE);
						}
					}
				}
			}
			// setupwizard is forced off. Because the -plugins entries are put afterwards,
			// "-plugins setupwizard" would switch it back on.
			hashMap.put("setupwizard", java.lang.Boolean.FALSE);
			// Each trimmed, non-empty entry is set to true, and it replaces any earlier value. For
			// example, " a, ,b" activates "a" and "b".
			if (this.plugins != null)
			{
				string[] array2 = java.lang.String.instancehelper_split(this.plugins, ",");
				for (int j = 0; j < array2.Length; j++)
				{
					string pluginId = java.lang.String.instancehelper_trim(array2[j]);
					if (!java.lang.String.instancehelper_isEmpty(pluginId))
					{
						hashMap.put(pluginId, java.lang.Boolean.TRUE);
					}
				}
			}
			// The whole map is stored as JSON text under the plugins-activated key.
			properties.setProperty(ConfigKey.PLUGINS_ACTIVATED.getKey(), new cytanor.lib.json.Json().toJson(hashMap));
			return properties;
		}

		/// <summary>
		/// Shared by the main window and the help window. Closing either frame exits the JVM
		/// through EXIT_ON_CLOSE.
		/// </summary>
		private javax.swing.JFrame createFrame()
		{
			javax.swing.JFrame frame = new javax.swing.JFrame(getApplicationName());
			frame.setDefaultCloseOperation(javax.swing.JFrame.EXIT_ON_CLOSE);
			java.net.URL iconUrl = ikvm.@internal.ClassLiteral<RecoveryConfiguration>.Value.getResource("Config-Manager.ico");
			cytanor.lib.swing.WindowIcon.setApplicationIcon(frame, iconUrl);
			return frame;
		}

		/// <summary>
		/// Builds and shows the main window: a title bar, an info text, and a clickable URL label
		/// with a copy popup. The window must exist before start sets the URL, because start then
		/// updates linkLabel and linkAction.
		/// </summary>
		private void initGUI()
		{
			try
			{
				// Falling back to the default look and feel is acceptable, so failures are
				// ignored.
				javax.swing.UIManager.setLookAndFeel(javax.swing.UIManager.getSystemLookAndFeelClassName());
			}
			catch (java.lang.Exception)
			{
			}
			javax.swing.JFrame frame = this.createFrame();
			java.awt.Container contentPane = frame.getContentPane();
			cytanor.lib.swing.control.TitleBar titleBar = new cytanor.lib.swing.control.TitleBar();
			if (ConfigurationManager.isHelpCenterMode())
			{
				titleBar.setTitle("Help Center for your Server");
				titleBar.setDescription("Allows localhost only access to a help tool via a separate web application.");
			}
			else
			{
				titleBar.setTitle("Recovery and Configuration for your Server");
				titleBar.setDescription("Allows localhost only access to a configuration tool via a separate web application.");
			}
			java.net.URL iconUrl = ikvm.@internal.ClassLiteral<RecoveryConfiguration>.Value.getResource("Config_32.png");
			javax.swing.ImageIcon icon = iconUrl == null ? null : new javax.swing.ImageIcon(iconUrl);
			titleBar.setIcon(icon);
			contentPane.add(titleBar, "North");
			javax.swing.JLabel infoLabel = new javax.swing.JLabel(ConfigurationManager.isHelpCenterMode()
				? "<html><center><p>This tool is mainly designed for help purposes.<p style='padding-top: 5px;'><span style='color: #aa0000; font-size: 80%;'>Attention: the access is localhost only and does not provide all server functionality.</span>"
				: "<html><center><p>This tool is mainly designed for configuration recovery purposes.<p>All features from the remote configuration manager are available.<p style='padding-top: 5px;'><span style='color: #aa0000; font-size: 80%;'>Attention: the access is localhost only and does not provide all server functionality.</span>");
			// The copy action stays disabled until start has a real URL, so the placeholder text
			// cannot be copied.
			this.linkAction = new CopyUrlAction(this, "Copy URL to clipboard");
			this.linkAction.setEnabled(false);
			javax.swing.JPopupMenu popupMenu = new javax.swing.JPopupMenu();
			popupMenu.add(this.linkAction);
			// The HTML wrapper lets the listener switch to an underlined form with the same
			// markup.
			this.linkLabel = new javax.swing.JLabel("<html>" + this.urlString + "</html>");
			this.linkLabel.setFont(new java.awt.Font("Dialog", java.awt.Font.PLAIN, 20));
			this.linkLabel.setForeground(new java.awt.Color(0x0041B7));
			this.linkLabel.setCursor(new java.awt.Cursor(java.awt.Cursor.HAND_CURSOR));
			this.linkLabel.setComponentPopupMenu(popupMenu);
			// The listener underlines, opens and restores the label using the shared urlString.
			this.linkLabel.addMouseListener(new LinkMouseListener(this));
			javax.swing.JPanel centerPanel = new javax.swing.JPanel();
			centerPanel.setLayout(new java.awt.GridBagLayout());
			centerPanel.add(infoLabel, new java.awt.GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, java.awt.GridBagConstraints.CENTER, java.awt.GridBagConstraints.NONE, new java.awt.Insets(0, 0, 20, 0), 0, 0));
			centerPanel.add(this.linkLabel, new java.awt.GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, java.awt.GridBagConstraints.CENTER, java.awt.GridBagConstraints.NONE, new java.awt.Insets(0, 0, 0, 0), 0, 0));
			java.awt.Dimension preferredSize = centerPanel.getPreferredSize();
			// Keeps the centre area at least 200 pixels high even when its content is smaller.
			preferredSize.height = java.lang.Math.max(200, preferredSize.height);
			centerPanel.setPreferredSize(preferredSize);
			contentPane.add(centerPanel, "Center");
			javax.swing.JPanel buttonPanel = new javax.swing.JPanel(new java.awt.FlowLayout(java.awt.FlowLayout.RIGHT, 10, 10));
			// It is the default button, so pressing Enter in the window exits just as a click
			// does.
			ShutdownButton shutdownButton = new ShutdownButton("Shutdown");
			frame.getRootPane().setDefaultButton(shutdownButton);
			buttonPanel.add(shutdownButton);
			contentPane.add(buttonPanel, "South");
			frame.pack();
			frame.setLocationRelativeTo(null);
			frame.setVisible(true);
		}

		/// <summary>
		/// Prints the names in scope 1 under a "System Scope" heading, then those in scope 2 under
		/// "User Scope".
		/// </summary>
		private static void listConfigurations()
		{
			java.lang.System.@out.println("System Scope");
			java.lang.System.@out.println("------------");
			RecoveryConfiguration.listConfigurations(1);
			java.lang.System.@out.println();
			java.lang.System.@out.println("User Scope");
			java.lang.System.@out.println("----------");
			RecoveryConfiguration.listConfigurations(2);
		}

		/// <summary>
		/// Prints one configuration name per line in the order getAll returns them; an empty scope
		/// prints nothing.
		/// </summary>
		private static void listConfigurations(int scope)
		{
			Configuration[] all = ConfigurationManager.getInstance().getAll(scope);
			for (int i = 0; i < all.Length; i++)
			{
				Configuration configuration = all[i];
				java.lang.System.@out.println(configuration.getName());
			}
		}

		/// <summary>
		/// Path appended to the server URL outside help center mode; this default adds nothing.
		/// Help center mode always uses "/help" instead.
		/// </summary>
		protected internal virtual string getUrlPath()
		{
			return "";
		}

		/// <summary>
		/// Hook for subclasses to print extra command rows; help output calls it between the export
		/// entry and the recovery options.
		/// </summary>
		protected internal virtual void printHelp()
		{
		}

		/// <summary>
		/// Starts the recovery server. If no recovery configuration was preset, for example by
		/// -clearreports.preferredconfig, one is chosen. Without a client address it shows the
		/// Swing window and opens a local browser. With one, it uses console output only.
		/// </summary>
		protected internal virtual void start()
		{
			// Recovery mode is switched on before any configuration lookup below.
			ConfigurationManager.setRecoveryMode(true);
			cytanor.lib.util.PreferencesUtils.userRoot();
			if (ConfigurationManager.getRecoveryConfiguration() == null)
			{
				bool systemWriteable = ConfigurationManager.isWriteable(1);
				int scope;
				// Order of choice: the system default if system is writeable and it exists, else
				// the user default if it exists, else system when writeable and user otherwise.
				// For example, with system not writeable and no defaults, scope 2 is chosen.
				if (systemWriteable && ConfigurationManager.getInstance().get(1, ConfigurationManager.NAME_DEFAULT) != null)
				{
					scope = 1;
				}
				else
				{
					if (ConfigurationManager.getInstance().get(2, ConfigurationManager.NAME_DEFAULT) != null)
					{
						scope = 2;
					}
					else
					{
						scope = systemWriteable ? 1 : 2;
					}
				}
				// Stored in the same "scope/name" form that -clearreports.preferredconfig accepts.
				ConfigurationManager.setRecoveryConfiguration(ConfigurationManager.getScopeName(scope) + '/' + ConfigurationManager.NAME_DEFAULT);
			}
			// The GUI branch. Any failure after the window is up prints the stack trace, shows an
			// error dialog and exits with status 1.
			if (this.client == null)
			{
				this.urlString = "Starting configuration ...";
				try
				{
					try
					{
						this.initGUI();
					}
					catch (java.awt.HeadlessException)
					{
						// With no display, this explains how to use -client.ip instead and exits
						// with status 1 before any server is started.
						java.lang.System.@out.println();
						java.lang.System.@out.println("You are using the " + getApplicationName() + " in an environment");
						java.lang.System.@out.println("that does not support the graphical interface (headless).");
						java.lang.System.@out.println("To start the recovery manager and use it from a system with a browser,");
						java.lang.System.@out.println("use the following command line parameter: -client.ip <ip-address>");
						java.lang.System.@out.println();
						java.lang.System.@out.println("Use the command line parameter '-help' for more information and options.");
						java.lang.System.exit(1);
					}
					// A temp log file is used only when no console is attached, so console runs
					// keep their output on the terminal.
					this.applyTemporaryProperties(java.lang.System.console() == null);
					// Binds to loopback only (IPv4, and IPv6 when available), which matches the
					// "localhost only" text in the window.
					this.startServer(getBindAddress());
					// Built only after startServer, because getPort reads the port the server
					// actually picked.
					this.urlString = "http://127.0.0.1:" + this.getPort() + (ConfigurationManager.isHelpCenterMode() ? "/help" : this.getUrlPath());
					// Enables copying and switches the label from the placeholder to the clickable
					// URL.
					this.linkAction.setEnabled(true);
					this.linkLabel.setText("<html>" + this.urlString + "</html>");
					// Opens the browser automatically once; later clicks on the label open it
					// again.
					openBrowser(new java.net.URI(this.urlString));
				}
				catch (System.Exception ex)
				{
					// The stack trace goes to stderr; the dialog shows a user-friendly form of the
					// same error.
					java.lang.Throwable.instancehelper_printStackTrace(ex, java.lang.System.err);
					javax.swing.JOptionPane.showMessageDialog(this.linkLabel, cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex), "Error", javax.swing.JOptionPane.ERROR_MESSAGE);
					java.lang.System.exit(1);
				}
				return;
			}
			// The client branch always logs to a temp file. startServer gets a null bind address,
			// so no bindAddress property is set here.
			this.applyTemporaryProperties(true);
			this.startServer(null);
			java.lang.System.@out.println();
			java.lang.System.@out.println("Connect to the " + getApplicationName() + " using:");
			java.lang.System.@out.println("http://" + java.net.InetAddress.getLocalHost().getHostName() + ":" + this.getPort() + (ConfigurationManager.isHelpCenterMode() ? "/help" : this.getUrlPath()));
			java.lang.System.@out.println("from the client " + this.client);
		}

		/// <summary>
		/// Entry point. With no arguments it calls start directly. Otherwise every argument must be
		/// handled by consumeArgs. If any server option set isCLI, start follows. If none did, only
		/// the core plugin id is registered.
		/// </summary>
		protected internal void mainLoop(string[] args)
		{
			try
			{
				// Takes the jar name from the code source of BaseLocator so usage lines name the
				// real file.
				java.net.URL location = ikvm.@internal.ClassLiteral<cytanor.classloader.BaseLocator>.Value.getProtectionDomain().getCodeSource().getLocation();
				java.io.File file = cytanor.lib.util.IOFunctions.getFile(location);
				this.jarName = file.getName();
			}
			catch (System.Exception)
			{
				this.jarName = "server.jar";
			}
			// No arguments means start the server; with arguments, only options that call for the
			// server turn it back on.
			this.isCLI = true;
			if (args.Length > 0)
			{
				this.isCLI = false;
				int i = 0;
				while (i < args.Length)
				{
					// consumeArgs returns the index after what it used. Returning the same index
					// means the argument was not recognised, and parsing stops.
					int num = this.consumeArgs(args, i);
					if (i >= num)
					{
						java.lang.System.@out.println("Invalid argument: " + args[i] + ", open the help with -help");
						return;
					}
					i = num;
				}
			}
			// Arguments made only of one-off commands or -D properties leave this false, so no
			// server is started.
			if (this.isCLI)
			{
				this.start();
				return;
			}
			// Registers the core plugin id without starting anything; any failure here is ignored.
			try
			{
				cytanor.plugin.ServerPluginDescription pluginDescription = cytanor.plugin.ServerPluginDescription.create(this.getCoreServerPlugin(), cytanor.classloader.LoaderUtils.getUpdateableClassLoader());
				cytanor.plugin.ServerPluginManager.getInstance().setCorePluginId(pluginDescription.getId());
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Handles the argument at idx, plus any values it takes, and returns the index of the next
		/// unused argument. It returns idx itself for an unknown argument. Subclasses can override
		/// it to add options and fall back to this method.
		/// </summary>
		protected internal virtual int consumeArgs(string[] args, int idx)
		{
			int num = idx;
			// Option names are matched case-insensitively, but the -D check in the default case
			// reads the original text.
			string text = java.lang.String.instancehelper_toLowerCase(args[num++]);
			switch (text)
			{
			case "-importconfig":
			case "-forceimportconfig":
			{
				string name = null;
				string file = null;
				// Both the name and the file must follow the option. Otherwise both stay null,
				// only the option is used, and importFile prints usage.
				if (args.Length >= num + 2)
				{
					name = args[num++];
					file = args[num++];
				}
				// The force flag comes from the option text, so "-FORCEIMPORTCONFIG" also
				// overwrites.
				this.importFile(name, file, java.lang.String.instancehelper_equalsIgnoreCase(text, "-forceImportConfig"));
				break;
			}
			case "-listconfigurations":
				RecoveryConfiguration.listConfigurations();
				break;
			case "-exportconfig":
			{
				string name = null;
				string file = null;
				if (args.Length >= num + 2)
				{
					name = args[num++];
					file = args[num++];
				}
				// Export errors, such as a target file that cannot be written, are printed and do
				// not stop later arguments.
				try
				{
					this.exportFile(name, file);
				}
				catch (java.lang.Exception ex)
				{
					java.lang.System.err.println(ex.getMessage());
				}
				break;
			}
			// Sets the recovery configuration that start would otherwise choose. A missing value
			// is tolerated, and in both cases the server is started.
			case "-clearreports.preferredconfig":
				if (num < args.Length)
				{
					ConfigurationManager.setRecoveryConfiguration(args[num++]);
				}
				this.isCLI = true;
				break;
			// A client address also makes start take the console branch instead of the GUI.
			case "-client.ip":
				if (num < args.Length)
				{
					this.client = args[num++];
				}
				this.isCLI = true;
				break;
			// Help center mode changes the plugin set, the preserved properties, the URL path and
			// the window texts.
			case "-browserhelp":
				ConfigurationManager.setHelpCenterMode(true);
				this.isCLI = true;
				break;
			case "-port":
				if (num < args.Length)
				{
					this.port = args[num++];
				}
				this.isCLI = true;
				break;
			case "-plugins":
				if (num < args.Length)
				{
					this.plugins = args[num++];
				}
				this.isCLI = true;
				break;
			// Prints both help sections and pauses for Enter between them.
			case "-h":
			case "-help":
			case "--help":
			{
				// Without a console, output and input are redirected to a text window, so the
				// Enter prompt below can be answered there.
				if (java.lang.System.console() == null)
				{
					javax.swing.JFrame jFrame = this.createFrame();
					java.awt.Container contentPane = jFrame.getContentPane();
					javax.swing.JTextArea jTextArea = new javax.swing.JTextArea();
					java.awt.Font font = new java.awt.Font("Monospaced", java.awt.Font.PLAIN, 12);
					jTextArea.setFont(font);
					java.awt.FontMetrics fontMetrics = jTextArea.getFontMetrics(font);
					javax.swing.JScrollPane jScrollPane = new javax.swing.JScrollPane(jTextArea);
					// Sized for about 100 characters by 30 lines of the monospaced font.
					jScrollPane.setPreferredSize(new java.awt.Dimension(fontMetrics.stringWidth(" ") * 100, fontMetrics.getHeight() * 30));
					contentPane.add(jScrollPane, "Center");
					jFrame.pack();
					jFrame.setLocationRelativeTo(null);
					jFrame.setVisible(true);
					TextAreaOutputStream outputStream = new TextAreaOutputStream(jTextArea, 200);
					java.io.PrintStream printStream = new java.io.PrintStream(outputStream);
					// stdout and stderr both go to the text area from this point on for the whole
					// process.
					java.lang.System.setOut(printStream);
					java.lang.System.setErr(printStream);
					// Gives the System.in.read below a source when no terminal exists.
					TextAreaInputStream inputStream = new TextAreaInputStream(jTextArea);
					java.lang.System.setIn(inputStream);
				}
				java.lang.System.@out.println();
				java.lang.System.@out.println("System Properties");
				java.lang.System.@out.println("-----------------");
				java.lang.System.@out.println("The following system properties are available to control the behavior of");
				java.lang.System.@out.println("the recovery manager:");
				java.lang.System.@out.println();
				java.lang.System.@out.println("Parameter Name                   | Description                            ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-Dclearreports.config            | Location of the configuration to use   ");
				java.lang.System.@out.println("                                 |                                        ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-Dclearreports.configfile        | Location of a config properties  ");
				java.lang.System.@out.println("                                 | file that will be imported into        ");
				java.lang.System.@out.println("                                 | temporary configuration                ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-DCC:xxxx=yyyy                   | Command line arguments to set property ");
				java.lang.System.@out.println("                                 | values of the Server            ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-Ddebug                          | Enable/Disable the debug options       ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-Duser.country                   | Country of the used locale             ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-Duser.language                  | Language of the used locale            ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println();
				java.lang.System.@out.println("Press ENTER for the next section...");
				// Blocks until a line ends or input closes, splitting the help into two pages.
				java.lang.System.@in.read();
				java.lang.System.@out.println("Command Line Parameters");
				java.lang.System.@out.println("-----------------------");
				java.lang.System.@out.println("With the following command line parameters you can use the Configuration  ");
				java.lang.System.@out.println("Manager without GUI to import a configurations or Data Sources");
				java.lang.System.@out.println();
				java.lang.System.@out.println("Parameter Name                   | Description                            ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-listconfigurations              | Lists the existing configurations      ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-importConfig <name> <file>      | Imports properties file if specified   ");
				java.lang.System.@out.println("                                 | configuration does not exist");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-forceImportConfig <name> <file> | Imports properties file and replace    ");
				java.lang.System.@out.println("                                 | existing configuration                 ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-exportConfig <name> <file>      | Exports the specified configuration in ");
				java.lang.System.@out.println("                                 | a properties files                     ");
				// Subclass rows appear inside the command parameter table.
				this.printHelp();
				java.lang.System.@out.println();
				java.lang.System.@out.println();
				java.lang.System.@out.println("With the following command line parameter you can set the active          ");
				java.lang.System.@out.println("configuration for the \"Recovery Manager\".           ");
				java.lang.System.@out.println();
				java.lang.System.@out.println("Parameter Name                   | Description                            ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-clearreports.preferredconfig    | Select the active configuration        ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-client.ip <ip-address>          | The IP address (IPv4 or IPv6) of the   ");
				java.lang.System.@out.println("                                 | client that will be able to connect to ");
				java.lang.System.@out.println("                                 | the Recovery Manager.                  ");
				java.lang.System.@out.println("                                 | When setting this parameter, the       ");
				java.lang.System.@out.println("                                 | server is started in headless mode.    ");
				java.lang.System.@out.println("                                 | The default value is 127.0.0.1.        ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-port <port>                     | The TCP IP port of the recovery server ");
				java.lang.System.@out.println("--------------------------------------------------------------------------");
				java.lang.System.@out.println("-plugins <plugins>               | A comma separated list of extra plugins");
				java.lang.System.@out.println("                                 | that should be loaded.                 ");
				java.lang.System.@out.println();
				java.lang.System.@out.println("sample:");
				java.lang.System.@out.println("java -jar " + this.jarName + " -clearreports.preferredconfig User/Default -client.ip <ip-address>");
				break;
			}
			// Text starting with "-D" sets a JVM system property; anything else is reported as
			// unrecognised by returning idx.
			default:
				if (java.lang.String.instancehelper_startsWith(args[num - 1], "-D"))
				{
					string property = java.lang.String.instancehelper_substring(args[num - 1], 2);
					// Splits at the first '='. For example, "-Dkey=a=b" sets "key" to "a=b", and
					// "-Ddebug" sets "debug" to "".
					int equalsIndex = java.lang.String.instancehelper_indexOf(property, "=");
					if (equalsIndex < 0)
					{
						java.lang.System.setProperty(property, "");
					}
					else
					{
						java.lang.System.setProperty(java.lang.String.instancehelper_substring(property, 0, equalsIndex), java.lang.String.instancehelper_substring(property, equalsIndex + 1));
					}
				}
				else
				{
					// Returning idx unchanged tells mainLoop the argument was not understood.
					return idx;
				}
				break;
			}
			return num;
		}

		/// <summary>
		/// Any action on this button, whether a click or Enter as the default button, exits the JVM
		/// with status 0. Registered listeners are not notified.
		/// </summary>
		internal class ShutdownButton : javax.swing.JButton
		{
			internal ShutdownButton(string text) : base(text)
			{
			}

			protected override void fireActionPerformed(java.awt.@event.ActionEvent @event)
			{
				java.lang.System.exit(0);
			}
		}

		/// <summary>
		/// Login processor installed by startServer. Every web user is granted every role, and the
		/// identity is named after the current application mode.
		/// </summary>
		internal class RecoveryLoginProcessor : cytanor.authentication.LoginProcessor
		{
			internal RecoveryLoginProcessor(cytanor.authentication.AuthenticationDescription description) : base(description)
			{
			}

			/// <summary>
			/// Returns true for any role name, so no feature is hidden from the recovery user.
			/// </summary>
			public override bool isWebUserInRole(string role)
			{
				return true;
			}

			public override cytanor.usersandgroups.api.user.UserAccountType getUserAccountType()
			{
				return cytanor.usersandgroups.api.user.UserAccountType.Standard;
			}

			/// <summary>
			/// Source and login id both equal the application name, so the account follows the
			/// current mode.
			/// </summary>
			public override string getLoginSource()
			{
				return getApplicationName();
			}

			public override string getLoginID()
			{
				return getApplicationName();
			}

			/// <summary>
			/// Gets or creates the account through the base class. It then stores the mode-specific
			/// avatar resource as the account's "useravatar" data each time, if the resource is
			/// found next to this class.
			/// </summary>
			protected internal override cytanor.usersandgroups.api.user.UserAccount getOrCreateUserAccount(string loginID)
			{
				cytanor.usersandgroups.api.user.UserAccount account = base.getOrCreateUserAccount(loginID);
				string avatarName = ConfigurationManager.isHelpCenterMode() ? "help.png" : "recovery.png";
				java.io.InputStream avatar = java.lang.Object.instancehelper_getClass(this).getResourceAsStream(avatarName);
				if (avatar != null)
				{
					cytanor.usersandgroups.api.user.UserManager.getInstance().storeBinaryData(account.getID(), new cytanor.usersandgroups.api.user.BinaryDataKey("useravatar", false), avatar, -1);
				}
				return account;
			}
		}

		/// <summary>
		/// Menu action that copies the owner's urlString to the system clipboard. The text is read
		/// at click time, so it always reflects the latest URL.
		/// </summary>
		internal class CopyUrlAction : javax.swing.AbstractAction
		{
			private readonly RecoveryConfiguration owner;

			internal CopyUrlAction(RecoveryConfiguration owner, string name) : base(name)
			{
				this.owner = owner;
			}

			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// The selection serves both as the content and as the clipboard owner.
				java.awt.datatransfer.StringSelection selection = new java.awt.datatransfer.StringSelection(this.owner.urlString);
				java.awt.Toolkit.getDefaultToolkit().getSystemClipboard().setContents(selection, selection);
			}
		}

		/// <summary>
		/// Gives the URL label link behaviour: an underline on hover and opening the browser on a
		/// left click. Each applies only once urlString holds an http URL.
		/// </summary>
		internal class LinkMouseListener : java.awt.@event.MouseListener
		{
			private readonly RecoveryConfiguration owner;

			internal LinkMouseListener(RecoveryConfiguration owner)
			{
				this.owner = owner;
			}

			public virtual void mouseReleased(java.awt.@event.MouseEvent e)
			{
			}

			public virtual void mousePressed(java.awt.@event.MouseEvent e)
			{
			}

			/// <summary>
			/// Restores the plain label; this is harmless even when no underline was added.
			/// </summary>
			public virtual void mouseExited(java.awt.@event.MouseEvent e)
			{
				this.owner.linkLabel.setText("<html>" + this.owner.urlString + "</html>");
			}

			/// <summary>
			/// No underline while the placeholder text is shown, because it does not start with
			/// "http".
			/// </summary>
			public virtual void mouseEntered(java.awt.@event.MouseEvent e)
			{
				if (java.lang.String.instancehelper_startsWith(this.owner.urlString, "http"))
				{
					this.owner.linkLabel.setText("<html><u>" + this.owner.urlString + "</u></html>");
				}
			}

			public virtual void mouseClicked(java.awt.@event.MouseEvent e)
			{
				try
				{
					// Only the left button opens the browser; the right button is left for the
					// copy popup menu.
					if (e.getButton() == java.awt.@event.MouseEvent.BUTTON1 && java.lang.String.instancehelper_startsWith(this.owner.urlString, "http"))
					{
						openBrowser(new java.net.URI(this.owner.urlString));
					}
				}
				catch (java.lang.Exception ex)
				{
					cytanor.logging.LogManager.getConfigLogger().error(ex);
				}
			}
		}
	}
}
