/*
 * Supplies the padding-top, -right, -bottom and -left CSS attributes as the four side attributes
 * of a LengthUnitBox.
 */
using System.Runtime.CompilerServices;

namespace cytanor.html.parser.converter
{
	public class Padding : LengthUnitBox
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Padding()
		{
		}

		/// <summary>
		/// Each getter returns a fixed constant, so the mapping from side to attribute never
		/// depends on instance state.
		/// </summary>
		public override cytanor.html.css.CSS.Attribute getTopAttribute()
		{
			return cytanor.html.css.CSS.Attribute.PADDING_TOP;
		}

		public override cytanor.html.css.CSS.Attribute getRightAttribute()
		{
			return cytanor.html.css.CSS.Attribute.PADDING_RIGHT;
		}

		public override cytanor.html.css.CSS.Attribute getBottomAttribute()
		{
			return cytanor.html.css.CSS.Attribute.PADDING_BOTTOM;
		}

		public override cytanor.html.css.CSS.Attribute getLeftAttribute()
		{
			return cytanor.html.css.CSS.Attribute.PADDING_LEFT;
		}
	}
}
