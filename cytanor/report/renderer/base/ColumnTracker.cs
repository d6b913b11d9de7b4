namespace cytanor.report.renderer.@base
{
	/// <summary>
	/// Told the state of the page as the renderer moves on (1 when a band's state is to be taken,
	/// 2 when it is checked again); combined into trees by CompositeRegion.
	/// </summary>
	public interface ColumnTracker
	{
		void SetCount(int state);
	}
}
