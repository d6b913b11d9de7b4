/*
 * Loads one face of a TrueType file or collection: it reads the head, hhea, OS/2, maxp, post and
 * hmtx tables, picks a cmap subtable and builds a code-to-glyph map from it. Table offsets and
 * cmap choices come from a TrueTypeFontReader indexed by faceIndex. The constructor calls Load,
 * which opens the file, reads metrics, then advances, then the cmap, and closes the file whatever
 * happens. The order matters because later steps use earlier fields. After construction the face
 * only answers queries, such as mapping characters, widths scaled to a 1000-unit em, and raw
 * metrics in font units. HasSymbolCmap is a static check that works on a file the caller has
 * already opened.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.logging;

namespace cytanor.font.truetype
{
	[SourceFile("SourceFile")]
	public class TrueTypeFace : java.lang.Object
	{
		private int glyphCount;

		/// <summary>
		/// Advance widths from hmtx scaled to 1000 units per em, one per long metric entry; glyphs
		/// past the end share the last value.
		/// </summary>
		private int[] advances;

		/// <summary>
		/// Stays null when ReadCmap finds no platform/encoding/format combination it handles.
		/// </summary>
		private CmapTable2 charMap;

		private TrueTypeFontReader reader;

		private java.io.RandomAccessFile file;

		private int faceIndex;

		/// <summary>
		/// Bit 1 is bold and bit 2 is italic, taken from OS/2 fsSelection.
		/// </summary>
		private int styleFlags;

		private string faceName;

		/// <summary>
		/// Flag word rebuilt at the end of ReadCmap from the pitch, cmap kind and macStyle.
		/// </summary>
		private int fontFlags;

		private int headFlags;

		private int unitsPerEm;

		private int xMin;

		private int yMin;

		private int xMax;

		private int yMax;

		private int macStyle;

		private int ascender;

		private int descender;

		private int lineGap;

		private int caretSlopeRise;

		private int caretSlopeRun;

		private int numberOfHMetrics;

		private int typoAscender;

		private int typoDescender;

		private int typoLineGap;

		private int xHeight;

		private int os2Version;

		private int winAscent;

		private int winDescent;

		private int codePageRange1;

		private int codePageRange2;

		/// <summary>
		/// Set by the constructor after Load; when true, MapCharacter moves low codes into the
		/// 0xF000 range.
		/// </summary>
		private bool symbolFont;

		private double italicAngle;

		private bool fixedPitch;

		[LineNumberTable(new byte[] { 158, 214, 130, 113, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual char MapCharacter(int i)
		{
			// Symbol cmaps place single-byte codes at 0xF000 + code, so for example code 0x41 is
			// looked up as 0xF041; codes of 256 and above pass unchanged.
			if (symbolFont && i < 256)
			{
				i |= 61440;
			}
			return charMap.GetGlyph(i);
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 98, 144, 109, 109, 119, 110,
			120
		})]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadPostTable(int offset)
		{
			// Skipping 4 bytes passes the post version and lands on italicAngle, a 16.16 fixed
			// number.
			file.seek(offset + 4);
			int mantissa = file.readShort();
			int fraction = file.readUnsignedShort();
			// The signed high half plus the unsigned low half over 65536 gives the angle; for
			// example mantissa -13 and fraction 32768 give -12.5.
			italicAngle = mantissa + fraction / 65536.0;
			// Skips underlinePosition and underlineThickness to reach isFixedPitch, where any
			// nonzero value means fixed pitch.
			file.skipBytes(4);
			fixedPitch = ((file.readInt() == 0) ? 0 : 1) != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 66, 110, 114, 143, 141, 104,
			106, 106, 106, 159, 37, 99, 131, 100,
			143, 100, 175, 142, 114, 114, 146, 114,
			146, 106, 114, 178, 106, 110, 180, 189
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadOs2Table(int offset)
		{
			file.seek(offset);
			os2Version = file.readUnsignedShort();
			// Skips the 60 bytes between the version and fsSelection, which sits at offset 62.
			file.skipBytes(60);
			int selection = file.readUnsignedShort();
			// fsSelection bit 0 is italic, bit 5 is bold and bit 6 is regular.
			int italic = ((selection & 1) == 1) ? 1 : 0;
			int bold = ((selection >> 5 & 1) == 1) ? 1 : 0;
			int regular = ((selection >> 6 & 1) == 1) ? 1 : 0;
			if (regular != 0)
			{
				// A face flagged regular and also bold or italic is contradictory, so both style
				// bits are dropped and styleFlags gets neither.
				if (italic != 0 || bold != 0)
				{
					LogManager.getApplicationLogger().warn("font " + faceName + " has false selection parameter " +
					                                       selection + " The style can be errorful");
					bold = 0;
					italic = 0;
				}
			}
			if (bold != 0)
			{
				// Bits are OR-ed into styleFlags and never cleared here.
				styleFlags |= 1;
			}
			if (italic != 0)
			{
				styleFlags |= 2;
			}
			// Skips the first and last character index fields to reach the typographic metrics.
			file.skipBytes(4);
			typoAscender = file.readShort();
			typoDescender = file.readShort();
			typoLineGap = file.readShort();
			winAscent = file.readShort();
			winDescent = file.readShort();
			// Version 0 tables end before the code page ranges, so codePageRange1, codePageRange2
			// and xHeight stay 0.
			if (!(os2Version <= 0))
			{
				codePageRange1 = file.readInt();
				codePageRange2 = file.readInt();
				if (os2Version > 1)
				{
					xHeight = file.readShort();
				}
				else
				{
					// Version 1 has no sxHeight field, so it is estimated as 70% of the em,
					// truncated; for example unitsPerEm 2048 gives 1433. This needs unitsPerEm,
					// which means the head table must already be read.
					xHeight = ByteCodeHelper.d2i(0.7 * unitsPerEm);
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 82, 66, 112, 114, 114, 114, 110, 114, 114, 111, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadHheaTable(int offset)
		{
			// Skipping 4 bytes passes the hhea version.
			file.seek(offset + 4);
			ascender = file.readShort();
			descender = file.readShort();
			lineGap = file.readShort();
			// Skips advanceWidthMax, minLeftSideBearing, minRightSideBearing and xMaxExtent.
			file.skipBytes(8);
			caretSlopeRise = file.readShort();
			caretSlopeRun = file.readShort();
			// Skips caretOffset, four reserved words and metricDataFormat to reach
			// numberOfHMetrics.
			file.skipBytes(12);
			numberOfHMetrics = file.readUnsignedShort();
		}

		[LineNumberTable(new byte[] { 159, 78, 98, 113, 114, 114, 111, 114, 114, 114, 114, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadHeadTable(int offset)
		{
			// Offset 16 passes version, fontRevision, checkSumAdjustment and magicNumber to reach
			// flags.
			file.seek(offset + 16);
			headFlags = file.readUnsignedShort();
			unitsPerEm = file.readUnsignedShort();
			// Skips the created and modified timestamps, 8 bytes each.
			file.skipBytes(16);
			xMin = file.readShort();
			yMin = file.readShort();
			xMax = file.readShort();
			yMax = file.readShort();
			macStyle = file.readUnsignedShort();
		}

		[LineNumberTable(new byte[] { 158, 217, 130, 107, 140 })]
		internal virtual int GetAdvanceWidth(int i)
		{
			// Indices past the end take the last advance. For example, with 3 entries glyph 10
			// reads advances[2].
			if (i >= advances.Length)
			{
				i = advances.Length - 1;
			}
			return advances[i];
		}

		[LineNumberTable(new byte[] { 158, 224, 98, 120, 159, 38, 118 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetTableOffset(int i, string str)
		{
			// A stored offset of -1 marks a table missing from this face, and that is raised as a
			// RuntimeException naming the table.
			if (reader.getTableOffsets()[faceIndex][i] == -1)
			{
				string text = "TTF " + faceIndex + ": table " + str + " not found";
				throw new java.lang.RuntimeException(text);
			}
			return reader.getTableOffsets()[faceIndex][i];
		}

		[LineNumberTable(new byte[]
		{
			159, 31, 98, 108, 105, 109, 227, 61,
			231, 71, 103, 108, 108, 111, 227, 61,
			231, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsSymbolMapping(CmapTable2 table)
		{
			// Any real glyph for a printable single-byte code (33..254) means an ordinary mapping.
			// Glyph 0 and 65535 count as unmapped.
			for (int i = 33; i < 255; i++)
			{
				int glyph = table.GetGlyph(i);
				if (glyph > 0 && glyph != 65535)
				{
					return false;
				}
			}
			int symbolBase = 61440;
			// With no low-range glyphs, the mapping counts as symbolic only if some code in
			// 0xF021..0xF0FE has a glyph. If both ranges are empty, the result is false.
			for (int i = 33; i < 255; i++)
			{
				int glyph = table.GetGlyph(symbolBase + i);
				if (glyph > 0 && glyph != 65535)
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[] { 158, 220, 98, 110, 159, 33, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int GetTableOffset(TrueTypeFontReader fontReader, int face, int table, string str)
		{
			// Same missing-table check as the instance overload, but for any reader and face, so
			// static callers can use it.
			if (fontReader.getTableOffsets()[face][table] == -1)
			{
				string text = "TTF " + face + ": table " + str + " not found";
				throw new java.lang.RuntimeException(text);
			}
			return fontReader.getTableOffsets()[face][table];
		}

		[LineNumberTable(new byte[]
		{
			159, 24, 66, 103, 136, 105, 104, 101,
			103, 159, 28, 105, 137, 137, 110, 159,
			37, 109, 109, 223, 29, 105, 105, 105,
			105, 105, 44, 169, 137, 105, 44, 169,
			105, 44, 169, 105, 44, 169, 108, 138,
			107, 44, 169, 140, 159, 1, 104, 179,
			120, 102, 182, 164, 106, 235, 49, 12,
			236, 85
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private static CmapTable2 ReadSymbolFormat4(java.io.RandomAccessFile raf, string str)
		{
			// Expects raf to sit just after the format field. The name in str is used only in log
			// messages.
			CmapTable2 table = new CmapTable2();
			int length = raf.readUnsignedShort();
			raf.skipBytes(2);
			int segCountX2 = raf.readUnsignedShort();
			int segCount = segCountX2 / 2;
			if (segCount * 2 != segCountX2)
			{
				LogManager.getApplicationLogger().error(str + ": symbolic ttf check: seg countx2=" +
				                                        segCountX2 + " segCount=" + segCount);
			}
			int searchRange = raf.readUnsignedShort();
			int entrySelector = raf.readUnsignedShort();
			raf.skipBytes(2);
			// In C# shift binds looser than +, so this compares with 2^(entrySelector+1). For
			// example, entrySelector 3 expects searchRange 16. A mismatch is only logged.
			if (searchRange != 1 << entrySelector + 1)
			{
				LogManager.getApplicationLogger().error(str + ": symbolic ttf check: search range=" +
				                                        searchRange + "<> 1<<( entrySelector+1)=" + (1 << entrySelector + 1));
			}
			if (segCountX2 < searchRange || segCountX2 >= searchRange * 2)
			{
				if (LogManager.getApplicationLogger().isWarning())
				{
					LogManager.getApplicationLogger()
						.warn(str + ": symbolic ttf check: seg count x2= " + segCountX2 + " is not in the search range:" +
						      searchRange);
				}
			}
			int[] endCodes = new int[segCount];
			int[] startCodes = new int[segCount];
			int[] idDeltas = new int[segCount];
			int[] idRangeOffsets = new int[segCount];
			for (int i = 0; i < segCount; i++)
			{
				endCodes[i] = raf.readUnsignedShort();
			}
			// Skips reservedPad, which lies between the endCode and startCode arrays.
			raf.skipBytes(2);
			for (int i = 0; i < segCount; i++)
			{
				startCodes[i] = raf.readUnsignedShort();
			}
			for (int i = 0; i < segCount; i++)
			{
				idDeltas[i] = raf.readUnsignedShort();
			}
			for (int i = 0; i < segCount; i++)
			{
				idRangeOffsets[i] = raf.readUnsignedShort();
			}
			// The glyphIdArray fills what remains after a 16-byte header and four arrays of
			// segCount words. For example, length 100 and segCount 5 give 50-8-20 = 22 ids. A
			// negative count becomes 0.
			int glyphIdCount = Math.Max(0, length / 2 - 8 - segCount * 4);
			int[] glyphIds = new int[glyphIdCount];
			for (int i = 0; i < glyphIds.Length; i++)
			{
				glyphIds[i] = raf.readUnsignedShort();
			}
			for (int seg = 0; seg < segCount; seg++)
			{
				int code;
				// Code 65535 is never stored, which also stops the final 0xFFFF segment.
				for (code = startCodes[seg]; code <= endCodes[seg] && code != 65535; code++)
				{
					int glyph;
					if (idRangeOffsets[seg] == 0)
					{
						// idDelta is read unsigned, but the 16-bit mask makes the sum wrap as if
						// it were signed. For example, code 65 and delta 65507 give 36.
						glyph = code + idDeltas[seg] & 65535;
					}
					else
					{
						// idRangeOffset is a byte offset from this segment's own idRangeOffset
						// slot. Halving it and adding seg - segCount turns it into an index into
						// glyphIds. For example, segCount 4, seg 1 and offset 8 give 1 + (code -
						// start). Indices out of range map to glyph 0.
						int index = seg + idRangeOffsets[seg] / 2 - segCount + code - startCodes[seg];
						glyph = ((index >= 0 && index < glyphIds.Length) ? glyphIds[index] + idDeltas[seg] & 65535 : 0);
					}
					if (code < 65536)
					{
						table.SetGlyph(code, glyph);
					}
				}
			}
			return table;
		}

		[LineNumberTable(new byte[]
		{
			158, 234, 130, 136, 105, 104, 104, 136,
			108, 115, 115, 115, 107, 49, 233, 60,
			236, 73
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		internal static CmapTable2 ReadFormat12(java.io.RandomAccessFile raf)
		{
			// Called right after the format word has been read, so the reserved half of the 32-bit
			// format header comes next.
			CmapTable2 table = new CmapTable2(true);
			raf.skipBytes(2);
			// The subtable length and language are read and discarded.
			raf.readInt();
			raf.readInt();
			int groupCount = raf.readInt();
			for (int i = 0; i < groupCount; i++)
			{
				int startCode = java.lang.Integer.valueOf(raf.readInt()).intValue();
				int endCode = java.lang.Integer.valueOf(raf.readInt()).intValue();
				int startGlyph = java.lang.Integer.valueOf(raf.readInt()).intValue();
				// Groups that start below 0 or end past 0x10FFFF, the largest Unicode code point,
				// are skipped whole.
				if (startCode < 0 || endCode > 1114111)
				{
					continue;
				}
				for (int j = startCode; j <= endCode; j++)
				{
					// Glyphs in a group run on from startGlyph. For example, codes 0x4E00..0x4E02
					// with startGlyph 300 map to 300, 301 and 302.
					table.SetGlyph(j, startGlyph + j - startCode);
				}
			}
			return table;
		}

		[LineNumberTable(new byte[]
		{
			159, 70, 162, 127, 0, 110, 115, 106,
			142, 99, 159, 2, 159, 7, 110, 102,
			146, 144, 131, 99, 110, 102, 175, 144,
			131, 110, 103, 210, 134, 145, 99, 110,
			155, 109, 131, 109, 131, 237, 69, 134,
			145, 99, 110, 155, 109, 131, 109, 131,
			237, 72, 104, 105, 143, 118, 107, 144,
			107, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadCmap()
		{
			int cmapOffset = GetTableOffset(reader.getCmapIndex()[faceIndex], "cmap");
			file.seek(cmapOffset);
			// The reader picks the encoding record for this face. Its Start() and Length() values
			// drive the cases below, in the same way as the platform,encoding pairs named in the
			// log messages.
			TableRecord encodingRecord = reader.getCmapMapping(faceIndex);
			int subtableOffset = cmapOffset + encodingRecord.getOffset();
			file.seek(subtableOffset);
			int symbolic = 0;
			switch (encodingRecord.Start())
			{
				case 3:
					switch (encodingRecord.Length())
					{
						// The 3,0 case marks the face symbolic even when no format 4 subtable is
						// found, so charMap may stay null while the flags still say symbolic.
						case 0:
							{
								symbolic = 1;
								int format = file.readUnsignedShort();
								if (format == 4)
								{
									charMap = ReadFormat4();
								}
								else
								{
									LogManager.getApplicationLogger()
										.info("font encoding 3,0: cmap format 4 not found");
								}
								break;
							}
						case 1:
							{
								int format = file.readUnsignedShort();
								if (format == 4)
								{
									charMap = ReadFormat4();
								}
								else
								{
									LogManager.getApplicationLogger()
										.info("font encoding 3,1: cmap format 4 not found");
								}
								break;
							}
						// The 3,10 case accepts only format 12, and any other format leaves
						// charMap null with no log entry.
						case 10:
							{
								int format = file.readUnsignedShort();
								if (format == 12)
								{
									charMap = ReadFormat12(file);
								}
								break;
							}
					}
					break;
				case 1:
					if (encodingRecord.Length() == 0)
					{
						symbolic = 1;
						switch (file.readUnsignedShort())
						{
							case 0:
								charMap = ReadFormat0();
								break;
							case 4:
								charMap = ReadFormat4();
								break;
							case 6:
								charMap = ReadFormat6();
								break;
						}
					}
					break;
				case 0:
					if (encodingRecord.Length() == 3)
					{
						symbolic = 1;
						switch (file.readUnsignedShort())
						{
							case 0:
								charMap = ReadFormat0();
								break;
							case 4:
								charMap = ReadFormat4();
								break;
							case 6:
								charMap = ReadFormat6();
								break;
						}
					}
					break;
			}
			// This must run after ReadMetrics, because it uses fixedPitch from post and macStyle
			// from head.
			fontFlags = 0;
			if (fixedPitch)
			{
				fontFlags |= 1;
			}
			// Symbolic cmaps add 4 and all others add 32, so exactly one of the two bits is always
			// set.
			fontFlags |= ((symbolic == 0) ? 32 : 4);
			// head macStyle bit 1 (italic) adds 64 and bit 0 (bold) adds 262144.
			if ((macStyle & 2) != 0)
			{
				fontFlags |= 64;
			}
			if ((macStyle & 1) != 0)
			{
				fontFlags |= 262144;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private CmapTable2 ReadFormat0()
		{
			CmapTable2 table = new CmapTable2();
			// Skips the length and language fields. A 256-byte array of glyph ids follows, one per
			// code.
			file.skipBytes(4);
			try
			{
				for (int code = 0; code < 256; code++)
				{
					int glyph = file.readUnsignedByte();
					table.SetGlyph(code, glyph);
				}
			}
			catch (java.lang.RuntimeException)
			{
			}
			return table;
		}

		[LineNumberTable(new byte[]
		{
			159, 1, 130, 103, 141, 110, 109, 101,
			103, 159, 33, 110, 142, 142, 110, 159,
			42, 109, 109, 223, 34, 105, 105, 105,
			105, 105, 49, 169, 142, 105, 49, 169,
			105, 49, 169, 105, 49, 169, 108, 138,
			107, 49, 201, 140, 159, 1, 104, 179,
			120, 102, 182, 164, 106, 235, 49, 12,
			236, 85
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private CmapTable2 ReadFormat4()
		{
			// Same decoding as ReadSymbolFormat4, but it reads the face's own file and logs with
			// faceName. The format word has already been consumed.
			CmapTable2 table = new CmapTable2();
			int length = file.readUnsignedShort();
			file.skipBytes(2);
			int segCountX2 = file.readUnsignedShort();
			int segCount = segCountX2 / 2;
			if (segCount * 2 != segCountX2)
			{
				LogManager.getApplicationLogger().error(faceName + ": seg countx2=" + segCountX2 +
				                                        "  doesn't coincide with 2*" + segCount);
			}
			int searchRange = file.readUnsignedShort();
			int entrySelector = file.readUnsignedShort();
			file.skipBytes(2);
			if (searchRange != 1 << entrySelector + 1)
			{
				LogManager.getApplicationLogger().error(faceName + ": search range=" + searchRange +
				                                        " != 1<<( entrySelector+1)=" + (1 << entrySelector + 1));
			}
			if (segCountX2 < searchRange || segCountX2 >= searchRange * 2)
			{
				if (LogManager.getApplicationLogger().isWarning())
				{
					LogManager.getApplicationLogger()
						.warn(faceName + ": seg count x2= " + segCountX2 + "  search range=" +
						      searchRange);
				}
			}
			int[] endCodes = new int[segCount];
			int[] startCodes = new int[segCount];
			int[] idDeltas = new int[segCount];
			int[] idRangeOffsets = new int[segCount];
			for (int i = 0; i < segCount; i++)
			{
				endCodes[i] = file.readUnsignedShort();
			}
			file.skipBytes(2);
			for (int i = 0; i < segCount; i++)
			{
				startCodes[i] = file.readUnsignedShort();
			}
			for (int i = 0; i < segCount; i++)
			{
				idDeltas[i] = file.readUnsignedShort();
			}
			for (int i = 0; i < segCount; i++)
			{
				idRangeOffsets[i] = file.readUnsignedShort();
			}
			// The array holds 16 header bytes plus four segCount-word arrays, and whatever is left
			// is glyphIdArray; a negative count is clamped to 0.
			int glyphIdCount = Math.Max(0, length / 2 - 8 - segCount * 4);
			int[] glyphIds = new int[glyphIdCount];
			for (int i = 0; i < glyphIds.Length; i++)
			{
				glyphIds[i] = file.readUnsignedShort();
			}
			for (int seg = 0; seg < segCount; seg++)
			{
				int code;
				for (code = startCodes[seg]; code <= endCodes[seg] && code != 65535; code++)
				{
					int glyph;
					if (idRangeOffsets[seg] == 0)
					{
						glyph = code + idDeltas[seg] & 65535;
					}
					else
					{
						// Converts the byte offset, which is relative to this segment's
						// idRangeOffset slot, into a glyphIds index; indices out of range give
						// glyph 0.
						int index = seg + idRangeOffsets[seg] / 2 - segCount + code - startCodes[seg];
						glyph = ((index >= 0 && index < glyphIds.Length) ? glyphIds[index] + idDeltas[seg] & 65535 : 0);
					}
					if (code < 65536)
					{
						table.SetGlyph(code, glyph);
					}
				}
			}
			return table;
		}

		[LineNumberTable(new byte[] { 158, 238, 66, 103, 110, 109, 109, 103, 110, 12, 199 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private CmapTable2 ReadFormat6()
		{
			CmapTable2 table = new CmapTable2();
			// Skips length and language. The entries map firstCode, firstCode+1 and so on; for
			// example firstCode 32 with 3 entries covers 32..34.
			file.skipBytes(4);
			int firstCode = file.readUnsignedShort();
			int entryCount = file.readUnsignedShort();
			for (int i = 0; i < entryCount; i++)
			{
				int glyph = file.readUnsignedShort();
				table.SetGlyph(i + firstCode, glyph);
			}
			return table;
		}

		[LineNumberTable(new byte[] { 158, 228, 130, 137, 126, 100, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseFile()
		{
			if (file != null)
			{
				try
				{
					// Errors from close are ignored. Setting file to null makes later calls do
					// nothing.
					file.close();
				}
				catch (Exception)
				{
				}
				file = null;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 162, 105, 112, 194, 127, 2,
			103, 103, 244, 69, 103, 39, 103, 229,
			59, 98, 108, 146, 103, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Load()
		{
			// With no reader, every field keeps its default value and charMap stays null.
			if (reader == null)
			{
				LogManager.getApplicationLogger().info("font collection null");
				return;
			}
			try
			{
				file = new java.io.RandomAccessFile(reader.getFontPath(), "r");
				// The order is fixed. ReadAdvances needs numberOfHMetrics and unitsPerEm from
				// ReadMetrics, and ReadCmap's flags need fixedPitch and macStyle.
				ReadMetrics();
				ReadAdvances();
				ReadCmap();
			}
			catch (Exception ex)
			{
				LogManager.getApplicationLogger().error(ex);
				// Every failure is logged and then rethrown wrapped, so construction fails. The
				// finally block still closes the file, so the file is only open while Load runs.
				throw new java.lang.RuntimeException("cannot open file", ex);
			}
			finally
			{
				CloseFile();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 98, 127, 0, 136, 127, 0,
			136, 127, 0, 136, 127, 0, 112, 178,
			127, 1, 221, 227, 61, 99, 114, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadMetrics()
		{
			// head is read before OS/2 because ReadOs2Table's xHeight estimate uses unitsPerEm.
			int headOffset = GetTableOffset(reader.getHeadIndex()[faceIndex], "head");
			ReadHeadTable(headOffset);
			int hheaOffset = GetTableOffset(reader.getHheaIndex()[faceIndex], "hhea");
			ReadHheaTable(hheaOffset);
			int os2Offset = GetTableOffset(reader.getOs2Index()[faceIndex], "OS/2");
			ReadOs2Table(os2Offset);
			int maxpOffset = GetTableOffset(reader.getMaxpIndex()[faceIndex], "maxp");
			// numGlyphs follows maxp's 4-byte version.
			file.seek(maxpOffset + 4);
			glyphCount = file.readUnsignedShort();
			// post is optional. If it is missing or fails to read, a warning is logged and
			// italicAngle stays 0 and fixedPitch stays false.
			try
			{
				int postOffset = GetTableOffset(reader.getPostIndex()[faceIndex], "post");
				ReadPostTable(postOffset);
			}
			catch (Exception ex)
			{
				LogManager.getApplicationLogger().warn(java.lang.Throwable.instancehelper_getMessage(ex));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 74, 130, 127, 0, 110, 146, 106,
			108, 127, 12, 14, 199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		private void ReadAdvances()
		{
			int hmtxOffset = GetTableOffset(reader.getHmtxIndex()[faceIndex], "hmtx");
			file.seek(hmtxOffset);
			advances = new int[numberOfHMetrics];
			int rounding = unitsPerEm / 2;
			for (int i = 0; i < numberOfHMetrics; i++)
			{
				// Each width is scaled to 1000 units per em and rounded to nearest by adding half
				// the em first. For example, width 1229 at 2048 units gives (1229000+1024)/2048 =
				// 600. The 2-byte skip passes the left side bearing.
				advances[i] = (file.readUnsignedShort() * 1000 + rounding) / unitsPerEm;
				file.skipBytes(2);
			}
		}

		[LineNumberTable(new byte[] { 159, 123, 98, 105, 104, 104, 104, 135, 147 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TrueTypeFace(TrueTypeFontReader reader, int faceIndex, string faceName)
		{
			this.reader = reader;
			this.faceIndex = faceIndex;
			this.faceName = faceName;
			Load();
			// This is set only after Load, so the cmap reading in Load never depends on it.
			symbolFont = reader.getFace(faceIndex).IsEmbedded();
		}

		[LineNumberTable(92)]
		internal virtual int GetGlyphCount()
		{
			return glyphCount;
		}

		[LineNumberTable(100)]
		internal virtual int[] GetAdvances()
		{
			return advances;
		}

		[LineNumberTable(108)]
		internal virtual CmapTable2 GetCharMap()
		{
			return charMap;
		}

		[LineNumberTable(116)]
		internal virtual int GetStyleFlags()
		{
			return styleFlags;
		}

		[LineNumberTable(new byte[]
		{
			159, 45, 98, 99, 118, 137, 131, 104,
			100, 159, 6, 104, 105, 223, 6, 100,
			100, 108, 105, 105, 105, 141, 148, 101,
			131, 229, 53, 236, 81, 142, 102, 103,
			106, 105, 102, 115, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "java.io.IOException" })]
		internal static bool HasSymbolCmap(TrueTypeFontReader fontReader, int i, java.io.RandomAccessFile raf)
		{
			int isSymbol = 0;
			// Works on a file the caller opened and positioned, and leaves that file open.
			int cmapOffset = GetTableOffset(fontReader, i, fontReader.getCmapIndex()[i], "cmap");
			raf.seek(cmapOffset);
			int version = raf.readUnsignedShort();
			if (version != 0)
			{
				LogManager.getApplicationLogger().info("cmap version " + version);
			}
			int tableCount = raf.readUnsignedShort();
			// An unusual version or table count is only logged, and scanning goes on.
			if (tableCount < 0 || tableCount > 5)
			{
				LogManager.getApplicationLogger().info("tables_number=" + tableCount);
			}
			int symbolOffset = 0;
			int unicodeOffset = 0;
			// Only the offsets of the 3,0 and 3,1 records are kept. If a pair repeats, the later
			// record wins, and an offset of 0 counts as absent.
			for (int j = 0; j < tableCount; j++)
			{
				int platformId = raf.readUnsignedShort();
				int encodingId = raf.readUnsignedShort();
				int offset = raf.readInt();
				switch (platformId)
				{
					case 3:
						switch (encodingId)
						{
							case 0:
								symbolOffset = offset;
								break;
							case 1:
								unicodeOffset = offset;
								break;
						}
						break;
				}
			}
			// The 3,0 subtable is preferred to 3,1. Only format 4 is examined, so any other format
			// gives false.
			int subtableOffset = ((symbolOffset > 0) ? symbolOffset : unicodeOffset);
			if (subtableOffset > 0)
			{
				int position = cmapOffset + subtableOffset;
				raf.seek(position);
				int format = raf.readUnsignedShort();
				switch (format)
				{
					case 4:
						{
							CmapTable2 table = ReadSymbolFormat4(raf, fontReader.getEmbeddableNames()[i][0]);
							isSymbol = (IsSymbolMapping(table) ? 1 : 0);
							break;
						}
				}
			}
			return isSymbol != 0;
		}

		[LineNumberTable(new byte[] { 158, 211, 130, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetCharWidth(int i)
		{
			// Width is in 1000-unit em space and comes through the same symbol remapping as glyph
			// lookup.
			int glyph = MapCharacter(i);
			return GetAdvanceWidth(glyph);
		}

		[LineNumberTable(759)]
		internal virtual string GetFaceName()
		{
			return faceName;
		}

		[LineNumberTable(767)]
		internal virtual int GetFontFlags()
		{
			return fontFlags;
		}

		[LineNumberTable(775)]
		internal virtual int GetUnitsPerEm()
		{
			// The metric getters from here on return raw font units, not the 1000-unit scale used
			// for advances.
			return unitsPerEm;
		}

		[LineNumberTable(783)]
		internal virtual int GetWinAscent()
		{
			return winAscent;
		}

		[LineNumberTable(791)]
		internal virtual int GetWinDescent()
		{
			return winDescent;
		}

		[LineNumberTable(799)]
		internal virtual int GetLineGap()
		{
			return lineGap;
		}

		[LineNumberTable(807)]
		internal virtual int GetTypoAscender()
		{
			return typoAscender;
		}

		[LineNumberTable(815)]
		internal virtual int GetXHeight()
		{
			// This is 0 for OS/2 version 0 and estimated from unitsPerEm for version 1.
			return xHeight;
		}

		[LineNumberTable(823)]
		internal virtual int GetTypoDescender()
		{
			return typoDescender;
		}

		[LineNumberTable(831)]
		internal virtual int GetTypoLineGap()
		{
			return typoLineGap;
		}

		[LineNumberTable(839)]
		internal virtual int GetAscender()
		{
			return ascender;
		}

		[LineNumberTable(847)]
		internal virtual int GetDescender()
		{
			return descender;
		}

		[LineNumberTable(855)]
		internal virtual int GetXMin()
		{
			return xMin;
		}

		[LineNumberTable(863)]
		internal virtual int GetYMin()
		{
			return yMin;
		}

		[LineNumberTable(871)]
		internal virtual int GetXMax()
		{
			return xMax;
		}

		[LineNumberTable(879)]
		internal virtual int GetYMax()
		{
			return yMax;
		}

		[LineNumberTable(new byte[] { 158, 158, 161, 67, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool canDisplay(char ch)
		{
			int code = ch;
			// Unlike MapCharacter, this looks up the character as given, with no 0xF000 symbol
			// remapping. Glyph 0 or 65535 counts as not displayable.
			int glyph = charMap.GetBmpGlyph((char)code);
			return ((glyph > 0 && glyph != 65535) ? 1 : 0) != 0;
		}

		[LineNumberTable(972)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetFileName()
		{
			return reader.getFamilyClass(faceIndex);
		}

		[LineNumberTable(1111)]
		public virtual double GetItalicAngle()
		{
			// Degrees taken from the post table; 0 when post is absent.
			return italicAngle;
		}
	}
}
