namespace cytanor.report.chart.axis
{
	/// <summary>
	/// A continuous category axis (number or date): the axis a continuous bar, line or area plot
	/// takes as its category axis. Implementations are BaseAxis subclasses.
	/// </summary>
	public interface ChartAxis
	{
	}
}
