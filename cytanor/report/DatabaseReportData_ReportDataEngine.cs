/*
 * Keeps the cells a report run writes as fields and turns each flushed row into a row of a result
 * set that a reader can wait on. WriteCell collects fields, FlushRows copies their data into the
 * shared set and wakes readers, and WriteOutputFile marks the set complete.
 */
using System;
using cytanor.report.renderer.csv;
using cytanor.shared.utils;
using java.util;

namespace cytanor.report
{
    public partial class DatabaseReportData
    {
        [Serializable]
        internal class ReportDataEngine : CsvExportRenderer
        {
            private readonly ArrayList fields;

            private BlockingResultSet resultSet;

            public ReportDataEngine(Engine e) : base(e)
            {
                this.fields = new ArrayList();
            }

            internal virtual ArrayList GetRows()
            {
                return this.fields;
            }

            /// <summary>
            /// Column names come from the fields present at the first call, and later calls return
            /// the same set.
            /// </summary>
            internal virtual BlockingResultSet GetResultSet()
            {
                if (this.resultSet == null)
                {
                    string[] array = new string[fields.size()];
                    for (int i = 0; i < array.Length; i++)
                    {
                        array[i] = ((CsvField)fields.get(i)).GetName();
                    }
                    this.resultSet = new BlockingResultSet(array);
                }
                return this.resultSet;
            }

            protected internal override void WriteState(MemoryStream ms)
            {
            }

            internal override void FlushRows(int i)
            {
                base.FlushRows(i);
                BlockingResultSet target = GetResultSet();
                // Each row is a snapshot of every field's current data in field order. It is added
                // and signalled under the set's lock, so a reader blocked in next wakes to read
                // it.
                object[] array = new object[this.fields.size()];
                for (int num = 0; num != array.Length; ++num)
                {
                    array[num] = ((CsvField)this.fields.get(num)).GetData();
                }
                lock (target)
                {
                    target.addRow(array);
                    java.lang.Object.instancehelper_notifyAll(target);
                }
            }

            internal override void WriteCell(CsvField ct, bool b, int i)
            {
                // Only cells passed with b true are kept as fields.
                int num = (b ? 1 : 0);
                if (num != 0)
                {
                    fields.add(ct);
                }
            }

            protected internal override void WriteOutputFile()
            {
                base.WriteOutputFile();
                BlockingResultSet target = GetResultSet();
                lock (target)
                {
                    // Marking completion under the lock with notifyAll lets waiting readers return
                    // once no unread rows remain.
                    target.MarkComplete();
                    java.lang.Object.instancehelper_notifyAll(target);
                }
            }
        }
    }
}
