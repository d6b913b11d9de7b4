/*
 * Represents CSS text-decoration as a bit set: underline, overline and line-through are flags 1, 2
 * and 4, and none is 0. A static map ties each flag to its keyword. Parsing turns keywords found
 * in the text into bits. The int constructor goes the other way and builds the keyword string from
 * the bits. Equality compares the bits and the important flag, not the text.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using IKVM.Attributes;

namespace cytanor.html.parser.converter
{
	public class TextDecoration : SingleAttributeValue
	{
		public virtual int getDecoration()
		{
			return decoration;
		}

		/// <summary>
		/// Writes the keywords for the set bits in a fixed order (underline, overline,
		/// line-through), separated by spaces. For 5, which is 1|4, it gives "underline
		/// line-through".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 127, 98, 100, 151, 103, 102, 159, 8, 102, 
			159, 8, 102, 159, 8, 106, 143})]
		private string getCompleteString(int decoration)
		{
			if (decoration == NONE)
			{
				return (string)KEY_MAP.get(Integer.valueOf(NONE));
			}
			StringBuilder stringBuilder = new StringBuilder();
			int num = decoration & UNDERLINE;
			if (num != 0)
			{
				stringBuilder.append((string)KEY_MAP.get(Integer.valueOf(UNDERLINE))).append(" ");
			}
			num = decoration & OVERLINE;
			if (num != 0)
			{
				stringBuilder.append((string)KEY_MAP.get(Integer.valueOf(OVERLINE))).append(" ");
			}
			num = decoration & LINE_THROUGH;
			if (num != 0)
			{
				stringBuilder.append((string)KEY_MAP.get(Integer.valueOf(LINE_THROUGH))).append(" ");
			}
			// Bits outside 1, 2 and 4, such as 8, add no keyword. The builder then stays empty and
			// the result falls back to "none".
			return stringBuilder.length() <= 0 ? (string)KEY_MAP.get(Integer.valueOf(NONE)) : String.instancehelper_trim(stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 132, 130, 105, 126})]
		public TextDecoration()
		{
			setString((string)KEY_MAP.get(Integer.valueOf(NONE)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 130, 130, 105, 104, 112})]
		public TextDecoration(int decoration)
		{
			this.decoration = decoration;
			setString(getCompleteString(decoration));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			// Lowercasing first makes both the inherit check and the exact token matches below
			// case-insensitive.
			valueStr = String.instancehelper_toLowerCase(valueStr);
			if ("inherit".Equals(valueStr))
			{
				return AttributeValue.INHERIT;
			}
			TextDecoration result = new TextDecoration();
			int num = 0;
			// Splits on runs of whitespace. For each keyword in the map, the first matching token
			// ORs its flag into the result. Repeated words therefore count once, unknown words are
			// ignored, and "none" adds 0, so "underline blink underline" gives 1.
			string[] tokens = String.instancehelper_split(valueStr, "\\s+");
			Iterator iterator = KEY_MAP.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				int num2 = tokens.Length;
				int num3 = 0;
				while (num3 < num2)
				{
					string text = tokens[num3];
					if (text.Equals(entry.getValue()))
					{
						num |= ((Integer)entry.getKey()).intValue();
						break;
					}
					num3++;
				}
			}
			result.decoration = num;
			// The kept string is the lowercased input as given, not the canonical form that
			// getCompleteString would build.
			result.setString(valueStr);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 112, 66, 105, 104, 111, 131, 111, 131, 131})]
		public override bool equals(object obj)
		{
			if (!(obj is TextDecoration))
			{
				return false;
			}
			TextDecoration textDecoration = (TextDecoration)obj;
			return textDecoration.getDecoration() == getDecoration() && textDecoration.isImportant() == isImportant();
		}

		[LineNumberTable(new byte[] {159, 135, 71, 139, 171, 119, 119, 119, 119})]
		static TextDecoration()
		{
			// Both the parsing loop and the string building read this map. A new flag therefore
			// needs an entry here and a matching bit test in getCompleteString.
			KEY_MAP = new HashMap();
			PARSER = new TextDecoration();
			KEY_MAP.put(Integer.valueOf(NONE), "none");
			KEY_MAP.put(Integer.valueOf(UNDERLINE), "underline");
			KEY_MAP.put(Integer.valueOf(OVERLINE), "overline");
			KEY_MAP.put(Integer.valueOf(LINE_THROUGH), "line-through");
		}

		public const int NONE = 0;
		public const int UNDERLINE = 1;
		public const int OVERLINE = 2;
		public const int LINE_THROUGH = 4;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		
		private static readonly HashMap KEY_MAP;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		
		internal static readonly TextDecoration PARSER;
		/// <summary>
		/// Bit set of the decoration flags; 0 means none.
		/// </summary>
		private int decoration;
	}
}
