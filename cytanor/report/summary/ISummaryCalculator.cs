namespace cytanor.report.summary
{
    /// <summary>
    /// The row source a summary tracker reads: whether its rows are printed, its number of group
    /// columns, and the accumulator it feeds while walking the rows.
    /// </summary>
    public interface ISummaryCalculator
    {
        bool IsPrinted();

        int GetColumnCount();

        void Attach(ISummaryAccumulator accumulator);
    }
}
