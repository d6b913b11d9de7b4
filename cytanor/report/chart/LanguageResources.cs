/*
 * Provides the English texts of the chart layer as one fixed key-to-text table for Java's
 * ListResourceBundle lookup. Callers fetch title and axis fragments, messages and
 * summary-operation names by key.
 */
namespace cytanor.report.chart
{
	/// <summary>
	/// The chart texts (ResourceBundle "cytanor.report.chart.LanguageResources", loaded by the
	/// renderer for the chart's locale): axis and title labels the datasets build, the names of the
	/// summary operations, and the chart's check messages. English only.
	/// </summary>
	public class LanguageResources : java.util.ListResourceBundle
	{
		/// <summary>
		/// Builds a new key-text array on every call, which ListResourceBundle turns into its
		/// lookup table. getString on a key not listed here throws MissingResourceException unless
		/// a parent bundle has it. Entries with {0} take one argument, so "NthLargest" with 5 reads
		/// "5th Largest". NoSummaryOperation maps to an empty string, so its lookup succeeds and
		/// shows nothing.
		/// </summary>
		protected override object[][] getContents()
		{
			return new object[][]
			{
				new object[] { "Title_Separator", "by" },
				new object[] { "Group_Separator", "and" },
				new object[] { "Sum_Separator", "of" },
				new object[] { "PercentOf", "Percent of" },
				new object[] { "Records", "Records" },
				new object[] { "ShowingGrandTotals", "Showing Grand Totals" },
				new object[] { "StockChart", "Stock Chart" },
				new object[] { "ScatterChart", "Scatter Chart" },
				new object[] { "BubbleChart", "Bubble Chart" },
				new object[] { "BubbleSize", "Bubble Size" },
				new object[] { "NoDataAvailable", "No data available" },
				new object[] { "DatasetCorrupt", "The chart data is corrupt." },
				new object[] { "NotSupportedGroupFieldType", "This field type can not be used as chart group." },
				new object[] { "UnknownFieldType", "Unknown field type: {0}" },
				new object[] { "ChartSupportsDateOnly", "This chart supports date fields only." },
				new object[] { "ChartSupportsNumberOnly", "This chart supports number fields only." },
				new object[] { "Sum", "Sum" },
				new object[] { "Average", "Average" },
				new object[] { "Variance", "Variance" },
				new object[] { "StdDeviation", "Standard Deviation" },
				new object[] { "Maximum", "Maximum" },
				new object[] { "Minimum", "Minimum" },
				new object[] { "Count", "Count" },
				new object[] { "PopVariance", "Population Variance" },
				new object[] { "PopStdVariance", "Population Standard Deviation" },
				new object[] { "DistinctCount", "Distinct Count" },
				new object[] { "Correlation", "Correlation" },
				new object[] { "Covariance", "Covariance" },
				new object[] { "WeightedAverage", "Weighted Average" },
				new object[] { "Median", "Median" },
				new object[] { "Percentile", "{0}th Percentile" },
				new object[] { "NthLargest", "{0}th Largest" },
				new object[] { "NthSmallest", "{0}th Smallest" },
				new object[] { "Mode", "Mode" },
				new object[] { "NthMostFrequent", "{0}th Most Frequent" },
				new object[] { "Percentage", "Percentage" },
				new object[] { "NoSummaryOperation", "" },
			};
		}
	}
}
