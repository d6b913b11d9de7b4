/*
 * Places the laid-out contents of an element's text lines on a renderer, one line after another.
 * Initialize must run first: it records the element box, rotation, font metrics and glyph
 * orientation, and resets the vertical state. Accepts is then called once for each TextLine, in
 * order, because accumulatedHeight, pendingSpaces and lineSpacing carry over from one line to the
 * next. For each line, Accepts picks a starting cursor from the alignment and may emit a leading
 * LineBreak. It then walks the elements forward or backward, sends text runs to PlaceTextRun and
 * places every other element itself, mapping (cursorX, baseline) into the rotated box before each
 * renderer.ArrangeLayout call.
 */
using System.Runtime.CompilerServices;
using cytanor.font.layout;
using cytanor.report.layout;
using IKVM.Attributes;
using java.util;

namespace cytanor.report
{
    [SourceFile("SourceFile")]
    public class LineLayouter : ChunkFilter
    {
        internal int originX;

        internal int originY;

        internal int elementWidth;

        internal int elementHeight;

        internal int rotation;

        /// <summary>
        /// Counts line advances made while lineSpacing was still 0; they are multiplied out once a
        /// line reports a nonzero spacing.
        /// </summary>
        internal int pendingSpaces;

        /// <summary>
        /// Vertical offset from the element's top to the top of the current line, summed across
        /// Accepts calls.
        /// </summary>
        internal int accumulatedHeight;

        /// <summary>
        /// Position along the line before rotation; it moves right for forward lines and left for
        /// reversed ones.
        /// </summary>
        internal int cursorX;

        internal int baseline;

        /// <summary>
        /// Length available in the text direction; it is the element height when the rotation is 90
        /// or 270.
        /// </summary>
        internal int lineWidth;

        /// <summary>
        /// Advance used between lines; it takes the first nonzero spacing seen and is reassigned at
        /// the end of Accepts.
        /// </summary>
        internal int lineSpacing;

        internal ReportRendererBase renderer;

        /// <summary>
        /// When true, right-aligned lines (alignment 3) start at the right edge and are walked in
        /// reverse element order.
        /// </summary>
        internal bool rightAligned;

        /// <summary>
        /// When true, positions are computed as if the rotation were 0.
        /// </summary>
        internal bool horizontal;

        private int glyphOrientation;

        /// <summary>
        /// Set from the element's layout in Initialize, then overwritten by the font of each placed
        /// text run; non-text elements are placed unrotated while it is null.
        /// </summary>
        private FontMetrics fontMetrics;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 128, 129, 69, 233, 49, 168, 104, 232, 161, 22, 232, 158, 246, 104, 104})]
        public LineLayouter(bool alignRight, bool keepHorizontal)
        {
            int num = alignRight ? 1 : 0;
            int num2 = keepHorizontal ? 1 : 0;
            lineSpacing = 0;
            rightAligned = true;
            horizontal = false;
            fontMetrics = null;
            // Both flags end up equal to the arguments; the other position fields stay at zero or
            // null until Initialize.
            rightAligned = ((num != 0) ? true : false);
            horizontal = ((num2 != 0) ? true : false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 129, 130, 233, 53, 168, 104, 232, 161, 22, 232, 158, 243})]
        internal LineLayouter()
        {
            lineSpacing = 0;
            rightAligned = true;
            horizontal = false;
            fontMetrics = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 126, 98, 109, 109, 114, 109, 109, 136, 127, 13, 104, 104, 104, 104, 136, 105, 109, 100, 173, 105, 146})]
        internal virtual void Initialize(Element element, ReportRendererBase reportRenderer)
        {
            originX = element.getX();
            originY = element.getY();
            rotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)element);
            elementWidth = element.getWidth();
            elementHeight = element.getHeight();
            renderer = reportRenderer;
            // For example, a 200x50 element rotated 90 gives lineWidth 50.
            lineWidth = ((rotation == 90 || rotation == 270) ? elementHeight : elementWidth);
            accumulatedHeight = 0;
            cursorX = 0;
            baseline = 0;
            pendingSpaces = 0;
            lineSpacing = 0;
            // fontMetrics changes only when a layout exists; otherwise it keeps the value from
            // earlier use of this instance.
            if (element is AbstractFontElement)
            {
                FontLayout layout = ((AbstractFontElement)element).GetLayout();
                if (layout != null)
                {
                    fontMetrics = layout.GetMetrics();
                }
            }

            if (element is TextProperties)
            {
                glyphOrientation = ((TextProperties)element).getGlyphOrientation();
            }
        }

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 57, 162, 101, 109, 104, 104, 171, 115, 102, 142, 113, 111, 143, 110, 201, 101, 143, 121, 113, 99,
            107, 106, 153, 110, 113, 143, 114
        })]
        private void PlaceTextRun(TextRun run, int alignment, int spacing, int descent, int orientation)
        {
            int num = 0;
            int num2 = 0;
            FontMetrics metrics = run.GetFont().GetMetrics();
            fontMetrics = metrics;
            int num3 = baseline;
            if (orientation == 2 || orientation == 1)
            {
                // Moves the top of the run relative to the baseline; with baseline 100, descent 4,
                // spacing 20 and ascent 12 this gives 100+4-(20-12)/2 = 100.
                num3 += descent - (spacing - metrics.getAscent()) / 2;
            }
            else if (orientation == 3)
            {
                // Same inputs here give 100+(12-20)/2 = 96.
                num3 += (metrics.getAscent() - spacing) / 2;
            }

            // For 180 both axes are mirrored; for 90 x comes from the baseline and y runs up from
            // the bottom; for 270 x runs in from the right and y runs down from the top.
            if (rotation == 0 || horizontal)
            {
                num = originX + cursorX;
                num2 = originY + num3;
            }
            else if (rotation == 180)
            {
                int num4 = run.getWidth();
                if (alignment == 4)
                {
                    num4 = metrics.stringWidth(run.getText());
                }

                // Subtracting the width puts the mirrored run's far edge at the mirrored cursor;
                // alignment 4 uses the measured string width instead.
                num = originX + elementWidth - cursorX - num4;
                num2 = originY + elementHeight - num3;
            }
            else if (rotation == 90)
            {
                num = originX + num3;
                num2 = -cursorX + originY + elementHeight;
            }
            else if (rotation == 270)
            {
                num = originX + elementWidth - num3;
                num2 = cursorX + originY;
            }

            renderer.ArrangeLayout(run, num, num2, alignment);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.layout.RtfParseException" })]
        [LineNumberTable(new byte[]
        {
            159, 119, 130, 104, 100, 105, 136, 187, 136, 148, 115, 189, 136, 104, 150, 99, 118, 134, 104, 137, 109, 116,
            201, 214, 109, 148, 106, 246, 69, 99, 104, 106, 148, 180, 105, 148, 132, 105, 100, 165, 100, 127, 5, 110,
            105, 110, 110, 113, 100, 100, 196, 105, 127, 2, 100, 159, 0, 138, 100, 149, 102, 137, 138, 170, 101, 187,
            151, 100, 176, 100, 166, 255, 0, 70, 116, 116, 105, 175, 102, 142, 127, 2, 179, 113, 230, 69, 103, 105, 117,
            112, 149, 110, 119, 153, 107, 112, 154, 110, 119, 176, 110, 106, 110, 159, 12, 112, 112, 131, 114, 104, 131,
            109, 208, 102, 110, 106, 159, 22, 101, 146, 101, 146, 112, 131, 131, 227, 70, 115, 181, 105, 136, 103, 103,
            134, 101, 105, 110, 242, 73, 168, 116, 115, 157, 145, 175
        })]
        public override bool Accepts(TextLine line)
        {
            // With 2 pending spaces and a line spacing of 240, 480 is added here before this
            // line's baseline is set.
            int spacing = line.GetLineSpacing();
            if (spacing != 0)
            {
                if (lineSpacing == 0)
                {
                    lineSpacing = spacing;
                }

                accumulatedHeight += pendingSpaces * lineSpacing;
                pendingSpaces = 0;
            }

            // The baseline is the line top plus the ascent; orientations 1 and 2 also add half the
            // descent plus the leading.
            baseline = accumulatedHeight + line.getAscent();
            if (glyphOrientation == 2 || glyphOrientation == 1)
            {
                baseline += line.getDescent() / 2 + line.getLeading();
            }

            ArrayList elements = line.GetElements();
            int alignment = line.GetIndentMode();
            int reverse;
            if (alignment == 2)
            {
                reverse = 0;
                // Centred: with remaining width 100 and left indent 10, the cursor starts at 60.
                cursorX = line.GetRemainingWidth() / 2 + line.getLeftIndent();
            }
            else if (alignment == 3)
            {
                // Right-aligned lines start at lineWidth minus the right indent and are walked
                // backward when rightAligned is set; otherwise they start at remaining width plus
                // left indent and are walked forward.
                reverse = (rightAligned ? 1 : 0);
                if (rightAligned)
                {
                    cursorX = lineWidth;
                    cursorX -= line.getRightIndent();
                    if (line.IsHidden())
                    {
                        // This subtraction cancels the first-line indent added below, so the
                        // reversed right edge is not moved by it.
                        cursorX -= line.getFirstLineIndent();
                    }
                }
                else
                {
                    cursorX = line.GetRemainingWidth();
                    cursorX += line.getLeftIndent();
                }

                if (glyphOrientation == 2)
                {
                    cursorX -= line.getLeading();
                }
            }
            else
            {
                reverse = 0;
                cursorX = 0;
                if (glyphOrientation == 1)
                {
                    cursorX += line.getLeading();
                }

                cursorX += line.getLeftIndent();
            }

            if (line.IsHidden())
            {
                cursorX += line.getFirstLineIndent();
            }

            int first = 1;
            int count = elements.size();
            int index = 0;
            int remaining = count;
            int atStart = 1;
            // A soft break carrying the line's format goes out first, unless element 0 is already
            // a LineBreak; a line with no elements gets one only when keep-with-next is set.
            if (line.IsKeepWithNext() || count > 0)
            {
                if (count <= 0 || !(elements.@get(0) is LineBreak))
                {
                    LineBreak lineBreak = new LineBreak(line.GetFormat());
                    lineBreak.SetSoftBreak(true);
                    lineBreak.SetSpaced(line.IsKeepWithNext());
                    lineBreak.SetKeepLines(line.IsBreakBefore());
                    renderer.ArrangeLayout(lineBreak, 0, 0, alignment);
                    if (reverse != 0)
                    {
                        atStart = 0;
                        // Since element 0 is not a break here, traversal starts at index 1, that
                        // is, at element count-1.
                        index = 1;
                    }
                }
            }

            while (remaining > 0)
            {
                // Reversed order for count 3: with an inserted break, indexes 1,2,3 fetch elements
                // 2,1,0; if element 0 is a break, atStart fetches it first, then elements 2 and 1.
                // Each element is visited once.
                LayoutElement element = (LayoutElement)elements.@get((reverse == 0) ? index : ((atStart == 0) ? (count - index) : 0));
                atStart = 0;
                // The offset acts as a type code: 1 text run, 2 line break, 3 bullet, 6 image,
                // anything else placed generically.
                int type = element.GetOffset();
                if (type == 1)
                {
                    TextRun run = (TextRun)element;
                    if (reverse != 0)
                    {
                        // In reverse order the cursor moves left before placement, so the run's
                        // left edge sits at the cursor.
                        cursorX -= run.getWidth();
                    }

                    // "Last" is by visiting order, which on reversed lines is the leftmost
                    // element.
                    if (remaining == 1)
                    {
                        run.SetLast(true);
                    }

                    run.SetFirst(first != 0);
                    // The width is read before any alignment-4 remeasure, so the cursor advances
                    // by the original width.
                    int width = run.getWidth();
                    if (alignment == 4)
                    {
                        run.setWidth(run.GetMetrics().stringWidth(run.getText()));
                    }

                    PlaceTextRun(run, alignment, spacing, line.getDescent(), glyphOrientation);
                    if (reverse == 0)
                    {
                        cursorX += width;
                    }

                    first = 0;
                }
                else if (type == 2)
                {
                    // A break advances one line unless the line overflowed; soft breaks advance
                    // only with keep-with-next. If no spacing is known yet, the advance is counted
                    // in pendingSpaces instead.
                    if (!line.IsOverflowed() && (line.IsKeepWithNext() || !((LineBreak)element).IsSoftBreak()))
                    {
                        accumulatedHeight += lineSpacing;
                        baseline += lineSpacing;
                        if (lineSpacing == 0)
                        {
                            pendingSpaces++;
                        }
                    }

                    if (remaining == 1)
                    {
                        element.SetLast(line.IsBreakBefore());
                    }

                    ((LineBreak)element).SetSpaced(line.IsKeepWithNext() && !line.IsOverflowed());
                    ((LineBreak)element).SetKeepLines(line.IsBreakBefore());
                    renderer.ArrangeLayout(element, 0, 0, alignment);
                }
                else
                {
                    // Reversed bullets and tabs move the cursor before placement, as text runs do;
                    // an image is shifted left by its own width below.
                    if (reverse != 0 && type != 6)
                    {
                        cursorX -= element.getWidth();
                    }

                    int num6 = 0;
                    int num7 = 0;
                    FontMetrics metrics = fontMetrics;
                    // Same mapping as PlaceTextRun but from the unadjusted baseline; with no font
                    // metrics known, the element is placed as if the rotation were 0.
                    if (rotation == 0 || horizontal || metrics == null)
                    {
                        num6 = originX + cursorX;
                        num7 = originY + baseline;
                    }
                    else if (rotation == 180)
                    {
                        num6 = originX + elementWidth - cursorX;
                        num7 = originY + elementHeight - baseline;
                    }
                    else if (rotation == 90)
                    {
                        num6 = originX + baseline;
                        num7 = -cursorX + originY + elementHeight;
                    }
                    else if (rotation == 270)
                    {
                        num6 = originX + elementWidth - baseline;
                        num7 = cursorX + originY;
                    }

                    if (type == 3)
                    {
                        BulletChunk bullet = (BulletChunk)element;
                        // Only bullets whose second offset is at most 2 are shifted, by fixed
                        // amounts built from 45 and their ascent; rotation 0 leaves them in place.
                        if (bullet.GetOffset2() <= 2)
                        {
                            switch (rotation)
                            {
                                case 90:
                                    num7 += bullet.GetAscent() - 45;
                                    num6 -= bullet.GetAscent() + 45;
                                    break;
                                case 180:
                                    num7 += 2 * bullet.GetAscent() - 45;
                                    num6 += -45;
                                    break;
                                case 270:
                                    num7 += bullet.GetAscent();
                                    num6 += bullet.GetAscent() - 45;
                                    break;
                            }
                        }
                    }
                    else if (type == 6)
                    {
                        ImageElement image = (ImageElement)element;
                        // Images are adjusted only at rotation 0: shifted left by all or half of
                        // width*15 for right or centred alignment, and raised by height*15.
                        if (rotation == 0)
                        {
                            if (alignment == 3)
                            {
                                num6 -= image.getWidth() * 15;
                            }
                            else if (alignment == 2)
                            {
                                num6 -= image.getWidth() * 15 / 2;
                            }

                            num7 -= image.getHeight() * 15;
                        }
                    }

                    renderer.ArrangeLayout(element, num6, num7, alignment);
                    if (reverse == 0)
                    {
                        cursorX += element.getWidth();
                    }
                }

                // The overflow flag is cleared after the first element, so only that element sees
                // it and later breaks advance normally.
                if (line.IsOverflowed())
                {
                    line.SetOverflowed(false);
                }

                index++;
                remaining--;
            }

            // A line with zero spacing still resets lineSpacing when its format has zero absolute
            // or relative spacing.
            if (spacing != 0 || (line.GetFormat() != null && (line.GetFormat().getLineSpacingAbsolute() == 0 || line.GetFormat().getLineSpacingRelative() == 0f)))
            {
                lineSpacing = spacing;
            }

            accumulatedHeight += lineSpacing;
            // Matches the baseline adjustment made for orientations 1 and 2, so the next line
            // starts below this one's extra space.
            if (glyphOrientation == 2 || glyphOrientation == 1)
            {
                accumulatedHeight += line.getDescent() / 2 + line.getLeading();
            }

            // An empty line with no spacing yet is recorded and paid for once a later line brings
            // a nonzero spacing.
            if (lineSpacing == 0 && line.isEmpty())
            {
                pendingSpaces++;
            }

            return true;
        }
    }
}
