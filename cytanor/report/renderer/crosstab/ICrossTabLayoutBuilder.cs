using cytanor.report;

namespace cytanor.report.renderer.crosstab
{
	/// <summary>Makes the format's builder for a crosstab's table.</summary>
	public interface ICrossTabLayoutBuilder
	{
		CrossTabTableBuilder CreateLayout(CrossTab ct, CrossTabLayout2 layout, ICrossTabMetrics metrics);
	}
}
