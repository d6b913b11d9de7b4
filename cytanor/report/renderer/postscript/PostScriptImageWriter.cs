/*
 * Converts a java.awt image's pixel data into an inline PostScript image for LanguageLevel 3
 * output. WriteImage writes the translate and scale operators and a DeviceRGB image dictionary
 * whose data source is a FlateDecode filter over currentfile. It then calls the writer that
 * matches the color model. Each writer packs pixels as 8-bit R, G, B triples and passes them to
 * Compress, which deflates them into the shared compressedData buffer. WriteImage appends that
 * buffer right after the header, so the image operator reads it inline, and then empties the
 * buffer for the next image.
 */
using IKVM.Runtime;
using cytanor.shared.utils;
using global::java.awt;
using global::java.awt.image;
using global::java.io;
using global::java.lang;
using global::java.util.zip;

namespace cytanor.report.renderer.postscript
{
	internal class PostScriptImageWriter : Object
	{
		private RenderContext context;

		/// <summary>
		/// Starts at 1 and is replaced by the context's level; with a null context it stays 1, so
		/// WriteImage writes nothing.
		/// </summary>
		private int languageLevel;

		/// <summary>
		/// Holds the deflated bytes of the current image between the color-data writer that fills
		/// it and WriteImage, which copies and resets it.
		/// </summary>
		private readonly MemoryStream compressedData;

		internal PostScriptImageWriter(RenderContext context)
		{
			this.languageLevel = 1;
			this.compressedData = new MemoryStream();
			if (context == null)
			{
				return;
			}
			this.context = context;
			this.languageLevel = context.GetLevel();
		}

		protected internal virtual void WriteImage(int[] position, Image image, ColorModel colorModel, int width, int height, int scaleX, int scaleY, object pixels, MemoryStream output, bool withoutTranslate, bool option)
		{
			bool flag = withoutTranslate;
			// Output is built in a local stream and copied to output only at the end, so a color
			// model of any other type returns before the copy and leaves output untouched.
			if (this.languageLevel >= 3 && output != null && pixels != null)
			{
				MemoryStream memoryStream = new MemoryStream();
				if (!flag)
				{
					memoryStream.writeString(new StringBuilder().append(position[0]).append(" ").append(position[1]).append(" translate ").append("\n").toString());
				}
				memoryStream.writeString(new StringBuilder().append(scaleX).append(" ").append(scaleY).append(" scale").append("\n").toString());
				this.WriteImageHeader(width, height, "dictionaryNameF", memoryStream);
				if (colorModel is ComponentColorModel)
				{
					// Type 5 (3BYTE_BGR) has 3 bytes per pixel and type 10 (BYTE_GRAY) 1; the others are
					// read as 4-byte ABGR.
					int imageType = ((BufferedImage)image).getType();
					this.WriteComponentColorData(imageType, (ComponentColorModel)colorModel, pixels, memoryStream, true, (imageType == 5) ? 3 : ((imageType == 10) ? 1 : 4));
				}
				else if (colorModel is DirectColorModel)
				{
					this.WriteDirectColorData(width, height, (DirectColorModel)colorModel, pixels, memoryStream);
				}
				else
				{
					if (!(colorModel is IndexColorModel))
					{
						return;
					}
					this.WriteIndexColorData(width, height, (IndexColorModel)colorModel, pixels, memoryStream);
				}
				try
				{
					// The deflated bytes must directly follow the header's "} exec" line, because
					// the filter on currentfile reads them from the stream as the image runs.
					this.compressedData.writeTo(memoryStream);
					this.compressedData.reset();
				}
				catch (global::System.Exception ex)
				{
					Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					BaseUtils.error(e.getMessage());
				}
				// A newline ends the binary data before the restore; when withoutTranslate is set,
				// a second restore is written.
				memoryStream.write(10);
				PostScriptWriter2.WriteRestoreState(memoryStream);
				if (flag)
				{
					PostScriptWriter2.WriteRestoreState(memoryStream);
				}
				memoryStream.writeTo(output);
				memoryStream.reset();
			}
		}

		private string WriteImageHeader(double width, double height, string text, MemoryStream ms)
		{
			// Defines the named filter once so the dictionary's /DataSource can refer to it by
			// name.
			ms.writeString(new StringBuilder().append("/").append(text).append(" currentfile /FlateDecode filter def").append("\n").toString());
			ms.writeString("q\n");
			ms.writeString("{  \n");
			ms.writeString(" /DeviceRGB setcolorspace\n");
			ms.writeString("  << /ImageType 1\n");
			ms.writeString(new StringBuilder().append("     /Width ").append((int)width).append("\n").toString());
			ms.writeString(new StringBuilder().append("     /Height ").append((int)height).append("\n").toString());
			// Eight bits per component in DeviceRGB means three bytes per pixel, which is the
			// layout all three color writers produce.
			ms.writeString("     /BitsPerComponent 8\n");
			ms.writeString("     /Decode [0 1 0 1 0 1]\n");
			// Width and height go in as doubles here, so with width 100 the matrix reads [ 100.0 0
			// 0 ...; this maps the image onto the unit square that the earlier scale then sizes.
			ms.writeString(new StringBuilder().append("     /ImageMatrix [ ").append(width).append(" 0 0 ").append(height).append(" 0 0 ]")
				.append("\n")
				.toString());
			ms.writeString(new StringBuilder().append("     /DataSource ").append(text).append("\n").toString());
			ms.writeString("  >> image\n");
			ms.writeString("} exec\n");
			return "imageData";
		}

		private void WriteDirectColorData(int width, int height, DirectColorModel colorModel, object pixels, MemoryStream ms)
		{
			if (this.languageLevel < 3)
			{
				return;
			}
			int offset = 0;
			if (!(pixels is int[]))
			{
				return;
			}
			// The shifts take bits 16 to 23, 8 to 15 and 0 to 7 of each int and drop the top byte,
			// so 0xFF336699 yields 0x33, 0x66, 0x99.
			int[] colors = (int[])pixels;
			int count = colors.Length;
			byte[] rgb = new byte[3 * count];
			int index = 0;
			while (index < count)
			{
				int color = colors[index];
				rgb[offset++] = (byte)(color >> 16);
				rgb[offset++] = (byte)(color >> 8);
				rgb[offset++] = (byte)color;
				index++;
			}
			this.Compress(rgb, rgb.Length);
		}

		private void WriteIndexColorData(int width, int height, IndexColorModel colorModel, object pixels, MemoryStream ms)
		{
			if (this.languageLevel < 3)
			{
				return;
			}
			try
			{
				int offset = 0;
				byte[] rgb;
				// Pixels are palette indexes, either int[] or byte[]; getRGB turns each into a
				// packed color whose low three bytes are copied as R, G, B.
				if (pixels is int[])
				{
					int[] indexes = (int[])pixels;
					rgb = new byte[3 * indexes.Length];
					int index = 0;
					while (index < indexes.Length)
					{
						int color = colorModel.getRGB(indexes[index]);
						rgb[offset++] = (byte)(color >> 16);
						rgb[offset++] = (byte)(color >> 8);
						rgb[offset++] = (byte)color;
						index++;
					}
				}
				else
				{
					byte[] indexes = (byte[])pixels;
					rgb = new byte[3 * indexes.Length];
					int index = 0;
					while (index < indexes.Length)
					{
						// The mask turns a signed byte such as -56 back into index 200.
						int color = colorModel.getRGB(indexes[index] & 0xFF);
						rgb[offset++] = (byte)(color >> 16);
						rgb[offset++] = (byte)(color >> 8);
						rgb[offset++] = (byte)color;
						index++;
					}
				}
				this.Compress(rgb, rgb.Length);
			}
			catch (global::System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// A failure while converting, such as a pixels value that fails the byte[] cast,
				// is printed rather than thrown, and nothing is compressed.
				BaseUtils.printStackTrace(e);
			}
		}

		private void WriteComponentColorData(int imageType, ComponentColorModel colorModel, object pixels, MemoryStream ms, bool convert, int bytesPerPixel)
		{
			bool flag = convert;
			if (this.languageLevel >= 3)
			{
				byte[] rgb = null;
				int offset = 0;
				if (pixels is byte[])
				{
					byte[] data = (byte[])pixels;
					int length = data.Length;
					// The output holds three bytes per whole input pixel, so 8 bytes at 4 per
					// pixel give 6.
					rgb = new byte[length / bytesPerPixel * 3];
					// Bytes are copied only when convert is set; otherwise the zero-filled buffer
					// is compressed as it is.
					if (flag)
					{
						if (bytesPerPixel == 4)
						{
							// With 4-byte A, B, G, R pixels, the bound keeps index + 3 inside the
							// array, and bytes 3, 2 and 1 give R, G and B.
							for (int index = 0; index < length - 3; index += bytesPerPixel)
							{
								rgb[offset++] = data[index + 3];
								rgb[offset++] = data[index + 2];
								rgb[offset++] = data[index + 1];
							}
						}
						else
						{
							// 3-byte pixels are read as B, G, R; a 1-byte gray value fills all three.
							for (int index = 0; index < length; index += bytesPerPixel)
							{
								rgb[offset++] = data[index + bytesPerPixel - 1];
								rgb[offset++] = data[index + bytesPerPixel / 2];
								rgb[offset++] = data[index];
							}
						}
					}
				}
				else
				{
					BaseUtils.error(new StringBuilder().append(" ComponentImageZip MISSING else  >>>>>> ").append(imageType).toString());
				}
				// For non-byte[] pixels rgb is still null here, so nothing is compressed.
				this.Compress(rgb, rgb == null ? 0 : rgb.Length);
			}
		}

		private void Compress(byte[] data, int length)
		{
			if (data != null)
			{
				// The buffer is reset first so that it holds only this image's data.
				this.compressedData.reset();
				try
				{
					Deflater def = new Deflater();
					// Uses level 8 and a 256-byte buffer; close finishes the deflate stream and
					// flushes its tail into compressedData, and end frees the Deflater.
					def.setLevel(8);
					DeflaterOutputStream deflaterOutputStream = new DeflaterOutputStream(this.compressedData, def, 256);
					deflaterOutputStream.write(data, 0, length);
					deflaterOutputStream.close();
					def.end();
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					// Errors are reported through BaseUtils.error rather than thrown.
					BaseUtils.error(Throwable.instancehelper_getMessage(e));
				}
			}
		}
	}
}
