/*
 * Reads viewer display settings from a response byte array using the token reading of TokenReader.
 * ReadFont creates fresh ViewerOptions, hands the bytes to the base and lets readTokens call load
 * for each token. load sets line spacing, tab width or the viewer font for tokens 52, 53 and 54,
 * then always passes the token on to base.load and returns its result. When the data holds no
 * font, a plain SansSerif font of size 150 is used.
 */
using System;
using cytanor.viewer.archive.search;
using cytanor.viewer.i18n;
using java.io;
using java.util.zip;

namespace cytanor.viewer
{
	public class FontLoader : TokenReader
	{
		private ViewerOptions options;

		public virtual ViewerOptions ReadFont(byte[] response)
		{
			// options must exist before readTokens runs, because load writes into it.
			options = new ViewerOptions();
			data = response;
			readTokens();
			if (options.ViewerFont == null)
			{
				options.ViewerFont = new java.awt.Font("SansSerif", java.awt.Font.PLAIN, 150);
			}
			return options;
		}

		/// <summary>
		/// Inflates the whole stream in 80-byte reads. If inflating fails, the error is printed and
		/// the bytes inflated so far are returned.
		/// </summary>
		private static byte[] Inflate(ByteArrayInputStream bais)
		{
			Inflater inflater = new Inflater();
			byte[] array = new byte[80];
			cytanor.shared.utils.MemoryStream collector = new cytanor.shared.utils.MemoryStream();
			try
			{
				InflaterInputStream inflaterInputStream = new InflaterInputStream(bais, inflater);
				int num;
				while ((num = inflaterInputStream.read(array)) != -1)
				{
					collector.write(array, 0, num);
				}
				inflaterInputStream.close();
			}
			catch (Exception e)
			{
				ViewerUtils.printStackTrace(e);
			}
			byte[] result;
			try
			{
				result = collector.toByteArray();
			}
			finally
			{
				try
				{
					collector.close();
				}
				catch (IOException)
				{
				}
			}
			return result;
		}

		protected internal override bool load(int token)
		{
			switch (token)
			{
			case 52:
				options.LineSpacing = readInt();
				break;
			case 53:
				options.TabWidth = readInt();
				break;
			case 54:
			{
				int num = 0;
				// From protocol version 2.1 on, a boolean before the font bytes tells whether they
				// are compressed; older data is always read uncompressed.
				if (getProtocolVersion() >= 2.1)
				{
					num = (readBoolean() ? 1 : 0);
				}
				byte[] bytes = readByteArray();
				ByteArrayInputStream inputStream = new ByteArrayInputStream(bytes);
				if (num != 0)
				{
					inputStream = new ByteArrayInputStream(Inflate(inputStream));
				}
				try
				{
					// Both font format errors and read errors are rethrown as ViewerException,
					// with the cause kept.
					options.ViewerFont = java.awt.Font.createFont(java.awt.Font.TRUETYPE_FONT, inputStream);
				}
				catch (java.awt.FontFormatException ex)
				{
					throw new ViewerException(Messages.getMsg("error.font.could_not_create_font") + " " + options.LineSpacing, ex);
				}
				catch (IOException ex2)
				{
					throw new ViewerException(Messages.getMsg("error.font.could_not_create_font") + " " + options.LineSpacing, ex2);
				}
				break;
			}
			}
			return base.load(token);
		}
	}
}
