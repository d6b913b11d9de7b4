namespace cytanor.report.renderer.html
{
	/// <summary>Collects the group tree of an HTML export and gives it as JSON text.</summary>
	public interface IHtmlTagWriter
	{
		/// <summary>Adds a group at a level (1 is the top) on a page; returns the anchor name used in the page.</summary>
		string ResolveStyle(int level, string page, string name, string requestUrl);

		/// <summary>The tree as JSON text.</summary>
		string GetTextContent();
	}
}
