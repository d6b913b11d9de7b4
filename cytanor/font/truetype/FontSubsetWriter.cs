/*
 * Rebuilds a TrueType or CFF-based font file image in the byte array outputBuffer, using table
 * data read from a RandomAccessFile, and tracks which glyphs have been mapped. glyphMap is
 * allocated at construction with every slot set to 65535, meaning unmapped, and OnGlyphMapped
 * fills in slots. CountMappedGlyphs, GetMappedFlags and BuildBitmapStream then read which slots
 * are filled. WriteFontFile sizes and resets outputBuffer and writePosition, then drives the
 * Write* helpers, which append big-endian values at writePosition. The buffer can then be replaced
 * by its compressed form through CompressBuffer.
 */
using System;
using System.Runtime.CompilerServices;

using cytanor.logging;

using cytanor.shared.utils;

using IKVM.Attributes;

using IKVM.Runtime;

using ikvm.@internal;

using java.io;

using java.lang;

using java.util;

using java.util.zip;

namespace cytanor.font.truetype
{
	[SourceFile("SourceFile")]
	public abstract class FontSubsetWriter : TrueTypeFont
	{
		/// <summary>
		/// Maps a table count to the entrySelector written in the header; WriteFontFile rejects any
		/// count that is 37 or more because that would index past this array.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int[] Log2Tables;
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static string[] OpenTypeTableTags;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] TrueTypeSubsetTags;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] CffSubsetTags;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] CffTableTags;
		/// <summary>
		/// Bit masks ordered from most to least significant, so index k % 8 selects one bit of a
		/// byte, from the high bit down.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BitMasks;
		/// <summary>
		/// Output image that the Write* methods fill from writePosition; WriteFontFile reallocates
		/// it, and CompressBuffer or SetBuffer can replace it.
		/// </summary>
		internal byte[] outputBuffer;
		internal int writePosition;
		/// <summary>
		/// One slot per glyph, sized from GetGlyphFormat; 65535 marks an unmapped slot.
		/// </summary>
		internal int[] glyphMap;
		/// <summary>
		/// Together with the font type, selects which tag list GetTableTags returns.
		/// </summary>
		private bool subset;
		/// <summary>
		/// Set to 3 in the static constructor; BuildBitmapStream marks every glyph up to the last
		/// mapped one only when this equals 4.
		/// </summary>
		private static int version;
		private string fontName;
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.lang.IllegalStateException"
		})]
		public abstract byte[] BuildBytes(bool b1, bool b2);
		/// <summary>
		/// Counts the glyphMap slots that no longer hold the 65535 sentinel.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			63,
			98,
			99,
			109,
			112,
			5,
			231,
			69
		})]
		public virtual int CountMappedGlyphs()
		{
			int count = 0;
			for (int i = 0; i < this.glyphMap.Length; i++)
			{
				if (this.glyphMap[i] != 65535)
				{
					count++;
				}
			}
			return count;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			110,
			105,
			131
		})]
		public virtual char GetCharAt(int i)
		{
			int ch = this.GetFontData().GetChar(i);
			// A 65535 result from the font data is reported as '\0' rather than cast to a char.
			if (ch == 65535)
			{
				return '\0';
			}
			return (char)ch;
		}
		[LineNumberTable(new byte[]
		{
			159,
			28,
			162,
			104
		})]
		public virtual void SetName(string fontName)
		{
			this.fontName = fontName;
		}
		[LineNumberTable(340)]
		public virtual int[] GetGlyphMap()
		{
			return this.glyphMap;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			55,
			98,
			131,
			107,
			103,
			112,
			99,
			99,
			227,
			60,
			231,
			72,
			103,
			103,
			105,
			108,
			121,
			103,
			112,
			253,
			60,
			236,
			71,
			99,
			105,
			172,
			112,
			106
		})]
		public virtual MemoryStream BuildBitmapStream()
		{
			// Scans backward for the highest mapped glyph so that the bitmap needs no trailing
			// bytes past it.
			bool found = false;
			int last = this.glyphMap.Length - 1;
			for (int k = last; k >= 0; k--)
			{
				if (this.glyphMap[k] != 65535)
				{
					last = k;
					found = true;
					break;
				}
			}
			byte[] bits;
			if (found)
			{
				// Builds one bit per glyph, high bit first: if the last mapped glyph is 10, two
				// bytes are made, and glyph 10 sets bits[1] |= 32.
				bits = new byte[last / 8 + 1];
				for (int k = 0; k <= last; k++)
				{
					if (GetVersion() == 4 || this.glyphMap[k] != 65535)
					{
						bits[k / 8] |= BitMasks[k % 8];
					}
				}
			}
			else
			{
				// With no mapped glyph, the bitmap is a single byte that has only glyph 0's bit
				// set.
				bits = new byte[1];
				bits[0] = BitMasks[0];
			}
			MemoryStream memoryStream = new MemoryStream(bits.Length);
			memoryStream.write(bits);
			return memoryStream;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			59,
			65,
			67
		})]
		public virtual int GetGlyph(char ch)
		{
			int i = ch;
			return this.GetFontData().GetGlyphIndex((char)i);
		}
		/// <summary>
		/// Writes the low 16 bits big-endian and advances writePosition by 2, so
		/// WriteUInt16(0x1234) stores 0x12 and then 0x34; WriteUInt32 below does the same with four
		/// bytes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			84,
			130,
			127,
			0,
			125
		})]
		internal virtual void WriteUInt16(int i)
		{
			this.outputBuffer[this.writePosition++] = (byte)(i >> 8);
			this.outputBuffer[this.writePosition++] = (byte)i;
		}
		[LineNumberTable(new byte[]
		{
			159,
			82,
			130,
			127,
			1,
			127,
			1,
			127,
			0,
			125
		})]
		internal virtual void WriteUInt32(int i)
		{
			this.outputBuffer[this.writePosition++] = (byte)(i >> 24);
			this.outputBuffer[this.writePosition++] = (byte)(i >> 16);
			this.outputBuffer[this.writePosition++] = (byte)(i >> 8);
			this.outputBuffer[this.writePosition++] = (byte)i;
		}
		/// <summary>
		/// Seeks to the absolute file offset i1 and reads i2 bytes into barr at index i3;
		/// WriteFontFile uses this to copy each table into the buffer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			24,
			66,
			105,
			109
		})]
		internal virtual void ReadTableData(RandomAccessFile raf, int i1, int i2, byte[] barr, int i3)
		{
			raf.seek(i1);
			raf.read(barr, i3, i2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			69,
			130,
			135,
			103,
			105,
			106,
			103,
			103,
			127,
			0,
			99,
			112,
			141
		})]
		public static byte[] Compress(byte[] barr, int i)
		{
			MemoryStream memoryStream = new MemoryStream();
			byte[] result;
			try
			{
				// Deflater and DeflaterOutputStream produce zlib-format data; closing the stream
				// flushes the last block before the bytes are collected, and end() frees the
				// deflater.
				Deflater deflater = new Deflater();
				DeflaterOutputStream deflaterOutputStream = new DeflaterOutputStream(memoryStream, deflater);
				deflaterOutputStream.write(barr, 0, i);
				deflaterOutputStream.close();
				deflater.end();
				result = memoryStream.toByteArray();
			}
			catch (System.Exception ex)
			{
				// On any failure the error is logged and the input array itself is returned, so
				// callers still get data, though it is uncompressed.
				LogManager.getApplicationLogger().error("font compress failed because of exception:");
				LogManager.getApplicationLogger().error(ex);
				result = barr;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			109,
			109,
			115
		})]
		internal virtual void InitGlyphMap()
		{
			// Sizes the map from the font data and fills it with 65535, so every glyph starts out
			// unmapped.
			int count = this.GetFontData().GetGlyphFormat();
			this.glyphMap = new int[count];
			Arrays.fill(this.glyphMap, 65535);
		}
		[LineNumberTable(385)]
		public static int GetVersion()
		{
			return FontSubsetWriter.version;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			79,
			98,
			104,
			118,
			112
		})]
		internal virtual void WriteTag(string str)
		{
			// Copies the tag's bytes at writePosition and advances by their count; every tag in
			// the static lists has four characters.
			byte[] bytes = FontMapper.getBytes(str);
			System.Array.Copy(bytes, 0, this.outputBuffer, this.writePosition, bytes.Length);
			this.writePosition += bytes.Length;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			98,
			107,
			105
		})]
		public FontSubsetWriter(TrueTypeFont2 font, FontResolver resolver) : base(font, resolver)
		{
			// Runs after the base constructor, so glyphMap exists once this constructor returns.
			this.InitGlyphMap();
		}
		[LineNumberTable(new byte[]
		{
			159,
			120,
			129,
			67,
			104
		})]
		protected internal virtual void SetSubset(bool subset)
		{
			this.subset = subset;
		}
		[LineNumberTable(98)]
		protected internal virtual bool IsSubset()
		{
			return this.subset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			130,
			99,
			110,
			109,
			54,
			167
		})]
		protected internal virtual bool[] GetMappedFlags()
		{
			bool[] array = new bool[this.glyphMap.Length];
			int i = 0;
			while (i < this.glyphMap.Length)
			{
				array[i] = (this.glyphMap[i] != 65535);
				i++;
			}
			return array;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			115,
			105,
			135,
			167,
			105,
			135
		})]
		internal virtual string[] GetTableTags()
		{
			// Chooses one of four static tag lists by font kind and subset flag, and returns the
			// shared array itself, not a copy.
			if (this.GetFontData().GetFontData().isType1())
			{
				if (this.subset)
				{
					return FontSubsetWriter.CffSubsetTags;
				}
				return FontSubsetWriter.CffTableTags;
			}
			else
			{
				if (this.subset)
				{
					return FontSubsetWriter.TrueTypeSubsetTags;
				}
				return FontSubsetWriter.OpenTypeTableTags;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			100,
			66,
			104,
			118,
			101,
			159,
			28
		})]
		public virtual int GetTableOffset(int i)
		{
			TrueTypeFont2 font = this.GetFontData();
			int offset = font.GetFontData().getTableOffsets()[font.tableIndex][i];
			// An offset of -1 in the reader's tables marks an absent table and becomes an
			// IOException.
			if (offset == -1)
			{
				string message = new StringBuilder().append("Table not found ").append(font.tableIndex).append(" : ").append(i)
					.toString();
				throw new IOException(message);
			}
			return offset;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			97,
			162,
			104,
			104,
			115,
			159,
			28,
			113
		})]
		public virtual int GetTableLength(int i)
		{
			TrueTypeFont2 font = this.GetFontData();
			int index = font.GetTableIndex();
			// Uses the same -1 marker in the offset table to detect an absent table before
			// returning its length.
			if (font.GetFontData().getTableOffsets()[index][i] == -1)
			{
				string message = new StringBuilder().append("Table not found ").append(font.tableIndex).append(" : ").append(i)
					.toString();
				throw new IOException(message);
			}
			return font.GetFontData().getTableLengths()[index][i];
		}
		[LineNumberTable(new byte[]
		{
			159,
			93,
			98,
			106
		})]
		protected internal override void OnGlyphMapped(int i1, int i2)
		{
			// Stores i1 in slot i2, so that slot counts as mapped unless i1 is itself 65535.
			this.glyphMap[i2] = i1;
		}
		/// <summary>
		/// These variants write big-endian into a caller's array and return the index just past
		/// what they wrote, so calls can be chained.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			90,
			98,
			109,
			107
		})]
		internal virtual int WriteUInt16To(byte[] barr, int i1, int i2)
		{
			barr[i1++] = (byte)(i2 >> 8);
			barr[i1++] = (byte)i2;
			return i1;
		}
		[LineNumberTable(new byte[]
		{
			159,
			87,
			130,
			110,
			110,
			109,
			107
		})]
		internal virtual int WriteUInt32To(byte[] barr, int i1, int i2)
		{
			barr[i1++] = (byte)(i2 >> 24);
			barr[i1++] = (byte)(i2 >> 16);
			barr[i1++] = (byte)(i2 >> 8);
			barr[i1++] = (byte)i2;
			return i1;
		}
		[LineNumberTable(new byte[]
		{
			159,
			76,
			66,
			102,
			99,
			99,
			99,
			100,
			100,
			105,
			112,
			110,
			110,
			238,
			60,
			236,
			70
		})]
		internal virtual int CalcChecksum(byte[] barr)
		{
			// Only whole 4-byte groups are summed; 1 to 3 trailing bytes are ignored.
			int count = barr.Length / 4;
			int sum0 = 0;
			int sum1 = 0;
			int sum2 = 0;
			int sum3 = 0;
			int pos = 0;
			for (int i = 0; i < count; i++)
			{
				// Each byte position of a word is summed in its own column; shifting and adding
				// the columns at the end gives the same 32-bit wrapping total as adding the
				// big-endian words, because carries move up through the shifts.
				sum3 += barr[pos++];
				sum2 += barr[pos++];
				sum1 += barr[pos++];
				sum0 += barr[pos++];
			}
			return sum0 + (sum1 << 8) + (sum2 << 16) + (sum3 << 24);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			72,
			162,
			121
		})]
		public virtual void CompressBuffer()
		{
			// Compresses the whole buffer; if compression fails, Compress returns the same array,
			// so outputBuffer is unchanged.
			this.outputBuffer = FontSubsetWriter.Compress(this.outputBuffer, this.outputBuffer.Length);
		}
		/// <summary>
		/// Copies every table of the current font index into a new font image: first a 12-byte
		/// header, then 16-byte directory entries, then the table data with each table padded to 4
		/// bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			44,
			130,
			99,
			99,
			109,
			109,
			108,
			106,
			52,
			169,
			107,
			135,
			110,
			104,
			108,
			105,
			107,
			113,
			105,
			116,
			109,
			110,
			105,
			114,
			110,
			105,
			105,
			237,
			57,
			236,
			73,
			106,
			110,
			110,
			120,
			245,
			60,
			233,
			70
		})]
		protected internal virtual void WriteFontFile(RandomAccessFile raf)
		{
			long dataLength = 0L;
			TrueTypeFontReader reader = this.GetFontData().GetFontData();
			int tableIndex = this.GetFontData().tableIndex;
			int tableCount = reader.getTableTags()[tableIndex].Length;
			// The table count, the length array and each length are checked before allocation,
			// because the header fields and the buffer size are derived from them.
			if (tableCount >= FontSubsetWriter.Log2Tables.Length)
			{
				throw new IOException(new StringBuilder().append("Invalid table count ").append(tableCount).toString());
			}
			int[] tableLengths = reader.getTableLengths()[tableIndex];
			if (tableLengths.Length < tableCount)
			{
				throw new IOException(new StringBuilder().append("Invalid table count ").append(tableCount).toString());
			}
			for (int i = 0; i < tableCount; i++)
			{
				int length = tableLengths[i];
				if (length < 0)
				{
					throw new IOException(new StringBuilder().append("Invalid table length ").append(tableIndex).append(" : ").append(i)
						.toString());
				}
				// Rounds each length up to a multiple of 4; for example, 5 becomes 8 and 8 stays
				// 8.
				dataLength += (length + 3L) & -4L;
			}
			// Table data begins after the header and directory; with 13 tables, that is 12 + 16 ×
			// 13 = 220.
			int offset = 16 * tableCount + 12;
			long totalLength = dataLength + offset;
			if (totalLength > int.MaxValue)
			{
				throw new IOException(new StringBuilder().append("Invalid font data length ").append(totalLength).toString());
			}
			// A fresh array starts zeroed, so padding bytes between tables need no explicit
			// writes.
			this.outputBuffer = new byte[(int)totalLength];
			this.writePosition = 0;
			// 0x00010000 is the TrueType version value that opens the header.
			this.WriteUInt32(65536);
			this.WriteUInt16(tableCount);
			// For 13 tables the entry is 3, giving searchRange (1 << 3) × 16 = 128, entrySelector
			// 3 and rangeShift (13 − 8) × 16 = 80.
			int log2 = FontSubsetWriter.Log2Tables[tableCount];
			this.WriteUInt16(1 << log2 << 4);
			this.WriteUInt16(log2);
			this.WriteUInt16(tableCount - (1 << log2) << 4);
			for (int i = 0; i < tableCount; i++)
			{
				string text = reader.getTableTags()[tableIndex][i];
				this.WriteTag(text);
				this.WriteUInt32(reader.getTableChecksums()[tableIndex][i]);
				int length = reader.getTableLengths()[tableIndex][i];
				// Each directory entry gives the table's new offset in this buffer, not its offset
				// in the source file; the checksums are copied from the reader, not recomputed.
				this.WriteUInt32(offset);
				this.WriteUInt32(length);
				offset += length + 3 & -4;
			}
			for (int i = 0; i < tableCount; i++)
			{
				int tableOffset = reader.getTableOffsets()[tableIndex][i];
				int length = reader.getTableLengths()[tableIndex][i];
				// The data loop visits tables in the same order as the directory loop and advances
				// by the same padded lengths, so each table lands at the offset written for it.
				this.ReadTableData(raf, tableOffset, length, this.outputBuffer, this.writePosition);
				this.writePosition += length + 3 & -4;
			}
		}
		[LineNumberTable(435)]
		protected internal virtual byte[] GetBuffer()
		{
			return this.outputBuffer;
		}
		[LineNumberTable(new byte[]
		{
			159,
			32,
			162,
			104
		})]
		protected internal virtual void SetBuffer(byte[] outputBuffer)
		{
			this.outputBuffer = outputBuffer;
		}
		[LineNumberTable(451)]
		public virtual string GetFontName2()
		{
			return this.fontName;
		}
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			223,
			160,
			94,
			223,
			90,
			223,
			63,
			220,
			255,
			54,
			71,
			255,
			17,
			79
		})]
		static FontSubsetWriter()
		{
			FontSubsetWriter.Log2Tables = new int[]
			{
				0,
				0,
				1,
				1,
				2,
				2,
				2,
				2,
				3,
				3,
				3,
				3,
				3,
				3,
				3,
				3,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				4,
				5,
				5,
				5,
				5,
				5
			};
			FontSubsetWriter.OpenTypeTableTags = new string[]
			{
				"cmap",
				"cvt ",
				"fpgm",
				"glyf",
				"head",
				"hhea",
				"hmtx",
				"loca",
				"maxp",
				"prep",
				"name",
				"post",
				"OS/2"
			};
			FontSubsetWriter.TrueTypeSubsetTags = new string[]
			{
				"cmap",
				"cvt ",
				"fpgm",
				"glyf",
				"head",
				"hhea",
				"hmtx",
				"loca",
				"maxp",
				"prep"
			};
			FontSubsetWriter.CffSubsetTags = new string[]
			{
				"CFF ",
				"cmap"
			};
			FontSubsetWriter.CffTableTags = new string[]
			{
				"CFF ",
				"cmap",
				"head",
				"hhea",
				"hmtx",
				"maxp",
				"name",
				"post",
				"OS/2"
			};
			FontSubsetWriter.BitMasks = new byte[]
			{
				128,
				64,
				32,
				16,
				8,
				4,
				2,
				1
			};
			// Sets version to 3, so BuildBitmapStream marks only mapped glyphs.
			FontSubsetWriter.version = 3;
		}
	}
}
