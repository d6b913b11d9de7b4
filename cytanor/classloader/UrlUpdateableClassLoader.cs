using cytanor.classloader.jnlp;
using java.lang;
using java.net;

namespace cytanor.classloader
{
	public class UrlUpdateableClassLoader : URLClassLoader, BaseUpdateableClassLoader
	{
		/// <summary>
		/// Throws SecurityException when a security manager forbids creating class loaders, before
		/// any loader is built.
		/// </summary>
		public static void testAccess()
		{
			global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
			if (securityManager != null)
			{
				securityManager.checkCreateClassLoader();
			}
		}

		/// <summary>
		/// Starts with no URLs; they are added later through addUrl.
		/// </summary>
		public UrlUpdateableClassLoader(ClassLoader parent)
			: base(new URL[0], parent)
		{
		}

		public virtual void addUrl(URL url)
		{
			base.addURL(url);
		}

		public virtual URL[] getUrls()
		{
			return base.getURLs();
		}
	}
}
