using cytanor.report.renderer.doc.controller;

namespace cytanor.report.renderer.doc.layout.operations
{
	/// <summary>
	/// Builds the shape tree of a band from its command list: every section becomes a fixed shape
	/// placed relative to the band's top under an empty root, and the boxes (StartBox), text boxes
	/// and lines of a section become movable shapes inside it, in the section's own coordinates;
	/// the grid lines are laid out vertically.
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
			LayoutShape parent = root;
			int bandTop = 0;
			java.util.Iterator iterator = commands.iterator();
			while (iterator.hasNext())
			{
				object command = iterator.next();
				if (command is StartBand band)
					bandTop = band.GetTop();
				else if (command is StartSection section)
				{
					int top = section.getY() - bandTop;
					parent = new FixedShape(root, section.getX(), top, section.getX() + section.getWidth(), top + section.getHeight(), false, true);
					root.AddChild(parent);
				}
				else if (command is EndSectionCommand)
					parent = root;
				else if (command is StartBox box)
					parent.AddChild(new BoundsAdapter(parent, box));
				else if (command is StartTextbox text)
					parent.AddChild(new CommandBounds(parent, true, text.getX, text.setX, text.getY, text.setY, text.getWidth, text.setWidth, text.getHeight, text.setHeight));
				else if (command is DrawLine line)
					parent.AddChild(new CommandBounds(parent, false, line.getX, line.setX, line.getY, line.setY, line.getWidth, line.setWidth, line.getHeight, line.setHeight));
			}
			return new ShapeLayout(root, mode);
		}

		/// <summary>
		/// A text box or line as a movable shape; like BoundsAdapter, moving the left or top edge
		/// keeps the opposite edge fixed, and every change is written straight into the command.
		/// </summary>
		private sealed class CommandBounds : LayoutShape
		{
			private readonly System.Func<int> x, y, width, height;
			private readonly System.Action<int> setX, setY, setWidth, setHeight;

			internal CommandBounds(LayoutShape parent, bool stretchable, System.Func<int> x, System.Action<int> setX, System.Func<int> y, System.Action<int> setY,
				System.Func<int> width, System.Action<int> setWidth, System.Func<int> height, System.Action<int> setHeight) : base(parent, true, stretchable)
			{
				this.x = x; this.setX = setX; this.y = y; this.setY = setY;
				this.width = width; this.setWidth = setWidth; this.height = height; this.setHeight = setHeight;
			}

			public override int Left() { return x(); }
			public override int Top() { return y(); }
			public override int getX2() { return x() + width(); }
			public override int getY2() { return y() + height(); }

			public override void SetLeft(int i)
			{
				setWidth(width() + x() - i);
				setX(i);
			}

			public override void SetTop(int i)
			{
				setHeight(height() + y() - i);
				setY(i);
			}

			public override void setX2(int x2) { setWidth(x2 - x()); }
			public override void setY2(int y2) { setHeight(y2 - y()); }
		}
	}
}
