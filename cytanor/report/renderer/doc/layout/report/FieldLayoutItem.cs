/*
 * Adapts a field element to the layout shape calls: getters read the element's current
 * coordinates, and each setter turns the requested edge into a delta applied through
 * ReportHelpers. Moving the left or top edge also resizes by the opposite amount, so the far edge
 * keeps its place.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class FieldLayoutItem : LayoutShape
	{
		public FieldLayoutItem(LayoutShape parent, FieldElement fe) : base(parent, true, true)
		{
			this.field = fe;
		}

		public override int Left()
		{
			return this.field.getX();
		}

		/// <summary>
		/// Example: with x 100 and width 50, SetLeft(120) gives delta -20; SetLeft(200) gives -100,
		/// which is clamped to -50, the current width negated.
		/// </summary>
		public override void SetLeft(int i)
		{
			int delta = this.field.getX() - i;
			bool flag = this.field.getWidth() + delta < 0;
			if (flag)
			{
				delta = -this.field.getWidth();
			}
			ReportHelpers.SetPositionX(this.field, i);
			ReportHelpers.GrowWidth(this.field, delta);
		}

		public override int Top()
		{
			return this.field.getY();
		}

		public override void SetTop(int i)
		{
			int delta = this.field.getY() - i;
			ReportHelpers.SetPositionY(this.field, i);
			ReportHelpers.AddHeight(this.field, delta);
		}

		public override int getX2()
		{
			return this.field.getX() + this.field.getWidth();
		}

		public override void setX2(int x2)
		{
			// The delta is x2 minus the current right edge: x 100, width 50 and x2 170 give 20.
			int delta = x2 - this.field.getX() - this.field.getWidth();
			ReportHelpers.GrowWidth(this.field, delta);
		}

		public override int getY2()
		{
			return this.field.getY() + this.field.getHeight();
		}

		public override void setY2(int y2)
		{
			int delta = y2 - this.field.getY() - this.field.getHeight();
			ReportHelpers.AddHeight(this.field, delta);
		}

		private readonly FieldElement field;
	}
}
