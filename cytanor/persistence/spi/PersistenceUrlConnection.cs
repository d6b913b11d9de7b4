/*
 * Opens persistence URLs by decoding the URL path, resolving it through Persistence and exposing
 * the entry's input stream. A null stream becomes a FileNotFoundException.
 */
using System;

namespace cytanor.persistence.spi
{
	internal class PersistenceUrlConnection : global::java.net.URLConnection
	{
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override void connect()
		{
			// Repeated calls reuse the stream opened by the first successful connect.
			if (this.connected)
			{
				return;
			}
			String path = this.url.getPath();
			String text = global::cytanor.lib.util.EncodingFunctions.decodeUrlPath(path);
			this.inputStream = global::cytanor.persistence.Persistence.getInstance().resolve(text).getInputStream();
			if (this.inputStream == null)
			{
				throw new global::java.io.FileNotFoundException(text);
			}
			this.connected = true;
		}

		protected internal PersistenceUrlConnection(global::java.net.URL url) : base(url)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override global::java.io.InputStream getInputStream()
		{
			// Connects lazily, so callers need not call connect first.
			this.connect();
			return this.inputStream;
		}

		private global::java.io.InputStream inputStream;
	}
}
