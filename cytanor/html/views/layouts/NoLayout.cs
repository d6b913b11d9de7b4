/*
 * Layout for a box view that does no sizing. The layout steps do nothing, layout and getSpan hand
 * back an empty rectangle, and hit testing maps every point to model position 0 and finds no child
 * view.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using javax.swing.text;

namespace cytanor.html.views.layouts
{
	public class NoLayout : Layout
	{
		private new Rectangle span;

		[LineNumberTable(new byte[] { 159, 136, 130, 234, 57, 236, 72 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoLayout(BoxView view)
			: base(view)
		{
			span = new Rectangle();
		}

		[LineNumberTable(34)]
		public override Rectangle layout(bool hard)
		{
			// Nothing resizes the span, so it stays the empty Rectangle made in the constructor.
			return span;
		}

		[LineNumberTable(43)]
		public override void layoutWidth()
		{
		}

		[LineNumberTable(new byte[] { 159, 130, 130, 110 })]
		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			((Rectangle)a).height = 16;
			// The incoming shape must be a Rectangle. The line above sets its height to 16 on the
			// caller's own object, and that same object is returned.
			return a;
		}

		[LineNumberTable(60)]
		public override void preLayout()
		{
		}

		[LineNumberTable(68)]
		public override void predictWidth(int width)
		{
		}

		[LineNumberTable(75)]
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			return 0;
		}

		[LineNumberTable(84)]
		public override void layoutVerticalAlign(int align, int baselineOffset)
		{
		}

		[LineNumberTable(91)]
		public override ViewPositionInfo getViewForPosition(Point position, Rectangle a)
		{
			return null;
		}

		[LineNumberTable(99)]
		public override Rectangle getSpan()
		{
			return span;
		}

		[LineNumberTable(107)]
		protected internal override void calculateCollapsedMargins()
		{
		}
	}
}
