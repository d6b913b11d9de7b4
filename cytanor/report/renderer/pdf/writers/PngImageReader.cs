/*
 * Parses the PNG bytes passed to the constructor into a DecodedImageInfo whose compressed data can
 * be placed in a PDF without decoding pixels. ReadPdfImage opens the stream, checks the signature,
 * and then ReadChunks walks each chunk's length, type and data. Header, palette, transparency and
 * image-data chunks go to their own readers, which all fill one shared info object. The readers
 * depend on chunk order, because the palette and transparency readers use the color type that the
 * header stored. Failures and unsupported formats are logged, and ReadPdfImage returns null.
 */
using System;
namespace cytanor.report.renderer.pdf.writers
{
	public class PngImageReader : ImageDataReader
	{
		/// <summary>
		/// Leading bytes every accepted stream must start with, compared one by one in
		/// CheckSignature.
		/// </summary>
		private static int[] PngSignature;

		/// <summary>
		/// Index order matters: ReadChunks dispatches on positions 0 to 4 of this array.
		/// </summary>
		private static string[] ChunkTypes;

		/// <summary>
		/// Reused buffer, cleared at the start of every ReadChunkType call.
		/// </summary>
		private global::java.lang.StringBuilder chunkTypeBuilder;

		private void ReadHeader(global::java.io.InputStream input, int length, DecodedImageInfo info)
		{
			int imageWidth = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadInt(input, "invalid width of the png image");
			int imageHeight = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadInt(input, "invalid height of the png image");
			// A size mismatch is only warned; the info keeps the width and height given to the
			// constructor.
			if (imageWidth != Width())
				BaseUtils.warning(new global::java.lang.StringBuilder().append("png image width is changed: ").append(imageWidth).append("<>").append(Width()).toString());
			if (imageHeight != Height())
				BaseUtils.warning(new global::java.lang.StringBuilder().append("png image height is changed: ").append(imageHeight).append("<>").append(Height()).toString());
			// The five single-byte fields after the two 4-byte sizes make up the 13 header bytes,
			// leaving the stream at the 4 bytes that close the chunk.
			int bitDepth = input.read();
			info.setBitDepth(bitDepth);
			int colorType = input.read();
			info.setColorType(colorType);
			int compression = input.read();
			if (compression != 0 && BaseUtils.isWarning())
				BaseUtils.warning(new global::java.lang.StringBuilder().append("Unexpected value of compression in PNG: ").append(compression).toString());
			int filter = input.read();
			if (filter != 0 && BaseUtils.isWarning())
				BaseUtils.warning(new global::java.lang.StringBuilder().append("Unexpected value of filter in PNG: ").append(filter).toString());
			int interlace = input.read();
			// Values 0 and 1 pass silently and others are warned, but every value is stored;
			// IsSupported later rejects anything but 0.
			switch (interlace)
			{
				case 0:
				case 1:
					break;
				default:
					if (BaseUtils.isWarning())
						BaseUtils.warning(new global::java.lang.StringBuilder().append("Unexpected value of interlace in PNG: ").append(interlace).toString());
					break;
			}
			info.setInterlace(interlace);
		}

		private bool ReadChunks(global::java.io.InputStream input, DecodedImageInfo info)
		{
			try
			{
				int length;
				// Each pass reads the length and then the type; the loop ends when ReadInt yields
				// -1.
				while ((length = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadInt(input, "")) != -1)
				{
					// A null type from a truncated stream matches no known type, so the chunk's
					// length is skipped.
					string type = ReadChunkType(input);
					if (ChunkTypes[0].Equals(type))
						ReadHeader(input, length, info);
					else if (ChunkTypes[1].Equals(type))
						ReadPalette(input, length, info);
					else if (ChunkTypes[2].Equals(type))
						ReadTransparency(input, length, info);
					else if (ChunkTypes[3].Equals(type))
						ReadImageData(input, length, info);
					else if (ChunkTypes[4].Equals(type))
						break;
					else
						input.skip(length);
					// Skips the 4 bytes that follow each chunk's data; the end chunk breaks out
					// before reaching this.
					input.skip(4L);
				}
				// Reaching here means the chunks were read; the result still depends on bit depth
				// and interlace.
				return IsSupported(info);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// Non-Java exceptions propagate; Java ones, including the palette length error,
				// are logged and become false.
				if (exception == null) throw;
				BaseUtils.error(new global::java.lang.StringBuilder().append("read png image failed: ").append(exception.getMessage()).toString());
				return false;
			}
		}

		private void ReadPalette(global::java.io.InputStream input, int length, DecodedImageInfo info)
		{
			// Relies on the header chunk having stored the color type; other color types skip the
			// palette bytes.
			if (info.getColorType() == 3)
			{
				// Entries are three bytes each, so a 48-byte chunk holds 16 entries while a
				// 50-byte chunk is rejected.
				if (length % 3 != 0)
				{
					throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("corrupt color table length: ").append(length).toString());
				}
				byte[] palette = new byte[length];
				for (int i = 0; i < length; i++)
				{
					palette[i] = (byte) input.read();
				}
				info.setPalette(palette);
			}
			else
				input.skip(length);
		}

		private bool IsSupported(DecodedImageInfo info)
		{
			// Only 8-bit, non-interlaced images are accepted; anything else is warned about and
			// refused.
			int bitsPerComponent = info.getBitDepth();
			if (bitsPerComponent != 8)
			{
				BaseUtils.warning(new global::java.lang.StringBuilder().append("PNG image with ").append(bitsPerComponent).append(" bits per component has not been implemented").toString());
				return false;
			}
			int interlace = info.getInterlace();
			if (interlace != 0)
			{
				BaseUtils.warning(new global::java.lang.StringBuilder().append("PNG image with interlace = ").append(interlace).append(" has not been implemented").toString());
				return false;
			}
			return true;
		}

		private void ReadTransparency(global::java.io.InputStream input, int length, DecodedImageInfo info)
		{
			switch (info.getColorType())
			{
				case 3:
					// Alpha values need the palette to be read first; one value is produced per
					// palette byte position.
					if (info.getPalette() != null)
					{
						int count = info.getPalette().Length;
						if (count != 0)
						{
							int[] alpha = new int[count];
							for (int i = 0; i < count; i++)
							{
								// Positions past the chunk length default to 255; a 6-byte palette
								// with a 2-byte chunk gives two values read from the stream
								// followed by four 255s.
								if (i < length)
									alpha[i] = input.read();
								else
									alpha[i] = 255;
							}
							info.setPaletteAlpha(alpha);
						}
					}
					break;
				case 2:
					// Each sample is read as a 16-bit unsigned value, six bytes in all for the
					// three components.
					int red = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadUnsignedShort(input, "invalid transparent red color component");
					int green = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadUnsignedShort(input, "invalid transparent green color component");
					int blue = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadUnsignedShort(input, "invalid transparent blue color component");
					info.setTransparentRgb(red, green, blue);
					break;
				case 0:
					int gray = global::cytanor.report.renderer.pdf.writers.ImageDataReader.ReadUnsignedShort(input, "invalid transparent grayscale value");
					info.setTransparentGray(gray);
					break;
				default:
					// Other color types are logged as an error, and no transparency is stored.
					BaseUtils.error(new global::java.lang.StringBuilder().append("transparent table is not allowed for the color type ").append(info.getColorType()).toString());
					break;
			}
		}

		private void ReadImageData(global::java.io.InputStream input, int length, DecodedImageInfo info)
		{
			byte[] chunk = new byte[length];
			input.read(chunk);
			byte[] existing = info.getData();
			// Multiple data chunks are joined in stream order; 100 stored bytes plus a 50-byte
			// chunk give 150 bytes with the new data last.
			if (existing != null && existing.Length != 0)
			{
				byte[] combined = new byte[existing.Length + chunk.Length];
				IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(existing, 0, combined, 0, existing.Length);
				IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(chunk, 0, combined, existing.Length, chunk.Length);
				chunk = combined;
			}
			info.setData(chunk);
		}

		private bool CheckSignature(global::java.io.InputStream input)
		{
			try
			{
				// Stops at the first byte that differs; an early end of stream also fails, because
				// read returns -1, which matches no signature value.
				for (int i = 0; i < PngSignature.Length; i++)
				{
					if (PngSignature[i] != input.read())
						return false;
				}
				return true;
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null) throw;
				BaseUtils.error(exception.getMessage());
				return false;
			}
		}

		private string ReadChunkType(global::java.io.InputStream input)
		{
			// Cleared first because the builder is shared across calls.
			chunkTypeBuilder.setLength(0);
			try
			{
				for (int i = 0; i < 4; i++)
				{
					int value = input.read();
					// An early end of stream logs the partial type and returns null.
					if (value == -1)
					{
						BaseUtils.error(new global::java.lang.StringBuilder().append("invalid chunk type ").append(chunkTypeBuilder.toString()).toString());
						return null;
					}
					// Each byte becomes one character, so the four bytes form the type name
					// compared in ReadChunks.
					chunkTypeBuilder.append((char) value);
				}
				return chunkTypeBuilder.toString();
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null) throw;
				BaseUtils.error(exception.getMessage());
				return null;
			}
		}

		public PngImageReader(byte[] data, int width, int height)
			: base(data, width, height)
		{
			chunkTypeBuilder = new global::java.lang.StringBuilder();
		}

		public virtual DecodedImageInfo ReadPdfImage()
		{
			global::java.io.InputStream input = OpenStream();
			if (!CheckSignature(input))
			{
				BaseUtils.error("image file is not a valid png file");
				return null;
			}
			// One info object is filled by every chunk reader during ReadChunks.
			DecodedImageInfo info = new DecodedImageInfo(Width(), Height());
			if (ReadChunks(input, info)) return info;
			// Reached both for unsupported formats and for read failures already logged inside
			// ReadChunks.
			BaseUtils.error("png image data can not be used direct to build of pdf image");
			return null;
		}

		static PngImageReader()
		{
			PngSignature = new int[] { 137, 80, 78, 71, 13, 10, 26, 10 };
			ChunkTypes = new string[] { "IHDR", "PLTE", "tRNS", "IDAT", "IEND" };
		}
	}
}
