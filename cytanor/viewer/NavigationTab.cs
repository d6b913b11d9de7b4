namespace cytanor.viewer
{
	/// <summary>
	/// One tab of the viewer's navigation side panel (group tree, search results). The panel
	/// finds a tab by its name and hands it the report data it shows.
	/// </summary>
	public interface NavigationTab : ViewerComponent
	{
		string getName();

		void showError(System.Exception th);

		RenderData getReportData();

		void SetReportData(RenderData data);

		void reload();
	}
}
