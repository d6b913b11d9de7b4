using System;

using cytanor.font.layout;
using cytanor.report.layout;

namespace cytanor.report.renderer.txt
{
	/// <summary>
	/// Creates the TXT elements
	/// </summary>
	public class TextGridPainter : global::java.lang.Object
	{
		/// <summary>
		/// The layout.
		/// </summary>
		private readonly global::cytanor.report.renderer.txt.TextPageWriter pageWriter;

		/// <summary>
		/// The text output container for the standard layout.
		/// </summary>
		private readonly global::cytanor.report.renderer.txt.TextRenderer renderer;

		/// <summary>
		/// The monospaced capabilities.
		/// </summary>
		private readonly global::cytanor.font.layout.FontMetrics fontMetrics;

		/// <summary>
		/// The character cells of the page, one row per line.
		/// </summary>
		private readonly int[][] cells;

		/// <summary>
		/// The char count in a line.
		/// </summary>
		private readonly int spaceWidth;

		/// <summary>
		/// Puts the char at the specified offset in the specified line.
		/// </summary>
		/// <param name="x">the char offset</param>
		/// <param name="y">the line number</param>
		/// <param name="ch">the char</param>
		/// <exception cref="T:System.IndexOutOfRangeException"><code>y</code> is negative or not a line of the page</exception>
		internal virtual void SetCell(int x, int y, char ch)
		{
			int j = ch;
			int[] k = cells[y];
			k[x] = j;
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		internal TextGridPainter(global::cytanor.report.renderer.txt.TxtDocumentWriter writer)
		{
			// The page writer must already exist, so a painter can only be built after
			// startDocument.
			pageWriter = writer.GetLayoutEngine();
			renderer = (global::cytanor.report.renderer.txt.TextRenderer)writer.getLayout();
			cells = pageWriter.GetCells();
			spaceWidth = pageWriter.GetSpaceWidth();
			// Provides the monospaced metrics used to decide whether a character needs two cells.
			fontMetrics = writer.getCapabilities().CreateElement("MONOSPACED", 0, 45, "");
		}

		internal virtual void WriteText(int x, int y, string str, int start, int end)
		{
			int[] row = cells[y];
			WriteChars(row, x, str, start, end);
		}

		/// <exception cref="T:cytanor.report.ReportException" />
		internal virtual void WriteLayoutMarker(global::cytanor.report.layout.BulletChunk marker, int x, int y)
		{
			global::System.String str;
			// Codes 5 to 9 are numbered list styles, formatted from the marker value. Codes 2 and
			// 1 get fixed symbols, and any other code becomes "*".
			switch (marker.GetOffset2())
			{
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					str = global::cytanor.report.layout.ListChunk.FormatValue(marker.getValue(), marker.GetOffset2());
					break;
				case 2:
					str = "o";
					break;
				case 1:
					str = "#";
					break;
				default:
					str = "*";
					break;
			}
			renderer.DrawLayoutElement(new global::cytanor.report.layout.TextRun(str, null), x, y, 0);
		}

		/// <summary>
		/// Copies str[start, end) into the row from cell x on. Characters that fall past the row
		/// end are dropped, not wrapped.
		/// </summary>
		private void WriteChars(int[] row, int x, string str, int start, int end)
		{
			// shift maps the string index to the cell index. It drops by one for each surrogate
			// pair and rises by one for each wide character.
			int shift = x - start;
			int i = start;
			while (i < end)
			{
				int ch = global::java.lang.String.instancehelper_charAt(str, i);
				int pos = i + shift;
				i++;
				if (pos >= row.Length)
				{
					break;
				}
				// A space leaves the cell untouched, so text already in that cell is not erased.
				if (ch == 32)
				{
					continue;
				}
				// A high surrogate followed by another char in range is combined with it into one
				// code point in one cell. For example, 0xD83D with 0xDE00 gives
				// ((0x3D<<10)|0x200)+0x10000 = 0x1F600.
				if (ch >= 55296 && ch <= 56319 && i < end)
				{
					ch = ((ch & 0x3FF) << 10 | global::java.lang.String.instancehelper_charAt(str, i) & 0x3FF) + 65536;
					i++;
					// Two chars were consumed for one cell, so the next char still lands in the
					// next cell.
					shift--;
				}
				row[pos] = ch;
				// When fontMetrics.h of the char exceeds spaceWidth, the char takes two cells. The
				// second cell is set to 0, and later chars move one cell right.
				if (fontMetrics.GetCharWidth(ch) > spaceWidth)
				{
					pos = i + shift;
					shift++;
					if (pos >= row.Length)
					{
						break;
					}
					row[pos] = 0;
				}
			}
		}
	}
}
