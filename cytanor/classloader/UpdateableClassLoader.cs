namespace cytanor.classloader
{
	/// <summary>
	/// The shared class loader libraries (JDBC drivers, plugin jars) are added to at run time;
	/// listeners hear of every added archive, of the end of a batch, and of the loader's end.
	/// </summary>
	public interface UpdateableClassLoader : global::cytanor.classloader.jnlp.BaseUpdateableClassLoader
	{
		// Adds an archive given as a URL or a file path; one that cannot be found is skipped.
		void addUrlOrPath(string urlOrPath);

		void addUrls(global::java.net.URL[] urls);

		void addClassLoaderListener(ClassLoaderListener listener);

		void removeClassLoaderListener(ClassLoaderListener listener);

		// Tells the listeners that a batch of archives was added.
		void fireLibrariesLoadedEvent();

		void close();

		public interface ClassLoaderListener
		{
			void addedUrl(global::java.net.URL url);

			void librariesLoaded(UpdateableClassLoader loader);

			void destroy(UpdateableClassLoader loader);
		}
	}
}
