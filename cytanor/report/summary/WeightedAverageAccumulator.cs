/*
 * Computes the sum of value times weight, divided by the sum of weights. Only pairs where both
 * sides are Numbers take part, and reset clears the running totals.
 */
namespace cytanor.report.summary
{
    public class WeightedAverageAccumulator : SummaryAccumulator
    {
        private double weightedSum;

        private double weightSum;

        private int count;

        public WeightedAverageAccumulator()
        {
            weightedSum = 0.0;
            weightSum = 0.0;
            count = 0;
        }

        internal override void Accumulate(object value, object weight)
        {
            // A pair is skipped entirely if either side is not a Number, so it changes neither sum
            // nor count.
            if (value is java.lang.Number && weight is java.lang.Number)
            {
                double num = (double)((java.lang.Number)value).doubleValue();
                double num2 = (double)((java.lang.Number)weight).doubleValue();
                weightedSum += num * num2;
                weightSum += num2;
                count++;
            }
        }

        /// <summary>
        /// For pairs (10,1) and (20,3), weightedSum is 70 and weightSum is 4, so the result is
        /// 17.5. No accepted pairs gives 0.0. Accepted pairs whose weights sum to zero give null.
        /// </summary>
        internal override object Result()
        {
            if (count == 0)
            {
                return java.lang.Double.valueOf(0.0);
            }
            return (weightSum != 0.0) ? java.lang.Double.valueOf(weightedSum / weightSum) : null;
        }

        internal override void reset()
        {
            weightedSum = weightSum = count = 0;
        }

        /// <summary>
        /// Returns a Long 0, which is a different type from the Double 0.0 that Result gives when
        /// no pairs were accepted.
        /// </summary>
        internal override object EmptyResult()
        {
            return java.lang.Long.valueOf(0L);
        }
    }
}
