/*
 * Decides, row by row, whether a summary's break condition has changed. Create chooses one of the
 * nested evaluators from the field and level, then binds it to the tracker and field. The
 * value-reading evaluators then fetch the current row's value through GetRowSource and getField.
 * The stateful ones keep the last value and compare each new value with a comparator, which
 * defaults to the shared NaturalOrderComparator. The evaluators that read values rely on Create
 * having set tracker and field before HasChanged is called.
 */
using cytanor.report;
using cytanor.report.formula;
using java.util;
using java.util.function;
using IKVM.Attributes;

namespace cytanor.report.summary
{
    public abstract class ChangeEvaluator : java.lang.Object
    {
        /// <summary>
        /// Orders any two values through FormulaComparer.CompareValues. Every other member forwards
        /// to the Comparator interface's default implementations, so the class supplies the whole
        /// interface itself.
        /// </summary>
        internal class NaturalOrderComparator : java.lang.Object, Comparator
        {
            internal NaturalOrderComparator()
                : base()
            {
            }

            public virtual int compare(object o1, object o2)
            {
                return FormulaComparer.CompareValues(o1, o2);
            }

            public virtual Comparator thenComparing(Comparator other)
            {
                return Comparator.__DefaultMethods.thenComparing(this, other);
            }

            public virtual Comparator reversed()
            {
                return Comparator.__DefaultMethods.reversed(this);
            }

            public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
            {
                return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
            }

            public virtual Comparator thenComparing(Function keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
            }

            public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
            }

            public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
            }

            public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
            }

            bool Comparator.equals(object obj)
            {
                return java.lang.Object.instancehelper_equals(this, obj);
            }
        }

        /// <summary>
        /// Reports a change from the level argument alone and never reads a field value.
        /// </summary>
        public class IndexChangeEvaluator : ChangeEvaluator
        {
            private readonly int maxLevel;

            public IndexChangeEvaluator(int level)
            {
                maxLevel = level;
            }

            public override bool HasChanged(int level)
            {
                // With maxLevel 2, levels 1 and 2 give true, while 0 and 3 give false.
                return (level != 0 && level <= maxLevel) ? true : false;
            }

            public static void InitializeIndexType()
            {
            }
        }

        /// <summary>
        /// Remembers the last field value and reports a change whenever the comparator finds the
        /// new value different from it.
        /// </summary>
        public class GroupChangeEvaluator : ChangeEvaluator
        {
            private object lastValue;

            private readonly Comparator comparator;

            public GroupChangeEvaluator(Comparator comparator)
            {
                // A null comparator falls back to the shared natural order.
                this.comparator = ((comparator == null) ? GetNaturalOrder() : comparator);
            }

            public override bool HasChanged(int level)
            {
                object value = GetRowSource().GetFieldValue(getField());
                // lastValue starts as null, so the first row's result depends on how the
                // comparator orders null against that row's value.
                if (comparator.compare(lastValue, value) != 0)
                {
                    // lastValue is updated only on a change, so a run of equal values keeps the
                    // first object of the run.
                    lastValue = value;
                    return true;
                }
                return false;
            }

            public static void InitializeGroupType()
            {
            }
        }

        /// <summary>
        /// Holds no state and reports a change on every row whose field value equals Boolean.TRUE.
        /// Null, false and non-Boolean values give false.
        /// </summary>
        public class BooleanChangeEvaluator : ChangeEvaluator
        {
            public override bool HasChanged(int level)
            {
                object value = GetRowSource().GetFieldValue(getField());
                return java.lang.Boolean.TRUE.equals(value);
            }

            public BooleanChangeEvaluator()
            {
            }

            public static void InitializeBooleanType()
            {
            }
        }

        /// <summary>
        /// Works like GroupChangeEvaluator, except that the first flag forces a change on the first
        /// row whatever the comparator returns for null.
        /// </summary>
        public class ComparatorChangeEvaluator : ChangeEvaluator
        {
            private object lastValue;

            private bool first;

            private readonly Comparator comparator;

            public ComparatorChangeEvaluator(Comparator comparator)
            {
                first = true;
                this.comparator = ((comparator == null) ? GetNaturalOrder() : comparator);
            }

            public override bool HasChanged(int level)
            {
                object value = GetRowSource().GetFieldValue(getField());
                // The first flag is cleared only here, so every later row depends on the
                // comparator alone.
                if (first || comparator.compare(lastValue, value) != 0)
                {
                    first = false;
                    lastValue = value;
                    return true;
                }
                return false;
            }

            public static void InitializeComparatorType()
            {
            }
        }

        /// <summary>
        /// Shared by all evaluators. The static constructor builds it before Create or
        /// GetNaturalOrder can use it.
        /// </summary>
        private static NaturalOrderComparator naturalOrder;

        /// <summary>
        /// Set by Create after construction and null until then.
        /// </summary>
        private SummaryTracker tracker;

        private Field field;

        public ChangeEvaluator()
        {
        }

        public virtual SummaryTracker GetRowSource()
        {
            return tracker;
        }

        /// <summary>
        /// Callers must be ready for a ReportException from any subclass.
        /// </summary>
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public abstract bool HasChanged(int level);

        /// <summary>
        /// The checks run in order and the first match wins. A non-empty formula field with value
        /// type 8 gets a BooleanChangeEvaluator, then any level of zero or more gets an
        /// IndexChangeEvaluator. After that, a GroupField gets a GroupChangeEvaluator and any other
        /// non-null field gets a ComparatorChangeEvaluator.
        /// </summary>
        internal static ChangeEvaluator Create(SummaryTracker tracker, Field field, int level)
        {
            ChangeEvaluator result = null;
            if (field is FormulaField && !(field as FormulaField).isEmpty())
            {
                if (field.getValueType() == 8)
                {
                    result = new BooleanChangeEvaluator();
                }
                else if (BaseUtils.isWarning())
                {
                    BaseUtils.warning("Failed to create the correct ChangeEvaluator for the field " + field.getName() + ", will use default.");
                }
            }
            // Because any level of zero or more stops the search here, the group and comparator
            // evaluators arise only for negative levels. A null field with a negative level makes
            // Create return null.
            if (result == null && level >= 0)
            {
                result = new IndexChangeEvaluator(level);
            }
            if (result == null && field is GroupField)
            {
                GroupChangeEvaluator.InitializeGroupType();
                result = new GroupChangeEvaluator(naturalOrder);
            }
            if (result == null && field != null)
            {
                ComparatorChangeEvaluator.InitializeComparatorType();
                result = new ComparatorChangeEvaluator(naturalOrder);
            }
            // Binding happens after construction, so evaluator constructors cannot read the
            // tracker or field.
            if (result != null)
            {
                result.tracker = tracker;
                result.field = field;
            }
            return result;
        }

        public virtual Field getField()
        {
            return field;
        }

        internal static NaturalOrderComparator GetNaturalOrder()
        {
            return naturalOrder;
        }

        static ChangeEvaluator()
        {
            naturalOrder = new NaturalOrderComparator();
        }

        protected internal static void InitializeStatics()
        {
        }
    }
}
