namespace cytanor.report.renderer.doc.controller
{
	/// <summary>A surface that takes runs of laid-out (HTML) text as they are.</summary>
	public interface ITextLayoutWriter
	{
		void DrawTextLine(string text, cytanor.font.layout.FontLayout layout, int offset);
	}
}
