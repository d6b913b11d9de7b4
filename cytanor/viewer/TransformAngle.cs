namespace cytanor.viewer
{
	public class TransformAngle : global::java.lang.Object
	{
		internal TransformAngle()
		{
		}

		/// <summary>
		/// Maps the unit x vector through the transform, ignoring translation, and normalizes it.
		/// atan2 of its y and x parts gives the angle in radians, in the range -pi to pi.
		/// A transform that collapses the vector to zero length divides by
		/// zero.
		/// </summary>
		public static double GetRotationAngle(global::java.awt.geom.AffineTransform at)
		{
			global::java.awt.geom.Point2D.Float origin = new global::java.awt.geom.Point2D.Float(0f, 0f);
			global::java.awt.geom.Point2D.Float unit = new global::java.awt.geom.Point2D.Float(1f, 0f);
			at.transform(origin, origin);
			at.transform(unit, unit);
			global::java.awt.geom.Point2D.Float direction = new global::java.awt.geom.Point2D.Float((float)(unit.getX() - origin.getX()), (float)(unit.getY() - origin.getY()));
			global::java.awt.geom.AffineTransform.getScaleInstance(1f / direction.distance(0.0, 0.0), 1f / direction.distance(0.0, 0.0)).transform(direction, direction);
			return global::java.lang.Math.atan2(direction.getY(), direction.getX());
		}
	}
}
