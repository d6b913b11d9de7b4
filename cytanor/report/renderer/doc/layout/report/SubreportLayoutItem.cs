/*
 * Exposes a subreport element's bounds to the layout, computed from its current position and size
 * on every call; the builder fills in its children from the subreport's groups.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class SubreportLayoutItem : LayoutShape
	{
		public SubreportLayoutItem(LayoutShape parent, Subreport s) : base(parent, false, true)
		{
			this.subreport = s;
		}

		public override int Left()
		{
			return this.subreport.getX();
		}

		public override int Top()
		{
			return this.subreport.getY();
		}

		public override int getX2()
		{
			return this.subreport.getX() + this.subreport.getWidth();
		}

		public override int getY2()
		{
			return this.subreport.getY() + this.subreport.getHeight();
		}

		private readonly Subreport subreport;
	}
}
