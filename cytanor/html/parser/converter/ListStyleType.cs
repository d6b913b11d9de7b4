/*
 * Represents a list marker style as an integer code. CSS keywords are looked up in a shared table
 * of prebuilt values, and HTML type attributes are mapped from a fixed set of strings.
 */
using System;

namespace cytanor.html.parser.converter
{
	public class ListStyleType : HtmlAttribute
	{
		public const int DISC = 0;

		public const int CIRCLE = 1;

		public const int SQUARE = 2;

		public const int DECIMAL = 3;

		public const int DECIMAL_LEADING_ZERO = 4;

		public const int LOWER_ROMAN = 5;

		public const int UPPER_ROMAN = 6;

		public const int HEBREW = 7;

		public const int GEORGIAN = 8;

		public const int ARMENIAN = 9;

		public const int CJK_IDEOGRAPHIC = 10;

		public const int HIRAGANA = 11;

		public const int KATAKANA = 12;

		public const int HIRAGANA_IROHA = 13;

		public const int KATAKANA_IROHA = 14;

		public const int LOWER_LATIN = 15;

		public const int UPPER_LATIN = 16;

		public const int LOWER_GREEK = 17;

		public const int NONE = 18;

		private int type;

		/// <summary>
		/// Keyed by exact CSS keyword and filled once by the static constructor; lower-alpha and
		/// upper-alpha share codes 15 and 16 with the latin forms.
		/// </summary>
		private static java.util.Hashtable MAP;

		internal static ListStyleType PARSER;

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			if (string.Equals("inherit", valueStr, StringComparison.OrdinalIgnoreCase))
			{
				return AttributeValue.INHERIT;
			}
			// The lookup is case-sensitive and hands every caller the same stored instance; an
			// unknown keyword gives null.
			return (AttributeValue)MAP.get(valueStr);
		}

		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string strValue)
		{
			int num;
			if (string.Equals("disc", strValue, StringComparison.OrdinalIgnoreCase) || string.Equals("disk", strValue, StringComparison.OrdinalIgnoreCase))
			{
				num = DISC;
			}
			else if (string.Equals("circle", strValue, StringComparison.OrdinalIgnoreCase))
			{
				num = CIRCLE;
			}
			else if (string.Equals("square", strValue, StringComparison.OrdinalIgnoreCase))
			{
				num = SQUARE;
			}
			else if ("1" == strValue)
			{
				num = DECIMAL;
			}
			else if ("a" == strValue)
			{
				num = LOWER_LATIN;
			}
			else if ("A" == strValue)
			{
				num = UPPER_LATIN;
			}
			else if ("i" == strValue)
			{
				num = LOWER_ROMAN;
			}
			else if ("I" == strValue)
			{
				num = UPPER_ROMAN;
			}
			else
			{
				// Any other HTML value, including other digits, yields null.
				return null;
			}
			ListStyleType val = new ListStyleType();
			val.type = num;
			val.setString(strValue);
			return val;
		}

		public override bool equals(object obj)
		{
			if (obj != null && obj is ListStyleType)
			{
				ListStyleType val = (ListStyleType)obj;
				// Equality needs both the same importance flag and the same numeric code; the
				// keyword text is ignored, so lower-alpha equals lower-latin.
				if (isImportant() != val.isImportant())
				{
					return false;
				}
				return type == val.type;
			}
			return false;
		}

		public virtual int getType()
		{
			return type;
		}

		public ListStyleType()
		{
		}

		/// <summary>
		/// Builds one instance and stores it under its keyword, so two keywords with the same code
		/// get separate instances.
		/// </summary>
		private static void factory(string strValue, int intValue)
		{
			ListStyleType val = new ListStyleType();
			val.type = intValue;
			val.setString(strValue);
			MAP.put(strValue, val);
		}

		static ListStyleType()
		{
			MAP = new java.util.Hashtable();
			factory("disc", 0);
			factory("circle", 1);
			factory("square", 2);
			factory("decimal", 3);
			factory("decimal-leading-zero", 4);
			factory("lower-roman", 5);
			factory("upper-roman", 6);
			factory("hebrew", 7);
			factory("georgian", 8);
			factory("armenian", 9);
			factory("cjk-ideographic", 10);
			factory("hiragana", 11);
			factory("katakana", 12);
			factory("hiragana-iroha", 13);
			factory("katakana-iroha", 14);
			factory("lower-latin", 15);
			factory("lower-alpha", 15);
			factory("upper-latin", 16);
			factory("upper-alpha", 16);
			factory("lower-greek", 17);
			factory("none", 18);
			// PARSER is the decimal entry itself, so it is also the value returned for the keyword
			// decimal.
			PARSER = (ListStyleType)MAP.get("decimal");
		}
	}
}
