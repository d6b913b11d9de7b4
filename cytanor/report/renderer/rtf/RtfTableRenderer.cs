/*
 * Turns layout elements into RTF, writing each paragraph into a pair of memory streams registered
 * in page buffer 0: a tab stream for tab-stop definitions (also the text writer's paragraph
 * stream) followed by a content stream for text. RenderLayout dispatches on the element's type
 * code to handle text runs, tab separators, list begin/end chunks and bullets, keeping list depth,
 * bullet and group state in fields shared with Flush. MoveTo defines tab stops and emits tabs, and
 * Flush closes a paragraph and usually starts a fresh stream pair. DrawGrid switches to crosstab
 * mode, where DrawBlock, BeginBlock, FlushBlock and ResetBlock write cells into the crosstab
 * writer's row buffer until EndBlock returns to normal paragraphs.
 */
using System;
using BaseUtils = cytanor.report.BaseUtils;
using ReportException = cytanor.report.ReportException;
using cytanor.report.layout;
using doc = cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using S = global::System;
using g = global::java.awt;

namespace cytanor.report.renderer.rtf
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.renderer.doc.ILayoutRenderer", "cytanor.report.renderer.doc.ITableRenderer" })]
	internal class RtfTableRenderer : ImageExportRenderer, doc.ILayoutRenderer, doc.IGraphicsSurface, doc.ITableRenderer
	{
		private RtfDocumentWriter documentWriter;

		private RtfWriter2 textWriter;

		private RtfImageWriter imageWriter;

		private BorderWriter borderWriter;

		// True until the first Flush; that paragraph keeps the constructor's stream pair if it
		// defined no tab stops.
		private bool firstLine;

		private cytanor.shared.utils.MemoryStream tabStream;

		private cytanor.shared.utils.MemoryStream contentStream; // Content Document

		private cytanor.shared.utils.MemoryStream listTableStream;

		[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/Integer;>;")]
		private global::java.util.ArrayList tabPositions;

		[global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/Boolean;>;")]
		private global::java.util.ArrayList writtenTabs;

		// Last x passed to MoveTo (at least 1), used as the base of a bullet's first-line
		// position.
		private int currentX;

		// Reused x, y, width, height arrays passed to the image writer.
		private int[] imageBounds;

		private int[] clipBounds;

		// Set when a list begins while already nine levels deep; that list's bullets and its end
		// chunk are then ignored.
		private bool skipNestedList;

		// True from the outermost list's begin chunk until its matching end.
		private bool inList;

		// Incremented for each new top-level list and passed to StartList as its number.
		private int listCount;

		// A bullet was written but the indented paragraph group has not been opened yet; the next
		// text run opens it.
		private bool bulletPending;

		private bool inListParagraph;

		// A '{' group was opened for a list paragraph and not yet closed.
		private bool groupOpen;

		private RtfListWriter listWriter;

		// Sum of tab separator widths since the last bullet or list chunk, added to currentX for
		// the bullet's first-line position.
		private int tabOffset;

		private int bulletWidth;

		private bool inCrossTab;

		private int gridX;

		private int gridY;

		// Top-left of the current crosstab cell including insets, passed to WriteCellRun.
		private int cellX;

		private int cellY;

		private RtfCrosstabWriter crossTabWriter;

		private int[] columnWidths;

		private int[] rowHeights;

		[LineNumberTable(new byte[]
		{
			159,
			115,
			66,
			233,
			5,
			141,
			237,
			124,
			104,
			109,
			109,
			141,
			108,
			110,
			108,
			142,
			108,
			140,
			114,
			146,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RtfTableRenderer(RtfDocumentWriter writer)
		{	unchecked {
			// Registering the tab stream before the content stream places a paragraph's tab
			// definitions ahead of its text.
			this.imageBounds = new int[4];
			this.clipBounds = new int[4];
			this.documentWriter = writer;
			this.textWriter = new RtfWriter2(writer);
			this.imageWriter = new RtfImageWriter(writer);
			this.borderWriter = new BorderWriter(writer);
			this.tabStream = new cytanor.shared.utils.MemoryStream();
			writer.AddToPageBuffer(0, this.tabStream);
			this.contentStream = new cytanor.shared.utils.MemoryStream();
			writer.AddToPageBuffer(0, this.contentStream);
			this.tabPositions = new global::java.util.ArrayList();
			this.writtenTabs = new global::java.util.ArrayList();
			this.textWriter.SetParagraphStream(this.tabStream);
			this.imageWriter.SetTargetStream(this.contentStream);
			this.firstLine = true;
		}}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			162,
			223,
			8,
			113,
			115,
			159,
			13,
			113,
			110,
			115,
			127,
			1,
			104,
			104,
			104,
			179,
			148,
			166,
			121,
			134,
			104,
			104,
			168,
			105,
			140,
			120,
			217,
			140,
			107,
			104,
			134,
			105,
			168,
			104,
			175,
			109,
			114,
			105,
			114,
			151,
			99,
			99,
			191,
			18,
			157,
			105,
			104,
			230,
			70,
			111,
			105,
			119,
			151,
			109,
			136,
			168,
			137,
			113,
			110,
			110,
			232,
			70,
			104,
			104,
			104,
			104,
			134,
			105,
			174,
			106,
			105,
			131,
			104,
			136,
			127,
			0,
			142,
			186,
			200
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual void RenderLayout(cytanor.report.layout.LayoutElement element, int x, int y)
		{	unchecked {
			// Type codes: 1 is a text run, 5 a tab separator, 4 a list begin or end chunk, 3 a
			// bullet; other codes are ignored.
			switch (element.GetOffset())
			{
				case 1:
					// Inside a grid, text goes to the current row buffer at the cell position
					// rather than the content stream.
					if (this.inCrossTab && this.crossTabWriter != null)
					{
						RtfWriter2.WriteAlignment(this.crossTabWriter.GetRowBuffer(), x, false);
						this.textWriter.WriteCellRun(element, this.cellX, this.cellY, 0, null, this.crossTabWriter.GetRowBuffer(), y);
					}
					else
					{
						// First text after a bullet opens a group (123 is '{') and indents by
						// first-line x plus bullet width, e.g. 360 + 200 gives 560.
						if (this.bulletPending && !this.skipNestedList)
						{
							this.contentStream.write(123);
							int num = this.listWriter.GetFirstLineX(this.GetCurrentIndex());
							this.listWriter.WriteParagraphIndent(num + this.bulletWidth, this.GetCurrentIndex(), this.contentStream);
							this.bulletPending = false;
							this.inListParagraph = true;
							this.groupOpen = true;
						}
						this.textWriter.WriteEditableRun(element, this.contentStream, y);
					}
					break;
				case 5:
					this.tabOffset += ((cytanor.report.layout.TabSeparator)element).getWidth();
					break;
				case 4:
					{
						cytanor.report.layout.ListChunk listChunk = (cytanor.report.layout.ListChunk)element;
						this.tabOffset = 0;
						this.bulletWidth = 0;
						if (this.tabStream != null)
						{
							this.tabStream.reset();
							// Drops the tab stops defined so far and a trailing \tab token (four
							// bytes) so list markup does not follow a stray tab.
							if (this.contentStream.toString().EndsWith("tab", StringComparison.Ordinal))
							{
								this.contentStream.setLength(this.contentStream.size() - 4);
							}
						}
						if (listChunk.IsBeginning())
						{
							// Depth is capped at nine; a deeper list is skipped as a whole.
							if (this.GetCurrentIndex() == 9)
							{
								this.skipNestedList = true;
								break;
							}
							// Without an active list writer the depth restarts from zero, so this
							// begin is treated as a new top-level list.
							if (this.listWriter == null)
							{
								this.SetCurrentIndex(0);
							}
							this.inList = true;
							this.SetCurrentIndex(this.GetCurrentIndex() + 1);
							if (this.GetCurrentIndex() == 1)
							{
								this.listTableStream = this.GetRenderState().GetOrCreateListTable();
								// A writer still held from a previous list has its definition and
								// override written before the next list number is started.
								if (this.listWriter != null)
								{
									this.listWriter.WriteListDefinition(this.listTableStream);
									this.listWriter.WriteListOverride(this.GetRenderState().GetListOverrideTable());
								}
								this.listWriter = this.GetRenderState().StartList(++this.listCount, 0, this.documentWriter.StreamWriter());
							}
							this.listWriter.SetLevelType(listChunk.ChunkType(), this.GetCurrentIndex());
						}
						else
						{
							// The end chunk of a skipped list only clears the flag, leaving depth
							// unchanged.
							if (this.skipNestedList)
							{
								this.skipNestedList = false;
								break;
							}
							this.SetCurrentIndex(this.GetCurrentIndex() - 1);
							// Back at depth zero the list's override and definition are written
							// and the list state is dropped.
							if (this.GetCurrentIndex() == 0)
							{
								this.listWriter.WriteListOverride(this.GetRenderState().GetListOverrideTable());
								this.listWriter.WriteListDefinition(this.GetRenderState().GetOrCreateListTable());
								this.listWriter.SetSkipHeader(true);
								this.listWriter = null;
								this.inList = false;
							}
							if (this.inListParagraph)
							{
								// Closes an open list paragraph with the paragraph end token, '}'
								// (125) and a newline (10).
								this.contentStream.write(RtfWriter2.ParagraphEndToken);
								this.contentStream.write(125);
								this.contentStream.write(10);
								this.inListParagraph = false;
							}
						}
						this.tabOffset = 0;
						this.bulletWidth = 0;
						this.bulletPending = false;
						this.inListParagraph = false;
						break;
					}
				case 3:
					{
						cytanor.report.layout.BulletChunk bullet = (cytanor.report.layout.BulletChunk)element;
						this.bulletWidth = bullet.getWidth();
						// Bullets outside a list, or inside a skipped one, only record their
						// width.
						if (this.GetCurrentIndex() > 0)
						{
							if (this.skipNestedList)
							{
								break;
							}
							this.bulletPending = true;
							this.inListParagraph = false;
							// First-line position is the current x plus tab widths since the last
							// bullet, stored per list level.
							this.listWriter.SetFirstLineX(this.currentX + this.tabOffset, this.GetCurrentIndex());
							this.contentStream.write(10);
							this.listWriter.WriteListText(bullet, this.GetCurrentIndex(), this.contentStream);
							this.tabOffset = 0;
						}
						break;
					}
			}
		}}

		[LineNumberTable(new byte[]
		{
			159,
			76,
			98,
			101,
			164,
			136,
			105,
			162,
			136,
			114,
			142,
			147,
			118,
			131,
			118,
			227,
			69,
			118,
			205,
			122,
			100,
			118,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void MoveTo(int x, int alignment)
		{	unchecked {
			// Non-positive x is clamped to 1 before being stored or used as a tab stop.
			if (x <= 0)
			{
				x = 1;
			}
			this.currentX = x;
			// Inside a list only the position is kept; no tab stops or tabs are written.
			if (this.inList)
			{
				return;
			}
			global::java.lang.Integer con = new global::java.lang.Integer(x);
			if (!this.tabPositions.contains(con))
			{
				this.tabPositions.add(con);
				// Alignment 2 makes a centred stop, 3 a right stop; anything else gets the default
				// left stop.
				switch (alignment)
				{
				case 2:
					this.tabStream.write(BaseUtils.getBytes("\\tqc"));
					break;
				case 3:
					this.tabStream.write(BaseUtils.getBytes("\\tqr"));
					break;
				}
				this.tabStream.write(BaseUtils.getBytes("\\tx"));
				this.tabStream.writeIntAsString(x);
			}
			// Each distinct position yields at most one \tab per paragraph: MoveTo(1440, 2) first
			// writes \tqc\tx1440 and a \tab, and repeating it writes nothing.
			if (this.writtenTabs.size() < this.tabPositions.size())
			{
				this.contentStream.write(BaseUtils.getBytes("\\tab"));
				this.writtenTabs.add((object)global::java.lang.Boolean.TRUE);
			}
		}}

		[LineNumberTable(new byte[]
		{
			159,
			65,
			162,
			145,
			105,
			162,
			108,
			105,
			105,
			110,
			232,
			69,
			110,
			118,
			115,
			116,
			136,
			110,
			108,
			142,
			130,
			145,
			168,
			118,
			170,
			108,
			115,
			146,
			108,
			147,
			108,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Flush()
		{	unchecked {
			// The paragraph end is written in every mode, including inside a grid, which then
			// returns at once.
			this.contentStream.write(RtfWriter2.ParagraphEndToken);
			if (this.inCrossTab)
			{
				return;
			}
			// List paragraphs stay in the current streams; an open group is closed and a
			// first-line indent of first-line x plus bullet width follows.
			if (this.inList)
			{
				if (this.inListParagraph)
				{
					if (this.groupOpen)
					{
						this.contentStream.write(125);
						this.groupOpen = false;
					}
					this.contentStream.write(10);
					this.contentStream.write(BaseUtils.getBytes("\\fi"));
					int num = this.listWriter.GetFirstLineX(this.GetCurrentIndex());
					this.contentStream.writeIntAsString(num + this.bulletWidth);
					this.inListParagraph = false;
				}
				if (!this.tabPositions.isEmpty())
				{
					this.tabPositions.clear();
					this.writtenTabs.clear();
				}
				return;
			}
			if (this.groupOpen && !this.inList)
			{
				this.groupOpen = false;
			}
			// Only the first paragraph, and only if it has no tab stops, reuses the constructor's
			// streams; every other flush starts a new pair after it in page buffer 0.
			if (this.firstLine && this.tabPositions.isEmpty())
			{
				this.firstLine = false;
			}
			else
			{
				this.firstLine = false;
				this.tabStream = new cytanor.shared.utils.MemoryStream();
				this.documentWriter.AddToPageBuffer(0, this.tabStream);
				this.textWriter.SetParagraphStream(this.tabStream);
				this.contentStream = new cytanor.shared.utils.MemoryStream();
				this.documentWriter.AddToPageBuffer(0, this.contentStream);
			}
			this.tabPositions.clear();
			this.writtenTabs.clear();
		}}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			51,
			66,
			105,
			163,
			112,
			112,
			112,
			156,
			112,
			112,
			112,
			156,
			159,
			3
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override byte[] RenderImage(global::java.awt.Image image, byte[] data, string str1, global::java.awt.Rectangle bounds, global::java.awt.Rectangle clip, doc.BoxStyle style, string str2, string str3, string str4)
		{
			// Images inside a grid are ignored; null is returned in every case.
			if (this.inCrossTab)
			{
				return null;
			}
			this.imageBounds[0] = bounds.x;
			this.imageBounds[1] = bounds.y;
			this.imageBounds[2] = bounds.width;
			// A zero height becomes 1, and the clip height below is treated the same.
			this.imageBounds[3] = ((bounds.height == 0) ? 1 : bounds.height);
			this.clipBounds[0] = clip.x;
			this.clipBounds[1] = clip.y;
			this.clipBounds[2] = clip.width;
			this.clipBounds[3] = ((clip.height == 0) ? 1 : clip.height);
			this.imageWriter.WriteBehindTextShape(image, data, this.imageBounds, this.clipBounds, style, this.contentStream);
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			45,
			66,
			105,
			195,
			234,
			69
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override g::Graphics2D CreateGraphics(int x, int y, int width, int height, doc.BoxStyle style, string str1, string str2)
		{
			// Inside a grid nothing is sized; outside it only the encoder size is set, and null is
			// always returned.
			if (this.inCrossTab)
			{
				return null;
			}
			this.SetEncoderSize(width, height);
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			41,
			130,
			105
		})]
		public override void DrawError(g::Graphics2D graphics, global::java.lang.Exception exception)
		{
			this.ResetEncoder();
		}

		[LineNumberTable(new byte[]
		{
			159,
			37,
			130,
			104,
			137,
			104,
			232,
			70,
			241,
			69,
			159,
			8,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual void DrawGrid(int x, int y, int[] widths, int[] heights, doc.BoxStyle style, string str1, string str2)
		{	unchecked {
			// Ends the current paragraph, then enters crosstab mode, where text runs go to the
			// crosstab writer until EndBlock.
			this.columnWidths = widths;
			this.rowHeights = heights;
			this.gridX = x;
			this.gridY = y;
			this.contentStream.write(RtfWriter2.ParagraphEndToken);
			this.crossTabWriter = new RtfCrosstabWriter(this.gridX, this.gridY, widths, heights, this.documentWriter, true);
			this.inCrossTab = true;
		}}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			29,
			66,
			140,
			136,
			168,
			108,
			117
		})]
		public virtual void EndBlock()
		{	unchecked {
			// Finishes the table and leaves crosstab mode, so the next text runs go to the content
			// stream again.
			this.crossTabWriter.EndTable();
			this.crossTabWriter = null;
			this.inCrossTab = false;
			// Content after the table goes to a new stream pair added after the table's output in page
			// buffer 0.
			this.tabStream = new cytanor.shared.utils.MemoryStream();
			this.documentWriter.AddToPageBuffer(0, this.tabStream);
			this.textWriter.SetParagraphStream(this.tabStream);
			this.contentStream = new cytanor.shared.utils.MemoryStream();
			this.documentWriter.AddToPageBuffer(0, this.contentStream);
		}}

		[LineNumberTable(new byte[]
		{
			159,
			25,
			66,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual void FlushBlock()
		{
			// Starts a new crosstab row in the row buffer.
			this.crossTabWriter.WriteRowStart();
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			23,
			66,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ResetBlock()
		{
			// Completes the current crosstab row.
			this.crossTabWriter.FinishRow();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			21,
			130,
			104,
			103,
			44,
			167,
			104,
			103,
			44,
			199,
			119,
			183,
			184,
			100,
			101,
			143,
			157
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, doc.Adornment adornment, doc.BoxStyle style, g::Insets insets, int i6, int i7, string str1, string str2)
		{	unchecked {
			// Cell origin is the grid origin plus widths of preceding columns and heights of
			// preceding rows, e.g. gridX 100 with widths {500, 700} gives 1300 for column 2.
			int num = this.gridX;
			int num2 = 0;
			while (num2 < column)
			{
				num += this.columnWidths[num2];
				num2++;
			}
			int num3 = this.gridY;
			int num4 = 0;
			while (num4 < row)
			{
				num3 += this.rowHeights[num4];
				num4++;
			}
			this.cellX = num + ((insets != null) ? insets.left : 0);
			this.cellY = num3 + ((insets != null) ? insets.top : 0);
			this.crossTabWriter.WriteCell(column, row, columnSpan, rowSpan, adornment, insets, 0, i7);
			// Only the background colour is passed to the border writer; a null style gives null.
			doc.BoxStyle cellStyle = null;
			if (style != null)
			{
				cellStyle = new doc.BoxStyle(style.getBackColor());
			}
			this.borderWriter.WriteBorders(cellStyle, 0, this.crossTabWriter.GetRowBuffer(), false);
		}}

		[LineNumberTable(new byte[]
		{
			159,
			14,
			162,
			150,
			147,
			104,
			104
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void BeginBlock()
		{	unchecked {
			// Writes the cell end code and a newline to the row buffer, then resets the cell
			// position to zero.
			this.crossTabWriter.GetRowBuffer().write(RtfCrosstabWriter.CellEndCode);
			this.crossTabWriter.GetRowBuffer().write(10);
			this.cellX = 0;
			this.cellY = 0;
		}}
	}
}
