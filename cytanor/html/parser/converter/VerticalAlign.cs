/*
 * Maps vertical-align keywords to shared VerticalAlign instances, each holding one of the byte
 * codes BASELINE through BOTTOM. The static constructor fills MAP through factory with one
 * instance per keyword. Both the HTML and the CSS parser look up the lower-cased text there, so
 * parsing returns a shared object, not a new one, and an unknown word gives null.
 */
using System;
using cytanor.html;

namespace cytanor.html.parser.converter
{
	public class VerticalAlign : HtmlAttribute
	{
		public const byte BASELINE = 1;

		public const byte MIDDLE = 2;

		public const byte SUB = 3;

		public const byte SUPER = 4;

		public const byte TEXT_TOP = 5;

		public const byte TEXT_BOTTOM = 6;

		public const byte TOP = 7;

		public const byte BOTTOM = 8;

		private static readonly java.util.Hashtable MAP;

		internal static readonly VerticalAlign PARSER;

		private byte value;

		public VerticalAlign()
		{
		}

		/// <summary>
		/// Registers one shared instance under its keyword, so it must run only after MAP has been
		/// created.
		/// </summary>
		private static void factory(string strValue, byte intValue)
		{
			VerticalAlign verticalAlign = new VerticalAlign();
			verticalAlign.setString(strValue);
			verticalAlign.value = intValue;
			MAP.put(strValue, verticalAlign);
		}

		public virtual byte getAlign()
		{
			return value;
		}

		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
		{
			if (value == null)
			{
				return null;
			}
			return (AttributeValue)MAP.get(value.ToLower());
		}

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			// The important argument is not applied, because the result is a shared map entry.
			return (AttributeValue)MAP.get(valueStr.ToLower());
		}

		public override bool equals(object obj)
		{
			if (obj == null || !(obj is VerticalAlign))
			{
				return false;
			}
			VerticalAlign verticalAlign = (VerticalAlign)obj;
			if (isImportant() != verticalAlign.isImportant())
			{
				return false;
			}
			return value == verticalAlign.value;
		}

		static VerticalAlign()
		{
			MAP = new java.util.Hashtable();
			factory("baseline", 1);
			factory("sub", 3);
			factory("super", 4);
			factory("top", 7);
			factory("text-top", 5);
			factory("middle", 2);
			factory("bottom", 8);
			factory("text-bottom", 6);
			// PARSER is the baseline entry itself, so this line must come after the factory calls.
			PARSER = (VerticalAlign)MAP.get("baseline");
		}
	}
}
