/*
 * Builds the worksheet grid for one sheet: a list of row bands, column geometry, merged ranges,
 * hyperlinks and comments, and writes the mergeCells and hyperlinks sections. Column widths from
 * the writer are turned into cumulative pixel offsets. Those offsets, together with the start and
 * end positions of each band, map layout coordinates to grid cells. AddBands appends bands as
 * content arrives and may fill them. The border, merge and outline methods then look up cells by
 * position and set CellFormat objects. Each such format gets its style index from the shared
 * drawing part before it is assigned.
 */
using cytanor.report.renderer.doc;


#pragma warning disable 1591

namespace cytanor.report.renderer.xlsx
{
	public class XlsxTable : java.lang.Object
	{
		internal XlsxTable(XlsxWriter writer)
		{
			this.drawingPart = writer.GetDrawingPart();
			this.columnWidths = writer.GetColumnWidths();
			// columnOffsets holds prefix sums with one more slot than there are columns. Widths
			// {100, 50} give {0, 100, 150}, so column c spans [offsets[c], offsets[c+1]).
			this.columnOffsets = new int[this.columnWidths.Length + 1];
			int offset = 0;
			this.columnOffsets[0] = 0;
			for (int i = 0; i < this.columnWidths.Length; i++)
			{
				offset += this.columnWidths[i];
				this.columnOffsets[i + 1] = offset;
			}
			this.rows = new java.util.ArrayList();
			this.groupCounter = 0;
			this.mergeCells = new java.util.ArrayList();
			this.hyperlinks = new java.util.ArrayList();
		}

		/// <summary>
		/// Spreads one format over a block of cells whose anchor is cell. A single-cell block just
		/// takes the format as is. Otherwise, with no borders, every cell shares one registered
		/// copy. With borders, each cell gets its own copy that carries only the outer edges of the
		/// block that touch it. firstRow and lastRow are compared with 0-based row indices, which
		/// are the anchor's Y minus one.
		/// </summary>
		internal virtual void ApplyBorders(LayoutBox cell, CellFormat format, int firstRow, int lastRow, int columnSpan, int rowCount)
		{
			if (cell != null && format != null && rowCount > 0)
			{
				if (firstRow == lastRow && columnSpan == 1)
				{
					cell.SetFormat(format);
				}
				else
				{
					int startRow = cell.GetPositionY() - 1;
					int startColumn = cell.GetPositionX();
					int backColor = -1;
					int topStyle = 0;
					int bottomStyle = 0;
					int leftStyle = 0;
					int rightStyle = 0;
					int topColor = -1;
					int bottomColor = -1;
					int leftColor = -1;
					int rightColor = -1;
					int topWidth = 0;
					int bottomWidth = 0;
					int leftWidth = 0;
					int rightWidth = 0;
					Adornment borders = format.GetBorders();
					if (borders != null)
					{
						backColor = borders.getBackColor();
						topStyle = borders.getTopStyle();
						bottomStyle = borders.getBottomStyle();
						leftStyle = borders.getLeftStyle();
						rightStyle = borders.getRightStyle();
						topColor = borders.getTopBorderColor();
						bottomColor = borders.getBottomBorderColor();
						leftColor = borders.getLeftBorderColor();
						rightColor = borders.getRightBorderColor();
						topWidth = borders.getTopLineWidth();
						bottomWidth = borders.getBottomLineWidth();
						leftWidth = borders.getLeftLineWidth();
						rightWidth = borders.getRightLineWidth();
					}
					// Without borders, the same copy and style index fit every cell, so the style
					// is registered once rather than per cell.
					if (!BorderWriter.HasBorder(borders))
					{
						CellFormat copy = format.CreateCopy();
						int styleIndex = this.drawingPart.GetStyleIndex(copy);
						copy.SetStyleIndex(styleIndex);
						cell.SetFormat(copy);
						for (int rowOffset = 0; rowOffset < rowCount; rowOffset++)
						{
							SheetRow row = (SheetRow)this.rows.get(startRow + rowOffset);
							if (row != null)
							{
								// The anchor cell already has the copy, so on the anchor row the
								// inner loop starts one column to its right.
								for (int column = (rowOffset == 0) ? startColumn + 1 : startColumn; column < startColumn + columnSpan; column++)
								{
									LayoutBox target = row.GetCell(column);
									target.SetFormat(copy);
								}
							}
						}
					}
					else
					{
						// Each cell gets its own copy because the border id differs by position:
						// corners keep two outer edges, edge cells keep one and interior cells
						// keep none. Widths and colours are passed unchanged; only the styles are
						// zeroed.
						for (int rowOffset = 0; rowOffset < rowCount; rowOffset++)
						{
							SheetRow row = (SheetRow)this.rows.get(startRow + rowOffset);
							if (row != null)
							{
								for (int column = startColumn; column < startColumn + columnSpan; column++)
								{
									CellFormat cellFormat = format.CreateCopy();
									cellFormat.SetIndentAndType(0, 35);
									Adornment cellBorders;
									if (startRow + rowOffset == firstRow)
									{
										if (columnSpan == 1)
										{
											cellBorders = new Adornment(topStyle, leftStyle, 0, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else if (column == startColumn)
										{
											int bottom = 0;
											// A bottom edge on the first row is kept only when the
											// block is a single row. For example, a one-row block
											// three columns wide gets top and bottom on all three
											// cells, left on the first and right on the last.
											if (firstRow == lastRow && rowCount == 1)
											{
												bottom = bottomStyle;
											}
											cellBorders = new Adornment(topStyle, leftStyle, bottom, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else if (column == startColumn + columnSpan - 1)
										{
											int bottom = 0;
											if (firstRow == lastRow && rowCount == 1)
											{
												bottom = bottomStyle;
											}
											cellBorders = new Adornment(topStyle, 0, bottom, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else
										{
											int bottom = 0;
											if (firstRow == lastRow && rowCount == 1)
											{
												bottom = bottomStyle;
											}
											cellBorders = new Adornment(topStyle, 0, bottom, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
									}
									else if (startRow + rowOffset == lastRow)
									{
										if (columnSpan == 1)
										{
											cellBorders = new Adornment(0, leftStyle, bottomStyle, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else if (column == startColumn)
										{
											cellBorders = new Adornment(0, leftStyle, bottomStyle, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else if (column == startColumn + columnSpan - 1)
										{
											cellBorders = new Adornment(0, 0, bottomStyle, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
										else
										{
											cellBorders = new Adornment(0, 0, bottomStyle, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
										}
									}
									else if (columnSpan == 1)
									{
										cellBorders = new Adornment(0, leftStyle, 0, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
									}
									else if (column == startColumn)
									{
										cellBorders = new Adornment(0, leftStyle, 0, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
									}
									else if (column == startColumn + columnSpan - 1)
									{
										cellBorders = new Adornment(0, 0, 0, rightStyle, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
									}
									else
									{
										cellBorders = new Adornment(0, 0, 0, 0, topWidth, leftWidth, bottomWidth, rightWidth, topColor, leftColor, bottomColor, rightColor, backColor);
									}
									// The border id must be set before the style index is
									// requested, because the style index is looked up from the
									// finished format.
									int borderIndex = this.drawingPart.GetBorderId(cellBorders);
									cellFormat.SetBorderStyle(borderIndex);
									int styleIndex = this.drawingPart.GetStyleIndex(cellFormat);
									cellFormat.SetStyleIndex(styleIndex);
									LayoutBox target = row.GetCell(column);
									if (cell != null)
									{
										target.SetFormat(cellFormat);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Records a multi-cell range for mergeCells output. A zero-height range more than one
		/// column wide is treated as one row high. Ranges of exactly 1x1, or with zero width, are
		/// ignored.
		/// </summary>
		internal virtual void AddMergeCell(LayoutBox cell)
		{
			if (cell != null)
			{
				int height = cell.GetHeight();
				int width = cell.GetWidth();
				if (width > 1 && height == 0)
				{
					cell.SetHeight(1);
					height = 1;
				}
				if (width >= 1 && height >= 1)
				{
					if (width != 1 || height != 1)
					{
						// Scans from the newest merge backwards and stops at the first one whose
						// anchor span is below rowThreshold, so only recent merges are checked. An
						// overlapping range is dropped, with a debug message if debugging is on.
						for (int i = this.mergeCells.size() - 1; i >= 0; i--)
						{
							LayoutBox merged = (LayoutBox)this.mergeCells.get(i);
							if (merged.GetAnchorSpan() < this.rowThreshold)
							{
								break;
							}
							if (cell.Overlaps(merged))
							{
								if (BaseUtils.isDebug())
								{
									BaseUtils.debug(new java.lang.StringBuilder().append("XlsxTable.addMergeCell design error: element overlapping cell row: ").append(cell.GetPositionY()).append(" column: ").append(cell.GetPositionX() + 1).toString());
								}
								return;
							}
						}
						this.mergeCells.add(cell);
					}
				}
			}
		}

		/// <summary>
		/// Returns null for a negative row or column, for a row past the end, or for an empty row
		/// slot. It does not check the column against the row's width.
		/// </summary>
		internal virtual LayoutBox GetCell(int rowIndex, int column)
		{
			LayoutBox result = null;
			if (rowIndex >= 0)
			{
				if (rowIndex < this.rows.size())
				{
					if (column >= 0)
					{
						SheetRow row = (SheetRow)this.rows.get(rowIndex);
						if (row != null)
						{
							result = row.GetCell(column);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Maps a pixel offset to the column containing it. An offset at or beyond the last
		/// boundary returns the column count, one past the last valid index, and a negative offset
		/// returns -1.
		/// </summary>
		internal virtual int ColumnIndexAt(int offset)
		{
			if (offset < 0)
			{
				return -1;
			}
			int column;
			for (column = 0; column < this.columnOffsets.Length - 1; column++)
			{
				if (this.columnOffsets[column + 1] > offset && offset >= this.columnOffsets[column])
				{
					return column;
				}
			}
			return column;
		}

		/// <summary>
		/// Searches from the last band back for the one whose [start, end) contains position. If
		/// position is at or past a band's end and that band's group id equals the band count, it
		/// returns the index after that band; otherwise it returns -1.
		/// </summary>
		internal virtual int FindBandIndex(int position)
		{
			for (int index = this.rows.size() - 1; index >= 0; index--)
			{
				SheetRow row = (SheetRow)this.rows.get(index);
				int start = row.GetStartIndex();
				int end = row.GetEndIndex();
				if (start <= position)
				{
					if (position < end)
					{
						return index;
					}
				}
				if (position >= end)
				{
					if (row.GetGroupId() == this.rows.size())
					{
						return index + 1;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Converts a 0-based column index to spreadsheet letters in bijective base 26. For 27, the
		/// first step gives 'B' and index 27/26-1 = 0, the next gives 'A', and the reversed result
		/// is "AB". 0 gives "A", 26 gives "AA", and a negative index gives an empty string.
		/// </summary>
		internal static string ColumnName(int index)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			string result;
			if (index < 0)
			{
				result = "";
			}
			else
			{
				do
				{
					char letter = (char)(index % 26 + 65);
					stringBuilder.append(letter);
					index = index / 26 - 1;
				}
				while (index >= 0);
				result = stringBuilder.reverse().toString();
			}
			return result;
		}

		/// <summary>
		/// Same as ColumnIndexAt, except an offset past the last boundary is clamped to the last
		/// column. With offsets {0, 100, 150}, offset 200 returns 1 instead of 2.
		/// </summary>
		internal virtual int ColumnIndexOfOffset(int offset)
		{
			if (offset < 0)
			{
				return -1;
			}
			int column;
			for (column = 0; column < this.columnOffsets.Length - 1; column++)
			{
				if (this.columnOffsets[column + 1] > offset && offset >= this.columnOffsets[column])
				{
					return column;
				}
			}
			return column - 1;
		}

		public virtual java.util.ArrayList GetBands()
		{
			return this.rows;
		}

		/// <summary>
		/// The caller's rectangle is changed in place: a zero or negative width or height is set to
		/// 1, so a degenerate point still tests as one unit against each merge's bounds.
		/// </summary>
		internal virtual bool OverlapsMerge(java.awt.Rectangle r)
		{
			bool result;
			if (this.mergeCells.isEmpty() || r == null)
			{
				result = false;
			}
			else
			{
				if (r.width <= 0)
				{
					r.width = 1;
				}
				if (r.height <= 0)
				{
					r.height = 1;
				}
				for (int i = this.mergeCells.size() - 1; i >= 0; i--)
				{
					LayoutBox merged = (LayoutBox)this.mergeCells.get(i);
					java.awt.Rectangle rectangle = merged.GetBounds();
					if (r.intersects(rectangle))
					{
						return true;
					}
				}
				result = false;
			}
			return result;
		}

		internal virtual void WriteMergeCells(XlsxWriter writer)
		{
			if (!this.mergeCells.isEmpty())
			{
				writer.StartElement("mergeCells");
				writer.WriteAttribute("count", java.lang.String.valueOf(this.mergeCells.size()));
				java.util.Iterator iterator = this.mergeCells.iterator();
				while (iterator.hasNext())
				{
					LayoutBox merged = (LayoutBox)iterator.next();
					int height = merged.GetHeight();
					int width = merged.GetWidth();
					// Positions are written with X as the 0-based column and Y as a 1-based row
					// number. A merge at X=1, Y=3 with width 2 and height 2 becomes ref "B3:C4".
					string str = new java.lang.StringBuilder().append(XlsxTable.ColumnName(merged.GetPositionX())).append(merged.GetPositionY()).toString();
					string str2 = new java.lang.StringBuilder().append(XlsxTable.ColumnName(merged.GetPositionX() + width - 1)).append(merged.GetPositionY() + height - 1).toString();
					writer.EmptyElement("mergeCell");
					writer.WriteAttribute("ref", new java.lang.StringBuilder().append(str).append(":").append(str2).toString());
				}
				writer.EndElement();
			}
		}

		internal virtual void AddHyperlink(LayoutBox cell)
		{
			if (cell != null)
			{
				this.hyperlinks.add(cell);
			}
		}

		/// <summary>
		/// The comments list is created on the first call, so GetComments returns null until a
		/// comment has been added.
		/// </summary>
		public virtual void AddComment(LayoutBox cell)
		{
			if (this.comments == null)
			{
				this.comments = new java.util.ArrayList();
			}
			this.comments.add(cell);
		}

		public virtual java.util.ArrayList GetComments()
		{
			return this.comments;
		}

		internal virtual void WriteHyperlinks(XlsxWriter writer)
		{
			if (!this.hyperlinks.isEmpty())
			{
				writer.StartElement("hyperlinks");
				java.util.Iterator iterator = this.hyperlinks.iterator();
				while (iterator.hasNext())
				{
					LayoutBox link = (LayoutBox)iterator.next();
					// Only links that have both a relation id and a target are written. The r:id
					// value rIdN must match an entry in the sheet's relationships part.
					if (link.GetRelationId() != -1)
					{
						if (link.GetHyperlinkTarget() != null)
						{
							int height = link.GetHeight();
							int width = link.GetWidth();
							string str = new java.lang.StringBuilder().append(XlsxTable.ColumnName(link.GetPositionX())).append(link.GetPositionY()).toString();
							string str2 = new java.lang.StringBuilder().append(XlsxTable.ColumnName(link.GetPositionX() + width - 1)).append(link.GetPositionY() + height - 1).toString();
							writer.EmptyElement("hyperlink");
							writer.WriteAttribute("ref", new java.lang.StringBuilder().append(str).append(":").append(str2).toString());
							writer.WriteAttribute("display", link.GetHyperlinkTarget());
							writer.WriteAttribute("r:id", new java.lang.StringBuilder().append("rId").append(link.GetRelationId()).toString());
						}
					}
				}
				writer.EndElement();
			}
		}

		/// <summary>
		/// Extends the band list to cover a block at (left, top) of the given size and may paint it
		/// with fillColor. rowHeights are cumulative row boundaries inside the block, shifted up by
		/// heightOffset.
		/// </summary>
		internal virtual void AddBands(int left, int top, int width, int height, int[] rowHeights, int fillColor, DrawingPart2 styles, bool createRows, int heightOffset)
		{
			if (rowHeights != null)
			{
				if (styles != null)
				{
					bool fullRow = false;
					int firstBand = this.FindBandIndex(top);
					int lastColumn = this.ColumnIndexOfOffset(left + width - 1);
					if (lastColumn < 0)
					{
						lastColumn = this.columnWidths.Length - 1;
					}
					CellFormat fillFormat = new CellFormat(styles, null, fillColor, 0, 0);
					int fillStyleIndex = styles.GetStyleIndex(fillFormat);
					fillFormat.SetStyleIndex(fillStyleIndex);
					bool applyFill = false;
					if (createRows)
					{
						int bandEnd = top;
						// If the last band ends above top, a gap band is inserted first so the
						// bands stay contiguous. If it ends below top, new bands start from that
						// end.
						if (!this.rows.isEmpty())
						{
							SheetRow lastRow = (SheetRow)this.rows.get(this.rows.size() - 1);
							int lastEnd = lastRow.GetEndIndex();
							if (lastEnd < bandEnd)
							{
								this.groupCounter++;
								this.rows.add(new SheetRow(lastEnd, bandEnd, this.columnWidths, this.groupCounter, fillFormat));
							}
							else if (lastEnd > bandEnd)
							{
								bandEnd = lastEnd;
							}
						}
						// The bottom of row i is the sum of rowHeights[0..i] minus heightOffset.
						// Heights {10, 20} with offset 5 give bottoms 5 and 25. Non-positive
						// bottoms are skipped, and the loop stops at the first bottom beyond
						// height.
						for (int index = 0; index < rowHeights.Length; index++)
						{
							int sum = 0;
							for (int j = 0; j <= index; j++)
							{
								sum += rowHeights[j];
							}
							int rowBottom = sum - heightOffset;
							if (rowBottom > 0)
							{
								if (rowBottom > height)
								{
									break;
								}
								// A row already covered by existing bands only enables the fill.
								// New bands are appended only for blocks that start at the left
								// edge, and each new band gets the next group number.
								if (top + rowBottom <= bandEnd)
								{
									applyFill = true;
								}
								else if (left == 0)
								{
									this.groupCounter++;
									int newEnd = top + rowBottom;
									// Blocks ending before the last two columns use the SheetRow
									// overload that also takes the column range and styles.
									if (lastColumn < this.columnWidths.Length - 2)
									{
										this.rows.add(new SheetRow(0, lastColumn, bandEnd, newEnd, this.columnWidths, this.groupCounter, fillFormat, styles));
									}
									else
									{
										this.rows.add(new SheetRow(bandEnd, newEnd, this.columnWidths, this.groupCounter, fillFormat));
									}
									bandEnd = newEnd;
								}
							}
						}
						if (fillColor == -1)
						{
							applyFill = false;
						}
						// The fill reaches whole rows only when rows were created here, the block
						// starts at x=0, and its first band index is not past the group counter.
						fullRow = firstBand != -1 && firstBand + 1 <= this.groupCounter && left == 0;
					}
					else
					{
						applyFill = true;
					}
					if (applyFill)
					{
						if (this.columnWidths != null)
						{
							// Fill is applied only to blocks at least 30 units tall, since 30 /
							// 20.0 = 1.5. Bands run from the start band up to, but not including,
							// the band at top + height.
							if (height / 20.0 >= 1.5)
							{
								int startBand = this.FindBandIndex(top);
								if (startBand != -1)
								{
									int startColumn = this.ColumnIndexOfOffset(left);
									if (startColumn != -1)
									{
										int endBand = this.FindBandIndex(top + height);
										if (endBand > this.rows.size())
										{
											endBand = this.rows.size() - 1;
										}
										if (fullRow)
										{
											startColumn = 0;
											lastColumn = this.columnWidths.Length - 1;
										}
										for (int band = startBand; band < endBand; band++)
										{
											SheetRow row = (SheetRow)this.rows.get(band);
											for (int column = startColumn; column <= lastColumn; column++)
											{
												if (fullRow)
												{
													// In full-row mode each cell keeps its own format. A
													// copy receives the fill's id through SetColumnWidth
													// and is registered again, rather than replacing the
													// format outright with fillFormat.
													CellFormat copy = row.GetCell(column).GetFormat().CreateCopy();
													int columnWidth = styles.GetFillId(fillColor);
													copy.SetColumnWidth(columnWidth);
													int styleIndex = styles.GetStyleIndex(copy);
													copy.SetStyleIndex(styleIndex);
													row.GetCell(column).SetFormat(copy);
												}
												else
												{
													row.GetCell(column).SetFormat(fillFormat);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the outline level on count consecutive bands starting at the band containing top.
		/// Nothing changes if that band isn't found or the run would go past the end. A level
		/// outside 0 to 9 becomes 0.
		/// </summary>
		internal virtual void SetBandStyle(int outlineLevel, int top, int count)
		{
			if (count > 0)
			{
				int first = this.FindBandIndex(top);
				if (first != -1)
				{
					if (first + count <= this.rows.size())
					{
						if (outlineLevel < 0 || outlineLevel > 9)
						{
							outlineLevel = 0;
						}
						for (int index = first; index < first + count; index++)
						{
							SheetRow row = (SheetRow)this.rows.get(index);
							row.SetOutlineLevel(outlineLevel);
						}
					}
				}
			}
		}

		/// <summary>
		/// Combines the clamped column lookup with the band search; off-grid coordinates give null
		/// through GetCell.
		/// </summary>
		internal virtual LayoutBox GetCellAt(int x, int y)
		{
			int column = this.ColumnIndexOfOffset(x);
			int rowIndex = this.FindBandIndex(y);
			return this.GetCell(rowIndex, column);
		}

		/// <summary>
		/// Copies the anchor cell's format onto every other cell the range covers, so a merged
		/// block looks uniform. Rows past the end of the band list are skipped.
		/// </summary>
		internal virtual void ApplyMergedBorders(LayoutBox cell)
		{
			if (cell != null)
			{
				CellFormat format = cell.GetFormat().CreateCopy();
				int height = cell.GetHeight();
				int width = cell.GetWidth();
				if (width != 1 || height != 1)
				{
					int positionY = cell.GetPositionY();
					int positionX = cell.GetPositionX();
					int rowIndex = positionY - 1;
					while (rowIndex < positionY + height - 1)
					{
						if (rowIndex >= this.rows.size())
						{
							break;
						}
						SheetRow row = (SheetRow)this.rows.get(rowIndex);
						int column = positionX;
						while (column < positionX + width)
						{
							if (rowIndex != positionY - 1 || column != positionX)
							{
								LayoutBox target = row.GetCell(column);
								target.SetFormat(format);
							}
							column++;
						}
						rowIndex++;
					}
				}
			}
		}

		/// <summary>
		/// Sets the lower bound on anchor span used by AddMergeCell to limit its backward overlap
		/// scan.
		/// </summary>
		internal virtual void SetRowThreshold(int threshold)
		{
			this.rowThreshold = threshold;
		}

		private DrawingPart2 drawingPart;

		private int[] columnWidths;

		private int[] columnOffsets;

		private java.util.ArrayList rows;

		private java.util.ArrayList mergeCells;

		private java.util.ArrayList hyperlinks;

		private java.util.ArrayList comments;

		private int rowThreshold;

		/// <summary>
		/// Incremented for each band AddBands appends and passed to that band as its group id.
		/// </summary>
		private int groupCounter;
	}
}
