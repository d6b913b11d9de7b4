/*
 * Expands a CSS box shorthand with one to four values into separate top, right, bottom and left
 * attributes. Each subclass supplies the parser for a single value and the four target attributes.
 * parseCssValue splits the string and parses each piece with that parser, assigning the pieces to
 * sides in CSS shorthand order. It stores each non-null result in the attribute set with the
 * declaration's importance. The method returns true if at least one side was stored.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	public abstract class Box : AttributeValue
	{
		[HideFromJava]
		static Box() => AttributeValue.staticInit();

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void staticInit()
		{
		}

		public abstract SingleAttributeValue getParser();

		public abstract CSS.Attribute getTopAttribute();

		public abstract CSS.Attribute getRightAttribute();

		public abstract CSS.Attribute getBottomAttribute();

		public abstract CSS.Attribute getLeftAttribute();

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Box()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 161, 68, 136, 232, 71, 157, 131, 117, 134, 112, 111, 134, 109, 111,
			109, 131, 109, 109, 109, 172, 101, 105, 143, 101, 105, 143, 101, 105, 143, 100,
			104, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string strValue, bool important)
		{
			int i = important ? 1 : 0;
			string[] array = AttributeValue.split(strValue);
			SingleAttributeValue parser = getParser();
			AttributeValue right;
			AttributeValue left;
			AttributeValue bottom;
			AttributeValue top;
			// Two values such as "1px 2px" set top and bottom to 1px and right and left to 2px.
			// Three values "1px 2px 3px" give top 1px, right and left 2px, and bottom 3px.
			switch (array.Length)
			{
				case 0:
					return false;
				case 1:
				{
					// A single parsed object is shared by all four sides, so the same instance is
					// stored under all four attributes.
					AttributeValue attributeValue = parser.parseCssValue(array[0], i != 0);
					right = attributeValue;
					left = attributeValue;
					bottom = attributeValue;
					top = attributeValue;
					break;
				}
				case 2:
					// Opposite sides share one instance here as well.
					top = (bottom = parser.parseCssValue(array[0], i != 0));
					right = (left = parser.parseCssValue(array[1], i != 0));
					break;
				case 3:
					top = parser.parseCssValue(array[0], i != 0);
					right = (left = parser.parseCssValue(array[1], i != 0));
					bottom = parser.parseCssValue(array[2], i != 0);
					break;
				// When there are more than four pieces, only the first four are parsed and the
				// rest are ignored.
				default:
					top = parser.parseCssValue(array[0], i != 0);
					right = parser.parseCssValue(array[1], i != 0);
					bottom = parser.parseCssValue(array[2], i != 0);
					left = parser.parseCssValue(array[3], i != 0);
					break;
			}
			// A side whose piece failed to parse is skipped while the other sides are still
			// stored.
			bool flag = false;
			if (top != null)
			{
				// The importance comes from this declaration and replaces whatever flag the parser
				// set on the value.
				top.setImportant(i != 0);
				attrs.addAttribute(getTopAttribute(), top);
				flag = true;
			}
			if (right != null)
			{
				right.setImportant(i != 0);
				attrs.addAttribute(getRightAttribute(), right);
				flag = true;
			}
			if (bottom != null)
			{
				bottom.setImportant(i != 0);
				attrs.addAttribute(getBottomAttribute(), bottom);
				flag = true;
			}
			if (left != null)
			{
				left.setImportant(i != 0);
				attrs.addAttribute(getLeftAttribute(), left);
				flag = true;
			}
			return flag;
		}
	}
}
