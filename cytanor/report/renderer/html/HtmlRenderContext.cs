using cytanor.lib.util;
using cytanor.report.certificate;
using cytanor.report.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using cytanor.report.renderer.html.containers;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;
using java.awt;
using java.awt.image;

namespace cytanor.report.renderer.html
{
	/// <summary>
	/// The drawing surface of the HTML export. Sections become positioned div containers (one
	/// column through ContainerWriter, several through MultiColumnLayout), every element (text box,
	/// box, line, picture) becomes an absolutely placed div inside its section, cross-tabs become
	/// tables (HtmlTableWriter), and groups become the divs the group tree links to. Lengths come in
	/// twips and are written in pixels (twips / 15). Style classes are collected in a
	/// StyleSheetWriter and written into the page head.
	/// </summary>
	public class HtmlRenderContext : java.lang.Object, IDocumentPainter, IGraphicsSurface, ITableRenderer, IDocumentPageRenderer, ITextLayoutWriter
	{
		private readonly HtmlDocumentWriter writer;

		private readonly StyleSheetWriter styles;

		private readonly GroupSectionWriter groups;

		/// <summary>Content written ahead of the page's sections; HtmlDocumentWriter copies it into the body.</summary>
		private readonly MemoryStream body;

		/// <summary>The buffer of the page's top-level container.</summary>
		private readonly MemoryStream content;

		/// <summary>Markup waiting to be placed, written out by WritePending in document order.</summary>
		private readonly MemoryStream pending;

		/// <summary>The open element frames (text boxes, cross-tab cells); the innermost is last.</summary>
		private readonly java.util.ArrayList frames;

		/// <summary>Pictures drawn through CreateGraphics, placed when the next element is written.</summary>
		private readonly java.util.ArrayList pendingGraphics;

		private CellStyle state;

		private ContainerWriter pageContainer;

		private HtmlTableWriter table;

		private bool rowOpen;

		private Frame finishing;

		private int pageOffset;

		private int contentHeight;

		private bool continuous;

		private bool pageOpen;

		private bool sectionOpen;

		internal HtmlRenderContext(HtmlDocumentWriter writer)
		{
			this.writer = writer;
			styles = StyleSheetWriter.Create();
			groups = new GroupSectionWriter();
			body = new MemoryStream();
			content = new MemoryStream();
			pending = new MemoryStream();
			frames = new java.util.ArrayList();
			pendingGraphics = new java.util.ArrayList();
			refresh();
		}

		/// <summary>The line width a border is drawn with: at least the minimum, so a hairline stays visible.</summary>
		internal static int NormalizeLineWidth(int lineWidth, int minimum)
		{
			return lineWidth < minimum ? minimum : lineWidth;
		}

		/// <summary>The style sheet the page's classes are collected in.</summary>
		internal virtual StyleSheetWriter GetStyleSheet()
		{
			return styles;
		}

		/// <summary>The state of the current section: its container and offsets.</summary>
		internal virtual CellStyle GetSectionState()
		{
			return state;
		}

		/// <summary>Whether areas may grow with their content: in a continuous layout no page bounds them.</summary>
		internal virtual bool IsContinuous()
		{
			return continuous;
		}

		/// <summary>Whether group divs are open.</summary>
		internal virtual bool HasOpenGroups()
		{
			return groups.PeekOpenNode() != null;
		}

		/// <summary>Closes the open group divs into the stream: only the inline ones, or all of them.</summary>
		internal virtual void CloseGroups(MemoryStream ms, bool closeAll)
		{
			groups.CloseOpenNodes(ms, styles, closeAll);
		}

		/// <summary>Records the place of the innermost group div: its top, width and bottom.</summary>
		internal virtual void SetGroupBounds(int top, int width, int bottom)
		{
			LayoutNode node = groups.PeekOpenNode();
			if (node != null)
			{
				node.SetStartY(top);
				node.setWidth(width);
				node.setY2(bottom);
			}
		}

		/// <summary>A y offset made relative to the innermost group div.</summary>
		internal virtual int ToGroupOffset(int y)
		{
			LayoutNode node = groups.PeekOpenNode();
			return node == null ? y : y - node.GetStartY();
		}

		/// <summary>Whether a section div is open, closed by the end of the section.</summary>
		internal virtual void SetSectionOpen(bool open)
		{
			sectionOpen = open;
			if (!open)
			{
				state.node = null;
			}
		}

		/// <summary>
		/// Writes what is waiting into the stream in document order: the divs of groups that start
		/// (or continue) here, then pending markup.
		/// </summary>
		internal virtual void WritePending(MemoryStream ms)
		{
			LayoutNode before = groups.PeekOpenNode();
			groups.WriteDelayedGroupHeaders(ms, true);
			LayoutNode after = groups.PeekOpenNode();
			if (after != before)
			{
				state.node = after;
			}
			FlushPending(ms);
		}

		private void FlushPending(MemoryStream ms)
		{
			if (pending.size() > 0)
			{
				pending.writeTo(ms);
				pending.reset();
			}
		}

		/// <summary>Opens a section div inside an area, at a place relative to the area.</summary>
		internal virtual void OpenSectionDiv(int x, int y, int width, int height, int border)
		{
			pending.writeASCII("<div style=\"position:absolute;");
			WriteBounds(pending, x, y, width, height);
			if (border > 0)
			{
				HtmlStyleWriter.WriteIntProperty("border-width", GridUnits.RoundToGridUnits(border), true, pending, false);
			}
			pending.writeASCII("\">");
			HtmlDocumentWriter.WriteNewLine(pending);
			SetSectionOpen(true);
		}

		/// <summary>
		/// Opens the two divs of a decoration (a shadow): the outer one placed by its position
		/// class, the inner one sized by its box class and coloured by its style class. The caller
		/// closes both.
		/// </summary>
		internal virtual void OpenDecoration(string positionClass, string boxClass, string styleClass, MemoryStream ms, string title)
		{
			ms.writeASCII("<div class=\"");
			ms.writeASCII(positionClass);
			ms.writeASCII("\"><div class=\"");
			ms.writeASCII(boxClass);
			ms.writeASCII(" ");
			ms.writeASCII(styleClass);
			ms.writeASCII("\"");
			if (title != null)
			{
				ms.writeASCII(" title=\"");
				ms.writeUTF8(StringFunctions.encodeHTML(title, false));
				ms.writeASCII("\"");
			}
			ms.writeASCII(">");
		}

		/// <summary>Writes an anchor that the following table lies in; the table closes it.</summary>
		internal virtual void WriteTableAnchor(string anchorName, MemoryStream ms)
		{
			ms.writeASCII("<a name=\"");
			ms.writeUTF8(StringFunctions.encodeHTML(anchorName, false));
			ms.writeASCII("\">");
		}

		/// <summary>Closes the link that a cell's content lies in.</summary>
		internal virtual void CloseCellLink(MemoryStream ms)
		{
			ms.writeASCII("</a>");
		}

		/// <summary>Ends a table written into the current container.</summary>
		internal virtual void CloseTable()
		{
			table = null;
			rowOpen = false;
		}

		/// <summary>
		/// Starts a cross-tab table at (x, y) with its column widths and row heights; it is
		/// written into its own buffer until the container takes it.
		/// </summary>
		internal virtual void StartTable(int x, int y, int[] widths, int[] heights, BoxStyle style, string anchorName, string anchorTitle)
		{
			MemoryStream ms = new MemoryStream();
			ms.writeASCII("<div style=\"position:absolute;");
			WriteBounds(ms, 0, y + state.offsetY, -1, -1);
			ms.writeASCII("\">");
			table = new HtmlTableWriter(this, ms, widths, heights, style, false, anchorName, anchorTitle, x);
			rowOpen = false;
			TrackHeight(y, Sum(heights));
		}

		/// <summary>
		/// Opens the content of a cross-tab cell: text and pictures drawn until CloseFrame go into the
		/// cell, aligned and linked as given.
		/// </summary>
		internal virtual void OpenCell(int x, int y, int width, int height, BoxStyle style, int rotation, int alignment, string href, string title)
		{
			Frame frame = new Frame(x, y, width, height, style, href, title);
			frame.target = frames.isEmpty() ? (table == null ? null : table.GetOutput()) : ((Frame)frames.get(frames.size() - 1)).markup;
			frame.alignment = alignment;
			frame.rotation = rotation;
			frames.add(frame);
		}

		/// <summary>Closes the innermost element frame and writes it where it belongs.</summary>
		internal virtual void CloseFrame()
		{
			if (frames.isEmpty())
			{
				return;
			}
			Frame frame = (Frame)frames.remove(frames.size() - 1);
			if (frame.paragraphOpen)
			{
				frame.markup.writeASCII("</div>");
			}
			if (frame.target != null)
			{
				// Inside a table cell the content flows in the cell.
				WriteFrameStart(frame.target, frame, 0, 0, false);
				frame.markup.writeTo(frame.target);
				frame.target.writeASCII("</div>");
				return;
			}
			PlaceElement(frame);
		}

		/// <summary>
		/// Writes an element that a container places: a div at (x, y) of its section with the
		/// element's markup, its box style as class and the alternative text as title.
		/// </summary>
		internal virtual void WriteElement(int x, int y, int width, int height, BoxStyle box, MemoryStream ms, string alt)
		{
			Frame frame = finishing;
			finishing = null;
			ms.writeASCII("<div class=\"");
			ms.writeASCII(box == null ? "e" : styles.GetBlockStyle(box));
			ms.writeASCII("\" style=\"position:absolute;");
			WriteBounds(ms, x, y + state.offsetY, width, height);
			if (frame != null && frame.alignment > 0 && frame.alignment < TextAligns.Length)
			{
				ms.writeASCII("text-align:");
				ms.writeASCII(TextAligns[frame.alignment]);
				ms.write(59);
			}
			ms.writeASCII("\"");
			if (alt != null && alt.Length > 0)
			{
				ms.writeASCII(" title=\"");
				ms.writeUTF8(StringFunctions.encodeHTML(alt, false));
				ms.writeASCII("\"");
			}
			ms.writeASCII(">");
			if (frame != null)
			{
				if (frame.link != null)
				{
					ms.writeASCII("<a href=\"");
					ms.writeUTF8(StringFunctions.encodeHTML(frame.link, false));
					ms.writeASCII("\">");
				}
				frame.markup.writeTo(ms);
				if (frame.link != null)
				{
					ms.writeASCII("</a>");
				}
			}
			ms.writeASCII("</div>");
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		/// <summary>
		/// Writes out what is pending into the stream: the pending markup, and the inline group divs
		/// (closeInline) or, at the end of the page, all group divs.
		/// </summary>
		internal virtual void WriteContent(MemoryStream ms, bool closeInline, bool endOfPage)
		{
			FlushPending(ms);
			if (endOfPage)
			{
				CloseGroups(ms, true);
			}
			else if (closeInline)
			{
				CloseGroups(ms, false);
			}
		}

		internal virtual MemoryStream GetBodyBuffer()
		{
			return body;
		}

		/// <summary>The bottom of the content so far, over all pages of a continuous layout.</summary>
		internal virtual int GetContentHeight()
		{
			return pageOffset + contentHeight;
		}

		/// <summary>Pages follow each other in one HTML page (single and concat layouts).</summary>
		internal virtual void EnableContinuousLayout()
		{
			continuous = true;
		}

		internal virtual void SetPageOpen(bool open)
		{
			pageOpen = open;
		}

		/// <summary>In a continuous layout the next page starts below the content of this one.</summary>
		internal virtual void AdvancePageOffset()
		{
			if (continuous)
			{
				pageOffset += contentHeight;
				contentHeight = 0;
			}
		}

		/// <summary>Starts a page with an empty top-level container.</summary>
		public virtual void refresh()
		{
			pageContainer = new ContainerWriter(this, 0, content);
			state = new CellStyle(pageContainer);
			frames.clear();
			table = null;
			rowOpen = false;
			sectionOpen = false;
			if (!continuous)
			{
				contentHeight = 0;
			}
		}

		public virtual void startPage()
		{
			pageOpen = true;
		}

		/// <summary>Closes what is still open on the page: element frames, the section, multiple columns and group divs.</summary>
		internal virtual void CloseOpenElements()
		{
			while (!frames.isEmpty())
			{
				CloseFrame();
			}
			FlushGraphics();
			if (sectionOpen)
			{
				state.GetContainer().AppendNode(null);
				SetSectionOpen(false);
			}
			if (state.GetContainer() != pageContainer)
			{
				state.GetContainer().Close();
				state.container = pageContainer;
			}
			pageContainer.Open();
			// Groups still waiting to open continue on the next page, so only pending markup is
			// written here.
			FlushPending(content);
			CloseGroups(content, true);
		}

		/// <summary>Collects the page's content into the body, where the document takes it from.</summary>
		internal virtual void CollectStyles()
		{
			content.writeTo(body);
			content.reset();
			if (continuous)
			{
				refresh();
			}
		}

		/// <summary>Writes the style sheet of the page: base rules and every collected class.</summary>
		internal virtual void WriteStyles(MemoryStream ms)
		{
			ms.writeASCII("body{margin:0;position:relative}");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII("div{box-sizing:border-box}");
			HtmlDocumentWriter.WriteNewLine(ms);
			ms.writeASCII(".clear{clear:both}");
			HtmlDocumentWriter.WriteNewLine(ms);
			styles.WriteBlockStyles(ms);
			styles.WriteTextStyles(ms);
			styles.WriteBorderStyles(ms);
			styles.WriteImageStyles(ms);
			styles.WriteListStyles(ms);
			styles.WriteFontStyles(ms);
			styles.WritePositionStyles(ms);
			styles.WriteSpacingStyles(ms);
			styles.WriteColorStyles(ms);
			styles.WriteGroupStyles(ms);
		}

		/// <summary>Drops the collected classes; the next page names its own.</summary>
		internal virtual void ClearStyles()
		{
			styles.FinishStyles();
		}

		internal virtual void ClearContent()
		{
			body.reset();
			content.reset();
			pending.reset();
			pageOffset = 0;
			contentHeight = 0;
			refresh();
		}

		// ---- IDocumentPainter ----

		/// <summary>Starts a section: its area (with a border width, or -1) goes into the current container.</summary>
		public virtual void DrawBorder(int x, int y, int width, int height, int border, bool renderNow)
		{
			FlushGraphics();
			if (sectionOpen)
			{
				state.GetContainer().AppendNode(null);
				SetSectionOpen(false);
			}
			state.GetContainer().SetBounds(x, y, width, height, border, renderNow);
			TrackHeight(y, height);
		}

		/// <summary>Ends the section: its div is closed.</summary>
		public virtual void BeginTable()
		{
			FlushGraphics();
			if (sectionOpen)
			{
				state.GetContainer().AppendNode(null);
				SetSectionOpen(false);
			}
		}

		/// <summary>Starts a subreport: its box is drawn like any box.</summary>
		public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string text)
		{
			if (style != null && (style.getBackColor() != -1 || style.GetLineStyle(true) != 0))
			{
				PlaceElement(new Frame(x, y, width, height, style, null, null));
			}
		}

		/// <summary>A column of a multi-column section ends; the next section's x selects the next column.</summary>
		public virtual void BeginRow()
		{
			FlushGraphics();
		}

		/// <summary>Opens a text box; its runs follow through DrawLayoutElement until BeginCell.</summary>
		public virtual void DrawFormattedText(int x, int y, int width, int height, bool canGrow, BoxStyle style, int textFlags, int layoutFlags, string url, string linkTarget, bool option)
		{
			FlushGraphics();
			Frame frame = new Frame(x, y, width, height, style, url, linkTarget);
			frame.canGrow = canGrow;
			frame.html = option;
			// A text box inside another frame or inside a table cell flows there; otherwise its
			// section's container places it.
			if (!frames.isEmpty())
			{
				frame.target = ((Frame)frames.get(frames.size() - 1)).markup;
			}
			else if (table != null && rowOpen)
			{
				frame.target = table.GetOutput();
			}
			frames.add(frame);
		}

		/// <summary>Closes the text box opened by DrawFormattedText.</summary>
		public virtual void BeginCell()
		{
			CloseFrame();
		}

		/// <summary>Adds a laid-out element to the open text box: a run, a line break, a bullet, a tab or a picture.</summary>
		public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int alignment)
		{
			Frame frame = CurrentFrame();
			if (frame.alignment == 0)
			{
				frame.alignment = alignment;
			}
			MemoryStream ms = frame.markup;
			switch (element.GetOffset())
			{
				case 1:
					{
						TextRun run = (TextRun)element;
						OpenParagraph(frame, null);
						WriteSpan(ms, run.getText(), run.GetFont());
						break;
					}
				case 2:
					{
						LineBreak lineBreak = (LineBreak)element;
						if (lineBreak.IsSoftBreak() || !frame.paragraphOpen)
						{
							if (frame.paragraphOpen)
							{
								ms.writeASCII("<br/>");
							}
							else
							{
								OpenParagraph(frame, lineBreak);
							}
						}
						else
						{
							ms.writeASCII("</div>");
							frame.paragraphOpen = false;
							OpenParagraph(frame, lineBreak);
						}
						break;
					}
				case 3:
					{
						OpenParagraph(frame, null);
						WriteSpan(ms, "\u2022 ", ((BulletChunk)element).GetFont());
						break;
					}
				case 5:
					OpenParagraph(frame, null);
					ms.writeASCII("&emsp;");
					break;
				case 6:
					{
						ImageElement image = (ImageElement)element;
						if (image.getImage() != null)
						{
							OpenParagraph(frame, null);
							WriteImageTag(ms, null, image.getImage(), null, image.getWidth() * 15, image.getHeight() * 15);
						}
						break;
					}
			}
		}

		/// <summary>Draws a box (background, border, rounded corners) as an element.</summary>
		public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string url, string target, bool foreground)
		{
			FlushGraphics();
			Frame frame = new Frame(x, y, width, height, style, url, target);
			PlaceElement(frame);
			if (style != null && style.HasShadow() && !style.IsShadowDisabled())
			{
				new HtmlBorderRenderer(this).RenderBorder(style, x, y + state.offsetY, width, height, style.GetShadowPosition() == 1 ? 7 : style.GetShadowPosition(), ContainerBuffer());
			}
		}

		/// <summary>Draws a horizontal or vertical line as a box whose one border is the line.</summary>
		public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
		{
			FlushGraphics();
			if (style == null || style.getForeColor() == -1)
			{
				return;
			}
			bool vertical = width == 0;
			int lineWidth = NormalizeLineWidth(style.getLineWidth(), 15);
			int lineStyle = style.GetLineStyle(!vertical);
			if (lineStyle == 0)
			{
				return;
			}
			BoxStyle line = vertical
				? new BoxStyle(0, lineStyle, 0, 0, lineWidth, style.getForeColor(), -1, 0, 0, 0, 0)
				: new BoxStyle(lineStyle, 0, 0, 0, lineWidth, style.getForeColor(), -1, 0, 0, 0, 0);
			PlaceElement(new Frame(x, y, vertical ? lineWidth : width, vertical ? height : lineWidth, line, null, null));
		}

		/// <summary>A group starts: it joins the group tree, and its div opens before the next section.</summary>
		public virtual void AddBookmark(int level, string name, string urlParams)
		{
			string anchor = writer.GetGroupTree().ResolveStyle(level, writer.GetPageNumberText(), name, urlParams);
			if (anchor != null)
			{
				groups.AddPendingSection(new PageSection(anchor, level), false);
			}
		}

		/// <summary>A spacer band: elements are placed absolutely, so there is nothing to write.</summary>
		public virtual void EndRow()
		{
		}

		/// <summary>A band starts: its elements are placed absolutely, tab stops are not needed.</summary>
		public virtual void SetTabStops(int y, int[] positions)
		{
		}

		/// <summary>A band ends.</summary>
		public virtual void EndTable()
		{
			FlushGraphics();
		}

		/// <summary>A signed field shows as its box; the signature itself belongs to PDF.</summary>
		public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate)
		{
			DrawCellText(x, y, width, height, style, null, null, false);
		}

		/// <summary>The end of a page's content: open frames are closed and pending pictures placed.</summary>
		public virtual void EndCell()
		{
			while (!frames.isEmpty())
			{
				CloseFrame();
			}
			FlushGraphics();
		}

		/// <summary>Draws text lines already split by the layout, one line each.</summary>
		public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int alignment, string[] lines, cytanor.font.layout.FontLayout layout, string hyperlink)
		{
			FlushGraphics();
			Frame frame = new Frame(x, y, width, height, style, hyperlink, null);
			frame.alignment = alignment;
			for (int i = 0; lines != null && i < lines.Length; i++)
			{
				frame.markup.writeASCII("<div style=\"white-space:pre\">");
				WriteSpan(frame.markup, lines[i], layout);
				frame.markup.writeASCII("</div>");
			}
			PlaceElement(frame);
		}

		/// <summary>A link area: an element that is the link.</summary>
		public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string url, string description, bool flag1, bool flag2)
		{
			FlushGraphics();
			Frame frame = new Frame(x, y, width, height, style, url, description);
			frame.markup.writeASCII("<span style=\"display:block;width:100%;height:100%\"></span>");
			PlaceElement(frame, description);
		}

		// ---- ITextLayoutWriter ----

		/// <summary>Adds a run of HTML text (already laid out) to the open text box.</summary>
		public virtual void DrawTextLine(string text, cytanor.font.layout.FontLayout layout, int offset)
		{
			Frame frame = CurrentFrame();
			OpenParagraph(frame, null);
			// The box of an HTML field (opened with the HTML flag) takes its text as markup.
			if (frame.html && text != null)
			{
				frame.markup.writeUTF8(text);
			}
			else
			{
				WriteSpan(frame.markup, text, layout);
			}
		}

		// ---- IGraphicsSurface ----

		/// <summary>Places a picture; the picture file goes into the page's archive.</summary>
		public virtual byte[] RenderImage(Image image, byte[] data, string key, Rectangle bounds, Rectangle clip, BoxStyle style, string formatId, string anchorName, string hotAnchorUrl)
		{
			FlushGraphics();
			Frame frame = new Frame(bounds.x, bounds.y, bounds.width, bounds.height, style, hotAnchorUrl, null);
			WriteImageTag(frame.markup, key, image, data, bounds.width, bounds.height);
			PlaceElement(frame, anchorName);
			return data;
		}

		/// <summary>A graphics that draws into a picture of the area; the picture is placed with the next element.</summary>
		public virtual Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string anchorName, string hotAnchorUrl)
		{
			int pixelWidth = System.Math.Max(1, GridUnits.RoundToGridUnits(width));
			int pixelHeight = System.Math.Max(1, GridUnits.RoundToGridUnits(height));
			BufferedImage image = new BufferedImage(pixelWidth, pixelHeight, BufferedImage.TYPE_INT_ARGB);
			Frame frame = new Frame(x, y, width, height, style, hotAnchorUrl, anchorName);
			frame.picture = image;
			pendingGraphics.add(frame);
			return image.createGraphics();
		}

		public virtual void DrawError(Graphics2D graphics, java.lang.Exception exception)
		{
			graphics.setColor(Color.red);
			graphics.drawString(exception.getMessage() == null ? exception.toString() : exception.getMessage(), 2, 12);
		}

		// ---- ITableRenderer ----

		public virtual void DrawGrid(int x, int y, int[] widths, int[] heights, BoxStyle style, string anchorName, string anchorTitle)
		{
			FlushGraphics();
			state.GetContainer().GetChildren().AddTable(x, y, widths, heights, style, anchorName, anchorTitle);
		}

		public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment adornment, BoxStyle style, Insets insets, int rotation, int alignment, string href, string title)
		{
			if (table == null)
			{
				return;
			}
			if (!rowOpen)
			{
				table.StartRow();
				rowOpen = true;
			}
			table.WriteCell(column, row, columnSpan, rowSpan, adornment, style, insets, rotation, alignment, href, title);
		}

		/// <summary>The end of a cell.</summary>
		public virtual void BeginBlock()
		{
			if (table != null)
			{
				table.EndCell();
			}
		}

		/// <summary>The end of a row.</summary>
		public virtual void ResetBlock()
		{
			if (table != null && rowOpen)
			{
				table.EndRow();
				rowOpen = false;
			}
		}

		/// <summary>The table writes straight into its buffer, so there is nothing held back to flush.</summary>
		public virtual void FlushBlock()
		{
		}

		/// <summary>The end of the table: the container takes it.</summary>
		public virtual void EndBlock()
		{
			if (table == null)
			{
				return;
			}
			ResetBlock();
			table.EndTable();
			table.GetOutput().writeASCII("</div>");
			state.GetContainer().GetChildren().AppendTable(table);
		}

		// ---- IDocumentPageRenderer ----

		/// <summary>Multiple columns start: the column starts go to a multi-column container.</summary>
		public virtual void ApplyColumnWidths(int[] positions, bool flag)
		{
			FlushGraphics();
			if (positions == null || positions.Length < 2 || !(state.GetContainer() is ContainerWriter))
			{
				return;
			}
			ContainerWriter current = (ContainerWriter)state.GetContainer();
			state.container = new MultiColumnLayout(positions, current.GetCurrentY(), this, current.GetBuffer());
		}

		/// <summary>Multiple columns end: the columns are written and the single column continues below them.</summary>
		public virtual void BeginPage()
		{
			FlushGraphics();
			if (state.GetContainer() is MultiColumnLayout)
			{
				state.GetContainer().Close();
				pageContainer.SetCurrentY(state.height);
				state.container = pageContainer;
			}
		}

		public virtual void EndPage()
		{
			FlushGraphics();
		}

		// ---- helpers ----

		private static readonly string[] TextAligns = new string[] { "left", "left", "center", "right", "justify" };

		private Frame CurrentFrame()
		{
			if (frames.isEmpty())
			{
				// Runs outside any text box get a frame of their own, placed when it is closed.
				frames.add(new Frame(0, 0, 0, 0, null, null, null));
			}
			return (Frame)frames.get(frames.size() - 1);
		}

		private void OpenParagraph(Frame frame, LineBreak lineBreak)
		{
			if (frame.paragraphOpen)
			{
				return;
			}
			frame.paragraphOpen = true;
			if (lineBreak == null)
			{
				frame.markup.writeASCII("<div>");
				return;
			}
			h.HtmlParagraphProperties paragraph = new h.HtmlParagraphProperties(lineBreak.getLeftIndent(), lineBreak.getRightIndent(), lineBreak.getFirstLineIndent(), lineBreak.getLineSpacingAbsolute(), lineBreak.getLineSpacingRelative(), frame.alignment, !frame.canGrow && lineBreak.IsKeepLines());
			frame.markup.writeASCII("<div class=\"");
			frame.markup.writeASCII(styles.GetListStyle(paragraph));
			frame.markup.writeASCII("\">");
		}

		private void WriteSpan(MemoryStream ms, string text, cytanor.font.layout.FontLayout font)
		{
			if (text == null)
			{
				return;
			}
			if (font != null)
			{
				ms.writeASCII("<span class=\"");
				ms.writeASCII(styles.GetFontStyle(font));
				ms.writeASCII("\">");
			}
			else
			{
				ms.writeASCII("<span>");
			}
			ms.writeUTF8(StringFunctions.encodeHTML(text, false));
			ms.writeASCII("</span>");
		}

		private void WriteImageTag(MemoryStream ms, string key, Image image, byte[] data, int width, int height)
		{
			string url = writer.ResolveImageUrl(key, image, data);
			ms.writeASCII("<img src=\"");
			ms.writeUTF8(url);
			ms.writeASCII("\" style=\"");
			HtmlStyleWriter.WriteIntProperty("width", GridUnits.RoundToGridUnits(width), true, ms, false);
			HtmlStyleWriter.WriteIntProperty("height", GridUnits.RoundToGridUnits(height), true, ms, false);
			ms.writeASCII("\" alt=\"\"/>");
		}

		private void PlaceElement(Frame frame)
		{
			PlaceElement(frame, frame.title);
		}

		/// <summary>Hands a finished element to the current container, which places it in its section.</summary>
		private void PlaceElement(Frame frame, string alt)
		{
			finishing = frame;
			state.GetContainer().GetChildren().AddCell(frame.x, frame.y, frame.width, frame.height, frame.style, alt, state);
			finishing = null;
			TrackHeight(frame.y, frame.height);
		}

		/// <summary>Places the pictures drawn through CreateGraphics since the last element.</summary>
		private void FlushGraphics()
		{
			while (!pendingGraphics.isEmpty())
			{
				Frame frame = (Frame)pendingGraphics.remove(0);
				WriteImageTag(frame.markup, null, frame.picture, null, frame.width, frame.height);
				PlaceElement(frame);
			}
		}

		private MemoryStream ContainerBuffer()
		{
			return state.GetContainer().GetChildren().GetBuffer();
		}

		private void TrackHeight(int y, int height)
		{
			if (y + height > contentHeight)
			{
				contentHeight = y + height;
			}
		}

		private static int Sum(int[] values)
		{
			int sum = 0;
			for (int i = 0; values != null && i < values.Length; i++)
			{
				sum += values[i];
			}
			return sum;
		}

		/// <summary>left/top/width/height in pixels; -1 leaves width or height out.</summary>
		private static void WriteBounds(MemoryStream ms, int x, int y, int width, int height)
		{
			HtmlStyleWriter.WriteIntProperty("left", GridUnits.RoundToGridUnits(x), true, ms, false);
			HtmlStyleWriter.WriteIntProperty("top", GridUnits.RoundToGridUnits(y), true, ms, false);
			if (width >= 0)
			{
				HtmlStyleWriter.WriteIntProperty("width", GridUnits.RoundToGridUnits(width), true, ms, false);
			}
			if (height >= 0)
			{
				HtmlStyleWriter.WriteIntProperty("height", GridUnits.RoundToGridUnits(height), true, ms, false);
			}
		}

		private static void WriteFrameStart(MemoryStream ms, Frame frame, int x, int y, bool positioned)
		{
			ms.writeASCII("<div style=\"");
			if (frame.alignment > 0 && frame.alignment < TextAligns.Length)
			{
				ms.writeASCII("text-align:");
				ms.writeASCII(TextAligns[frame.alignment]);
				ms.write(59);
			}
			if (frame.rotation == 90 || frame.rotation == 270)
			{
				ms.writeASCII("writing-mode:vertical-rl;");
				if (frame.rotation == 90)
				{
					ms.writeASCII("transform:rotate(180deg);");
				}
			}
			ms.writeASCII("\">");
			if (frame.link != null)
			{
				ms.writeASCII("<a href=\"");
				ms.writeUTF8(StringFunctions.encodeHTML(frame.link, false));
				ms.writeASCII("\">");
				frame.markup.writeASCII("</a>");
			}
		}

		/// <summary>An element being built: its place, style, link and markup.</summary>
		private sealed class Frame : java.lang.Object
		{
			internal readonly int x;

			internal readonly int y;

			internal readonly int width;

			internal readonly int height;

			internal readonly BoxStyle style;

			internal readonly string link;

			internal readonly string title;

			internal readonly MemoryStream markup = new MemoryStream();

			internal MemoryStream target;

			internal int alignment;

			internal int rotation;

			internal bool canGrow;

			internal bool html;

			internal bool paragraphOpen;

			internal BufferedImage picture;

			internal Frame(int x, int y, int width, int height, BoxStyle style, string link, string title)
			{
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
				this.style = style;
				this.link = link;
				this.title = title;
			}
		}

		/// <summary>
		/// The state of the current section: the container its areas go into (GetContainer), the group div it
		/// opened (GetNode), the offset of its elements inside the area they were merged into (SetOffsetY), and
		/// the height below which the next content starts (SetHeight).
		/// </summary>
		public class CellStyle : java.lang.Object
		{
			internal IHtmlContainer container;

			internal LayoutNode node;

			internal int offsetY;

			internal int height;

			internal CellStyle(IHtmlContainer container)
			{
				this.container = container;
			}

			public virtual IHtmlContainer GetContainer()
			{
				return container;
			}

			public virtual LayoutNode GetNode()
			{
				return node;
			}

			public virtual void SetOffsetY(int offset)
			{
				offsetY = offset;
			}

			public virtual void SetHeight(int height)
			{
				this.height = height;
			}
		}

		/// <summary>
		/// An area of a container: a div at a place of the page with its own stream. WriteStart writes its
		/// opening tag, WriteEnd its closing one.
		/// </summary>
		public class CellSpec : java.lang.Object
		{
			private readonly int x;

			private readonly int y;

			private readonly int width;

			private readonly int height;

			private readonly int border;

			private readonly BoxStyle style;

			private readonly MemoryStream stream;

			private readonly bool minHeight;

			public CellSpec(int x, int y, int width, int height, int border, BoxStyle style, MemoryStream stream, bool minHeight)
			{
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
				this.border = border;
				this.style = style;
				this.stream = stream;
				this.minHeight = minHeight;
			}

			public virtual int getX()
			{
				return x;
			}

			public virtual int getY()
			{
				return y;
			}

			/// <summary>The height.</summary>
			public virtual int GetHeight()
			{
				return height;
			}

			/// <summary>The stream the area is written into.</summary>
			public virtual MemoryStream GetStream()
			{
				return stream;
			}

			/// <summary>
			/// Writes the opening div of the area. Areas flow one below the other in their
			/// container, so only the left margin (the offset), the width and the height are
			/// written; with minHeight the area may grow with its content.
			/// </summary>
			public virtual void WriteStart(HtmlRenderContext context, int offset)
			{
				stream.writeASCII("<div");
				if (style != null)
				{
					stream.writeASCII(" class=\"");
					stream.writeASCII(context.GetStyleSheet().GetBlockStyle(style));
					stream.writeASCII("\"");
				}
				stream.writeASCII(" style=\"position:relative;");
				HtmlStyleWriter.WriteHorizontalBox(offset, width, height, stream, minHeight);
				if (border > 0)
				{
					HtmlStyleWriter.WriteIntProperty("border-width", GridUnits.RoundToGridUnits(border), true, stream, false);
				}
				stream.writeASCII("\">");
				HtmlDocumentWriter.WriteNewLine(stream);
			}

			/// <summary>Writes the closing div of the area.</summary>
			public virtual void WriteEnd(MemoryStream ms)
			{
				ms.writeASCII("</div>");
				HtmlDocumentWriter.WriteNewLine(ms);
			}
		}
	}
}
