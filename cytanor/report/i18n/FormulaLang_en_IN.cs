/*
 * Spells a number as English words using Indian grouping. The last three digits form the hundreds
 * group, the next two digits take Thousand, the two after that take Lakh, and Crore separates each
 * further seven-digit block. toWords normalises the amount, stores the integer digits in the
 * shared digits field with a fresh output buffer, then calls AppendGroups repeatedly. Each call
 * consumes up to seven digits from the right end and inserts their words at a fixed position, so
 * higher-order groups land in front of lower ones. The same routine then spells the two-digit
 * fraction after an and, and negative amounts are wrapped in parentheses.
 */
using System;

namespace cytanor.report.i18n
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class FormulaLang_en_IN : FormulaLang
    {
        /// <summary>
        /// Lookup table shared by all instances, keyed by digit strings for units, teens and tens,
        /// by the powers 100, 1000 and 100000, and by named markers for sign, joining and the crore
        /// scale.
        /// </summary>
        private static java.util.HashMap words = new java.util.HashMap();
        /// <summary>
        /// Digits still to be spelled; AppendGroups trims them from the right, so the field is
        /// empty once a number has been fully consumed.
        /// </summary>
        private string digits = "";
        /// <summary>
        /// Buffer the words are inserted into; toWords replaces it at every call before
        /// AppendGroups reads it.
        /// </summary>
        private java.lang.StringBuilder output;
        /// <summary>
        /// Separators placed around scale words and inside tens; toWords reloads both from the
        /// table on each call.
        /// </summary>
        internal string Gap = " ";
        internal string Hyphen = "-";

        /// <summary>
        /// Fills the word table once for the type, after FormulaLang.InitializeStatics has run.
        /// </summary>
        static FormulaLang_en_IN()
        {
            FormulaLang.InitializeStatics();
            // Opening and closing parenthesis: toWords writes this pair and inserts every word
            // between them, so -5 becomes (Five).
            words.put("minus", "()");
            words.put("and", " and ");
            words.put("gap", " ");
            words.put("bind", "-");
            // Placeholder key for the units group, which never gets a scale word because
            // AppendGroups looks a key up only for groups 1 and 2.
            words.put("h", "");
            words.put("0", "Zero");
            words.put("1", "One");
            words.put("2", "Two");
            words.put("3", "Three");
            words.put("4", "Four");
            words.put("5", "Five");
            words.put("6", "Six");
            words.put("7", "Seven");
            words.put("8", "Eight");
            words.put("9", "Nine");
            words.put("10", "Ten");
            words.put("11", "Eleven");
            words.put("12", "Twelve");
            words.put("13", "Thirteen");
            words.put("14", "Fourteen");
            words.put("15", "Fifteen");
            words.put("16", "Sixteen");
            words.put("17", "Seventeen");
            words.put("18", "Eighteen");
            words.put("19", "Nineteen");
            words.put("20", "Twenty");
            words.put("30", "Thirty");
            words.put("40", "Forty");
            words.put("50", "Fifty");
            words.put("60", "Sixty");
            words.put("70", "Seventy");
            words.put("80", "Eighty");
            words.put("90", "Ninety");
            words.put("100", "Hundred");
            words.put("1000", "Thousand");
            words.put("100000", "Lakh");
            // Keyed by name rather than by value, since toWords inserts it between seven-digit
            // blocks instead of AppendGroups choosing it.
            words.put("crore", "Crore");
        }

        /// <summary>
        /// Consumes up to seven digits from the right end of digits as groups of 3, 2 and 2, named
        /// nothing, Thousand and Lakh, and inserts their words at position. Each group is inserted
        /// at the same spot after the lower ones, so it ends up in front of them. It returns early
        /// when digits runs out and leaves any digits beyond seven for the caller's Crore loop.
        /// digits, output, Gap and Hyphen must already be set by toWords.
        /// </summary>
        private void AppendGroups(int position)
        {
            int[] groupSizes = new int[]
			{
				3,
				2,
				2
			};
            string[] groupKeys = new string[]
			{
				"h",
				"1000",
				"100000"
			};
            int remaining = java.lang.String.instancehelper_length(digits);
            for (int group = 0; group < 3; group++)
            {
                if (remaining == 0)
                {
                    return;
                }
                int size;
                // A leading group may be shorter than its nominal size; 12345 splits into 345 and
                // then 12.
                if (remaining < groupSizes[group])
                {
                    size = remaining;
                }
                else
                {
                    size = groupSizes[group];
                }
                
                // Cut the group off the right end and shrink digits, so the next group and the
                // caller see only what is left.
                string groupDigits = java.lang.String.instancehelper_substring(digits, remaining - size, remaining);
                digits = java.lang.String.instancehelper_substring(digits, 0, remaining - size);
                remaining = java.lang.String.instancehelper_length(digits);
                int groupValue = new java.lang.Integer(groupDigits).intValue();
                // All-zero groups add neither words nor a scale word, so 100000 reads One Lakh
                // with no Thousand.
                if (groupValue != 0)
                {
                    if (group > 0)
                    {
                        // The scale word goes in first; the group's own words are then inserted at
                        // the same position, which places them in front of it.
                        output.insert(position, new java.lang.StringBuilder().append(Gap).append((string)words.get(groupKeys[group])).append(Gap).toString());
                    }

                    java.lang.StringBuilder groupWords = new java.lang.StringBuilder();
                    // place counts down from the group's length: 3 is hundreds, 2 tens and 1
                    // units. For 345 this gives Three Hundred, then Forty and a hyphen, then Five.
                    for (int place = size; place > 0; place--)
                    {
                        string digit = java.lang.String.instancehelper_substring(groupDigits, size - place, size - place + 1);
                        if (place > 2)
                        {
                            if (!java.lang.String.instancehelper_equals(digit, "0"))
                            {
                                groupWords.append(new java.lang.StringBuilder().append((string)words.get(digit)).append(Gap).toString());
                                string hundredWord = (string)words.get("100");
                                groupWords.append(new java.lang.StringBuilder().append(hundredWord).append(Gap).toString());
                            }
                        }
                        else
                        {
                            // A tens digit of 1 takes the remaining two digits as one teen key, so
                            // 15 gives Fifteen, and ends the group because the units digit is
                            // already spelled.
                            if (place == 2 && java.lang.String.instancehelper_equals(digit, "1"))
                            {
                                string teen = java.lang.String.instancehelper_substring(groupDigits, size - place);
                                groupWords.append((string)words.get(teen));
                                break;
                            }

                            // Tens digits 2 to 9 become keys 20 to 90; a 0 stays 0 and is skipped
                            // below.
                            if (place == 2 && java.lang.String.instancehelper_charAt(digit, 0) >= '2')
                            {
                                digit = new java.lang.StringBuilder().append(digit).append("0").toString();
                            }

                            if (!java.lang.String.instancehelper_equals(digit, "0"))
                            {
                                groupWords.append((string)words.get(digit));
                            }

                            // A hyphen is added only when a nonzero units digit follows, so 40
                            // reads Forty but 45 reads Forty-Five.
                            if (place == 2 && java.lang.String.instancehelper_charAt(digit, 0) >= '2' && !java.lang.String.instancehelper_equals(java.lang.String.instancehelper_substring(groupDigits, size - 1), "0"))
                            {
                                groupWords.append(Hyphen);
                            }
                        }
                    }

                    output.insert(position, groupWords.toString());
                }
            }
        }

        /// <summary>
        /// Rounds or splits value according to fmt, spells the integer part and, when fmt is
        /// nonzero, joins the hundredths with and. Any exception during the work yields the text
        /// Error ToWords instead.
        /// </summary>
        public override string toWords(java.lang.Number value, java.lang.Number fmt)
        {
            string result;
            try
            {
                double number = value.doubleValue();
                int decimals = fmt.intValue();
                // Any nonzero fmt means exactly two fraction digits, so the fraction is always
                // spelled in hundredths.
                if (decimals != 0)
                {
                    decimals = 2;
                }
                // xx marks that there is no fraction to spell; it survives when the fraction is
                // zero or rounds up to a whole unit.
                string fractionDigits = "xx";
                double scale = 10.0;
                long integerPart;
                if (decimals == 0)
                {
                    // Without decimals the amount is rounded, so 2.5 reads Three; the sign is
                    // handled separately.
                    integerPart = java.lang.Math.abs(java.lang.Math.round(number));
                }
                else
                {
                    for (int i = 1; i < decimals; i++)
                    {
                        scale *= 10.0;
                    }

                    // With decimals the integer part is truncated and the remainder rounded to
                    // hundredths, so 12.05 gives 12 and 5, spelled Twelve and Five.
                    integerPart = java.lang.Math.abs((long)number);
                    double fraction = java.lang.Math.abs(number) - integerPart;
                    if (fraction > 0.0)
                    {
                        double scaledFraction = java.lang.Math.round(scale * fraction);
                        // A fraction that rounds to 100 carries into the integer, so 2.999 becomes
                        // Three and Zero.
                        if (scaledFraction / scale >= 1.0)
                        {
                            integerPart += 1L;
                        }
                        else
                        {
                            fractionDigits = new java.lang.Integer((int)scaledFraction).toString();
                        }
                    }
                }

                digits = new java.lang.Long(integerPart).toString();
                output = new java.lang.StringBuilder();
                // start is the insertion point for all integer words: 0 normally, or 1 so the
                // words land inside the parentheses.
                int start = 0;
                if (number < 0.0)
                {
                    output.append((string)words.get("minus"));
                    start = 1;
                }

                Gap = (string)words.get("gap");
                Hyphen = (string)words.get("bind");
                if (integerPart == 0L)
                {
                    output.insert(start, (string)words.get("0"));
                }
                else
                {
                    // Each pass after the first takes another seven digits, preceded by Crore. For
                    // 123456789, the first pass spells Thirty-Four Lakh Fifty-Six Thousand Seven
                    // Hundred Eighty-Nine, and the second puts Twelve Crore in front.
                    AppendGroups(start);
                    while (java.lang.String.instancehelper_length(digits) > 0)
                    {
                        output.insert(start, new java.lang.StringBuilder().append(Gap).append((string)words.get("crore")).append(Gap).toString());
                        AppendGroups(start);
                    }
                }

                if (decimals != 0)
                {
                    int fractionStart;
                    // For negatives, the and and the fraction go before the closing parenthesis,
                    // so -12.5 yields (Twelve and Fifty).
                    if (number < 0.0)
                    {
                        output.insert(output.length() - 1, (string)words.get("and"));
                        fractionStart = output.length() - 1;
                    }
                    else
                    {
                        output.append((string)words.get("and"));
                        fractionStart = output.length();
                    }

                    // The fraction reuses the grouping routine by loading its digits into the
                    // shared field. It has at most two digits, so the first AppendGroups call
                    // consumes them.
                    digits = fractionDigits;
                    if (java.lang.String.instancehelper_indexOf(digits, "xx") != -1)
                    {
                        output.insert(fractionStart, (string)words.get("0"));
                    }
                    else
                    {
                        AppendGroups(fractionStart);
                        while (java.lang.String.instancehelper_length(digits) > 0)
                        {
                            output.insert(fractionStart, new java.lang.StringBuilder().append(Gap).append((string)words.get("crore")).append(Gap).toString());
                            AppendGroups(fractionStart);
                        }
                    }
                }

                result = output.toString();
            }
            catch (Exception)
            {
                result = "Error ToWords";
            }

            return result;
        }
    }
}
