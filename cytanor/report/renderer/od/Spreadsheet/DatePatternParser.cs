/*
 * Splits a SimpleDateFormat pattern into tokens and gives each token a numeric code. A first pass
 * walks the pattern one character at a time. Outside quotes, each run of one repeated character
 * becomes its own token: a field token for a pattern letter, a literal token for anything else.
 * Quoted text, quote marks included, stays in one literal token. A second pass replaces each field
 * token's kind with a code chosen by the run's length, keeps literal tokens unchanged, and drops
 * tokens whose kind has no case.
 */
using System;

namespace cytanor.report.renderer.od.Spreadsheet
{
    
    
    internal class DatePatternParser : java.lang.Object
    {
        /// <summary>
        /// Example: "yyyy-MM" gives tokens "yyyy" (kind 1), "-" (1020) and "MM" (kind 2). The
        /// second pass then recodes them as 1017, 1020 and 1013.
        /// </summary>
        internal static global::java.util.List ParsePattern(global::java.text.SimpleDateFormat sdf)
        {
            string text = sdf.toPattern();
            // Holds the previous character, with 0 meaning none yet. A token is only closed once a
            // character differs from it.
            int num = 0;
            global::java.util.List list = new global::java.util.ArrayList();
            cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken token = null;
            // Set to 1 while inside single-quoted literal text.
            int num2 = 0;
            int num3 = 0;
            while ((num3 < global::java.lang.String.instancehelper_length(text)))
            {
                int num4 = global::java.lang.String.instancehelper_charAt(text, num3);
                // Outside quotes, a change of character ends the current token. This makes every
                // token outside quotes a run of a single character.
                if (((num != 0) && (num4 != num)) && (num2 == 0))
                {
                    list.add(token);
                    token = null;
                }
                // Code 39 is the apostrophe. It flips the quote state, and its own check sees only
                // the state from before the flip, so an opening quote can still end the previous
                // run.
                if ((num4 == 39))
                {
                    if ((num2 != 0))
                    {
                        num2 = 0;
                    }
                    else
                    {
                        num2 = 1;
                    }
                }
                // Returns -1 for non-pattern characters, and always for the apostrophe itself.
                // Quote marks therefore land in literal tokens.
                int num5 = cytanor.report.renderer.od.Spreadsheet.DatePatternParser.GetFieldKind((char)num4);
                // A new token takes its kind from its first character. Later characters only
                // extend it.
                if (((num2 == 0) && (num5 >= 0)))
                {
                    if ((token == null))
                    {
                        token = new cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken(num5);
                    }
                    token.Append((char)num4);
                }
                else
                {
                    if ((token == null))
                    {
                        token = new cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken(1020);
                    }
                    token.Append((char)num4);
                }
                num = num4;
                num3 = (num3 + 1);
            }
            // The final run is never closed by a character change, so it is added here.
            list.add(token);
            global::java.util.List list2 = new global::java.util.ArrayList();
            // Recodes each field token from its kind and character count. Example: kind 2 with
            // three letters becomes 1014, and with four or more it becomes 1015.
            for (
            global::java.util.Iterator iterator = list.iterator(); iterator.hasNext(); 
            )
            {
                cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken token2 = (cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken)iterator.next();
                switch (token2.GetCode())
                {
                case 0:
                    if ((token2.getSize() < 4))
                    {
                        token2.SetCode(1018);
                        break;
                    }
                    token2.SetCode(1019);
                    break;
                case 1:
                    if ((token2.getSize() <= 2))
                    {
                        token2.SetCode(1016);
                        break;
                    }
                    token2.SetCode(1017);
                    break;
                case 2:
                    if ((token2.getSize() <= 3))
                    {
                        if ((token2.getSize() == 3))
                        {
                            token2.SetCode(1014);
                            break;
                        }
                        if ((token2.getSize() == 2))
                        {
                            token2.SetCode(1013);
                            break;
                        }
                        if ((token2.getSize() != 1))
                        {
                            break;
                        }
                        token2.SetCode(1012);
                        break;
                    }
                    token2.SetCode(1015);
                    break;
                case 3:
                    if ((token2.getSize() <= 1))
                    {
                        token2.SetCode(1008);
                        break;
                    }
                    token2.SetCode(1009);
                    break;
                case 9:
                    if ((token2.getSize() <= 2))
                    {
                        token2.SetCode(1010);
                        break;
                    }
                    token2.SetCode(1011);
                    break;
                case 14:
                    token2.SetCode(1007);
                    break;
                // Kinds 16 and 5 share the same codes.
                case 16:
                case 5:
                    if ((token2.getSize() <= 1))
                    {
                        token2.SetCode(1001);
                        break;
                    }
                    token2.SetCode(1002);
                    break;
                case 6:
                    if ((token2.getSize() <= 1))
                    {
                        token2.SetCode(1003);
                        break;
                    }
                    token2.SetCode(1004);
                    break;
                case 7:
                    if ((token2.getSize() <= 1))
                    {
                        token2.SetCode(1005);
                        break;
                    }
                    token2.SetCode(1006);
                    break;
                // Literal tokens keep code 1020 and are passed through.
                case 1020:
                    break;
                default:
                    // Kinds without a case skip the add below, so they are left out of the result.
                    continue;
                }
                list2.add(token2);
            }
            return list2;
        }
        
        /// <summary>
        /// Maps a SimpleDateFormat pattern letter, by its character code, to a field kind number.
        /// Any other character maps to -1.
        /// </summary>
        private static int GetFieldKind(char ch)
        {
            int num = ch;
            switch (num)
            {
                case 68:
                    return 10;
                case 69:
                    return 9;
                case 70:
                    return 11;
                case 71:
                    return 0;
                case 72:
                    return 5;
                case 75:
                    return 15;
                case 77:
                    return 2;
                case 83:
                    return 8;
                case 87:
                    return 13;
                case 97:
                    return 14;
                case 100:
                    return 3;
                case 104:
                    return 16;
                case 107:
                    return 4;
                case 109:
                    return 6;
                case 115:
                    return 7;
                case 119:
                    return 12;
                case 121:
                    return 1;
                case 122:
                    return 17;
            }
            return -1;
        }
        
        internal DatePatternParser()
        {
        }

        /// <summary>
        /// One run of pattern text plus its code. The code is the field kind while parsing and the
        /// final code afterwards.
        /// </summary>
        internal class PatternToken : java.lang.Object
        {
            private int code;

            private global::java.lang.StringBuilder builder;

            internal PatternToken(int i)
                : this(i, null)
            {
            }

            /// <summary>
            /// Combines the text's hash and the code using the usual 31-multiplier scheme, matching
            /// the fields that equals compares.
            /// </summary>
            public override int hashCode()
            {
                int num = 31;
                int num2 = 1;
                num2 = ((num * num2) + ((builder != null) ? global::java.lang.String.instancehelper_hashCode(builder.toString()) : 0));
                return ((num * num2) + code);
            }

            /// <summary>
            /// Two tokens are equal when they are the same class, have equal text (or both have no
            /// builder), and have the same code.
            /// </summary>
            public override bool equals(object obj)
            {
                if (this == obj)
                {
                    return true;
                }
                if ((obj == null))
                {
                    return false;
                }
                if (GetType() != (object)obj.GetType())
                {
                    return false;
                }
                cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken other = (cytanor.report.renderer.od.Spreadsheet.DatePatternParser.PatternToken)obj;
                if ((builder == null))
                {
                    if ((other.builder != null))
                    {
                        return false;
                    }
                }
                else if ((other.builder == null))
                {
                    return false;
                }
                else if (!global::java.lang.String.instancehelper_equals(builder.toString(), other.builder.toString()))
                {
                    return false;
                }
                return (code == other.code);
            }

            internal virtual void Append(char ch)
            {
                int num = ch;
                builder.append((char)num);
            }

            internal virtual string getText()
            {
                if ((builder != null))
                {
                    return builder.toString();
                }
                return null;
            }

            internal virtual int GetCode()
            {
                return code;
            }

            internal virtual void SetCode(int i)
            {
                code = i;
            }

            /// <summary>
            /// Number of characters appended so far. The parser uses this as the run length.
            /// </summary>
            internal virtual int getSize()
            {
                return builder.length();
            }

            /// <summary>
            /// Always creates the builder, so Append and getSize can use it. The optional string
            /// seeds the text.
            /// </summary>
            internal PatternToken(int i, string str)
            {
                builder = new global::java.lang.StringBuilder();
                code = i;
                if ((str != null))
                {
                    builder.append(str);
                }
            }
        }
    }
}
