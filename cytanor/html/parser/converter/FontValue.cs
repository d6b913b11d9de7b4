/*
 * Parses the CSS font shorthand by walking the value token by token. Each token goes to shared
 * static sub-parsers for style, variant, weight, size, line height and family, which write
 * straight into the attribute set.
 */
using cytanor.html.css;
using javax.swing.text;
using System;

namespace cytanor.html.parser.converter
{
	public class FontValue : AttributeValue
	{
		internal static FontStyle FONT_STYLE;

		internal static FontWeight FONT_WEIGHT;

		internal static FontVariant FONT_VARIANT;

		internal static FontSize FONT_SIZE;

		internal static LineHeight LINE_HEIGHT;

		internal static FontFamily FONT_FAMILY;

		protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string value, bool important)
		{
			bool checkStyle = true;
			bool checkVariant = true;
			bool checkWeight = true;
			// Success is measured as a change in the attribute count, not by the sub-parsers'
			// return values.
			int attributeCount = ((AttributeSet)attrs).getAttributeCount();
			int start = 0;
			// Only tokens followed by a space are visited, so the text after the last space is
			// read only as the family list, once a size is found.
			int end = value.IndexOf(' ', start);
			while (end >= 0)
			{
				string part = value.Substring(start, end - start).Trim();
				// normal is skipped without using up the style, variant or weight try.
				if (!string.Equals(part, "normal", StringComparison.OrdinalIgnoreCase))
				{
					int slash = part.IndexOf('/');
					// A token like 12px/1.5 splits into size and line height, and everything after
					// it becomes the family.
					if (slash >= 0)
					{
						FONT_SIZE.parseCssValue(attrs, CSS.Attribute.FONT_SIZE, part.Substring(0, slash), important);
						LINE_HEIGHT.parseCssValue(attrs, CSS.Attribute.LINE_HEIGHT, part.Substring(slash + 1), important);
						FONT_FAMILY.parseCssValue(attrs, CSS.Attribute.FONT_FAMILY, value.Substring(end + 1).Trim(), important);
						return true;
					}
					bool handled = false;
					// Style, variant and weight each get one try, in that order, so a token that
					// style rejects falls through to variant, then weight.
					if (checkStyle)
					{
						checkStyle = false;
						handled = FONT_STYLE.parseCssValue(attrs, CSS.Attribute.FONT_STYLE, part, important);
					}
					if (!handled && checkVariant)
					{
						checkVariant = false;
						handled = FONT_VARIANT.parseCssValue(attrs, CSS.Attribute.FONT_VARIANT, part, important);
					}
					if (!handled && checkWeight)
					{
						checkWeight = false;
						handled = FONT_WEIGHT.parseCssValue(attrs, CSS.Attribute.FONT_WEIGHT, part, important);
					}
					// A token none of them takes is tried as a bare size; if it parses, the rest
					// of the string is the family list and the loop stops.
					if (!handled)
					{
						AttributeValue size = FONT_SIZE.parseCssValue(part, important);
						if (size != null)
						{
							attrs.addAttribute(CSS.Attribute.FONT_SIZE, size);
							FONT_FAMILY.parseCssValue(attrs, CSS.Attribute.FONT_FAMILY, value.Substring(end + 1).Trim(), important);
							break;
						}
					}
				}
				start = end + 1;
				end = value.IndexOf(' ', start);
			}
			return ((AttributeSet)attrs).getAttributeCount() != attributeCount;
		}

		public FontValue()
		{
		}

		static FontValue()
		{
			FONT_STYLE = new FontStyle();
			FONT_WEIGHT = new FontWeight();
			FONT_VARIANT = new FontVariant();
			FONT_SIZE = new FontSize();
			LINE_HEIGHT = new LineHeight();
			FONT_FAMILY = new FontFamily();
		}
	}
}
