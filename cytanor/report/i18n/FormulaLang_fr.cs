/*
 * Spells a number out in French words. toWords splits the value into a whole part and, when a
 * decimal count is given, a fraction written as digits over a power of ten. It then walks the
 * whole part in three-digit groups from the highest group down. Every word comes from the static
 * words table, which the static constructor fills once. Any exception makes toWords return Error.
 */
#pragma warning disable 109
namespace cytanor.report.i18n
{
	[IKVM.Attributes.SourceFile(@"SourceFile")]public class FormulaLang_fr : cytanor.report.i18n.FormulaLang
	{
		[IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)26)]private static java.util.HashMap words;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]public static void InitFrench(){}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTableAttribute(29)]public FormulaLang_fr()
		{
		}
		/// <summary>
		/// fmt is the number of decimal places. With 0, the value is rounded to a whole number. Any
		/// other count adds the fraction as a numerator over 10, 100 and so on, so 12.25 with fmt 2
		/// gives douze et 25 / 100.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 133, 98, 105, 136, 103, 103, 140, 100, 147, 105, 124, 124, 240, 61, 233, 69, 110, 110, 106, 110, 118, 179, 143, 104, 127, 26, 119, 151, 191, 26, 106, 103, 112, 109, 104, 101, 103, 132, 102, 109, 127, 0, 159, 16, 123, 116, 109, 118, 105, 114, 111, 109, 127, 12, 119, 127, 2, 166, 105, 111, 111, 117, 134, 127, 1, 126, 117, 127, 0, 127, 21, 48, 135, 134, 107, 104, 127, 5, 117, 166, 191, 16, 122, 112, 109, 113, 191, 24, 136, 127, 4, 120, 252, 17, 236, 114, 127, 2, 228, 0, 236, 160, 67, 127, 43, 127, 9})]public override string toWords(java.lang.Number value, java.lang.Number fmt){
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
					// Widens sm, s and m to one digit per decimal place: fmt 3 gives sm 1000, s
					// xxx and m 1000.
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
						// If rounding the fraction reaches a full unit, it is carried into whole
						// and s keeps its x placeholder. For example, 2.996 with fmt 2 rounds to
						// 100/100.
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
				string bind = (string)words.get("bind");
				if (whole == 0)
				{
					sb.append(words.get("0") + gap);
				}
				else
				{
					int len = java.lang.String.instancehelper_length(ts);
					// Splits the digits into three-digit groups under a shorter leading group;
					// 1234 gives groupCount 1 and groupSize 1.
					int groupCount = len / 3;
					int groupSize = len % 3;
					for (int i = groupCount; i >= 0; i--)
					{
						string ss = "";
						// When the length divides by three, there is no short leading group, so
						// the top index is skipped; 123456 starts at i 1 with groupSize 3.
						if (groupSize == 0)
						{
							i--;
							groupSize = 3;
						}
						// The scale key is 1000 plus 000 for each level above 1, so i 1 gives
						// mille and i 2 gives million.
						if (i > 0)
						{
							java.lang.StringBuilder scaleKey = new java.lang.StringBuilder("1000");
							for (int j = 1; j < i; j++)
								scaleKey.append("000");
							ss = (string)words.get(scaleKey.toString()) + gap;
						}
						// An all-zero group is skipped together with its scale word.
						string sa = java.lang.String.instancehelper_substring(ts, len - 3 * i - groupSize, len - 3 * i);
						if (new java.lang.Integer(sa).intValue() == 0)
							continue;
						// j is the place within the group: 3 for hundreds, 2 for tens, 1 for
						// units.
						for (int j = groupSize; j > 0; j--)
						{
							string sat = java.lang.String.instancehelper_substring(sa, groupSize - j, groupSize - j + 1);
							if (j > 2)
							{
								if (!java.lang.String.instancehelper_equals(sat, "0"))
								{
									// A hundreds digit of 1 writes only cent; any other digit
									// writes its word before cent.
									if (java.lang.String.instancehelper_equals(sat, "1"))
										sb.append(gap);
									else
										sb.append((((string)words.get(sat))) + gap);
									string z = (string)words.get("100");
									sb.append((z + gap));
								}
								continue;
							}
							if (j == 2)
							{
								// A tens digit of 1 reads the whole 10 to 19 key, which finishes
								// the group.
								if (java.lang.String.instancehelper_equals(sat, "1"))
								{
									string tt = java.lang.String.instancehelper_substring(sa, groupSize - j);
									sb.append(((string)words.get(tt)));
									break;
								}
								// The 70 and 90 keys hold the 60 and 80 words, followed by a
								// hyphen and a 10 to 19 word. So 75 gives soixante-quinze and 97
								// gives quatre-vingt-dix-sept, while 71 becomes soixante et onze.
								if (java.lang.String.instancehelper_equals(sat, "7") || java.lang.String.instancehelper_equals(sat, "9"))
								{
									string sz = sat + "0";
									sb.append(((string)words.get(sz)));
									if (new java.lang.Integer(java.lang.String.instancehelper_substring(sa, groupSize - 2)).intValue() == 71)
									{
										sb.append((gap + ((string)words.get("and")) + gap + ((string)words.get("11"))));
										break;
									}
									sb.append(bind);
									string sy = "1";
									string x = sy + java.lang.String.instancehelper_substring(sa, groupSize - 1);
									sb.append(((string)words.get(x)));
									break;
								}
							}
							if (j == 2 && java.lang.String.instancehelper_charAt(sat, 0) >= '2')
								sat = sat + "0";
							// A units 1 after a tens word swaps the hyphen for et, as in vingt et
							// un. This is skipped after zero tens and after 8 tens
							// (quatre-vingt-un).
							if (j == 1 && java.lang.String.instancehelper_equals(sat, "1"))
							{
								if (new java.lang.Integer(sa).intValue() > 1)
								{
									if (java.lang.String.instancehelper_charAt(sa, 1) != '0' && java.lang.String.instancehelper_charAt(sa, groupSize - 2) != '8')
									{
										sb.setLength(sb.length() - 1);
										sb.append((gap + ((string)words.get("and")) + gap));
									}
								}
								else
								{
									// A group of exactly 1 in the thousands slot drops un, giving
									// mille.
									if (i == 1)
										continue;
								}
							}
							if (!java.lang.String.instancehelper_equals(sat, "0"))
								sb.append(((string)words.get(sat)));
							// A hyphen joins a tens word to a nonzero units word, as in
							// vingt-cinq.
							if (j == 2 && java.lang.String.instancehelper_charAt(sat, 0) >= '2' && !java.lang.String.instancehelper_equals(java.lang.String.instancehelper_substring(sa, groupSize - 1), "0"))
								sb.append(bind);
						}
						sb.append((gap + ss));
						groupSize = 3;
					}
				}
				// Appends et, the numerator or its x placeholder, and the denominator, for example
				// et 25 / 100.
				if (tp != 0)
					sb.append((((string)words.get("and")) + " " + s + " / " + sm));
				// Trimming removes the spaces left at either end by gap words.
				return java.lang.String.instancehelper_trim(sb.toString());
			}
			catch (System.Exception ex)
			{
			}
			return "Error";
		}
		/// <summary>
		/// gap is the space between words and bind is the hyphen. The 70 and 90 entries repeat the
		/// 60 and 80 words, which toWords completes with a 10 to 19 word.
		/// </summary>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{159, 106, 103, 139, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118, 118})]static FormulaLang_fr(){
			FormulaLang.InitializeStatics();
			words = new java.util.HashMap();
			words.put(@"minus", @"négatif");
			words.put(@"and", @"et");
			words.put(@"gap", @" ");
			words.put(@"bind", @"-");
			words.put(@"0", @"zéro");
			words.put(@"1", @"un");
			words.put(@"2", @"deux");
			words.put(@"3", @"trois");
			words.put(@"4", @"quatre");
			words.put(@"5", @"cinq");
			words.put(@"6", @"six");
			words.put(@"7", @"sept");
			words.put(@"8", @"huit");
			words.put(@"9", @"neuf");
			words.put(@"10", @"dix");
			words.put(@"11", @"onze");
			words.put(@"12", @"douze");
			words.put(@"13", @"treize");
			words.put(@"14", @"quatorze");
			words.put(@"15", @"quinze");
			words.put(@"16", @"seize");
			words.put(@"17", @"dix-sept");
			words.put(@"18", @"dix-huit");
			words.put(@"19", @"dix-neuf");
			words.put(@"20", @"vingt");
			words.put(@"30", @"trente");
			words.put(@"40", @"quarante");
			words.put(@"50", @"cinquante");
			words.put(@"60", @"soixante");
			words.put(@"70", @"soixante");
			words.put(@"80", @"quatre-vingt");
			words.put(@"90", @"quatre-vingt");
			words.put(@"100", @"cent");
			words.put(@"1000", @"mille");
			words.put(@"1000000", @"million");
			words.put(@"1000000000", @"milliard");
			words.put(@"1000000000000", @"billion");
			words.put(@"1000000000000000", @"mille billion");
		}
	}
}
