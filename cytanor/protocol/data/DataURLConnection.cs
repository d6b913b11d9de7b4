/*
 * Serves data URLs by turning the text after the scheme into an in-memory stream. connect does the
 * parsing once and sets the content type and the input stream. getInputStream and getHeaderField
 * both call connect first, so parsing happens on first use.
 */
using java.io;
using java.lang;
using java.net;
using System;

namespace cytanor.protocol.data
{
	public class DataURLConnection : URLConnection
	{
		private InputStream input;

		private string contentType;

		public override void connect()
		{
			if (this.connected)
			{
				return;
			}
			string text = this.url.getFile();
			// The media type is everything before the first comma and the payload everything after
			// it, so "image/png;base64,AAAA" gives type "image/png" and a base64 payload.
			int num = text.IndexOf(',');
			if (num < 0)
			{
				throw new IOException(new java.lang.StringBuilder().append("Wrong URL format. Missing a comma in '").append(this.url).append("'\nsee at http://www.ietf.org/rfc/rfc2397.txt for details.").toString());
			}
			// A comma in first place leaves no type, which defaults to "text/plain".
			this.contentType = ((num != 0) ? text.Substring(0, num) : "text/plain");
			text = text.Substring(num + 1);
			num = this.contentType.LastIndexOf(';');
			if (num >= 0)
			{
				string text3 = this.contentType.Substring(num + 1);
				// Only when everything after the last semicolon equals base64, in any case, is
				// the payload decoded; the ";base64" part is then cut from the reported type.
				if ("base64".Equals(text3, StringComparison.OrdinalIgnoreCase))
				{
					this.input = new ByteArrayInputStream(cytanor.html.utils.Base64.decode(text));
					this.contentType = this.contentType.Substring(0, num);
					this.connected = true;
					return;
				}
			}
			// Without base64 the type keeps any parameters, and each payload character becomes one
			// ISO-8859-1 byte.
			this.input = new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(text, "ISO-8859-1"));
			this.connected = true;
		}

		protected internal DataURLConnection(URL url) : base(url)
		{
		}

		public override InputStream getInputStream()
		{
			this.connect();
			return this.input;
		}

		public override string getHeaderField(string name)
		{
			// Connect errors are ignored here, so a header lookup still returns; the content type
			// may then be null.
			try
			{
				this.connect();
			}
			catch (IOException)
			{
			}
			if ("content-type".Equals(name, StringComparison.OrdinalIgnoreCase))
			{
				return this.contentType;
			}
			return base.getHeaderField(name);
		}
	}
}
