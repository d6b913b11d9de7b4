/*
 * Checks and converts text for PDF output. ConvertToPdfEncoding maps each character to its
 * single-byte PDF code through a reverse table, which is built on first use by running
 * PdfCodeToUnicode over codes 0 to 255. SanitizeText rejects control, format, private-use,
 * surrogate and other unwanted characters. It turns Unicode spaces into ASCII spaces, drops
 * ignorable characters, and then rejects mixed text direction. Both methods record the 1-based
 * position of every bad character before throwing a single IllegalArgumentException, whose
 * localized message comes from Messages and includes a help link.
 */
using System.Runtime.CompilerServices;
using cytanor.viewer.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.viewer.exportdlg.check
{
	[SourceFile("SourceFile")]
	public class PdfCharacterChecker : Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static readonly char[] spaceChars;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static readonly char[] ignoredChars;

		/// <summary>
		/// Glyphs for PDF codes 24 to 31, indexed by code minus 24.
		/// </summary>
		private static readonly char[] lowGlyphs;

		/// <summary>
		/// Glyphs for PDF codes 128 to 160, indexed by code minus 128; for example, '€' at index 32
		/// stands for code 160.
		/// </summary>
		private static readonly char[] highGlyphs;

		[Signature("Ljava/util/Hashtable<Ljava/lang/Character;Ljava/lang/Character;>;")]
		private static Hashtable unicodeToPdf;

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 255, 126, 87, 255, 160, 152, 71,
			159, 45
		})]
		static PdfCharacterChecker()
		{
			spaceChars = new char[]
			{
				'\u00a0',
				'\u1680',
				'\u2000',
				'\u2001',
				'\u2002',
				'\u2003',
				'\u2004',
				'\u2005',
				'\u2006',
				'\u2007',
				'\u2008',
				'\u2009',
				'\u200a',
				'\u200b',
				'\u202f',
				'\u205f',
				'\u3000'
			};
			ignoredChars = new char[]
			{
				'\u00ad',
				'\u034f',
				'᠆',
				'\u180b',
				'\u180c',
				'\u180d',
				'\u200b',
				'\u200c',
				'\u200d',
				'\u2060',
				'\ufe00',
				'\ufe01',
				'\ufe02',
				'\ufe03',
				'\ufe04',
				'\ufe05',
				'\ufe06',
				'\ufe07',
				'\ufe08',
				'\ufe09',
				'\ufe0a',
				'\ufe0b',
				'\ufe0c',
				'\ufe0d',
				'\ufe0e',
				'\ufe0f',
				'\ufeff'
			};
			lowGlyphs = new char[8] { '˘', 'ˇ', 'ˆ', '˙', '˝', '˛', '˚', '˜' };
			highGlyphs = new char[33]
			{
				'•', '†', '‡', '…', '—', '–', 'ƒ', '⁄', '‹', '›',
				'−', '‰', '„', '“', '”', '‘', '’', '‚', '™', 'ﬁ',
				'ﬂ', 'Ł', 'Œ', 'Š', 'Ÿ', 'Ž', 'ı', 'ł', 'œ', 'š',
				'ž', '\0', '€'
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Setup()
		{
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 104, 107, 107, 115, 105, 238, 61,
			231, 71, 103, 100, 100, 113, 107, 121, 101, 101,
			138, 107, 132, 143, 239, 52, 236, 79, 101, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ConvertToPdfEncoding(string str)
		{
			if (unicodeToPdf == null)
			{
				unicodeToPdf = new Hashtable();
				// Later puts overwrite earlier ones for the same Unicode key.
				for (int i = 0; i <= 255; i++)
				{
					Character unicode = new Character(PdfCodeToUnicode((char)i));
					Character code = new Character((char)i);
					unicodeToPdf.put(unicode, code);
				}
			}
			StringBuffer result = new StringBuffer();
			StringBuffer invalidPositions = null;
			bool multiple = false;
			for (int j = 0; j < String.instancehelper_length(str); j++)
			{
				char ch = String.instancehelper_charAt(str, j);
				Character mapped = (Character)unicodeToPdf.get(new Character(ch));
				// Characters absent from the table are invalid: for example, U+00A0 has no entry
				// because code 160 maps to '€', and codes 24 to 31 map to glyphs instead of
				// themselves.
				if (mapped == null)
				{
					if (invalidPositions == null)
					{
						invalidPositions = new StringBuffer();
					}
					else
					{
						invalidPositions.append(',');
						multiple = true;
					}
					// The loop continues past invalid characters, so "a?b?" with two unmapped
					// characters reports "2,4" with multiple set.
					invalidPositions.append(j + 1);
					continue;
				}
				// Each output char holds a code from 0 to 255, so "a€" becomes 'a' followed by
				// char 160.
				result.append(mapped.charValue());
			}
			if (invalidPositions != null)
			{
				ThrowInvalidCharsError(invalidPositions, multiple);
			}
			return result.toString();
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[] { 159, 107, 66, 103, 99, 99, 111, 106, 155, 145, 143, 145, 143, 140, 140, 204, 111, 108, 177, 138, 163, 100, 137, 99, 138, 235, 28, 234, 103, 100, 168, 105, 133, 134 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SanitizeText(string str)
		{
			StringBuffer result = new StringBuffer();
			StringBuffer invalidPositions = null;
			bool multiple = false;
			for (int i = 0; i < String.instancehelper_length(str); i++)
			{
				char ch = String.instancehelper_charAt(str, i);
				// Type 18 is Character.PRIVATE_USE and 19 is Character.SURROGATE. Because this
				// test runs before the space and ignore checks, characters that are also in
				// ignoredChars, such as U+200C, are reported instead of being dropped.
				if (IsControlChar(ch) || IsInvisibleFormatChar(ch) || Character.getType(ch) == 18 || IsNonCharacter(ch) || Character.getType(ch) == 19 || IsSpecialChar(ch) || IsIdeographicDescriptionChar(ch) || IsDirectionalOrDeprecatedChar(ch) || IsTagChar(ch))
				{
					if (invalidPositions == null)
					{
						invalidPositions = new StringBuffer();
					}
					else
					{
						multiple = true;
						invalidPositions.append(',');
					}
					invalidPositions.append(i + 1);
				}
				else if (Contains(ch, spaceChars))
				{
					result.append(' ');
				}
				else if (!Contains(ch, ignoredChars))
				{
					result.append(ch);
				}
			}
			if (invalidPositions != null)
			{
				ThrowInvalidCharsError(invalidPositions, multiple);
			}
			// The direction check runs on the cleaned text, after spaces are normalized and
			// ignored characters removed.
			int directionality = CheckDirectionality(result);
			if (directionality != 0)
			{
				ThrowCharCombinationError();
			}
			return result.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 97, 67, 102, 131, 102, 140, 105, 163,
			105, 175, 113, 131
		})]
		private static char PdfCodeToUnicode(char ch)
		{
			int code = ch;
			// Codes below 24, 32 to 127 and 161 to 255 map to the same code point; the other
			// ranges come from the glyph tables. For example, code 26 gives lowGlyphs[2] and code
			// 130 gives highGlyphs[2].
			if (code < 24)
			{
				return (char)code;
			}
			if (code < 32)
			{
				return lowGlyphs[code - 24];
			}
			if (code < 128)
			{
				return (char)code;
			}
			if (code <= 160)
			{
				return highGlyphs[code - 128];
			}
			if (code > 160 && code <= 255)
			{
				return (char)code;
			}
			return '\0';
		}

		[LineNumberTable(new byte[] { 159, 82, 65, 67 })]
		private static bool IsControlChar(char ch)
		{
			int code = ch;
			// C0 controls plus DEL.
			return (code >= 0 && code <= 31) || code == 127;
		}

		[LineNumberTable(new byte[] { 159, 80, 161, 67 })]
		private static bool IsInvisibleFormatChar(char ch)
		{
			int code = ch;
			// Codes 128 to 159 are the C1 control range.
			if (code >= 128 && code <= 159)
			{
				return true;
			}
			switch (code)
			{
			case 1757:
			case 1807:
			case 6158:
			case 8204:
			case 8205:
			case 8232:
			case 8233:
			case 8288:
			case 8289:
			case 8290:
			case 8291:
				return true;
			}
			return (code >= 8298 && code <= 8303) || code == 65279 || (code >= 65529 && code <= 65532);
		}

		[LineNumberTable(new byte[] { 159, 73, 65, 67 })]
		private static bool IsNonCharacter(char ch)
		{
			int code = ch;
			return (code >= 64976 && code <= 65007)
				|| (code >= 65534 && code <= 65535)
				|| (code >= 131070 && code <= 131071)
				|| (code >= 196606 && code <= 196607)
				|| (code >= 262142 && code <= 262143)
				|| (code >= 327678 && code <= 327679)
				|| (code >= 393214 && code <= 393215)
				|| (code >= 458750 && code <= 458751)
				|| (code >= 524286 && code <= 524287)
				|| (code >= 589822 && code <= 589823)
				|| (code >= 655358 && code <= 655359)
				|| (code >= 720894 && code <= 720895)
				|| (code >= 786430 && code <= 786431)
				|| (code >= 851966 && code <= 851967)
				|| (code >= 917502 && code <= 917503)
				|| (code >= 983038 && code <= 983039)
				|| (code >= 1048574 && code <= 1048575)
				|| (code >= 1114110 && code <= 1114111);
		}

		[LineNumberTable(new byte[] { 159, 67, 161, 67 })]
		private static bool IsSpecialChar(char ch)
		{
			int code = ch;
			return code >= 65529 && code <= 65533;
		}

		[LineNumberTable(new byte[] { 159, 63, 129, 67 })]
		private static bool IsIdeographicDescriptionChar(char ch)
		{
			int code = ch;
			return code >= 12272 && code <= 12283;
		}

		[LineNumberTable(new byte[] { 159, 60, 65, 67 })]
		private static bool IsDirectionalOrDeprecatedChar(char ch)
		{
			int code = ch;
			switch (code)
			{
			case 832:
			case 833:
			case 8206:
			case 8207:
			case 8234:
			case 8235:
			case 8236:
			case 8237:
			case 8238:
			case 8298:
			case 8299:
			case 8300:
			case 8301:
			case 8302:
			case 8303:
				return true;
			default:
				return false;
			}
		}

		[LineNumberTable(new byte[] { 159, 50, 129, 67 })]
		private static bool IsTagChar(char ch)
		{
			int code = ch;
			return code == 917505 || (code >= 917536 && code <= 917631);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 43, 98, 108, 109
		})]
		private static void ThrowCharCombinationError()
		{
			string helpLink = Messages.getMsg("export.pdfEncryption.linkToHelp");
			string message = Messages.getMsg("export.pdfEncryption.errorCharCombination", helpLink);
			throw new IllegalArgumentException(message);
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 97, 67, 104, 103, 3, 231, 70
		})]
		private static bool Contains(char ch, char[] charr)
		{
			int code = ch;
			// Linear search; the arrays hold at most 27 entries.
			for (int i = 0; i < charr.Length; i++)
			{
				if (code == charr[i])
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 47, 129, 67, 108, 117, 100, 143, 141
		})]
		private static void ThrowInvalidCharsError(StringBuffer sb, bool multiple)
		{
			string helpLink = Messages.getMsg("export.pdfEncryption.linkToHelp");
			object[] args = new object[2]
			{
				sb.toString(),
				helpLink
			};
			// Picks the plural message when more than one position was recorded; the position list
			// is argument 0 and the help link argument 1.
			string text = (multiple ? Messages.getMsg("export.pdfEncryption.errorChars", args) : Messages.getMsg("export.pdfEncryption.errorChar", args));
			throw new IllegalArgumentException(text);
		}

		[LineNumberTable(new byte[]
		{
			159, 92, 66, 99, 99, 99, 99, 113, 107, 110,
			138, 101, 133, 100, 163, 109, 131, 101, 107, 131,
			103, 227, 44, 236, 88, 103, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int CheckDirectionality(StringBuffer sb)
		{
			// Returns 0 when the direction is acceptable. Values 1, 2 and 3 are returned as noted
			// below, and SanitizeText rejects any nonzero result.
			bool startsRightToLeft = false;
			bool endsRightToLeft = false;
			bool hasRightToLeft = false;
			bool hasLeftToRight = false;
			for (int i = 0; i < sb.length(); i++)
			{
				char ch = sb.charAt(i);
				// Directionality 1 and 2 are the strong right-to-left classes, and 0 is strong
				// left-to-right; numbers and neutral characters count as neither.
				if (Character.getDirectionality(ch) == 1 || Character.getDirectionality(ch) == 2)
				{
					if (i == 0)
					{
						startsRightToLeft = true;
					}
					else if (!startsRightToLeft)
					{
						// Returns 1 when a right-to-left character appears after the first
						// position in text that did not start right-to-left, as in "aש".
						return 1;
					}
					if (i == sb.length() - 1)
					{
						endsRightToLeft = true;
					}
					hasRightToLeft = true;
				}
				else if (Character.getDirectionality(ch) == 0)
				{
					hasLeftToRight = true;
				}
				if (hasRightToLeft && hasLeftToRight)
				{
					// Returns 2 as soon as both strong directions have been seen, as in "שa".
					return 2;
				}
			}
			if (hasRightToLeft && !endsRightToLeft)
			{
				// Returns 3 when the text contains right-to-left characters but its last character
				// is not one, as in "ש1". A single right-to-left character both starts and ends
				// the text, so it returns 0.
				return 3;
			}
			return 0;
		}
	}
}
