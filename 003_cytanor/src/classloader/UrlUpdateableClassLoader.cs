using cytanor.classloader.jnlp;
using java.lang;
using java.net;

namespace cytanor.classloader
{
	public class UrlUpdateableClassLoader : URLClassLoader, BaseUpdateableClassLoader
	{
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
