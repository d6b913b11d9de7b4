/*
 * Base for summary accumulators: callers feed values through Accumulate, read Result and call
 * reset to start over, with EmptyResult as the fallback when a result is empty or null. Create
 * maps an integer function code from 0 to 20 to a new accumulator. It picks variants by the
 * FormulaNumber compatibility mode and by the alternative flag.
 */
using java.lang;
using java.util;
using cytanor.report;
using cytanor.report.formula.number;
using cytanor.report.i18n;

namespace cytanor.report.summary
{
	
	public abstract class SummaryAccumulator : Object
	{
		
		internal abstract void Accumulate(object value, object secondValue);
		
		internal abstract void reset();
		
		internal abstract object Result();
		
		internal SummaryAccumulator()
		{
		}
		
		/// <summary>
		/// Only codes 14, 15, 16 and 18 read parameter, and only code 19 reads count; an unknown
		/// code throws a ReportException.
		/// </summary>
		internal static SummaryAccumulator Create(int function, int parameter, int count, bool alternative, bool reserved, Comparator comparator)
		{
			switch (function)
			{
			case 0:
				if (FormulaNumber.IsCompatibilityMode())
				{
					return new RunningSumSummary(alternative);
				}
				return new SumSummary();
			case 1:
				if (FormulaNumber.IsCompatibilityMode())
				{
					return new FormulaNumberSummary(alternative);
				}
				return new AverageCollector();
			case 2:
				return new StandardDeviationSummary2(false);
			case 3:
				return new StandardDeviationSummary2(true);
			case 4:
				return new MaxCollector(comparator);
			case 5:
				return new MinAccumulator(comparator);
			case 6:
				return new CountSummary();
			case 7:
				return new StandardDeviationSummary(false);
			case 8:
				return new StandardDeviationSummary(true);
			case 9:
				return new DistinctCounter(comparator);
			case 10:
				return new CorrelationCollector();
			case 11:
				return new CovarianceCollector();
			case 12:
				return new WeightedAverageAccumulator();
			case 13:
				if (alternative)
				{
					return new MedianCollector(comparator);
				}
				return new MedianAccumulator(comparator);
			case 14:
				// Codes 14, 15, 16 and 18 check parameter first and fall back to
				// EmptyCollector.GetInstance(), so constructors such as PercentileSummary's never
				// get a value they reject.
				if (parameter < 0 || parameter > 100)
				{
					return EmptyCollector.GetInstance();
				}
				if (alternative)
				{
					return new PercentileStore(parameter, comparator);
				}
				return new PercentileSummary(parameter, comparator);
			case 15:
				if (parameter >= 1)
				{
					return new NthValueCollector(parameter, comparator);
				}
				return EmptyCollector.GetInstance();
			case 16:
				if (parameter >= 1)
				{
					return new TopNthSummary(parameter, comparator);
				}
				return EmptyCollector.GetInstance();
			// Code 17 is code 18 with nth fixed at 1, the most frequent value.
			case 17:
				if (alternative)
				{
					return new NthFrequentValue(1, comparator);
				}
				return new MostFrequentNthSummary(1, comparator);
			case 18:
				if (parameter < 1)
				{
					return EmptyCollector.GetInstance();
				}
				if (alternative)
				{
					return new NthFrequentValue(parameter, comparator);
				}
				return new MostFrequentNthSummary(parameter, comparator);
			case 19:
				return new ConstantCollector(count);
			case 20:
				return new FirstValueSummary();
			default:
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fpj, new object[]
				{
					Integer.valueOf(function)
				});
			}
		}
		
		/// <summary>
		/// Default for an empty run; RunningSumSummary and StandardDeviationSummary override it to
		/// return a zero.
		/// </summary>
		internal virtual object EmptyResult()
		{
			return null;
		}
	}
}
