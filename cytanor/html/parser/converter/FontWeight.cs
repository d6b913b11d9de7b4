/*
 * Reduces a CSS font-weight value to a single bold flag plus importance. The public constructor
 * builds a canonical bold or normal value. parseCssValue maps keywords and numeric weights onto
 * the flag and keeps the caller's text as the string form.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class FontWeight : SingleAttributeValue
	{
		private bool bold;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[LineNumberTable(42)]
		public virtual bool isBold()
		{
			return bold;
		}

		/// <summary>
		/// Leaves bold false and sets no string; parseCssValue fills in both itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 66, 137 })]
		internal FontWeight()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 65, 67, 105, 104, 100, 142, 142
		})]
		public FontWeight(bool isBold)
		{
			int num = (isBold ? 1 : 0);
			bold = num != 0;
			if (num != 0)
			{
				setString("bold");
			}
			else
			{
				setString("normal");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 105, 104, 111, 131, 111, 131, 131
		})]
		public override bool equals(object obj)
		{
			if (obj is FontWeight)
			{
				FontWeight fontWeight = (FontWeight)obj;
				if (fontWeight.isBold() != isBold())
				{
					return false;
				}
				if (fontWeight.isImportant() != isImportant())
				{
					return false;
				}
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 65, 67, 110, 135, 103, 104, 110, 104,
			104, 131, 110, 104, 104, 131, 110, 104, 104, 131,
			110, 104, 104, 163, 136, 125, 114, 104, 133, 156,
			99
		})]
		protected internal override AttributeValue parseCssValue(string value, bool important)
		{
			int num = (important ? 1 : 0);
			if (String.instancehelper_equalsIgnoreCase("inherit", value))
			{
				return AttributeValue.INHERIT;
			}
			FontWeight fontWeight = new FontWeight();
			fontWeight.setString(value);
			// Keywords match in any case. bolder and lighter are taken as plain bold and normal,
			// without looking at any inherited weight.
			if (String.instancehelper_equalsIgnoreCase(value, "bold"))
			{
				fontWeight.bold = true;
				fontWeight.setImportant(num != 0);
				return fontWeight;
			}
			if (String.instancehelper_equalsIgnoreCase(value, "bolder"))
			{
				fontWeight.bold = true;
				fontWeight.setImportant(num != 0);
				return fontWeight;
			}
			if (String.instancehelper_equalsIgnoreCase(value, "lighter"))
			{
				fontWeight.bold = false;
				fontWeight.setImportant(num != 0);
				return fontWeight;
			}
			if (String.instancehelper_equalsIgnoreCase(value, "normal"))
			{
				fontWeight.bold = false;
				fontWeight.setImportant(num != 0);
				return fontWeight;
			}
			try
			{
				// A number must be a multiple of 100 from 100 to 900, and 700 and above count as
				// bold: 600 is normal, 700 is bold and 650 gives null.
				int weight = Integer.parseInt(value);
				if (weight >= 100 && weight <= 900 && weight % 100 == 0)
				{
					fontWeight.bold = weight >= 700;
					fontWeight.setImportant(num != 0);
					return fontWeight;
				}
			}
			catch (System.Exception)
			{
			}
			// Text that is neither a keyword nor an integer, such as "heavy", ends up here after
			// parseInt throws, and the value is rejected.
			return null;
		}

		[HideFromJava]
		static FontWeight()
		{
			SingleAttributeValue.staticInit();
		}
	}
}
