/*
 * Provides the summary accumulators and one summary field used for report summaries. Each
 * accumulator is fed through Accumulate(obj1, obj2), gives its current value through Result() and
 * is cleared by reset() so the same instance can be reused. Most accumulators skip null or
 * non-Number input instead of failing, and several give an EmptyResult of Long 0 that differs from
 * the type their Result returns. DefaultValueList instead stores values by row index and fills
 * gaps with a default value when they are read.
 */
namespace cytanor.report.summary
{
    /// <summary>
    /// Counts distinct non-null values. Whether two values are the same is decided by the
    /// comparator given to the constructor, not by equals, because the TreeSet uses that comparator
    /// to find duplicates.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class DistinctCounter : SummaryAccumulator
    {
        /// <summary>
        /// Sorted set of every distinct value seen since the last reset. Its size is the count.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/TreeSet<Ljava/lang/Object;>;")]
        private java.util.TreeSet values;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 105, 109 })]
        public DistinctCounter(java.util.Comparator c)
            : base()
        {
            // With a null comparator the TreeSet uses natural ordering, so every value must then
            // be Comparable and comparable with the others.
            values = new java.util.TreeSet(c);
        }

        /// <summary>
        /// Returns the number of distinct values as an Integer. After reset, or when only nulls
        /// were seen, this is 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(41)]
        internal virtual java.lang.Number GetCount()
        {
            return java.lang.Integer.valueOf(values.size());
        }

        /// <summary>
        /// Only the first argument is used and a null value is skipped. Adding a value the
        /// comparator calls equal to a stored one leaves the set and the count unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 100, 174 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            if (obj1 != null)
            {
                values.add(obj1);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 98, 110 })]
        internal override void reset()
        {
            values.clear();
        }

        /// <summary>
        /// A fixed zero of type Long, while Result gives an Integer, so callers comparing types
        /// must allow for both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(57)]
        internal override object EmptyResult()
        {
            return java.lang.Long.valueOf(0L);
        }

        /// <summary>
        /// Passes the count straight through, for example 3 after accumulating "a", "b", "a", null,
        /// "c".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(9)]
        internal override object Result()
        {
            return GetCount();
        }
    }
    /// <summary>
    /// Tracks the largest non-null value under the given comparator. Result is null until a value
    /// arrives.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class MaxCollector : SummaryAccumulator
    {
        private java.util.Comparator comparator;
        /// <summary>
        /// Current maximum. It is null until the first non-null value and after reset.
        /// </summary>
        private object max;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 105, 104 })]
        public MaxCollector(java.util.Comparator c)
            : base()
        {
            comparator = c;
        }

        /// <summary>
        /// Only the first argument is used. The first non-null value is kept without a comparison,
        /// and later values replace it only when the comparator ranks them strictly higher.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 130, 100, 105, 106, 118, 232, 69 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            if (obj1 != null)
            {
                if (max == null)
                {
                    max = obj1;
                }
                else
                {
                    // A strict less-than keeps the earlier value on ties. For 5, 5a, 3 where 5 and
                    // 5a compare equal, the result is the first 5.
                    if (comparator.compare(max, obj1) < 0)
                    {
                        max = obj1;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(58)]
        internal override object Result()
        {
            return max;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 130, 136 })]
        internal override void reset()
        {
            max = null;
        }
    }
    /// <summary>
    /// Computes the population Pearson correlation between the first and second arguments over all
    /// pairs where both are Numbers.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class CorrelationCollector : SummaryAccumulator
    {
        /// <summary>
        /// Holds the pairs interleaved as x0, y0, x1, y1, and so on, so x of pair i sits at index
        /// 2i and y at 2i+1. Result depends on this layout.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/Number;>;")]
        private java.util.ArrayList values;
        /// <summary>
        /// Running totals of the x and y values. Result uses them to get the means without a second
        /// pass.
        /// </summary>
        private double sumX;
        private double sumY;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 162, 137, 140, 109 })]
        public CorrelationCollector()
            : base()
        {
            values = new java.util.ArrayList();
            sumX = 0f;
            sumY = 0f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 162, 113, 104, 104, 117, 117, 110, 174 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            // A pair is kept only when both sides are Numbers. A single missing side drops the
            // whole pair, so the list always has an even size.
            if (obj1 is java.lang.Number && obj2 is java.lang.Number)
            {
                java.lang.Number n1 = (java.lang.Number)obj1;
                java.lang.Number n2 = (java.lang.Number)obj2;
                sumX += n1.doubleValue();
                sumY += n2.doubleValue();
                values.add(n1);
                values.add(n2);
            }
        }

        /// <summary>
        /// Makes two passes over the data: the sums give the means, then the loop adds up
        /// co-deviations and squared deviations, all divided by n rather than n-1. For pairs (1,2),
        /// (2,4), (3,6) the means are 2 and 4, d1=4, d2=2 and d3=8, so d6=4/3,
        /// d9=sqrt(2/3)*sqrt(8/3)=4/3 and the result is 1.0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 110, 131, 111, 103, 103, 103, 109, 109, 108, 125, 127, 0, 105, 137, 138, 138, 234, 54, 236, 76, 104, 109, 109, 105, 121 })]
        internal override object Result()
        {
            if (values.isEmpty())
            {
                // Returns null when there are no pairs. EmptyResult's Long zero is a separate
                // value.
                return null;
            }
            // Number of pairs, because each pair takes two list entries.
            int n = values.size() / 2;
            double d1 = 0f;
            double d2 = 0f;
            double d3 = 0f;
            double d4 = sumX / n;
            double d5 = sumY / n;
            for (int i = 0; i < n; ++i)
            {
                double nx = ((java.lang.Number)values.get(i << 1)).doubleValue();
                double ny = ((java.lang.Number)values.get((i << 1) + 1)).doubleValue();
                double dx = nx - d4;
                double dy = ny - d5;
                d1 += dx * dy;
                d2 += dx * dx;
                d3 += dy * dy;
            }
            double d6 = d1 / n;
            double d7 = java.lang.Math.sqrt(d2 / n);
            double d8 = java.lang.Math.sqrt(d3 / n);
            double d9 = d7 * d8;
            // When either standard deviation is zero, for example when all x values are equal, the
            // result is 1.0 and no division by zero happens.
            double d10 = d9 != 0f ? d6 / d9 : 1f;
            return java.lang.Double.valueOf(d10);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 130, 121, 110 })]
        internal override void reset()
        {
            // Both sums and the list must be cleared together, or the means in the next Result
            // would mix in old data.
            sumX = sumY = 0f;
            values.clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(95)]
        internal override object EmptyResult()
        {
            return java.lang.Long.valueOf(0L);
        }
    }
    /// <summary>
    /// Computes the population covariance of the first and second arguments over the pairs where
    /// both are Numbers, storing pairs in the same interleaved layout as the correlation collector.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class CovarianceCollector : SummaryAccumulator
    {
        [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/Number;>;")]
        private java.util.ArrayList values;
        private double sumX;
        private double sumY;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 169, 140, 109 })]
        public CovarianceCollector()
            : base()
        {
            values = new java.util.ArrayList();
            sumX = 0f;
            sumY = 0f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 113, 104, 104, 117, 117, 110, 174 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            if (obj1 is java.lang.Number && obj2 is java.lang.Number)
            {
                java.lang.Number n1 = (java.lang.Number)obj1;
                java.lang.Number n2 = (java.lang.Number)obj2;
                sumX += n1.doubleValue();
                sumY += n2.doubleValue();
                values.add(n1);
                values.add(n2);
            }
        }

        /// <summary>
        /// Divides the sum of co-deviations by the pair count n, not n-1. For pairs (1,2), (2,4),
        /// (3,6) the means are 2 and 4, the co-deviations are 2, 0 and 2, and the result is 4/3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 110, 131, 111, 108, 108, 103, 105, 125, 127, 0, 238, 61, 233, 69 })]
        internal override object Result()
        {
            if (values.isEmpty())
            {
                // No pairs gives null, which also prevents the division by n=0 below.
                return null;
            }
            int n = values.size() / 2;
            double d1 = sumX / n;
            double d2 = sumY / n;
            double d3 = 0f;
            for (int i = 0; i < n; ++i)
            {
                double nx = ((java.lang.Number)values.get(i << 1)).doubleValue();
                double ny = ((java.lang.Number)values.get((i << 1) + 1)).doubleValue();
                d3 += (nx - d1) * (ny - d2);
            }
            return java.lang.Double.valueOf(d3 / n);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 66, 121, 142 })]
        internal override void reset()
        {
            sumX = sumY = 0f;
            values.clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(78)]
        internal override object EmptyResult()
        {
            return java.lang.Long.valueOf(0L);
        }
    }
    /// <summary>
    /// Finds the nth largest distinct value by keeping only the top nth values in a list sorted
    /// ascending, so the smallest kept entry at index 0 is the answer.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class NthValueCollector : SummaryAccumulator
    {
        private java.util.Comparator comparator;
        /// <summary>
        /// At least 1, enforced by the constructor. With 1 the collector behaves like a maximum.
        /// </summary>
        private int nth;
        /// <summary>
        /// Sorted ascending by the comparator and never longer than nth after each Accumulate. The
        /// binary search relies on this order, which holds because every insert goes to the
        /// position the search returns.
        /// </summary>
        private java.util.ArrayList topValues;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 105, 101, 145, 104, 104, 111 })]
        public NthValueCollector(int i, java.util.Comparator c)
            : base()
        {
            if (i < 1)
            {
                string str = "param 'nth' must be >= 1";
                throw new java.lang.IllegalArgumentException(str);
            }
            nth = i;
            comparator = c;
            // The capacity is one more than nth because the list briefly holds nth+1 entries
            // before the smallest is removed.
            topValues = new java.util.ArrayList(i + 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 103, 116, 101, 134, 119, 110, 116, 238, 69 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            if (obj1 != null)
            {
                // A non-negative result means an equal value is already kept. A negative result
                // encodes the insertion point as -(point)-1.
                int n1 = java.util.Collections.binarySearch(topValues, obj1, comparator);
                bool isNew = n1 < 0;
                if (n1 < 0)
                {
                    // Turns the encoded result back into the insertion point. For example -1
                    // becomes 0, meaning the new value goes before every kept value.
                    n1 = -n1 - 1;
                }
                // A value equal to a kept one is not added again, so each value counts once.
                // Position 0 means the value is smaller than the current smallest kept value. It
                // is only worth adding while the list is still short of nth; once full, it would
                // just be removed again.
                if (isNew && (n1 != 0 || topValues.size() < nth))
                {
                    topValues.add(n1, obj1);
                    // Dropping index 0 removes the smallest, so only the nth largest remain. With
                    // nth=2 and input 5, 3, 8 the list goes [5], [3,5], [3,5,8] and then [5,8].
                    if (topValues.size() > nth)
                    {
                        topValues.remove(0);
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 162, 109 })]
        internal override object Result()
        {
            int n1 = topValues.size();
            // Until nth distinct values have been seen there is no nth largest, so the result is
            // null. With [5,8] and nth=2 the result is 5.
            return n1 >= nth ? topValues.get(0) : null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 66, 142 })]
        internal override void reset()
        {
            topValues.clear();
        }
    }
    /// <summary>
    /// An accumulator that ignores all input and always gives null, shared through one instance.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class EmptyCollector : SummaryAccumulator
    {
        /// <summary>
        /// Created on the first GetInstance call and reused by every later call.
        /// </summary>
        private static EmptyCollector instance;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 104, 139 })]
        public static SummaryAccumulator GetInstance()
        {
            if (instance == null)
            {
                instance = new cytanor.report.summary.EmptyCollector();
            }
            return instance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 162, 137 })]
        private EmptyCollector()
            : base()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(43)]
        internal override void Accumulate(object obj1, object obj2)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(50)]
        internal override object Result()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(59)]
        internal override void reset()
        {
        }

        /// <summary>
        /// Returns the same shared instance as GetInstance, typed as object.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava()]
        [global::IKVM.Attributes.NameSig("GetInstance", "()Lcytanor.report.summary.SummaryAccumulator;")]
        public static object GetInstanceObject()
        {
            return GetInstance();
        }
    }
    /// <summary>
    /// Computes the median of the Number values in the first argument, sorting them only when the
    /// median is requested after new values arrive.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class MedianCollector : SummaryAccumulator
    {
        private java.util.Comparator comparator;
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/Number;>;")]
        private java.util.List values;
        /// <summary>
        /// Set by Accumulate and cleared after sorting, so repeated Result calls with no new input
        /// skip the sort.
        /// </summary>
        private bool unsorted;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 98, 233, 53, 140, 232, 74, 104 })]
        public MedianCollector(java.util.Comparator c)
            : base()
        {
            values = new java.util.ArrayList();
            unsorted = false;
            comparator = c;
        }

        /// <summary>
        /// For an even count it returns the mean of the two middle values as a new Double. For an
        /// odd count it returns the stored middle element itself, keeping its original Number type.
        /// For 7, 1, 5, 3 the sorted list is [1,3,5,7], the middle indices are 2 and 1, and the
        /// result is 4.0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 98, 105, 114, 136, 109, 100, 99, 101, 115, 102, 123, 125, 150 })]
        internal virtual java.lang.Number GetMedian()
        {
            if (unsorted)
            {
                // The sort order comes from the given comparator, so the chosen middle elements
                // follow that order and not necessarily numeric order.
                java.util.Collections.sort(values, comparator);
                unsorted = false;
            }
            int n1 = values.size();
            if (n1 == 0)
            {
                return null;
            }
            else if (n1 == 1)
            {
                return (java.lang.Number)values.get(0);
            }
            else if ((n1 & 1) == 0)
            {
                double d1 = ((java.lang.Number)values.get(n1 / 2)).doubleValue();
                double d2 = ((java.lang.Number)values.get(n1 / 2 - 1)).doubleValue();
                return java.lang.Double.valueOf((d1 + d2) / 2d);
            }
            else
            {
                return (java.lang.Number)values.get(n1 / 2);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 98, 105, 115, 168 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            // Non-Number input, null included, is skipped and does not change the sorted flag.
            if (obj1 is java.lang.Number)
            {
                values.add((java.lang.Number)obj1);
                unsorted = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 98, 104, 142 })]
        internal override void reset()
        {
            unsorted = false;
            values.clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(25)]
        internal override object Result()
        {
            return GetMedian();
        }
    }
    /// <summary>
    /// Ignores all input and always gives the int passed to the constructor, stored as a Double.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class ConstantCollector : SummaryAccumulator
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private java.lang.Double value;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 105, 110 })]
        public ConstantCollector(int i)
            : base()
        {
            // The value is fixed here, and reset does not change it.
            value = java.lang.Double.valueOf(i);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(25)]
        internal override void Accumulate(object obj1, object obj2)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(32)]
        internal override object Result()
        {
            return value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(41)]
        internal override void reset()
        {
        }
    }
    /// <summary>
    /// Gives the arithmetic mean of the Number values seen in the first argument, or null when
    /// there were none.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class AverageCollector : SummaryAccumulator
    {
        private int count;
        /// <summary>
        /// Sum of the accepted values as doubles, so integer and floating input are added alike.
        /// </summary>
        private double sum;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 137, 136 })]
        public AverageCollector()
            : base()
        {
            count = 0;
            sum = 0f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 105, 122, 175 })]
        internal override void Accumulate(object obj1, object obj2)
        {
            // Non-Number input is skipped and does not count, so 2, "x", 4 averages to 3.0.
            if (obj1 is java.lang.Number)
            {
                sum += ((java.lang.Number)obj1).doubleValue();
                ++count;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(44)]
        internal override object Result()
        {
            // The count check prevents 0/0. With no numbers Result gives null, while EmptyResult
            // gives Long 0.
            return count != 0 ? java.lang.Double.valueOf(sum / count) : null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 66, 104, 141 })]
        internal override void reset()
        {
            count = 0;
            sum = 0f;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(62)]
        internal override object EmptyResult()
        {
            return java.lang.Long.valueOf(0L);
        }
    }
    /// <summary>
    /// A summary field that stores one value per row index and reads back a default value for rows
    /// never set or set to null.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class DefaultValueList : cytanor.report.summary.SummaryFieldBase
    {
        /// <summary>
        /// Indexed by row. Gaps from writing past the end are filled with null, and GetValue turns
        /// null into the default.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/Object;>;")]
        private java.util.List values;
        private object defaultValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 111 })]
        public DefaultValueList(object obj)
            : this(512, obj)
        {
        }

        /// <summary>
        /// Appends when i equals the current size, overwrites when i is smaller, and pads with
        /// nulls first when i is beyond the end. On an empty list, Update(x, 3) gives [null, null,
        /// null, x].
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 111, 144, 111, 145, 111, 144, 142 })]
        public override void Update(object obj, int i)
        {
            if (i == values.size())
            {
                values.add(obj);
            }
            else
            {
                if (i < values.size())
                {
                    values.set(i, obj);
                }
                else
                {
                    // Each step adds one null until the size equals i, so the add that follows
                    // puts obj exactly at index i.
                    for (; i > values.size(); )
                    {
                        values.add(null);
                    }
                    values.add(obj);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 98, 105, 109, 104 })]
        public DefaultValueList(int i, object obj)
            : base()
        {
            // The first argument is only the initial capacity. The list still starts empty.
            values = new java.util.ArrayList(i);
            defaultValue = obj;
        }

        /// <summary>
        /// Returns the default both for indexes past the end and for stored nulls, so a null
        /// written through Update also reads back as the default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 98, 111, 110, 142 })]
        public override object GetValue(int i)
        {
            if (values.size() > i)
            {
                object obj = values.get(i);
                return obj == null ? defaultValue : obj;
            }
            return defaultValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 162, 110 })]
        public override void reset()
        {
            // Keeps the default value. Only the stored entries are removed.
            values.clear();
        }

        /// <summary>
        /// The copy keeps only the default value and gets the default capacity. It starts with no
        /// stored entries, not with this instance's values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(79)]
        public override cytanor.report.summary.SummaryFieldBase CreateCopy()
        {
            return new cytanor.report.summary.DefaultValueList(defaultValue);
        }
    }
}
