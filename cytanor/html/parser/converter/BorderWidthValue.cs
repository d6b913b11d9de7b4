/*
 * Converts a CSS border-width string into an attribute value. The keyword inherit yields the
 * shared INHERIT value, and thin, medium and thick become fixed lengths. Any other text goes to
 * the shared length parser. One shared instance is kept in PARSER.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;

namespace cytanor.html.parser.converter
{
	public class BorderWidthValue : SingleAttributeValue
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 137, 161, 67, 110, 167, 110, 144, 110, 144, 110, 176})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			int num = important ? 1 : 0;
			if (String.instancehelper_equalsIgnoreCase("inherit", valueStr))
			{
				return AttributeValue.INHERIT;
			}
			// Keyword matches ignore case, and the text as written becomes the value's string, so
			// "THICK" gives a LengthUnit of 5 labelled "THICK".
			if (String.instancehelper_equalsIgnoreCase(valueStr, "thin"))
			{
				return new LengthUnit(valueStr, 1f, 0);
			}
			if (String.instancehelper_equalsIgnoreCase(valueStr, "medium"))
			{
				return new LengthUnit(valueStr, 3f, 0);
			}
			if (String.instancehelper_equalsIgnoreCase(valueStr, "thick"))
			{
				return new LengthUnit(valueStr, 5f, 0);
			}
			// Other text, such as "2px", goes to the length parser with the same important flag,
			// and its result is returned unchanged.
			return LengthUnit.PARSER.parseCssValue(valueStr, num != 0);
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static BorderWidthValue()
		{
			PARSER = new BorderWidthValue();
		}

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		
		internal static readonly BorderWidthValue PARSER;
	}
}
