/*
 * Provides layout helpers for Swing containers: a wrapping layout for tool bars, a finder for free
 * spots among existing rectangles, a flow layout that reports a multi-row preferred size, and a
 * grid layout that keeps components at their preferred size. ToolBarLayout keeps two parallel
 * lists, components and their bounds. Its minimumLayoutSize writes wrapped row positions into the
 * bounds, and its layoutContainer shifts them by the insets, centers them in their row and applies
 * them, so layout relies on positions a sizing call has written. NonOverlappingPositioner works
 * without any container, subtracting occupied rectangles from a free area. The two java.awt
 * subclasses override only the sizing or placement steps of their bases and add no instance state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt;
using javax.swing;

namespace cytanor.lib.swing.layout
{
	
	/// <summary>
	/// Layout for a tool bar that wraps its components into multiple rows.
	/// </summary>
	[SourceFile("SourceFile")]
    [Implements(new string[] {
        "java.awt.LayoutManager2"
    })]
    public class ToolBarLayout : java.lang.Object, java.awt.LayoutManager2, java.awt.LayoutManager
	{
        // Parallel to bounds: index i of each list refers to the same component, in the order
        // added; the add and remove methods keep both lists in step.
        private java.util.ArrayList components;
        // One Rectangle per component, seeded from its bounds when added; minimumLayoutSize
        // overwrites x, y, width and height with wrapped positions relative to the content area,
        // which layoutContainer then applies.
        private java.util.ArrayList bounds;
        // Parent width at the last full size computation; -1 marks it stale and forces
        // minimumLayoutSize to recompute. Adding, removing and invalidateLayout reset it.
        private int lastWidth;

        // Wraps the visible components into rows at their minimum sizes within the parent's
        // content width and records each position in bounds. A component starts a new row when it
        // would run past the content width, and a row is as tall as its tallest component.
        // Example: content width 100 and minimum sizes 40x20, 40x25, 30x20 give positions (0,0),
        // (40,0), (0,25) and a height of 25+20 plus the top and bottom insets.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 110, 66, 110, 104, 138, 147, 104, 114, 100, 100, 100, 118, 149, 106, 134, 117, 111, 111, 234, 71, 102, 100, 229, 76, 106, 104, 105, 106, 101, 231, 74, 106, 106, 104, 103, 165, 106, 234, 11, 236, 119, 104, 115, 105, 147, 118})]
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container parent) {
            lock (parent.getTreeLock())
            {
                int num2 = parent.getWidth();
                // When the width has not changed since the last computation, the current parent
                // size is returned and bounds are left untouched.
                if (this.lastWidth == num2)
                {
                    return parent.getSize();
                }
                java.awt.Insets insets = parent.getInsets();
                // Width left for components once the left and right insets are taken off.
                int num10 = num2 - (insets.left + insets.right);
                // num7 is the x cursor within the current row and num8 the y of the current row's
                // top, both relative to the content area.
                int num7 = 0;
                int num8 = 0;
                int rowHeight = 0;
                for (int i = 0; i < this.components.size(); i++)
                {
                    java.awt.Component component = (java.awt.Component)this.components.@get(i);
                    // Hidden components get no new position; their bounds entries keep whatever
                    // they held before.
                    if (!component.isVisible())
                    {
                        continue;
                    }
                    java.awt.Rectangle rectangle = (java.awt.Rectangle)this.bounds.@get(i);
                    int width = component.getMinimumSize().width;
                    int height = component.getMinimumSize().height;
                    // A separator whose minimum width is 1 is laid out 2 wide and as tall as the
                    // row height reached so far, which is 0 if nothing has been placed yet.
                    if (component is javax.swing.JToolBar.Separator && width == 1)
                    {
                        width = 2;
                        height = rowHeight;
                    }
                    // Wrap: the next row starts below the tallest component of the row just
                    // finished. A first component wider than the content area still lands at y 0,
                    // because rowHeight is 0 then.
                    if (num7 + width > num10)
                    {
                        num8 += rowHeight;
                        rectangle.x = 0;
                        rectangle.y = num8;
                        rowHeight = height;
                        num7 = width;
                    }
                    else
                    {
                        rectangle.x = num7;
                        rectangle.y = num8;
                        num7 += width;
                        if (height > rowHeight)
                        {
                            rowHeight = height;
                        }
                    }
                    rectangle.width = width;
                    rectangle.height = height;
                }
                // Adding the insets back gives the parent width, which is cached so a later call
                // at the same width takes the shortcut.
                int totalWidth = num10 + (insets.left + insets.right);
                this.lastWidth = totalWidth;
                return new java.awt.Dimension(totalWidth, num8 + rowHeight + (insets.top + insets.bottom));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 98, 233, 70, 236, 72, 236, 71 })]
        public ToolBarLayout()
		{
		    this.components = new java.util.ArrayList();
		    this.bounds = new java.util.ArrayList();
		    // Starts stale so the first sizing call computes positions.
		    this.lastWidth = -1;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 98, 110, 110, 147, 104, 112 })]
        public virtual void addLayoutComponent(string name, java.awt.Component comp)
        {
            // Holding the AWT tree lock keeps list changes from interleaving with sizing or
            // layout, which take the same lock through the parent.
            lock (comp.getTreeLock())
            {
                this.components.add(comp);
                // The component's current bounds are only a placeholder until minimumLayoutSize
                // writes its wrapped position.
                this.bounds.add(comp.getBounds());
                this.lastWidth = -1;
            }
        }
        
        // Applies the positions stored in bounds in three passes: find each component's row
        // height, fill in the last row, then shift and vertically center each rectangle. Row
        // breaks are worked out again here from minimum sizes against the same content width, this
        // time over all components, hidden ones included.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 125, 130, 110, 104, 104, 145, 115, 107, 39, 169, 100, 100, 118, 117, 111, 111, 102, 135, 103, 165, 105, 103, 110, 104, 137, 101, 101, 99, 232, 44, 236, 87, 112, 110, 104, 137, 118, 117, 117, 111, 117, 117, 114, 113, 234, 56, 236, 75, 112})]
        public virtual void layoutContainer(java.awt.Container parent)
        {
            lock (parent.getTreeLock()) {
                int num12 = parent.getWidth();
                java.awt.Insets insets = parent.getInsets();
                int num10 = num12 - (insets.left + insets.right);
                // Row height each component is centered in; -1 marks components whose row has not
                // been closed yet.
                int[] array = new int[this.components.size()];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = -1;
                }
                // num8 is the tallest height in the current row, -1 before the first component,
                // and num7 the x cursor.
                int num8 = -1;
                int num7 = 0;
                for (int j = 0; j < this.components.size(); j++)
                {
                    java.awt.Component component = (java.awt.Component)this.components.@get(j);
                    int width = component.getMinimumSize().width;
                    int height = component.getMinimumSize().height;
                    // The first component sets the row height; later ones raise it only if they
                    // still fit in the row, so a component about to wrap does not raise the height
                    // of the row it leaves.
                    if (num8 == -1)
                    {
                        num8 = height;
                    }
                    else if (height > num8 && num7 + width <= num10)
                    {
                        num8 = height;
                    }
                    if (num7 + width > num10)
                    {
                        // Closing a row: walk back over the components not yet assigned and give
                        // them this row's height; the walk stops at the first component of an
                        // earlier, already closed row.
                        for (int k = j - 1; k >= 0 && array[k] == -1; k--)
                        {
                            array[k] = num8;
                        }
                        num7 = width;
                        num8 = height;
                    }
                    else
                    {
                        num7 += width;
                    }
                }
                // Components of the last row never trigger a wrap, so they get the final row
                // height here.
                for (int num5 = this.components.size() - 1; num5 >= 0 && array[num5] == -1; num5--)
                {
                    array[num5] = num8;
                }
                for (int num4 = 0; num4 < this.components.size(); num4++)
                {
                    java.awt.Component component2 = (java.awt.Component)this.components.@get(num4);
                    java.awt.Rectangle rectangle = (java.awt.Rectangle)this.bounds.@get(num4);
                    java.awt.Insets insets2 = ((javax.swing.JComponent)component2).getInsets();
                    // Shift by the parent's insets, from content-area coordinates to container
                    // coordinates.
                    rectangle.x += insets.left;
                    rectangle.y += insets.top;
                    // Vertical centering in the row: a 20-high component in a 30-high row moves
                    // down (30-20)/2 = 5; integer division truncates an odd pixel.
                    int num = (array[num4] - rectangle.height) / 2;
                    rectangle.y += num;
                    component2.setBounds(rectangle);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(208)]
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container parent)
        {
            // Preferred size equals the minimum size, so the tool bar asks for exactly its wrapped
            // height.
            return minimumLayoutSize(parent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 88, 66, 110, 110, 110, 142, 104, 112})]
        public virtual void removeLayoutComponent(java.awt.Component comp)
        {
            lock (comp.getTreeLock())
            {
                // The bounds entry is removed by the component's index before the component
                // itself, keeping both lists aligned.
                int index = this.components.indexOf(comp);
                this.bounds.remove(index);
                this.components.remove(comp);
                this.lastWidth = -1;
            }
        }

        [LineNumberTable(230)]
        public virtual float getLayoutAlignmentX(java.awt.Container target)
        {
            // Components are aligned left horizontally.
            return 0f;
        }

        [LineNumberTable(238)]
        public virtual float getLayoutAlignmentY(java.awt.Container target)
        {
            // Components are centered vertically.
            return 0.5f;
        }

        [LineNumberTable(new byte[] {159, 81, 162, 104})]
        public virtual void invalidateLayout(java.awt.Container target)
        {
            // Only clears the cached width; positions are recomputed on the next sizing call.
            this.lastWidth = -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(255)]
        public virtual java.awt.Dimension maximumLayoutSize(java.awt.Container target)
        {
            // Maximum equals minimum, so the tool bar does not ask to grow past its wrapped size.
            return minimumLayoutSize(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 77, 162, 110, 110, 147, 104, 112})]
        public virtual void addLayoutComponent(java.awt.Component comp, object constraints)
        {
            // Constraints are ignored; this overload adds the component the same way as the string
            // overload.
            lock (comp.getTreeLock())
            {
                this.components.add(comp);
                this.bounds.add(comp.getBounds());
                this.lastWidth = -1;
            }
        }
    }

    /// <summary>
    /// Finds a top-left point for a new rectangle inside an area of the given size so that it
    /// overlaps none of the given frames and keeps gap pixels from them and from the area's edges.
    /// </summary>
    [SourceFile("SourceFile")]
    public class NonOverlappingPositioner : java.lang.Object {
        /// <summary>
        /// Area in which free space is sought; its origin is (0,0).
        /// </summary>
        private java.awt.Dimension size;
        /// <summary>
        /// Margin kept around a placed rectangle.
        /// </summary>
        private int gap;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 126, 162, 105, 110, 104})]
        public NonOverlappingPositioner(int width, int height, int diff)
        {
            this.size = new java.awt.Dimension(width, height);
            this.gap = diff;
        }
        /// <summary>
        /// True when r can hold d; equal sizes count as a fit.
        /// </summary>
        [LineNumberTable(178)]
        private bool fits(java.awt.Rectangle r, java.awt.Dimension d)
        {
            return (r.width >= d.width && r.height >= d.height);
        }

        /// <summary>
        /// Removes the part covered by r from each free rectangle in l. A rectangle that r touches
        /// is replaced by up to four overlapping strips left of, right of, above and below the
        /// covered part, each spanning the full other dimension; strips too small for d are
        /// dropped. Example: free (0,0,100,100) minus (30,30,20,20) gives left 30x100, right at x
        /// 50 of 50x100, top 100x30 and bottom at y 50 of 100x50; with d 40x40 only right and
        /// bottom remain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 108, 162, 113, 110, 105, 191, 12, 191, 34, 191, 13, 191, 34, 107, 137, 108, 138,
            108, 138, 108, 234, 39, 234, 92})]
        private void subtract(java.util.List l, java.awt.Rectangle r, java.awt.Dimension d)
        {
            // Walking backwards lets new strips be appended at the end without being visited again
            // in this pass, and re-inserting at i keeps untouched rectangles in their place.
            for (int i = l.size() - 1; i >= 0; i--)
            {
                java.awt.Rectangle rectangle = (java.awt.Rectangle)l.remove(i);
                if (!rectangle.intersects(r))
                {
                    l.add(i, rectangle);
                    continue;
                }
                java.awt.Rectangle rectangle2 = rectangle.intersection(r);
                java.awt.Rectangle rectangle3 =
                    new java.awt.Rectangle(rectangle.x, rectangle.y, rectangle2.x - rectangle.x, rectangle.height);
                java.awt.Rectangle rectangle4 = new java.awt.Rectangle(rectangle2.x + rectangle2.width, rectangle.y,
                    rectangle.x + rectangle.width - rectangle2.x - rectangle2.width, rectangle.height);
                java.awt.Rectangle rectangle5 =
                    new java.awt.Rectangle(rectangle.x, rectangle.y, rectangle.width, rectangle2.y - rectangle.y);
                java.awt.Rectangle rectangle6 = new Rectangle(rectangle.x, rectangle2.y + rectangle2.height,
                    rectangle.width, rectangle.y + rectangle.height - rectangle2.y - rectangle2.height);
                if (this.fits(rectangle3, d))
                {
                    l.add(rectangle3);
                }

                if (this.fits(rectangle4, d))
                {
                    l.add(rectangle4);
                }

                if (this.fits(rectangle5, d))
                {
                    l.add(rectangle5);
                }

                if (this.fits(rectangle6, d))
                {
                    l.add(rectangle6);
                }
            }
        }
        /// <summary>
        /// Starts with the whole area as one free rectangle and subtracts each frame in turn,
        /// stopping early once nothing is free. Returns the first remaining rectangle, which can
        /// hold d, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 113, 162, 103, 127, 11, 112, 44, 167, 105, 131})]
        private java.awt.Rectangle findFree(java.awt.Rectangle[] rarr, java.awt.Dimension d)
        {
            java.util.ArrayList arrayList = new java.util.ArrayList();
            ((java.util.List) arrayList).add(new Rectangle(0, 0, this.size.width, this.size.height));
            for (int i = 0; i < rarr.Length && !((java.util.List) arrayList).isEmpty(); i++)
            {
                subtract(arrayList, rarr[i], d);
            }

            bool num = ((java.util.List) arrayList).isEmpty();
            if (!num)
            {
                return (Rectangle) ((java.util.List) arrayList).@get(0);
            }

            return null;
        }
        /// <summary>
        /// Uses a gap of 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 128, 98, 108})]
        public NonOverlappingPositioner(int width, int height) : this(width, height, 5)
        {
        }
        [LineNumberTable(new byte[] {159, 123, 162, 109, 109})]
        public virtual void setSize(int width, int height)
        {
            // Changes the area in place; later calls to find use the new size.
            this.size.width = width;
            this.size.height = height;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 119, 66, 118, 118, 127, 8, 131, 133, 149, 106, 100, 159, 4})]
        public virtual Point find(Rectangle[] frames, Dimension required)
        {
            required.width += 2 * this.gap;
            required.height += 2 * this.gap;
            // The padded size must be strictly smaller than the area on both axes; otherwise the
            // result is null.
            bool flag = required.width >= this.size.width || required.height >= this.size.height;
            Point result;
            if (flag)
            {
                result = null;
            }
            else
            {
                bool flag2 = frames.Length == 0;
                if (flag2)
                {
                    // With no frames, the top-left corner inset by the gap is free.
                    result = new Point(this.gap, this.gap);
                }
                else
                {
                    Rectangle rectangle = findFree(frames, required);
                    bool flag3 = rectangle != null;
                    if (flag3)
                    {
                        // The free rectangle holds the padded size, so offsetting by the gap
                        // leaves that margin on every side.
                        result = new Point(rectangle.x + this.gap, rectangle.y + this.gap);
                    }
                    else
                    {
                        result = null;
                    }
                }
            }

            return result;
        }
    }
    
    /// <summary>
    /// A FlowLayout whose reported sizes reflect wrapping onto several rows at the container's
    /// current width.
    /// </summary>
    [Serializable]
    [SourceFile("SourceFile")]
    public class LineBreakingFlowLayout : java.awt.FlowLayout
    {
        private const long serialVersionUID = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 136, 66, 105 })]
        public LineBreakingFlowLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 66, 106 })]
        public LineBreakingFlowLayout(int align) : base(align)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 132, 130, 108 })]
        public LineBreakingFlowLayout(int align, int hgap, int vgap) : base(align, hgap, vgap)
        {
        }

        /// <summary>
        /// Reports the narrowest preferred width and the tallest preferred height among visible
        /// components, or 0x0 when none is visible; insets and gaps are not added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 130, 130, 110, 103, 103, 99, 137, 106, 107, 106, 99, 106, 111, 239, 58, 233, 73
            , 100, 146, 118})]
        public override Dimension minimumLayoutSize(Container target)
        {
            lock (target.getTreeLock())
            {
                int num = int.MaxValue;
                int num2 = int.MinValue;
                // num3 flags that a visible component was seen, so the int.MaxValue and
                // int.MinValue starting values are never returned.
                int num3 = 0;
                int componentCount = target.getComponentCount();
                for (int i = 0; i < componentCount; i++)
                {
                    Component component = target.getComponent(i);
                    bool flag = component.isVisible();
                    if (flag)
                    {
                        num3 = 1;
                        Dimension preferredSize = component.getPreferredSize();
                        num = java.lang.Math.min(num, preferredSize.width);
                        num2 = java.lang.Math.max(num2, preferredSize.height);
                    }
                }
                bool flag2 = num3 != 0;
                if (flag2)
                {
                    return new Dimension(num, num2);
                }
                return new Dimension(0, 0);
            }
        }

        /// <summary>
        /// Simulates row wrapping at the container's current width and returns the widest row and
        /// the total height of all rows, with gaps and insets. Example: width 200, no insets, hgap
        /// and vgap 5, preferred sizes 100x20, 80x30, 50x10: the row limit is 190, the first two
        /// share a row 185 wide and 30 high, the third wraps, giving height 5+30+5+10+5 = 55 and
        /// width 185+10 = 195.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 123, 98, 110, 104, 104, 200, 100, 167, 105, 101, 140, 132, 120, 105, 100, 108, 132, 109, 107, 109, 106,
            147, 102, 135, 109, 179, 106, 106, 138, 236, 47, 236, 84, 104, 111, 127, 8
        })]
        public override Dimension preferredLayoutSize(Container target)
        {
            lock (target.getTreeLock())
            {
                int hgap = getHgap();
                int vgap = getVgap();
                int num = target.getWidth();
                // A width of 0, as before the container has been laid out, counts as unlimited, so
                // everything fits on one row.
                bool flag = num == 0;
                if (flag)
                {
                    num = int.MaxValue;
                }
                Insets insets = target.getInsets();
                // Missing insets count as zero.
                bool flag2 = insets == null;
                if (flag2)
                {
                    insets = new Insets(0, 0, 0, 0);
                }
                int num2 = 0;
                // Row limit: the width minus insets and the outer gap on both sides; starting from
                // int.MaxValue the subtraction stays in range for non-negative insets and gaps.
                int num3 = num - (insets.left + insets.right + hgap * 2);
                int componentCount = target.getComponentCount();
                int num4 = 0;
                int num5 = insets.top + vgap;
                int num6 = 0;
                for (int i = 0; i < componentCount; i++)
                {
                    Component component = target.getComponent(i);
                    bool flag3 = component.isVisible();
                    if (flag3)
                    {
                        Dimension preferredSize = component.getPreferredSize();
                        // A component always goes onto an empty row, even when wider than the
                        // limit; otherwise it joins the row only if it fits.
                        bool flag4 = num4 == 0 || num4 + preferredSize.width <= num3;
                        if (flag4)
                        {
                            bool flag5 = num4 > 0;
                            if (flag5)
                            {
                                num4 += hgap;
                            }
                            num4 += preferredSize.width;
                            num6 = java.lang.Math.max(num6, preferredSize.height);
                        }
                        else
                        {
                            num4 = preferredSize.width;
                            // Wrapping moves the row top down by the finished row's height plus
                            // vgap.
                            num5 += vgap + num6;
                            num6 = preferredSize.height;
                        }
                        num2 = java.lang.Math.max(num2, num4);
                    }
                }
                int num7 = num5 + num6;
                // Adds the bottom inset and one more vgap below the last row.
                int num8 = num7 + (insets.bottom + vgap);
                // Width is the widest row plus the insets and the outer hgap on both sides.
                return new Dimension(num2 + insets.left + insets.right + hgap * 2, num8);
            }
        }

        [HideFromJava]
        protected LineBreakingFlowLayout(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }

    }

    /// <summary>
    /// A GridLayout that sizes cells like its base but keeps each component at its preferred size
    /// inside its cell.
    /// </summary>
    [Serializable]
    [SourceFile("SourceFile")]
    public class NonStretchingGridLayout : java.awt.GridLayout
    {
        /// <summary>
        /// Gives a component its preferred size, clamped to the cell, and offsets it within the
        /// cell by the leftover space times getAlignmentX or getAlignmentY, truncated to int.
        /// Example: a 100x40 cell, preferred 60x20 and alignments 0.5 give an offset of (20,10) and
        /// size 60x20.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 106, 98, 104, 116, 180, 121, 185, 155 })]
        public virtual void setBounds(java.awt.Component component, int x, int y, int width, int height)
        {
            java.awt.Dimension preferredSize = component.getPreferredSize();
            preferredSize.width = java.lang.Math.min(width, preferredSize.width);
            preferredSize.height = java.lang.Math.min(height, preferredSize.height);
            int num = IKVM.Runtime.ByteCodeHelper.f2i((width - preferredSize.width) * component.getAlignmentX());
            int num2 = IKVM.Runtime.ByteCodeHelper.f2i((height - preferredSize.height) * component.getAlignmentY());
            component.setBounds(x + num, y + num2, preferredSize.width, preferredSize.height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 66, 105 })]
        public NonStretchingGridLayout()
        {
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 127, 98, 110 })]
        public NonStretchingGridLayout(int rows, int cols, int hgap, int vgap) : base(rows, cols, hgap, vgap)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 98, 107 })]
        public NonStretchingGridLayout(int rows, int cols) : base(rows, cols)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 120, 98, 110, 104, 104, 104, 105, 100, 140, 101, 148, 147, 105, 105, 105, 105, 115, 115, 124, 122, 113,
            117, 113, 107, 102, 247, 61, 51, 251, 73, 123, 113, 107, 102, 247, 61, 51, 246, 73, 119
        })]
        public override void layoutContainer(java.awt.Container parent)
        {
            // Cells are filled row by row, index = row * columns + column, though the loops run
            // column by column; the tree lock keeps the component list steady meanwhile.
            lock (parent.getTreeLock())
            {
                java.awt.Insets insets = parent.getInsets();
                int num = parent.getComponentCount();
                int num2 = getRows();
                int num3 = getColumns();
                bool flag = num == 0;
                if (flag)
                {
                    // An empty container needs no layout.
                    return;
                }
                // A positive row count wins and the column count comes from ceiling division: 7
                // components in 3 rows give (7+3-1)/3 = 3 columns; otherwise rows come from the
                // column count.
                bool flag2 = num2 > 0;
                if (flag2)
                {
                    num3 = (num + num2 - 1) / num2;
                }
                else
                {
                    num2 = (num + num3 - 1) / num3;
                }
                int hgap = getHgap();
                int vgap = getVgap();
                int width = parent.getWidth();
                int height = parent.getHeight();
                int num4 = width - (insets.left + insets.right);
                int num5 = height - (insets.top + insets.bottom);
                // Cell size: content size minus the gaps between cells, split evenly; the
                // remainder of the integer division is left unused.
                int num6 = (num4 - (num3 - 1) * getHgap()) / num3;
                int num7 = (num5 - (num2 - 1) * getVgap()) / num2;
                bool flag3 = parent.getComponentOrientation().isLeftToRight();
                if (flag3)
                {
                    int num8 = insets.left;
                    for (int i = 0; i < num3; i++)
                    {
                        int num9 = insets.top;
                        for (int j = 0; j < num2; j++)
                        {
                            int num10 = j * num3 + i;
                            // The last row may be partly empty; cells past the component count are
                            // skipped.
                            bool flag4 = num10 < num;
                            if (flag4)
                            {
                                setBounds(parent.getComponent(num10), num8, num9, num6, num7);
                            }
                            num9 += num7 + vgap;
                        }
                        num8 += num6 + hgap;
                    }
                }
                else
                {
                    // Right-to-left starts the first column one cell width inside the right inset
                    // and steps leftwards.
                    int num11 = width - insets.right - num6;
                    for (int k = 0; k < num3; k++)
                    {
                        int num12 = insets.top;
                        for (int l = 0; l < num2; l++)
                        {
                            int num13 = l * num3 + k;
                            bool flag5 = num13 < num;
                            if (flag5)
                            {
                                setBounds(parent.getComponent(num13), num11, num12, num6, num7);
                            }
                            num12 += num7 + vgap;
                        }
                        num11 -= num6 + hgap;
                    }
                }
            }
        }

        /// <summary>
        /// The class has no instance fields of its own, so the base restores all state.
        /// </summary>
        [HideFromJava]
        protected NonStretchingGridLayout(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            
        }

    }
}
