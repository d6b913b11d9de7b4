// Stand-in for the javax.swing containers and windows: scroll panes, viewports, split and tabbed panes, tool bars, boxes, frames and dialogs (state only; nothing is shown).
using global::System.Collections.Generic;
using static javax.swing.SwingConstants;
using static javax.swing.ScrollPaneConstants;

namespace javax.swing
{
    public partial class JViewport : JComponent
    {
        public const int BLIT_SCROLL_MODE = 1, BACKINGSTORE_SCROLL_MODE = 2, SIMPLE_SCROLL_MODE = 0;
        private java.awt.Point viewPosition = new java.awt.Point(0, 0);
        private int scrollMode = BLIT_SCROLL_MODE;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();

        /// <summary>
        /// Leaves the viewport without a layout manager. Swing's JViewport installs a
        /// ViewportLayout, which sizes and places the view when it validates.
        /// </summary>
        public JViewport() { setLayout(null); }
        public override string getUIClassID() => "ViewportUI";
        public virtual java.awt.Component getView() => getComponentCount() > 0 ? getComponent(0) : null;
        public virtual void setView(java.awt.Component view)
        {
            for (int i = getComponentCount() - 1; i >= 0; i--) remove(getComponent(i));
            if (view != null) { base.addImpl(view, null, -1); view.setLocation(0, 0); }
            revalidate();
            fireStateChanged();
        }
        protected override void addImpl(java.awt.Component child, object constraints, int index) => setView(child);
        /// <summary>
        /// Falls back to the view's preferred size only while the view is 0 by 0. Swing's JViewport
        /// returns the preferred size until setViewSize has been called, whatever the view's
        /// current size.
        /// </summary>
        public virtual java.awt.Dimension getViewSize()
        {
            java.awt.Component view = getView();
            return view == null ? new java.awt.Dimension(0, 0) : view.getSize().width == 0 && view.getSize().height == 0 ? view.getPreferredSize() : view.getSize();
        }
        public virtual void setViewSize(java.awt.Dimension newSize)
        {
            java.awt.Component view = getView();
            if (view != null && !newSize.equals(view.getSize())) { view.setSize(newSize); fireStateChanged(); }
        }
        /// <summary>
        /// Returns the stored field rather than the negated view location that Swing reads. setView
        /// moves a new view to 0,0 without clearing this field, so after a view swap the reported
        /// position can differ from where the view sits.
        /// </summary>
        public virtual java.awt.Point getViewPosition() => new java.awt.Point(viewPosition.x, viewPosition.y);
        public virtual void setViewPosition(java.awt.Point p)
        {
            if (viewPosition.x == p.x && viewPosition.y == p.y) return;
            viewPosition = new java.awt.Point(p.x, p.y);
            getView()?.setLocation(-p.x, -p.y);
            fireStateChanged();
        }
        public virtual java.awt.Rectangle getViewRect() => new java.awt.Rectangle(getViewPosition(), getExtentSize());
        public virtual java.awt.Dimension getExtentSize() => getSize();
        public virtual void setExtentSize(java.awt.Dimension newExtent) { if (!newExtent.equals(getExtentSize())) { setSize(newExtent); fireStateChanged(); } }
        public virtual java.awt.Dimension toViewCoordinates(java.awt.Dimension size) => new java.awt.Dimension(size);
        public virtual java.awt.Point toViewCoordinates(java.awt.Point p) => new java.awt.Point(p.x, p.y);
        public override void scrollRectToVisible(java.awt.Rectangle contentRect)
        {
            java.awt.Component view = getView();
            if (view == null) return;
            java.awt.Dimension extent = getExtentSize();
            int x = viewPosition.x, y = viewPosition.y;
            int cx = contentRect.x + view.getX() + x, cy = contentRect.y + view.getY() + y;
            if (cx < x) x = cx; else if (cx + contentRect.width > x + extent.width) x = cx + contentRect.width - extent.width;
            if (cy < y) y = cy; else if (cy + contentRect.height > y + extent.height) y = cy + contentRect.height - extent.height;
            setViewPosition(new java.awt.Point(global::System.Math.Max(0, x), global::System.Math.Max(0, y)));
        }
        public virtual void setScrollMode(int mode) => scrollMode = mode;
        public virtual int getScrollMode() => scrollMode;
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged() { var e = new javax.swing.@event.ChangeEvent(this); for (int i = changeListeners.Count - 1; i >= 0; i--) changeListeners[i].stateChanged(e); }
    }

    public partial class JScrollBar : JComponent, java.awt.Adjustable
    {
        protected BoundedRangeModel model;
        protected int orientation, unitIncrement = 1, blockIncrement = 10;
        private readonly List<java.awt.@event.AdjustmentListener> adjustmentListeners = new List<java.awt.@event.AdjustmentListener>();

        /// <summary>
        /// Never checks the orientation and keeps the block increment at 10 for any extent. Swing's
        /// JScrollBar throws IllegalArgumentException for an orientation other than HORIZONTAL or
        /// VERTICAL, and sets the block increment to the extent, or 1 when the extent is 0.
        /// </summary>
        public JScrollBar(int orientation, int value, int extent, int min, int max)
        {
            this.orientation = orientation;
            model = new DefaultBoundedRangeModel(value, extent, min, max);
            model.addChangeListener(new ModelListener(this));
        }
        public JScrollBar(int orientation) : this(orientation, 0, 10, 0, 100) { }
        public JScrollBar() : this(1) { }
        public override string getUIClassID() => "ScrollBarUI";
        public virtual int getOrientation() => orientation;
        public virtual void setOrientation(int orientation) { int old = this.orientation; this.orientation = orientation; firePropertyChange("orientation", old, orientation); }
        public virtual BoundedRangeModel getModel() => model;
        /// <summary>
        /// Leaves the forwarding listener on the old model, so later changes to that model still
        /// fire adjustment events from this bar. Swing's JScrollBar removes it from the old model
        /// first.
        /// </summary>
        public virtual void setModel(BoundedRangeModel newModel) { var old = model; model = newModel; model?.addChangeListener(new ModelListener(this)); firePropertyChange("model", old, model); }
        public virtual int getUnitIncrement(int direction) => unitIncrement;
        public virtual void setUnitIncrement(int unitIncrement) { int old = this.unitIncrement; this.unitIncrement = unitIncrement; firePropertyChange("unitIncrement", old, unitIncrement); }
        public virtual int getBlockIncrement(int direction) => blockIncrement;
        public virtual void setBlockIncrement(int blockIncrement) { int old = this.blockIncrement; this.blockIncrement = blockIncrement; firePropertyChange("blockIncrement", old, blockIncrement); }
        public virtual int getUnitIncrement() => unitIncrement;
        public virtual int getBlockIncrement() => blockIncrement;
        public virtual int getValue() => model.getValue();
        public virtual void setValue(int value) => model.setValue(value);
        public virtual int getVisibleAmount() => model.getExtent();
        public virtual void setVisibleAmount(int extent) => model.setExtent(extent);
        public virtual int getMinimum() => model.getMinimum();
        public virtual void setMinimum(int minimum) => model.setMinimum(minimum);
        public virtual int getMaximum() => model.getMaximum();
        public virtual void setMaximum(int maximum) => model.setMaximum(maximum);
        public virtual bool getValueIsAdjusting() => model.getValueIsAdjusting();
        public virtual void setValueIsAdjusting(bool b) => model.setValueIsAdjusting(b);
        public virtual void setValues(int newValue, int newExtent, int newMin, int newMax) => model.setRangeProperties(newValue, newExtent, newMin, newMax, model.getValueIsAdjusting());
        public virtual void addAdjustmentListener(java.awt.@event.AdjustmentListener l) { if (l != null) adjustmentListeners.Add(l); }
        public virtual void removeAdjustmentListener(java.awt.@event.AdjustmentListener l) => adjustmentListeners.Remove(l);
        public virtual java.awt.@event.AdjustmentListener[] getAdjustmentListeners() => adjustmentListeners.ToArray();
        protected virtual void fireAdjustmentValueChanged(int id, int type, int value)
        {
            var e = new java.awt.@event.AdjustmentEvent(this, id, type, value, getValueIsAdjusting());
            for (int i = adjustmentListeners.Count - 1; i >= 0; i--) adjustmentListeners[i].adjustmentValueChanged(e);
        }
        private sealed class ModelListener : java.lang.Object, javax.swing.@event.ChangeListener
        {
            private readonly JScrollBar bar;
            public ModelListener(JScrollBar bar) { this.bar = bar; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) => bar.fireAdjustmentValueChanged(java.awt.@event.AdjustmentEvent.ADJUSTMENT_VALUE_CHANGED, java.awt.@event.AdjustmentEvent.TRACK, bar.getValue());
        }
    }

    public partial class JScrollPane : JComponent, ScrollPaneConstants
    {
        protected int verticalScrollBarPolicy = VERTICAL_SCROLLBAR_AS_NEEDED, horizontalScrollBarPolicy = HORIZONTAL_SCROLLBAR_AS_NEEDED;
        protected JViewport viewport, rowHeader, columnHeader;
        protected JScrollBar verticalScrollBar, horizontalScrollBar;
        protected java.awt.Component lowerLeft, lowerRight, upperLeft, upperRight;
        private border.Border viewportBorder;
        private bool wheelScrollState = true;

        public JScrollPane(java.awt.Component view, int vsbPolicy, int hsbPolicy)
        {
            setLayout(new ScrollPaneLayout());
            setVerticalScrollBarPolicy(vsbPolicy);
            setHorizontalScrollBarPolicy(hsbPolicy);
            setViewport(createViewport());
            setVerticalScrollBar(createVerticalScrollBar());
            setHorizontalScrollBar(createHorizontalScrollBar());
            if (view != null) setViewportView(view);
            setOpaque(true);
        }
        public JScrollPane(java.awt.Component view) : this(view, VERTICAL_SCROLLBAR_AS_NEEDED, HORIZONTAL_SCROLLBAR_AS_NEEDED) { }
        public JScrollPane(int vsbPolicy, int hsbPolicy) : this(null, vsbPolicy, hsbPolicy) { }
        public JScrollPane() : this(null, VERTICAL_SCROLLBAR_AS_NEEDED, HORIZONTAL_SCROLLBAR_AS_NEEDED) { }
        protected JScrollPane(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override string getUIClassID() => "ScrollPaneUI";
        public virtual int getVerticalScrollBarPolicy() => verticalScrollBarPolicy;
        public virtual void setVerticalScrollBarPolicy(int policy)
        {
            if (policy != VERTICAL_SCROLLBAR_AS_NEEDED && policy != VERTICAL_SCROLLBAR_NEVER && policy != VERTICAL_SCROLLBAR_ALWAYS) throw new java.lang.IllegalArgumentException("invalid verticalScrollBarPolicy");
            int old = verticalScrollBarPolicy; verticalScrollBarPolicy = policy; firePropertyChange("verticalScrollBarPolicy", old, policy);
        }
        public virtual int getHorizontalScrollBarPolicy() => horizontalScrollBarPolicy;
        public virtual void setHorizontalScrollBarPolicy(int policy)
        {
            if (policy != HORIZONTAL_SCROLLBAR_AS_NEEDED && policy != HORIZONTAL_SCROLLBAR_NEVER && policy != HORIZONTAL_SCROLLBAR_ALWAYS) throw new java.lang.IllegalArgumentException("invalid horizontalScrollBarPolicy");
            int old = horizontalScrollBarPolicy; horizontalScrollBarPolicy = policy; firePropertyChange("horizontalScrollBarPolicy", old, policy);
        }
        public virtual border.Border getViewportBorder() => viewportBorder;
        public virtual void setViewportBorder(border.Border viewportBorder) { var old = this.viewportBorder; this.viewportBorder = viewportBorder; firePropertyChange("viewportBorder", old, viewportBorder); }
        /// <summary>
        /// Returns the whole pane, insets and scroll bars included. Swing's JScrollPane subtracts
        /// the insets, headers and scroll bars to give only the area around the viewport.
        /// </summary>
        public virtual java.awt.Rectangle getViewportBorderBounds() => new java.awt.Rectangle(0, 0, getWidth(), getHeight());
        public virtual JScrollBar createHorizontalScrollBar() => new ScrollBar(this, 0);
        public virtual JScrollBar getHorizontalScrollBar() => horizontalScrollBar;
        public virtual void setHorizontalScrollBar(JScrollBar horizontalScrollBar)
        {
            JScrollBar old = getHorizontalScrollBar();
            this.horizontalScrollBar = horizontalScrollBar;
            if (old != null) remove(old);
            if (horizontalScrollBar != null) add(horizontalScrollBar, HORIZONTAL_SCROLLBAR);
            firePropertyChange("horizontalScrollBar", old, horizontalScrollBar);
        }
        public virtual JScrollBar createVerticalScrollBar() => new ScrollBar(this, 1);
        public virtual JScrollBar getVerticalScrollBar() => verticalScrollBar;
        public virtual void setVerticalScrollBar(JScrollBar verticalScrollBar)
        {
            JScrollBar old = getVerticalScrollBar();
            this.verticalScrollBar = verticalScrollBar;
            if (old != null) remove(old);
            if (verticalScrollBar != null) add(verticalScrollBar, VERTICAL_SCROLLBAR);
            firePropertyChange("verticalScrollBar", old, verticalScrollBar);
        }
        protected virtual JViewport createViewport() => new JViewport();
        public virtual JViewport getViewport() => viewport;
        public virtual void setViewport(JViewport viewport)
        {
            JViewport old = getViewport();
            this.viewport = viewport;
            if (viewport != null) add(viewport, VIEWPORT);
            else if (old != null) remove(old);
            firePropertyChange("viewport", old, viewport);
        }
        public virtual void setViewportView(java.awt.Component view)
        {
            if (getViewport() == null) setViewport(createViewport());
            getViewport().setView(view);
        }
        public virtual JViewport getRowHeader() => rowHeader;
        public virtual void setRowHeader(JViewport rowHeader) { var old = this.rowHeader; this.rowHeader = rowHeader; if (rowHeader != null) add(rowHeader, ROW_HEADER); else if (old != null) remove(old); firePropertyChange("rowHeader", old, rowHeader); }
        public virtual void setRowHeaderView(java.awt.Component view) { if (getRowHeader() == null) setRowHeader(createViewport()); getRowHeader().setView(view); }
        public virtual JViewport getColumnHeader() => columnHeader;
        public virtual void setColumnHeader(JViewport columnHeader) { var old = this.columnHeader; this.columnHeader = columnHeader; if (columnHeader != null) add(columnHeader, COLUMN_HEADER); else if (old != null) remove(old); firePropertyChange("columnHeader", old, columnHeader); }
        public virtual void setColumnHeaderView(java.awt.Component view) { if (getColumnHeader() == null) setColumnHeader(createViewport()); getColumnHeader().setView(view); }
        /// <summary>
        /// Knows only the four absolute corner keys: getCorner returns null and setCorner throws
        /// for the leading and trailing keys. Swing's JScrollPane accepts those keys too and maps
        /// them by component orientation.
        /// </summary>
        public virtual java.awt.Component getCorner(string key) => key switch
        {
            LOWER_LEFT_CORNER => lowerLeft, LOWER_RIGHT_CORNER => lowerRight, UPPER_LEFT_CORNER => upperLeft, UPPER_RIGHT_CORNER => upperRight, _ => null
        };
        public virtual void setCorner(string key, java.awt.Component corner)
        {
            java.awt.Component old;
            switch (key)
            {
                case LOWER_LEFT_CORNER: old = lowerLeft; lowerLeft = corner; break;
                case LOWER_RIGHT_CORNER: old = lowerRight; lowerRight = corner; break;
                case UPPER_LEFT_CORNER: old = upperLeft; upperLeft = corner; break;
                case UPPER_RIGHT_CORNER: old = upperRight; upperRight = corner; break;
                default: throw new java.lang.IllegalArgumentException("invalid corner key");
            }
            if (old != null) remove(old);
            if (corner != null) add(corner, key);
            firePropertyChange(key, old, corner);
        }
        public virtual bool isWheelScrollingEnabled() => wheelScrollState;
        public virtual void setWheelScrollingEnabled(bool handleWheel) { bool old = wheelScrollState; wheelScrollState = handleWheel; firePropertyChange("wheelScrollingEnabled", old, handleWheel); }
        public override bool isValidateRoot() => true;

        protected partial class ScrollBar : JScrollBar
        {
            private bool unitIncrementSet, blockIncrementSet;
            private readonly JScrollPane pane;
            public ScrollBar(JScrollPane pane, int orientation) : base(orientation) { this.pane = pane; putClientProperty("JScrollBar.fastWheelScrolling", java.lang.Boolean.TRUE); }
            public override void setUnitIncrement(int unitIncrement) { unitIncrementSet = true; putClientProperty("JScrollBar.fastWheelScrolling", null); base.setUnitIncrement(unitIncrement); }
            public override int getUnitIncrement(int direction)
            {
                JViewport vp = pane.getViewport();
                if (!unitIncrementSet && vp != null && vp.getView() is Scrollable view) return view.getScrollableUnitIncrement(vp.getViewRect(), getOrientation(), direction);
                return base.getUnitIncrement(direction);
            }
            public override void setBlockIncrement(int blockIncrement) { blockIncrementSet = true; putClientProperty("JScrollBar.fastWheelScrolling", null); base.setBlockIncrement(blockIncrement); }
            public override int getBlockIncrement(int direction)
            {
                JViewport vp = pane.getViewport();
                if (blockIncrementSet || vp == null) return base.getBlockIncrement(direction);
                if (vp.getView() is Scrollable view) return view.getScrollableBlockIncrement(vp.getViewRect(), getOrientation(), direction);
                return getOrientation() == 1 ? vp.getExtentSize().height : vp.getExtentSize().width;
            }
        }
    }

    public partial class ScrollPaneLayout : java.lang.Object, java.awt.LayoutManager, ScrollPaneConstants, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Ignores names and roles. layoutContainer only stretches the viewport over the area
        /// inside the insets, whatever the scroll bar policies, and never places scroll bars,
        /// headers or corners. The preferred size counts only the view plus insets, and
        /// syncWithScrollPane caches nothing. Swing's ScrollPaneLayout positions and measures every
        /// one of these parts.
        /// </summary>
        public virtual void addLayoutComponent(string s, java.awt.Component c) { }
        public virtual void removeLayoutComponent(java.awt.Component c) { }
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container parent)
        {
            var pane = (JScrollPane)parent;
            java.awt.Insets insets = parent.getInsets();
            java.awt.Dimension d = pane.getViewport()?.getView()?.getPreferredSize() ?? new java.awt.Dimension(0, 0);
            return new java.awt.Dimension(d.width + insets.left + insets.right, d.height + insets.top + insets.bottom);
        }
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container parent) { java.awt.Insets i = parent.getInsets(); return new java.awt.Dimension(i.left + i.right, i.top + i.bottom); }
        public virtual void layoutContainer(java.awt.Container parent)
        {
            var pane = (JScrollPane)parent;
            java.awt.Insets i = parent.getInsets();
            pane.getViewport()?.setBounds(i.left, i.top, parent.getWidth() - i.left - i.right, parent.getHeight() - i.top - i.bottom);
        }
        public virtual void syncWithScrollPane(JScrollPane sp) { }
    }

    public partial class JSplitPane : JComponent
    {
        public const string LEFT = "left", RIGHT = "right", TOP = "top", BOTTOM = "bottom", DIVIDER = "divider";
        public const int VERTICAL_SPLIT = 0, HORIZONTAL_SPLIT = 1;
        public const string ORIENTATION_PROPERTY = "orientation", CONTINUOUS_LAYOUT_PROPERTY = "continuousLayout", DIVIDER_SIZE_PROPERTY = "dividerSize",
            ONE_TOUCH_EXPANDABLE_PROPERTY = "oneTouchExpandable", LAST_DIVIDER_LOCATION_PROPERTY = "lastDividerLocation", DIVIDER_LOCATION_PROPERTY = "dividerLocation",
            RESIZE_WEIGHT_PROPERTY = "resizeWeight";
        protected int orientation, dividerSize = 5, lastDividerLocation;
        protected bool continuousLayout, oneTouchExpandable;
        protected java.awt.Component leftComponent, rightComponent;
        private int dividerLocation = -1;
        private double resizeWeight;

        /// <summary>
        /// Uses a fixed false for continuous layout and fixed button texts. Swing's JSplitPane
        /// reads both from UIManager defaults.
        /// </summary>
        public JSplitPane() : this(HORIZONTAL_SPLIT, false, new JButton("left button"), new JButton("right button")) { }
        public JSplitPane(int newOrientation) : this(newOrientation, false) { }
        public JSplitPane(int newOrientation, bool newContinuousLayout) : this(newOrientation, newContinuousLayout, null, null) { }
        public JSplitPane(int newOrientation, java.awt.Component newLeftComponent, java.awt.Component newRightComponent) : this(newOrientation, false, newLeftComponent, newRightComponent) { }
        public JSplitPane(int newOrientation, bool newContinuousLayout, java.awt.Component newLeftComponent, java.awt.Component newRightComponent)
        {
            if (newOrientation != HORIZONTAL_SPLIT && newOrientation != VERTICAL_SPLIT) throw new java.lang.IllegalArgumentException("cannot create JSplitPane, orientation must be one of JSplitPane.HORIZONTAL_SPLIT or JSplitPane.VERTICAL_SPLIT");
            orientation = newOrientation;
            continuousLayout = newContinuousLayout;
            if (newLeftComponent != null) setLeftComponent(newLeftComponent);
            if (newRightComponent != null) setRightComponent(newRightComponent);
            // Always installs BasicSplitPaneUI. Swing's JSplitPane calls updateUI, which takes the
            // UI of the current look and feel from UIManager.
            setUI(new javax.swing.plaf.basic.BasicSplitPaneUI());
        }
        public virtual void setUI(javax.swing.plaf.SplitPaneUI ui) => base.setUI(ui);
        public new virtual javax.swing.plaf.SplitPaneUI getUI() => ui as javax.swing.plaf.SplitPaneUI;
        public override string getUIClassID() => "SplitPaneUI";
        public virtual void setDividerSize(int newSize) { int old = dividerSize; dividerSize = newSize; firePropertyChange(DIVIDER_SIZE_PROPERTY, old, newSize); }
        public virtual int getDividerSize() => dividerSize;
        public virtual void setLeftComponent(java.awt.Component comp) { if (comp == null) { if (leftComponent != null) { remove(leftComponent); leftComponent = null; } } else add(comp, LEFT); }
        public virtual java.awt.Component getLeftComponent() => leftComponent;
        public virtual void setTopComponent(java.awt.Component comp) => setLeftComponent(comp);
        public virtual java.awt.Component getTopComponent() => leftComponent;
        public virtual void setRightComponent(java.awt.Component comp) { if (comp == null) { if (rightComponent != null) { remove(rightComponent); rightComponent = null; } } else add(comp, RIGHT); }
        public virtual java.awt.Component getRightComponent() => rightComponent;
        public virtual void setBottomComponent(java.awt.Component comp) => setRightComponent(comp);
        public virtual java.awt.Component getBottomComponent() => rightComponent;
        public virtual void setOneTouchExpandable(bool newValue) { bool old = oneTouchExpandable; oneTouchExpandable = newValue; firePropertyChange(ONE_TOUCH_EXPANDABLE_PROPERTY, old, newValue); }
        public virtual bool isOneTouchExpandable() => oneTouchExpandable;
        public virtual void setLastDividerLocation(int newLastLocation) { int old = lastDividerLocation; lastDividerLocation = newLastLocation; firePropertyChange(LAST_DIVIDER_LOCATION_PROPERTY, old, newLastLocation); }
        public virtual int getLastDividerLocation() => lastDividerLocation;
        public virtual void setOrientation(int orientation)
        {
            if (orientation != VERTICAL_SPLIT && orientation != HORIZONTAL_SPLIT) throw new java.lang.IllegalArgumentException("JSplitPane: orientation must be one of JSplitPane.VERTICAL_SPLIT or JSplitPane.HORIZONTAL_SPLIT");
            int old = this.orientation; this.orientation = orientation; firePropertyChange(ORIENTATION_PROPERTY, old, orientation);
        }
        public virtual int getOrientation() => orientation;
        public virtual void setContinuousLayout(bool newContinuousLayout) { bool old = continuousLayout; continuousLayout = newContinuousLayout; firePropertyChange(CONTINUOUS_LAYOUT_PROPERTY, old, newContinuousLayout); }
        public virtual bool isContinuousLayout() => continuousLayout;
        public virtual void setResizeWeight(double value)
        {
            if (value < 0 || value > 1) throw new java.lang.IllegalArgumentException("JSplitPane weight must be between 0 and 1");
            double old = resizeWeight; resizeWeight = value; firePropertyChange(RESIZE_WEIGHT_PROPERTY, old, value);
        }
        public virtual double getResizeWeight() => resizeWeight;
        public virtual void resetToPreferredSizes() => getUI()?.resetToPreferredSizes(this);
        public virtual void setDividerLocation(double proportionalLocation)
        {
            if (proportionalLocation < 0.0 || proportionalLocation > 1.0) throw new java.lang.IllegalArgumentException("proportional location must be between 0.0 and 1.0.");
            setDividerLocation((int)((getOrientation() == VERTICAL_SPLIT ? getHeight() - getDividerSize() : getWidth() - getDividerSize()) * proportionalLocation));
        }
        public virtual void setDividerLocation(int location)
        {
            int oldValue = dividerLocation;
            dividerLocation = location;
            getUI()?.setDividerLocation(this, location);
            firePropertyChange(DIVIDER_LOCATION_PROPERTY, oldValue, location);
            setLastDividerLocation(oldValue);
        }
        public virtual int getDividerLocation() => dividerLocation;
        public virtual int getMinimumDividerLocation() => getUI()?.getMinimumDividerLocation(this) ?? -1;
        public virtual int getMaximumDividerLocation() => getUI()?.getMaximumDividerLocation(this) ?? -1;
        public override bool isValidateRoot() => true;
        protected override void addImpl(java.awt.Component comp, object constraints, int index)
        {
            if (constraints != null && !(constraints is string)) throw new java.lang.IllegalArgumentException("cannot add to layout: constraint must be a string (or null)");
            if (constraints == null)
            {
                if (getLeftComponent() == null) constraints = LEFT;
                else if (getRightComponent() == null) constraints = RIGHT;
            }
            string s = (string)constraints;
            if (s == LEFT || s == TOP) { if (leftComponent != null) remove(leftComponent); leftComponent = comp; index = -1; }
            else if (s == RIGHT || s == BOTTOM) { if (rightComponent != null) remove(rightComponent); rightComponent = comp; index = -1; }
            // Hands null constraints to the container, so the layout manager never sees LEFT,
            // RIGHT or DIVIDER. Swing's JSplitPane passes the string on, so the split-pane UI's
            // layout can place the child, and then it revalidates and repaints.
            base.addImpl(comp, null, index);
        }
        public override void remove(java.awt.Component component)
        {
            if (component == leftComponent) leftComponent = null;
            else if (component == rightComponent) rightComponent = null;
            base.remove(component);
        }
    }

    public partial class JTabbedPane : JComponent, SwingConstants
    {
        public const int WRAP_TAB_LAYOUT = 0, SCROLL_TAB_LAYOUT = 1;
        protected int tabPlacement = 1;
        protected SingleSelectionModel model;
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        protected javax.swing.@event.ChangeListener changeListener;
        private int tabLayoutPolicy;
        private readonly List<Page> pages = new List<Page>();
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();

        private sealed class Page
        {
            public string title, tip;
            public Icon icon, disabledIcon;
            public java.awt.Component component, tabComponent;
            public java.awt.Color background, foreground;
            public bool enabled = true;
            public int mnemonic = -1, mnemonicIndex = -1;
        }

        public JTabbedPane() : this(1, WRAP_TAB_LAYOUT) { }
        public JTabbedPane(int tabPlacement) : this(tabPlacement, WRAP_TAB_LAYOUT) { }
        public JTabbedPane(int tabPlacement, int tabLayoutPolicy)
        {
            setTabPlacement(tabPlacement);
            setTabLayoutPolicy(tabLayoutPolicy);
            setModel(new DefaultSingleSelectionModel());
        }
        protected JTabbedPane(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public new virtual javax.swing.plaf.TabbedPaneUI getUI() => ui as javax.swing.plaf.TabbedPaneUI;
        public virtual void setUI(javax.swing.plaf.TabbedPaneUI ui) => base.setUI(ui);
        public override string getUIClassID() => "TabbedPaneUI";
        protected virtual javax.swing.@event.ChangeListener createChangeListener() => new ModelListener(this);
        private sealed class ModelListener : java.lang.Object, javax.swing.@event.ChangeListener
        {
            private readonly JTabbedPane p;
            public ModelListener(JTabbedPane p) { this.p = p; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) => p.fireStateChanged();
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged()
        {
            int selIndex = getSelectedIndex();
            for (int i = 0; i < pages.Count; i++) pages[i].component?.setVisible(i == selIndex);
            for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); }
        }
        public virtual SingleSelectionModel getModel() => model;
        public virtual void setModel(SingleSelectionModel model)
        {
            SingleSelectionModel oldModel = getModel();
            if (oldModel != null && changeListener != null) oldModel.removeChangeListener(changeListener);
            this.model = model;
            if (model != null) { changeListener ??= createChangeListener(); model.addChangeListener(changeListener); }
            firePropertyChange("model", oldModel, model);
        }
        public virtual int getTabPlacement() => tabPlacement;
        public virtual void setTabPlacement(int tabPlacement)
        {
            if (tabPlacement != 1 && tabPlacement != 2 && tabPlacement != 3 && tabPlacement != 4) throw new java.lang.IllegalArgumentException("illegal tab placement: must be TOP, BOTTOM, LEFT, or RIGHT");
            int old = this.tabPlacement; this.tabPlacement = tabPlacement; firePropertyChange("tabPlacement", old, tabPlacement);
        }
        public virtual int getTabLayoutPolicy() => tabLayoutPolicy;
        public virtual void setTabLayoutPolicy(int tabLayoutPolicy)
        {
            if (tabLayoutPolicy != WRAP_TAB_LAYOUT && tabLayoutPolicy != SCROLL_TAB_LAYOUT) throw new java.lang.IllegalArgumentException("illegal tab layout policy: must be WRAP_TAB_LAYOUT or SCROLL_TAB_LAYOUT");
            int old = this.tabLayoutPolicy; this.tabLayoutPolicy = tabLayoutPolicy; firePropertyChange("tabLayoutPolicy", old, tabLayoutPolicy);
        }
        public virtual int getSelectedIndex() => model.getSelectedIndex();
        public virtual void setSelectedIndex(int index)
        {
            if (index != -1) checkIndex(index);
            model.setSelectedIndex(index);
        }
        public virtual java.awt.Component getSelectedComponent() { int index = getSelectedIndex(); return index == -1 ? null : getComponentAt(index); }
        public virtual void setSelectedComponent(java.awt.Component c)
        {
            int index = indexOfComponent(c);
            if (index != -1) setSelectedIndex(index);
            else throw new java.lang.IllegalArgumentException("component not found in tabbed pane");
        }
        public virtual void insertTab(string title, Icon icon, java.awt.Component component, string tip, int index)
        {
            int newIndex = index;
            int removeIndex = indexOfComponent(component);
            if (component != null && removeIndex != -1) { removeTabAt(removeIndex); if (newIndex > removeIndex) newIndex--; }
            int selectedIndex = getSelectedIndex();
            pages.Insert(newIndex, new Page { title = title ?? "", icon = icon, component = component, tip = tip });
            if (component != null) { base.addImpl(component, null, -1); component.setVisible(false); }
            else firePropertyChange("indexForNullComponent", -1, index);
            if (pages.Count == 1) setSelectedIndex(0);
            else if (selectedIndex >= newIndex) setSelectedIndex(selectedIndex + 1);
            else fireStateChanged();
            revalidate();
            repaint();
        }
        public virtual void addTab(string title, Icon icon, java.awt.Component component, string tip) => insertTab(title, icon, component, tip, pages.Count);
        public virtual void addTab(string title, Icon icon, java.awt.Component component) => insertTab(title, icon, component, null, pages.Count);
        public virtual void addTab(string title, java.awt.Component component) => insertTab(title, null, component, null, pages.Count);
        public override java.awt.Component add(java.awt.Component component)
        {
            if (!(component is javax.swing.plaf.UIResource)) addTab(component.getName(), component);
            else base.add(component);
            return component;
        }
        public override java.awt.Component add(string title, java.awt.Component component)
        {
            if (!(component is javax.swing.plaf.UIResource)) addTab(title, component);
            else base.add(title, component);
            return component;
        }
        public override java.awt.Component add(java.awt.Component component, int index)
        {
            if (!(component is javax.swing.plaf.UIResource)) insertTab(component.getName(), null, component, null, index == -1 ? getTabCount() : index);
            else base.add(component, index);
            return component;
        }
        public override void add(java.awt.Component component, object constraints)
        {
            if (!(component is javax.swing.plaf.UIResource))
            {
                if (constraints is string s) addTab(s, component);
                else if (constraints is Icon i) addTab(null, i, component);
                else add(component);
            }
            else base.add(component, constraints);
        }
        public virtual void removeTabAt(int index)
        {
            checkIndex(index);
            java.awt.Component component = getComponentAt(index);
            int selected = getSelectedIndex();
            pages.RemoveAt(index);
            if (selected > index) setSelectedIndex(selected - 1);
            else if (selected >= getTabCount()) setSelectedIndex(selected - 1);
            else if (index == selected) fireStateChanged();
            if (component != null) { int child = getComponentZOrder(component); if (child != -1) base.remove(child); }
            revalidate();
            repaint();
        }
        public override void remove(java.awt.Component component)
        {
            int index = indexOfComponent(component);
            if (index != -1) removeTabAt(index);
            else base.remove(component);
        }
        public override void remove(int index) => removeTabAt(index);
        public override void removeAll()
        {
            setSelectedIndex(-1);
            for (int i = getTabCount() - 1; i >= 0; i--) removeTabAt(i);
        }
        public virtual int getTabCount() => pages.Count;
        /// <summary>
        /// Reports at most one run. Swing's JTabbedPane asks the UI, which may wrap tabs over
        /// several runs, and returns 0 without a UI.
        /// </summary>
        public virtual int getTabRunCount() => pages.Count > 0 ? 1 : 0;
        /// <summary>
        /// An index out of range here, and in the other per-page accessors that skip checkIndex,
        /// throws .NET's ArgumentOutOfRangeException from List. Swing throws
        /// java.lang.IndexOutOfBoundsException.
        /// </summary>
        public virtual string getTitleAt(int index) => pages[index].title;
        public virtual Icon getIconAt(int index) => pages[index].icon;
        public virtual Icon getDisabledIconAt(int index) => pages[index].disabledIcon;
        public virtual string getToolTipTextAt(int index) => pages[index].tip;
        public virtual java.awt.Color getBackgroundAt(int index) => pages[index].background ?? getBackground();
        public virtual java.awt.Color getForegroundAt(int index) => pages[index].foreground ?? getForeground();
        public virtual bool isEnabledAt(int index) => pages[index].enabled;
        public virtual java.awt.Component getComponentAt(int index) => pages[index].component;
        public virtual int getMnemonicAt(int tabIndex) { checkIndex(tabIndex); return pages[tabIndex].mnemonic; }
        public virtual int getDisplayedMnemonicIndexAt(int tabIndex) { checkIndex(tabIndex); return pages[tabIndex].mnemonicIndex; }
        public virtual java.awt.Rectangle getBoundsAt(int index) { checkIndex(index); return getUI()?.getTabBounds(this, index); }
        /// <summary>
        /// Fires indexForTitle and revalidates even when the title is the same string, and never
        /// repaints. Swing's JTabbedPane fires only when the new title differs from the old one.
        /// </summary>
        public virtual void setTitleAt(int index, string title) { string old = pages[index].title; pages[index].title = title; firePropertyChange("indexForTitle", -1, index); revalidate(); }
        public virtual void setIconAt(int index, Icon icon) { pages[index].icon = icon; revalidate(); repaint(); }
        public virtual void setDisabledIconAt(int index, Icon disabledIcon) => pages[index].disabledIcon = disabledIcon;
        public virtual void setToolTipTextAt(int index, string toolTipText) => pages[index].tip = toolTipText;
        public virtual void setBackgroundAt(int index, java.awt.Color background) => pages[index].background = background;
        public virtual void setForegroundAt(int index, java.awt.Color foreground) => pages[index].foreground = foreground;
        public virtual void setEnabledAt(int index, bool enabled) => pages[index].enabled = enabled;
        public virtual void setComponentAt(int index, java.awt.Component component)
        {
            Page page = pages[index];
            if (component != page.component)
            {
                if (page.component != null) base.remove(page.component);
                page.component = component;
                if (component != null) { component.setVisible(getSelectedIndex() == index); base.addImpl(component, null, -1); }
                revalidate();
            }
        }
        public virtual void setDisplayedMnemonicIndexAt(int tabIndex, int mnemonicIndex) { checkIndex(tabIndex); pages[tabIndex].mnemonicIndex = mnemonicIndex; }
        /// <summary>
        /// Only stores the key code. Swing's JTabbedPane also updates the displayed mnemonic index
        /// from the title and fires a mnemonicAt property change.
        /// </summary>
        public virtual void setMnemonicAt(int tabIndex, int mnemonic) { checkIndex(tabIndex); pages[tabIndex].mnemonic = mnemonic; }
        public virtual int indexOfTab(string title)
        {
            for (int i = 0; i < getTabCount(); i++) if (getTitleAt(i) == (title ?? "")) return i;
            return -1;
        }
        public virtual int indexOfTab(Icon icon)
        {
            for (int i = 0; i < getTabCount(); i++) { Icon tabIcon = getIconAt(i); if ((tabIcon != null && tabIcon.Equals(icon)) || (tabIcon == null && tabIcon == icon)) return i; }
            return -1;
        }
        public virtual int indexOfComponent(java.awt.Component component)
        {
            for (int i = 0; i < getTabCount(); i++) { java.awt.Component c = getComponentAt(i); if ((c != null && c.Equals(component)) || (c == null && c == component)) return i; }
            return -1;
        }
        public virtual int indexAtLocation(int x, int y) => getUI()?.tabForCoordinate(this, x, y) ?? -1;
        public override string getToolTipText(java.awt.@event.MouseEvent @event)
        {
            int index = indexAtLocation(@event.getX(), @event.getY());
            return index != -1 ? pages[index].tip : base.getToolTipText(@event);
        }
        /// <summary>
        /// Only stores the component. Swing's JTabbedPane rejects a component that is already a
        /// tab's content, moves one already used as another tab's tab component, and fires
        /// indexForTabComponent.
        /// </summary>
        public virtual void setTabComponentAt(int index, java.awt.Component component) { pages[index].tabComponent = component; }
        public virtual java.awt.Component getTabComponentAt(int index) => pages[index].tabComponent;
        public virtual int indexOfTabComponent(java.awt.Component tabComponent)
        {
            for (int i = 0; i < getTabCount(); i++) if (getTabComponentAt(i) == tabComponent) return i;
            return -1;
        }
        private void checkIndex(int index)
        {
            if (index < 0 || index >= pages.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Tab count: " + pages.Count);
        }
    }

    public partial class JToolBar : JComponent, SwingConstants
    {
        private bool paintBorder = true, floatable = true, rollover;
        private java.awt.Insets margin;
        private int orientation;

        public JToolBar() : this(0) { }
        public JToolBar(int orientation) : this(null, orientation) { }
        public JToolBar(string name) : this(name, 0) { }
        public JToolBar(string name, int orientation)
        {
            setName(name);
            checkOrientation(orientation);
            this.orientation = orientation;
            setLayout(new BoxLayout(this, orientation == 1 ? BoxLayout.PAGE_AXIS : BoxLayout.LINE_AXIS));
        }
        protected JToolBar(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "ToolBarUI";
        public virtual int getComponentIndex(java.awt.Component c)
        {
            for (int i = 0; i < getComponentCount(); i++) if (getComponent(i) == c) return i;
            return -1;
        }
        public virtual java.awt.Component getComponentAtIndex(int i) => i >= 0 && i < getComponentCount() ? getComponent(i) : null;
        public virtual void setMargin(java.awt.Insets m) { var old = margin; margin = m; firePropertyChange("margin", old, m); revalidate(); }
        public virtual java.awt.Insets getMargin() => margin ?? new java.awt.Insets(0, 0, 0, 0);
        public virtual bool isBorderPainted() => paintBorder;
        public virtual void setBorderPainted(bool b) { bool old = paintBorder; paintBorder = b; firePropertyChange("borderPainted", old, b); }
        public virtual bool isFloatable() => floatable;
        public virtual void setFloatable(bool b) { bool old = floatable; floatable = b; firePropertyChange("floatable", old, b); }
        public virtual int getOrientation() => orientation;
        public virtual void setOrientation(int o)
        {
            checkOrientation(o);
            if (orientation != o) { int old = orientation; orientation = o; setLayout(new BoxLayout(this, o == 1 ? BoxLayout.PAGE_AXIS : BoxLayout.LINE_AXIS)); firePropertyChange("orientation", old, o); }
        }
        /// <summary>
        /// Keeps rollover in a field, so getClientProperty with JToolBar.isRollover does not
        /// reflect it. Swing's JToolBar stores the flag as that client property.
        /// </summary>
        public virtual void setRollover(bool rollover) { bool old = this.rollover; this.rollover = rollover; firePropertyChange("JToolBar.isRollover", old, rollover); }
        public virtual bool isRollover() => rollover;
        private void checkOrientation(int orientation)
        {
            if (orientation != 1 && orientation != 0) throw new java.lang.IllegalArgumentException("orientation must be one of: VERTICAL, HORIZONTAL");
        }
        public virtual void addSeparator() => addSeparator(null);
        public virtual void addSeparator(java.awt.Dimension size) { var s = new Separator(size); add(s); }
        public virtual JButton add(Action a)
        {
            JButton b = createActionComponent(a);
            b.setAction(a);
            add(b);
            return b;
        }
        protected virtual JButton createActionComponent(Action a)
        {
            var b = new JButton();
            if (a != null && (a.getValue(Action.SMALL_ICON) != null || a.getValue(Action.LARGE_ICON_KEY) != null)) b.setHideActionText(true);
            b.setHorizontalTextPosition(0);
            b.setVerticalTextPosition(3);
            return b;
        }

        public partial class Separator : JSeparator
        {
            private java.awt.Dimension separatorSize;
            public Separator() : this(null) { }
            public Separator(java.awt.Dimension size) : base(0) { setSeparatorSize(size); }
            public override string getUIClassID() => "ToolBarSeparatorUI";
            public virtual void setSeparatorSize(java.awt.Dimension size) { if (size != null) separatorSize = size; revalidate(); }
            public virtual java.awt.Dimension getSeparatorSize() => separatorSize;
            public override java.awt.Dimension getMinimumSize() => separatorSize != null ? new java.awt.Dimension(separatorSize.width, separatorSize.height) : base.getMinimumSize();
            public override java.awt.Dimension getMaximumSize() => separatorSize != null ? new java.awt.Dimension(separatorSize.width, separatorSize.height) : base.getMaximumSize();
            public override java.awt.Dimension getPreferredSize() => separatorSize != null ? new java.awt.Dimension(separatorSize.width, separatorSize.height) : base.getPreferredSize();
        }
    }

    public partial class BoxLayout : java.lang.Object, java.awt.LayoutManager2, java.io.Serializable.__Interface
    {
        public const int X_AXIS = 0, Y_AXIS = 1, LINE_AXIS = 2, PAGE_AXIS = 3;
        private readonly int axis;
        private readonly java.awt.Container target;


        public BoxLayout(java.awt.Container target, int axis)
        {
            if (axis != X_AXIS && axis != Y_AXIS && axis != LINE_AXIS && axis != PAGE_AXIS) throw new java.awt.AWTError("Invalid axis");
            this.axis = axis;
            this.target = target;
        }
        protected BoxLayout(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public java.awt.Container getTarget() => target;
        public int getAxis() => axis;
        private bool Horizontal => axis == X_AXIS || axis == LINE_AXIS;
        public virtual void invalidateLayout(java.awt.Container target) => checkContainer(target);
        public virtual void addLayoutComponent(string name, java.awt.Component comp) => invalidateLayout(comp.getParent());
        public virtual void removeLayoutComponent(java.awt.Component comp) => invalidateLayout(comp.getParent());
        public virtual void addLayoutComponent(java.awt.Component comp, object constraints) => invalidateLayout(comp.getParent());
        /// <summary>
        /// On the minor axis takes the largest visible child regardless of alignment. Swing's
        /// BoxLayout combines children by their alignments, so results differ when alignments are
        /// unequal.
        /// </summary>
        private java.awt.Dimension Sum(java.awt.Container target, global::System.Func<java.awt.Component, java.awt.Dimension> size)
        {
            checkContainer(target);
            long major = 0, minor = 0;
            for (int i = 0; i < target.getComponentCount(); i++)
            {
                java.awt.Component c = target.getComponent(i);
                if (!c.isVisible()) continue;
                java.awt.Dimension d = size(c);
                if (Horizontal) { major += d.width; minor = global::System.Math.Max(minor, d.height); }
                else { major += d.height; minor = global::System.Math.Max(minor, d.width); }
            }
            java.awt.Insets insets = target.getInsets();
            int w = (int)global::System.Math.Min(int.MaxValue, (Horizontal ? major : minor) + insets.left + insets.right);
            int h = (int)global::System.Math.Min(int.MaxValue, (Horizontal ? minor : major) + insets.top + insets.bottom);
            return new java.awt.Dimension(w, h);
        }
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container target) => Sum(target, c => c.getPreferredSize());
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container target) => Sum(target, c => c.getMinimumSize());
        public virtual java.awt.Dimension maximumLayoutSize(java.awt.Container target) => Sum(target, c => c.getMaximumSize());
        /// <summary>
        /// Fixed at centre. Swing's BoxLayout derives both alignments from the children's
        /// alignments.
        /// </summary>
        public virtual float getLayoutAlignmentX(java.awt.Container target) => 0.5f;
        public virtual float getLayoutAlignmentY(java.awt.Container target) => 0.5f;
        /// <summary>
        /// Gives each visible child exactly its preferred size along the axis, starting at the
        /// leading inset, and never grows it toward its maximum or shrinks it toward its minimum.
        /// Across the axis, each child is stretched to the smaller of the inner space and its
        /// maximum, with no alignment. Example: a vertical box 100 wide with zero insets and a
        /// child with maximum width 40 and preferred height 20 gives bounds (0, pos, 40, 20), and
        /// pos moves on by 20. Swing's BoxLayout spreads spare or missing space within min and max
        /// and aligns children.
        /// </summary>
        public virtual void layoutContainer(java.awt.Container target)
        {
            checkContainer(target);
            java.awt.Insets insets = target.getInsets();
            int pos = Horizontal ? insets.left : insets.top;
            int avail = Horizontal ? target.getHeight() - insets.top - insets.bottom : target.getWidth() - insets.left - insets.right;
            for (int i = 0; i < target.getComponentCount(); i++)
            {
                java.awt.Component c = target.getComponent(i);
                if (!c.isVisible()) continue;
                java.awt.Dimension d = c.getPreferredSize();
                if (Horizontal) { c.setBounds(pos, insets.top, d.width, global::System.Math.Min(avail, c.getMaximumSize().height)); pos += d.width; }
                else { c.setBounds(insets.left, pos, global::System.Math.Min(avail, c.getMaximumSize().width), d.height); pos += d.height; }
            }
        }
        private void checkContainer(java.awt.Container target)
        {
            if (this.target != target) throw new java.awt.AWTError("BoxLayout can't be shared");
        }
    }

    public partial class Box : JComponent
    {
        public Box(int axis) { setLayout(new BoxLayout(this, axis)); }
        public static Box createHorizontalBox() => new Box(BoxLayout.X_AXIS);
        public static Box createVerticalBox() => new Box(BoxLayout.Y_AXIS);
        public static java.awt.Component createRigidArea(java.awt.Dimension d) => new Filler(d, d, d);
        public static java.awt.Component createHorizontalStrut(int width) => new Filler(new java.awt.Dimension(width, 0), new java.awt.Dimension(width, 0), new java.awt.Dimension(width, short.MaxValue));
        public static java.awt.Component createVerticalStrut(int height) => new Filler(new java.awt.Dimension(0, height), new java.awt.Dimension(0, height), new java.awt.Dimension(short.MaxValue, height));
        public static java.awt.Component createGlue() => new Filler(new java.awt.Dimension(0, 0), new java.awt.Dimension(0, 0), new java.awt.Dimension(short.MaxValue, short.MaxValue));
        public static java.awt.Component createHorizontalGlue() => new Filler(new java.awt.Dimension(0, 0), new java.awt.Dimension(0, 0), new java.awt.Dimension(short.MaxValue, 0));
        public static java.awt.Component createVerticalGlue() => new Filler(new java.awt.Dimension(0, 0), new java.awt.Dimension(0, 0), new java.awt.Dimension(0, short.MaxValue));
        /// <summary>
        /// Throws only once a BoxLayout is installed, so the constructor's own call succeeds.
        /// Swing's Box.setLayout always throws AWTError, and its constructor sets the layout
        /// through the superclass.
        /// </summary>
        public override void setLayout(java.awt.LayoutManager l)
        {
            if (getLayout() is BoxLayout) throw new java.awt.AWTError("Illegal request");
            base.setLayout(l);
        }

        public partial class Filler : JComponent
        {
            public Filler(java.awt.Dimension min, java.awt.Dimension pref, java.awt.Dimension max)
            {
                setMinimumSize(min);
                setPreferredSize(pref);
                setMaximumSize(max);
            }
            public virtual void changeShape(java.awt.Dimension min, java.awt.Dimension pref, java.awt.Dimension max)
            {
                setMinimumSize(min);
                setPreferredSize(pref);
                setMaximumSize(max);
                revalidate();
            }
        }
    }

    public partial class JWindow : java.awt.Window, RootPaneContainer
    {
        protected JRootPane rootPane;
        public JWindow() : this((java.awt.Frame)null) { }
        public JWindow(java.awt.Frame owner) : base(owner ?? SwingUtilities.getSharedOwnerFrame()) { windowInit(); }
        public JWindow(java.awt.Window owner) : base(owner ?? SwingUtilities.getSharedOwnerFrame()) { windowInit(); }
        /// <summary>
        /// Never turns on root-pane checking, so add, remove and setLayout act on the window
        /// itself. Swing's JWindow forwards them to the content pane.
        /// </summary>
        protected virtual void windowInit() { setRootPane(createRootPane()); }
        protected virtual JRootPane createRootPane() => new JRootPane();
        public virtual JRootPane getRootPane() => rootPane;
        protected virtual void setRootPane(JRootPane root) { if (rootPane != null) remove(rootPane); rootPane = root; if (rootPane != null) base.add(rootPane, java.awt.BorderLayout.CENTER); }
        public virtual java.awt.Container getContentPane() => getRootPane().getContentPane();
        public virtual void setContentPane(java.awt.Container contentPane) => getRootPane().setContentPane(contentPane);
        public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
        public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
        public virtual java.awt.Component getGlassPane() => getRootPane().getGlassPane();
        public virtual void setGlassPane(java.awt.Component glassPane) => getRootPane().setGlassPane(glassPane);
    }

    public partial class JFrame : java.awt.Frame, WindowConstants, RootPaneContainer
    {
        public const int EXIT_ON_CLOSE = 3;
        private int defaultCloseOperation = HIDE_ON_CLOSE_;
        private const int HIDE_ON_CLOSE_ = 1;
        protected JRootPane rootPane;
        protected bool rootPaneCheckingEnabled;
        private static bool defaultLookAndFeelDecorated;

        public JFrame() : this("") { }
        public static void __clinit__() { }
        /// <summary>
        /// Ignores the graphics configuration, here and at the other constructor that takes one.
        /// Swing's JFrame creates the frame on it.
        /// </summary>
        public JFrame(java.awt.GraphicsConfiguration gc) : this("") { }
        public JFrame(string title) : base(title) { frameInit(); }
        public JFrame(string title, java.awt.GraphicsConfiguration gc) : this(title) { }
        protected JFrame(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base("") { }
        /// <summary>
        /// Never applies defaultLookAndFeelDecorated. Swing's JFrame, when that flag is set and the
        /// look and feel supports it, makes the frame undecorated and sets the root pane's
        /// decoration style.
        /// </summary>
        protected virtual void frameInit()
        {
            setRootPane(createRootPane());
            rootPaneCheckingEnabled = true;
            addWindowListener(new CloseHandler(this));
        }
        protected virtual JRootPane createRootPane() => new JRootPane();
        public virtual void setDefaultCloseOperation(int operation)
        {
            if (operation != 0 && operation != 1 && operation != 2 && operation != 3) throw new java.lang.IllegalArgumentException("defaultCloseOperation must be one of: DO_NOTHING_ON_CLOSE, HIDE_ON_CLOSE, DISPOSE_ON_CLOSE, or EXIT_ON_CLOSE");
            int old = defaultCloseOperation; defaultCloseOperation = operation; firePropertyChange("defaultCloseOperation", old, operation);
        }
        public virtual int getDefaultCloseOperation() => defaultCloseOperation;
        /// <summary>
        /// Discards the handler. Swing's JFrame stores it, fires a transferHandler property change
        /// and uses it for drops.
        /// </summary>
        public virtual void setTransferHandler(TransferHandler newHandler) { }
        public virtual void setJMenuBar(JMenuBar menubar) => getRootPane().setJMenuBar(menubar);
        public virtual JMenuBar getJMenuBar() => getRootPane().getJMenuBar();
        protected virtual bool isRootPaneCheckingEnabled() => rootPaneCheckingEnabled;
        protected virtual void setRootPaneCheckingEnabled(bool enabled) => rootPaneCheckingEnabled = enabled;
        protected override void addImpl(java.awt.Component comp, object constraints, int index)
        {
            if (isRootPaneCheckingEnabled()) getContentPane().add(comp, constraints, index);
            else base.addImpl(comp, constraints, index);
        }
        public override void remove(java.awt.Component comp)
        {
            if (comp == rootPane) base.remove(comp);
            else getContentPane().remove(comp);
        }
        public override void setLayout(java.awt.LayoutManager manager)
        {
            if (isRootPaneCheckingEnabled()) getContentPane().setLayout(manager);
            else base.setLayout(manager);
        }
        public virtual JRootPane getRootPane() => rootPane;
        protected virtual void setRootPane(JRootPane root)
        {
            if (rootPane != null) base.remove(rootPane);
            rootPane = root;
            if (rootPane != null)
            {
                bool checkingEnabled = isRootPaneCheckingEnabled();
                try { setRootPaneCheckingEnabled(false); base.addImpl(rootPane, java.awt.BorderLayout.CENTER, -1); }
                finally { setRootPaneCheckingEnabled(checkingEnabled); }
            }
        }
        public virtual java.awt.Container getContentPane() => getRootPane().getContentPane();
        public virtual void setContentPane(java.awt.Container contentPane) => getRootPane().setContentPane(contentPane);
        public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
        public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
        public virtual java.awt.Component getGlassPane() => getRootPane().getGlassPane();
        public virtual void setGlassPane(java.awt.Component glassPane) => getRootPane().setGlassPane(glassPane);
        public static void setDefaultLookAndFeelDecorated(bool defaultLookAndFeelDecorated) => JFrame.defaultLookAndFeelDecorated = defaultLookAndFeelDecorated;
        public static bool isDefaultLookAndFeelDecorated() => defaultLookAndFeelDecorated;
        private sealed class CloseHandler : java.awt.@event.WindowAdapter
        {
            private readonly JFrame owner;
            public CloseHandler(JFrame owner) { this.owner = owner; }
            public override void windowClosing(java.awt.@event.WindowEvent e)
            {
                switch (owner.getDefaultCloseOperation())
                {
                    case 1: owner.setVisible(false); break;
                    case 2: owner.dispose(); break;
                    case 3: java.lang.System.exit(0); break;
                }
            }
        }
    }

    public partial class JDialog : java.awt.Dialog, WindowConstants, RootPaneContainer
    {
        private int defaultCloseOperation = 1;
        protected JRootPane rootPane;
        protected bool rootPaneCheckingEnabled;
        private static bool defaultLookAndFeelDecorated;

        public JDialog() : this((java.awt.Frame)null, false) { }
        public static void __clinit__() { }
        public JDialog(java.awt.Frame owner) : this(owner, false) { }
        public JDialog(java.awt.Frame owner, bool modal) : this(owner, "", modal) { }
        public JDialog(java.awt.Frame owner, string title) : this(owner, title, false) { }
        public JDialog(java.awt.Frame owner, string title, bool modal) : base(owner ?? SwingUtilities.getSharedOwnerFrame(), title, modal) { dialogInit(); }
        /// <summary>
        /// Ignores the graphics configuration. Swing's JDialog creates the dialog on it.
        /// </summary>
        public JDialog(java.awt.Frame owner, string title, bool modal, java.awt.GraphicsConfiguration gc) : this(owner, title, modal) { }
        public JDialog(java.awt.Dialog owner) : this(owner, false) { }
        public JDialog(java.awt.Dialog owner, bool modal) : this(owner, "", modal) { }
        public JDialog(java.awt.Dialog owner, string title) : this(owner, title, false) { }
        public JDialog(java.awt.Dialog owner, string title, bool modal) : base(owner, title, modal) { dialogInit(); }
        public JDialog(java.awt.Window owner) : this(owner, java.awt.Dialog.ModalityType.MODELESS) { }
        public JDialog(java.awt.Window owner, java.awt.Dialog.ModalityType modalityType) : this(owner, "", modalityType) { }
        public JDialog(java.awt.Window owner, string title) : this(owner, title, java.awt.Dialog.ModalityType.MODELESS) { }
        public JDialog(java.awt.Window owner, string title, java.awt.Dialog.ModalityType modalityType) : base(owner, title, modalityType) { dialogInit(); }
        protected JDialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base((java.awt.Window)null) { }
        /// <summary>
        /// As in JFrame, defaultLookAndFeelDecorated is stored but never applied here, unlike
        /// Swing's JDialog.
        /// </summary>
        protected virtual void dialogInit()
        {
            setRootPane(createRootPane());
            rootPaneCheckingEnabled = true;
            addWindowListener(new CloseHandler(this));
        }
        protected virtual JRootPane createRootPane() => new JRootPane();
        public virtual void setDefaultCloseOperation(int operation)
        {
            if (operation != 0 && operation != 1 && operation != 2) throw new java.lang.IllegalArgumentException("defaultCloseOperation must be one of: DO_NOTHING_ON_CLOSE, HIDE_ON_CLOSE, or DISPOSE_ON_CLOSE");
            int old = defaultCloseOperation; defaultCloseOperation = operation; firePropertyChange("defaultCloseOperation", old, operation);
        }
        public virtual int getDefaultCloseOperation() => defaultCloseOperation;
        /// <summary>
        /// Discards the handler. Swing's JDialog stores it and fires a transferHandler property
        /// change.
        /// </summary>
        public virtual void setTransferHandler(TransferHandler newHandler) { }
        public virtual void setJMenuBar(JMenuBar menu) => getRootPane().setJMenuBar(menu);
        public virtual JMenuBar getJMenuBar() => getRootPane().getJMenuBar();
        protected virtual bool isRootPaneCheckingEnabled() => rootPaneCheckingEnabled;
        protected virtual void setRootPaneCheckingEnabled(bool enabled) => rootPaneCheckingEnabled = enabled;
        protected override void addImpl(java.awt.Component comp, object constraints, int index)
        {
            if (isRootPaneCheckingEnabled()) getContentPane().add(comp, constraints, index);
            else base.addImpl(comp, constraints, index);
        }
        public override void remove(java.awt.Component comp)
        {
            if (comp == rootPane) base.remove(comp);
            else getContentPane().remove(comp);
        }
        public override void setLayout(java.awt.LayoutManager manager)
        {
            if (isRootPaneCheckingEnabled()) getContentPane().setLayout(manager);
            else base.setLayout(manager);
        }
        public virtual JRootPane getRootPane() => rootPane;
        protected virtual void setRootPane(JRootPane root)
        {
            if (rootPane != null) base.remove(rootPane);
            rootPane = root;
            if (rootPane != null)
            {
                bool checkingEnabled = isRootPaneCheckingEnabled();
                try { setRootPaneCheckingEnabled(false); base.addImpl(rootPane, java.awt.BorderLayout.CENTER, -1); }
                finally { setRootPaneCheckingEnabled(checkingEnabled); }
            }
        }
        public virtual java.awt.Container getContentPane() => getRootPane().getContentPane();
        public virtual void setContentPane(java.awt.Container contentPane) => getRootPane().setContentPane(contentPane);
        public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
        public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
        public virtual java.awt.Component getGlassPane() => getRootPane().getGlassPane();
        public virtual void setGlassPane(java.awt.Component glassPane) => getRootPane().setGlassPane(glassPane);
        public static void setDefaultLookAndFeelDecorated(bool defaultLookAndFeelDecorated) => JDialog.defaultLookAndFeelDecorated = defaultLookAndFeelDecorated;
        public static bool isDefaultLookAndFeelDecorated() => defaultLookAndFeelDecorated;
        private sealed class CloseHandler : java.awt.@event.WindowAdapter
        {
            private readonly JDialog owner;
            public CloseHandler(JDialog owner) { this.owner = owner; }
            public override void windowClosing(java.awt.@event.WindowEvent e)
            {
                switch (owner.getDefaultCloseOperation())
                {
                    case 1: owner.setVisible(false); break;
                    case 2: owner.dispose(); break;
                }
            }
        }
    }
}
