/*
 * Decodes an uncompressed Windows bitmap held in the decoder's byte buffer into an AWT image, and
 * provides a text pane whose page loads run through a URL handler that sets a read timeout. The
 * decoder reads the file and info headers in sequence, then reads any colour table, then reads the
 * pixel rows for 1, 4, 8, 16, 24 or 32 bits per pixel. Each pixel array is then wrapped in a
 * MemoryImageSource. The text pane replaces each URL it is given with one bound to TimeoutHandler.
 * That handler sets the read timeout on the connection it opens and wraps HTTP connections in
 * HttpConnectionWrapper.
 */
using System;
using IKVM.Runtime;
using javax.imageio;
using javax.imageio.stream;
using java.io;
using java.net;

namespace cytanor.html.utils
{

    /// <summary>
    /// Reads data in order through the inherited cursor methods, so every read and skip below
    /// depends on the ones before it.
    /// </summary>
    public class BMPDecoder : AbstractDecoder
	{
		private const long serialVersionUID = -8230871491045063636L;
		public const int BI_RGB = 0;
		public const int BI_RLE8 = 1;
		public const int BI_RLE4 = 2;
		public const int BI_BITFIELDS = 3;
		public const int BI_JPEG = 4;
		public const int BI_PNG = 5;
		/// <summary>
		/// Returns null for unsupported depths and for the compressions rejected below; a header
		/// smaller than the 40-byte info header throws IOException; the size arguments are not
		/// used.
		/// </summary>
		internal override global::java.awt.Image decodeImage(int suggestedWidth, int suggestedHeight)
		{
			global::java.awt.image.MemoryImageSource source = null;
			setIndexTo(getOffset());
			// The 14 skipped bytes are the file header, so the data offset it holds is never read
			// and pixels are taken right after the header and palette.
			skipBytes(14);
			int size = readInt();
			if (size < 40)
			{
                throw new IOException("bmi size < 40 : " + size);
			}
			int width = readInt();
			int height = readInt();
			// A negative height marks rows stored top to bottom; otherwise the first row read is
			// the bottom one.
			bool topDown = height < 0;
			if (topDown)
			{
				height = -height;
			}
			// Skips the plane count.
			skipBytes(2);
			int bpp = (int)readShort();
			// Row stride rounded up to a multiple of four, e.g. width 10 gives 12; the 8-bit case
			// uses it for padding.
			int width2 = width / 4 * 4;
			if (width % 4 > 0)
			{
				width2 += 4;
			}
			int compression = readInt();
			skipBytes(4);
			setPpmx(readInt());
			setPpmy(readInt());
			// Number of palette entries; zero is turned into 2^bpp by getColorModel.
			int n = readInt();
			skipBytes(4);
			// Extra bytes of a longer info header, e.g. 84 more for a 124-byte header, are skipped
			// so the palette read starts in the right place.
			skipBytes(size - 40);
			switch (bpp)
			{
			case 1:
			{
				global::java.awt.image.IndexColorModel cm9 = getColorModel(bpp, n);
				byte[] pixels = new byte[width * height];
				// Byte stride for one bit per pixel: width 10 gives (41 >> 3) & -4 = 4 bytes, of
				// which (10 + 7) >> 3 = 2 hold pixels, so 2 are skipped per row.
				width2 = width + 31 >> 3 & -4;
				// Rows are read with m running from height-1 down to 0, so with height 3 the first
				// row read fills row 2, or row 0 when topDown.
				for (int m = height - 1; m >= 0; m += -1)
				{
					int j;
					for (j = 0; j < width; j += 8)
					{
						int i = (int)(sbyte)readByte();
						int k = 0;
						while (k < 8 && k < width - j)
						{
							// Takes bits most significant first, so bit 7 of each byte is the
							// leftmost pixel; the inner loop stops early on the last byte of a
							// row.
							int value = (int)(sbyte)(i >> 7 - k & 1);
							pixels[(topDown ? height - 1 - m : m) * width + j + k] = (byte)value;
							k++;
						}
					}
					skipBytes(width2 - (width + 7 >> 3));
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, cm9, pixels, 0, width);
				break;
			}
			case 4:
			{
				global::java.awt.image.IndexColorModel cm8 = getColorModel(bpp, n);
				byte[] pixels2 = new byte[width * height];
				// Compression 2 is the 4-bit run-length scheme (BI_RLE4) and is rejected.
				if (compression == 2)
				{
					global::cytanor.html.utils.Logger.warning("can not read bmp compression: " + compression);
					return null;
				}
				int rowBytes = (width + 1) / 2;
				// Width 5 needs 3 data bytes and 1 padding byte to reach a multiple of four.
				int padding = (rowBytes + 3) / 4 * 4 - rowBytes;
				for (int m2 = height - 1; m2 >= 0; m2 += -1)
				{
					int n2 = 0;
					int i2 = 0;
					int j;
					for (j = 0; j < width; j++)
					{
						// Even columns read a new byte and use its high nibble; odd columns reuse
						// that byte and take its low nibble after the mask below.
						if ((j & 1) == 0)
						{
							n2 = (int)(sbyte)readByte();
							i2 = n2 >> 4;
						}
						else
						{
							i2 = n2;
						}
						i2 &= 15;
						pixels2[(topDown ? height - 1 - m2 : m2) * width + j] = (byte)(sbyte)i2;
					}
					skipBytes(padding);
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, cm8, pixels2, 0, width);
				break;
			}
			case 8:
			{
				global::java.awt.image.IndexColorModel cm7 = getColorModel(bpp, n);
				// Eight-bit rows are padded up to the rounded stride, e.g. width 10 skips 2 bytes.
				int inc = width2 - width;
				byte[] pixels3 = new byte[width * height];
				for (int m3 = height - 1; m3 >= 0; m3 += -1)
				{
					for (int j = 0; j < width; j++)
					{
						pixels3[(topDown ? height - 1 - m3 : m3) * width + j] = (byte)(sbyte)readByte();
					}
					skipBytes(inc);
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, cm7, pixels3, 0, width);
				break;
			}
			case 16:
			{
				// True-colour data has no palette index, so any colour table is skipped instead of
				// read.
				skipColorTable(n);
				if (compression != 0)
				{
					global::cytanor.html.utils.Logger.warning("can not read bmp compression: " + compression);
					return null;
				}
				// A row of 2-byte pixels needs 2 padding bytes only when the width is odd.
				int inc2 = (2 - width % 2) % 2 * 2;
				int[] pixels4 = new int[width * height];
				for (int m4 = height - 1; m4 >= 0; m4 += -1)
				{
					for (int j = 0; j < width; j++)
					{
						pixels4[(topDown ? height - 1 - m4 : m4) * width + j] = readRGB16();
					}
					skipBytes(inc2);
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, pixels4, 0, width, null);
				break;
			}
			case 24:
			{
				// Three bytes per pixel leave 3*width mod 4 bytes short of a boundary, which
				// equals width mod 4; width 3 gives 9 bytes and 3 padding.
				int inc3 = width % 4;
				int[] pixels5 = new int[width * height];
				for (int m5 = height - 1; m5 >= 0; m5 += -1)
				{
					for (int j = 0; j < width; j++)
					{
						pixels5[(topDown ? height - 1 - m5 : m5) * width + j] = readRGB24();
					}
					skipBytes(inc3);
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, pixels5, 0, width, null);
				break;
			}
			case 32:
			{
				int[] pixels6 = new int[width * height];
				for (int m6 = height - 1; m6 >= 0; m6 += -1)
				{
					for (int j = 0; j < width; j++)
					{
						// The fourth byte of each pixel is skipped, so any alpha is dropped; rows
						// of 4 bytes per pixel need no padding.
						pixels6[(topDown ? height - 1 - m6 : m6) * width + j] = readRGB24();
						skipBytes(1);
					}
				}
				source = new global::java.awt.image.MemoryImageSource(width, height, pixels6, 0, width, null);
				break;
			}
			default:
			{
				string s = "Invalid BMP Bpp=" + bpp;
				global::cytanor.html.utils.Logger.info(s);
				return null;
			}
			}
			// The image is created lazily by the toolkit from the in-memory source.
			return global::java.awt.Toolkit.getDefaultToolkit().createImage(source);
		}
		/// <summary>
		/// Builds a palette with alpha from size entries stored in blue, green, red, reserved
		/// order.
		/// </summary>
		private global::java.awt.image.IndexColorModel getColorModel(int bpp, int size)
		{
			if (size == 0)
			{
				size = 1 << bpp;
			}
			byte[] cmap = new byte[4 * size];
			for (int i = 0; i < size; i++)
			{
				// Swaps each entry from BGR to the RGBA layout expected by IndexColorModel and
				// makes it fully opaque.
				cmap[4 * i + 2] = (byte)(sbyte)readByte();
				cmap[4 * i + 1] = (byte)(sbyte)readByte();
				cmap[4 * i] = (byte)(sbyte)readByte();
				cmap[4 * i + 3] = byte.MaxValue;
				skipBytes(1);
			}
			return new global::java.awt.image.IndexColorModel(bpp, size, cmap, 0, true);
		}
		private void skipColorTable(int size)
		{
			skipBytes(size * 4);
		}
		public BMPDecoder()
		{
		}
		/// <summary>
		/// Decodes once during construction and rethrows IOException as an unchecked
		/// RuntimeException.
		/// </summary>
		public BMPDecoder(byte[] buffer, int offset, int length) : base(buffer, offset, length)
		{
			try
			{
				decodeImage(0, 0);
			}
			catch (global::java.io.IOException e)
			{
				throw new global::java.lang.RuntimeException(e);
			}
		}
	}
	/// <summary>
	/// JEditorPane that loads its pages through TimeoutHandler, so reads block for at most timeout
	/// milliseconds; zero means no limit in URLConnection.
	/// </summary>
	[global::System.Serializable]
	public class JTimeoutTextPane : global::javax.swing.JTextPane
	{
		/// <summary>
		/// Forwards every call to the real connection, except getURL, which reports the URL the
		/// handler was asked to open.
		/// </summary>
		internal class HttpConnectionWrapper : global::java.net.HttpURLConnection
		{
			private global::java.net.HttpURLConnection con;
			private global::java.net.URL origUrl;
			/// <summary>
			/// The base constructor receives origUrl so that the inherited url field matches
			/// getURL.
			/// </summary>
			public HttpConnectionWrapper(global::java.net.HttpURLConnection con, global::java.net.URL origUrl) : base(origUrl)
			{
				this.con = con;
				this.origUrl = origUrl;
			}
			public override void disconnect()
			{
				con.disconnect();
			}
			public override bool usingProxy()
			{
				return con.usingProxy();
			}
			public override void connect()
			{
				con.connect();
			}
			public override void addRequestProperty(string key, string value)
			{
				con.addRequestProperty(key, value);
			}
			public override bool getAllowUserInteraction()
			{
				return con.getAllowUserInteraction();
			}
			public override int getConnectTimeout()
			{
				return con.getConnectTimeout();
			}
			public override object getContent()
			{
				return con.getContent();
			}
			public override object getContent(global::java.lang.Class[] classes)
			{
                return con.getContent(classes);
			}
			public override string getContentEncoding()
			{
				return con.getContentEncoding();
			}
			public override int getContentLength()
			{
				return con.getContentLength();
			}
			public override string getContentType()
			{
				return con.getContentType();
			}
			public override long getDate()
			{
				return con.getDate();
			}
			public override bool getDefaultUseCaches()
			{
				return con.getDefaultUseCaches();
			}
			public override bool getDoInput()
			{
				return con.getDoInput();
			}
			public override bool getDoOutput()
			{
				return con.getDoOutput();
			}
			public override global::java.io.InputStream getErrorStream()
			{
				return con.getErrorStream();
			}
			public override long getExpiration()
			{
				return con.getExpiration();
			}
			public override string getHeaderField(int n)
			{
				return con.getHeaderField(n);
			}
			public override string getHeaderField(string name)
			{
				return con.getHeaderField(name);
			}
			public override long getHeaderFieldDate(string name, long Default)
			{
				return con.getHeaderFieldDate(name, Default);
			}
			public override int getHeaderFieldInt(string name, int Default)
			{
				return con.getHeaderFieldInt(name, Default);
			}
			public override string getHeaderFieldKey(int n)
			{
				return con.getHeaderFieldKey(n);
			}
			public override global::java.util.Map getHeaderFields()
			{
				return con.getHeaderFields();
			}
			public override long getIfModifiedSince()
			{
				return con.getIfModifiedSince();
			}
			public override global::java.io.InputStream getInputStream()
			{
				return con.getInputStream();
			}
			public override bool getInstanceFollowRedirects()
			{
				return con.getInstanceFollowRedirects();
			}
			public override long getLastModified()
			{
				return con.getLastModified();
			}
			public override global::java.io.OutputStream getOutputStream()
			{
				return con.getOutputStream();
			}
			public override void setDoOutput(bool dooutput)
			{
				con.setDoOutput(dooutput);
			}
			public override void setDoInput(bool doinput)
			{
				con.setDoInput(doinput);
			}
			public override void setRequestMethod(string method)
			{
				con.setRequestMethod(method);
			}
			public override void setRequestProperty(string key, string value)
			{
				con.setRequestProperty(key, value);
			}
			public override void setUseCaches(bool usecaches)
			{
				con.setUseCaches(usecaches);
			}
			public override global::java.security.Permission getPermission()
			{
				return con.getPermission();
			}
			public override int getReadTimeout()
			{
				return con.getReadTimeout();
			}
			public override string getRequestMethod()
			{
				return con.getRequestMethod();
			}
			public override global::java.util.Map getRequestProperties()
			{
				return con.getRequestProperties();
			}
			public override string getRequestProperty(string key)
			{
				return con.getRequestProperty(key);
			}
			public override int getResponseCode()
			{
				return con.getResponseCode();
			}
			public override string getResponseMessage()
			{
				return con.getResponseMessage();
			}
			public override global::java.net.URL getURL()
			{
				return origUrl;
			}
			public override bool getUseCaches()
			{
				return con.getUseCaches();
			}
		}
		/// <summary>
		/// Stream handler bound to URLs that the pane creates, so every connection they open passes
		/// through openConnection.
		/// </summary>
		internal class TimeoutHandler : global::java.net.URLStreamHandler
		{
			private int timeout;
			public TimeoutHandler(int timeout)
			{
				this.timeout = timeout;
			}
			protected override global::java.net.URLConnection openConnection(global::java.net.URL u)
			{
                // Rebuilds the URL from its text so that the default handler for its protocol
                // opens the connection instead of this one, which avoids recursion.
                global::java.net.URLConnection con = new global::java.net.URL(u.toString()).openConnection();
                // The read timeout is set on every connection type, while only HTTP connections
                // are wrapped.
                con.setReadTimeout(timeout);
                if (con is global::java.net.HttpURLConnection)
                {
                    return new cytanor.html.utils.JTimeoutTextPane.HttpConnectionWrapper((global::java.net.HttpURLConnection)con, u);
                }
                return con;
			}
		}
		private int timeout;
		public JTimeoutTextPane(int timeout)
		{
			this.timeout = timeout;
			if (timeout < 0)
			{
				throw new global::java.lang.IllegalArgumentException("The timeout has to be zero or positive");
			}
		}
		/// <summary>
		/// Keeps path, query and fragment, and resolves them against page with the timeout handler
		/// so that protocol, host and port are taken from page.
		/// </summary>
		public override void setPage(global::java.net.URL page)
		{
			string str = page.getPath();
            str += ((page.getQuery() == null) ? "" : "?" + page.getQuery());
            str += ((page.getRef() == null) ? "" : "#" + page.getRef());
            global::java.net.URL url = new global::java.net.URL(page, str, new cytanor.html.utils.JTimeoutTextPane.TimeoutHandler(timeout));
			base.setPage(url);
		}

		public override void setPage(string url)
		{
            // A null context means url must be absolute; the current timeout is copied into a new
            // handler for each call.
            global::java.net.URL page = new global::java.net.URL(null, url, new cytanor.html.utils.JTimeoutTextPane.TimeoutHandler(timeout));
			base.setPage(page);
		}
		/// <summary>
		/// Applies only to later setPage calls, since each handler keeps the value it was created
		/// with.
		/// </summary>
		public virtual void setTimeout(int timeout)
		{
			this.timeout = timeout;
			if (timeout < 0)
			{
				throw new global::java.lang.IllegalArgumentException("The timeout has to be zero or positive");
			}
		}
	}
}
