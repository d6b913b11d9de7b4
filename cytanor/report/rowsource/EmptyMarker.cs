/*
 * A single shared placeholder object: it equals only itself, prints as an empty string, hashes to
 * 0 and reports itself as less than any other object it is compared with.
 */
using System;

namespace cytanor.report.rowsource
{
	public class EmptyMarker : java.lang.Object, java.lang.Comparable
	{
		internal static EmptyMarker instance;

		/// <summary>
		/// The body is empty; calling it runs the static constructor, which creates the instance.
		/// </summary>
		public static void EnsureInitialized()
		{
		}

		private EmptyMarker()
		{
		}

		public virtual int compareTo(object that)
		{
			if (that == this)
				return 0;
			return -1;
		}

		public override bool equals(object that)
		{
			return that == this;
		}

		public override int hashCode()
		{
			return 0;
		}

		public override string toString()
		{
			return "";
		}

		static EmptyMarker()
		{
			instance = new EmptyMarker();
		}

		int System.IComparable.CompareTo(object other) => this.compareTo(other);

		public static EmptyMarker Empty
		{
			get => instance;
		}
	}
}
