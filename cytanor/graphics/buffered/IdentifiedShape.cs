using System;
using cytanor.lib.util;
using ikvm.@internal;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;

namespace cytanor.graphics.buffered
{
	/// <summary>A shape that delegates to a source shape and carries an optional integer identifier.
	/// 
	/// </summary>
	public class IdentifiedShape : java.lang.Object, Shape
	{
		//	 Oeffentliche Methoden 
		/// <returns> the identifier for this shape or null for a shape without identifier.
		/// 
		/// </returns>
		public virtual java.lang.Integer getIdentifier()
		{
			// May be null; callers must check before unboxing.
			return identifier;
		}
		
		/// <seealso cref="Shape.getBounds()"/>
		/// <returns> The smallest rectange that includes this shape.
		/// 
		/// </returns>
		public virtual Rectangle getBounds()
		{
			return shape.getBounds();
		}
		
		/// <seealso cref="Shape.getBounds2D()"/>
		/// <returns> The smallest accurate rectange that includes this shape.
		/// 
		/// </returns>
		public virtual Rectangle2D getBounds2D()
		{
			return shape.getBounds2D();
		}
		
		/// <seealso cref="Shape.contains(double, double)"/>
		/// <returns> True if the put coordinates are inside this shape.
		/// 
		/// </returns>
		public virtual bool contains(double x, double y)
		{
			return shape.contains(x, y);
		}
		
		/// <param name="p">the coordinates of a point.
		/// </param>
		/// <seealso cref="Shape.contains(double, double)"/>
		/// <returns> True if the put coordinates are inside this shape.
		/// 
		/// </returns>
		public virtual bool contains(Point2D p)
		{
			return shape.contains(p);
		}
		
		/// <seealso cref="Shape.intersects(double, double, double, double)"/>
		/// <returns> True if a part of the shape intersects with the put rectangle.
		/// 
		/// </returns>
		public virtual bool intersects(double x, double y, double w, double h)
		{
			return shape.intersects(x, y, w, h);
		}
		
		/// <seealso cref="Shape.intersects(Rectangle2D)"/>
		/// <returns> True if a part of the shape intersects with the put rectangle.
		/// 
		/// </returns>
		public virtual bool intersects(Rectangle2D r)
		{
			return shape.intersects(r);
		}
		
		/// <seealso cref="Shape.contains(double, double, double, double)"/>
		/// <returns> True if the put rectangle is inside the shape.
		/// 
		/// </returns>
		public virtual bool contains(double x, double y, double w, double h)
		{
			return shape.contains(x, y, w, h);
		}
		
		/// <seealso cref="Shape.contains(Rectangle2D)"/>
		/// <returns> True if the put rectangle is inside the shape.
		/// 
		/// </returns>
		public virtual bool contains(Rectangle2D r)
		{
			return shape.contains(r);
		}
		
		/// <seealso cref="Shape.getPathIterator(AffineTransform)"/>
		/// <returns> An top down iterator over all points of the path.
		/// 
		/// </returns>
		public virtual PathIterator getPathIterator(AffineTransform at)
		{
			return shape.getPathIterator(at);
		}
		
		/// <seealso cref="Shape.getPathIterator(AffineTransform, double)"/>
		/// <returns> An top down iterator over all points of a flat path.
		/// 
		/// </returns>
		public virtual PathIterator getPathIterator(AffineTransform at, double flatness)
		{
			return shape.getPathIterator(at, flatness);
		}
		
		
		public override bool equals(System.Object obj)
		{
			// Equality is delegated to the wrapped shape; another IdentifiedShape is first unwrapped
			// to its source shape.
			if (obj is IdentifiedShape)
			{
				obj = ((IdentifiedShape) obj).shape;
			}
			return shape.Equals(obj);
		}
		
		public override int hashCode()
		{
			// Hash comes from the wrapped shape only, which keeps it consistent with equals above.
			return shape.GetHashCode();
		}
		
		//	 Instanzvariablen 
		private Shape shape;
		private java.lang.Integer identifier;
		
		// Konstruktoren
		/// <param name="s">The source shape, can be null, then infinity is used.
		/// </param>
		/// <param name="i">An Integer identifier, can be null.
		/// </param>
		public IdentifiedShape(Shape s, java.lang.Integer i)
		{
			// The identifier plays no part in equals or hashCode, so two shapes differing only by
			// identifier compare equal.
			shape = s;
			if (s == null)
			{
				// Substitutes a rectangle from -MaxValue/2 extending MaxValue in each direction,
				// so a null source shape contains and intersects practically everything.
				shape = new Rectangle2D.Double(- 8.988465674311579E+307, - 8.988465674311579E+307, double.MaxValue, double.MaxValue);
			}
			identifier = i;
		}
	}
}
