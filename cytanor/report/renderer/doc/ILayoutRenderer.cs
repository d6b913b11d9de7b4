namespace cytanor.report.renderer.doc
{
	/// <summary>A surface that flows layout elements (editable RTF).</summary>
	public interface ILayoutRenderer
	{
		void RenderLayout(cytanor.report.layout.LayoutElement element, int x, int y);
		void MoveTo(int x, int alignment);
		void Flush();
	}
}
