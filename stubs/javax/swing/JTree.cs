// Stand-in for javax.swing.JTree and the tree cell renderer: expansion state, rows over the visible nodes and selection are kept; nothing is drawn.
using global::System.Collections.Generic;
using javax.swing.tree;

namespace javax.swing
{
    public partial class JTree : JComponent, Scrollable
    {
        public const string CELL_RENDERER_PROPERTY = "cellRenderer", TREE_MODEL_PROPERTY = "model", ROOT_VISIBLE_PROPERTY = "rootVisible",
            SHOWS_ROOT_HANDLES_PROPERTY = "showsRootHandles", ROW_HEIGHT_PROPERTY = "rowHeight", EDITABLE_PROPERTY = "editable",
            SELECTION_MODEL_PROPERTY = "selectionModel", SCROLLS_ON_EXPAND_PROPERTY = "scrollsOnExpand", TOGGLE_CLICK_COUNT_PROPERTY = "toggleClickCount";
        protected TreeModel treeModel;
        protected TreeSelectionModel selectionModel;
        protected bool rootVisible = true, showsRootHandles, editable, scrollsOnExpand = true, invokesStopCellEditing;
        protected TreeCellRenderer cellRenderer;
        protected int rowHeight, visibleRowCount = 20, toggleClickCount = 2;
        private readonly HashSet<TreePath> expanded = new HashSet<TreePath>();
        private readonly List<javax.swing.@event.TreeSelectionListener> selectionListeners = new List<javax.swing.@event.TreeSelectionListener>();
        private readonly List<javax.swing.@event.TreeExpansionListener> expansionListeners = new List<javax.swing.@event.TreeExpansionListener>();
        private SelectionRedirector selectionRedirector;
        private bool dragEnabled;

        protected static TreeModel getDefaultTreeModel()
        {
            var root = new DefaultMutableTreeNode("JTree");
            var parent = new DefaultMutableTreeNode("colors"); root.add(parent);
            foreach (string s in new[] { "blue", "violet", "red", "yellow" }) parent.add(new DefaultMutableTreeNode(s));
            parent = new DefaultMutableTreeNode("sports"); root.add(parent);
            foreach (string s in new[] { "basketball", "soccer", "football", "hockey" }) parent.add(new DefaultMutableTreeNode(s));
            parent = new DefaultMutableTreeNode("food"); root.add(parent);
            foreach (string s in new[] { "hot dogs", "pizza", "ravioli", "bananas" }) parent.add(new DefaultMutableTreeNode(s));
            return new DefaultTreeModel(root);
        }

        public JTree() : this(getDefaultTreeModel()) { }
        /// <summary>
        /// Only a flat array is handled here: each element becomes a leaf under the hidden root.
        /// Swing's createTreeModel also accepts vectors and hashtables and turns nested arrays into
        /// child nodes.
        /// </summary>
        public JTree(object[] value) : this(createTreeModel(value)) { setRootVisible(false); setShowsRootHandles(true); }
        public JTree(TreeNode root) : this(root, false) { }
        public JTree(TreeNode root, bool asksAllowsChildren) : this(new DefaultTreeModel(root, asksAllowsChildren)) { }
        public JTree(TreeModel newModel)
        {
            selectionModel = new DefaultTreeSelectionModel();
            cellRenderer = new DefaultTreeCellRenderer();
            setModel(newModel);
            setUI(new javax.swing.plaf.basic.BasicTreeUI());
        }
        protected JTree(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Swing's version also handles vectors, hashtables and nested arrays. This one handles
        /// only a flat object array; any other value gives a root with no children.
        /// </summary>
        protected static TreeModel createTreeModel(object value)
        {
            var root = new DefaultMutableTreeNode("root");
            if (value is object[] children) foreach (object c in children) root.add(new DefaultMutableTreeNode(c));
            return new DefaultTreeModel(root);
        }

        public override string getUIClassID() => "TreeUI";
        public new virtual javax.swing.plaf.TreeUI getUI() => ui as javax.swing.plaf.TreeUI;
        public virtual void setUI(javax.swing.plaf.TreeUI ui) => base.setUI(ui);
        public virtual TreeCellRenderer getCellRenderer() => cellRenderer;
        public virtual void setCellRenderer(TreeCellRenderer x) { var old = cellRenderer; cellRenderer = x; firePropertyChange(CELL_RENDERER_PROPERTY, old, x); }
        public virtual void setEditable(bool flag) { bool old = editable; editable = flag; firePropertyChange(EDITABLE_PROPERTY, old, flag); }
        public virtual bool isEditable() => editable;
        public virtual TreeModel getModel() => treeModel;
        public virtual void setModel(TreeModel newModel)
        {
            clearSelection();
            TreeModel oldModel = treeModel;
            treeModel = newModel;
            expanded.Clear();
            if (treeModel?.getRoot() is object root && !treeModel.isLeaf(root)) expanded.Add(new TreePath(root));
            firePropertyChange(TREE_MODEL_PROPERTY, oldModel, treeModel);
        }
        public virtual bool isRootVisible() => rootVisible;
        public virtual void setRootVisible(bool rootVisible) { bool old = this.rootVisible; this.rootVisible = rootVisible; firePropertyChange(ROOT_VISIBLE_PROPERTY, old, rootVisible); }
        public virtual void setShowsRootHandles(bool newValue) { bool old = showsRootHandles; showsRootHandles = newValue; firePropertyChange(SHOWS_ROOT_HANDLES_PROPERTY, old, newValue); }
        public virtual bool getShowsRootHandles() => showsRootHandles;
        public virtual void setRowHeight(int rowHeight) { int old = this.rowHeight; this.rowHeight = rowHeight; firePropertyChange(ROW_HEIGHT_PROPERTY, old, rowHeight); }
        public virtual int getRowHeight() => rowHeight;
        public virtual bool isFixedRowHeight() => rowHeight > 0;
        /// <summary>
        /// The flag is ignored here, with no field and no property change. Swing stores it and
        /// fires a "largeModel" property change.
        /// </summary>
        public virtual void setLargeModel(bool newValue) { }
        /// <summary>
        /// Only the field is set here. Swing also fires an "invokesStopCellEditing" property
        /// change.
        /// </summary>
        public virtual void setInvokesStopCellEditing(bool newValue) => invokesStopCellEditing = newValue;
        public virtual bool getInvokesStopCellEditing() => invokesStopCellEditing;
        public virtual void setScrollsOnExpand(bool newValue) { bool old = scrollsOnExpand; scrollsOnExpand = newValue; firePropertyChange(SCROLLS_ON_EXPAND_PROPERTY, old, newValue); }
        public virtual bool getScrollsOnExpand() => scrollsOnExpand;
        public virtual void setToggleClickCount(int clickCount) { int old = toggleClickCount; toggleClickCount = clickCount; firePropertyChange(TOGGLE_CLICK_COUNT_PROPERTY, old, clickCount); }
        public virtual int getToggleClickCount() => toggleClickCount;
        /// <summary>
        /// The flag is stored even with no display. Swing throws HeadlessException when drag is
        /// enabled in a headless environment.
        /// </summary>
        public virtual void setDragEnabled(bool b) => dragEnabled = b;
        public virtual bool getDragEnabled() => dragEnabled;
        public virtual bool isPathEditable(TreePath path) => isEditable();
        public virtual string convertValueToText(object value, bool selected, bool expanded, bool leaf, int row, bool hasFocus) =>
            value == null ? "" : java.lang.Object.instancehelper_toString(value) ?? "";

        // The rows: the visible nodes in display order.
        private List<TreePath> Rows()
        {
            var rows = new List<TreePath>();
            object root = treeModel?.getRoot();
            if (root == null) return rows;
            var rootPath = new TreePath(root);
            if (rootVisible) rows.Add(rootPath);
            if (!rootVisible || expanded.Contains(rootPath)) AddChildren(rootPath, rows);
            return rows;
        }
        private void AddChildren(TreePath parent, List<TreePath> rows)
        {
            object node = parent.getLastPathComponent();
            int n = treeModel.getChildCount(node);
            for (int i = 0; i < n; i++)
            {
                var path = parent.pathByAddingChild(treeModel.getChild(node, i));
                rows.Add(path);
                if (expanded.Contains(path)) AddChildren(path, rows);
            }
        }
        public virtual int getRowCount() => Rows().Count;
        public virtual TreePath getPathForRow(int row) { var rows = Rows(); return row >= 0 && row < rows.Count ? rows[row] : null; }
        public virtual int getRowForPath(TreePath path) => path == null ? -1 : Rows().IndexOf(path);
        public virtual int[] getRowsForPaths(TreePath[] paths)
        {
            if (paths == null) return null;
            var rows = Rows();
            var result = new int[paths.Length];
            for (int i = 0; i < paths.Length; i++) result[i] = rows.IndexOf(paths[i]);
            return result;
        }
        public virtual bool isExpanded(TreePath path)
        {
            if (path == null) return false;
            for (TreePath p = path; p != null; p = p.getParentPath()) if (!expanded.Contains(p)) return false;
            return true;
        }
        public virtual bool isExpanded(int row) { TreePath path = getPathForRow(row); return path != null && expanded.Contains(path); }
        public virtual bool isCollapsed(TreePath path) => !isExpanded(path);
        public virtual bool isCollapsed(int row) => !isExpanded(row);
        public virtual bool isVisible(TreePath path)
        {
            if (path == null) return false;
            TreePath parentPath = path.getParentPath();
            return parentPath == null || isExpanded(parentPath);
        }
        public virtual bool hasBeenExpanded(TreePath path) => path != null && expanded.Contains(path);
        public virtual void makeVisible(TreePath path)
        {
            if (path == null) return;
            TreePath parentPath = path.getParentPath();
            if (parentPath != null) expandPath(parentPath);
        }
        /// <summary>
        /// Unlike Swing, this fires no treeWillExpand events and one treeExpanded event for the
        /// given path only, even when ancestors are newly expanded too. Swing notifies for each
        /// path it newly expands.
        /// </summary>
        public virtual void expandPath(TreePath path)
        {
            if (path == null || treeModel.isLeaf(path.getLastPathComponent())) return;
            bool changed = false;
            for (TreePath p = path; p != null; p = p.getParentPath()) changed |= expanded.Add(p);
            if (changed) fireTreeExpanded(path);
        }
        public virtual void expandRow(int row) => expandPath(getPathForRow(row));
        /// <summary>
        /// No treeWillCollapse event is fired here, unlike Swing.
        /// </summary>
        public virtual void collapsePath(TreePath path)
        {
            if (path != null && expanded.Remove(path)) fireTreeCollapsed(path);
        }
        public virtual void collapseRow(int row) => collapsePath(getPathForRow(row));
        /// <summary>
        /// Only the parent is expanded here and nothing scrolls. Swing also scrolls the enclosing
        /// viewport to the path's bounds.
        /// </summary>
        public virtual void scrollPathToVisible(TreePath path) => makeVisible(path);
        public virtual void scrollRowToVisible(int row) => scrollPathToVisible(getPathForRow(row));
        /// <summary>
        /// Bounds here are a strip as wide as the tree at row times the row height, or 16 when no
        /// fixed height is set. Swing asks the UI for the node's actual bounds.
        /// </summary>
        public virtual java.awt.Rectangle getPathBounds(TreePath path)
        {
            int row = getRowForPath(path);
            if (row < 0) return null;
            int h = rowHeight > 0 ? rowHeight : 16;
            return new java.awt.Rectangle(0, row * h, getWidth(), h);
        }
        public virtual java.awt.Rectangle getRowBounds(int row) => getPathBounds(getPathForRow(row));
        public virtual int getClosestRowForLocation(int x, int y)
        {
            int count = getRowCount();
            if (count == 0) return -1;
            int h = rowHeight > 0 ? rowHeight : 16;
            return global::System.Math.Max(0, global::System.Math.Min(count - 1, y / h));
        }
        public virtual TreePath getClosestPathForLocation(int x, int y) => getPathForRow(getClosestRowForLocation(x, y));
        /// <summary>
        /// x is ignored here, so any point inside a row's vertical band hits it. Swing requires the
        /// point to lie within the node's bounds.
        /// </summary>
        public virtual int getRowForLocation(int x, int y)
        {
            int h = rowHeight > 0 ? rowHeight : 16;
            int row = y / h;
            return y >= 0 && row < getRowCount() ? row : -1;
        }
        public virtual TreePath getPathForLocation(int x, int y) => getPathForRow(getRowForLocation(x, y));

        public virtual void setSelectionModel(TreeSelectionModel selectionModel)
        {
            selectionModel ??= new EmptySelectionModel();
            TreeSelectionModel oldValue = this.selectionModel;
            if (this.selectionModel != null && selectionRedirector != null) this.selectionModel.removeTreeSelectionListener(selectionRedirector);
            this.selectionModel = selectionModel;
            if (selectionRedirector != null) this.selectionModel.addTreeSelectionListener(selectionRedirector);
            firePropertyChange(SELECTION_MODEL_PROPERTY, oldValue, this.selectionModel);
        }
        public virtual TreeSelectionModel getSelectionModel() => selectionModel;
        public virtual void setSelectionPath(TreePath path) => getSelectionModel().setSelectionPath(path);
        public virtual void setSelectionPaths(TreePath[] paths) => getSelectionModel().setSelectionPaths(paths);
        public virtual void setSelectionRow(int row) => setSelectionRows(new[] { row });
        public virtual void setSelectionRows(int[] rows)
        {
            if (rows == null) return;
            var paths = new List<TreePath>();
            foreach (int r in rows) { TreePath p = getPathForRow(r); if (p != null) paths.Add(p); }
            setSelectionPaths(paths.ToArray());
        }
        public virtual void addSelectionPath(TreePath path) => getSelectionModel().addSelectionPath(path);
        public virtual void addSelectionPaths(TreePath[] paths) => getSelectionModel().addSelectionPaths(paths);
        public virtual void addSelectionRow(int row) { TreePath p = getPathForRow(row); if (p != null) addSelectionPath(p); }
        public virtual object getLastSelectedPathComponent() => getSelectionModel().getSelectionPath()?.getLastPathComponent();
        public virtual TreePath getLeadSelectionPath() => getSelectionModel().getLeadSelectionPath();
        public virtual TreePath getSelectionPath() => getSelectionModel().getSelectionPath();
        public virtual TreePath[] getSelectionPaths() => getSelectionModel().getSelectionPaths();
        public virtual int[] getSelectionRows()
        {
            TreePath[] paths = getSelectionPaths();
            if (paths == null) return null;
            var rows = new List<int>();
            foreach (var p in paths) { int r = getRowForPath(p); if (r >= 0) rows.Add(r); }
            rows.Sort();
            return rows.ToArray();
        }
        public virtual int getSelectionCount() => getSelectionModel().getSelectionCount();
        public virtual int getMinSelectionRow() { int[] r = getSelectionRows(); return r == null || r.Length == 0 ? -1 : r[0]; }
        public virtual int getMaxSelectionRow() { int[] r = getSelectionRows(); return r == null || r.Length == 0 ? -1 : r[r.Length - 1]; }
        public virtual int getLeadSelectionRow() => getRowForPath(getLeadSelectionPath());
        public virtual bool isPathSelected(TreePath path) => getSelectionModel().isPathSelected(path);
        public virtual bool isRowSelected(int row) => isPathSelected(getPathForRow(row));
        public virtual void removeSelectionPath(TreePath path) => getSelectionModel().removeSelectionPath(path);
        public virtual void removeSelectionPaths(TreePath[] paths) => getSelectionModel().removeSelectionPaths(paths);
        public virtual void removeSelectionRow(int row) => removeSelectionPath(getPathForRow(row));
        public virtual void clearSelection() => getSelectionModel()?.clearSelection();
        public virtual bool isSelectionEmpty() => getSelectionModel().isSelectionEmpty();
        /// <summary>
        /// Editing never happens in this stub, so startEditingAtPath does nothing. stopEditing
        /// returns true, while Swing returns false when no edit is in progress.
        /// </summary>
        public virtual bool isEditing() => false;
        public virtual bool stopEditing() => true;
        public virtual void cancelEditing() { }
        public virtual void startEditingAtPath(TreePath path) { }
        public virtual TreePath getEditingPath() => null;

        public virtual void addTreeSelectionListener(javax.swing.@event.TreeSelectionListener tsl)
        {
            if (tsl == null) return;
            selectionListeners.Add(tsl);
            if (selectionRedirector == null) { selectionRedirector = new SelectionRedirector(this); selectionModel.addTreeSelectionListener(selectionRedirector); }
        }
        /// <summary>
        /// The redirector stays attached to the selection model after the last listener is removed.
        /// Swing detaches it.
        /// </summary>
        public virtual void removeTreeSelectionListener(javax.swing.@event.TreeSelectionListener tsl) => selectionListeners.Remove(tsl);
        public virtual javax.swing.@event.TreeSelectionListener[] getTreeSelectionListeners() => selectionListeners.ToArray();
        protected virtual void fireValueChanged(javax.swing.@event.TreeSelectionEvent e)
        {
            for (int i = selectionListeners.Count - 1; i >= 0; i--) selectionListeners[i].valueChanged(e);
        }
        public virtual void addTreeExpansionListener(javax.swing.@event.TreeExpansionListener tel) { if (tel != null) expansionListeners.Add(tel); }
        public virtual void removeTreeExpansionListener(javax.swing.@event.TreeExpansionListener tel) => expansionListeners.Remove(tel);
        public virtual javax.swing.@event.TreeExpansionListener[] getTreeExpansionListeners() => expansionListeners.ToArray();
        public virtual void fireTreeExpanded(TreePath path)
        {
            var e = new javax.swing.@event.TreeExpansionEvent(this, path);
            for (int i = expansionListeners.Count - 1; i >= 0; i--) expansionListeners[i].treeExpanded(e);
        }
        public virtual void fireTreeCollapsed(TreePath path)
        {
            var e = new javax.swing.@event.TreeExpansionEvent(this, path);
            for (int i = expansionListeners.Count - 1; i >= 0; i--) expansionListeners[i].treeCollapsed(e);
        }
        public virtual void treeDidChange() { revalidate(); repaint(); }
        public virtual void setVisibleRowCount(int newCount) { int old = visibleRowCount; visibleRowCount = newCount; firePropertyChange("visibleRowCount", old, newCount); }
        public virtual int getVisibleRowCount() => visibleRowCount;
        public virtual java.awt.Dimension getPreferredScrollableViewportSize()
        {
            int h = (rowHeight > 0 ? rowHeight : 16) * visibleRowCount;
            return new java.awt.Dimension(getPreferredSize().width, h);
        }
        /// <summary>
        /// Vertical scrolling moves a whole row height here. Swing returns the distance to the next
        /// row boundary, so a partly shown row is aligned first.
        /// </summary>
        public virtual int getScrollableUnitIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => orientation == 1 ? (rowHeight > 0 ? rowHeight : 16) : 4;
        public virtual int getScrollableBlockIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => orientation == 1 ? visibleRect.height : visibleRect.width;
        public virtual bool getScrollableTracksViewportWidth() => getParent() is JViewport vp && vp.getWidth() > getPreferredSize().width;
        public virtual bool getScrollableTracksViewportHeight() => getParent() is JViewport vp && vp.getHeight() > getPreferredSize().height;

        private sealed class SelectionRedirector : java.lang.Object, javax.swing.@event.TreeSelectionListener
        {
            private readonly JTree tree;
            public SelectionRedirector(JTree tree) { this.tree = tree; }
            public void valueChanged(javax.swing.@event.TreeSelectionEvent e)
            {
                var newE = new javax.swing.@event.TreeSelectionEvent(tree, e.getPaths(), AreNew(e), e.getOldLeadSelectionPath(), e.getNewLeadSelectionPath());
                tree.fireValueChanged(newE);
            }
            private static bool[] AreNew(javax.swing.@event.TreeSelectionEvent e)
            {
                TreePath[] p = e.getPaths();
                var r = new bool[p.Length];
                for (int i = 0; i < p.Length; i++) r[i] = e.isAddedPath(i);
                return r;
            }
        }

        protected partial class EmptySelectionModel : DefaultTreeSelectionModel
        {
            public override void setSelectionPaths(TreePath[] pPaths) { }
            public override void addSelectionPaths(TreePath[] paths) { }
            public override void removeSelectionPaths(TreePath[] paths) { }
            public override void setSelectionMode(int mode) { }
        }
    }
}

namespace javax.swing.tree
{
    public partial interface TreeCellRenderer
    {
        java.awt.Component getTreeCellRendererComponent(javax.swing.JTree tree, object value, bool selected, bool expanded, bool leaf, int row, bool hasFocus);
    }

    public partial class DefaultTreeCellRenderer : javax.swing.JLabel, TreeCellRenderer
    {
        protected bool selected, hasFocus;
        [global::System.NonSerialized] protected javax.swing.Icon closedIcon, leafIcon, openIcon;
        protected java.awt.Color textSelectionColor, textNonSelectionColor, backgroundSelectionColor, backgroundNonSelectionColor, borderSelectionColor;

        public DefaultTreeCellRenderer()
        {
            setLeafIcon(getDefaultLeafIcon());
            setClosedIcon(getDefaultClosedIcon());
            setOpenIcon(getDefaultOpenIcon());
            setTextSelectionColor(javax.swing.UIManager.getColor("Tree.selectionForeground"));
            setTextNonSelectionColor(javax.swing.UIManager.getColor("Tree.textForeground"));
            setBackgroundSelectionColor(javax.swing.UIManager.getColor("Tree.selectionBackground"));
            setBackgroundNonSelectionColor(javax.swing.UIManager.getColor("Tree.textBackground"));
            setBorderSelectionColor(javax.swing.UIManager.getColor("Tree.selectionBorderColor"));
            setName("Tree.cellRenderer");
        }
        protected DefaultTreeCellRenderer(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual javax.swing.Icon getDefaultOpenIcon() => javax.swing.UIManager.getIcon("Tree.openIcon");
        public virtual javax.swing.Icon getDefaultClosedIcon() => javax.swing.UIManager.getIcon("Tree.closedIcon");
        public virtual javax.swing.Icon getDefaultLeafIcon() => javax.swing.UIManager.getIcon("Tree.leafIcon");
        public virtual void setOpenIcon(javax.swing.Icon newIcon) => openIcon = newIcon;
        public virtual javax.swing.Icon getOpenIcon() => openIcon;
        public virtual void setClosedIcon(javax.swing.Icon newIcon) => closedIcon = newIcon;
        public virtual javax.swing.Icon getClosedIcon() => closedIcon;
        public virtual void setLeafIcon(javax.swing.Icon newIcon) => leafIcon = newIcon;
        public virtual javax.swing.Icon getLeafIcon() => leafIcon;
        public virtual void setTextSelectionColor(java.awt.Color newColor) => textSelectionColor = newColor;
        public virtual java.awt.Color getTextSelectionColor() => textSelectionColor;
        public virtual void setTextNonSelectionColor(java.awt.Color newColor) => textNonSelectionColor = newColor;
        public virtual java.awt.Color getTextNonSelectionColor() => textNonSelectionColor;
        public virtual void setBackgroundSelectionColor(java.awt.Color newColor) => backgroundSelectionColor = newColor;
        public virtual java.awt.Color getBackgroundSelectionColor() => backgroundSelectionColor;
        public virtual void setBackgroundNonSelectionColor(java.awt.Color newColor) => backgroundNonSelectionColor = newColor;
        public virtual java.awt.Color getBackgroundNonSelectionColor() => backgroundNonSelectionColor;
        public virtual void setBorderSelectionColor(java.awt.Color newColor) => borderSelectionColor = newColor;
        public virtual java.awt.Color getBorderSelectionColor() => borderSelectionColor;
        /// <summary>
        /// When the tree is disabled, no icon is set here. Swing sets a disabled icon derived from
        /// the leaf, open or closed icon.
        /// </summary>
        public virtual java.awt.Component getTreeCellRendererComponent(javax.swing.JTree tree, object value, bool sel, bool expanded, bool leaf, int row, bool hasFocus)
        {
            string stringValue = tree.convertValueToText(value, sel, expanded, leaf, row, hasFocus);
            this.hasFocus = hasFocus;
            setText(stringValue);
            setForeground(sel ? getTextSelectionColor() : getTextNonSelectionColor());
            if (!tree.isEnabled()) setEnabled(false);
            else
            {
                setEnabled(true);
                setIcon(leaf ? getLeafIcon() : expanded ? getOpenIcon() : getClosedIcon());
            }
            setComponentOrientation(tree.getComponentOrientation());
            selected = sel;
            return this;
        }
        public override void validate() { }
        public override void invalidate() { }
        public override void revalidate() { }
        public override void repaint(long tm, int x, int y, int width, int height) { }
        public override void repaint() { }
    }
}
