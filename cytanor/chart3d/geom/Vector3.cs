/*
 * Immutable vector of three doubles with length, scaling, normalization, dot and cross products,
 * value equality and Java serialization. Its fields are set only by construction or
 * deserialization. Scale and Normalize can therefore return the same instance instead of a copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public class Vector3 : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private double x;

		private double y;

		private double z;

		// Shared formatter with at most two decimals and at least one integer digit: 2.0 prints as
		// 2 and 1.0/3 as 0.33.
		private static java.text.DecimalFormat decimalFormat;

		[LineNumberTable(119)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector3 Create(double d1, double d2, double d3)
		{
			return new Vector3(d1, d2, d3);
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 130, 105, 106, 106, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Vector3(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		[LineNumberTable(53)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double Length()
		{
			return global::System.Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 106, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Vector3 Scale(double factor)
		{
			// A factor of exactly 1 returns this instead of allocating an equal vector.
			if (factor == 1.0)
			{
				return this;
			}
			return Create(factor * this.x, factor * this.y, factor * this.z);
		}

		[LineNumberTable(38)]
		public virtual double X()
		{
			return this.x;
		}

		[LineNumberTable(43)]
		public virtual double Y()
		{
			return this.y;
		}

		[LineNumberTable(48)]
		public virtual double Z()
		{
			return this.z;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 105, 105, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Vector3 Normalize()
		{
			double length = Length();
			// A zero vector has no direction, so it comes back unchanged instead of being divided
			// by zero. (3, 0, 4) has length 5 and becomes (0.6, 0, 0.8).
			if (length == 0.0)
			{
				return this;
			}
			return Scale(1.0 / length);
		}

		[LineNumberTable(70)]
		public virtual double Dot(Vector3 c)
		{
			return this.x * c.x + this.y * c.y + this.z * c.z;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		public virtual Vector3 Cross(Vector3 c)
		{
			// Right-handed cross product: (1, 0, 0) crossed with (0, 1, 0) gives (0, 0, 1).
			return Create(this.y * c.z - this.z * c.y, this.z * c.x - this.x * c.z, this.x * c.y - this.y * c.x);
		}

		[LineNumberTable(130)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Components are separated by spaces inside parentheses, for example (1 0.5 0.33).
			return new java.lang.StringBuilder().append("(").append(Vector3.decimalFormat.format(this.x))
				.append(" ")
				.append(Vector3.decimalFormat.format(this.y))
				.append(" ")
				.append(Vector3.decimalFormat.format(this.z))
				.append(")")
				.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 130, 105, 104, 111, 131, 111,
			131, 111, 131, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object objThat)
		{
			// Components are compared exactly with ==, so NaN components make a vector unequal to
			// itself, and 0.0 equals -0.0.
			if (objThat is Vector3)
			{
				Vector3 c = (Vector3)objThat;
				if (X() != c.X())
				{
					return false;
				}
				if (Y() != c.Y())
				{
					return false;
				}
				if (Z() != c.Z())
				{
					return false;
				}
				return true;
			}
			return false;
		}

		[LineNumberTable(160)]
		public override int hashCode()
		{
			// Truncates the sum of the coordinates to int. Equal vectors give equal hashes, though
			// (0.4, 0.4, 0) and (0, 0, 0) both give 0.
			return ByteCodeHelper.d2i(x + y + z);
		}

		[LineNumberTable(122)]
		static Vector3()
		{
			Vector3.decimalFormat = new java.text.DecimalFormat("#0.##");
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected Vector3(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
