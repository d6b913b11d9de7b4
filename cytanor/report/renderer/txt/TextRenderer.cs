/*
 * Draws report layout onto a character grid taken from the TxtDocumentWriter's layout engine. It
 * turns pixel-like coordinates into columns and rows by dividing by the space width and the line
 * height. LoadLayout must run before any drawing, because it fills the cell array, the metrics and
 * the border and grid painters. DrawBorder stores an origin: as offsets in absolute mode, or as
 * clip values after DrawText has switched to relative mode. BeginRow switches back to absolute
 * mode. Tables go through DrawGrid, then DrawBlock for each cell, where text runs are placed at
 * the block origin with alignment, and EndBlock paints the gathered borders. Many interface
 * methods do nothing.
 */
using System;
using cytanor.report.certificate;
using cytanor.report.renderer.doc;
using java.awt;

namespace cytanor.report.renderer.txt
{
	public class TextRenderer : global::java.lang.Object, IDocumentPageRenderer, IDocumentPainter, IGraphicsSurface, ITableRenderer
	{
		private TxtDocumentWriter documentWriter;

		private TextPageWriter pageWriter;

		private TextBorderRenderer borderRenderer;

		private TextGridPainter gridPainter;

		private int[][] cells;

		private int[] blankRow;

		private int spaceWidth;

		private int lineHeight;

		private int ascent;

		private TextGridBorders gridBorders;

		private int gridX;

		private int gridY;

		private int blockX;

		private int blockY;

		private int blockWidth;

		private int[] columnWidths;

		private int[] rowHeights;

		/// <summary>
		/// This flag is true between DrawGrid and EndBlock. While it is set, DrawCell and
		/// DrawCellText draw nothing, and text runs are placed relative to the current block.
		/// </summary>
		private bool inGrid = false;

		[NonSerialized]
		private int yOffset;

		[NonSerialized]
		private int xOffset;

		[NonSerialized]
		private int clipY;

		[NonSerialized]
		private int clipX;

		private int xPadding;

		private int yPadding;

		/// <summary>
		/// This flag starts true and is reset by BeginRow, while DrawText clears it. It decides
		/// whether DrawBorder updates the offsets or the clip values.
		/// </summary>
		private bool absolute = true;

		/// <summary>
		/// The column is not allowed past blankRow.Length or below 0. For example, with spaceWidth
		/// 10, x 25 and zero offsets the column is 2. A spaceWidth of -1 negates the position, so
		/// any positive position clamps to 0.
		/// </summary>
		internal virtual int ToColumnIndex(int x)
		{
			int position = x + GetXOffset() + GetXPadding() + GetClipX();
			int width = spaceWidth;
			int column = ((width != -1) ? (position / width) : (-position));
			int clamped = global::java.lang.Math.min(column, blankRow.Length);
			return global::java.lang.Math.max(clamped, 0);
		}

		/// <summary>
		/// Unlike columns, rows are not clamped here, so callers must check the result against the
		/// bounds of cells.
		/// </summary>
		internal virtual int ToRowIndex(int y)
		{
			int position = y + GetYPadding() + GetClipY();
			int height = lineHeight;
			return ((height != -1) ? (position / height) : (-position));
		}

		internal virtual bool IsAbsolute()
		{
			return absolute;
		}

		internal virtual TextGridPainter GetTextBuffer()
		{
			return gridPainter;
		}

		internal virtual int GetClipX()
		{
			return clipX;
		}

		internal virtual int GetClipY()
		{
			return clipY;
		}

		private void SetXOffset(int value)
		{
			xOffset = value;
		}

		private void SetYOffset(int value)
		{
			yOffset = value;
		}

		private void SetXPadding(int value)
		{
			xPadding = value;
		}

		private void SetYPadding(int value)
		{
			yPadding = value;
		}

		private void SetClipX(int value)
		{
			clipX = value;
		}

		private void SetClipY(int value)
		{
			clipY = value;
		}

		internal virtual int GetXOffset()
		{
			return xOffset;
		}

		internal virtual int GetYOffset()
		{
			return yOffset;
		}

		internal virtual int GetXPadding()
		{
			return xPadding;
		}

		internal virtual int GetYPadding()
		{
			return yPadding;
		}

		public TextRenderer(TxtDocumentWriter writer)
		{
			documentWriter = writer;
		}

		/// <summary>
		/// Caches the engine's grid and metrics and creates fresh border and grid painters. Drawing
		/// before this call finds these fields null.
		/// </summary>
		internal virtual void LoadLayout()
		{
			pageWriter = documentWriter.GetLayoutEngine();
			cells = pageWriter.GetCells();
			blankRow = pageWriter.GetBlankRow();
			spaceWidth = pageWriter.GetSpaceWidth();
			ascent = pageWriter.GetAscent();
			lineHeight = pageWriter.GetLineHeight();
			borderRenderer = new TextBorderRenderer(documentWriter);
			gridPainter = new TextGridPainter(documentWriter);
		}

		/// <summary>
		/// Only the origin is recorded. The width, height, value and flag are unused.
		/// </summary>
		public virtual void DrawBorder(int x, int y, int width, int height, int value, bool flag)
		{
			if (IsAbsolute())
			{
				SetXOffset(x);
				SetYOffset(y);
			}
			else
			{
				SetClipX(x);
				SetClipY(y);
			}
		}

		public virtual void BeginTable()
		{
		}

		/// <summary>
		/// No text is written here. The call only stores the padding and switches to relative mode.
		/// </summary>
		public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string text)
		{
			SetXPadding(x);
			SetYPadding(y);
			absolute = false;
		}

		public virtual void BeginRow()
		{
			SetXPadding(0);
			SetYPadding(0);
			SetClipX(0);
			SetClipY(0);
			absolute = true;
		}

		public virtual void DrawFormattedText(int x, int y, int width, int height, bool flag, BoxStyle style, int value1, int value2, string text1, string text2, bool flag2)
		{
		}

		public virtual void BeginCell()
		{
		}

		public virtual void DrawLayoutElement(cytanor.report.layout.LayoutElement element, int x, int y, int alignment)
		{
			// The element code picks the case: 1 is a text run, 2 is a line break and 3 is a
			// bullet. Other codes are ignored.
			switch (element.GetOffset())
			{
			case 1:
			{
				string text = ((cytanor.report.layout.TextRun)element).getText();
				int length = global::java.lang.String.instancehelper_length(text);
				int left;
				int top;
				if (inGrid)
				{
					left = blockX;
					top = blockY;
					// Code 2 centers the text and code 3 right-aligns it; any other code leaves it
					// left-aligned. For example, with blockX 100, blockWidth 80, four characters
					// and spaceWidth 10, the center is 140 and the text starts at 120.
					switch (alignment)
					{
					case 2:
					{
						int center = left + blockWidth / 2;
						left = center - length * spaceWidth / 2;
						break;
					}
					case 3:
					{
						int right = left + blockWidth;
						left = right - length * spaceWidth;
						break;
					}
					}
				}
				else
				{
					left = x;
					// Subtracting the ascent turns the baseline y into the top of the line.
					top = y + GetYOffset() - ascent;
				}
				int column = ToColumnIndex(left);
				int row = ToRowIndex(top);
				// Text that starts on a row outside the grid, or at a negative column, is dropped.
				if (row >= cells.Length || row < 0 || column < 0)
				{
					return;
				}
				gridPainter.WriteText(column, row, text, 0, length);
				break;
			}
			case 2:
				// In a grid, a line break without spacing moves the block origin down one line, so
				// the next run lands on the next row. Outside a grid, line breaks change nothing.
				if (inGrid && !((cytanor.report.layout.LineBreak)element).IsSpaced())
				{
					blockY += lineHeight;
				}
				break;
			case 3:
				{
					cytanor.report.layout.BulletChunk bullet = (cytanor.report.layout.BulletChunk)element;
					// The bullet receives the raw x and y, with no offset, padding or clip added.
					gridPainter.WriteLayoutMarker(bullet, x, y);
					break;
				}
			}
		}

		public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string text1, string text2, bool flag)
		{
			if (inGrid)
			{
				return;
			}
			int colorValue = style.getForeColor();
			int lineValue = style.GetLineStyle(true);
			// Nothing is drawn when the line style is 0 or the fore color is -1.
			if (lineValue == 0 || colorValue == -1)
			{
				return;
			}
			int top = y + GetYOffset();
			borderRenderer.AddCellBorders(x, top, x + width, top + height, style);
		}

		public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
		{
			if (inGrid)
			{
				return;
			}
			int colorValue = style.getForeColor();
			int lineValue = style.GetLineStyle(true);
			if (lineValue != 0 && colorValue != -1)
			{
				int left = x;
				int top = y + GetYOffset();
				borderRenderer.AddLine(left, top, left + width, top + height, lineValue);
			}
		}

		public virtual byte[] RenderImage(Image image, byte[] data, string text1, Rectangle bounds, Rectangle clip, BoxStyle style, string text2, string text3, string text4)
		{
			return null;
		}

		public virtual Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string text1, string text2)
		{
			return null;
		}

		public virtual void DrawError(Graphics2D graphics, global::java.lang.Exception exception)
		{
		}

		/// <summary>
		/// Null width or height arrays give a total of 0. The grid origin includes the current y
		/// offset.
		/// </summary>
		public virtual void DrawGrid(int x, int y, int[] widths, int[] heights, BoxStyle style, string text1, string text2)
		{
			columnWidths = widths;
			rowHeights = heights;
			gridX = x;
			gridY = y + GetYOffset();
			int totalWidth = 0;
			if (widths != null)
			{
				for (int index = 0; index < widths.Length; index++)
				{
					totalWidth += widths[index];
				}
			}
			int totalHeight = 0;
			if (heights != null)
			{
				for (int index = 0; index < heights.Length; index++)
				{
					totalHeight += heights[index];
				}
			}
			gridBorders = new TextGridBorders(documentWriter, gridX, gridY, totalWidth, totalHeight, pageWriter.GetCharTable());
			inGrid = true;
		}

		/// <summary>
		/// Paints the borders gathered since DrawGrid and leaves grid mode. It needs a preceding
		/// DrawGrid, because gridBorders is null otherwise.
		/// </summary>
		public virtual void EndBlock()
		{
			gridBorders.Paint();
			gridBorders = null;
			inGrid = false;
		}

		public virtual void FlushBlock()
		{
		}

		public virtual void ResetBlock()
		{
		}

		/// <summary>
		/// The block origin and size are summed from the column widths and row heights. For
		/// example, with gridX 0, widths {30,50,20}, column 1 and span 2, blockX is 30 and
		/// blockWidth is 70. The two flags tell the border collector whether the block reaches the
		/// last row and the last column.
		/// </summary>
		public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment adornment, BoxStyle style, Insets insets, int value1, int value2, string text1, string text2)
		{
			blockX = gridX;
			for (int index = 0; index < column; index++)
			{
				blockX += columnWidths[index];
			}
			blockY = gridY;
			for (int index = 0; index < row; index++)
			{
				blockY += rowHeights[index];
			}
			blockWidth = 0;
			for (int index = 0; index < columnSpan; index++)
			{
				blockWidth += columnWidths[column + index];
			}
			int blockHeight = 0;
			for (int index = 0; index < rowSpan; index++)
			{
				blockHeight += rowHeights[row + index];
			}
			gridBorders.AddCellBorders(blockX, blockY, blockWidth, blockHeight, adornment, rowHeights.Length == row + rowSpan, columnWidths.Length == column + columnSpan);
			// The insets move the text origin right and down. The width shrinks by the left inset
			// only.
			if (insets != null)
			{
				blockX += insets.left;
				blockWidth -= insets.left;
				blockY += insets.top;
			}
		}

		public virtual void BeginBlock()
		{
			blockX = 0;
			blockY = 0;
			blockWidth = 0;
		}

		public virtual void ApplyColumnWidths(int[] widths, bool flag)
		{
		}

		public virtual void BeginPage()
		{
		}

		public virtual void EndPage()
		{
		}

		public virtual void AddBookmark(int level, string text1, string text2)
		{
		}

		public virtual void EndRow()
		{
		}

		public virtual void SetTabStops(int value, int[] positions)
		{
		}

		public virtual void EndTable()
		{
		}

		public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate)
		{
		}

		public virtual void EndCell()
		{
		}

		public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int value, string[] lines, cytanor.font.layout.FontLayout layout, string text)
		{
		}

		public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string text1, string text2, bool flag1, bool flag2)
		{
		}
	}
}
