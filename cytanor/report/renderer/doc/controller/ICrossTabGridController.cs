using cytanor.report;
using java.awt;
using java.awt.geom;

namespace cytanor.report.renderer.doc.controller
{
	/// <summary>Draws a crosstab laid out as a grid: its elements, grid lines and description.</summary>
	public interface ICrossTabGridController
	{
		void RenderElement(Element e);
		void DrawGridLine(Line2D line, CrossTabGridLineFormat format);
		void DrawDescription(CrossTabDescriptionSection section, int sectionHeight, Adornment adornment, int offsetX, int offsetY);
		void DrawShape(Shape s, int color);
		int RenderCrossTab(int x, int y, int width, int height, CrossTab ct);
		void BeginCrosstab();
		void EndCrosstab();
		void BeginSummary();
		void EndSummary();
	}
}
