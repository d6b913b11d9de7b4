/*
 * Records drawing commands for a paged render target into a byte buffer. Most methods write an
 * integer tag and then a body whose byte size is inserted after the tag. The page offset is added
 * to the positions of text, hyperlinks, images, lines and rectangles. Colour, paint, stroke, font
 * and dash are cached, so a repeated value writes nothing; FlushTo copies the bytes out and resets
 * most caches. Underline and strike decorations from consecutive DrawString calls are merged into
 * pending runs. DrawLeftLine and DrawTopLine emit those runs as filled rectangles when the
 * baseline changes, when undecorated text arrives, or when they are called directly.
 */
using System;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using javax.imageio;
using BaseUtils = cytanor.report.BaseUtils;
using CharSequence = java.lang.CharSequence;
using Object = java.lang.Object;

namespace cytanor.report.renderer.paged
{
    public class DrawingRecorder : Object
    {
        /// <summary>
        /// Pending underline run in page units, before the offset is added. An underlineStartY of
        /// -1 means no run is pending, and DrawLeftLine checks that first.
        /// </summary>
        private int underlineStartX = -1;
        private int underlineStartY = -1;
        private int underlineEndX = -1;
        private int underlineEndY = -1;
        private int underlineThickness = -1;
        private int underlineOffset = -1;
        private int underlineColor = -1;
        /// <summary>
        /// Pending strikethrough run, kept the same way. A strikeStartY of -1 means no strike run
        /// is pending.
        /// </summary>
        private int strikeStartX = -1;
        private int strikeStartY = -1;
        private int strikeEndX = -1;
        private int strikeEndY = -1;
        private int strikeThickness = -1;
        private int strikeOffset = -1;
        private int strikeColor = -1;
        /// <summary>
        /// Rotation and alignment of the most recently started run. The underline and strike runs
        /// share these two fields, so both are drawn with the values set when either run last
        /// began.
        /// </summary>
        private int lineRotation;
        private int lineAlignment;
        /// <summary>
        /// Holds every record written since the last FlushTo. Tags and values are appended, and
        /// size values are inserted behind tags afterwards.
        /// </summary>
        private MemoryStream buffer;
        private EmbeddedFontWriter fontWriter;
        /// <summary>
        /// Buffer position just after the tag written by BeginChunk, where EndChunk inserts the
        /// size. Because it is a single field, only one chunk can be open at a time.
        /// </summary>
        private int chunkStart;
        /// <summary>
        /// Gradient points and texture anchors are written without this offset.
        /// </summary>
        private Point offset;
        /// <summary>
        /// These fields cache the state last written to the buffer, and the setters write nothing
        /// when a value repeats. A value of -1 in backColor, stroke or font forces the next real
        /// value to be written. foreColor starts at 0, so a first colour of 0 with no paint writes
        /// nothing.
        /// </summary>
        private int foreColor;
        private Paint forePaint;
        private int backColor = -1;
        private Paint backPaint;
        private int stroke = -1;
        private int font = -1;
        private int dash;

        /// <summary>
        /// Starts with an empty buffer. fontWriter supplies the font-run and line-style indices
        /// that DrawString and DrawBox use.
        /// </summary>
        public DrawingRecorder(EmbeddedFontWriter fontWriter, Point offset)
        {
            this.fontWriter = fontWriter;
            this.offset = offset;
            this.buffer = new MemoryStream();
        }

        /// <summary>
        /// Returns drawing state to its defaults through the caching setters, so colour records are
        /// written only when they differ from the cache. SetStroke(-1) writes nothing and only
        /// clears the stroke cache. The font and dash caches are set directly, without writing
        /// anything.
        /// </summary>
        public virtual void Reset()
        {
            this.SetStroke(-1);
            this.setColor(0);
            this.SetBackColor(-1);
            this.font = -1;
            this.dash = 0;
        }

        /// <summary>
        /// Moves the recorded bytes to ms and empties the buffer. The caches are then reset to
        /// their starting values, so the first state change after a flush is written again. The
        /// dash cache is left unchanged, and pending underline or strike runs are not drawn here.
        /// </summary>
        public virtual void FlushTo(MemoryStream ms)
        {
            this.buffer.writeTo(ms);
            this.buffer.setLength(0);
            this.foreColor = 0;
            this.forePaint = null;
            this.backColor = -1;
            this.backPaint = null;
            this.stroke = -1;
            this.font = -1;
        }

        public virtual bool isEmpty()
        {
            return this.buffer.size() == 0;
        }

        /// <summary>
        /// Emits the pending underline run as one filled rectangle in the underline colour, then
        /// clears the run. Thickness and offset are first raised to at least 15. The bar is shifted
        /// according to lineRotation. For rotation 270 with alignment 2 it moves by plus the offset
        /// instead of minus offset and thickness.
        /// </summary>
        public virtual void DrawLeftLine()
        {
            if (this.underlineStartY == -1)
            {
                return;
            }

            if (this.underlineThickness < 15)
            {
                this.underlineThickness = 15;
            }

            if (this.underlineOffset < 15)
            {
                this.underlineOffset = 15;
            }

            int num;
            int num2;
            int num3;
            int num4;
            switch (this.lineRotation)
            {
                case 90:
                    num = this.underlineStartX + this.underlineOffset;
                    num2 = this.underlineStartY;
                    num3 = this.underlineEndX + this.underlineOffset;
                    num4 = this.underlineEndY;
                    break;
                case 180:
                    num = this.underlineStartX;
                    num2 = this.underlineStartY - this.underlineOffset - this.underlineThickness;
                    num3 = this.underlineEndX;
                    num4 = this.underlineEndY - this.underlineOffset - this.underlineThickness;
                    break;
                case 270:
                    if (this.lineAlignment == 2)
                    {
                        num = this.underlineStartX + this.underlineOffset;
                        num3 = this.underlineEndX + this.underlineOffset;
                    }
                    else
                    {
                        num = this.underlineStartX - this.underlineOffset - this.underlineThickness;
                        num3 = this.underlineEndX - this.underlineOffset - this.underlineThickness;
                    }

                    num2 = this.underlineStartY;
                    num4 = this.underlineEndY;
                    break;
                default:
                    num = this.underlineStartX;
                    num2 = this.underlineStartY + this.underlineOffset;
                    num3 = this.underlineEndX;
                    num4 = this.underlineEndY + this.underlineOffset;
                    break;
            }

            this.SetBackColor(this.underlineColor);
            // Rotations 0 and 180 give a horizontal bar whose width is the run length, and other
            // rotations give a vertical bar. A negative length is flipped: a start of 1000 and an
            // end of 400 give x 400 and width 600.
            if (this.lineRotation % 180 == 0)
            {
                int num5 = num3 - num;
                if (num5 < 0)
                {
                    num += num5;
                    num5 = -num5;
                }

                this.FillRect(num + this.offset.x, num2 + this.offset.y, num5, this.underlineThickness);
            }
            else
            {
                int num6 = num4 - num2;
                if (num6 < 0)
                {
                    num2 += num6;
                    num6 = -num6;
                }

                this.FillRect(num + this.offset.x, num2 + this.offset.y, this.underlineThickness, num6);
            }

            // Clearing the start marks the run as gone, so a second call returns at once.
            this.ResetUnderline();
        }

        /// <summary>
        /// Works like DrawLeftLine but for the strike run: minimums of 15, a rotation-dependent
        /// shift, then a filled rectangle in strikeColor. For rotation 0 the bar sits at y minus
        /// strikeOffset, whereas the underline uses y plus its offset.
        /// </summary>
        public virtual void DrawTopLine()
        {
            if (this.strikeStartY != -1)
            {
                if (this.strikeThickness < 15)
                {
                    this.strikeThickness = 15;
                }

                if (this.strikeOffset < 15)
                {
                    this.strikeOffset = 15;
                }

                int num;
                int num2;
                int num3;
                int num4;
                switch (this.lineRotation)
                {
                    case 90:
                        num = this.strikeStartX - this.strikeOffset;
                        num2 = this.strikeStartY;
                        num3 = this.strikeEndX - this.strikeOffset;
                        num4 = this.strikeEndY;
                        break;
                    case 180:
                        num = this.strikeStartX;
                        num2 = this.strikeStartY + this.strikeOffset - this.strikeThickness;
                        num3 = this.strikeEndX;
                        num4 = this.strikeEndY + this.strikeOffset - this.strikeThickness;
                        break;
                    case 270:
                        num = this.strikeStartX + this.strikeOffset - this.strikeThickness;
                        num2 = this.strikeStartY;
                        num3 = this.strikeEndX + this.strikeOffset - this.strikeThickness;
                        num4 = this.strikeEndY;
                        break;
                    default:
                        num = this.strikeStartX;
                        num2 = this.strikeStartY - this.strikeOffset;
                        num3 = this.strikeEndX;
                        num4 = this.strikeEndY - this.strikeOffset;
                        break;
                }

                this.SetBackColor(this.strikeColor);
                if (this.lineRotation % 180 == 0)
                {
                    int num5 = num3 - num;
                    if (num5 < 0)
                    {
                        num += num5;
                        num5 = -num5;
                    }

                    this.FillRect(num + this.offset.x, num2 + this.offset.y, num5, this.strikeThickness);
                }
                else
                {
                    int num6 = num4 - num2;
                    if (num6 < 0)
                    {
                        num2 += num6;
                        num6 = -num6;
                    }

                    this.FillRect(num + this.offset.x, num2 + this.offset.y, this.strikeThickness, num6);
                }

                this.ResetStrikethrough();
            }
        }

        public virtual EmbeddedFontWriter GetResources()
        {
            return this.fontWriter;
        }

        /// <summary>
        /// Writes the pair 28, 0 directly, without the size step that the other records use.
        /// </summary>
        public virtual void WriteHeader()
        {
            this.buffer.writeUTF8Int(28);
            this.buffer.writeUTF8Int(0);
        }

        public virtual MemoryStream GetBuffer()
        {
            return this.buffer;
        }

        /// <summary>
        /// Writes record 29: the position with the offset added, then i3 and i4 as given, a flag
        /// and both strings, with the body size inserted after the tag. b is read as signed, so 255
        /// becomes -1. A flag of 1 is changed to 0 when str1 starts with "?init=java".
        /// </summary>
        public virtual void WriteHyperlink(int i1, int i2, int i3, int i4, byte b, string str1, string str2)
        {
            int num = (sbyte)b;
            if (num == 1 && str1.StartsWith("?init=java", StringComparison.Ordinal))
            {
                num = 0;
            }

            this.buffer.writeUTF8Int(29);
            int count = this.buffer.size();
            this.buffer.writeUTF8Int(i1 + this.offset.x);
            this.buffer.writeUTF8Int(i2 + this.offset.y);
            this.buffer.writeUTF8Int(i3);
            this.buffer.writeUTF8Int(i4);
            this.buffer.writeUTF8Int(num);
            this.buffer.writeStringJava2(CharSequence.Cast(str1));
            this.buffer.writeStringJava2(CharSequence.Cast(str2));
            this.buffer.insertUTF8Int(count, this.buffer.size() - count);
        }

        /// <summary>
        /// Records a rectangle for border, and does nothing when border is null. With threeD, the
        /// box grows by 35 on each side that has a line style. It also grows by 15 on the right or
        /// bottom when there is a shadow but no line on that side. Otherwise the box is shrunk by
        /// the line width, as traced below.
        /// </summary>
        protected internal virtual void DrawBox(int x, int y, int width, int height, BoxStyle border, bool threeD, bool overrideLineColor)
        {
            if (border == null)
            {
                return;
            }

            if (threeD)
            {
                if (border.getLeftStyle() != 0)
                {
                    x += -35;
                    width += 35;
                }

                if (border.getTopStyle() != 0)
                {
                    y += -35;
                    height += 35;
                }

                int right = border.getRightStyle();
                int bottom = border.getBottomStyle();
                bool shadow = border.HasShadow();
                if (right != 0)
                {
                    width += 35;
                }

                if (right == 0 && shadow)
                {
                    width += 15;
                }

                if (bottom != 0)
                {
                    height += 35;
                }

                if (bottom == 0 && shadow)
                {
                    height += 15;
                }
            }
            else
            {
                // Example with x 0, width 1000, lineWidth 20 and no style-2 sides: width becomes
                // 980 and x becomes 10. Each style-2 side first moves inward by 2 * lineWidth.
                // Math.Max keeps narrow boxes at zero size instead of negative.
                int x2 = x + width;
                int y2 = y + height;
                int lineWidth = border.getLineWidth();
                if (border.getLeftStyle() == 2)
                {
                    x += 2 * lineWidth;
                }

                if (border.getRightStyle() == 2)
                {
                    x2 -= 2 * lineWidth;
                }

                if (border.getTopStyle() == 2)
                {
                    y += 2 * lineWidth;
                }

                if (border.getBottomStyle() == 2)
                {
                    y2 -= 2 * lineWidth;
                }

                width = Math.Max(0, x2 - x - lineWidth);
                height = Math.Max(0, y2 - y - lineWidth);
                x += lineWidth / 2;
                y += lineWidth / 2;
            }

            // fillOnly means no side style, shadow, rounded corner or colour override. Such a box
            // writes only a back colour and record 35, or nothing at all if the back colour is -1.
            // Any other box also sets the fore colour and stroke and writes record 34.
            bool noLines = (border.getLeftStyle() | border.getRightStyle() | border.getTopStyle() | border.getBottomStyle()) == 0;
            bool fillOnly = !overrideLineColor && noLines && !border.HasShadow() && border.GetArcWidth() == 0 && border.GetArcHeight() == 0;
            if (!fillOnly)
            {
                this.setColor(border.getForeColor());
            }

            if (fillOnly && border.getBackColor() == -1)
            {
                return;
            }

            this.SetBackColor(border.getBackColor());
            if (!fillOnly)
            {
                // IndexOfLineStyle maps the border to an index, and SetStroke writes it only when
                // it differs from the cached stroke.
                this.SetStroke(this.fontWriter.IndexOfLineStyle(border));
            }

            if (fillOnly)
            {
                this.buffer.writeUTF8Int(35);
            }
            else
            {
                this.buffer.writeUTF8Int(34);
            }

            // The offset is added here, after all size adjustments. WriteRect then inserts its own
            // size after the 34 or 35 tag.
            this.WriteRect(x + this.offset.x, y + this.offset.y, width, height);
        }

        /// <summary>
        /// Writes record 30: the position with the offset added, i3 and i4 as given, then the
        /// string. Unlike DrawString, it writes no font or colour state.
        /// </summary>
        public virtual void WriteText(int i1, int i2, int i3, int i4, string s)
        {
            this.buffer.writeUTF8Int(30);
            int count = this.buffer.size();
            this.buffer.writeUTF8Int(i1 + this.offset.x);
            this.buffer.writeUTF8Int(i2 + this.offset.y);
            this.buffer.writeUTF8Int(i3);
            this.buffer.writeUTF8Int(i4);
            this.buffer.writeStringJava2(CharSequence.Cast(s));
            this.buffer.insertUTF8Int(count, this.buffer.size() - count);
        }

        /// <summary>
        /// In textMode 4, a decorated font extends the pending underline or strike run and an
        /// undecorated one flushes it. Any other mode flushes both runs. When a decoration is
        /// tracked, style bits 4 and 8 are cleared from the font given to the font writer. Returns
        /// width unchanged.
        /// </summary>
        internal virtual int DrawString(string text, int x, int y, int textMode, int width, int height, int rotation, int color, int alignment, FontLayout layoutFont)
        {
            if (textMode == 4)
            {
                bool decorated = false;
                if (layoutFont.isUnderline())
                {
                    decorated = true;
                    this.TrackUnderline(x, y, rotation, alignment, layoutFont, width);
                }
                else
                {
                    this.DrawLeftLine();
                }

                if (layoutFont.IsStrikethrough())
                {
                    decorated = true;
                    this.TrackStrikethrough(x, y, rotation, alignment, layoutFont, width);
                }
                else
                {
                    this.DrawTopLine();
                }

                if (decorated)
                {
                    layoutFont = new FontLayout(layoutFont.GetMetrics(), layoutFont.getColor(), layoutFont.GetStyle() & -5 & -9);
                }
            }
            else
            {
                this.DrawLeftLine();
                this.DrawTopLine();
            }

            // Alignment 0 is treated as 4 only after the font run is fetched. The orientation adds
            // alignment modulo 4, times 512, to the rotation. Rotation 90 with alignment 2 gives
            // 1114, and with alignment 4 it gives 90.
            int num = this.fontWriter.GetOrAddRun(layoutFont);
            if (alignment == 0)
            {
                alignment = 4;
            }

            this.SetFont(num);
            this.setColor(color);
            // Font and colour changes are written to the buffer ahead of record 31, so they
            // precede the text record.
            this.buffer.writeUTF8Int(31);
            int count = this.buffer.size();
            this.buffer.writeUTF8Int(x + this.offset.x);
            this.buffer.writeUTF8Int(y + this.offset.y);
            this.buffer.writeUTF8Int(textMode);
            int orientation = rotation + alignment % 4 * 512;
            this.buffer.writeUTF8Int(orientation);
            this.buffer.writeUTF8Int(width);
            this.buffer.writeUTF8Int(height);
            this.buffer.writeStringJava2(CharSequence.Cast(text));
            this.buffer.insertUTF8Int(count, this.buffer.size() - count);
            return width;
        }

        /// <summary>
        /// Writes record 36 with position, size, five zero fields, the byte count and the raw
        /// bytes. A zero or negative width or height writes nothing. barr must not be null, because
        /// its length is read.
        /// </summary>
        internal void WriteRawImage(byte[] barr, int x, int y, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return;
            }

            this.BeginChunk(36);
            this.buffer.writeUTF8Int(x + this.offset.x);
            this.buffer.writeUTF8Int(y + this.offset.y);
            this.buffer.writeUTF8Int(width);
            this.buffer.writeUTF8Int(height);
            this.buffer.writeUTF8Int(0);
            this.buffer.writeUTF8Int(0);
            this.buffer.writeUTF8Int(0);
            this.buffer.writeUTF8Int(0);
            this.buffer.writeUTF8Int(0);
            this.buffer.writeUTF8Int(barr.Length);
            this.buffer.write(barr);
            this.EndChunk();
        }

        /// <summary>
        /// Shifts a vertical line by half the line width in x, and a horizontal one by half in y.
        /// For example, lineWidth 20 with x1 = x2 = 100 draws at x 110. A single point takes the
        /// vertical branch, and diagonals are unchanged. The left side style is written as the line
        /// style.
        /// </summary>
        public virtual void DrawLine(int x1, int y1, int x2, int y2, BoxStyle style)
        {
            int lineWidth = style.getLineWidth();
            if (x1 == x2)
            {
                x2 = (x1 = x1 + lineWidth / 2);
            }
            else if (y1 == y2)
            {
                y2 = (y1 = y1 + lineWidth / 2);
            }

            this.setColor(style.getForeColor());
            this.buffer.writeUTF8Int(45);
            int count = this.buffer.size();
            this.buffer.writeUTF8Int(x1 + this.offset.x);
            this.buffer.writeUTF8Int(y1 + this.offset.y);
            this.buffer.writeUTF8Int(x2 + this.offset.x);
            this.buffer.writeUTF8Int(y2 + this.offset.y);
            this.buffer.writeUTF8Int(style.getLeftStyle());
            this.buffer.writeUTF8Int(lineWidth);
            this.buffer.insertUTF8Int(count, this.buffer.size() - count);
        }

        /// <summary>
        /// Inserts the size of everything written since the last BeginChunk at chunkStart. Without
        /// a matching BeginChunk it would use a stale position.
        /// </summary>
        internal void EndChunk()
        {
            this.buffer.insertUTF8Int(this.chunkStart, this.buffer.size() - this.chunkStart);
        }

        /// <summary>
        /// With no paint, this falls back to a plain fore colour. A paint that differs from the
        /// cached one writes a gradient record (20) or a texture record (22). Any other Paint type
        /// writes nothing but is still cached. While a paint is cached, the next setColor call
        /// always writes, because forePaint is not null.
        /// </summary>
        internal virtual void SetPaint(int color, Paint paint)
        {
            if (paint == null)
            {
                this.setColor(color);
            }
            else if (!paint.Equals(this.forePaint))
            {
                if (paint is GradientPaint)
                {
                    this.WriteGradientPaint(20, (GradientPaint)paint);
                }
                else if (paint is TexturePaint)
                {
                    this.WriteTexturePaint(22, (TexturePaint)paint);
                }

                this.foreColor = color;
                this.forePaint = paint;
            }
        }

        /// <summary>
        /// Works like SetPaint but for the back colour, using records 21 and 23 and the backPaint
        /// cache.
        /// </summary>
        internal virtual void SetBackPaint(int color, Paint paint)
        {
            if (paint == null)
            {
                this.SetBackColor(color);
            }
            else if (!paint.Equals(this.backPaint))
            {
                if (paint is GradientPaint)
                {
                    this.WriteGradientPaint(21, (GradientPaint)paint);
                }
                else if (paint is TexturePaint)
                {
                    this.WriteTexturePaint(23, (TexturePaint)paint);
                }

                this.backColor = color;
                this.backPaint = paint;
            }
        }

        /// <summary>
        /// Writes tag i and marks where the chunk body starts. Every call needs a later EndChunk
        /// before another BeginChunk.
        /// </summary>
        internal void BeginChunk(int i)
        {
            this.buffer.writeUTF8Int(i);
            this.chunkStart = this.buffer.size();
        }

        /// <summary>
        /// Writes record 16 only when the font-run index changes.
        /// </summary>
        internal virtual void SetFont(int i)
        {
            if (this.font != i)
            {
                this.WriteIntChunk(16, i);
                this.font = i;
            }
        }

        /// <summary>
        /// Writes record 102 only when the dash value changes.
        /// </summary>
        internal virtual void SetDash(int i)
        {
            if (this.dash != i)
            {
                this.WriteIntChunk(102, i);
                this.dash = i;
            }
        }

        /// <summary>
        /// Updates the dash cache without writing, so a following SetDash with the same value emits
        /// nothing.
        /// </summary>
        internal virtual void CacheDash(int i)
        {
            this.dash = i;
        }

        /// <summary>
        /// Writes four values and inserts their byte size before them. Callers write the tag first
        /// and must already have added the offset to x and y.
        /// </summary>
        internal void WriteRect(int x, int y, int width, int height)
        {
            int position = this.buffer.size();
            this.buffer.writeUTF8Int(x);
            this.buffer.writeUTF8Int(y);
            this.buffer.writeUTF8Int(width);
            this.buffer.writeUTF8Int(height);
            this.buffer.insertUTF8Int(position, this.buffer.size() - position);
        }

        private void ResetUnderline()
        {
            this.underlineStartX = this.underlineStartY = this.underlineEndX = this.underlineThickness = this.underlineOffset = -1;
        }

        private void ResetStrikethrough()
        {
            this.strikeEndX = this.strikeStartX = this.strikeStartY = this.strikeThickness = this.strikeOffset = -1;
        }

        /// <summary>
        /// Extends the strike run for one text piece, or starts a new one. A pending run is drawn
        /// first when the new piece is on another baseline or needs a different offset. For
        /// rotation 270 with alignment 2, a piece whose x plus ascent and leading equals the run
        /// start counts as the same line.
        /// </summary>
        private void TrackStrikethrough(int x, int y, int rotation, int alignment, FontLayout layoutFont, int width)
        {
            // Example with GetSize() = 100: the default offset is 100 / 3.564 = 28 and the thickness is
            // 100 / 20.08 = 4, both truncated. Alignments other than 0 and 4 use half the ascent
            // instead.
            int offsetValue = ByteCodeHelper.f2i(layoutFont.GetMetrics().GetSize() / 3.564151f);
            switch (alignment)
            {
                case 4:
                case 0:
                    break;
                default:
                    offsetValue = layoutFont.GetMetrics().getAscent() / 2;
                    break;
            }

            int thickness = ByteCodeHelper.f2i(layoutFont.GetMetrics().GetSize() / 20.078432f);
            bool interrupted;
            if (rotation == 90 || rotation == 270)
            {
                interrupted = this.strikeStartX != -1 && x != this.strikeStartX;
                if (rotation == 270 && alignment == 2)
                {
                    interrupted &= x + layoutFont.GetMetrics().getAscent() + layoutFont.GetMetrics().getLeading() != this.strikeStartX;
                }
            }
            else
            {
                interrupted = this.strikeStartY != -1 && y != this.strikeStartY;
            }

            if (interrupted || (this.strikeStartX != -1 && offsetValue != this.strikeOffset))
            {
                this.DrawTopLine();
            }

            // A new run fixes its start and the shared rotation and alignment, and later pieces
            // only move the end. For rotation 180 the start is x + width and each piece sets the
            // end to its own x.
            if (this.strikeStartX == -1)
            {
                this.strikeStartX = rotation == 180 ? x + width : x;
                this.strikeStartY = y;
                this.lineRotation = rotation;
                this.lineAlignment = alignment;
            }

            // Rotation 0 example: a piece at x 100 with width 200 gives start 100 and end 300. A
            // next piece at x 300 with width 50 moves the end to 350.
            switch (rotation)
            {
                case 90:
                    this.strikeEndX = this.strikeStartX;
                    this.strikeEndY = y - width;
                    break;
                case 180:
                    this.strikeEndX = x;
                    this.strikeEndY = this.strikeStartY;
                    break;
                case 270:
                    this.strikeEndX = this.strikeStartX;
                    this.strikeEndY = y + width;
                    break;
                default:
                    this.strikeEndX = x + width;
                    this.strikeEndY = this.strikeStartY;
                    break;
            }

            // Unlike the underline, offset and thickness take the latest piece's values. A change
            // of offset has already flushed the run above.
            this.strikeOffset = offsetValue;
            this.strikeThickness = thickness;
            this.strikeColor = layoutFont.getColor();
        }

        /// <summary>
        /// Merges pieces the same way as TrackStrikethrough, but only a baseline change flushes the
        /// run. For rotation 270 with alignment 2, a new run's start x is moved by ascent plus
        /// leading.
        /// </summary>
        private void TrackUnderline(int x, int y, int rotation, int alignment, FontLayout layoutFont, int width)
        {
            bool vertical = rotation == 90 || rotation == 270;
            bool interrupted;
            if (vertical)
            {
                interrupted = this.underlineStartX != -1 && x != this.underlineStartX;
                if (rotation == 270 && alignment == 2)
                {
                    interrupted &= x + layoutFont.GetMetrics().getAscent() + layoutFont.GetMetrics().getLeading() != this.underlineStartX;
                }
            }
            else
            {
                interrupted = this.underlineStartY != -1 && y != this.underlineStartY;
            }

            if (interrupted)
            {
                this.DrawLeftLine();
            }

            if (this.underlineStartX == -1)
            {
                if (rotation != 180)
                {
                    this.underlineStartX = x;
                    if (rotation == 270 && alignment == 2)
                    {
                        this.underlineStartX += layoutFont.GetMetrics().getAscent() + layoutFont.GetMetrics().getLeading();
                    }
                }
                else
                {
                    this.underlineStartX = x + width;
                }

                this.underlineStartY = y;
                this.lineRotation = rotation;
                this.lineAlignment = alignment;
            }

            switch (rotation)
            {
                case 90:
                    this.underlineEndX = this.underlineStartX;
                    this.underlineEndY = y - width;
                    break;
                case 180:
                    this.underlineEndX = x;
                    this.underlineEndY = this.underlineStartY;
                    break;
                case 270:
                    this.underlineEndX = this.underlineStartX;
                    this.underlineEndY = y + width;
                    break;
                default:
                    this.underlineEndX = x + width;
                    this.underlineEndY = this.underlineStartY;
                    break;
            }

            // Offset and thickness keep the largest value seen across the merged run, so mixed
            // font sizes share one line. Example with GetSize() = 100: offset 100 / 16.44 = 6,
            // thickness 7, or 10 when bold. f2i truncates.
            this.underlineOffset = Math.Max(this.underlineOffset, ByteCodeHelper.f2i(layoutFont.GetMetrics().GetSize() / 16.437788f));
            int thickness = !layoutFont.isBold()
                ? ByteCodeHelper.f2i(layoutFont.GetMetrics().GetSize() / 12.525581f)
                : ByteCodeHelper.f2i(layoutFont.GetMetrics().GetSize() / 9.65334f);
            this.underlineThickness = Math.Max(this.underlineThickness, thickness);
            this.underlineColor = layoutFont.getColor();
        }

        /// <summary>
        /// Writes both points as floats and both colours as getRGB values, then 1 when cyclic or 0
        /// otherwise, inside one chunk.
        /// </summary>
        private void WriteGradientPaint(int type, GradientPaint gradient)
        {
            this.BeginChunk(type);
            Point2D point1 = gradient.getPoint1();
            this.buffer.writeFloat((float)point1.getX());
            this.buffer.writeFloat((float)point1.getY());
            this.buffer.writeInt(gradient.getColor1().getRGB());
            Point2D point2 = gradient.getPoint2();
            this.buffer.writeFloat((float)point2.getX());
            this.buffer.writeFloat((float)point2.getY());
            this.buffer.writeInt(gradient.getColor2().getRGB());
            this.buffer.writeUTF8Int(gradient.isCyclic() ? 1 : 0);
            this.EndChunk();
        }

        /// <summary>
        /// A non-RGB image is first drawn into a TYPE_INT_RGB copy and then encoded as JPG.
        /// Encoding happens before BeginChunk, so an IOException leaves no partial chunk in the
        /// buffer. The error is passed to BaseUtils.error, and the caller still caches the paint.
        /// </summary>
        private void WriteTexturePaint(int type, TexturePaint texture)
        {
            try
            {
                ByteArrayOutputStream output = new ByteArrayOutputStream();
                BufferedImage image = texture.getImage();
                if (image.getType() != BufferedImage.TYPE_INT_RGB)
                {
                    BufferedImage rgbImage = new BufferedImage(image.getWidth(), image.getHeight(), BufferedImage.TYPE_INT_RGB);
                    Graphics graphics = rgbImage.createGraphics();
                    graphics.drawImage(image, 0, 0, null);
                    image = rgbImage;
                }

                ImageIO.write(image, "JPG", output);
                byte[] data = output.toByteArray();
                this.BeginChunk(type);
                Rectangle2D anchor = texture.getAnchorRect();
                this.buffer.writeFloat((float)anchor.getX());
                this.buffer.writeFloat((float)anchor.getY());
                this.buffer.writeFloat((float)anchor.getWidth());
                this.buffer.writeFloat((float)anchor.getHeight());
                this.buffer.writeUTF8Int(data.Length);
                this.buffer.write(data);
                this.EndChunk();
            }
            catch (IOException e)
            {
                BaseUtils.error(e);
            }
        }

        /// <summary>
        /// Writes the tag, a fixed size of 4, then the colour with its top byte inverted and its
        /// lowest and third bytes swapped. For example, 0x00112233 becomes 0xFF332211.
        /// </summary>
        private void WriteColor(int type, int color)
        {
            this.buffer.writeUTF8Int(type);
            this.buffer.writeUTF8Int(4);
            this.buffer.writeInt((~color & -16777216) | (color << 16 & 16711680) | (color & 65280) | (color >> 16 & 255));
        }

        /// <summary>
        /// Writes the tag and the value, then inserts the value's byte size between them.
        /// </summary>
        private void WriteIntChunk(int type, int value)
        {
            this.buffer.writeUTF8Int(type);
            int position = this.buffer.size();
            this.buffer.writeUTF8Int(value);
            this.buffer.insertUTF8Int(position, this.buffer.size() - position);
        }

        /// <summary>
        /// Writes record 18 when the colour changes or a back paint is active, and clears the paint
        /// cache. A plain colour therefore replaces a gradient or texture even when the number
        /// matches.
        /// </summary>
        private void SetBackColor(int i)
        {
            if (this.backColor != i || this.backPaint != null)
            {
                this.WriteColor(18, i);
                this.backColor = i;
                this.backPaint = null;
            }
        }

        /// <summary>
        /// A value of -1 only clears the cache without writing, so the next real stroke index is
        /// always written.
        /// </summary>
        internal virtual void SetStroke(int i)
        {
            if (this.stroke != i)
            {
                if (i != -1)
                {
                    this.WriteIntChunk(19, i);
                }

                this.stroke = i;
            }
        }

        /// <summary>
        /// Writes record 17 for the fore colour, using the same rule as SetBackColor with the
        /// foreColor and forePaint caches.
        /// </summary>
        private void setColor(int i)
        {
            if (this.foreColor != i || this.forePaint != null)
            {
                this.WriteColor(17, i);
                this.foreColor = i;
                this.forePaint = null;
            }
        }

        /// <summary>
        /// Writes record 48 followed by the rectangle. The callers in this class pass coordinates
        /// that already include the offset.
        /// </summary>
        private void FillRect(int x, int y, int width, int height)
        {
            this.buffer.writeUTF8Int(48);
            this.WriteRect(x, y, width, height);
        }
    }
}
