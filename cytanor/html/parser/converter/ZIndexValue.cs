/*
 * Parses a CSS z-index into either the auto keyword or a signed integer, along with importance.
 * The shared PARSER creates a new instance for each accepted value, and equals compares the
 * integer, the auto flag and importance.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.html.parser.converter
{
	public class ZIndexValue : SingleAttributeValue
	{
		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static ZIndexValue PARSER;

		private bool auto;

		private int intValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 98, 201, 136 })]
		public ZIndexValue()
		{
			auto = false;
			intValue = 0;
		}

		[LineNumberTable(61)]
		public virtual int getInt()
		{
			return intValue;
		}

		[LineNumberTable(53)]
		public virtual bool isAuto()
		{
			return auto;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 129, 67, 110, 103, 104, 104, 104, 163,
			110, 137, 104, 104, 105, 105, 105, 127, 1, 99
		})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			int num = (important ? 1 : 0);
			// auto matches in any case. The auto instance keeps intValue 0, and equals still tells
			// it apart from "0" through the auto flag.
			if (String.instancehelper_equalsIgnoreCase("auto", valueStr))
			{
				ZIndexValue zIndexValue = new ZIndexValue();
				zIndexValue.auto = true;
				zIndexValue.setString(valueStr);
				zIndexValue.setImportant(num != 0);
				return zIndexValue;
			}
			try
			{
				if (String.instancehelper_equalsIgnoreCase("inherit", valueStr))
				{
					return AttributeValue.INHERIT;
				}
				// Integer.parseInt accepts a leading sign, so "-3" gives -3. Text such as "2.5",
				// "1e2", " 3", null or an out-of-range number throws NumberFormatException, and
				// the method returns null.
				int parsed = Integer.parseInt(valueStr);
				ZIndexValue zIndexValue2 = new ZIndexValue();
				zIndexValue2.intValue = parsed;
				zIndexValue2.setString(valueStr);
				zIndexValue2.setImportant(num != 0);
				return zIndexValue2;
			}
			catch (NumberFormatException)
			{
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 105, 104, 111, 131, 111, 131, 111,
			131, 131
		})]
		public override bool equals(object obj)
		{
			if (obj is ZIndexValue)
			{
				ZIndexValue zIndexValue = (ZIndexValue)obj;
				if (zIndexValue.getInt() != getInt())
				{
					return false;
				}
				if (zIndexValue.isAuto() != isAuto())
				{
					return false;
				}
				if (zIndexValue.isImportant() != isImportant())
				{
					return false;
				}
				return true;
			}
			return false;
		}

		[LineNumberTable(15)]
		static ZIndexValue()
		{
			SingleAttributeValue.staticInit();
			PARSER = new ZIndexValue();
		}
	}
}
