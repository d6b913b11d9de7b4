namespace cytanor.classloader.jnlp
{
	/// <summary>
	/// A class loader that can take more archives after it was created.
	/// </summary>
	public interface BaseUpdateableClassLoader
	{
		void addUrl(global::java.net.URL url);

		global::java.net.URL[] getUrls();
	}
}
