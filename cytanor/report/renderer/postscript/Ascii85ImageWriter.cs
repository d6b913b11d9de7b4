/*
 * Writes a pixel array into a PostScript buffer as an inline image with ASCII85-encoded samples.
 * DrawImage converts indexed or direct-color pixels to RGB triples. Only when every pixel is gray
 * does it emit a translate and scale, the WriteImageHeader dictionary, one sample per pixel
 * through WriteByte, and the FinishStream terminator. WriteByte, EncodeTuple and WriteChar share
 * the pending-tuple and line-length fields, so an image's bytes must be written in order and
 * closed by FinishStream before another starts.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;


namespace cytanor.report.renderer.postscript
{
	[SourceFile("SourceFile")]
	internal class Ascii85ImageWriter : global::java.lang.Object
	{
		private bool started;

		/// <summary>
		/// Characters left on the current line; zero makes WriteChar emit a newline first, so the
		/// very first character is preceded by one.
		/// </summary>
		private int remainingLineChars;

		private int[] inputTuple;

		/// <summary>
		/// Filled slots of inputTuple, 0 to 4, holding bytes as 0–255; outputTuple receives the
		/// five encoded characters.
		/// </summary>
		private int tupleCount;

		private int[] outputTuple;

		/// <summary>
		/// Binds name to an ASCII85Decode filter over the data that follows, then emits an 8-bit
		/// image reading from it. Width and height are truncated to integers, and the ImageMatrix
		/// [width 0 0 height 0 0] maps the image onto the unit square that the earlier scale
		/// stretches. The gray flag selects DeviceGray with Decode [0 1] or DeviceRGB.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 132, 65, 68, 159, 23, 141, 109, 100, 143, 173, 109, 127, 19, 127, 19,
			109, 100, 143, 141, 127, 41, 127, 13, 109, 175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteImageHeader(double width, double height, string name, MemoryStream ms, bool gray)
		{
			ms.writeString(new global::java.lang.StringBuilder().append("/").append(name).append(" currentfile /ASCII85Decode filter def").append("\n").toString());
			ms.writeString("q\n");
			ms.writeString("{  \n");
			if (gray)
			{
				ms.writeString(" /DeviceGray setcolorspace\n");
			}
			else
			{
				ms.writeString(" /DeviceRGB setcolorspace\n");
			}
			ms.writeString("  << /ImageType 1\n");
			ms.writeString(new global::java.lang.StringBuilder().append("     /Width ").append(ByteCodeHelper.d2i(width)).append("\n").toString());
			ms.writeString(new global::java.lang.StringBuilder().append("     /Height ").append(ByteCodeHelper.d2i(height)).append("\n").toString());
			ms.writeString("     /BitsPerComponent 8\n");
			if (gray)
			{
				ms.writeString("     /Decode [0 1]\n");
			}
			else
			{
				ms.writeString("     /Decode [0 1 0 1 0 1]\n");
			}
			ms.writeString(((global::java.lang.StringBuilder)new global::java.lang.StringBuilder().append("     /ImageMatrix [ ").append((double)width).append(" 0 0 ").append((double)height).append(" 0 0 ]")
				.append("\n")).toString());
			ms.writeString(new global::java.lang.StringBuilder().append("     /DataSource ").append(name).append("\n").toString());
			ms.writeString("  >> image\n");
			ms.writeString("} exec\n");
		}

		/// <summary>
		/// Packs the pending bytes big-endian into an unsigned 32-bit value, then splits it by
		/// 85^4, 85^3, 85^2 and 85 into five digits, each shifted by 33 into the range '!' to 'u'.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 98, 114, 42, 231, 69, 159, 22, 118,
			117, 118, 117, 118, 118, 116, 191, 0, 191, 45,
			172, 112, 49, 201
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EncodeTuple(MemoryStream ms)
		{
			// Zero-fills unused slots so a final partial tuple encodes as if padded.
			int index = tupleCount;
			while (true)
			{
				if (index >= inputTuple.Length)
				{
					break;
				}
				inputTuple[index] = 0;
				index++;
			}
			// The mask keeps the value unsigned when the top byte is 128 or more. Example: bytes
			// 0,0,0,1 give value 1, which becomes digits 33,33,33,33,34, that is "!!!!\"".
			long value = (inputTuple[0] << 24 | inputTuple[1] << 16 | inputTuple[2] << 8 | inputTuple[3]) & uint.MaxValue;
			outputTuple[0] = (int)(value / 52200625L + 33L);
			long rest1 = value % 52200625L;
			outputTuple[1] = (int)(rest1 / 614125L + 33L);
			long rest2 = rest1 % 614125L;
			outputTuple[2] = (int)(rest2 / 7225L + 33L);
			long rest3 = rest2 % 7225L;
			outputTuple[3] = (int)(rest3 / 85L + 33L);
			outputTuple[4] = (int)(rest3 % 85L + 33L);
			// Four zero bytes become the single character 'z' (122); partial tuples are never
			// abbreviated.
			if (tupleCount >= inputTuple.Length && outputTuple[0] == 33 && outputTuple[1] == 33 && outputTuple[2] == 33 && outputTuple[3] == 33 && outputTuple[4] == 33)
			{
				WriteChar(122, ms);
				return;
			}
			// Writes tupleCount + 1 characters: five for a full tuple, and n + 1 for n real bytes
			// of a padded one.
			int position = 0;
			while (true)
			{
				if (position >= tupleCount + 1)
				{
					break;
				}
				WriteChar(outputTuple[position], ms);
				position++;
			}
		}

		/// <summary>
		/// Flushes any partial tuple, then writes "~&gt;" and a newline. Zeroing remainingLineChars
		/// puts the marker on a new line and makes the next image start on a fresh line.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 105, 136, 106, 168, 104, 136, 106,
			106, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FinishStream(MemoryStream ms)
		{
			if (!started)
			{
				started = true;
			}
			if (tupleCount > 0)
			{
				EncodeTuple(ms);
			}
			remainingLineChars = 0;
			tupleCount = 0;
			WriteChar(126, ms);
			WriteChar(62, ms);
			ms.write(10);
		}

		/// <summary>
		/// Queues the low eight bits of i and encodes once four bytes are waiting; fewer stay
		/// pending until FinishStream.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 117, 111, 112, 104, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteByte(int i, MemoryStream ms)
		{
			inputTuple[tupleCount] = (i & 255);
			tupleCount++;
			if (tupleCount >= inputTuple.Length)
			{
				EncodeTuple(ms);
				tupleCount = 0;
			}
		}

		/// <summary>
		/// Inserts a newline before every 80th character, so encoded lines never exceed 80
		/// characters.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 106, 66, 105, 105, 137, 111, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteChar(int i, MemoryStream ms)
		{
			if (remainingLineChars == 0)
			{
				remainingLineChars = 80;
				ms.write(10);
			}
			remainingLineChars--;
			ms.write(i);
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 98, 233, 73, 136, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Ascii85ImageWriter()
		{
			started = false;
			inputTuple = new int[4];
			outputTuple = new int[5];
		}

		/// <summary>
		/// Returns true only when the image was written. It returns false when disabled, when
		/// skipTranslate is set, for other color models, for DirectColorModel pixels that are not
		/// int[], or when any pixel is non-gray.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 100, 161, 69, 100, 131, 100, 163, 99, 99,
			99, 100, 109, 109, 111, 102, 103, 105, 106, 111,
			113, 112, 238, 60, 233, 70, 102, 111, 102, 103,
			105, 107, 111, 113, 112, 238, 60, 233, 70, 102,
			109, 109, 111, 102, 103, 105, 106, 104, 113, 112,
			238, 60, 233, 70, 131, 131, 100, 131, 100, 108,
			123, 103, 131, 132, 163, 136, 100, 136, 159, 33,
			159, 31, 149, 108, 45, 169, 137, 136, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool DrawImage(int[] translation, bool enabled, bool skipTranslate, object pixels, global::java.awt.image.ColorModel colorModel, int width, int height, int scaleX, int scaleY, MemoryStream ms)
		{
			if (!enabled)
			{
				return false;
			}
			if (skipTranslate)
			{
				return false;
			}
			byte[] rgb = null;
			int pos = 0;
			// Indexed pixels are looked up through the color model, from int[] or else from pixels
			// cast to byte[], giving red, green and blue bytes per pixel.
			if (colorModel is global::java.awt.image.IndexColorModel)
			{
				if (pixels is int[])
				{
					int[] indexes = (int[])pixels;
					int count = indexes.Length;
					rgb = new byte[3 * count];
					for (int i = 0; i < count; i++)
					{
						int color = colorModel.getRGB(indexes[i]);
						rgb[pos++] = (byte)(color >> 16);
						rgb[pos++] = (byte)(color >> 8);
						rgb[pos++] = (byte)color;
					}
				}
				else
				{
					byte[] indexes = (byte[])pixels;
					int count = indexes.Length;
					rgb = new byte[3 * count];
					for (int i = 0; i < indexes.Length; i++)
					{
						int color = colorModel.getRGB(indexes[i]);
						rgb[pos++] = (byte)(color >> 16);
						rgb[pos++] = (byte)(color >> 8);
						rgb[pos++] = (byte)color;
					}
				}
			}
			else if (colorModel is global::java.awt.image.DirectColorModel)
			{
				// Direct pixels are packed ints with red in bits 16–23 and blue in 0–7; alpha is
				// dropped.
				if (pixels is int[])
				{
					int[] values = (int[])pixels;
					int count = values.Length;
					rgb = new byte[3 * count];
					for (int i = 0; i < count; i++)
					{
						int color = values[i];
						rgb[pos++] = (byte)(color >> 16);
						rgb[pos++] = (byte)(color >> 8);
						rgb[pos++] = (byte)color;
					}
				}
			}
			else
			{
				return false;
			}
			if (rgb == null)
			{
				return false;
			}
			// An image is gray only if each triple has equal components: (128,128,128) keeps it
			// gray and (128,128,129) does not. An empty array stays gray.
			bool gray = true;
			for (int i = 0; i < rgb.Length - 1; i += 3)
			{
				if (rgb[i] != rgb[i + 1] || rgb[i + 1] != rgb[i + 2])
				{
					gray = false;
					break;
				}
			}
			if (gray)
			{
				if (!skipTranslate)
				{
					PostScriptWriter2.WriteSaveState(ms);
					ms.writeString(new global::java.lang.StringBuilder().append(translation[0]).append(" ").append(translation[1]).append(" translate ").append("\n").toString());
				}
				ms.writeString(new global::java.lang.StringBuilder().append(scaleX).append(" ").append(scaleY).append(" scale").append("\n").toString());
				WriteImageHeader(width, height, "dictionaryName", ms, true);
				// Only the red byte of each triple is written, one sample per pixel as the
				// DeviceGray header expects.
				for (int i = 0; i < rgb.Length - 1; i += 3)
				{
					WriteByte(rgb[i], ms);
				}
				FinishStream(ms);
				PostScriptWriter2.WriteRestoreState(ms);
				return true;
			}
			return false;
		}
	}
}
