/*
 * Tracks the smallest non-null value seen since the last reset, as judged by the supplied
 * comparator.
 */
using java.util;

namespace cytanor.report.summary
{
    public class MinAccumulator : SummaryAccumulator
    {
        private Comparator comparator;

        private object min;

        public MinAccumulator(Comparator comparator)
        {
            this.comparator = comparator;
        }

        internal override void Accumulate(object value, object weight)
        {
            if (value != null)
            {
                if (min == null)
                {
                    min = value;
                }
                else if (comparator.compare(min, value) > 0)
                {
                    min = value;
                }
            }
        }

        /// <summary>
        /// Returns null when nothing non-null has been accumulated.
        /// </summary>
        internal override object Result()
        {
            return min;
        }

        internal override void reset()
        {
            min = null;
        }
    }
}
