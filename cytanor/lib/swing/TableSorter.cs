/*
 * Shows the rows of a wrapped table model in sorted order without changing the model. The order
 * lives in two index arrays, viewToModel and modelToView, built only when needed. Any change of
 * sorting or event from the model clears them, and the next row access rebuilds them by sorting
 * row indexes with compare. getValueAt, setValueAt and isCellEditable turn view rows into model
 * rows, while columns pass through unchanged. A mouse listener on the header moves a column
 * through its sort states and calls setSortingStatus, which refreshes the table and repaints the
 * header.
 */
using java.awt.@event;
using java.util;
using javax.swing.@event;
using javax.swing.table;

namespace cytanor.lib.swing
{
    /// <summary>
    /// Table model that shows the rows of another model sorted by one column; JSortedTable puts
    /// it between the table and the model. The sorting status of a column is 1 ascending, -1
    /// descending or 0 not sorted; a click on the header of a column cycles its status. Values
    /// are compared as Comparable when both are of the same class, else by their text; empty
    /// values come first.
    /// </summary>
    public class TableSorter : AbstractTableModel
    {
        public const int DESCENDING = -1;
        public const int NOT_SORTED = 0;
        public const int ASCENDING = 1;

        /// <summary>
        /// The wrapped model; getRowCount and getColumnCount cope with null, but the other model
        /// methods need it set.
        /// </summary>
        private TableModel tableModel;
        /// <summary>
        /// Starts with no owner and no header, so clicks are ignored until setTableHeader installs
        /// a new holder.
        /// </summary>
        private JTableHeaderHolder header = new JTableHeaderHolder();
        private readonly ModelListener modelListener;
        /// <summary>
        /// Model column sorted on, or -1 when nothing is sorted; only one column sorts at a time.
        /// </summary>
        private int sortColumn = -1;
        private int sortStatus = NOT_SORTED;
        /// <summary>
        /// modelToView is the inverse of viewToModel: with viewToModel [2, 0, 1], modelToView is
        /// [1, 2, 0]. Both stay null until needed.
        /// </summary>
        private int[] modelToView;
        private int[] viewToModel;

        public TableSorter()
        {
            modelListener = new ModelListener(this);
        }

        public virtual TableModel getTableModel()
        {
            return tableModel;
        }

        public virtual void setTableModel(TableModel model)
        {
            // The listener moves to the new model, so the old model no longer causes a new sort.
            if (tableModel != null)
            {
                tableModel.removeTableModelListener(modelListener);
            }
            tableModel = model;
            if (tableModel != null)
            {
                tableModel.addTableModelListener(modelListener);
            }
            // The old order is dropped and a structure change announced, since rows and columns
            // may both differ.
            clearSorting();
            fireTableStructureChanged();
        }

        public virtual void setTableHeader(JTableHeader tableHeader)
        {
            if (header.header != null)
            {
                // The old header stops reporting clicks before the new holder takes over.
                header.header.removeMouseListener(header);
            }
            header = new JTableHeaderHolder();
            header.owner = this;
            header.header = tableHeader;
            if (tableHeader != null)
            {
                tableHeader.addMouseListener(header);
            }
        }

        public virtual int getSortingStatus(int column)
        {
            return (column == sortColumn) ? sortStatus : NOT_SORTED;
        }

        public virtual void setSortingStatus(int column, int status)
        {
            // Any positive status means ascending and any negative descending; NOT_SORTED also
            // forgets the column.
            sortColumn = (status == NOT_SORTED) ? -1 : column;
            sortStatus = (status == NOT_SORTED) ? NOT_SORTED : (status > 0 ? ASCENDING : DESCENDING);
            clearSorting();
            fireTableDataChanged();
            if (header.header != null)
            {
                header.header.repaint();
            }
        }

        private void clearSorting()
        {
            viewToModel = null;
            modelToView = null;
        }

        private int compare(int row1, int row2)
        {
            object a = tableModel.getValueAt(row1, sortColumn);
            object b = tableModel.getValueAt(row2, sortColumn);
            int result;
            if (a == null)
            {
                // A null sorts before a value in ascending order; multiplied by sortStatus, it
                // sorts after a value in descending order.
                result = (b == null) ? 0 : -1;
            }
            else if (b == null)
            {
                result = 1;
            }
            else if (a is java.lang.Comparable && a.GetType() == b.GetType())
            {
                // Comparables of the same class compare natively; values of different classes fall
                // back to comparing their text.
                result = ((java.lang.Comparable)a).compareTo(b);
            }
            else
            {
                result = java.lang.String.instancehelper_compareTo(java.lang.Object.instancehelper_toString(a), java.lang.Object.instancehelper_toString(b));
            }
            // Equal values keep model order in both directions, so no two rows compare as equal:
            // model rows 3 and 1 with equal values give 2, and row 1 comes first.
            return (result == 0) ? row1 - row2 : result * sortStatus;
        }

        private int[] getViewToModel()
        {
            if (viewToModel == null)
            {
                int rows = (tableModel == null) ? 0 : tableModel.getRowCount();
                int[] order = new int[rows];
                for (int i = 0; i < rows; i++)
                {
                    order[i] = i;
                }
                // Without a valid sort column the identity order is kept, so view and model rows
                // match.
                if (sortStatus != NOT_SORTED && sortColumn >= 0 && sortColumn < tableModel.getColumnCount())
                {
                    System.Array.Sort(order, compare);
                }
                viewToModel = order;
            }
            return viewToModel;
        }

        private int[] getModelToView()
        {
            if (modelToView == null)
            {
                int[] view = getViewToModel();
                modelToView = new int[view.Length];
                for (int i = 0; i < view.Length; i++)
                {
                    modelToView[view[i]] = i;
                }
            }
            return modelToView;
        }

        /// <summary>
        /// The row of the wrapped model shown at the given row of the view.
        /// </summary>
        public virtual int modelIndex(int viewIndex)
        {
            // A view index outside the row range throws IndexOutOfRangeException.
            return getViewToModel()[viewIndex];
        }

        /// <summary>
        /// The row of the view that shows the given row of the wrapped model.
        /// </summary>
        public virtual int viewIndex(int modelIndex)
        {
            return getModelToView()[modelIndex];
        }

        public override int getRowCount()
        {
            // The row count is the model's, as sorting only reorders rows.
            return (tableModel == null) ? 0 : tableModel.getRowCount();
        }

        public override int getColumnCount()
        {
            return (tableModel == null) ? 0 : tableModel.getColumnCount();
        }

        public override string getColumnName(int column)
        {
            return tableModel.getColumnName(column);
        }

        public override java.lang.Class getColumnClass(int column)
        {
            return tableModel.getColumnClass(column);
        }

        public override bool isCellEditable(int row, int column)
        {
            return tableModel.isCellEditable(modelIndex(row), column);
        }

        public override object getValueAt(int row, int column)
        {
            return tableModel.getValueAt(modelIndex(row), column);
        }

        public override void setValueAt(object value, int row, int column)
        {
            tableModel.setValueAt(value, modelIndex(row), column);
        }

        private sealed class ModelListener : java.lang.Object, TableModelListener
        {
            private readonly TableSorter owner;

            internal ModelListener(TableSorter owner)
            {
                this.owner = owner;
            }

            // Any change of the wrapped model is passed on as a change of all data, sorted anew.
            public void tableChanged(TableModelEvent e)
            {
                owner.clearSorting();
                if (e != null && e.getFirstRow() == TableModelEvent.HEADER_ROW)
                {
                    owner.fireTableStructureChanged();
                }
                else
                {
                    owner.fireTableDataChanged();
                }
            }
        }

        // Cycles the status of the clicked column: not sorted, ascending, descending.
        private sealed class JTableHeaderHolder : MouseAdapter
        {
            internal TableSorter owner;
            internal JTableHeader header;

            public override void mouseClicked(MouseEvent e)
            {
                if (owner == null || header == null)
                {
                    return;
                }
                // Clicks outside any column are ignored; the clicked view column is mapped to its
                // model column, since columns may have been moved.
                int viewColumn = header.columnAtPoint(e.getPoint());
                if (viewColumn < 0)
                {
                    return;
                }
                int column = header.getColumnModel().getColumn(viewColumn).getModelIndex();
                int status = owner.getSortingStatus(column);
                status = (status == NOT_SORTED) ? ASCENDING : (status == ASCENDING ? DESCENDING : NOT_SORTED);
                owner.setSortingStatus(column, status);
            }
        }
    }
}
