/*
 * Spells a number in Traditional Chinese financial numerals, reading any decimal places digit by
 * digit after "點". toWords rounds or truncates as fmt asks and looks 1 to 10 up directly. Larger
 * numbers are split into four-digit groups scaled by 萬, 億 and 兆, with a pending-zero flag so each
 * run of zeros collapses to one 零. The static constructor must fill words first, and instances
 * also serialize through IKVM's Serialization helpers.
 */
namespace cytanor.report.i18n
{
  using System;

  [Serializable]
  public class FormulaLang_zh_TW : FormulaLang, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Maps digit strings, place units and keywords to Chinese text; "gap" is empty, so pieces are
    /// joined directly.
    /// </summary>
    private static java.util.HashMap words;
    
    /// <summary>
    /// Calling this empty method runs the static constructor first, so words is filled.
    /// </summary>
    public static void TriggerStaticInit() {}
    
    public FormulaLang_zh_TW() : base()
    {
    }
    
    public override string toWords(java.lang.Number value, java.lang.Number fmt)
    {
      try
      {
        double num1 = value.doubleValue();
        int num2 = fmt.intValue();
        string text1 = "x";
        double num3 = 10;
        long number;
        if (num2 == 0)
        {
          number = java.lang.Math.abs(java.lang.Math.round(num1));
        }
        else
        {
          // num3 becomes 10 to the power fmt and text1 holds one 'x' per place until a non-zero
          // fraction replaces it with the rounded numerator; a fraction rounding to a whole unit
          // bumps number instead.
          for (int num4 = 1; num4 < num2; num4++)
          {
            text1 += 'x';
            num3 *= 10;
          }
          number = java.lang.Math.abs((long) num1);
          double num5 = java.lang.Math.abs(num1) - number;
          if (num5 > 0.0)
          {
            double num6 = java.lang.Math.round(num3 * num5);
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
        if (num1 < 0.0)
        {
          stringBuilder.append(words.get("minus") + " ");
        }
        string text4 = (string) words.get("gap");
        bool flag2 = false;
        if (number == 0L)
        {
          stringBuilder.append(words.get("0") + text4);
        }
        else if (number <= 40L && words.containsKey(text3))
        {
          // Of keys up to 40 the table holds only "1" to "10", so just 1 to 10 take this shortcut;
          // 15 goes through the group loop as 拾伍.
          stringBuilder.append(words.get(text3) + text4);
        }
        else
        {
          int num7 = text3.Length;
          // Groups are four digits wide: 123456789 splits into "1", "2345", "6789", with num9 the
          // width of the leftmost group and num10 its index from the right.
          int num8 = num7 >> 2;
          int num9 = num7 % 4;
          int num10 = num8;
          while (num10 >= 0)
          {
            string text5 = "";
            if (num9 == 0)
            {
              num10--;
              num9 = 4;
            }
            if (num10 > 0)
            {
              // The scale key grows by "0000" per group: index 1 gives 萬, 2 gives 億, 3 gives 兆.
              java.lang.StringBuilder stringBuilder2 = new java.lang.StringBuilder("10000");
              for (int num11 = 1; num11 < num10; num11++)
              {
                stringBuilder2.append("0000");
              }
              text5 = java.lang.String.valueOf(words.get(stringBuilder2.ToString())) + text4;
            }
            string text6 = text3.Substring(num7 - 4 * num10 - num9, num9);
            int num12 = java.lang.Integer.parseInt(text6);
            // An all-zero group writes nothing, not even its scale word, but leaves a zero
            // pending.
            if (num12 == 0)
            {
              flag2 = true;
            }
            else
            {
              for (int num13 = num9; num13 > 0; num13--)
              {
                string text7 = text6.Substring(num9 - num13, 1);
                if (!text7.Equals("0"))
                {
                  if (flag2)
                  {
                    // A pending zero is written once before the next non-zero digit: 1005 reads
                    // 壹仟零伍, and 100000005 reads 壹億零伍.
                    stringBuilder.append(words.get("0"));
                  }
                  // Below 20 the tens digit 1 is read as "10" with no unit after it, so 15 is 拾伍
                  // rather than 壹拾伍.
                  if (num13 == 2 && text7[0] == '1' && number < 20L)
                  {
                    text7 += '0';
                  }
                  stringBuilder.append(words.get(text7) + text4);
                  string text8 = "";
                  switch (num13)
                  {
                    case 4:
                      text8 = (string) words.get("1000");
                      break;
                    case 3:
                      text8 = (string) words.get("100");
                      break;
                    case 2:
                      if (number >= 20L)
                      {
                        text8 = (string) words.get("10");
                      }
                      break;
                  }
                  stringBuilder.append(text8 + text4);
                  flag2 = false;
                }
                else if (flag2 && num13 == 1)
                {
                  // A units-place zero with a zero already pending clears the flag, so 1000 ends
                  // without 零; any other zero digit sets it.
                  flag2 = false;
                }
                else
                {
                  flag2 = true;
                }
              }
              // The group's scale word follows its digits.
              stringBuilder.append(text4 + text5);
              num9 = 4;
            }
            num10--;
          }
        }
        if (num2 != 0)
        {
          stringBuilder.append(words.get("and") + " ");
          string text9;
          // With no written fraction the digits are all 零. Otherwise dividing the numerator by
          // num3 and dropping "0." from Double.toString restores leading zeros (5 over 100 gives
          // "0.05", so "05"). Trailing zeros then pad to fmt digits (50 over 100 gives "5", padded
          // to "50").
          if (text1.StartsWith("x", StringComparison.Ordinal))
          {
            text9 = "";
          }
          else
          {
            double num14 = java.lang.Double.parseDouble(text1) / num3;
            string text10 = java.lang.Double.toString(num14);
            text9 = text10.Substring(2);
          }
          int num15 = text9.Length;
          if (num2 - num15 > 0)
          {
            int num16 = num2 - num15;
            for (int num17 = 0; num17 < num16; num17++)
            {
              text9 += '0';
            }
          }
          for (int num18 = 0; num18 < num2; num18++)
          {
            string key = text9.Substring(num18, 1);
            stringBuilder.append(words.get(key));
          }
        }
        return stringBuilder.ToString();
      }
      catch (Exception)
      {
        // Any exception during conversion yields this fixed text.
        return "Error";
      }
    }

    /// <summary>
    /// Serialization is delegated to IKVM's writeObject with the given info.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::IKVM.Attributes.HideFromJava]
    protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      ikvm.@internal.Serialization.writeObject(this, info);
    }

    /// <summary>
    /// Forwards to the protected virtual method so subclasses can change what is written.
    /// </summary>
    void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      this.GetObjectData(info, context);
    }

    /// <summary>
    /// Deserialization constructor: restores state from info through IKVM's readObject after the
    /// base constructor runs.
    /// </summary>
    [global::IKVM.Attributes.HideFromJava]
    protected FormulaLang_zh_TW(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base()
    {
      ikvm.@internal.Serialization.readObject(this, info);
    }
    
    static FormulaLang_zh_TW()
    {
      // Base-class statics are set up before this table is filled.
      FormulaLang.InitializeStatics();
      FormulaLang_zh_TW.words = new java.util.HashMap();
      FormulaLang_zh_TW.words.put("minus", "負");
      FormulaLang_zh_TW.words.put("and", " 點");
      FormulaLang_zh_TW.words.put("gap", "");
      FormulaLang_zh_TW.words.put("bind", "");
      FormulaLang_zh_TW.words.put("0", "零");
      FormulaLang_zh_TW.words.put("1", "壹");
      FormulaLang_zh_TW.words.put("2", "貳");
      FormulaLang_zh_TW.words.put("3", "參");
      FormulaLang_zh_TW.words.put("4", "肆");
      FormulaLang_zh_TW.words.put("5", "伍");
      FormulaLang_zh_TW.words.put("6", "陸");
      FormulaLang_zh_TW.words.put("7", "柒");
      FormulaLang_zh_TW.words.put("8", "捌");
      FormulaLang_zh_TW.words.put("9", "玖");
      FormulaLang_zh_TW.words.put("10", "拾");
      FormulaLang_zh_TW.words.put("100", "佰");
      FormulaLang_zh_TW.words.put("1000", "仟");
      FormulaLang_zh_TW.words.put("10000", "萬");
      FormulaLang_zh_TW.words.put("100000000", "億");
      FormulaLang_zh_TW.words.put("1000000000000", "兆");
    }
  }
}
