/*
 * Decodes a BMP image held in the base class's byte buffer into an AWT image. decodeImage walks
 * the file and info headers with a single shared cursor, ReadPosition, which every read helper
 * advances. It then reads the palette for indexed depths and the pixel rows in file order.
 * RowCursor maps each stored row to its place in a top-down pixel array. The header's
 * pixels-per-meter values are kept for the resolution scale getters, defaulting to 3780 (about 96
 * per inch).
 */
namespace cytanor.report.encode
{
	[global::System.Serializable]
	public class BMPDecoder : cytanor.report.encode.PictureDecoderBase
	{
		private global::java.awt.image.IndexColorModel ReadPalette(int bits, int count)
		{
			// A count of zero means the full table for this depth, e.g. 8 bits gives 256 entries.
			if (count == 0)
			{
				count = 1 << bits;
			}
			// Each file entry takes 4 bytes, so the table must fit in the bytes left after
			// ReadPosition; the long product keeps a huge count from overflowing.
			if (count < 0 || 4L * count > (long) this.buffer.Length - this.ReadPosition)
			{
				throw new global::java.lang.RuntimeException("invalid palette size: " + count);
			}
			byte[] colors = new byte[4 * count];
			for (int index = 0; index < count; index++)
			{
				// File entries are blue, green, red, reserved; they are repacked as red, green,
				// blue, alpha with alpha opaque, and the reserved byte is skipped.
				colors[4 * index + 2] = this.buffer[this.ReadPosition++];
				colors[4 * index + 1] = this.buffer[this.ReadPosition++];
				colors[4 * index] = this.buffer[this.ReadPosition++];
				colors[4 * index + 3] = 255;
				this.ReadPosition++;
			}
			return new global::java.awt.image.IndexColorModel(bits, count, colors, 0, true);
		}
		
		private void CheckImageSize(int width, int height, int bitsPerPixel)
		{
			long pixelCount = (long) width * height;
			// The pixel count is limited to an int, and the bits the image needs are compared
			// against the whole buffer's length, not just the bytes left.
			if (width < 0 || height < 0 || pixelCount > int.MaxValue || pixelCount * bitsPerPixel > (long) this.buffer.Length * 8)
			{
				throw new global::java.lang.RuntimeException("invalid image data length");
			}
		}
		
		internal override global::java.awt.Image decodeImage(int suggestedWidth, int suggestedHeight)
		{
			this.ReadPosition = base.offset;
			// Skips the first 10 bytes of the 14-byte file header; the next readInt discards the
			// pixel data offset, so pixels are read straight after the header and palette.
			this.ReadPosition += 10;
			this.readInt();
			int headerSize = this.readInt();
			// 40 bytes is the smallest info header this parser handles; larger headers are skipped
			// further down.
			if (headerSize < 40)
			{
				throw new global::java.lang.RuntimeException("bmi size < 40 : " + headerSize);
			}
			int width = this.readInt();
			int height = this.readInt();
			BMPDecoder.RowCursor rows;
			// A negative height marks rows stored top to bottom; otherwise the first stored row is
			// the bottom one.
			if (height < 0)
			{
				height = -height;
				rows = new BMPDecoder.RowCursor(width, height, true);
			}
			else
			{
				rows = new BMPDecoder.RowCursor(width, height, false);
			}
			// Skips the plane count.
			this.ReadPosition += 2;
			int bitCount = this.ReadShort();
			// Rounds width up to a multiple of 4, which is the padded row length in bytes at 8
			// bits per pixel, e.g. width 10 gives 12.
			int rowSize = width / 4 * 4;
			if (width % 4 > 0)
			{
				rowSize += 4;
			}
			int compression = this.readInt();
			this.ReadPosition += 4;
			this.HorizontalResolution = this.readInt();
			this.VerticalResolution = this.readInt();
			// A zero or negative resolution falls back to the default so the scale getters never
			// divide by it.
			if (this.HorizontalResolution < 0.1)
			{
				this.HorizontalResolution = 3780;
			}
			if (this.VerticalResolution < 0.1)
			{
				this.VerticalResolution = 3780;
			}
			int colorCount = this.readInt();
			this.ReadPosition += 4;
			// Moves past any header bytes beyond the first 40, leaving the cursor on the palette
			// or the bitfield masks.
			this.ReadPosition += headerSize - 40;
			global::java.awt.image.MemoryImageSource source;
			switch (bitCount)
			{
				case 1:
				{
					global::java.awt.image.IndexColorModel palette = this.ReadPalette(bitCount, colorCount);
					this.CheckImageSize(width, height, bitCount);
					byte[] pixels = new byte[width * height];
					// Bytes per row rounded up to 4, e.g. width 10 gives (41 >> 3) & -4 = 4.
					int stride = width + 31 >> 3 & -4;
					int rowStart = this.ReadPosition;
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column += 8)
						{
							int bits = this.buffer[this.ReadPosition];
							// Each byte holds up to 8 pixels, most significant bit first; the last
							// byte of a row may hold fewer.
							for (int bit = 0; bit < 8 && bit < width - column; bit++)
							{
								pixels[rowOffset + column + bit] = (byte) (bits >> 7 - bit & 1);
							}
							this.ReadPosition++;
						}
						rowStart += stride;
						this.ReadPosition = rowStart;
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, palette, pixels, 0, width);
					break;
				}
				
				case 4:
				{
					global::java.awt.image.IndexColorModel palette = this.ReadPalette(bitCount, colorCount);
					int paddedWidth = (width + 7) / 8 * 8;
					// For odd widths the last high nibble does not advance the cursor, and the +1
					// covers that byte. For width 5, reading advances 2 bytes and the padding is
					// (8 - 5 + 1) / 2 = 2, giving a 4-byte row.
					int padding = (paddedWidth - width + 1) / 2;
					this.CheckImageSize(width, height, bitCount);
					byte[] pixels = new byte[width * height];
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column++)
						{
							int value = this.buffer[this.ReadPosition];
							if ((column & 1) == 0)
							{
								value >>= 4;
							}
							else
							{
								this.ReadPosition++;
							}
							pixels[rowOffset + column] = (byte) (value & 15);
						}
						this.ReadPosition += padding;
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, palette, pixels, 0, width);
					break;
				}
				
				case 8:
				{
					global::java.awt.image.IndexColorModel palette = this.ReadPalette(bitCount, colorCount);
					int padding = rowSize - width;
					this.CheckImageSize(width, height, 8);
					byte[] pixels = new byte[width * height];
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column++)
						{
							pixels[rowOffset + column] = this.buffer[this.ReadPosition++];
						}
						this.ReadPosition += padding;
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, palette, pixels, 0, width);
					break;
				}
				
				case 16:
				{
					// Rows of 2-byte pixels need 2 padding bytes only when the width is odd.
					int padding = width % 2 * 2;
					this.CheckImageSize(width, height, 16);
					int redMask;
					int greenMask;
					int blueMask;
					int alphaMask = 0;
					switch (compression)
					{
						case 0:
						{
							// With no compression the masks select 5 bits each for red (bits
							// 10-14), green (bits 5-9) and blue (bits 0-4).
							redMask = 31744;
							greenMask = 992;
							blueMask = 31;
							break;
						}
						
						case 3:
						{
							if (headerSize > 40)
							{
								// With a larger header the masks sit inside it, just past the
								// 14-byte file header and the first 40 bytes, so the cursor jumps
								// back to them. After that it jumps to the header's end so pixels
								// follow it.
								this.ReadPosition = base.offset + 54;
							}
							redMask = this.readInt();
							greenMask = this.readInt();
							blueMask = this.readInt();
							if (headerSize >= 56)
							{
								alphaMask = this.readInt();
							}
							if (headerSize > 40)
							{
								this.ReadPosition = headerSize + 14 + base.offset;
							}
							break;
						}
						
						default:
						{
							cytanor.report.BaseUtils.warning("can not read bmp compression: " + compression);
							return null;
						}
					}
					// Pixels keep their raw 16-bit values, and this model's masks pull the
					// channels out of them.
					global::java.awt.image.DirectColorModel colorModel = new global::java.awt.image.DirectColorModel(16, redMask, greenMask, blueMask, alphaMask);
					int[] pixels = new int[width * height];
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column++)
						{
							pixels[rowOffset + column] = this.ReadShort();
						}
						this.ReadPosition += padding;
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, colorModel, pixels, 0, width);
					break;
				}
				
				case 24:
				{
					// Each 3-byte pixel leaves the row width%4 bytes short of a multiple of 4,
					// e.g. width 3 gives 9 bytes and 3 padding bytes.
					int padding = width % 4;
					this.CheckImageSize(width, height, 24);
					int[] pixels = new int[width * height];
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column++)
						{
							pixels[rowOffset + column] = this.ReadRgb();
						}
						this.ReadPosition += padding;
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, pixels, 0, width, null);
					break;
				}
				
				case 32:
				{
					this.CheckImageSize(width, height, 32);
					int[] pixels = new int[width * height];
					while (rows.HasMoreRows())
					{
						int rowOffset = rows.GetRowOffset();
						for (int column = 0; column < width; column++)
						{
							pixels[rowOffset + column] = this.ReadRgb();
							// Skips the fourth byte of each pixel; 4-byte pixels never need row
							// padding.
							this.ReadPosition++;
						}
					}
					source = new global::java.awt.image.MemoryImageSource(width, height, pixels, 0, width, null);
					break;
				}
				
				default:
				{
					cytanor.report.BaseUtils.info("Invalid BMP Bpp=" + bitCount);
					return null;
				}
			}
			global::java.awt.Image image = global::java.awt.Toolkit.getDefaultToolkit().createImage(source);
			global::java.awt.MediaTracker tracker = new global::java.awt.MediaTracker(cytanor.report.util.ImageUtils.HostPanel);
			tracker.addImage(image, 0);
			try
			{
				// Waits until the image is fully produced; if interrupted, the image is returned
				// as it stands.
				tracker.waitForAll();
			}
			catch (global::java.lang.InterruptedException)
			{
				return image;
			}
			if (tracker.isErrorAny())
			{
				cytanor.report.BaseUtils.info("err: " + tracker.statusID(0, false));
				image = null;
			}
			return image;
		}
		
		private int ReadShort()
		{
			// Little-endian 16-bit read; the signed high byte makes the result sign-extended, e.g.
			// FF FF gives -1.
			int value = this.buffer[this.ReadPosition] + ((sbyte) this.buffer[this.ReadPosition + 1] << 8);
			this.ReadPosition += 2;
			return value;
		}
		
		private int readInt()
		{
			// Little-endian 32-bit read; only the top byte is signed, so the result matches a
			// two's-complement int, which is how a negative height comes out.
			int value = this.buffer[this.ReadPosition] + (this.buffer[this.ReadPosition + 1] << 8) + (this.buffer[this.ReadPosition + 2] << 16) + ((sbyte) this.buffer[this.ReadPosition + 3] << 24);
			this.ReadPosition += 4;
			return value;
		}
		
		private int ReadRgb()
		{
			// Stored blue, green, red bytes become an opaque ARGB int; -16777216 sets the alpha
			// byte to full.
			int value = -16777216 | this.buffer[this.ReadPosition] | this.buffer[this.ReadPosition + 1] << 8 | this.buffer[this.ReadPosition + 2] << 16;
			this.ReadPosition += 3;
			return value;
		}
		
		public BMPDecoder() : 
				base()
		{
			this.HorizontalResolution = 3780;
			this.VerticalResolution = 3780;
		}
		
		public BMPDecoder(byte[] puffer, int offset, int length) : 
				base(puffer, offset, length)
		{
			this.HorizontalResolution = 3780;
			this.VerticalResolution = 3780;
			// The decoded image is not kept here; the call fills the resolution fields from the
			// header and throws on malformed data.
			this.decodeImage(0, 0);
		}
		
		public override void setBuffer(byte[] buffer, int offset, int length)
		{
			base.setBuffer(buffer, offset, length);
			this.decodeImage(0, 0);
		}
		
		public override double getResolutionScaleX()
		{
			// Ratio of the default resolution to the file's, e.g. 7560 pixels per meter gives 0.5.
			return (float) (3780 / this.HorizontalResolution);
		}
		
		public override double getResolutionScaleY()
		{
			return (float) (3780 / this.VerticalResolution);
		}
		
		/// <summary>
		/// Yields the start index in a top-down pixel array for each stored row in file order. For
		/// bottom-up data of height 3 the offsets are 2*width, width, then 0.
		/// </summary>
		internal class RowCursor : global::java.lang.Object
		{
			internal RowCursor(int width, int height, bool topDown)
			{
				this.width = width;
				this.height = height;
				this.topDown = topDown;
				this.nextRow = topDown ? 0 : height - 1;
			}
			
			internal virtual bool HasMoreRows()
			{
				return this.topDown ? this.nextRow < this.height : this.nextRow >= 0;
			}
			
			internal virtual int GetRowOffset()
			{
				int row = this.topDown ? this.nextRow++ : this.nextRow--;
				return row * this.width;
			}
			
			private int width;
			
			private int height;
			
			private bool topDown;
			
			private int nextRow;
		}
		
		internal float HorizontalResolution;
		
		internal float VerticalResolution;
		
		/// <summary>
		/// Cursor into buffer that every read helper advances; decodeImage resets it to the base
		/// offset.
		/// </summary>
		internal int ReadPosition;
	}
}
