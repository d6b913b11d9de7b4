/*
 * Maps a font request to a standard PDF base font name and classifies text so the renderer can
 * choose an encoding. GetStandardFontName reduces a name and charset to a family index with
 * GetFontFamilyIndex, then combines that index with the bold and italic bits of a style in
 * GetBaseFontName. GetEncodingFlags returns a single flag value, using the symbol-font scan for
 * the font named exactly "Symbol" and the text scan otherwise. Both scans are built from the
 * character-class tests IsWinAnsiChar, IsSymbolChar, IsWesternChar and IsCjkChar. The other
 * helpers match family names by substring, detect barcode font names, replace a few special
 * characters and translate style codes, all over static state set once by the static constructor.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;


namespace cytanor.report.renderer.pdf.font
{
	[SourceFile("SourceFile")]
	public class PdfFontMapper : Object
	{
		/// <summary>
		/// Lower-case names matched as substrings by ContainsGenericFamily; entries must stay lower
		/// case because the input is lower-cased before matching.
		/// </summary>
		private static string[] GenericFamilyNames;

		/// <summary>
		/// Lower-case names matched as substrings by ContainsLogicalFamily; these are the three
		/// generic names plus two more.
		/// </summary>
		private static string[] LogicalFamilyNames;

		/// <summary>
		/// This and the next four characters are the only ones NormalizeSpecialChars replaces; the
		/// static constructor assigns them.
		/// </summary>
		private static char EnSpace;

		private static char EmSpace;

		private static char ThinSpace;

		private static char MinusSign;

		private static char FractionSlash;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 94, 66, 99, 110, 138, 136
			})]
		public static int GetEncodingFlags(string text, string fontName)
		{
			// The comparison is exact and case-sensitive, unlike the one in GetFontFamilyIndex, so
			// "symbol" in lower case, or a null fontName, goes through the text scan.
			if (String.instancehelper_equals("Symbol", fontName))
			{
				return GetSymbolEncodingFlags(text);
			}
			else
			{
				return GetTextEncodingFlags(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 122, 66, 105
			})]
		public static string GetStandardFontName(string fontName, int style, long charset)
		{
			// Charset 2 forces family 3 whatever the name, so ("Arial", 1, 2L) yields "Symbol" and
			// the style is ignored.
			int family = GetFontFamilyIndex(fontName, charset);
			return GetBaseFontName(family, style);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 130, 130, 115, 163, 110, 163, 136, 110, 101, 
				110, 101, 110, 133, 131
			})]
		public static int GetFontFamilyIndex(string fontName, long charset)
		{
			// The Symbol and ZapfDingbats checks run before family resolution, so these names are
			// never passed to ResolveFamily.
			if (String.instancehelper_equalsIgnoreCase(fontName, "Symbol") || charset == 2L)
			{
				return 3;
			}
			if (String.instancehelper_equalsIgnoreCase(fontName, "ZapfDingbats"))
			{
				return 4;
			}
			// Any resolved family other than the three compared names falls back to index 0, the
			// same index as SERIF, so an unrecognised font renders as Times.
			string family = cytanor.font.FontMapper.ResolveFamily(fontName);
			if (String.instancehelper_equalsIgnoreCase(family, "SERIF"))
			{
				return 0;
			}
			else
			{
				if (String.instancehelper_equalsIgnoreCase(family, "SANSSERIF"))
				{
					return 1;
				}
				else
				{
					if (String.instancehelper_equalsIgnoreCase(family, "MONOSPACED"))
					{
						return 2;
					}
					else
					{
						return 0;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				158, 123, 98, 100, 108, 127, 6, 3, 231, 70
			})]
		public static bool ContainsLogicalFamily(string str)
		{
			// A null argument returns false instead of being lower-cased.
			if ((object) str != null)
			{
				int index = 0;
				while (true)
				{
					if (index >= LogicalFamilyNames.Length)
					{
						break;
					}
					// Matching is by substring on the lower-cased input, so "MySerifFont" becomes
					// "myseriffont", contains "serif" and returns true, and any name containing
					// "dialog" also matches.
					string lower = String.instancehelper_toLowerCase(str);
					if (String.instancehelper_indexOf(lower, LogicalFamilyNames[index]) >= 0)
					{
						return true;
					}
					index++;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
			{
				159, 100, 66, 188, 99, 195, 99, 163, 131
			})]
		public static int MapStyleCode(long code)
		{
			// The long is truncated to int before the switch, so 4294967297L becomes 1 and maps to
			// 1. Codes 1 and 2 give 1, 4 gives 3, and every other value, including 0 and 3, gives
			// 5.
			switch ((int) code)
			{
				case 1:
				case 2:
				{
					return 1;
				}
				case 4:
				{
					return 3;
				}
				default:
				{
					return 5;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				158, 127, 98, 100, 108, 127, 6, 3, 231, 70
			})]
		public static bool ContainsGenericFamily(string str)
		{
			// Only the three generic names are tested here, so "Dialog" returns false, while
			// ContainsLogicalFamily returns true for it.
			if ((object) str != null)
			{
				int index = 0;
				while (true)
				{
					if (index >= GenericFamilyNames.Length)
					{
						break;
					}
					string lower = String.instancehelper_toLowerCase(str);
					if (String.instancehelper_indexOf(lower, GenericFamilyNames[index]) >= 0)
					{
						return true;
					}
					index++;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				158, 119, 130, 99, 103, 127, 2, 127, 89, 133, 
				110, 101, 126, 101, 110, 163
			})]
		public static bool IsBarcodeFont(string str)
		{
			if ((object) str == null)
			{
				return false;
			}
			// The checks are case-sensitive and no lower-casing is done, so "Code128" returns
			// false. When "code" is present, the result depends only on this line: "code128" is
			// true, while "idautomationcode" is false even though it starts with "idautomation".
			if (String.instancehelper_indexOf(str, "code") >= 0)
			{
				return String.instancehelper_indexOf(str, "bar") >= 0
					|| String.instancehelper_indexOf(str, "128") >= 0
					|| String.instancehelper_indexOf(str, "39") >= 0
					|| String.instancehelper_indexOf(str, "ean") >= 0;
			}
			// This test is reached only for names without "code", for example "ean13".
			if (String.instancehelper_startsWith(str, "ean"))
			{
				return true;
			}
			if (String.instancehelper_indexOf(str, "3 of 9") >= 0)
			{
				return true;
			}
			return String.instancehelper_startsWith(str, "idautomation");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				158, 113, 98, 99, 111, 105, 121, 100, 136, 108, 
				105, 100, 136, 108, 105, 100, 136, 234, 48, 234, 
				83, 100, 137
			})]
		public static string NormalizeSpecialChars(string str)
		{
			// The buffer is created only on the first replacement. A string with nothing to
			// replace is returned as the same reference, without copying.
			java.lang.StringBuffer buffer = null;
			int index = 0;
			while (true)
			{
				if (index >= String.instancehelper_length(str))
				{
					break;
				}
				int ch = String.instancehelper_charAt(str, index);
				if (ch == EnSpace || ch == EmSpace || ch == ThinSpace)
				{
					if (buffer == null)
					{
						buffer = new java.lang.StringBuffer(str);
					}
					// Each replacement swaps one char for one char, so the length and the loop
					// indexes stay valid while the buffer is edited.
					buffer.setCharAt(index, ' ');
				}
				else
				{
					if (ch == MinusSign)
					{
						if (buffer == null)
						{
							buffer = new java.lang.StringBuffer(str);
						}
						buffer.setCharAt(index, '-');
					}
					else
					{
						if (ch == FractionSlash)
						{
							if (buffer == null)
							{
								buffer = new java.lang.StringBuffer(str);
							}
							buffer.setCharAt(index, '/');
						}
					}
				}
				index++;
			}
			// For example, a digit, then MinusSign, then a digit becomes "5-3" when the digits are
			// 5 and 3.
			if (buffer != null)
			{
				str = buffer.toString();
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 119, 66, 101, 157, 103, 134, 103, 166, 217, 
				103, 134, 103, 134, 103, 134, 103, 230, 69, 185, 
				103, 134, 103, 131, 103, 131, 103, 227, 69, 185, 
				103, 131, 103, 131, 103, 131, 231, 69
			})]
		private static string GetBaseFontName(int family, int style)
		{
			// Only the low two bits of the style are used: 1 selects the bold name, 2 the oblique
			// or italic name, and 3 both. Style 7 therefore gives 7 & 3 = 3, which is
			// "Helvetica-BoldOblique" for family 1.
			int variant = style & 3;
			// Family indexes are those produced by GetFontFamilyIndex: 0 Times, 1 Helvetica, 2
			// Courier, 3 Symbol, 4 ZapfDingbats. Families 3 and 4 ignore the style.
			switch (family)
			{
				case 3:
				{
					return "Symbol";
				}
				case 4:
				{
					return "ZapfDingbats";
				}
				case 1:
				{
					switch (variant)
					{
						case 1:
						{
							return "Helvetica-Bold";
						}
						case 2:
						{
							return "Helvetica-Oblique";
						}
						case 3:
						{
							return "Helvetica-BoldOblique";
						}
						default:
						{
							return "Helvetica";
						}
					}
				}
				case 2:
				{
					switch (variant)
					{
						case 1:
						{
							return "Courier-Bold";
						}
						case 2:
						{
							return "Courier-Oblique";
						}
						case 3:
						{
							return "Courier-BoldOblique";
						}
						default:
						{
							return "Courier";
						}
					}
				}
				// Any index outside 0 to 4 falls through to the Times names.
				case 0:
				default:
				{
					switch (variant)
					{
						case 1:
						{
							return "Times-Bold";
						}
						case 2:
						{
							return "Times-Italic";
						}
						case 3:
						{
							return "Times-BoldItalic";
						}
						default:
						{
							return "Times-Roman";
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 90, 98, 99, 108, 105, 105, 105, 133, 113, 
				133, 163, 227, 52, 234, 79, 101, 108, 106, 106, 
				115, 133, 131, 227, 56, 231, 76, 101, 110, 107, 
				115, 99, 227, 60, 233, 72
			})]
		private static int GetTextEncodingFlags([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] string str)
		{
			// The first scan stops at the first character that fails IsWinAnsiChar and classifies
			// that character alone. If none fails, as with an empty string, the result stays 1.
			int flags = 1;
			int index = 0;
			while (true)
			{
				if (index >= String.instancehelper_length(str))
				{
					break;
				}
				int ch = String.instancehelper_charAt(str, index);
				if (!IsWinAnsiChar(ch))
				{
					if (IsSymbolChar(ch))
					{
						flags = 2;
						break;
					}
					// A character that is neither a symbol character nor CJK counts as western
					// here, so it leads to 4.
					if (IsWesternChar(ch) || !IsCjkChar(ch))
					{
						flags = 4;
						break;
					}
					flags = 8;
					break;
				}
				index++;
			}
			// The symbol result is rechecked from the start of the string, because earlier WinAnsi
			// characters may not be symbol characters. "1" followed by char 8704 stays 2, since
			// IsSymbolChar accepts both. "A" followed by char 8704 drops to 4, because 65 fails
			// IsSymbolChar.
			if (flags == 2)
			{
				int symbolIndex = 0;
				while (true)
				{
					if (symbolIndex >= String.instancehelper_length(str))
					{
						break;
					}
					int symbolChar = String.instancehelper_charAt(str, symbolIndex);
					if (!IsSymbolChar(symbolChar))
					{
						if (IsWesternChar(symbolChar) || !IsCjkChar(symbolChar))
						{
							flags = 4;
							break;
						}
						flags = 8;
						break;
					}
					symbolIndex++;
				}
			}
			// One CJK character that is not western promotes the result to 8. In the "A" plus 8704
			// example, neither char passes IsCjkChar, so the result stays 4.
			if (flags == 4)
			{
				int westernIndex = 0;
				while (true)
				{
					if (westernIndex >= String.instancehelper_length(str))
					{
						break;
					}
					int westernChar = String.instancehelper_charAt(str, westernIndex);
					if (!IsWesternChar(westernChar) && IsCjkChar(westernChar))
					{
						flags = 8;
						break;
					}
					westernIndex++;
				}
			}
			return flags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 78, 66, 99, 99, 99, 100, 131, 111, 106, 
				106, 99, 100, 106, 163, 100, 118, 106, 227, 52, 
				234, 82, 100, 131, 100, 131, 100, 131
			})]
		private static int GetSymbolEncodingFlags(string str)
		{
			// Each of the three candidates starts set and is cleared by a character that rules it
			// out. A null string returns 0 before any scan.
			int singleByte = 1;
			int symbol = 1;
			int cjk = 1;
			if ((object) str == null)
			{
				return 0;
			}
			int index = 0;
			while (true)
			{
				if (index >= String.instancehelper_length(str))
				{
					break;
				}
				int ch = String.instancehelper_charAt(str, index);
				// Characters up to 255 are ignored entirely, so an empty string or one made only
				// of such characters returns 1.
				if (ch > 255)
				{
					singleByte = 0;
					if (symbol != 0 && !IsSymbolChar(ch))
					{
						symbol = 0;
					}
					// CJK membership is tested only after the symbol candidate has been cleared,
					// and values 61440 to 61695 never clear it. For example, char 61441 fails
					// IsSymbolChar and is skipped here, while a following char 12288 passes
					// IsCjkChar, so the result is 8.
					if (symbol == 0 && cjk != 0)
					if (ch < 61440 || ch > 61695)
					{
						if (!IsCjkChar(ch))
						{
							cjk = 0;
						}
					}
				}
				index++;
			}
			// Results are chosen in this order: single-byte 1, symbol 2, CJK 8, otherwise 4.
			if (singleByte != 0)
			{
				return 1;
			}
			if (symbol != 0)
			{
				return 2;
			}
			if (cjk != 0)
			{
				return 8;
			}
			return 4;
		}

		[LineNumberTable(new byte[]
			{
				159, 68, 130, 105, 131, 105, 131, 105, 163, 105, 
				131, 105, 131, 105, 163, 105, 163, 105, 131, 105, 
				131, 105, 131, 105, 163, 105, 131, 105, 131, 105, 
				131, 105, 131, 105, 131, 105, 131, 105, 131, 105, 
				131, 105, 131, 105, 131, 105, 131, 105, 131, 105, 
				163, 105, 131, 105, 163, 105, 131, 105, 163, 105, 
				131, 105, 163, 105, 131, 105, 163, 105, 131, 105, 
				163, 105, 131, 105, 131, 105, 163, 113, 163
			})]
		private static bool IsWinAnsiChar(int i)
		{
			// Every value below 256 is accepted. Above that, the thresholds ascend and each test
			// assumes all earlier ones failed: 339 passes "< 340" and returns true, while 400 hits
			// "< 402" and returns false. A new range must be inserted in ascending order.
			if (i < 256)
			{
				return true;
			}
			if (i < 338)
			{
				return false;
			}
			if (i < 340)
			{
				return true;
			}
			if (i < 352)
			{
				return false;
			}
			if (i < 354)
			{
				return true;
			}
			if (i < 402)
			{
				return false;
			}
			if (i == 402)
			{
				return true;
			}
			if (i < 710)
			{
				return false;
			}
			if (i == 710)
			{
				return true;
			}
			if (i < 732)
			{
				return false;
			}
			if (i == 732)
			{
				return true;
			}
			if (i < 8194)
			{
				return false;
			}
			if (i < 8196)
			{
				return true;
			}
			if (i < 8201)
			{
				return false;
			}
			if (i == 8201)
			{
				return true;
			}
			if (i < 8211)
			{
				return false;
			}
			if (i < 8213)
			{
				return true;
			}
			if (i < 8216)
			{
				return false;
			}
			if (i < 8219)
			{
				return true;
			}
			if (i < 8220)
			{
				return false;
			}
			if (i < 8223)
			{
				return true;
			}
			if (i < 8225)
			{
				return false;
			}
			if (i < 8227)
			{
				return true;
			}
			if (i < 8230)
			{
				return false;
			}
			if (i == 8230)
			{
				return true;
			}
			if (i < 8240)
			{
				return false;
			}
			if (i == 8240)
			{
				return true;
			}
			if (i < 8249)
			{
				return false;
			}
			if (i < 8251)
			{
				return true;
			}
			if (i < 8260)
			{
				return false;
			}
			if (i == 8260)
			{
				return true;
			}
			if (i < 8364)
			{
				return false;
			}
			if (i == 8364)
			{
				return true;
			}
			if (i < 8482)
			{
				return false;
			}
			if (i == 8482)
			{
				return true;
			}
			if (i == 8722)
			{
				return true;
			}
			// Above 8482, only 8722, 65532 and 65533 are accepted.
			if (i == 65532 || i == 65533)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
			{
				159, 35, 130, 108, 102, 221, 131, 163, 102, 223, 
				1, 131, 131, 102, 163, 255, 51, 72, 131, 163, 
				108, 105, 163, 108, 255, 160, 124, 84, 131, 163, 
				255, 93, 75, 131, 163, 108, 105, 131, 105, 131, 
				105, 131, 105, 131, 105, 187, 131, 131, 105, 255, 
				64, 74, 131, 163, 105, 163, 108, 255, 51, 72, 
				131, 131, 105, 131, 163, 108, 255, 121, 77, 163
			})]
		private static bool IsSymbolChar(int i)
		{
			// The range is split at 247, 8591, 8839 and 9829. Values from 9830 upward all return
			// false.
			if (i <= 247)
			{
				// Below 63, everything except 34, 36 and 39 is accepted, so 33 is true and 34 is
				// false. From 63 to 122, only 91, 93 and 95 are accepted.
				if (i < 63)
				{
					switch (i)
					{
						case 34:
						case 36:
						case 39:
						{
							return false;
						}
						default:
						{
							return true;
						}
					}
				}
				if (i <= 122)
				{
					switch (i)
					{
						case 91:
						case 93:
						case 95:
						{
							return true;
						}
						default:
						{
							return false;
						}
					}
				}
				if (i <= 126)
				{
					return true;
				}
				switch (i)
				{
					case 169:
					case 172:
					case 174:
					case 176:
					case 177:
					case 215:
					case 247:
					{
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			// Between 248 and 8591, values up to 912 are rejected, 913 to 982 are accepted apart
			// from the listed gaps, and above that only the listed points pass.
			if (i < 8592)
			{
				if (i <= 912)
				{
					return false;
				}
				if (i <= 982)
				{
					switch (i)
					{
						case 930:
						case 938:
						case 939:
						case 940:
						case 941:
						case 942:
						case 943:
						case 944:
						case 970:
						case 971:
						case 972:
						case 973:
						case 974:
						case 975:
						case 976:
						case 977:
						case 979:
						case 980:
						{
							return false;
						}
						default:
						{
							return true;
						}
					}
				}
				switch (i)
				{
					case 8211:
					case 8212:
					case 8213:
					case 8230:
					case 8242:
					case 8243:
					case 8260:
					case 8402:
					case 8482:
					case 8501:
					{
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			if (i <= 8839)
			{
				if (i <= 8596)
				{
					return true;
				}
				if (i < 8656)
				{
					return false;
				}
				if (i <= 8660)
				{
					return true;
				}
				if (i < 8704)
				{
					return false;
				}
				if (i <= 8713)
				{
					// Inside 8704 to 8713, for example, 8705 is false and 8709 is true.
					return i != 8705 && i != 8708;
				}
				if (i < 8743)
				{
					switch (i)
					{
						case 8717:
						case 8719:
						case 8721:
						case 8722:
						case 8729:
						case 8730:
						case 8733:
						case 8734:
						case 8736:
						{
							return true;
						}
						default:
						{
							return false;
						}
					}
				}
				if (i <= 8747)
				{
					return true;
				}
				if (i < 8834)
				{
					switch (i)
					{
						case 8756:
						case 8773:
						case 8776:
						case 8800:
						case 8801:
						case 8805:
						case 8828:
						{
							return true;
						}
						default:
						{
							return false;
						}
					}
				}
				// In 8834 to 8839, only 8837 is rejected.
				return i != 8837;
			}
			if (i < 9830)
			{
				switch (i)
				{
					case 8853:
					case 8855:
					case 8869:
					case 8901:
					case 9001:
					case 9002:
					case 9472:
					case 9670:
					case 9674:
					case 9824:
					case 9827:
					case 9829:
					{
						return true;
					}
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				158, 248, 130, 102, 131, 106, 163, 105, 131, 105, 
				131, 105, 105, 131, 195, 105, 131, 105, 131, 105, 
				163, 105, 131, 105, 131, 105, 131, 105, 131, 105, 
				131, 105, 131, 105, 131, 113, 131, 105, 131, 105, 
				131, 105, 131, 113, 131, 105, 131, 105, 131, 113, 
				131, 105, 131, 113, 131, 105, 131, 105, 131, 105, 
				131, 105, 131, 105, 131, 105, 131, 105, 163, 105, 
				131, 105, 163, 105, 131, 121, 163, 105, 131, 105, 
				163, 105, 131, 105, 163, 105, 131, 105, 138, 105, 
				131, 105, 131, 105, 163, 121, 131, 121, 131, 105, 
				131, 113, 131, 105, 131, 105, 131, 105, 131, 105, 
				131, 105, 131, 105, 131, 105, 131, 105, 131, 105, 
				131, 105, 163, 105, 131, 105, 163, 105, 131, 105, 
				131, 105, 138, 105, 138, 105, 131, 105, 131, 105, 
				227, 71, 105, 131, 105, 163, 105, 131, 105, 163, 
				105, 131, 105, 163, 105, 131, 105, 163, 105, 131, 
				105, 163, 105, 131, 105, 163, 105, 131, 105, 163, 
				105, 131, 113, 163, 105, 131, 105, 163, 105, 131, 
				105, 163, 105, 131, 105, 163, 105, 131, 105, 163, 
				105, 131, 105, 163
			})]
		private static bool IsWesternChar(int i)
		{
			// Values below 126 are accepted. Values 126 to 159 return false whether or not the
			// private-use check fires.
			if (i < 126)
			{
				return true;
			}
			// This check runs for every value from 126 upward. The private-area branches further
			// down therefore apply only to values that FontMapper.IsPrivateUse does not flag.
			if (cytanor.font.FontMapper.IsPrivateUse((char) i))
			{
				return false;
			}
			// Like IsWinAnsiChar, this is an ascending threshold chain, where each test assumes
			// all earlier ones failed, so order must be kept.
			if (i < 160)
			{
				return false;
			}
			if (i < 384)
			{
				return true;
			}
			if (i < 416)
			{
				if (i == 402)
				{
					return true;
				}
				return false;
			}
			if (i < 433)
			{
				return true;
			}
			if (i < 455)
			{
				return false;
			}
			if (i < 461)
			{
				return true;
			}
			if (i < 506)
			{
				return false;
			}
			if (i < 512)
			{
				return true;
			}
			if (i < 536)
			{
				return false;
			}
			if (i < 542)
			{
				return true;
			}
			if (i < 562)
			{
				return false;
			}
			if (i < 564)
			{
				return true;
			}
			if (i < 710)
			{
				return false;
			}
			if (i < 712 || i == 713)
			{
				return true;
			}
			if (i < 728)
			{
				return false;
			}
			if (i < 734)
			{
				return true;
			}
			if (i == 894)
			{
				return true;
			}
			if (i < 900 || i == 975)
			{
				return false;
			}
			if (i < 978)
			{
				return true;
			}
			if (i < 981)
			{
				return false;
			}
			if (i < 983 || i == 986)
			{
				return true;
			}
			if (i == 988)
			{
				return true;
			}
			if (i < 989 || i == 991)
			{
				return false;
			}
			if (i < 993)
			{
				return true;
			}
			if (i < 1008)
			{
				return false;
			}
			if (i == 1008)
			{
				return true;
			}
			if (i < 1025)
			{
				return false;
			}
			if (i < 1120)
			{
				return true;
			}
			if (i < 1122)
			{
				return false;
			}
			if (i < 1124)
			{
				return true;
			}
			if (i < 1138)
			{
				return false;
			}
			if (i < 1142)
			{
				return true;
			}
			if (i < 1168)
			{
				return false;
			}
			if (i < 1170 || i == 1216 || i == 1241)
			{
				return true;
			}
			if (i < 7808)
			{
				return false;
			}
			if (i < 7814)
			{
				return true;
			}
			if (i < 7840)
			{
				return false;
			}
			if (i < 7929)
			{
				return true;
			}
			if (i < 7936)
			{
				return false;
			}
			// Values 7936 to 8190 are decided by IsGreekExtendedChar. Values 8191 to 8209 other
			// than 8208 return false at the next tests.
			if (i < 8191)
			{
				return IsGreekExtendedChar(i);
			}
			if (i == 8208)
			{
				return true;
			}
			if (i < 8210)
			{
				return false;
			}
			if (i < 8214)
			{
				return true;
			}
			if (i < 8216 || i == 8219 || i == 8223)
			{
				return false;
			}
			if (i < 8227 || i == 8230 || i == 8240)
			{
				return true;
			}
			if (i < 8249)
			{
				return false;
			}
			if (i < 8251 || i == 8260)
			{
				return true;
			}
			if (i < 8304)
			{
				return false;
			}
			if (i == 8304)
			{
				return true;
			}
			if (i < 8308)
			{
				return false;
			}
			if (i < 8315)
			{
				return true;
			}
			if (i < 8317)
			{
				return false;
			}
			if (i < 8330)
			{
				return true;
			}
			if (i < 8333)
			{
				return false;
			}
			if (i < 8335)
			{
				return true;
			}
			if (i < 8353)
			{
				return false;
			}
			if (i == 8353)
			{
				return true;
			}
			if (i < 8355)
			{
				return false;
			}
			if (i < 8357)
			{
				return true;
			}
			if (i < 8359)
			{
				return false;
			}
			if (i == 8359)
			{
				return true;
			}
			// Only values from 8360 to 57343 reach IsWesternSymbolChar, because every smaller
			// value has returned by this point.
			if (i < 57344)
			{
				return IsWesternSymbolChar(i);
			}
			// Values 57344 to 57759 are delegated, and IsPrivateAreaWesternChar rejects 14 of
			// them.
			if (i < 57760)
			{
				return IsPrivateAreaWesternChar(i);
			}
			if (i < 57856)
			{
				return false;
			}
			if (i < 57877)
			{
				return true;
			}
			if (i < 58112)
			{
				return false;
			}
			if (i < 58128)
			{
				return false;
			}
			if (i < 58138)
			{
				return true;
			}
			if (i < 58144)
			{
				return false;
			}
			if (i < 58146)
			{
				return true;
			}
			if (i < 61421)
			{
				return false;
			}
			if (i < 61423)
			{
				return true;
			}
			if (i < 61425)
			{
				return false;
			}
			if (i < 61428)
			{
				return true;
			}
			if (i < 61429)
			{
				return false;
			}
			if (i < 61432)
			{
				return true;
			}
			if (i < 63016)
			{
				return false;
			}
			if (i < 63232)
			{
				return true;
			}
			if (i < 63328)
			{
				return false;
			}
			if (i < 63355)
			{
				return true;
			}
			if (i < 63393)
			{
				return false;
			}
			if (i < 63395 || i == 63407)
			{
				return true;
			}
			if (i < 63412)
			{
				return false;
			}
			if (i == 63412)
			{
				return true;
			}
			if (i < 63416)
			{
				return false;
			}
			if (i == 63416)
			{
				return true;
			}
			if (i < 63423)
			{
				return false;
			}
			if (i == 63423)
			{
				return true;
			}
			if (i < 63456)
			{
				return false;
			}
			if (i < 63488)
			{
				return true;
			}
			// From 64256 upward, only 64256 to 64261 are accepted: 64258 is true and 64262 is
			// false.
			if (i < 64256)
			{
				return false;
			}
			if (i == 64261)
			{
				return true;
			}
			if (i < 64261)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
			{
				158, 165, 130, 255, 160, 85, 79, 131
			})]
		private static bool IsPrivateAreaWesternChar(int i)
		{
			// This is called only for 57344 to 57759, so the listed values are the only rejected
			// points in that span.
			switch (i)
			{
				case 57538:
				case 57539:
				case 57551:
				case 57557:
				case 57559:
				case 57560:
				case 57602:
				case 57609:
				case 57610:
				case 57611:
				case 57612:
				case 57613:
				case 57614:
				case 57615:
				{
					return false;
				}
				default:
				{
					return true;
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 158, 66, 108, 255, 160, 155, 84, 168, 255, 
				160, 225, 89, 163
			})]
		private static bool IsWesternSymbolChar(int i)
		{
			// This is an explicit allow-list split at 8729. Any value not listed, for example
			// 8468, returns false.
			if (i < 8729)
			{
				switch (i)
				{
					case 8467:
					case 8470:
					case 8482:
					case 8486:
					case 8494:
					case 8531:
					case 8532:
					case 8539:
					case 8540:
					case 8541:
					case 8542:
					case 8592:
					case 8594:
					case 8706:
					case 8710:
					case 8719:
					case 8721:
					case 8722:
					case 8725:
					{
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			else
			{
				switch (i)
				{
					case 8729:
					case 8730:
					case 8734:
					case 8747:
					case 8776:
					case 8800:
					case 8804:
					case 8805:
					case 9632:
					case 9654:
					case 9655:
					case 9664:
					case 9665:
					case 9670:
					case 9673:
					case 9674:
					case 9744:
					case 9745:
					case 10003:
					case 10035:
					case 10036:
					case 10086:
					case 10087:
					case 10147:
					{
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 143, 98, 108, 255, 160, 85, 79, 168, 255, 
				107, 76, 163
			})]
		private static bool IsGreekExtendedChar(int i)
		{
			// This is called only for 7936 to 8190. It accepts the whole span except the listed
			// values, split at 8117 so each switch stays small.
			if (i < 8117)
			{
				switch (i)
				{
					case 7958:
					case 7959:
					case 7966:
					case 7967:
					case 8006:
					case 8007:
					case 8014:
					case 8015:
					case 8024:
					case 8026:
					case 8028:
					case 8030:
					case 8062:
					case 8063:
					{
						return false;
					}
					default:
					{
						return true;
					}
				}
			}
			else
			{
				switch (i)
				{
					case 8117:
					case 8128:
					case 8133:
					case 8148:
					case 8149:
					case 8156:
					case 8175:
					case 8176:
					case 8177:
					case 8181:
					case 8189:
					{
						return false;
					}
					default:
					{
						return true;
					}
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 132, 66, 105, 163, 105, 163, 105, 163
			})]
		private static bool IsCjkChar(int i)
		{
			// Two spans are accepted: 4352 to 4607 and everything from 12288 upward. For example,
			// 4400 is true, 8704 is false and 12288 is true.
			if (i < 4352)
			{
				return false;
			}
			if (i < 4608)
			{
				return true;
			}
			if (i < 12288)
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
			{
				159, 135, 162, 127, 5, 191, 21, 107, 107, 107, 
				107
			})]
		static PdfFontMapper()
		{
			// The arrays and characters must be assigned before any static method runs. The static
			// constructor guarantees this on first use of the class.
			GenericFamilyNames = new string[]
				{
				"sansserif", 
				"serif", 
				"monospaced"
				};
			LogicalFamilyNames = new string[]
				{
				"sansserif", 
				"serif", 
				"monospaced", 
				"dialog", 
				"dialoginput"
				};
			// The three space characters become ' ', MinusSign becomes '-' and FractionSlash
			// becomes '/' in NormalizeSpecialChars.
			EnSpace = '\u2002';
			EmSpace = '\u2003';
			ThinSpace = '\u2009';
			MinusSign = '−';
			FractionSlash = '⁄';
		}

		/// <summary>
		/// Every member is static, and this constructor is internal.
		/// </summary>
		internal PdfFontMapper()
		{
		}
	}
}
