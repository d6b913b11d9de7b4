/*
 * A print media-size name for arbitrary width and height. Each constructed instance takes the next
 * index in two shared static tables, one of display names and one of instances. It also registers
 * a matching MediaSize whose reported X and Y keep the order they were given. GetCustomSizes
 * returns an array of every instance registered so far, taken the first time it is called.
 */
using System;
using System.Runtime.Serialization;
using java.lang;
using java.util;
using javax.print.attribute;
using javax.print.attribute.standard;

namespace cytanor.viewer.print
{
	[Serializable]
	public class CustomMediaSize : MediaSizeName
	{
		[Serializable]
		internal class OrientedMediaSize : MediaSize
		{
			private readonly bool swapped;

			/// <summary>
			/// MediaSize needs X no greater than Y, so the smaller side goes first and swapped
			/// records a landscape request; for width 11 and height 8.5 the base stores 8.5 by 11,
			/// swapped is true, and getX then returns 11.
			/// </summary>
			public OrientedMediaSize(float width, float height, int units, MediaSizeName msn)
				: base(java.lang.Math.min(width, height), java.lang.Math.max(width, height), units, msn)
			{
				swapped = width > height;
			}

			public override float getX(int units)
			{
				if (swapped)
				{
					return base.getY(units);
				}
				return base.getX(units);
			}

			public override float getY(int units)
			{
				if (swapped)
				{
					return base.getX(units);
				}
				return base.getY(units);
			}

			public override bool equals(object @object)
			{
				// Comparing swapped as well keeps a portrait size and its landscape twin from
				// counting as equal.
				return ((base.equals(@object) && @object is OrientedMediaSize) && ((OrientedMediaSize)@object).swapped == swapped) ? true : false;
			}

			protected OrientedMediaSize(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		private static ArrayList nameTable;

		private static ArrayList valueTable;

		private static MediaSizeName[] customSizes;

		/// <summary>
		/// The value is the table size before adding, so the name and the instance land at that
		/// same index; the first custom size gets value 0.
		/// </summary>
		public CustomMediaSize(float width, float height, int units)
			: base(nameTable.size())
		{
			nameTable.add(new StringBuilder().append("Custom ").append(width).append(" x ")
				.append(height)
				.toString());
			valueTable.add(this);
			// The object is not kept here; the MediaSize constructor records it against this name,
			// so lookups by name can find it.
			new OrientedMediaSize(width, height, units, this);
		}

		/// <summary>
		/// Used only by GetCustomSizes to reach the tables; it adds nothing to them.
		/// </summary>
		private CustomMediaSize()
			: base(0)
		{
		}

		protected internal virtual MediaSizeName[] GetValueTable()
		{
			return (MediaSizeName[])getEnumValueTable();
		}

		protected override string[] getStringTable()
		{
			string[] names = new string[nameTable.size()];
			return (string[])nameTable.toArray(names);
		}

		/// <summary>
		/// EnumSyntax uses each instance's value as an index into this array and into the string
		/// table.
		/// </summary>
		protected override EnumSyntax[] getEnumValueTable()
		{
			MediaSizeName[] values = new MediaSizeName[valueTable.size()];
			return (MediaSizeName[])valueTable.toArray(values);
		}

		public static MediaSizeName[] GetCustomSizes()
		{
			if (customSizes == null)
			{
				customSizes = new CustomMediaSize().GetValueTable();
			}
			return customSizes;
		}

		static CustomMediaSize()
		{
			nameTable = new ArrayList();
			valueTable = new ArrayList();
		}

		protected CustomMediaSize(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
