/*
 * Gives a cross-tab's description section a fixed box anchored at 0,0, whose right and bottom
 * edges are the section's width and height as read once at construction; the builder hangs the
 * description's elements beneath it.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class CrossTabDescriptionLayoutItem : LayoutShape
	{
		public CrossTabDescriptionLayoutItem(LayoutShape parent, CrossTabDescriptionSection ctds) : base(parent, false, true)
		{
			this.section = ctds;
			this.width = ctds.getWidth();
			this.height = ctds.getHeight();
		}

		public override int Left()
		{
			return 0;
		}

		public override int Top()
		{
			return 0;
		}

		public override int getX2()
		{
			return this.width;
		}

		public override int getY2()
		{
			return this.height;
		}

		private readonly CrossTabDescriptionSection section;

		private readonly int width;

		private readonly int height;
	}
}
