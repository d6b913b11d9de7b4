/*
 * Spells the integer part of a number as Turkish words in groups of three digits, with bin,
 * milyon, milyar and larger scale words. Words are written back to back because the gap and bind
 * entries are empty. toWords does all the work in one pass: it rounds or splits the value by fmt,
 * then walks the digit groups from the most significant one and appends words for each. When fmt
 * is nonzero it appends the fraction as numerals over a power of ten, such as ve 50 / 100. A
 * leading bir is dropped before yüz and in one thousand.
 */
using System;

namespace cytanor.report.i18n
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class FormulaLang_tr : FormulaLang
    {
        /// <summary>
        /// Word table shared by all instances, filled once by the static constructor.
        /// </summary>
        private static java.util.HashMap words = new java.util.HashMap();

        /// <summary>
        /// Builds the whole text in a local buffer; any exception while doing so returns Error
        /// instead.
        /// </summary>
        public override string toWords(java.lang.Number value, java.lang.Number fmt)
        {
            string result;
            try
            {
                double number = value.doubleValue();
                int decimals = fmt.intValue();
                // fractionText holds one x per decimal place and stays that way when the fraction
                // is zero or carries into the integer.
                string fractionText = "x";
                string denominator = "10";
                double scale = 10.0;
                long integerPart;
                if (decimals == 0)
                {
                    integerPart = java.lang.Math.abs(java.lang.Math.round(number));
                }
                else
                {
                    // Each extra decimal adds a zero to the denominator, an x and a factor of ten:
                    // fmt 3 gives 1000, xxx and 1000. Any nonzero fmt below 2 keeps tenths.
                    for (int i = 1; i < decimals; i++)
                    {
                        denominator = new java.lang.StringBuilder().append(denominator).append("0").toString();
                        fractionText = new java.lang.StringBuilder().append(fractionText).append("x").toString();
                        scale *= 10.0;
                    }

                    // The integer part is truncated and the remainder rounded to the chosen
                    // places, without zero padding: 12.5 with fmt 2 gives oniki ve 50 / 100, and
                    // 0.05 gives sıfır ve 5 / 100.
                    integerPart = java.lang.Math.abs((long)number);
                    double fraction = java.lang.Math.abs(number) - integerPart;
                    if (fraction > 0.0)
                    {
                        double scaledFraction = java.lang.Math.round(scale * fraction);
                        // A fraction that rounds to a whole unit carries over: 2.999 with fmt 2
                        // gives üç ve xx / 100.
                        if (scaledFraction / scale >= 1.0)
                        {
                            integerPart += 1L;
                        }
                        else
                        {
                            fractionText = new java.lang.Integer((int)scaledFraction).toString();
                        }
                    }
                }

                string digits = new java.lang.Long(integerPart).toString();
                java.lang.StringBuilder output = new java.lang.StringBuilder();
                if (number < 0.0)
                {
                    output.append(new java.lang.StringBuilder().append((string)words.get("minus")).append(" ").toString());
                }

                string gap = (string)words.get("gap");
                string bind = (string)words.get("bind");
                if (integerPart == 0L)
                {
                    output.append(new java.lang.StringBuilder().append((string)words.get("0")).append(gap).toString());
                }
                else
                {
                    // groupCount is the number of full three-digit groups and groupSize the length
                    // of the shorter leading group. groupIndex counts the groups below the current
                    // one and so picks its scale word. When the length is a multiple of three, the
                    // first iteration turns the empty leading group into a full one at the next
                    // index down.
                    int length = java.lang.String.instancehelper_length(digits);
                    int groupCount = length / 3;
                    int groupSize = length % 3;
                    int groupIndex = groupCount;
                    while (groupIndex >= 0)
                    {
                        string scaleWord = "";
                        if (groupSize == 0)
                        {
                            groupIndex--;
                            groupSize = 3;
                        }
                        // The scale key is 1000 plus three zeros per extra level: index 1 gives
                        // bin, 2 milyon, 3 milyar, up to katrilyon.
                        if (groupIndex > 0)
                        {
                            java.lang.StringBuilder scaleKey = new java.lang.StringBuilder("1000");
                            for (int j = 1; j < groupIndex; j++)
                            {
                                scaleKey.append("000");
                            }

                            scaleWord = new java.lang.StringBuilder().append((string)words.get(scaleKey.toString())).append(gap).toString();
                        }

                        // Slice the current group: 2345678 (length 7, groupSize 1) gives 2, 345
                        // and 678, spelled ikimilyon, üçyüzkırkbeşbin and altıyüzyetmişsekiz.
                        string groupDigits = java.lang.String.instancehelper_substring(digits, length - 3 * groupIndex - groupSize, length - 3 * groupIndex);
                        // Zero groups add neither words nor a scale word. The leading group is
                        // never zero, since the digit string has no leading zeros, so groupSize is
                        // reset to 3 after it.
                        if (new java.lang.Integer(groupDigits).intValue() != 0)
                        {
                            for (int place = groupSize; place > 0; place--)
                            {
                                string digit = java.lang.String.instancehelper_substring(groupDigits, groupSize - place, groupSize - place + 1);
                                if (place > 2)
                                {
                                    if (!java.lang.String.instancehelper_equals(digit, "0"))
                                    {
                                        // A hundreds digit of 1 gives plain yüz, not bir yüz.
                                        if (place != 3 || !java.lang.String.instancehelper_equals(digit, "1"))
                                        {
                                            output.append(new java.lang.StringBuilder().append((string)words.get(digit)).append(gap).toString());
                                        }

                                        string hundredWord = (string)words.get("100");
                                        output.append(new java.lang.StringBuilder().append(hundredWord).append(gap).toString());
                                    }
                                }
                                else
                                {
                                    // A tens digit of 1 takes the remaining two digits as one teen
                                    // key and ends the group.
                                    if (place == 2 && java.lang.String.instancehelper_equals(digit, "1"))
                                    {
                                        string teen = java.lang.String.instancehelper_substring(groupDigits, groupSize - place);
                                        output.append((string)words.get(teen));
                                        break;
                                    }

                                    if (place == 2 && java.lang.String.instancehelper_charAt(digit, 0) >= '2')
                                    {
                                        digit = new java.lang.StringBuilder().append(digit).append("0").toString();
                                    }

                                    if (!java.lang.String.instancehelper_equals(digit, "0"))
                                    {
                                        // A lone 1 is dropped only when it is the leading group of
                                        // a four-digit number. So 1000 reads bin, while 1 still
                                        // reads bir and 1000000 reads birmilyon.
                                        if (groupCount != 1 || groupSize != 1 || !java.lang.String.instancehelper_equals(digit, "1"))
                                        {
                                            output.append((string)words.get(digit));
                                        }
                                    }

                                    if (place == 2 && java.lang.String.instancehelper_charAt(digit, 0) >= '2' && !java.lang.String.instancehelper_equals(java.lang.String.instancehelper_substring(groupDigits, groupSize - 1), "0"))
                                    {
                                        output.append(bind);
                                    }
                                }
                            }

                            // The scale word follows the group's words; with an empty gap, 345
                            // thousand reads üçyüzkırkbeşbin.
                            output.append(new java.lang.StringBuilder().append(gap).append(scaleWord).toString());
                            groupSize = 3;
                        }
                        groupIndex--;
                    }
                }

                if (decimals != 0)
                {
                    // The fraction is written as numerals, or as the x placeholder, over the
                    // denominator built above.
                    output.append(new java.lang.StringBuilder().append((string)words.get("and")).append(" ").append(fractionText).append(" / ").append(denominator).toString());
                }

                result = output.toString();
            }
            catch (Exception)
            {
                result = "Error";
            }

            return result;
        }

        /// <summary>
        /// Fills the word table once for the type, after FormulaLang.InitializeStatics has run.
        /// </summary>
        static FormulaLang_tr()
        {
            FormulaLang.InitializeStatics();
            words.put("komma", "virgül");
            words.put("minus", "eksi");
            // Carries its own leading space, because gap is empty and nothing else separates it
            // from the last word.
            words.put("and", " ve");
            words.put("gap", "");
            words.put("bind", "");
            words.put("0", "sıfır");
            words.put("1", "bir");
            words.put("2", "iki");
            words.put("3", "üç");
            words.put("4", "dört");
            words.put("5", "beş");
            words.put("6", "altı");
            words.put("7", "yedi");
            words.put("8", "sekiz");
            words.put("9", "dokuz");
            words.put("10", "on");
            words.put("11", "onbir");
            words.put("12", "oniki");
            words.put("13", "onüç");
            words.put("14", "ondört");
            words.put("15", "onbeş");
            words.put("16", "onaltı");
            words.put("17", "onyedi");
            words.put("18", "onsekiz");
            words.put("19", "ondokuz");
            words.put("20", "yirmi");
            words.put("30", "otuz");
            words.put("40", "kırk");
            words.put("50", "elli");
            words.put("60", "altmış");
            words.put("70", "yetmiş");
            words.put("80", "seksen");
            words.put("90", "doksan");
            words.put("100", "yüz");
            words.put("1000", "bin");
            words.put("1000000", "milyon");
            words.put("1000000000", "milyar");
            words.put("1000000000000", "trilyon");
            words.put("1000000000000000", "katrilyon");
        }
    }
}
