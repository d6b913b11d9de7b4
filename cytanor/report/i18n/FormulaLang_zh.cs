/*
 * Spells a number out in Chinese characters. toWords writes the whole part in four-digit groups
 * under the scale words 万, 亿 and 兆, then reads each decimal place as a single digit after 点. A
 * pendingZero flag, shared by the digit and group loops, turns runs of zeros into one 〇. All words
 * come from the static words table, and any exception makes toWords return Error. The type also
 * supports .NET serialization by delegating to the runtime's Java serialization helpers.
 */
#pragma warning disable 109
namespace cytanor.report.i18n
{
	[IKVM.Attributes.SourceFile(@"SourceFile")][IKVM.Attributes.ImplementsAttribute(new string[]{@"java.io.Serializable"})][System.Serializable]public class FormulaLang_zh : cytanor.report.i18n.FormulaLang, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)26)]private static java.util.HashMap words;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]public static void InitChinese(){}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTableAttribute(30)]public FormulaLang_zh()
		{
		}
		// fmt 0 rounds to a whole number. A positive fmt truncates the whole part and spells that
		// many decimal digits, so 3.05 with fmt 2 gives 三 点 〇五.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 133, 130, 105, 136, 103, 103, 140, 100, 147, 105, 124, 124, 240, 61, 233, 69, 110, 110, 106, 110, 118, 179, 143, 104, 127, 26, 183, 132, 127, 26, 118, 223, 17, 106, 103, 112, 109, 104, 101, 103, 132, 102, 109, 127, 0, 159, 11, 123, 111, 101, 100, 134, 100, 103, 109, 132, 109, 118, 114, 124, 157, 158, 127, 12, 104, 123, 119, 99, 119, 99, 101, 100, 172, 104, 217, 127, 2, 100, 131, 106, 102, 228, 33, 236, 98, 127, 2, 228, 7, 236, 124, 103, 159, 18, 110, 138, 114, 111, 146, 106, 104, 103, 159, 16, 105, 144, 245, 61, 233, 72, 127, 4})]public override string toWords(java.lang.Number value, java.lang.Number fmt){
			try{
				double v = (double)value.doubleValue();
				int tp = fmt.intValue();
				string s = "x";
				string sm = "10";
				double m = 10;
				long whole;
				if (tp == 0)
				{
					whole = java.lang.Math.abs(java.lang.Math.round(v));
				}
				else
				{
					for (int i = 1; i < tp; i++)
					{
						sm = sm + "0";
						s = s + "x";
						m *= 10;
					}
					whole = java.lang.Math.abs((long)v);
					double t = (double)(java.lang.Math.abs(v) - whole);
					if (t > 0)
					{
						// If the rounded fraction reaches a full unit, whole is incremented and s
						// keeps its x placeholders.
						double tn = java.lang.Math.round(m * t);
						if (tn / m >= 1)
							whole++;
						else
							s = new java.lang.Integer((int)tn).toString();
					}
				}
				string ts = new java.lang.Long(whole).toString();
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				if (v < 0)
					sb.append(words.get("minus") + " ");
				string gap = (string)words.get("gap");
				// pendingZero is never reset between groups. So 10005 gives 一万〇五: the all-zero
				// digits before the 5 put one 〇 ahead of it.
				int pendingZero = 0;
				if (whole == 0)
				{
					sb.append(words.get("0") + gap);
				}
				else
				{
					// Values up to 40 that have their own key are looked up directly. With this
					// table that covers 1 to 10, so 10 is 十 rather than 一十.
					if ((whole) <= 40 && words.containsKey(ts))
					{
						sb.append((((string)words.get(ts))) + gap);
					}
					else
					{
						int len = java.lang.String.instancehelper_length(ts);
						// groupCount counts full 4-digit groups and groupSize holds the leftover leading digits.
						// For 123456, len is 6, so groupCount = 1 and groupSize = 2.
						int groupCount = len / 4;
						int groupSize = len % 4;
						for (int i = groupCount; i >= 0; i--)
						{
							string ss = "";
							// When the length divides by four, there is no short leading group, so
							// the loop starts one index lower with a full group.
							if (groupSize == 0)
							{
								i--;
								groupSize = 4;
							}
							if (i > 0)
							{
								// The scale key is 10000 plus 0000 for each extra level: 万 at i 1,
								// 亿 at i 2, 兆 at i 3.
								java.lang.StringBuilder scaleKey = new java.lang.StringBuilder("10000");
								for (int j = 1; j < i; j++)
									scaleKey.append("0000");
								ss = words.get(scaleKey.toString()) + gap;
							}
							string sa = java.lang.String.instancehelper_substring(ts, len - 4 * i - groupSize, len - 4 * i);
							int u = new java.lang.Integer(sa).intValue();
							// An all-zero group adds neither digits nor its unit, but it sets pendingZero
							// so the next nonzero digit is preceded by 〇.
							if (u == 0)
							{
								pendingZero = 1;
								continue;
							}
							// Marks a leading group from 10 to 19, which is read without a leading
							// 一, so 150000 becomes 十五万.
							int dropLeadingOne = (i == groupCount && u >= 10 && u < 20) ? 1 : 0;
							// j is the place within the group: 4 for thousands, 3 for hundreds, 2
							// for tens, 1 for units.
							for (int j = groupSize; j > 0; j--)
							{
								string sat = java.lang.String.instancehelper_substring(sa, groupSize - j, groupSize - j + 1);
								if (!java.lang.String.instancehelper_equals(sat, "0"))
								{
									if (pendingZero != 0)
										sb.append((((string)words.get("0"))));
									// A tens 1 is written as 十 alone below 20 or in a leading 10
									// to 19 group. Elsewhere it is 一 followed by the 十 unit, as in
									// 一百一十二.
									if (j == 2)
									{
										if (java.lang.String.instancehelper_charAt(sat, 0) == '1')
										{
											if (whole < 20 || dropLeadingOne != 0)
											{
												sat = sat + "0";
											}
										}
									}
									sb.append((((string)words.get(sat))) + gap);
									string unit = "";
									switch (j)
									{
										case 4:
											unit = (string)words.get("1000");
											break;
										case 3:
											unit = (string)words.get("100");
											break;
										// In a leading 10 to 19 group, the 十 already written
										// stands in for the tens unit.
										case 2:
											if (dropLeadingOne != 0)
											{
												dropLeadingOne = 0;
												// For a group of exactly 10, setting j to 0 ends the
												// digit loop before its zero units digit.
												if (u == 10)
													j = 0;
											}
											else
											{
												if ((whole) >= 20)
												{
													unit = (string)words.get("10");
												}
											}
											break;
									}
									sb.append((unit + gap));
									pendingZero = 0;
								}
								else
								{
									// Zeros set pendingZero so that one 〇 is written before the next
									// nonzero digit. A zero in the units place after a pending
									// zero clears pendingZero instead.
									if (pendingZero != 0 && j == 1)
									{
										pendingZero = 0;
									}
									else
									{
										pendingZero = 1;
									}
								}
							}
							// The group's scale word follows its digits.
							sb.append((gap + ss));
							groupSize = 4;
						}
					}
				}
				if (tp != 0)
				{
					sb.append((((string)words.get("and")) + " "));
					string decimals;
					// An s still starting with x means there are no fractional digits or the
					// fraction was carried into whole, so every place pads to 〇.
					if (java.lang.String.instancehelper_startsWith(s, "x"))
					{
						decimals = "";
					}
					else
					{
						// Dividing by m and dropping the leading 0. restores zeros lost when the
						// numerator became an integer: 5 over 100 gives 0.05, then 05.
						double fraction = (double)(new java.lang.Double(s).doubleValue() / m);
						string wf = new java.lang.Double(fraction).toString();
						decimals = java.lang.String.instancehelper_substring(wf, 2, java.lang.String.instancehelper_length(wf));
					}
					// Pads with trailing zeros up to fmt places; the loop then writes exactly the
					// first fmt digits.
					int decimalsLength = java.lang.String.instancehelper_length(decimals);
					if (tp - decimalsLength > 0)
					{
						int missing = tp - decimalsLength;
						for (int p = 0; p < missing; p++)
							decimals = decimals + "0";
					}
					for (int p = 0; p < tp; p++)
					{
						string digit = java.lang.String.instancehelper_substring(decimals, p, p + 1);
						sb.append(((string)words.get(digit)));
					}
				}
				return sb.toString();
			}
			catch (System.Exception xx)
			{
			}
			return "Error";
		}
		// gap and bind are empty, so words join with no separator. Of the tens, only 10 has a key;
		// other tens are written as a digit plus 十.
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 101, 167, 139, 214, 150, 118, 150, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 246, 71, 118, 150, 118, 150, 246, 74})]static FormulaLang_zh(){
			FormulaLang.InitializeStatics();
			words = new java.util.HashMap();
			words.put(@"minus", @"負");
			words.put(@"and", @" 点");
			words.put(@"gap", @"");
			words.put(@"bind", @"");
			words.put(@"0", @"〇");
			words.put(@"1", @"一");
			words.put(@"2", @"二");
			words.put(@"3", @"三");
			words.put(@"4", @"四");
			words.put(@"5", @"五");
			words.put(@"6", @"六");
			words.put(@"7", @"七");
			words.put(@"8", @"八");
			words.put(@"9", @"九");
			words.put(@"10", @"十");
			words.put(@"100", @"百");
			words.put(@"1000", @"千");
			words.put(@"10000", @"万");
			words.put(@"100000000", @"亿");
			words.put(@"1000000000000", @"兆");
		}
		// Writes the object's state through the runtime's Java serialization helper. The explicit
		// interface member forwards here.
		[System.Security.SecurityCritical][IKVM.Attributes.HideFromJava]protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			ikvm.@internal.Serialization.writeObject(this ,info);
		}
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}
		// Deserialization constructor that restores state through the matching read helper.
		[IKVM.Attributes.HideFromJava]protected FormulaLang_zh(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			ikvm.@internal.Serialization.readObject(this ,info);
		}
	}
}
