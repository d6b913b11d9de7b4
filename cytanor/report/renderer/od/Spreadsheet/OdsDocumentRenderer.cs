/*
 * Renders a laid-out report into a spreadsheet. It receives nested start and end calls for bands,
 * containers, subreports, tables, rows, cells and text boxes, turns each item's local coordinates
 * into sheet coordinates through a stack of offsets, and sends merged ranges, borders, rotations,
 * images, text and typed value cells to the current sheet range. A state machine checks each call
 * against a table of allowed successors. In four layout modes, text boxes are deferred: their
 * geometry is stored and a box is opened per line as line heights and breaks arrive.
 * startDocument, then startPage, then a band start must come before any drawing, because they set
 * the mode flags, the table and the sheet range that the drawing calls write to.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
    using cytanor.report.layout;
    using cytanor.report.renderer.doc;

    public class OdsDocumentRenderer : java.lang.Object, IDocumentWriter, IDocumentPainter, IGraphicsSurface, IDocumentPageRenderer, ITableRenderer, IValueFormatter
    {
        /// <summary>
        /// Maps a state to the set of states allowed to follow it. It is filled once by the static
        /// constructor. States without an entry put no limit on the next call.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Ljava/util/Map<Lcom/solrivik/report/renderer/od/ods/av$a;Ljava/util/Set<Lcom/solrivik/report/renderer/od/ods/av$a;>;>;")]
        private static Map allowedTransitions;

        /// <summary>
        /// Supplies sheets, fonts and cached styles, and is queried for the document settings in
        /// startDocument.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private OdsWriter writer;

        /// <summary>
        /// The current sheet. startPage creates it, and a first-level group creates a new one when
        /// headers are shown.
        /// </summary>
        private TableElement table;

        /// <summary>
        /// The cell range of the current band. All drawing goes here, so it must exist before any
        /// container, table or value call.
        /// </summary>
        private SheetRenderer sheet;

        /// <summary>
        /// The cell that text runs are appended to. It is set by the first value drawn into a box
        /// or cell and cleared when a cell ends.
        /// </summary>
        private TableCell currentCell;

        /// <summary>
        /// The last accepted state. CheckTransition compares the next call against it.
        /// </summary>
        private OdsDocumentRenderer.RenderState state;

        /// <summary>
        /// The background of the most recently started container. ApplyBoxStyle blends box shadows
        /// against it.
        /// </summary>
        private int containerBackColor;

        /// <summary>
        /// True while an area (a text box or table cell) is reserved but no cell element has been
        /// created for it yet. The first value drawn consumes it.
        /// </summary>
        private bool textBoxPending;

        /// <summary>
        /// The area below is in sheet coordinates, meaning the stacked offsets are already added.
        /// It is set by StartTextBox or by the table cell start.
        /// </summary>
        private int textBoxX;

        private int textBoxY;

        private int textBoxHeight;

        private int textBoxWidth;

        /// <summary>
        /// Hyperlink attached to the cell that text runs create inside the current text box.
        /// </summary>
        private string url;

        /// <summary>
        /// Bullet label waiting to be written in front of the next text run. It is consumed once
        /// and then cleared.
        /// </summary>
        private string bulletText;

        /// <summary>
        /// Set when a text box with zero or negative size is skipped. Every value call returns
        /// early while it is set, and the next text-box end call clears it instead of closing a
        /// box.
        /// </summary>
        private bool ignoreTextBox;

        private string textBoxName;

        /// <summary>
        /// Whether any layout element was drawn into the current text box. It decides where the
        /// end-of-box text span is anchored.
        /// </summary>
        private bool hasContent;

        /// <summary>
        /// Counters used only for debug output. They start at -1, so the first pre-increment logs
        /// 0. They do not advance when debug is off.
        /// </summary>
        private int bandNumber;

        private int containerNumber;

        /// <summary>
        /// One point per open band, container, subreport or table. Their sum is the translation
        /// from local to sheet coordinates.
        /// </summary>
        [Signature("Ljava/util/Stack<Ljava/awt/geom/Point2D;>;")]
        private Stack offsets;

        /// <summary>
        /// Sum of the offsets stack, kept until the next push or pop clears it.
        /// </summary>
        private Point2D cachedOffset;

        /// <summary>
        /// Geometry and arguments of a deferred text box, stored by DrawFormattedText. pendingY and
        /// pendingHeight are moved down and shrunk each time a line is flushed, so later boxes
        /// start lower.
        /// </summary>
        private int pendingX;

        private int pendingY;

        private int pendingWidth;

        private int pendingHeight;

        private bool pendingFlag;

        private BoxStyle pendingStyle;

        private int pendingRotation;

        private int pendingOption;

        private string pendingUrl;

        private string pendingName;

        /// <summary>
        /// Total height of lines drawn since the last deferred box was opened. It is added to
        /// pendingY and taken from pendingHeight when the next box is opened.
        /// </summary>
        private int pendingLineOffset;

        /// <summary>
        /// Tallest ascent-plus-descent seen on the current line. It restarts at zero on the line's
        /// first run.
        /// </summary>
        private int lineHeight;

        /// <summary>
        /// Boundaries of the current table in sheet coordinates. Each array has one more entry than
        /// there are columns or rows, so index column+span is the right edge.
        /// </summary>
        private int[] columnPositions;

        private int[] rowPositions;

        /// <summary>
        /// Bottom edge of the last container in sheet coordinates. Group starts and ends use it as
        /// the position of row and column breaks.
        /// </summary>
        private int containerBottom;

        /// <summary>
        /// Number of group levels that produce breaks, plus one when the first level turns into a
        /// sheet. groupLevel below is the current nesting depth.
        /// </summary>
        private int groupLevels;

        private int groupLevel;

        private bool showGrid;

        private bool showHeaders;

        private LayoutMode layoutMode;

        /// <summary>
        /// True when text boxes are stored and opened line by line instead of at once.
        /// </summary>
        private bool deferTextBoxes;

        /// <summary>
        /// One U+2003 space per open list level. It is written in front of the first run of each
        /// text box and reset when the box ends.
        /// </summary>
        private StringBuilder listIndent;

        [HideFromJava]
        public static void ClearStatics()
        {
        }

        /// <summary>
        /// Closes the current text box. With deferred boxes, a stored box is opened first if lines
        /// were counted or no box is open yet, so there is always one to close. With content, the
        /// text span is anchored at the box's left edge; otherwise it is anchored at the right edge
        /// with the flag false. Only DrawLayoutElement sets hasContent, so a box that holds only a
        /// typed value takes the second branch. If the matching start was skipped as empty, this
        /// only clears ignoreTextBox.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 234, 130, 105, 104, 139, 104, 130, 108, 105, 116,
            116, 127, 36, 200, 103, 136, 104, 171, 137, 191, 2, 191, 7, 104, 104, 104, 104})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void BeginCell()
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("Ignore endTextBox");
                }
                ignoreTextBox = false;
            }
            else
            {
                if (deferTextBoxes && (pendingLineOffset != 0 || (state != RenderState.StartTextBox && state != RenderState.DrawValue)))
                {
                    pendingHeight = pendingHeight - pendingLineOffset;
                    pendingY = pendingY + pendingLineOffset;
                    StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
                    pendingLineOffset = 0;
                }

                OdsDocumentRenderer.RenderState newState = RenderState.EndTextBox;
                CheckTransition(newState);
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("endTextBox");
                }

                if (hasContent)
                {
                    this.sheet.AddTextSpan(this.textBoxX, this.textBoxY, this.textBoxName, true);
                }
                else
                {
                    this.sheet.AddTextSpan(this.textBoxX + this.textBoxWidth, this.textBoxY, this.textBoxName, false);
                }

                this.textBoxName = null;
                this.listIndent = null;
                this.textBoxPending = false;
                this.state = newState;
            }
        }

        /// <summary>
        /// Sums every stacked point, truncating to int after each addition, and caches the result
        /// as a float point. Example: the stack holds (0,-500) and (10,520), giving (10,20). Pushes
        /// and pops clear the cache, so the sum is rebuilt only after the stack changes.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 4, 98, 105, 168, 99, 131, 127, 2, 112, 112, 131, 112 })]
        private Point2D GetOffset()
        {
            if (this.cachedOffset != null)
            {
                return this.cachedOffset;
            }

            int offsetX = 0;
            int offsetY = 0;
            Iterator iterator = this.offsets.iterator();
            while (iterator.hasNext())
            {
                Point2D point = (Point2D)iterator.next();
                offsetX = ByteCodeHelper.d2i(offsetX + point.getX());
                offsetY = ByteCodeHelper.d2i(offsetY + point.getY());
            }

            this.cachedOffset = new Point2D.Float(offsetX, offsetY);
            return this.cachedOffset;
        }

        /// <summary>
        /// Clears the cache before popping, so the next GetOffset sums the shorter stack. It
        /// expects a matching push; an empty stack makes pop throw.
        /// </summary>
        [LineNumberTable(new byte[] { 157, 253, 130, 104, 109 })]
        private void PopOffset()
        {
            this.cachedOffset = null;
            this.offsets.pop();
        }

        /// <summary>
        /// Draws a box at sheet coordinates. It merges the area with the background, registers a
        /// region only when the background is not -1, and adds each side whose style is non-zero.
        /// Top and left edges pass side code 1, and bottom and right edges pass 2 at y+height and
        /// x+width. A line width of 0 is drawn as 1. A shadow split uses the container background
        /// blended with the foreground color plus a fixed constant. Rotation is applied last.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 37, 98, 184, 107, 209, 105, 137, 100, 131, 106, 110, 147, 106, 110,
            150, 106, 111, 149, 106, 111, 215, 106, 101, 123, 179, 112})]
        private void ApplyBoxStyle(int x, int y, int width, int height, BoxStyle style, int rotation)
        {
            this.sheet.MergeCells(x, y, width, height, style.getBackColor());
            if (style.getBackColor() != -1)
            {
                this.sheet.AddRegion(x, y, width, height);
            }

            int color = style.getForeColor();
            int lineWidth = style.getLineWidth();
            if (lineWidth == 0)
            {
                lineWidth = 1;
            }

            if (style.getTopStyle() != 0)
            {
                CellBorders.BorderStyle topStyle = CellBorders.ToBorderStyle(style.getTopStyle());
                this.sheet.AddRuleRange(x, y, width, topStyle, color, lineWidth, 1);
            }

            if (style.getBottomStyle() != 0)
            {
                CellBorders.BorderStyle bottomStyle = CellBorders.ToBorderStyle(style.getBottomStyle());
                this.sheet.AddRuleRange(x, y + height, width, bottomStyle, color, lineWidth, 2);
            }

            if (style.getLeftStyle() != 0)
            {
                CellBorders.BorderStyle leftStyle = CellBorders.ToBorderStyle(style.getLeftStyle());
                this.sheet.AddRuleBand(x, y, height, leftStyle, color, lineWidth, 1);
            }

            if (style.getRightStyle() != 0)
            {
                CellBorders.BorderStyle rightStyle = CellBorders.ToBorderStyle(style.getRightStyle());
                this.sheet.AddRuleBand(x + width, y, height, rightStyle, color, lineWidth, 2);
            }

            bool flag = style.HasShadow();
            if (flag)
            {
                int shadowColor = cytanor.report.renderer.od.OdFormatter.BlendArgbColors(this.containerBackColor, 2130706432 + style.getForeColor());
                this.sheet.SplitCells(x, y, width, height, shadowColor);
            }

            ApplyRotation(x, y, width, height, rotation);
        }

        /// <summary>
        /// Works like ApplyBoxStyle for a table cell, but each side has its own color and width,
        /// used as given with no minimum, and no shadow is drawn.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 24, 98, 216, 107, 209, 106, 110, 116, 39, 166, 106, 110,
            119, 39, 166, 106, 110, 117, 39, 166, 106, 110, 119, 39, 198, 112 })]
        private void ApplyAdornment(int x, int y, int width, int height, Adornment adornment, int rotation)
        {
            this.sheet.MergeCells(x, y, width, height, adornment.getBackColor());
            if (adornment.getBackColor() != -1)
            {
                this.sheet.AddRegion(x, y, width, height);
            }

            if (adornment.getTopStyle() != 0)
            {
                CellBorders.BorderStyle topStyle = CellBorders.ToBorderStyle(adornment.getTopStyle());
                this.sheet.AddRuleRange(x, y, width, topStyle, adornment.getTopBorderColor(), adornment.getTopLineWidth(), 1);
            }

            if (adornment.getBottomStyle() != 0)
            {
                CellBorders.BorderStyle bottomStyle = CellBorders.ToBorderStyle(adornment.getBottomStyle());
                this.sheet.AddRuleRange(x, y + height, width, bottomStyle, adornment.getBottomBorderColor(), adornment.getBottomLineWidth(), 2);
            }

            if (adornment.getLeftStyle() != 0)
            {
                CellBorders.BorderStyle leftStyle = CellBorders.ToBorderStyle(adornment.getLeftStyle());
                this.sheet.AddRuleBand(x, y, height, leftStyle, adornment.getLeftBorderColor(), adornment.getLeftLineWidth(), 1);
            }

            if (adornment.getRightStyle() != 0)
            {
                CellBorders.BorderStyle rightStyle = CellBorders.ToBorderStyle(adornment.getRightStyle());
                this.sheet.AddRuleBand(x + width, y, height, rightStyle, adornment.getRightBorderColor(), adornment.getRightLineWidth(), 2);
            }

            ApplyRotation(x, y, width, height, rotation);
        }

        /// <summary>
        /// Opens a text box. A zero or negative width or height skips the box and sets
        /// ignoreTextBox, so the value calls and the matching end call do nothing. Otherwise the
        /// position is shifted by the stacked offsets. Example: offsets (10,20) and x=5, y=3 give
        /// (15,23). Opening while another area is still pending throws. Only the first six
        /// arguments, the link and the name are used; flag and option are ignored.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 37, 162, 106, 104, 191, 60, 104, 162, 103, 136, 104, 191,
            60, 106, 170, 105, 104, 104, 105, 136, 105, 137, 104, 138, 177, 159, 4, 104})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void StartTextBox(int x, int y, int width, int height, bool flag, BoxStyle style,
            int rotation, int option, string link, string name)
        {
            if (width <= 0 || height <= 0)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("Ignore startTextBox[x:")
                        .append(x).append("|y:")
                        .append(y).append("|width:")
                        .append(width).append("|height:")
                        .append(height).append("]").ToString());
                }

                ignoreTextBox = true;
            }
            else
            {
                OdsDocumentRenderer.RenderState newState = RenderState.StartTextBox;
                CheckTransition(newState);
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("startTextBox[x:")
                        .append(x).append("|y:")
                        .append(y).append("|width:")
                        .append(width).append("|height:")
                        .append(height).append("]").ToString());
                }

                int left = x + GetOffsetX();
                int top = y + GetOffsetY();
                // textBoxPending also stays true after a table cell start, so this refuses a
                // second open before the previous area received a value or was closed.
                if (!this.textBoxPending)
                {
                    this.textBoxX = left;
                    this.textBoxY = top;
                    this.textBoxHeight = height;
                    this.textBoxWidth = width;
                    this.url = link;
                    this.textBoxName = name;
                    this.textBoxPending = true;
                    this.hasContent = false;
                }
                else
                {
                    throw new IllegalStateException("Text box already started!");
                }

                ApplyBoxStyle(this.textBoxX, this.textBoxY, this.textBoxWidth, this.textBoxHeight, style, rotation);
                this.state = newState;
            }
        }

        /// <summary>
        /// In deferred mode it only records the arguments, and DrawLayoutElement, BeginCell or a
        /// value call opens the box later. lastFlag is not read. Otherwise it opens the box
        /// immediately.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 45, 65, 68, 105, 104, 104, 104, 105, 104, 105,
			105, 105, 105, 139, 185 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawFormattedText(int x, int y, int width, int height, bool flag, BoxStyle style,
            int rotation, int option, string link, string name, bool lastFlag)
        {
            if (this.deferTextBoxes)
            {
                this.pendingX = x;
                this.pendingY = y;
                this.pendingWidth = width;
                this.pendingHeight = height;
                this.pendingFlag = flag;
                this.pendingStyle = style;
                this.pendingRotation = rotation;
                this.pendingOption = option;
                this.pendingUrl = link;
                this.pendingName = name;
                return;
            }
            StartTextBox(x, y, width, height, flag, style, rotation, option, link, name);
        }

        /// <summary>
        /// In MultiCellsValue mode every break counts. In other modes a break flagged as
        /// break-before is ignored.
        /// </summary>
        [LineNumberTable(1660)]
        private bool IsLineBreakRelevant(LineBreak lineBreak)
        {
            return this.layoutMode == LayoutMode.MultiCellsValue || !lineBreak.IsBreakBefore();
        }

        /// <summary>
        /// Throws IllegalStateException when the current state has a successor set and newState is
        /// not in it. Example: after the table start, only a row start or the table end may follow,
        /// so a cell start throws. States without an entry in the map, such as None or DrawValue,
        /// accept any call.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 42, 66, 119, 100, 138, 223, 38})]
        private void CheckTransition(OdsDocumentRenderer.RenderState newState)
        {
            Set allowed = (Set)allowedTransitions.get(this.state);
            if (allowed != null && !allowed.contains(newState))
            {
                string text = new StringBuilder().append("After state '")
                    .append(this.state).append("' must not follow '")
                    .append(newState).append("'!").ToString();
                throw new IllegalStateException(text);
            }
        }

        /// <summary>
        /// Clears the cached sum so the new point takes effect on the next lookup.
        /// </summary>
        [LineNumberTable(new byte[] { 157, 255, 130, 104, 110})]
        private void PushOffset(Point2D point2D)
        {
            this.cachedOffset = null;
            this.offsets.push(point2D);
        }

        /// <summary>
        /// Builds a border description for images and graphics instead of drawing sides on the
        /// sheet. A zero side style becomes None, and a line width of 0 becomes 1. Unlike
        /// ApplyBoxStyle, the shadow is blended against the style's own background, not the
        /// container's, and is 0 when there is no shadow.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 208, 162, 136, 104, 136, 100, 227, 71, 105, 109,
            107, 99, 136, 105, 110, 108, 99, 136, 105, 110, 108, 99, 136, 105, 110, 108, 
			99, 200, 137, 101, 151, 132})]
        private CellBorders CreateBorders(BoxStyle style)
        {
            int backColor = style.getBackColor();
            int color = style.getForeColor();
            int lineWidth = style.getLineWidth();
            if (lineWidth == 0)
            {
                lineWidth = 1;
            }

            CellBorders.BorderSide top;
            if (style.getTopStyle() != 0)
            {
                CellBorders.BorderStyle topStyle = CellBorders.ToBorderStyle(style.getTopStyle());
                top = new CellBorders.BorderSide(topStyle, color, lineWidth);
            }
            else
            {
                top = CellBorders.BorderSide.None;
            }

            CellBorders.BorderSide bottom;
            if (style.getBottomStyle() != 0)
            {
                CellBorders.BorderStyle bottomStyle = CellBorders.ToBorderStyle(style.getBottomStyle());
                bottom = new CellBorders.BorderSide(bottomStyle, color, lineWidth);
            }
            else
            {
                bottom = CellBorders.BorderSide.None;
            }

            CellBorders.BorderSide left;
            if (style.getLeftStyle() != 0)
            {
                CellBorders.BorderStyle leftStyle = CellBorders.ToBorderStyle(style.getLeftStyle());
                left = new CellBorders.BorderSide(leftStyle, color, lineWidth);
            }
            else
            {
                left = CellBorders.BorderSide.None;
            }

            CellBorders.BorderSide right;
            if (style.getRightStyle() != 0)
            {
                CellBorders.BorderStyle rightStyle = CellBorders.ToBorderStyle(style.getRightStyle());
                right = new CellBorders.BorderSide(rightStyle, color, lineWidth);
            }
            else
            {
                right = CellBorders.BorderSide.None;
            }

            bool flag = style.HasShadow();
            int shadowColor;
            if (flag)
            {
                shadowColor = cytanor.report.renderer.od.OdFormatter.BlendArgbColors(backColor, 2130706432 + style.getForeColor());
            }
            else
            {
                shadowColor = 0;
            }

            return CellBorders.Create(top, bottom, left, right, flag, shadowColor);
        }

        /// <summary>
        /// Only 90, 180 and 270 add a rotated cell style. 0 and any other angle leave the text
        /// unrotated.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 13, 66, 159, 15, 118, 131, 118, 131, 118, 227, 69})]
        private void ApplyRotation(int x, int y, int width, int height, int rotation)
        {
            switch (rotation)
            {
                case 0:
                    break;
                case 90:
                    sheet.AddCellStyleBorder(x, y, width, height, TableCellStyle.TextRotation.Rotation90);
                    break;
                case 180:
                    sheet.AddCellStyleBorder(x, y, width, height, TableCellStyle.TextRotation.Rotation180);
                    break;
                case 270:
                    sheet.AddCellStyleBorder(x, y, width, height, TableCellStyle.TextRotation.Rotation270);
                    break;
            }
        }

        /// <summary>
        /// Codes 1 to 4 map to left, centered, right and justified. 0 and any unknown code give
        /// Default.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 239, 98, 157, 135, 135, 135, 135, 135 })]
        private TableCellStyle.TextAlignment ToTextAlignment(int alignment)
        {
            switch (alignment)
            {
                case 0:
                    return TableCellStyle.TextAlignment.Default;
                case 1:
                    return TableCellStyle.TextAlignment.Left;
                case 2:
                    return TableCellStyle.TextAlignment.Centered;
                case 3:
                    return TableCellStyle.TextAlignment.Right;
                case 4:
                    return TableCellStyle.TextAlignment.Justified;
                default:
                    return TableCellStyle.TextAlignment.Default;
            }
        }

        /// <summary>
        /// Returns null for a null font. When the font has no metrics, only color, bold, italic,
        /// underline and strikethrough are set; the name and size stay unset. The font name is
        /// registered with the writer so it becomes a font face.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 25, 98, 131, 103, 104, 109, 100, 120, 142, 109, 109,
            109, 109, 141})]
        private TextPropertiesStyle CreateTextStyle(cytanor.font.layout.FontLayout font)
        {
            TextPropertiesStyle textStyle = null;
            if (font != null)
            {
                cytanor.font.layout.FontMetrics metrics = font.GetMetrics();
                textStyle = new TextPropertiesStyle(this.writer);
                if (metrics != null)
                {
                    textStyle.setFontName(writer.RegisterFontFace(metrics.getName()));
                    textStyle.setFontSize(metrics.GetPointSize());
                }

                textStyle.setFontColor(font.getColor());
                textStyle.setBold(font.isBold());
                textStyle.setItalic(font.isItalic());
                textStyle.setUnderline(font.isUnderline());
                textStyle.setLineThrough(font.IsStrikethrough());
            }

            return textStyle;
        }

        /// <summary>
        /// Both helpers truncate the cached sum to int.
        /// </summary>
        [LineNumberTable(1561)]
        private int GetOffsetX()
        {
            return ByteCodeHelper.d2i(GetOffset().getX());
        }

        [LineNumberTable(1569)]
        private int GetOffsetY()
        {
            return ByteCodeHelper.d2i(GetOffset().getY());
        }

        /// <summary>
        /// Starts with no state and the counters at -1. The offsets stack starts empty, so the
        /// offset is (0,0) until a band is started.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 96, 98, 233, 2, 108, 136, 232, 71, 136, 104, 104,
            136, 236, 111, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal OdsDocumentRenderer(OdsWriter writer)
        {
            this.state = RenderState.None;
            this.containerBackColor = 0;
            this.textBoxPending = false;
            this.ignoreTextBox = false;
            this.hasContent = false;
            this.bandNumber = -1;
            this.containerNumber = -1;
            this.offsets = new Stack();
            this.writer = writer;
        }

        /// <summary>
        /// Reads the document settings. The writer's document version becomes the number of group
        /// levels that create breaks. When headers are shown, one more level is counted, because
        /// the first level becomes a sheet instead of a break. The four layout modes that
        /// RenderFormatMap maps to 1 to 4 turn on deferred text boxes; any other mode maps to 0 and
        /// turns them off.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 94, 130, 114, 114, 114, 105, 143, 114, 255, 12, 69,
            104, 131, 136})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal virtual void startDocument()
        {
            this.groupLevels = this.writer.GetDocumentVersion();
            this.showGrid = this.writer.ShowsGrid();
            this.showHeaders = this.writer.ShowsHeaders();
            if (this.showHeaders)
            {
                this.groupLevels++;
            }

            this.layoutMode = this.writer.GetBackgroundFill();
            switch (RenderFormatMap.ordinalMap[this.layoutMode.ordinal()])
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    this.deferTextBoxes = true;
                    break;
                default:
                    this.deferTextBoxes = false;
                    break;
            }
        }

        /// <summary>
        /// Drops any leftover offsets and opens a sheet named after the title.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 88, 130, 108, 125})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal virtual void startPage()
        {
            this.offsets.clear();
            this.table = this.writer.CreateSheetItem(this.writer.getTitle());
        }

        /// <summary>
        /// Reports the writer's layout mode, the same value that startDocument used.
        /// </summary>
        [LineNumberTable(228)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        public virtual LayoutMode GetResult()
        {
            return this.writer.GetBackgroundFill();
        }

        /// <summary>
        /// Returns the writer's grid setting.
        /// </summary>
        [LineNumberTable(236)]
        public virtual bool IsOpen()
        {
            return this.writer.ShowsGrid();
        }

        /// <summary>
        /// Starts a band. In debug mode it logs cumulative column and row positions. Example:
        /// widths [100,50,80] give [100,150,230]. It pushes (0,-y), so children given in page
        /// coordinates land relative to the band. Example: band y=500 and a child at y=520 give
        /// sheet row position 20. It then creates the band's cell range from the row heights,
        /// replacing the previous one.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 81, 98, 107, 107, 159, 45, 109, 103, 105, 100, 106, 106,
			7, 201, 127, 6, 159, 6, 103, 106, 100, 107, 106, 8, 201, 127, 7, 191, 6,
			116, 115 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void SetTabStops(int y, int[] rowHeights)
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("**************************************************************************");
                StringBuilder stringBuilder = new StringBuilder().append("startBand[number:");
                int value = ++this.bandNumber;

                BaseUtils.debug(stringBuilder.append(value)
                    .append("|y:").append(y).append("]").ToString());
                int[] array = table.GetColumns();
                if (array != null)
                {
                    int[] array2 = new int[array.Length];
                    int num = 0;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        num += array[j];
                        array2[j] = num;
                    }

                    BaseUtils.debug(new StringBuilder().append("ColumnPositions: ")
                        .append(global::java.util.Arrays.toString(array2)).ToString());
                    BaseUtils.debug(new StringBuilder().append("ColumnWidths: ")
                        .append(global::java.util.Arrays.toString(array)).ToString());
                }

                if (rowHeights != null)
                {
                    int[] array2 = new int[rowHeights.Length];
                    int num = 0;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        num += rowHeights[j];
                        array2[j] = num;
                    }

                    BaseUtils.debug(new StringBuilder().append("RowPositions: ")
                        .append(global::java.util.Arrays.toString(array2)).ToString());
                    BaseUtils.debug(new StringBuilder().append("RowHeights: ")
                        .append(global::java.util.Arrays.toString(rowHeights)).ToString());
                }
            }

            PushOffset(new Point2D.Float(0f, -y));
            this.sheet = this.table.CreateCellRange(rowHeights);
        }

        /// <summary>
        /// Ends a band: it removes the band's offset and lets the range lay out its rows. It must
        /// pair with the band start, or later offsets are wrong.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 72, 66, 104, 107, 139, 135, 110 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void EndTable()
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endBand");
                BaseUtils.debug("*************************************");
            }

            PopOffset();
            this.sheet.LayoutRows();
        }

        /// <summary>
        /// Starts a container. Its position is shifted into sheet coordinates and must not be
        /// negative. Example: band y=500 and container y=480 give top -20, which throws
        /// IllegalArgumentException. Cells are merged only when the height is positive. The
        /// background and bottom edge are stored for shadows and group breaks. The raw x and y are
        /// pushed, so children are placed relative to the container.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 68, 66, 103, 136, 107, 107, 223, 160, 68, 106, 107, 101,
            159, 17, 102, 191, 18, 137, 102, 148, 140, 144, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawBorder(int x, int y, int width, int height, int backgroundColor, bool flag)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartContainer;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("----------------------------------------------------------------------------");
                StringBuilder stringBuilder = new StringBuilder().append("startContainer[number:");
                int value = ++this.containerNumber;

                BaseUtils.debug(stringBuilder.append(value).append("|band:")
                       .append(this.bandNumber).append("|x:")
                       .append(x).append("|y:")
                       .append(y).append("|width:")
                       .append(width).append("|height:")
                       .append(height).append("|backgroundColor:")
                       .append(backgroundColor).append("]").ToString());
            }

            int left = x + GetOffsetX();
            int top = y + GetOffsetY();
            if (left < 0)
            {
                string text = new StringBuilder().append("Container position x '")
                    .append(left).append("' is outside parent!").ToString();
                throw new IllegalArgumentException(text);
            }

            if (top < 0)
            {
                string text2 = new StringBuilder().append("Container position y '")
                    .append(top).append("' is outside parent!").ToString();
                throw new IllegalArgumentException(text2);
            }

            this.containerBackColor = backgroundColor;
            if (height > 0)
            {
                this.sheet.MergeCells(left, top, width, height, backgroundColor);
            }

            this.containerBottom = top + height;
            PushOffset(new Point2D.Float(x, y));
            this.state = newState;
        }

        /// <summary>
        /// Ends a container by removing its offset. It does not restore containerBackColor or
        /// containerBottom.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 59, 66, 103, 136, 104, 107, 171, 135, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void BeginTable()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndContainer;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endContainer");
                BaseUtils.debug("--------------------------------------");
            }

            PopOffset();
            this.state = newState;
        }

        /// <summary>
        /// Starts a subreport. It draws its box at sheet coordinates with no rotation, then pushes
        /// its raw position so nested content is placed relative to it.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 55, 162, 103, 136, 104, 191, 60, 157, 144, 104})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string text)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartSubreport;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("startSubreport[x:")
                    .append(x).append("|y:")
                    .append(y).append("|width:")
                    .append(width).append("|height:")
                    .append(height).append("]").ToString());
            }

            this.ApplyBoxStyle(x + GetOffsetX(), y + GetOffsetY(), width, height, style, 0);
            this.PushOffset(new Point2D.Float(x, y));
            this.state = newState;
        }

        /// <summary>
        /// Ends a subreport by removing the offset pushed at its start.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 50, 130, 103, 136, 104, 171, 135, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void BeginRow()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndSubreport;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endSubreport");
            }

            PopOffset();
            this.state = newState;
        }

        /// <summary>
        /// Appends one layout element to the current text box or cell. GetOffset selects the
        /// element kind: 1 is a text run, 2 a line break, 3 a bullet, 4 a list marker, 5 and 6 are
        /// ignored, and anything else throws IllegalArgumentException. The first element after an
        /// area start creates the linked text cell and sets its alignment. All later elements are
        /// added to that same cell.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 19, 66, 105, 104, 159, 62, 130, 124, 109, 105, 136,
            104, 109, 109, 117, 105, 180, 126, 121, 116, 148, 110, 141, 127, 36, 200,
            105, 104, 159, 62, 130, 103, 136, 107, 139, 136, 105, 127, 17, 127, 3, 38,
            134, 168, 110, 159, 12, 169, 110, 112, 114, 181, 105, 127, 10, 168, 112,
            112, 144, 113, 134, 127, 10, 134, 137, 234, 69, 101, 136, 104, 134, 105,
            106, 101, 113, 102, 113, 102, 113, 102, 120, 103, 117, 102, 122, 102, 118,
            102, 153, 105, 223, 12, 124, 110, 108, 180, 111, 255, 8, 69, 163, 131, 159,
            12, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("Ignore drawChunk[x:")
                        .append(x).append("|y:")
                        .append(y).append("|chunk:")
                        .append(element).append("|align:")
                        .append(alignment).append("]").ToString());
                }

                return;
            }

            // In deferred mode and outside a table cell, line heights are counted and a stored box
            // is opened at each relevant break, placed below the lines already drawn. Example:
            // pendingY 100, pendingHeight 60 and a line with runs of heights 12 and 15 add 15, so
            // the next box opens at y 115 with height 45.
            if (this.deferTextBoxes && this.state != OdsDocumentRenderer.RenderState.StartCell)
            {
                if (element.GetOffset() == 1)
                {
                    if (element.isFirst())
                    {
                        this.lineHeight = 0;
                    }

                    TextRun textRun = (TextRun)element;
                    int ascent = textRun.GetMetrics().getAscent();
                    int descent = textRun.GetMetrics().getDescent();
                    this.lineHeight = System.Math.Max(this.lineHeight, ascent + descent);
                    if (element.IsLast())
                    {
                        this.pendingLineOffset += this.lineHeight;
                    }
                }

                if (element.GetOffset() == 2 && this.IsLineBreakRelevant((LineBreak)element))
                {
                    if (this.pendingLineOffset != 0 || this.state != OdsDocumentRenderer.RenderState.StartTextBox)
                    {
                        this.pendingHeight = this.pendingHeight - this.pendingLineOffset;
                        this.pendingY = this.pendingY + this.pendingLineOffset;
                        // A break that is not spaced drops the background from this box onward, by
                        // writing -1 into the shared stored style, so later boxes for the same
                        // text have no fill.
                        if (!((LineBreak)element).IsSpaced())
                        {
                            this.pendingStyle.setBackColor(-1);
                        }

                        StartTextBox(this.pendingX, this.pendingY, this.pendingWidth, this.pendingHeight, this.pendingFlag, this.pendingStyle,
                            this.pendingRotation, this.pendingOption, this.pendingUrl, this.pendingName);
                        this.pendingLineOffset = 0;
                    }
                }
            }

            // Checked again because opening the stored box above can itself be skipped when its
            // shrunk height reaches zero or below. Example: pendingHeight 15 minus an offset of 15
            // leaves 0.
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("Ignore drawChunk[x:")
                        .append(x).append("|y:")
                        .append(y).append("|chunk:")
                        .append(element).append("|align:")
                        .append(alignment).append("]").ToString());
                }

                return;
            }

            OdsDocumentRenderer.RenderState newState = RenderState.DrawValue;
            CheckTransition(newState);
            this.hasContent = true;
            if (this.textBoxPending)
            {
                this.currentCell = this.sheet.AddLinkElement(this.textBoxX, this.textBoxY, this.textBoxWidth, this.textBoxHeight, this.url);
                this.sheet.AddCellStyleRange(this.textBoxX, this.textBoxY, this.textBoxWidth, this.textBoxHeight, ToTextAlignment(alignment));
                this.textBoxPending = false;
            }

            TextCell textCell = (TextCell)this.currentCell;
            switch (element.GetOffset())
            {
                case 1:
                    TextRun textRun2 = (TextRun)element;
                    TextStyle defaultStyle = this.writer.CreateDefaultFontStyle();
                    TextStyle cachedDefaultStyle = this.writer.CacheFontStyle(defaultStyle);
                    // The list indent goes only before a run that starts a line. The bullet label,
                    // followed by a U+2003 space, is written once and then cleared.
                    if (textRun2.isFirst() && this.listIndent != null)
                    {
                        textCell.AddItem(this.listIndent.toString(), cachedDefaultStyle);
                    }

                    if ((object)this.bulletText != null)
                    {
                        textCell.AddItem(new StringBuilder().append(this.bulletText).append("\u2003").ToString(), cachedDefaultStyle);
                        this.bulletText = null;
                    }

                    // Each style is first registered with the writer's cache, and the cached
                    // instance is the one attached to the item.
                    TextPropertiesStyle textProperties = CreateTextStyle(textRun2.GetFont());
                    TextStyle runStyle = this.writer.CreateFontStyleFrom(textProperties);
                    TextStyle cachedRunStyle = this.writer.CacheFontStyle(runStyle);
                    textCell.AddItem(textRun2.getText(), cachedRunStyle);
                    break;
                case 2:
                    // In the single-cell and one-line modes, a break-before break adds nothing.
                    // Otherwise a hard break opens two groups and a soft break opens one.
                    if ((this.layoutMode == LayoutMode.SingleCellValue || this.layoutMode == LayoutMode.OneLineValue) && !IsLineBreakRelevant((LineBreak)element))
                    {
                        break;
                    }

                    LineBreak lineBreak = (LineBreak)element;
                    if (!lineBreak.IsSoftBreak())
                    {
                        textCell.CreateGroup();
                    }

                    textCell.CreateGroup();
                    break;
                case 3:
                    // Types 0, 2 and 1 give fixed symbols. Types 5 to 9 format the bullet's value
                    // as a number, lower- or upper-case letters, or upper- or lower-case roman
                    // numerals. Any other type leaves the previous label unchanged.
                    BulletChunk bulletChunk = (BulletChunk)element;
                    int bulletType = bulletChunk.GetOffset2();
                    if (bulletType == 0)
                    {
                        this.bulletText = "●";
                    }
                    else if (bulletType == 2)
                    {
                        this.bulletText = "○";
                    }
                    else if (bulletType == 1)
                    {
                        this.bulletText = "■";
                    }
                    else if (bulletType == 5)
                    {
                        this.bulletText = global::java.lang.String.valueOf(bulletChunk.getValue());
                    }
                    else if (bulletType == 9)
                    {
                        this.bulletText = cytanor.lib.util.StringFunctions.numberToAlphabetic(bulletChunk.getValue());
                    }
                    else if (bulletType == 8)
                    {
                        this.bulletText = cytanor.lib.util.StringFunctions.numberToAlphabetic(
                            bulletChunk.getValue())
                            .ToUpper();
                    }
                    else if (bulletType == 6)
                    {
                        this.bulletText = cytanor.lib.util.StringFunctions.numberToRomanNumerals(
                            bulletChunk.getValue());
                    }
                    else if (bulletType == 7)
                    {
                        this.bulletText = cytanor.lib.util.StringFunctions.numberToRomanNumerals(
                            bulletChunk.getValue())
                            .ToLower();
                    }

                    // Numbered labels end in a period. Example: type 5 with value 3 gives "3.".
                    if (bulletType >= 5)
                    {
                        this.bulletText = new StringBuilder().append(this.bulletText).append(".").ToString();
                    }

                    break;
                case 4:
                    // Each list start adds one indent character. Each list end removes the last
                    // one, and an end on an empty indent leaves it empty.
                    this.listIndent = ((this.listIndent != null) ? this.listIndent : new StringBuilder());
                    if (((ListChunk)element).IsBeginning())
                    {
                        if (this.listIndent != null)
                        {
                            this.listIndent.append("\u2003");
                        }
                    }
                    else if (this.listIndent.length() > 0)
                    {
                        this.listIndent.delete(this.listIndent.length() - 1, this.listIndent.length());
                    }

                    break;
                case 5:
                    break;
                case 6:
                    break;
                default:
                    string text = new StringBuilder().append("Unknown chunk type: ")
                        .append(element.GetOffset()).ToString();
                    throw new IllegalArgumentException(text);
            }

            this.state = newState;
        }

        /// <summary>
        /// Draws a standalone line with side code 3. The line style comes from the top side style,
        /// and a width of 0 becomes 1. A width of 0 means a vertical line of the given height;
        /// otherwise the line is horizontal with the given width. Only the position is shifted by
        /// the offsets.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 223, 66, 103, 136, 110, 105, 137, 100, 163, 107, 223,
            108, 107, 139, 100, 152, 149, 104})]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.DrawLine;
            CheckTransition(newState);
            CellBorders.BorderStyle lineStyle = CellBorders.ToBorderStyle(style.getTopStyle());
            int color = style.getForeColor();
            int lineWidth = style.getLineWidth();
            if (lineWidth == 0)
            {
                lineWidth = 1;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawLine[x:")
                    .append(x).append("|y:")
                    .append(y).append("|width:")
                    .append(width).append("|height:")
                    .append(height).append("|color:")
                    .append(color).append("|mode:")
                    .append(lineStyle).append("|lineWidth:")
                    .append(lineWidth).append("]").ToString());
            }

            int left = x + GetOffsetX();
            int top = y + GetOffsetY();
            if (width == 0)
            {
                this.sheet.AddRuleBand(left, top, height, lineStyle, color, lineWidth, 3);
            }
            else
            {
                this.sheet.AddRuleRange(left, top, width, lineStyle, color, lineWidth, 3);
            }

            this.state = newState;
        }

        /// <summary>
        /// Places an image. The image rectangle becomes relative to the border rectangle plus the
        /// style's left and top padding. Example: border (40,60), image (45,70) and padding 2,3
        /// give (7,13). The border rectangle is then moved to sheet coordinates. Both rectangles
        /// are changed in place, and the image data is returned unchanged.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 215, 98, 103, 136, 104, 223, 46, 126, 158, 117, 149, 105,
            106, 150, 136 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual byte[] RenderImage(Image image, byte[] imageData, string mimeType, Rectangle borderRect, Rectangle imgRect, BoxStyle style, string text, string name, string tooltip)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.DrawImage;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawImage borderRect[")
                    .append(borderRect).append("|imageRect[")
                    .append(imgRect).append("|text:")
                    .append(text).append("]").ToString());
            }

            imgRect.x += style.GetPaddingLeft() - borderRect.x;
            imgRect.y += style.GetPaddingTop() - borderRect.y;
            borderRect.x += GetOffsetX();
            borderRect.y += GetOffsetY();
            int backColor = style.getBackColor();
            CellBorders border = this.CreateBorders(style);
            this.sheet.AddImage(image, imageData, borderRect, imgRect, backColor, border, name);
            this.state = newState;
            return imageData;
        }

        /// <summary>
        /// Reserves a drawing area at sheet coordinates, with the style's background and borders,
        /// and returns the sheet's Graphics2D for it. fieldName is not used.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 194, 130, 103, 136, 106, 138, 104, 191, 60, 105, 139, 152,
            136 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string text, string fieldName)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.CreateGraphics;
            CheckTransition(newState);
            int left = x + GetOffsetX();
            int top = y + GetOffsetY();
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("createGraphics[x:")
                    .append(left).append("|y:")
                    .append(top).append("|width:")
                    .append(width).append("|height:")
                    .append(height).append("]").ToString());
            }

            int backColor = style.getBackColor();
            CellBorders border = this.CreateBorders(style);
            Graphics2D result = this.sheet.CreateGraphics(left, top, width, height, backColor, border, text);
            this.state = newState;
            return result;
        }

        /// <summary>
        /// Starts a table. It turns column widths and row heights into absolute boundaries,
        /// starting at the shifted position. Example: left 10 and widths [30,20] give [10,40,60].
        /// The outer box is drawn over the summed size with no rotation, and the raw position is
        /// pushed for nested content.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 187, 66, 103, 136, 106, 138, 104, 127, 40, 58, 198, 112,
            177, 106, 99, 111, 106, 11, 201, 106, 100, 111, 109, 12, 233, 69, 104, 127,
            21, 191, 21, 100, 106, 42, 169, 100, 107, 43, 169, 144, 144, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawGrid(int x, int y, int[] columnWidths, int[] rowHeights, BoxStyle style, string text, string fieldName)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartTable;
            CheckTransition(newState);
            int left = x + GetOffsetX();
            int top = y + GetOffsetY();
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("startTable[x:")
                    .append(x).append("|y:")
                    .append(y).append("|colWidths:")
                    .append(global::java.util.Arrays.toString(columnWidths)).append("|rowHeights:")
                    .append(global::java.util.Arrays.toString(rowHeights)).append("]").ToString());
            }

            this.columnPositions = new int[columnWidths.Length + 1];
            this.rowPositions = new int[rowHeights.Length + 1];
            this.columnPositions[0] = left;
            int columnPosition = left;
            for (int column = 1; column < this.columnPositions.Length; column++)
            {
                columnPosition += columnWidths[column - 1];
                this.columnPositions[column] = columnPosition;
            }

            this.rowPositions[0] = top;
            int rowPosition = top;
            for (int row = 1; row < this.rowPositions.Length; row++)
            {
                rowPosition += rowHeights[row - 1];
                this.rowPositions[row] = rowPosition;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("tableColumnPositions[")
                    .append(global::java.util.Arrays.toString(this.columnPositions)).append("]").ToString());
                BaseUtils.debug(new StringBuilder().append("tableRowPositions[")
                    .append(global::java.util.Arrays.toString(this.rowPositions)).append("]").ToString());
            }

            int totalWidth = 0;
            for (int column = 0; column < columnWidths.Length; column++)
            {
                totalWidth += columnWidths[column];
            }

            int totalHeight = 0;
            for (int row = 0; row < rowHeights.Length; row++)
            {
                totalHeight += rowHeights[row];
            }

            ApplyBoxStyle(left, top, totalWidth, totalHeight, style, 0);
            PushOffset(new Point2D.Float(x, y));
            this.state = newState;
        }

        /// <summary>
        /// Starts a row. Only the state changes; the row's geometry comes from the table
        /// boundaries.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 174, 98, 103, 136, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FlushBlock()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartRow;
            CheckTransition(newState);
            this.state = newState;
        }

        /// <summary>
        /// Starts a table cell. Its area is read from the stored table boundaries, which are
        /// already in sheet coordinates, so no offset is added. Example: boundaries [10,40,60] with
        /// column 1 and span 1 give x 40 and width 20. With a parent style, the blended background
        /// is written back into cellStyle. The area is marked pending, so the first value creates
        /// the cell.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 171, 130, 103, 136, 111, 111, 120, 185, 101, 117,
            169, 127, 4, 136, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment cellStyle, BoxStyle parentStyle, global::java.awt.Insets insets, int rotation, int option, string link, string name)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartCell;
            CheckTransition(newState);
            this.textBoxX = this.columnPositions[column];
            this.textBoxY = this.rowPositions[row];
            this.textBoxWidth = this.columnPositions[column + columnSpan] - this.textBoxX;
            this.textBoxHeight = this.rowPositions[row + rowSpan] - this.textBoxY;
            if (parentStyle != null)
            {
                int color = cytanor.report.renderer.od.OdFormatter.BlendArgbColors(cellStyle.getBackColor(), parentStyle.getBackColor());
                cellStyle.setBackColor(color);
            }

            ApplyAdornment(this.textBoxX, this.textBoxY, this.textBoxWidth, this.textBoxHeight, cellStyle, rotation);
            this.textBoxPending = true;
            this.state = newState;
        }

        /// <summary>
        /// Ends a table cell. It forgets the current cell and any unused pending area, so the next
        /// cell cannot append to this one.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 160, 130, 103, 136, 136, 104, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void BeginBlock()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndCell;
            CheckTransition(newState);
            this.state = newState;
            this.currentCell = null;
            this.textBoxPending = false;
        }

        /// <summary>
        /// Ends a row. Only the state changes.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 156, 66, 103, 136, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void ResetBlock()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndRow;
            CheckTransition(newState);
            this.state = newState;
        }

        /// <summary>
        /// Ends a table by removing the offset pushed at its start. The boundary arrays stay until
        /// the next table start replaces them.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 154, 162, 103, 136, 104, 171, 135, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void EndBlock()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndTable;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endTable");
            }

            PopOffset();
            this.state = newState;
        }

        /// <summary>
        /// Starts a group and raises the nesting depth. The level argument is only logged. When
        /// headers are shown, the first level opens a new sheet named after the label. Other
        /// levels, up to groupLevels, mark a row break at the last container's bottom. Deeper
        /// levels only change the depth.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 149, 66, 103, 136, 104, 107, 191, 27, 111, 114, 112,
            143, 178, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void AddBookmark(int level, string label, string name)
        {
            OdsDocumentRenderer.RenderState newState = RenderState.StartGroup;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("======================================================================");
                BaseUtils.debug(new StringBuilder().append("startGroup[currentGroupLevel:").append(level)
                    .append("|groupLabel:").append(label).append("]").ToString());
            }

            this.groupLevel++;
            if (this.showHeaders && this.groupLevel == 1)
            {
                this.table = this.writer.CreateSheetItem(label);
            }
            else if (this.groupLevel <= this.groupLevels)
            {
                this.sheet.MarkRowBreak(this.containerBottom);
            }

            this.state = newState;
        }

        /// <summary>
        /// Ends a group without checking or changing the state. Every level that created a row
        /// break at its start marks a column break at the last container's bottom. A sheet-level
        /// group marks none. The depth is then lowered.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 143, 66, 104, 107, 171, 148, 111, 146, 111})]
        public virtual void EndRow()
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endGroup");
                BaseUtils.debug("======================================================================");
            }

            if (!(this.showHeaders && this.groupLevel == 1) && this.groupLevel <= this.groupLevels)
            {
                this.sheet.MarkColumnBreak(this.containerBottom);
            }

            this.groupLevel--;
        }

        /// <summary>
        /// Ends the document and drops any offsets left by unbalanced start calls.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 139, 130, 103, 136, 104, 171, 108, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void endDocument()
        {
            OdsDocumentRenderer.RenderState newState = RenderState.EndDocument;
            CheckTransition(newState);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("endDocument");
            }

            this.offsets.clear();
            this.state = newState;
        }

        /// <summary>
        /// Writes a numeric cell into the current area. Outside an open text box or cell, the
        /// stored deferred box is opened first, so the value has an area. Format type 6, or type 2
        /// with a non-zero currency symbol type, gives a currency cell. Type 5 gives a percentage
        /// cell, and every other type gives a plain number cell. The style is cached through the
        /// writer before the cell is created, and the alignment is added last.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 90, 66, 105, 104, 159, 29, 162, 103, 123, 159, 36, 136,
            136, 170, 107, 113, 110, 110, 127, 6, 139, 111, 111, 112, 127, 6, 139, 99,
            111, 112, 127, 6, 171, 127, 3, 38, 166, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FormatNumber(Number number, string text, NumberFormatSettings format, cytanor.font.layout.FontLayout font, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("Ignore drawNumberValue[value:")
                        .append(number).append("|display:")
                        .append(text).append("]").ToString());
                }

                return;
            }

            OdsDocumentRenderer.RenderState newState = OdsDocumentRenderer.RenderState.DrawValue;
            if (state != OdsDocumentRenderer.RenderState.StartTextBox && this.state != OdsDocumentRenderer.RenderState.StartCell)
            {
                StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
            }

            CheckTransition(newState);
            this.textBoxPending = false;
            TextPropertiesStyle textStyle = CreateTextStyle(font);
            if (format.getNumberFormatType() == 6 || (format.getNumberFormatType() == 2
                && format.getCurrencySymbolType() != 0))
            {
                CurrencyStyle currencyStyle = this.writer.CreateRowItem(format);
                NumberStyle2 holder = this.writer.CacheSheetModel(currencyStyle);
                this.currentCell = this.sheet.AddFormattedNumber(number, text, format, holder, textStyle, this.textBoxX, this.textBoxY,
                    this.textBoxWidth, this.textBoxHeight);
            }
            else if (format.getNumberFormatType() == 5)
            {
                PercentageFormat percentageFormat = this.writer.CreateBorderItem(format);
                NumberStyle2 holder2 = this.writer.CacheSheetModel(percentageFormat);
                this.currentCell = this.sheet.AddNumberElement(number, text, holder2, textStyle,
                    textBoxX, textBoxY,
                    textBoxWidth, textBoxHeight);
            }
            else
            {
                NumberStyleElement numberStyle = this.writer.CreateCellItem(format);
                NumberStyle2 holder3 = this.writer.CacheSheetModel(numberStyle);
                this.currentCell = this.sheet.AddNumberCell(number, text, holder3, textStyle, textBoxX, textBoxY, textBoxWidth, textBoxHeight);
            }

            sheet.AddCellStyleRange(textBoxX, textBoxY, textBoxWidth, textBoxHeight, ToTextAlignment(alignment));
            state = newState;
        }

        /// <summary>
        /// Same flow as FormatNumber for a date, using a date style built from the format settings.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 78, 130, 105, 104, 159, 29, 162, 104, 191, 27, 123,
            159, 36, 103, 136, 104, 110, 110, 106, 127, 5, 139, 127, 3, 38, 134, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FormatDateWithStyle(java.util.Date date, string text, DateFormatSettings format, cytanor.font.layout.FontLayout font, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("Ignore drawDateValue[value:")
                        .append(date).append("|display:")
                        .append(text).append("]").ToString());
                }

                return;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawDateValue[value:")
                    .append(date).append("|display:")
                    .append(text).append("]").ToString());
            }

            if (state != OdsDocumentRenderer.RenderState.StartTextBox && state != OdsDocumentRenderer.RenderState.StartCell)
            {
                StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
            }

            OdsDocumentRenderer.RenderState newState = OdsDocumentRenderer.RenderState.DrawValue;
            CheckTransition(newState);

            textBoxPending = false;
            DateField2 dateField = writer.CreateImageItem(format);
            NumberStyle2 holder = writer.CacheSheetModel(dateField);
            TextPropertiesStyle textStyle = CreateTextStyle(font);
            currentCell = sheet.AddDateElement(date, text, holder, textStyle, textBoxX, textBoxY, textBoxWidth, textBoxHeight);
            sheet.AddCellStyleRange(textBoxX, textBoxY, textBoxWidth, textBoxHeight, ToTextAlignment(alignment));
            state = newState;
        }

        /// <summary>
        /// Same flow as FormatNumber for a time, using a time style.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 69, 98, 105, 104, 159, 29, 162, 104, 191, 27, 123,
            159, 36, 103, 136, 104, 110, 110, 106, 127, 5, 139, 127, 3, 38, 134, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FormatDate(java.util.Date date, string text, TimeFormatInfo time, cytanor.font.layout.FontLayout font, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("drawTimeValue[value:")
                        .append(date).append("|display:")
                        .append(text).append("]").ToString());
                }

                return;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawTimeValue[value:")
                        .append(date).append("|display:")
                        .append(text).append("]").ToString());
            }

            if (state != OdsDocumentRenderer.RenderState.StartTextBox && state != OdsDocumentRenderer.RenderState.StartCell)
            {
                StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
            }

            OdsDocumentRenderer.RenderState newState = OdsDocumentRenderer.RenderState.DrawValue;
            CheckTransition(newState);

            textBoxPending = false;
            TimeField timeField = writer.CreateShapeItem(time);
            NumberStyle2 holder = writer.CacheSheetModel(timeField);
            TextPropertiesStyle textStyle = CreateTextStyle(font);
            currentCell = sheet.AddDateCell(date, text, holder, textStyle, textBoxX, textBoxY, textBoxWidth, textBoxHeight);
            sheet.AddCellStyleRange(textBoxX, textBoxY, textBoxWidth, textBoxHeight, ToTextAlignment(alignment));
            state = newState;
        }

        /// <summary>
        /// Same flow as FormatNumber for a combined date and time. The style is built from the
        /// order-and-separator settings together with the date and time settings.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 60, 98, 105, 104, 159, 29, 162, 104, 191, 27, 123,
            159, 36, 103, 136, 104, 108, 103, 110, 106, 127, 5, 139, 127, 3, 38, 134, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FormatDateWithContext(java.util.Date date, string text, DateOrderSeparator dateTimeVar, DateFormatSettings dateVar, TimeFormatInfo timeVar, cytanor.font.layout.FontLayout font, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("drawDateTimeValue[value:")
                        .append(date).append("|display:")
                        .append(text).append("]").ToString());
                }

                return;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawDateTimeValue[value:")
                        .append(date).append("|display:")
                        .append(text).append("]").ToString());
            }

            if (state != OdsDocumentRenderer.RenderState.StartTextBox && state != OdsDocumentRenderer.RenderState.StartCell)
            {
                StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
            }

            OdsDocumentRenderer.RenderState newState = OdsDocumentRenderer.RenderState.DrawValue;
            CheckTransition(newState);

            textBoxPending = false;
            DateStyle dateStyle = writer.CreateLayoutItem(dateTimeVar, dateVar, timeVar);
            NumberStyle2 holder = writer.CacheSheetModel(dateStyle);
            TextPropertiesStyle textStyle = CreateTextStyle(font);
            currentCell = sheet.AddTimeCell(date, text, holder, textStyle, textBoxX, textBoxY, textBoxWidth, textBoxHeight);
            sheet.AddCellStyleRange(textBoxX, textBoxY, textBoxWidth, textBoxHeight, ToTextAlignment(alignment));
            state = newState;
        }

        /// <summary>
        /// Same flow as FormatNumber for a boolean, using a style built from the given key.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 51, 98, 105, 104, 159, 29, 162, 104, 191, 27, 123,
            159, 36, 103, 136, 104, 110, 110, 106, 127, 5, 139, 127, 3, 38, 134, 104 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void FormatBoolean(java.lang.Boolean value, string text, IntKey format, cytanor.font.layout.FontLayout font, int alignment)
        {
            if (ignoreTextBox)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(new StringBuilder().append("drawBooleanValue[value:")
                        .append(value).append("|display:")
                        .append(text).append("]").ToString());
                }

                return;
            }

            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("drawBooleanValue[value:")
                        .append(value).append("|display:")
                        .append(text).append("]").ToString());
            }

            if (state != OdsDocumentRenderer.RenderState.StartTextBox && state != OdsDocumentRenderer.RenderState.StartCell)
            {
                StartTextBox(pendingX, pendingY, pendingWidth, pendingHeight, pendingFlag, pendingStyle, pendingRotation, pendingOption, pendingUrl, pendingName);
            }

            OdsDocumentRenderer.RenderState newState = OdsDocumentRenderer.RenderState.DrawValue;
            CheckTransition(newState);

            textBoxPending = false;
            BooleanValueElement booleanElement = writer.CreateRenderItem(format);
            NumberStyle2 holder = writer.CacheSheetModel(booleanElement);
            TextPropertiesStyle textStyle = CreateTextStyle(font);
            currentCell = sheet.AddBooleanElement(value, text, holder, textStyle, textBoxX, textBoxY, textBoxWidth, textBoxHeight);
            sheet.AddCellStyleRange(textBoxX, textBoxY, textBoxWidth, textBoxHeight, ToTextAlignment(alignment));
            state = newState;
        }

        /// <summary>
        /// Does nothing for this format.
        /// </summary>
        [LineNumberTable(1615)]
        public virtual void ApplyColumnWidths(int[] widths, bool flag)
        {
        }

        [LineNumberTable(1622)]
        public virtual void BeginPage()
        {
        }

        /// <summary>
        /// Draws a box with no rotation and closes it at once, leaving only its styling and an
        /// empty span. In deferred mode the box is stored and then opened by the close call.
        /// </summary>
        [LineNumberTable(new byte[] { 157, 247, 130, 118, 105 })]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string link, string name, bool flag)
        {
            DrawFormattedText(x, y, width, height, false, style, 0, 0, link, name, false);
            BeginCell();
        }

        /// <summary>
        /// Always throws a ReportException saying the feature is not supported for this format.
        /// </summary>
        [LineNumberTable(1668)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, cytanor.report.certificate.CertificateInfo certificate)
        {
            string text = "Feature not supported for this format";
            int disableReasonId = 0;
            throw new ReportException(text, disableReasonId);
        }

        [LineNumberTable(1676)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void EndCell()
        {
            string text = "Feature not supported for this format";
            int disableReasonId = 0;
            throw new ReportException(text, disableReasonId);
        }

        [LineNumberTable(1684)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int type, string[] items, cytanor.font.layout.FontLayout font, string name)
        {
            string text = "Feature not supported for this format";
            int disableReasonId = 0;
            throw new ReportException(text, disableReasonId);
        }

        /// <summary>
        /// Does nothing for this format.
        /// </summary>
        [LineNumberTable(1692)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string text, string name, bool flag1, bool flag2)
        {
        }

        [LineNumberTable(1699)]
        public virtual void DrawError(Graphics2D graphics, java.lang.Exception exception)
        {
        }

        [LineNumberTable(1707)]
        public virtual void EndPage()
        {
        }

        /// <summary>
        /// Builds the allowed-successor table for six states: container start, subreport start,
        /// text box start, table start, row start and cell start. Inside a container, further
        /// content, groups and the container end may follow. A subreport allows only a container or
        /// its end. A text box allows only a value or its end. A table allows rows or its end. A
        /// row allows cells, images or its end. A cell allows values, images, graphics or its end.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 126, 130, 139, 103, 103, 109, 109, 109, 109, 109, 109,
            109, 109, 109, 109, 109, 142, 103, 103, 109, 109, 142, 104, 136, 110, 110,
            144, 104, 104, 110, 110, 144, 104, 104, 110, 110, 110, 144, 104, 104, 110,
            110, 110, 110, 112 })]
        static OdsDocumentRenderer()
        {
            allowedTransitions = new global::java.util.HashMap();
            OdsDocumentRenderer.RenderState containerState = RenderState.StartContainer;
            global::java.util.HashSet afterContainer = new global::java.util.HashSet();
            afterContainer.add(RenderState.StartContainer);
            afterContainer.add(RenderState.StartSubreport);
            afterContainer.add(RenderState.StartTextBox);
            afterContainer.add(RenderState.StartTable);
            afterContainer.add(RenderState.StartGroupTree);
            afterContainer.add(RenderState.StartGroup);
            afterContainer.add(RenderState.StartTextBox);
            afterContainer.add(RenderState.DrawLine);
            afterContainer.add(RenderState.DrawImage);
            afterContainer.add(RenderState.CreateGraphics);
            afterContainer.add(RenderState.EndContainer);
            allowedTransitions.put(containerState, afterContainer);
            OdsDocumentRenderer.RenderState subreportState = RenderState.StartSubreport;
            global::java.util.HashSet afterSubreport = new global::java.util.HashSet();
            afterSubreport.add(RenderState.StartContainer);
            afterSubreport.add(RenderState.EndSubreport);
            allowedTransitions.put(subreportState, afterSubreport);
            OdsDocumentRenderer.RenderState textBoxState = RenderState.StartTextBox;
            global::java.util.HashSet afterTextBox = new global::java.util.HashSet();
            afterTextBox.add(RenderState.DrawValue);
            afterTextBox.add(RenderState.EndTextBox);
            allowedTransitions.put(textBoxState, afterTextBox);
            OdsDocumentRenderer.RenderState tableState = RenderState.StartTable;
            global::java.util.HashSet afterTable = new global::java.util.HashSet();
            afterTable.add(RenderState.StartRow);
            afterTable.add(RenderState.EndTable);
            allowedTransitions.put(tableState, afterTable);
            OdsDocumentRenderer.RenderState rowState = RenderState.StartRow;
            global::java.util.HashSet afterRow = new global::java.util.HashSet();
            afterRow.add(RenderState.StartCell);
            afterRow.add(RenderState.DrawImage);
            afterRow.add(RenderState.EndRow);
            allowedTransitions.put(rowState, afterRow);
            OdsDocumentRenderer.RenderState cellState = RenderState.StartCell;
            global::java.util.HashSet afterCell = new global::java.util.HashSet();
            afterCell.add(RenderState.DrawValue);
            afterCell.add(RenderState.EndCell);
            afterCell.add(RenderState.CreateGraphics);
            afterCell.add(RenderState.DrawImage);
            allowedTransitions.put(cellState, afterCell);
        }

        /// <summary>
        /// Turns a layout mode's ordinal into a small code that startDocument switches on. Modes
        /// not listed keep 0.
        /// </summary>
        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [EnclosingMethod(null, null, null)]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal class RenderFormatMap : java.lang.Object
        {
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static int[] ordinalMap;

            [HideFromJava]
            public static void ClearStatics() {}
            
            [LineNumberTable(201)]
            static RenderFormatMap()
            {
                ordinalMap = new int[LayoutMode.values().Length];

                // If a mode constant is missing at run time, the NoSuchFieldError is swallowed and
                // that entry stays 0. Any other exception is rethrown.
                try
                {
                    ordinalMap[LayoutMode.SingleCellValue.ordinal()] = 1;
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<NoSuchFieldError>(exception, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }

                try
                {
                    ordinalMap[LayoutMode.LineBreakValue.ordinal()] = 2;
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<NoSuchFieldError>(exception, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }

                try
                {
                    ordinalMap[LayoutMode.MultiCellsValue.ordinal()] = 3;
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<NoSuchFieldError>(exception, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }

                try
                {
                    ordinalMap[LayoutMode.OneLineValue.ordinal()] = 4;
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<NoSuchFieldError>(exception, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The states of the call-order machine. There are 20 constants with ordinals 0 to 19, in
        /// the order given.
        /// </summary>
        [System.Serializable]
        [InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/od/ods/av$a;>;")]
        [Modifiers(Modifiers.Final | Modifiers.Synthetic | Modifiers.Enum)]
        internal sealed class RenderState : java.lang.Enum
        {
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState None;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartContainer;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndContainer;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartSubreport;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndSubreport;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartTextBox;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndTextBox;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartTable;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndTable;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartRow;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndRow;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartCell;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndCell;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartGroupTree;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState StartGroup;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState DrawLine;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState DrawImage;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState DrawValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState CreateGraphics;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static RenderState EndDocument;

            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static RenderState[] allValues;

            [HideFromJava]
			public static void ClearStates() {}
            
			[LineNumberTable(new byte[]{ 159, 127, 98, 63, 160, 237 })]
            static RenderState()
            {
                None = new RenderState("NONE", 0);
                StartContainer = new RenderState("START_CONTAINER", 1);
                EndContainer = new RenderState("END_CONTAINER", 2);
                StartSubreport = new RenderState("START_SUBREPORT", 3);
                EndSubreport = new RenderState("END_SUBREPORT", 4);
                StartTextBox = new RenderState("START_TEXT_BOX", 5);
                EndTextBox = new RenderState("END_TEXTBOX", 6);
                StartTable = new RenderState("START_TABLE", 7);
                EndTable = new RenderState("END_TABLE", 8);
                StartRow = new RenderState("START_ROW", 9);
                EndRow = new RenderState("END_ROW", 10);
                StartCell = new RenderState("START_CELL", 11);
                EndCell = new RenderState("END_CELL", 12);
                StartGroupTree = new RenderState("START_GROUP_TREE", 13);
                StartGroup = new RenderState("START_GROUP", 14);
                DrawLine = new RenderState("DRAW_LINE", 15);
                DrawImage = new RenderState("DRAW_IMAGE", 16);
                DrawValue = new RenderState("DRAW_VALUE", 17);
                CreateGraphics = new RenderState("CREATE_GRAPHICS", 18);
                EndDocument = new RenderState("END_DOCUMENT", 19);
                allValues = new RenderState[] {
                    None,
                    StartContainer,
                    EndContainer,
                    StartSubreport,
                    EndSubreport,
                    StartTextBox,
                    EndTextBox,
                    StartTable,
                    EndTable,
                    StartRow,
                    EndRow,
                    StartCell,
                    EndCell,
                    StartGroupTree,
                    StartGroup,
                    DrawLine,
                    DrawImage,
                    DrawValue,
                    CreateGraphics,
                    EndDocument
                };
            }

            [HideFromJava]
            [LineNumberTable(60)]
            [Signature("()V")]
            private RenderState(string name, int ordinal) : base(name, ordinal)
            {
            }

            /// <summary>
            /// Returns a copy, so callers cannot change the shared array.
            /// </summary>
            [HideFromJava]
            [LineNumberTable(60)]
            public static RenderState[] values()
            {
                return (RenderState[])allValues.Clone();
            }

            /// <summary>
            /// Looks up a constant by its upper-case name, such as "START_CELL".
            /// </summary>
            [HideFromJava]
            [LineNumberTable(60)]
            public static RenderState valueOf(string name)
            {
                return (RenderState)java.lang.Enum.valueOf(ClassLiteral<RenderState>.Value, name);
            }
        }
    }
}
