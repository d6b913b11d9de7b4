/*
 * Static helpers that append operator text to a MemoryStream: saving and restoring state, clip
 * paths, concat matrices, scale and translate, line width, number pairs and triples, a page
 * trailer, and a second stream copied between chart markers. ToHexString turns bytes into
 * bracketed hex through AppendHexByte and the HexDigits table. WriteClipRectangle opens a saved
 * state that it never closes, so callers must later call WriteRestoreState.
 */
using System;

using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.postscript
{
	internal class PostScriptWriter2 : global::java.lang.Object
	{
		/// <summary>
		/// Uppercase digit table indexed by a nibble value from 0 to 15, filled by the static
		/// constructor.
		/// </summary>
		internal static char[] HexDigits;

		public static void Placeholder()
		{
		}

		/// <summary>
		/// Masking with 0xFF lets negative sbyte values work: for -1, 255/16 is 15 and -1 &amp; 0xF
		/// is 15, giving "FF".
		/// </summary>
		internal static void AppendHexByte(global::java.lang.StringBuilder sb, int i)
		{
			sb.append(HexDigits[(i & 0xFF) / 16]);
			sb.append(HexDigits[i & 0xF]);
		}

		internal static void WriteSaveState(global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeString("q\n");
		}

		internal static void WriteRestoreState(global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeString("Q\n");
		}

		/// <summary>
		/// The three numbers are space-separated, but str follows with no space, so str must bring
		/// its own leading delimiter.
		/// </summary>
		internal static void WriteDoubleTriple(global::cytanor.shared.utils.MemoryStream ms, double d1, double d2, double d3, global::System.String str)
		{
			ms.writeString(global::java.lang.Double.toString(d1));
			ms.write(32);
			ms.writeString(global::java.lang.Double.toString(d2));
			ms.write(32);
			ms.writeString(global::java.lang.Double.toString(d3));
			ms.writeString(str);
		}

		/// <summary>
		/// The state saved here stays open after the clip is written.
		/// </summary>
		internal static void WriteClipRectangle(int i1, int i2, int i3, int i4, global::cytanor.shared.utils.MemoryStream ms)
		{
			global::cytanor.report.renderer.postscript.PostScriptWriter2.WriteSaveState(ms);
			global::cytanor.report.renderer.postscript.ItemList p = cytanor.report.renderer.postscript.PathSegment.CreateRectangle(i1, i2, i3, i4);
			// Passing 1 selects the plain "W" form.
			global::cytanor.report.renderer.postscript.PostScriptWriter2.WriteClipPath(ms, p, 1);
		}

		internal static void WriteClipPath(global::cytanor.shared.utils.MemoryStream ms, global::cytanor.report.renderer.postscript.ItemList p, int i)
		{
			cytanor.report.renderer.postscript.PathSegment.WritePath(ms, p);
			// Bytes 87, 42 and 10 are 'W', '*' and newline, so any i other than 1 ends the path
			// with "W*" instead of "W".
			ms.writeByte(87);
			if (i != 1)
			{
				ms.writeByte(42);
			}
			ms.writeByte(10);
		}

		/// <summary>
		/// Writes the first six entries as "[a b c d e f]"; darr needs at least six values, and any
		/// extra ones are ignored.
		/// </summary>
		private static void WriteMatrix(global::cytanor.shared.utils.MemoryStream ms, double[] darr)
		{
			ms.write(91);
			ms.writeString(global::java.lang.String.valueOf(darr[0]));
			ms.write(32);
			ms.writeString(global::java.lang.String.valueOf(darr[1]));
			ms.write(32);
			ms.writeString(global::java.lang.String.valueOf(darr[2]));
			ms.write(32);
			ms.writeString(global::java.lang.String.valueOf(darr[3]));
			ms.write(32);
			ms.writeString(global::java.lang.String.valueOf(darr[4]));
			ms.write(32);
			ms.writeString(global::java.lang.String.valueOf(darr[5]));
			ms.write(93);
		}

		/// <summary>
		/// Writes rows of 32 bytes (64 hex digits) between " &lt; " and " &gt; ", with a newline
		/// only when another row follows.
		/// </summary>
		internal static global::System.String ToHexString(byte[] barr)
		{
			int length = barr.Length;
			global::java.lang.StringBuilder val = new global::java.lang.StringBuilder();
			val.append(" < ");
			int num = 0;
			while (true)
			{
				if (num >= length)
				{
					// Pads the hex to a multiple of 4 bytes, e.g. 5 bytes gets three "00", giving
					// 8.
					while ((length & 3) != 0)
					{
						val.append("00");
						length++;
					}
					val.append(" > ");
					return val.toString();
				}
				int num3 = 0;
				while (num3 < 32)
				{
					if (num + num3 >= length)
					{
						break;
					}
					global::cytanor.report.renderer.postscript.PostScriptWriter2.AppendHexByte(val, (sbyte)barr[num + num3]);
					num3++;
				}
				// At row offset 65472, and every 65504 bytes after, the string is closed and a new
				// one opened, so each bracketed string holds at most 65504 bytes (2047 rows).
				if (num % 65504 == 65472)
				{
					val.append("> \n <");
				}
				else if (num + 32 < length)
				{
					val.append("\n");
				}
				num += 32;
			}
		}

		/// <summary>
		/// Scales by 0.05 with y flipped, then shifts y by -i, e.g. i = 200 gives "0 -200
		/// translate".
		/// </summary>
		internal static void WriteScaleAndTranslate(int i, global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeString("0.05 -0.05 scale\n");
			ms.writeString(new global::java.lang.StringBuilder().append("0 ").append(0 - i).append(" translate").append("\n").toString());
		}

		internal static void WriteLineWidth(double d, global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeString(new global::java.lang.StringBuilder().append(d).append("  w").append("\n").toString());
		}

		internal static void WritePageTrailer(global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeString("SP\n");
			ms.writeString("%%PageTrailer\n");
		}

		/// <summary>
		/// All of ms2 is copied into ms1 between the "%charts" and "%end charts" lines.
		/// </summary>
		internal static void WriteCharts(global::cytanor.shared.utils.MemoryStream ms1, global::cytanor.shared.utils.MemoryStream ms2)
		{
			ms1.writeString("%charts\n");
			ms2.writeTo(ms1);
			ms1.writeString("%end charts\n");
		}

		internal static void WriteConcatMatrix(global::cytanor.shared.utils.MemoryStream ms, double[] darr)
		{
			cytanor.report.renderer.postscript.PostScriptWriter2.WriteMatrix(ms, darr);
			ms.writeString(" concat");
			ms.write(10);
		}

		/// <summary>
		/// As in WriteDoublePair, str is appended with no separating space.
		/// </summary>
		internal static void WriteIntPair(global::cytanor.shared.utils.MemoryStream ms, int i1, int i2, global::System.String str)
		{
			ms.writeIntAsString(i1);
			ms.write(32);
			ms.writeIntAsString(i2);
			ms.writeString(str);
		}

		internal static void WriteDoublePair(global::cytanor.shared.utils.MemoryStream ms, double d1, double d2, global::System.String str)
		{
			ms.writeString(global::java.lang.Double.toString(d1));
			ms.write(32);
			ms.writeString(global::java.lang.Double.toString(d2));
			ms.writeString(str);
		}

		internal PostScriptWriter2()
		{
		}

		static PostScriptWriter2()
		{
			HexDigits = new char[]
			{
				'0',
				'1',
				'2',
				'3',
				'4',
				'5',
				'6',
				'7',
				'8',
				'9',
				'A',
				'B',
				'C',
				'D',
				'E',
				'F'
			};
		}
	}
}
