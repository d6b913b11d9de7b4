/*
 * Works out the result type code of a built-in formula function call from its function code and
 * the type code of its first argument. It also provides three helpers: a range node bounded
 * relative to the current date, a two-digit-year windowing conversion, and extraction of text
 * between two markers. GetResultType reads the functionCode, argumentTypes, arguments and location
 * fields of the partial class. It either returns an int type code or throws a type-mismatch error
 * from FormulaBuiltins that names argument 1, the accepted codes and the actual code.
 * ConvertDateTo2000 and ExtractString return null when any input is null, and throw a
 * FormulaException with code ffu when an input has the wrong runtime type.
 */
using cytanor.report.formula;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.ast
{
    public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Maps functionCode plus the first argument's type code to the function's result type
        /// code, rejecting unsupported argument types by throwing. Apart from one case that
        /// inspects the argument node, only argumentTypes[0] decides the outcome; later arguments
        /// are not looked at.
        /// </summary>
        private int GetResultType(IFormulaRuntimeContext runtime)
        {
            // Every validating branch reads argumentTypes[0], so an empty argumentTypes throws at
            // that read before any mismatch error is built; any function code not listed here
            // falls through to the default error.
            switch (functionCode)
            {
                case 1000:
                case 1001:
                case 1002:
                case 1003:
                case 1004:
                case 1006:
                case 1007:
                case 1008:
                case 1009:
                case 1011:
                case 1012:
                case 1013:
                case 1014:
                case 1015:
                case 1016:
                case 1017:
                case 1018:
                {
                    // Accepts codes 6 and 7 only; any other code reaches the throw below, which
                    // reports AlternateTypes as the accepted list.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 7:
                        {
                            // The result equals the input code: 7 returns 7, while 6 matches no
                            // inner case and returns 6.
                            switch (argumentTypes[0])
                            {
                                case 7:
                                {
                                    return 7;
                                }
                            }
                            return 6;
                        }
                    }
                    // The leading 1 is the one-based position of the offending argument, the value
                    // passed by every mismatch throw in this method.
                    throw FormulaBuiltins.BuildTypeMismatchError(1, AlternateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1053:
                {
                    // Accepts 262 or 263 and returns 6 for both; the error lists the two accepted
                    // codes in the order 263, 262.
                    switch (argumentTypes[0])
                    {
                        case 262:
                        case 263:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[2]
                    {
                        263,
                        262
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1070:
                {
                    // Accepts 11 and 14 and returns 6; on mismatch the error reports the DateTypes
                    // field as the accepted list.
                    switch (argumentTypes[0])
                    {
                        case 11:
                        case 14:
                        {
                            return 6;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1089:
                case 1091:
                case 1097:
                {
                    // Three function codes share one rule: input 11 gives 6, and the error names
                    // 11 as the single accepted code.
                    switch (argumentTypes[0])
                    {
                        case 11:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1071:
                case 1072:
                case 1073:
                case 1074:
                case 1075:
                case 1076:
                {
                    // Unlike the group above, these six codes keep the type: input 11 yields 11.
                    switch (argumentTypes[0])
                    {
                        case 11:
                        {
                            return 11;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1095:
                {
                    switch (argumentTypes[0])
                    {
                        // Returns 267, which is the only code function 1094 below accepts, so this
                        // function's output can feed that one.
                        case 11:
                        {
                            return 267;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1077:
                {
                    switch (argumentTypes[0])
                    {
                        // Input 11 yields 8; anything else is reported against DateTypes.
                        case 11:
                        {
                            return 8;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1078:
                {
                    // Three input codes 6, 7 and 11 all map to 6, and the error lists exactly
                    // those three.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 7:
                        case 11:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[3]
                    {
                        6,
                        7,
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1079:
                {
                    // Any code that FormulaEngine2.isArray does not flag passes and yields 11, so
                    // no particular scalar code is required; an array code is rejected and the
                    // error lists eight codes.
                    if (FormulaEngine2.isArray(argumentTypes[0]))
                    {
                        int[] array = new int[8]
                        {
                            6,
                            7,
                            11,
                            8,
                            9,
                            10,
                            15,
                            20
                        };
                        throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                    }
                    return 11;
                }
                case 1080:
                case 1082:
                case 1090:
                case 1096:
                {
                    // Four function codes accept only 6 and turn it into 11; the error reports
                    // NumberTypes as the accepted list.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        {
                            return 11;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1094:
                {
                    // Accepts only 267, the result code of 1095, and returns 11.
                    switch (argumentTypes[0])
                    {
                        case 267:
                        {
                            return 11;
                        }
                    }
                    int[] array = new int[1]
                    {
                        267
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1098:
                {
                    // Input 11 yields 11, and the error names 11 alone rather than DateTypes.
                    switch (argumentTypes[0])
                    {
                        case 11:
                        {
                            return 11;
                        }
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1103:
                case 1106:
                {
                    // Four inputs 6, 11, 15 and 9 all collapse to 9; the error lists the same four
                    // codes in a different order.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 11:
                        case 15:
                        case 9:
                        {
                            return 9;
                        }
                    }
                    int[] array = new int[4]
                    {
                        11,
                        6,
                        15,
                        9
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1104:
                case 1107:
                {
                    // Same shape as the group above, but the accepted set has 10 in place of 9 and
                    // the result is 10, so an input of 9 is rejected here.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 11:
                        case 15:
                        case 10:
                        {
                            return 10;
                        }
                    }
                    int[] array = new int[4]
                    {
                        11,
                        6,
                        15,
                        10
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1105:
                case 1108:
                {
                    // Accepts the same four codes as 1103 and 1106 but returns 15 instead of 9.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 11:
                        case 15:
                        case 9:
                        {
                            return 15;
                        }
                    }
                    int[] array = new int[4]
                    {
                        11,
                        6,
                        15,
                        9
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1111:
                case 1112:
                case 1113:
                {
                    // No argument check: these three codes return 8 without reading argumentTypes
                    // at all.
                    return 8;
                }
                case 1114:
                case 1115:
                case 1116:
                {
                    // Inputs 15, 9 and 11 give 6; 10 is not accepted here.
                    switch (argumentTypes[0])
                    {
                        case 15:
                        case 9:
                        case 11:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[3]
                    {
                        11,
                        9,
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1117:
                {
                    // Narrower than the group above: 11 is rejected, and only 9 and 15 give 6.
                    switch (argumentTypes[0])
                    {
                        case 9:
                        case 15:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[2]
                    {
                        9,
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1118:
                case 1119:
                case 1120:
                {
                    // Only 10 and 15 give 6, so 9 and 11 are rejected for these three codes.
                    switch (argumentTypes[0])
                    {
                        case 10:
                        case 15:
                        {
                            return 6;
                        }
                    }
                    int[] array = new int[2]
                    {
                        10,
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1121:
                case 1122:
                {
                    // Same rule as the 1080 group: 6 becomes 11, and the error reports
                    // NumberTypes.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        {
                            return 11;
                        }
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1171:
                {
                    // Any non-array code yields 6; an array code is rejected with 256 listed as
                    // the accepted code.
                    if (FormulaEngine2.isArray(argumentTypes[0]))
                    {
                        int[] array = new int[1]
                        {
                            256
                        };
                        throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                    }
                    return 6;
                }
                case 1190:
                {
                    // Four inputs 6, 7, 8 and 11 all yield 8.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 7:
                        case 8:
                        case 11:
                        {
                            return 8;
                        }
                    }
                    int[] array = new int[4]
                    {
                        6,
                        7,
                        8,
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1192:
                {
                    // Inputs 6, 7 and 11 all yield 7.
                    switch (argumentTypes[0])
                    {
                        case 6:
                        case 7:
                        case 11:
                        {
                            return 7;
                        }
                    }
                    int[] array = new int[3]
                    {
                        6,
                        7,
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1220:
                case 1221:
                {
                    // Pass-through: the result is the first argument's own code, returned
                    // unchecked, so an array code or any other value comes back unchanged.
                    return argumentTypes[0];
                }
                case 1222:
                case 1223:
                case 1224:
                {
                    // Fixed result 8 with no argument check.
                    return 8;
                }
                case 1275:
                {
                    // Only 6 is accepted, and it becomes 11.
                    if (argumentTypes[0]==6)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1266:
                {
                    // Only 11 is accepted, and it becomes 9.
                    if (argumentTypes[0]==11)
                    {
                        return 9;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1267:
                case 1298:
                case 1311:
                {
                    // Three function codes that accept only 11 and keep it as 11.
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1331:
                {
                    // Checks the argument node rather than its type code: exactly one argument
                    // that is a FieldNode yields 11 whatever its code; the error still reports
                    // argumentTypes[0] as the actual type.
                    if (arguments.Length==1 && arguments[0] is FieldNode)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1300:
                {
                    // Only 11 is accepted, and it becomes 15; the error names 11 directly.
                    if (argumentTypes[0]==11)
                    {
                        return 15;
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1301:
                {
                    // Only 11 is accepted, and it becomes 10.
                    if (argumentTypes[0]==11)
                    {
                        return 10;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1302:
                {
                    // 1302, 1303 and 1304 each accept only 15 and map it to 9, 10 and 6 in turn,
                    // each naming 15 alone in its error.
                    if (argumentTypes[0]==15)
                    {
                        return 9;
                    }
                    int[] array = new int[1]
                    {
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1303:
                {
                    if (argumentTypes[0]==15)
                    {
                        return 10;
                    }
                    int[] array = new int[1]
                    {
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1304:
                {
                    if (argumentTypes[0]==15)
                    {
                        return 6;
                    }
                    int[] array = new int[1]
                    {
                        15
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1268:
                case 1310:
                {
                    // Two function codes turn 11 into 6.
                    if (argumentTypes[0]==11)
                    {
                        return 6;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1312:
                {
                    // 1312, 1313 and 1314 each accept only 11 and return 9, 7 and 8; of these,
                    // only 1314 names 11 itself in its error rather than DateTypes.
                    if (argumentTypes[0]==11)
                    {
                        return 9;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1313:
                {
                    if (argumentTypes[0]==11)
                    {
                        return 7;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1314:
                {
                    if (argumentTypes[0]==11)
                    {
                        return 8;
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1500:
                {
                    // Fixed result 8 with no argument check.
                    return 8;
                }
                case 1252:
                {
                    // Accepts only 11 and keeps it.
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1253:
                {
                    // Accepts only 6 and returns 11, matching the 1080 and 1121 groups.
                    if (argumentTypes[0]==6)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1332:
                {
                    if (argumentTypes[0]==11)
                    {
                        // Turns 11 into 14, one of the two codes that function 1070 accepts.
                        return 14;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1333:
                {
                    // Accepts only 11 and keeps it; 1338 below follows the same rule.
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1338:
                {
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1339:
                {
                    // Bit test rather than equality: any code with the 256 bit set passes and
                    // yields 6, e.g. 262 (256 + 6) or 267 (256 + 11), while codes below 256 such
                    // as 11 fail.
                    if ((argumentTypes[0] & 256)!=0)
                    {
                        return 6;
                    }
                    int[] array = new int[1]
                    {
                        256
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1340:
                {
                    // Fixed result 8 with no argument check.
                    return 8;
                }
                case 1334:
                {
                    // Accepts only 11 and keeps it; 1337 below follows the same rule but reports
                    // DateTypes on mismatch.
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    int[] array = new int[1]
                    {
                        11
                    };
                    throw FormulaBuiltins.BuildTypeMismatchError(1, array, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1337:
                {
                    if (argumentTypes[0]==11)
                    {
                        return 11;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1515:
                {
                    // Accepts only 6 and returns 15.
                    if (argumentTypes[0]==6)
                    {
                        return 15;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, NumberTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1512:
                {
                    // Accepts only 11 and returns 8.
                    if (argumentTypes[0]==11)
                    {
                        return 8;
                    }
                    throw FormulaBuiltins.BuildTypeMismatchError(1, DateTypes, argumentTypes[0], location, this, FormulaComparer.TypeMismatchKind.FunctionMismatch);
                }
                case 1521:
                {
                    // Fixed result 8 with no argument check.
                    return 8;
                }
                default:
                {
                    // An unlisted function code raises a ReportErrorCode.fgt error carrying 1 and
                    // this node's toString() text, instead of a type-mismatch error.
                    throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.fgt, this, new object[] { Integer.valueOf(1), toString() });
                }
            }
        }

        /// <summary>
        /// Builds a range node whose bound is the value of GetCurrentDate() shifted by -90 units of interval
        /// "w", converted with ToSqlDate. The two false flags and the "d" argument are passed to
        /// RangeExpression as they are. The first argument is null, so only the bound built here is
        /// set.
        /// </summary>
        private object CreateCallNode(SourceSpan position)
        {
            return new RangeExpression(null, ToSqlDate(DateAdd("w", Integer.valueOf(-90), GetCurrentDate())), "d", false, false, position);
        }

        /// <summary>
        /// Applies two-digit-year windowing with windowYear as the pivot: a two-digit year below
        /// the pivot moves to the 2000s, otherwise to the 1900s. On success it returns a new
        /// java.sql.Timestamp from the adjusted calendar, with the date's other fields kept.
        /// </summary>
        private object ConvertDateTo2000(object value, object windowYear)
        {
            // A null in either argument gives null. This check runs before the type check, so null
            // never raises the ffu error.
            if (value == null || windowYear == null)
            {
                return null;
            }
            if (value is Date && windowYear is Number)
            {
                // The calendar comes from FormatCache for the context's locale, and setTime loads
                // every field of the incoming date before the year is read.
                Calendar calendar = FormatCache.GetCalendar(context.GetLocale());
                calendar.setTime((Date)value);
                int year = ((Number)windowYear).intValue();
                // The pivot is capped at 99, so a value such as 150 acts like 99 and sends
                // two-digit years 0 through 98 to the 2000s, and 99 to 1999.
                if (year > 99)
                {
                    year = 99;
                }
                int yearOfDate = calendar.get(Calendar.YEAR);
                // Years 100 through 1899 return the original object rather than a new Timestamp,
                // so no windowing applies to them.
                if (yearOfDate >= 100 && yearOfDate <= 1899)
                {
                    return value;
                }
                // With pivot 30, a stored year of 25 becomes 2025 (30 > 25), and 45 becomes 1945.
                if (yearOfDate < 100)
                {
                    if (year > yearOfDate)
                    {
                        yearOfDate += 2000;
                    }
                    else
                    {
                        yearOfDate += 1900;
                    }
                }
                else
                {
                    // Years from 1900 up are cut to their last two digits through the decimal
                    // string and then windowed. With pivot 30, 1985 gives 85 and stays 1985, 2045
                    // gives 45 and becomes 1945, and 2010 gives 10 and stays 2010. A year with
                    // five or more digits skips this and is written back unchanged.
                    string helper = Integer.toString(yearOfDate);
                    if (helper.Length == 4)
                    {
                        yearOfDate = Integer.valueOf(helper.Substring(2).Trim()).intValue();
                        if (year > yearOfDate)
                        {
                            yearOfDate += 2000;
                        }
                        else
                        {
                            yearOfDate += 1900;
                        }
                    }
                }
                // Only the year is replaced; month, day and time stay as setTime loaded them from
                // value.
                calendar.set(Calendar.YEAR, yearOfDate);
                return new java.sql.Timestamp(calendar.getTimeInMillis());
            }
            // A non-Date value or a non-Number window raises ffu, naming the function, the
            // expected type label and the offending value.
            throw FormulaException.create(ReportErrorCode.ffu, location, new object[3]
            {
                "DateTo2000",
                "datetime",
                value
            });
        }

        /// <summary>
        /// Returns the text between the first startText match and the next endText match after it.
        /// Returns null if any input is null or startText is not found, and the whole remainder if
        /// endText is not found after it.
        /// </summary>
        private object ExtractString(object text, object startText, object endText)
        {
            if (text == null || startText == null || endText == null)
            {
                return null;
            }
            if (text is string && startText is string && endText is string)
            {
                // The CompareValues result is used as a 1-based position of startText in text,
                // with 0 meaning no match, which ends the call with null.
                int first1 = ((Number)CompareValues(text, startText)).intValue();
                if (first1 == 0)
                {
                    return null;
                }
                // first2 counts the characters after the start marker. For text "a[bc]d" with
                // start "[" found at 2, it is 6 - 1 - 1 = 4, the length of "bc]d".
                int first2 = ((string)text).Length - ((string)startText).Length - (first1 - 1);
                object tail = Right(text, Integer.valueOf(first2));
                // The end marker is looked up in the tail only, so an endText occurring before the
                // start marker has no effect; with no match the whole tail is returned.
                int first3 = ((Number)CompareValues(tail, endText)).intValue();
                if (first3 == 0)
                {
                    return tail;
                }
                // In the example "]" sits at position 3 of "bc]d", so 2 characters are kept,
                // giving "bc". An end marker directly after the start gives a count of 0.
                int num = first3 - 1;
                object result = Left(tail, Integer.valueOf(num));
                return result;
            }
            // Non-string inputs raise ffu, with the three inputs joined by ", " as the reported
            // value.
            throw FormulaException.create(ReportErrorCode.ffu, location, new object[3]
            {
                "ExtractString",
                "String",
                new StringBuilder().append(text).append(", ").append(startText).append(", ").append(endText).toString()
            });
        }
    }
}
