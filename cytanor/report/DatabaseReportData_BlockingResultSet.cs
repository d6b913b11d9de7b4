using cytanor.report.database;

namespace cytanor.report
{
    public partial class DatabaseReportData
    {
        /// <summary>
        /// A result set whose next() waits for rows from the rendering report until it is marked
        /// complete.
        /// </summary>
        internal class BlockingResultSet : ListResultSet
        {
            private bool complete;

            internal BlockingResultSet(string[] strarr) : base(strarr)
            {
            }

            internal virtual void MarkComplete()
            {
                this.complete = true;
            }

            public override bool next()
            {
                lock (this)
                {
                    // Waiting inside a loop re-checks the condition after every wake-up. It ends
                    // only when an unread row is present or the set is complete.
                    while (getRowCount() == 0 && !this.complete)
                    {
                        try
                        {
                            java.lang.Object.instancehelper_wait(this);
                        }
                        catch (java.lang.InterruptedException ex)
                        {
                            BaseUtils.printStackTrace(ex);
                            // An interrupt ends iteration as if no more rows were left.
                            return false;
                        }
                    }
                    // Reading a row happens under the lock, as addRow in FlushRows does, since
                    // addRow drops the rows already read from the same list.
                    return base.next();
                }
            }
        }
    }
}
