/*
 * Parses the CSS `clear` keywords none, left, right and both into byte codes, and returns the
 * shared INHERIT value for "inherit" and null for any other word. HTML parsing also accepts "all"
 * as both and hands everything else to the CSS parser. Two values are equal when their code and
 * important flag match.
 */
using System;
namespace cytanor.html.parser.converter
{
	
	public class ClearValue:HtmlAttribute
	{
		private byte clear;

		/// <summary>
		/// Shared instance used to call the parse methods; each parse builds a new ClearValue, so
		/// this object's own state is never changed.
		/// </summary>
		internal static ClearValue PARSER = new ClearValue();

		private const byte NONE = 0;
		private const byte LEFT = 1;
		private const byte RIGHT = 2;
		private const byte BOTH = 3;
		
		public ClearValue()
		{
			clear = NONE;
		}
		
        protected internal override AttributeValue parseCssValue(System.String valueStr, bool important)
		{
			ClearValue value = new ClearValue();
			System.String strval = System.Convert.ToString(System.Convert.ToString(valueStr).ToLower().Trim());
			// The untrimmed, original-case input is what gets stored as the string, not the
			// normalised strval.
			value.setString(valueStr);
			if (System.String.Equals("inherit", (System.Object) strval))
				return AttributeValue.INHERIT;
			if (System.String.Equals(strval, "none"))
			{
				value.clear = NONE;
				return value;
			}
			if (System.String.Equals(strval, "left"))
			{
				value.clear = LEFT;
				return value;
			}
			if (System.String.Equals(strval, "right"))
			{
				value.clear = RIGHT;
				return value;
			}
			if (System.String.Equals(strval, "both"))
			{
				value.clear = BOTH;
				return value;
			}
			// Unknown keywords such as "center" give null.
			return null;
		}
		
		public virtual byte getClear()
		{
			return clear;
		}

        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, System.String value)
		{
			System.String valueStr = System.Convert.ToString(value).ToLower().Trim();
			// Checked before the CSS path because "all" is not a CSS keyword; for example " ALL "
			// becomes BOTH.
			if (System.String.Equals("all", (System.Object) valueStr))
			{
				ClearValue cv = new ClearValue();
				cv.setString(value);
				cv.clear = BOTH;
				return cv;
			}
			return parseCssValue(value, false);
		}

		public override bool equals(System.Object obj)
		{
			if (obj == null || !(obj is ClearValue))
				return false;
			ClearValue a = (ClearValue) obj;
			// The stored string is not compared, so "LEFT" and "left" are equal.
			if (isImportant() != a.isImportant())
				return false;
			return clear == a.clear;
		}
	}
}
