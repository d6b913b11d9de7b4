/*
 * Creates, under a privileged action, a child class loader that re-defines the first object's
 * class with a different superclass, then returns a new instance of that patched class. The
 * constructor runs RedefineAction through AccessController.doPrivileged to build the
 * RedefiningClassLoader over the given parent. ResolveClass hands both objects to that loader. If
 * the loader could not be created, or redefinition throws, it returns the first object unchanged.
 * The two caller IDs are created on first use and then reused for the IKVM reflective and
 * privileged calls.
 */
using System;

namespace cytanor.viewer
{
	internal class ClassLoaderBridge : java.lang.Object
	{
		internal class RedefiningClassLoader : java.lang.ClassLoader
		{
			private static ikvm.@internal.CallerID loaderCallerId;

			public static void EnsureClassLoaderInitialized()
			{
			}

			internal RedefiningClassLoader(java.lang.ClassLoader classLoader)
				: base(classLoader)
			{
			}

			public virtual object DefineRedefinedClass(object obj1, object obj2)
			{
				try
				{
					string text = java.lang.Object.instancehelper_getClass(obj1).getName().Replace('.', '/');
					string text2 = java.lang.Object.instancehelper_getClass(obj2).getName().Replace('.', '/');
					// For a Swing multiplexing UI, the class of the first delegate from getUIs
					// becomes the new superclass name instead.
					if (text2.StartsWith("javax/swing/plaf/multi/Multi", StringComparison.Ordinal))
					{
						javax.swing.plaf.ComponentUI[] array = (javax.swing.plaf.ComponentUI[])java.lang.Object.instancehelper_getClass(obj2).getMethod("getUIs", new java.lang.Class[0], GetLoaderCallerId()).invoke(obj2, new object[0], GetLoaderCallerId());
						javax.swing.plaf.ComponentUI obj3 = array[0];
						text2 = java.lang.Object.instancehelper_getClass(obj3).getName().Replace('.', '/');
					}
					string text3 = java.lang.Object.instancehelper_getClass(obj1).getSuperclass().getName().Replace('.', '/');
					// Reads the class file of obj1's class from this class's resources;
					// available() is taken as the full file length.
					java.io.InputStream resourceAsStream = java.lang.Object.instancehelper_getClass(this).getResourceAsStream("/" + text + ".class");
					byte[] array2 = new byte[resourceAsStream.available()];
					new java.io.DataInputStream(resourceAsStream).readFully(array2);
					resourceAsStream.close();
					// Each byte becomes one char with a zero high byte, so string indices equal
					// byte offsets and the superclass name can be searched as text.
					java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(java.lang.String.newhelper(array2, 0));
					int num = stringBuffer.indexOf(text3);
					// Only the first occurrence of the old superclass name is replaced.
					stringBuffer.replace(num, num + text3.Length, text2);
					// The char before the name is the low byte of its class-file UTF-8 length
					// prefix, rewritten to the new length. For example, a 10-char name replaced by
					// a 14-char one sets it to 14 and grows the buffer by 4.
					stringBuffer.setCharAt(num - 1, (char)text2.Length);
					byte[] array3 = new byte[stringBuffer.length()];
					for (int i = 0; i < array3.Length; i++)
					{
						array3[i] = (byte)stringBuffer.charAt(i);
					}
					// Defines the patched bytes under the original class name in this loader, then
					// instantiates the result through its no-argument constructor.
					return base.defineClass(java.lang.Object.instancehelper_getClass(obj1).getName(), array3, 0, array3.Length).newInstance(GetLoaderCallerId());
				}
				catch (System.Exception)
				{
				}
				// Reached only when any step above throws; the caller then gets obj1 unchanged.
				return obj1;
			}

			internal static ikvm.@internal.CallerID GetLoaderCallerId()
			{
				if (loaderCallerId == null) loaderCallerId = new LoaderCallerIdentity();
				return loaderCallerId;
			}

			internal sealed class LoaderCallerIdentity : ikvm.@internal.CallerID
			{
				internal LoaderCallerIdentity()
				{
				}
			}
		}

		private RedefiningClassLoader loader;

		private static ikvm.@internal.CallerID callerId;

		internal ClassLoaderBridge(java.lang.ClassLoader classLoader)
		{
			try
			{
				// If this throws, loader stays null and ResolveClass falls back to returning its
				// first argument.
				loader = (RedefiningClassLoader)java.security.AccessController.doPrivileged(new RedefineAction(this, classLoader), GetCallerId());
			}
			catch (System.Exception)
			{
			}
		}

		internal virtual object ResolveClass(object obj1, object obj2)
		{
			if (loader != null)
			{
				return loader.DefineRedefinedClass(obj1, obj2);
			}
			return obj1;
		}

		internal static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null) callerId = new CallerIdentity();
			return callerId;
		}

		internal class RedefineAction : java.lang.Object, java.security.PrivilegedAction
		{
			internal java.lang.ClassLoader classLoader;

			internal ClassLoaderBridge owner;

			internal RedefineAction(ClassLoaderBridge owner, java.lang.ClassLoader classLoader)
			{
				this.owner = owner;
				this.classLoader = classLoader;
			}

			public virtual object run()
			{
				RedefiningClassLoader.EnsureClassLoaderInitialized();
				return new RedefiningClassLoader(classLoader);
			}
		}

		private sealed class CallerIdentity : ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
