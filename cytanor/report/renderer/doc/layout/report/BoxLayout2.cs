/*
 * Adapts a report Box to LayoutShape so layout passes can read and move its edges, reading every
 * coordinate from the box.
 */
namespace cytanor.report.renderer.doc.layout.report
{
	public class BoxLayout2 : LayoutShape
	{
		public BoxLayout2(LayoutShape parent, Box b) : base(parent, true, false)
		{
			this.box = b;
		}
		public override int Left()
		{
			return this.box.getX();
		}
		/// <summary>
		/// Left and top moves go through ReportHelpers, while right and bottom edges are set on the
		/// box directly.
		/// </summary>
		public override void SetLeft(int i)
		{
			ReportHelpers.SetPositionX(this.box, i);
		}
		public override int Top()
		{
			return this.box.getY();
		}
		public override void SetTop(int i)
		{
			ReportHelpers.SetPositionY(this.box, i);
		}
		public override int getX2()
		{
			return this.box.getX2();
		}
		public override void setX2(int x2)
		{
			this.box.setX2(x2);
		}
		public override int getY2()
		{
			return this.box.getY2();
		}
		public override void setY2(int y2)
		{
			this.box.setY2(y2);
		}
		private Box box;
	}
}
