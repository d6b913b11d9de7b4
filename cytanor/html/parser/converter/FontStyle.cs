/*
 * Represents the CSS font-style property as one italic flag: italic and oblique parse to true,
 * normal parses to false, and inherit returns the shared INHERIT value.
 */
using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class FontStyle : SingleAttributeValue
	{
		private bool italic;

		[LineNumberTable(42)]
		public virtual bool isItalic()
		{
			return italic;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontStyle()
		{
		}

		/// <summary>
		/// Sets the stored text to the keyword that matches the flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontStyle(bool isItalic)
		{
			italic = isItalic;
			bool flag = isItalic;
			if (flag)
			{
				setString("italic");
			}
			else
			{
				setString("normal");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override AttributeValue parseCssValue(string value, bool important)
		{
			if (String.instancehelper_equalsIgnoreCase("inherit", value))
			{
				return AttributeValue.INHERIT;
			}
			FontStyle fontStyle = new FontStyle();
			// Matching ignores case and treats oblique as italic, so "Oblique" parses as italic
			// while setString keeps its original spelling.
			if (String.instancehelper_equalsIgnoreCase(value, "italic") || String.instancehelper_equalsIgnoreCase(value, "oblique"))
			{
				fontStyle.italic = true;
			}
			else if (String.instancehelper_equalsIgnoreCase(value, "normal"))
			{
				fontStyle.italic = false;
			}
			else
			{
				// Any other word, including an empty string, yields null.
				return null;
			}
			fontStyle.setString(value);
			fontStyle.setImportant(important);
			return fontStyle;
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			105,
			104,
			111,
			131,
			111,
			131,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Equal when the italic flag and importance both match; the stored text is not
			// compared, so italic and oblique values are equal.
			bool result;
			if (obj is FontStyle)
			{
				FontStyle fontStyle = (FontStyle)obj;
				bool flag = fontStyle.isItalic() != isItalic();
				if (flag)
				{
					result = false;
				}
				else
				{
					bool flag2 = fontStyle.isImportant() != isImportant();
					if (flag2)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}
	}
}
