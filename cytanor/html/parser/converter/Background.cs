/*
 * Expands the background shorthand by handing each token from split to the repeat, image, color
 * and position parsers in turn, and each parser that accepts the token writes its own attribute
 * into the set. A single token can therefore land in more than one attribute. The method returns
 * true when any parser accepted any token.
 */
using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using java.lang;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	public class Background : AttributeValue
	{
		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static Background PARSER;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(18)]
		public Background()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 65, 68, 104, 99, 121, 119, 119, 121,
			173, 151, 247, 55, 236, 75
		})]
		protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string strValues, bool important)
		{
			int num = (important ? 1 : 0);
			string[] array = split(strValues);
			int found = 0;
			// Position words are parsed on the value the earlier ones built, so "left top" sets
			// both axes.
			BackgroundPosition position = BackgroundPosition.PARSER;
			string[] array2 = array;
			int count = array2.Length;
			for (int i = 0; i < count; i++)
			{
				string value = array2[i];
				// Results are OR-ed into found, so one accepted token is enough for a true return
				// even when later tokens are rejected.
				found |= (((SingleAttributeValue)BackgroundRepeat.PARSER).parseCssValue(attrs, CSS.Attribute.BACKGROUND_REPEAT, value, num != 0) ? 1 : 0);
				found |= (((SingleAttributeValue)UriValue.PARSER).parseCssValue(attrs, CSS.Attribute.BACKGROUND_IMAGE, value, num != 0) ? 1 : 0);
				int first;
				// An empty token is treated as a space, so the digit test below fails and the
				// color parser still sees it.
				if (String.instancehelper_length(value) > 0)
				{
					first = String.instancehelper_charAt(value, 0);
				}
				else
				{
					first = 32;
				}
				char c = (char)first;
				// Tokens that start with a digit, such as 10px, skip the color parser and go on
				// only to position.
				if (c < '0' || c > '9')
				{
					found |= (((SingleAttributeValue)ColorValue.PARSER).parseCssValue(attrs, CSS.Attribute.BACKGROUND_COLOR, value, num != 0) ? 1 : 0);
				}
				AttributeValue parsed = position.parseCssValue(value, num != 0);
				if (parsed != null)
				{
					parsed.setImportant(num != 0);
					attrs.addAttribute(CSS.Attribute.BACKGROUND_POSITION, parsed);
					// If the position parser returns something other than a BackgroundPosition,
					// the earlier position stays the base for the next token.
					position = (parsed as BackgroundPosition) ?? position;
					found = 1;
				}
			}
			return found != 0;
		}

		[LineNumberTable(20)]
		static Background()
		{
			AttributeValue.staticInit();
			PARSER = new Background();
		}
	}
}
