namespace cytanor.report.chart.dataset
{
	/// <summary>A standard dataset that a pie plot can show (a single series).</summary>
	public interface PieDataset : BaseDataset
	{
	}
}
