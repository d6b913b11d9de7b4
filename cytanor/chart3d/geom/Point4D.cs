/*
 * Represents a point in homogeneous coordinates (x, y, z, w). Every operation returns a new
 * instance through FromComponents, and the private constructor is the only place the fields are
 * set. Cartesian values are the first three components divided by w. VectorTo works with those
 * values, while the Offset methods change the raw components.
 */
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	public class Point4D : Object
	{
		internal static Point4D OriginPoint;

		private double x;

		private double y;

		private double z;

		private double w;

		/// <summary>
		/// Adds offset to the raw y without scaling by w, so for w = 2 the Cartesian y moves by
		/// only offset / 2. OffsetX and OffsetZ behave the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(101)]
		public virtual Point4D OffsetY(double offset) => Point4D.FromComponents(this.x, this.y + offset, this.z, this.w);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			107,
			110,
			111,
			109
		})]
		public virtual Point4D CenterY()
		{
			double size = 2d;
			double max = size / 2d;
			double min = -size / 2d;
			// With min = -1 and max = 1 this reduces to -y: for example, y = 0.3 gives 1 - (0.3 +
			// 1) = -0.3. The x, z and w components are kept.
			double mirroredY = max - (this.Y() - min);
			return Point4D.FromComponents(this.X(), mirroredY, this.Z(), this.W());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(114)]
		public static Point4D FromCoords(double d1, double d2, double d3) => new Point4D(d1, d2, d3, 1f);

		[LineNumberTable(36)]
		public virtual double X() => this.x;

		[LineNumberTable(41)]
		public virtual double Y() => this.y;

		[LineNumberTable(46)]
		public virtual double Z() => this.z;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(94)]
		public virtual Point4D OffsetX(double offset) => Point4D.FromComponents(this.x + offset, this.y, this.z, this.w);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(108)]
		public virtual Point4D OffsetZ(double offset) => Point4D.FromComponents(this.x, this.y, this.z + offset, this.w);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(119)]
		public static Point4D FromComponents(double d1, double d2, double d3, double d4) => new Point4D(d1, d2, d3, d4);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			66,
			108
		})]
		public virtual Point4D MoveAlong(double distance, Vector3 direction)
		{
			// Scaling by w keeps the Cartesian step equal to distance. With w = 2 and distance 3,
			// the raw x grows by 6 * direction.X(), which is 3 * direction.X() after division by
			// w.
			double num = distance * this.w;
			return Point4D.FromComponents(this.x + num * direction.X(), this.y + num * direction.Y(), this.z + num * direction.Z(), this.w);
		}

		[LineNumberTable(51)]
		public virtual double W() => this.w;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			104,
			121,
			121,
			121
		})]
		public virtual Vector3 VectorTo(Point4D other)
		{
			double num = other.w;
			// The result is this point minus other in Cartesian terms, so it points from other to
			// this. A w of 0 on either point gives infinite or NaN components.
			double dx = this.x / this.w - other.x / num;
			double dy = this.y / this.w - other.y / num;
			double dz = this.z / this.w - other.z / num;
			return Vector3.Create(dx, dy, dz);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105,
			106,
			106,
			106,
			107
		})]
		private Point4D(double x, double y, double z, double w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(138)]
		public override string toString() => new StringBuilder().append("(").append(this.x).append(",").append(this.y).append(",").append(this.z).append(",").append(this.w).append(")").toString();

		[LineNumberTable(13)]
		static Point4D()
		{
			// The origin has w = 1, so dividing by w in VectorTo gives plain (0,0,0).
			Point4D.OriginPoint = new Point4D(0f, 0f, 0f, 1f);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Point4D Origin
		{
			[HideFromJava]
			get
			{
				return Point4D.OriginPoint;
			}
		}
	}
}
