/*
 * Represents one cell of a surface as eight homogeneous points, either taken from four Bar3D
 * objects or passed in directly, along with the cell's row and column. ShapeCode returns 0 until
 * AssignShapeCode is called with the grid size, because the field keeps its default until then.
 */
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	public class SurfacePatch : Object
	{

		/// <summary>
		/// Indexes 0 to 3 hold the bottom points and 4 to 7 the top points, in the order the bars
		/// were passed.
		/// </summary>
		private Point4D[] corners;

		private int shapeCode;

		private int row;

		private int column;

		[LineNumberTable(104)]
		public virtual int getColumn() => this.column;

		[LineNumberTable(97)]
		public virtual int getRow() => this.row;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			105,
			109,
			111,
			111,
			111,
			112,
			111,
			111,
			111,
			112,
			109,
			109
		})]
		public SurfacePatch(Bar3D first, Bar3D second, Bar3D third, Bar3D fourth)
		{
			this.corners = new Point4D[8];
			this.corners[0] = first.GetBottomCenter();
			this.corners[1] = second.GetBottomCenter();
			this.corners[2] = third.GetBottomCenter();
			this.corners[3] = fourth.GetBottomCenter();
			this.corners[4] = first.GetTopCenter();
			this.corners[5] = second.GetTopCenter();
			this.corners[6] = third.GetTopCenter();
			this.corners[7] = fourth.GetTopCenter();
			// The position comes from the first bar only; the rows and columns of the other three
			// bars are not compared.
			this.row = first.getRow();
			this.column = first.getColumn();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			105,
			102,
			145,
			104,
			104,
			104
		})]
		public SurfacePatch(Point4D[] points, int row, int column)
		{
			if (points.Length != 8)
			{
				string message = "The length of 'points' must be 8";
				throw new IllegalArgumentException(message);
			}
			// The caller's array itself is kept, so later writes to it change this patch's
			// corners.
			this.corners = points;
			this.row = row;
			this.column = column;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			162,
			111,
			159,
			7
		})]
		public virtual Point4D CornerAt(int i)
		{
			// Both constructors leave exactly eight corners, so the valid indexes are 0 to 7.
			if (i < 0 || i >= this.corners.Length)
			{
				string message = new StringBuilder().append("Illegal index of 'i:'").append(i).toString();
				throw new ArrayIndexOutOfBoundsException(message);
			}
			return this.corners[i];
		}

		[LineNumberTable(111)]
		public virtual int ShapeCode() => this.shapeCode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			104,
			104,
			100,
			100,
			109,
			103,
			141,
			141,
			103,
			100,
			106,
			103,
			138,
			170,
			100,
			106,
			103,
			138,
			200
		})]
		public virtual void AssignShapeCode(int rows, int columns)
		{
			int row = this.getRow();
			int column = this.getColumn();
			// Row 0 is tested before rows - 2, and column 0 before columns - 2. So when rows or
			// columns is 2, the first-row or first-column code wins.
			if (row == 0)
			{
				if (column == 0)
				{
					this.shapeCode = 7;
				}
				else
				{
					if (column == columns - 2)
					{
						this.shapeCode = 8;
					}
					else
					{
						this.shapeCode = 4;
					}
				}
			}
			else
			{
				// Example: with rows = 5 and columns = 4, the patch at row 3, column 2 matches
				// both rows - 2 and columns - 2 and gets code 6. Row 2, column 1 falls through to
				// code 0.
				if (row == rows - 2)
				{
					if (column == 0)
					{
						this.shapeCode = 5;
					}
					else
					{
						if (column == columns - 2)
						{
							this.shapeCode = 6;
						}
						else
						{
							this.shapeCode = 2;
						}
					}
				}
				else
				{
					if (column == 0)
					{
						this.shapeCode = 1;
					}
					else
					{
						if (column == columns - 2)
						{
							this.shapeCode = 3;
						}
						else
						{
							this.shapeCode = 0;
						}
					}
				}
			}
		}
	}
}
