/*
 * Turns a unicode-bidi value into one of three byte codes: NORMAL, EMBED or OVERRIDE. The HTML
 * attribute goes through the same CSS rules, with no importance flag. Any other keyword gives
 * null.
 */
using System;
namespace cytanor.html.parser.converter
{
	
	public class UnicodeBidi:HtmlAttribute
	{
		internal static UnicodeBidi PARSER = new UnicodeBidi();

		/// <summary>
		/// Stays 0 (NORMAL) until a parse sets it, so an instance built without parsing, such as
		/// PARSER, reads as NORMAL.
		/// </summary>
		private byte value;
		
		public const byte NORMAL = 0;
		public const byte EMBED = 1;
		public const byte OVERRIDE = 2;

        protected internal override AttributeValue parseCssValue(System.String valueStr, bool important)
		{
			UnicodeBidi uc = new UnicodeBidi();
			// Matching is case-insensitive but blanks are not trimmed, so " embed" gives null; the
			// lowered text is what setString stores.
			valueStr = System.Convert.ToString(valueStr).ToLower();
			if (System.String.Equals(valueStr, "normal"))
			{
				uc.value = NORMAL;
			}
			else
			{
				if (System.String.Equals(valueStr, "embed"))
				{
					uc.value = EMBED;
				}
				else
				{
					if (System.String.Equals(valueStr, "bidi-override"))
					{
						uc.value = OVERRIDE;
					}
					else
					{
						return null;
					}
				}
			}
			uc.setString(valueStr);
			return uc;
		}
		
		public virtual byte getValue()
		{
			return value;
		}
		
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, System.String valueStr)
		{
			// Passes false because an HTML attribute carries no importance flag.
			return parseCssValue(valueStr, false);
		}
	}
}
