namespace cytanor.report.renderer.@base
{
	/// <summary>Told when the renderer begins and ends each section.</summary>
	public interface SectionVisitor
	{
		void BeginSection(global::cytanor.report.Section s);
		void EndSection(global::cytanor.report.Section s);
	}
}
