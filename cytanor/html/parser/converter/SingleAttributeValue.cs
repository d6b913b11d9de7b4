using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	/// <summary>
	/// Base for properties that map one string to one value stored under a single attribute key.
	/// </summary>
	public abstract class SingleAttributeValue : AttributeValue
	{
		protected internal abstract AttributeValue parseCssValue(string str, bool b);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(18)]
		internal SingleAttributeValue()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 97, 68, 106, 100, 104, 105, 131
		})]
		protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string valueStr, bool important)
		{
			int num = (important ? 1 : 0);
			AttributeValue attributeValue = parseCssValue(valueStr, num != 0);
			if (attributeValue != null)
			{
				// Keyword parsers such as Overflow and Position hand out one shared instance per
				// keyword, so an important value is marked on a copy and the shared one stays as is.
				if (num != 0 && attributeValue is SingleAttributeValue)
				{
					attributeValue = (AttributeValue)((SingleAttributeValue)attributeValue).MemberwiseClone();
				}
				// Importance is set again here because some subclasses, such as WhiteSpace, do not
				// record it when parsing.
				attributeValue.setImportant(num != 0);
				// A null result means the text was rejected and the set is left unchanged.
				attrs.addAttribute(attr, attributeValue);
				return true;
			}
			return false;
		}

		[HideFromJava]
		static SingleAttributeValue()
		{
			AttributeValue.staticInit();
		}
	}
}
