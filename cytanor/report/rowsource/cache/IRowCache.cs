namespace cytanor.report.rowsource.cache
{
    /// <summary>
    /// The fetched rows of one data request, kept so that a later run of the same request takes
    /// them instead of querying again: <see cref="Capture"/> copies them out of a row processor,
    /// <see cref="AddRow"/> hands them to another.
    /// </summary>
    public interface IRowCache
    {
        void Capture(global::cytanor.report.ReportRowProcessor dataSource);

        void AddRow(global::cytanor.report.ReportRowProcessor dataSource);
    }
}
