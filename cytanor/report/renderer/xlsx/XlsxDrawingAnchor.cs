/*
 * Builds one drawing-object anchor for a spreadsheet drawing part and writes it as DrawingML
 * through an XlsxWriter. An anchor is created either from layout bounds and a BoxStyle or from
 * only a writer. Setters then supply the shape kind, custom bounds, picture source, text body and
 * ids. WriteTo resolves the position against the worksheet row table and converts coordinates. It
 * then emits either an absolute anchor or a two-cell anchor, followed by picture, text box or
 * plain shape content. The static HasOverlap and the instance CheckCellOverlap look for
 * intersections with other shapes or with filled and merged cells, and CheckCellOverlap lowers the
 * fill alpha when it finds one.
 */
namespace cytanor.report.renderer.xlsx {
    /// <summary>
    /// Instances are mutable and are not reset between writes: every WriteTo call replaces writer
    /// and recomputes x, y and the emu strings, while isTextBox and isImage stay set once turned
    /// on.
    /// </summary>
    internal class XlsxDrawingAnchor : global::java.lang.Object {
        /// <summary>
        /// DrawingML preset geometry name written as prst; SetShapeKind keeps it in step with
        /// shapeType and uses the RectShape name for FrameShape.
        /// </summary>
        private string shapePreset;

        /// <summary>
        /// Output target; WriteTo replaces it with its argument, and WritePicture, WriteHyperlink
        /// and the property writers all emit through it, so they have to run during WriteTo.
        /// </summary>
        private XlsxWriter writer;

        /// <summary>
        /// True by default, which emits xdr:absoluteAnchor from x, y, width and height; false emits
        /// xdr:twoCellAnchor with indices computed by ComputeCellAnchor.
        /// </summary>
        private bool useAbsoluteAnchor;

        /// <summary>
        /// Optional copy of left, top, width and height at indices 0 to 3; when present it
        /// overrides the box bounds for cell lookup in ComputeCellAnchor, and in
        /// ResolveAnchorPosition for non-absolute anchors.
        /// </summary>
        private int[] customBounds;

        /// <summary>
        /// Column and band indices plus offsets for the from and to corners of a two-cell anchor,
        /// filled by ComputeCellAnchor; the from offsets are set only for images with custom bounds
        /// and otherwise stay 0.
        /// </summary>
        private int fromColumn;

        private int toColumn;

        private int fromColumnOffset;

        private int toColumnOffset;

        private int fromRow;

        private int toRow;

        private int fromRowOffset;

        private int toRowOffset;

        /// <summary>
        /// Box bounds as passed to the constructor, with boundsHeight changed only by AdjustOffset;
        /// GetBounds, the overlap checks and MatchesLayout read these rather than the output
        /// position.
        /// </summary>
        private int boundsX;

        private int boundsWidth;

        private int boundsY;

        private int boundsHeight;

        /// <summary>
        /// Position and size actually written; they start equal to the bounds,
        /// ResolveAnchorPosition may replace x and y with a cell's anchor values, and AdjustOffset
        /// copies boundsHeight into height.
        /// </summary>
        private int x;

        private int y;

        private int width;

        private int height;

        /// <summary>
        /// Decimal strings of the output coordinates after the inset and the 635 multiplier; each
        /// WriteTo sets them first, and both the shape transform and WriteGroupProperties reuse
        /// them.
        /// </summary>
        private string emuX;

        private string emuY;

        private string emuWidth;

        private string emuHeight;

        /// <summary>
        /// May be null, in which case the colors keep their -1 defaults and borderStyles[0] stays
        /// 0, so WriteTo never reaches style.getLineWidth.
        /// </summary>
        private cytanor.report.renderer.doc.BoxStyle style;

        /// <summary>
        /// Foreground color from the style, or -1 without one; a shadow is enabled only when this
        /// is not -1.
        /// </summary>
        private int lineColor;

        /// <summary>
        /// Background color reduced to its low 24 bits after alpha has been read from it.
        /// </summary>
        private int backColor;

        /// <summary>
        /// Fill alpha, 255 by default; 0 excludes this anchor from both overlap checks, and
        /// CheckCellOverlap sets it to 90 when it finds a cell conflict.
        /// </summary>
        private int alpha;

        private bool hasShadow;

        /// <summary>
        /// Has four slots, but only index 0 is ever assigned (from the style's top style) or read;
        /// the value 2 triggers the inset in WriteTo.
        /// </summary>
        private int[] borderStyles;

        /// <summary>
        /// Caption and tooltip drive the hlinkClick element; WritePicture clears both after
        /// writing, so a picture's hyperlink is emitted once.
        /// </summary>
        private string caption;

        private string tooltip;

        /// <summary>
        /// Relationship number for the caption hyperlink; -1 by default, and only values above 0
        /// are written as rIdN.
        /// </summary>
        private int relationId;

        /// <summary>
        /// SetShapeKind normalizes this to Line, Rect, RoundRect, Ellipse or Frame; text and image
        /// kinds become FrameShape with isTextBox or isImage set.
        /// </summary>
        private ShapeType shapeType;

        private bool isTextBox;

        private bool isImage;

        /// <summary>
        /// AdjustOffset changes the height only when this is true.
        /// </summary>
        private bool adjustable;

        private ExcelImage picture;

        /// <summary>
        /// Must be non-null before WriteTo whenever isTextBox is set, since WriteTo calls
        /// IsInTextBox and WriteTextBody on it; WritePicture uses its presence to choose between
        /// srcRect cropping and fillRect insets.
        /// </summary>
        private XlsxTextBodyWriter textBody;

        /// <summary>
        /// Drawing object id, written as the cNvPr id and as part of the shape name; -1 until
        /// SetShapeId is called.
        /// </summary>
        private int shapeId;

        /// <summary>
        /// Creates an anchor with default state and zero bounds; unless custom bounds or other
        /// setters supply geometry, every position stays 0 except toColumn and toRow, which start
        /// at 1.
        /// </summary>
        internal XlsxDrawingAnchor(XlsxWriter writer) {
            this.shapePreset = ShapeType.RectShape.name();
            this.useAbsoluteAnchor = true;
            this.toColumn = 1;
            this.toRow = 1;
            this.lineColor = -1;
            this.backColor = -1;
            this.alpha = 255;
            this.hasShadow = false;
            this.borderStyles = new int[4];
            this.relationId = -1;
            this.shapeType = ShapeType.FrameShape;
            this.isTextBox = false;
            this.isImage = false;
            this.adjustable = false;
            this.shapeId = -1;
            this.writer = writer;
        }

        /// <summary>
        /// Writes the inner content of a picture after WriteTo has opened xdr:pic. This covers
        /// non-visual properties with the hyperlink, an aspect-lock flag, and a blipFill that
        /// embeds relationship rIdN taken from picture.Number(). When the display area differs from
        /// the anchor area, it adds a srcRect for pictures inside a text box or fillRect insets for
        /// pictures without a text body. xdr:pic stays open for WriteTo to close, and picture must
        /// already be set.
        /// </summary>
        internal virtual void WritePicture() {
            writer.StartElement("xdr:nvPicPr");
            writer.StartElement("xdr:cNvPr");
            writer.WriteAttribute("descr", "Image");
            writer.WriteAttribute("name", new global::java.lang.StringBuilder().append("picture ").append(picture.Index()).toString());
            // The id is the picture index plus one, so index 0 gives id 1.
            writer.WriteAttribute("id", global::java.lang.String.valueOf(picture.Index() + 1));
            WriteHyperlink();
            // Cleared after use so later hyperlink writes find nothing; HasCaption returns false
            // from here on.
            caption = null;
            tooltip = null;
            writer.EndElement();
            writer.StartElement("xdr:cNvPicPr");
            writer.EmptyElement("a:picLocks");
            writer.WriteAttribute("noChangeAspect", "1");
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("xdr:blipFill");
            writer.EmptyElement("a:blip");
            writer.WriteAttribute("cstate", "print");
            writer.WriteAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            writer.WriteAttribute("r:embed", new global::java.lang.StringBuilder().append("rId").append(picture.Number()).toString());
            global::java.awt.Rectangle anchorArea;
            global::java.awt.Rectangle displayArea;
            int cropLeft;
            int cropRight;
            int cropBottom;
            // Cropping applies only when the areas differ and the picture sits in a text box; the
            // inner test further limits it to a display area that starts left of the anchor area
            // or is wider or taller than it.
            if (!picture.AnchorArea().equals(picture.DisplayArea()) && textBody != null && textBody.IsInTextBox()) {
                anchorArea = picture.AnchorArea();
                displayArea = picture.DisplayArea();
                if (displayArea.x < anchorArea.x || displayArea.width > anchorArea.width || displayArea.height > anchorArea.height) {
                    writer.EmptyElement("a:srcRect");
                    if (displayArea.x < anchorArea.x) {
                        // Offsets are multiplied by 100000 and divided by the anchor size, giving
                        // thousandths of a percent; for example, display.x -10, anchor.x 0 and
                        // anchor width 200 give -10*100000/200 = -5000, written as l. The -1
                        // branch yields the same value that dividing by -1 would.
                        int scaledLeft = (displayArea.x - anchorArea.x) * 100 * 1000;
                        int leftBase = anchorArea.width;
                        int leftRatio;
                        if (leftBase == -1) {
                            leftRatio = -scaledLeft;
                        }
                        else leftRatio = scaledLeft / leftBase;
                        cropLeft = leftRatio;
                        writer.WriteAttribute("l", global::java.lang.String.valueOf(cropLeft));
                    }
                    if (displayArea.width > anchorArea.width) {
                        // The right value is the space left at the anchor's right edge after the
                        // display width and its left shift, so a wider display gives a negative
                        // value; for example, anchor width 200, display width 250 and equal x give
                        // (200-250-0)*100000/200 = -25000.
                        int scaledRight = (anchorArea.width - displayArea.width - (displayArea.x - anchorArea.x)) * 100 * 1000;
                        int rightBase = anchorArea.width;
                        int rightRatio;
                        if (rightBase == -1) {
                            rightRatio = -scaledRight;
                        }
                        else rightRatio = scaledRight / rightBase;
                        cropRight = rightRatio;
                        writer.WriteAttribute("r", global::java.lang.String.valueOf(cropRight));
                    }
                    if (displayArea.height > anchorArea.height) {
                        // The bottom value uses the vertical counterparts of the right value; no
                        // top value is written in this branch.
                        int scaledBottom = (anchorArea.height - displayArea.height - (displayArea.y - anchorArea.y)) * 100 * 1000;
                        int bottomBase = anchorArea.height;
                        int bottomRatio;
                        if (bottomBase == -1) {
                            bottomRatio = -scaledBottom;
                        }
                        else bottomRatio = scaledBottom / bottomBase;
                        cropBottom = bottomRatio;
                        writer.WriteAttribute("b", global::java.lang.String.valueOf(cropBottom));
                    }
                }
            }
            // The attributes written below attach to the empty fillRect element just opened.
            writer.StartElement("a:stretch");
            writer.EmptyElement("a:fillRect");
            global::java.awt.Rectangle anchor = picture.AnchorArea();
            global::java.awt.Rectangle display = picture.DisplayArea();
            // Insets apply only when there is no text body. Each side is computed like the crop
            // above but written only when positive; for an anchor of (0,0,200,100) and a display
            // of (20,10,160,80), all four come to 10000.
            if (!anchor.equals(display) && textBody == null) {
                int scaledFillLeft = (display.x - anchor.x) * 100 * 1000;
                int fillLeftBase = anchor.width;
                int fillLeftRatio;
                if (fillLeftBase == -1) {
                    fillLeftRatio = -scaledFillLeft;
                }
                else fillLeftRatio = scaledFillLeft / fillLeftBase;
                int fillLeft = fillLeftRatio;
                int scaledFillRight = (anchor.width - display.width - (display.x - anchor.x)) * 100 * 1000;
                int fillRightBase = anchor.width;
                int fillRightRatio;
                if (fillRightBase == -1) {
                    fillRightRatio = -scaledFillRight;
                }
                else fillRightRatio = scaledFillRight / fillRightBase;
                int fillRight = fillRightRatio;
                int scaledFillTop = (display.y - anchor.y) * 100 * 1000;
                int fillTopBase = anchor.height;
                int fillTopRatio;
                if (fillTopBase == -1) {
                    fillTopRatio = -scaledFillTop;
                }
                else fillTopRatio = scaledFillTop / fillTopBase;
                int fillTop = fillTopRatio;
                int scaledFillBottom = (anchor.height - display.height - (display.y - anchor.y)) * 100 * 1000;
                int fillBottomBase = anchor.height;
                int fillBottomRatio;
                if (fillBottomBase == -1) {
                    fillBottomRatio = -scaledFillBottom;
                }
                else fillBottomRatio = scaledFillBottom / fillBottomBase;
                int fillBottom = fillBottomRatio;
                if (fillLeft > 0) {
                    writer.WriteAttribute("l", global::java.lang.String.valueOf(fillLeft));
                }
                if (fillRight > 0) {
                    writer.WriteAttribute("r", global::java.lang.String.valueOf(fillRight));
                }
                if (fillTop > 0) {
                    writer.WriteAttribute("t", global::java.lang.String.valueOf(fillTop));
                }
                if (fillBottom > 0) {
                    writer.WriteAttribute("b", global::java.lang.String.valueOf(fillBottom));
                }
            }
            // Closes a:stretch and then xdr:blipFill.
            writer.EndElement();
            writer.EndElement();
        }

        /// <summary>
        /// Maps the requested kind through ShapeTypeSwitchMap. A line drops any shadow, rectangle,
        /// rounded rectangle and ellipse are kept, text and image set isTextBox or isImage and fall
        /// back to FrameShape, and any other kind becomes FrameShape. Flags set here are never
        /// cleared by a later call, and the preset is taken from the resulting type name, with
        /// FrameShape written as the RectShape preset.
        /// </summary>
        public virtual void SetShapeKind(ShapeType kind) {
            switch (ShapeTypeSwitchMap.ordinalToCase[kind.ordinal()]) {
            case 1: {
                this.hasShadow = false;
                this.shapeType = kind;
                break;
            }
            case 2:
            case 3:
            case 4: {
                this.shapeType = kind;
                break;
            }
            case 5: {
                this.isTextBox = true;
                this.shapeType = ShapeType.FrameShape;
                break;
            }
            case 6: {
                this.isImage = true;
                this.shapeType = ShapeType.FrameShape;
                break;
            }
            default: {
                this.shapeType = ShapeType.FrameShape;
                break;
            }
            }
            this.shapePreset = this.shapeType.name();
            if (this.shapeType == ShapeType.FrameShape) {
                this.shapePreset = ShapeType.RectShape.name();
            }
        }

        public virtual void SetTargetGroup(XlsxTextBodyWriter group) {
            this.textBody = group;
        }

        /// <summary>
        /// WriteTo writes a picture only when isImage is set and this image is non-null.
        /// </summary>
        public virtual void SetPictureSource(ExcelImage image) {
            this.picture = image;
        }

        /// <summary>
        /// Creates an anchor for a box at left/top with the given size; the bounds fields and the
        /// output position both start from these values.
        /// </summary>
        internal XlsxDrawingAnchor(int left, int top, int boxWidth, int boxHeight, cytanor.report.renderer.doc.BoxStyle style, string caption, string tooltip) {
            this.shapePreset = ShapeType.RectShape.name();
            this.useAbsoluteAnchor = true;
            this.toColumn = 1;
            this.toRow = 1;
            this.lineColor = -1;
            this.backColor = -1;
            this.alpha = 255;
            this.hasShadow = false;
            this.borderStyles = new int[4];
            this.relationId = -1;
            this.shapeType = ShapeType.FrameShape;
            this.isTextBox = false;
            this.isImage = false;
            this.adjustable = false;
            this.shapeId = -1;
            this.style = style;
            this.caption = caption;
            this.tooltip = tooltip;
            this.boundsX = left;
            this.boundsY = top;
            this.boundsWidth = boxWidth;
            this.boundsHeight = boxHeight;
            this.x = left;
            this.y = top;
            this.width = boxWidth;
            this.height = boxHeight;
            // With a style, colors come from its fore and back colors. The alpha is read from the
            // back color before the mask keeps only its low 24 bits, and a shadow is kept only
            // when the style asks for one and a line color exists.
            if (style != null) {
                this.lineColor = style.getForeColor();
                this.backColor = style.getBackColor();
                this.alpha = cytanor.lib.util.ColorUtils.getAlpha(this.backColor);
                this.backColor &= 16777215;
                this.hasShadow = style.HasShadow() && this.lineColor != -1;
                // Only the top border style is recorded, and it later drives both the line and the
                // inset.
                this.borderStyles[0] = style.getTopStyle();
            }
            this.isTextBox = false;
            this.isImage = false;
            this.adjustable = false;
        }

        public virtual cytanor.report.renderer.doc.BoxStyle GetStyle() {
            return this.style;
        }

        public virtual void SetUseAbsoluteAnchor(bool b) {
            int flag = b ? 1 : 0;
            this.useAbsoluteAnchor = flag != 0;
        }

        public virtual void SetAdjustable(bool b) {
            int flag = b ? 1 : 0;
            this.adjustable = flag != 0;
        }

        public virtual void SetShapeId(int i) {
            this.shapeId = i;
        }

        /// <summary>
        /// Adds i to customBounds[3] and to boundsHeight, then copies boundsHeight into height, and
        /// does nothing unless the anchor is adjustable and has custom bounds; for example,
        /// boundsHeight 40 and i 5 make both heights 45.
        /// </summary>
        internal virtual void AdjustOffset(int i) {
            if (!this.adjustable || this.customBounds == null) {
                return;
            }
            this.customBounds[3] = this.customBounds[3] + i;
            this.boundsHeight = this.boundsHeight + i;
            this.height = this.boundsHeight;
        }

        /// <summary>
        /// Reports whether the last anchor in the list intersects any earlier anchor that is not
        /// fully transparent and is a rectangle, ellipse or rounded rectangle, scanning from the
        /// second-last entry back to the first. Lists with fewer than two entries give false, and
        /// the last anchor's own type and alpha are not checked. Every element must be an
        /// XlsxDrawingAnchor or the cast throws.
        /// </summary>
        internal static bool HasOverlap(global::java.util.ArrayList anchors) {
            int count = anchors.size();
            if (count >= 2) {
                XlsxDrawingAnchor last = (XlsxDrawingAnchor)anchors.@get(count - 1);
                global::java.awt.Rectangle lastBounds = last.GetBounds();
                int index = count - 2;
                while (index >= 0) {
                    XlsxDrawingAnchor anchor = (XlsxDrawingAnchor)anchors.@get(index);
                    if (anchor.alpha != 0)
                        if (anchor.shapeType == ShapeType.RectShape || anchor.shapeType == ShapeType.EllipseShape || anchor.shapeType == ShapeType.RoundRectShape) {
                            global::java.awt.Rectangle bounds = anchor.GetBounds();
                            if (lastBounds.intersects(bounds)) {
                                return true;
                            }
                        }
                    index += -1;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the first four entries into a fresh array as left, top, width and height, so
        /// later changes to iarr do not reach the anchor; null keeps any custom bounds set earlier,
        /// and an array shorter than four throws.
        /// </summary>
        public virtual void SetCustomBounds(int[] iarr) {
            if (iarr == null) {
                return;
            }
            this.customBounds = new int[4];
            this.customBounds[0] = iarr[0];
            this.customBounds[1] = iarr[1];
            this.customBounds[2] = iarr[2];
            this.customBounds[3] = iarr[3];
        }

        public virtual string GetCaption() {
            return this.caption;
        }

        public virtual int GetRelationId() {
            return this.relationId;
        }

        /// <summary>
        /// True only for a non-null caption that still has characters after trimming.
        /// </summary>
        internal virtual bool HasCaption() {
            return this.caption != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.caption)) != 0;
        }

        public virtual void SetRelationId(int i) {
            this.relationId = i;
        }

        /// <summary>
        /// Builds a new rectangle from the bounds fields on each call rather than from the output
        /// position, so ResolveAnchorPosition does not affect it while AdjustOffset does.
        /// </summary>
        public virtual global::java.awt.Rectangle GetBounds() {
            return new global::java.awt.Rectangle(this.boundsX, this.boundsY, this.boundsWidth, this.boundsHeight);
        }

        /// <summary>
        /// Adds an empty a:hlinkClick child to the open cNvPr element when there is a caption or a
        /// non-blank tooltip. The tooltip attribute is the trimmed tooltip, or the trimmed caption
        /// when the tooltip is blank. r:id is rIdN only when a caption exists and relationId is
        /// above 0; otherwise an empty r:id is written.
        /// </summary>
        private void WriteHyperlink() {
            if (this.HasCaption() || (object)this.tooltip != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.tooltip)) != 0) {
                writer.EmptyElement("a:hlinkClick");
                writer.WriteAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                if ((object)this.tooltip != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.tooltip)) != 0) {
                    writer.WriteAttribute("tooltip", global::java.lang.String.instancehelper_trim(this.tooltip));
                }
                else {
                    if (this.HasCaption()) {
                        writer.WriteAttribute("tooltip", global::java.lang.String.instancehelper_trim(this.caption));
                    }
                }

                if (this.HasCaption() && this.relationId > 0) {
                    writer.WriteAttribute("r:id", new global::java.lang.StringBuilder().append("rId").append(this.relationId).toString());
                }
                else {
                    writer.WriteAttribute("r:id", "");
                }
            }
        }

        /// <summary>
        /// Writes the non-visual part of a plain shape and must run right after xdr:sp is started,
        /// because textlink and macro are attributes of that element and have to precede any child.
        /// The name joins the preset and the id, for example "RectShape 7".
        /// </summary>
        private void WriteShapeProperties() {
            writer.WriteAttribute("textlink", "");
            writer.WriteAttribute("macro", "");
            writer.StartElement("xdr:nvSpPr");
            writer.StartElement("xdr:cNvPr");
            writer.WriteAttribute("name", new global::java.lang.StringBuilder().append(shapePreset).append(" ").append(shapeId).toString());
            writer.WriteAttribute("id", global::java.lang.String.valueOf(shapeId));
            WriteHyperlink();
            writer.EndElement();
            writer.EmptyElement("xdr:cNvSpPr");
            writer.EndElement();
        }

        /// <summary>
        /// Writes the non-visual and transform properties of a group. Its id comes from the
        /// layout's NextElementId, so each call uses up a new id. Offset equals child offset and
        /// extent equals child extent, so children keep their coordinates unscaled. It relies on
        /// the emu strings that WriteTo sets before calling it.
        /// </summary>
        private void WriteGroupProperties() {
            writer.StartElement("xdr:nvGrpSpPr");
            writer.EmptyElement("xdr:cNvPr");
            int groupId = ((XlsxLayoutRenderer)writer.GetContext().getLayout()).NextElementId();
            writer.WriteAttribute("name", new global::java.lang.StringBuilder().append("group ").append(groupId).toString());
            writer.WriteAttribute("id", global::java.lang.String.valueOf(groupId));
            writer.EmptyElement("xdr:cNvGrpSpPr");
            writer.EndElement();
            writer.StartElement("xdr:grpSpPr");
            writer.StartElement("a:xfrm");
            writer.EmptyElement("a:off");
            writer.WriteAttribute("x", this.emuX);
            writer.WriteAttribute("y", this.emuY);
            writer.EmptyElement("a:ext");
            writer.WriteAttribute("cx", this.emuWidth);
            writer.WriteAttribute("cy", this.emuHeight);
            writer.EmptyElement("a:chOff");
            writer.WriteAttribute("x", this.emuX);
            writer.WriteAttribute("y", this.emuY);
            writer.EmptyElement("a:chExt");
            writer.WriteAttribute("cx", this.emuWidth);
            writer.WriteAttribute("cy", this.emuHeight);
            writer.EndElement();
            writer.EndElement();
        }

        /// <summary>
        /// Same structure as WriteShapeProperties, but names the shape "text box N" and marks
        /// cNvSpPr with txBox="1".
        /// </summary>
        private void WriteTextBoxProperties() {
            writer.WriteAttribute("textlink", "");
            writer.WriteAttribute("macro", "");
            writer.StartElement("xdr:nvSpPr");
            writer.StartElement("xdr:cNvPr");
            writer.WriteAttribute("name", new global::java.lang.StringBuilder().append("text box ").append(shapeId).toString());
            writer.WriteAttribute("id", global::java.lang.String.valueOf(shapeId));
            WriteHyperlink();
            writer.EndElement();
            writer.EmptyElement("xdr:cNvSpPr");
            writer.WriteAttribute("txBox", "1");
            writer.EndElement();
        }

        /// <summary>
        /// Finds the row table at row - 1 and the cell under the box's top-left corner, using the
        /// custom corner only for relative anchors with custom bounds. It then replaces x and y
        /// with that cell's GetAnchorRow and GetAnchorSpan values. Without a table or a cell there,
        /// x and y keep their previous values.
        /// </summary>
        private void ResolveAnchorPosition(int row) {
            XlsxTable table = writer.GetRow(row - 1);
            if (table == null) {
                return;
            }
            int band;
            int column;
            if (this.useAbsoluteAnchor || this.customBounds == null) {
                band = table.FindBandIndex(this.boundsY);
                column = table.ColumnIndexOfOffset(this.boundsX);
            }
            else {
                band = table.FindBandIndex(this.customBounds[1]);
                column = table.ColumnIndexOfOffset(this.customBounds[0]);
            }
            LayoutBox cell = table.GetCell(band, column);
            if (cell == null) {
                return;
            }
            this.x = cell.GetAnchorRow();
            this.y = cell.GetAnchorSpan();
        }

        /// <summary>
        /// Fills the from and to cell indices and offsets for a two-cell anchor from the row table
        /// at row - 1; it returns early for absolute anchors or when no table exists.
        /// </summary>
        private void ComputeCellAnchor(int row) {
            if (this.useAbsoluteAnchor) {
                return;
            }
            XlsxTable table = writer.GetRow(row - 1);
            if (table == null) {
                return;
            }
            // Band indices come from the top and bottom edges and are clamped to the last band
            // index; a bottom band above the top band is raised to match it.
            int firstBand = table.FindBandIndex(this.boundsY);
            int lastBand = table.FindBandIndex(this.boundsY + this.boundsHeight);
            if (firstBand >= table.GetBands().size()) {
                firstBand = table.GetBands().size() - 1;
            }
            if (lastBand >= table.GetBands().size()) {
                lastBand = table.GetBands().size() - 1;
            }
            if (lastBand < firstBand) {
                lastBand = firstBand;
            }
            // Columns use the output x and width, which ResolveAnchorPosition may already have
            // replaced.
            int firstColumn = table.ColumnIndexOfOffset(this.x);
            int lastColumn = table.ColumnIndexOfOffset(this.x + this.width);
            // Custom bounds replace both the band and the column indices; here the bands are
            // clamped but not reordered.
            if (this.customBounds != null) {
                int left = this.customBounds[0];
                int top = this.customBounds[1];
                int right = this.customBounds[0] + this.customBounds[2];
                int bottom = this.customBounds[1] + this.customBounds[3];
                firstBand = table.FindBandIndex(top);
                lastBand = table.FindBandIndex(bottom);
                if (firstBand >= table.GetBands().size()) {
                    firstBand = table.GetBands().size() - 1;
                }
                if (lastBand >= table.GetBands().size()) {
                    lastBand = table.GetBands().size() - 1;
                }
                firstColumn = table.ColumnIndexOfOffset(left);
                lastColumn = table.ColumnIndexOfOffset(right);
                // For images, the four offsets are the absolute distances from the corner cells'
                // anchor values to the custom edges, times 635; for example, a from cell at 100
                // and a left edge of 112 give 12*635 = 7620.
                if (this.isImage) {
                    LayoutBox fromCell = table.GetCell(firstBand, firstColumn);
                    LayoutBox toCell = table.GetCell(lastBand, lastColumn);
                    if (fromCell != null && toCell != null) {
                        int fromColumnEmu = global::java.lang.Math.abs(fromCell.GetAnchorRow() - left) * 635;
                        int fromRowEmu = global::java.lang.Math.abs(fromCell.GetAnchorSpan() - top) * 635;
                        int toColumnEmu = global::java.lang.Math.abs(toCell.GetAnchorRow() - right) * 635;
                        int toRowEmu = global::java.lang.Math.abs(toCell.GetAnchorSpan() - bottom) * 635;
                        this.fromColumnOffset = fromColumnEmu;
                        this.toColumnOffset = toColumnEmu;
                        this.fromRowOffset = fromRowEmu;
                        this.toRowOffset = toRowEmu;
                    }
                }
            }
            this.fromColumn = firstColumn;
            this.toColumn = lastColumn;
            this.fromRow = firstBand;
            this.toRow = lastBand;
            // Because SetShapeKind only ever yields one of these five types, this block recomputes
            // the to offsets for every anchor, images included.
            if (this.shapeType == ShapeType.RectShape || this.shapeType == ShapeType.LineShape || this.shapeType == ShapeType.RoundRectShape || this.shapeType == ShapeType.FrameShape || this.shapeType == ShapeType.EllipseShape) {
                LayoutBox startCell = table.GetCell(firstBand, firstColumn);
                LayoutBox endCell = table.GetCell(lastBand, lastColumn);
                int columnOffset = 0;
                int rowOffset = 0;
                // Non-line shapes, and lines of zero height, that stay within one column get the
                // end cell's GetAnchorColumn minus the start cell's GetAnchorRow; for example, 80
                // - 20 gives 60*635 = 38100.
                if (this.shapeType != ShapeType.LineShape || this.shapeType == ShapeType.LineShape && this.height == 0) {
                    if (firstColumn == lastColumn && startCell != null && endCell != null) {
                        columnOffset = (endCell.GetAnchorColumn() - startCell.GetAnchorRow()) * 635;
                    }
                }
                // A zero-height line spanning several columns that runs past the end cell's
                // GetAnchorRow uses the overhang instead; for example, boundsX 10 plus width 100
                // against 90 gives 20*635 = 12700.
                if (this.shapeType == ShapeType.LineShape && this.height == 0 && firstColumn != lastColumn && endCell != null && this.boundsX + this.boundsWidth > endCell.GetAnchorRow()) {
                    columnOffset = (this.boundsX + this.boundsWidth - endCell.GetAnchorRow()) * 635;
                }
                // Within one band, the row offset is the end cell's GetSpan minus the start cell's
                // GetAnchorSpan.
                if (firstBand == lastBand && startCell != null && endCell != null) {
                    rowOffset = (endCell.GetSpan() - startCell.GetAnchorSpan()) * 635;
                }
                if (this.shapeType == ShapeType.LineShape || this.shapeType == ShapeType.RectShape || this.shapeType == ShapeType.RoundRectShape || this.shapeType == ShapeType.EllipseShape) {
                    // Read as height == 0, or width == 0 outside the last band; either case clears
                    // the row offset.
                    if (this.height == 0 || this.width == 0 && lastBand < table.GetBands().size() - 1) {
                        rowOffset = 0;
                    }
                    // A zero-width shape spanning several bands uses its overhang past the end
                    // cell's GetAnchorSpan instead.
                    if (this.width == 0 && firstBand != lastBand && endCell != null && this.boundsY + this.boundsHeight > endCell.GetAnchorSpan()) {
                        rowOffset = (this.boundsY + this.boundsHeight - endCell.GetAnchorSpan()) * 635;
                    }
                }
                // With custom bounds and an end cell, both offsets are overridden by the distance
                // from the end cell's anchor values to the custom right and bottom edges.
                if (endCell != null && this.customBounds != null) {
                    columnOffset = global::java.lang.Math.abs(endCell.GetAnchorRow() - (this.customBounds[0] + this.customBounds[2])) * 635;
                    rowOffset = global::java.lang.Math.abs(endCell.GetAnchorSpan() - (this.customBounds[1] + this.customBounds[3])) * 635;
                }
                this.toColumnOffset = columnOffset;
                this.toRowOffset = rowOffset;
            }
        }

        /// <summary>
        /// Writes the whole anchor to target for the given worksheet row. It resolves the position,
        /// computes the output coordinates, opens the anchor element, then writes the picture, text
        /// box or shape content with its spPr, and finally clientData. writer is replaced first so
        /// the helper methods emit to target.
        /// </summary>
        protected internal virtual void WriteTo(XlsxWriter target, int row) {
            writer = target;
            ResolveAnchorPosition(row);
            int inset = 0;
            // A top border style of 2 on plain shapes insets the geometry by half the line width
            // for lines and by twice the line width otherwise; for example, line width 3 on a
            // rectangle gives inset 6.
            if (this.borderStyles[0] == 2 && !this.isImage && !this.isTextBox) {
                int lineWidth = style.getLineWidth();
                if (this.shapeType == ShapeType.LineShape) {
                    inset = lineWidth / 2;
                }
                else {
                    inset = lineWidth * 2;
                }
            }
            // The inset moves the origin and shrinks the size by the same amount; with x 100,
            // width 50 and inset 6, this writes x = 106*635 = 67310 and cx = 44*635 = 27940.
            this.emuX = global::java.lang.String.valueOf((long)((this.x + inset) * 635));
            this.emuY = global::java.lang.String.valueOf((long)((this.y + inset) * 635));
            this.emuWidth = global::java.lang.String.valueOf((long)((this.width - inset) * 635));
            // A zero width is written as 0 even when an inset would otherwise make it negative;
            // the height below is handled the same way.
            if (this.width == 0) {
                this.emuWidth = "0";
            }
            this.emuHeight = global::java.lang.String.valueOf((long)((this.height - inset) * 635));
            if (this.height == 0) {
                this.emuHeight = "0";
            }
            if (this.useAbsoluteAnchor) {
                target.StartElement("xdr:absoluteAnchor");
                target.EmptyElement("xdr:pos");
                target.WriteAttribute("x", this.emuX);
                target.WriteAttribute("y", this.emuY);
                target.EmptyElement("xdr:ext");
                target.WriteAttribute("cx", this.emuWidth);
                target.WriteAttribute("cy", this.emuHeight);
            }
            else {
                // Cell indices are computed only in this branch, after ResolveAnchorPosition, so
                // the adjusted x is used.
                ComputeCellAnchor(row);
                target.StartElement("xdr:twoCellAnchor");
                target.StartElement("xdr:from");
                target.StartElement("xdr:col");
                target.WriteInteger(this.fromColumn);
                target.EndElement();
                target.StartElement("xdr:colOff");
                target.WriteInteger(this.fromColumnOffset);
                target.EndElement();
                target.StartElement("xdr:row");
                target.WriteInteger(this.fromRow);
                target.EndElement();
                target.StartElement("xdr:rowOff");
                target.WriteInteger(this.fromRowOffset);
                target.EndElement();
                target.EndElement();
                target.StartElement("xdr:to");
                target.StartElement("xdr:col");
                target.WriteInteger(this.toColumn);
                target.EndElement();
                target.StartElement("xdr:colOff");
                target.WriteInteger(this.toColumnOffset);
                target.EndElement();
                target.StartElement("xdr:row");
                target.WriteInteger(this.toRow);
                target.EndElement();
                target.StartElement("xdr:rowOff");
                target.WriteInteger(this.toRowOffset);
                target.EndElement();
                target.EndElement();
            }
            // Image anchors open xdr:pic and write its inner parts; text boxes open xdr:sp, inside
            // a group when the text body is in a text box; everything else opens a plain xdr:sp.
            if (this.isImage && this.picture != null) {
                target.StartElement("xdr:pic");
                WritePicture();
            }
            if (this.isTextBox) {
                if (this.textBody.IsInTextBox()) {
                    target.StartElement("xdr:grpSp");
                    WriteGroupProperties();
                }
                target.StartElement("xdr:sp");
                WriteTextBoxProperties();
            }
            if (!this.isImage && !this.isTextBox) {
                target.StartElement("xdr:sp");
                WriteShapeProperties();
            }
            // The transform repeats the output coordinates, the geometry uses shapePreset, and
            // DrawingXml then writes the fill, the line and the optional shadow.
            target.StartElement("xdr:spPr");
            target.StartElement("a:xfrm");
            target.EmptyElement("a:off");
            target.WriteAttribute("x", this.emuX);
            target.WriteAttribute("y", this.emuY);
            target.EmptyElement("a:ext");
            target.WriteAttribute("cx", this.emuWidth);
            target.WriteAttribute("cy", this.emuHeight);
            target.EndElement();
            target.StartElement("a:prstGeom");
            target.WriteAttribute("prst", this.shapePreset);
            target.EmptyElement("a:avLst");
            target.EndElement();
            DrawingXml.WriteFill(this.backColor, this.alpha, target);
            DrawingXml.WriteLine(this.borderStyles[0], this.lineColor, this.style, target);
            if (this.hasShadow) {
                DrawingXml.WriteShadow(this.lineColor, target);
            }
            target.EndElement();
            // The text body receives the right and bottom edges of the output box; for example, x
            // 100 and width 50 give 150.
            if (this.isTextBox) {
                this.textBody.WriteTextBody(this.x + this.width, this.y + this.height);
            }
            // Closes the shape or picture element, adds the clientData element, and closes the
            // anchor.
            target.EndElement();
            target.EmptyElement("xdr:clientData");
            target.EndElement();
        }

        /// <summary>
        /// For rectangles, rounded rectangles and ellipses that are not fully transparent, reports
        /// whether the box covers a merged region or any cell whose value type is not -1. On a hit
        /// it sets alpha to 90 and logs in debug mode. Other types, zero alpha and a null table
        /// give false.
        /// </summary>
        internal virtual bool CheckCellOverlap(XlsxTable table) {
            if (this.alpha == 0) {
                return false;
            }
            if (table == null) {
                return false;
            }
            switch (ShapeTypeSwitchMap.ordinalToCase[this.shapeType.ordinal()]) {
            case 2:
            case 3:
            case 4: {
                int firstBand = table.FindBandIndex(this.boundsY);
                int lastBand = table.FindBandIndex(this.boundsY + this.boundsHeight);
                // Here the bottom band is clamped to the band count, one more than the last index
                // that ComputeCellAnchor allows.
                if (lastBand > table.GetBands().size()) {
                    lastBand = table.GetBands().size();
                }
                if (lastBand < firstBand) {
                    lastBand = firstBand;
                }
                int firstColumn = table.ColumnIndexOfOffset(this.x);
                int lastColumn = table.ColumnIndexOfOffset(this.x + this.width);
                // The merge test takes a rectangle in column units and one-based band units; for
                // example, columns 2 to 4 and bands 0 to 1 give (2, 1, 3, 2).
                global::java.awt.Rectangle area = new global::java.awt.Rectangle(firstColumn, firstBand + 1, lastColumn - firstColumn + 1, lastBand - firstBand + 1);
                if (table.OverlapsMerge(area)) {
                    this.alpha = 90;
                    if (global::cytanor.report.BaseUtils.isDebug()) {
                        global::cytanor.report.BaseUtils.debug("XlsxShape design error: box-cell overlapping -> transparent color");
                    }
                    return true;
                }
                // The scan excludes the last band and the last column, so a box within a single
                // band or column scans no cells and relies only on the merge test.
                for (int band = firstBand; band < lastBand; band++) {
                    for (int column = firstColumn; column < lastColumn; column++) {
                        LayoutBox cell = table.GetCell(band, column);
                        if (cell == null) {
                            continue;
                        }
                        CellFormat format = cell.GetFormat();
                        if (format != null && format.getValueType() != -1) {
                            this.alpha = 90;
                            if (global::cytanor.report.BaseUtils.isDebug()) {
                                global::cytanor.report.BaseUtils.debug("XlsxShape design error: box-cell overlapping -> transparent color");
                            }
                            return true;
                        }
                    }
                }
                return false;
            }
            default: {
                return false;
            }
            }
        }

        /// <summary>
        /// Tells whether a box at left/top with the given width and style continues this one
        /// directly below. That requires the same left and width, a top equal to boundsY plus the
        /// output height, and styles with equal back color and line style, or both styles null.
        /// </summary>
        public virtual bool MatchesLayout(int left, int top, int boxWidth, cytanor.report.renderer.doc.BoxStyle other) {
            if (this.boundsX != left || this.boundsY + this.height != top || this.boundsWidth != boxWidth) {
                return false;
            }
            if (this.style == null || other == null) {
                return this.style == null && other == null;
            }
            return this.style.getBackColor() == other.getBackColor() && this.style.GetLineStyle(false) == other.GetLineStyle(false);
        }

        /// <summary>
        /// Translates ShapeType ordinals into the fixed case numbers used by the switches above: 1
        /// line, 2 rectangle, 3 rounded rectangle, 4 ellipse, 5 text, 6 image; any other ordinal
        /// stays 0 and takes the default branch.
        /// </summary>
        internal class ShapeTypeSwitchMap : global::java.lang.Object
        {
            internal static int[] ordinalToCase;

            /// <summary>
            /// Has an empty body; calling it only causes the static constructor to run first if it
            /// has not yet.
            /// </summary>
            public static void DoNothing()
            {
            }

            /// <summary>
            /// Each entry is set in its own try, so a constant missing at runtime leaves only its
            /// own slot at 0.
            /// </summary>
            static ShapeTypeSwitchMap()
            {
                ordinalToCase = new int[ShapeType.values().Length];
                try
                {
                    ordinalToCase[ShapeType.LineShape.ordinal()] = 1;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalToCase[ShapeType.RectShape.ordinal()] = 2;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalToCase[ShapeType.RoundRectShape.ordinal()] = 3;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalToCase[ShapeType.EllipseShape.ordinal()] = 4;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalToCase[ShapeType.TextShape.ordinal()] = 5;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
                try
                {
                    ordinalToCase[ShapeType.ImageShape.ordinal()] = 6;
                }
                catch (global::java.lang.NoSuchFieldError)
                {
                }
            }
        }
    }
}
