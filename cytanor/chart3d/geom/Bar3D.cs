/*
 * An axis-aligned box for the bar at a given row and column. Its eight corners are computed once,
 * from an origin, a width along X, a depth along Y and a height along Z. The size has no setters,
 * so the corners stay consistent with it. The stored value is kept separately and plays no part in
 * the geometry.
 */
using java.lang;

namespace cytanor.chart3d.geom
{
	public class Bar3D : java.lang.Object
	{
		private int row;

		private int column;

		private Point4D origin;

		private double width;

		private double depth;

		private double height;

		private Point4D[] corners;

		private double value;

		public Bar3D(int row, int column, Point4D origin, double width, double depth, double height)
		{
			this.row = row;
			this.column = column;
			this.origin = origin;
			this.width = width;
			this.depth = depth;
			this.height = height;
			this.corners = new Point4D[8];
			this.ComputeCorners();
		}

		private void ComputeCorners()
		{
			// Corners 0 to 3 lie in the plane at the origin's Y, ordered top-left, bottom-left,
			// bottom-right, top-right in X and Z. Corners 4 to 7 repeat that order at Y plus
			// depth.
			this.corners[0] = Point4D.FromCoords(this.origin.X(), this.origin.Y(), this.origin.Z() + this.height);
			this.corners[1] = Point4D.FromCoords(this.origin.X(), this.origin.Y(), this.origin.Z());
			this.corners[2] = Point4D.FromCoords(this.origin.X() + this.width, this.origin.Y(), this.origin.Z());
			this.corners[3] = Point4D.FromCoords(this.origin.X() + this.width, this.origin.Y(), this.origin.Z() + this.height);
			this.corners[4] = Point4D.FromCoords(this.origin.X(), this.origin.Y() + this.depth, this.origin.Z() + this.height);
			this.corners[5] = Point4D.FromCoords(this.origin.X(), this.origin.Y() + this.depth, this.origin.Z());
			this.corners[6] = Point4D.FromCoords(this.origin.X() + this.width, this.origin.Y() + this.depth, this.origin.Z());
			this.corners[7] = Point4D.FromCoords(this.origin.X() + this.width, this.origin.Y() + this.depth, this.origin.Z() + this.height);
		}

		public virtual double GetWidth()
		{
			return this.width;
		}

		public virtual double GetDepth()
		{
			return this.depth;
		}

		public virtual double GetHeight()
		{
			return this.height;
		}

		/// <summary>
		/// Any index outside 0 to 7 throws instead of returning null.
		/// </summary>
		public virtual Point4D GetCorner(int i)
		{
			if (i >= 0 && i < this.corners.Length)
			{
				return this.corners[i];
			}
			else
			{
				throw new ArrayIndexOutOfBoundsException("Illegal index of 'i:'" + i);
			}
		}

		public virtual int getColumn()
		{
			return this.column;
		}

		public virtual int getRow()
		{
			return this.row;
		}

		public virtual Point4D GetTopCenter()
		{
			// Takes corner 5, which is (origin X, origin Y plus depth, origin Z), and offsets it
			// by half the width in X and half the height in Z. GetBottomCenter does the same from
			// corner 1, which lies at the origin's Y.
			return this.GetCorner(5).OffsetX(this.GetWidth() / 2.0).OffsetZ(this.GetHeight() / 2.0);
		}

		public virtual Point4D GetBottomCenter()
		{
			return this.GetCorner(1).OffsetX(this.GetWidth() / 2.0).OffsetZ(this.GetHeight() / 2.0);
		}

		public virtual double getValue()
		{
			return this.value;
		}

		public virtual void setValue(double value)
		{
			this.value = value;
		}

		public virtual Bar3D CopyShifted()
		{
			// The copy keeps the row, column and size but takes its Y from the origin's CenterY()
			// minus the depth. The value is not copied, so the new bar's value starts at 0.
			Point4D shiftedOrigin = Point4D.FromCoords(this.origin.X(), this.origin.CenterY().Y() - this.GetDepth(), this.origin.Z());
			return new Bar3D(this.getRow(), this.getColumn(), shiftedOrigin, this.GetWidth(), this.GetDepth(), this.GetHeight());
		}
	}
}
