/*
 * Parses a CSS font-variant value into a FontVariant that records whether small caps apply. Two
 * such values are equal when both the importance flag and that setting match.
 */
using System;

namespace cytanor.html.parser.converter
{
	public class FontVariant : SingleAttributeValue
	{
		private bool smallCaps;

		public FontVariant()
		{
		}

		public virtual bool isSmallCaps()
		{
			return smallCaps;
		}

		protected internal override AttributeValue parseCssValue(string value, bool important)
		{
			bool flag = important;
			FontVariant fontVariant = new FontVariant();
			if (string.Equals(value, "small-caps", StringComparison.OrdinalIgnoreCase))
			{
				fontVariant.smallCaps = true;
			}
			else
			{
				// Any word other than small-caps or normal, matched ignoring case, gives null
				// instead of a default value.
				if (!string.Equals(value, "normal", StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
				fontVariant.smallCaps = false;
			}
			fontVariant.setString(value);
			fontVariant.setImportant(flag);
			return fontVariant;
		}

		public override bool equals(object obj)
		{
			if (obj == null || !(obj is FontVariant))
			{
				return false;
			}
			FontVariant fontVariant = (FontVariant)obj;
			if (isImportant() != fontVariant.isImportant())
			{
				return false;
			}
			return smallCaps == fontVariant.smallCaps;
		}
	}
}
