/*
 * Carries the sort attributes attached as custom data to FieldElement entries: a first value and a
 * priority set at construction, plus a flag. CsvField.InsertSorted reads only the priority and
 * places higher priorities earlier in a field's list.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.csv
{
    [SourceFile("SourceFile")]
    public class CsvSortKey : java.lang.Object
    {
        private int firstValue;

        private bool flagged;

        /// <summary>
        /// Equal priorities keep the order in which entries were inserted, since InsertSorted moves
        /// a new entry only ahead of strictly lower values.
        /// </summary>
        private int priority;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 105, 104, 104
        })]
        public CsvSortKey(int firstValue, int priority)
        {
            this.firstValue = firstValue;
            this.priority = priority;
        }

        [LineNumberTable(54)]
        public virtual int GetFirstValue()
        {
            return firstValue;
        }

        [LineNumberTable(79)]
        public virtual bool IsFlagged()
        {
            return flagged;
        }

        [LineNumberTable(87)]
        public virtual int GetPriority()
        {
            return priority;
        }
    }
}
