/*
 * A layout shape with no parent whose four edges all read as zero, making it a zero-sized box at
 * the origin.
 */
#pragma warning disable 108, 109
namespace cytanor.report.renderer.doc.layout.operations
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class EmptyBounds : cytanor.report.renderer.doc.layout.LayoutShape
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 139, 162, 108 })]
		public EmptyBounds() : base(null, false, false)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(23)]
		public override int Left()
		{
			// Only the getters are overridden here, and each returns 0 whatever setter calls are
			// made on the shape.
			return 0;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(31)]
		public override int Top()
		{
			return 0;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(39)]
		public override int getX2()
		{
			return 0;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(47)]
		public override int getY2()
		{
			return 0;
		}
	}
}
