/*
 * Holds a polygon's points along with an optional paint and position, both null until set. The
 * list is stored as given, not copied. The varargs constructor wraps its array with Arrays.asList,
 * so that list is fixed-size, and the no-argument form yields an empty one.
 */
using java.awt;
using java.util;

namespace cytanor.chart3d.geom
{
	public class Polygon3D : java.lang.Object
	{
		private List points;

		private Paint paint;

		private Point4D position;

		public Polygon3D(params Point4D[] points)
			: this(Arrays.asList(points), null)
		{
		}

		public Polygon3D(List points, Paint paint)
		{
			this.points = points;
			this.paint = paint;
		}

		public Polygon3D()
			: this(new Point4D[0])
		{
		}

		public Polygon3D(List points)
			: this(points, null)
		{
		}

		public virtual List GetItems()
		{
			return this.points;
		}

		public virtual void setPaint(Paint paint)
		{
			this.paint = paint;
		}

		public virtual Paint getPaint()
		{
			return this.paint;
		}

		public virtual void SetPosition(Point4D position)
		{
			this.position = position;
		}

		public virtual Point4D GetPosition()
		{
			return this.position;
		}
	}
}
