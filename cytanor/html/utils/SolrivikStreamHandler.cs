/*
 * URL stream handler that opens each connection against the fixed URL given at construction,
 * ignoring the URL argument. For HTTP connections it adds a Referer and a User-Agent header before
 * returning them.
 */
using IKVM.Attributes;
using java.io;
using java.net;
using System.Runtime.CompilerServices;

namespace cytanor.html.utils
{
	public class SolrivikStreamHandler : URLStreamHandler
	{
		/// <summary>
		/// referrer and ua are read each time a connection is created, so set them before the
		/// connection is requested; a null value skips that header.
		/// </summary>
		private URL referrer;

		private string ua;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private URL origURL;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 137, 162, 105, 104
		})]
		public SolrivikStreamHandler(URL origURL)
		{
			this.origURL = origURL;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 136
		})]
		public virtual void setReferrer(URL referrer)
		{
			this.referrer = referrer;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 105, 105,
			151, 105, 180
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void setProperties(URLConnection con)
		{
			// Headers are added only for HTTP connections; other schemes get the connection
			// untouched. Referer is added to any existing values, while User-Agent replaces any
			// existing value.
			if (con is HttpURLConnection)
			{
				if (referrer != null)
				{
					con.addRequestProperty("Referer", referrer.toExternalForm());
				}
				if (ua != null)
				{
					con.setRequestProperty("User-Agent", ua);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 104
		})]
		public virtual void setUserAgend(string ua)
		{
			this.ua = ua;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 130, 66, 109, 104
		}), Throws(new string[] { "java.io.IOException" })]
		protected override URLConnection openConnection(URL u)
		{
			URLConnection uRLConnection = origURL.openConnection();
			setProperties(uRLConnection);
			return uRLConnection;
		}

		[Throws(new string[] { "java.io.IOException" }), LineNumberTable(new byte[]
		{
			159, 128, 130, 110, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected override URLConnection openConnection(URL u, Proxy p)
		{
			URLConnection uRLConnection = origURL.openConnection(p);
			setProperties(uRLConnection);
			return uRLConnection;
		}
	}
}
