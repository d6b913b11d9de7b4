namespace cytanor.report.rowsource
{
    /// <summary>
    /// A date grouping was asked for a period the date formatter does not know.
    /// </summary>
    public class IllegalDatePeriodException : java.lang.IllegalArgumentException
    {
        public IllegalDatePeriodException(string message)
            : base(message)
        {
        }
    }
}
