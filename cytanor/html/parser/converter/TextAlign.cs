/*
 * Holds a text alignment as a byte code (0 left, 1 center, 2 right, 3 justify, 255 initial),
 * parsed from CSS or HTML text or built from a code.
 */
using System;

namespace cytanor.html.parser.converter
{
	public class TextAlign : HtmlAttribute
	{
		internal static TextAlign PARSER;

		public const byte INITIAL = 255;

		private byte align;

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			TextAlign val = new TextAlign();
			// Input is lowercased first, so CENTER and center both give code 1, and the lowercased
			// form is what setString records.
			valueStr = valueStr.ToLower();
			if (valueStr == "inherit")
			{
				return AttributeValue.INHERIT;
			}
			if (valueStr == "left")
			{
				val.align = 0;
			}
			else if (valueStr == "center")
			{
				val.align = 1;
			}
			else if (valueStr == "right")
			{
				val.align = 2;
			}
			else if (valueStr == "justify")
			{
				val.align = 3;
			}
			else
			{
				if (valueStr != "initial")
				{
					return null;
				}
				val.align = byte.MaxValue;
			}
			val.setString(valueStr);
			return val;
		}

		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string valueStr)
		{
			// HTML values go through the CSS path unflagged as important, so inherit is accepted
			// here too.
			return parseCssValue(valueStr, false);
		}

		public override bool equals(object obj)
		{
			if (obj != null && obj is TextAlign)
			{
				TextAlign val = (TextAlign)obj;
				if (isImportant() != val.isImportant())
				{
					return false;
				}
				return align == val.align;
			}
			return false;
		}

		public virtual byte getJustification()
		{
			return align;
		}

		private TextAlign()
		{
		}

		public TextAlign(byte alignConstant)
		{
			align = alignConstant;
			// Codes outside the five known ones keep the byte but set no string.
			switch (alignConstant)
			{
			case 0:
				setString("left");
				break;
			case 2:
				setString("right");
				break;
			case 1:
				setString("center");
				break;
			case 3:
				setString("justify");
				break;
			case byte.MaxValue:
				setString("initial");
				break;
			}
		}

		static TextAlign()
		{
			PARSER = new TextAlign();
		}
	}
}
