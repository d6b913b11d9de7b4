namespace cytanor.report.renderer.html.tree
{
	/// <summary>A level of the group tree: the root list or a group node with its children.</summary>
	public interface IGroupNodeCollection
	{
		/// <summary>Adds a child group with its name and the URL that shows it.</summary>
		GroupNode addGroupNode(string name, string requestUrl);

		int size();
	}
}
