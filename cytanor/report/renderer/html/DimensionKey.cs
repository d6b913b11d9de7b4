/*
 * DimensionKey is a value key built from width, height and depth, with an optional label that
 * plays no part in equality. Equality compares all three numbers, and the hash is worked out on
 * first use and then reused.
 */
using System;

namespace cytanor.report.renderer.html
{
	public class DimensionKey : global::java.lang.Object
	{
		private readonly int width;

		private readonly int height;

		private readonly int depth;

		private int hash;

		private string label;

		public virtual string GetLabel()
		{
			return label;
		}

		public virtual void SetLabel(string str)
		{
			label = str;
		}

		public DimensionKey(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (!(obj is DimensionKey))
			{
				return false;
			}
			DimensionKey other = (DimensionKey)obj;
			return width == other.width && height == other.height && depth == other.depth;
		}

		public override int hashCode()
		{
			// A zero field means the hash has not been worked out yet. A key whose real hash is 0
			// is worked out again on every call, with the same result.
			if (hash == 0)
			{
				hash = width;
				hash = 31 * hash + height;
				// A depth of -1 is left out of the hash. For example, width 2, height 3 and depth
				// -1 give 2*31+3 = 65.
				if (depth != -1)
				{
					hash = 31 * hash + depth;
				}
			}
			return hash;
		}

		internal virtual int getWidth()
		{
			return width;
		}

		internal virtual int getHeight()
		{
			return height;
		}

		internal virtual int GetDepth()
		{
			return depth;
		}
	}
}
