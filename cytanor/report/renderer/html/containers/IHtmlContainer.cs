using cytanor.report.renderer.html.tree;

namespace cytanor.report.renderer.html.containers
{
	/// <summary>A section container of an HTML page: a single column or a multi-column layout.</summary>
	public interface IHtmlContainer
	{
		void Open();

		/// <summary>Places the next area at (x, y) with its size and border; renderNow writes it out at once.</summary>
		void SetBounds(int x, int y, int width, int height, int border, bool renderNow);

		void Close();

		void AppendNode(LayoutNode node);

		int GetDepth();

		ContainerWriter GetChildren();

		/// <summary>Makes an area the one the container's next sections go into.</summary>
		void SetInnerContainer(IHtmlNestedContainer inner);
	}
}
