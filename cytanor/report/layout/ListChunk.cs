/*
 * Marks a list boundary in the layout, storing its type and whether it begins the list, and turns
 * item numbers into marker text. FormatValue picks the ToLetters or ToRoman helper by style code.
 */
using System;
using System.Runtime.Serialization;

namespace cytanor.report.layout
{
	[Serializable]
	public class ListChunk : LayoutElement
	{
		public virtual bool IsBeginning()
		{
			return this.beginning;
		}

		/// <summary>
		/// Style 5 gives decimal, 8 and 9 upper and lower letters, and 6 and 7 upper and lower
		/// Roman numerals. Any other style yields an empty string.
		/// </summary>
		public static string FormatValue(int value, int style)
		{
			if (style == 5)
			{
				return "" + value;
			}
			string text = "";
			switch (style)
			{
			case 9:
				return ListChunk.ToLetters(value, true);
			case 8:
				return ListChunk.ToLetters(value, false);
			case 6:
				return ListChunk.ToRoman(value);
			case 7:
				return ListChunk.ToRoman(value).ToLower();
			default:
				return text;
			}
		}

		public virtual int ChunkType()
		{
			return this.type;
		}

		public ListChunk(int type, bool beginning, int reserved)
		{
			this.offset = 4;
			this.beginning = beginning;
			this.type = type;
		}

		/// <summary>
		/// Works digit by digit from thousands down, using the numeral pair for each place, so 1994
		/// becomes M, CM, XC, IV, giving MCMXCIV. Values outside 1 to 4999 return "0".
		/// </summary>
		public static string ToRoman(int i)
		{
			string text = "IVXLCDM";
			string text2 = "";
			int num = 1000;
			if (i < 1 || i > 4999)
			{
				return "0";
			}
			// Values above 3999 get one extra leading M, so the thousands digit left for the loop
			// is at most three.
			if (i > 3999)
			{
				text2 = text2 + text[6] + "";
				i -= 1000;
			}
			for (int j = 3; j >= 0; j--)
			{
				int num2 = i / num;
				i %= num;
				switch (num2)
				{
				case 0:
					break;
				case 5:
					text2 = text2 + "" + text[2 * j + 1];
					break;
				case 9:
					text2 = text2 + text[2 * j] + text[2 * j + 2];
					break;
				case 4:
					text2 = text2 + text[2 * j] + text[2 * j + 1];
					break;
				default:
					if (num2 > 5)
					{
						text2 = text2 + text[2 * j + 1] + "";
						num2 -= 5;
					}
					for (int k = 0; k < num2; k++)
					{
						text2 = text2 + "" + text[2 * j];
					}
					break;
				}
				num /= 10;
			}
			return text2;
		}

		/// <summary>
		/// Bijective base 26: 1 gives A, 26 gives Z and 27 gives AA; a true b selects lowercase.
		/// </summary>
		public static string ToLetters(int i, bool b)
		{
			int num = b ? 1 : 0;
			int num2 = (num == 0) ? 65 : 97;
			if (i <= 0)
			{
				return "";
			}
			string text = "";
			i--;
			string text2 = "" + (char)(i % 26 + num2) + text;
			for (int num3 = i / 26; num3 > 0; num3 /= 26)
			{
				text2 = "" + (char)((num3 - 1) % 26 + num2) + text2;
			}
			return text2;
		}

		public override string toString()
		{
			return "ListChunk, type: " + this.type + " beginning: " + this.beginning;
		}

		protected ListChunk(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private bool beginning;

		private int type;
	}
}
