/*
 * Spells a number out in English words, with any fractional part appended as a written fraction
 * such as "and 50 / 100". A static map, filled once in the static constructor, supplies every word
 * and separator. toWords splits the rounded integer part into three-digit groups, names each
 * group's hundreds, tens and units, and adds the scale word for that group. The ResourceBundle
 * lookup methods only throw, so the words are reached only through toWords.
 */
using System;
using System.Text;

namespace cytanor.report.i18n
{
	public class FormulaLang : global::java.util.ResourceBundle
	{

		/// <summary>Empty: calling it runs the static constructor first.</summary>
		public static void InitializeStatics() { }

		static FormulaLang()
		{
			words = new global::java.util.HashMap();
			words.put("minus", "negative");
			words.put("and", "and");
			words.put("gap", " ");
			words.put("bind", "-");
			words.put("0", "zero");
			words.put("1", "one");
			words.put("2", "two");
			words.put("3", "three");
			words.put("4", "four");
			words.put("5", "five");
			words.put("6", "six");
			words.put("7", "seven");
			words.put("8", "eight");
			words.put("9", "nine");
			words.put("10", "ten");
			words.put("11", "eleven");
			words.put("12", "twelve");
			words.put("13", "thirteen");
			words.put("14", "fourteen");
			words.put("15", "fifteen");
			words.put("16", "sixteen");
			words.put("17", "seventeen");
			words.put("18", "eighteen");
			words.put("19", "nineteen");
			words.put("20", "twenty");
			words.put("30", "thirty");
			words.put("40", "forty");
			words.put("50", "fifty");
			words.put("60", "sixty");
			words.put("70", "seventy");
			words.put("80", "eighty");
			words.put("90", "ninety");
			words.put("100", "hundred");
			words.put("1000", "thousand");
			words.put("1000000", "million");
			words.put("1000000000", "billion");
			words.put("1000000000000", "trillion");
			words.put("1000000000000000", "quadrillion");
		}

		public FormulaLang()
		{
		}

		/// <summary>
		/// Keys are digit strings, the tens, and powers of a thousand written in full. It also
		/// holds the control keys "minus", "and", "gap" and "bind". Scale lookups rebuild keys like
		/// "1000000" by string, so these keys must match exactly.
		/// </summary>
		private static readonly global::java.util.HashMap words;

		public virtual string toWords(global::java.lang.Number value, global::java.lang.Number fmt)
		{
			try
			{
				var dvalue = value.doubleValue();
				// digits is the number of decimal places: post becomes "1" followed by digits
				// zeros, pre becomes digits copies of "x", and num ends as 10^digits.
				int digits = fmt.intValue();

				string pre = "x";
				string post = "10";

				// create fraction
				double num = 10;
				for (int i = 1; i < digits; i++)
				{
					post += "0";
					pre += "x";
					num *= 10;
				}

				long rvalue;
				if (digits == 0)
				{
					rvalue = global::java.lang.Math.abs(global::java.lang.Math.round(dvalue));
				}
				else
				{

					// Truncating toward zero and taking the absolute value gives the integer part,
					// and x is the remaining absolute fraction.
					rvalue = global::java.lang.Math.abs(global::IKVM.Runtime.ByteCodeHelper.d2l(dvalue));

					var x = (global::java.lang.Math.abs(dvalue) - rvalue);
					if (x > 0)
					{
						// round fraction
						var fraction = global::java.lang.Math.round(num * x);
						// Example: 2.999 with 2 digits rounds the fraction to 100, and 100/100 >=
						// 1, so the integer becomes 3 and pre stays "xx".
						if ((fraction) / num >= 1)
						{
							rvalue++; // fraction rounds up to a whole number
						}
						else
						{
							// The fraction is written with no zero padding, so five hundredths
							// gives "5".
							pre = (global::IKVM.Runtime.ByteCodeHelper.d2i(fraction)).ToString();
						}
					}
				}

				string svalue = (rvalue).ToString();
				global::java.lang.StringBuilder buff = new global::java.lang.StringBuilder();
				if (dvalue < 0)buff.append(("" + words.get("minus")) + " ");
				string temp = (string)words.get("gap");

				string bind = (string)words.get("bind");
				if (rvalue == 0)
				{
					buff.append(("" + words.get("0")) + temp);
				}
				else
				{
					int maxs = svalue.Length;
					// rest is the length of the leading group, and part is the count of full
					// groups after it.
					int part = maxs/3;
					int rest = maxs%3;

					for (int i = part; i >= 0; i--)
					{
						string scale = "";
						// A length divisible by three has no short leading group: "123456" gives
						// part 2 and rest 0, so i drops to 1 and the first group "123" gets
						// "thousand".
						if (rest == 0)
						{
							i--;
							rest = 3;
						}
						if (i > 0)
						{
							// add 1000, 1000000 ...
							global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder("1000");
							for (int l = 1; l < i; l++)
							{
								sb.append("000");
							}
							scale = ("" + words.get(sb.toString())) + temp;
						}
						// Trace of 1234: i=1 takes "1", giving "one thousand", and i=0 takes
						// "234", giving "two hundred thirty-four".
						string n = svalue.Substring(maxs - 3 * i - rest, rest);
						// An all-zero group is skipped along with its scale word, so 1000000 gives
						// only "one million".
						if ((new global::java.lang.Long(n)).intValue() != 0)
						{

							for (int k = rest; k > 0; k--)
							{
								string word = n.Substring(rest - k, 1);
								if (k > 2)
								{ // word count
									if (!(word).Equals("0"))
									{
										buff.append(("" + words.get(word)) + temp);
										string s = (string)words.get("100");
										buff.append(s + temp);
									}
								}
								else
								{
									// A tens digit of 1 looks up the two-digit tail ("15" becomes
									// "fifteen"), and break ends the group.
									if (k == 2 && (word).Equals("1"))
									{ // digit count between 10 and 20
										string s = n.Substring(rest - k);
										buff.append((string)words.get(s));
										break;
									}
									else if (k == 2 && word[0] >= '2')
									{
										word += "0"; // no digits completion between 20 and 90
									}
									if (!word.Equals("0"))
										buff.append((string)words.get(word));
									// A hyphen is added only when the units digit is non-zero,
									// giving "thirty-four" but plain "thirty".
									if (k == 2 && word[0] >= '2' && !n.Substring(rest - 1).Equals("0"))
										buff.append(bind);
								}
							}
							buff.append(temp + scale);
							rest = 3;
						}
					}
				}
				if (digits != 0)
					buff.append(("" + words.get("and")) + " " + pre + " / " + post);
				return buff.toString();
			}
			catch (System.Exception)
			{
				// Any exception, such as one from a null argument, yields the text "Error" instead
				// of being thrown.
				return "Error";
			}

		}

		public override global::java.util.Enumeration getKeys()
		{
			// Both lookup overrides throw, so this bundle cannot be read by key.
			throw new global::java.lang.IllegalStateException();
		}

		protected override object handleGetObject(string key)
		{
			throw new global::java.lang.IllegalStateException();
		}
	}
}
