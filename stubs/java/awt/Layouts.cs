// Stand-in for the java.awt layout managers: BorderLayout, FlowLayout, GridLayout, CardLayout, GridBagLayout and GridBagConstraints, laying children out for real.
using global::System.Collections.Generic;

namespace java.awt
{
    public partial class BorderLayout : java.lang.Object, LayoutManager2, java.io.Serializable.__Interface
    {
        public const string NORTH = "North", SOUTH = "South", EAST = "East", WEST = "West", CENTER = "Center",
            BEFORE_FIRST_LINE = "First", AFTER_LAST_LINE = "Last", BEFORE_LINE_BEGINS = "Before", AFTER_LINE_ENDS = "After",
            PAGE_START = BEFORE_FIRST_LINE, PAGE_END = AFTER_LAST_LINE, LINE_START = BEFORE_LINE_BEGINS, LINE_END = AFTER_LINE_ENDS;
        private int hgap, vgap;
        private Component north, west, east, south, center, firstLine, lastLine, firstItem, lastItem;
        public BorderLayout() : this(0, 0) { }
        public BorderLayout(int hgap, int vgap) { this.hgap = hgap; this.vgap = vgap; }
        public virtual int getHgap() => hgap;
        public virtual void setHgap(int hgap) => this.hgap = hgap;
        public virtual int getVgap() => vgap;
        public virtual void setVgap(int vgap) => this.vgap = vgap;
        public virtual void addLayoutComponent(Component comp, object constraints)
        {
            if (constraints == null || constraints is string) addLayoutComponent((string)constraints, comp);
            else throw new java.lang.IllegalArgumentException("cannot add to layout: constraint must be a string (or null)");
        }
        public virtual void addLayoutComponent(string name, Component comp)
        {
            switch (name ?? CENTER)
            {
                case CENTER: center = comp; break;
                case NORTH: north = comp; break;
                case SOUTH: south = comp; break;
                case EAST: east = comp; break;
                case WEST: west = comp; break;
                case BEFORE_FIRST_LINE: firstLine = comp; break;
                case AFTER_LAST_LINE: lastLine = comp; break;
                case BEFORE_LINE_BEGINS: firstItem = comp; break;
                case AFTER_LINE_ENDS: lastItem = comp; break;
                default: throw new java.lang.IllegalArgumentException("cannot add to layout: unknown constraint: " + name);
            }
        }
        public virtual void removeLayoutComponent(Component comp)
        {
            if (comp == center) center = null; else if (comp == north) north = null; else if (comp == south) south = null; else if (comp == east) east = null;
            else if (comp == west) west = null; if (comp == firstLine) firstLine = null; if (comp == lastLine) lastLine = null; if (comp == firstItem) firstItem = null; if (comp == lastItem) lastItem = null;
        }
        /// <summary>
        /// A constraint that is not a string fails the cast with InvalidCastException here, where
        /// Java's BorderLayout throws IllegalArgumentException for any unknown constraint.
        /// </summary>
        public virtual Component getLayoutComponent(object constraints) => (string)constraints switch
        {
            CENTER => center, NORTH => north, SOUTH => south, WEST => west, EAST => east, PAGE_START => firstLine, PAGE_END => lastLine, LINE_START => firstItem, LINE_END => lastItem,
            _ => throw new java.lang.IllegalArgumentException("cannot get component: unknown constraint: " + constraints)
        };
        public virtual object getConstraints(Component comp)
        {
            if (comp == null) return null;
            if (comp == center) return CENTER; if (comp == north) return NORTH; if (comp == south) return SOUTH; if (comp == west) return WEST; if (comp == east) return EAST;
            if (comp == firstLine) return PAGE_START; if (comp == lastLine) return PAGE_END; if (comp == firstItem) return LINE_START; if (comp == lastItem) return LINE_END;
            return null;
        }
        private Component Child(string key, bool ltr)
        {
            switch (key)
            {
                case NORTH: return firstLine ?? north;
                case SOUTH: return lastLine ?? south;
                case WEST: return (ltr ? firstItem : lastItem) ?? west;
                case EAST: return (ltr ? lastItem : firstItem) ?? east;
                default: return center;
            }
        }
        private Dimension Size(Container target, bool preferred)
        {
            var dim = new Dimension(0, 0); bool ltr = target.getComponentOrientation().isLeftToRight();
            Dimension S(Component c) => preferred ? c.getPreferredSize() : c.getMinimumSize();
            Component c;
            if ((c = Child(EAST, ltr)) != null && c.isVisible()) { var d = S(c); dim.width += d.width + hgap; dim.height = global::System.Math.Max(d.height, dim.height); }
            if ((c = Child(WEST, ltr)) != null && c.isVisible()) { var d = S(c); dim.width += d.width + hgap; dim.height = global::System.Math.Max(d.height, dim.height); }
            if ((c = Child(CENTER, ltr)) != null && c.isVisible()) { var d = S(c); dim.width += d.width; dim.height = global::System.Math.Max(d.height, dim.height); }
            if ((c = Child(NORTH, ltr)) != null && c.isVisible()) { var d = S(c); dim.width = global::System.Math.Max(d.width, dim.width); dim.height += d.height + vgap; }
            if ((c = Child(SOUTH, ltr)) != null && c.isVisible()) { var d = S(c); dim.width = global::System.Math.Max(d.width, dim.width); dim.height += d.height + vgap; }
            var insets = target.getInsets();
            dim.width += insets.left + insets.right; dim.height += insets.top + insets.bottom;
            return dim;
        }
        public virtual Dimension minimumLayoutSize(Container target) => Size(target, false);
        public virtual Dimension preferredLayoutSize(Container target) => Size(target, true);
        public virtual Dimension maximumLayoutSize(Container target) => new Dimension(int.MaxValue, int.MaxValue);
        public virtual float getLayoutAlignmentX(Container parent) => 0.5f;
        public virtual float getLayoutAlignmentY(Container parent) => 0.5f;
        public virtual void invalidateLayout(Container target) { }
        public virtual void layoutContainer(Container target)
        {
            var insets = target.getInsets(); bool ltr = target.getComponentOrientation().isLeftToRight();
            int top = insets.top, bottom = target.getHeight() - insets.bottom, left = insets.left, right = target.getWidth() - insets.right;
            Component c;
            if ((c = Child(NORTH, ltr)) != null && c.isVisible()) { var d = c.getPreferredSize(); c.setBounds(left, top, right - left, d.height); top += d.height + vgap; }
            if ((c = Child(SOUTH, ltr)) != null && c.isVisible()) { var d = c.getPreferredSize(); c.setBounds(left, bottom - d.height, right - left, d.height); bottom -= d.height + vgap; }
            if ((c = Child(EAST, ltr)) != null && c.isVisible()) { var d = c.getPreferredSize(); c.setBounds(right - d.width, top, d.width, bottom - top); right -= d.width + hgap; }
            if ((c = Child(WEST, ltr)) != null && c.isVisible()) { var d = c.getPreferredSize(); c.setBounds(left, top, d.width, bottom - top); left += d.width + hgap; }
            if ((c = Child(CENTER, ltr)) != null) c.setBounds(left, top, right - left, bottom - top);
        }
        public override string toString() => getClass().getName() + "[hgap=" + hgap + ",vgap=" + vgap + "]";
    }

    public partial class FlowLayout : java.lang.Object, LayoutManager, java.io.Serializable.__Interface
    {
        public const int LEFT = 0, CENTER = 1, RIGHT = 2, LEADING = 3, TRAILING = 4;
        private int align, hgap, vgap; private bool alignOnBaseline;
        public FlowLayout() : this(CENTER, 5, 5) { }
        public FlowLayout(int align) : this(align, 5, 5) { }
        public FlowLayout(int align, int hgap, int vgap) { this.hgap = hgap; this.vgap = vgap; setAlignment(align); }
        protected FlowLayout(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public virtual int getAlignment() => align;
        public virtual void setAlignment(int align) => this.align = align;
        public virtual int getHgap() => hgap;
        public virtual void setHgap(int hgap) => this.hgap = hgap;
        public virtual int getVgap() => vgap;
        public virtual void setVgap(int vgap) => this.vgap = vgap;
        /// <summary>
        /// The flag is only stored: sizing and layoutContainer never read it, whereas Java's
        /// FlowLayout aligns each row's components on their baselines when it is set.
        /// </summary>
        public virtual void setAlignOnBaseline(bool b) => alignOnBaseline = b;
        public virtual bool getAlignOnBaseline() => alignOnBaseline;
        public virtual void addLayoutComponent(string name, Component comp) { }
        public virtual void removeLayoutComponent(Component comp) { }
        private Dimension Size(Container target, bool preferred)
        {
            var dim = new Dimension(0, 0); bool first = true;
            foreach (var m in target.getComponents())
            {
                if (!m.isVisible()) continue;
                var d = preferred ? m.getPreferredSize() : m.getMinimumSize();
                dim.height = global::System.Math.Max(dim.height, d.height);
                if (first) first = false; else dim.width += hgap;
                dim.width += d.width;
            }
            var insets = target.getInsets();
            dim.width += insets.left + insets.right + hgap * 2; dim.height += insets.top + insets.bottom + vgap * 2;
            return dim;
        }
        public virtual Dimension preferredLayoutSize(Container target) => Size(target, true);
        public virtual Dimension minimumLayoutSize(Container target) => Size(target, false);
        public virtual void layoutContainer(Container target)
        {
            var insets = target.getInsets();
            int maxwidth = target.getWidth() - (insets.left + insets.right + hgap * 2), x = 0, y = insets.top + vgap, rowh = 0, start = 0;
            bool ltr = target.getComponentOrientation().isLeftToRight();
            var comps = target.getComponents();
            void Move(int width, int height, int rowStart, int rowEnd)
            {
                int dx = insets.left + hgap;
                switch (align)
                {
                    case LEFT: dx += ltr ? 0 : width; break;
                    case CENTER: dx += width / 2; break;
                    case RIGHT: dx += ltr ? width : 0; break;
                    case TRAILING: dx += width; break;
                }
                for (int i = rowStart; i < rowEnd; i++)
                {
                    var m = comps[i];
                    if (!m.isVisible()) continue;
                    int cy = y + (height - m.getHeight()) / 2;
                    if (ltr) m.setLocation(dx, cy); else m.setLocation(target.getWidth() - dx - m.getWidth(), cy);
                    dx += m.getWidth() + hgap;
                }
            }
            for (int i = 0; i < comps.Length; i++)
            {
                var m = comps[i];
                if (!m.isVisible()) continue;
                var d = m.getPreferredSize(); m.setSize(d.width, d.height);
                if (x == 0 || x + d.width <= maxwidth) { if (x > 0) x += hgap; x += d.width; rowh = global::System.Math.Max(rowh, d.height); }
                else { Move(maxwidth - x, rowh, start, i); x = d.width; y += vgap + rowh; rowh = d.height; start = i; }
            }
            Move(maxwidth - x, rowh, start, comps.Length);
        }
        public override string toString() => getClass().getName() + "[hgap=" + hgap + ",vgap=" + vgap + ",align=" + (align switch { LEFT => "left", CENTER => "center", RIGHT => "right", LEADING => "leading", _ => "trailing" }) + "]";
    }

    public partial class GridLayout : java.lang.Object, LayoutManager, java.io.Serializable.__Interface
    {
        private int hgap, vgap, rows, cols;
        public GridLayout() : this(1, 0, 0, 0) { }
        public GridLayout(int rows, int cols) : this(rows, cols, 0, 0) { }
        protected GridLayout(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public GridLayout(int rows, int cols, int hgap, int vgap)
        {
            if (rows == 0 && cols == 0) throw new java.lang.IllegalArgumentException("rows and cols cannot both be zero");
            this.rows = rows; this.cols = cols; this.hgap = hgap; this.vgap = vgap;
        }
        public virtual int getRows() => rows;
        public virtual void setRows(int rows) { if (rows == 0 && cols == 0) throw new java.lang.IllegalArgumentException("rows and cols cannot both be zero"); this.rows = rows; }
        public virtual int getColumns() => cols;
        public virtual void setColumns(int cols) { if (rows == 0 && cols == 0) throw new java.lang.IllegalArgumentException("rows and cols cannot both be zero"); this.cols = cols; }
        public virtual int getHgap() => hgap;
        public virtual void setHgap(int hgap) => this.hgap = hgap;
        public virtual int getVgap() => vgap;
        public virtual void setVgap(int vgap) => this.vgap = vgap;
        public virtual void addLayoutComponent(string name, Component comp) { }
        public virtual void removeLayoutComponent(Component comp) { }
        private (int r, int c) Grid(int n) => rows > 0 ? (rows, (n + rows - 1) / rows) : ((n + cols - 1) / cols, cols);
        private Dimension Size(Container parent, bool preferred)
        {
            var insets = parent.getInsets(); var comps = parent.getComponents();
            var (nrows, ncols) = Grid(comps.Length);
            int w = 0, h = 0;
            foreach (var c in comps) { var d = preferred ? c.getPreferredSize() : c.getMinimumSize(); w = global::System.Math.Max(w, d.width); h = global::System.Math.Max(h, d.height); }
            return new Dimension(insets.left + insets.right + ncols * w + (ncols - 1) * hgap, insets.top + insets.bottom + nrows * h + (nrows - 1) * vgap);
        }
        public virtual Dimension preferredLayoutSize(Container parent) => Size(parent, true);
        public virtual Dimension minimumLayoutSize(Container parent) => Size(parent, false);
        public virtual void layoutContainer(Container parent)
        {
            var insets = parent.getInsets(); var comps = parent.getComponents();
            if (comps.Length == 0) return;
            var (nrows, ncols) = Grid(comps.Length);
            int totalGapsWidth = (ncols - 1) * hgap, widthWOInsets = parent.getWidth() - (insets.left + insets.right), widthOnComponent = (widthWOInsets - totalGapsWidth) / ncols;
            int extraWidthAvailable = (widthWOInsets - (widthOnComponent * ncols + totalGapsWidth)) / 2;
            int totalGapsHeight = (nrows - 1) * vgap, heightWOInsets = parent.getHeight() - (insets.top + insets.bottom), heightOnComponent = (heightWOInsets - totalGapsHeight) / nrows;
            int extraHeightAvailable = (heightWOInsets - (heightOnComponent * nrows + totalGapsHeight)) / 2;
            bool ltr = parent.getComponentOrientation().isLeftToRight();
            for (int c = 0, x = insets.left + extraWidthAvailable; c < ncols; c++, x += widthOnComponent + hgap)
                for (int r = 0, y = insets.top + extraHeightAvailable; r < nrows; r++, y += heightOnComponent + vgap)
                {
                    int i = r * ncols + c;
                    // For right-to-left each column's x is mirrored across the full width, so its
                    // distance from the right edge starts at insets.left; Java's GridLayout
                    // measures right-to-left columns from insets.right, so the two match only when
                    // left and right insets are equal (width 100, left inset 10, right 0, one
                    // column: x 0 here, 10 in Java).
                    if (i < comps.Length) comps[i].setBounds(ltr ? x : parent.getWidth() - x - widthOnComponent, y, widthOnComponent, heightOnComponent);
                }
        }
    }

    public partial class CardLayout : java.lang.Object, LayoutManager2, java.io.Serializable.__Interface
    {
        private readonly List<(string name, Component comp)> cards = new();
        private int currentCard, hgap, vgap;
        public CardLayout() : this(0, 0) { }
        public CardLayout(int hgap, int vgap) { this.hgap = hgap; this.vgap = vgap; }
        public virtual int getHgap() => hgap;
        public virtual void setHgap(int hgap) => this.hgap = hgap;
        public virtual int getVgap() => vgap;
        public virtual void setVgap(int vgap) => this.vgap = vgap;
        public virtual void addLayoutComponent(Component comp, object constraints)
        {
            if (constraints == null) constraints = "";
            if (constraints is string s) addLayoutComponent(s, comp);
            else throw new java.lang.IllegalArgumentException("cannot add to layout: constraint must be a string");
        }
        /// <summary>
        /// A card reusing an existing name is removed and re-added at the end; Java's CardLayout
        /// keeps that card's position and swaps in the new component.
        /// </summary>
        public virtual void addLayoutComponent(string name, Component comp)
        {
            if (cards.Count > 0) comp.setVisible(false);
            cards.RemoveAll(c => c.name == name);
            cards.Add((name, comp));
        }
        public virtual void removeLayoutComponent(Component comp)
        {
            int i = cards.FindIndex(c => c.comp == comp);
            if (i < 0) return;
            if (comp.isVisible() && comp.getParent() != null) next(comp.getParent());
            cards.RemoveAt(i);
            if (currentCard > i) currentCard--;
        }
        public virtual Dimension preferredLayoutSize(Container parent) => Size(parent, c => c.getPreferredSize());
        public virtual Dimension minimumLayoutSize(Container parent) => Size(parent, c => c.getMinimumSize());
        private Dimension Size(Container parent, global::System.Func<Component, Dimension> f)
        {
            var insets = parent.getInsets(); int w = 0, h = 0;
            foreach (var c in parent.getComponents()) { var d = f(c); w = global::System.Math.Max(w, d.width); h = global::System.Math.Max(h, d.height); }
            return new Dimension(insets.left + insets.right + w + hgap * 2, insets.top + insets.bottom + h + vgap * 2);
        }
        public virtual Dimension maximumLayoutSize(Container target) => new Dimension(int.MaxValue, int.MaxValue);
        public virtual float getLayoutAlignmentX(Container target) => 0.5f;
        public virtual float getLayoutAlignmentY(Container target) => 0.5f;
        public virtual void invalidateLayout(Container target) { }
        public virtual void layoutContainer(Container parent)
        {
            var insets = parent.getInsets(); bool currentFound = false;
            foreach (var comp in parent.getComponents())
            {
                comp.setBounds(hgap + insets.left, vgap + insets.top, parent.getWidth() - (hgap * 2 + insets.left + insets.right), parent.getHeight() - (vgap * 2 + insets.top + insets.bottom));
                if (comp.isVisible()) currentFound = true;
            }
            if (!currentFound && parent.getComponentCount() > 0) parent.getComponent(0).setVisible(true);
        }
        /// <summary>
        /// There is no check that parent uses this layout; Java's CardLayout throws
        /// IllegalArgumentException for a wrong parent in first, next, previous, last and show.
        /// </summary>
        private void Show(Container parent, int index)
        {
            int n = parent.getComponentCount();
            if (n == 0) return;
            index = ((index % n) + n) % n;
            for (int i = 0; i < n; i++) parent.getComponent(i).setVisible(i == index);
            currentCard = index;
            parent.validate();
        }
        /// <summary>
        /// With no visible child this returns 0, so next shows index 1 and previous wraps to the
        /// last child; Java's CardLayout shows the first child in that case.
        /// </summary>
        private int Current(Container parent) { for (int i = 0; i < parent.getComponentCount(); i++) if (parent.getComponent(i).isVisible()) return i; return 0; }
        public virtual void first(Container parent) => Show(parent, 0);
        public virtual void next(Container parent) => Show(parent, Current(parent) + 1);
        public virtual void previous(Container parent) => Show(parent, Current(parent) - 1);
        public virtual void last(Container parent) => Show(parent, parent.getComponentCount() - 1);
        public virtual void show(Container parent, string name)
        {
            var card = cards.Find(c => c.name == name);
            if (card.comp == null) return;
            for (int i = 0; i < parent.getComponentCount(); i++) if (parent.getComponent(i) == card.comp) { Show(parent, i); return; }
        }
    }

    public partial class GridBagConstraints : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const int RELATIVE = -1, REMAINDER = 0, NONE = 0, BOTH = 1, HORIZONTAL = 2, VERTICAL = 3, CENTER = 10, NORTH = 11, NORTHEAST = 12, EAST = 13, SOUTHEAST = 14,
            SOUTH = 15, SOUTHWEST = 16, WEST = 17, NORTHWEST = 18, PAGE_START = 19, PAGE_END = 20, LINE_START = 21, LINE_END = 22, FIRST_LINE_START = 23, FIRST_LINE_END = 24,
            LAST_LINE_START = 25, LAST_LINE_END = 26, BASELINE = 0x100, BASELINE_LEADING = 0x200, BASELINE_TRAILING = 0x300, ABOVE_BASELINE = 0x400,
            ABOVE_BASELINE_LEADING = 0x500, ABOVE_BASELINE_TRAILING = 0x600, BELOW_BASELINE = 0x700, BELOW_BASELINE_LEADING = 0x800, BELOW_BASELINE_TRAILING = 0x900;
        public int gridx = RELATIVE, gridy = RELATIVE, gridwidth = 1, gridheight = 1, anchor = CENTER, fill = NONE, ipadx, ipady;
        public double weightx, weighty;
        public Insets insets = new Insets(0, 0, 0, 0);
        public GridBagConstraints() { }
        public GridBagConstraints(int gridx, int gridy, int gridwidth, int gridheight, double weightx, double weighty, int anchor, int fill, Insets insets, int ipadx, int ipady)
        {
            this.gridx = gridx; this.gridy = gridy; this.gridwidth = gridwidth; this.gridheight = gridheight; this.fill = fill; this.ipadx = ipadx; this.ipady = ipady;
            this.insets = insets; this.anchor = anchor; this.weightx = weightx; this.weighty = weighty;
        }
        public override object clone() { var c = (GridBagConstraints)MemberwiseClone(); c.insets = (Insets)insets.clone(); return c; }
    }

    // Lays components on a grid of cells: each column/row gets the largest preferred size of its single-cell components, spare space goes by weight.
    public partial class GridBagLayout : java.lang.Object, LayoutManager2, java.io.Serializable.__Interface
    {
        protected readonly Dictionary<Component, GridBagConstraints> comptable = new();
        protected GridBagConstraints defaultConstraints = new GridBagConstraints();
        public int[] columnWidths, rowHeights;
        public double[] columnWeights, rowWeights;
        public GridBagLayout() { }
        public virtual void setConstraints(Component comp, GridBagConstraints c) => comptable[comp] = (GridBagConstraints)c.clone();
        /// <summary>
        /// For an unknown component this returns a copy of the defaults without storing them;
        /// Java's getConstraints stores the defaults for it first.
        /// </summary>
        public virtual GridBagConstraints getConstraints(Component comp) => (GridBagConstraints)(comptable.TryGetValue(comp, out var c) ? c : defaultConstraints).clone();
        protected virtual GridBagConstraints lookupConstraints(Component comp) { if (!comptable.TryGetValue(comp, out var c)) { setConstraints(comp, defaultConstraints); c = comptable[comp]; } return c; }
        public virtual void addLayoutComponent(string name, Component comp) { }
        public virtual void addLayoutComponent(Component comp, object constraints)
        {
            if (constraints is GridBagConstraints g) setConstraints(comp, g);
            else if (constraints != null) throw new java.lang.IllegalArgumentException("cannot add to layout: constraints must be a GridBagConstraint");
        }
        public virtual void removeLayoutComponent(Component comp) => comptable.Remove(comp);
        public virtual Dimension maximumLayoutSize(Container target) => new Dimension(int.MaxValue, int.MaxValue);
        public virtual float getLayoutAlignmentX(Container parent) => 0.5f;
        public virtual float getLayoutAlignmentY(Container parent) => 0.5f;
        public virtual void invalidateLayout(Container target) { }

        private sealed class Info
        {
            internal readonly List<(Component comp, GridBagConstraints c, int x, int y, int w, int h)> cells = new();
            internal int[] minW, minH; internal double[] wx, wy;
        }
        private Info Compute(Container parent, bool preferred)
        {
            var info = new Info(); int curX = 0, curY = 0, maxX = 0, maxY = 0;
            var lastRowEnd = new Dictionary<int, int>();
            foreach (var comp in parent.getComponents())
            {
                if (!comp.isVisible()) continue;
                var c = lookupConstraints(comp);
                int x = c.gridx, y = c.gridy;
                if (x < 0 && y < 0) { x = curX; y = curY; }
                else if (x < 0) { x = lastRowEnd.TryGetValue(y, out var e) ? e : 0; }
                else if (y < 0) { y = curY; }
                // REMAINDER and RELATIVE spans count as one cell here; Java's GridBagLayout
                // stretches a REMAINDER component to the last column or row and a RELATIVE one to
                // the next-to-last.
                int w = c.gridwidth <= 0 ? 1 : c.gridwidth, h = c.gridheight <= 0 ? 1 : c.gridheight;
                info.cells.Add((comp, c, x, y, w, h));
                lastRowEnd[y] = x + w;
                maxX = global::System.Math.Max(maxX, x + w); maxY = global::System.Math.Max(maxY, y + h);
                if (c.gridwidth == GridBagConstraints.REMAINDER) { curX = 0; curY = y + h; }
                else { curX = x + w; curY = y; }
            }
            int cols = global::System.Math.Max(maxX, columnWidths?.Length ?? 0), rows = global::System.Math.Max(maxY, rowHeights?.Length ?? 0);
            info.minW = new int[cols]; info.minH = new int[rows]; info.wx = new double[cols]; info.wy = new double[rows];
            if (columnWidths != null) for (int i = 0; i < columnWidths.Length; i++) info.minW[i] = columnWidths[i];
            if (rowHeights != null) for (int i = 0; i < rowHeights.Length; i++) info.minH[i] = rowHeights[i];
            foreach (var (comp, c, x, y, w, h) in info.cells)
            {
                var d = preferred ? comp.getPreferredSize() : comp.getMinimumSize();
                int pw = d.width + c.ipadx + c.insets.left + c.insets.right, ph = d.height + c.ipady + c.insets.top + c.insets.bottom;
                Spread(info.minW, x, w, pw); Spread(info.minH, y, h, ph);
                Spread(info.wx, x, w, c.weightx); Spread(info.wy, y, h, c.weighty);
            }
            if (columnWeights != null) for (int i = 0; i < columnWeights.Length && i < cols; i++) info.wx[i] += columnWeights[i];
            if (rowWeights != null) for (int i = 0; i < rowWeights.Length && i < rows; i++) info.wy[i] += rowWeights[i];
            return info;
        }
        /// <summary>
        /// Extra size a spanning component needs is split evenly over its cells, later cells taking
        /// the remainder (10 over three columns gives 3, 3, 4); Java spreads it in proportion to
        /// the columns' weights and gives it all to the last column when they are zero.
        /// </summary>
        private static void Spread(int[] a, int start, int n, int need)
        {
            int have = 0; for (int i = start; i < start + n; i++) have += a[i];
            if (need <= have) return;
            int extra = need - have;
            for (int i = start; i < start + n; i++) { int part = extra / (start + n - i); a[i] += part; extra -= part; }
        }
        /// <summary>
        /// The component's weight is compared with the largest weight already in its span and only
        /// the surplus goes to the last cell; Java compares with the sum of the span's weights and
        /// shares the surplus in proportion to them.
        /// </summary>
        private static void Spread(double[] a, int start, int n, double weight)
        {
            double have = 0; for (int i = start; i < start + n; i++) have = global::System.Math.Max(have, a[i]);
            if (weight > have) a[start + n - 1] += weight - have;
        }
        private static int Sum(int[] a) { int s = 0; foreach (int v in a) s += v; return s; }
        private static double Sum(double[] a) { double s = 0; foreach (double v in a) s += v; return s; }
        public virtual Dimension preferredLayoutSize(Container parent) { var i = Compute(parent, true); var ins = parent.getInsets(); return new Dimension(Sum(i.minW) + ins.left + ins.right, Sum(i.minH) + ins.top + ins.bottom); }
        public virtual Dimension minimumLayoutSize(Container parent) { var i = Compute(parent, false); var ins = parent.getInsets(); return new Dimension(Sum(i.minW) + ins.left + ins.right, Sum(i.minH) + ins.top + ins.bottom); }
        /// <summary>
        /// Returns the user-set columnWidths and rowHeights arrays themselves, or empty arrays, not
        /// the sizes computed by the last layout as Java's GridBagLayout does.
        /// </summary>
        public virtual int[][] getLayoutDimensions() => new[] { columnWidths ?? new int[0], rowHeights ?? new int[0] };
        private static int[] Distribute(int[] sizes, double[] weights, int total)
        {
            var r = (int[])sizes.Clone(); int diff = total - Sum(sizes); double wsum = 0; foreach (var w in weights) wsum += w;
            if (diff != 0 && wsum > 0) { int given = 0; for (int i = 0; i < r.Length; i++) { int d = (int)(diff * weights[i] / wsum); r[i] += d; given += d; } if (r.Length > 0) r[^1] += diff - given; }
            return r;
        }
        public virtual void layoutContainer(Container parent)
        {
            var ins = parent.getInsets();
            var info = Compute(parent, true);
            int availW = parent.getWidth() - ins.left - ins.right, availH = parent.getHeight() - ins.top - ins.bottom;
            // Minimum sizes replace preferred ones only on the axis that does not fit; Java's
            // GridBagLayout switches both axes to minimum sizes when either one does not fit.
            if (Sum(info.minW) > availW || Sum(info.minH) > availH) { var min = Compute(parent, false); if (Sum(info.minW) > availW) info.minW = min.minW; if (Sum(info.minH) > availH) info.minH = min.minH; }
            var colW = Distribute(info.minW, info.wx, availW); var rowH = Distribute(info.minH, info.wy, availH);
            int startX = ins.left + (Sum(info.wx) == 0 ? (availW - Sum(colW)) / 2 : 0), startY = ins.top + (Sum(info.wy) == 0 ? (availH - Sum(rowH)) / 2 : 0);
            foreach (var (comp, c, gx, gy, gw, gh) in info.cells)
            {
                int x = startX, y = startY, w = 0, h = 0;
                for (int i = 0; i < gx; i++) x += colW[i];
                for (int i = gx; i < gx + gw; i++) w += colW[i];
                for (int i = 0; i < gy; i++) y += rowH[i];
                for (int i = gy; i < gy + gh; i++) h += rowH[i];
                x += c.insets.left; y += c.insets.top; w -= c.insets.left + c.insets.right; h -= c.insets.top + c.insets.bottom;
                var d = comp.getPreferredSize();
                int cw = c.fill == GridBagConstraints.BOTH || c.fill == GridBagConstraints.HORIZONTAL ? w : global::System.Math.Min(w, d.width + c.ipadx);
                int ch = c.fill == GridBagConstraints.BOTH || c.fill == GridBagConstraints.VERTICAL ? h : global::System.Math.Min(h, d.height + c.ipady);
                // Baseline anchors fall through to centring, and the LINE and FIRST/LAST_LINE
                // anchors are fixed to left and right; Java aligns on baselines and mirrors these
                // anchors, and the column order, for right-to-left containers.
                int a = c.anchor;
                int dx = a is GridBagConstraints.WEST or GridBagConstraints.NORTHWEST or GridBagConstraints.SOUTHWEST or GridBagConstraints.LINE_START or GridBagConstraints.FIRST_LINE_START or GridBagConstraints.LAST_LINE_START ? 0
                    : a is GridBagConstraints.EAST or GridBagConstraints.NORTHEAST or GridBagConstraints.SOUTHEAST or GridBagConstraints.LINE_END or GridBagConstraints.FIRST_LINE_END or GridBagConstraints.LAST_LINE_END ? w - cw : (w - cw) / 2;
                int dy = a is GridBagConstraints.NORTH or GridBagConstraints.NORTHWEST or GridBagConstraints.NORTHEAST or GridBagConstraints.PAGE_START or GridBagConstraints.FIRST_LINE_START or GridBagConstraints.FIRST_LINE_END ? 0
                    : a is GridBagConstraints.SOUTH or GridBagConstraints.SOUTHWEST or GridBagConstraints.SOUTHEAST or GridBagConstraints.PAGE_END or GridBagConstraints.LAST_LINE_START or GridBagConstraints.LAST_LINE_END ? h - ch : (h - ch) / 2;
                comp.setBounds(x + dx, y + dy, global::System.Math.Max(0, cw), global::System.Math.Max(0, ch));
            }
        }
    }
}
