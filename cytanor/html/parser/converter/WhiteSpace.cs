/*
 * Parses the white-space property, from CSS or from an HTML attribute, into one of six byte modes.
 * The CSS path maps the five keywords, treats empty text as AUTOWRAP and rejects anything else
 * with null. The HTML path handles an empty attribute itself and otherwise defers to the CSS path.
 * isCollapseSpaces reads only the stored mode, and equals reads the mode plus importance.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class WhiteSpace : HtmlAttribute
	{
		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static WhiteSpace PARSER;

		public const byte NORMAL = 0;

		public const byte PRE = 1;

		public const byte NOWRAP = 2;

		public const byte PREWRAP = 3;

		public const byte PRELINE = 4;

		/// <summary>
		/// AUTOWRAP is not a CSS keyword. It is reached only from empty or null text in
		/// parseCssValue.
		/// </summary>
		public const byte AUTOWRAP = 5;

		private byte value;

		/// <summary>
		/// Cleared only for an empty HTML attribute, so that isWriteValue reports that no value
		/// text is to be written.
		/// </summary>
		private bool writeValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[LineNumberTable(51)]
		public virtual byte getValue()
		{
			return value;
		}

		[LineNumberTable(136)]
		public virtual bool isCollapseSpaces()
		{
			// Spaces collapse in every mode except PRE and PREWRAP, which includes NOWRAP and
			// PRELINE.
			return (!((sbyte)value != 1 && (sbyte)value != 3) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 66, 233, 90 })]
		public WhiteSpace()
		{
			writeValue = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 103, 111, 110, 135, 108, 109, 110,
			109, 110, 106, 110, 106, 110, 106, 110, 138, 131,
			104
		})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			WhiteSpace whiteSpace = new WhiteSpace();
			// Matching is case-insensitive, and the lowercased text is what setString keeps.
			valueStr = ((valueStr == null) ? null : String.instancehelper_toLowerCase(valueStr));
			if (String.instancehelper_equals("inherit", valueStr))
			{
				return AttributeValue.INHERIT;
			}
			if (valueStr == null || String.instancehelper_length(valueStr) == 0)
			{
				whiteSpace.value = AUTOWRAP;
			}
			else if (String.instancehelper_equals(valueStr, "normal"))
			{
				whiteSpace.value = NORMAL;
			}
			else if (String.instancehelper_equals(valueStr, "pre"))
			{
				whiteSpace.value = PRE;
			}
			else if (String.instancehelper_equals(valueStr, "nowrap"))
			{
				whiteSpace.value = NOWRAP;
			}
			else if (String.instancehelper_equals(valueStr, "pre-wrap"))
			{
				whiteSpace.value = PREWRAP;
			}
			else
			{
				if (!String.instancehelper_equals(valueStr, "pre-line"))
				{
					return null;
				}
				whiteSpace.value = PRELINE;
			}
			whiteSpace.setString(valueStr);
			return whiteSpace;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 66, 108, 103, 104, 104, 104, 131
		})]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string valueStr)
		{
			// An empty HTML attribute means NOWRAP with no string form, whereas empty CSS text
			// gives AUTOWRAP.
			if (valueStr == null || String.instancehelper_isEmpty(valueStr))
			{
				WhiteSpace whiteSpace = new WhiteSpace();
				whiteSpace.value = NOWRAP;
				whiteSpace.setString(null);
				whiteSpace.writeValue = false;
				return whiteSpace;
			}
			return parseCssValue(valueStr, false);
		}

		[LineNumberTable(76)]
		public override bool isWriteValue()
		{
			return writeValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 98, 108, 131, 104, 111, 131
		})]
		public override bool equals(object obj)
		{
			if (obj == null || !(obj is WhiteSpace))
			{
				return false;
			}
			WhiteSpace whiteSpace = (WhiteSpace)obj;
			if (isImportant() != whiteSpace.isImportant())
			{
				return false;
			}
			// writeValue and the string form are not compared, so a NOWRAP from an empty attribute
			// equals a parsed "nowrap" of the same importance.
			return (sbyte)value == (sbyte)whiteSpace.value;
		}

		[LineNumberTable(128)]
		internal override bool allowesEmptyValue()
		{
			return true;
		}

		[LineNumberTable(14)]
		static WhiteSpace()
		{
			HtmlAttribute.staticInit();
			PARSER = new WhiteSpace();
		}
	}
}
