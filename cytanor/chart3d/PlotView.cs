/*
 * Holds a Plot3D together with two rectangles: the bounds given to the constructor and a separate
 * view rectangle. The accessors return the stored references unchanged, with no checks.
 */
using java.awt.geom;
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.chart3d;

namespace cytanor.chart3d
{

	[SourceFile("SourceFile")]
	public class PlotView : Object
	{

		private Plot3D plot;

		private Rectangle2D bounds;

		/// <summary>
		/// The constructor does not set this, so ViewBounds returns null until SetViewBounds has
		/// run.
		/// </summary>
		private Rectangle2D viewBounds;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105,
			104,
			104
		})]
		public PlotView(Plot3D plot, Rectangle2D bounds)
		{
			this.plot = plot;
			this.bounds = bounds;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			104
		})]
		public virtual void SetViewBounds(Rectangle2D viewBounds)
		{
			this.viewBounds = viewBounds;
		}

		[LineNumberTable(36)]
		public virtual Plot3D Plot() => this.plot;

		[LineNumberTable(43)]
		public virtual Rectangle2D Bounds() => this.bounds;

		[LineNumberTable(58)]
		public virtual Rectangle2D ViewBounds() => this.viewBounds;
	}
}
