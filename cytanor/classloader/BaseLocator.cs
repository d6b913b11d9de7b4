/*
 * Works out the application's base directory from the location this class was loaded from, and
 * returns it as a resource file. The code-source URL is fetched once and cached. A web app under
 * WEB-INF/lib yields the servlet context root, and a jar URL is reduced to the jar file. The
 * resulting file is then matched against a few folder layouts. Every failure or unknown layout
 * falls back to the working directory, and a shared flag lets the failure error appear at most
 * once per process.
 */
namespace cytanor.classloader
{
	[global::IKVM.Attributes.SourceFileAttribute("BaseLocator.java")]
	public class BaseLocator : global::java.lang.Object
	{
		/// <summary>
		/// Set by the first failure branch that runs. getAndSet(true) returns the old value, so
		/// only the first failure of any kind writes the error lines; later failures fall back
		/// without logging.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.concurrent.atomic.AtomicBoolean unresolved;

		/// <summary>
		/// Code-source location of this class, stored on the first call to getBaseDirectory and
		/// reused by every later call.
		/// </summary>
		private static global::java.net.URL classLocation;

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTableAttribute(38)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static global::cytanor.plugin.fs.ResourceFile getBaseDirectory()
		{
			// Same resolution, logging to the config logger.
			return global::cytanor.classloader.BaseLocator.getBaseDirectory(global::cytanor.logging.LogManager.getConfigLogger());
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 99, 66, 127, 12, 98 })]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private static global::cytanor.plugin.fs.FileResourceFile workingDirectoryResolve()
		{
			// Fallback for every unresolved case: the user.dir system property. If building a file
			// from it throws, the relative current directory "." is used instead.
			try
			{
				return new global::cytanor.plugin.fs.FileResourceFile(global::java.lang.System.getProperty("user.dir"));
			}
			catch (global::System.Exception)
			{
				return new global::cytanor.plugin.fs.FileResourceFile(new global::java.io.File("."));
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 98, 127, 11, 159, 2, 104, 
		126, 104, 101, 244, 87, 115, 110, 169, 243, 72, 110, 108, 159, 2, 234, 70, 115, 255, 
		0, 71, 255, 12, 58, 99, 110, 108, 137, 159, 4, 106, 110, 108, 159, 3, 173, 151, 
		106, 127, 8, 109, 111, 191, 13, 255, 6, 69, 106, 106, 106, 125, 143, 111, 116, 180, 
		159, 8, 143, 127, 8, 175, 105, 255, 88, 71, 227, 59, 99, 110, 108, 169 })]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static global::cytanor.plugin.fs.ResourceFile getBaseDirectory([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]global::cytanor.logging.Logger logger)
		{
			try
			{
				global::java.net.URL url;
				if (global::cytanor.classloader.BaseLocator.classLocation == null)
				{
					// Asks the protection domain's code source for where this class came from: a
					// jar, a folder or a class file.
					url = global::ikvm.@internal.ClassLiteral<global::cytanor.classloader.BaseLocator>.Value.getProtectionDomain().getCodeSource().getLocation();
					global::cytanor.classloader.BaseLocator.classLocation = url;
				}
				else
				{
					url = global::cytanor.classloader.BaseLocator.classLocation;
				}

				logger.debug("BaseLocator - base URL: " + url);
				string urlStr = url.toString();
				// In a web app whose jars sit in WEB-INF/lib, the servlet context root "/" is the
				// base when a context is available. With no context, resolution goes on with the
				// file checks below.
				if (urlStr.Contains("WEB-INF/lib"))
				{
					global::javax.servlet.ServletContext servletContext = global::cytanor.shared.servlet.ServletUtils.getServletContext();
					if (servletContext != null)
					{
						return new global::cytanor.plugin.fs.ServletResourceFile(servletContext, "/");
					}
				}
				// A "jar:" URL points at an entry inside an archive. The connection's jar file URL
				// is the archive itself, which the file checks below need.
				if ("jar".Equals(url.getProtocol()))
				{
					global::java.net.JarURLConnection conn = (global::java.net.JarURLConnection)url.openConnection();
					url = conn.getJarFileURL();
				}
				// Anything that is still not a file URL cannot be mapped to a directory, so the
				// working directory is used.
				if (!"file".Equals(url.getProtocol()))
				{
					if (!global::cytanor.classloader.BaseLocator.unresolved.getAndSet(true))
					{
						logger.error("Could not resolve application location in file system. This will disable ad hoc internal layouts and some remote designer features.");
						logger.error("Resolved location was: " + url);
					}
					return global::cytanor.classloader.BaseLocator.workingDirectoryResolve();
				}
				try
				{
					global::java.net.URL fileUrl = new global::java.net.URL(url.toString());
					global::java.io.File file = global::cytanor.lib.util.IOFunctions.getFile(fileUrl);
					if (!file.exists())
					{
						if (!global::cytanor.classloader.BaseLocator.unresolved.getAndSet(true))
						{
							logger.error("Could not resolve application location in file system, resolved location is invalid. This will disable ad hoc internal layouts and some remote designer features.");
							logger.error("Resolved location was: " + file);
						}
						return global::cytanor.classloader.BaseLocator.workingDirectoryResolve();
					}
					if (file.getName().EndsWith(".class", global::System.StringComparison.Ordinal))
					{
						string path = file.getAbsolutePath();
						// Strips "/com/solrivik/classloader/BaseLocator.class": the name is 35
						// chars, plus 6 for ".class" and 1 for the leading separator, so a path of
						// length 80 gives baseDir its first 38 characters.
						int classNameEndPos = path.Length - global::ikvm.@internal.ClassLiteral<global::cytanor.classloader.BaseLocator>.Value.getName().Length - ".class".Length - 1;
						string baseDir = path.Substring(0, classNameEndPos);
						// Only a class folder named "classes" is accepted, and the result keeps
						// its trailing separator: a baseDir of "/opt/app/classes" (16 chars) gives
						// "/opt/app/". Any other folder name falls through to the working
						// directory.
						if (baseDir.EndsWith("classes", global::System.StringComparison.Ordinal))
						{
							return new global::cytanor.plugin.fs.FileResourceFile(new global::java.io.File(baseDir.Substring(0, classNameEndPos - "classes".Length)));
						}
					}
					if (!file.isDirectory())
					{
						// For an archive or other plain file, the parent folder's name picks the
						// layout, and baseFolder is the folder above that parent.
						if (!file.getName().EndsWith(".class", global::System.StringComparison.Ordinal))
						{
							global::java.io.File classFolder = file.getParentFile();
							global::java.io.File baseFolder = classFolder.getParentFile();
							string classFolderName = classFolder.getName();
							// For example ".../app/core/x.jar" gives ".../app". These two names
							// are compared case-sensitively.
							if ("core".Equals(classFolderName) || "designer".Equals(classFolderName))
							{
								return new global::cytanor.plugin.fs.FileResourceFile(baseFolder);
							}
							// For ".../site/WEB-INF/lib/x.jar" the base is ".../site", one level
							// above WEB-INF. Both folder names match in any letter case.
							if (string.Equals("lib", classFolderName, global::System.StringComparison.OrdinalIgnoreCase) && string.Equals("WEB-INF", baseFolder.getName(), global::System.StringComparison.OrdinalIgnoreCase))
							{
								return new global::cytanor.plugin.fs.FileResourceFile(baseFolder.getParentFile());
							}
							// The file name is lowercased first, so ".DLL" also matches, but the
							// folder name must be exactly "bin".
							if ("bin".Equals(classFolderName) && file.getName().ToLower().EndsWith(".dll", global::System.StringComparison.Ordinal))
							{
								return new global::cytanor.plugin.fs.FileResourceFile(baseFolder);
							}
							// Last layout test: a base folder holding a "plugins" or "lib"
							// subfolder counts as the application root.
							if (new global::java.io.File(baseFolder, "plugins").isDirectory() || new global::java.io.File(baseFolder, "lib").isDirectory())
							{
								return new global::cytanor.plugin.fs.FileResourceFile(baseFolder);
							}
						}
					}
					// Reached for directory locations, class folders not named "classes" and
					// unmatched archives. It only logs; the method then returns the working
					// directory.
					if (logger.isDebug())
					{
						logger.debug("Resolved location unknown in relation to the base directory: " + file + " - " + fileUrl + " use: " + global::java.lang.System.getProperty("user.dir"));
					}
				}
				catch (global::System.Exception e)
				{
					// Errors while turning the URL into a file end here, for example a malformed
					// URL. Only the first failure in the process is logged.
					if (!global::cytanor.classloader.BaseLocator.unresolved.getAndSet(true))
					{
						logger.error("Could not resolve application location. This will disable ad hoc internal layouts and some remote designer features.");
						logger.error(e);
					}
				}
			}
			catch (global::System.Exception e)
			{
				// Catches failures in the code-source lookup, the servlet lookup or the jar
				// connection, with the same log-once rule.
				if (!global::cytanor.classloader.BaseLocator.unresolved.getAndSet(true))
				{
					logger.error("Could not resolve application location. This will disable ad hoc internal layouts and some remote designer features.");
					logger.error(e);
				}
			}

			return global::cytanor.classloader.BaseLocator.workingDirectoryResolve();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(25)]
		public BaseLocator()
		{
			return;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(27)]
		static BaseLocator()
		{
			// Starts false, so the first failure in the process logs its error.
			global::cytanor.classloader.BaseLocator.unresolved = new global::java.util.concurrent.atomic.AtomicBoolean(false);
		}
	}
}
