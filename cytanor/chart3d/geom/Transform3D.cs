/*
 * Represents a 4x4 matrix stored as 16 doubles in row order, used to build and chain 3D
 * transforms. The factory methods produce translation, scaling, camera (LookAt) and perspective
 * (Frustum) matrices. Multiply or Precede combine them, and TransformPoint applies the result to a
 * Point4D as matrix times column vector. No method here changes values after construction; each
 * operation builds a new instance.
 */
using java.awt.geom;
using java.text;
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	public class Transform3D : Object
	{
		internal static Transform3D IdentityMatrix;

		private static DecimalFormat ValueFormat;

		/// <summary>
		/// Row-major layout: index 4*r + c holds row r, column c, so entries 3, 7 and 11 form the
		/// translation column.
		/// </summary>
		private double[] values;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(102)]
		public static Transform3D Translation(double x, double y, double z) => new Transform3D(new double[]
		{
			1f,
			0f,
			0f,
			x,
			0f,
			1f,
			0f,
			y,
			0f,
			0f,
			1f,
			z,
			0f,
			0f,
			0f,
			1f
		});

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public static Transform3D Scaling(double x, double y, double z) => new Transform3D(new double[]
		{
			x,
			0f,
			0f,
			0f,
			0f,
			y,
			0f,
			0f,
			0f,
			0f,
			z,
			0f,
			0f,
			0f,
			0f,
			1f
		});

		/// <summary>
		/// Returns other × this. Because TransformPoint multiplies a column vector, the combined
		/// transform applies this first and then other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(62)]
		public virtual Transform3D Precede(Transform3D other) => other.Multiply(this);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			130,
			115,
			124
		})]
		public static Transform3D Frustum(double left, double right, double bottom, double top, double near, double far)
		{
			// After division by w, these depth terms map z = -near to -1 and z = -far to 1. For
			// example, near 1 and far 3 give -2 and -3, so z = -3 yields (6 - 3) / 3 = 1.
			double depthScale = -(far + near) / (far - near);
			double depthOffset = -2d * far * near / (far - near);
			// The last row makes the output w equal to -z, which supplies the perspective divide.
			// Equal left and right, equal bottom and top, or equal near and far divide by zero.
			return Transform3D.Create(new double[]
			{
				2d * near / (right - left),
				0f,
				(right + left) / (right - left),
				0f,
				0f,
				2d * near / (top - bottom),
				(top + bottom) / (top - bottom),
				0f,
				0f,
				0f,
				depthScale,
				depthOffset,
				0f,
				0f,
				-1,
				0f
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			130,
			105,
			105,
			105,
			109,
			105,
			105,
			105,
			108,
			127,
			16,
			127,
			16,
			255,
			51,
			61
		})]
		public static Transform3D LookAt(Point4D eye, Point4D target, Vector3 up)
		{
			// VectorTo returns this minus other, so forward runs from target to eye. The third
			// output axis therefore points back toward the viewer, matching the negative-z depth
			// that Frustum expects.
			Vector3 forward = eye.VectorTo(target);
			Vector3 right = up.Cross(forward);
			Vector3 upAxis = forward.Cross(right);
			// This is the eye's Cartesian position. The fourth column holds minus its dot product
			// with each axis, which moves the eye to (0,0,0) when the three axes are unit length
			// and perpendicular.
			Vector3 eyeOffset = eye.VectorTo(Point4D.OriginPoint);
			Vector3 forwardUnit = forward.Normalize();
			Vector3 rightUnit = right.Normalize();
			Vector3 upUnit = upAxis.Normalize();
			return Transform3D.Create(new double[]
			{
				rightUnit.X(),
				rightUnit.Y(),
				rightUnit.Z(),
				-eyeOffset.Dot(rightUnit),
				upUnit.X(),
				upUnit.Y(),
				upUnit.Z(),
				-eyeOffset.Dot(upUnit),
				forwardUnit.X(),
				forwardUnit.Y(),
				forwardUnit.Z(),
				-eyeOffset.Dot(forwardUnit),
				0f,
				0f,
				0f,
				1f
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			105,
			105,
			105,
			137,
			159,
			16,
			159,
			16,
			159,
			19,
			191,
			20
		})]
		public virtual Point4D TransformPoint(Point4D point)
		{
			double x = point.X();
			double y = point.Y();
			double z = point.Z();
			double w = point.W();
			// Each output component is one matrix row dotted with (x, y, z, w). Nothing is divided
			// by the resulting w, so callers receive raw homogeneous output.
			double resultX = this.values[0] * x + this.values[1] * y + this.values[2] * z + this.values[3] * w;
			double resultY = this.values[4] * x + this.values[5] * y + this.values[6] * z + this.values[7] * w;
			double resultZ = this.values[8] * x + this.values[9] * y + this.values[10] * z + this.values[11] * w;
			double resultW = this.values[12] * x + this.values[13] * y + this.values[14] * z + this.values[15] * w;
			return Point4D.FromComponents(resultX, resultY, resultZ, resultW);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			105,
			104
		})]
		private Transform3D(double[] values)
		{
		    this.values = values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			106,
			177
		})]
		public static Transform3D Create(double[] darr)
		{
			// The accepted array is stored without copying, so later writes to it change this
			// transform.
			if (darr == null || darr.Length != 16)
			{
				string message = "Transform.create expects an array with 16 values, given in row order.";
				throw new IllegalArgumentException(message);
			}
			return new Transform3D(darr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			105,
			107,
			103,
			117,
			135,
			55,
			173,
			229,
			57,
			234,
			73
		})]
		public virtual Transform3D Multiply(Transform3D other)
		{
			double[] result = new double[16];
			// For index i, rowIndex walks row i / 4 of this while columnIndex steps down column i
			// % 4 of other in steps of 4. For example, i = 6 sums this[4..7] times other[2],
			// other[6], other[10] and other[14].
			for (int index = 0; index < result.Length; index++)
			{
				double sum = 0f;
				int rowIndex = index / 4 * 4;
				for (int columnIndex = index % 4; columnIndex < 16; columnIndex += 4)
				{
					sum += this.values[rowIndex] * other.values[columnIndex];
					rowIndex++;
				}
				result[index] = sum;
			}
			return new Transform3D(result);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			101,
			98,
			108,
			112,
			111,
			113,
			143,
			141,
			250,
			57,
			234,
			73,
			109
		})]
		public override string toString()
		{
			// Produces "^" followed by four bracketed rows separated by spaces, each value with
			// two decimals. For example, the identity begins "^[1.00,0.00,0.00,0.00] [0.00,1.00,".
			StringBuilder stringBuilder = new StringBuilder("^");
			for (int i = 0; i < this.values.Length; i++)
			{
				if (i % 4 == 0)
				{
					if (i > 0)
					{
						stringBuilder.append("] ");
					}
					stringBuilder.append("[");
				}
				else
				{
					stringBuilder.append(",");
				}
				stringBuilder.append(Transform3D.ValueFormat.format(this.values[i]));
			}
			stringBuilder.append("]");
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			255,
			122,
			70
		})]
		static Transform3D()
		{
			// This single instance is what the Identity property returns.
			Transform3D.IdentityMatrix = new Transform3D(new double[]
			{
				1f,
				0f,
				0f,
				0f,
				0f,
				1f,
				0f,
				0f,
				0f,
				0f,
				1f,
				0f,
				0f,
				0f,
				0f,
				1f
			});
			Transform3D.ValueFormat = new DecimalFormat("#0.00");
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Transform3D Identity
		{
			[HideFromJava]
			get
			{
				return Transform3D.IdentityMatrix;
			}
		}
		
	}
}
