/*
 * Draws a cross-tab's grid lines, filled shapes and description-cell elements into an SVG report
 * by forwarding the work to a shared SvgReportRenderer and a GraphicsSVG it creates. The Begin/End
 * methods decide when the GraphicsSVG exists: BeginCrosstab creates it, BeginSummary and
 * EndCrosstab replace it with a new one, and EndSummary disposes it. DrawShape and DrawGridLine
 * draw through that graphics field, so they need one of the creating calls to have come first.
 * DrawDescription and RenderCrossTab go through the renderer, and DrawDescription moves the
 * renderer's row and column indexes only for the length of the call.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.@base;
using cytanor.lib.util;
using cytanor.graphics;

namespace cytanor.report
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class CrossTabSvgRenderer : global::java.lang.Object, cytanor.report.renderer.doc.controller.ICrossTabGridController
    {
        /// <summary>
        /// Fallback colour for values that ColorUtils.toJavaColor cannot convert. It is white with
        /// alpha 0, set in the static constructor, so shapes and lines given such a value draw as
        /// invisible.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        private static global::java.awt.Color transparentColor;

        /// <summary>
        /// Shared report renderer. It supplies the row and column indexes, creates the graphics,
        /// and receives every element this class forwards.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private SvgReportRenderer renderer;

        /// <summary>
        /// Current drawing surface, or null when none is open. The Begin/End lifecycle methods
        /// create and replace it, and DrawShape and DrawGridLine read it without a null check.
        /// </summary>
        private GraphicsSVG graphics;

        [MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
        public static void ResetStatics()
        {
        }

        /// <summary>
        /// Converts a packed colour value to a Java colour. When ColorUtils gives null, it returns
        /// the shared transparent colour instead of null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			118,
			162,
			104,
			100,
			135
		})]
        internal static global::java.awt.Color ToColor(int value)
        {
            global::java.awt.Color color = cytanor.lib.util.ColorUtils.toJavaColor(value);
            if (color == null)
            {
                return CrossTabSvgRenderer.transparentColor;
            }
            return color;
        }

        /// <summary>
        /// Builds a butt-capped, miter-joined stroke whose line width is format.width. Style 3
        /// gives equal dashes and gaps of 5 × width (width 2 gives 10 on, 10 off). Style 4 gives a
        /// single dash entry of 1 × width, so dots and gaps are equal. Style 2 and every other
        /// value give a plain solid stroke; for style 2, DrawGridLine makes the second line itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			114,
			98,
			159,
			0,
			127,
			11,
			155,
			131,
			121,
			155,
			131,
			112,
			131,
			176
		})]
        internal static global::java.awt.Stroke CreateStroke(CrossTabGridLineFormat format)
        {
            switch (format.style)
            {
                case 3:
                {
                    global::java.awt.Stroke dashed = (global::java.awt.Stroke)new global::java.awt.BasicStroke((float)format.width, 0, 0, 10.0f, (float[])new float[]
                    {
						(float)(5.0f * (float)format.width),
						(float)(5.0f * (float)format.width)
					}, 0.0f);
                    return dashed;
                }
                case 4:
                {
                    global::java.awt.Stroke dotted = (global::java.awt.Stroke)new global::java.awt.BasicStroke((float)format.width, 0, 0, 10.0f, (float[])new float[]
                    {
						(float)(1.0f * (float)format.width)
					}, 0.0f);
                    return dotted;
                }
                case 2:
                {
                    global::java.awt.Stroke doubleLine = (global::java.awt.Stroke)new global::java.awt.BasicStroke((float)format.width, 0, 0);
                    return doubleLine;
                }
            }
            global::java.awt.Stroke solid = (global::java.awt.Stroke)new global::java.awt.BasicStroke((float)format.width, 0, 0);
            return solid;
        }

        /// <summary>
        /// Opens a new GraphicsSVG translated by the renderer's current indexes, with the row index
        /// as the x offset and the column index as the y offset. It sets a device clip from the
        /// origin to Integer.MAX_VALUE in both directions so nothing in the positive area is cut
        /// off. Any earlier graphics is overwritten without being disposed, so callers dispose it
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			81,
			98,
			109,
			109,
			127,
			1,
			127,
			4,
			111
		})]
        internal virtual void CreateGraphics()
        {
            int row = this.renderer.GetRowIndex();
            int column = this.renderer.GetColumnIndex();
            this.graphics = (GraphicsSVG)(object)this.renderer.CreateGraphics(global::java.awt.geom.AffineTransform.getTranslateInstance(row, column));
            global::java.awt.geom.Rectangle2D.Double clip = new global::java.awt.geom.Rectangle2D.Double((double)0.0f, (double)0.0f, 2.147483647E+09, 2.147483647E+09);
            this.graphics.setDeviceClip(clip);
            return;
        }

        /// <summary>
        /// Disposes and clears the graphics. It does nothing when none is open, so calling it twice
        /// is harmless.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			78,
			66,
			105,
			108,
			136
		})]
        internal virtual void DisposeGraphics()
        {
            if (this.graphics != null)
            {
                this.graphics.dispose();
                this.graphics = null;
            }
        }

        /// <summary>
        /// Only stores the renderer; no graphics exists until BeginCrosstab runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105,
			104
		})]
        internal CrossTabSvgRenderer(SvgReportRenderer renderer)
        {
            this.renderer = renderer;
        }

        /// <summary>
        /// Fills the shape with the converted colour on the current graphics. The colour stays set
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			114,
			111
		})]
        public virtual void DrawShape(global::java.awt.Shape shape, int color)
        {
            this.graphics.setColor(CrossTabSvgRenderer.ToColor(color));
            this.graphics.fill(shape);
            return;
        }

        /// <summary>
        /// Hands the element to the renderer's clipped-element path with a fixed second argument of
        /// 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			111
		})]
		[IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void RenderElement(Element element)
        {
            this.renderer.RenderClippedElement(element, 0);
        }

        /// <summary>
        /// Draws a grid line with the format's colour and stroke and moves it by half the line
        /// width across its direction. The line object passed in is changed in place and keeps its
        /// final position. The previous stroke is restored at the end, but the colour is left as
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			104,
			136,
			136,
			109,
			119,
			141,
			100,
			111,
			196,
			116,
			101,
			159,
			10,
			159,
			8,
			141,
			104,
			102,
			101,
			159,
			10,
			159,
			8,
			141,
			111
		})]
        public virtual void DrawGridLine(global::java.awt.geom.Line2D line, CrossTabGridLineFormat format)
        {
            int style = format.style;
            int width = format.width;
            global::java.awt.Stroke stroke = CrossTabSvgRenderer.CreateStroke(format);
            global::java.awt.Stroke oldStroke = this.graphics.getStroke();
            this.graphics.setColor(CrossTabSvgRenderer.ToColor(format.color));
            this.graphics.setStroke(stroke);
            bool horizontal = false;
            // A line counts as horizontal only when both y values are exactly equal; anything
            // else, including diagonals, is shifted along x.
            if (line.getY1() == line.getY2())
            {
                horizontal = true;
            }
            // Integer truncation: width 3 gives a shift of 1, and width 1 gives 0.
            int half = (int)(0.5 * width);
            if (horizontal)
            {
                line.setLine(line.getX1(), line.getY1() + half, line.getX2(), line.getY2() + half);
            }
            else
            {
                line.setLine(line.getX1() + half, line.getY1(), line.getX2() + half, line.getY2());
            }
            this.graphics.draw(line);
            // Style 2 draws a second copy of the same stroke 2 × width further along from the
            // already shifted line. For width 3, the copies sit 1 and 7 units from the original
            // position.
            if (style == 2)
            {
                int gap = 2 * width;
                if (horizontal)
                {
                    line.setLine(line.getX1(), line.getY1() + gap, line.getX2(), line.getY2() + gap);
                }
                else
                {
                    line.setLine(line.getX1() + gap, line.getY1(), line.getX2() + gap, line.getY2());
                }
                this.graphics.draw(line);
            }
            this.graphics.setStroke(oldStroke);
            return;
        }

        /// <summary>
        /// Renders each non-suppressed element of a description section, choosing the renderer call
        /// by element type. During the call the renderer's row and column indexes are moved by x
        /// and y. The finally block puts them back even when an element throws a ReportException.
        /// Returns at once for an empty section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			107,
			66,
			104,
			101,
			162,
			109,
			109,
			102,
			135,
			109,
			142,
			108,
			107,
			106,
			134,
			137,
			159,
			57,
			106,
			106,
			147,
			112,
			134,
			125,
			134,
			127,
			10,
			57,
			134,
			134,
			127,
			10,
			57,
			134,
			131,
			127,
			2,
			131,
			127,
			4,
			131,
			243,
			31,
			238,
			102,
			109,
			109,
			4,
			131,
			99
		})]
        public virtual void DrawDescription(CrossTabDescriptionSection section, int height, Adornment adornment, int x, int y)
        {
            int count = section.getReportElementsCount();
            if (count <= 0)
            {
                return;
            }
            int oldRow = this.renderer.GetRowIndex();
            int oldColumn = this.renderer.GetColumnIndex();
            // The renderer indexes are offset here, while line and box elements below add column
            // to their y coordinates on their own.
            int row = oldRow + x;
            int column = oldColumn + y;
            try
            {
                this.renderer.SetRowIndex(row);
                this.renderer.SetColumnIndex(column);
                int index = 0;
                do
                {
                    if (index >= count)
                    {
                        break;
                    }
                    Element element = section.getReportElement(index);
                    if (!cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressed(element))
                    {
                        // Growth is turned off so each element keeps its designed size inside the
                        // fixed-height cell.
                        element.setCanGrow(false);
                        int type = element.getType();
                        if (type == 35)
                        {
                            Text text = (Text)(object)element;
                            // A text element with no paragraphs gets one empty paragraph before
                            // WriteLabel, which receives the full cell height.
                            if (text.getParagraphCount() == 0)
                            {
                                text.addParagraph().addTextPart("");
                            }
                            this.renderer.WriteLabel(text, height);
                        }
                        else if (type == 36)
                        {
                            // Field elements receive the height left below their own top edge,
                            // e.g. a cell of 40 with the field at y 10 gives 30.
                            this.renderer.WriteField((FieldElement)(object)element, height - element.getY());
                        }
                        else if (type == 37)
                        {
                            // Both endpoints are shifted down by the column offset; the final
                            // false is passed through unchanged. The box branch below uses the
                            // same coordinates.
                            this.renderer.DrawLine(element.getX(), element.getY() + column, element.getX() + element.getWidth(), element.getY() + element.getHeight() + column, (Line)(object)element, false);
                        }
                        else if (type == 38)
                        {
                            this.renderer.DrawLineElement(element.getX(), element.getY() + column, element.getX() + element.getWidth(), element.getY() + element.getHeight() + column, (Box)(object)element, false);
                        }
                        else if (type == 46)
                        {
                            // Picture elements go through MeasureElement with the element's own
                            // height. Database pictures in the next branch go through
                            // ArrangeContent with the remaining cell height instead.
                            this.renderer.MeasureElement(new PictureElementState(null, (Picture)(object)element), element.getHeight());
                        }
                        else if (type == 48)
                        {
                            this.renderer.ArrangeContent(new PictureElementState(null, (DatabasePicture)(object)element), height - element.getY());
                        }
                        else if (type == 68)
                        {
                            this.renderer.PaintBean((JavaBean)(object)element);
                        }
                    }
                    index++;
                }
                while (true);
            }
            finally
            {
                this.renderer.SetRowIndex(oldRow);
                this.renderer.SetColumnIndex(oldColumn);
            }
        }

        /// <summary>
        /// Lets the renderer adjust for the border, then writes the cross-tab element. It returns
        /// the height used, measured from y1. For example, a bottom of 150 with y1 of 100 returns
        /// 50.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			92,
			98,
			117,
			148
		})]
        public virtual int RenderCrossTab(int x1, int y1, int x2, int y2, CrossTab crossTab)
        {
            int bottom = this.renderer.AdjustForBorder(x1, y1, x2, y2, crossTab, null);
            this.renderer.WriteElement(x1, y1, x2, y2, crossTab, null);
            return bottom - y1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			89,
			66,
			105
		})]
        public virtual void BeginCrosstab()
        {
            this.CreateGraphics();
            return;
        }

        /// <summary>
        /// Disposes the graphics and opens a new one, so summary drawing starts from the renderer's
        /// indexes as they are at this moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			87,
			66,
			103,
			105
		})]
        public virtual void BeginSummary()
        {
            this.DisposeGraphics();
            this.CreateGraphics();
            return;
        }

        /// <summary>
        /// Also swaps in a new graphics instead of just closing the old one, which leaves a surface
        /// open for any drawing that follows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			85,
			98,
			103,
			105
		})]
        public virtual void EndCrosstab()
        {
            this.DisposeGraphics();
            this.CreateGraphics();
            return;
        }

        /// <summary>
        /// Closes the graphics without opening another; drawing after this needs a new
        /// BeginCrosstab.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			83,
			130,
			105
		})]
        public virtual void EndSummary()
        {
            this.DisposeGraphics();
            return;
        }

        [IKVM.Attributes.LineNumberTable(23)]
        static CrossTabSvgRenderer()
        {
            transparentColor = new global::java.awt.Color(255, 255, 255, 0);
        }
    }
}
