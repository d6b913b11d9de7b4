/*
 * Writes drawing commands for box borders, backgrounds and shadows into a MemoryStream, taking
 * colors, line styles, widths and corner arcs from a BoxStyle. PaintBorder is the entry point. It
 * turns box coordinates into page coordinates by adding the owning renderer's offsets, then paints
 * background, shadow and border in that order, so each later mark lies over the earlier ones. With
 * separateLines each side is stroked on its own by DrawLines, sized by GetBorderInsets and
 * GetLineOffsets. Otherwise one outline path, optionally rounded, is stroked through PaintOutline
 * and WriteLineStroke. The static WriteLineStroke and DrawStrokedPath can also stroke any ItemList
 * path without a painter instance.
 */
namespace cytanor.report.renderer.postscript
{
    internal class PostScriptBorderPainter : global::java.lang.Object
    {
        /// <summary>
        /// Supplies the page, clip and text offsets. They are read on every paint call rather than
        /// cached, so the renderer's state at call time decides where each mark lands.
        /// </summary>
        private PostScriptRenderer renderer;

        internal PostScriptBorderPainter(PostScriptRenderer renderer)
            : base()
        {
            this.renderer = renderer;
        }

        /// <summary>
        /// x, y, width and height locate the box, and offsetX and offsetY are added on top of the
        /// renderer offsets. backgroundColor is the color already under the box, with -1 meaning
        /// none is known; it is used to blend translucent fills and is passed on when colors are
        /// written. The single-outline branch may change the back color stored in style, so the
        /// caller's style object keeps that change.
        /// </summary>
        protected internal virtual void PaintBorder(int x, int y, int width, int height, int offsetX, int offsetY, cytanor.report.renderer.doc.BoxStyle style, int backgroundColor, bool separateLines, cytanor.shared.utils.MemoryStream ms)
        {
            // shiftX and shiftY collect every offset, and left and top are the box corner in page
            // coordinates. Only the shadow calls use them directly, since FillBackground,
            // DrawLines and PaintOutline add the clip and page offsets themselves from x and y.
            int shiftX = offsetX + renderer.GetClipOffsetX() + renderer.GetOffsetX() + renderer.GetTextOffsetX();
            int left = x + shiftX;
            int shiftY = offsetY + renderer.GetOffsetY() + renderer.GetClipOffsetY() + renderer.GetTextOffsetY();
            int top = y + shiftY;
            int borderColor = style.getForeColor();
            if (separateLines)
            {
                // In this branch insets[0] and insets[2] move the box start left and up, while
                // insets[1] and insets[3] are its total growth in width and height. With left and
                // right styled, the box starts 35 further left and is 70 wider, so it extends 35
                // on each side.
                int[] insets = this.GetBorderInsets(style);
                // The background is filled only when its color is not fully transparent, and it
                // covers the grown box so that it reaches under the side lines.
                if (global::cytanor.lib.util.ColorUtils.getAlpha(style.getBackColor()) != 0)
                {
                    this.FillBackground(x + renderer.GetTextOffsetX() - insets[0], y + renderer.GetTextOffsetY() - insets[2], width + insets[1], height + insets[3], offsetX, offsetY, style, ms);
                }

                if (style.HasShadow())
                {
                    // A right or bottom side of style 2 makes the shadow 45 longer in that
                    // direction. The line width argument here is a fixed 20, not the style's
                    // width.
                    int extraWidth = 0;
                    int extraHeight = 0;
                    if (style.getRightStyle() == 2)
                    {
                        extraWidth = 45;
                    }

                    if (style.getBottomStyle() == 2)
                    {
                        extraHeight = 45;
                    }

                    this.DrawShadow(left - insets[0], top - insets[2], width + insets[1] + extraWidth, height + insets[3] + extraHeight, 20, borderColor, backgroundColor, ms);
                }

                // Lines come last, so they are drawn over both the background and the shadow.
                this.DrawLines(x + renderer.GetTextOffsetX(), y + renderer.GetTextOffsetY(), width, height, offsetX, offsetY, insets, style, backgroundColor, ms);
            }
            else
            {
                // In the single-outline branch, line style 2 adds a second outline inside the
                // first. inset is how far the fill shrinks, and innerShift pulls the second
                // outline back out. With lineWidth 30, innerShift is 15 and inset is 75, so the
                // inner outline sits 60 inside. With lineWidth 10, innerShift stays 0 and inset is
                // 20.
                int lineWidth = style.getLineWidth();
                int inset = 0;
                int innerShift = 0;
                int lineStyle = style.GetLineStyle(true);
                if (lineStyle == 2)
                {
                    if (lineWidth >= 15f)
                    {
                        innerShift = lineWidth / 2;
                    }

                    inset = 2 * lineWidth + innerShift;
                }

                // boxHeight removes half a line width from the bottom using integer division, so a
                // width of 15 removes 7. The fill, the shadow and both outlines all use this
                // reduced height.
                int boxHeight = height - lineWidth / 2;
                // A translucent back color over a known background (not -1) is replaced by the
                // color getOpaqueColor derives from the two, and that color is written back into
                // style. Alpha 0 or 255 leaves the back color unchanged.
                if (global::cytanor.lib.util.ColorUtils.getAlpha(style.getBackColor()) != 0 && global::cytanor.lib.util.ColorUtils.getAlpha(style.getBackColor()) != 255 && backgroundColor != -1)
                {
                    int opaqueColor = global::cytanor.lib.util.ColorUtils.getOpaqueColor(backgroundColor, style.getBackColor());
                    style.setBackColor(opaqueColor);
                }

                this.FillBackground(x + inset + renderer.GetTextOffsetX(), y + inset + renderer.GetTextOffsetY(), width - 2 * inset, boxHeight - 2 * inset, offsetX, offsetY, style, ms);
                if (style.HasShadow())
                {
                    // Rounded corners, meaning both arc sizes are positive, take the area-based
                    // shadow. The offsets passed to it work out to offsetX or offsetY plus the
                    // clip offset, because the renderer and text offsets are subtracted back out
                    // of shiftX and shiftY.
                    int arcWidth = style.GetArcWidth();
                    int arcHeight = style.GetArcHeight();
                    if (arcWidth > 0 && arcHeight > 0)
                    {
                        this.DrawRoundedShadow(left, top, width, boxHeight, shiftX - renderer.GetOffsetX() - renderer.GetTextOffsetX(), shiftY - renderer.GetOffsetY() - renderer.GetTextOffsetY(), arcWidth, arcHeight, lineWidth, borderColor, ms);
                    }
                    else
                    {
                        this.DrawShadow(left, top, width, boxHeight, lineWidth, borderColor, backgroundColor, ms);
                    }
                }

                this.PaintOutline(x + renderer.GetTextOffsetX(), y + renderer.GetTextOffsetY(), width, boxHeight, offsetX, offsetY, style, ms);
                // The second outline shrinks by inset - innerShift on every side, so it stays
                // concentric with the first. With lineWidth 30 that is 60 per side, making it 120
                // narrower and shorter.
                if (lineStyle == 2)
                {
                    this.PaintOutline(x + renderer.GetTextOffsetX() + inset - innerShift, y + renderer.GetTextOffsetY() + inset - innerShift, width - 2 * (inset - innerShift), boxHeight - 2 * (inset - innerShift), offsetX, offsetY, style, ms);
                }
            }
        }

        /// <summary>
        /// Writes nothing when GetLineStyle(topSide) gives 0, when color is -1, or when
        /// GetDashPattern has no pattern for the style (any value outside 1 to 4). Otherwise it
        /// writes the color, the line width, the dash command, the path and then 'S', in that
        /// order, so that all settings are in place before the stroke.
        /// </summary>
        internal static void WriteLineStroke(cytanor.shared.utils.MemoryStream ms, ItemList path, int color, cytanor.report.renderer.doc.BoxStyle style, bool topSide)
        {
            int lineStyle = style.GetLineStyle(topSide);
            if (lineStyle == 0 || color == -1)
            {
                return;
            }

            string dashPattern = GetDashPattern(lineStyle);
            if (dashPattern == null)
            {
                return;
            }

            PostScriptColorWriter.WriteColor(ms, -1, color);
            int lineWidth = style.getLineWidth();
            // A style line width of 0 is written as 15 instead.
            if (lineWidth == 0)
            {
                lineWidth = 15;
            }

            WriteLineWidth(ms, lineWidth);
            WriteCommand(ms, dashPattern);
            PathSegment.WritePath(ms, path);
            ms.writeString("S\n");
        }

        /// <summary>
        /// Builds the shadow as an Area: a rounded rectangle shifted by shadowOffset, minus the
        /// outline shape, so only the part of the shifted shape lying outside the outline is
        /// filled. Every input is divided by 15 and truncated to int first, so any size below 15
        /// becomes 0.
        /// </summary>
        private void DrawRoundedShadow(int x, int y, int width, int height, int offsetX, int offsetY, int arcWidth, int arcHeight, int lineWidth, int color, cytanor.shared.utils.MemoryStream ms)
        {
            int pointX = (int)(x / 15f);
            int pointY = (int)(y / 15f);
            int pointWidth = (int)(width / 15f);
            int pointHeight = (int)(height / 15f);
            int pointOffsetX = (int)(offsetX / 15f);
            int pointOffsetY = (int)(offsetY / 15f);
            int pointArcWidth = (int)(arcWidth / 15f);
            int pointArcHeight = (int)(arcHeight / 15f);
            int pointLineWidth = (int)(lineWidth / 15f);
            int insetX = 0;
            int insetY = 0;
            // When the scaled line width is 2 or more, the shadow is shrunk by half of it on each
            // side and then grown by the full width. For even widths it keeps the outline's
            // position and size before the shift, and odd widths add 1; both arc sizes also grow
            // by the line width.
            if (pointLineWidth >= 2)
            {
                insetX = pointLineWidth / 2;
                insetY = insetX;
            }

            global::java.awt.geom.RoundRectangle2D.Float outline = new global::java.awt.geom.RoundRectangle2D.Float(pointX, pointY, pointWidth, pointHeight, pointArcWidth + pointLineWidth, pointArcHeight + pointLineWidth);
            int shadowOffset = 4;
            global::java.awt.geom.RoundRectangle2D.Float shadow = new global::java.awt.geom.RoundRectangle2D.Float(pointX + insetX - pointLineWidth / 2 + shadowOffset, pointY + insetY - pointLineWidth / 2 + shadowOffset, pointWidth - 2 * insetX + pointLineWidth, pointHeight - 2 * insetY + pointLineWidth, pointArcWidth + pointLineWidth + shadowOffset, pointArcHeight + pointLineWidth + shadowOffset);
            global::java.awt.geom.Area shadowArea = new global::java.awt.geom.Area(shadow);
            shadowArea.subtract(new global::java.awt.geom.Area(outline));
            // Integer arithmetic gives offset adjustments of 4/2*20+15 = 55 horizontally and
            // 4/2*20 = 40 vertically. These are subtracted from the scaled offsets before
            // FromShapeScaled turns the area into a path.
            ItemList shadowPath = PathSegment.FromShapeScaled(shadowArea, pointOffsetX - (shadowOffset / 2 * 20 + 15), pointOffsetY - shadowOffset / 2 * 20, true);
            int shadowColor = global::cytanor.lib.util.ColorUtils.getShadowColor(color);
            PathSegment.WriteColoredFill(ms, shadowPath, 1, shadowColor);
        }

        /// <summary>
        /// Draws a square-cornered shadow as two thick strokes along the edges at x + width and y +
        /// height rather than as a filled shape. Nothing is written when the border color is fully
        /// transparent. For x=0, y=0, width=100, height=50 and lineWidth=20, the vertical stroke
        /// runs at x=130 from y=40 to y=125. The horizontal one runs at y=92.5 from x=165 back to
        /// x=40.
        /// </summary>
        private void DrawShadow(int x, int y, int width, int height, int lineWidth, int color, int backgroundColor, cytanor.shared.utils.MemoryStream ms)
        {
            if (global::cytanor.lib.util.ColorUtils.getAlpha(color) == 0)
            {
                return;
            }

            int shadowColor = global::cytanor.lib.util.ColorUtils.getShadowColor(color);
            PostScriptColorWriter.WriteColor(ms, backgroundColor, shadowColor);
            // A fixed width of 75 and a solid dash are set here regardless of the style.
            WriteLineWidth(ms, 75d);
            WriteCommand(ms, "[ ] 0 d");
            double shadowOffset = 30d;
            // Both segments are built after 'n' and stroked together by the single 'S' at the end.
            ms.writeString("n\n");
            PostScriptWriter2.WriteDoublePair(ms, x + width + shadowOffset, (float)(y + 40f), " m ");
            PostScriptWriter2.WriteDoublePair(ms, x + width + shadowOffset, (float)((float)(y + height + 80f) - 5f), " l\n");
            double bottom = (float)((float)(y + height + (float)((float)(lineWidth - 15f) / 2f)) + 40f);
            PostScriptWriter2.WriteDoublePair(ms, x + width + shadowOffset - 5d + 40d, bottom, " m\n");
            PostScriptWriter2.WriteDoublePair(ms, (float)(x + 40f), bottom, " l\n");
            ms.writeString("S\n");
        }

        /// <summary>
        /// Fills the box with style's back color, rounded when both arc sizes are positive. x and y
        /// already include any text offset, so only offsetX, offsetY and the renderer's clip and
        /// page offsets are added. The rounded path takes right and bottom coordinates, while the
        /// plain rectangle takes width and height.
        /// </summary>
        protected internal virtual void FillBackground(int x, int y, int width, int height, int offsetX, int offsetY, cytanor.report.renderer.doc.BoxStyle style, cytanor.shared.utils.MemoryStream ms)
        {
            int left = x + offsetX + renderer.GetClipOffsetX() + renderer.GetOffsetX();
            int top = y + offsetY + renderer.GetClipOffsetY() + renderer.GetOffsetY();
            int arcWidth = style.GetArcWidth();
            int arcHeight = style.GetArcHeight();
            ItemList path;
            if (arcWidth > 0 && arcHeight > 0)
            {
                path = PathSegment.CreateRoundedRectangle(left, top, left + width, top + height, null, arcWidth, arcHeight);
            }
            else
            {
                path = PathSegment.CreateRectangle(left, top, width, height);
            }

            PathSegment.WriteColoredFill(ms, path, 1, style.getBackColor());
        }

        /// <summary>
        /// Strokes each styled side separately, in the order top, right, bottom, left, with a fixed
        /// stroke width of 20. Styles other than 2 draw one line using GetDashPattern's pattern.
        /// Style 2 draws two solid lines: an outer one pushed out by lineOffsets and an inner one
        /// on the grown box edge. Ends are extended by halfWidth (10) wherever the neighbouring
        /// side is also style 2.
        /// </summary>
        private void DrawLines(int x, int y, int width, int height, int offsetX, int offsetY, int[] insets, cytanor.report.renderer.doc.BoxStyle style, int backgroundColor, cytanor.shared.utils.MemoryStream ms)
        {
            // Returns without output when no side is styled, since all insets are then zero, or
            // when the border color is fully transparent.
            if (insets[0] + insets[1] + insets[2] + insets[3] == 0)
            {
                return;
            }

            int borderColor = style.getForeColor();
            if (global::cytanor.lib.util.ColorUtils.getAlpha(borderColor) == 0)
            {
                return;
            }

            int[] lineOffsets = this.GetLineOffsets(style);
            double lineWidth = 20d;
            int halfWidth = (int)(lineWidth / 2d);
            // left and top are the corner of the grown box and match the background filled in
            // PaintBorder. The right edge is left + width + insets[1] and the bottom edge is top +
            // height + insets[3].
            int left = x + offsetX + renderer.GetClipOffsetX() + renderer.GetOffsetX() - insets[0];
            int top = y + offsetY + renderer.GetClipOffsetY() + renderer.GetOffsetY() - insets[2];
            // Writes 'n' and a newline (bytes 110 and 10), then the one color and width shared by
            // all four sides.
            ms.writeByte(110);
            ms.writeByte(10);
            PostScriptColorWriter.WriteColor(ms, backgroundColor, borderColor);
            WriteLineWidth(ms, lineWidth);
            int topStyle = style.getTopStyle();
            if (topStyle > 0)
            {
                if (topStyle == 2)
                {
                    WriteCommand(ms, "[ ] 0 d");
                    PostScriptWriter2.WriteIntPair(ms, left - lineOffsets[0], top - lineOffsets[2], " m\n");
                    if (style.getRightStyle() == 2)
                    {
                        PostScriptWriter2.WriteIntPair(ms, left + width + insets[1] + lineOffsets[1] + halfWidth, top - lineOffsets[2], " l\n");
                    }
                    else
                    {
                        PostScriptWriter2.WriteIntPair(ms, left + width + insets[1] + lineOffsets[1], top - lineOffsets[2], " l\n");
                    }

                    ms.writeString("S\n");
                    if (style.getLeftStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - halfWidth).append(" ").append(top).append(" m ").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top).append(" m ").toString());
                    }

                    if (style.getRightStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + halfWidth).append(" ").append(top).append(" l").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top).append(" l").append("\n").toString());
                    }
                }
                else
                {
                    // A single top line is stretched at both ends by the neighbouring line
                    // offsets: 10 for a single-line neighbour, 40 for a style 2 neighbour.
                    WriteCommand(ms, GetDashPattern(topStyle));
                    PostScriptWriter2.WriteIntPair(ms, left - lineOffsets[0], top, " m ");
                    PostScriptWriter2.WriteIntPair(ms, left + width + insets[1] + lineOffsets[1], top, " l\n");
                }

                ms.writeString("S\n");
            }

            // The right side mirrors the top. For style 2 the outer line sits lineOffsets[1]
            // outside the right edge, the inner line runs along the edge, and the bottom end
            // extends by halfWidth when the bottom is also style 2.
            int rightStyle = style.getRightStyle();
            if (rightStyle > 0)
            {
                if (rightStyle == 2)
                {
                    WriteCommand(ms, "[ ] 0 d");
                    if (style.getTopStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top - lineOffsets[2]).append(" m ").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top - lineOffsets[2]).append(" m ").toString());
                    }

                    if (style.getBottomStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top + height + insets[3] + lineOffsets[3] + halfWidth).append(" l").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top + height + insets[3]).append(" l").append("\n").toString());
                    }

                    ms.writeString("S\n");
                    if (style.getBottomStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top + height + insets[3]).append(" m").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top + height + insets[3]).append(" m").append("\n").toString());
                    }

                    ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top).append(" l ").append("\n").toString());
                }
                else
                {
                    WriteCommand(ms, GetDashPattern(rightStyle));
                    ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top - lineOffsets[2]).append(" m ").toString());
                    ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1]).append(" ").append(top + height + insets[3] + lineOffsets[3]).append(" l").append("\n").toString());
                }

                ms.writeString("S\n");
            }

            // For the bottom side with style 2, the outer line lineOffsets[3] below the edge is
            // drawn first, right to left, and the inner line on the edge follows.
            int bottomStyle = style.getBottomStyle();
            if (bottomStyle > 0)
            {
                if (bottomStyle == 2)
                {
                    WriteCommand(ms, "[ ] 0 d");
                    ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top + height + insets[3] + lineOffsets[3]).append(" m ").append("\n").toString());
                    ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top + height + insets[3] + lineOffsets[3]).append(" l").append("\n").toString());
                    ms.writeString("S\n");
                    if (style.getLeftStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - halfWidth).append(" ").append(top + height + insets[3]).append(" m ").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top + height + insets[3]).append(" m").append("\n").toString());
                    }

                    if (style.getRightStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + halfWidth).append(" ").append(top + height + insets[3]).append(" l").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top + height + insets[3]).append(" l").append("\n").toString());
                    }
                }
                else
                {
                    WriteCommand(ms, GetDashPattern(bottomStyle));
                    ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top + height + insets[3]).append(" m").append("\n").toString());
                    ms.writeString(new global::java.lang.StringBuilder().append(left + width + insets[1] + lineOffsets[1]).append(" ").append(top + height + insets[3]).append(" l").append("\n").toString());
                }

                ms.writeString("S\n");
            }

            // For the left side with style 2, the outer line lineOffsets[0] left of the edge runs
            // upward. It reaches halfWidth past the outer top line when the top is also style 2,
            // and likewise past the bottom.
            int leftStyle = style.getLeftStyle();
            if (leftStyle > 0)
            {
                if (leftStyle == 2)
                {
                    WriteCommand(ms, "[ ] 0 d");
                    if (style.getBottomStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top + height + insets[3] + lineOffsets[3] + halfWidth).append(" m").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top + height + insets[3]).append(" m").append("\n").toString());
                    }

                    if (style.getTopStyle() == 2)
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top - lineOffsets[2] - halfWidth).append(" l").append("\n").toString());
                    }
                    else
                    {
                        ms.writeString(new global::java.lang.StringBuilder().append(left - lineOffsets[0]).append(" ").append(top).append(" l").append("\n").toString());
                    }

                    ms.writeString("S\n");
                    ms.writeString(new global::java.lang.StringBuilder().append(left).append(" ").append(top).append(" m").append("\n").toString());
                    ms.writeString(new global::java.lang.StringBuilder().append(left).append(" ").append(top + height + insets[3]).append(" l").append("\n").toString());
                }
                else
                {
                    WriteCommand(ms, GetDashPattern(leftStyle));
                    ms.writeString(new global::java.lang.StringBuilder().append(left).append(" ").append(top - lineOffsets[2]).append(" m ").toString());
                    ms.writeString(new global::java.lang.StringBuilder().append(left).append(" ").append(top + height + insets[3] + lineOffsets[3]).append(" l").append("\n").toString());
                }

                ms.writeString("S\n");
            }
        }

        /// <summary>
        /// Uses at most the first two dash lengths. Each length and the phase is divided by 0.05,
        /// which multiplies it by 20, so dashes {3, 2} become about 60 and 40. An empty array gives
        /// the solid pattern.
        /// </summary>
        private static string BuildDashPattern(float[] dashes, float phase)
        {
            if (dashes.Length > 0)
            {
                if (dashes.Length == 1)
                {
                    return new global::java.lang.StringBuilder().append("[").append(dashes[0] / 0.05).append("] ").append(phase / 0.05).append(" d").toString();
                }
                else
                {
                    return new global::java.lang.StringBuilder().append("[").append(dashes[0] / 0.05).append(" ").append(dashes[1] / 0.05).append("] ").append(phase / 0.05).append(" d").toString();
                }
            }
            else
            {
                return "[ ] 0 d";
            }
        }

        /// <summary>
        /// Strokes a single outline of the box with the border color and the top-side line style.
        /// From a line width of 20 the path is pulled in by half the width on each side, so the
        /// stroke, which is centered on the path, stays near the box. Below 20 no inset is applied.
        /// </summary>
        protected internal virtual void PaintOutline(int x, int y, int width, int height, int offsetX, int offsetY, cytanor.report.renderer.doc.BoxStyle style, cytanor.shared.utils.MemoryStream ms)
        {
            int borderColor = style.getForeColor();
            int left = x + offsetX + renderer.GetClipOffsetX() + renderer.GetOffsetX();
            int top = y + offsetY + renderer.GetClipOffsetY() + renderer.GetOffsetY();
            int insetY = 0;
            int insetX = 0;
            int lineWidth = style.getLineWidth();
            if (lineWidth >= 20f)
            {
                insetX = lineWidth / 2;
                insetY = insetX;
            }

            int arcWidth = style.GetArcWidth();
            int arcHeight = style.GetArcHeight();
            ItemList path;
            if (arcWidth > 0 && arcHeight > 0)
            {
                path = PathSegment.CreateRoundedRectangle(left + insetX, top + insetY, left + width - insetX, top + height - insetY, null, arcWidth, arcHeight);
            }
            else
            {
                path = PathSegment.CreateRectangle(left + insetX, top + insetY, width - lineWidth, height - insetY);
            }

            WriteLineStroke(ms, path, borderColor, style, true);
        }

        /// <summary>
        /// Writes the width value, then '  w' and a newline (byte 10).
        /// </summary>
        private static void WriteLineWidth(cytanor.shared.utils.MemoryStream ms, double width)
        {
            ms.writeDoubleAsString(width, 1, true);
            ms.writeString("  w");
            ms.write(10);
        }

        /// <summary>
        /// Writes the command, then a space and a newline (bytes 32 and 10).
        /// </summary>
        private static void WriteCommand(cytanor.shared.utils.MemoryStream ms, string command)
        {
            ms.writeString(command);
            ms.write(32);
            ms.write(10);
        }

        /// <summary>
        /// Each styled side adds 35: left adds to indexes 0 and 1, right to 1, top to 2 and 3, and
        /// bottom to 3. With all four sides styled the result is {35, 70, 35, 70}.
        /// </summary>
        private int[] GetBorderInsets(cytanor.report.renderer.doc.BoxStyle style)
        {
            int[] insets = new int[4];
            if (style.getLeftStyle() > 0)
            {
                insets[0] += 35;
                insets[1] += 35;
            }

            if (style.getRightStyle() > 0)
            {
                insets[1] += 35;
            }

            if (style.getTopStyle() > 0)
            {
                insets[2] += 35;
                insets[3] += 35;
            }

            if (style.getBottomStyle() > 0)
            {
                insets[3] += 35;
            }

            return insets;
        }

        /// <summary>
        /// Gives, per side (left, right, top, bottom), how far DrawLines moves lines outward. An
        /// unstyled side gets 0, style 2 gets 40 and any other positive style gets 10. Negative
        /// styles are returned unchanged.
        /// </summary>
        private int[] GetLineOffsets(cytanor.report.renderer.doc.BoxStyle style)
        {
            int lineWidth = 20;
            int singleOffset = lineWidth / 2;
            int doubleOffset = 2 * lineWidth;
            int[] offsets = new int[4];
            offsets[0] = style.getLeftStyle();
            if (offsets[0] > 0)
            {
                offsets[0] = offsets[0] != 2 ? singleOffset : doubleOffset;
            }

            offsets[1] = style.getRightStyle();
            if (offsets[1] > 0)
            {
                offsets[1] = offsets[1] != 2 ? singleOffset : doubleOffset;
            }

            offsets[2] = style.getTopStyle();
            if (offsets[2] > 0)
            {
                offsets[2] = offsets[2] != 2 ? singleOffset : doubleOffset;
            }

            offsets[3] = style.getBottomStyle();
            if (offsets[3] > 0)
            {
                offsets[3] = offsets[3] != 2 ? singleOffset : doubleOffset;
            }

            return offsets;
        }

        /// <summary>
        /// Styles 1 and 2 give a solid pattern. Styles 3 and 4 are dashed with equal on and off
        /// lengths of 100 and 30. Style 0 and any other value give null, which WriteLineStroke
        /// treats as nothing to draw.
        /// </summary>
        private static string GetDashPattern(int lineStyle)
        {
            switch (lineStyle)
            {
            case 0: 
                return null;
            case 1: 
                return "[ ] 0 d";
            case 2: 
                return "[ ] 0 d";
            case 3: 
                return "[100.0 100.0] 0 d";
            case 4: 
                return "[30.0 30.0] 0 d";
            default: 
                return null;
            }
        }

        /// <summary>
        /// Strokes path with an AWT color, a width and an optional dash array. A null or fully
        /// transparent color writes no color command, so the color set last stays in effect. A
        /// toCcColor result of -1 is written as 0, a width of 0 becomes 5, and null dashes give a
        /// solid line.
        /// </summary>
        internal static void DrawStrokedPath(cytanor.shared.utils.MemoryStream ms, ItemList path, global::java.awt.Color color, double lineWidth, float[] dashes, float phase)
        {
            if (color != null && color.getAlpha() != 0)
            {
                int colorValue = global::cytanor.lib.util.ColorUtils.toCcColor(color);
                if (colorValue == -1)
                {
                    colorValue = 0;
                }

                PostScriptColorWriter.WriteColor(ms, -1, colorValue);
            }

            if (lineWidth == 0f)
            {
                lineWidth = 5d;
            }

            WriteLineWidth(ms, lineWidth);
            if (dashes == null)
            {
                WriteCommand(ms, "[ ] 0 d");
            }
            else
            {
                WriteCommand(ms, BuildDashPattern(dashes, phase));
            }

            PathSegment.WritePath(ms, path);
            ms.writeString("S");
            ms.write(10);
        }
    }
}
