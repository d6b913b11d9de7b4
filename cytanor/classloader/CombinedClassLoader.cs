/*
 * Resolves classes and resources through a parent loader first and through a second, fallback
 * loader when the parent cannot supply them. Classes fall back when the parent chain throws,
 * single resources fall back when the parent returns null, and resource enumerations take results
 * from both loaders.
 */
using cytanor.shared.utils;
using IKVM.Runtime;
using java.lang;
using java.net;
using java.util;

namespace cytanor.classloader
{
	public class CombinedClassLoader : ClassLoader
	{
		/// <summary>
		/// Exists so the outer loader can call the protected loadClass through loadClassFor; the
		/// fallback loader is this wrapper's parent, so standard delegation goes to it.
		/// </summary>
		private sealed class FallbackClassLoader : ClassLoader
		{
			internal FallbackClassLoader(ClassLoader parent)
				: base(parent)
			{
			}

			protected override Class loadClass(string name, bool resolve)
			{
				return base.loadClass(name, resolve);
			}

			internal Class loadClassFor(string name, bool resolve)
			{
				return loadClass(name, resolve);
			}
		}

		private readonly FallbackClassLoader fallbackLoader;

		public CombinedClassLoader(ClassLoader parent, ClassLoader fallback)
			: base(parent)
		{
			fallbackLoader = new FallbackClassLoader(fallback);
		}

		protected override Class loadClass(string name, bool resolve)
		{
			try
			{
				return base.loadClass(name, resolve);
			}
			catch (System.Exception val) when (ByteCodeHelper.MapException<Exception>(val, ByteCodeHelper.MapFlags.None) != null)
			{
				// Retries the same name and resolve flag through the fallback; if that also fails,
				// its exception reaches the caller.
				return fallbackLoader.loadClassFor(name, resolve);
			}
		}

		public override URL getResource(string name)
		{
			URL val = getParent().getResource(name);
			if (val != null)
			{
				return val;
			}
			return fallbackLoader.getResource(name);
		}

		public override Enumeration getResources(string name)
		{
			Enumeration[] array = new Enumeration[2];
			array[0] = getParent().getResources(name);
			array[1] = fallbackLoader.getResources(name);
			// Both enumerations go to CompoundEnumeration, the parent's first.
			return new CompoundEnumeration(array);
		}
	}
}
