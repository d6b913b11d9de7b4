/*
 * Maps the top, right, bottom and left sides of a LengthUnitBox to the matching CSS margin
 * attributes and adds no parsing of its own.
 */
using cytanor.html.css;
using System;

namespace cytanor.html.parser.converter
{
	internal class Margin : LengthUnitBox
	{
		public override CSS.Attribute getTopAttribute()
		{
			return CSS.Attribute.MARGIN_TOP;
		}

		public override CSS.Attribute getRightAttribute()
		{
			return CSS.Attribute.MARGIN_RIGHT;
		}

		public override CSS.Attribute getBottomAttribute()
		{
			return CSS.Attribute.MARGIN_BOTTOM;
		}

		public override CSS.Attribute getLeftAttribute()
		{
			return CSS.Attribute.MARGIN_LEFT;
		}

		internal Margin()
		{
		}
	}
}
