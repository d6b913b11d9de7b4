/*
 * Turns a TrueType font file into PostScript text and passes it to the font resource: an sfnts
 * array holding a subset of the font, one Type 42 subfont per block of 256 entries, and a Type 0
 * composite font over those subfonts. All the work runs from the constructor, which opens the
 * file, reads the code points from the resource, calls ToPostScript and then closes the file.
 * ToPostScript maps code points to glyph ids and then calls BuildSfnts, which always runs in this
 * order: head, the glyph subset with its rebuilt loca, the copied tables, offset layout, the
 * directory, the head checksum adjustment and the hex encoding. The methods share one file
 * pointer, since each seeks before it reads, and they share the tables list, which has one slot
 * per name in tableNames.
 */
using System;

namespace cytanor.font.truetype
{
	[Serializable]
	public class PsFontConverter : global::java.lang.Object, global::java.io.Serializable.__Interface
	{
		private global::cytanor.font.truetype.TrueTypeFont2 font;

		private global::cytanor.font.truetype.TrueTypeFontReader fontReader;

		private global::java.io.RandomAccessFile file;

		private string fontName;

		private CmapTable2 primaryCharMap;

		private CmapTable2 secondaryCharMap;

		private global::cytanor.font.IFontResource fontResource;

		/// <summary>
		/// Entries from IFontResource.GetEntries, read as java.lang.Number; a null value stops the
		/// conversion before it starts.
		/// </summary>
		private object[] codePoints;

		/// <summary>
		/// Glyph id for each entry index in codePoints, filled by MapGlyphIds.
		/// </summary>
		private int[] glyphIds;

		/// <summary>
		/// Maps a code point to its four-hex-digit name: the block prefix followed by the slot
		/// within the block.
		/// </summary>
		private string[] glyphNames;

		private string[] tableNames;

		private string[] copiedTableNames;

		/// <summary>
		/// One slot per name in tableNames, in the same order; a slot stays null when that table is
		/// missing from the source font.
		/// </summary>
		private global::java.util.ArrayList tables;

		private byte[] tableDirectory;

		private int tableCount;

		private bool shortLocaFormat;

		private int numGlyphs;

		/// <summary>
		/// Original glyf offsets read from loca, numGlyphs + 1 entries; entry i + 1 minus entry i
		/// is the byte length of glyph i.
		/// </summary>
		private int[] glyphOffsets;

		/// <summary>
		/// Compacted, unpadded offsets into the subset glyf; a dropped glyph gets the same offset
		/// as the glyph after it, so its length is zero.
		/// </summary>
		private int[] newGlyphOffsets;

		/// <summary>
		/// Ids of the kept glyphs in ascending order; BuildSfnts writes glyf data in this order.
		/// </summary>
		private int[] usedGlyphs;

		/// <summary>
		/// Returns two uppercase hex digits; for example 0x3C gives "3", then 55 + 12 = 'C', so
		/// "3C". The sbyte sign extension does no harm because each nibble is masked.
		/// </summary>
		internal static string ToHexByte(byte b)
		{
			int value = (sbyte)b;
			int high = (value & 240) / 16;
			string text;
			if (high < 10)
			{
				text = global::java.lang.String.valueOf(high);
			}
			else
			{
				text = new global::java.lang.StringBuilder().append("").append((char)(55 + high)).toString();
			}
			int low = value & 15;
			if (low < 10)
			{
				return new global::java.lang.StringBuilder().append(text).append(global::java.lang.String.valueOf(low)).toString();
			}
			else
			{
				return new global::java.lang.StringBuilder().append(text).append((char)(55 + low)).toString();
			}
		}

		/// <summary>
		/// With no char map, returns the identity array 0..count-1. Otherwise the result has one
		/// glyph id per code entry and index 0 is never written, so it stays glyph 0.
		/// </summary>
		private int[] MapGlyphIds(int count, object[] codes)
		{
			int[] identity;
			int index;
			if (primaryCharMap == default(CmapTable2) && secondaryCharMap == default(CmapTable2))
			{
				identity = new int[count];
				index = 0;
				while (true)
				{
					if (index >= count)
					{
						break;
					}
					identity[index] = index;
					index++;
				}
				return identity;
			}
			CmapTable2 charMap = primaryCharMap;
			if (charMap == default(CmapTable2))
			{
				charMap = secondaryCharMap;
			}
			int[] result = new int[codes.Length];
			// When the font reports table data, 61440 is added to every code before lookup; the
			// first code at or above 61440 sets the offset to zero for that code and every later
			// code.
			int codeOffset = (!font.HasTableData()) ? 0 : 61440;
			int position = 1;
			while (true)
			{
				if (position >= codes.Length)
				{
					break;
				}
				if (((global::java.lang.Number)codes[position]).intValue() >= 61440)
				{
					codeOffset = 0;
				}
				int glyph = charMap.GetGlyph(((global::java.lang.Number)codes[position]).intValue() + codeOffset);
				// A lookup result of 65535 means the code has no glyph, and glyph 0 is used in its
				// place.
				if (glyph == 65535)
				{
					result[position] = 0;
				}
				else
				{
					result[position] = glyph;
				}
				position++;
			}
			return result;
		}

		/// <summary>
		/// Marks every component of a composite glyph as used. A component with a lower id than the
		/// current glyph is expanded at once by recursion; a higher id is only marked, because the
		/// ascending loop in CollectGlyphs reaches it later.
		/// </summary>
		private void MarkCompositeComponents(int glyph, bool[] used)
		{
			int glyphOffset = glyphOffsets[glyph];
			// A glyph whose offset equals the next offset has no outline data, so it has no
			// components.
			if (glyphOffset == glyphOffsets[glyph + 1])
			{
				return;
			}
			int glyfIndex = fontReader.getGlyfIndex()[font.tableIndex];
			int glyfOffset;
			if (glyfIndex == -1 || (glyfOffset = font.GetTableEntry(glyfIndex)) == -1)
			{
				string message = "Table glyph not found";
				throw new global::java.lang.RuntimeException(message);
			}
			int position = glyfOffset + glyphOffset;
			file.seek(position);
			int contourCount = file.readShort();
			// A contour count of zero or more is a simple glyph; only a negative count is a
			// composite.
			if (contourCount >= 0)
			{
				return;
			}
			// Skips the four 16-bit bounding box values that follow the contour count.
			file.skipBytes(8);
			while (true)
			{
				int flags = file.readUnsignedShort();
				int component = file.readUnsignedShort();
				try
				{
					bool nested = component < glyph && !used[component];
					used[component] = true;
					if (nested)
					{
						// The recursive call seeks elsewhere in the file, so the position inside
						// this component list is saved and restored afterwards.
						long resume = file.getFilePointer();
						this.MarkCompositeComponents(component, used);
						file.seek(resume);
					}
				}
				catch (global::System.Exception)
				{
					// A component id outside the used array throws here and is only logged; the
					// walk then goes on to the next component.
					global::cytanor.logging.LogManager.getApplicationLogger().info(new global::java.lang.StringBuilder().append("cGlyph= ").append(component).append(" lenght=").append(used.Length).toString());
				}
				// Flag bit 32 means more components follow; without it, this glyph's list ends.
				if ((flags & 32) == 0)
				{
					return;
				}
				int skip;
				// Bit 1 makes the two arguments words (4 bytes) instead of bytes (2). Bits 8, 64
				// and 128 add a scale of 2, 4 or 8 bytes. For example, flags 33 skip 4 bytes.
				if ((flags & 1) != 0)
				{
					skip = 4;
				}
				else
				{
					skip = 2;
				}
				if ((flags & 8) != 0)
				{
					skip += 2;
				}
				else if ((flags & 64) != 0)
				{
					skip += 4;
				}
				if ((flags & 128) != 0)
				{
					skip += 8;
				}
				file.skipBytes(skip);
			}
		}

		/// <summary>
		/// Hex-encodes bytes as a PostScript string, 32 bytes per line. The data is padded with
		/// zero bytes to a multiple of 4, and one more zero byte is added before the closing
		/// "&gt;".
		/// </summary>
		private string ToHexString(byte[] bytes)
		{
			int length = bytes.Length;
			global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer();
			buffer.append("<");
			int position = 0;
			while (true)
			{
				if (position >= length)
				{
					break;
				}
				int column = 0;
				while (true)
				{
					if (column >= 32 || position + column >= length)
					{
						break;
					}
					buffer.append(ToHexByte(bytes[position + column]));
					column++;
				}
				// After the 32-byte row that starts at 65472, and every 65504 bytes after that,
				// the string is closed and a new one opened, so no single string holds more than
				// 65504 data bytes.
				if (position % 65504 == 65472)
				{
					buffer.append(">\n<");
				}
				else if (position + 32 < length)
				{
					buffer.append("\n");
				}
				position += 32;
			}
			if ((length & 3) != 0)
			{
				// For example, a length of 5 gives 3 padding bytes; with the final "00" the string
				// carries 9 bytes.
				int padding = 4 - (length & 3);
				int index = 0;
				while (true)
				{
					if (index >= padding)
					{
						break;
					}
					buffer.append("00");
					index++;
				}
			}
			buffer.append("00>\n");
			return buffer.toString();
		}

		/// <summary>
		/// Sums the data as big-endian 32-bit words. A trailing 1 to 3 bytes are left-aligned in a
		/// word padded with zeros; for length 6, bytes 0 to 3 form one word and bytes 4 and 5 go
		/// into the top 16 bits of a second word.
		/// </summary>
		private int CalcChecksum(byte[] data, int length)
		{
			int sum = 0;
			int position = 0;
			while (true)
			{
				if (position + 3 >= length)
				{
					break;
				}
				int word = (data[position] << 24) + (data[position + 1] << 16) + (data[position + 2] << 8) + data[position + 3];
				sum += word;
				position += 4;
			}
			if ((length & 3) > 0)
			{
				int rest = 0;
				int start = length & -4;
				if ((length & 3) == 3)
				{
					rest |= data[start + 2] << 8;
				}
				if ((length & 3) >= 2)
				{
					rest |= data[start + 1] << 16;
				}
				rest |= data[start] << 24;
				sum += rest;
			}
			return sum;
		}

		/// <summary>
		/// Reads exactly the requested range after checking it lies inside the file; a negative or
		/// overrunning range throws instead of reading.
		/// </summary>
		private byte[] ReadBytes(long position, int length)
		{
			if (length < 0 || position < 0 || position + length > file.length())
			{
				throw new global::java.lang.RuntimeException("Table data out of range");
			}
			byte[] data = new byte[length];
			file.seek(position);
			file.read(data);
			return data;
		}

		/// <summary>
		/// Glyph 0 is always kept. Each used glyph is then expanded in ascending id order, so a
		/// component marked at a higher id is expanded when the loop reaches it. The method always
		/// returns true.
		/// </summary>
		private bool CollectGlyphs(bool[] used)
		{
			int glyfIndex = fontReader.getGlyfIndex()[font.tableIndex];
			if (glyfIndex == -1 || font.GetTableEntry(glyfIndex) == -1)
			{
				string message = "table glyph not found";
				throw new global::java.lang.RuntimeException(message);
			}
			used[0] = true;
			int glyph = 1;
			while (true)
			{
				if (glyph >= used.Length)
				{
					break;
				}
				if (used[glyph])
				{
					this.MarkCompositeComponents(glyph, used);
				}
				glyph++;
			}
			return true;
		}

		/// <summary>
		/// Fills glyphOffsets and shortLocaFormat. If loca or head is missing, it returns without
		/// changing either.
		/// </summary>
		private void ReadLocaTable()
		{
			int locaIndex = fontReader.getLocaIndex()[font.tableIndex];
			int locaOffset;
			if (locaIndex == -1 || (locaOffset = font.GetTableEntry(locaIndex)) == -1)
			{
				return;
			}
			int headIndex = fontReader.getHeadIndex()[font.tableIndex];
			int headOffset;
			if (headIndex == -1 || (headOffset = font.GetTableEntry(headIndex)) == -1)
			{
				return;
			}
			// A zero unsigned short at head offset 51 selects short loca entries.
			file.seek(headOffset + 51);
			int locaFormat = file.readUnsignedShort();
			shortLocaFormat = locaFormat == 0;
			int tableIndex = font.tableIndex;
			numGlyphs = 0;
			int maxpIndex = fontReader.getMaxpIndex()[font.tableIndex];
			int maxpOffset;
			if (maxpIndex >= 0 && (maxpOffset = fontReader.getTableOffsets()[tableIndex][maxpIndex]) >= 0)
			{
				// The glyph count is the unsigned short at offset 4 of maxp; if maxp is missing,
				// it stays 0.
				file.seek(maxpOffset + 4);
				numGlyphs = file.readUnsignedShort();
			}
			file.seek(locaOffset);
			glyphOffsets = new int[numGlyphs + 1];
			int glyph = 0;
			while (true)
			{
				if (glyph > numGlyphs)
				{
					break;
				}
				if (shortLocaFormat)
				{
					// Short entries store half the byte offset, so a stored 16 becomes 32.
					glyphOffsets[glyph] = file.readUnsignedShort() * 2;
				}
				else
				{
					glyphOffsets[glyph] = file.readInt();
				}
				glyph++;
			}
		}

		/// <summary>
		/// Builds the whole PostScript text and passes it to fontResource.Load, then returns null.
		/// The sfnts array has to be built first, because every subfont refers to it by the name
		/// &lt;font&gt;_sfnts.
		/// </summary>
		protected internal virtual string ToPostScript()
		{
			int tableIndex = font.tableIndex;
			numGlyphs = 0;
			int maxpIndex = fontReader.getMaxpIndex()[font.tableIndex];
			int maxpOffset;
			if (maxpIndex >= 0 && (maxpOffset = fontReader.getTableOffsets()[tableIndex][maxpIndex]) >= 0)
			{
				file.seek(maxpOffset + 4);
				numGlyphs = file.readUnsignedShort();
			}
			glyphIds = MapGlyphIds(numGlyphs, codePoints);
			// Only entries that have both a code point and a glyph id below numGlyphs are emitted.
			int count = global::java.lang.Math.min(numGlyphs, glyphIds.Length);
			global::java.lang.StringBuffer output = new global::java.lang.StringBuffer();
			glyphNames = new string[65536];
			output.append(BuildSfnts(new global::java.lang.StringBuilder().append(StripName(fontName)).append("_sfnts").toString()));
			// Each pass defines one Type 42 subfont for up to 256 entries; for example, a count of
			// 600 gives subfonts _00, _01 and _02, and the last one has 88 slots.
			int block = 0;
			while (true)
			{
				if (block >= count)
				{
					break;
				}
				output.append("10 dict begin\n");
				output.append(new global::java.lang.StringBuilder().append("/FontName /").append(StripName(fontName)).toString());
				output.append(new global::java.lang.StringBuilder().append("_").append(ToHexByte((byte)((block >> 8) & 255))).append(" def\n").toString());
				output.append("/FontType 42 def\n");
				output.append("/FontMatrix [1 0 0 1 0 0] def\n");
				output.append(new global::java.lang.StringBuilder().append("/FontBBox [").append(font.GetBboxXMin()).append(" ").append(font.GetBboxYMin()).append(" ").append(font.GetBboxXMax()).append(" ").append(font.GetBboxYMax()).append("] def\n").toString());
				output.append("/PaintType 0 def\n");
				output.append("/sfnts ");
				output.append(StripName(fontName));
				output.append("_sfnts def\n");
				output.append("/Encoding 256 array\n");
				string prefix = ToHexByte((byte)(block >> 8));
				int slot = 0;
				while (true)
				{
					int code;
					if (slot >= 256 || block + slot >= count)
					{
						break;
					}
					if (codePoints == null)
					{
						code = block + slot;
					}
					else
					{
						code = ((global::java.lang.Number)codePoints[block + slot]).intValue();
					}
					output.append(new global::java.lang.StringBuilder().append("dup ").append(slot).append(" /c").append(ToHexByte((byte)slot)).append(" put\n").toString());
					// For example, entry 300 lies in block 256, slot 44, so its code is named "01"
					// + "2C".
					glyphNames[code] = new global::java.lang.StringBuilder().append(prefix).append(ToHexByte((byte)slot)).toString();
					slot++;
				}
				output.append("readonly def\n");
				output.append("/CharStrings 257 dict dup begin\n");
				output.append("/.notdef 0 def\n");
				int charIndex = 0;
				while (true)
				{
					if (charIndex >= 256 || block + charIndex >= count)
					{
						break;
					}
					// Each /cXX character name maps directly to its glyph id, which is how Type 42
					// CharStrings address glyphs.
					output.append(new global::java.lang.StringBuilder().append("/c").append(ToHexByte((byte)charIndex)).append(" ").append(glyphIds[block + charIndex]).append(" def\n").toString());
					charIndex++;
				}
				output.append("end readonly def\n");
				output.append("FontName currentdict end definefont pop\n");
				block += 256;
			}
			output.append("16 dict begin\n");
			output.append(new global::java.lang.StringBuilder().append("/FontName /").append(StripName(fontName)).append(" def\n").toString());
			output.append("/FontType 0 def\n");
			output.append("/FontMatrix [1 0 0 1 0 0] def\n");
			// FMapType 2 splits each two-byte code: the first byte selects an Encoding entry,
			// which names a subfont in FDepVector, and the second byte selects a slot in it.
			output.append("/FMapType 2 def\n");
			output.append("/Encoding [\n");
			int encodingBlock = 0;
			while (true)
			{
				if (encodingBlock >= count)
				{
					break;
				}
				// Encoding lists the block numbers 0, 1, 2 and so on, each an index into
				// FDepVector in the same order.
				output.append(new global::java.lang.StringBuilder().append(encodingBlock >> 8).append("\n").toString());
				encodingBlock += 256;
			}
			output.append("] def\n");
			output.append("/FDepVector [\n");
			int fontBlock = 0;
			while (true)
			{
				if (fontBlock >= count)
				{
					break;
				}
				output.append("/");
				output.append(StripName(fontName));
				output.append(new global::java.lang.StringBuilder().append("_").append(ToHexByte((byte)((fontBlock >> 8) & 255))).append(" findfont\n").toString());
				fontBlock += 256;
			}
			output.append("] def\n");
			output.append("FontName currentdict end definefont pop\n");
			fontResource.Load(output.toString());
			return default(string);
		}

		/// <summary>
		/// Picks the glyphs to keep, compacts their offsets into newGlyphOffsets, lists them in
		/// usedGlyphs, and stores a glyf entry at slot 2 with no data, only a checksum and a padded
		/// length. The glyph bytes are read again from the file when BuildSfnts writes them.
		/// </summary>
		private void BuildGlyfTable()
		{
			if (primaryCharMap == default(CmapTable2) && secondaryCharMap == default(CmapTable2))
			{
				return;
			}
			CmapTable2 charMap = primaryCharMap;
			if (charMap == default(CmapTable2))
			{
				charMap = secondaryCharMap;
			}
			ReadLocaTable();
			int glyfIndex = fontReader.getGlyfIndex()[font.tableIndex];
			int glyfOffset;
			if (glyfIndex == -1 || (glyfOffset = font.GetTableEntry(glyfIndex)) == -1)
			{
				string message = "Table glyph not found";
				throw new global::java.lang.RuntimeException(message);
			}
			// Holds the glyph for each code point that maps to one; all other codes keep -1, and
			// code 0 maps to glyph 0.
			int[] codeToGlyph = new int[65536];
			codeToGlyph[0] = 0;
			int code = 1;
			while (true)
			{
				if (code >= codeToGlyph.Length)
				{
					break;
				}
				codeToGlyph[code] = -1;
				code++;
			}
			int entry = 0;
			while (true)
			{
				int glyph;
				if (entry >= codePoints.Length)
				{
					break;
				}
				glyph = charMap.GetGlyph(((global::java.lang.Number)codePoints[entry]).intValue());
				if (glyph != 65535)
				{
					codeToGlyph[((global::java.lang.Integer)codePoints[entry]).intValue()] = glyph;
				}
				entry++;
			}
			bool[] used = new bool[glyphOffsets.Length];
			int index = 0;
			while (true)
			{
				if (index >= glyphOffsets.Length)
				{
					break;
				}
				used[index] = false;
				index++;
			}
			int mapped = 0;
			while (true)
			{
				if (mapped >= glyphIds.Length)
				{
					break;
				}
				used[glyphIds[mapped]] = true;
				mapped++;
			}
			// Adds the components of kept composite glyphs, so their outlines stay in the subset.
			CollectGlyphs(used);
			newGlyphOffsets = new int[glyphOffsets.Length];
			int clear = 1;
			while (true)
			{
				if (clear >= newGlyphOffsets.Length)
				{
					break;
				}
				newGlyphOffsets[clear] = 0;
				clear++;
			}
			int usedCount = 0;
			int mark = 0;
			while (true)
			{
				if (mark >= used.Length)
				{
					break;
				}
				if (used[mark])
				{
					// -1 marks a kept glyph for the compaction pass below.
					newGlyphOffsets[mark] = -1;
					usedCount++;
				}
				mark++;
			}
			int checksum = 0;
			int paddedLength = 0;
			int newOffset = 0;
			usedGlyphs = new int[usedCount];
			usedGlyphs[0] = 0;
			int usedIndex = 0;
			int glyphIndex = 0;
			while (true)
			{
				if (glyphIndex >= newGlyphOffsets.Length - 1)
				{
					break;
				}
				if (newGlyphOffsets[glyphIndex] == -1)
				{
					newGlyphOffsets[glyphIndex] = newOffset;
					usedGlyphs[usedIndex] = glyphIndex;
					usedIndex++;
					int oldOffset = glyphOffsets[glyphIndex];
					int glyphLength = glyphOffsets[glyphIndex + 1] - oldOffset;
					if (glyphLength > 0)
					{
						// Lengths are padded to 4 bytes for the table length but not for
						// newOffset. For example, kept glyphs of 10 and 8 bytes give a
						// paddedLength of 20 and a newOffset of 18.
						int padding = ((glyphLength & 3) <= 0) ? 0 : 4 - (glyphLength & 3);
						paddedLength += glyphLength + padding;
						byte[] glyphData = ReadBytes((long)glyfOffset + oldOffset, glyphLength);
						// Each glyph starts on a word boundary in the padded table and its tail is
						// zero-filled, so the sum of the per-glyph checksums equals the checksum
						// of the whole padded glyf table.
						checksum += CalcChecksum(glyphData, glyphLength);
						newOffset += glyphLength;
					}
				}
				else
				{
					newGlyphOffsets[glyphIndex] = newOffset;
				}
				glyphIndex++;
			}
			newGlyphOffsets[newGlyphOffsets.Length - 1] = newOffset;
			tables.set(2, new TableEntry(this, "glyf", checksum, 0, null, paddedLength));
		}

		/// <summary>
		/// Rebuilds loca from newGlyphOffsets, padding each glyph length to a multiple of 4 to
		/// match the padded glyf layout, and stores the result at slot 6. BuildGlyfTable must run
		/// first.
		/// </summary>
		private void BuildLocaTable()
		{
			int locaSlot = 6;
			int size = (numGlyphs + 1) * ((!shortLocaFormat) ? 4 : 2);
			byte[] data = new byte[size];
			if (shortLocaFormat)
			{
				data[0] = 0;
				data[1] = 0;
			}
			else
			{
				data[0] = 0;
				data[3] = 0;
				data[2] = 0;
				data[1] = 0;
			}
			int offset = 0;
			int glyph = 1;
			while (true)
			{
				if (glyph > numGlyphs)
				{
					break;
				}
				int glyphLength = newGlyphOffsets[glyph] - newGlyphOffsets[glyph - 1];
				if ((glyphLength & 3) > 0)
				{
					glyphLength += 4 - (glyphLength & 3);
				}
				offset += glyphLength;
				if (shortLocaFormat)
				{
					// Short format stores offset / 2 in big-endian order; for example, an offset
					// of 20 is stored as bytes 0x00 and 0x0A.
					data[2 * glyph] = (byte)(offset >> 9);
					data[2 * glyph + 1] = (byte)(offset >> 1);
				}
				else
				{
					data[4 * glyph] = (byte)(offset >> 24);
					data[4 * glyph + 1] = (byte)(offset >> 16);
					data[4 * glyph + 2] = (byte)(offset >> 8);
					data[4 * glyph + 3] = (byte)offset;
				}
				glyph++;
			}
			tables.set(locaSlot, new TableEntry(this, "loca", CalcChecksum(data, size), 0, data, size));
		}

		/// <summary>
		/// Copies each table in copiedTableNames whole from the source file into the slot with the
		/// same name. A table missing from the font, or with offset -1, leaves its slot null, so it
		/// is left out of the directory.
		/// </summary>
		private void CopyTables()
		{
			int name = 0;
			while (true)
			{
				if (name >= copiedTableNames.Length)
				{
					break;
				}
				int tableIndex = font.tableIndex;
				int tag = 0;
				while (true)
				{
					if (tag >= fontReader.getTableTags()[tableIndex].Length)
					{
						break;
					}
					if (fontReader.getTableTags()[tableIndex][tag].Equals(copiedTableNames[name]))
					{
						break;
					}
					tag++;
				}
				// The search loop stops at the end of the tag list when nothing matches, so this
				// test is false exactly when the tag was not found.
				if (tag <= fontReader.getTableTags()[tableIndex].Length - 1)
				{
					int length = fontReader.getTableLengths()[tableIndex][tag];
					int offset = fontReader.getTableOffsets()[tableIndex][tag];
					if (offset != -1)
					{
						byte[] data = ReadBytes(offset, length);
						int checksum = CalcChecksum(data, length);
						int slot = 0;
						while (true)
						{
							if (slot >= tableNames.Length)
							{
								break;
							}
							if (tableNames[slot].Equals(copiedTableNames[name]))
							{
								break;
							}
							slot++;
						}
						tables.set(slot, new TableEntry(this, copiedTableNames[name], checksum, 0, data, length));
					}
				}
				name++;
			}
		}

		/// <summary>
		/// Writes the sfnt header and one 16-byte big-endian record (tag, checksum, offset, length)
		/// for each non-null slot. Slots follow the ascending tag order of tableNames, as the
		/// directory needs.
		/// </summary>
		private void BuildTableDirectory()
		{
			int present = CountTables();
			tableDirectory = new byte[12 + present * 16];
			// Version 0x00010000 marks TrueType outlines.
			tableDirectory[0] = 0;
			tableDirectory[1] = 1;
			tableDirectory[2] = 0;
			tableDirectory[3] = 0;
			tableDirectory[4] = (byte)((present >> 8) & 255);
			tableDirectory[5] = (byte)((present >> 0) & 255);
			int entrySelector = -1;
			int searchRange = present;
			while (true)
			{
				if (searchRange <= 0)
				{
					break;
				}
				searchRange >>= 1;
				entrySelector++;
			}
			// "+" binds tighter than "<<", so this is 1 << (4 + entrySelector). For 9 tables the
			// loop gives an entrySelector of 3, a searchRange of 128 and a rangeShift of 144 - 128
			// = 16.
			searchRange = 1 << 4 + entrySelector;
			tableDirectory[6] = (byte)((searchRange >> 8) & 255);
			tableDirectory[7] = (byte)((searchRange >> 0) & 255);
			tableDirectory[8] = (byte)((entrySelector >> 8) & 255);
			tableDirectory[9] = (byte)((entrySelector >> 0) & 255);
			int rangeShift = present * 16 - searchRange;
			tableDirectory[10] = (byte)((rangeShift >> 8) & 255);
			tableDirectory[11] = (byte)((rangeShift >> 0) & 255);
			int position = 12;
			int index = 0;
			while (true)
			{
				if (index >= tableCount)
				{
					break;
				}
				TableEntry entry = (TableEntry)tables.get(index);
				if (entry != null)
				{
					tableDirectory[position] = (byte)(TableEntry.GetTag(entry) >> 24);
					tableDirectory[position + 1] = (byte)(TableEntry.GetTag(entry) >> 16);
					tableDirectory[position + 2] = (byte)(TableEntry.GetTag(entry) >> 8);
					tableDirectory[position + 3] = (byte)(TableEntry.GetTag(entry) >> 0);
					tableDirectory[position + 4] = (byte)(TableEntry.GetChecksum(entry) >> 24);
					tableDirectory[position + 5] = (byte)(TableEntry.GetChecksum(entry) >> 16);
					tableDirectory[position + 6] = (byte)(TableEntry.GetChecksum(entry) >> 8);
					tableDirectory[position + 7] = (byte)(TableEntry.GetChecksum(entry) >> 0);
					tableDirectory[position + 8] = (byte)(TableEntry.GetOffset(entry) >> 24);
					tableDirectory[position + 9] = (byte)(TableEntry.GetOffset(entry) >> 16);
					tableDirectory[position + 10] = (byte)(TableEntry.GetOffset(entry) >> 8);
					tableDirectory[position + 11] = (byte)(TableEntry.GetOffset(entry) >> 0);
					tableDirectory[position + 12] = (byte)(TableEntry.GetLength(entry) >> 24);
					tableDirectory[position + 13] = (byte)(TableEntry.GetLength(entry) >> 16);
					tableDirectory[position + 14] = (byte)(TableEntry.GetLength(entry) >> 8);
					tableDirectory[position + 15] = (byte)(TableEntry.GetLength(entry) >> 0);
					position += 16;
				}
				index++;
			}
		}

		private int CountTables()
		{
			int present = 0;
			int index = 0;
			while (index < tableCount)
			{
				if (tables.get(index) != null)
				{
					present++;
				}
				index++;
			}
			return present;
		}

		/// <summary>
		/// Copies the 54-byte head table into slot 3 and zeroes bytes 8 to 11 (checkSumAdjustment)
		/// before the checksum, because that field has to be zero while the checksums are summed.
		/// BuildSfnts fills it in afterwards.
		/// </summary>
		private void BuildHeadTable()
		{
			int headIndex = fontReader.getHeadIndex()[font.tableIndex];
			int headOffset;
			if (headIndex == -1 || (headOffset = font.GetTableEntry(headIndex)) == -1)
			{
				return;
			}
			byte[] data = new byte[54];
			file.seek(headOffset);
			file.read(data);
			data[11] = 0;
			data[10] = 0;
			data[9] = 0;
			data[8] = 0;
			tables.set(3, new TableEntry(this, "head", CalcChecksum(data, 54), 0, data, 54));
		}

		/// <summary>
		/// Resets tables to tableCount null slots and fills them. The order matters: loca needs the
		/// newGlyphOffsets that the glyf step builds, and offsets, the directory and the checksum
		/// adjustment need every table in place.
		/// </summary>
		private string BuildSfnts(string name)
		{
			tables = new global::java.util.ArrayList(tableCount);
			tables.ensureCapacity(tableCount);
			int slot = 0;
			while (true)
			{
				if (slot >= tableCount)
				{
					break;
				}
				tables.add(null);
				slot++;
			}
			BuildHeadTable();
			BuildGlyfTable();
			BuildLocaTable();
			CopyTables();
			// Table data starts after the 12-byte header and 16 bytes for each table that is
			// present.
			int offset = 12 + CountTables() * 16;
			int index = 0;
			while (true)
			{
				if (index >= tableCount)
				{
					break;
				}
				TableEntry entry = (TableEntry)tables.get(index);
				if (entry != null)
				{
					TableEntry.SetOffset(entry, offset);
					int length = TableEntry.GetLength(entry);
					offset += length;
					// Offsets start word-aligned, so offset & 3 equals length & 3 here and each
					// table is padded to 4 bytes; for example, 156 + 54 = 210 is moved to 212.
					if ((offset & 3) > 0)
					{
						offset += 4 - (length & 3);
					}
				}
				index++;
			}
			BuildTableDirectory();
			int checksum = CalcChecksum(tableDirectory, tableDirectory.Length);
			int sumIndex = 0;
			while (true)
			{
				if (sumIndex >= tableCount)
				{
					break;
				}
				TableEntry entry = (TableEntry)tables.get(sumIndex);
				if (entry != null)
				{
					checksum += TableEntry.GetChecksum(entry);
				}
				sumIndex++;
			}
			// The TrueType format fixes this constant minus the sum of the directory and table
			// checksums as the checkSumAdjustment; it is written into head after head's own
			// checksum was taken with those bytes at zero.
			int adjustment = unchecked((int)0xB1B0AFBA) - checksum;
			TableEntry head = (TableEntry)tables.get(3);
			TableEntry.GetData(head)[8] = (byte)((adjustment >> 24) & 255);
			TableEntry.GetData(head)[9] = (byte)((adjustment >> 16) & 255);
			TableEntry.GetData(head)[10] = (byte)((adjustment >> 8) & 255);
			TableEntry.GetData(head)[11] = (byte)((adjustment >> 0) & 255);
			global::java.lang.StringBuffer output = new global::java.lang.StringBuffer();
			output.append(new global::java.lang.StringBuilder().append("/").append(name).append(" [\n").toString());
			output.append(ToHexString(tableDirectory));
			int tableSlot = 0;
			while (true)
			{
				if (tableSlot >= tableCount)
				{
					break;
				}
				TableEntry entry = (TableEntry)tables.get(tableSlot);
				if (entry == null)
				{
				}
				else if (tableSlot == 2)
				{
					int glyfIndex = fontReader.getGlyfIndex()[font.tableIndex];
					if (glyfIndex == -1)
					{
						// If glyf cannot be found, the loop ends here and no later table is
						// written.
						break;
					}
					int glyfOffset;
					if ((glyfOffset = font.GetTableEntry(glyfIndex)) == -1)
					{
						break;
					}
					int used = 0;
					while (true)
					{
						if (used >= usedGlyphs.Length)
						{
							break;
						}
						int glyph = usedGlyphs[used];
						int glyphLength = glyphOffsets[glyph + 1] - glyphOffsets[glyph];
						byte[] glyphData = ReadBytes((long)glyfOffset + glyphOffsets[glyph], glyphLength);
						output.append(ToHexString(glyphData));
						used++;
					}
				}
				else
				{
					output.append(ToHexString(TableEntry.GetData(entry)));
				}
				tableSlot++;
			}
			output.append("] def\n");
			return output.toString();
		}

		/// <summary>
		/// Removes spaces and parentheses so the name works as a PostScript name; for example, "My
		/// Font (X)" becomes "MyFontX".
		/// </summary>
		private string StripName(string name)
		{
			global::java.lang.StringBuffer source = new global::java.lang.StringBuffer(name);
			global::java.lang.StringBuffer result = new global::java.lang.StringBuffer();
			int index = 0;
			while (true)
			{
				if (index >= source.length())
				{
					break;
				}
				if (source.charAt(index) != ' ' && source.charAt(index) != '(' && source.charAt(index) != ')')
				{
					result.append(source.charAt(index));
				}
				index++;
			}
			return result.toString();
		}

		/// <summary>
		/// Both char map fields get the same map, so MapGlyphIds and BuildGlyfTable only take their
		/// identity or early-return path when charMap is null.
		/// </summary>
		public PsFontConverter(global::cytanor.font.truetype.TrueTypeFont2 trueTypeFont, string fileName, string name, CmapTable2 charMap, global::cytanor.font.IFontResource resource)
		{
			font = null;
			fontReader = null;
			file = null;
			codePoints = null;
			glyphIds = null;
			// Slot indices follow this list: glyf is slot 2, head slot 3 and loca slot 6, and
			// BuildGlyfTable, BuildHeadTable and BuildLocaTable use those fixed slots.
			tableNames = new string[] { "cvt ", "fpgm", "glyf", "head", "hhea", "hmtx", "loca", "maxp", "prep" };
			copiedTableNames = new string[] { "cvt ", "fpgm", "hhea", "hmtx", "maxp", "prep" };
			tableCount = 9;
			shortLocaFormat = true;
			numGlyphs = 0;
			newGlyphOffsets = null;
			usedGlyphs = null;
			font = trueTypeFont;
			fontName = name;
			primaryCharMap = charMap;
			secondaryCharMap = charMap;
			fontReader = trueTypeFont.GetFontData();
			fontResource = resource;
			try
			{
				file = new global::java.io.RandomAccessFile(fileName, "r");
				codePoints = resource.GetEntries();
				if (codePoints != null)
				{
					// Conversion runs only when the resource supplies entries; without them the
					// object keeps its defaults.
					ToPostScript();
				}
			}
			catch (global::System.Exception ex)
			{
				// Any failure during conversion is logged and not rethrown, so construction always
				// completes.
				global::System.Exception error = global::ikvm.runtime.Util.mapException(ex);
				global::cytanor.logging.LogManager.getApplicationLogger().error(new global::java.lang.StringBuilder().append("Creating PSFont: ").append(global::java.lang.Throwable.instancehelper_getMessage(error)).toString());
				global::cytanor.logging.LogManager.getApplicationLogger().debug(error);
			}
			finally
			{
				try
				{
					// Errors from close are ignored so they do not replace the conversion result.
					file.close();
				}
				catch (global::System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Holds one sfnt table: its four-character tag packed into an int, its checksum, its
		/// offset in the new font, its length and its bytes. The data is null for glyf, whose bytes
		/// are written glyph by glyph.
		/// </summary>
		internal class TableEntry : global::java.lang.Object
		{
			private int tag;

			private int checksum;

			private int offset;

			private int length;

			private byte[] data;

			internal global::cytanor.font.truetype.PsFontConverter owner;

			internal static int GetLength(TableEntry entry)
			{
				return entry.length;
			}

			/// <summary>
			/// Returns the value it stores, so a caller can assign and use it in one expression.
			/// </summary>
			internal static int SetOffset(TableEntry entry, int value)
			{
				entry.offset = value;
				return value;
			}

			internal static int GetChecksum(TableEntry entry)
			{
				return entry.checksum;
			}

			internal static byte[] GetData(TableEntry entry)
			{
				return entry.data;
			}

			internal static int GetTag(TableEntry entry)
			{
				return entry.tag;
			}

			internal static int GetOffset(TableEntry entry)
			{
				return entry.offset;
			}

			internal TableEntry(global::cytanor.font.truetype.PsFontConverter converter, string tagName, int tableChecksum, int tableOffset, byte[] tableData, int tableLength)
			{
				owner = converter;
				char[] chars = global::java.lang.String.instancehelper_toCharArray(tagName);
				// Packs the first four characters big-endian; "head" becomes 0x68656164. The tag
				// name must have at least four characters.
				tag = ((chars[0] & 255) << 24) | ((chars[1] & 255) << 16) | ((chars[2] & 255) << 8) | ((chars[3] & 255) << 0);
				checksum = tableChecksum;
				offset = tableOffset;
				data = tableData;
				length = tableLength;
			}
		}
	}
}
