using cytanor.lib.swing;
using Xunit;

namespace tests.lib
{
    // The sorted table of the data source dialogs: the view shows the model's rows sorted by the
    // chosen column and maps rows both ways.
    public class SortedTableTests
    {
        [Fact]
        public void SortsByColumnAndMapsRows()
        {
            var model = new javax.swing.table.DefaultTableModel(new object[][] {
                new object[] { "pg", java.lang.Integer.valueOf(2) },
                new object[] { "maria", java.lang.Integer.valueOf(3) },
                new object[] { "csv", java.lang.Integer.valueOf(1) } }, new object[] { "name", "n" });
            var table = new JSortedTable(model);
            table.getSorter().setSortingStatus(0, TableSorter.ASCENDING);
            Assert.Equal(2, table.getModelRow(0));
            Assert.Equal("pg", table.getValueAt(2, 0));
            table.getSorter().setSortingStatus(1, TableSorter.DESCENDING);
            Assert.Equal(1, table.getModelRow(0));
            Assert.Equal(1, table.getViewRow(0));
            Assert.Equal(2, table.getViewRow(2));
        }

        // A search hit's row step on the sorted table, shown twice in a window: the same row selected and
        // scrolled into view both times.
        [Fact]
        public void RowStepSelectsTheSameRowWhenShownAgain()
        {
            var table = new JSortedTable(new javax.swing.table.DefaultTableModel(new object[][] {
                new object[] { "pg" }, new object[] { "maria" }, new object[] { "csv" } }, new object[] { "name" }));
            table.getSorter().setSortingStatus(0, TableSorter.ASCENDING);
            tests.html.HtmlEditorTests.WithDisplay(() =>
            {
                var frame = new javax.swing.JFrame();
                var viewport = new javax.swing.JViewport();
                viewport.setView(table);
                frame.getContentPane().add(viewport);
                frame.pack();
                frame.setVisible(true);
                viewport.setBounds(0, 0, 100, table.getRowHeight()); // one row in view
                viewport.setViewPosition(new java.awt.Point(0, table.getRowHeight()));
                var step = new cytanor.lib.search.StepSelectRow(table, 0, 0); // the first row shown: "csv"
                for (int i = 0; i < 2; i++)
                {
                    java.awt.EventQueue.invokeAndWait(new cytanor.lib.search.StepSelectRow.SelectRowTask(step)); // what performShowStep queues
                    Assert.Equal(2, table.getSelectedRow());
                    Assert.Equal(0, viewport.getViewPosition().y); // the row is scrolled into view
                }
                frame.dispose();
            });
        }
    }
}
