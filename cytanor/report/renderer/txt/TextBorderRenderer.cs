using cytanor.report.renderer.doc;
namespace cytanor.report.renderer.txt
{
	using java.util;

	/// <summary>
	/// Collects the border lines of cells as character positions of the current page grid.
	/// </summary>
	public class TextBorderRenderer
	{
		private TextPageWriter pageWriter;
		private TextRenderer layout;
		private int[][] cells;
		private ArrayList horizontalLines;
		private ArrayList verticalLines;
		private int[] blankRow;
		private int spaceWidth;

		/// <summary>Converts a y position to a row index that does not exceed the grid.</summary>
		/// <param name="y">the y position</param>
		/// <returns>the row index</returns>
		private int ToClampedRow(int y)
		{
			int row = this.layout.ToRowIndex(y);
			// The row index may equal cells.Length, one past the last row. DrawVerticalLines uses
			// the end row as an exclusive bound, so a line reaching the page bottom still stays
			// inside the grid.
			return System.Math.Min(row, this.cells.Length);
		}

		/// <summary>
		/// Adds a line. Vertical lines are added to the vertical list, horizontal lines are
		/// inserted into the horizontal list sorted by their row.
		/// </summary>
		/// <param name="x1">start x</param>
		/// <param name="y1">start y</param>
		/// <param name="x2">end x</param>
		/// <param name="y2">end y</param>
		/// <param name="style">line style, 0 means no line</param>
		protected internal void AddLine(int x1, int y1, int x2, int y2, int style)
		{
			if (style == 0)
			{
				return;
			}
			BorderLine line = new BorderLine();
			line.SetStartColumn(this.layout.ToColumnIndex(x1));
			line.SetStartRow(this.ToClampedRow(y1));
			line.setX2(this.layout.ToColumnIndex(x2));
			line.setY2(this.ToClampedRow(y2));
			// A line whose start and end columns match is vertical. Columns at or beyond the blank
			// row width are dropped, because DrawVerticalLines indexes the grid row by column
			// without a check.
			if (line.GetStartColumn() == line.getX2())
			{
				if (line.GetStartColumn() < this.blankRow.Length)
				{
					this.verticalLines.add(line);
				}
				return;
			}
			// A line that is neither vertical nor horizontal is not recorded.
			if (line.GetStartRow() == line.getY2())
			{
				// Scan from the end and insert after the last line whose row is not greater. This
				// keeps the list ascending by row, with equal rows in insertion order. WriteGrid
				// only takes lines from the head and depends on this order.
				for (int index = this.horizontalLines.size() - 1; index >= 0; index--)
				{
					BorderLine other = (BorderLine)this.horizontalLines.get(index);
					if (line.GetStartRow() >= other.GetStartRow())
					{
						this.horizontalLines.add(index + 1, line);
						return;
					}
				}
				this.horizontalLines.add(0, line);
			}
		}

		internal TextBorderRenderer(TxtDocumentWriter writer)
		{
			// The grid and both lists are the page writer's own objects. Lines added here are
			// drawn and cleared by that writer when the page is written.
			this.pageWriter = writer.GetLayoutEngine();
			this.layout = (TextRenderer)writer.getLayout();
			this.cells = this.pageWriter.GetCells();
			this.verticalLines = this.pageWriter.GetVerticalLines();
			this.horizontalLines = this.pageWriter.GetHorizontalLines();
			this.blankRow = this.pageWriter.GetBlankRow();
			this.spaceWidth = this.pageWriter.GetSpaceWidth();
		}

		/// <summary>Adds the four border lines of a cell.</summary>
		/// <param name="x1">left x</param>
		/// <param name="y1">top y</param>
		/// <param name="x2">right x</param>
		/// <param name="y2">bottom y</param>
		/// <param name="style">the border styles</param>
		protected internal void AddCellBorders(int x1, int y1, int x2, int y2, BoxStyle style)
		{
			this.AddLine(x1, y1, x1, y2, style.getLeftStyle());
			// The right border is placed one character width left of x2, inside the cell, not on
			// x2.
			this.AddLine(x2 - this.spaceWidth, y1, x2 - this.spaceWidth, y2, style.getRightStyle());
			this.AddLine(x1, y1, x2, y1, style.getTopStyle());
			this.AddLine(x1, y2, x2, y2, style.getBottomStyle());
		}

		/// <summary>A line on the character grid.</summary>
		internal sealed class BorderLine
		{
			private int startColumn;
			private int startRow;
			private int endColumn;
			private int endRow;

			public int GetStartColumn()
			{
				return this.startColumn;
			}

			public int GetStartRow()
			{
				return this.startRow;
			}

			public void SetStartColumn(int column)
			{
				this.startColumn = column;
			}

			public void SetStartRow(int row)
			{
				this.startRow = row;
			}

			public int getX2()
			{
				return this.endColumn;
			}

			public void setX2(int x2)
			{
				this.endColumn = x2;
			}

			public void setY2(int y2)
			{
				this.endRow = y2;
			}

			public int getY2()
			{
				return this.endRow;
			}
		}
	}
}
