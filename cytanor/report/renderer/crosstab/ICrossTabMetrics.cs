namespace cytanor.report.renderer.crosstab
{
	/// <summary>What the output format says about a crosstab's totals and spans.</summary>
	public interface ICrossTabMetrics
	{
		bool HasRowTotals();
		bool HasColumnTotals();
		int ComputeSpan(int value, bool flag);
	}
}
