// Stand-in for the javax.swing.table models: TableModel, AbstractTableModel and DefaultTableModel (real rows and columns, events fired).
using global::System.Collections.Generic;
using javax.swing.@event;

namespace javax.swing.table
{
    public partial interface TableModel
    {
        int getRowCount();
        int getColumnCount();
        string getColumnName(int columnIndex);
        java.lang.Class getColumnClass(int columnIndex);
        bool isCellEditable(int rowIndex, int columnIndex);
        object getValueAt(int rowIndex, int columnIndex);
        void setValueAt(object aValue, int rowIndex, int columnIndex);
        void addTableModelListener(TableModelListener l);
        void removeTableModelListener(TableModelListener l);
    }

    public abstract partial class AbstractTableModel : java.lang.Object, TableModel, java.io.Serializable.__Interface
    {
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// Listeners are kept only in this private list, so the protected listenerList stays empty:
        /// a subclass that reads or fires through listenerList finds no listeners here, while
        /// Swing's AbstractTableModel registers them in listenerList itself.
        /// </summary>
        private readonly List<TableModelListener> listeners = new List<TableModelListener>();

        protected AbstractTableModel() { }
        protected AbstractTableModel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public abstract int getRowCount();
        public abstract int getColumnCount();
        public abstract object getValueAt(int rowIndex, int columnIndex);
        public virtual string getColumnName(int column)
        {
            string result = "";
            for (; column >= 0; column = column / 26 - 1) result = (char)((char)(column % 26) + 'A') + result;
            return result;
        }
        public virtual int findColumn(string columnName)
        {
            for (int i = 0; i < getColumnCount(); i++) if (columnName == getColumnName(i)) return i;
            return -1;
        }
        public virtual java.lang.Class getColumnClass(int columnIndex) => java.lang.Class.forType(typeof(java.lang.Object));
        public virtual bool isCellEditable(int rowIndex, int columnIndex) => false;
        public virtual void setValueAt(object aValue, int rowIndex, int columnIndex) { }
        public virtual void addTableModelListener(TableModelListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeTableModelListener(TableModelListener l) => listeners.Remove(l);
        public virtual TableModelListener[] getTableModelListeners() => listeners.ToArray();
        public virtual void fireTableDataChanged() => fireTableChanged(new TableModelEvent(this));
        public virtual void fireTableStructureChanged() => fireTableChanged(new TableModelEvent(this, TableModelEvent.HEADER_ROW));
        public virtual void fireTableRowsInserted(int firstRow, int lastRow) => fireTableChanged(new TableModelEvent(this, firstRow, lastRow, TableModelEvent.ALL_COLUMNS, TableModelEvent.INSERT));
        public virtual void fireTableRowsUpdated(int firstRow, int lastRow) => fireTableChanged(new TableModelEvent(this, firstRow, lastRow, TableModelEvent.ALL_COLUMNS, TableModelEvent.UPDATE));
        public virtual void fireTableRowsDeleted(int firstRow, int lastRow) => fireTableChanged(new TableModelEvent(this, firstRow, lastRow, TableModelEvent.ALL_COLUMNS, TableModelEvent.DELETE));
        public virtual void fireTableCellUpdated(int row, int column) => fireTableChanged(new TableModelEvent(this, row, row, column));
        public virtual void fireTableChanged(TableModelEvent e)
        {
            for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].tableChanged(e);
        }
    }

    public partial class DefaultTableModel : AbstractTableModel
    {
        private readonly List<List<object>> rows = new List<List<object>>();
        private readonly List<object> columnIdentifiers = new List<object>();

        protected DefaultTableModel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public DefaultTableModel() : this(0, 0) { }
        public DefaultTableModel(int rowCount, int columnCount)
        {
            for (int i = 0; i < columnCount; i++) columnIdentifiers.Add(null);
            setRowCount(rowCount);
        }
        public DefaultTableModel(object[] columnNames, int rowCount)
        {
            columnIdentifiers.AddRange(columnNames ?? new object[0]);
            setRowCount(rowCount);
        }
        public DefaultTableModel(object[][] data, object[] columnNames)
        {
            columnIdentifiers.AddRange(columnNames ?? new object[0]);
            if (data != null) foreach (object[] r in data) rows.Add(Justify(new List<object>(r ?? new object[0])));
        }

        private List<object> Justify(List<object> row)
        {
            while (row.Count < columnIdentifiers.Count) row.Add(null);
            if (row.Count > columnIdentifiers.Count) row.RemoveRange(columnIdentifiers.Count, row.Count - columnIdentifiers.Count);
            return row;
        }
        public virtual void newDataAvailable(TableModelEvent @event) => fireTableChanged(@event);
        public virtual void newRowsAdded(TableModelEvent e) { foreach (var r in rows) Justify(r); fireTableChanged(e); }
        public virtual void rowsRemoved(TableModelEvent @event) => fireTableChanged(@event);
        public virtual void setNumRows(int rowCount) => setRowCount(rowCount);
        public virtual void setRowCount(int rowCount)
        {
            int old = getRowCount();
            if (old == rowCount) return;
            if (rowCount < old) { rows.RemoveRange(rowCount, old - rowCount); fireTableRowsDeleted(rowCount, old - 1); }
            else { while (rows.Count < rowCount) rows.Add(Justify(new List<object>())); fireTableRowsInserted(old, rowCount - 1); }
        }
        public virtual void addRow(object[] rowData) => insertRow(getRowCount(), rowData);
        public virtual void insertRow(int row, object[] rowData)
        {
            rows.Insert(row, Justify(new List<object>(rowData ?? new object[0])));
            fireTableRowsInserted(row, row);
        }
        public virtual void moveRow(int start, int end, int to)
        {
            int shift = to - start, first, last;
            if (shift < 0) { first = to; last = end; } else { first = start; last = to + end - start; }
            var moved = rows.GetRange(start, end - start + 1);
            rows.RemoveRange(start, end - start + 1);
            rows.InsertRange(to, moved);
            fireTableRowsUpdated(first, last);
        }
        public virtual void removeRow(int row)
        {
            rows.RemoveAt(row);
            fireTableRowsDeleted(row, row);
        }
        public virtual void setColumnIdentifiers(object[] newIdentifiers)
        {
            columnIdentifiers.Clear();
            if (newIdentifiers != null) columnIdentifiers.AddRange(newIdentifiers);
            foreach (var r in rows) Justify(r);
            fireTableStructureChanged();
        }
        public virtual void setColumnCount(int columnCount)
        {
            while (columnIdentifiers.Count > columnCount) columnIdentifiers.RemoveAt(columnIdentifiers.Count - 1);
            while (columnIdentifiers.Count < columnCount) columnIdentifiers.Add(null);
            foreach (var r in rows) Justify(r);
            fireTableStructureChanged();
        }
        public virtual void addColumn(object columnName) => addColumn(columnName, (object[])null);
        public virtual void addColumn(object columnName, object[] columnData)
        {
            columnIdentifiers.Add(columnName);
            for (int i = 0; i < rows.Count; i++)
            {
                Justify(rows[i]);
                // If columnData has more entries than there are rows, Swing's DefaultTableModel
                // first grows the row count to fit them all; this stub fills only the rows that
                // already exist, adds no rows and drops the extra values.
                if (columnData != null && i < columnData.Length) rows[i][columnIdentifiers.Count - 1] = columnData[i];
            }
            fireTableStructureChanged();
        }
        public override int getRowCount() => rows.Count;
        public override int getColumnCount() => columnIdentifiers.Count;
        public override string getColumnName(int column)
        {
            object id = column < columnIdentifiers.Count && column >= 0 ? columnIdentifiers[column] : null;
            return id == null ? base.getColumnName(column) : java.lang.Object.instancehelper_toString(id);
        }
        public override bool isCellEditable(int row, int column) => true;
        public override object getValueAt(int row, int column) => rows[row][column];
        public override void setValueAt(object aValue, int row, int column)
        {
            rows[row][column] = aValue;
            fireTableCellUpdated(row, column);
        }
    }
}
