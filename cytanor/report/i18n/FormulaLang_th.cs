/*
 * Spells a number out in Thai words. toWords splits the value into a whole part and an optional
 * fraction, then writes the whole part through AppendNumber. AppendNumber recurses on millions and
 * passes each remainder below a million to AppendBelowMillion, which writes place words and calls
 * AppendDigit for each digit. Every word comes from the shared static map, filled once by the
 * static constructor.
 */
using cytanor.report.i18n;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.i18n
{
	public class FormulaLang_th : FormulaLang
	{
		/// <summary>
		/// Maps digit and place keys to words. It is filled only in the static constructor and only
		/// read afterwards.
		/// </summary>
		private static HashMap words;

		public static void EmptyHook()
		{
		}

		private static void AppendBelowMillion(StringBuilder sb, int number, bool isLeading)
		{
			bool leading = isLeading;
			// Places are taken from highest to lowest, each removed with modulo. leading turns
			// false once a place is written, so a final one uses the trailing form.
			if (number >= 100000)
			{
				AppendDigit(sb, number / 100000, leading, 5);
				sb.append((string)words.get("100000"));
				leading = false;
				number %= 100000;
			}
			if (number >= 10000)
			{
				AppendDigit(sb, number / 10000, leading, 4);
				sb.append((string)words.get("10000"));
				leading = false;
				number %= 10000;
			}
			if (number >= 1000)
			{
				AppendDigit(sb, number / 1000, leading, 3);
				sb.append((string)words.get("1000"));
				leading = false;
				number %= 1000;
			}
			if (number >= 100)
			{
				AppendDigit(sb, number / 100, leading, 2);
				sb.append((string)words.get("100"));
				leading = false;
				number %= 100;
			}
			if (number >= 10)
			{
				int tens = number / 10;
				// Twenty has its own word. A tens digit of one writes only the ten word, because
				// AppendDigit drops a one at position 1. So 11 gives the ten word then the
				// trailing-one word.
				switch (tens)
				{
				default:
					AppendDigit(sb, tens, leading, 1);
					sb.append((string)words.get("10"));
					break;
				case 2:
					sb.append((string)words.get("20"));
					break;
				}
				leading = false;
				number %= 10;
			}
			AppendDigit(sb, number, leading, 0);
		}

		private static void AppendDigit(StringBuilder sb, int digit, bool isLeading, int position)
		{
			if (digit == 0)
			{
				return;
			}
			// A one in the units place after higher digits, as in 101, takes the 1_last word. When
			// it stands alone as the leading digit, it takes the plain word.
			if (digit == 1)
			{
				if (position == 1)
				{
					return;
				}
				if (!isLeading && position == 0)
				{
					sb.append((string)words.get("1_last"));
					return;
				}
			}
			sb.append((string)words.get(java.lang.String.valueOf(digit)));
		}

		private static void AppendNumber(StringBuilder sb, long number, bool isLeading)
		{
			bool leading = isLeading;
			// Millions recurse, so 2,500,000 writes 2, the million word, then 500,000. The
			// remainder after modulo always fits an int.
			if (number >= 1000000L)
			{
				AppendNumber(sb, number / 1000000L, leading);
				sb.append((string)words.get("1000000"));
				leading = false;
				number %= 1000000L;
			}
			AppendBelowMillion(sb, (int)number, leading);
		}

		public FormulaLang_th()
		{
		}

		public override string toWords(Number value, Number fmt)
		{
			try
			{
				double number = value.doubleValue();
				int decimals = fmt.intValue();
				string numerator = "x";
				string denominator = "10";
				double scale = 10.0;
				long whole;
				if (decimals == 0)
				{
					whole = global::java.lang.Math.abs(global::java.lang.Math.round(number));
				}
				else
				{
					// For decimals = 2 the loop gives denominator 100, placeholder numerator xx
					// and scale 100. The value 3.456 then gives whole 3 and numerator round(45.6)
					// = 46.
					for (int i = 1; i < decimals; i++)
					{
						denominator = new StringBuilder().append(denominator).append("0")
							.toString();
						numerator = new StringBuilder().append(numerator).append("x")
							.toString();
						scale *= 10.0;
					}
					whole = global::java.lang.Math.abs(ByteCodeHelper.d2l(number));
					double fraction = global::java.lang.Math.abs(number) - whole;
					if (fraction > 0.0)
					{
						double scaled = global::java.lang.Math.round(scale * fraction);
						// A fraction that rounds to a full unit, as 0.999 at two decimals, carries
						// into whole and keeps the placeholder numerator.
						if (scaled / scale >= 1.0)
						{
							whole++;
						}
						else
						{
							numerator = new Integer(ByteCodeHelper.d2i(scaled)).toString();
						}
					}
				}
				StringBuilder stringBuilder = new StringBuilder();
				// The sign is written separately because whole is always non-negative.
				if (number < 0.0)
				{
					stringBuilder.append((string)words.get("minus"));
				}
				if (whole == 0)
				{
					stringBuilder.append((string)words.get("0"));
				}
				else
				{
					AppendNumber(stringBuilder, whole, true);
				}
				if (decimals != 0)
				{
					stringBuilder.append(new StringBuilder().append(" ").append((string)words.get("and"))
						.append(" ")
						.append(numerator)
						.append(" / ")
						.append(denominator)
						.toString());
				}
				return stringBuilder.toString();
			}
			catch (global::System.Exception)
			{
				// Any exception, such as a null value or fmt, returns this fixed text.
				return "Error: ToWords";
			}
		}

		static FormulaLang_th()
		{
			FormulaLang.InitializeStatics();
			words = new HashMap();
			words.put("minus", "ลบ");
			words.put("and", "และ");
			words.put("1_last", "เอ็ด");
			words.put("0", "ศูนย์");
			words.put("1", "หนึ่ง");
			words.put("2", "สอง");
			words.put("3", "สาม");
			words.put("4", "สี่");
			words.put("5", "ห้า");
			words.put("6", "หก");
			words.put("7", "เจ็ด");
			words.put("8", "แปด");
			words.put("9", "เก้า");
			words.put("10", "สิบ");
			words.put("20", "ยี่สิบ");
			words.put("100", "ร้อย");
			words.put("1000", "พัน");
			words.put("10000", "หมื่น");
			words.put("100000", "แสน");
			words.put("1000000", "ล้าน");
		}
	}
}
