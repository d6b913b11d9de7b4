namespace cytanor.report.renderer.doc.controller
{
	/// <summary>A command of a page's command list; its layout type says how the dispatcher plays it.</summary>
	public interface IRenderedPageInfo
	{
		LayoutType GetPageInfo();
	}
}
