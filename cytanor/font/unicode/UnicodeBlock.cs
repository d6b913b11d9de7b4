/*
 * Defines an enum-like class derived from Enum whose constants are built during type
 * initialization from one row table, plus an extra Unassigned constant. Each row becomes a
 * constant whose ordinal is its row position, and Unassigned takes the next ordinal, Table.Length.
 * A second array, sorted by start code point, lets ForCodePoint find a block by binary search.
 * NewCounters sizes per-block counters to match the ordinals. All state is static and fixed once
 * the static constructor has run.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace cytanor.font.unicode
{
	/// <summary>
	/// The Unicode blocks a font declares in its OS/2 table (ulUnicodeRange1-4, bits 0-122). Each
	/// constant is one block; several blocks can share one OS/2 bit (the bit's sub-ranges). GetBit() is
	/// the bit, GetBitAndSubRange() the bit with the sub-range's index in the high 16 bits, GetStart()/GetEnd() the first and
	/// last code point. Code points no block covers belong to Unassigned, whose bit 123 is the
	/// first one past the defined range.
	/// </summary>
	public sealed class UnicodeBlock : Enum, IUnicodeRange
	{
		/// <summary>
		/// Row order fixes each constant's ordinal, so inserting a row shifts every later ordinal
		/// and Unassigned's. Rows that share a bit number their sub values from 0, as bit 9 does
		/// with 0 to 3. ForCodePoint needs the inclusive start..end ranges not to overlap.
		/// </summary>
		private static readonly (string name, int bit, int sub, int start, int end)[] Table =
		{
			("BasicLatin", 0, 0, 0x0000, 0x007F),
			("Latin1Supplement", 1, 0, 0x0080, 0x00FF),
			("LatinExtendedA", 2, 0, 0x0100, 0x017F),
			("LatinExtendedB", 3, 0, 0x0180, 0x024F),
			("IpaExtensions", 4, 0, 0x0250, 0x02AF),
			("PhoneticExtensions", 4, 1, 0x1D00, 0x1D7F),
			("PhoneticExtensionsSupplement", 4, 2, 0x1D80, 0x1DBF),
			("SpacingModifierLetters", 5, 0, 0x02B0, 0x02FF),
			("ModifierToneLetters", 5, 1, 0xA700, 0xA71F),
			("CombiningDiacriticalMarks", 6, 0, 0x0300, 0x036F),
			("CombiningDiacriticalMarksSupplement", 6, 1, 0x1DC0, 0x1DFF),
			("GreekAndCoptic", 7, 0, 0x0370, 0x03FF),
			("Coptic", 8, 0, 0x2C80, 0x2CFF),
			("Cyrillic", 9, 0, 0x0400, 0x04FF),
			("CyrillicSupplement", 9, 1, 0x0500, 0x052F),
			("CyrillicExtendedA", 9, 2, 0x2DE0, 0x2DFF),
			("CyrillicExtendedB", 9, 3, 0xA640, 0xA69F),
			("Armenian", 10, 0, 0x0530, 0x058F),
			("Hebrew", 11, 0, 0x0590, 0x05FF),
			("Vai", 12, 0, 0xA500, 0xA63F),
			("Arabic", 13, 0, 0x0600, 0x06FF),
			("ArabicSupplement", 13, 1, 0x0750, 0x077F),
			("NKo", 14, 0, 0x07C0, 0x07FF),
			("Devanagari", 15, 0, 0x0900, 0x097F),
			("Bengali", 16, 0, 0x0980, 0x09FF),
			("Gurmukhi", 17, 0, 0x0A00, 0x0A7F),
			("Gujarati", 18, 0, 0x0A80, 0x0AFF),
			("Oriya", 19, 0, 0x0B00, 0x0B7F),
			("Tamil", 20, 0, 0x0B80, 0x0BFF),
			("Telugu", 21, 0, 0x0C00, 0x0C7F),
			("Kannada", 22, 0, 0x0C80, 0x0CFF),
			("Malayalam", 23, 0, 0x0D00, 0x0D7F),
			("Thai", 24, 0, 0x0E00, 0x0E7F),
			("Lao", 25, 0, 0x0E80, 0x0EFF),
			("Georgian", 26, 0, 0x10A0, 0x10FF),
			("GeorgianSupplement", 26, 1, 0x2D00, 0x2D2F),
			("Balinese", 27, 0, 0x1B00, 0x1B7F),
			("HangulJamo", 28, 0, 0x1100, 0x11FF),
			("LatinExtendedAdditional", 29, 0, 0x1E00, 0x1EFF),
			("LatinExtendedC", 29, 1, 0x2C60, 0x2C7F),
			("LatinExtendedD", 29, 2, 0xA720, 0xA7FF),
			("GreekExtended", 30, 0, 0x1F00, 0x1FFF),
			("GeneralPunctuation", 31, 0, 0x2000, 0x206F),
			("SupplementalPunctuation", 31, 1, 0x2E00, 0x2E7F),
			("SuperscriptsAndSubscripts", 32, 0, 0x2070, 0x209F),
			("CurrencySymbols", 33, 0, 0x20A0, 0x20CF),
			("CombiningMarksForSymbols", 34, 0, 0x20D0, 0x20FF),
			("LetterlikeSymbols", 35, 0, 0x2100, 0x214F),
			("NumberForms", 36, 0, 0x2150, 0x218F),
			("Arrows", 37, 0, 0x2190, 0x21FF),
			("SupplementalArrowsA", 37, 1, 0x27F0, 0x27FF),
			("SupplementalArrowsB", 37, 2, 0x2900, 0x297F),
			("MiscSymbolsAndArrows", 37, 3, 0x2B00, 0x2BFF),
			("MathematicalOperators", 38, 0, 0x2200, 0x22FF),
			("SupplementalMathematicalOperators", 38, 1, 0x2A00, 0x2AFF),
			("MiscMathematicalSymbolsA", 38, 2, 0x27C0, 0x27EF),
			("MiscMathematicalSymbolsB", 38, 3, 0x2980, 0x29FF),
			("MiscellaneousTechnical", 39, 0, 0x2300, 0x23FF),
			("ControlPictures", 40, 0, 0x2400, 0x243F),
			("OpticalCharacterRecognition", 41, 0, 0x2440, 0x245F),
			("EnclosedAlphanumerics", 42, 0, 0x2460, 0x24FF),
			("BoxDrawing", 43, 0, 0x2500, 0x257F),
			("BlockElements", 44, 0, 0x2580, 0x259F),
			("GeometricShapes", 45, 0, 0x25A0, 0x25FF),
			("MiscellaneousSymbols", 46, 0, 0x2600, 0x26FF),
			("Dingbats", 47, 0, 0x2700, 0x27BF),
			("CjkSymbolsAndPunctuation", 48, 0, 0x3000, 0x303F),
			("Hiragana", 49, 0, 0x3040, 0x309F),
			("Katakana", 50, 0, 0x30A0, 0x30FF),
			("KatakanaPhoneticExtensions", 50, 1, 0x31F0, 0x31FF),
			("Bopomofo", 51, 0, 0x3100, 0x312F),
			("BopomofoExtended", 51, 1, 0x31A0, 0x31BF),
			("HangulCompatibilityJamo", 52, 0, 0x3130, 0x318F),
			("PhagsPa", 53, 0, 0xA840, 0xA87F),
			("EnclosedCjkLettersAndMonths", 54, 0, 0x3200, 0x32FF),
			("CjkCompatibility", 55, 0, 0x3300, 0x33FF),
			("HangulSyllables", 56, 0, 0xAC00, 0xD7AF),
			("NonPlane0", 57, 0, 0xD800, 0xDFFF),
			("Phoenician", 58, 0, 0x10900, 0x1091F),
			("CjkUnifiedIdeographs", 59, 0, 0x4E00, 0x9FFF),
			("CjkRadicalsSupplement", 59, 1, 0x2E80, 0x2EFF),
			("KangxiRadicals", 59, 2, 0x2F00, 0x2FDF),
			("IdeographicDescriptionCharacters", 59, 3, 0x2FF0, 0x2FFF),
			("CjkUnifiedIdeographsExtensionA", 59, 4, 0x3400, 0x4DBF),
			("CjkUnifiedIdeographsExtensionB", 59, 5, 0x20000, 0x2A6DF),
			("Kanbun", 59, 6, 0x3190, 0x319F),
			("PrivateUseArea", 60, 0, 0xE000, 0xF8FF),
			("CjkStrokes", 61, 0, 0x31C0, 0x31EF),
			("CjkCompatibilityIdeographs", 61, 1, 0xF900, 0xFAFF),
			("CjkCompatibilityIdeographsSupplement", 61, 2, 0x2F800, 0x2FA1F),
			("AlphabeticPresentationForms", 62, 0, 0xFB00, 0xFB4F),
			("ArabicPresentationFormsA", 63, 0, 0xFB50, 0xFDFF),
			("CombiningHalfMarks", 64, 0, 0xFE20, 0xFE2F),
			("VerticalForms", 65, 0, 0xFE10, 0xFE1F),
			("CjkCompatibilityForms", 65, 1, 0xFE30, 0xFE4F),
			("SmallFormVariants", 66, 0, 0xFE50, 0xFE6F),
			("ArabicPresentationFormsB", 67, 0, 0xFE70, 0xFEFF),
			("HalfwidthAndFullwidthForms", 68, 0, 0xFF00, 0xFFEF),
			("Specials", 69, 0, 0xFFF0, 0xFFFF),
			("Tibetan", 70, 0, 0x0F00, 0x0FFF),
			("Syriac", 71, 0, 0x0700, 0x074F),
			("Thaana", 72, 0, 0x0780, 0x07BF),
			("Sinhala", 73, 0, 0x0D80, 0x0DFF),
			("Myanmar", 74, 0, 0x1000, 0x109F),
			("Ethiopic", 75, 0, 0x1200, 0x137F),
			("EthiopicSupplement", 75, 1, 0x1380, 0x139F),
			("EthiopicExtended", 75, 2, 0x2D80, 0x2DDF),
			("Cherokee", 76, 0, 0x13A0, 0x13FF),
			("CanadianAboriginalSyllabics", 77, 0, 0x1400, 0x167F),
			("Ogham", 78, 0, 0x1680, 0x169F),
			("Runic", 79, 0, 0x16A0, 0x16FF),
			("Khmer", 80, 0, 0x1780, 0x17FF),
			("KhmerSymbols", 80, 1, 0x19E0, 0x19FF),
			("Mongolian", 81, 0, 0x1800, 0x18AF),
			("BraillePatterns", 82, 0, 0x2800, 0x28FF),
			("YiSyllables", 83, 0, 0xA000, 0xA48F),
			("YiRadicals", 83, 1, 0xA490, 0xA4CF),
			("Tagalog", 84, 0, 0x1700, 0x171F),
			("Hanunoo", 84, 1, 0x1720, 0x173F),
			("Buhid", 84, 2, 0x1740, 0x175F),
			("Tagbanwa", 84, 3, 0x1760, 0x177F),
			("OldItalic", 85, 0, 0x10300, 0x1032F),
			("Gothic", 86, 0, 0x10330, 0x1034F),
			("Deseret", 87, 0, 0x10400, 0x1044F),
			("ByzantineMusicalSymbols", 88, 0, 0x1D000, 0x1D0FF),
			("MusicalSymbols", 88, 1, 0x1D100, 0x1D1FF),
			("AncientGreekMusicalNotation", 88, 2, 0x1D200, 0x1D24F),
			("MathematicalAlphanumericSymbols", 89, 0, 0x1D400, 0x1D7FF),
			("PrivateUsePlane15", 90, 0, 0xF0000, 0xFFFFD),
			("PrivateUsePlane16", 90, 1, 0x100000, 0x10FFFD),
			("VariationSelectors", 91, 0, 0xFE00, 0xFE0F),
			("VariationSelectorsSupplement", 91, 1, 0xE0100, 0xE01EF),
			("Tags", 92, 0, 0xE0000, 0xE007F),
			("Limbu", 93, 0, 0x1900, 0x194F),
			("TaiLe", 94, 0, 0x1950, 0x197F),
			("NewTaiLue", 95, 0, 0x1980, 0x19DF),
			("Buginese", 96, 0, 0x1A00, 0x1A1F),
			("Glagolitic", 97, 0, 0x2C00, 0x2C5F),
			("Tifinagh", 98, 0, 0x2D30, 0x2D7F),
			("YijingHexagramSymbols", 99, 0, 0x4DC0, 0x4DFF),
			("SylotiNagri", 100, 0, 0xA800, 0xA82F),
			("LinearBSyllabary", 101, 0, 0x10000, 0x1007F),
			("LinearBIdeograms", 101, 1, 0x10080, 0x100FF),
			("AegeanNumbers", 101, 2, 0x10100, 0x1013F),
			("AncientGreekNumbers", 102, 0, 0x10140, 0x1018F),
			("Ugaritic", 103, 0, 0x10380, 0x1039F),
			("OldPersian", 104, 0, 0x103A0, 0x103DF),
			("Shavian", 105, 0, 0x10450, 0x1047F),
			("Osmanya", 106, 0, 0x10480, 0x104AF),
			("CypriotSyllabary", 107, 0, 0x10800, 0x1083F),
			("Kharoshthi", 108, 0, 0x10A00, 0x10A5F),
			("TaiXuanJingSymbols", 109, 0, 0x1D300, 0x1D35F),
			("Cuneiform", 110, 0, 0x12000, 0x123FF),
			("CuneiformNumbersAndPunctuation", 110, 1, 0x12400, 0x1247F),
			("CountingRodNumerals", 111, 0, 0x1D360, 0x1D37F),
			("Sundanese", 112, 0, 0x1B80, 0x1BBF),
			("Lepcha", 113, 0, 0x1C00, 0x1C4F),
			("OlChiki", 114, 0, 0x1C50, 0x1C7F),
			("Saurashtra", 115, 0, 0xA880, 0xA8DF),
			("KayahLi", 116, 0, 0xA900, 0xA92F),
			("Rejang", 117, 0, 0xA930, 0xA95F),
			("Cham", 118, 0, 0xAA00, 0xAA5F),
			("AncientSymbols", 119, 0, 0x10190, 0x101CF),
			("PhaistosDisc", 120, 0, 0x101D0, 0x101FF),
			("Carian", 121, 0, 0x102A0, 0x102DF),
			("Lycian", 121, 1, 0x10280, 0x1029F),
			("Lydian", 121, 2, 0x10920, 0x1093F),
			("DominoTiles", 122, 0, 0x1F030, 0x1F09F),
			("MahjongTiles", 122, 1, 0x1F000, 0x1F02F),
		};

		/// <summary>Basic Latin, the block of ASCII text.</summary>
		public static readonly UnicodeBlock BasicLatin;

		/// <summary>Non-Plane 0 (bit 57): fonts set it when they cover code points beyond U+FFFF.</summary>
		public static readonly UnicodeBlock NonPlane0;

		/// <summary>Code points outside every defined block.</summary>
		public static readonly UnicodeBlock Unassigned;

		/// <summary>
		/// Holds every constant in ordinal order, with Unassigned in the final slot at index
		/// Table.Length.
		/// </summary>
		private static readonly UnicodeBlock[] allValues;

		/// <summary>The blocks sorted by first code point, for ForCodePoint().</summary>
		private static readonly UnicodeBlock[] byStart;

		private readonly int bit;

		/// <summary>
		/// sub is 0 for the first block listed under a bit and counts up for the others.
		/// </summary>
		private readonly int sub;

		/// <summary>
		/// start and end are inclusive code points; Unassigned has -1 for both.
		/// </summary>
		private readonly int start;

		private readonly int end;

		/// <summary>
		/// Passes the name and ordinal to the Enum base, which is what ordinal() later returns.
		/// </summary>
		private UnicodeBlock(string name, int ordinal, int bit, int sub, int start, int end) : base(name, ordinal)
		{
			this.bit = bit;
			this.sub = sub;
			this.start = start;
			this.end = end;
		}

		static UnicodeBlock()
		{
			allValues = new UnicodeBlock[Table.Length + 1];
			for (int i = 0; i < Table.Length; i++)
			{
				var row = Table[i];
				allValues[i] = new UnicodeBlock(row.name, i, row.bit, row.sub, row.start, row.end);
			}
			// Unassigned is created after the loop so that its ordinal, Table.Length, follows
			// every row; its -1 range matches no real code point.
			Unassigned = new UnicodeBlock("Unassigned", Table.Length, 123, 0, -1, -1);
			allValues[Table.Length] = Unassigned;
			BasicLatin = allValues[0];
			// Array.Find returns the first constant with bit 57, and only the NonPlane0 row has
			// that bit. The search runs after Unassigned is stored, so no slot is null when the
			// predicate reads b.bit.
			NonPlane0 = System.Array.Find(allValues, b => b.bit == 57);
			// Only the first Table.Length entries are copied, leaving Unassigned out, so its -1
			// start cannot sort first and be returned by a search.
			byStart = new UnicodeBlock[Table.Length];
			System.Array.Copy(allValues, byStart, Table.Length);
			// Sorting by start is what makes the binary search valid; Lycian (0x10280) is listed
			// after Carian (0x102A0) in the table but sorts before it.
			System.Array.Sort(byStart, (a, b) => a.start.CompareTo(b.start));
		}

		public static UnicodeBlock[] values()
		{
			// Clone returns a new array on each call, so callers cannot reorder or overwrite
			// allValues; the constants themselves are shared.
			return (UnicodeBlock[])allValues.Clone();
		}

		/// <summary>A counter per block, indexed by ordinal().</summary>
		public static int[] NewCounters()
		{
			// The length includes Unassigned's slot, so counters[block.ordinal()] is in range for
			// every constant, including a result of ForCodePoint that falls in no block.
			return new int[allValues.Length];
		}

		/// <summary>The block that holds the code point, or Unassigned.</summary>
		public static UnicodeBlock ForCodePoint(int codePoint)
		{
			// Binary search over byStart: a code point below a block's start moves high down, one
			// past its end moves low up, and one inside is returned.
			int low = 0;
			int high = byStart.Length - 1;
			// The loop ends when low passes high, after about log2 of the array length steps.
			while (low <= high)
			{
				int mid = (low + high) >> 1;
				// For 0x0041, every block with a higher start sends the search left until it lands
				// on BasicLatin, 0x0000 to 0x007F.
				UnicodeBlock block = byStart[mid];
				if (codePoint < block.start)
				{
					high = mid - 1;
				}
				else if (codePoint > block.end)
				{
					low = mid + 1;
				}
				else
				{
					return block;
				}
			}
			// Reached when the code point lies in a gap or outside all rows. For example, 0x0850
			// lies between NKo, which ends at 0x07FF, and Devanagari, which starts at 0x0900; any
			// negative value also ends here.
			return Unassigned;
		}

		/// <summary>The OS/2 ulUnicodeRange bit of the block.</summary>
		public int GetBit()
		{
			return bit;
		}

		/// <summary>The bit, with the block's index among the bit's sub-ranges in the high 16 bits.</summary>
		public int GetBitAndSubRange()
		{
			// For CyrillicExtendedA, with bit 9 and sub 2, this gives (2 << 16) | 9 = 0x20009; a
			// first sub-range such as BasicLatin gives just its bit, 0.
			return (sub << 16) | bit;
		}

		public int GetStart()
		{
			return start;
		}

		public int GetEnd()
		{
			// The end is inclusive: NonPlane0 ends at 0xDFFF, and 0xDFFF itself belongs to it.
			return end;
		}
	}
}
