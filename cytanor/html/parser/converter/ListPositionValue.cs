/*
 * Turns the words outside and inside, from CSS or HTML text, into a ListPositionValue holding
 * OUTSIDE (0) or INSIDE (1). The shared PARSER instance is built once, in the static constructor.
 */
using System;
using cytanor.html;

namespace cytanor.html.parser.converter
{
	public class ListPositionValue : HtmlAttribute
	{
		public const int OUTSIDE = 0;

		public const int INSIDE = 1;

		private int type;

		internal static readonly ListPositionValue PARSER;

		public ListPositionValue()
		{
		}

		public virtual int getType()
		{
			return type;
		}

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			bool flag = important;
			// Only the inherit check ignores case; outside and inside below must match exactly, so
			// Inside yields null.
			if (string.Equals("inherit", valueStr, StringComparison.OrdinalIgnoreCase))
			{
				return AttributeValue.INHERIT;
			}
			int num;
			if ("outside".Equals(valueStr))
			{
				num = OUTSIDE;
			}
			else
			{
				if (!"inside".Equals(valueStr))
				{
					return null;
				}
				num = INSIDE;
			}
			ListPositionValue listPositionValue = new ListPositionValue();
			listPositionValue.type = num;
			listPositionValue.setString(valueStr);
			listPositionValue.setImportant(flag);
			return listPositionValue;
		}

		/// <summary>
		/// Unlike the CSS path, inherit is not recognised here and no importance flag is set.
		/// </summary>
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string strValue)
		{
			int num;
			if ("outside".Equals(strValue))
			{
				num = OUTSIDE;
			}
			else
			{
				if (!"inside".Equals(strValue))
				{
					return null;
				}
				num = INSIDE;
			}
			ListPositionValue listPositionValue = new ListPositionValue();
			listPositionValue.type = num;
			listPositionValue.setString(strValue);
			return listPositionValue;
		}

		public override bool equals(object obj)
		{
			// Only the position type is compared, not importance, so an important inside equals a
			// plain inside.
			if (obj != null && obj is ListPositionValue)
			{
				return ((ListPositionValue)obj).getType() == getType();
			}
			return false;
		}

		static ListPositionValue()
		{
			PARSER = new ListPositionValue();
		}
	}
}
