/*
 * Generates the ToUnicode CMap for a subset font from the FontSubsetWriter's glyph map, where each
 * index is a code and its value the Unicode value, with 65535 marking an unused slot. GetData
 * writes a fixed CMap header, one codespace range from the lowest to the highest used code, then
 * one-code bfrange entries in blocks of at most 100, and finally the closing footer. The stream is
 * compressed, and every hex value passes through ToHexCode.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.font;
using cytanor.shared.utils;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class ToUnicodeMap : StreamObject
	{
		private FontSubsetWriter fontWriter;

		[LineNumberTable(new byte[] { 159, 136, 130, 111, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToUnicodeMap(PdfContext context, FontSubsetWriter writer) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			fontWriter = writer;
		}

		/// <summary>
		/// Formats a value as a four-digit hex code in angle brackets. Example: 65 gives hex "41",
		/// the prefix "&lt;0000" is cut to "&lt;00", and the result is "&lt;0041&gt;". Negative
		/// values give "&lt;0000&gt;", and values above 65535 are split into two UTF-16 surrogate
		/// chars whose hex digits are joined into one code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 130, 101, 104, 139, 167, 105, 104, 159, 29, 104 })]
		private static string ToHexCode(int value)
		{
			if (value < 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("pdf hex number is negative");
				}
				return "<0000>";
			}
			if (value > 65535)
			{
				char[] chars = Character.toChars(value);
				return new StringBuilder().append("<").append(Integer.toHexString(chars[0])).append(Integer.toHexString(chars[1]))
					.append(">")
					.toString();
			}
			string hex = Integer.toHexString(value);
			return new StringBuilder().append(global::java.lang.String.instancehelper_substring("<0000", 0, 5 - global::java.lang.String.instancehelper_length(hex))).append(hex).append(">").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 99, 109, 100, 104, 107, 195, 103,
			177, 99, 102, 107, 3, 231, 69, 102, 163, 136,
			108, 108, 3, 233, 69, 102, 132, 106, 159, 14,
			104, 132, 109, 108, 134, 103, 114, 105, 113, 105,
			105, 132, 106, 108, 111, 111, 111, 231, 47, 236,
			84, 102, 105, 113, 105, 177, 156, 35, 163, 145
		})]
		protected internal override byte[] GetData()
		{
			// With no glyph map the stream has no data.
			int[] charMap = fontWriter.GetGlyphMap();
			if (charMap == null)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("charsUsed=null");
				}
				return null;
			}
			MemoryStream output = new MemoryStream();
			// The header declares exactly one codespace range, so exactly one pair of codes must
			// follow it.
			output.write(global::cytanor.font.FontMapper.getBytes("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n/CIDSystemInfo\n<< /Registry (Adobe)\n/Ordering (UCS)\n/Supplement 0\n>> def\n/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n1 begincodespacerange\n"));
			// The codespace runs from the first to the last used index. If every slot is unused,
			// both ends fall back to 0.
			int first = 0;
			while (true)
			{
				if (first < charMap.Length)
				{
					if (charMap[first] == 65535)
					{
						first++;
						continue;
					}
					break;
				}
				if (first == charMap.Length)
				{
					first = 0;
				}
				break;
			}
			// Example: a 5-slot map with only slots 1 to 3 used writes "<0001><0003>".
			string firstCode = ToHexCode(first);
			int last = charMap.Length - 1;
			while (true)
			{
				if (last >= 0)
				{
					if (charMap[last] == 65535)
					{
						last--;
						continue;
					}
					break;
				}
				if (-1 == last)
				{
					last = 0;
				}
				break;
			}
			string lastCode = ToHexCode(last);
			output.write(global::cytanor.font.FontMapper.getBytes(new StringBuilder().append(firstCode).append(lastCode).append("\nendcodespacerange\n")
				.toString()));
			// ranges collects the entries of the current block so that its count can be written
			// before them.
			MemoryStream ranges = new MemoryStream();
			int count = 0;
			// Each used code becomes a one-code bfrange "<code><code><unicode>". The brackets
			// delimit entries, so no separator is written.
			for (int i = 0; i < charMap.Length; i++)
			{
				if (charMap[i] != 65535)
				{
					// A CMap block holds at most 100 entries, so a full block is closed and copied
					// out first.
					if (count == 100)
					{
						// The closing keyword goes into ranges first so it is copied out with the
						// block, and ranges is then emptied for the next block.
						ranges.write(global::cytanor.font.FontMapper.getBytes("endbfrange\n"));
						output.writeIntAsString(count);
						output.write(global::cytanor.font.FontMapper.getBytes(" beginbfrange\n"));
						ranges.writeTo(output);
						ranges.setLength(0);
						count = 0;
					}
					// Example: code 5 mapped to 65 gives "<0005><0005><0041>".
					string code = ToHexCode(i);
					string unicode = ToHexCode(charMap[i]);
					ranges.write(global::cytanor.font.FontMapper.getBytes(code));
					ranges.write(global::cytanor.font.FontMapper.getBytes(code));
					ranges.write(global::cytanor.font.FontMapper.getBytes(unicode));
					count++;
				}
			}
			// With no used codes, no bfrange block is written.
			if (count > 0)
			{
				output.writeIntAsString(count);
				output.write(global::cytanor.font.FontMapper.getBytes(" beginbfrange\n"));
				ranges.writeTo(output);
				output.write(global::cytanor.font.FontMapper.getBytes("\nendbfrange\n"));
			}
			try
			{
				// Errors from closing the buffer are caught and ignored, so they cannot abort the
				// output.
				ranges.close();
			}
			catch (global::System.Exception ex) when (ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None) != null)
			{
			}
			output.write(global::cytanor.font.FontMapper.getBytes("endcmap\nCMapName currentdict /CMap defineresource pop\nend end\n"));
			return output.toByteArray();
		}

		[LineNumberTable(138)]
		protected internal override bool IsCompressed()
		{
			return true;
		}

		public static void InitStatics()
		{
		}
	}
}
