/*
 * Wraps a line element and classifies it once, at construction, as horizontal when its two y
 * coordinates match; every other line counts as vertical. Edges map straight onto the line's own
 * coordinates.
 */
using cytanor.report;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class LineLayoutItem : LayoutShape
	{
		public LineLayoutItem(LayoutShape parent, Line l) : base(parent, true, false)
		{
			this.line = l;
			this.isHorizontal = (l.getY() == l.getY2());
		}

		/// <summary>
		/// Along the line the preferred size is its length; across it, the size is 30 per unit of
		/// line width with a floor of 30, so width 2 gives 60 and width 0 gives 30.
		/// </summary>
		public override int GetPreferredWidth()
		{
			int result;
			if (this.isHorizontal)
			{
				result = this.line.getX2() - this.line.getX();
			}
			else
			{
				result = global::java.lang.Math.max(this.line.getLineWidth() * 30, 30);
			}
			return result;
		}

		public override int GetPreferredHeight()
		{
			int result;
			if (this.isHorizontal)
			{
				result = global::java.lang.Math.max(this.line.getLineWidth() * 30, 30);
			}
			else
			{
				result = this.line.getY2() - this.line.getY();
			}
			return result;
		}

		public override int Left()
		{
			return this.line.getX();
		}

		public override void SetLeft(int i)
		{
			// Only the start point moves here; no width delta is applied, unlike for text and
			// fields.
			ReportHelpers.SetPositionX(this.line, i);
		}

		public override int Top()
		{
			return this.line.getY();
		}

		public override void SetTop(int i)
		{
			ReportHelpers.SetPositionY(this.line, i);
		}

		public override int getX2()
		{
			return this.line.getX2();
		}

		public override void setX2(int x2)
		{
			this.line.setX2(x2);
		}

		public override int getY2()
		{
			return this.line.getY2();
		}

		public override void setY2(int y2)
		{
			this.line.setY2(y2);
		}

		private readonly Line line;

		private readonly bool isHorizontal;
	}
}
