using cytanor.report.renderer.doc;
using cytanor.report.renderer.html.tree;

namespace cytanor.report.renderer.html.containers
{
	/// <summary>An area inside a container; areas nest as sections are placed inside each other.</summary>
	public interface IHtmlNestedContainer
	{
		void Open();

		bool IsVisible();

		IHtmlNestedContainer GetParent();

		/// <summary>Writes an area of the given bounds and border; renderNow writes it out at once.</summary>
		void AppendSection(int x, int y, int width, int height, int border, bool renderNow);

		void WriteContent(int x, int y, int width, int height, BoxStyle box, string alt, HtmlRenderContext.CellStyle link);

		int GetIndex();

		/// <summary>The area for the next section at (x, y), this one or a new one nested in it.</summary>
		IHtmlNestedContainer Nest(int x, int y, int width, int height, int border, bool renderNow, int column, int position);

		void AppendNode(LayoutNode node);

		void Flush();
	}
}
