/*
 * Spells a number out in German words, with an optional fraction written as digits over a power of
 * ten. toWords splits the whole part into three-digit groups from the left and builds each one
 * from the static words table: hundreds, then teens, or units joined to tens by "und". It then
 * appends a scale word, which takes the plural from millions up. GetOneWord picks the form of
 * "one", and the static constructor must fill words first, which TriggerStaticInit can force.
 */
namespace cytanor.report.i18n
{
  using System;

  public class FormulaLang_de : FormulaLang
  {
    /// <summary>
    /// i is the group index counted from the right (0 units, 1 thousands, 2 millions) and str that
    /// group's digits; it is reached only for a units digit of 1 outside the teens. Exactly 1 at
    /// millions or above gives "eine" ("eine Million"), a units group ending in 01 gives "eins"
    /// (101 → "einhunderteins"), anything else "ein" ("einundzwanzig", "eintausend").
    /// </summary>
    private string GetOneWord(int i, string str)
    {
      int i2 = java.lang.Integer.parseInt(str);
      if (i > 1 && i2 == 1)
      {
        return "eine";
      }
      if (i == 0)
      {
        int num = i2 % 100;
        if (num == 1)
        {
          return "eins";
        }
      }
      return "ein";
    }

    
    /// <summary>
    /// Maps digit strings and keywords ("minus", "gap", "bind", "and") to German text; scale words
    /// from a million up begin with a space to separate them from the count before them.
    /// </summary>
    private static java.util.HashMap words;
    
    /// <summary>
    /// Calling this empty method runs the static constructor first, so words is filled.
    /// </summary>
    public static void TriggerStaticInit() {}
    
    public FormulaLang_de() : base()
    {
    }
    
    public override string toWords(java.lang.Number value, java.lang.Number fmt)
    {
      try
      {
        double num1 = value.doubleValue();
        int num2 = fmt.intValue();
        string text1 = "x";
        string text2 = "10";
        double num3 = 10;
        long number;
        // fmt 0 rounds to the nearest whole number; otherwise, for fmt 2 say, the loop makes
        // placeholder "xx", denominator "100" and num3 = 100, and the whole part is truncated.
        if (num2 == 0)
        {
          number = java.lang.Math.abs(java.lang.Math.round(num1));
        }
        else
        {
          for (int num4 = 1; num4 < num2; num4++)
          {
            text2 += '0';
            text1 += 'x';
            num3 *= 10;
          }
          number = java.lang.Math.abs((long) num1);
          double num5 = java.lang.Math.abs(num1) - number;
          if (num5 > 0.0)
          {
            double num6 = java.lang.Math.round(num3 * num5);
            // A fraction that rounds up to a whole unit bumps the whole part and keeps the 'x'
            // placeholder: 2.996 with fmt 2 gives round(99.6) = 100, so "drei und xx / 100".
            // Otherwise the rounded numerator is written without leading zeros.
            if (num6 / num3 >= 1.0)
            {
              number += 1L;
            }
            else
            {
              text1 = java.lang.Integer.toString((int) num6);
            }
          }
        }
        string text3 = java.lang.Long.toString(number);
        java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
        // The sign comes from the original value, so -0.3 with fmt 0 rounds to 0 yet reads "minus
        // null".
        if (num1 < 0.0)
        {
          stringBuilder.append(words.get("minus") + " ");
        }
        string text4 = (string) words.get("gap");
        string text5 = (string) words.get("bind");
        if (number == 0L)
        {
          stringBuilder.append(words.get("0"));
        }
        else
        {
          // num10 is the group index from the right and num9 the width of the leftmost group: 1234
          // gives num9 = 1, num10 = 1, so "1" is read with "tausend", then "234" as
          // "zweihundertvierunddreißig".
          int num7 = text3.Length;
          int num8 = num7 / 3;
          int num9 = num7 % 3;
          int num10 = num8;
          while (num10 >= 0)
          {
            string text6 = "";
            if (num9 == 0)
            {
              num10--;
              num9 = 3;
            }
            if (num10 > 0)
            {
              // The scale key is "1000" plus "000" per group above thousands; num10 = 2 gives
              // "1000000", i.e. " Million".
              java.lang.StringBuilder stringBuilder2 = new java.lang.StringBuilder("1000");
              for (int num11 = 1; num11 < num10; num11++)
              {
                stringBuilder2.append("000");
              }
              text6 = (string) words.get(stringBuilder2.ToString());
            }
            string text7 = text3.Substring(num7 - 3 * num10 - num9, num9);
            // All-zero groups add nothing, not even a scale word, so 1000005 reads "eine Million
            // fünf".
            if (java.lang.Integer.parseInt(text7) != 0)
            {
              int num12 = num9;
              if (num9 == 3)
              {
                string text8 = text7.Substring(0, 1);
                if (!text8.Equals("0"))
                {
                  stringBuilder.append(words.get(text8));
                  string text9 = (string) words.get("100");
                  stringBuilder.append(text9);
                }
                num12--;
              }
              string key = "";
              string text10 = "";
              while (num12 > 0)
              {
                string text11 = text7.Substring(num9 - num12, 1);
                if (num12 == 2)
                {
                  // A tens digit of 1 reads the last two digits as one word (10 to 19, e.g.
                  // "zwölf") and ends the group.
                  if (text11.Equals("1"))
                  {
                    string text12 = text7.Substring(num9 - num12);
                    stringBuilder.append(words.get(text12));
                    break;
                  }
                  // Tens 2 to 9 are held in key because German says the units before the tens.
                  if (text11[0] >= '2')
                  {
                    string text13 = text11 + '0';
                    key = (string) words.get(text13);
                  }
                }
                else if (!text11.Equals("0"))
                {
                  text10 = ((!text11.Equals("1")) ? ((string) words.get(text11)) : GetOneWord(num10, text7));
                }
                num12--;
              }
              if (text10.Length != 0)
              {
                stringBuilder.append(text10);
              }
              // For 34 this writes "vier", "und", "dreißig"; with no units only the tens word
              // appears.
              if (key.Length != 0)
              {
                if (text10.Length != 0)
                {
                  stringBuilder.append(text5);
                }
                stringBuilder.append(key);
              }
              stringBuilder.append(text6);
              // From millions up a count above 1 takes the plural ("Millionen", "Milliarden"), and
              // a space follows the scale word.
              if (num10 > 1)
              {
                if (java.lang.Integer.parseInt(text7) > 1)
                {
                  if (text6.EndsWith("e", StringComparison.Ordinal))
                  {
                    stringBuilder.append('n');
                  }
                  else
                  {
                    stringBuilder.append("en");
                  }
                }
                stringBuilder.append(text4);
              }
              num9 = 3;
            }
            num10--;
          }
        }
        // 3.25 with fmt 2 ends as "drei und 25 / 100".
        if (num2 != 0)
        {
          stringBuilder.append(" " + words.get("and") + " " + text1 + " / " + text2);
        }
        return stringBuilder.ToString();
      }
      catch (Exception)
      {
        // Any exception during conversion yields this fixed text.
        return "Error: ToWords";
      }
    }
    
    static FormulaLang_de()
    {
      // Base-class statics are set up before this table is filled.
      FormulaLang.InitializeStatics();
      FormulaLang_de.words = new java.util.HashMap();
      FormulaLang_de.words.put("minus", "minus");
      FormulaLang_de.words.put("and", "und");
      FormulaLang_de.words.put("gap", " ");
      FormulaLang_de.words.put("bind", "und");
      FormulaLang_de.words.put("0", "null");
      FormulaLang_de.words.put("1", "ein");
      FormulaLang_de.words.put("2", "zwei");
      FormulaLang_de.words.put("3", "drei");
      FormulaLang_de.words.put("4", "vier");
      FormulaLang_de.words.put("5", "fünf");
      FormulaLang_de.words.put("6", "sechs");
      FormulaLang_de.words.put("7", "sieben");
      FormulaLang_de.words.put("8", "acht");
      FormulaLang_de.words.put("9", "neun");
      FormulaLang_de.words.put("10", "zehn");
      FormulaLang_de.words.put("11", "elf");
      FormulaLang_de.words.put("12", "zwölf");
      FormulaLang_de.words.put("13", "dreizehn");
      FormulaLang_de.words.put("14", "vierzehn");
      FormulaLang_de.words.put("15", "fünfzehn");
      FormulaLang_de.words.put("16", "sechzehn");
      FormulaLang_de.words.put("17", "siebzehn");
      FormulaLang_de.words.put("18", "achtzehn");
      FormulaLang_de.words.put("19", "neunzehn");
      FormulaLang_de.words.put("20", "zwanzig");
      FormulaLang_de.words.put("30", "dreißig");
      FormulaLang_de.words.put("40", "vierzig");
      FormulaLang_de.words.put("50", "fünfzig");
      FormulaLang_de.words.put("60", "sechzig");
      FormulaLang_de.words.put("70", "siebzig");
      FormulaLang_de.words.put("80", "achtzig");
      FormulaLang_de.words.put("90", "neunzig");
      FormulaLang_de.words.put("100", "hundert");
      FormulaLang_de.words.put("1000", "tausend");
      FormulaLang_de.words.put("1000000", " Million");
      FormulaLang_de.words.put("1000000000", " Milliarde");
      FormulaLang_de.words.put("1000000000000", " Billion");
      FormulaLang_de.words.put("1000000000000000", " Billiarde");
    }
  }
}
