using cytanor.report.renderer.doc.controller;

namespace cytanor.report.renderer.doc.layout.operations
{
	/// <summary>
	/// Builds the shape tree of a band from its command list: every box (StartBox) becomes a
	/// movable shape under an empty root, and the grid lines are laid out vertically.
	/// </summary>
	public class LayoutTreeBuilder : java.lang.Object
	{
		private readonly LayoutMode mode;

		public LayoutTreeBuilder(LayoutMode mode)
		{
			this.mode = mode;
		}

		public virtual ShapeLayout Build(java.util.List commands)
		{
			LayoutShape root = new EmptyBounds();
			java.util.Iterator iterator = commands.iterator();
			while (iterator.hasNext())
			{
				object command = iterator.next();
				if (command is StartBox box)
					root.AddChild(new BoundsAdapter(root, box));
			}
			return new ShapeLayout(root, mode);
		}
	}
}
