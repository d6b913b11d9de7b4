/*
 * Places the text of a laid-out text body into the cells of an xlsx table, and writes text runs as
 * rich-text XML. The constructor turns a pixel rectangle into a first row and column and row and
 * column counts, using the writer's current row. It also takes the table and the layout mode from
 * the writer. DistributeText uses the DisplayModeMap lookup to choose one of three layouts: one
 * merged row per line, one merged cell for the whole area, or appending to the renderer's current
 * cell. WriteTextRuns is a separate static path that turns a list of text runs and line breaks
 * into r, t and rPr elements.
 */
using System;
namespace cytanor.report.renderer.xlsx
{

	internal class TextCellDistribution : global::java.lang.Object
	{
		internal class DisplayModeMap : global::java.lang.Object
		{
			/// <summary>
			/// Indexed by LayoutMode ordinal; holds the case number 1 to 7 that DistributeText
			/// switches on. A slot that is never assigned stays 0 and falls to the default branch,
			/// which returns false.
			/// </summary>
			internal static int[] modeOrdinals;

			public static void Reset()
			{
			}

			/// <summary>
			/// Each assignment sits in its own try, so a LayoutMode constant missing at run time
			/// (NoSuchFieldError) leaves only its own slot at 0 and the other modes are still
			/// mapped.
			/// </summary>
			static DisplayModeMap()
			{
				modeOrdinals = new int[global::cytanor.report.renderer.doc.LayoutMode.values().Length];
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.MultiCellsValue.ordinal()] = 1;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.SingleCellValue.ordinal()] = 2;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.OneLineValue.ordinal()] = 3;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.LineBreakValue.ordinal()] = 4;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.StaticLayoutValue.ordinal()] = 5;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.MergeCellsValue.ordinal()] = 6;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					modeOrdinals[global::cytanor.report.renderer.doc.LayoutMode.NoneValue.ordinal()] = 7;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
			}
		}

		//
		// Instance Fields
		//
		private global::cytanor.report.renderer.xlsx.XlsxLayoutRenderer renderer;

		private global::cytanor.report.renderer.xlsx.XlsxTextBodyWriter textBody;

		private global::cytanor.report.renderer.xlsx.CellFormat baseFormat;

		private global::cytanor.report.renderer.xlsx.XlsxTable table;

		private global::cytanor.report.renderer.doc.LayoutMode mode;

		/// <summary>
		/// Rectangle as {x, y, width, height}; the constructor takes right as x + width and bottom
		/// as y + height.
		/// </summary>
		private int[] bounds;

		private int firstRow;

		private int firstColumn;

		private int lastRow;

		private int lastColumn;

		/// <summary>
		/// Row and column spans of the area; each is forced to 1 when the rectangle has a positive
		/// size but both of its edges resolve to the same band or column.
		/// </summary>
		private int rowCount;

		private int columnCount;

		//
		// Constructors
		//
		internal TextCellDistribution(global::cytanor.report.renderer.xlsx.XlsxLayoutRenderer renderer, global::cytanor.report.renderer.xlsx.XlsxTextBodyWriter textBody, int[] bounds, global::cytanor.report.renderer.xlsx.CellFormat format, global::cytanor.report.renderer.xlsx.XlsxWriter writer)
		{
			// Stays in place when no writer is given, and CanDistribute rejects NoneValue, so such
			// an instance never distributes.
			this.mode = global::cytanor.report.renderer.doc.LayoutMode.NoneValue;
			this.renderer = renderer;
			this.textBody = textBody;
			this.baseFormat = format;
			if (writer != null)
			{
				this.table = writer.GetCurrentRow();
				this.mode = writer.GetRenderMode();
				// A writer without a render mode falls back to StaticLayoutValue, which
				// DistributeText handles by merging the whole area into one cell.
				if (this.mode == null)
				{
					this.mode = global::cytanor.report.renderer.doc.LayoutMode.StaticLayoutValue;
				}
			}
			this.bounds = bounds;
			if (bounds != null)
			{
				// For bounds {10, 20, 300, 45} the edges are left 10, top 20, right 310 and bottom
				// 65; each edge is turned into a band or column index through the writer's current
				// row.
				int left = bounds[0];
				int top = bounds[1];
				int right = bounds[0] + bounds[2];
				int bottom = bounds[1] + bounds[3];
				this.firstRow = writer.GetCurrentRow().FindBandIndex(top);
				this.firstColumn = writer.GetCurrentRow().ColumnIndexAt(left);
				this.lastRow = writer.GetCurrentRow().FindBandIndex(bottom);
				this.lastColumn = writer.GetCurrentRow().ColumnIndexAt(right);
				// Keeps the row span from going negative if the bottom edge resolves to an earlier
				// band than the top edge.
				if (this.lastRow < this.firstRow)
				{
					this.lastRow = this.firstRow;
				}
				this.columnCount = this.lastColumn - this.firstColumn;
				// If left and right fall in the same column but the width is positive, the text
				// still takes one column; rows are handled the same way below.
				if (this.columnCount == 0 && right > left)
				{
					this.columnCount = 1;
				}
				this.rowCount = this.lastRow - this.firstRow;
				if (this.rowCount == 0 && bottom > top)
				{
					this.rowCount = 1;
				}
			}
		}

		/// <summary>
		/// Returns true once the text is placed. Returns false when a precondition fails or a
		/// needed target cell is missing; rows written before such a failure stay in the table.
		/// </summary>
		internal virtual bool DistributeText()
		{
			if (!this.CanDistribute() || this.table == null || this.renderer == null)
			{
				return false;
			}
			if (this.textBody == null)
			{
				return false;
			}
			// A zero width or height leaves no area to fill.
			if (this.bounds == null || this.bounds[2] == 0 || this.bounds[3] == 0)
			{
				return false;
			}
			global::java.util.ArrayList items = this.textBody.GetItemEntries();
			global::java.util.ArrayList elements = this.textBody.GetLayoutElements();
			if (items == null || items.isEmpty() || elements == null || elements.isEmpty())
			{
				return false;
			}
			switch (DisplayModeMap.modeOrdinals[this.mode.ordinal()])
			{
			// MultiCells, SingleCell and OneLine modes: each line of text goes into its own row,
			// starting at firstRow and merged across columnCount columns.
			case 1:
			case 2:
			case 3:
			{
				int row = 0;
				global::java.util.ArrayList line = new global::java.util.ArrayList();
				global::java.util.Iterator iterator = elements.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.layout.LayoutElement element = (global::cytanor.report.layout.LayoutElement)iterator.next();
					// Kind 1 elements are handled as TextRun and kind 2 as LineBreak; every other
					// kind is skipped.
					int kind = element.GetOffset();
					if (kind == 1)
					{
						line.add(element);
						continue;
					}
					if (kind != 2)
					{
						continue;
					}
					global::cytanor.report.layout.LineBreak lineBreak = (global::cytanor.report.layout.LineBreak)element;
					// Outside MultiCells mode, a break-before break does not end the row. A single
					// space is appended in the font of the first run that has one, and the
					// following runs stay on the same line.
					if (this.mode != global::cytanor.report.renderer.doc.LayoutMode.MultiCellsValue && lineBreak.IsBreakBefore())
					{
						global::java.util.Iterator runs = line.iterator();
						while (runs.hasNext())
						{
							global::cytanor.report.layout.LayoutElement run = (global::cytanor.report.layout.LayoutElement)runs.next();
							if (run.GetOffset() == 1)
							{
								global::cytanor.font.layout.FontLayout font = ((global::cytanor.report.layout.TextRun)run).GetFont();
								if (font != null)
								{
									line.add(new global::cytanor.report.layout.TextRun(" ", font));
									break;
								}
							}
						}
						continue;
					}
					if (line.size() <= 0)
					{
						continue;
					}
					// Every row cell sits in firstColumn; its width spans the whole column range.
					global::cytanor.report.renderer.xlsx.LayoutBox cell = this.table.GetCell(this.firstRow + row, this.firstColumn);
					if (cell == null)
					{
						return false;
					}
					// Each row gets its own copy of the base format, set to the font of the first
					// run that has one, so a font change in one row does not affect the others.
					global::cytanor.report.renderer.xlsx.CellFormat format = this.baseFormat.CreateCopy();
					global::java.util.Iterator formatRuns = line.iterator();
					while (formatRuns.hasNext())
					{
						global::cytanor.report.layout.LayoutElement run = (global::cytanor.report.layout.LayoutElement)formatRuns.next();
						if (run.GetOffset() == 1)
						{
							global::cytanor.font.layout.FontLayout font = ((global::cytanor.report.layout.TextRun)run).GetFont();
							if (font != null)
							{
								format.SetFont(font);
								break;
							}
						}
					}
					cell.SetWidth(this.columnCount);
					cell.SetHeight(1);
					cell.AddElements(line);
					this.table.ApplyBorders(cell, format, this.firstRow, this.lastRow - 1, this.columnCount, 1);
					this.table.AddMergeCell(cell);
					row++;
					// Once rowCount rows are filled, any remaining elements are dropped.
					if (row >= this.rowCount)
					{
						return true;
					}
					// A hard break inserts a blank row holding a single space, but only if at
					// least one more row would remain after it. Example: with rowCount 4 and row
					// at 1 after the first line, 1 < 3, so row 1 becomes the spacer and the next
					// line goes to row 2.
					if (!lineBreak.IsSoftBreak() && row < this.rowCount - 1)
					{
						global::cytanor.report.renderer.xlsx.LayoutBox spacer = this.table.GetCell(this.firstRow + row, this.firstColumn);
						// Without a spacer cell the row index is not advanced, so the next line is
						// tried in that same row.
						if (spacer == null)
						{
							line = new global::java.util.ArrayList();
							continue;
						}
						spacer.SetWidth(this.columnCount);
						spacer.SetHeight(1);
						spacer.AddElement(new global::cytanor.report.layout.TextRun(" ", null));
						this.table.ApplyBorders(spacer, format, this.firstRow, this.lastRow - 1, this.columnCount, 1);
						this.table.AddMergeCell(spacer);
						row++;
						if (row >= this.rowCount)
						{
							return true;
						}
					}
					line = new global::java.util.ArrayList();
				}
				// Runs after the last break go into the next free row, which is stretched over all
				// remaining rows (height rowCount - row).
				if (line.size() > 0)
				{
					global::cytanor.report.renderer.xlsx.LayoutBox lastCell = this.table.GetCell(this.firstRow + row, this.firstColumn);
					if (lastCell == null)
					{
						// With the cell missing, the method still reports success if at least one
						// row was already placed; otherwise it reports failure.
						if (row != 0)
						{
							break;
						}
						return false;
					}
					global::cytanor.report.renderer.xlsx.CellFormat lastFormat = this.baseFormat.CreateCopy();
					global::java.util.Iterator lastRuns = line.iterator();
					while (lastRuns.hasNext())
					{
						global::cytanor.report.layout.LayoutElement run = (global::cytanor.report.layout.LayoutElement)lastRuns.next();
						if (run.GetOffset() == 1)
						{
							global::cytanor.font.layout.FontLayout font = ((global::cytanor.report.layout.TextRun)run).GetFont();
							if (font != null)
							{
								lastFormat.SetFont(font);
								break;
							}
						}
					}
					lastCell.SetWidth(this.columnCount);
					lastCell.SetHeight(this.rowCount - row);
					lastCell.AddElements(line);
					this.table.ApplyBorders(lastCell, lastFormat, this.firstRow, this.lastRow - 1, this.columnCount, this.rowCount - row);
					this.table.AddMergeCell(lastCell);
				}
				break;
			}
			// LineBreak and StaticLayout modes: the whole text body goes into a single cell
			// covering every row and column of the area.
			case 4:
			case 5:
			{
				// Alignment starts at 1 and ends as the format of the last text item. Wrap ends
				// true if any line break comes after the first text item, because firstText never
				// becomes true again.
				int alignment = 1;
				bool wrap = false;
				bool firstText = true;
				global::java.util.Iterator iterator = items.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.renderer.xlsx.XlsxCell item = (global::cytanor.report.renderer.xlsx.XlsxCell)iterator.next();
					global::cytanor.report.layout.LayoutElement element = item.GetElement();
					int kind = element.GetOffset();
					if (kind == 1)
					{
						firstText = false;
						alignment = item.GetFormat();
					}
					else if (kind == 2)
					{
						wrap = !firstText;
					}
				}
				global::cytanor.report.renderer.xlsx.LayoutBox cell = this.table.GetCell(this.firstRow, this.firstColumn);
				if (cell == null)
				{
					return false;
				}
				global::cytanor.report.renderer.xlsx.CellFormat format = this.baseFormat.CreateCopy();
				if (format.GetAlignment() != alignment)
				{
					format.SetAlignment(alignment);
				}
				if (wrap && this.mode != global::cytanor.report.renderer.doc.LayoutMode.OneLineValue && this.mode != global::cytanor.report.renderer.doc.LayoutMode.SingleCellValue)
				{
					format.SetWrapped(wrap);
				}
				global::java.util.Iterator runs = elements.iterator();
				while (runs.hasNext())
				{
					global::cytanor.report.layout.LayoutElement run = (global::cytanor.report.layout.LayoutElement)runs.next();
					if (run.GetOffset() == 1)
					{
						global::cytanor.font.layout.FontLayout font = ((global::cytanor.report.layout.TextRun)run).GetFont();
						if (font != null)
						{
							format.SetFont(font);
							break;
						}
					}
				}
				// Elements already in the target cell are cleared, with a debug message when
				// debugging is on, so the text body replaces them.
				if (cell.GetElements() != null && !cell.GetElements().isEmpty())
				{
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug("XlsxTextCellDistribution.createCellDistribution design error: element overlapping cell row: " + cell.GetPositionY() + " column: " + (cell.GetPositionX() + 1));
					}
					cell.GetElements().clear();
				}
				cell.SetWidth(this.columnCount);
				cell.SetHeight(this.rowCount);
				cell.AddElements(elements);
				this.table.ApplyBorders(cell, format, this.firstRow, this.lastRow - 1, this.columnCount, this.rowCount);
				this.table.AddMergeCell(cell);
				break;
			}
			// MergeCells and None modes: no table cells are created. All elements are appended to
			// the cell the renderer resolves as current, and wrapping is turned on for MergeCells.
			case 6:
			case 7:
			{
				global::cytanor.report.renderer.xlsx.LayoutBox current = this.renderer.ResolveCurrentCell();
				if (current == null)
				{
					return false;
				}
				if (this.mode == global::cytanor.report.renderer.doc.LayoutMode.MergeCellsValue)
				{
					current.GetFormat().SetWrapped(true);
				}
				current.AddElements(elements);
				break;
			}
			default:
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs a text body, a base format whose value type is 35, and a mode other than
		/// NoneValue.
		/// </summary>
		private bool CanDistribute()
		{
			return this.textBody != null && (this.baseFormat != null && this.baseFormat.getValueType() == 35) && this.mode != global::cytanor.report.renderer.doc.LayoutMode.NoneValue;
		}

		/// <summary>
		/// Writes one rPr block for a run: size, bold, italic, underline, strike, color and font
		/// name. Nothing is written for a null run or writer, or for a run whose text is null or
		/// empty.
		/// </summary>
		private static void WriteRunProperties(global::cytanor.report.layout.TextRun run, global::cytanor.report.renderer.xlsx.XlsxWriter writer)
		{
			if (run == null || writer == null)
			{
				return;
			}
			string text = run.getText();
			if (text == null || global::java.lang.String.instancehelper_length(text) == 0)
			{
				return;
			}
			global::cytanor.font.layout.FontMetrics metrics = run.GetMetrics();
			global::cytanor.font.layout.FontLayout font = run.GetFont();
			string name = metrics.getName();
			string fontName = global::cytanor.report.renderer.xlsx.TextUtil.ResolveFontName(name);
			int fontColor = font.getColor();
			int color = global::cytanor.report.renderer.rtf.ColorTableWriter.ToRtfColor(fontColor);
			int style = font.GetStyle();
			// Style bit 1 means bold and bit 2 means italic; for example, style 3 gives both.
			bool bold = (style & 1) != 0;
			bool italic = (style & 2) != 0;
			int size = metrics.GetPointSize();
			bool underline = font.isUnderline();
			bool strike = font.IsStrikethrough();
			writer.StartElement("rPr");
			writer.EmptyElement("sz");
			writer.WriteAttribute("val", global::java.lang.String.valueOf(size));
			if (bold)
			{
				writer.EmptyElement("b");
			}
			if (italic)
			{
				writer.EmptyElement("i");
			}
			if (underline)
			{
				writer.EmptyElement("u");
			}
			if (strike)
			{
				writer.EmptyElement("strike");
			}
			// The font color is first converted through ColorTableWriter.ToRtfColor. The color
			// element is written only when the low 24 bits are non-zero, so pure black (0x000000)
			// is left out. Its rgb value is the alpha hex followed by the rgb hex.
			int alpha = global::cytanor.lib.util.ColorUtils.getAlpha(color);
			int rgb = color & 0xFFFFFF;
			if (rgb > 0)
			{
				writer.StartElement("color");
				string alphaHex = global::cytanor.report.renderer.xlsx.DrawingXml.AlphaToHex(alpha);
				string rgbHex = global::cytanor.report.renderer.xlsx.DrawingXml.ColorToHex(rgb);
				writer.WriteAttribute("rgb", alphaHex + rgbHex);
				writer.EndElement();
			}
			writer.EmptyElement("rFont");
			writer.WriteAttribute("val", fontName);
			// Closes the rPr element; the enclosing r is left open for the caller.
			writer.EndElement();
		}

		/// <summary>
		/// Turns runs and line breaks into a sequence of r elements, each holding a t. Text
		/// collects in a buffer and is flushed on a font change, on a line-ending break that leaves
		/// non-blank text, and at the end. inRun records whether an r is already open, so a flush
		/// does not open a second one.
		/// </summary>
		internal static void WriteTextRuns(global::java.util.ArrayList elements, global::cytanor.report.renderer.xlsx.XlsxWriter writer)
		{
			if (writer == null)
			{
				return;
			}
			// Null or empty input still writes an empty text value.
			if (elements == null || elements.isEmpty())
			{
				writer.WriteEscapedCharacters("");
				return;
			}
			global::cytanor.report.renderer.doc.LayoutMode mode = writer.GetRenderMode();
			string text = "";
			bool firstRun = true;
			bool inRun = false;
			global::cytanor.font.layout.FontLayout currentFont = null;
			global::java.util.Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.layout.LayoutElement element = (global::cytanor.report.layout.LayoutElement)iterator.next();
				switch (element.GetOffset())
				{
				case 2:
				{
					global::cytanor.report.layout.LineBreak lineBreak = (global::cytanor.report.layout.LineBreak)element;
					bool breakBefore = lineBreak.IsBreakBefore();
					bool spaced = lineBreak.IsSpaced();
					bool softBreak = lineBreak.IsSoftBreak();
					// A spaced break that is not break-before adds nothing.
					if (spaced && !breakBefore)
					{
						break;
					}
					// In LineBreakValue mode every hard break first adds a newline, on top of the
					// handling below.
					if (!softBreak && mode == global::cytanor.report.renderer.doc.LayoutMode.LineBreakValue)
					{
						text = text + "\n";
					}
					// A break-before break adds its own text to the buffer without flushing it.
					if (breakBefore)
					{
						text = text + lineBreak.GetText();
					}
					else
					{
						if (breakBefore || spaced)
						{
							break;
						}
						// The soft break before the first line ends no line.
						if (softBreak && firstRun)
						{
							break;
						}
						// A soft break ends the line with one newline and a hard break with two.
						// For example, the buffer "abc" followed by a hard break becomes "abc\n\n"
						// and is written as one t.
						text = text + "\n";
						if (!softBreak)
						{
							text = text + "\n";
						}
						// A buffer that is empty or only whitespace is kept for later instead of
						// being written.
						if (global::java.lang.String.instancehelper_length(text) <= 0 || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text)) <= 0)
						{
							break;
						}
						if (!inRun)
						{
							writer.StartElement("r");
						}
						writer.StartElement("t");
						// xml:space="preserve" keeps leading or trailing spaces and newlines (char
						// 10) in the t text.
						if (global::java.lang.String.instancehelper_startsWith(text, " ") || global::java.lang.String.instancehelper_endsWith(text, " ") || global::java.lang.String.instancehelper_indexOf(text, 10) != -1)
						{
							writer.WriteAttribute("xml:space", "preserve");
						}
						writer.WriteEscapedCharacters(text);
						writer.EndElement();
						writer.EndElement();
						inRun = false;
						text = "";
					}
					break;
				}
				case 1:
				{
					global::cytanor.report.layout.TextRun run = (global::cytanor.report.layout.TextRun)element;
					global::cytanor.font.layout.FontLayout font = run.GetFont();
					// The first run only records its font; properties are written only when a
					// later run switches to a different font.
					if (firstRun)
					{
						currentFont = font;
						firstRun = false;
					}
					else if (currentFont != null && !currentFont.equals(font))
					{
						// On a font change, the pending text is written in the previous run. Then
						// a new r is opened with the new run's properties.
						if (global::java.lang.String.instancehelper_length(text) > 0)
						{
							if (!inRun)
							{
								writer.StartElement("r");
							}
							writer.StartElement("t");
							if (global::java.lang.String.instancehelper_startsWith(text, " ") || global::java.lang.String.instancehelper_endsWith(text, " ") || global::java.lang.String.instancehelper_indexOf(text, 10) != -1)
							{
								writer.WriteAttribute("xml:space", "preserve");
							}
							writer.WriteEscapedCharacters(text);
							writer.EndElement();
							writer.EndElement();
							text = "";
						}
						currentFont = font;
						writer.StartElement("r");
						WriteRunProperties(run, writer);
						inRun = true;
					}
					else if (inRun)
					{
						// While a run is open and the font is unchanged, the properties are
						// written again only when the buffer holds non-blank text that contains no
						// space.
						bool skip = global::java.lang.String.instancehelper_length(text) == 0 || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text)) == 0 || text.Contains(" ");
						if (!skip)
						{
							WriteRunProperties(run, writer);
							inRun = true;
						}
					}
					text = text + run.getText();
					break;
				}
				}
			}
			// Remaining text is written if it has a non-whitespace character, or in MultiCells
			// mode even if it is only whitespace.
			if (global::java.lang.String.instancehelper_length(text) > 0)
			{
				if (global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text)) > 0 || mode == global::cytanor.report.renderer.doc.LayoutMode.MultiCellsValue)
				{
					if (!inRun)
					{
						writer.StartElement("r");
					}
					writer.StartElement("t");
					if (global::java.lang.String.instancehelper_startsWith(text, " ") || global::java.lang.String.instancehelper_endsWith(text, " ") || global::java.lang.String.instancehelper_indexOf(text, 10) != -1)
					{
						writer.WriteAttribute("xml:space", "preserve");
					}
					writer.WriteEscapedCharacters(text);
					writer.EndElement();
					writer.EndElement();
					return;
				}
			}
			// An r opened for a font change that never received text is closed with an empty t.
			if (inRun)
			{
				writer.StartElement("t");
				writer.EndElement();
				writer.EndElement();
			}
		}
	}
}
