namespace cytanor.viewer
{
	/// <summary>Told when the viewer shows another report view (tab), or none (null).</summary>
	public interface ReportViewChangeListener : java.util.EventListener
	{
		void reportViewChanged(ReportView rv);
	}
}
