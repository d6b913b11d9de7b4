/*
 * Writes one HTML table into its own MemoryStream. The constructor emits the optional anchor, the
 * opening table tag and a colgroup built from grid-rounded column widths. Callers then use
 * StartRow, WriteCell, EndCell and EndRow for each row, and EndTable closes the table and the
 * anchor. Row heights and column widths are rounded to grid units once, and WriteCell reuses them
 * to size each cell, strip interior bottom and right borders, and compute the content box it hands
 * to the shared HtmlRenderContext. The state kept between calls is the current row index and flags
 * for elements opened inside a cell, which EndCell closes and clears.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;
using java.awt;
using java.lang;

namespace cytanor.report.renderer.html
{
	[SourceFile("SourceFile")]
	public class HtmlTableWriter : Object
	{
		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })]
		private MemoryStream output;

		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })]
		private HtmlRenderContext context;

		private int[] columns;

		private int[] rows;

		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })]
		private int[] columnWidths;

		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })]
		private int[] rowHeights;

		/// <summary>
		/// Index of the row last opened by StartRow. It starts at -1, so the first call selects
		/// rowHeights[0].
		/// </summary>
		private int currentRow;

		private string openLink;

		/// <summary>
		/// Anchor name written before the table. EndTable closes it once and then sets it to null.
		/// </summary>
		private string openAnchor;

		/// <summary>
		/// Set when WriteCell opens a fixed-width div for a rotated cell. EndCell writes the
		/// matching closing div and clears it.
		/// </summary>
		private bool rotationDivOpen;

		/// <summary>
		/// Set when WriteCell opens an extra frame for a wide rotated cell. EndCell closes that
		/// frame with a second CloseFrame and clears the flag.
		/// </summary>
		private bool rotationContainerOpen;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 65, 68, 233, 39, 232, 90, 104, 104,
			137, 99, 103, 110, 104, 113, 12, 199, 101, 117,
			191, 4, 101, 111, 139, 20, 233, 70, 101, 175,
			113, 104, 113, 101, 106, 149, 100, 148, 177, 101,
			113, 110, 174, 101, 107, 159, 18, 145, 108, 113,
			114, 113, 117, 113, 142, 110, 110, 238, 56, 236,
			74, 147
		})]
		public HtmlTableWriter([DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] HtmlRenderContext outer, [DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] MemoryStream ms, [DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] int[] vt, [DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] int[] ht, BoxStyle style, bool extendWidth, string anchorName, string anchorTitle, int margin)
		{
			currentRow = -1;
			context = outer;
			output = ms;
			openAnchor = anchorName;
			// tableWidth sums the rounded column widths plus the block style's left and right
			// border widths. It is written only as the width property, and only when extendWidth
			// is set. For example, columns rounding to 100 and 50, with left and right styles of 1
			// and a rounded line width of 1, give 152.
			int tableWidth = 0;
			if (vt != null)
			{
				// columnWidths stays null when vt is null. WriteCell and IsLastColumn read it and
				// require it to be set.
				columnWidths = new int[vt.Length];
				for (int i = 0; i < vt.Length; i++)
				{
					columnWidths[i] = GridUnits.RoundToGridUnits(vt[i]);
					tableWidth += columnWidths[i];
				}
				if (style != null)
				{
					// The line width is normalized and rounded before GetBorderWidth, so a side
					// with style 2 adds three times the rounded width.
					int lineWidth = GridUnits.RoundToGridUnits(HtmlRenderContext.NormalizeLineWidth(style.getLineWidth(), 1));
					tableWidth += GetBorderWidth(style.getLeftStyle(), lineWidth) + GetBorderWidth(style.getRightStyle(), lineWidth);
				}
			}
			if (ht != null)
			{
				rowHeights = new int[ht.Length];
				for (int j = 0; j < ht.Length; j++)
				{
					rowHeights[j] = GridUnits.RoundToGridUnits(ht[j]);
				}
			}
			if (anchorName != null)
			{
				// This anchor is closed by EndTable, after "</table>".
				outer.WriteTableAnchor(anchorName, output);
			}
			output.writeASCII("<table cellspacing=\"0\" cellpadding=\"0\"");
			// The style attribute is written only when it has content. When both values are set,
			// margin-left comes before width.
			if (margin != 0 || extendWidth)
			{
				output.writeASCII(" style=\"");
				if (margin != 0)
				{
					int marginLeft = GridUnits.RoundToGridUnits(margin);
					HtmlStyleWriter.WriteIntProperty("margin-left", marginLeft, true, output, false);
				}
				if (extendWidth)
				{
					HtmlStyleWriter.WriteIntProperty("width", tableWidth, true, output, false);
				}
				output.writeASCII("\"");
			}
			// The title text is written as UTF-8, while the fixed attribute text goes through
			// writeASCII.
			if (anchorTitle != null)
			{
				output.writeASCII(" title=\"");
				output.writeUTF8(anchorTitle);
				output.write(34);
			}
			if (style != null)
			{
				// The class name is looked up in the context's style sheet for the block style.
				string text = outer.GetStyleSheet().GetBlockStyle(style);
				output.writeASCII(new StringBuilder().append(" class=\"").append(text).append("\"")
					.toString());
			}
			output.writeASCII(">");
			// No colgroup is written when there are no column widths. Otherwise each col gets its
			// rounded pixel width.
			if (columnWidths != null)
			{
				output.writeASCII("<colgroup>");
				for (int k = 0; k < columnWidths.Length; k++)
				{
					output.writeASCII("<col width=\"");
					output.writeIntAsString(columnWidths[k]);
					// The bytes after the pixel suffix write '"', '/', '>' and a newline, closing
					// the self-closing col tag.
					output.write(GridUnits.pixelSuffixBytes);
					output.write(34);
					output.write(47);
					output.write(62);
					output.write(10);
				}
				output.writeASCII("</colgroup>");
			}
		}

		[LineNumberTable(132)]
		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })]
		public virtual MemoryStream GetOutput()
		{
			return output;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 113, 127, 7, 113, 115
		})]
		public virtual void StartRow()
		{
			// Each call advances currentRow by one, so calls must not outnumber the rowHeights
			// entries. The row height is written as an inline pixel height.
			output.writeASCII("<tr style=\"height:");
			currentRow++;
			output.writeIntAsString(rowHeights[currentRow]);
			output.write(GridUnits.pixelSuffixBytes);
			output.writeASCII("\">");
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 58, 66, 108, 105, 104, 146, 105, 104, 177,
			105, 104, 172, 115
		})]
		internal virtual void EndCell()
		{
			// Closes what WriteCell and OpenCell opened, innermost first: the cell frame, then any
			// link, the rotation div and finally the extra rotation frame. Clearing each flag
			// keeps a later cell from closing it again.
			context.CloseFrame();
			if (openLink != null)
			{
				openLink = null;
				context.CloseCellLink(output);
			}
			if (rotationDivOpen)
			{
				rotationDivOpen = false;
				output.writeASCII("</div>");
			}
			if (rotationContainerOpen)
			{
				rotationContainerOpen = false;
				context.CloseFrame();
			}
			output.writeASCII("</td>");
		}

		[LineNumberTable(new byte[]
		{
			159, 53, 130, 113, 110
		})]
		public virtual void EndRow()
		{
			output.writeASCII("</tr>");
			HtmlDocumentWriter.WriteNewLine(output);
		}

		[LineNumberTable(new byte[]
		{
			159, 51, 130, 113, 105, 113, 136, 110
		})]
		public virtual void EndTable()
		{
			output.writeASCII("</table>");
			if (openAnchor != null)
			{
				output.writeASCII("</a>");
				openAnchor = null;
			}
			HtmlDocumentWriter.WriteNewLine(output);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 102, 98, 113, 99, 131, 104, 46, 167, 105,
			103, 46, 231, 69, 103, 167, 104, 100, 106, 106,
			106, 106, 106, 170, 106, 106, 132, 106, 106, 164,
			101, 108, 100, 166, 106, 196, 101, 107, 100, 166,
			106, 228, 69, 101, 99, 155, 111, 111, 173, 112,
			159, 18, 101, 113, 109, 142, 102, 113, 110, 142,
			238, 82, 113, 113, 113, 145, 133, 106, 106, 106,
			202, 100, 100, 101, 119, 215, 107, 139, 104, 168,
			133, 107, 154, 108, 186, 102, 132, 102, 196, 147,
			138, 107, 101, 127, 0, 187, 113, 110, 113, 113,
			104, 99, 103, 122, 104, 199, 127, 1
		})]
		internal virtual void WriteCell(int col, int row, int colSpan, int rowSpan, Adornment style, BoxStyle imgAndAlign, Insets padding, int rotation, int alignment, string href, string title)
		{
			// Takes col and row as given, without reading currentRow. It writes the td with its
			// class, colspan and rowspan, then works out the padded content box and opens it
			// through the context. The caller must end the cell with EndCell.
			output.writeASCII("<td");
			int height = 0;
			int width = 0;
			int i;
			for (i = 0; i < rowSpan; i++)
			{
				// Sums the heights and widths of the spanned rows and columns. Spans must stay
				// inside the arrays.
				height += rowHeights[row + i];
			}
			// Without column widths the width stays 0, so the inner width comes out negative from
			// the padding and is clamped to zero below.
			if (columnWidths != null)
			{
				for (i = 0; i < colSpan; i++)
				{
					width += columnWidths[col + i];
				}
			}
			// Multiplying by 15 converts grid units to the unit of the border and padding values.
			// For example, a 20-unit row becomes 300.
			int heightTwips = height * 15;
			int widthTwips = width * 15;
			if (style != null)
			{
				bool changed = false;
				int rightStyle = style.getRightStyle();
				int bottomStyle = style.getBottomStyle();
				int leftWidth = style.getLeftLineWidth();
				int rightWidth = style.getRightLineWidth();
				int topWidth = style.getTopLineWidth();
				int bottomWidth = style.getBottomLineWidth();
				// Left and top borders are kept whenever present and are only snapped to the grid.
				if (style.getLeftStyle() != 0)
				{
					leftWidth = GridUnits.SnapToGrid(leftWidth);
					changed = true;
				}
				if (style.getTopStyle() != 0)
				{
					topWidth = GridUnits.SnapToGrid(topWidth);
					changed = true;
				}
				if (bottomStyle != 0)
				{
					// Bottom and right borders are dropped except on the last row or column, so
					// neighbouring cells do not draw a shared edge twice.
					if (!IsLastRow(row, rowSpan))
					{
						bottomStyle = 0;
						changed = true;
					}
					else
					{
						bottomWidth = GridUnits.SnapToGrid(bottomWidth);
						changed = true;
					}
				}
				if (rightStyle != 0)
				{
					if (!IsLastColumn(col, colSpan))
					{
						rightStyle = 0;
						changed = true;
					}
					else
					{
						rightWidth = GridUnits.SnapToGrid(rightWidth);
						changed = true;
					}
				}
				if (changed)
				{
					// The adornment is rebuilt only when a border was snapped or removed, so an
					// untouched style reuses its existing class.
					style = new Adornment(style.getTopStyle(), style.getLeftStyle(), bottomStyle, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, style.getTopBorderColor(), style.getLeftBorderColor(), style.getBottomBorderColor(), style.getRightBorderColor(), style.getBackColor());
				}
				string text = context.GetStyleSheet().GetTextStyle(style);
				output.writeASCII(new StringBuilder().append(" class=\"").append(text).append("\"")
					.toString());
			}
			// Spans of one or less add no attribute.
			if (colSpan > 1)
			{
				output.writeASCII(" colspan=\"");
				output.writeIntAsString(colSpan);
				output.write(34);
			}
			if (rowSpan > 1)
			{
				output.writeASCII(" rowspan=\"");
				output.writeIntAsString(rowSpan);
				output.write(34);
			}
			output.write(62);
			// A null padding counts as zero on every side and is not snapped.
			int paddingLeft = ((padding == null) ? 0 : padding.left);
			int paddingTop = ((padding == null) ? 0 : padding.top);
			int paddingBottom = ((padding == null) ? 0 : padding.bottom);
			int paddingRight = ((padding == null) ? 0 : padding.right);
			if (padding != null)
			{
				paddingLeft = GridUnits.SnapToGrid(paddingLeft);
				paddingTop = GridUnits.SnapToGrid(paddingTop);
				paddingBottom = GridUnits.SnapToGrid(paddingBottom);
				paddingRight = GridUnits.SnapToGrid(paddingRight);
			}
			int topBorder = 0;
			int leftBorder = 0;
			if (style != null)
			{
				// Top and left widths are read from the rebuilt style when one was built, so they
				// use the snapped line widths.
				topBorder = GetBorderWidth(style.getTopStyle(), style.getTopLineWidth());
				leftBorder = GetBorderWidth(style.getLeftStyle(), style.getLeftLineWidth());
			}
			// For a 20-unit row (300) with top and bottom padding that snap to 30 each,
			// innerHeight is 240 before any bottom border is taken off.
			int innerHeight = heightTwips - paddingTop - paddingBottom;
			int innerWidth = widthTwips - paddingLeft - paddingRight;
			// The content origin is offset by the padding and pulled back by the top and left
			// border widths.
			int x = paddingLeft - leftBorder;
			// With a snapped left padding of 45 and a left line width of 15 under a style other
			// than 0 or 2, x is 30.
			int y = paddingTop - topBorder;
			if (style != null)
			{
				if (IsLastColumn(col, colSpan))
				{
					innerWidth -= GetBorderWidth(style.getRightStyle(), style.getRightLineWidth());
				}
				if (IsLastRow(row, rowSpan))
				{
					innerHeight -= GetBorderWidth(style.getBottomStyle(), style.getBottomLineWidth());
				}
			}
			// Clamped so that padding or borders larger than the cell never yield a negative size.
			if (innerWidth < 0)
			{
				innerWidth = 0;
			}
			if (innerHeight < 0)
			{
				innerHeight = 0;
			}
			if (rotation == 90 || rotation == 270)
			{
				// A tall rotated cell gets a div fixed to the first column's width minus its
				// borders. A wide one gets a nested container at y=0, and the content is then
				// placed at its origin. A square cell gets neither.
				if (innerHeight > innerWidth)
				{
					// divWidth stays in grid units, because the border widths are rounded before
					// they are subtracted from the column width.
					int divWidth = columnWidths[col];
					if (style != null)
					{
						divWidth -= GridUnits.RoundToGridUnits(GetBorderWidth(style.getLeftStyle(), style.getLeftLineWidth())) + GridUnits.RoundToGridUnits(GetBorderWidth(style.getRightStyle(), style.getRightLineWidth()));
					}
					output.writeASCII("<div style=\"width:");
					output.writeIntAsString(divWidth);
					output.writeASCII("px;");
					output.writeASCII("\">");
					rotationDivOpen = true;
				}
				else if (innerHeight < innerWidth)
				{
					context.DrawFormattedText(x, 0, innerWidth, innerHeight, false, null, 0, 4, null, null, false);
					rotationContainerOpen = true;
					x = (y = 0);
				}
			}
			// The final origin and size, the style, rotation, alignment, link and title all go to
			// the context. The context opens the cell frame that EndCell closes first.
			context.OpenCell(x, y, innerWidth, innerHeight, imgAndAlign, rotation, alignment, href, title);
		}

		[LineNumberTable(396)]
		private bool IsLastRow(int row, int rowSpan)
		{
			// True when the span ends at the last row. For example, row 2 with rowSpan 2 in a
			// 4-row table.
			return row + rowSpan == rowHeights.Length;
		}

		[LineNumberTable(407)]
		private bool IsLastColumn(int col, int colSpan)
		{
			// For example, in a 3-column table col 1 with colSpan 1 is false and col 2 with
			// colSpan 1 is true.
			return col + colSpan == columnWidths.Length;
		}

		[LineNumberTable(new byte[]
		{
			159, 34, 66, 147, 102, 131, 132
		})]
		private int GetBorderWidth(int borderStyle, int lineWidth)
		{
			// Style 0 means no border and a width of 0. Style 2 counts three line widths, so a
			// width of 4 gives 12. Any other style counts one line width.
			if (borderStyle == 0)
			{
				return 0;
			}
			if (borderStyle == 2)
			{
				return lineWidth * 3;
			}
			return lineWidth;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 30, 66, 103, 109, 109, 100, 138, 240, 60,
			231, 70, 141, 109, 109, 100, 138, 240, 60, 231,
			70, 109
		})]
		public override string toString()
		{
			// Lists the columns and rows arrays, comma separated, each on its own line.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Columns: ");
			for (int i = 0; i < columns.Length; i++)
			{
				if (i != 0)
				{
					stringBuilder.append(',');
				}
				stringBuilder.append(columns[i]);
			}
			stringBuilder.append("\n");
			stringBuilder.append("Rows: ");
			for (int j = 0; j < rows.Length; j++)
			{
				if (j != 0)
				{
					stringBuilder.append(',');
				}
				stringBuilder.append(rows[j]);
			}
			stringBuilder.append("\n");
			return stringBuilder.toString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 24, 162, 113, 109, 147
		})]
		public virtual void WriteCellContent(MemoryStream ms)
		{
			// Wraps a finished buffer as one top-aligned cell.
			output.writeASCII("<td style=\"vertical-align:top\">");
			ms.writeTo(output);
			output.writeASCII("</td>");
		}
	}
}
