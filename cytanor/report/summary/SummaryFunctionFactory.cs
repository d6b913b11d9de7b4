/*
 * Evaluates one summary function over a slice of an array in a single call. Calculate builds an
 * accumulator through SummaryAccumulator.Create with the shared natural-order comparator. It feeds
 * the accumulator paired entries of values and secondValues from start up to end, and falls back
 * to EmptyResult when there is no range or no result. Compute is an instance entry point to the
 * same static method.
 */
using java.lang;
using java.util;
using java.util.function;
using cytanor.report;
using cytanor.report.formula;

namespace cytanor.report.summary
{
	
	public class SummaryFunctionFactory : Object
	{
		
		static SummaryFunctionFactory()
		{
			SummaryFunctionFactory.valueComparator = new SummaryFunctionFactory.NaturalOrderComparer();
		}
		
		public SummaryFunctionFactory()
		{
		}
		
		public virtual object Compute(int function, object[] values, object[] secondValues, int start, int end, int parameter)
		{
			return SummaryFunctionFactory.Calculate(function, values, secondValues, start, end, parameter);
		}
		
		public static object Calculate(int function, object[] values, object[] secondValues, int start, int end, int parameter)
		{
			try
			{
				// The count passed to Create is the slice length, or 1 for an empty or reversed
				// range.
				int num = (end > start) ? (end - start) : 1;
				// With alternative set to true, codes 13, 14, 17 and 18 get their alternative
				// classes rather than MedianAccumulator, PercentileSummary or
				// MostFrequentNthSummary.
				SummaryAccumulator accumulator = SummaryAccumulator.Create(function, parameter, num, true, false, SummaryFunctionFactory.valueComparator);
				if (accumulator != null)
				{
					if (end > start && values != null)
					{
						for (int i = start; i < end; i++)
						{
							// Indexes outside either array read as null instead of throwing: start
							// 2 and end 5 on a 4-element array feed values 2 and 3, then null.
							object o1 = (i >= 0 && i < values.Length) ? values[i] : null;
							object o2 = (secondValues != null && i >= 0 && i < secondValues.Length) ? secondValues[i] : null;
							accumulator.Accumulate(o1, o2);
						}
						object obj = accumulator.Result();
						return (obj != null) ? obj : accumulator.EmptyResult();
					}
					return accumulator.EmptyResult();
				}
				return null;
			}
			catch (ReportException)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("Unkown summary function constant: " + function);
				}
				return null;
			}
		}
		
		private static Comparator valueComparator;
		
		internal sealed class NaturalOrderComparer : Object, Comparator
		{
			
			internal NaturalOrderComparer()
			{
			}
			
			public int compare(object o1, object o2)
			{
				return FormulaComparer.CompareValues(o1, o2);
			}
			
			public Comparator thenComparing(Comparator other)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, other);
			}
			
			public Comparator reversed()
			{
				return Comparator.__n0fc25931f46fc65a052dbe47(this);
			}
			
			public Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor, keyComparator);
			}
			
			public Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor);
			}
			
			public Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__nb04b953c84fde04b7646fdaf(this, keyExtractor);
			}
			
			public Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__na9863834c1fecd6e3862a9ac(this, keyExtractor);
			}
			
			public Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__nf585929e0bbd59de4c59f838(this, keyExtractor);
			}
			
			bool Comparator.equals(object obj)
			{
				return Object.instancehelper_equals(this, obj);
			}
		}
	}
}
