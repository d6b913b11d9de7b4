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
    }
}
