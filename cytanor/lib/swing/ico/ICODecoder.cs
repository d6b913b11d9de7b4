using java.awt.image;

namespace cytanor.lib.swing.ico
{
	/// <summary>
	/// Reads the images of a Windows icon (.ico) file: each directory entry holds either a PNG
	/// image or a bitmap (BITMAPINFOHEADER, palette for 1, 4 and 8 bits, the colour rows from the
	/// bottom up, then the 1-bit transparency mask; 32-bit bitmaps carry their own alpha).
	/// </summary>
	public class ICODecoder : java.lang.Object
	{
		private ICODecoder()
		{
		}

		/// <summary>
		/// The images of the icon at the URL, in the order of its directory.
		/// </summary>
		public static java.util.List read(java.net.URL url)
		{
			java.io.InputStream input = url.openStream();
			try
			{
				return read(input);
			}
			finally
			{
				input.close();
			}
		}

		public static java.util.List read(java.io.InputStream input)
		{
			byte[] data = input.readAllBytes();
			LittleEndianInputStream header = new LittleEndianInputStream(new java.io.ByteArrayInputStream(data));
			header.readShortLE();
			int type = header.readShortLE();
			int count = header.readShortLE();
			if (type != 1)
			{
				throw new java.io.IOException("Not an icon file, type " + type);
			}
			int[] offsets = new int[count];
			int[] sizes = new int[count];
			for (int i = 0; i < count; i++)
			{
				// width, height, colour count, reserved, planes, bit count
				header.readIntLE();
				header.readIntLE();
				sizes[i] = header.readIntLE();
				offsets[i] = header.readIntLE();
			}
			java.util.List images = new java.util.ArrayList();
			for (int i = 0; i < count; i++)
			{
				int offset = offsets[i];
				int length = System.Math.Min(sizes[i], data.Length - offset);
				if (length >= 8 && (data[offset] & 0xFF) == 0x89 && data[offset + 1] == (byte)'P' && data[offset + 2] == (byte)'N' && data[offset + 3] == (byte)'G')
				{
					images.add(javax.imageio.ImageIO.read(new java.io.ByteArrayInputStream(data, offset, length)));
				}
				else
				{
					images.add(readBitmap(data, offset));
				}
			}
			return images;
		}

		private static BufferedImage readBitmap(byte[] data, int offset)
		{
			LittleEndianInputStream leis = new LittleEndianInputStream(new java.io.ByteArrayInputStream(data, offset, data.Length - offset));
			int headerSize = leis.readIntLE();
			InfoHeader info = new InfoHeader(leis, headerSize);
			int width = info.width;
			// The height counts the colour rows and the mask rows.
			int height = info.height / 2;
			int bits = info.bitCount;
			int pos = offset + headerSize;
			int[] palette = null;
			if (bits <= 8)
			{
				int colors = (info.colorsUsed != 0) ? info.colorsUsed : info.numColors;
				palette = new int[colors];
				for (int i = 0; i < colors; i++, pos += 4)
				{
					palette[i] = (data[pos + 2] & 0xFF) << 16 | (data[pos + 1] & 0xFF) << 8 | (data[pos] & 0xFF);
				}
			}
			BufferedImage image = new BufferedImage(width, height, BufferedImage.TYPE_INT_ARGB);
			int rowBytes = ((width * bits + 31) / 32) * 4;
			int maskBytes = ((width + 31) / 32) * 4;
			int maskStart = pos + rowBytes * height;
			for (int row = 0; row < height; row++)
			{
				int y = height - 1 - row;
				int rowStart = pos + row * rowBytes;
				for (int x = 0; x < width; x++)
				{
					int argb;
					if (bits == 32)
					{
						int p = rowStart + x * 4;
						argb = (data[p + 3] & 0xFF) << 24 | (data[p + 2] & 0xFF) << 16 | (data[p + 1] & 0xFF) << 8 | (data[p] & 0xFF);
					}
					else
					{
						int rgb;
						if (bits == 24)
						{
							int p = rowStart + x * 3;
							rgb = (data[p + 2] & 0xFF) << 16 | (data[p + 1] & 0xFF) << 8 | (data[p] & 0xFF);
						}
						else
						{
							int bitPos = x * bits;
							int b = data[rowStart + bitPos / 8] & 0xFF;
							int index = (b >> (8 - bits - bitPos % 8)) & ((1 << bits) - 1);
							rgb = (index < palette.Length) ? palette[index] : 0;
						}
						int maskByte = (maskStart + row * maskBytes + x / 8 < data.Length) ? data[maskStart + row * maskBytes + x / 8] & 0xFF : 0;
						bool transparent = ((maskByte >> (7 - x % 8)) & 1) != 0;
						argb = transparent ? 0 : (unchecked((int)0xFF000000) | rgb);
					}
					image.setRGB(x, y, argb);
				}
			}
			return image;
		}
	}
}
