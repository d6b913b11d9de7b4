/*
 * Checks whether a function-call node may appear in a formula, and renders that call as SQL text.
 * checkContext applies limits only when the formula is constant, then repeats the check on every
 * argument. toSql renders the arguments through their own toSql and combines them according to
 * functionCode. Some branches return a finished expression. Others fill the argument list text6
 * and break to a shared tail that wraps it with the name taken from functionNames. Calls that
 * cannot be expressed in SQL raise FormulaException with code -150.
 */
namespace cytanor.report.formula.ast
{
    using System;
    using System.Runtime.CompilerServices;
    using cytanor.report.database.sql;
    using IKVM.Runtime;

    public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
    {
        /// <param name="formula">Formula context of this function.</param>
        /// <param name="formulaType">Formula type of the formula. This can be any type specified in Formula.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
        {
            // Limits apply only to constant formulas; a non-constant formula goes straight to the
            // argument recursion below.
            if (formula.IsConstant())
            {
                // checkFields stays true for both listed groups of codes; the default case clears
                // it, so any unlisted code skips the field-index check.
                bool checkFields = true;
                switch (functionCode)
                {
                case 1221:
                case 1224:
                case 1225:
                case 1226:
                case 1227:
                case 1229:
                case 1232:
                case 1236:
                case 1305:
                case 1306:
                case 1307:
                case 1308:
                case 1309:
                case 1310:
                case 1311:
                case 1312:
                case 1313:
                case 1314:
                case 1514:
                    // The first group is rejected outright for formula types 1 and 2; for any
                    // other type it falls through to the field-index check.
                    if (formulaType == 1 || formulaType == 2)
                        throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgk, location, new object[] { getName() });
                    break;
                // The second group passes the type check unconditionally but still goes through
                // the field-index check.
                case 1220:
                case 1223:
                case 1228:
                case 1233:
                case 1234:
                case 1235:
                case 1507:
                    break;
                default:
                    checkFields = false;
                    break;
                }

                if (checkFields)
                {
                    // A null set counts as having no offending fields. The set holds boxed
                    // java.lang.Integer values, so the lookup boxes 11 and 12 with Integer.valueOf
                    // to match by value.
                    java.util.Set fields = formula.GetFieldIndexes();
                    if (fields != null && (fields.contains(java.lang.Integer.valueOf(11)) || fields.contains(java.lang.Integer.valueOf(12))))
                        throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgk, location, new object[] { getName() });
                }
            }

            // Recursion runs for every function code and for constant and non-constant formulas
            // alike, so nested calls are checked with the same formula and type; a null argument
            // array means there is nothing to visit.
            if (arguments != null)
                for (int i = 0; i < arguments.Length; i++)
                {
                    Evaluable argument = arguments[i];
                    argument.checkContext(formula, formulaType);
                }
        }

        /// <summary>
        /// Returns either a complete SQL expression or, through the shared tail, "{fn NAME(args)}"
        /// or "(args)". Only the conditional branch renders its arguments with isTopLevel true;
        /// every other argument gets false, and the method's own isTopLevel is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
        {
            // The placeholder flag is forwarded unchanged to each argument, except in the 1507
            // branch, which forces false.
            bool flag = isPlaceholder;

            if (functionCode == 1201)
            {
                // All three arguments are rendered before any check, so an argument that cannot be
                // rendered throws even when a constant condition would discard it.
                string text2 = arguments[0].toSql(formula, syntax, flag, true);
                string text3 = arguments[1].toSql(formula, syntax, flag, true);
                string text4 = arguments[2].toSql(formula, syntax, flag, true);
                // A Boolean constant condition is resolved during translation: true returns the
                // second argument's SQL, false returns the third, and no condition reaches the
                // SQL.
                if (arguments[0] is ConstantNode && ((ConstantNode)arguments[0]).value is java.lang.Boolean)
                {
                    bool flag2 = ((java.lang.Boolean)((ConstantNode)arguments[0]).value).booleanValue();
                    if (flag2)
                        return text3;

                    return text4;
                }
                // When both branches have value type 8, the choice becomes logic. For condition c
                // and branches a and b the result is "((c AND a) OR ( NOT c AND b))"; the
                // condition text appears twice.
                if (arguments[1].getValueType(formula) == 8 && arguments[2].getValueType(formula) == 8)
                    return new java.lang.StringBuilder().append("((").append(text2).append(" AND ").append(text3).append(") OR ( NOT ")
                        .append(text2)
                        .append(" AND ")
                        .append(text4)
                        .append("))")
                        .toString();

                // Any other conditional shape has no SQL form, so translation stops here.
                throw new FormulaException("IIF() is only executeable on Database if it " +
                                           "return a Boolean. Formula will be validated after fetching data.",
                    -150, location);
            }

            // text5 is the SQL name for this code, and the 1126 branch may replace it. A null name
            // makes the shared tail throw, and an empty name yields only "(args)". text6 collects
            // the comma-separated arguments for that tail.
            string text5 = functionNames.get(functionCode);
            string text6 = "";
            switch (functionCode)
            {
            case 1002:
            case 1004:
            {
                // Only the one-argument form is translated, through the dialect's integer
                // conversion. Two arguments are refused as database-only, and any other count is a
                // parser error.
                if (arguments.Length == 1)
                    return syntax.convertToInt(arguments[0].toSql(formula, syntax, flag, false));
                if (arguments.Length == 2)
                    throw new FormulaException("Function " + getName() + "() is executeable with only one parameter on Database.", -150, location);
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length + " parameter instead of 1 for function ToNumber.", -150, location);
            }
            case 1078:
            case 1089:
            {
                // Exactly one argument is accepted, and it is wrapped in the dialect's double
                // conversion.
                if (arguments.Length == 1)
                    return syntax.convertToDouble(arguments[0].toSql(formula, syntax, flag, false));
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length + " parameter instead of 1 for function ToNumber.", -150, location);
            }
            case 1083:
            {
                // Accepts 2 to 4 arguments; a null array is reported as 0 parameters.
                if (arguments == null || arguments.Length < 2 || arguments.Length > 4)
                    throw new FormulaException("Error in FormulaParser: got " + (arguments == null ? 0 : arguments.Length)
                        + " parameter instead of 2, 3, or 4 for function InStr.", -150, location);

                // flag3 marks that the final optional argument is dropped from the SQL. The
                // argument type comes from argumentTypes unless that entry holds int.MinValue, in
                // which case the node is asked directly.
                bool flag3 = false;
                if (arguments.Length == 3 || arguments.Length == 4)
                {
                    Evaluable evaluable = arguments[arguments.Length - 1];
                    int num14 = argumentTypes != null && argumentTypes[arguments.Length - 1] != int.MinValue
                        ? argumentTypes[arguments.Length - 1]
                        : evaluable.getValueType(formula);
                    // A final argument of value type 6 must be a constant holding a nonzero
                    // number; zero, a non-number or a non-constant throws. A final argument of any
                    // other type is kept as an ordinary SQL argument.
                    if (num14 == 6)
                    {
                        if (evaluable is ConstantNode)
                        {
                            object value = evaluable.Evaluate(formula);
                            if (value is java.lang.Number && ((java.lang.Number)value).intValue() != 0)
                                flag3 = true;
                        }
                        if (!flag3)
                            throw new FormulaException(
                                "The function " + getName() + " is not executable on database " +
                                "if used with the case-sensitive parameter.", -150, location);
                    }
                }

                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                // Arguments are emitted in reverse order, starting from the last one kept. For (a,
                // b, constant 1 of type 6) flag3 is true and the loop starts at index 1, giving
                // "b,a". For (a, b) it gives "b,a", and for three arguments whose last is not type
                // 6 it gives "c,b,a".
                for (int i = arguments.Length - (flag3 ? 2 : 1); i >= 0; i--)
                {
                    if (stringBuilder.length() > 0)
                        stringBuilder.append(',');
                    stringBuilder.append(arguments[i].toSql(formula, syntax, flag, false));
                }
                text6 = stringBuilder.toString();
                break;
            }
            case 1079:
            {
                switch (arguments.Length)
                {
                case 1:
                    // A single argument of value type 6 is refused; any other single argument goes
                    // through the dialect's string conversion.
                    if (arguments[0].getValueType(formula) == 6)
                        throw new FormulaException(
                            "Functions ToText(NUMBER) and CStr(NUMBER) are not " +
                            "executeable on database. They would return another result than in solrivik Clear Reports.",
                            -150, location);

                    return syntax.convertToString(arguments[0].toSql(formula, syntax, flag, false));

                // Two to five arguments are valid formula syntax but have no database form, so
                // they get a different message from other counts.
                case 2:
                case 3:
                case 4:
                case 5:
                    throw new FormulaException(
                        "Function ToText() is executeable with only one parameter on Database.", -150, location);

                default:
                    throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                        + " parameter instead of 1,2,3,4 or 5 for function ToText.", -150, location);
                }
            }
            // This code is never translated, whatever its arguments.
            case 1085:
                throw new FormulaException(
                    "The function of internal type " + getName() + " is not executable on database.", -150, location);
            case 1003:
            {
                // A single argument gets an explicit second argument of 0, so x becomes "x,0" and
                // the tail yields "{fn NAME(x,0)}".
                if (arguments.Length == 1)
                {
                    text6 = arguments[0].toSql(formula, syntax, flag, false) + ",0";
                    break;
                }
                if (arguments.Length == 2)
                {
                    text6 = arguments[0].toSql(formula, syntax, flag, false) + "," + arguments[1].toSql(formula, syntax, flag, false);
                    break;
                }
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 1 or 2 for function Round.", -150, location);
            }
            case 1005:
            {
                if (arguments.Length == 2)
                {
                    string number = arguments[0].toSql(formula, syntax, flag, false);
                    string divisor = arguments[1].toSql(formula, syntax, flag, false);
                    // Emits "((n)-(d)*int((n)/(d)))", the remainder of n divided by d. For n=7
                    // and d=3, this gives 7-3*2 = 1.
                    return new java.lang.StringBuilder()
                        .append("((")
                        .append(number)
                        .append(")-(")
                        .append(divisor)
                        .append(")*")
                        .append(syntax.convertToInt("(" + number + ")/(" + divisor + ")"))
                        .append(")")
                        .toString();
                }
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 2 for function Remainder.", -150, location);
            }
            case 1071:
            {
                // The single argument is trimmed by nesting the RTRIM and LTRIM escape functions;
                // the name from functionNames is not used.
                if (arguments.Length == 1)
                    return "{fn RTRIM({fn LTRIM(" + arguments[0].toSql(formula, syntax, flag, false) + ")})}";
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 3 for function Trim.", -150, location);
            }
            case 1190:
            {
                // The argument is rendered before the argument types are loaded.
                if (arguments.Length == 1)
                {
                    string value = arguments[0].toSql(formula, syntax, flag, false);
                    // LoadParameterTypes fills argumentTypes when they are not yet resolved. An
                    // exception that maps to a java.lang.Exception is swallowed and passed to
                    // BaseUtils.paranoid only when isParanoid is on; an exception that does not
                    // map is rethrown.
                    if (!typesResolved)
                    {
                        try
                        {
                            LoadParameterTypes(formula);
                        }
                        catch (Exception ex)
                        {
                            java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                            if (mapped == null)
                                throw;
                            if (BaseUtils.isParanoid())
                                BaseUtils.paranoid(mapped);
                        }
                    }
                    // For type 8 the dialect's boolean conversion is used; otherwise the value is
                    // compared with zero, so argument X becomes "X<>0".
                    if (argumentTypes[0] == 8)
                        return syntax.convertToBoolean(value, false);
                    return value + "<>0";
                }
                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 1 for function CBool", -150, location);
            }
            case 1124:
            case 1125:
            {
                // Code 1125 with four arguments is refused by the builtin helper; other counts
                // fall through to the three-argument test.
                if (functionCode == 1125 && arguments.Length == 4)
                    throw FormulaBuiltins.CreateFormulaException(getPosition());

                if (arguments.Length == 3)
                {
                    string interval = arguments[0].toSql(formula, syntax, flag, false);
                    // For 1125 only, an interval whose rendered text contains 'w'
                    // (case-insensitive, quotes included) is refused.
                    if (functionCode == 1125 && interval != null && interval.ToLowerInvariant().Contains("'w'"))
                        throw new FormulaException(
                            "DateDiff function with week is not executeable on database.", -150, location);

                    // The interval SQL is mapped by ToSqlTsiInterval and joined with the other two
                    // arguments. For (interval, n, d) text6 becomes "<mapped interval>,n,d", and
                    // the tail wraps it in the function name.
                    string text7 = ToSqlTsiInterval(interval);
                    string text8 = text7 + ",";
                    string text9 = text8 + arguments[1].toSql(formula, syntax, flag, false) + ",";
                    text6 = text9 + arguments[2].toSql(formula, syntax, flag, false);

                    break;
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 3 for function DateAdd.", -150, location);
            }
            case 1126:
            {
                if (arguments.Length == 2)
                {
                    // Only the second argument becomes the SQL argument; the first argument's
                    // literal selects the function name instead.
                    text6 = arguments[1].toSql(formula, syntax, flag, false);

                    string param = arguments[0].toSql(formula, syntax, flag, false);
                    // A national string literal renders as N'...'. Dropping the leading N lets
                    // "N'm'" match "'m'". The comparisons ignore case, and a literal with no match
                    // keeps the name from functionNames. For example, ('YYYY', d) becomes "{fn
                    // YEAR(d)}".
                    if (param.StartsWith("N'", StringComparison.Ordinal))
                        param = param.Substring(1);
                    if (string.Equals(param, "'YYYY'", StringComparison.OrdinalIgnoreCase))
                        text5 = "YEAR";
                    else if (string.Equals(param, "'q'", StringComparison.OrdinalIgnoreCase))
                        text5 = "QUARTER";
                    else if (string.Equals(param, "'m'", StringComparison.OrdinalIgnoreCase))
                        text5 = "MONTH";
                    else if (string.Equals(param, "'ww'", StringComparison.OrdinalIgnoreCase))
                        throw new FormulaException(
                            "DatePart function with week is not executeable on database.", -150, location);
                    else if (string.Equals(param, "'d'", StringComparison.OrdinalIgnoreCase))
                        text5 = "DAYOFMONTH";
                    else if (string.Equals(param, "'h'", StringComparison.OrdinalIgnoreCase))
                        text5 = "HOUR";
                    else if (string.Equals(param, "'n'", StringComparison.OrdinalIgnoreCase))
                        text5 = "MINUTE";
                    else if (string.Equals(param, "'s'", StringComparison.OrdinalIgnoreCase))
                        text5 = "SECOND";
                    else if (string.Equals(param, "'ms'", StringComparison.OrdinalIgnoreCase))
                        throw FormulaBuiltins.CreateFormulaException(getPosition());
                    else if (string.Equals(param, "'w'", StringComparison.OrdinalIgnoreCase))
                        throw new FormulaException(
                            ">Datepart< function with DAY_OF_WEEK parameter is not executable on database",
                            -150, location);

                    break;
                }

                // Three or four arguments are valid syntax but cannot be translated; any other
                // count is a parser error.
                if (arguments.Length == 3 || arguments.Length == 4)
                    throw new FormulaException(
                        ">Datepart< function with 3 or 4 parameter is not executeable on database.", -150, location);

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 2,3 or 4 for function Date.", -150, location);
            }
            case 1103:
            case 1106:
            case 1302:
            {
                // Three arguments go to the dialect's three-part date conversion; one argument
                // goes to its single-value conversion.
                if (arguments.Length == 3)
                {
                    string text10 = arguments[0].toSql(formula, syntax, flag, false);
                    string text11 = arguments[1].toSql(formula, syntax, flag, false);
                    string fm = arguments[2].toSql(formula, syntax, flag, false);
                    return syntax.convertToDate(text10, text11, fm);
                }

                if (arguments.Length == 1)
                {
                    try
                    {
                        return syntax.convertToDate(arguments[0].toSql(formula, syntax, flag, false));
                    }
                    catch (ReportException)
                    {
                        // If the single-value conversion throws ReportException and the argument
                        // is a Field with type 14 and value type 9, the field's bare name is
                        // returned in place of a converted expression. Any other argument rethrows
                        // the original exception.
                        if (arguments[0] is FieldNode && ((FieldNode)arguments[0]).GetValue() is Field)
                        {
                            Field field = (Field)((FieldNode)arguments[0]).GetValue();
                            if (field.getType() == 14 && field.getValueType() == 9)
                                return field.getName();
                        }

                        throw;
                    }
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 3 for function Date.", -150, location);
            }
            case 1104:
            case 1107:
            case 1303:
            {
                // Three arguments use the dialect's three-part time conversion and one argument
                // its single-value conversion; no fallback applies here.
                if (arguments.Length == 3)
                {
                    string text14 = arguments[0].toSql(formula, syntax, flag, false);
                    string text15 = arguments[1].toSql(formula, syntax, flag, false);
                    string text16 = arguments[2].toSql(formula, syntax, flag, false);
                    return syntax.convertToTime(text14, text15, text16);
                }

                if (arguments.Length == 1)
                {
                    return syntax.convertToTime(arguments[0].toSql(formula, syntax, flag, false));
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 3 for function Time.", -150, location);
            }
            case 1105:
            case 1108:
            {
                // Two arguments become "a,b" for the shared tail. Three arguments become a
                // timestamp with "0" as the last three components. Six arguments pass every
                // component through.
                if (arguments.Length == 2)
                {
                    text6 = arguments[0].toSql(formula, syntax, flag, false) + "," + arguments[1].toSql(formula, syntax, flag, false);
                    break;
                }

                if (arguments.Length == 3)
                {
                    string text17 = arguments[0].toSql(formula, syntax, flag, false);
                    string text18 = arguments[1].toSql(formula, syntax, flag, false);
                    string t = arguments[2].toSql(formula, syntax, flag, false);
                    return syntax.convertToTimeStamp(text17, text18, t, "0", "0", "0");
                }

                if (arguments.Length == 6)
                {
                    string text19 = arguments[0].toSql(formula, syntax, flag, false);
                    string text20 = arguments[1].toSql(formula, syntax, flag, false);
                    string text21 = arguments[2].toSql(formula, syntax, flag, false);
                    string text22 = arguments[3].toSql(formula, syntax, flag, false);
                    string text23 = arguments[4].toSql(formula, syntax, flag, false);
                    string text24 = arguments[5].toSql(formula, syntax, flag, false);
                    return syntax.convertToTimeStamp(text19, text20, text21, text22, text23, text24);
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 2,3 or 6 for function DateTimeValue.", -150, location);
            }
            case 1222:
            {
                if (arguments.Length == 1)
                {
                    Evaluable argument = arguments[0];
                    // A prompt field is settled during translation: a non-null prompt value yields
                    // the always-false "1=0", and a null one yields the always-true "1=1".
                    if (argument is FieldNode)
                    {
                        FieldNode fieldNode = (FieldNode)argument;
                        if (fieldNode.GetValue() is PromptField)
                            return ((PromptField)fieldNode.GetValue()).getPromptValue() != null ? "1=0" : "1=1";
                    }
                    // int.MinValue in argumentTypes marks an entry with no stored type, so the
                    // node's own value type is used.
                    int valueType = argumentTypes[0] == int.MinValue ? argument.getValueType(formula) : argumentTypes[0];
                    if (valueType == 8 && argument is FieldNode && ((FieldNode)argument).GetValue() is FormulaField)
                        throw new FormulaException(
                            "An isnull check on a boolean formula is not executable on the database.", -150, location);
                    // The name is appended after the argument and a space, so it acts as a postfix
                    // operator rather than a function call.
                    return argument.toSql(formula, syntax, flag, false) + " " + text5;
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 1 for function IsNull.", -150, location);
            }
            case 1100:
            {
                if (arguments.Length == 0)
                {
                    // The current date is rendered as a literal through ConstantNode.toSqlValue,
                    // using the node's own context field rather than the formula parameter. A
                    // FormulaException raised there gets this node's position before it is
                    // rethrown.
                    java.sql.Date value2 = GetCurrentDate();
                    try
                    {
                        return ConstantNode.toSqlValue(value2, context, syntax);
                    }
                    catch (FormulaException e)
                    {
                        e.setPosition(getPosition());
                        throw;
                    }
                }

                throw new FormulaException("Error in FormulaParser: got " + arguments.Length
                    + " parameter instead of 0 for function currentDate.", -150, location);
            }
            case 1507:
            {
                // Exactly one non-null argument is required, and its SQL is returned directly
                // without the name wrapper.
                if (arguments == null || arguments.Length != 1 || arguments[0] == null)
                    throw new FormulaException("Error in FormulaParser: got " + (arguments == null ? 0 : arguments.Length)
                        + " parameter instead of 1 for function CurrentFieldValue.", -150, location);
                return arguments[0].toSql(formula, syntax, false, false);
            }
            default:
            {
                // Codes without their own case join their arguments with commas, so (a, b, c)
                // becomes "a,b,c" and no arguments give "". text6 is still empty here because no
                // case has run.
                java.lang.StringBuilder stringBuilder3 = new java.lang.StringBuilder(text6);
                for (int i = 0; i < arguments.Length; i++)
                {
                    stringBuilder3.append(arguments[i].toSql(formula, syntax, flag, false));
                    if (i < arguments.Length - 1)
                        stringBuilder3.append(",");
                }
                text6 = stringBuilder3.toString();
                break;
            }
            }

            // Every branch that breaks ends here. A code with no entry in functionNames cannot be
            // translated.
            if (text5 == null)
                throw new FormulaException(
                    "The function of internal type " + getName() + " is not executable on database.", -150, location);
            if (text5.Length == 0)
                return "(" + text6 + ")";
            // Builds the ODBC scalar-function escape; a name of ABS with arguments "x" would give
            // "{fn ABS(x)}".
            return "{fn " + text5 + "(" + text6 + ")}";
        }
    }
}
