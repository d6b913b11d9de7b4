/*
 * An integer page point whose coordinates are set once by the constructor and read through the
 * IPositioned getters; the class offers no way to change them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.renderer.pdf.model.report
{
	[SourceFile("SourceFile")]
	public class PagePoint : Object, IPositioned
	{
		private int x;

		private int y;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			105,
			104,
			104
		})]
		public PagePoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		[LineNumberTable(28)]
		public virtual int getX()
		{
			return this.x;
		}

		[LineNumberTable(36)]
		public virtual int getY()
		{
			return this.y;
		}
	}
}
