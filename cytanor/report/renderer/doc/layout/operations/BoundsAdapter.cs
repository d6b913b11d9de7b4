/*
 * Presents a StartBox, which stores a position plus a width and height, as a layout shape with
 * four edges. Left and top read the position directly, while right and bottom are derived as
 * position plus size. Every setter rewrites the box so that only the edge it names moves and the
 * opposite edge stays put.
 */
#pragma warning disable 109
namespace cytanor.report.renderer.doc.layout.operations
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class BoundsAdapter : cytanor.report.renderer.doc.layout.LayoutShape
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private cytanor.report.renderer.doc.controller.StartBox box;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 66, 108, 104 })]
		public BoundsAdapter(cytanor.report.renderer.doc.layout.LayoutShape parent, cytanor.report.renderer.doc.controller.StartBox box) : base(parent, true, false)
		{
			this.box = box;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(29)]
		public override int Left()
		{
			return this.box.getX();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 98, 111, 109, 123 })]
		public override void SetLeft(int i)
		{
			// Moving the left edge keeps the right edge fixed by growing the width by the distance
			// x moved left. For example, with x 10 and width 30 (right edge 40), SetLeft(4) gives
			// delta 6, x 4 and width 36, so the right edge stays at 40.
			int delta = this.box.getX() - i;
			this.box.setX(i);
			this.box.setWidth(this.box.getWidth() + delta);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(47)]
		public override int Top()
		{
			return this.box.getY();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 162, 111, 109, 123 })]
		public override void SetTop(int i)
		{
			// The same rule applies vertically: the bottom edge stays where it was while the top
			// moves.
			int delta = this.box.getY() - i;
			this.box.setY(i);
			this.box.setHeight(this.box.getHeight() + delta);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(65)]
		public override int getX2()
		{
			// The right edge is not stored; it is derived from the position and width.
			return this.box.getX() + this.box.getWidth();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 98, 123 })]
		public override void setX2(int x2)
		{
			// Only the width changes, so the left edge stays in place; for example, x 10 and
			// setX2(25) give width 15.
			this.box.setWidth(x2 - this.box.getX());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(81)]
		public override int getY2()
		{
			return this.box.getY() + this.box.getHeight();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 98, 123 })]
		public override void setY2(int y2)
		{
			// Height is recomputed from the current top, which keeps the top edge in place.
			this.box.setHeight(y2 - this.box.getY());
		}
	}
}
