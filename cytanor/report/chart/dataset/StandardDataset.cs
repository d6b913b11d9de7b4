namespace cytanor.report.chart.dataset
{
	/// <summary>
	/// A dataset of category charts (bars, lines, areas, pies...): summary fields over all records,
	/// each record, one group or two groups. ReportChartData builds the chart library's category
	/// dataset from it.
	/// </summary>
	public interface StandardDataset : BaseDataset
	{
	}
}
