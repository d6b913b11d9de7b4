/*
 * Builds a spreadsheet workbook as one byte stream: it keeps the shared tables (fonts, number
 * formats, extended formats, strings, palette and sheet names), writes the workbook-level records,
 * and then appends each page's data produced by the renderer. The constructor seeds the default
 * fonts, palette entries, style records and general format, but only for version 8. While
 * rendering, callers route rows through EnsureSheet or EnsureSheetForRow, which close the current
 * SheetWriter and open a new, uniquely named one when the rows do not fit. They also look up font,
 * color and format indexes, which are deduplicated into the shared lists. BuildWorkbook writes the
 * globals first, because WriteBoundSheet records, for each sheet, the stream position that must
 * later receive that sheet's start offset. It then writes each page and patches those positions,
 * along with the page-relative offsets listed in sheetPageTables.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.list;
using cytanor.shared.utils;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class XlsWorkbookWriter : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Renderer that supplies labels, row-height bits, page data, column widths and the row
		// index. It is set once in the constructor and read by most builders here.
		internal CrossTabRenderer context;

		// Declared body length written into every BOF record. It stays 8 unless the constructor
		// accepts version 8, which raises it to 16 to match the 16 body bytes that WriteBofRecord
		// emits.
		private int bofLength;

		private int bofVersion;

		// Set after the first full BuildWorkbook pass, so later calls skip writing workbook
		// content.
		private bool built;

		private ArrayList sheetWriters;

		// Stream positions of the 4-byte offset slots written by WriteBoundSheet, in sheet-name
		// order; entry i is patched with the start of page i+1.
		private ArrayList sheetOffsets;

		// Final unique sheet names in creation order; their count sizes the bound-sheet list and
		// the settings record.
		private List sheetNames;

		// One int[] per page: [0] is the byte position, inside that page's data, of a run of
		// 4-byte page-relative offsets, and [1] is how many there are.
		internal List sheetPageTables;

		private SheetWriter currentSheet;

		// Font list whose index is the font id; slot 4 is skipped both when matching and when
		// writing.
		private ArrayList fonts;

		private ArrayList formats;

		private ArrayList strings;

		private ArrayList extendedFormats;

		// How many times each requested sheet name has been used, for MakeUniqueSheetName's
		// numeric suffixes.
		private StringIntMap sheetNameCounts;

		// Colors as Integer values; a color's palette index is its list position, and at most 64
		// entries are added before approximation takes over.
		private ArrayList palette;

		private List defaultNames;

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 233, 28, 168, 104, 108, 140, 108,
			236, 72, 136, 108, 108, 108, 108, 172, 140, 236,
			74, 104, 101, 127, 13, 130, 104, 137, 103, 108,
			103, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XlsWorkbookWriter(CrossTabRenderer renderer, int version)
		{
			this.bofLength = 8;
			this.built = false;
			this.sheetWriters = new ArrayList();
			this.sheetOffsets = new ArrayList();
			this.sheetNames = new ArrayList();
			this.sheetPageTables = new ArrayList();
			this.currentSheet = null;
			this.fonts = new ArrayList();
			this.formats = new ArrayList();
			this.strings = new ArrayList();
			this.extendedFormats = new ArrayList();
			this.sheetNameCounts = new StringIntMap();
			this.palette = new ArrayList();
			this.defaultNames = new ArrayList();
			this.context = renderer;
			// Any other version only logs a warning and leaves fonts, palette and styles empty; no
			// exception is thrown.
			if (version != 8)
			{
				BaseUtils.warning("Version " + version + " is not implemented");
			}
			else
			{
				this.bofVersion = 8;
				this.bofLength = 16;
				// Order matters: the default fonts must occupy slots 0–4 before FindOrAddFont
				// runs, and StyleRecord's palette entries must come before custom colors, because
				// WriteCustomPalette writes only the entries after the first
				// StyleRecord.GetRecordSize() ones.
				this.AddDefaultFonts();
				StyleRecord.AddColorEntries(this.palette);
				StyleRecord.AddStyleRecords(this);
				this.defaultNames.add(ElementValueHelper.GetGeneralFormat());
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 98, 99, 99, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ApplyDefaultFormat(int startRow, int endRow)
		{
			short forceNew = 0;
			// Keeps the current sheet when one exists and passes no name, so any newly opened
			// sheet gets the default label.
			this.EnsureSheet(startRow, endRow, forceNew != 0, null);
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 129, 67, 144, 251, 70, 172, 99, 104,
			142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void EnsureSheet(int startRow, int endRow, bool newSheet, string sheetName)
		{
			short forceNew = (short)(newSheet ? 1 : 0);
			// Reuses the current sheet unless newSheet is set or no sheet is open yet.
			this.currentSheet = this.GetOrCreateSheet(forceNew != 0, sheetName);
			// When the sheet refuses the row range, it is closed and currentSheet is cleared. The
			// recursive call then opens a fresh sheet with the same requested name and retries the
			// range there.
			if (!this.currentSheet.TakesRows(this.context.IsGroupPerSheet(), startRow, endRow))
			{
				this.currentSheet.Close();
				short retryNew = 0;
				this.currentSheet = null;
				this.EnsureSheet(startRow, endRow, retryNew != 0, sheetName);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 200, 97, 70, 99, 101, 143, 101, 145, 100,
			137, 100, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int BuildAlignmentFlags(int first, int second, bool firstFlag, bool secondFlag)
		{
			short useFirstFlag = (short)(firstFlag ? 1 : 0);
			short useSecondFlag = (short)(secondFlag ? 1 : 0);
			int flags = 0;
			if (second != -1)
			{
				// Both arguments use -1 to mean "absent". The second goes through GetRowHeight
				// with true and the first with false, and the results are OR-ed together. Example:
				// first = -1, second = -1, firstFlag = true, secondFlag = false gives 16384.
				flags = this.context.GetRowHeight(second, true);
			}
			if (first != -1)
			{
				flags |= this.context.GetRowHeight(first, false);
			}
			if (useFirstFlag != 0)
			{
				// Each boolean sets its own high bit: firstFlag sets bit 14 and secondFlag sets
				// bit 15.
				flags |= 16384;
			}
			if (useSecondFlag != 0)
			{
				flags |= 32768;
			}
			return flags;
		}

		[LineNumberTable(new byte[]
		{
			158, 252, 97, 68, 105, 138, 113, 101, 116, 112,
			227, 60, 231, 73, 111, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int FindOrAddFont(int color, string fontName, int attributes, bool flag, int style, int height)
		{
			short useFlag = (short)(flag ? 1 : 0);
			// The color is turned into a palette index with approximation allowed, and index 0 is
			// remapped to 32767 by GetFontColorIndex.
			int colorIndex = this.GetFontColorIndex(color);
			int styleFlags = TextRecord.WithFlag(style, useFlag != 0);
			for (int i = 0; i < this.fonts.size(); i++)
			{
				// Slot 4 is never matched, so a new font equal to the default still matches one of
				// slots 0–3.
				if (i != 4)
				{
					TextRecord font = (TextRecord)this.fonts.get(i);
					if (font.MatchesKey(fontName, height, styleFlags, colorIndex, attributes))
					{
						return i;
					}
				}
			}
			// No existing font matched, so one is appended. With only the five defaults present,
			// the first new font gets index 5, and later requests with the same key return 5.
			TextRecord newFont = new TextRecord(true, fontName, height, styleFlags, colorIndex, attributes);
			this.fonts.add(newFont);
			return this.fonts.size() - 1;
		}

		[LineNumberTable(new byte[]
		{
			158, 209, 65, 67, 177, 100, 101, 166, 99, 138,
			100, 108, 105, 131, 101, 170, 100, 108, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetXfIndex(int firstColor, int secondColor, bool pattern)
		{
			short usePattern = (short)(pattern ? 1 : 0);
			// The two-color packing is used only when a pattern is requested and the second color
			// is visible.
			short hasPattern = (short)((usePattern != 0 && CrossTabRenderer.IsVisibleColor(secondColor)) ? 1 : 0);
			if (hasPattern != 0)
			{
				int background;
				if (firstColor == -1)
				{
					// An absent first color falls back to the constant 65 as the upper field.
					background = 65;
				}
				else
				{
					bool firstIsBackground = false;
					background = this.GetColorIndex(firstColor, firstIsBackground);
				}
				bool secondIsBackground = false;
				int foreground = this.GetColorIndex(secondColor, secondIsBackground);
				// The upper index is shifted left by 7 and the lower index fills bits 0–6.
				// Example: background 10 and foreground 20 give 10 × 128 + 20 = 1300.
				return (background << 7) | foreground;
			}
			if (firstColor != -1)
			{
				bool onlyIsBackground = false;
				int colorIndex = this.GetColorIndex(firstColor, onlyIsBackground);
				// A single color is tagged with bit 13 (8192); with no color at all, the fixed
				// value 8384 is returned.
				return 8192 | colorIndex;
			}
			return 8384;
		}

		[LineNumberTable(new byte[]
		{
			158, 240, 130, 114, 114, 109, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int AddStringEntry(string value)
		{
			// Each call appends two "%" entries before the value. The returned number is the
			// value's own index: on an empty table the first call returns 2, and the next returns
			// 5.
			this.strings.add("%");
			this.strings.add("%");
			int result = this.strings.size();
			this.strings.add(value);
			return result;
		}

		[LineNumberTable(new byte[]
		{
			158, 194, 162, 99, 101, 143, 101, 145, 101, 148,
			101, 137, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int BuildXfMask(int first, int second, int third, int fourth, int fifth)
		{
			int mask = 0;
			if (first != -1)
			{
				// Fields that are -1 are skipped. First and second go through GetRowHeight (false
				// and true), third is shifted left 14, a non-zero fourth is shifted left 21, and
				// fifth is always shifted left 26. Example: all row arguments -1, fourth = 1 and
				// fifth = 0 gives 2097152.
				mask = this.context.GetRowHeight(first, false);
			}
			if (second != -1)
			{
				mask |= this.context.GetRowHeight(second, true);
			}
			if (third != -1)
			{
				mask |= this.context.GetRowHeight(third, false) << 14;
			}
			if (fourth != 0)
			{
				mask |= fourth << 21;
			}
			return mask | (fifth << 26);
		}

		[LineNumberTable(new byte[]
		{
			159, 9, 97, 67, 140, 233, 69, 108, 175, 173,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual SheetWriter GetOrCreateSheet(bool forceNew, string sheetName)
		{
			short createNew = (short)(forceNew ? 1 : 0);
			// A new sheet is created only when forced or when none is open.
			if (createNew != 0 || this.currentSheet == null)
			{
				int index;
				if (this.currentSheet != null)
				{
					this.currentSheet.Close();
					// The new sheet's index comes from sheetNames when it replaces an open sheet,
					// and from sheetWriters when nothing was open.
					index = this.sheetNames.size();
				}
				else
				{
					index = this.sheetWriters.size();
				}
				this.currentSheet = this.CreateSheet(sheetName, index);
			}
			return this.currentSheet;
		}

		[LineNumberTable(new byte[]
		{
			158, 173, 98, 119, 140, 99, 99, 104, 143
		})]
		public virtual void EnsureSheetForRow(int row)
		{
			// Does nothing before the first sheet exists. Otherwise, a row that does not fit
			// closes the sheet and opens a new one with the default label.
			if (this.currentSheet != null && !this.currentSheet.RowFits(row))
			{
				this.currentSheet.Close();
				short forceNew = 0;
				this.currentSheet = null;
				this.currentSheet = this.GetOrCreateSheet(forceNew != 0, null);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 236, 97, 67, 109, 103, 122, 3, 231, 71,
			102, 103, 115, 175, 100, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int FindPaletteIndex(int color, bool approximate)
		{
			int useApproximation = (approximate ? 1 : 0);
			int count = this.palette.size();
			// An exact match is looked for first, so a repeated color keeps the index it got the
			// first time.
			for (int i = 0; i < count; i++)
			{
				if (((Integer)this.palette.get(i)).intValue() == color)
				{
					return i;
				}
			}
			if (count < 64)
			{
				// At exactly 8 entries, a 0 is pushed first, so the new color lands at index 9
				// instead of 8.
				this.ReservePaletteSlot();
				this.palette.add(java.lang.Integer.valueOf(color));
				return this.palette.size() - 1;
			}
			if (useApproximation != 0)
			{
				// A full palette (64 entries) returns the nearest existing entry when
				// approximation is allowed, and -1 otherwise.
				return this.ApproximateColor(color);
			}
			return -1;
		}

		[LineNumberTable(607)]
		internal virtual ArrayList GetExtendedFormats()
		{
			return this.extendedFormats;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 162, 103, 204, 142, 109, 239, 69, 174,
			105, 172, 136, 178, 106, 118, 105, 121, 107, 137,
			116, 103, 135, 106, 109, 113, 231, 61, 233, 53,
			234, 91, 232, 87, 110, 114, 40, 233, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual MemoryStream BuildWorkbook()
		{
			MemoryStream stream = new MemoryStream();
			if (!this.built)
			{
				// With no sheet yet, a single sheet named by the renderer's label is created at
				// index 0, bypassing the uniqueness counter and Open.
				if (this.sheetNames.size() == 0)
				{
					string label = this.context.GetLabel();
					this.currentSheet = new SheetWriter(this, label, 0);
					this.sheetNames.add(label);
				}
				if (this.currentSheet != null)
				{
					this.currentSheet.Close();
				}
				// The globals must come first, because WriteBoundSheet records the offset slot
				// positions that the page loop patches.
				this.WriteGlobals(stream);
				int pageCount = this.context.GetDocumentOutput().getPageCount();
				// Pages are numbered from 1, while sheetOffsets and sheetPageTables are read from
				// index 0, so page i+1 pairs with entry i.
				for (int i = 0; i < pageCount; i++)
				{
					byte[] pageData = this.context.GetDocumentOutput().getPageData(i + 1);
					int pageStart = stream.size();
					int offsetPosition = ((Integer)this.sheetOffsets.get(i)).intValue();
					// The current stream size, which is where this page begins, is stored in the
					// sheet's offset slot.
					stream.replaceDWord(pageStart, offsetPosition);
					stream.write(pageData);
					int[] pageTable = (int[])this.sheetPageTables.get(i);
					int position = pageTable[0];
					int entryCount = pageTable[1];
					for (int j = 0; j < entryCount; j++)
					{
						int target = this.ReadInverseInt(pageData, position);
						// Each page-relative 4-byte offset is read from the page data and
						// rewritten in place as an absolute position. Example: with pageStart
						// 5000, a value of 120 stored at position 40 puts 5120 at stream position
						// 5040.
						stream.replaceDWord(target + pageStart, pageStart + position);
						position += 4;
					}
				}
				this.built = true;
			}
			// The stream is zero-padded to at least 4096 bytes; a larger stream is left as is.
			if (stream.size() < 4096)
			{
				for (int k = stream.size(); k < 4096; k++)
				{
					stream.write(0);
				}
			}
			return stream;
		}

		[LineNumberTable(new byte[]
		{
			159, 14, 162, 104, 104, 106
		})]
		internal static void WriteInversPair(MemoryStream stream, int recordType, int value)
		{
			// Writes a 6-byte record: the type, a length of 2, then the single 2-byte value.
			stream.writeInversShort(recordType);
			stream.writeInversShort(2);
			stream.writeInversShort(value);
		}

		[LineNumberTable(new byte[]
		{
			159, 36, 161, 72, 105, 137, 103, 136, 103, 104,
			132, 100, 135, 100, 136, 100, 136, 104, 136, 105,
			105, 105, 104, 104, 104, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteWindow1(MemoryStream stream, bool showHorizontalScroll, bool showVerticalScroll, bool showTabs)
		{
			int horizontal = (showHorizontalScroll ? 1 : 0);
			int vertical = (showVerticalScroll ? 1 : 0);
			int tabs = (showTabs ? 1 : 0);
			// The record type is followed by a length of 18, which covers the nine 2-byte fields
			// written below.
			stream.writeInversShort(61);
			stream.writeInversShort(18);
			int width = 1012;
			int height = 589;
			// Pixel sizes are multiplied by 15: 1012 × 15 = 15180 and 589 × 15 = 8835, both of
			// which fit in 16 bits.
			int widthTwips = width * 15;
			int heightTwips = height * 15;
			int options = 0;
			// The options bits are 8 for horizontal scroll, 16 for vertical scroll and 32 for
			// tabs. WriteWorkbookSettings passes all three, giving 56.
			if (horizontal != 0)
			{
				options |= 8;
			}
			if (vertical != 0)
			{
				options |= 16;
			}
			if (tabs != 0)
			{
				options |= 32;
			}
			stream.writeInversShort(0);
			stream.writeInversShort(0);
			stream.writeInversShort(widthTwips);
			stream.writeInversShort(heightTwips);
			stream.writeInversShort(options);
			stream.writeInversShort(0);
			stream.writeInversShort(0);
			stream.writeInversShort(1);
			stream.writeInversShort(600);
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 108, 104, 139, 142, 110, 101, 167,
			131, 111, 114, 107, 172, 159, 4
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string MakeUniqueSheetName(string sheetName)
		{
			// A null or empty name falls back to the renderer's label, with a warning when
			// warnings are on.
			if (sheetName == null || sheetName.Length == 0)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("xls export : sheet name not defined; default name will be used");
				}
				sheetName = this.context.GetLabel();
			}
			int count = this.sheetNameCounts.get(sheetName);
			// Any non-positive stored count is treated as the first use of that name.
			if (count > 0)
			{
				count++;
			}
			else
			{
				count = 1;
			}
			this.sheetNameCounts.put(sheetName, count);
			// Repeats, and the name "Sheet" even on its first use, get a " - n" suffix. The base
			// is cut to 24 characters first. Example: a second "Sales" becomes "Sales - 2", and
			// "Sheet" becomes "Sheet - 1".
			if (count > 1 || "Sheet".Equals(sheetName))
			{
				if (sheetName.Length > 24)
				{
					sheetName = sheetName.Substring(0, 24);
				}
				sheetName = sheetName + " - " + count;
			}
			return sheetName;
		}

		[LineNumberTable(new byte[]
		{
			159, 68, 66, 99, 108, 168, 102, 108, 136, 109,
			104, 109, 142, 108, 104, 104, 104, 104, 100, 104,
			105, 107, 9, 235, 70, 104, 105, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteBoundSheet(MemoryStream stream, string sheetName)
		{
			int unicode = 1;
			stream.writeInversShort(133);
			int nameLength = sheetName.Length;
			// Names are capped at 120 characters, which also keeps the length inside the single
			// byte written below.
			if (nameLength > 120)
			{
				sheetName = sheetName.Substring(0, 120);
				nameLength = sheetName.Length;
			}
			// For the 2-byte-per-character form the length is 2 × chars + 8. Example: "Sales"
			// gives 18, made up of a 4-byte slot, 2 zero bytes, a length byte, a flag byte and 10
			// bytes of characters.
			int recordLength = ((unicode != 0) ? (nameLength * 2) : nameLength) + 8;
			stream.writeInversShort(recordLength);
			// Records where the following 4 bytes begin; BuildWorkbook later overwrites them with
			// this sheet's stream offset.
			Integer value = java.lang.Integer.valueOf(stream.size());
			this.sheetOffsets.add(value);
			stream.writeInversShort(2518);
			stream.writeInversShort(0);
			stream.write(0);
			stream.write(0);
			stream.write(nameLength);
			if (unicode != 0)
			{
				stream.write(1);
				for (int i = 0; i < nameLength; i++)
				{
					int character = sheetName[i];
					stream.writeInversShort(character);
				}
			}
			else
			{
				stream.write(0);
				byte[] bytes = BaseUtils.getBytes(sheetName);
				stream.write(bytes);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 188, 130, 105, 107, 108, 104, 104, 104, 106
		})]
		private static void WriteColor(int color, MemoryStream stream)
		{
			// The color is read low byte first as red, then green, then blue, and written as three
			// bytes plus a zero pad. That is the 4 bytes per entry counted by WriteCustomPalette.
			int red = color & 255;
			int green = (color >> 8) & 255;
			int blue = (color >> 16) & 255;
			stream.write(red);
			stream.write(green);
			stream.write(blue);
			stream.write(0);
		}

		[LineNumberTable(new byte[]
		{
			158, 229, 66, 109, 104, 104, 136, 107, 109, 142,
			108, 122, 108, 110, 143, 119, 110, 232, 56, 236,
			75, 104, 132, 105, 105, 103, 229, 61, 233, 70,
			102, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ApproximateColor(int color)
		{
			int count = this.palette.size();
			int[] distances = new int[count];
			int[] target = new int[3];
			int[] candidate = new int[3];
			target[0] = (color & 255);
			target[1] = ((color >> 8) & 255);
			target[2] = ((color >> 16) & 255);
			for (int j = 0; j < count; j++)
			{
				int intValue = ((Integer)this.palette.get(j)).intValue();
				candidate[0] = (intValue & 255);
				candidate[1] = ((intValue >> 8) & 255);
				candidate[2] = ((intValue >> 16) & 255);
				// The distance is the sum of absolute differences of the red, green and blue
				// channels.
				distances[j] = java.lang.Math.abs(candidate[0] - target[0]) + java.lang.Math.abs(candidate[1] - target[1]) + java.lang.Math.abs(candidate[2] - target[2]);
			}
			// The start value is larger than any possible distance (at most 765), so any non-empty
			// palette yields a result. On ties the earliest index wins, and -1 is returned only
			// for an empty palette.
			int best = 16777215;
			int result = -1;
			for (int k = 0; k < count; k++)
			{
				if (distances[k] < best)
				{
					best = distances[k];
					result = k;
				}
			}
			if (result == -1)
			{
				BaseUtils.info("excel export: color approximation failed");
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			158, 214, 130, 99, 138, 100, 135
		})]
		private int GetFontColorIndex(int color)
		{
			bool approximate = true;
			int index = this.FindPaletteIndex(color, approximate);
			// Index 0 is remapped to 32767, while -1 from an empty palette is passed through
			// unchanged.
			if (index == 0)
			{
				index = 32767;
			}
			return index;
		}

		[LineNumberTable(new byte[]
		{
			159, 58, 162, 105, 109, 109, 140, 153, 104, 131,
			105, 131, 105, 131, 223, 11, 108, 105, 108, 136,
			108, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteBofRecord(MemoryStream stream, int type)
		{
			// The bytes 9 and bofVersion form the record type, and bofLength follows as the
			// declared body length.
			stream.write(9);
			stream.write(this.bofVersion);
			stream.writeInversShort(this.bofLength);
			stream.writeInversShort(1536);
			// The type code is 0 → 5, 2 → 16 and 3 → 32. Any other type only logs a warning and
			// writes no type field.
			if (type == 0)
			{
				stream.writeInversShort(5);
			}
			else if (type == 2)
			{
				stream.writeInversShort(16);
			}
			else if (type == 3)
			{
				stream.writeInversShort(32);
			}
			else
			{
				BaseUtils.warning("XLS Type " + type + " is not implemented");
			}
			// These fixed bytes and the two ints complete a 16-byte body with the 1536 and type
			// fields, which matches bofLength for version 8.
			stream.write(187);
			stream.write(13);
			stream.write(204);
			stream.write(7);
			stream.writeInverseInt(201);
			stream.writeInverseInt(6);
		}

		[LineNumberTable(new byte[]
		{
			159, 12, 98, 104, 104, 106
		})]
		private static void WriteZeroRecord(MemoryStream stream, int recordType)
		{
			// Writes a 6-byte record with a length of 2 and a value of 0.
			stream.writeInversShort(recordType);
			stream.writeInversShort(2);
			stream.writeInversShort(0);
		}

		[LineNumberTable(new byte[]
		{
			159, 81, 130, 99, 112, 114, 113, 104
		})]
		private int ReadInverseInt(byte[] data, int offset)
		{
			// Reads four bytes with the lowest byte first. Example: 0x78, 0x56, 0x34, 0x12 gives
			// 0x12345678. The masks keep each shifted byte inside its own 8-bit lane.
			int value = data[offset + 3] << 24 & -16777216;
			int value2 = value | (data[offset + 2] << 16 & 16711680);
			int value3 = value2 | (data[offset + 1] << 8 & 65280);
			return value3 | data[offset];
		}

		[LineNumberTable(new byte[]
		{
			158, 219, 129, 67, 99, 106, 100, 100, 166, 168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetColorIndex(int color, bool isBackground)
		{
			short background = (short)(isBackground ? 1 : 0);
			short approximate = 1;
			int index = this.FindPaletteIndex(color, approximate != 0);
			// A palette hit at index 0 becomes 64 when isBackground is set; every caller in this
			// class passes false.
			if (index == 0)
			{
				if (background != 0)
				{
					index = 64;
				}
				else
				{
					this.GetDefaultColorIndex();
				}
			}
			return index;
		}

		[LineNumberTable(new byte[]
		{
			159, 3, 162, 105, 138, 238, 69, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SheetWriter CreateSheet(string sheetName, int index)
		{
			// The name is made unique and registered in sheetNames before the sheet is opened, so
			// the sheet count and bound-sheet entries include it.
			string uniqueName = this.MakeUniqueSheetName(sheetName);
			SheetWriter sheet = new SheetWriter(this, uniqueName, index);
			this.sheetNames.add(uniqueName);
			sheet.Open();
			return sheet;
		}

		[LineNumberTable(new byte[]
		{
			159, 79, 162, 137, 104, 104, 104, 104, 104, 168,
			113, 115, 9, 231, 75, 110, 100, 136, 141, 108,
			104, 136, 105, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteGlobals(MemoryStream stream)
		{
			// The order is fixed: BOF, interface and settings records, fonts, formats, extended
			// formats, custom palette, and then one bound-sheet entry per name in creation order.
			this.WriteBofRecord(stream, 0);
			this.WriteInterfaceRecords(stream);
			this.WriteWorkbookSettings(stream);
			this.WriteFonts(stream);
			this.WriteFormats(stream);
			this.WriteExtendedFormats(stream);
			this.WriteCustomPalette(stream);
			for (int i = 0; i < this.sheetNames.size(); i++)
			{
				string sheetName = (string)this.sheetNames.get(i);
				this.WriteBoundSheet(stream, sheetName);
			}
			// Image records are written only when the renderer returns an image writer.
			XlsImageWriter imageWriter = this.context.BuildColumnWidths(false);
			if (imageWriter != null)
			{
				imageWriter.WriteImages(stream);
			}
			this.context.WriteRowIndex(stream);
			// A 4-byte record of type 140 holding 1 and 49 comes before the closing EOF.
			stream.writeInversShort(140);
			stream.writeInversShort(4);
			stream.writeInversShort(1);
			stream.writeInversShort(49);
			this.WriteEof(stream);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 117, 135, 14, 199
		})]
		private void AddDefaultFonts()
		{
			// The same font object is added five times; WriteFonts skips slot 4, so four copies
			// are written.
			TextRecord font = new TextRecord(true, "Arial", 200, 0, 0, 0);
			for (int i = 0; i < 5; i++)
			{
				this.fonts.add(font);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 184, 98, 111, 147
		})]
		private void ReservePaletteSlot()
		{
			// This runs only when the palette holds exactly 8 entries, and it fills index 8 with
			// 0. That slot is the one GetDefaultColorIndex returns.
			if (this.palette.size() == 8)
			{
				this.palette.add(java.lang.Integer.valueOf(0));
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 182, 162, 103
		})]
		private int GetDefaultColorIndex()
		{
			this.ReservePaletteSlot();
			return 8;
		}

		[LineNumberTable(new byte[]
		{
			159, 59, 130, 105, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteEof(MemoryStream stream)
		{
			// The closing record is 4 bytes: the type followed by a zero length.
			stream.writeInversShort(10);
			stream.writeInversShort(0);
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 98, 108, 136, 108, 108, 104, 136, 108,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteInterfaceRecords(MemoryStream stream)
		{
			// These are three short records; the last one has a zero length and no body.
			stream.writeInversShort(225);
			stream.writeInversShort(2);
			stream.writeInversShort(1200);
			stream.writeInversShort(193);
			stream.writeInversShort(2);
			stream.writeInversShort(0);
			stream.writeInversShort(226);
			stream.writeInversShort(0);
		}

		[LineNumberTable(new byte[]
		{
			159, 47, 130, 131, 110, 172, 237, 69, 108, 106,
			103, 40, 167, 108, 104, 137, 105, 105, 169, 108,
			172, 99, 100, 132, 109, 105, 108, 137, 106, 108,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteWorkbookSettings(MemoryStream stream)
		{
			XlsWorkbookWriter.WriteInversPair(stream, 66, 1200);
			XlsWorkbookWriter.WriteZeroRecord(stream, 353);
			int sheetCount = this.sheetNames.size();
			stream.writeInversShort(317);
			// The length is 2 × sheet count, followed by the numbers 1 to n. Example: three sheets
			// give a length of 6 and the values 1, 2, 3.
			stream.writeInversShort(sheetCount * 2);
			for (int i = 1; i <= sheetCount; i++)
			{
				stream.writeInversShort(i);
			}
			stream.writeInversShort(156);
			stream.writeInversShort(2);
			stream.writeInversShort(14);
			XlsWorkbookWriter.WriteZeroRecord(stream, 25);
			XlsWorkbookWriter.WriteZeroRecord(stream, 18);
			XlsWorkbookWriter.WriteZeroRecord(stream, 19);
			XlsWorkbookWriter.WriteZeroRecord(stream, 431);
			XlsWorkbookWriter.WriteZeroRecord(stream, 444);
			// All three window options are turned on.
			int showHorizontalScroll = 1;
			int showVerticalScroll = 1;
			int showTabs = 1;
			this.WriteWindow1(stream, (short)showHorizontalScroll != 0, (short)showVerticalScroll != 0, (short)showTabs != 0);
			XlsWorkbookWriter.WriteZeroRecord(stream, 64);
			XlsWorkbookWriter.WriteZeroRecord(stream, 141);
			XlsWorkbookWriter.WriteZeroRecord(stream, 34);
			XlsWorkbookWriter.WriteInversPair(stream, 14, 1);
			XlsWorkbookWriter.WriteZeroRecord(stream, 439);
			XlsWorkbookWriter.WriteZeroRecord(stream, 218);
		}

		[LineNumberTable(new byte[]
		{
			159, 28, 162, 109, 100, 226, 70, 103, 101, 115,
			232, 61, 231, 70
		})]
		private void WriteFonts(MemoryStream stream)
		{
			int count = this.fonts.size();
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				// Slot 4 is left out, matching FindOrAddFont's search.
				if (i != 4)
				{
					TextRecord font = (TextRecord)this.fonts.get(i);
					font.WriteTo(stream);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 23, 66, 141, 103, 115, 8, 199
		})]
		private void WriteFormats(MemoryStream stream)
		{
			int count = this.formats.size();
			for (int i = 0; i < count; i++)
			{
				ElementValueHelper format = (ElementValueHelper)this.formats.get(i);
				format.WriteFormatRecord(stream);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 21, 98, 103, 113, 115, 8, 199, 167, 108,
			104, 106
		})]
		private void WriteExtendedFormats(MemoryStream stream)
		{
			// The StyleRecord header comes first, then the extended formats in list order, then
			// StyleRecord's palette, then a 2-byte record holding 1.
			StyleRecord.WriteHeader(stream);
			for (int i = 0; i < this.extendedFormats.size(); i++)
			{
				StyleRecord record = (StyleRecord)this.extendedFormats.get(i);
				record.WriteTo(stream);
			}
			StyleRecord.WritePalette(stream);
			stream.writeInversShort(352);
			stream.writeInversShort(2);
			stream.writeInversShort(1);
		}

		[LineNumberTable(new byte[]
		{
			159, 18, 162, 103, 111, 100, 130, 108, 108, 104,
			103, 122, 8, 199
		})]
		private void WriteCustomPalette(MemoryStream stream)
		{
			int builtInCount = StyleRecord.GetRecordSize();
			// Only entries beyond StyleRecord.GetRecordSize() are written; if there are none, no
			// record is emitted.
			int customCount = this.palette.size() - builtInCount;
			if (customCount == 0)
			{
				return;
			}
			stream.writeInversShort(146);
			// The length is 2 bytes for the count plus 4 per color. Example: three custom colors
			// give 14.
			stream.writeInversShort(2 + customCount * 4);
			stream.writeInversShort(customCount);
			for (int i = 0; i < customCount; i++)
			{
				int color = ((Integer)this.palette.get(builtInCount + i)).intValue();
				XlsWorkbookWriter.WriteColor(color, stream);
			}
		}

		[LineNumberTable(615)]
		internal virtual ArrayList GetFormats()
		{
			// Returns the live list rather than a copy, so callers add formats directly to the
			// shared table that WriteFormats writes.
			return this.formats;
		}

		[LineNumberTable(623)]
		internal virtual ArrayList GetStringTable()
		{
			// The live list is returned, so AddStringEntry and outside callers share the same
			// table.
			return this.strings;
		}

		[LineNumberTable(876)]
		internal virtual List GetDefaultNames()
		{
			return this.defaultNames;
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(XlsWorkbookWriter writer)
		{
			java.io.Serializable result;
			// Wraps this writer in IKVM's Serializable interface value without copying it.
			result.__ref__ = writer;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Both serialization directions are delegated to IKVM's Java serialization helpers.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected XlsWorkbookWriter(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
