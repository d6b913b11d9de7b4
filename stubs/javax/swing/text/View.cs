// Stand-in for javax.swing.text.View and ViewFactory: the view tree over a document's elements (structure, spans, model/view mapping); painting is left to subclasses.
using global::System.Collections.Generic;
using javax.swing.@event;

namespace javax.swing.text
{
    public partial interface ViewFactory
    {
        View create(Element elem);
    }

    public partial interface TabExpander
    {
        float nextTabStop(float x, int tabOffset);
    }

    public abstract partial class View : java.lang.Object, javax.swing.SwingConstants
    {
        public const int BadBreakWeight = 0, GoodBreakWeight = 1000, ExcellentBreakWeight = 2000, ForcedBreakWeight = 3000;
        public const int X_AXIS = 0, Y_AXIS = 1;
        private View parent;
        private readonly Element elem;

        public View(Element elem) { this.elem = elem; }

        public virtual View getParent() => parent;
        public virtual bool isVisible() => true;
        public abstract float getPreferredSpan(int axis);
        public virtual float getMinimumSpan(int axis) => getResizeWeight(axis) <= 0 ? getPreferredSpan(axis) : 0;
        public virtual float getMaximumSpan(int axis) => getResizeWeight(axis) <= 0 ? getPreferredSpan(axis) : int.MaxValue;
        public virtual void preferenceChanged(View child, bool width, bool height) => getParent()?.preferenceChanged(this, width, height);
        public virtual float getAlignment(int axis) => 0.5f;
        public abstract void paint(java.awt.Graphics g, java.awt.Shape allocation);
        public virtual void setParent(View parent)
        {
            if (parent == null) for (int i = 0; i < getViewCount(); i++) if (getView(i).getParent() == this) getView(i).setParent(null);
            this.parent = parent;
        }
        public virtual int getViewCount() => 0;
        public virtual View getView(int n) => null;
        public virtual void removeAll() => replace(0, getViewCount(), null);
        public virtual void remove(int i) => replace(i, 1, null);
        public virtual void insert(int offs, View v) => replace(offs, 0, new[] { v });
        public virtual void append(View v) => replace(getViewCount(), 0, new[] { v });
        public virtual void replace(int offset, int length, View[] views) { }
        public virtual int getViewIndex(int pos, Position.Bias b)
        {
            if (b == Position.Bias.Backward) pos -= 1;
            return pos >= getStartOffset() && pos < getEndOffset() ? 0 : -1;
        }
        public virtual java.awt.Shape getChildAllocation(int index, java.awt.Shape a) => null;
        public virtual int getNextVisualPositionFrom(int pos, Position.Bias b, java.awt.Shape a, int direction, Position.Bias[] biasRet)
        {
            if (pos < -1 || pos > getDocument().getLength()) throw new BadLocationException("Invalid position", pos);
            biasRet[0] = Position.Bias.Forward;
            switch (direction)
            {
                case javax.swing.SwingConstants.NORTH: case javax.swing.SwingConstants.SOUTH: return pos == -1 ? (direction == javax.swing.SwingConstants.NORTH ? getEndOffset() - 1 : getStartOffset()) : pos;
                case javax.swing.SwingConstants.WEST: return pos == -1 ? getEndOffset() - 1 : global::System.Math.Max(getStartOffset(), pos - 1);
                case javax.swing.SwingConstants.EAST: return pos == -1 ? getStartOffset() : global::System.Math.Min(getDocument().getLength(), pos + 1);
                default: throw new java.lang.IllegalArgumentException("Bad direction: " + direction);
            }
        }
        public abstract java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b);
        public virtual java.awt.Shape modelToView(int p0, Position.Bias b0, int p1, Position.Bias b1, java.awt.Shape a)
        {
            java.awt.Shape s0 = modelToView(p0, a, b0);
            java.awt.Shape s1 = p1 == getEndOffset() ? null : modelToView(p1, a, b1);
            java.awt.Rectangle r0 = s0.getBounds();
            if (s1 == null) { java.awt.Rectangle alloc = a.getBounds(); return new java.awt.Rectangle(r0.x, r0.y, alloc.x + alloc.width - r0.x, r0.height); }
            java.awt.Rectangle r1 = s1.getBounds();
            r0.add(r1);
            return r0;
        }
        public abstract int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] biasReturn);
        public virtual void insertUpdate(DocumentEvent e, java.awt.Shape a, ViewFactory f)
        {
            if (getViewCount() > 0)
            {
                Element elem = getElement();
                DocumentEvent.ElementChange ec = e.getChange(elem);
                if (ec != null && !updateChildren(ec, e, f)) ec = null;
                forwardUpdate(ec, e, a, f);
                updateLayout(ec, e, a);
            }
        }
        public virtual void removeUpdate(DocumentEvent e, java.awt.Shape a, ViewFactory f)
        {
            if (getViewCount() > 0)
            {
                DocumentEvent.ElementChange ec = e.getChange(getElement());
                if (ec != null && !updateChildren(ec, e, f)) ec = null;
                forwardUpdate(ec, e, a, f);
                updateLayout(ec, e, a);
            }
        }
        public virtual void changedUpdate(DocumentEvent e, java.awt.Shape a, ViewFactory f)
        {
            if (getViewCount() > 0)
            {
                DocumentEvent.ElementChange ec = e.getChange(getElement());
                if (ec != null && !updateChildren(ec, e, f)) ec = null;
                forwardUpdate(ec, e, a, f);
                updateLayout(ec, e, a);
            }
        }
        public virtual Document getDocument() => elem.getDocument();
        public virtual int getStartOffset() => elem.getStartOffset();
        public virtual int getEndOffset() => elem.getEndOffset();
        public virtual Element getElement() => elem;
        public virtual java.awt.Graphics getGraphics() => ((java.awt.Component)getContainer())?.getGraphics();
        public virtual AttributeSet getAttributes() => elem.getAttributes();
        public virtual View breakView(int axis, int offset, float pos, float len) => this;
        public virtual View createFragment(int p0, int p1) => this;
        public virtual int getBreakWeight(int axis, float pos, float len) => len > getPreferredSpan(axis) ? GoodBreakWeight : BadBreakWeight;
        public virtual int getResizeWeight(int axis) => 0;
        public virtual void setSize(float width, float height) { }
        public virtual java.awt.Container getContainer() => parent?.getContainer();
        public virtual ViewFactory getViewFactory() => parent?.getViewFactory();
        public virtual string getToolTipText(float x, float y, java.awt.Shape allocation) => null;
        public virtual int getViewIndex(float x, float y, java.awt.Shape allocation)
        {
            for (int counter = getViewCount() - 1; counter >= 0; counter--)
            {
                java.awt.Shape childAllocation = getChildAllocation(counter, allocation);
                if (childAllocation != null)
                {
                    java.awt.Rectangle rect = childAllocation.getBounds();
                    if (rect.contains((int)x, (int)y)) return counter;
                }
            }
            return -1;
        }
        protected virtual bool updateChildren(DocumentEvent.ElementChange ec, DocumentEvent e, ViewFactory f)
        {
            Element[] removedElems = ec.getChildrenRemoved(), addedElems = ec.getChildrenAdded();
            View[] added = null;
            if (addedElems != null)
            {
                added = new View[addedElems.Length];
                for (int i = 0; i < addedElems.Length; i++) added[i] = f.create(addedElems[i]);
            }
            int nremoved = removedElems != null ? removedElems.Length : 0;
            replace(ec.getIndex(), nremoved, added);
            return true;
        }
        protected virtual void forwardUpdate(DocumentEvent.ElementChange ec, DocumentEvent e, java.awt.Shape a, ViewFactory f)
        {
            calculateUpdateIndexes(e, out int hole0, out int hole1, out int index0, out int index1, ec);
            for (int i = index0; i <= index1; i++)
            {
                if (!(i >= hole0 && i <= hole1))
                {
                    View v = getView(i);
                    if (v != null) forwardUpdateToView(v, e, getChildAllocation(i, a), f);
                }
            }
        }
        private void calculateUpdateIndexes(DocumentEvent e, out int hole0, out int hole1, out int index0, out int index1, DocumentEvent.ElementChange ec)
        {
            int pos = e.getOffset();
            index0 = getViewIndex(pos, Position.Bias.Forward);
            if (index0 == -1 && e.getType() == DocumentEvent.EventType.REMOVE && pos >= getEndOffset()) index0 = getViewCount() - 1;
            index1 = index0;
            View v = index0 >= 0 ? getView(index0) : null;
            if (v != null && v.getStartOffset() == pos && pos > 0) index0 = global::System.Math.Max(index0 - 1, 0);
            if (e.getType() != DocumentEvent.EventType.REMOVE)
            {
                index1 = getViewIndex(pos + e.getLength(), Position.Bias.Forward);
                if (index1 < 0) index1 = getViewCount() - 1;
            }
            hole0 = index1 + 1; hole1 = hole0;
            Element[] addedElems = ec != null ? ec.getChildrenAdded() : null;
            if (addedElems != null && addedElems.Length > 0)
            {
                hole0 = ec.getIndex();
                hole1 = hole0 + addedElems.Length - 1;
            }
            if (index0 < 0) index0 = 0;
        }
        protected virtual void forwardUpdateToView(View v, DocumentEvent e, java.awt.Shape a, ViewFactory f)
        {
            DocumentEvent.EventType type = e.getType();
            if (type == DocumentEvent.EventType.INSERT) v.insertUpdate(e, a, f);
            else if (type == DocumentEvent.EventType.REMOVE) v.removeUpdate(e, a, f);
            else v.changedUpdate(e, a, f);
        }
        protected virtual void updateLayout(DocumentEvent.ElementChange ec, DocumentEvent e, java.awt.Shape a)
        {
            if (ec != null && a != null)
            {
                preferenceChanged(null, true, true);
                getContainer()?.repaint();
            }
        }
        public virtual java.awt.Shape modelToView(int pos, java.awt.Shape a) => modelToView(pos, a, Position.Bias.Forward);
        public virtual int viewToModel(float x, float y, java.awt.Shape a) => viewToModel(x, y, a, new Position.Bias[1]);
    }

    public abstract partial class CompositeView : View
    {
        private readonly List<View> children = new List<View>();
        private short left, right, top, bottom;

        public CompositeView(Element elem) : base(elem) { }

        protected virtual void loadChildren(ViewFactory f)
        {
            if (f == null) return;
            Element e = getElement();
            int n = e.getElementCount();
            if (n > 0)
            {
                var added = new View[n];
                for (int i = 0; i < n; i++) added[i] = f.create(e.getElement(i));
                replace(0, 0, added);
            }
        }
        public override void setParent(View parent)
        {
            base.setParent(parent);
            if (parent != null && children.Count == 0) loadChildren(getViewFactory());
        }
        public override int getViewCount() => children.Count;
        public override View getView(int n) => n >= 0 && n < children.Count ? children[n] : null;
        public override void replace(int offset, int length, View[] views)
        {
            views ??= new View[0];
            for (int i = offset; i < offset + length && i < children.Count; i++)
            {
                View child = children[i];
                if (child.getParent() == this) child.setParent(null);
            }
            children.RemoveRange(offset, global::System.Math.Min(length, children.Count - offset));
            children.InsertRange(offset, views);
            foreach (View v in views) v.setParent(this);
        }
        public override java.awt.Shape getChildAllocation(int index, java.awt.Shape a)
        {
            java.awt.Rectangle alloc = getInsideAllocation(a);
            childAllocation(index, alloc);
            return alloc;
        }
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b)
        {
            bool isBackward = b == Position.Bias.Backward;
            int testPos = isBackward ? global::System.Math.Max(0, pos - 1) : pos;
            if (isBackward && testPos < getStartOffset()) return null;
            int vIndex = getViewIndexAtPosition(testPos);
            if (vIndex != -1 && vIndex < getViewCount())
            {
                View v = getView(vIndex);
                if (v != null && testPos >= v.getStartOffset() && testPos < v.getEndOffset())
                {
                    java.awt.Shape childShape = getChildAllocation(vIndex, a);
                    if (childShape == null) return null;
                    java.awt.Shape retShape = v.modelToView(pos, childShape, b);
                    if (retShape == null && v.getEndOffset() == pos && ++vIndex < getViewCount())
                    {
                        v = getView(vIndex);
                        retShape = v.modelToView(pos, getChildAllocation(vIndex, a), b);
                    }
                    return retShape;
                }
            }
            throw new BadLocationException("Position not represented by view", pos);
        }
        public override int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] bias)
        {
            java.awt.Rectangle alloc = getInsideAllocation(a);
            if (isBefore((int)x, (int)y, alloc))
            {
                int retValue = -1;
                try { retValue = getNextVisualPositionFrom(-1, Position.Bias.Forward, a, javax.swing.SwingConstants.EAST, bias); }
                catch (BadLocationException) { }
                catch (java.lang.IllegalArgumentException) { }
                if (retValue == -1) { retValue = getStartOffset(); bias[0] = Position.Bias.Forward; }
                return retValue;
            }
            if (isAfter((int)x, (int)y, alloc))
            {
                int retValue = -1;
                try { retValue = getNextVisualPositionFrom(-1, Position.Bias.Forward, a, javax.swing.SwingConstants.WEST, bias); }
                catch (BadLocationException) { }
                catch (java.lang.IllegalArgumentException) { }
                if (retValue == -1) { retValue = getEndOffset() - 1; bias[0] = Position.Bias.Forward; }
                return retValue;
            }
            View v = getViewAtPoint((int)x, (int)y, alloc);
            if (v != null) return v.viewToModel(x, y, alloc, bias);
            return -1;
        }
        public override int getViewIndex(int pos, Position.Bias b)
        {
            if (b == Position.Bias.Backward) pos -= 1;
            return pos >= getStartOffset() && pos < getEndOffset() ? getViewIndexAtPosition(pos) : -1;
        }
        protected abstract bool isBefore(int x, int y, java.awt.Rectangle alloc);
        protected abstract bool isAfter(int x, int y, java.awt.Rectangle alloc);
        protected abstract View getViewAtPoint(int x, int y, java.awt.Rectangle alloc);
        protected abstract void childAllocation(int index, java.awt.Rectangle a);
        protected virtual View getViewAtPosition(int pos, java.awt.Rectangle a)
        {
            int index = getViewIndexAtPosition(pos);
            if (index >= 0 && index < getViewCount())
            {
                View v = getView(index);
                if (a != null) childAllocation(index, a);
                return v;
            }
            return null;
        }
        protected virtual int getViewIndexAtPosition(int pos)
        {
            for (int i = 0; i < children.Count; i++) if (pos >= children[i].getStartOffset() && pos < children[i].getEndOffset()) return i;
            return pos >= getEndOffset() ? children.Count - 1 : -1;
        }
        protected virtual java.awt.Rectangle getInsideAllocation(java.awt.Shape a)
        {
            if (a == null) return null;
            java.awt.Rectangle alloc = a is java.awt.Rectangle r ? new java.awt.Rectangle(r.x, r.y, r.width, r.height) : a.getBounds();
            alloc.x += getLeftInset(); alloc.y += getTopInset();
            alloc.width -= getLeftInset() + getRightInset();
            alloc.height -= getTopInset() + getBottomInset();
            return alloc;
        }
        protected virtual void setParagraphInsets(AttributeSet attr)
        {
            top = (short)StyleConstants.getSpaceAbove(attr); left = (short)StyleConstants.getLeftIndent(attr);
            bottom = (short)StyleConstants.getSpaceBelow(attr); right = (short)StyleConstants.getRightIndent(attr);
        }
        protected virtual void setInsets(short top, short left, short bottom, short right) { this.top = top; this.left = left; this.right = right; this.bottom = bottom; }
        protected virtual short getLeftInset() => left;
        protected virtual short getRightInset() => right;
        protected virtual short getTopInset() => top;
        protected virtual short getBottomInset() => bottom;
    }

    public partial class BoxView : CompositeView
    {
        private int majorAxis;
        private int majorSpan, minorSpan;
        private int[] majorOffsets = new int[0], majorSpans = new int[0], minorOffsets = new int[0], minorSpans = new int[0];
        private bool layoutValid;

        public BoxView(Element elem, int axis) : base(elem) { majorAxis = axis; }

        public virtual int getAxis() => majorAxis;
        public virtual void setAxis(int axis) { majorAxis = axis; preferenceChanged(null, true, true); }
        public virtual void layoutChanged(int axis) => layoutValid = false;
        protected virtual bool isLayoutValid(int axis) => layoutValid;
        protected virtual void paintChild(java.awt.Graphics g, java.awt.Rectangle alloc, int index) => getView(index).paint(g, alloc);
        public override void replace(int index, int length, View[] elems)
        {
            base.replace(index, length, elems);
            layoutValid = false;
        }
        public override void preferenceChanged(View child, bool width, bool height)
        {
            layoutValid = false;
            base.preferenceChanged(child, width, height);
        }
        /// <summary>
        /// Unlike Swing's BoxView, which paints only the children whose allocation meets the
        /// graphics clip, this stub paints every child.
        /// </summary>
        public override void paint(java.awt.Graphics g, java.awt.Shape allocation)
        {
            java.awt.Rectangle alloc = allocation is java.awt.Rectangle r ? r : allocation.getBounds();
            int n = getViewCount();
            int x = alloc.x + getLeftInset(), y = alloc.y + getTopInset();
            for (int i = 0; i < n; i++)
            {
                var tempRect = new java.awt.Rectangle(x, y, 0, 0);
                childAllocation(i, tempRect);
                paintChild(g, tempRect, i);
            }
        }
        public override void setSize(float width, float height) => layout((int)(width - getLeftInset() - getRightInset()), (int)(height - getTopInset() - getBottomInset()));
        public virtual int getWidth() => (majorAxis == X_AXIS ? majorSpan : minorSpan) + getLeftInset() + getRightInset();
        public virtual int getHeight() => (majorAxis == Y_AXIS ? majorSpan : minorSpan) + getTopInset() + getBottomInset();
        /// <summary>
        /// Unlike Swing's BoxView, which shares extra or missing space by the children's minimum,
        /// maximum and resize weights and places the minor axis by alignment, this stub gives each
        /// child its preferred major span. The stub also never fills minorOffsets, so every child
        /// sits at minor offset 0.
        /// </summary>
        protected virtual void layout(int width, int height)
        {
            int n = getViewCount();
            majorOffsets = new int[n]; majorSpans = new int[n]; minorOffsets = new int[n]; minorSpans = new int[n];
            int minorAxis = majorAxis == X_AXIS ? Y_AXIS : X_AXIS;
            int pos = 0;
            for (int i = 0; i < n; i++)
            {
                View v = getView(i);
                majorOffsets[i] = pos;
                majorSpans[i] = (int)v.getPreferredSpan(majorAxis);
                pos += majorSpans[i];
                minorSpans[i] = global::System.Math.Min((int)v.getMaximumSpan(minorAxis), majorAxis == X_AXIS ? height : width);
                v.setSize(majorAxis == X_AXIS ? majorSpans[i] : minorSpans[i], majorAxis == X_AXIS ? minorSpans[i] : majorSpans[i]);
            }
            majorSpan = pos;
            minorSpan = majorAxis == X_AXIS ? height : width;
            layoutValid = true;
        }
        protected override void childAllocation(int index, java.awt.Rectangle alloc)
        {
            if (!layoutValid || index >= majorOffsets.Length) layout(alloc.width, alloc.height);
            if (index >= majorOffsets.Length) return;
            if (majorAxis == X_AXIS) { alloc.x += majorOffsets[index]; alloc.width = majorSpans[index]; alloc.y += minorOffsets[index]; alloc.height = minorSpans[index]; }
            else { alloc.y += majorOffsets[index]; alloc.height = majorSpans[index]; alloc.x += minorOffsets[index]; alloc.width = minorSpans[index]; }
        }
        protected override bool isBefore(int x, int y, java.awt.Rectangle innerAlloc) => majorAxis == X_AXIS ? x < innerAlloc.x : y < innerAlloc.y;
        protected override bool isAfter(int x, int y, java.awt.Rectangle innerAlloc) =>
            majorAxis == X_AXIS ? x > innerAlloc.width + innerAlloc.x : y > innerAlloc.height + innerAlloc.y;
        protected override View getViewAtPoint(int x, int y, java.awt.Rectangle alloc)
        {
            int n = getViewCount();
            if (!layoutValid || majorOffsets.Length != n) layout(alloc.width, alloc.height);
            if (n == 0) return null;
            int p = majorAxis == X_AXIS ? x - alloc.x : y - alloc.y;
            for (int i = 0; i < n; i++)
                if (p < majorOffsets[i] + majorSpans[i] || i == n - 1)
                {
                    childAllocation(i, alloc);
                    return getView(i);
                }
            return null;
        }
        public override float getPreferredSpan(int axis)
        {
            float margin = axis == X_AXIS ? getLeftInset() + getRightInset() : getTopInset() + getBottomInset();
            float span = 0;
            for (int i = 0; i < getViewCount(); i++)
            {
                float s = getView(i).getPreferredSpan(axis);
                span = axis == majorAxis ? span + s : global::System.Math.Max(span, s);
            }
            return span + margin;
        }
        public override float getMinimumSpan(int axis)
        {
            float margin = axis == X_AXIS ? getLeftInset() + getRightInset() : getTopInset() + getBottomInset();
            float span = 0;
            for (int i = 0; i < getViewCount(); i++)
            {
                float s = getView(i).getMinimumSpan(axis);
                span = axis == majorAxis ? span + s : global::System.Math.Max(span, s);
            }
            return span + margin;
        }
        public override float getMaximumSpan(int axis) => axis == majorAxis ? getPreferredSpan(axis) : int.MaxValue;
        public override int getResizeWeight(int axis) => axis == majorAxis ? 0 : 1;
        protected virtual int getOffset(int axis, int childIndex) => (axis == majorAxis ? majorOffsets : minorOffsets)[childIndex];
        protected virtual int getSpan(int axis, int childIndex) => (axis == majorAxis ? majorSpans : minorSpans)[childIndex];
    }

    public partial class ParagraphView : BoxView, TabExpander
    {
        /// <summary>
        /// Unlike Swing, where ParagraphView is a FlowView that breaks its content into rows to fit
        /// the width, this stub only stacks its children along the Y axis as a plain BoxView. No
        /// line wrapping happens.
        /// </summary>
        public ParagraphView(Element elem) : base(elem, Y_AXIS) { setPropertiesFromAttributes(); }
        protected virtual void setPropertiesFromAttributes()
        {
            AttributeSet attr = getAttributes();
            if (attr != null) setParagraphInsets(attr);
        }
        /// <summary>
        /// Unlike Swing's ParagraphView, which consults the paragraph's TabSet attribute, this stub
        /// ignores tabOffset and any tab set. It returns the next multiple of 72 past x, so an x of
        /// 100 gives 144.
        /// </summary>
        public virtual float nextTabStop(float x, int tabOffset) => ((int)x / 72 + 1) * 72f;
        protected virtual int getLayoutViewCount() => getViewCount();
        protected virtual View getLayoutView(int index) => getView(index);
    }

    public partial class GlyphView : View, java.lang.Cloneable.__Interface
    {
        private int offset, length = -1;

        public GlyphView(Element elem) : base(elem) { }

        public virtual Segment getText(int p0, int p1)
        {
            var text = new Segment();
            getDocument().getText(p0, p1 - p0, text);
            return text;
        }
        public virtual java.awt.Font getFont()
        {
            Document doc = getDocument();
            return doc is StyledDocument sd ? sd.getFont(getAttributes()) : ((java.awt.Component)getContainer())?.getFont();
        }
        public virtual java.awt.Color getForeground()
        {
            Document doc = getDocument();
            return doc is StyledDocument sd ? sd.getForeground(getAttributes()) : ((java.awt.Component)getContainer())?.getForeground();
        }
        public virtual java.awt.Color getBackground()
        {
            Document doc = getDocument();
            AttributeSet attr = getAttributes();
            return doc is StyledDocument sd && attr.isDefined(StyleConstants.Background) ? sd.getBackground(attr) : null;
        }
        public virtual bool isUnderline() => StyleConstants.isUnderline(getAttributes());
        public virtual bool isStrikeThrough() => StyleConstants.isStrikeThrough(getAttributes());
        public virtual bool isSubscript() => StyleConstants.isSubscript(getAttributes());
        public virtual bool isSuperscript() => StyleConstants.isSuperscript(getAttributes());
        public override int getStartOffset() => length < 0 ? getElement().getStartOffset() : offset;
        public override int getEndOffset() => length < 0 ? getElement().getEndOffset() : offset + length;
        private float CharWidth() { java.awt.Font f = getFont(); return f != null ? f.getSize2D() * 0.6f : 7f; }
        private float LineHeight() { java.awt.Font f = getFont(); return f != null ? f.getSize2D() * 1.2f : 14f; }
        /// <summary>
        /// This stub draws nothing, unlike Swing's GlyphView, which renders the text, its
        /// background and any underline or strike-through.
        /// </summary>
        public override void paint(java.awt.Graphics g, java.awt.Shape a) { }
        /// <summary>
        /// Unlike Swing's GlyphView, which measures text through its glyph painter and the font's
        /// metrics, this stub estimates spans: each character counts as 0.6 of the font size wide,
        /// and a line is 1.2 times the font size tall. Without a font, it uses 7 and 14. For
        /// example, 10 characters in a 12-point font give 72 wide and 14.4 tall. The same
        /// per-character width drives modelToView and viewToModel below.
        /// </summary>
        public override float getPreferredSpan(int axis) => axis == X_AXIS ? (getEndOffset() - getStartOffset()) * CharWidth() : LineHeight();
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b)
        {
            int p0 = getStartOffset(), p1 = getEndOffset();
            if (pos < p0 || pos > p1) throw new BadLocationException("modelToView - can't convert", p1);
            java.awt.Rectangle alloc = a is java.awt.Rectangle r ? r : a.getBounds();
            return new java.awt.Rectangle(alloc.x + (int)((pos - p0) * CharWidth()), alloc.y, 0, alloc.height);
        }
        public override int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] biasReturn)
        {
            java.awt.Rectangle alloc = a is java.awt.Rectangle r ? r : a.getBounds();
            biasReturn[0] = Position.Bias.Forward;
            int pos = getStartOffset() + (int)global::System.Math.Round((x - alloc.x) / CharWidth());
            return global::System.Math.Max(getStartOffset(), global::System.Math.Min(getEndOffset() - 1, pos));
        }
        public override View createFragment(int p0, int p1)
        {
            var v = (GlyphView)MemberwiseClone();
            v.offset = p0 - getElement().getStartOffset() + getElement().getStartOffset();
            v.length = p1 - p0;
            return v;
        }
        public override object clone() => MemberwiseClone();
    }

    public partial class LabelView : GlyphView, TabableView
    {
        public LabelView(Element elem) : base(elem) { }
        public virtual float getTabbedSpan(float x, TabExpander e) => getPreferredSpan(X_AXIS);
        /// <summary>
        /// Unlike Swing, which measures the tabbed and partial text with the glyph painter, this
        /// stub ignores tab stops and takes the share of the characters. For example, 3 of 10
        /// characters with a preferred width of 72 give 21.6.
        /// </summary>
        public virtual float getPartialSpan(int p0, int p1) => (p1 - p0) * (getPreferredSpan(X_AXIS) / global::System.Math.Max(1, getEndOffset() - getStartOffset()));
    }

    public partial interface TabableView
    {
        float getTabbedSpan(float x, TabExpander e);
        float getPartialSpan(int p0, int p1);
    }

    public partial class ComponentView : View
    {
        private java.awt.Component c;

        public ComponentView(Element elem) : base(elem) { }

        protected virtual java.awt.Component createComponent() => StyleConstants.getComponent(getElement().getAttributes());
        public java.awt.Component getComponent() => c;
        public override void paint(java.awt.Graphics g, java.awt.Shape a) { }
        public override float getPreferredSpan(int axis)
        {
            if (c == null) return 0;
            java.awt.Dimension size = c.getPreferredSize();
            return axis == X_AXIS ? size.width : size.height;
        }
        /// <summary>
        /// Unlike Swing's ComponentView, which also adds the created component to the hosting
        /// container, this stub only creates the component once and keeps it.
        /// </summary>
        public override void setParent(View p)
        {
            base.setParent(p);
            if (p != null && c == null) c = createComponent();
        }
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b)
        {
            int p0 = getStartOffset(), p1 = getEndOffset();
            if (pos < p0 || pos > p1) throw new BadLocationException(pos + " not in range " + p0 + "," + p1, pos);
            java.awt.Rectangle r = a.getBounds();
            if (pos == p1) r.x += r.width;
            r.width = 0;
            return r;
        }
        public override int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] bias)
        {
            java.awt.Rectangle alloc = a.getBounds();
            if (x < alloc.x + alloc.width / 2) { bias[0] = Position.Bias.Forward; return getStartOffset(); }
            bias[0] = Position.Bias.Backward;
            return getEndOffset();
        }
    }

    public partial class IconView : View
    {
        private readonly javax.swing.Icon c;

        public IconView(Element elem) : base(elem) { c = StyleConstants.getIcon(elem.getAttributes()); }

        public override void paint(java.awt.Graphics g, java.awt.Shape a)
        {
            java.awt.Rectangle alloc = a.getBounds();
            c?.paintIcon((java.awt.Component)getContainer(), g, alloc.x, alloc.y);
        }
        public override float getPreferredSpan(int axis) => c == null ? 0 : axis == X_AXIS ? c.getIconWidth() : c.getIconHeight();
        public override float getAlignment(int axis) => axis == Y_AXIS ? 1 : base.getAlignment(axis);
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b)
        {
            int p0 = getStartOffset(), p1 = getEndOffset();
            if (pos < p0 || pos > p1) throw new BadLocationException(pos + " not in range " + p0 + "," + p1, pos);
            java.awt.Rectangle r = a.getBounds();
            if (pos == p1) r.x += r.width;
            r.width = 0;
            return r;
        }
        public override int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] bias)
        {
            java.awt.Rectangle alloc = (java.awt.Rectangle)a;
            if (x < alloc.x + alloc.width / 2) { bias[0] = Position.Bias.Forward; return getStartOffset(); }
            bias[0] = Position.Bias.Backward;
            return getEndOffset();
        }
    }
}
