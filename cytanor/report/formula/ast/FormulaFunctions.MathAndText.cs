/*
 * Formula built-ins for date and time conversion, trigonometric and exponential math, string
 * handling, random numbers, numeric-text checks and range endpoints. Most accept a raw object,
 * return null for null input, and throw a FormulaException with code ffu, the function's formula
 * name, the expected type and the offending value when the type doesn't fit. Several rely on
 * instance state kept across calls: the evaluation context supplies locales and date conversion,
 * cachedLikePattern holds the first compiled regex, and random with lastRandom keeps the generator
 * between Rnd calls.
 */
using System;

namespace cytanor.report.formula.ast
{
    public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Converts obj1 to a Timestamp, treating obj2 as a SimpleDateFormat pattern when it is
        /// given. A null obj1 yields null whatever obj2 is. When the pattern cannot parse obj1, the
        /// same context-based conversion as the no-pattern case is used instead of an error, so a
        /// mismatched pattern falls back rather than failing.
        /// </summary>
        private java.sql.Timestamp ToDateTime(object obj1, object obj2)
        {
            if (obj1 == null)
            {
                return null;
            }

            if (obj2 == null)
            {
                // With no pattern, the context-based ToDateTime overload does the conversion, and
                // its java.util.Date is rewrapped as a Timestamp with the same millisecond value.
                java.util.Date utilDate = ToDateTime(obj1, this.context);
                if (utilDate == null)
                {
                    return null;
                }
                return new java.sql.Timestamp(utilDate.getTime());
            }

            // Once a pattern is supplied, both values must be strings, and they are checked before
            // the format is built.
            if (!(obj1 is string))
            {
                throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                    "toDateTime",
                    "string",
                    obj1
                });
            }

            if (!(obj2 is string))
            {
                throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                    "toDateTime",
                    "string",
                    obj2
                });
            }

            // The format is built on every call; an invalid pattern string makes this constructor
            // throw IllegalArgumentException, which the ParseException handler below does not
            // catch.
            java.text.SimpleDateFormat format = new java.text.SimpleDateFormat((string)obj2);
            try
            {
                // DateFormat.parse(String) reads from the start of the text and need not consume
                // all of it, so trailing text after a successful match is ignored.
                return new java.sql.Timestamp(format.parse((string)obj1).getTime());
            }
            catch (java.text.ParseException)
            {
                java.util.Date utilDate1 = ToDateTime(obj1, this.context);
                if (utilDate1 == null)
                {
                    return null;
                }
                return new java.sql.Timestamp(utilDate1.getTime());
            }
        }

        /// <summary>
        /// The three arguments go to ConvertTimeZone unchanged; its Long result is used as epoch
        /// milliseconds for java.sql.Time, and a null result passes through as null.
        /// </summary>
        private java.sql.Time ToTime(object obj1, object obj2, object obj3)
        {
            java.lang.Long @long = this.ConvertTimeZone(obj1, obj2, obj3);
            if (@long == null)
            {
                return null;
            }
            return new java.sql.Time(@long.longValue());
        }

        protected internal virtual object CreateDateRange(SourceSpan position)
        {
            // Both ends are offsets of GetCurrentDate() in quarters: 2 and 4 quarters ahead, a span of six
            // months.
            java.sql.Date date = this.ToSqlDate(DateAdd("q", java.lang.Integer.valueOf(2), GetCurrentDate()));
            // GetCurrentDate() is read separately for each end of the range.
            java.sql.Date date1 = this.ToSqlDate(DateAdd("q", java.lang.Integer.valueOf(4), GetCurrentDate()));
            return new RangeExpression(date, date1, "d", true, false, position);
        }

        /// <summary>
        /// The argument is in radians, and any Number subtype is widened through doubleValue, so
        /// Sin(0) and Sin(0.0) both return the Double 0.0.
        /// </summary>
        private object Sin(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.sin(((java.lang.Number)obj).doubleValue()));
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Sin",
                "Number",
                obj
            });
        }

        /// <summary>
        /// A numeric first argument is passed on first, with 0 appended as the fourth argument;
        /// otherwise 1 is inserted as the first argument and the three values shift right. Example:
        /// (3, "abc", "b") becomes FindPosition(3, "abc", "b", 0), and ("abc", "b", x) becomes
        /// FindPosition(1, "abc", "b", x).
        /// </summary>
        internal static object DispatchByFirstArgument(object obj1, object obj2, object obj3)
        {
            if (obj1 is java.lang.Number)
            {
                return FindPosition(obj1, obj2, obj3, java.lang.Integer.valueOf(0));
            }
            return FindPosition(java.lang.Integer.valueOf(1), obj1, obj2, obj3);
        }

        private object Cos(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.cos(((java.lang.Number)obj).doubleValue()));
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Cos",
                "Number",
                obj
            });
        }

        /// <summary>
        /// Near odd multiples of π/2, Math.tan returns very large finite values rather than an
        /// error.
        /// </summary>
        private object Tan(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.tan(((java.lang.Number)obj).doubleValue()));
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Tan",
                "Number",
                obj
            });
        }

        /// <summary>
        /// The error reports the formula name "Atn"; results lie between -π/2 and π/2.
        /// </summary>
        private object Atan(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.atan(((java.lang.Number)obj).doubleValue()));
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Atn",
                "Number",
                obj
            });
        }

        private object Sqrt(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Negatives are rejected with an error instead of producing NaN, and a NaN input also
            // fails the >= 0 test, so it throws too.
            if (obj is java.lang.Number && ((java.lang.Number)obj).doubleValue() >= 0f)
            {
                return java.lang.Double.valueOf(java.lang.Math.sqrt(((java.lang.Number)obj).doubleValue()));
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Sqr",
                "Number >= 0",
                obj
            });
        }

        /// <summary>
        /// Large arguments overflow to positive infinity; for example, Exp(1000) returns Infinity
        /// rather than an error.
        /// </summary>
        private object Exp(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.exp(((java.lang.Number)obj).doubleValue()));
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Exp",
                "Number",
                obj
            });
        }

        /// <summary>
        /// Gives the zero-based ordinal position of text2 in text1, or -1 when either is null or
        /// there is no match; an empty text2 returns 0.
        /// </summary>
        public static java.lang.Integer IndexOf(string text1, string text2)
        {
            if (text1 == null || text2 == null)
            {
                return java.lang.Integer.valueOf(-1);
            }

            return java.lang.Integer.valueOf(text1.IndexOf(text2, StringComparison.Ordinal));
        }

        /// <summary>
        /// Natural logarithm. No range check is made here: Math.log gives NaN for negatives and
        /// negative infinity for 0.
        /// </summary>
        private object Log(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is java.lang.Number)
            {
                return java.lang.Double.valueOf(java.lang.Math.log(((java.lang.Number)obj).doubleValue()));
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Log",
                "Number >= 0",
                obj
            });
        }

        /// <summary>
        /// text2 is used directly as a Java regular expression, and matches() requires all of text1
        /// to match. The null checks run in order, so (null, null) gives null and (null, "a") gives
        /// FALSE.
        /// </summary>
        public virtual java.lang.Boolean MatchesLikePattern(string text1, string text2)
        {
            if (text2 == null)
            {
                return null;
            }

            if (text1 == null)
            {
                return java.lang.Boolean.FALSE;
            }

            // The cache is not reset in this method, so the first non-null text2 compiled on this
            // instance is the pattern used for every later call.
            if (cachedLikePattern == null)
            {
                try
                {
                    cachedLikePattern = java.util.regex.Pattern.compile(text2);
                }
                catch (java.util.regex.PatternSyntaxException exception)
                {
                    // A bad expression is reported against the second argument node, cast to
                    // ConstantNode, and carries the regex engine's message.
                    throw FormulaBuiltins.CreateErrorWithArgs(cytanor.report.i18n.ReportErrorCode.ffo, (ConstantNode)arguments[1], new object[] {
                        exception.getMessage()
                    });
                }
            }

            java.lang.CharSequence charSequence = text1;
            return java.lang.Boolean.valueOf(cachedLikePattern.matcher(charSequence).matches());
        }

        /// <summary>
        /// The argument picks the mode: null calls NextRandom(), zero seeds with 1 only on the first use, a
        /// negative value reseeds with itself, and a positive value draws the next number.
        /// </summary>
        private object Rnd(object obj)
        {
            if (obj == null)
            {
                return NextRandom();
            }

            // Non-numeric input returns null rather than throwing, unlike the other functions
            // here.
            if (!(obj is java.lang.Number))
            {
                return null;
            }

            // longValue truncates toward zero, so 0.5 and -0.5 both become 0 and take the seeding
            // branch.
            long num = ((java.lang.Number)obj).longValue();
            if (num == 0L) 
            {
                if (random == null)
                {
                    // Seed 1 makes the sequence repeatable; one value is drawn at once so
                    // lastRandom holds the first number of the sequence.
                    random = new java.util.Random(1L);
                    lastRandom = (double)random.nextDouble();
                }
            }
            else if (num < 0L)
            {
                // Every negative call reseeds, so Rnd(-3) twice returns the same value both times.
                random = new java.util.Random(num);
                lastRandom = (double)random.nextDouble();
            }
            else
            {
                if (num > 0L)
                {
                    // A positive value with no generator yet falls back to NextRandom() rather than
                    // creating one.
                    if (random == null)
                    {
                        return NextRandom();
                    }

                    lastRandom = (double)random.nextDouble();
                }
            }

            // Every numeric path returns lastRandom, so a zero argument with an existing generator
            // repeats the previous value without drawing.
            return java.lang.Double.valueOf(lastRandom);
        }

        /// <summary>
        /// Any value that is not a FormulaRange, null included, gives null.
        /// </summary>
        private object GetRangeEnd(object obj)
        {
            if (obj is FormulaRange)
            {
                return ((FormulaRange)obj).getTo();
            }

            return null;
        }

        private object GetRangeStart(object obj)
        {
            if (obj is FormulaRange)
            {
                return ((FormulaRange)obj).getFrom();
            }

            return null;
        }

        /// <summary>
        /// Strings are measured in UTF-16 code units and byte arrays in bytes.
        /// </summary>
        private object Length(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is string)
            {
                return java.lang.Integer.valueOf(((string)obj).Length);
            }

            if (obj is byte[])
            {
                return java.lang.Integer.valueOf(((byte[])obj).Length);
            }

            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "Length",
                "string",
                obj
            });
        }

        /// <summary>
        /// Null gives an empty string, not null. A non-string fails the cast with
        /// InvalidCastException instead of a FormulaException. .NET Trim strips all Unicode
        /// whitespace, whereas TrimLeft and TrimRight strip only the space character.
        /// </summary>
        private object Trim(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return ((string)obj).Trim();
        }

        private object TrimLeft(object obj)
        {
            if (obj == null)
            {
                return "";
            }

            // The scan stops at the first character that is not ' ', so tabs count as content.
            // Example: "  ab " stops at index 2 and returns "ab "; an empty or all-space string
            // returns "".
            if (obj is string)
            {
                int num = 0;
                int num1 = ((string)obj).Length;
                while (num < num1)
                {
                    if (((string)obj)[num] != ' ')
                    {
                        return ((string)obj).Substring(num, ((string)obj).Length - num);
                    }
                    num++;
                }
                return "";
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "trimLeft",
                "String",
                obj
            });
        }

        private object TrimRight(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            if (obj is string)
            {
                // The scan works backward to the last non-space. Example: "  ab " stops at index
                // 3, and Substring(0, 4) returns "  ab".
                int num = ((string)obj).Length - 1;
                while (num >= 0)
                {
                    if (((string)obj)[num] != ' ')
                    {
                        return ((string)obj).Substring(0, num + 1);
                    }
                    num--;
                }
                return "";
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "trimRight",
                "String",
                obj
            });
        }

        private object UpperCase(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is string)
            {
                // The parameterless ToUpper uses the current culture's casing rules; ToLower below
                // does the same.
                return ((string)obj).ToUpper();
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "UpperCase",
                "String",
                obj
            });
        }

        private object LowerCase(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is string)
            {
                return ((string)obj).ToLower();
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "LowerCase",
                "String",
                obj
            });
        }

        private string StrReverse(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (obj is string)
            {
                // Java's StringBuilder.reverse keeps surrogate pairs in order, so characters
                // outside the Basic Multilingual Plane survive reversal.
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(((string)obj).Length);
                stringBuilder.append((string)obj);
                return stringBuilder.reverse().toString();
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "StrReverse",
                "string",
                obj
            });
        }

        /// <summary>
        /// Checking happens in two stages: a strict numericPattern match confirmed by
        /// Double.valueOf, then a locale-aware parse. Any failure in the first stage, including the
        /// exception thrown deliberately when the pattern does not match, drops into the second.
        /// </summary>
        protected internal virtual java.lang.Boolean IsNumeric(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is string)
            {
                try
                {
                    java.lang.CharSequence charSequence = (string)obj;
                    if (numericPattern.matcher(charSequence).matches())
                    {
                        java.lang.Double.valueOf((string)obj);
                        return java.lang.Boolean.TRUE;
                    }
                    throw new java.lang.IllegalArgumentException("Not a double number");
                }
                catch (Exception)
                {
                    // The fallback uses the context's fallback locale. It counts only when the
                    // whole trimmed text is consumed with no error index; for example, "12abc"
                    // stops at index 2 and gives FALSE.
                    java.text.NumberFormat numberFormat = FormatCache.GetNumberFormat(context.GetFallbackLocale());
                    java.text.ParsePosition parsePosition = new java.text.ParsePosition(0);
                    string text = ((string)obj).Trim();
                    // Every lowercase e is replaced, so "1e5" is parsed as "1E5".
                    if (text.IndexOf('e') >= 0)
                    {
                        text = text.Replace('e', 'E');
                    }
                    numberFormat.parseObject(text, parsePosition);
                    if (parsePosition.getIndex() == text.Length && parsePosition.getErrorIndex() < 0)
                    {
                        return java.lang.Boolean.TRUE;
                    }
                    return java.lang.Boolean.FALSE;
                }
            }

            // A non-null, non-string value throws, with the reported name "NumericText".
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "NumericText",
                "string",
                obj
            });
        }

        /// <summary>
        /// Null gives 0.0. For a string, one leading and one trailing "$" are removed before
        /// trimming. So " $5" keeps its "$", because the leading space blocks StartsWith; trimming
        /// then leaves "$5", which fails at index 0.
        /// </summary>
        protected internal virtual object ToNumber(object obj1)
        {
            if (obj1 == null)
            {
                return java.lang.Double.valueOf(0f);
            }

            if (obj1 is string)
            {
                string text = (string)obj1;
                if (text.StartsWith("$"))
                {
                    text = text.Substring(1);
                }
                if (text.EndsWith("$"))
                {
                    text = text.Substring(0, text.Length - 1);
                }
                string text1 = text.Trim();
                try
                {
                    if (text1.IndexOf('e') >= 0)
                    {
                        text1 = text1.Replace('e', 'E');
                    }
                    // Parsing uses the context's main locale, not the fallback locale used by
                    // IsNumeric.
                    java.text.NumberFormat instance = java.text.NumberFormat.getInstance(context.GetLocale());
                    java.text.ParsePosition parsePo = new java.text.ParsePosition(0);
                    java.lang.Number @number;
                    if (instance != null && instance is java.text.DecimalFormat)
                    {
                        @number = ((java.text.DecimalFormat)instance).parse(text1, parsePo);
                    }
                    else
                    {
                        @number = new java.text.DecimalFormat().parse(text1, parsePo);
                    }
                    // The whole trimmed text must be consumed. "12abc" parses 12 but stops at
                    // index 2 of 5, so it throws.
                    if (parsePo.getErrorIndex() >= 0 || parsePo.getIndex() < text1.Length)
                    {
                        throw new java.lang.IllegalArgumentException("Not a single number" + text1);
                    }
                    // For strings, the returned value is whatever Number DecimalFormat produced,
                    // typically a Long for whole numbers and a Double otherwise; Number inputs are
                    // always converted to Double.
                    return @number;
                }
                catch (java.lang.Exception)
                {
                    // Any failure in the try block, including the explicit
                    // IllegalArgumentException, becomes this error. It reports the text after "$"
                    // removal but before trimming.
                    throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                        "toNumber",
                        "numeric string",
                        text
                    });
                }
            }

            if (obj1 is java.lang.Number)
            {
                return java.lang.Double.valueOf(((java.lang.Number)obj1).doubleValue());
            }
            throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, new object[] {
                "toNumber",
                "numeric string",
                obj1
            });
        }

        /// <summary>
        /// The value is passed to InvokeBinary with a fixed second argument of 2.
        /// </summary>
        protected internal virtual object Round(object obj)
        {
            return this.InvokeBinary(obj, java.lang.Integer.valueOf(2));
        }
    }

}
