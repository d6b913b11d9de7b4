using System;
using cytanor.font.layout;
using cytanor.lib.list;
using cytanor.report.output;
using cytanor.shared.utils;
using java.util;


namespace cytanor.report.renderer.txt
{
	/// <summary>
	/// Managing the text content and borders of a text export.
	/// <br />
	/// The characters of the current page are kept in a grid, borders are
	/// kept as lists of horizontal and vertical lines.
	/// When a page is finished, vertical lines are added to the grid,
	/// horizontal lines are written as own rows and the page is passed to
	/// the document output.
	/// </summary>
	public class TextPageWriter
	{
		private TxtDocumentWriter writer;

		private FontMetrics font;

		private CharEncoding charEncoding;

		private BoxDrawingChars boxChars;

		/// <summary>
		/// Output document.
		/// Content is added to the output document when a page is full and when
		/// the document is finished.
		/// </summary>
		private DocumentOutput output;

		private MemoryStream outputStream;

		private int pageCount;

		[NonSerialized]
		private int[][] cells;

		[NonSerialized]
		private ArrayList horizontalLines;

		[NonSerialized]
		private ArrayList verticalLines;

		[NonSerialized]
		private int[] blankRow;

		[NonSerialized]
		private byte[] pageBreak;

		[NonSerialized]
		private byte[] lineEnd;

		[NonSerialized]
		private int spaceWidth;

		/// <summary>Height of a line</summary>
		[NonSerialized]
		private int lineHeight;

		[NonSerialized]
		private int ascent;

		/// <summary>
		/// Obtain the character grid of the current page.
		/// </summary>
		/// <returns>character grid</returns>
		internal virtual int[][] GetCells()
		{
			return this.cells;
		}

		/// <summary>Obtain the horizontal lines to draw.</summary>
		/// <returns>horizontal lines sorted by row</returns>
		internal virtual ArrayList GetHorizontalLines()
		{
			return this.horizontalLines;
		}

		/// <summary>Obtain the vertical lines to draw.</summary>
		/// <returns>vertical lines</returns>
		internal virtual ArrayList GetVerticalLines()
		{
			return this.verticalLines;
		}

		/// <summary>Gets a row filled with spaces.</summary>
		/// <returns>empty row</returns>
		internal virtual int[] GetBlankRow()
		{
			return this.blankRow;
		}

		internal virtual int GetSpaceWidth()
		{
			return this.spaceWidth;
		}

		/// <summary>Adds the vertical lines to the character grid where no character is placed.</summary>
		private void DrawVerticalLines()
		{
			// MarkLine gives mask 10 to the inner cells of a vertical line, so this is the plain
			// vertical character.
			int lineChar = this.boxChars.GetChar(10, false);
			for (int index = 0; index < this.verticalLines.size(); index++)
			{
				TextBorderRenderer.BorderLine line = (TextBorderRenderer.BorderLine)this.verticalLines.get(index);
				int column = line.GetStartColumn();
				for (int row = line.GetStartRow(); row < line.getY2(); row++)
				{
					// Only spaces are replaced, so text already in a cell wins over a border.
					if (this.cells[row][column] == 32)
					{
						this.cells[row][column] = lineChar;
					}
				}
			}
			// The lines are cleared so they do not reappear on the next page.
			this.verticalLines.clear();
		}

		private void WritePage(MemoryStream memoryStream)
		{
			// The bytes are copied out, so the shared stream can be reset for the next page.
			byte[] array = memoryStream.toByteArray();
			this.output.addPage(array);
		}

		private void WriteChars(int[] row, int count)
		{
			for (int index = 0; index < count; index++)
			{
				int character = row[index];
				// Entries of zero or below produce no output.
				if (character > 0)
				{
					this.outputStream.write(this.charEncoding.get(character));
				}
			}
		}

		private void WriteGrid(int page)
		{
			// The stream is reused for every page and holds only the current one.
			this.outputStream.reset();
			// Pages after the first start with the separator. The first page instead gets the
			// UTF-8 byte-order mark EF BB BF, but only when the codepage names UTF-8 in either
			// spelling.
			if (page > 1)
			{
				this.outputStream.write(this.pageBreak);
			}
			else
			{
				string codepage = this.charEncoding.getCodepage();
				if (string.Equals("UTF-8", codepage, StringComparison.OrdinalIgnoreCase) || string.Equals("UTF8", codepage, StringComparison.OrdinalIgnoreCase))
				{
					this.outputStream.write(239);
					this.outputStream.write(187);
					this.outputStream.write(191);
				}
			}
			// Vertical lines go into the grid before any row is written. Horizontal lines are
			// written as rows of their own.
			this.DrawVerticalLines();
			int rowCount = this.cells.Length;
			int lineChar = this.boxChars.GetChar(5, false);
			for (int row = 0; row < rowCount; row++)
			{
				// A horizontal line becomes an extra row written before the grid row it belongs
				// to. All lines on that row are taken from the head of the sorted list and merged
				// into one row. The fill's end column is exclusive.
				if (this.horizontalLines.size() > 0 && ((TextBorderRenderer.BorderLine)this.horizontalLines.get(0)).GetStartRow() == row)
				{
					int[] lineRow = (int[])this.blankRow.Clone();
					while (this.horizontalLines.size() > 0)
					{
						TextBorderRenderer.BorderLine line = (TextBorderRenderer.BorderLine)this.horizontalLines.get(0);
						if (line.GetStartRow() != row)
						{
							break;
						}
						this.horizontalLines.remove(0);
						Arrays.fill(lineRow, line.GetStartColumn(), line.getX2(), lineChar);
					}
					this.WriteRow(lineRow);
				}
				this.WriteRow(this.cells[row]);
			}
		}

		/// <summary>Writes a row without trailing spaces followed by the line end.</summary>
		private void WriteRow(int[] row)
		{
			int last = row.Length - 1;
			// Trailing spaces are trimmed, so an all-space row writes only the line end.
			while (last >= 0 && row[last] == 32)
			{
				last--;
			}
			if (last >= 0)
			{
				this.WriteChars(row, last + 1);
			}
			this.outputStream.write(this.lineEnd);
		}

		internal TextPageWriter(TxtDocumentWriter writer, DocumentOutput output)
		{
			this.writer = writer;
			this.output = output;
			this.font = writer.getCapabilities().CreateElement("MONOSPACED", 0, 45, "");
			this.outputStream = writer.GetOutputStream();
		}

		internal virtual void Initialize(Properties props, CharEncoding ce, string endl)
		{
			this.charEncoding = ce;
			this.boxChars = new BoxDrawingChars(ce);
			// String.getBytes without a charset uses the platform default charset, not ce.
			this.lineEnd = java.lang.String.instancehelper_getBytes(endl);
			this.horizontalLines = new ArrayList();
			this.verticalLines = new ArrayList();
			// Width of a character.
			this.spaceWidth = this.font.GetCharWidth(32);
			int width = this.writer.GetPageWidth() - this.writer.GetLeftMargin() - this.writer.GetRightMargin();
			// This gives the character columns across the printable width, plus one for a position
			// on the right edge. For example, width 600 and spaceWidth 7 give 600/7+1 = 86
			// columns. spaceWidth must not be zero.
			int columns = width / this.spaceWidth + 1;
			this.blankRow = new int[columns];
			Arrays.fill(this.blankRow, 0, columns, 32);
			// Get the page break string from properties. If not defined just use '=' chars.
			string text = null;
			if (props != null)
			{
				text = props.getProperty("pagebreak");
			}
			if (text == null)
			{
				char[] array = new char[columns];
				Arrays.fill(array, 0, columns, '=');
				text = new string(array);
			}
			// The line end is appended only when the text ends in a printable character, so a
			// value that already ends in a line break gets no second one. An empty value gives an
			// empty separator.
			if (text.Length > 0 && text[text.Length - 1] >= ' ')
			{
				text += endl;
			}
			MemoryStream memoryStream = new MemoryStream(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				memoryStream.write(ce.get(text[i]));
			}
			this.pageBreak = memoryStream.toByteArray();
			this.pageCount = 0;
			this.ascent = this.font.getAscent();
			this.lineHeight = this.ascent + this.font.getDescent() + this.font.getLeading();
			int height = this.writer.GetPageHeight() - this.writer.GetTopMargin() - this.writer.GetBottomMargin();
			// For example, height 600 and lineHeight 12 give 50 rows, and any remainder is
			// dropped. lineHeight must not be zero.
			int rows = height / this.lineHeight;
			// With no room for a row, the page height is shrunk to the margins alone.
			if (rows <= 0)
			{
				rows = 0;
				this.writer.SetPageHeight(rows * this.lineHeight + this.writer.GetTopMargin() + this.writer.GetBottomMargin());
			}
			// The row arrays stay unallocated until AddRow fills them.
			this.cells = new int[rows][];
		}

		internal virtual void ResetCells()
		{
			if (!((TextRenderer)this.writer.getLayout()).IsAbsolute())
			{
				return;
			}
			this.cells = null;
		}

		internal void Flush()
		{
			this.WriteGrid(this.pageCount);
			this.WritePage(this.outputStream);
		}

		internal void AddRow()
		{
			int count = this.cells.Length;
			for (int i = 0; i < count; i++)
			{
				// Each row gets its own copy of the blank row, so writing one row never changes
				// another row or the template.
				this.cells[i] = (int[])this.blankRow.Clone();
			}
			// Flush passes pageCount as the page number, so AddRow must run before each page is
			// flushed for the first page to get the byte-order mark.
			this.pageCount++;
		}

		internal virtual BoxDrawingChars GetCharTable()
		{
			return this.boxChars;
		}

		internal virtual int GetAscent()
		{
			return this.ascent;
		}

		internal virtual int GetLineHeight()
		{
			return this.lineHeight;
		}
	}
}
