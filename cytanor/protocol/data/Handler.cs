/*
 * Creates a DataURLConnection for each URL; parsing waits until that connection first connects.
 */
using cytanor.protocol.data;
using java.io;
using java.net;

namespace cytanor.protocol.data
{
	public class Handler : URLStreamHandler
	{
		public Handler()
		{
		}

		protected override URLConnection openConnection(URL url)
		{
			return new DataURLConnection(url);
		}
	}
}
