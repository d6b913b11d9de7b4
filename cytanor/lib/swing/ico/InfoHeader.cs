/*
 * Holds the fields of a little-endian bitmap information header (the BITMAPINFOHEADER field order)
 * read from a LittleEndianInputStream. The reading constructor passes the stream and a header size
 * the caller already knows to read. read consumes the fields from width onward in stream order and
 * derives numColors from bitCount. The copy constructor duplicates every field of another header,
 * numColors included, without touching any stream.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.lang;
using ikvm.runtime;

using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.net;
using java.nio;
using java.security;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;


#pragma warning disable 109, 1591

namespace cytanor.lib.swing.ico
{
	[SourceFile("SourceFile")]
	public class InfoHeader : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159, 114, 66, 168, 141, 141, 141, 173,
			191, 2, 141, 141, 141, 141, 141, 109
		}), MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		private void read(LittleEndianInputStream leis, int headerSize)
		{
			// Stores the size the caller passed in; it is not read from the stream. Fields are
			// read in stream order, little-endian, so this order must not change.
			this.size = headerSize;
			// Two ints, two shorts and then six ints: 36 bytes consumed in all.
			this.width = leis.readIntLE();
			this.height = leis.readIntLE();
			this.planes = leis.readShortLE();
			this.bitCount = leis.readShortLE();
			// numColors is 2 to the power of bitCount, whatever colorsUsed says. For example, a
			// bitCount of 8 gives 256 and 4 gives 16. At 32 or more the double-to-int conversion
			// saturates at int.MaxValue.
			int val = ByteCodeHelper.d2i(java.lang.Math.pow(2.0, this.bitCount));
			this.numColors = val;
			// compression and the fields after it are stored as read, with no range checks.
			this.compression = leis.readIntLE();
			this.imageSize = leis.readIntLE();
			this.xPixelsPerMeter = leis.readIntLE();
			this.yPixelsPerMeter = leis.readIntLE();
			this.colorsUsed = leis.readIntLE();
			this.colorsImportant = leis.readIntLE();
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 130, 105, 107
		}), MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		internal InfoHeader(LittleEndianInputStream leis, int i)
		{
			// An IOException from the stream leaves the constructor, so no partly read header is
			// handed out.
			this.read(leis, i);
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 130, 105, 109, 109, 109, 109,
			109, 109, 109, 109, 109, 109, 109, 109
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal InfoHeader(InfoHeader m)
		{
			// Copies the stored numColors rather than recomputing it from bitCount, so the copy
			// keeps whatever value the source holds, even one changed after reading.
			int colorsImportant = m.colorsImportant;
			this.colorsImportant = colorsImportant;
			int colorsUsed = m.colorsUsed;
			this.colorsUsed = colorsUsed;
			int compression = m.compression;
			this.compression = compression;
			int height = m.height;
			this.height = height;
			int width = m.width;
			this.width = width;
			int imageSize = m.imageSize;
			this.imageSize = imageSize;
			int numColors = m.numColors;
			this.numColors = numColors;
			int size = m.size;
			this.size = size;
			int xPixelsPerMeter = m.xPixelsPerMeter;
			this.xPixelsPerMeter = xPixelsPerMeter;
			int yPixelsPerMeter = m.yPixelsPerMeter;
			this.yPixelsPerMeter = yPixelsPerMeter;
			short bitCount = m.bitCount;
			this.bitCount = bitCount;
			short planes = m.planes;
			this.planes = planes;
		}

		/// <summary>
		/// The header size handed to the reading constructor.
		/// </summary>
		internal int size;

		internal int width;

		internal int height;

		/// <summary>
		/// planes and bitCount are the two 16-bit fields; all the others are 32-bit.
		/// </summary>
		internal short planes;

		internal short bitCount;

		internal int compression;

		internal int imageSize;

		internal int xPixelsPerMeter;

		internal int yPixelsPerMeter;

		internal int colorsUsed;

		internal int colorsImportant;

		/// <summary>
		/// Derived in read from bitCount, not read from the stream.
		/// </summary>
		internal int numColors;
	}
}
