/*
 * Writes laid-out report content as RTF by appending tokens to MemoryStream buffers that it
 * registers with the RtfDocumentWriter page buffer at index 0, 1 or 2. Box calls (DrawBorder,
 * DrawText, BeginRow) record offsets that every later absolute coordinate adds, together with the
 * document margins. DrawFormattedText opens a text group in `stream`, DrawLayoutElement appends
 * runs, paragraph breaks, list chunks, bullets and images to it, and BeginCell closes the group.
 * DrawGrid switches into crosstab mode; DrawBlock opens each cell, BeginBlock closes it, and
 * EndBlock writes the collected borders or ends the table. List depth, bullet state and
 * line-height tracking live in fields shared across these calls, so the calls must arrive in this
 * order.
 */
using cytanor.report.layout;
using cytanor.report.renderer.doc;
using CertificateInfo = cytanor.report.certificate.CertificateInfo;
using FontLayout = cytanor.font.layout.FontLayout;
using FontMetrics = cytanor.font.layout.FontMetrics;
using Graphics2D = java.awt.Graphics2D;
using Image = java.awt.Image;
using Insets = java.awt.Insets;
using MemoryStream = cytanor.shared.utils.MemoryStream;
using Rectangle = java.awt.Rectangle;

namespace cytanor.report.renderer.rtf
{
    internal class RtfRenderer : ImageExportRenderer, IDocumentPageRenderer, IDocumentPainter, IGraphicsSurface, ITableRenderer
    {
        /// <summary>
        /// Buffer of the last shape written by DrawBorder, registered at page buffer index 2;
        /// BeginTable only drops this reference.
        /// </summary>
        private MemoryStream tableStream;
        /// <summary>
        /// Buffer holding the background or border shape of the box from DrawText; null when the
        /// style has neither a back color nor a drawn border.
        /// </summary>
        private MemoryStream backgroundStream;
        /// <summary>
        /// Current output buffer for text groups, cell shapes and crosstab content.
        /// DrawFormattedText (outside a crosstab), DrawCell, RenderImage, CreateGraphics and
        /// DrawGrid replace it; BeginCell, DrawLayoutElement, DrawBlock and BeginBlock write to
        /// whatever it holds, so it must be set before them.
        /// </summary>
        private MemoryStream stream;
        /// <summary>
        /// List table buffer fetched from the render state when the first level of a list opens.
        /// </summary>
        private MemoryStream listStream;
        /// <summary>
        /// Colors recorded by DrawBorder; IsEnabled decides which one is set. -1 means no color,
        /// and BeginRow resets borderColor.
        /// </summary>
        private int enabledBorderColor;
        private int borderColor;
        /// <summary>
        /// Left, top, width and height of the current text box in absolute coordinates.
        /// DrawFormattedText and RenderImage set it; BeginCell and the end of RenderImage zero it.
        /// List indents and image clipping read it.
        /// </summary>
        private int[] textBounds;
        /// <summary>
        /// Same four-slot layout as textBounds, for the image being written.
        /// </summary>
        private int[] imageBounds;
        /// <summary>
        /// Rotation of the current text box; bullets and indents choose their formula by 0, 90, 270
        /// or any other value.
        /// </summary>
        private int rotation;
        /// <summary>
        /// Bullet y in a 90-degree box, saved when the bullet is handled and used for the paragraph
        /// indent of the following run.
        /// </summary>
        private int rotationOffset;
        /// <summary>
        /// Style of the current text box or crosstab cell; BeginCell clears it, after which
        /// GetCurrentStyle yields a BoxStyle built from -1.
        /// </summary>
        private BoxStyle currentStyle;
        /// <summary>
        /// When true, crosstab cells go into the crosstab writer's row buffer; when false they
        /// become positioned groups in `stream`, with borders collected in `cells` and written at
        /// EndBlock.
        /// </summary>
        private bool crossTabDirect;
        /// <summary>
        /// True from DrawGrid until EndBlock; it changes where text, shapes and images are written.
        /// </summary>
        private bool inCrossTab;
        /// <summary>
        /// True only while the block at row 0, column 0 is current; CreateGraphics draws its frame
        /// shape only then.
        /// </summary>
        private bool crossTabFirstCell;
        /// <summary>
        /// Absolute top-left corner of the grid, including margins and all offsets.
        /// </summary>
        private int crossTabX;
        private int crossTabY;
        /// <summary>
        /// Absolute top-left of the current block plus its left and top insets; BeginBlock resets
        /// both to 0.
        /// </summary>
        private int cellX;
        private int cellY;
        /// <summary>
        /// Back color of the grid; a cell fill equal to it is not drawn again. -1 when none.
        /// </summary>
        private int crossTabBackColor;
        /// <summary>
        /// Column widths and row heights given to DrawGrid, summed to locate and size each block.
        /// </summary>
        private int[] columnWidths;
        private int[] rowHeights;
        /// <summary>
        /// Per-slot merge records filled by DrawBlock in non-direct mode and turned into borders by
        /// EndBlock.
        /// </summary>
        private crosstab.MergedCell[][] cells;
        private RtfCrosstabWriter crossTabWriter;
        /// <summary>
        /// Set when DrawFormattedText opened a hyperlink field; BeginCell closes it with three
        /// braces and clears the flag.
        /// </summary>
        private bool hyperlinkOpen;
        /// <summary>
        /// Bookmark of the current crosstab block; BeginBlock writes the field end when set and
        /// then clears both.
        /// </summary>
        private bool cellHasBookmark;
        private string cellBookmark;
        /// <summary>
        /// Set when a list would nest past depth 9 or the depth is negative; runs and bullets
        /// inside are skipped and the next list end chunk only clears it.
        /// </summary>
        private bool skipList;
        /// <summary>
        /// Last LineBreak element seen; ApplyParagraphFormat reads its indent and spacing, so it
        /// must have been set before a bullet needs it.
        /// </summary>
        private LineBreak paragraph;
        /// <summary>
        /// Flags and text copied from the last LineBreak; breakBefore and paragraphText go to the
        /// text writer with the next run and are then cleared.
        /// </summary>
        private bool paragraphSpaced;
        private bool breakBefore;
        private bool softBreak;
        private string paragraphText;
        /// <summary>
        /// True while inside a list. A bulletValue above 0 means a bullet item is open, so a plain
        /// line break writes a space instead of a new paragraph; -1 means no bullet yet.
        /// </summary>
        private bool inList;
        private int bulletValue;
        /// <summary>
        /// Line spacing of the current paragraph; an absolute value of int.MinValue means none is
        /// set and the relative value applies.
        /// </summary>
        private double lineSpacingRelative;
        private int lineSpacingAbsolute;
        /// <summary>
        /// Number of lists started; pre-incremented before StartList, so the first list gets 1.
        /// </summary>
        private int listCount;
        private RtfListWriter listWriter;
        /// <summary>
        /// Set after a bullet is written so the next run writes the paragraph indent; line breaks,
        /// list chunks and images clear it.
        /// </summary>
        private bool bulletPending;
        /// <summary>
        /// Set when the outermost list closes; the next line break then writes a paragraph-default
        /// token and sets styleReset.
        /// </summary>
        private bool listEnded;
        /// <summary>
        /// True from the start of a text box until the first line break, so that break writes no
        /// paragraph token.
        /// </summary>
        private bool textStart;
        /// <summary>
        /// When set, the next run writes the cell borders of the current box again after a
        /// paragraph-default reset.
        /// </summary>
        private bool styleReset;
        /// <summary>
        /// Offsets recorded by DrawBorder when IsEnabled is true; GetImageCount and GetHeightLimit
        /// return them, and they are added into absolute positions.
        /// </summary>
        [System.NonSerialized]
        private int pageOffsetY;
        [System.NonSerialized]
        private int pageOffsetX;
        /// <summary>
        /// Offsets recorded by DrawBorder when IsEnabled is false; BeginRow zeroes them, and they
        /// are added last in every absolute position.
        /// </summary>
        [System.NonSerialized]
        private int tableOffsetY;
        [System.NonSerialized]
        private int tableOffsetX;
        /// <summary>
        /// Origin and size of the box from DrawText; bulletWidth limits text widths in
        /// DrawFormattedText, and BeginRow zeroes all four.
        /// </summary>
        private int bulletOffsetX;
        private int bulletOffsetY;
        private int bulletWidth;
        private int bulletHeight;
        /// <summary>
        /// The document owns every page buffer and margin; the writers below all share it.
        /// </summary>
        private RtfDocumentWriter document;
        private BorderWriter borderWriter;
        private RtfImageWriter imageWriter;
        private RtfWriter2 textWriter;
        private PageTarget pageTarget;
        /// <summary>
        /// Negative line spacing written before the next paragraph token, equal to 98% of the
        /// tallest line; -1 means none. It is reset at each cell, list end and page start.
        /// </summary>
        private int lineSpacingCorrection;
        /// <summary>
        /// Tallest line height seen in the current paragraph, -1 before the first run;
        /// mixedLineHeights is set once two different heights occur.
        /// </summary>
        private int maxLineHeight;
        private bool mixedLineHeights;
        /// <summary>
        /// Set when a paragraph uses relative spacing other than 1 or any absolute spacing; with
        /// mixed heights it stops the correction from being updated.
        /// </summary>
        private bool customLineSpacing;

        internal override PageTarget GetPage()
        {
            return pageTarget;
        }

        /// <summary>
        /// Starts with no colors, no list, no crosstab and no line-height data, and creates the
        /// border, text, image and page writers over the same document.
        /// </summary>
        internal RtfRenderer(RtfDocumentWriter document)
        {
            enabledBorderColor = -1;
            borderColor = -1;
            textBounds = new int[4];
            imageBounds = new int[4];
            crossTabDirect = false;
            inCrossTab = false;
            crossTabFirstCell = false;
            crossTabBackColor = -1;
            hyperlinkOpen = false;
            cellHasBookmark = false;
            skipList = false;
            paragraph = null;
            paragraphSpaced = false;
            breakBefore = false;
            softBreak = false;
            paragraphText = "";
            inList = false;
            bulletValue = -1;
            lineSpacingRelative = 0;
            lineSpacingAbsolute = 0;
            bulletPending = false;
            listEnded = false;
            textStart = false;
            styleReset = false;
            lineSpacingCorrection = -1;
            maxLineHeight = -1;
            customLineSpacing = false;
            this.document = document;
            borderWriter = document.CellWriter();
            textWriter = new RtfWriter2(document);
            imageWriter = new RtfImageWriter(document);
            pageTarget = new PageTarget(document);
            listCount = 0;
            inList = false;
            bulletValue = -1;
            inCrossTab = false;
        }

        /// <summary>
        /// Writes paragraph formatting for a new list item while a bullet item is open. It writes
        /// alignment, then the first-line indent when it is not zero, then any absolute spacing;
        /// relative spacing is only stored. The caller clears breakBefore first, so the first
        /// branch runs there, and `paragraph` must already be set.
        /// </summary>
        private void ApplyParagraphFormat(int width, bool suppressSpacing)
        {
            if (!breakBefore)
            {
                RtfWriter2.WriteAlignment(stream, width, suppressSpacing);
                int firstLineIndent = paragraph.getFirstLineIndent();
                if (firstLineIndent != 0)
                {
                    stream.write(BaseUtils.getBytes("\\fi"));
                    stream.writeIntAsString(firstLineIndent);
                }
                lineSpacingAbsolute = paragraph.getLineSpacingAbsolute();
                // int.MinValue marks "no absolute spacing": the relative factor is kept for the
                // next run, otherwise the absolute value is written and the factor becomes 1.
                if (lineSpacingAbsolute == int.MinValue)
                {
                    lineSpacingRelative = paragraph.getLineSpacingRelative();
                }
                else
                {
                    RtfWriter2.WriteLineSpacing(stream, lineSpacingAbsolute, false, 1.0);
                    lineSpacingRelative = 1;
                }
            }
            else
            {
                lineSpacingRelative = 1;
            }
        }

        private int GetTableOffsetX()
        {
            return tableOffsetX;
        }

        private int GetTableOffsetY()
        {
            return tableOffsetY;
        }

        /// <summary>
        /// Never returns null, so border writing always has a style.
        /// </summary>
        private BoxStyle GetCurrentStyle()
        {
            if (currentStyle != null)
                return currentStyle;
            else
                return new BoxStyle(-1);
        }

        private void SetPageOffsetX(int value)
        {
            pageOffsetX = value;
        }

        private void SetPageOffsetY(int value)
        {
            pageOffsetY = value;
        }

        private void SetBulletOffsetX(int value)
        {
            bulletOffsetX = value;
        }

        private void SetBulletOffsetY(int value)
        {
            bulletOffsetY = value;
        }

        private void SetTableOffsetX(int value)
        {
            tableOffsetX = value;
        }

        private void SetTableOffsetY(int value)
        {
            tableOffsetY = value;
        }

        /// <summary>
        /// Returns pageOffsetX, the x offset from DrawBorder while enabled; every absolute x adds
        /// it.
        /// </summary>
        protected internal override int GetImageCount()
        {
            return pageOffsetX;
        }

        /// <summary>
        /// Returns pageOffsetY, the y counterpart of GetImageCount.
        /// </summary>
        protected internal override int GetHeightLimit()
        {
            return pageOffsetY;
        }

        /// <summary>
        /// Returns the x origin of the DrawText box, added into absolute positions.
        /// </summary>
        protected internal virtual int GetMarginLeft()
        {
            return bulletOffsetX;
        }

        protected internal virtual int GetMarginTop()
        {
            return bulletOffsetY;
        }

        /// <summary>
        /// Records the offset and color, then draws an outline behind the text unless all eight top
        /// bits of the color are set.
        /// </summary>
        public virtual void DrawBorder(int x, int y, int width, int height, int color, bool flag)
        {
            if (IsEnabled())
            {
                this.SetPageOffsetX(x);
                this.SetPageOffsetY(y);
                enabledBorderColor = color;
            }
            else
            {
                SetTableOffsetX(x);
                SetTableOffsetY(y);
                borderColor = color;
            }
            // Only colors whose top eight bits are all set return here, after the offsets are
            // recorded.
            if ((color & -16777216) == -16777216)
                return;
            int offsetX = GetMarginLeft();
            int offsetY = GetMarginTop();
            // Outside the enabled state the page offsets are added as well; the table offsets are
            // never added here.
            if (!IsEnabled())
            {
                offsetX += GetImageCount();
                offsetY += GetHeightLimit();
            }
            // Each visible border gets its own buffer at page index 2, separate from text at index
            // 0.
            tableStream = new MemoryStream();
            document.AddToPageBuffer(2, tableStream);
            BoxStyle style = new BoxStyle(color);
            RtfShapeWriter shape = new RtfShapeWriter(x + document.GetLeftMargin() + offsetX, y + document.GetTopMargin() + offsetY, width, height, style, document, tableStream);
            shape.Open(1);
            shape.SetBehindText(true);
            shape.Close();
        }

        /// <summary>
        /// The buffer stays registered with the document; only the reference is dropped.
        /// </summary>
        public virtual void BeginTable()
        {
            tableStream = null;
        }

        /// <summary>
        /// Stores the box origin and size, turns the enabled state off so later DrawBorder calls
        /// set table offsets, and draws an unfilled shape behind the text when the box has a back
        /// color or border.
        /// </summary>
        public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string text)
        {
            SetBulletOffsetX(x);
            SetBulletOffsetY(y);
            bulletWidth = width;
            bulletHeight = height;
            SetEnabled(false);
            int backColor = style.getBackColor();
            int lineColor = style.getForeColor();
            int lineStyle = style.GetLineStyle(true);
            int hasBorder = (lineColor != -1 && lineStyle != 0) ? 1 : 0;
            if (backColor != -1 || hasBorder != 0)
            {
                backgroundStream = new MemoryStream();
                document.AddToPageBuffer(2, backgroundStream);
                // A drawn border grows the shape by 30 on each side; for x 100 and width 1000 the
                // shape has x 70 and width 1060.
                if (style.GetLineStyle(true) > 0 && style.getForeColor() != -1)
                {
                    x += -30;
                    y += -30;
                    width += 60;
                    height += 60;
                }
                RtfShapeWriter shape = new RtfShapeWriter(x + document.GetLeftMargin() + GetImageCount(), y + document.GetTopMargin() + GetHeightLimit(), width, height, style, document, backgroundStream);
                shape.SetFilled(false);
                shape.Open(1);
                shape.SetBehindText(true);
                shape.Close();
                shape.EndLine();
            }
            else
            {
                backgroundStream = null;
            }
        }

        /// <summary>
        /// Clears every offset and the box size, turns the enabled state back on and forgets the
        /// background buffer, so a row starts from the page origin.
        /// </summary>
        public virtual void BeginRow()
        {
            SetBulletOffsetX(0);
            SetBulletOffsetY(0);
            SetTableOffsetX(0);
            SetTableOffsetY(0);
            bulletWidth = 0;
            bulletHeight = 0;
            borderColor = -1;
            SetEnabled(true);
            backgroundStream = null;
        }

        /// <summary>
        /// These calls write nothing for this format.
        /// </summary>
        public virtual void AddBookmark(int level, string name, string target)
        {
        }

        public virtual void EndRow()
        {
        }

        public virtual void SetTabStops(int count, int[] positions)
        {
        }

        public virtual void EndTable()
        {
        }

        /// <summary>
        /// Opens a text group for one box. It resets paragraph, list and rotation state, computes
        /// absolute bounds into textBounds, writes an opening brace and a paragraph-default token,
        /// then borders and an optional hyperlink. DrawLayoutElement fills the group, and BeginCell
        /// must close it.
        /// </summary>
        public virtual void DrawFormattedText(int x, int y, int width, int height, bool flag, BoxStyle style, int textRotation, int option, string hyperlink, string target, bool wrap)
        {
            rotation = textRotation;
            currentStyle = style;
            paragraphSpaced = false;
            breakBefore = false;
            paragraphText = "";
            listWriter = null;
            SetCurrentIndex(0);
            textStart = true;

            // When not enabled, the width is cut to the DrawText box; for x 200, width 1000 and
            // bulletWidth 1000 it becomes 800, less 60 for line style 2 and 80 for a shadow.
            if (!IsEnabled() && width + x > bulletWidth)
            {
                width = bulletWidth - x;
                if (style.GetLineStyle(true) == 2)
                {
                    width += -60;
                }
                if (style.HasShadow())
                {
                    width += -80;
                }
            }

            int left = x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            int top = y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();
            // A zero width becomes 1, so borders and later list maths get a positive width.
            int textWidth = width != 0 ? width : 1;

            textBounds[0] = left;
            textBounds[1] = top;
            textBounds[2] = textWidth;
            textBounds[3] = height;

            // Inside a crosstab the group goes into the grid's buffer, which DrawGrid created.
            if (!inCrossTab)
            {
                stream = new MemoryStream();
                document.AddToPageBuffer(0, stream);
            }
            stream.write(123);
            stream.write(RtfTokens.ParagraphDefaultToken);
            if (inCrossTab && crossTabWriter != null)
            {
                // In direct crosstab mode the group is opened but borders come from DrawBlock
                // through the row buffer.
                if (crossTabDirect)
                    return;
                borderWriter.WriteCellBorders(x + crossTabX, y + crossTabY, textWidth, height, style, textRotation, stream);
            }
            else
            {
                // The box is cut at the bottom margin less the bottom padding of the style; for example, page
                // height 16000, bottom margin 1000 and padding 0 with a top of 14500 and height 1000
                // gives height 500.
                int bottom = document.GetPageHeight() - document.GetBottomMargin() - style.GetPaddingBottom();
                if (top + height > bottom)
                {
                    height = bottom - top;
                }
                borderWriter.WriteCellBorders(left, top, textWidth, height, style, textRotation, stream);
                // Only a hyperlink that is non-empty after trimming opens a field; BeginCell
                // closes it.
                if (hyperlink != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(hyperlink)) != 0)
                {
                    RtfTokens.WriteHyperlink(stream, hyperlink);
                    hyperlinkOpen = true;
                }
            }
        }

        /// <summary>
        /// Closes the group opened by DrawFormattedText: a paragraph token, an open hyperlink
        /// field, the closing brace and a newline. It also clears the box bounds, style and
        /// line-height tracking, so the next box starts fresh.
        /// </summary>
        public virtual void BeginCell()
        {
            textBounds[0] = 0;
            textBounds[1] = 0;
            textBounds[2] = 0;
            textBounds[3] = 0;
            rotation = 0;
            currentStyle = null;
            textStart = false;
            stream.write(RtfTokens.ParagraphToken);
            if (hyperlinkOpen)
            {
                stream.write(BaseUtils.getBytes("}}}"));
                hyperlinkOpen = false;
            }
            stream.write(125);
            stream.write(10);
            maxLineHeight = -1;
            lineSpacingCorrection = -1;
            mixedLineHeights = false;
            customLineSpacing = false;
        }

        /// <summary>
        /// Draws a cell shape, in page buffer 1 when foreground and 0 otherwise, or into the
        /// crosstab buffers. The shape type comes from the style's arc width and height, and the
        /// text becomes the shape's hyperlink.
        /// </summary>
        public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string text, string target, bool foreground)
        {
            int onTop = foreground ? 1 : 0;
            int pageIndex = onTop == 0 ? 0 : 1;
            int shapeType = 1;

            int columns = style.GetArcWidth();
            int rows = style.GetArcHeight();

            int backColor = style.getBackColor();

            int left = x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            int top = y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();

            int lineWidth;
            if (!inCrossTab)
            {
                // Outside a crosstab the shape is inset by the line width: width 20 with line
                // style 2 moves it by 30 and shrinks it by 60; other styles move it by 10 and
                // shrink it by 20.
                lineWidth = style.getLineWidth();
                if (style.GetLineStyle(true) == 2)
                {
                    left += lineWidth * 2 - lineWidth / 2;
                    top += lineWidth * 2 - lineWidth / 2;
                    width -= lineWidth * 3;
                    height -= lineWidth * 3;
                }
                else
                {
                    left += lineWidth / 2;
                    top += lineWidth / 2;
                    width -= lineWidth;
                    height -= lineWidth;
                }
            }

            RtfShapeWriter shape;
            if (inCrossTab && crossTabWriter != null)
            {
                // Direct mode writes at the given coordinates into the row buffer; non-direct mode
                // places the shape relative to the grid origin in `stream`.
                if (crossTabDirect)
                {
                    shape = new RtfShapeWriter(x, y, width, height, style, document, crossTabWriter.GetRowBuffer());
                    shape.SetInCell(true);
                }
                else
                {
                    shape = new RtfShapeWriter(x + crossTabX, y + crossTabY, width, height, style, document, stream);
                }
            }
            else
            {
                MemoryStream buffer = new MemoryStream();
                document.AddToPageBuffer(pageIndex, buffer);
                buffer.write(RtfTokens.ParagraphDefaultToken);
                shape = new RtfShapeWriter(left, top, width, height, style, document, buffer);
            }
            // Zero columns and rows (the arc width and height) mean a plain fill, shape type 1; otherwise type 2, or type 3 when
            // both spacings leave at most one row and one column.
            if (columns == 0 && rows == 0)
            {
                // A plain shape without a back color is drawn unfilled.
                if (backColor == -1)
                    shape.SetFilled(false);
                shape.Open(1);
            }
            else
            {
                shapeType = 2;
                int rowCount;
                // A value of -1 gives a negative count, which always counts as at most one; for
                // height 600 and rows 300 the count is 2, so type 2 stays.
                if (rows == -1)
                    rowCount = -height;
                else
                    rowCount = height / rows;
                if (rowCount <= 1)
                {
                    int columnCount;
                    if (columns == -1)
                        columnCount = -width;
                    else
                        columnCount = width / columns;
                    if (columnCount <= 1)
                    {
                        shapeType = 3;
                    }
                }
                shape.Open(shapeType);
            }
            shape.AddHyperlink(text);
            // Foreground shapes and all shapes outside a crosstab go behind the text; background
            // shapes inside a crosstab keep the writer's default.
            if (onTop != 0)
                shape.SetBehindText(true);
            else
            {
                if (!inCrossTab)
                    shape.SetBehindText(true);
            }

            shape.Close();
            // Only plain shapes without a back color get EndLine.
            if (backColor == -1 && shapeType == 1)
                shape.EndLine();
            // Ends the in-cell mode that direct crosstab shapes turned on.
            if (inCrossTab && crossTabWriter != null)
                shape.SetInCell(false);
        }

        /// <summary>
        /// Draws a single line as a type 20 shape in front of the text. A zero width sets the
        /// horizontal flag, a zero height sets the vertical flag; both zero, no line style or no
        /// color draws nothing.
        /// </summary>
        public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
        {
            int vertical = 0;
            int horizontal = 0;

            if (width == 0)
                horizontal = 1;
            if (height == 0)
                vertical = 1;
            if (horizontal != 0 && vertical != 0)
                return;

            int lineWidth = style.getLineWidth();
            int lineColor = style.getForeColor();
            int lineStyle = style.GetLineStyle(vertical != 0);

            if (lineStyle == 0 || lineColor == -1)
                return;

            int offsetY = 0;
            int offsetX = 0;
            // Lines at least 20 wide are shifted by half their width along the zero axis; width 40
            // gives an offset of 20.
            if (lineWidth >= 20)
            {
                if (vertical != 0)
                    offsetY = lineWidth / 2;
                if (horizontal != 0)
                    offsetX = lineWidth / 2;
            }

            int left = x + offsetX + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            int top = y + offsetY + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();

            // Line style 2 outside a crosstab moves the line one more line width.
            if (!inCrossTab && style.GetLineStyle(true) == 2)
            {
                if (vertical != 0)
                    top += lineWidth;
                if (horizontal != 0)
                    left += lineWidth;
            }

            RtfShapeWriter shape;
            if (inCrossTab && crossTabWriter != null)
            {
                if (crossTabDirect)
                {
                    shape = new RtfShapeWriter(x, y, width, height, style, document, crossTabWriter.GetRowBuffer());
                    shape.SetInCell(true);
                }
                else
                {
                    shape = new RtfShapeWriter(x + crossTabX, y + crossTabY, width, height, style, document, stream);
                }
            }
            else
            {
                // Outside a crosstab each line gets its own buffer at page index 0 and becomes the
                // current stream.
                stream = new MemoryStream();
                document.AddToPageBuffer(0, stream);
                stream.write(RtfTokens.ParagraphDefaultToken);
                shape = new RtfShapeWriter(left, top, width, height, style, document, stream);
            }
            shape.Open(20);
            shape.SetBehindText(false);
            shape.Close();
        }

        /// <summary>
        /// Writes one layout element into the open text group, chosen by GetOffset: 1 a text run, 2
        /// a LineBreak, 3 a BulletChunk, 4 a ListChunk and 6 an ImageElement, going by the casts.
        /// It keeps list depth, bullet state, paragraph formatting and line-height tracking across
        /// calls, so the elements must come in layout order.
        /// </summary>
        public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int width)
        {
            switch (element.GetOffset())
            {
                case 1:
                    // Inside a list, a run right after a bullet writes the paragraph indent;
                    // otherwise a pending style reset writes borders again.
                    if (GetCurrentIndex() > 0)
                    {
                        if (skipList)
                            return;
                        if (bulletPending)
                        {
                            switch (rotation)
                            {
                                case 0:
                                    listWriter.WriteParagraphIndent(x, GetCurrentIndex(), stream);
                                    break;
                                case 90:
                                    listWriter.WriteParagraphIndent(rotationOffset - y, GetCurrentIndex(), stream);
                                    break;
                                case 270:
                                    listWriter.WriteParagraphIndent(y, GetCurrentIndex(), stream);
                                    break;
                                // The default indent is the distance from x to the right edge of
                                // the box; with the box 500 from the origin, width 3000 and x
                                // 3200, it is 300.
                                default:
                                    listWriter.WriteParagraphIndent(textBounds[0] - (document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX()) + textBounds[2] - x, GetCurrentIndex(), stream);
                                    break;
                            }
                        }
                        else if (styleReset)
                        {
                            // An open bullet item keeps its paragraph settings, so no default
                            // token is written then.
                            if (!inList || bulletValue <= 0)
                                stream.write(RtfTokens.ParagraphDefaultToken);
                            borderWriter.WriteCellBorders(textBounds[0], textBounds[1], textBounds[2], textBounds[3], GetCurrentStyle(), rotation, stream);
                        }
                    }
                    else if (styleReset)
                    {
                        borderWriter.WriteCellBorders(textBounds[0], textBounds[1], textBounds[2], textBounds[3], GetCurrentStyle(), rotation, stream);
                        styleReset = false;
                    }

                    if (inCrossTab && crossTabDirect)
                    {
                        // Direct crosstab runs go into the row buffer with the cell bookmark and
                        // skip the line-height tracking below.
                        textWriter.WriteCellRun(element, x, y, rotation, cellBookmark, crossTabWriter.GetRowBuffer(), -1);
                    }
                    else
                    {
                        if (inCrossTab && element != null)
                        {
                            RtfTokens.WriteHyperlink(stream, cellBookmark);
                        }
                        // The pending break flag and text from the last LineBreak go only to this
                        // run and are cleared right after.
                        textWriter.SetBreakBefore(breakBefore);
                        textWriter.SetBreakText((paragraphText != null) ? paragraphText : "");
                        int lineHeight = textWriter.WriteParagraphRun(element, width, lineSpacingAbsolute, lineSpacingRelative, stream);
                        textWriter.SetBreakBefore(false);
                        textWriter.SetBreakText("");
                        breakBefore = false;
                        paragraphText = "";

                        // Heights under 40 are raised to 40; -1 from the writer means the height
                        // comes from the run's font: ascent plus descent plus leading.
                        if (lineHeight != -1)
                        {
                            if (lineHeight < 40)
                                lineHeight = 40;
                        }
                        else
                        {
                            TextRun run = (TextRun)element;
                            FontMetrics metrics = run.GetMetrics();
                            lineHeight = metrics.getAscent() + metrics.getDescent() + metrics.getLeading();
                        }
                        // The first run sets maxLineHeight; any later differing height marks the
                        // paragraph as mixed and keeps the larger value.
                        if (maxLineHeight != lineHeight)
                        {
                            if (maxLineHeight != -1)
                            {
                                mixedLineHeights = true;
                            }
                            if (lineHeight > maxLineHeight)
                            {
                                maxLineHeight = lineHeight;
                            }
                        }
                        // The correction is 98% of the tallest line, truncated: 240 gives 235. It
                        // is frozen once custom spacing and mixed heights both apply.
                        if (!customLineSpacing || !mixedLineHeights)
                        {
                            lineSpacingCorrection = maxLineHeight;
                            lineSpacingCorrection = (int)(lineSpacingCorrection * 0.98);
                        }
                    }
                    break;
                case 2:
                    // Each LineBreak resets relative spacing to 0, then sets it again from the
                    // paragraph or to 1.
                    lineSpacingRelative = 0;
                    paragraph = (LineBreak)element;
                    paragraphSpaced = paragraph.IsSpaced();
                    breakBefore = paragraph.IsBreakBefore();
                    softBreak = paragraph.IsSoftBreak();
                    paragraphText = paragraph.GetText();

                    // A break-before paragraph that is not spaced writes nothing here and only
                    // sets relative spacing to 1.
                    if (!breakBefore || paragraphSpaced)
                    {
                        bool keepSpacing = false;
                        // Only a break that follows text closes the previous paragraph; the first
                        // break of a box skips this.
                        if (!paragraphSpaced && !textStart)
                        {
                            // Inside an open bullet item a break becomes a space and the next run
                            // is flagged as break-before, so the item stays one paragraph.
                            if (inList && bulletValue > 0)
                            {
                                stream.write(32);
                                lineSpacingRelative = 1;
                                breakBefore = true;
                                break;
                            }
                            // The correction from the last paragraph is written as negative
                            // spacing before the paragraph token, for example -235, and then set
                            // to 0.
                            if (!inList && !bulletPending && lineSpacingCorrection != -1)
                            {
                                stream.write(RtfWriter2.LineSpacingToken);
                                stream.writeIntAsString(-lineSpacingCorrection);
                                lineSpacingCorrection = 0;
                            }
                            stream.write(RtfTokens.ParagraphToken);
                            mixedLineHeights = false;
                            maxLineHeight = -1;
                            // After the paragraph token, spacing 0 is written and height tracking
                            // restarts for the new paragraph.
                            stream.write(RtfWriter2.LineSpacingToken);
                            stream.writeIntAsString(0);
                            // The first paragraph after a list ends falls back to default
                            // formatting, and the next run writes borders again.
                            if (GetCurrentIndex() == 0 && listEnded && !breakBefore)
                            {
                                stream.write(RtfTokens.ParagraphDefaultToken);
                                styleReset = true;
                            }
                            // A hard break outside any list, with no list just ended, passes true
                            // as the third argument of WriteAlignment.
                            if (!paragraph.IsSoftBreak() && GetCurrentIndex() == 0 && !listEnded)
                            {
                                keepSpacing = true;
                            }
                        }
                        if (textStart)
                        {
                            textStart = false;
                        }

                        // In direct crosstab mode only the alignment goes to the row buffer; the
                        // indent and spacing below still go to `stream`.
                        if (inCrossTab && crossTabDirect)
                        {
                            RtfWriter2.WriteAlignment(crossTabWriter.GetRowBuffer(), width, false);
                        }
                        else
                        {
                            RtfWriter2.WriteAlignment(stream, width, keepSpacing);
                        }

                        int firstLineIndent = paragraph.getFirstLineIndent();
                        if (firstLineIndent != 0)
                        {
                            stream.write(BaseUtils.getBytes("\\fi"));
                            stream.writeIntAsString(firstLineIndent);
                        }

                        lineSpacingAbsolute = paragraph.getLineSpacingAbsolute();
                        if (lineSpacingAbsolute == int.MinValue)
                        {
                            lineSpacingRelative = paragraph.getLineSpacingRelative();
                            if (lineSpacingRelative != 1)
                            {
                                customLineSpacing = true;
                            }
                        }
                        else
                        {
                            RtfWriter2.WriteLineSpacing(stream, lineSpacingAbsolute, false, 1.0);
                            customLineSpacing = true;
                            lineSpacingRelative = 1;
                        }
                    }
                    else
                    {
                        lineSpacingRelative = 1;
                    }
                    // Any paragraph break ends the pending bullet indent, the list-ended state and
                    // the text-start state.
                    bulletPending = false;
                    listEnded = false;
                    textStart = false;
                    break;
                case 4:
                    ListChunk chunk = (ListChunk)element;

                    // A list start closes an open bullet item's paragraph, then increases the
                    // depth unless it is already 9 or negative, in which case the list is skipped.
                    if (chunk.IsBeginning())
                    {
                        if (inList && bulletValue > 0)
                        {
                            stream.write(RtfTokens.ParagraphToken);
                        }
                        if (GetCurrentIndex() == 9)
                        {
                            skipList = true;
                            break;
                        }
                        if (GetCurrentIndex() < 0)
                        {
                            skipList = true;
                            break;
                        }
                        inList = true;
                        bulletValue = -1;
                        SetCurrentIndex(GetCurrentIndex() + 1);
                        // Depth 1 starts a new list: the previous list writer's definition and
                        // override are flushed first, and the new list starts at the box's x
                        // relative to the page origin when unrotated, or 0 otherwise.
                        if (GetCurrentIndex() == 1)
                        {
                            listStream = GetRenderState().GetOrCreateListTable();
                            if (listWriter != null)
                            {
                                listWriter.WriteListDefinition(listStream);
                                listWriter.WriteListOverride(GetRenderState().GetListOverrideTable());
                            }
                            int listStart = (rotation == 0 ? textBounds[0] - (document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX()) : 0);
                            listWriter = GetRenderState().StartList(++listCount, listStart, document.StreamWriter());
                            styleReset = true;
                        }
                        // Each level records its own chunk type.
                        listWriter.SetLevelType(chunk.ChunkType(), GetCurrentIndex());
                    }
                    else
                    {
                        // A skipped list consumes exactly one end chunk.
                        if (skipList)
                        {
                            skipList = false;
                            break;
                        }
                        SetCurrentIndex(GetCurrentIndex() - 1);
                        // Closing the outermost list writes its override and definition, sets the
                        // skip-header flag on the writer, and clears all list and line-height
                        // state.
                        if (GetCurrentIndex() == 0)
                        {
                            listWriter.WriteListOverride(GetRenderState().GetListOverrideTable());
                            listWriter.WriteListDefinition(GetRenderState().GetOrCreateListTable());
                            listWriter.SetSkipHeader(true);
                            listWriter = null;
                            listEnded = true;
                            inList = false;
                            bulletValue = -1;
                            maxLineHeight = -1;
                            lineSpacingCorrection = -1;
                        }
                    }
                    bulletPending = false;
                    break;
                case 3:
                    // With no list writer, for example after OnPageEnd, the list is looked up by
                    // the box's x; if none is found a warning may be logged and the bullet is
                    // dropped.
                    if (listWriter == null)
                    {
                        int listX = textBounds[0] - (document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX());
                        listWriter = GetRenderState().FindList(listX);
                        if (listWriter == null)
                        {
                            if (BaseUtils.isWarning())
                            {
                                BaseUtils.warning(" New Page - bullets: List not found");
                            }
                            break;
                        }
                        // The depth comes from the bullet's x within the found list, and the box
                        // counts as freshly started.
                        SetCurrentIndex(listWriter.FindLevelByX(x));
                        textStart = true;
                    }
                    if (GetCurrentIndex() > 0)
                    {
                        if (skipList)
                            break;
                        bulletPending = true;

                        // A new bullet while an item is open writes that item's paragraph
                        // formatting again.
                        if (inList && bulletValue > 0)
                        {
                            breakBefore = false;
                            ApplyParagraphFormat(width, true);
                        }

                        BulletChunk bullet = (BulletChunk)element;
                        switch (rotation)
                        {
                            case 0:
                                listWriter.SetFirstLineX(x, GetCurrentIndex());
                                break;
                            case 90:
                                // For 90 degrees the first-line position is the distance from the
                                // bullet to the bottom of the box, negated; 270 uses -y; other
                                // angles use the negated distance to the right edge.
                                rotationOffset = y;
                                int rotatedX = textBounds[1] - (document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY()) + textBounds[3] - y;
                                listWriter.SetFirstLineOverride(-rotatedX, GetCurrentIndex(), rotation);
                                break;
                            case 270:
                                listWriter.SetFirstLineOverride(-y, GetCurrentIndex(), rotation);
                                break;
                            default:
                                listWriter.SetFirstLineOverride(-(textBounds[0] - (document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX()) + textBounds[2] - x), GetCurrentIndex(), rotation);
                                break;
                        }
                        listWriter.WriteListText(bullet, GetCurrentIndex(), stream);
                        // The bullet's value decides whether later breaks stay inside the item.
                        bulletValue = bullet.getValue();
                    }
                    break;
                case 6:
                    // A null image writes nothing. Sizes are multiplied by 15 and clipped to the
                    // box; 100 wide gives 1500, cut to 1200 when the box is 1200 wide.
                    ImageElement imageElement = (ImageElement)element;
                    Image image = imageElement.getImage();
                    if (image == null)
                    {
                        return;
                    }
                    imageBounds[0] = x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
                    imageBounds[1] = y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();
                    imageBounds[2] = imageElement.getWidth() * 15;
                    imageBounds[3] = imageElement.getHeight() * 15;

                    if (imageBounds[2] > textBounds[2])
                        imageBounds[2] = textBounds[2];

                    if (imageBounds[3] > textBounds[3])
                        imageBounds[3] = textBounds[3];

                    stream.write(10);

                    // A spaced paragraph sets font size 6 before the picture.
                    if (paragraphSpaced)
                    {
                        stream.write(RtfWriter2.FontSizeToken);
                        stream.writeIntAsString(6);
                    }

                    imageWriter.WritePictureData(image, imageBounds, stream);
                    bulletPending = false;
                    break;
            }
        }

        /// <summary>
        /// Writes an image with an optional framed border and returns its data. Outside a crosstab
        /// it uses a new buffer, and with a frame it computes bounds and writes borders. Inside a
        /// crosstab the image writer is pointed at the row buffer or `stream` for this call only.
        /// It returns null and logs an error when both image and data are null.
        /// </summary>
        public override byte[] RenderImage(Image image, byte[] data, string mimeType, Rectangle frame, Rectangle imageArea, BoxStyle style, string hyperlink, string description, string toolTip)
        {
            if (!inCrossTab)
            {
                stream = new MemoryStream();
            }
            // Without a frame the new buffer is not added to the page and no borders are written.
            if (frame != null && !inCrossTab)
            {
                document.AddToPageBuffer(0, stream);
                textBounds[0] = frame.x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
                textBounds[1] = frame.y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();
                textBounds[2] = frame.width;
                textBounds[3] = frame.height != 0 ? frame.height : 1;
                if (borderWriter.WriteCellBorders(textBounds[0], textBounds[1], textBounds[2], textBounds[3], style, 0, stream))
                {
                    // When borders are written, one paragraph token is added per frame.height / 20
                    // / 24, plus one; height 1000 gives 3.
                    int lines = frame.height / 20 / 24 + 1;
                    for (int line = 0; line < lines; ++line)
                    {
                        stream.write(RtfTokens.ParagraphToken);
                    }
                }
            }

            // Image bounds include offsets but not the document margins, unlike the text bounds.
            imageBounds[0] = imageArea.x + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            imageBounds[1] = imageArea.y + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();
            imageBounds[2] = imageArea.width;
            imageBounds[3] = (imageArea.height != 0) ? imageArea.height : 1;

            if (inCrossTab && crossTabWriter != null)
            {
                imageWriter.SetCloseGroup(true);
                if (crossTabDirect)
                {
                    imageWriter.SetTargetStream(crossTabWriter.GetRowBuffer());
                    // In direct mode an x above 100 becomes a left indent in the row buffer.
                    if (imageArea.x > 100)
                    {
                        crossTabWriter.GetRowBuffer().write(RtfCrosstabWriter.LeftIndentCode);
                        crossTabWriter.GetRowBuffer().writeIntAsString(imageArea.x);
                    }
                }
                else
                {
                    imageWriter.SetTargetStream(stream);
                }
            }

            if (image != null)
            {
                if (inCrossTab)
                {
                    if (!crossTabDirect)
                    {
                        // Non-direct crosstab images are placed from the grid origin less the
                        // document margins.
                        imageBounds[0] = crossTabX + imageArea.x - document.GetLeftMargin();
                        imageBounds[1] = crossTabY + imageArea.y - document.GetTopMargin();
                        imageWriter.WriteImage(image, data, mimeType, imageBounds, true);
                    }
                    else
                    {
                        imageWriter.WriteImage(image, data, mimeType, imageBounds, false);
                    }
                }
                else
                {
                    imageWriter.WriteImage(image, data, mimeType, imageBounds, true);
                }
            }

            // The crosstab redirection is undone after each image, so later images outside it use
            // the default target.
            if (inCrossTab && crossTabWriter != null)
            {
                if (!crossTabDirect)
                {
                    stream.write(RtfTokens.ParagraphToken);
                }
                crossTabWriter.GetRowBuffer().write(10);
                imageWriter.SetCloseGroup(false);
                imageWriter.SetTargetStream(null);
            }
            else
            {
                // A frame with no image still ends its paragraph.
                if (image == null && frame != null)
                {
                    stream.write(BaseUtils.getBytes("\n\\par"));
                }
            }

            // Clears the bounds so later list maths cannot see this frame.
            textBounds[0] = 0;
            textBounds[1] = 0;
            textBounds[2] = 0;
            textBounds[3] = 0;

            if (image == null && data == null)
            {
                string message = "RTF: can not get image data";
                BaseUtils.error(message);
                return null;
            }
            return data;
        }

        /// <summary>
        /// Draws an unfilled outline for a graphics area, sizes the encoder and returns an
        /// RtfGraphics placed at the area. Outside a crosstab the outline grows by 30 on each side
        /// when the style draws a border; inside a crosstab only the first cell gets an outline, at
        /// the cell's inset origin.
        /// </summary>
        public override Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string text, string target)
        {
            int left = x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            int top = y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();

            int margin = 0;
            if (style.GetLineStyle(true) > 0 && style.getForeColor() != -1)
            {
                margin = 30;
            }
            RtfShapeWriter shape = null;

            if (inCrossTab)
            {
                if (crossTabFirstCell)
                {
                    shape = new RtfShapeWriter(cellX, cellY, width, height, style, document, stream);
                }
            }
            else
            {
                stream = new MemoryStream();
                document.AddToPageBuffer(0, stream);
                shape = new RtfShapeWriter(left - margin, top - margin, width + 2 * margin, height + 2 * margin, style, document, stream);
            }

            if (shape != null)
            {
                shape.SetFilled(false);
                shape.Open(1);
                shape.SetBehindText(true);
                shape.AddHyperlink(text);
                shape.Close();
                shape.EndLine();
            }

            this.SetEncoderSize(width, height);

            // Crosstab positions come from the cell origin less document margins; only the first
            // cell adds x and y. Outside a crosstab the offsets are added but the margins are not.
            if (inCrossTab)
            {
                if (crossTabFirstCell)
                {
                    return new RtfGraphics(x + cellX - document.GetLeftMargin(), y + cellY - document.GetTopMargin(), width, height, document);
                }
                else
                {
                    return new RtfGraphics(cellX - document.GetLeftMargin(), cellY - document.GetTopMargin(), width, height, document);
                }
            }
            else
            {
                return new RtfGraphics(x + GetImageCount() + GetMarginLeft() + GetTableOffsetX(), y + GetHeightLimit() + GetMarginTop() + GetTableOffsetY(), width, height, document);
            }
        }

        /// <summary>
        /// Only resets the encoder; nothing is written for the error.
        /// </summary>
        public override void DrawError(Graphics2D graphics, global::java.lang.Exception error)
        {
            ResetEncoder();
        }

        /// <summary>
        /// These three calls always throw a ReportException for this format.
        /// </summary>
        public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate)
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        public virtual void EndCell()
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int rotationAngle, string[] lines, FontLayout layout, string text)
        {
            throw new ReportException("Feature not supported for this format", 0);
        }

        /// <summary>
        /// Enters crosstab mode for a grid. It stores the sizes, computes the absolute origin,
        /// starts a new buffer at page index 0, draws the grid outline, sizes `cells` to rows by
        /// columns and creates the crosstab writer. Later blocks rely on all of these, so this must
        /// come before DrawBlock.
        /// </summary>
        public virtual void DrawGrid(int x, int y, int[] widths, int[] heights, BoxStyle style, string text, string target)
        {
            inCrossTab = true;
            styleReset = false;
            // List depth restarts so list state from earlier text does not carry into the grid.
            ResetCurrentIndex();
            columnWidths = widths;
            rowHeights = heights;
            crossTabX = x + document.GetLeftMargin() + GetImageCount() + GetMarginLeft() + GetTableOffsetX();
            crossTabY = y + document.GetTopMargin() + GetHeightLimit() + GetMarginTop() + GetTableOffsetY();
            stream = new MemoryStream();
            document.AddToPageBuffer(0, stream);

            if (style != null)
            {
                int totalWidth = 0;
                if (widths != null)
                {
                    int column = 0;
                    while (column < widths.Length)
                    {
                        totalWidth += widths[column];
                        ++column;
                    }
                }

                int totalHeight = 0;
                if (heights != null)
                {
                    int row = 0;
                    while (row < heights.Length)
                    {
                        totalHeight += heights[row];
                        ++row;
                    }
                }
                // The outline is 20 smaller than the summed sizes; widths 1000 and 2000 give an
                // outline 2980 wide. Invisible shapes are skipped.
                RtfShapeWriter shape = new RtfShapeWriter(crossTabX, crossTabY, totalWidth - 20, totalHeight - 20, style, document, stream);
                if (!shape.IsInvisible())
                {
                    shape.StartParagraph();
                    shape.SetFilled(false);
                    shape.Open(1);
                    shape.AddHyperlink(text);
                    shape.SetBehindText(true);
                    shape.Close();
                    shape.EndLine();
                }
                // A null style leaves the grid back color unchanged.
                crossTabBackColor = style.getBackColor();
            }

            // Both size arrays must be non-null here, even though the sums above allow null.
            cells = new crosstab.MergedCell[heights.Length][];
            for (int row = 0; row < cells.Length; row++)
            {
                cells[row] = new crosstab.MergedCell[widths.Length];
            }

            // Static crosstab state is initialized before each new writer.
            RtfCrosstabWriter.InitializeStatics();
            crossTabWriter = new RtfCrosstabWriter(crossTabX, crossTabY, widths, heights, document, crossTabDirect);
        }

        /// <summary>
        /// Ends the grid: direct mode ends the table, non-direct mode writes borders from `cells`.
        /// Then crosstab mode and its back color are cleared.
        /// </summary>
        public virtual void EndBlock()
        {
            if (crossTabDirect)
            {
                crossTabWriter.EndTable();
            }
            else
            {
                crossTabWriter.WriteBorders(cells, stream);
                cells = null;
            }

            crossTabBackColor = -1;
            crossTabWriter = null;
            inCrossTab = false;
        }

        /// <summary>
        /// Both calls act only in direct mode: one writes row edges, the other finishes the row.
        /// </summary>
        public virtual void FlushBlock()
        {
            if (crossTabDirect)
            {
                crossTabWriter.WriteRowEdges();
            }
        }

        public virtual void ResetBlock()
        {
            if (crossTabDirect)
            {
                crossTabWriter.FinishRow();
            }
        }

        /// <summary>
        /// Opens one crosstab block. It finds the block's absolute corner by summing the column
        /// widths and row heights before it; widths 1000, 1500 and 800 put column 2 at crossTabX +
        /// 2500. Direct mode writes the cell and its borders to the row buffer. Non-direct mode
        /// records merge data, draws any fill and opens a group that BeginBlock closes.
        /// </summary>
        public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment adornment, BoxStyle style, Insets insets, int cellRotation, int cellOption, string bookmark, string target)
        {
            if (row == 0 && column == 0)
            {
                crossTabFirstCell = true;
            }
            else
            {
                crossTabFirstCell = false;
            }

            int cellLeft = crossTabX;
            int columnIndex = 0;
            while (columnIndex < column)
            {
                cellLeft += columnWidths[columnIndex];
                ++columnIndex;
            }

            int cellTop = crossTabY;
            int rowIndex = 0;
            while (rowIndex < row)
            {
                cellTop += rowHeights[rowIndex];
                ++rowIndex;
            }

            cellX = cellLeft + ((insets != null) ? insets.left : 0);
            cellY = cellTop + ((insets != null) ? insets.top : 0);

            // An empty bookmark leaves the previous bookmark state unchanged.
            if (bookmark != null && global::java.lang.String.instancehelper_length(bookmark) != 0)
            {
                cellHasBookmark = true;
                cellBookmark = bookmark;
            }

            if (crossTabDirect)
            {
                crossTabWriter.WriteCell(column, row, columnSpan, rowSpan, adornment, insets, cellRotation, cellOption);
                borderWriter.WriteBorders(style, cellRotation, crossTabWriter.GetRowBuffer(), false);
            }
            else
            {
                // The edge is the crosstab writer's edge for the last spanned column.
                int edge = crossTabWriter.GetColumnEdges()[column + columnSpan - 1];

                int rowOffset = 0;
                int columnOffset;
                while (rowOffset < rowSpan)
                {
                    columnOffset = 0;
                    while (columnOffset < columnSpan)
                    {
                        // Every spanned slot is marked as covered by the merge, then the origin
                        // slot is written again with false.
                        cells[row + rowOffset][column + columnOffset] = new crosstab.MergedCell(row, column, columnSpan, rowSpan, edge, adornment, true);
                        ++columnOffset;
                    }
                    ++rowOffset;
                }

                cells[row][column] = new crosstab.MergedCell(row, column, columnSpan, rowSpan, edge, adornment, false);

                int cellWidth = 0;
                int cellHeight = 0;

                int spanColumn = 0;
                while (spanColumn < columnSpan)
                {
                    cellWidth += columnWidths[column + spanColumn];
                    ++spanColumn;
                }

                // A block that reaches the last column or row loses that outer border width, so it
                // stays inside the grid.
                if (column + columnSpan == columnWidths.Length)
                {
                    cellWidth -= RtfCrosstabWriter.GetBorderWidth("Right", row, column, cells);
                }

                int spanRow = 0;
                while (spanRow < rowSpan)
                {
                    cellHeight += rowHeights[row + spanRow];
                    ++spanRow;
                }

                if (row + rowSpan == rowHeights.Length)
                {
                    cellHeight -= RtfCrosstabWriter.GetBorderWidth("Bottom", row, column, cells);
                }

                int backColor = -1;
                if (adornment != null)
                {
                    backColor = adornment.getBackColor();
                }

                // A fill equal to the grid color is skipped; other fills grow by 20 to cover the
                // gaps.
                if (backColor != -1 && backColor != crossTabBackColor)
                {
                    BoxStyle fill = new BoxStyle(backColor);
                    RtfShapeWriter shape = new RtfShapeWriter(cellLeft, cellTop, cellWidth + 20, cellHeight + 20, fill, document, stream);
                    shape.Open(1);
                    shape.SetBehindText(true);
                    shape.Close();
                }

                // This group stays open until BeginBlock writes its paragraph token and closing
                // brace.
                stream.write(123);
                stream.write(RtfTokens.ParagraphDefaultToken);

                currentStyle = style;

                if (style != null)
                {
                    int innerWidth = cellWidth + ((insets != null) ? (-insets.right - insets.left) : 0);
                    int innerHeight = cellHeight + ((insets != null) ? (-insets.bottom - insets.top) : 0);

                    // Bottom style 2 grows the inner area by 40 and lifts it by 20; a shadow adds
                    // 60 to the height.
                    if (style.getBottomStyle() == 2)
                    {
                        innerHeight += 40;
                        cellTop += -20;
                    }

                    if (style.HasShadow())
                    {
                        innerHeight += 60;
                    }

                    borderWriter.WriteCellBorders(cellLeft + ((insets != null) ? insets.left : 0), cellTop + ((insets != null) ? insets.top : 0), innerWidth, innerHeight, style, cellRotation, stream);
                }
            }
        }

        /// <summary>
        /// Closes the block opened by DrawBlock: it ends any bookmark field, then writes the cell
        /// end code in direct mode or a paragraph and closing brace otherwise, and clears all
        /// per-block state.
        /// </summary>
        public virtual void BeginBlock()
        {
            if (crossTabDirect)
            {
                if (cellHasBookmark)
                {
                    crossTabWriter.GetRowBuffer().write(RtfWriter2.HyperlinkFieldEnd);
                }
                crossTabWriter.GetRowBuffer().write(RtfCrosstabWriter.CellEndCode);
                crossTabWriter.GetRowBuffer().write(10);
            }
            else
            {
                if (cellHasBookmark && cellBookmark != null && global::java.lang.String.instancehelper_length(cellBookmark) != 0)
                {
                    stream.write(RtfWriter2.HyperlinkFieldEnd);
                }
                stream.write(RtfTokens.ParagraphToken);
                stream.write(125);
            }

            cellX = 0;
            cellY = 0;
            crossTabFirstCell = false;
            cellHasBookmark = false;
            cellBookmark = null;
        }

        /// <summary>
        /// These calls write nothing for this format.
        /// </summary>
        public virtual void ApplyColumnWidths(int[] widths, bool flag)
        {
        }

        public virtual void BeginPage()
        {
        }

        /// <summary>
        /// Dropping the list writer makes the first bullet on the next page look up its list by x.
        /// </summary>
        protected internal override void OnPageEnd()
        {
            listWriter = null;
        }

        public virtual void EndPage()
        {
        }

        public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string text, string target, bool flag1, bool flag2)
        {
        }

        /// <summary>
        /// Each page starts with no line-height data, so no correction carries across pages.
        /// </summary>
        internal override void OnPageStart()
        {
            maxLineHeight = -1;
            lineSpacingCorrection = -1;
            mixedLineHeights = false;
            customLineSpacing = false;
        }
    }
}
