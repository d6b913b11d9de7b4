/*
 * Adapts a text element to the layout shape calls the same way fields are handled: getters read
 * the live coordinates, and setters convert the requested edge into a delta applied through
 * ReportHelpers, so moving a leading edge resizes by the opposite amount.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class TextLayoutItem : LayoutShape
	{
		public TextLayoutItem(LayoutShape parent, Text t) : base(parent, true, true)
		{
			this.text = t;
		}

		public override int Left()
		{
			return this.text.getX();
		}

		public override void SetLeft(int i)
		{
			// With x 100 and width 50, SetLeft(80) gives delta 20; a delta below -50 is clamped to
			// -50.
			int delta = this.text.getX() - i;
			bool flag = this.text.getWidth() + delta < 0;
			if (flag)
			{
				delta = -this.text.getWidth();
			}
			ReportHelpers.SetPositionX(this.text, i);
			ReportHelpers.GrowWidth(this.text, delta);
		}

		public override int Top()
		{
			return this.text.getY();
		}

		public override void SetTop(int i)
		{
			int delta = this.text.getY() - i;
			ReportHelpers.SetPositionY(this.text, i);
			ReportHelpers.AddHeight(this.text, delta);
		}

		public override int getX2()
		{
			return this.text.getX() + this.text.getWidth();
		}

		public override void setX2(int x2)
		{
			// The delta is the requested right edge minus the current one; the left edge is left
			// unchanged.
			int delta = x2 - this.text.getX() - this.text.getWidth();
			ReportHelpers.GrowWidth(this.text, delta);
		}

		public override int getY2()
		{
			return this.text.getY() + this.text.getHeight();
		}

		public override void setY2(int y2)
		{
			int delta = y2 - this.text.getY() - this.text.getHeight();
			ReportHelpers.AddHeight(this.text, delta);
		}

		private readonly Text text;
	}
}
