/*
 * Holds a parsed background-size value: either a contain or cover keyword, or up to two lengths
 * for width and height that default to auto. The shared PARSER turns a CSS string into a fresh
 * BackgroundSize. equals, isAuto and toString all read the same four fields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class BackgroundSize : SingleAttributeValue
	{
		private LengthUnit percentX;

		private LengthUnit percentY;

		private bool contain;

		private bool cover;

		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static BackgroundSize PARSER;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[LineNumberTable(48)]
		public virtual LengthUnit getPercentX()
		{
			return percentX;
		}

		[LineNumberTable(56)]
		public virtual LengthUnit getPercentY()
		{
			return percentY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 233, 56, 104, 232, 72, 124, 124
		})]
		public BackgroundSize()
		{
			contain = false;
			cover = false;
			// Both lengths start as auto, so a value with one length leaves the height auto.
			percentX = (LengthUnit)LengthUnit.PARSER.parseCssValue("auto", false);
			percentY = (LengthUnit)LengthUnit.PARSER.parseCssValue("auto", false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 114, 104, 111, 131, 159, 36, 131,
			131
		})]
		public override bool equals(object obj)
		{
			if (obj != null && obj is BackgroundSize)
			{
				BackgroundSize backgroundSize = (BackgroundSize)obj;
				if (backgroundSize.isImportant() != isImportant())
				{
					return false;
				}
				// Importance, both lengths and both keyword flags must all match. The original
				// text stored by setString is not compared.
				if (!percentX.equals(backgroundSize.getPercentX()) || !percentY.equals(backgroundSize.getPercentY()) || contain != backgroundSize.contain || cover != backgroundSize.cover)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(64)]
		public virtual bool isAuto()
		{
			// True only when neither keyword is set and both lengths are auto, as in a freshly
			// constructed instance.
			return (!(percentX.isAuto() && percentY.isAuto() && !contain && !cover) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 65, 67, 109, 110, 135, 103, 104, 104,
			109, 104, 131, 112, 104, 131, 112, 104, 131, 102,
			116, 131, 116, 148
		})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			int num = (important ? 1 : 0);
			// The keyword and inherit checks run on the trimmed, lowercased text, while setString
			// below keeps the caller's original spelling.
			string text = String.instancehelper_trim(String.instancehelper_toLowerCase(valueStr));
			if (String.instancehelper_equals("inherit", text))
			{
				return AttributeValue.INHERIT;
			}
			BackgroundSize backgroundSize = new BackgroundSize();
			backgroundSize.setImportant(num != 0);
			backgroundSize.setString(valueStr);
			string[] array = String.instancehelper_split(text, "[\\s\\t]+");
			if (array == null || array.Length == 0)
			{
				return backgroundSize;
			}
			// Only the first token is tested for contain or cover, so in "cover 10px" the length
			// is ignored.
			if (String.instancehelper_equalsIgnoreCase("contain", array[0]))
			{
				backgroundSize.contain = true;
				return backgroundSize;
			}
			if (String.instancehelper_equalsIgnoreCase("cover", array[0]))
			{
				backgroundSize.cover = true;
				return backgroundSize;
			}
			// A single token sets the width only; for example "50%" leaves percentY at auto.
			if (array.Length == 1)
			{
				LengthUnit.staticInit();
				backgroundSize.percentX = new LengthUnit(array[0]);
				return backgroundSize;
			}
			// With two or more tokens only the first two are used: "10px 20px 30px" gives width
			// 10px and height 20px.
			LengthUnit.staticInit();
			backgroundSize.percentX = new LengthUnit(array[0]);
			LengthUnit.staticInit();
			backgroundSize.percentY = new LengthUnit(array[1]);
			return backgroundSize;
		}

		[LineNumberTable(106)]
		public virtual bool isCover()
		{
			return cover;
		}

		[LineNumberTable(114)]
		public virtual bool isContain()
		{
			return contain;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 130, 105, 135, 105, 135, 103, 115, 110,
			154
		})]
		public override string toString()
		{
			if (contain)
			{
				return "contain";
			}
			if (cover)
			{
				return "cover";
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(((AttributeValue)percentX).toString());
			// An auto height is omitted, so a value built from one length prints back as that
			// length alone.
			if (!percentY.isAuto())
			{
				stringBuilder.append(' ').append(((AttributeValue)percentY).toString());
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(14)]
		static BackgroundSize()
		{
			SingleAttributeValue.staticInit();
			PARSER = new BackgroundSize();
		}
	}
}
