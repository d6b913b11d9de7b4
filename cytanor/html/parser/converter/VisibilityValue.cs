/*
 * Parses the CSS visibility keywords visible, hidden and collapse into byte codes 0, 1 and 2, and
 * accepts HTML values through the same path.
 */
using System;

namespace cytanor.html.parser.converter
{
	public class VisibilityValue : HtmlAttribute
	{
		internal static VisibilityValue PARSER;

		public const byte VISIBLE = 0;

		public const byte HIDDEN = 1;

		public const byte COLLAPSE = 2;

		private byte visibility;

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			VisibilityValue val = new VisibilityValue();
			// Matching ignores case; inherit and any other keyword return null, so callers get no
			// value rather than a default.
			valueStr = valueStr.ToLower();
			if (valueStr == "visible")
			{
				val.visibility = 0;
			}
			else if (valueStr == "hidden")
			{
				val.visibility = 1;
			}
			else
			{
				if (valueStr != "collapse")
				{
					return null;
				}
				val.visibility = 2;
			}
			val.setString(valueStr);
			return val;
		}

		private VisibilityValue()
		{
		}

		public virtual byte getVisibility()
		{
			return visibility;
		}

		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string valueStr)
		{
			return parseCssValue(valueStr, false);
		}

		public override bool equals(object obj)
		{
			if (obj != null && obj is VisibilityValue)
			{
				VisibilityValue val = (VisibilityValue)obj;
				// Equality needs the same code and the same importance flag; the keyword text is
				// not compared.
				if (isImportant() != val.isImportant())
				{
					return false;
				}
				return visibility == val.visibility;
			}
			return false;
		}

		static VisibilityValue()
		{
			PARSER = new VisibilityValue();
		}
	}
}
