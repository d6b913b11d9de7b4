using cytanor.lib.swing;
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    public class StepSelectRow : Object, ShowStep
    {
        private JTable table;
        private int row;
        private int column;

        /// <summary>
        /// The argument order is column then row. Note this when calling it.
        /// </summary>
        public StepSelectRow(JTable table, int column, int row)
        {
            this.table = table;
            this.column = column;
            this.row = row;
        }

        public virtual void performShowStep()
        {
            // Deferred to the event thread so it runs after any earlier steps queued there, for
            // example opening a tab.
            SwingUtilities.invokeLater(new StepSelectRow.SelectRowTask(this));
        }

        public virtual string getPathName()
        {
            return null;
        }

        internal sealed class SelectRowTask : Object, Runnable
        {
            internal StepSelectRow owner;

            internal SelectRowTask(StepSelectRow stepSelectRow)
            {
                this.owner = stepSelectRow;
            }

            public void run()
            {
                if (!this.owner.table.isShowing())
                    return;
                // Converts into a local, so the stored row stays as given when the step runs again.
                int row = this.owner.row;
                if (this.owner.table is JSortedTable)
                    row = ((JSortedTable) this.owner.table).getModelRow(row);
                // Selects a single row and scrolls its cell, including its spacing, into view; the
                // cell is found by the row as shown.
                this.owner.table.setRowSelectionInterval(row, row);
                this.owner.table.scrollRectToVisible(this.owner.table.getCellRect(this.owner.row,
                    this.owner.column, true));
            }
        }
    }
}
