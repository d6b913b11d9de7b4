// Stand-in for javax.swing.JTable and javax.swing.table columns, header and renderers: columns follow the model, selection is real; nothing is drawn.
using global::System.Collections.Generic;
using javax.swing.@event;

namespace javax.swing.table
{
    public partial interface TableCellRenderer
    {
        java.awt.Component getTableCellRendererComponent(JTable table, object value, bool isSelected, bool hasFocus, int row, int column);
    }

    public partial class DefaultTableCellRenderer : JLabel, TableCellRenderer, java.io.Serializable.__Interface
    {
        protected static border.Border noFocusBorder = new border.EmptyBorder(1, 1, 1, 1);
        private java.awt.Color unselectedForeground, unselectedBackground;
        public DefaultTableCellRenderer() { setOpaque(true); setBorder(noFocusBorder); setName("Table.cellRenderer"); }
        protected DefaultTableCellRenderer(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override void setForeground(java.awt.Color c) { base.setForeground(c); unselectedForeground = c; }
        public override void setBackground(java.awt.Color c) { base.setBackground(c); unselectedBackground = c; }
        public virtual java.awt.Component getTableCellRendererComponent(JTable table, object value, bool isSelected, bool hasFocus, int row, int column)
        {
            if (table == null) return this;
            if (isSelected) { base.setForeground(table.getSelectionForeground()); base.setBackground(table.getSelectionBackground()); }
            else { base.setForeground(unselectedForeground ?? table.getForeground()); base.setBackground(unselectedBackground ?? table.getBackground()); }
            setFont(table.getFont());
            // hasFocus is ignored and the no-focus border is always set; Swing gives a focused
            // cell its focus border and, when the cell is editable, its focus colors.
            setBorder(noFocusBorder);
            setValue(value);
            return this;
        }
        protected virtual void setValue(object value) => setText(value == null ? "" : java.lang.Object.instancehelper_toString(value));
        /// <summary>
        /// Returns the base value only; Swing's renderer returns false when its background matches
        /// that of an opaque grandparent, so such cells are not painted.
        /// </summary>
        public override bool isOpaque() => base.isOpaque();
        public override void invalidate() { }
        public override void validate() { }
        public override void revalidate() { }
        public override void repaint(long tm, int x, int y, int width, int height) { }
        public override void repaint() { }

        public partial class UIResource : DefaultTableCellRenderer, javax.swing.plaf.UIResource { }
    }

    public partial interface TableColumnModel
    {
        void addColumn(TableColumn aColumn);
        void removeColumn(TableColumn column);
        void moveColumn(int columnIndex, int newIndex);
        void setColumnMargin(int newMargin);
        int getColumnCount();
        java.util.Enumeration getColumns();
        int getColumnIndex(object columnIdentifier);
        TableColumn getColumn(int columnIndex);
        int getColumnMargin();
        int getColumnIndexAtX(int xPosition);
        int getTotalColumnWidth();
        void setColumnSelectionAllowed(bool flag);
        bool getColumnSelectionAllowed();
        int[] getSelectedColumns();
        int getSelectedColumnCount();
        void setSelectionModel(ListSelectionModel newModel);
        ListSelectionModel getSelectionModel();
        void addColumnModelListener(TableColumnModelListener x);
        void removeColumnModelListener(TableColumnModelListener x);
    }

    public partial class TableColumn : java.lang.Object, java.io.Serializable.__Interface
    {
        public const string COLUMN_WIDTH_PROPERTY = "columWidth", HEADER_VALUE_PROPERTY = "headerValue", HEADER_RENDERER_PROPERTY = "headerRenderer", CELL_RENDERER_PROPERTY = "cellRenderer";
        protected int modelIndex, width, minWidth = 15, maxWidth = int.MaxValue;
        protected object identifier, headerValue;
        protected TableCellRenderer headerRenderer, cellRenderer;
        protected TableCellEditor cellEditor;
        protected bool isResizable = true;
        private int preferredWidth;
        private java.beans.PropertyChangeSupport changeSupport;

        public TableColumn() : this(0) { }
        public TableColumn(int modelIndex) : this(modelIndex, 75, null, null) { }
        public TableColumn(int modelIndex, int width) : this(modelIndex, width, null, null) { }
        public TableColumn(int modelIndex, int width, TableCellRenderer cellRenderer, TableCellEditor cellEditor)
        {
            this.modelIndex = modelIndex;
            // minWidth stays 15 even when the given width is smaller; Swing lowers it to the
            // width. With a width of 10, Swing's minimum becomes 10, while here a later
            // setWidth(10) gives 15.
            preferredWidth = this.width = global::System.Math.Max(width, 0);
            this.cellRenderer = cellRenderer;
            this.cellEditor = cellEditor;
        }
        private void Fire(string name, object o, object n) => changeSupport?.firePropertyChange(name, o, n);
        public virtual void setModelIndex(int modelIndex) { int old = this.modelIndex; this.modelIndex = modelIndex; Fire("modelIndex", java.lang.Integer.valueOf(old), java.lang.Integer.valueOf(modelIndex)); }
        public virtual int getModelIndex() => modelIndex;
        public virtual void setIdentifier(object identifier) { var old = this.identifier; this.identifier = identifier; Fire("identifier", old, identifier); }
        public virtual object getIdentifier() => identifier ?? getHeaderValue();
        public virtual void setHeaderValue(object headerValue) { var old = this.headerValue; this.headerValue = headerValue; Fire(HEADER_VALUE_PROPERTY, old, headerValue); }
        public virtual object getHeaderValue() => headerValue;
        public virtual void setHeaderRenderer(TableCellRenderer headerRenderer) { var old = this.headerRenderer; this.headerRenderer = headerRenderer; Fire(HEADER_RENDERER_PROPERTY, old, headerRenderer); }
        public virtual TableCellRenderer getHeaderRenderer() => headerRenderer;
        public virtual void setCellRenderer(TableCellRenderer cellRenderer) { var old = this.cellRenderer; this.cellRenderer = cellRenderer; Fire(CELL_RENDERER_PROPERTY, old, cellRenderer); }
        public virtual TableCellRenderer getCellRenderer() => cellRenderer;
        public virtual void setCellEditor(TableCellEditor cellEditor) { var old = this.cellEditor; this.cellEditor = cellEditor; Fire("cellEditor", old, cellEditor); }
        public virtual TableCellEditor getCellEditor() => cellEditor;
        public virtual void setWidth(int width)
        {
            int old = this.width;
            this.width = global::System.Math.Min(global::System.Math.Max(width, minWidth), maxWidth);
            Fire("width", java.lang.Integer.valueOf(old), java.lang.Integer.valueOf(this.width));
        }
        public virtual int getWidth() => width;
        public virtual void setPreferredWidth(int preferredWidth)
        {
            int old = this.preferredWidth;
            this.preferredWidth = global::System.Math.Min(global::System.Math.Max(preferredWidth, minWidth), maxWidth);
            Fire("preferredWidth", java.lang.Integer.valueOf(old), java.lang.Integer.valueOf(this.preferredWidth));
        }
        public virtual int getPreferredWidth() => preferredWidth;
        public virtual void setMinWidth(int minWidth)
        {
            int old = this.minWidth;
            this.minWidth = global::System.Math.Max(global::System.Math.Min(minWidth, maxWidth), 0);
            if (width < this.minWidth) setWidth(this.minWidth);
            if (preferredWidth < this.minWidth) setPreferredWidth(this.minWidth);
            Fire("minWidth", java.lang.Integer.valueOf(old), java.lang.Integer.valueOf(this.minWidth));
        }
        public virtual int getMinWidth() => minWidth;
        public virtual void setMaxWidth(int maxWidth)
        {
            int old = this.maxWidth;
            this.maxWidth = global::System.Math.Max(minWidth, maxWidth);
            if (width > this.maxWidth) setWidth(this.maxWidth);
            if (preferredWidth > this.maxWidth) setPreferredWidth(this.maxWidth);
            Fire("maxWidth", java.lang.Integer.valueOf(old), java.lang.Integer.valueOf(this.maxWidth));
        }
        public virtual int getMaxWidth() => maxWidth;
        public virtual void setResizable(bool isResizable) { bool old = this.isResizable; this.isResizable = isResizable; Fire("isResizable", java.lang.Boolean.valueOf(old), java.lang.Boolean.valueOf(isResizable)); }
        public virtual bool getResizable() => isResizable;
        /// <summary>
        /// Empty in this stub; when a header renderer is set, Swing sizes the column's minimum,
        /// maximum and preferred widths to that renderer's component.
        /// </summary>
        public virtual void sizeWidthToFit() { }
        public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener listener) => (changeSupport ??= new java.beans.PropertyChangeSupport(this)).addPropertyChangeListener(listener);
        public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener listener) => changeSupport?.removePropertyChangeListener(listener);
    }

    public partial interface TableColumnModelListener : java.util.EventListener
    {
        void columnAdded(TableColumnModelEvent e);
        void columnRemoved(TableColumnModelEvent e);
        void columnMoved(TableColumnModelEvent e);
        void columnMarginChanged(ChangeEvent e);
        void columnSelectionChanged(ListSelectionEvent e);
    }

    public partial class TableColumnModelEvent : java.util.EventObject
    {
        protected int fromIndex, toIndex;
        public TableColumnModelEvent(TableColumnModel source, int from, int to) : base(source) { fromIndex = from; toIndex = to; }
        public virtual int getFromIndex() => fromIndex;
        public virtual int getToIndex() => toIndex;
    }

    public partial class DefaultTableColumnModel : java.lang.Object, TableColumnModel, java.beans.PropertyChangeListener, ListSelectionListener, java.io.Serializable.__Interface
    {
        private readonly List<TableColumn> tableColumns = new List<TableColumn>();
        protected ListSelectionModel selectionModel;
        protected int columnMargin = 1;
        protected bool columnSelectionAllowed;
        /// <summary>
        /// Listeners are called in the order they were added; Swing's EventListenerList calls the
        /// most recently added listener first.
        /// </summary>
        private readonly List<TableColumnModelListener> listeners = new List<TableColumnModelListener>();

        public DefaultTableColumnModel() { setSelectionModel(new DefaultListSelectionModel()); }
        public virtual void addColumn(TableColumn aColumn)
        {
            if (aColumn == null) throw new java.lang.IllegalArgumentException("Object is null");
            tableColumns.Add(aColumn);
            aColumn.addPropertyChangeListener(this);
            var e = new TableColumnModelEvent(this, 0, getColumnCount() - 1);
            foreach (var l in listeners.ToArray()) l.columnAdded(e);
        }
        public virtual void removeColumn(TableColumn column)
        {
            int columnIndex = tableColumns.IndexOf(column);
            if (columnIndex != -1)
            {
                selectionModel?.removeIndexInterval(columnIndex, columnIndex);
                column.removePropertyChangeListener(this);
                tableColumns.RemoveAt(columnIndex);
                var e = new TableColumnModelEvent(this, columnIndex, 0);
                foreach (var l in listeners.ToArray()) l.columnRemoved(e);
            }
        }
        public virtual void moveColumn(int columnIndex, int newIndex)
        {
            if (columnIndex < 0 || columnIndex >= getColumnCount() || newIndex < 0 || newIndex >= getColumnCount()) throw new java.lang.IllegalArgumentException("moveColumn() - Index out of range");
            TableColumn aColumn = tableColumns[columnIndex];
            // The column's selected state does not move with it here; Swing removes the old index
            // from the selection model and reinserts the new index with the same selected state.
            tableColumns.RemoveAt(columnIndex);
            tableColumns.Insert(newIndex, aColumn);
            var e = new TableColumnModelEvent(this, columnIndex, newIndex);
            foreach (var l in listeners.ToArray()) l.columnMoved(e);
        }
        public virtual void setColumnMargin(int newMargin)
        {
            if (newMargin != columnMargin)
            {
                columnMargin = newMargin;
                var e = new ChangeEvent(this);
                foreach (var l in listeners.ToArray()) l.columnMarginChanged(e);
            }
        }
        public virtual int getColumnCount() => tableColumns.Count;
        public virtual java.util.Enumeration getColumns() => new ListEnumeration(tableColumns);
        public virtual int getColumnIndex(object identifier)
        {
            if (identifier == null) throw new java.lang.IllegalArgumentException("Identifier is null");
            for (int i = 0; i < tableColumns.Count; i++) if (java.lang.Object.instancehelper_equals(identifier, tableColumns[i].getIdentifier())) return i;
            throw new java.lang.IllegalArgumentException("Identifier not found");
        }
        public virtual TableColumn getColumn(int columnIndex) => tableColumns[columnIndex];
        public virtual int getColumnMargin() => columnMargin;
        public virtual int getColumnIndexAtX(int x)
        {
            if (x < 0) return -1;
            for (int column = 0; column < tableColumns.Count; column++) { x -= tableColumns[column].getWidth(); if (x < 0) return column; }
            return -1;
        }
        public virtual int getTotalColumnWidth() { int w = 0; foreach (var c in tableColumns) w += c.getWidth(); return w; }
        public virtual void setSelectionModel(ListSelectionModel newModel)
        {
            if (newModel == null) throw new java.lang.IllegalArgumentException("Cannot set a null SelectionModel");
            selectionModel?.removeListSelectionListener(this);
            selectionModel = newModel;
            newModel.addListSelectionListener(this);
        }
        public virtual ListSelectionModel getSelectionModel() => selectionModel;
        public virtual void setColumnSelectionAllowed(bool flag) => columnSelectionAllowed = flag;
        public virtual bool getColumnSelectionAllowed() => columnSelectionAllowed;
        public virtual int[] getSelectedColumns()
        {
            var r = new List<int>();
            if (selectionModel != null) for (int i = selectionModel.getMinSelectionIndex(); i >= 0 && i <= selectionModel.getMaxSelectionIndex(); i++) if (selectionModel.isSelectedIndex(i)) r.Add(i);
            return r.ToArray();
        }
        public virtual int getSelectedColumnCount() => getSelectedColumns().Length;
        public virtual void addColumnModelListener(TableColumnModelListener x) { if (x != null) listeners.Add(x); }
        public virtual void removeColumnModelListener(TableColumnModelListener x) => listeners.Remove(x);
        public virtual TableColumnModelListener[] getColumnModelListeners() => listeners.ToArray();
        /// <summary>
        /// Empty in this stub; when a column's width or preferredWidth changes, Swing fires
        /// columnMarginChanged, so the header and table lay out again.
        /// </summary>
        public virtual void propertyChange(java.beans.PropertyChangeEvent evt) { }
        public virtual void valueChanged(ListSelectionEvent e) { foreach (var l in listeners.ToArray()) l.columnSelectionChanged(e); }
    }

    public partial class JTableHeader : JComponent, TableColumnModelListener
    {
        protected JTable table;
        protected TableColumnModel columnModel;
        protected bool reorderingAllowed = true, resizingAllowed = true, updateTableInRealTime = true;
        protected TableColumn resizingColumn, draggedColumn;
        protected int draggedDistance;
        /// <summary>
        /// A plain DefaultTableCellRenderer.UIResource is used for the header; Swing installs its
        /// own header renderer.
        /// </summary>
        private TableCellRenderer defaultRenderer = new DefaultTableCellRenderer.UIResource();

        public JTableHeader() : this(null) { }
        public JTableHeader(TableColumnModel cm)
        {
            columnModel = cm ?? new DefaultTableColumnModel();
            columnModel.addColumnModelListener(this);
        }
        public override string getUIClassID() => "TableHeaderUI";
        public virtual void setTable(JTable table) { var old = this.table; this.table = table; firePropertyChange("table", old, table); }
        public virtual JTable getTable() => table;
        public virtual void setReorderingAllowed(bool reorderingAllowed) { bool old = this.reorderingAllowed; this.reorderingAllowed = reorderingAllowed; firePropertyChange("reorderingAllowed", old, reorderingAllowed); }
        public virtual bool getReorderingAllowed() => reorderingAllowed;
        public virtual void setResizingAllowed(bool resizingAllowed) { bool old = this.resizingAllowed; this.resizingAllowed = resizingAllowed; firePropertyChange("resizingAllowed", old, resizingAllowed); }
        public virtual bool getResizingAllowed() => resizingAllowed;
        public virtual TableColumn getDraggedColumn() => draggedColumn;
        public virtual int getDraggedDistance() => draggedDistance;
        public virtual TableColumn getResizingColumn() => resizingColumn;
        public virtual void setDefaultRenderer(TableCellRenderer defaultRenderer) => this.defaultRenderer = defaultRenderer;
        public virtual TableCellRenderer getDefaultRenderer() => defaultRenderer;
        public virtual int columnAtPoint(java.awt.Point point) => getColumnModel().getColumnIndexAtX(point.x);
        public virtual java.awt.Rectangle getHeaderRect(int column)
        {
            int x = 0;
            // Past the last column, x is the sum of all column widths and the width is 0; Swing
            // uses the header's own width there and also handles right-to-left orientation.
            for (int i = 0; i < column && i < columnModel.getColumnCount(); i++) x += columnModel.getColumn(i).getWidth();
            int w = column >= 0 && column < columnModel.getColumnCount() ? columnModel.getColumn(column).getWidth() : 0;
            return new java.awt.Rectangle(x, 0, w, getHeight());
        }
        public virtual void setColumnModel(TableColumnModel columnModel)
        {
            if (columnModel == null) throw new java.lang.IllegalArgumentException("Cannot set a null ColumnModel");
            TableColumnModel old = this.columnModel;
            old?.removeColumnModelListener(this);
            this.columnModel = columnModel;
            columnModel.addColumnModelListener(this);
            firePropertyChange("columnModel", old, columnModel);
        }
        public virtual TableColumnModel getColumnModel() => columnModel;
        public virtual void columnAdded(TableColumnModelEvent e) => resizeAndRepaint();
        public virtual void columnRemoved(TableColumnModelEvent e) => resizeAndRepaint();
        public virtual void columnMoved(TableColumnModelEvent e) => repaint();
        public virtual void columnMarginChanged(ChangeEvent e) => resizeAndRepaint();
        public virtual void columnSelectionChanged(ListSelectionEvent e) { }
        public virtual void resizeAndRepaint() { revalidate(); repaint(); }
    }

    public partial interface TableCellEditor : CellEditor
    {
        java.awt.Component getTableCellEditorComponent(JTable table, object value, bool isSelected, int row, int column);
    }
}

namespace javax.swing
{
    public partial interface CellEditor
    {
        object getCellEditorValue();
        bool isCellEditable(java.util.EventObject anEvent);
        bool shouldSelectCell(java.util.EventObject anEvent);
        bool stopCellEditing();
        void cancelCellEditing();
        void addCellEditorListener(javax.swing.@event.CellEditorListener l);
        void removeCellEditorListener(javax.swing.@event.CellEditorListener l);
    }

    public partial class JTable : JComponent, TableModelListener, Scrollable, table.TableColumnModelListener, ListSelectionListener
    {
        public const int AUTO_RESIZE_OFF = 0, AUTO_RESIZE_NEXT_COLUMN = 1, AUTO_RESIZE_SUBSEQUENT_COLUMNS = 2, AUTO_RESIZE_LAST_COLUMN = 3, AUTO_RESIZE_ALL_COLUMNS = 4;
        protected table.TableModel dataModel;
        protected table.TableColumnModel columnModel;
        protected ListSelectionModel selectionModel;
        protected table.JTableHeader tableHeader;
        protected int rowHeight = 16, rowMargin = 1, autoResizeMode = AUTO_RESIZE_SUBSEQUENT_COLUMNS, editingColumn = -1, editingRow = -1;
        /// <summary>
        /// No look and feel is installed, so these colors stay null until set; Swing fills them
        /// from UI defaults.
        /// </summary>
        protected java.awt.Color gridColor, selectionForeground, selectionBackground;
        protected bool showHorizontalLines = true, showVerticalLines = true, autoCreateColumnsFromModel, rowSelectionAllowed = true, cellSelectionEnabled;
        protected java.awt.Dimension preferredViewportSize = new java.awt.Dimension(450, 400);
        protected java.awt.Component editorComp;
        protected table.TableCellEditor cellEditor;
        private readonly Dictionary<java.lang.Class, table.TableCellRenderer> defaultRenderers = new Dictionary<java.lang.Class, table.TableCellRenderer>();
        private readonly Dictionary<java.lang.Class, table.TableCellEditor> defaultEditors = new Dictionary<java.lang.Class, table.TableCellEditor>();
        private bool fillsViewportHeight, dragEnabled;

        public JTable() : this(null, null, null) { }
        public JTable(table.TableModel dm) : this(dm, null, null) { }
        public JTable(table.TableModel dm, table.TableColumnModel cm) : this(dm, cm, null) { }
        public JTable(int numRows, int numColumns) : this(new table.DefaultTableModel(numRows, numColumns)) { }
        public JTable(object[][] rowData, object[] columnNames) : this(new table.DefaultTableModel(rowData, columnNames)) { }
        public JTable(table.TableModel dm, table.TableColumnModel cm, ListSelectionModel sm)
        {
            setLayout(null);
            if (cm == null) { cm = createDefaultColumnModel(); autoCreateColumnsFromModel = true; }
            setColumnModel(cm);
            setSelectionModel(sm ?? createDefaultSelectionModel());
            setModel(dm ?? createDefaultDataModel());
            tableHeader = createDefaultTableHeader();
            // Only the Object renderer is registered and no default editors exist, so
            // getCellEditor gives null and editCellAt fails unless an editor is set. Swing also
            // registers renderers for numbers, dates, icons and Boolean, and editors for Object,
            // Number and Boolean.
            defaultRenderers[java.lang.Class.forType(typeof(java.lang.Object))] = new table.DefaultTableCellRenderer.UIResource();
        }
        protected JTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override string getUIClassID() => "TableUI";
        protected virtual table.TableModel createDefaultDataModel() => new table.DefaultTableModel();
        protected virtual table.TableColumnModel createDefaultColumnModel() => new table.DefaultTableColumnModel();
        protected virtual ListSelectionModel createDefaultSelectionModel() => new DefaultListSelectionModel();
        protected virtual table.JTableHeader createDefaultTableHeader() { var h = new table.JTableHeader(columnModel); h.setTable(this); return h; }
        public virtual void setTableHeader(table.JTableHeader tableHeader)
        {
            if (this.tableHeader != tableHeader)
            {
                var old = this.tableHeader;
                old?.setTable(null);
                this.tableHeader = tableHeader;
                tableHeader?.setTable(this);
                firePropertyChange("tableHeader", old, tableHeader);
            }
        }
        public virtual table.JTableHeader getTableHeader() => tableHeader;
        public virtual void setRowHeight(int rowHeight)
        {
            if (rowHeight <= 0) throw new java.lang.IllegalArgumentException("New row height less than 1");
            int old = this.rowHeight; this.rowHeight = rowHeight; firePropertyChange("rowHeight", old, rowHeight);
        }
        public virtual int getRowHeight() => rowHeight;
        public virtual int getRowHeight(int row) => rowHeight;
        /// <summary>
        /// The row argument is ignored and every row gets the new height; Swing keeps a separate
        /// height for each row.
        /// </summary>
        public virtual void setRowHeight(int row, int rowHeight) => setRowHeight(rowHeight);
        public virtual void setRowMargin(int rowMargin) { int old = this.rowMargin; this.rowMargin = rowMargin; firePropertyChange("rowMargin", old, rowMargin); }
        public virtual int getRowMargin() => rowMargin;
        public virtual void setIntercellSpacing(java.awt.Dimension intercellSpacing) { rowMargin = intercellSpacing.height; getColumnModel().setColumnMargin(intercellSpacing.width); }
        public virtual java.awt.Dimension getIntercellSpacing() => new java.awt.Dimension(getColumnModel().getColumnMargin(), rowMargin);
        public virtual void setGridColor(java.awt.Color gridColor) { var old = this.gridColor; this.gridColor = gridColor; firePropertyChange("gridColor", old, gridColor); }
        public virtual java.awt.Color getGridColor() => gridColor;
        public virtual void setShowGrid(bool showGrid) { setShowHorizontalLines(showGrid); setShowVerticalLines(showGrid); }
        public virtual void setShowHorizontalLines(bool showHorizontalLines) { bool old = this.showHorizontalLines; this.showHorizontalLines = showHorizontalLines; firePropertyChange("showHorizontalLines", old, showHorizontalLines); }
        public virtual void setShowVerticalLines(bool showVerticalLines) { bool old = this.showVerticalLines; this.showVerticalLines = showVerticalLines; firePropertyChange("showVerticalLines", old, showVerticalLines); }
        public virtual bool getShowHorizontalLines() => showHorizontalLines;
        public virtual bool getShowVerticalLines() => showVerticalLines;
        /// <summary>
        /// Any int is stored; Swing ignores values other than the five AUTO_RESIZE constants and
        /// also resizes the table and header.
        /// </summary>
        public virtual void setAutoResizeMode(int mode) { int old = autoResizeMode; autoResizeMode = mode; firePropertyChange("autoResizeMode", old, mode); }
        public virtual int getAutoResizeMode() => autoResizeMode;
        public virtual void setAutoCreateColumnsFromModel(bool autoCreateColumnsFromModel)
        {
            bool old = this.autoCreateColumnsFromModel;
            this.autoCreateColumnsFromModel = autoCreateColumnsFromModel;
            if (autoCreateColumnsFromModel) createDefaultColumnsFromModel();
            firePropertyChange("autoCreateColumnsFromModel", old, autoCreateColumnsFromModel);
        }
        public virtual bool getAutoCreateColumnsFromModel() => autoCreateColumnsFromModel;
        public virtual void createDefaultColumnsFromModel()
        {
            table.TableModel m = getModel();
            if (m == null) return;
            table.TableColumnModel cm = getColumnModel();
            while (cm.getColumnCount() > 0) cm.removeColumn(cm.getColumn(0));
            for (int i = 0; i < m.getColumnCount(); i++)
            {
                var newColumn = new table.TableColumn(i);
                newColumn.setHeaderValue(m.getColumnName(i));
                addColumn(newColumn);
            }
        }
        public virtual void setDefaultRenderer(java.lang.Class columnClass, table.TableCellRenderer renderer) { if (renderer != null) defaultRenderers[columnClass] = renderer; else defaultRenderers.Remove(columnClass); }
        public virtual table.TableCellRenderer getDefaultRenderer(java.lang.Class columnClass)
        {
            if (columnClass == null) return null;
            for (java.lang.Class c = columnClass; c != null; c = c.getSuperclass()) if (defaultRenderers.TryGetValue(c, out var r)) return r;
            return defaultRenderers.TryGetValue(java.lang.Class.forType(typeof(java.lang.Object)), out var d) ? d : null;
        }
        public virtual void setDefaultEditor(java.lang.Class columnClass, table.TableCellEditor editor) { if (editor != null) defaultEditors[columnClass] = editor; else defaultEditors.Remove(columnClass); }
        /// <summary>
        /// Only an exact class match is found; Swing walks superclasses as getDefaultRenderer does.
        /// For example, an editor set for Number would serve an Integer column in Swing but not
        /// here.
        /// </summary>
        public virtual table.TableCellEditor getDefaultEditor(java.lang.Class columnClass) => columnClass != null && defaultEditors.TryGetValue(columnClass, out var e) ? e : null;
        public virtual void setDragEnabled(bool b) => dragEnabled = b;
        public virtual bool getDragEnabled() => dragEnabled;
        public virtual void setFillsViewportHeight(bool fillsViewportHeight) { bool old = this.fillsViewportHeight; this.fillsViewportHeight = fillsViewportHeight; firePropertyChange("fillsViewportHeight", old, fillsViewportHeight); }
        public virtual bool getFillsViewportHeight() => fillsViewportHeight;
        public virtual void setSelectionMode(int selectionMode) { clearSelection(); getSelectionModel().setSelectionMode(selectionMode); getColumnModel().getSelectionModel().setSelectionMode(selectionMode); }
        public virtual void setRowSelectionAllowed(bool rowSelectionAllowed) { bool old = this.rowSelectionAllowed; this.rowSelectionAllowed = rowSelectionAllowed; firePropertyChange("rowSelectionAllowed", old, rowSelectionAllowed); }
        public virtual bool getRowSelectionAllowed() => rowSelectionAllowed;
        public virtual void setColumnSelectionAllowed(bool columnSelectionAllowed) { bool old = columnModel.getColumnSelectionAllowed(); columnModel.setColumnSelectionAllowed(columnSelectionAllowed); firePropertyChange("columnSelectionAllowed", old, columnSelectionAllowed); }
        public virtual bool getColumnSelectionAllowed() => columnModel.getColumnSelectionAllowed();
        public virtual void setCellSelectionEnabled(bool cellSelectionEnabled) { setRowSelectionAllowed(cellSelectionEnabled); setColumnSelectionAllowed(cellSelectionEnabled); this.cellSelectionEnabled = cellSelectionEnabled; }
        public virtual bool getCellSelectionEnabled() => getRowSelectionAllowed() && getColumnSelectionAllowed();
        public virtual void selectAll() { if (getRowCount() > 0 && getColumnCount() > 0) { setRowSelectionInterval(0, getRowCount() - 1); setColumnSelectionInterval(0, getColumnCount() - 1); } }
        public virtual void clearSelection() { selectionModel.clearSelection(); columnModel.getSelectionModel().clearSelection(); }
        public virtual void setRowSelectionInterval(int index0, int index1) => selectionModel.setSelectionInterval(boundRow(index0), boundRow(index1));
        public virtual void setColumnSelectionInterval(int index0, int index1) => columnModel.getSelectionModel().setSelectionInterval(boundColumn(index0), boundColumn(index1));
        public virtual void addRowSelectionInterval(int index0, int index1) => selectionModel.addSelectionInterval(boundRow(index0), boundRow(index1));
        public virtual void addColumnSelectionInterval(int index0, int index1) => columnModel.getSelectionModel().addSelectionInterval(boundColumn(index0), boundColumn(index1));
        public virtual void removeRowSelectionInterval(int index0, int index1) => selectionModel.removeSelectionInterval(boundRow(index0), boundRow(index1));
        public virtual void removeColumnSelectionInterval(int index0, int index1) => columnModel.getSelectionModel().removeSelectionInterval(boundColumn(index0), boundColumn(index1));
        private int boundRow(int row) { if (row < 0 || row >= getRowCount()) throw new java.lang.IllegalArgumentException("Row index out of range"); return row; }
        private int boundColumn(int col) { if (col < 0 || col >= getColumnCount()) throw new java.lang.IllegalArgumentException("Column index out of range"); return col; }
        public virtual int getSelectedRow() => selectionModel.getMinSelectionIndex();
        public virtual int getSelectedColumn() => columnModel.getSelectionModel().getMinSelectionIndex();
        public virtual int[] getSelectedRows()
        {
            int iMin = selectionModel.getMinSelectionIndex(), iMax = selectionModel.getMaxSelectionIndex();
            if (iMin == -1 || iMax == -1) return new int[0];
            var rv = new List<int>();
            for (int i = iMin; i <= iMax; i++) if (selectionModel.isSelectedIndex(i)) rv.Add(i);
            return rv.ToArray();
        }
        public virtual int[] getSelectedColumns() => columnModel.getSelectedColumns();
        public virtual int getSelectedRowCount() => getSelectedRows().Length;
        public virtual int getSelectedColumnCount() => columnModel.getSelectedColumnCount();
        public virtual bool isRowSelected(int row) => selectionModel.isSelectedIndex(row);
        public virtual bool isColumnSelected(int column) => columnModel.getSelectionModel().isSelectedIndex(column);
        public virtual bool isCellSelected(int row, int column)
        {
            if (!getRowSelectionAllowed() && !getColumnSelectionAllowed()) return false;
            return (!getRowSelectionAllowed() || isRowSelected(row)) && (!getColumnSelectionAllowed() || isColumnSelected(column));
        }
        public virtual void changeSelection(int rowIndex, int columnIndex, bool toggle, bool extend)
        {
            if (toggle && isRowSelected(rowIndex)) selectionModel.removeSelectionInterval(rowIndex, rowIndex);
            else if (extend) selectionModel.setSelectionInterval(global::System.Math.Max(0, selectionModel.getAnchorSelectionIndex()), rowIndex);
            else if (toggle) selectionModel.addSelectionInterval(rowIndex, rowIndex);
            else selectionModel.setSelectionInterval(rowIndex, rowIndex);
            // toggle and extend are ignored for columns, which always become a single selected
            // column; Swing applies them to columns the same way it does to rows.
            if (columnIndex >= 0 && columnIndex < getColumnCount()) columnModel.getSelectionModel().setSelectionInterval(columnIndex, columnIndex);
        }
        public virtual java.awt.Color getSelectionForeground() => selectionForeground;
        public virtual void setSelectionForeground(java.awt.Color c) { var old = selectionForeground; selectionForeground = c; firePropertyChange("selectionForeground", old, c); }
        public virtual java.awt.Color getSelectionBackground() => selectionBackground;
        public virtual void setSelectionBackground(java.awt.Color c) { var old = selectionBackground; selectionBackground = c; firePropertyChange("selectionBackground", old, c); }
        public virtual table.TableColumn getColumn(object identifier) => columnModel.getColumn(columnModel.getColumnIndex(identifier));
        public virtual int convertColumnIndexToModel(int viewColumnIndex) => viewColumnIndex < 0 ? viewColumnIndex : getColumnModel().getColumn(viewColumnIndex).getModelIndex();
        public virtual int convertColumnIndexToView(int modelColumnIndex)
        {
            if (modelColumnIndex < 0) return modelColumnIndex;
            for (int column = 0; column < getColumnCount(); column++) if (getColumnModel().getColumn(column).getModelIndex() == modelColumnIndex) return column;
            return -1;
        }
        /// <summary>
        /// There is no RowSorter here, so view and model row indexes always match.
        /// </summary>
        public virtual int convertRowIndexToView(int modelRowIndex) => modelRowIndex;
        public virtual int convertRowIndexToModel(int viewRowIndex) => viewRowIndex;
        public virtual int getRowCount() => getModel().getRowCount();
        public virtual int getColumnCount() => getColumnModel().getColumnCount();
        public virtual string getColumnName(int column) => getModel().getColumnName(convertColumnIndexToModel(column));
        public virtual java.lang.Class getColumnClass(int column) => getModel().getColumnClass(convertColumnIndexToModel(column));
        public virtual object getValueAt(int row, int column) => getModel().getValueAt(convertRowIndexToModel(row), convertColumnIndexToModel(column));
        public virtual void setValueAt(object aValue, int row, int column) => getModel().setValueAt(aValue, convertRowIndexToModel(row), convertColumnIndexToModel(column));
        public virtual bool isCellEditable(int row, int column) => getModel().isCellEditable(convertRowIndexToModel(row), convertColumnIndexToModel(column));
        public virtual void addColumn(table.TableColumn aColumn)
        {
            if (aColumn.getHeaderValue() == null) aColumn.setHeaderValue(getModel().getColumnName(aColumn.getModelIndex()));
            getColumnModel().addColumn(aColumn);
        }
        public virtual void removeColumn(table.TableColumn aColumn) => getColumnModel().removeColumn(aColumn);
        public virtual void moveColumn(int column, int targetColumn) => getColumnModel().moveColumn(column, targetColumn);
        public virtual int columnAtPoint(java.awt.Point point) => getColumnModel().getColumnIndexAtX(point.x);
        public virtual int rowAtPoint(java.awt.Point point)
        {
            int result = point.y / getRowHeight();
            return result < 0 || result >= getRowCount() ? -1 : result;
        }
        public virtual java.awt.Rectangle getCellRect(int row, int column, bool includeSpacing)
        {
            var r = new java.awt.Rectangle(0, 0, 0, 0);
            bool valid = true;
            if (row < 0) valid = false;
            else if (row >= getRowCount()) { r.y = getRowCount() * rowHeight; valid = false; }
            else { r.height = rowHeight; r.y = row * rowHeight; }
            if (column >= 0 && column < getColumnCount())
            {
                for (int i = 0; i < column; i++) r.x += getColumnModel().getColumn(i).getWidth();
                r.width = getColumnModel().getColumn(column).getWidth();
            }
            else valid = false;
            if (valid && !includeSpacing)
            {
                int rm = global::System.Math.Min(getRowMargin(), r.height), cm = global::System.Math.Min(getColumnModel().getColumnMargin(), r.width);
                r.setBounds(r.x + cm / 2, r.y + rm / 2, r.width - cm, r.height - rm);
            }
            return r;
        }
        /// <summary>
        /// Both overloads are empty here, so column widths are never redistributed and
        /// autoResizeMode has no effect on them.
        /// </summary>
        public virtual void sizeColumnsToFit(bool lastColumnOnly) { }
        public virtual void sizeColumnsToFit(int resizingColumn) { }
        public virtual table.TableCellRenderer getCellRenderer(int row, int column)
        {
            table.TableColumn tableColumn = getColumnModel().getColumn(column);
            return tableColumn.getCellRenderer() ?? getDefaultRenderer(getColumnClass(column));
        }
        public virtual java.awt.Component prepareRenderer(table.TableCellRenderer renderer, int row, int column)
        {
            object value = getValueAt(row, column);
            bool isSelected = isCellSelected(row, column);
            // hasFocus is always false; Swing passes true for the lead cell when the table owns
            // focus.
            return renderer.getTableCellRendererComponent(this, value, isSelected, false, row, column);
        }
        public virtual table.TableCellEditor getCellEditor(int row, int column) => getColumnModel().getColumn(column).getCellEditor() ?? getDefaultEditor(getColumnClass(column));
        public virtual table.TableCellEditor getCellEditor() => cellEditor;
        public virtual void setCellEditor(table.TableCellEditor anEditor) { var old = cellEditor; cellEditor = anEditor; firePropertyChange("tableCellEditor", old, anEditor); }
        public virtual bool isEditing() => cellEditor != null;
        public virtual java.awt.Component getEditorComponent() => editorComp;
        public virtual int getEditingColumn() => editingColumn;
        public virtual int getEditingRow() => editingRow;
        public virtual void setEditingColumn(int aColumn) => editingColumn = aColumn;
        public virtual void setEditingRow(int aRow) => editingRow = aRow;
        public virtual bool editCellAt(int row, int column) => editCellAt(row, column, null);
        public virtual bool editCellAt(int row, int column, java.util.EventObject e)
        {
            // The table never registers as a CellEditorListener, and the editor component is
            // neither added as a child nor given bounds. A successful stopCellEditing therefore
            // writes no value back and keeps the old editor; a null component is also accepted.
            if (cellEditor != null && !cellEditor.stopCellEditing()) return false;
            if (row < 0 || row >= getRowCount() || column < 0 || column >= getColumnCount() || !isCellEditable(row, column)) return false;
            table.TableCellEditor editor = getCellEditor(row, column);
            if (editor != null && editor.isCellEditable(e))
            {
                editorComp = editor.getTableCellEditorComponent(this, getValueAt(row, column), isCellSelected(row, column), row, column);
                setCellEditor(editor);
                setEditingRow(row);
                setEditingColumn(column);
                return true;
            }
            return false;
        }
        public virtual void removeEditor()
        {
            setCellEditor(null);
            setEditingColumn(-1);
            setEditingRow(-1);
            if (editorComp != null) remove(editorComp);
            editorComp = null;
        }
        public virtual void setModel(table.TableModel dataModel)
        {
            if (dataModel == null) throw new java.lang.IllegalArgumentException("Cannot set a null TableModel");
            if (this.dataModel != dataModel)
            {
                table.TableModel old = this.dataModel;
                old?.removeTableModelListener(this);
                this.dataModel = dataModel;
                dataModel.addTableModelListener(this);
                tableChanged(new TableModelEvent(dataModel, TableModelEvent.HEADER_ROW));
                firePropertyChange("model", old, dataModel);
            }
        }
        public virtual table.TableModel getModel() => dataModel;
        public virtual void setColumnModel(table.TableColumnModel columnModel)
        {
            if (columnModel == null) throw new java.lang.IllegalArgumentException("Cannot set a null ColumnModel");
            table.TableColumnModel old = this.columnModel;
            if (columnModel != old)
            {
                old?.removeColumnModelListener(this);
                this.columnModel = columnModel;
                columnModel.addColumnModelListener(this);
                tableHeader?.setColumnModel(columnModel);
                firePropertyChange("columnModel", old, columnModel);
            }
        }
        public virtual table.TableColumnModel getColumnModel() => columnModel;
        public virtual void setSelectionModel(ListSelectionModel newModel)
        {
            if (newModel == null) throw new java.lang.IllegalArgumentException("Cannot set a null SelectionModel");
            ListSelectionModel old = selectionModel;
            if (newModel != old)
            {
                old?.removeListSelectionListener(this);
                selectionModel = newModel;
                newModel.addListSelectionListener(this);
                firePropertyChange("selectionModel", old, newModel);
            }
        }
        public virtual ListSelectionModel getSelectionModel() => selectionModel;
        public virtual void tableChanged(TableModelEvent e)
        {
            if (e == null || e.getFirstRow() == TableModelEvent.HEADER_ROW)
            {
                clearSelection();
                if (getAutoCreateColumnsFromModel()) createDefaultColumnsFromModel();
                resizeAndRepaint();
                return;
            }
            if (e.getType() == TableModelEvent.INSERT)
            {
                int start = e.getFirstRow(), end = e.getLastRow();
                if (start >= 0 && end >= start) selectionModel.insertIndexInterval(start, end - start + 1, true);
            }
            else if (e.getType() == TableModelEvent.DELETE)
            {
                int start = e.getFirstRow(), end = e.getLastRow();
                if (start >= 0 && end >= start) selectionModel.removeIndexInterval(start, end);
            }
            // Update events keep the selection, including a whole-data change whose last row is
            // Integer.MAX_VALUE; Swing clears the selection in that case.
            resizeAndRepaint();
        }
        protected virtual void resizeAndRepaint() { revalidate(); repaint(); }
        public virtual void columnAdded(table.TableColumnModelEvent e) => resizeAndRepaint();
        public virtual void columnRemoved(table.TableColumnModelEvent e) => resizeAndRepaint();
        public virtual void columnMoved(table.TableColumnModelEvent e) => repaint();
        public virtual void columnMarginChanged(ChangeEvent e) => resizeAndRepaint();
        public virtual void columnSelectionChanged(ListSelectionEvent e) => repaint();
        public virtual void valueChanged(ListSelectionEvent e) => repaint();
        public virtual void setPreferredScrollableViewportSize(java.awt.Dimension size) => preferredViewportSize = size;
        public virtual java.awt.Dimension getPreferredScrollableViewportSize() => preferredViewportSize;
        public virtual int getScrollableUnitIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => orientation == 0 ? 100 : getRowHeight();
        public virtual int getScrollableBlockIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => orientation == 1 ? visibleRect.height : visibleRect.width;
        public virtual bool getScrollableTracksViewportWidth() => autoResizeMode != AUTO_RESIZE_OFF;
        public virtual bool getScrollableTracksViewportHeight() => getFillsViewportHeight() && getParent() is JViewport vp && vp.getHeight() > getPreferredSize().height;
    }
}

namespace javax.swing.@event
{
    public partial interface CellEditorListener : java.util.EventListener
    {
        void editingStopped(ChangeEvent e);
        void editingCanceled(ChangeEvent e);
    }
}
