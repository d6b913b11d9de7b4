namespace cytanor.report.renderer.txt
{
	using cytanor.report.renderer.doc;

	using java.awt.geom;
	using java.util;
	/// <summary>
	/// Gathering of lines equal to what should be drawn on paper.
	/// <br />
	/// As lines are added it is checked if two lines
	/// can be joined. In that case the existing one is enlarged by the new one.
	/// The lines are then marked on a grid and painted as box drawing characters.
	/// </summary>
	public class TextGridBorders
	{
		private int startColumn;
		private int startRow;
		private ArrayList horizontalLines;
		private ArrayList verticalLines;
		private byte[][] marks;
		private bool doubleLine;
		private TextRenderer layout;
		private TextGridPainter textGrid;
		private BoxDrawingChars boxChars;
		private int charWidth;
		private int lineHeight;

		/// <summary>Marks that double lines are to be painted.</summary>
		private void MarkDoubleLine()
		{
			this.doubleLine = true;
		}

		/// <summary>Adds a line to the list or joins it with an existing line of the list.</summary>
		/// <param name="x1">Start X</param>
		/// <param name="y1">Start Y</param>
		/// <param name="x2">End X</param>
		/// <param name="y2">End Y</param>
		/// <param name="lines">list of lines</param>
		private static void AddLine(int x1, int y1, int x2, int y2, ArrayList lines)
		{
			// The new line is merged into the first listed line it touches. Only one merge is
			// done, so two existing lines that it bridges stay separate.
			Line2D.Float value = new Line2D.Float(x1, y1, x2, y2);
			Iterator iterator = lines.iterator();
			while (iterator.hasNext())
			{
				Line2D line2D = (Line2D)iterator.next();
				if (CanMerge(line2D, value))
				{
					Merge(line2D, value);
					return;
				}
			}
			lines.add(value);
		}

		/// <summary>
		/// Check to two lines can be considered as one.
		/// Both must align and point in the same direction.
		/// </summary>
		/// <param name="line1">first/left line</param>
		/// <param name="line2">second/right line</param>
		/// <returns> whether you can combine the two rows</returns>
		private static bool CanMerge(Line2D line1, Line2D line2)
		{
			// The lines must meet end to start, in either order, and overlapping lines are not
			// joined. A zero-length line counts as horizontal.
			return ((line1.getP2().equals(line2.getP1()) || line1.getP1().equals(line2.getP2()))
				&& ((IsHorizontal(line1) && IsHorizontal(line2)) || (!IsHorizontal(line1) && !IsHorizontal(line2)))
			);
		}

		/// <summary>Connect two lines.</summary>
		/// <param name="line1">first/left line</param>
		/// <param name="line2">second line</param>
		private static void Merge(Line2D line1, Line2D line2)
		{
			// The existing line is changed in place, extended at its end or at its start, and
			// keeps its direction.
			if (line1.getP2().equals(line2.getP1()))
			{
				line1.setLine(line1.getP1(), line2.getP2());
			}
			else
			{
				if (line1.getP1().equals(line2.getP2()))
				{
					line1.setLine(line2.getP1(), line1.getP2());
				}
			}
			return;
		}
		/// <summary>
		/// Check if the given line is horizontal.
		/// </summary>
		/// <param name="line">the line</param>
		/// <returns>true if horizontal, false otherwise</returns>
		private static bool IsHorizontal(Line2D line)
		{
			return line.getY1() == line.getY2();
		}

		/// <summary>Marks the grid cells covered by the line.</summary>
		/// <param name="ld">the line</param>
		private void MarkLine(Line2D ld)
		{
			int l = this.layout.ToColumnIndex(IKVM.Runtime.ByteCodeHelper.d2i(ld.getX1()));
			int cellY = this.layout.ToRowIndex(IKVM.Runtime.ByteCodeHelper.d2i(ld.getY1()));
			int cellX = this.layout.ToColumnIndex(IKVM.Runtime.ByteCodeHelper.d2i(ld.getX2()));
			int n = this.layout.ToRowIndex(IKVM.Runtime.ByteCodeHelper.d2i(ld.getY2()));
			// A line whose start and end columns match is vertical. Mask bits combine by OR across
			// lines. A vertical line marks 8 at its top, 2 at its bottom and 10 (8|2) in between.
			// A horizontal line marks 4 at its left, 1 at its right and 5 (4|1) in between.
			// Corners and crossings therefore get combined masks for GetChar.
			if (l == cellX)
			{
				// A line on the far right edge maps one column past the last and is moved into the
				// last column. A vertical end row one past the last is pulled back the same way.
				if (cellX == this.marks.Length)
				{
					cellX--;
					l = cellX;
				}
				byte[] ms = this.marks[l];
				if (n == ms.Length)
				{
					n--;
				}

				ms[cellY] |= 8;
				int o = cellY + 1;
				while (o < n)
				{
					ms[o] |= 10;
					o++;
				}
				ms[n] |= 2;
			}
			else
			{
				if (cellX == this.marks.Length)
				{
					cellX--;
				}
				byte[] marks2 = this.marks[l];
				marks2[cellY] |= 4;
				int p = l + 1;
				while (p < cellX)
				{
					byte[] marks3 = this.marks[p];
					marks3[cellY] |= 5;
					p++;
				}
				byte[] marks4 = this.marks[cellX];
				marks4[cellY] |= 1;
			}
		}

		/// <summary>Creates a new TextGridBorders for the specified area.</summary>
		/// <param name="writer">the text document writer</param>
		/// <param name="pointX">x of the area</param>
		/// <param name="pointY">y of the area</param>
		/// <param name="width">width of the area</param>
		/// <param name="height">height of the area</param>
		/// <param name="boxChars">the box drawing characters</param>
		public TextGridBorders(TxtDocumentWriter writer, int pointX, int pointY, int width, int height, BoxDrawingChars boxChars)
		{
			this.layout = (TextRenderer)writer.getLayout();
			this.textGrid = this.layout.GetTextBuffer();
			this.startColumn = this.layout.ToColumnIndex(pointX);
			this.startRow = this.layout.ToRowIndex(pointY);
			this.charWidth = writer.GetLayoutEngine().GetSpaceWidth();
			this.lineHeight = writer.GetLayoutEngine().GetLineHeight();
			// The extra character width and line height make positions on the right and bottom
			// edges map inside the arrays. The arrays start at column and row 0, not at the area's
			// start.
			int column = this.layout.ToColumnIndex(pointX + width + this.charWidth);
			int row = this.layout.ToRowIndex(pointY + height + this.lineHeight);
			// The marks array is indexed [column][row].
			this.marks = new byte[column][];
			for (int index = 0; index < column; index++)
			{
				this.marks[index] = new byte[row];
			}
			this.horizontalLines = new ArrayList();
			this.verticalLines = new ArrayList();
			this.boxChars = boxChars;
			this.doubleLine = false;
		}

		/// <summary>Adds the border lines of a cell.
		/// <br />Lines without style or without color are not added.
		/// </summary>
		/// <param name="x">X</param>
		/// <param name="y">Y</param>
		/// <param name="width">Width</param>
		/// <param name="height">height</param>
		/// <param name="border">Border to be added</param>
		/// <param name="hasBottom">whether the bottom border is added, vertical lines then end above it</param>
		/// <param name="hasRight">whether the right border is added</param>
		public virtual void AddCellBorders(int x, int y, int width, int height, Adornment border, bool hasBottom, bool hasRight)
		{
			if (border == null)
			{
				return;
			}
			if ((border.getTopStyle() > 0) && (border.getTopBorderColor() != -1))
			{
				AddLine(x, y, x + width, y, this.horizontalLines);
				// A single double style anywhere makes every line in this grid double, because
				// doubleLine is one flag.
				if (border.getTopStyle() == 2)
				{
					this.MarkDoubleLine();
				}
			}
			if (hasBottom && (border.getBottomStyle() > 0) && (border.getBottomBorderColor() != -1))
			{
				// The bottom border lies on the cell's last line, one line height above y+height.
				// Vertical lines then end there so they meet it.
				AddLine(x, y + height - this.lineHeight, x + width, y + height - this.lineHeight, this.horizontalLines);
				if (border.getBottomStyle() == 2)
				{
					this.MarkDoubleLine();
				}
			}
			if ((border.getLeftStyle() > 0) && (border.getLeftBorderColor() != -1))
			{
				if (hasBottom)
				{
					AddLine(x, y, x, y + height - this.lineHeight, this.verticalLines);
				}
				else
				{
					AddLine(x, y, x, y + height, this.verticalLines);
				}
				if (border.getLeftStyle() == 2)
				{
					this.MarkDoubleLine();
				}
			}
			if (hasRight && (border.getRightStyle() > 0) && (border.getRightBorderColor() != -1))
			{
				if (hasBottom)
				{
					AddLine(x + width, y, x + width, y + height - this.lineHeight, this.verticalLines);
				}
				else
				{
					AddLine(x + width, y, x + width, y + height, this.verticalLines);
				}
				if (border.getRightStyle() == 2)
				{
					this.MarkDoubleLine();
				}
			}
			return;
		}

		/// <summary>Paints all lines to the text grid.</summary>
		public virtual void Paint()
		{
			// Masks are ORed before lookup, so the order of marking horizontal and vertical lines
			// does not matter.
			Iterator enumerator = this.horizontalLines.iterator();
			while (enumerator.hasNext())
			{
				this.MarkLine((Line2D)enumerator.next());
			}
			Iterator enumerator2 = this.verticalLines.iterator();
			while (enumerator2.hasNext())
			{
				this.MarkLine((Line2D)enumerator2.next());
			}
			// Only the area from startColumn and startRow onward is painted. A mask that maps to a
			// space leaves the existing character in place.
			for (int i = this.startColumn; i < this.marks.Length; i++)
			{
				byte[] ms = this.marks[i];
				for (int j = this.startRow; j < ms.Length; j++)
				{
					int ch = this.boxChars.GetChar(ms[j], this.doubleLine);
					if (ch != 32)
					{
						this.textGrid.SetCell(i, j, (char)ch);
					}
				}
			}
		}
	}
}
