/*
 * Lets java.net.URL open persistence URLs by handing each URL to a new PersistenceUrlConnection.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.persistence.spi
{
	/// <summary>
	/// Serves persistence URLs through the connection type "a".
	/// </summary>
	public class PersistenceURLHandler : java.net.URLStreamHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PersistenceURLHandler()
		{
		}

		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override java.net.URLConnection openConnection(java.net.URL url)
		{
			// Each call builds a separate connection object; the handler keeps no state between
			// calls.
			return new PersistenceUrlConnection(url);
		}
	}
}
