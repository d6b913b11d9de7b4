/*
 * Sizes a flow layout by simulating its row wrapping at the container's present width.
 * minimumLayoutSize walks the visible components in order, packs each into the current row while
 * it fits, and adds up row heights, gaps and insets. preferredLayoutSize returns the same result,
 * so the container asks for exactly the height its wrapped rows need.
 */
using System;
using System.Runtime.Serialization;
using java.awt;

namespace cytanor.viewer
{
    /// <summary>
    /// A FlowLayout that wraps its components into rows and reports the height
    /// these rows need at the container's current width.
    /// </summary>
    [Serializable]
    public class WrapLayout : FlowLayout
    {
        /// <summary>
        /// Uses alignment 0 (FlowLayout.LEFT) and no gaps.
        /// </summary>
        public WrapLayout()
            : this(0, 0, 0)
        {
        }

        public WrapLayout(int align, int hgap, int vgap)
            : base(align, hgap, vgap)
        {
        }

        public override Dimension minimumLayoutSize(Container target)
        {
            // Holds the AWT tree lock so the component list cannot change during measurement.
            lock (target.getTreeLock()){
            Insets insets = target.getInsets();
            // The width left for rows after the insets and one horizontal gap on each side; it is
            // also the width returned.
            int maxWidth = target.getWidth() - (insets.left + insets.right + getHgap() * 2);
            int componentCount = target.getComponentCount();
            int rowWidth = 0;
            int height = insets.top + getVgap();
            int rowHeight = 0;
            for (int index = 0; index < componentCount; ++index)
            {
                Component component = target.getComponent(index);
                if (component.isVisible())
                {
                    Dimension preferredSize = component.getPreferredSize();
                    // Sizes the component to its preferred size as a side effect of measuring.
                    component.setSize(preferredSize.width, preferredSize.height);
                    // A row's first component is always accepted, even if wider than maxWidth.
                    // With maxWidth 100, hgap 5 and widths 60, 30, 50: 60+30=90 fits and the row
                    // becomes 95, then 95+50>100 starts a new row.
                    if (rowWidth == 0 || rowWidth + preferredSize.width <= maxWidth)
                    {
                        if (rowWidth > 0)
                            rowWidth += getHgap();
                        rowWidth += preferredSize.width;
                        rowHeight = java.lang.Math.max(rowHeight, preferredSize.height);
                    }
                    else
                    {
                        rowWidth = preferredSize.width;
                        height += getVgap() + rowHeight;
                        rowHeight = preferredSize.height;
                    }
                }
            }
            // Adds the last row's height, which the loop never adds to height.
            return new Dimension(maxWidth, height + rowHeight + getVgap() + insets.bottom);
        }}

        public override Dimension preferredLayoutSize(Container target)
        {
            return minimumLayoutSize(target);
        }

        protected WrapLayout(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
