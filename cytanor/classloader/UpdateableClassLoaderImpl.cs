/*
 * Class loader facade over a BaseUpdateableClassLoader. Class lookups, resource lookups and the
 * URL list are all handed to that wrapped loader. This class filters the URLs added to it and
 * tells registered listeners about additions, completed library loading and closing. addUrlOrPath
 * and addUrls both end in addUrl's checks before the wrapped loader sees a URL. Listeners are kept
 * in a plain list and called in the order they were registered.
 */
namespace cytanor.classloader
{
	[global::IKVM.Attributes.SourceFileAttribute("UpdateableClassLoaderImpl.java")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "cytanor.classloader.UpdateableClassLoader" })]
	public class UpdateableClassLoaderImpl : global::java.lang.ClassLoader
		, global::cytanor.classloader.UpdateableClassLoader
		, global::cytanor.classloader.jnlp.BaseUpdateableClassLoader
	{
		/// <summary>
		/// Throws SecurityException when a security manager forbids creating class loaders, before
		/// any loader is built.
		/// </summary>
		public static void checkAccess()
		{
			global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
			if (securityManager != null)
			{
				securityManager.checkCreateClassLoader();
			}
		}

		// Registered listeners in registration order. Duplicates are allowed, and null is never
		// stored.
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/ArrayList<Lcom/solrivik/classloader/UpdateableClassLoader$ClassLoaderLi" +
			"stener;>;")]
		private global::java.util.ArrayList classLoaderListeners;

		// Wrapped loader that does the real loading. It is also the Java parent passed to the base
		// class.
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.classloader.jnlp.BaseUpdateableClassLoader parent;

		// The argument is cast to ClassLoader for the base constructor. It must therefore be a
		// ClassLoader as well as a BaseUpdateableClassLoader, or construction fails with a cast
		// error.
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 239, 54, 236, 
		75, 104 })]
		public UpdateableClassLoaderImpl(global::cytanor.classloader.jnlp.BaseUpdateableClassLoader parent)
			: base((global::java.lang.ClassLoader)(object)parent)
		{
			this.classLoaderListeners = new global::java.util.ArrayList();
			this.parent = parent;
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 97, 130, 113, 56, 167 })]
		private void fireClassLoaderAddEvent(global::java.net.URL url)
		{
			// size() is read on each pass, so a listener added during the dispatch is also called
			// in this pass.
			for (int i = 0; i < this.classLoaderListeners.size(); i++)
			{
				((global::cytanor.classloader.UpdateableClassLoader.ClassLoaderListener)this.classLoaderListeners.get(i)).addedUrl(url);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 116, 130, 104, 127, 22, 130, 127, 1, 130, 109, 103, 105, 159, 2, 106 })]
		virtual public void addUrl(global::java.net.URL url)
		{
			// Only paths ending in lower-case .jar, .zip, .dll or .exe are taken. Any other URL,
			// such as a folder URL ending in "/", is dropped without a log line.
			string path = url.getPath();
			if (!path.EndsWith(".jar", global::System.StringComparison.Ordinal) && !path.EndsWith(".zip", global::System.StringComparison.Ordinal) && !path.EndsWith(".dll", global::System.StringComparison.Ordinal) && !path.EndsWith(".exe", global::System.StringComparison.Ordinal))
			{
				return;
			}
			// Local files must exist. Other protocols skip this check and are handed on
			// unverified.
			if ("file".Equals(url.getProtocol()) && !global::cytanor.lib.util.IOFunctions.getFile(url).exists())
			{
				return;
			}
			// The URL reaches the wrapped loader before any listener hears of it.
			this.parent.addUrl(url);
			global::cytanor.logging.Logger logger = global::cytanor.logging.LogManager.getConfigLogger();
			if (logger.isDebug())
			{
				logger.debug("[UpdateableClassLoader] adding " + url);
			}
			this.fireClassLoaderAddEvent(url);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.ClassNotFoundException" })]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;)Ljava/lang/Class<*>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(42)]
		override public global::java.lang.Class loadClass(string name)
		{
			// Goes straight to the wrapped loader and skips this loader's own findClass, so
			// classes resolve exactly as the wrapped loader resolves them.
			return ((global::java.lang.ClassLoader)this.parent).loadClass(name);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(51)]
		override public global::java.net.URL getResource(string name)
		{
			// Resource lookups likewise go only through the wrapped loader.
			return ((global::java.lang.ClassLoader)this.parent).getResource(name);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;)Ljava/util/Enumeration<Ljava/net/URL;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(60)]
		override public global::java.util.Enumeration getResources(string name)
		{
			return ((global::java.lang.ClassLoader)this.parent).getResources(name);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 66, 113, 130, 131, 186, 3, 
		162, 132, 191, 5, 3, 195, 100, 138, 104, 106, 191, 13 })]
		virtual public void addUrlOrPath(string urlOrPath)
		{
			// Null, empty or blank text is ignored without a message.
			if (urlOrPath == null || global::java.lang.String.instancehelper_trim(urlOrPath).Length == 0)
			{
				return;
			}
			global::java.net.URL url = null;
			try
			{
				// First tries the text as a URL. "C:/libs/a.jar" names no known protocol, so it
				// fails here and is read as a file path below.
				url = new global::java.net.URL(urlOrPath);
			}
			catch (global::java.net.MalformedURLException)
			{
			}
			if (url == null)
			{
				try
				{
					// Path fallback: the file need not exist at this point, because addUrl checks
					// both existence and extension.
					url = new global::java.io.File(urlOrPath).toURI().toURL();
				}
				catch (global::java.net.MalformedURLException)
				{
				}
			}
			// Only text that fits neither form reaches the debug message.
			if (url != null)
			{
				this.addUrl(url);
			}
			else
			{
				global::cytanor.logging.Logger logger = global::cytanor.logging.LogManager.getConfigLogger();
				if (logger.isDebug())
				{
					logger.debug("[UpdateableClassLoader]  url or path \"" + urlOrPath + "\" could not be found");
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 110, 66, 104, 42, 167 })]
		virtual public void addUrls(global::java.net.URL[] urls)
		{
			// Each URL passes addUrl's filters on its own. Rejected ones are skipped while the
			// rest are still added.
			for (int i = 0; i < urls.Length; i++)
			{
				this.addUrl(urls[i]);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(139)]
		virtual public global::java.net.URL[] getUrls()
		{
			// The list comes from the wrapped loader, not from a record kept here.
			return this.parent.getUrls();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 106, 162, 100, 142 })]
		virtual public void addClassLoaderListener(global::cytanor.classloader.UpdateableClassLoader.ClassLoaderListener listener)
		{
			// A null listener is ignored, and the same listener added twice is called twice.
			if (listener != null)
			{
				this.classLoaderListeners.add(listener);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 103, 98, 110 })]
		virtual public void removeClassLoaderListener(global::cytanor.classloader.UpdateableClassLoader.ClassLoaderListener listener)
		{
			// Removes one occurrence. Removing a listener that was never registered changes
			// nothing.
			this.classLoaderListeners.remove(listener);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 101, 130, 110, 223, 4, 3, 98, 
		140, 113, 56, 167 })]
		virtual public void close()
		{
			try
			{
				// Only a wrapped URLClassLoader can be closed. An IOException is logged and does
				// not stop the listener notification that follows.
				if (this.parent is global::java.net.URLClassLoader)
				{
					((global::java.net.URLClassLoader)this.parent).close();
				}
			}
			catch (global::java.io.IOException ex)
			{
				global::cytanor.logging.LogManager.getConfigLogger().error(ex);
			}
			// Each listener gets destroy with this loader, whether or not closing succeeded.
			for (int i = 0; i < this.classLoaderListeners.size(); i++)
			{
				((global::cytanor.classloader.UpdateableClassLoader.ClassLoaderListener)this.classLoaderListeners.get(i)).destroy(this);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 94, 66, 113, 56, 199 })]
		virtual public void fireLibrariesLoadedEvent()
		{
			// Notifies each listener, in registration order, that library loading is complete.
			// Listeners added during the loop are also reached.
			for (int i = 0; i < this.classLoaderListeners.size(); i++)
			{
				((global::cytanor.classloader.UpdateableClassLoader.ClassLoaderListener)this.classLoaderListeners.get(i)).librariesLoaded(this);
			}
		}
	}
}
