/*
 * Represents a run of spacing in an HTML text layout, whose width is either pinned to a given
 * pixel value or measured from one space glyph (once per character in preformatted mode). Sizes
 * set through setWidth, setHeight and setSize are stored as predictions, and performPreLayout
 * pushes them into the content size. Each setter that affects layout clears isPreLayouted so the
 * next pre-layout runs again. setParent reads the view's context: a CR attribute makes it a
 * zero-width marker, and paint modes 1 and 3 take their width from the parent's box painter. Break
 * spaces and CR markers paint nothing and get special caret handling.
 */
using System;
using IKVM.Runtime;
using java.awt;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.text.html;
using java.awt.font;

namespace cytanor.html.views
{
    public class VariableSpaceView : ContentView
    {

        /// <summary>
        /// Shared one-character segment handed out by getSegment, so measuring goes against a
        /// single space rather than the element's own text.
        /// </summary>
        private static readonly Segment SPACE_SEGMENT = new Segment(new char[] { ' ' }, 0, 1);
        /// <summary>
        /// Width override in pixels; -1 means none. A non-negative value passed to setWidth also
        /// turns fixedWidth on.
        /// </summary>
        private int predictedWidth = -1;
        /// <summary>
        /// Height override; -1 means none, and getOuterHeight then falls back to the base content
        /// height.
        /// </summary>
        private int predictedHeight = -1;
        /// <summary>
        /// Paint mode reported by getTopPainterType; setParent treats modes 1 and 3 specially, and
        /// the default is 2.
        /// </summary>
        private byte type = 2;
        /// <summary>
        /// When true, the horizontal spans and getOuterWidth report predictedWidth instead of the
        /// measured space width.
        /// </summary>
        private bool fixedWidth = false;
        /// <summary>
        /// Marks a possible line break; isBreak honours it only for some white-space values.
        /// </summary>
        private bool isBreakChar = false;
        private bool isPre = false;
        /// <summary>
        /// Set once setParent has taken the width from a box painter. After that, setWidth is
        /// ignored and setFixed can only force fixed.
        /// </summary>
        private bool isBorderPart = false;
        private bool breakable = true;
        private bool crMarker = false;
        private bool tab = false;
        /// <summary>
        /// Guards performPreLayout so it runs once, until a setter invalidates it.
        /// </summary>
        private bool isPreLayouted = false;

        /// <summary>
        /// All constructors repeat the same default assignments. The variants only add the break
        /// flag or a paint mode, and pass an optional view painter and content painter on to
        /// ContentView.
        /// </summary>
        public VariableSpaceView(Element elem, ViewPainter painter) : base(elem, painter)
        {
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
        }

        /// <summary>
        /// Border parts and CR markers stay fixed whatever is passed, and in that case the
        /// pre-layout flag is left untouched.
        /// </summary>
        public virtual void setFixed(bool isFixed)
        {
            int a = isFixed ? 1 : 0;
            if (this.isBorderPart || this.crMarker)
            {
                this.fixedWidth = true;
                return;
            }
            this.fixedWidth = (a != 0);
            this.isPreLayouted = false;
        }

        /// <summary>
        /// A negative width means measure again: it clears fixedWidth but still stores the negative
        /// value. For example, setWidth(12) pins the view at 12 and setWidth(-1) makes it variable
        /// again. Border parts and CR markers ignore the call.
        /// </summary>
        public virtual void setWidth(int width)
        {
            if (this.isBorderPart || this.crMarker)
            {
                return;
            }
            this.predictedWidth = width;
            if (width >= 0)
            {
                this.fixedWidth = true;
            }
            else
            {
                this.fixedWidth = false;
            }
            this.isPreLayouted = false;
        }

        public VariableSpaceView(Element elem, bool isBreakChar, ViewPainter painter) : base(elem, painter)
        {
            int a = isBreakChar ? 1 : 0;
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
            this.isBreakChar = (a != 0);
        }

        public VariableSpaceView(Element elem, int paintMode, ViewPainter painter) : base(elem, painter)
        {
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
            this.type = ((byte)((sbyte)paintMode));
        }

        public override void performPreLayout()
        {
            if (this.isPreLayouted)
            {
                return;
            }
            base.performPreLayout();
            // If either dimension is overridden, the content size is set, and the missing side is
            // filled from the current size. For example, a predicted width of 8 with no predicted
            // height gives setSizeContent(8, getOuterHeight()).
            if (this.predictedWidth >= 0 || this.predictedHeight >= 0)
            {
                float a = (this.predictedWidth < 0) ? ((float)this.getContentWidth()) : ((float)this.predictedWidth);
                float b = (this.predictedHeight < 0) ? ((float)this.getOuterHeight()) : ((float)this.predictedHeight);
                this.setSizeContent(a, b);
            }
            this.isPreLayouted = true;
        }

        public override float getMinimumSpan(int axis)
        {
            if (axis == 0)
            {
                // An unfixed view spans one space width, or one per character of its range in pre
                // mode. For example, a space span of 4 and offsets 10..13 give 12.
                if (!this.fixedWidth)
                {
                    return (float)(this.getContentPainter().getSpan() * (this.isPre ? (this.getEndOffset() - this.getStartOffset()) : 1));
                }
                return (float)this.predictedWidth;
            }
            else
            {
                // Non-horizontal axes delegate to the base preferred span.
                return base.getPreferredSpan(axis);
            }
        }

        public override float getPreferredSpan(int axis)
        {
            // The height override is reported here only when fixedWidth is also set.
            if (axis == 0 && this.predictedWidth >= 0 && this.fixedWidth)
            {
                return (float)this.predictedWidth;
            }
            if (axis == 1 && this.predictedHeight >= 0 && this.fixedWidth)
            {
                return (float)this.predictedHeight;
            }
            if (axis == 2)
            {
                return base.getPreferredSpan(axis);
            }
            // The remaining cases use the minimum span, so the preferred and minimum widths of an
            // unfixed view match.
            return this.getMinimumSpan(axis);
        }

        /// <summary>
        /// Unlike setWidth, this applies to border parts and CR markers too; a negative value
        /// removes the override.
        /// </summary>
        public virtual void setHeight(int height)
        {
            this.predictedHeight = height;
            this.isPreLayouted = false;
        }

        public override int getOuterWidth()
        {
            if (this.fixedWidth && this.predictedWidth >= 0)
            {
                return this.predictedWidth;
            }
            // This calls base.getContentWidth because this class's getContentWidth delegates back
            // here, and calling it would recurse.
            return base.getContentWidth();
        }

        /// <summary>
        /// Content and outer width answer the same, since the insets are zero.
        /// </summary>
        public override int getContentWidth()
        {
            return this.getOuterWidth();
        }

        public override int getOuterHeight()
        {
            if (this.predictedHeight >= 0)
            {
                return this.predictedHeight;
            }
            return base.getContentHeight();
        }

        public override bool isBreak()
        {
            if (this.isBreakChar)
            {
                // A break character counts as a break only for white-space values 1, 3, 4 and 5;
                // otherwise the base decides.
                switch (this.getWhiteSpace())
                {
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                        return true;
                }
            }
            return base.isBreak();
        }

        public VariableSpaceView(Element leaf) : base(leaf)
        {
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
        }

        public VariableSpaceView(Element leaf, bool isBreakChar) : base(leaf)
        {
            int a = isBreakChar ? 1 : 0;
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
            this.isBreakChar = (a != 0);
        }

        public VariableSpaceView(Element leaf, int paintMode) : base(leaf)
        {
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
            this.type = ((byte)((sbyte)paintMode));
        }

        public VariableSpaceView(Element elem, int paintMode, ViewPainter painter, ContentPainter contentPainter) : base(elem, painter, contentPainter)
        {
            this.predictedWidth = -1;
            this.predictedHeight = -1;
            this.type = 2;
            this.fixedWidth = false;
            this.isBreakChar = false;
            this.isPre = false;
            this.isBorderPart = false;
            this.breakable = true;
            this.crMarker = false;
            this.tab = false;
            this.isPreLayouted = false;
            this.type = ((byte)((sbyte)paintMode));
        }

        public override void setParent(View parent)
        {
            // Re-parenting to the same parent does nothing. Any other change clears the pre-layout
            // flag before the base is updated, and a null parent only detaches.
            if (this.getParent() != null && this.getParent() == parent)
            {
                return;
            }
            this.isPreLayouted = false;
            base.setParent(parent);
            if (parent == null)
            {
                return;
            }
            // A CR attribute turns the view into a zero-width, fixed marker. The fields are set
            // directly, since setWidth would ignore a CR marker from now on.
            if (this.getElement().getAttributes().isDefined("CR"))
            {
                this.crMarker = true;
                this.predictedWidth = 0;
                this.fixedWidth = true;
            }
            // Modes 1 and 3 need the parent to be a BoxView, because the cast throws for any other
            // view.
            if ((int)this.type == 1 || (int)this.type == 3)
            {
                IBoxPainter boxPainter = ((BoxView)parent).getBoxPainter(this.getElement());
                if (boxPainter == null)
                {
                    // Without a box painter the width becomes zero, but the view is not marked as
                    // a border part, so a later setWidth still works.
                    this.setWidth(0);
                }
                else
                {
                    // Mode 1 takes the left border padding, and mode 3 takes the rest of the total
                    // width gain. For example, a gain of 20 with 6 on the left gives 14.
                    if ((int)this.type == 1)
                    {
                        this.setWidth(boxPainter.getLeftBorderPadding());
                    }
                    else
                    {
                        this.setWidth(boxPainter.getTotalWidthGain() - boxPainter.getLeftBorderPadding());
                    }
                    // The flag is set only after setWidth, because setWidth ignores border parts.
                    this.isBorderPart = true;
                }
                this.fixedWidth = true;
            }
            // Pre-layout runs last so the widths chosen above are applied to the content size.
            this.performPreLayout();
        }

        protected internal override string getText()
        {
            // The view has no text of its own; measuring uses getSegment instead.
            return null;
        }

        public virtual void setPaintMode(int paintMode)
        {
            // This neither clears the pre-layout flag nor recomputes the width, which is taken
            // from the mode only in setParent.
            this.type = ((byte)((sbyte)paintMode));
        }

        public override Rectangle performLayout(bool hard)
        {
            // A variable-width view stores its preferred width as its content width, while a fixed
            // view keeps the size already set.
            if (!this.fixedWidth)
            {
                this.setContentWidth(this.getPreferredSpan(0));
            }
            return null;
        }

        /// <summary>
        /// Zero insets keep the view's width equal to its content width.
        /// </summary>
        public override int getLeftInset()
        {
            return 0;
        }

        public override int getRightInset()
        {
            return 0;
        }

        public virtual bool isFixed()
        {
            return this.fixedWidth;
        }

        /// <summary>
        /// The floats are converted as Java's float-to-int does and then pass through the setter
        /// rules, so a border part keeps its width while its height still changes.
        /// </summary>
        public override void setSize(float newWidth, float newHeight)
        {
            this.setWidth(ByteCodeHelper.f2i(newWidth));
            this.setHeight(ByteCodeHelper.f2i(newHeight));
        }

        public override void setStartAndEndOffset(int start, int end)
        {
            base.setStartAndEndOffset(start, end);
        }

        /// <summary>
        /// getOuterHeight bypasses this value and asks the base class when no height override is
        /// set.
        /// </summary>
        public override int getContentHeight()
        {
            return 1;
        }

        protected internal override int getTopPainterType()
        {
            return (sbyte)this.type;
        }

        public override string toString()
        {
            return "VarSpace(" + (this.fixedWidth ? "fixed" : ("variable) " + this.getStartOffset() + "," + this.getEndOffset()));
        }

        public override Shape modelToView(int pos, Shape a, Position.Bias b)
        {
            Rectangle rectangle = a.getBounds();
            // In pre or tab mode the width is split evenly over the characters, and the caret is a
            // zero-width rectangle. For example, width 30, three characters and pos at start+2
            // give x+20 left-to-right, or x+10 measured from the right edge.
            if ((this.isPre || this.tab) && rectangle != null)
            {
                int num = this.getEndOffset() - this.getStartOffset();
                int contentWidth = this.getContentWidth();
                float num2 = (float)contentWidth / (float)num;
                if (this.isNativeLTR())
                {
                    rectangle.x = ByteCodeHelper.f2i(rectangle.x + num2 * (float)(pos - this.getStartOffset()));
                }
                else
                {
                    rectangle.x = ByteCodeHelper.f2i(rectangle.x + ((float)contentWidth - num2 * (float)(pos - this.getStartOffset())));
                }
                rectangle.width = 0;
                return rectangle;
            }
            rectangle = (Rectangle)base.modelToView(pos, a, b);
            if (this.isBreak() && rectangle != null)
            {
                // The base rectangle for a break view is widened to 10 pixels.
                rectangle.width = 10;
            }
            return rectangle;
        }

        public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
        {
            Rectangle rectangle = (Rectangle)a;
            if (rectangle != null)
            {
                int num = this.getEndOffset() - this.getStartOffset();
                // The x position rounds to the nearest character boundary. For example, width 30,
                // three characters and x 16 pixels into the rectangle give round(1.6) = 2, so
                // start+2, or start+1 right-to-left. A break view maps to its start, or to its end
                // right-to-left.
                int num2 = this.isBreak() ? 0 : java.lang.Math.round((x - (float)rectangle.x) / ((float)rectangle.width / (float)num));
                if (!this.isNativeLTR())
                {
                    num2 = num - num2;
                }
                num2 += this.getStartOffset();
                return num2;
            }
            return base.viewToModel(x, y, a, biasReturn);
        }

        public virtual void setPre(bool isPre)
        {
            int a = isPre ? 1 : 0;
            this.isPre = (a != 0);
            this.isPreLayouted = false;
        }

        public virtual void setIsBreakChar()
        {
            this.isBreakChar = true;
            this.isPreLayouted = false;
        }

        public override bool isBreakable()
        {
            // A break view is breakable even in native pre mode; otherwise the breakable flag
            // counts only outside native pre.
            return this.isBreak() || (this.breakable && !this.isNativePre());
        }

        public override void setBreakable(bool isBreakable)
        {
            int a = isBreakable ? 1 : 0;
            this.breakable = (a != 0);
        }

        protected internal override Segment getSegment()
        {
            return VariableSpaceView.SPACE_SEGMENT;
        }

        public virtual bool isTab()
        {
            return this.tab;
        }

        /// <summary>
        /// This does not clear the pre-layout flag, though modelToView reads tab mode directly.
        /// </summary>
        public virtual void setTab(bool isTab)
        {
            int a = isTab ? 1 : 0;
            this.tab = (a != 0);
        }

        public virtual bool isCRmarker()
        {
            return this.crMarker;
        }

        public override void paint(Graphics g, Shape allocation)
        {
            // Break views and CR markers draw nothing.
            if (this.isBreak() || this.crMarker)
            {
                return;
            }
            base.paint(g, allocation);
        }
    }
}
