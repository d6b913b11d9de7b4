namespace cytanor.report.rowsource
{
    /// <summary>
    /// A cursor over the fetched rows of a report: moves through the rows (in sort order once one is
    /// set), reads cell values by column, and tells per cell whether it differs from the previous row
    /// (the cell flag the group handling reads).
    /// </summary>
    public interface IRowSource
    {
        bool next();

        bool previous();

        bool isFirst();

        bool isLast();

        void Reset();

        void Rewind();

        void MoveTo(int row);

        /// <summary>
        /// Moves to the next row if there is one.
        /// </summary>
        bool TryAdvance();

        int GetCurrentIndex();

        int getRowCount();

        int GetVisibleRowCount();

        int GetColumnCount();

        object getObject(int column);

        byte GetCellFlag(int column);

        void SetSortOrder(int[] sortColumns);

        global::cytanor.report.list.DatabaseFieldList GetColumnInfo();

        void close();
    }
}
