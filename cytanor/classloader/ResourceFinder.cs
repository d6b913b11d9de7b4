/*
 * Finds resources by name through a DependencyClassLoader that collects loaders registered by
 * package, then through the updateable class loader from LoaderUtils. An object can register its
 * own class's loader under its class's package.
 */
using ikvm.@internal;
using cytanor.plugin;
using java.lang;
using java.net;

namespace cytanor.classloader
{
	public class ResourceFinder : Object
	{
		private DependencyClassLoader dependencyLoader;

		private static CallerID callerId;

		public virtual void addClassLoader(string packageName, ClassLoader cl)
		{
			// Slash-separated package paths are converted to dotted form, e.g. "a/b" becomes
			// "a.b".
			dependencyLoader.addClassLoader(String.instancehelper_replace(packageName, '/', '.'), cl);
		}

		public ResourceFinder()
		{
			dependencyLoader = new DependencyClassLoader(new URL[0], "ResourceFinder");
		}

		public virtual URL findResource(string name)
		{
			URL val = dependencyLoader.getResource(name);
			if (val == null)
			{
				val = LoaderUtils.getUpdateableClassLoader().getResource(name);
			}
			return val;
		}

		public virtual void addClassLoader(object obj)
		{
			Class cls = Object.instancehelper_getClass(obj);
			ClassLoader cl = cls.getClassLoader(getCallerId());
			// A class with a null loader has nothing to register, so it is ignored.
			if (cl == null)
			{
				return;
			}
			string className = cls.getName();
			// The package is everything before the last dot, e.g. "a.b.C" gives "a.b".
			string packageName = String.instancehelper_substring(className, 0, String.instancehelper_lastIndexOf(className, '.'));
			addClassLoader(packageName, cl);
		}

		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new ResourceFinderCallerID();
			}
			return callerId;
		}

		private sealed class ResourceFinderCallerID : CallerID
		{
			internal ResourceFinderCallerID()
			{
			}
		}
	}
}
