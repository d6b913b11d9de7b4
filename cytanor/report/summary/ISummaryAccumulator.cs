namespace cytanor.report.summary
{
    /// <summary>
    /// Collects summary values while the rows are walked: the row processor hands it each row's
    /// group level to take the row (ApplyValue) and to add the value up (AccumulateValue).
    /// </summary>
    public interface ISummaryAccumulator
    {
        void init();

        void reset();

        void ApplyValue(int groupLevel);

        void AccumulateValue(int groupLevel);
    }
}
