/*
 * Loads one plugin's classes and resources, sending each lookup first to loaders registered per
 * package name and then to its own URLs. addClassLoader fills the package-to-loader map. loadClass
 * and getResource then cut the name down one segment at a time from the right and try the loader
 * registered for each shorter prefix. Classes under java. and javax. first go to the system
 * loader, captured once in the static constructor. getResources collects enumerations from every
 * reachable loader through nested DependencyClassLoaders. When a security manager is installed,
 * getPermissions can take the permissions computed by its own defining SecureClassLoader through
 * reflection.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace cytanor.plugin
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class DependencyClassLoader : global::java.net.URLClassLoader
	{
		/// <summary>
		/// Maps a dotted package name to the loader that serves it. addClassLoader writes it, and
		/// loadClass, getResource and resources read it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/ClassLoader;>;")]
		private global::java.util.HashMap classLoaders;
		
		/// <summary>
		/// Only used in error texts, both for this loader and when another DependencyClassLoader
		/// reports a dependency failure.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string pluginId;
		
		/// <summary>
		/// Static and shared by every instance, so the reflective lookup in initSourcePermissions
		/// runs at most once even when it fails.
		/// </summary>
		private static bool findSecureCodeSource;
		
		/// <summary>
		/// SecureClassLoader.getPermissions(CodeSource) made accessible. It is null before
		/// initSourcePermissions runs and after the lookup fails.
		/// </summary>
		private static global::java.lang.reflect.Method getSourcePermissions;
		
		/// <summary>
		/// The system class loader, fetched once under doPrivileged and used for java. and javax.
		/// class names.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.lang.ClassLoader clBoostrap;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;
		
		[global::IKVM.Attributes.LineNumberTable(66)]
		public virtual string getPluginId()
		{
			return this.pluginId;
		}
		
		/// <summary>
		/// The package map starts empty, so until addClassLoader is called every lookup falls
		/// through to the urls given here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 128, 66, 234, 40, 236, 89, 104
		})]
		public DependencyClassLoader(global::java.net.URL[] urls, string pluginId) : base(urls)
		{
			this.classLoaders = new global::java.util.HashMap();
			this.pluginId = pluginId;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 123, 66, 109, 116, 104, 159, 39
		})]
		public virtual void addClassLoader(string packageName, [global::IKVM.Attributes.DynamicAnnotation(new object[] {
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]global::java.lang.ClassLoader cl)
		{
			// A null loader fails here with NullPointerException before the map is changed.
			global::java.util.Objects.requireNonNull(cl, "ClassLoader");
			// put stores the new loader and returns the old one, so on a conflict the map already
			// holds the new loader when the exception is thrown. Registering the same loader again
			// for a package is allowed.
			global::java.lang.ClassLoader replaced = (global::java.lang.ClassLoader)this.classLoaders.put(packageName, cl);
			if (replaced != null && replaced != cl)
			{
				string str = (new global::java.lang.StringBuilder()).append("Redefine classloader for package ").append(packageName).append(" of classloader ").append(cl).append(" and replace with ").append(replaced).toString();
				throw new global::java.lang.IllegalStateException(str);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 97, 66, 131, 105, 139, 106, 101,
			131, 106, 124, 100, 105, 100, 163
		})]
		public override global::java.net.URL getResource(string name)
		{
			// Walks the slash-separated name from the right. For "a/b/c.txt" it asks the loaders
			// under "a.b", then "a", then the empty key. Only after that does it fall back to this
			// loader's own parent-first search.
			string prefix = name;
			while (true)
			{
				if (global::java.lang.String.instancehelper_isEmpty(prefix))
				{
					return base.getResource(name);
				}
				// 47 is '/'.
				int lastSeparator = global::java.lang.String.instancehelper_lastIndexOf(prefix, 47);
				if (lastSeparator < 0)
				{
					// With no separator left the prefix becomes empty. That looks up the
					// empty-package key once and ends the loop on the next pass.
					lastSeparator = 0;
				}
				prefix = global::java.lang.String.instancehelper_substring(prefix, 0, lastSeparator);
				global::java.lang.ClassLoader cl = (global::java.lang.ClassLoader)this.classLoaders.get(global::java.lang.String.instancehelper_replace(prefix, '/', '.'));
				if (cl != null)
				{
					global::java.net.URL url = cl.getResource(name);
					// A registered loader without the resource does not stop the walk; shorter
					// prefixes are still tried.
					if (url != null)
					{
						return url;
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 77, 162, 107, 167, 127, 5, 223,
			0, 227, 61, 98, 108, 131, 135
		})]
		private void initSourcePermissions()
		{
			if (!global::cytanor.plugin.DependencyClassLoader.findSecureCodeSource)
			{
				// The flag is set before the try, so a failed lookup is never retried and
				// getSourcePermissions stays null.
				global::cytanor.plugin.DependencyClassLoader.findSecureCodeSource = true;
				global::java.lang.reflect.Method getPermissions;
				try
				{
					getPermissions = global::ikvm.@internal.ClassLiteral<java.security.SecureClassLoader>.Value.getDeclaredMethod("getPermissions", new global::java.lang.Class[] {
						global::ikvm.@internal.ClassLiteral<java.security.CodeSource>.Value
					}, getCallerID());
					// getPermissions is protected on SecureClassLoader, so it must be made
					// accessible before getPermissions here can invoke it on another loader.
					getPermissions.setAccessible(true);
				}
				catch (global::System.Exception ex)
				{
					// Java exceptions are logged and leave the method null. Anything that does not
					// map to one propagates, with the flag already set.
					global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw ;
					}
					cytanor.logging.LogManager.getConfigLogger().warn(ex2);
					getPermissions = null;
				}
				global::cytanor.plugin.DependencyClassLoader.getSourcePermissions = getPermissions;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 101, 98, 103, 120, 115, 105, 157
		})]
		private string errorLocation(global::java.lang.ClassLoader cl, string str)
		{
			// Gives text such as "Plugin p1 for package a.b in dependencies p2". The last part
			// appears only when the failing loader is another DependencyClassLoader.
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			builder.append("Plugin ").append(this.pluginId);
			builder.append(" for package ").append(str);
			if (cl is cytanor.plugin.DependencyClassLoader)
			{
				builder.append(" in dependencies ").append(((cytanor.plugin.DependencyClassLoader)cl).pluginId);
			}
			return builder.toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/ArrayList<Ljava/util/Enumeration<Ljava/net/URL;>;>;Ljava/util/HashSet<Ljava/lang/ClassLoader;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 87, 162, 127, 7, 106, 105, 105,
			145, 175, 99, 111
		})]
		private void resources(string name, global::java.util.ArrayList result, global::java.util.HashSet visited)
		{
			// Depth-first over the registered loaders, visiting each distinct loader once. Nested
			// DependencyClassLoaders recurse with the same visited set, and any other loader adds
			// its whole getResources enumeration.
			global::java.util.Iterator it = this.classLoaders.values().iterator();
			while (it.hasNext())
			{
				global::java.lang.ClassLoader cl = (global::java.lang.ClassLoader)it.next();
				if (!visited.contains(cl))
				{
					// Marking before recursing stops endless recursion when plugins register each
					// other.
					visited.add(cl);
					if (cl is cytanor.plugin.DependencyClassLoader)
					{
						((cytanor.plugin.DependencyClassLoader)cl).resources(name, result, visited);
					}
					else
					{
						result.add(cl.getResources(name));
					}
				}
			}
			// This loader's own enumeration is added after all registered loaders, so dependency
			// results come first in the combined result.
			result.add(base.getResources(name));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.ClassNotFoundException" })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Z)Ljava/lang/Class<*>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 120, 65, 67, 155, 127, 3, 226,
			70, 100, 100, 132, 141, 127, 5, 99,
			101, 101, 159, 26, 239, 81, 169, 108,
			102, 132, 109, 117, 136, 127, 24, 99,
			101, 106, 237, 75, 227, 57, 99, 111,
			111, 106, 237, 69
		})]
		protected override global::java.lang.Class loadClass(string name, bool resolve)
		{
			// For java. and javax. names the system loader is tried first. If it throws
			// ClassNotFoundException, that is dropped and the package walk below still runs.
			if (global::java.lang.String.instancehelper_startsWith(name, "java.") || global::java.lang.String.instancehelper_startsWith(name, "javax."))
			{
				try
				{
					return cytanor.plugin.DependencyClassLoader.clBoostrap.loadClass(name);
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.ClassNotFoundException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ClassNotFoundException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
					if (ex2 == null)
					{
						throw ;
					}
				}
			}
			// The same right-to-left walk as getResource, but on dots. For "a.b.C" the loaders for
			// "a.b", "a" and "" are tried before base.loadClass.
			string prefix = name;
			// Holds the last ClassNotFoundException from a registered loader and the text
			// explaining where it happened. These are reported if the final fallback also fails.
			global::java.lang.ClassNotFoundException exception = null;
			string errInfo = null;
			while (true)
			{
				if (global::java.lang.String.instancehelper_isEmpty(prefix))
				{
					try
					{
						// Parent-first lookup through this plugin's URLs. This is the only call
						// that passes resolve on.
						return base.loadClass(name, resolve);
					}
					catch (global::System.Exception ex)
					{
						global::java.lang.ClassNotFoundException find = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ClassNotFoundException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
						if (find == null)
						{
							throw ;
						}
						// If no registered loader failed, the fallback's own exception is thrown,
						// tagged with the plugin id and its URL list. Otherwise the earlier
						// dependency failure is thrown, and the fallback's exception is dropped.
						if (exception == null)
						{
							exception = find;
							errInfo = new global::java.lang.StringBuilder().append("Plugin ").append(this.pluginId).append(' ').append(global::java.util.Arrays.asList(this.getURLs())).toString();
						}
						// errInfo is added as a suppressed exception. It can be null, or left over
						// from a longer prefix, when the recorded exception already had a cause.
						global::java.lang.Throwable.instancehelper_addSuppressed(exception, new global::java.lang.Exception(errInfo));
						throw exception;
					}
				}
				int lastSeparator = global::java.lang.String.instancehelper_lastIndexOf(prefix, 46);
				if (lastSeparator < 0)
				{
					lastSeparator = 0;
				}
				prefix = global::java.lang.String.instancehelper_substring(prefix, 0, lastSeparator);
				global::java.lang.ClassLoader cl = (global::java.lang.ClassLoader)this.classLoaders.get(prefix);
				if (cl != null)
				{
					try
					{
						// A successful load from a dependency returns at once. Failures are
						// recorded and the walk moves on to shorter prefixes.
						return cl.loadClass(name);
					}
					catch (global::System.Exception ex)
					{
						global::java.lang.ClassNotFoundException inPlugin = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.ClassNotFoundException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
						if (inPlugin != null)
						{
							exception = inPlugin;
							// The location text is recorded only for exceptions without a cause;
							// otherwise errInfo keeps its previous value.
							if (exception.getCause() == null)
							{
								errInfo = this.errorLocation(cl, prefix);
							}
						}
						else
						{
							// A NoClassDefFoundError whose cause is a ClassNotFoundException
							// counts as a miss, and that cause is recorded. Other
							// NoClassDefFoundErrors are ignored and the walk goes on. Throwables
							// of any other kind propagate.
							global::java.lang.NoClassDefFoundError ncdfe = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoClassDefFoundError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
							if (ncdfe == null)
							{
								throw ;
							}
							global::System.Exception cause = ncdfe.getCause();
							if (cause is global::java.lang.ClassNotFoundException)
							{
								exception = (global::java.lang.ClassNotFoundException)cause;
								if (exception.getCause() == null)
								{
									errInfo = this.errorLocation(cl, prefix);
								}
							}
						}
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;)Ljava/util/Enumeration<Ljava/net/URL;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 91, 98, 110, 139, 103, 103, 106
		})]
		public override global::java.util.Enumeration getResources(string name)
		{
			// Service descriptor lookups skip the dependency walk and use only the parent-first
			// search and this plugin's URLs.
			if (global::java.lang.String.instancehelper_startsWith(name, "META-INF/services/"))
			{
				return base.getResources(name);
			}
			global::java.util.ArrayList result = new global::java.util.ArrayList();
			global::java.util.HashSet visited = new global::java.util.HashSet();
			this.resources(name, result, visited);
			// The enumerations are joined in the order resources collected them.
			return new cytanor.shared.utils.CompoundEnumeration((global::java.util.Enumeration[])result.toArray(new global::java.util.Enumeration[result.size()]));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 82, 98, 163, 104, 103, 114, 112,
			191, 4, 127, 6, 98, 108, 108
		})]
		protected override global::java.security.PermissionCollection getPermissions(global::java.security.CodeSource codesource)
		{
			// Declared outside the try so the catch can log which loader was involved.
			global::java.lang.ClassLoader secureLoader = null;
			try
			{
				// Without a security manager this goes straight to URLClassLoader's permissions.
				if (global::java.lang.System.getSecurityManager() != null)
				{
					this.initSourcePermissions();
					// The loader that defined DependencyClassLoader itself. If it is a
					// SecureClassLoader and the reflective method was found, its permissions for
					// this codesource are returned instead.
					secureLoader = global::java.lang.Object.instancehelper_getClass(this).getClassLoader(getCallerID());
					if (cytanor.plugin.DependencyClassLoader.getSourcePermissions != null && secureLoader is global::java.security.SecureClassLoader)
					{
						return (global::java.security.PermissionCollection)cytanor.plugin.DependencyClassLoader.getSourcePermissions.invoke(secureLoader, new object[] {
							codesource
						}, getCallerID());
					}
				}
				return base.getPermissions(codesource);
			}
			catch (global::System.Exception ex)
			{
				// Any Java exception, including a failed reflective invoke, is logged with the
				// loader, and the default permissions are returned.
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw ;
				}
				cytanor.logging.LogManager.getConfigLogger().error(secureLoader);
				cytanor.logging.LogManager.getConfigLogger().error(e);
				return base.getPermissions(codesource);
			}
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 132, 135, 250, 70
		})]
		static DependencyClassLoader()
		{
			// doPrivileged limits the security check for getSystemClassLoader to this class's own
			// permissions instead of every caller's on the stack.
			global::cytanor.plugin.DependencyClassLoader.clBoostrap = (global::java.lang.ClassLoader)global::java.security.AccessController.doPrivileged(new global::cytanor.plugin.DependencyClassLoader.SystemClassLoaderAction(), getCallerID());
		}
		
		/// <summary>
		/// Creates the CallerID on first use and returns the same instance afterwards; it is passed
		/// to the reflective and class-lookup calls in this class.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new global::cytanor.plugin.DependencyClassLoader.CallerIDImpl();
			}
			return callerID;
		}
		
		/// <summary>
		/// PrivilegedAction whose run returns ClassLoader.getSystemClassLoader(), for the static
		/// constructor's doPrivileged call.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/security/PrivilegedAction<Ljava/lang/ClassLoader;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class SystemClassLoaderAction : global::java.lang.Object, global::java.security.PrivilegedAction
		{
			[global::System.Runtime.CompilerServices.SpecialName]
			private static global::ikvm.@internal.CallerID callerID;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(45)]
			public global::java.lang.ClassLoader getSystemLoader()
			{
				return global::java.lang.ClassLoader.getSystemClassLoader(getCallerID());
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(42)]
			internal SystemClassLoaderAction()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(42)]
			public object run()
			{
				return this.getSystemLoader();
			}
			
			internal static global::ikvm.@internal.CallerID getCallerID()
			{
				if (callerID == null)
				{
					callerID = new global::cytanor.plugin.DependencyClassLoader.SystemClassLoaderAction.CallerIDImpl();
				}
				return callerID;
			}
			
			internal sealed class CallerIDImpl : global::ikvm.@internal.CallerID
			{
				internal CallerIDImpl()
				{
				}
			}
		}
		
		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
