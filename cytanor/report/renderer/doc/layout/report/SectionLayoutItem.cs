/*
 * Fixed rectangle for one report section, placed where the builder stacks it: left and top are the
 * given offsets, and right and bottom add the given width and height.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class SectionLayoutItem : LayoutShape
	{
		public SectionLayoutItem(LayoutShape parent, Section s, int x, int y, int width, int height) : base(parent, false, true)
		{
			this.section = s;
			this.left = x;
			this.top = y;
			// For example, x 0, y 200, width 9000 and height 300 give right 9000 and bottom 500.
			this.right = x + width;
			this.bottom = y + height;
		}

		public override int Left()
		{
			return this.left;
		}

		public override int Top()
		{
			return this.top;
		}

		public override int getX2()
		{
			return this.right;
		}

		public override int getY2()
		{
			return this.bottom;
		}

		private readonly Section section;

		private readonly int left;

		private readonly int top;

		private readonly int right;

		private readonly int bottom;
	}
}
