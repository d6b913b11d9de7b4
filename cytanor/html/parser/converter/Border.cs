/*
 * Expands a CSS border shorthand by passing the same value to the shared BorderSide parser for
 * top, right, bottom and left.
 */
using cytanor.html.css;
using javax.swing.text;
using System;

namespace cytanor.html.parser.converter
{
	internal class Border : AttributeValue
	{
		protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string strValue, bool important)
		{
			int num = (int)(important ? 1 : 0);
			int num2 = 0;
			// Bitwise OR makes every side get parsed even after one succeeds, and true means at
			// least one side accepted the value.
			num2 = num2 | (BorderSide.PARSER.parseCssValue(attrs, CSS.Attribute.BORDER_TOP, strValue, num != 0) ? 1 : 0);
			num2 = num2 | (BorderSide.PARSER.parseCssValue(attrs, CSS.Attribute.BORDER_RIGHT, strValue, num != 0) ? 1 : 0);
			num2 = num2 | (BorderSide.PARSER.parseCssValue(attrs, CSS.Attribute.BORDER_BOTTOM, strValue, num != 0) ? 1 : 0);
			return ((num2 | (BorderSide.PARSER.parseCssValue(attrs, CSS.Attribute.BORDER_LEFT, strValue, num != 0) ? 1 : 0)) != 0) ? true : false;
		}

		internal Border()
		{
		}
	}
}
