/*
 * A concrete shape that keeps its four coordinates in fields and overrides the setters, which
 * throw in LayoutShape, so edge moves can rewrite them.
 */
using IKVM.Attributes;

namespace cytanor.report.renderer.doc.layout
{
	[SourceFile("c.java")]
	public partial class FixedShape : LayoutShape
	{
		/// <summary>
		/// left and x2 are measured from the parent's absolute left, and top and y2 from its
		/// absolute top; LayoutShape adds those offsets.
		/// </summary>
		private int left;

		private int top;

		private int x2;

		private int y2;

		public FixedShape(LayoutShape parent, int left, int top, int x2, int y2, bool movable, bool stretchable)
			: base(parent, movable, stretchable)
		{
			this.left = left;
			this.top = top;
			this.x2 = x2;
			this.y2 = y2;
		}

		[LineNumberTable(47)]
		public override int Left()
		{
			return left;
		}

		[LineNumberTable(new byte[] { 159, 129, 162, 104 })]
		public override void SetLeft(int _x1)
		{
			this.left = _x1;
		}

		[LineNumberTable(63)]
		public override int Top()
		{
			return top;
		}

		[LineNumberTable(new byte[] { 159, 125, 162, 104 })]
		public override void SetTop(int _y1)
		{
			this.top = _y1;
		}

		[LineNumberTable(79)]
		public override int getX2()
		{
			return x2;
		}

		[LineNumberTable(new byte[] { 159, 121, 162, 104 })]
		public override void setX2(int x2)
		{
			this.x2 = x2;
		}

		[LineNumberTable(95)]
		public override int getY2()
		{
			return y2;
		}

		[LineNumberTable(new byte[] { 159, 117, 162, 104 })]
		public override void setY2(int y2)
		{
			this.y2 = y2;
		}
	}
}
