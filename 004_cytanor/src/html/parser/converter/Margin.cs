using cytanor.html.css;
using System;

namespace cytanor.html.parser.converter
{
	/// <summary>
	/// Margin box whose four sides map to the margin attributes.
	/// </summary>
	internal class Margin : LengthUnitBox
	{
		public override CSS.Attribute getTopAttribute()
		{
			return CSS.Attribute.ans;
		}

		public override CSS.Attribute getRightAttribute()
		{
			return CSS.Attribute.anr;
		}

		public override CSS.Attribute getBottomAttribute()
		{
			return CSS.Attribute.anp;
		}

		public override CSS.Attribute getLeftAttribute()
		{
			return CSS.Attribute.anq;
		}

		internal Margin()
		{
		}
	}
}
