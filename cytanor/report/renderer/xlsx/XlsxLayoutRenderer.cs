/*
 * Turns a report's layout calls into spreadsheet content on the writer's current table: row bands,
 * frame and text shapes, lines, pictures, merged grid cells and typed cell values. Every absolute
 * position is a sum of several offsets plus the call's own x and y: a row offset (from row-level
 * DrawBorder), a frame offset (DrawText), an inner offset (DrawBorder below row level) and a grid
 * offset (DrawGrid). A text box flows from DrawFormattedText, which fills bounds, currentFormat
 * and textBody, through DrawLayoutElement or a Format* call, to BeginCell, which may move the text
 * into cells and then clears that state. A grid flows from DrawGrid through DrawBlock, element or
 * value calls and BeginBlock to EndBlock. AddBookmark and EndRow push and pop outline levels and,
 * when sheet splitting is on, open and drop sheets.
 */
using System;
using IKVM.Runtime;
using cytanor.font.layout;
using cytanor.report;
using cytanor.report.certificate;
using cytanor.report.layout;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.xlsx
{

    /// <summary>
    /// A few of the interface methods do nothing, return null or throw ReportException; the rest
    /// share the mutable fields below, so calls are expected one at a time and in the order the
    /// layout engine emits them.
    /// </summary>
    internal class XlsxLayoutRenderer : global::java.lang.Object, IDocumentWriter, IDocumentPainter, IGraphicsSurface, IDocumentPageRenderer, ITableRenderer, IValueFormatter
    {

        /// <summary>
        /// Source of the part writer and the left margin and cell-distribution settings; it is set
        /// by the constructor and is the only field Initialize needs.
        /// </summary>
        private XlsxDocumentWriter documentWriter;
        /// <summary>
        /// Set by Initialize; nearly every drawing method reaches the current table, the cell and
        /// chart lists and the outline state through it.
        /// </summary>
        private XlsxWriter writer;
        /// <summary>
        /// Used to resolve fill colors, style indexes and number or date format ids for each
        /// CellFormat built here.
        /// </summary>
        private DrawingPart2 drawingPart;
        /// <summary>
        /// Row offsets come from row-level DrawBorder; rowOffsetY is measured from groupStartY
        /// rather than from the page.
        /// </summary>
        [NonSerialized]
        private int rowOffsetY;
        [NonSerialized]
        private int rowOffsetX;
        /// <summary>
        /// Inner offsets come from DrawBorder while below row level and are reset to 0 by BeginRow.
        /// </summary>
        [NonSerialized]
        private int innerOffsetY;
        [NonSerialized]
        private int innerOffsetX;
        /// <summary>
        /// Frame offset and width are recorded by DrawText and reset to 0 by BeginRow.
        /// </summary>
        private int frameOffsetX;
        private int frameOffsetY;
        private int frameWidth;
        /// <summary>
        /// Width of the last band passed to DrawBorder; DrawFormattedText caps text width to it.
        /// </summary>
        private int rowWidth;
        /// <summary>
        /// Raised when a new sheet starts, so that the next row-level DrawBorder records its y as
        /// groupStartY and rows on that sheet start at offset 0.
        /// </summary>
        private bool groupStartPending;
        /// <summary>
        /// Stack of boxed outline levels, one per AddBookmark not yet closed by EndRow.
        /// </summary>
        private global::java.util.ArrayList groupLevels;
        private int groupStartY;
        /// <summary>
        /// The three background colors use -1 for "not set"; inner falls back to frame and frame
        /// falls back to row.
        /// </summary>
        private int rowBackColor;
        private int innerBackColor;
        private int frameBackColor;
        /// <summary>
        /// True after BeginRow and false after DrawText; it decides whether DrawBorder sets the row
        /// offset or the inner offset.
        /// </summary>
        private bool rowLevel;
        /// <summary>
        /// Shared by every anchor and by NextElementId, so each id handed out by this instance is
        /// one higher than the last.
        /// </summary>
        private int shapeIdCounter;
        private int imageCounter;
        /// <summary>
        /// Text body of the text box now open; null outside DrawFormattedText ... BeginCell, which
        /// is how the element and value methods tell which path they are on.
        /// </summary>
        private XlsxTextBodyWriter textBody;
        /// <summary>
        /// Left, top, width, height of the current shape in absolute units; the anchors receive
        /// this array through SetCustomBounds, and it is zeroed after BeginCell, DrawCellText and
        /// RenderImage.
        /// </summary>
        private int[] bounds;
        /// <summary>
        /// Band edges from SetTabStops, passed to AddBands; EndTable sets it to null.
        /// </summary>
        private int[] tabStops;
        /// <summary>
        /// True between DrawGrid and EndBlock; grid elements and values go to currentBox instead of
        /// a text body.
        /// </summary>
        private bool inGrid;
        private bool keepAsShape;
        /// <summary>
        /// Set when a new CellFormat still waits for the font and alignment of its first text run.
        /// </summary>
        private bool formatPending;
        private LayoutBox currentBox;
        private CellFormat currentFormat;
        private int gridOffsetX;
        private int gridOffsetY;
        /// <summary>
        /// Absolute edges of the grid: n widths give n+1 positions, so block spans index them
        /// directly.
        /// </summary>
        private int[] columnPositions;
        private int[] rowPositions;
        /// <summary>
        /// y given to SetTabStops; DrawBorder passes each row's y minus this value to AddBands.
        /// </summary>
        private int tabStopY;

        /// <summary>
        /// Colors start as -1 (unset) and the renderer starts at row level; the part writer is not
        /// fetched here, so Initialize must run before any drawing call.
        /// </summary>
        internal XlsxLayoutRenderer(XlsxDocumentWriter documentWriter)
        {
            this.rowBackColor = -1;
            this.innerBackColor = -1;
            this.frameBackColor = -1;
            this.rowLevel = true;
            this.bounds = new int[4];
            this.documentWriter = documentWriter;
            this.groupLevels = new global::java.util.ArrayList();
        }

        /// <summary>
        /// Must precede every draw call: the other methods dereference writer and drawingPart
        /// without checks.
        /// </summary>
        internal virtual void Initialize()
        {
            this.writer = this.documentWriter.GetPartWriter();
            this.drawingPart = this.writer.GetDrawingPart();
        }

        /// <summary>
        /// Finds the spreadsheet cell under bounds. For example bounds {100, 200, 50, 30} gives
        /// edges left 100, top 200, right 150, bottom 230. With zero width or height, as after
        /// BeginCell has zeroed bounds, it clears currentBox and returns null.
        /// </summary>
        internal virtual LayoutBox ResolveCurrentCell()
        {
            if (this.bounds != null && this.bounds[2] != 0 && this.bounds[3] != 0)
            {
                int left = this.bounds[0];
                int top = this.bounds[1];
                int right = this.bounds[0] + this.bounds[2];
                int bottom = this.bounds[1] + this.bounds[3];
                return this.ResolveCell(left, top, right, bottom);
            }
            else
            {
                this.currentBox = null;
                return null;
            }
        }

        /// <summary>
        /// Maps edges to band and column indexes; the last index is the index of the far edge minus
        /// one. For example, top in band 3 and bottom at band 5 gives rows 3 to 4, height 2. If
        /// both edges fall in one band, lastRow is raised to firstRow so the cell spans one row.
        /// </summary>
        private LayoutBox ResolveCell(int left, int top, int right, int bottom)
        {
            int firstRow = this.writer.GetCurrentRow().FindBandIndex(top);
            int firstColumn = this.writer.GetCurrentRow().ColumnIndexOfOffset(left);
            int lastRow = this.writer.GetCurrentRow().FindBandIndex(bottom) - 1;
            int lastColumn = this.writer.GetCurrentRow().ColumnIndexOfOffset(right) - 1;
            if (lastRow < firstRow)
            {
                lastRow = firstRow;
            }

            // When no cell starts at the first band, the band above is tried once; if that also
            // has none, null is returned and currentBox stays null.
            this.currentBox = this.writer.GetCurrentRow().GetCell(firstRow, firstColumn);
            if (this.currentBox == null)
            {
                firstRow--;
                this.currentBox = this.writer.GetCurrentRow().GetCell(firstRow, firstColumn);
                if (this.currentBox == null)
                {
                    return null;
                }
            }

            // The spans, the current format and merged borders are written on the cell; the merge
            // range is registered only when the render mode is not SingleCellValue.
            this.currentBox.SetWidth(lastColumn - firstColumn + 1);
            this.currentBox.SetHeight(lastRow - firstRow + 1);
            this.currentBox.SetFormat(this.currentFormat);
            this.writer.GetCurrentRow().ApplyMergedBorders(this.currentBox);
            if (this.writer.GetRenderMode() != LayoutMode.SingleCellValue)
            {
                this.writer.GetCurrentRow().AddMergeCell(this.currentBox);
            }

            return this.currentBox;
        }

        private int GetInnerOffsetX()
        {
            return this.innerOffsetX;
        }

        private int GetInnerOffsetY()
        {
            return this.innerOffsetY;
        }

        private void SetRowOffsetX(int x)
        {
            this.rowOffsetX = x;
        }

        private void SetRowOffsetY(int y)
        {
            this.rowOffsetY = y;
        }

        private void SetFrameOffsetX(int x)
        {
            this.frameOffsetX = x;
        }

        private void SetFrameOffsetY(int y)
        {
            this.frameOffsetY = y;
        }

        private void SetRowLevel(bool rowLevel)
        {
            this.rowLevel = rowLevel;
        }

        private void SetInnerOffsetX(int x)
        {
            this.innerOffsetX = x;
        }

        private void SetInnerOffsetY(int y)
        {
            this.innerOffsetY = y;
        }

        private int GetRowOffsetX()
        {
            return this.rowOffsetX;
        }

        private int GetRowOffsetY()
        {
            return this.rowOffsetY;
        }

        private int GetFrameOffsetX()
        {
            return this.frameOffsetX;
        }

        private int GetFrameOffsetY()
        {
            return this.frameOffsetY;
        }

        private bool IsRowLevel()
        {
            return this.rowLevel;
        }

        /// <summary>
        /// Returns the document writer's cell distribution setting.
        /// </summary>
        public virtual LayoutMode GetResult()
        {
            return this.documentWriter.GetCellDistribution();
        }

        /// <summary>
        /// Returns the document writer's cell-truncate flag.
        /// </summary>
        public virtual bool IsOpen()
        {
            return this.documentWriter.IsCellTruncate();
        }

        /// <summary>
        /// Besides storing the stops, it hands y to the current table as its row threshold, if a
        /// table exists yet.
        /// </summary>
        public virtual void SetTabStops(int y, int[] tabStops)
        {
            this.tabStopY = y;
            this.tabStops = tabStops;
            if (this.writer.GetCurrentRow() != null)
            {
                this.writer.GetCurrentRow().SetRowThreshold(y);
            }
        }

        /// <summary>
        /// After this, DrawBorder passes null tab stops to AddBands.
        /// </summary>
        public virtual void EndTable()
        {
            this.tabStops = null;
        }

        /// <summary>
        /// At row level, x becomes the row offset and y is made relative to groupStartY. For
        /// example, the first row after a new sheet at y 5000 sets groupStartY to 5000 and offset
        /// 0; a row at 5300 then gets offset 300. Below row level, x and y become the inner offset
        /// instead.
        /// </summary>
        public virtual void DrawBorder(int x, int y, int width, int height, int backColor, bool b)
        {
            if (this.IsRowLevel())
            {
                this.SetRowOffsetX(x);
                if (this.groupStartPending)
                {
                    this.groupStartY = y;
                    this.groupStartPending = false;
                }

                this.SetRowOffsetY(y - this.groupStartY);
                this.rowBackColor = backColor;
            }
            else
            {
                this.SetInnerOffsetX(x);
                this.SetInnerOffsetY(y);
                // An inner band without its own color takes the frame's color, which itself may
                // already be the row's.
                this.innerBackColor = backColor != -1 ? backColor : this.frameBackColor;
            }

            this.rowWidth = width;
            // The band's absolute position sums all three offset layers; the grid offset is not
            // included here.
            int left = this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX();
            int top = this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY();
            if (this.writer.GetCurrentRow() != null)
            {
                // The color handed over is the row's at row level and the inner one otherwise; the
                // last argument is the row's y relative to the tab stop origin.
                this.writer.GetCurrentRow().AddBands(left, top, width, height, this.tabStops, !this.rowLevel ? this.innerBackColor : this.rowBackColor, this.drawingPart, this.rowLevel, y - this.tabStopY);
            }

            // Bands get outline styling only when the writer is indented; this reads
            // tabStops.Length, so tab stops are expected to be set at that point.
            if (this.writer.GetIndentLevel() > 0 && this.writer.GetCurrentRow() != null)
            {
                this.writer.GetCurrentRow().SetBandStyle(this.writer.GetOutlineLevel(), top, this.tabStops.Length);
            }
        }

        public virtual void BeginTable()
        {
        }

        /// <summary>
        /// Opens a frame inside the current row: later DrawBorder calls become inner bands, and the
        /// frame's position and width are stored as the frame offset.
        /// </summary>
        public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string toolTip)
        {
            this.SetRowLevel(false);
            this.SetFrameOffsetX(x);
            this.SetFrameOffsetY(y);
            this.frameWidth = width;
            // A frame without a color inherits the row color, so inner bands without one also end
            // up with it.
            this.frameBackColor = style.getBackColor();
            if (this.frameBackColor == -1)
            {
                this.frameBackColor = this.rowBackColor;
            }

            // Only the row offset is added, because the frame offset is being replaced by this
            // very frame.
            int left = x + this.GetRowOffsetX();
            int top = y + this.GetRowOffsetY();
            // The caller's style object is changed: the anchor receives it with back color -1,
            // while the color is kept in frameBackColor.
            style.setBackColor(-1);
            XlsxDrawingAnchor anchor = new XlsxDrawingAnchor(left, top, width, height, style, null, toolTip);
            anchor.SetShapeKind(ShapeType.FrameShape);
            this.bounds[0] = left;
            this.bounds[1] = top;
            this.bounds[2] = width;
            this.bounds[3] = height;
            anchor.SetCustomBounds(this.bounds);
            anchor.SetUseAbsoluteAnchor(false);
            anchor.SetShapeId(++this.shapeIdCounter);
            // The frame is added as a frame-shaped anchor on the writer's current level, with its
            // position also stored in bounds.
            this.writer.AddCell(anchor, this.writer.GetLevel());
        }

        /// <summary>
        /// Starts a row: the frame and inner offsets, frame width and their colors are cleared and
        /// row level is restored; the row offset and row color stay until the next row-level
        /// DrawBorder.
        /// </summary>
        public virtual void BeginRow()
        {
            this.SetFrameOffsetX(0);
            this.SetFrameOffsetY(0);
            this.SetInnerOffsetX(0);
            this.SetInnerOffsetY(0);
            this.frameWidth = 0;
            this.frameBackColor = -1;
            this.innerBackColor = -1;
            this.SetRowLevel(true);
        }

        /// <summary>
        /// Every call pushes its level, and EndRow pops it. A level-1 group starts a new sheet, but
        /// only when the writer's IsAutoFilter() is true. The sheet name is added before EnterLevel, so the
        /// names list and the row stack stay index-aligned, which EndRow depends on.
        /// </summary>
        public virtual void AddBookmark(int level, string name, string description)
        {
            this.groupLevels.add(new global::java.lang.Integer(level));
            this.writer.SetOutlineLevel(level);
            if (this.writer.IsAutoFilter() && level == 1)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new global::java.lang.StringBuilder().append("XlsxStyledLayout.startGroup -> Sheet ").append(this.writer.GetLevel() + 1).append(": ").append(name).toString());
                }

                this.writer.AddString(name);
                this.writer.EnterLevel();
                this.writer.SetRowHidden(false, this.writer.GetLevel());
                this.writer.AddCellRow();
                this.writer.SetRowCollapsed(false, this.writer.GetLevel());
                // A fresh table becomes the current row, so bands drawn from now on land on the
                // new sheet; groupStartPending makes the next row-level DrawBorder rebase y to 0.
                this.writer.SetCurrentRow(new XlsxTable(this.writer));
                this.groupStartPending = true;
            }
        }

        /// <summary>
        /// Must pair with an earlier AddBookmark; the top level is popped and the outline level
        /// falls back to the enclosing one, or 0 when none is left.
        /// </summary>
        public virtual void EndRow()
        {
            this.groupStartPending = false;
            this.groupLevels.remove(this.groupLevels.size() - 1);
            if (this.groupLevels.isEmpty())
            {
                this.writer.SetOutlineLevel(0);
            }
            else
            {
                this.writer.SetOutlineLevel(((global::java.lang.Integer)this.groupLevels.get(this.groupLevels.size() - 1)).intValue());
            }

            // With sheet splitting on and all groups closed, a last sheet whose table got no bands
            // is dropped: its name, its row stack entry and its level are removed together,
            // keeping the names and rows aligned.
            if (this.writer.IsAutoFilter() && this.writer.GetOutlineLevel() == 0)
            {
                int last = this.writer.GetRowStack().size() - 1;
                if (this.writer.GetRow(last).GetBands().isEmpty())
                {
                    this.writer.GetStrings().remove(last);
                    this.writer.PopRow();
                    this.writer.ExitLevel();
                }
            }
        }

        /// <summary>
        /// Opens a text box: it sets bounds, currentFormat and textBody, and appends one text body
        /// and one anchor to the current level's lists; DrawLayoutElement or a Format* call, then
        /// BeginCell, must follow.
        /// </summary>
        public virtual void DrawFormattedText(int x, int y, int width, int height, bool wrap, BoxStyle style, int alignment, int orientation, string hyperlink, string toolTip, bool keepAsShape)
        {
            int offsetX = this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX() + this.gridOffsetX;
            int offsetY = this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY() + this.gridOffsetY;
            this.keepAsShape = keepAsShape;
            // A border widens the shape on every side. With line width 10 and line style 2 the
            // border is 30, so the anchor starts 30 left and up and is 60 wider and taller than
            // the text.
            int borderWidth = 0;
            if (style != null)
            {
                int lineStyle = style.GetLineStyle(true);
                int lineColor = style.getForeColor();
                if (lineStyle != 0 && lineColor != -1)
                {
                    borderWidth = style.getLineWidth();
                    if (lineStyle == 2)
                    {
                        borderWidth *= 3;
                    }
                }
            }

            // Width 0 becomes 1, and text wider than the last band is cut to that band. For
            // example rowWidth 800 and width 900 gives 800.
            int textWidth = width != 0 ? width : 1;
            if (this.rowWidth < textWidth)
            {
                textWidth = this.rowWidth;
            }

            this.bounds[0] = x + offsetX;
            this.bounds[1] = y + offsetY;
            this.bounds[2] = textWidth;
            this.bounds[3] = height;
            // The fill comes from the style first, then from the inner or row color depending on
            // the current level.
            int backColor = -1;
            if (style != null)
            {
                backColor = style.getBackColor();
            }

            if (backColor == -1)
            {
                backColor = !this.rowLevel ? this.innerBackColor : this.rowBackColor;
                // With no explicit or inherited color outside a grid, the color is derived from
                // the format of the cell already at that point, through GetFillColor on the drawing part.
                if (!this.inGrid && backColor == -1)
                {
                    this.currentBox = this.writer.GetCurrentRow().GetCellAt(this.bounds[0], this.bounds[1]);
                    if (this.currentBox != null)
                    {
                        this.currentFormat = this.currentBox.GetFormat();
                        if (this.currentFormat != null)
                        {
                            int columnWidth = this.currentFormat.GetColumnWidth();
                            backColor = this.drawingPart.GetFillColor(columnWidth);
                        }

                        this.currentBox = null;
                    }
                }
            }

            // The new format replaces any earlier one and is filled in later by the first text run
            // or by a Format* call.
            this.currentFormat = new CellFormat(this.drawingPart, backColor, style, alignment, orientation);
            this.textBody = new XlsxTextBodyWriter(x + offsetX, borderWidth, alignment, orientation, this.writer);
            // The hyperlink goes into the text body's bookmark slot and the tool tip into its
            // hyperlink slot; BeginCell reads them back from there.
            this.textBody.SetBookmark(hyperlink);
            this.textBody.SetHyperlink(toolTip);
            // These two appends are the entries that BeginCell and the Format* methods remove, as
            // the last items of each list, when the content ends up in a cell.
            this.writer.AddChart(this.textBody, this.writer.GetLevel());
            XlsxDrawingAnchor anchor = new XlsxDrawingAnchor(x + offsetX - borderWidth, y + offsetY - borderWidth, textWidth + 2 * borderWidth, height + 2 * borderWidth, style, hyperlink, toolTip);
            anchor.SetShapeKind(ShapeType.TextShape);
            anchor.SetTargetGroup(this.textBody);
            anchor.SetShapeId(++this.shapeIdCounter);
            anchor.SetCustomBounds(this.bounds);
            anchor.SetUseAbsoluteAnchor(false);
            this.writer.AddCell(anchor, this.writer.GetLevel());
            this.formatPending = true;
        }

        /// <summary>
        /// Routes each laid-out element. Inside a grid with no open text box, it goes to the cell
        /// found by DrawBlock; otherwise it goes to the open text body at its absolute position.
        /// </summary>
        public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int alignment)
        {
            if (this.inGrid && this.textBody == null)
            {
                // Elements whose GetOffset() is 1 are cast to TextRun. The first one after a new
                // format supplies alignment and font when the format's text width is 0, and sets
                // type 11 for grid cells; later runs leave the format alone.
                if (this.formatPending && element.GetOffset() == 1 && this.currentFormat != null)
                {
                    if (this.currentFormat.GetTextWidth() == 0)
                    {
                        this.currentFormat.SetAlignment(alignment);
                        this.currentFormat.SetFont(((TextRun)element).GetFont());
                    }

                    this.currentFormat.SetIndentAndType(0, 11);
                    this.formatPending = false;
                }

                // With no cell found by DrawBlock, grid elements are dropped.
                if (this.currentBox != null)
                {
                    this.currentBox.AddElement(element);
                }
            }
            else
            {
                if (this.textBody != null)
                {
                    int left = x + this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX() + this.gridOffsetX;
                    int top = y + this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY() + this.gridOffsetY;
                    // Elements whose GetOffset() is 6 are cast to ImageElement and also stored as
                    // pictures. Their size is scaled by 15, so an element 40 wide becomes 600. A
                    // missing image, or bounds already zeroed, ends the call before the element is
                    // added to the text body.
                    if (element.GetOffset() == 6)
                    {
                        ImageElement imageElement = (ImageElement)element;
                        global::java.awt.Image image = imageElement.getImage();
                        if (image == null)
                        {
                            return;
                        }

                        global::java.awt.Rectangle imageRect = new global::java.awt.Rectangle();
                        imageRect.x = left;
                        imageRect.y = top;
                        imageRect.width = imageElement.getWidth() * 15;
                        imageRect.height = imageElement.getHeight() * 15;
                        global::java.awt.Rectangle borderRect = new global::java.awt.Rectangle(this.bounds[0], this.bounds[1], this.bounds[2], this.bounds[3]);
                        if (borderRect.width < 1 || borderRect.height < 1)
                        {
                            return;
                        }

                        // The text body is marked as holding a picture, which later stops
                        // BeginCell from moving its text into cells.
                        this.textBody.SetInTextBox(true);
                        ExcelImage picture = new ExcelImage(this.writer, image, null, borderRect, imageRect);
                        this.writer.GetImageId(picture);
                        picture.Index(++this.imageCounter);
                        top = this.imageCounter;
                        this.writer.AddImage(picture, this.writer.GetLevel());
                    }

                    this.textBody.AddItem(element, left, top, alignment);
                    // Same first-run rule as the grid path, but outside a grid the value type
                    // becomes 35.
                    if (this.formatPending && element.GetOffset() == 1 && this.currentFormat != null)
                    {
                        if (this.currentFormat.GetTextWidth() == 0)
                        {
                            this.currentFormat.SetAlignment(alignment);
                            this.currentFormat.SetFont(((TextRun)element).GetFont());
                        }

                        this.currentFormat.SetIndentAndType(0, 35);
                        this.formatPending = false;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the text box opened by DrawFormattedText and needs both currentFormat and
        /// textBody from it. A format with no type yet gets type 35 outside a grid.
        /// </summary>
        public virtual void BeginCell()
        {
            bool distribute = true;
            if (this.currentFormat.getValueType() == -1 && !this.inGrid)
            {
                this.currentFormat.SetIndentAndType(0, 35);
            }

            // Outside a grid, text of type 35 may be spread into cells only when the box is not
            // kept as a shape and holds no bullet or picture items; inside a grid distribute stays
            // true.
            if (this.currentFormat.getValueType() == 35 && !this.inGrid)
            {
                distribute = !this.keepAsShape;
                if (distribute)
                {
                    distribute = !this.textBody.HasBulletItems() & !this.textBody.HasPictureItems();
                }
            }

            // Spreading is attempted only when the anchors on this level do not overlap. On
            // success the text body and anchor from DrawFormattedText, still the last entries, are
            // removed so the text is not drawn twice.
            if (this.currentFormat.getValueType() == 35 && distribute)
            {
                int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                this.currentFormat.SetStyleIndex(styleIndex);
                global::java.util.ArrayList cells = this.writer.GetCellRow(this.writer.GetLevel());
                if (!XlsxDrawingAnchor.HasOverlap(cells))
                {
                    TextCellDistribution distribution = new TextCellDistribution(this, this.textBody, this.bounds, this.currentFormat, this.writer);
                    if (distribution.DistributeText())
                    {
                        global::java.util.ArrayList charts = this.writer.GetChartList(this.writer.GetLevel());
                        charts.remove(charts.size() - 1);
                        global::java.util.ArrayList anchors = this.writer.GetCellRow(this.writer.GetLevel());
                        anchors.remove(anchors.size() - 1);
                    }
                }
            }

            // A bookmark id other than -1 or a stored tool tip needs a target cell; one is looked
            // up at the top-left of bounds if none is set, and the method ends here if there is
            // none.
            if (this.textBody.GetBookmarkId() != -1 || this.textBody.GetHyperlink() != null)
            {
                if (this.currentBox == null)
                {
                    int row = this.writer.GetCurrentRow().FindBandIndex(this.bounds[1]);
                    int column = this.writer.GetCurrentRow().ColumnIndexOfOffset(this.bounds[0]);
                    this.currentBox = this.writer.GetCurrentRow().GetCell(row, column);
                    if (this.currentBox == null)
                    {
                        return;
                    }
                }
            }

            if (this.textBody.GetBookmarkId() != -1)
            {
                // The bookmark and its relation id go on the cell, which the table then registers
                // as a hyperlink.
                this.currentBox.SetHyperlinkTarget(this.textBody.GetBookmark());
                this.currentBox.SetRelationId(this.textBody.GetBookmarkId());
                this.writer.GetCurrentRow().AddHyperlink(this.currentBox);
            }

            if (this.textBody.GetHyperlink() != null)
            {
                // The text body's hyperlink slot, filled with the tool tip in DrawFormattedText,
                // becomes the cell's tooltip and a comment.
                this.currentBox.SetTooltip(this.textBody.GetHyperlink());
                this.writer.GetCurrentRow().AddComment(this.currentBox);
            }

            // Clearing the per-box state ends the text box; with bounds zeroed, ResolveCurrentCell
            // returns null until a new shape sets them.
            this.formatPending = false;
            this.keepAsShape = false;
            this.bounds[0] = 0;
            this.bounds[1] = 0;
            this.bounds[2] = 0;
            this.bounds[3] = 0;
            this.textBody = null;
            this.currentBox = null;
        }

        public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string hyperlink, string toolTip, bool adjustable)
        {
            // Positions include every offset layer, the grid one too.
            int left = x + this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX() + this.gridOffsetX;
            int top = y + this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY() + this.gridOffsetY;
            // An adjustable box that matches an existing anchor only stretches that anchor's
            // height. On a sheet-split document, the style of a match on any level is reused
            // through Copy().
            if (adjustable)
            {
                XlsxDrawingAnchor existing = this.writer.FindCell(left, top, width, style);
                if (existing != null)
                {
                    existing.AdjustOffset(height);
                    return;
                }

                if (this.writer.IsAutoFilter())
                {
                    XlsxDrawingAnchor match = this.writer.FindCellAnyLevel(left, top, width, style);
                    if (match != null && match.GetStyle() != null)
                    {
                        style = match.GetStyle().Copy();
                    }
                }
            }

            // A box with no line width gets 10, written back into the caller's style.
            this.bounds[0] = left;
            this.bounds[1] = top;
            this.bounds[2] = width;
            this.bounds[3] = height;
            if (style.getLineWidth() == 0)
            {
                style.SetLineWidth(10);
            }

            XlsxDrawingAnchor anchor = new XlsxDrawingAnchor(left, top, width, height, style, hyperlink, toolTip);
            anchor.SetAdjustable(adjustable);
            int cornerWidth = style.GetArcWidth();
            int cornerHeight = style.GetArcHeight();
            // Without corner arcs the box is a rectangle. Otherwise height / cornerHeight and
            // width / cornerWidth are compared with 1, and an arc of -1 gives a negative ratio, so
            // it also counts as ≤ 1. For example height 200 with arc 200 gives 1, and width 300
            // with arc 300 gives 1, which makes an ellipse; with arc 100 the width ratio is 3 and
            // a rounded rectangle results.
            if (cornerWidth == 0 && cornerHeight == 0)
            {
                anchor.SetShapeKind(ShapeType.RectShape);
            }
            else
            {
                ShapeType shape = ShapeType.RoundRectShape;
                // An arc of 0 gives int.MaxValue instead of dividing, so a box rounded in only one
                // direction stays a rounded rectangle.
                int verticalRatio = cornerHeight == -1 ? -height : cornerHeight == 0 ? int.MaxValue : height / cornerHeight;
                if (verticalRatio <= 1)
                {
                    int horizontalRatio = cornerWidth == -1 ? -width : cornerWidth == 0 ? int.MaxValue : width / cornerWidth;
                    if (horizontalRatio <= 1)
                    {
                        shape = ShapeType.EllipseShape;
                    }
                }

                anchor.SetShapeKind(shape);
            }

            anchor.SetCustomBounds(this.bounds);
            anchor.SetUseAbsoluteAnchor(false);
            anchor.SetShapeId(++this.shapeIdCounter);
            this.writer.AddCell(anchor, this.writer.GetLevel());
            // Bounds are cleared once the anchor is added, so later value calls find no cell
            // through them.
            this.bounds[0] = 0;
            this.bounds[1] = 0;
            this.bounds[2] = 0;
            this.bounds[3] = 0;
        }

        /// <summary>
        /// Draws a line: width 0 means vertical and height 0 horizontal, and when both are 0
        /// nothing is drawn.
        /// </summary>
        public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
        {
            bool horizontal = false;
            bool vertical = false;
            if (width == 0)
            {
                vertical = true;
            }

            if (height == 0)
            {
                horizontal = true;
            }

            if (vertical && horizontal)
            {
                return;
            }

            // A missing line width becomes 10 in the caller's style; a line with style 0 or no
            // foreground color is skipped.
            int lineWidth = style.getLineWidth();
            if (lineWidth == 0)
            {
                lineWidth = 10;
                style.SetLineWidth(10);
            }

            int lineColor = style.getForeColor();
            int lineStyle = style.GetLineStyle(horizontal);
            if (lineStyle == 0 || lineColor == -1)
            {
                return;
            }

            int offsetY = 0;
            int offsetX = 0;
            // Lines of width 20 or more are shifted by half their width across their direction.
            // For example width 30 on a horizontal line moves it 15 down.
            if (lineWidth >= 20)
            {
                if (horizontal)
                {
                    offsetY = lineWidth / 2;
                }

                if (vertical)
                {
                    offsetX = lineWidth / 2;
                }
            }

            int left = x + offsetX + this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX() + this.gridOffsetX;
            int top = y + offsetY + this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY() + this.gridOffsetY;
            // Lines leave bounds untouched and get no custom bounds.
            XlsxDrawingAnchor anchor = new XlsxDrawingAnchor(left, top, width, height, style, null, null);
            anchor.SetShapeKind(ShapeType.LineShape);
            anchor.SetShapeId(++this.shapeIdCounter);
            anchor.SetUseAbsoluteAnchor(false);
            this.writer.AddCell(anchor, this.writer.GetLevel());
        }

        /// <summary>
        /// Places a picture box at its border rectangle plus all offsets. The picture is registered
        /// and the anchor becomes an image shape only when an image is given; without one the
        /// anchor keeps its default kind. Null is always returned.
        /// </summary>
        public virtual byte[] RenderImage(global::java.awt.Image image, byte[] data, string name, global::java.awt.Rectangle borderRect, global::java.awt.Rectangle imageRect, BoxStyle style, string text, string hyperlink, string toolTip)
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new global::java.lang.StringBuilder().append("XLSX: drawImage borderRect[").append(borderRect).append("|imageRect[").append(imageRect).append("|text:").append(text).append("]").toString());
            }

            int offsetX = this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX() + this.gridOffsetX;
            int offsetY = this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY() + this.gridOffsetY;
            this.bounds[0] = borderRect.x + offsetX;
            this.bounds[1] = borderRect.y + offsetY;
            this.bounds[2] = borderRect.width;
            this.bounds[3] = borderRect.height;
            ExcelImage picture = new ExcelImage(this.writer, image, name, borderRect, imageRect);
            if (image != null)
            {
                this.writer.GetImageId(picture);
                picture.Index(++this.imageCounter);
                this.writer.AddImage(picture, this.writer.GetLevel());
            }

            XlsxDrawingAnchor anchor = new XlsxDrawingAnchor(borderRect.x + offsetX, borderRect.y + offsetY, borderRect.width, borderRect.height, style, hyperlink, toolTip);
            if (image != null)
            {
                anchor.SetShapeKind(ShapeType.ImageShape);
                anchor.SetPictureSource(picture);
            }

            anchor.SetShapeId(++this.shapeIdCounter);
            anchor.SetCustomBounds(this.bounds);
            anchor.SetUseAbsoluteAnchor(false);
            this.writer.AddCell(anchor, this.writer.GetLevel());
            this.bounds[0] = 0;
            this.bounds[1] = 0;
            this.bounds[2] = 0;
            this.bounds[3] = 0;
            return null;
        }

        /// <summary>
        /// Does no drawing and always returns null.
        /// </summary>
        public virtual global::java.awt.Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string hyperlink, string toolTip)
        {
            return null;
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public virtual void DrawError(global::java.awt.Graphics2D graphics, global::java.lang.Exception e)
        {
        }

        /// <summary>
        /// Enters grid mode and stores x and y as the grid offset that later shapes add.
        /// </summary>
        public virtual void DrawGrid(int x, int y, int[] columnWidths, int[] rowHeights, BoxStyle style, string hyperlink, string toolTip)
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new global::java.lang.StringBuilder().append("startTable [ x: ").append(x).append(" |y: ").append(y).append(" |colWidths: ").append(global::java.util.Arrays.toString(columnWidths)).append(" |rowHeights: ").append(global::java.util.Arrays.toString(rowHeights)).append(" ]").toString());
            }

            this.inGrid = true;
            this.gridOffsetX = x;
            this.gridOffsetY = y;
            int left = x + this.GetRowOffsetX() + this.GetFrameOffsetX() + this.GetInnerOffsetX();
            int top = y + this.GetRowOffsetY() + this.GetFrameOffsetY() + this.GetInnerOffsetY();
            // Edges accumulate from the absolute corner. For example left 100 with widths {50, 70}
            // gives column positions {100, 150, 220}; rows are built the same way from heights.
            this.columnPositions = new int[columnWidths.Length + 1];
            this.rowPositions = new int[rowHeights.Length + 1];
            this.columnPositions[0] = left;
            int position = left;
            for (int column = 1; column < this.columnPositions.Length; column++)
            {
                position += columnWidths[column - 1];
                this.columnPositions[column] = position;
            }

            this.rowPositions[0] = top;
            position = top;
            for (int row = 1; row < this.rowPositions.Length; row++)
            {
                position += rowHeights[row - 1];
                this.rowPositions[row] = position;
            }
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public virtual void FlushBlock()
        {
        }

        /// <summary>
        /// Column and row plus their spans index the edge arrays, so column + columnSpan and row +
        /// rowSpan must not exceed the number of widths and heights given to DrawGrid.
        /// </summary>
        public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment adornment, BoxStyle style, global::java.awt.Insets padding, int alignment, int orientation, string hyperlink, string toolTip)
        {
            int left = this.columnPositions[column];
            int right = this.columnPositions[column + columnSpan];
            int top = this.rowPositions[row];
            int bottom = this.rowPositions[row + rowSpan];
            // Edges map to band and column indexes as in ResolveCell, but without trying the band
            // above; with no cell, only formatPending is set.
            int firstRow = this.writer.GetCurrentRow().FindBandIndex(top);
            int firstColumn = this.writer.GetCurrentRow().ColumnIndexOfOffset(left);
            int lastRow = this.writer.GetCurrentRow().FindBandIndex(bottom) - 1;
            int lastColumn = this.writer.GetCurrentRow().ColumnIndexOfOffset(right) - 1;
            this.currentBox = this.writer.GetCurrentRow().GetCell(firstRow, firstColumn);
            if (this.currentBox != null)
            {
                this.currentBox.SetWidth(lastColumn - firstColumn + 1);
                // The height is never less than rowSpan. For example a block spanning 2 grid rows
                // that covers one band still gets height 2.
                int rowCount = lastRow - firstRow + 1;
                int height = rowCount >= rowSpan ? rowCount : rowSpan;
                this.currentBox.SetHeight(height);
                // The fill comes from the style, then the adornment, then the fill of the cell's
                // existing format.
                int backColor = -1;
                if (style != null)
                {
                    backColor = style.getBackColor();
                }

                if (backColor == -1 && adornment != null)
                {
                    backColor = adornment.getBackColor();
                }

                if (backColor == -1)
                {
                    this.currentFormat = this.currentBox.GetFormat();
                    if (this.currentFormat != null)
                    {
                        int columnWidth = this.currentFormat.GetColumnWidth();
                        backColor = this.drawingPart.GetFillColor(columnWidth);
                    }
                }

                this.currentFormat = new CellFormat(this.drawingPart, adornment, backColor, alignment, orientation);
                // Padding is reduced by the document's left margin and kept only when the rest is
                // positive. For example left padding 300 with margin 100 gives 200.
                if (padding != null && padding.left > 0 && padding.left - this.documentWriter.GetLeftMargin() > 0)
                {
                    global::java.awt.Insets cellPadding = new global::java.awt.Insets(padding.top, padding.left - this.documentWriter.GetLeftMargin(), padding.bottom, padding.right);
                    this.currentFormat.SetPadding(cellPadding);
                }

                this.currentBox.SetFormat(this.currentFormat);
                // Grid blocks always register their merge range, whatever the render mode.
                this.writer.GetCurrentRow().AddMergeCell(this.currentBox);
            }

            this.formatPending = true;
        }

        /// <summary>
        /// Finishes the current block: its format gets a style index, the cell gets merged borders,
        /// and the block state is cleared for the next block.
        /// </summary>
        public virtual void BeginBlock()
        {
            int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
            if (this.currentFormat != null)
            {
                this.currentFormat.SetStyleIndex(styleIndex);
            }

            this.writer.GetCurrentRow().ApplyMergedBorders(this.currentBox);
            this.currentFormat = null;
            this.currentBox = null;
            this.formatPending = false;
        }

        public virtual void ResetBlock()
        {
        }

        /// <summary>
        /// Leaves grid mode and zeroes the grid offset; the edge arrays stay until the next
        /// DrawGrid replaces them.
        /// </summary>
        public virtual void EndBlock()
        {
            this.gridOffsetX = 0;
            this.gridOffsetY = 0;
            this.inGrid = false;
        }

        public virtual void ApplyColumnWidths(int[] widths, bool b)
        {
        }

        public virtual void BeginPage()
        {
        }

        public virtual void EndPage()
        {
        }

        /// <summary>
        /// These three calls always throw ReportException with code 0.
        /// </summary>
        public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate)
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        public virtual void EndCell()
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int count, string[] items, FontLayout font, string hyperlink)
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        /// <summary>
        /// With an open text box, the text is added as one run that is both first and last, with
        /// alignment 3 when none is given; inside a grid nothing more is done in that case.
        /// </summary>
        public virtual void FormatNumber(global::java.lang.Number value, string text, NumberFormatSettings settings, FontLayout font, int alignment)
        {
            if (this.textBody != null)
            {
                TextRun run = new TextRun(text, font);
                run.SetFirst(true);
                run.SetLast(true);
                this.textBody.AddItem(run, 0, 0, alignment != 0 ? alignment : 3);
                if (this.inGrid)
                {
                    return;
                }
            }

            // The format takes the font, a number format id and type 6, then a style index.
            // Outside a grid with an open text box, the cell is resolved from bounds.
            if (this.currentFormat != null)
            {
                this.currentFormat.SetFont(font);
                this.currentFormat.SetAlignment(alignment != 0 ? alignment : 3);
                int formatId = NumberFormatter.FormatNumber(settings, this.drawingPart, value);
                this.currentFormat.SetIndentAndType(formatId, 6);
                int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                this.currentFormat.SetStyleIndex(styleIndex);
                if (this.textBody != null && !this.inGrid)
                {
                    this.ResolveCurrentCell();
                }

                // A null value is stored as 0. With number format type 2 and sign reversal on, the
                // sign flips, so -5 is stored as 5.
                double number = 0;
                if (value != null)
                {
                    number = value.doubleValue();
                    if (settings != null && settings.getNumberFormatType() == 2)
                    {
                        number = !settings.isReverseSignForDisplay() ? number : -number;
                    }
                }

                if (this.currentBox != null)
                {
                    this.currentBox.SetNumericValue(number, text);
                }
            }

            // When the number landed in a cell outside a grid, the text body and anchor from
            // DrawFormattedText are dropped so only the cell shows it.
            if (this.textBody != null && !this.inGrid && this.currentFormat != null && this.currentBox != null)
            {
                global::java.util.ArrayList charts = this.writer.GetChartList(this.writer.GetLevel());
                charts.remove(charts.size() - 1);
                global::java.util.ArrayList anchors = this.writer.GetCellRow(this.writer.GetLevel());
                anchors.remove(anchors.size() - 1);
            }
        }

        /// <summary>
        /// Inside a grid the cell gets type 8 and 1 for TRUE, else 0, so null gives 0. Outside a
        /// grid only the text run is added and no cell value is written. The default alignment is
        /// 1.
        /// </summary>
        public virtual void FormatBoolean(global::java.lang.Boolean value, string text, IntKey key, FontLayout font, int alignment)
        {
            if (this.inGrid)
            {
                if (this.currentFormat != null)
                {
                    this.currentFormat.SetFont(font);
                    this.currentFormat.SetAlignment(alignment != 0 ? alignment : 1);
                    this.currentFormat.SetIndentAndType(0, 8);
                    int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                    this.currentFormat.SetStyleIndex(styleIndex);
                }

                if (this.currentBox != null)
                {
                    this.currentBox.SetIntValue(!global::java.lang.Boolean.TRUE.equals(value) ? 0 : 1, text);
                }
            }
            else
            {
                if (this.textBody != null)
                {
                    TextRun run = new TextRun(text, font);
                    run.SetFirst(true);
                    run.SetLast(true);
                    this.textBody.AddItem(run, 0, 0, alignment != 0 ? alignment : 1);
                }
            }
        }

        /// <summary>
        /// Outside a grid with an open text box, the cell gets type 9 and a whole-day serial: the
        /// fractional part is cut by d2i, so 45000.75 is stored as 45000. A null date gives 0; a
        /// non-null one needs settings for its time zone.
        /// </summary>
        public virtual void FormatDateWithStyle(global::java.util.Date value, string text, DateFormatSettings settings, FontLayout font, int alignment)
        {
            if (this.textBody != null)
            {
                TextRun run = new TextRun(text, font);
                run.SetFirst(true);
                run.SetLast(true);
                this.textBody.AddItem(run, 0, 0, alignment != 0 ? alignment : 1);
            }

            if (this.inGrid)
            {
                return;
            }

            if (this.textBody != null && this.currentFormat != null)
            {
                this.currentFormat.SetAlignment(alignment != 0 ? alignment : 1);
                this.currentFormat.SetFont(font);
                int formatId = ExcelDateFormatter.GetDateFormatId(settings, this.drawingPart);
                this.currentFormat.SetIndentAndType(formatId, 9);
                int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                this.currentFormat.SetStyleIndex(styleIndex);
                this.ResolveCurrentCell();
                if (this.currentBox != null)
                {
                    int serial = 0;
                    if (value != null)
                    {
                        serial = ByteCodeHelper.d2i(ExcelDateFormatter.DateToSerial(value, settings.getTimeZone()));
                    }

                    this.currentBox.SetIntValue(serial, text);
                    // As in FormatNumber, once the value is in the cell, the text body and anchor
                    // are removed.
                    global::java.util.ArrayList charts = this.writer.GetChartList(this.writer.GetLevel());
                    charts.remove(charts.size() - 1);
                    global::java.util.ArrayList anchors = this.writer.GetCellRow(this.writer.GetLevel());
                    anchors.remove(anchors.size() - 1);
                }
            }
        }

        /// <summary>
        /// Same flow as FormatDateWithStyle with type 10, but only the fraction of the serial is
        /// kept. For example 45000.75 gives 0.75.
        /// </summary>
        public virtual void FormatDate(global::java.util.Date value, string text, TimeFormatInfo settings, FontLayout font, int alignment)
        {
            if (this.textBody != null)
            {
                TextRun run = new TextRun(text, font);
                run.SetFirst(true);
                run.SetLast(true);
                this.textBody.AddItem(run, 0, 0, alignment != 0 ? alignment : 1);
            }

            if (this.inGrid)
            {
                return;
            }

            if (this.textBody != null && this.currentFormat != null)
            {
                this.currentFormat.SetAlignment(alignment != 0 ? alignment : 1);
                this.currentFormat.SetFont(font);
                int formatId = ExcelDateFormatter.GetTimeFormatId(settings, this.drawingPart);
                this.currentFormat.SetIndentAndType(formatId, 10);
                int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                this.currentFormat.SetStyleIndex(styleIndex);
                this.ResolveCurrentCell();
                if (this.currentBox != null)
                {
                    double fraction = 0;
                    if (value != null)
                    {
                        double serial = ExcelDateFormatter.TimeToSerial(value, settings.getTimeZone());
                        fraction = serial - ByteCodeHelper.d2i(serial);
                    }

                    this.currentBox.SetNumericValue(fraction, text);
                    global::java.util.ArrayList charts = this.writer.GetChartList(this.writer.GetLevel());
                    charts.remove(charts.size() - 1);
                    global::java.util.ArrayList anchors = this.writer.GetCellRow(this.writer.GetLevel());
                    anchors.remove(anchors.size() - 1);
                }
            }
        }

        /// <summary>
        /// Same flow with type 15, keeping the full serial with its time part; the time zone comes
        /// from timeSettings, and the format id is built from the order and both settings.
        /// </summary>
        public virtual void FormatDateWithContext(global::java.util.Date value, string text, DateOrderSeparator order, DateFormatSettings dateSettings, TimeFormatInfo timeSettings, FontLayout font, int alignment)
        {
            if (this.textBody != null)
            {
                TextRun run = new TextRun(text, font);
                run.SetFirst(true);
                run.SetLast(true);
                this.textBody.AddItem(run, 0, 0, alignment != 0 ? alignment : 1);
            }

            if (this.inGrid)
            {
                return;
            }

            if (this.textBody != null && this.currentFormat != null)
            {
                this.currentFormat.SetAlignment(alignment != 0 ? alignment : 1);
                this.currentFormat.SetFont(font);
                int formatId = ExcelDateFormatter.ResolveDateFormatId(order, dateSettings, timeSettings, this.drawingPart);
                this.currentFormat.SetIndentAndType(formatId, 15);
                int styleIndex = this.drawingPart.GetStyleIndex(this.currentFormat);
                this.currentFormat.SetStyleIndex(styleIndex);
                this.ResolveCurrentCell();
                if (this.currentBox != null)
                {
                    double serial = 0;
                    if (value != null)
                    {
                        serial = ExcelDateFormatter.DateToSerial(value, timeSettings.getTimeZone());
                    }

                    this.currentBox.SetNumericValue(serial, text);
                    global::java.util.ArrayList charts = this.writer.GetChartList(this.writer.GetLevel());
                    charts.remove(charts.size() - 1);
                    global::java.util.ArrayList anchors = this.writer.GetCellRow(this.writer.GetLevel());
                    anchors.remove(anchors.size() - 1);
                }
            }
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string hyperlink, string toolTip, bool b1, bool b2)
        {
        }

        /// <summary>
        /// Hands out ids from the same counter as the shapes, so they never repeat an id given to a
        /// shape by this instance.
        /// </summary>
        public virtual int NextElementId()
        {
            return ++this.shapeIdCounter;
        }

        /// <summary>
        /// Without sheet splitting this is always true. Otherwise it is true only when the first
        /// table exists and has at least one band.
        /// </summary>
        internal virtual bool HasGroupContent()
        {
            if (!this.writer.IsAutoFilter())
            {
                return true;
            }
            else
            {
                XlsxTable table = this.writer.GetRow(0);
                if (table != null)
                {
                    return !table.GetBands().isEmpty();
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
