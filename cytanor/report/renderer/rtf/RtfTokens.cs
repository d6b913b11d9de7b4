using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.font.unicode;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Holds RTF fragments pre-encoded as byte arrays, all assigned once in the static constructor,
	/// plus helpers that inspect or write RTF bytes.
	/// </summary>
	[SourceFile("SourceFile")]
	internal class RtfTokens : java.lang.Object
	{
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DefaultFontToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] FontGroupStartToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] FontTableEndToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] PosXToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] PosYToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawingObjectStartToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosXToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosYToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosXSizeToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosYSizeToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosPageXToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] DrawPosPageYToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] AbsWidthToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] AbsHeightToken;

		/// <summary>
		/// Written only by WriteHyperlink, always in the order field start, instruction, escaped
		/// target, result start.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Private)]
		private static byte[] HyperlinkFieldStartToken;

		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Private)]
		private static byte[] HyperlinkInstructionToken;

		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Private)]
		private static byte[] HyperlinkResultStartToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] ParagraphToken;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte[] ParagraphDefaultToken;

		/// <summary>
		/// Unlike the other fields, these two are not marked final; only EndsWithParagraphToken
		/// reads them, comparing their bytes against the end of a buffer.
		/// </summary>
		private static byte[] ParagraphMarker;

		private static byte[] ParagraphResetMarker;

		[LineNumberTable(new byte[]
		{
			159, 126, 162, 106, 102, 107, 99, byte.MaxValue,
			26, 69, 131, 103, 131, 103, 131, 131,
			100, 106, 101, 131, 108, 109, 3, 233,
			69, 227, 37, 234, 95
		})]
		internal static bool EndsWithParagraphToken(byte[] barr)
		{
			// Arrays of 15 bytes or fewer return false without any scan, even when they end in
			// "\par".
			if (barr.Length > 15)
			{
				int lastIndex = barr.Length - 1;
				int offset = 0;
				// Only the last 14 bytes are scanned backwards. Closing braces, spaces, line feeds
				// and carriage returns are skipped; any other byte before a marker ends the search
				// with false.
				while (offset < 14)
				{
					// Reset on each step, so only a 'd' or 'r' byte starts a marker comparison.
					byte[] array = null;
					switch ((sbyte)barr[lastIndex - offset])
					{
					case 10:
						break;
					case 13:
						break;
					case 32:
						break;
					default:
						// The byte that stopped the scan is taken as the marker's last character:
						// 'd' selects "\par\pard" and 'r' selects "\par". A bare "\pard" that does
						// not follow a "\par" therefore fails the comparison.
						if ((sbyte)barr[lastIndex - offset] == 100)
						{
							array = ParagraphResetMarker;
						}
						else if ((sbyte)barr[lastIndex - offset] == 114)
						{
							array = ParagraphMarker;
						}
						else if ((sbyte)barr[lastIndex - offset] != 125)
						{
							return false;
						}
						break;
					}
					if (array != null)
					{
						// Places the marker so that its last byte sits on the byte just found. For
						// example, 20 bytes ending in "\par}\r\n" give lastIndex 19 and put the
						// 'r' at offset 3, so start = 19 - 3 - 4 + 1 = 13 and bytes 13 to 15 are
						// compared with "\pa".
						int start = lastIndex - offset - array.Length + 1;
						// With at least 16 bytes and offsets up to 13, a 9-byte marker can still
						// begin before index 0, for example 15 - 13 - 9 + 1 = -6.
						if (start < 0)
						{
							return false;
						}
						int index = 0;
						// The last marker byte is not compared because the switch has already
						// matched it.
						while (index < array.Length - 1)
						{
							if ((sbyte)barr[start + index] != (sbyte)array[index])
							{
								return false;
							}
							index++;
						}
						return true;
					}
					// If all 14 bytes are skippable, the loop ends and the method falls through to
					// false.
					offset++;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 162, 108, 110, 105, 227, 61,
			231, 70
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ContainsSymbolCharacter(string str)
		{
			// This returns true at the first character in the CJK Unified Ideographs block (a
			// Chinese font name, which the font table writes with charset 136). An empty string
			// gives false.
			for (int i = 0; i < java.lang.String.instancehelper_length(str); i++)
			{
				// charAt looks up each UTF-16 char on its own, so a surrogate pair is never looked
				// up as one code point.
				if (UnicodeBlock.ForCodePoint(java.lang.String.instancehelper_charAt(str, i)).name() == "CjkUnifiedIdeographs")
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 98, 108, 108, 108, 109, 142
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteHyperlink(cytanor.shared.utils.MemoryStream ms, string str)
		{
			// A null or empty target writes nothing, not even an empty field.
			if (str == null || java.lang.String.instancehelper_length(str) == 0)
			{
				return;
			}
			ms.write(HyperlinkFieldStartToken);
			// The target follows this token's opening quote. Backslashes are doubled before quotes
			// are escaped, so a"b\c becomes a\"b\\c; in the other order, the backslash added for
			// the quote would be doubled too.
			ms.write(HyperlinkInstructionToken);
			// The target goes between the quotes with its backslashes and quotes escaped for the
			// field, then written as RTF text.
			RtfWriter2.WriteText(ms, str.Replace("\\", "\\\\").Replace("\"", "\\\""));
			// This leaves three groups open: the start token opens three braces, and the result
			// token closes two and opens two. The visible link text and three closing braces must
			// follow for the RTF to balance.
			ms.write(HyperlinkResultStartToken);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 112, 112, 208, 112, 112,
			112, 112, 112, 112, 112, 112, 112, 112,
			240, 70, 112, 112, 112, 176, 112, 240,
			69, 112
		})]
		static RtfTokens()
		{
			// Each control word is stored without a numeric parameter or a trailing delimiter.
			DefaultFontToken = BaseUtils.getBytes("\\deff");
			FontGroupStartToken = BaseUtils.getBytes("{\\f");
			FontTableEndToken = BaseUtils.getBytes(";}");
			PosXToken = BaseUtils.getBytes("\\posx");
			PosYToken = BaseUtils.getBytes("\\posy");
			DrawingObjectStartToken = BaseUtils.getBytes("{\\*\\do");
			DrawPosXToken = BaseUtils.getBytes("\\dpx");
			DrawPosYToken = BaseUtils.getBytes("\\dpy");
			DrawPosXSizeToken = BaseUtils.getBytes("\\dpxsize");
			DrawPosYSizeToken = BaseUtils.getBytes("\\dpysize");
			DrawPosPageXToken = BaseUtils.getBytes("\\dpptx");
			DrawPosPageYToken = BaseUtils.getBytes("\\dppty");
			AbsWidthToken = BaseUtils.getBytes("\\absw");
			AbsHeightToken = BaseUtils.getBytes("\\absh");
			HyperlinkFieldStartToken = BaseUtils.getBytes("{\\field{\\*\\fldinst {");
			HyperlinkInstructionToken = BaseUtils.getBytes(" HYPERLINK \"");
			HyperlinkResultStartToken = BaseUtils.getBytes("\"}}\n{\\fldrslt {");
			ParagraphToken = BaseUtils.getBytes("\\par");
			ParagraphDefaultToken = BaseUtils.getBytes("\\pard");
			// The switch in EndsWithParagraphToken depends on these markers ending in 'r' and 'd'.
			// Changing their text needs a matching change there.
			ParagraphMarker = java.lang.String.instancehelper_getBytes("\\par");
			ParagraphResetMarker = java.lang.String.instancehelper_getBytes("\\par\\pard");
		}
	}
}
