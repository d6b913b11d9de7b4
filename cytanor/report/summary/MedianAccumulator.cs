/*
 * Collects numeric values in sorted order and returns their median. Accumulate inserts each Number
 * at its binary-search position, so the list stays ordered by the comparator and GetMedian can
 * read the middle elements directly. reset empties the list.
 */
using java.util;

namespace cytanor.report.summary
{
    public class MedianAccumulator : SummaryAccumulator
    {
        private Comparator comparator;

        private List values;

        public MedianAccumulator(Comparator comparator)
        {
            values = new ArrayList();
            this.comparator = comparator;
        }

        /// <summary>
        /// An odd count returns the middle element unchanged, so [1,3,5] gives 3. An even count
        /// averages the two middle elements into a Double, so [1,3,5,7] gives 4.0. An empty list
        /// gives null.
        /// </summary>
        internal virtual java.lang.Number GetMedian()
        {
            int num = values.size();
            if (num == 0)
            {
                return null;
            }
            if (num == 1)
            {
                return (java.lang.Number)values.get(0);
            }
            if ((num & 1) == 0)
            {
                double num2 = (double)((java.lang.Number)values.get(num / 2)).doubleValue();
                double num3 = (double)((java.lang.Number)values.get(num / 2 - 1)).doubleValue();
                return java.lang.Double.valueOf((num2 + num3) / 2.0);
            }
            return (java.lang.Number)values.get(num / 2);
        }

        internal override void Accumulate(object value, object weight)
        {
            // Null and non-numeric values are skipped and never count toward the median.
            if (value is java.lang.Number)
            {
                // binarySearch returns -(insertion point)-1 when the value is absent, which the
                // next step decodes. When an equal value exists, its index is returned, so
                // duplicates stay next to each other.
                int num = Collections.binarySearch(values, value, comparator);
                if (num < 0)
                {
                    num = -num - 1;
                }
                values.add(num, (java.lang.Number)value);
            }
        }

        internal override void reset()
        {
            values.clear();
        }

        internal override object Result()
        {
            return GetMedian();
        }
    }
}
