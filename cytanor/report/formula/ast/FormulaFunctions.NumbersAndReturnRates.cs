/*
 * Helpers for formula built-ins that work on already-evaluated argument values: padding with
 * spaces, lenient text-to-number parsing, conversion between characters and code points, rounding,
 * string comparison, colour codes, shared-variable access and discounted-cash-flow rates. Most of
 * them return null when the main argument is null and throw a FormulaException carrying
 * this.location when an argument has the wrong type. Shared state is reached only through
 * this.context, for the AST root and the shared variable map. The rate functions form a chain:
 * InternalRateOfReturn calls NetPresentValue repeatedly, which calls DiscountedSum, while
 * ModifiedInternalRateOfReturn calls DiscountedSum directly with its own digit count.
 */
namespace cytanor.report.formula.ast{
public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface{
    private object MakeSpaces(object count){
        if (count == null){
            return null;
        }
        // An array argument is reduced to its first element, so a value wrapped in an array works
        // like a plain number.
        if (count is object[]){
            object[] values = (object[]) count;
            count = values[0];
        }
        if (count is java.lang.Number){
            // intValue truncates a fractional count, so 3.7 gives three spaces.
            char[] spaces = new char[((java.lang.Number) count).intValue()];
            for (int index = 0; index < spaces.Length; index++){
                spaces[index] = ' ';
            }
            return java.lang.String.valueOf(spaces);
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"Space", "Number", count}));
    }

    /// <summary>
    /// Leniently reads a leading number from text, ignoring anything after it.
    /// </summary>
    private object ParseNumber(object value){
        if (value == null){
            return null;
        }
        if (value is string){
            string text = java.lang.String.instancehelper_trim((string) value);
            int negative = 0;
            if (java.lang.String.instancehelper_startsWith(text, "-")){
                text = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(text, 1));
                negative = 1;
            }
            // The buffer has one slot more than the text so that the minus sign still fits when
            // every character is kept.
            char[] chars = java.lang.String.instancehelper_toCharArray(text);
            char[] digits = new char[chars.Length + 1];
            int count = 0;
            if (negative != 0){
                char[] target = digits;
                int position = count;
                count++;
                target[position] = '-';
            }
            int index = 0;
            while (true){
                if (index < chars.Length){
                    // Character type 9 is a decimal digit and 12 is a space separator. Digits and
                    // dots are copied, space separators are skipped, and any other character ends
                    // the scan. For example "-12 345.5kg" becomes "-12345.5".
                    int type = java.lang.Character.getType(chars[index]);
                    if (type == 9 || chars[index] == '.'){
                        char[] target = digits;
                        int position = count;
                        count++;
                        target[position] = chars[index];
                    } else{
                        if (type != 12){
                            break;
                        }
                    }
                    index++;
                    continue;
                }
                break;
            }
            // Nothing was scanned, for example "abc" or a lone "-", so the result is 0.0 instead
            // of parsing an empty or sign-only buffer.
            if (index == 0){
                return java.lang.Double.valueOf(0.0);
            }
            string number = java.lang.String.newhelper(digits, 0, count);
            // Double.valueOf throws NumberFormatException for text it cannot read, such as
            // "1.2.3", which the scan above lets through.
            return java.lang.Double.valueOf(number);
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"Val", "String", value}));
    }

    private object CharFromCode(object value){
        if (value == null){
            return null;
        }
        if (value is java.lang.Number){
            int code = ((java.lang.Number) value).intValue();
            // Codes below 65536 fit in one char. Larger code points, such as 0x1F600, come back
            // from Character.toChars as a surrogate pair, giving a two-char string.
            if (code < 65536){
                char[] chars = new char[]{(char) code};
                return java.lang.String.valueOf(chars);
            }
            return java.lang.String.valueOf(java.lang.Character.toChars(code));
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"Chr", "number", value}));
    }

    private object CodeOfFirstChar(object value){
        if (value == null){
            return null;
        }
        if (value is string){
            string text = (string) value;
            if (java.lang.String.instancehelper_length(text) > 0){
                int first = java.lang.String.instancehelper_charAt(text, 0);
                // A high surrogate followed by another char is combined into one code point, so a
                // character outside the basic plane round-trips with CharFromCode. A lone high
                // surrogate at the end returns its own char value.
                if (java.lang.Character.isHighSurrogate((char) first) && java.lang.String.instancehelper_length(text) > 1){
                    return java.lang.Integer.valueOf(java.lang.Character.toCodePoint((char) first, java.lang.String.instancehelper_charAt(text, 1)));
                }
                return java.lang.Integer.valueOf(first);
            }
            // An empty string yields 0, not an error.
            return java.lang.Integer.valueOf(0);
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"Asc", "string", value}));
    }

    /// <summary>
    /// Each array operand may be null or an object array. mode must be a Number. The actual summary
    /// work is delegated to the AST root.
    /// </summary>
    private object EvaluateArrayFunction(int function, object first, object second, object mode){
        if (first != null && !(first is object[])){
            throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{this.getName(), "array variable", first}));
        }
        if (second != null && !(second is object[])){
            throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{this.getName(), "array variable", second}));
        }
        int modeValue = ((java.lang.Number) mode).intValue();
        return (this.context.GetAstRoot()).EvaluateSummaryDefault(function, (object[]) first, (object[]) second, modeValue);
    }

    /// <summary>
    /// Compares each actual type with the single expected type. The zero-based position of the
    /// first mismatch goes into the error, so the report can name the offending argument.
    /// </summary>
    private void CheckIndexTypes(cytanor.report.formula.FormulaComparer comparer, int expected, params int[] types){
        int position = 0;
        int[] typeArray = types;
        for (int index = 0; index < typeArray.Length; index++){
            int type = typeArray[index];
            if (type != expected){
                int[] expectedTypes = new int[]{expected};
                throw java.lang.Throwable.__unmap__(FormulaBuiltins.BuildTypeMismatchError(position, expectedTypes, type, this.location, this, cytanor.report.formula.FormulaComparer.TypeMismatchKind.FunctionMismatch));
            }
            position++;
        }
    }

    /// <summary>
    /// Builds display text for a field. If the field is a grouping field, the group's name field is
    /// used. Otherwise the field's own value is used. Returns null when there are no grouped rows.
    /// </summary>
    private string ResolveGroupName(cytanor.report.formula.IFormulaRuntimeContext runtimeContext, FieldNode fieldNode){
        IGroupedRows groupedRows = runtimeContext.GetFieldKind();
        if (groupedRows == null){
            return null;
        }
        for (int index = 0; index < groupedRows.getGroupCount(); index++){
            Group group = groupedRows.getGroup(index);
            Field field = group.getField();
            // Matches by reference: the group must hold the very same Field object as the node.
            if (fieldNode.GetValue() == field){
                try{
                    object groupName = runtimeContext.GetFieldValue(false, group.getGroupNameField());
                    if (groupName != null && !(groupName is string)){
                        // Non-string group names are formatted through the AST root, so numbers
                        // and dates show as formatted text.
                        return (this.context.GetAstRoot()).FormatObject(groupName, false);
                    }
                    return (string) groupName;
                }
                catch (ReportException ex){
                    // A failure reading the group name is only printed. The loop then goes on to
                    // later groups and finally to the direct evaluation below.
                    BaseUtils.printStackTrace(ex);
                }
            }
        }
        try{
            object value = fieldNode.Evaluate(runtimeContext);
            if (value != null && !(value is string)){
                return (this.context.GetAstRoot()).FormatObject(value, false);
            }
            return (string) value;
        }
        catch (ReportException ex){
            BaseUtils.printStackTrace(ex);
        }
        return null;
    }

    /// <summary>
    /// Any null component defaults to 0. For alpha that means fully transparent in java.awt.Color.
    /// java.awt.Color rejects components outside 0 to 255 with IllegalArgumentException.
    /// </summary>
    private java.lang.Integer ToColorCode(java.lang.Number red, java.lang.Number green, java.lang.Number blue, java.lang.Number alpha){
        if (red == null){
            red = java.lang.Integer.valueOf(0);
        }
        if (green == null){
            green = java.lang.Integer.valueOf(0);
        }
        if (blue == null){
            blue = java.lang.Integer.valueOf(0);
        }
        if (alpha == null){
            alpha = java.lang.Integer.valueOf(0);
        }
        java.awt.Color color = new java.awt.Color(red.intValue(), green.intValue(), blue.intValue(), alpha.intValue());
        return java.lang.Integer.valueOf(cytanor.lib.util.ColorUtils.toCcColor(color));
    }

    /// <summary>
    /// Rounds to a number of decimal places, with a missing digit count meaning 0. mode is passed
    /// on only to FormulaNumber. The BigDecimal paths always round half up.
    /// </summary>
    private object RoundNumber(object value, object digits, int mode){
        if (value == null){
            return null;
        }
        if (digits == null){
            digits = java.lang.Integer.valueOf(0);
        }
        if (value is java.lang.Number && digits is java.lang.Number){
            int places = ((java.lang.Number) digits).intValue();
            java.math.BigDecimal decimalValue;
            if (value is java.math.BigDecimal){
                decimalValue = (java.math.BigDecimal) value;
            } else{
                if (value is cytanor.report.formula.number.FormulaNumber){
                    return ((cytanor.report.formula.number.FormulaNumber) value).Round(places, mode);
                }
                // Other Number types go through their string form, which keeps the printed decimal
                // digits instead of the binary double value.
                decimalValue = new java.math.BigDecimal(java.lang.Object.instancehelper_toString(value));
            }
            // Negative places round to the left of the point. For 1234.5 with -2: move left to
            // 12.345, round to 12, move right to 1200.
            if (places < 0){
                java.math.BigDecimal shifted = decimalValue.movePointLeft(java.lang.Math.abs(places));
                java.math.BigDecimal rounded = shifted.setScale(0, java.math.BigDecimal.ROUND_HALF_UP);
                java.math.BigDecimal result = rounded.movePointRight(java.lang.Math.abs(places));
                return result;
            }
            // For example 2.345 with 2 places gives 2.35, and 2.3 with 2 places gives 2.30,
            // because setScale also pads.
            return decimalValue.setScale(places, java.math.BigDecimal.ROUND_HALF_UP);
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"Round", "number", new java.lang.StringBuilder().append(value).append(",").append(digits).append(" )").toString()}));
    }

    /// <summary>
    /// Delegates to CompareStrings with mode 0.
    /// </summary>
    private object RoundNumber(object first, object second, cytanor.report.formula.IFormulaRuntimeContext runtimeContext){
        return this.CompareStrings(first, second, java.lang.Integer.valueOf(0), runtimeContext);
    }

    private object CompareStrings(object first, object second, object mode, cytanor.report.formula.IFormulaRuntimeContext runtimeContext){
        // mode must be the number 0 or 1. Anything else, including null, raises the
        // third-parameter error at the end.
        if (mode is java.lang.Number && ((java.lang.Number) mode).intValue() <= 1 && ((java.lang.Number) mode).intValue() >= 0){
            int modeValue = ((java.lang.Number) mode).intValue();
            int caseSensitive = (modeValue == 0 ? 1 : 0);
            if (first == null && second == null){
                return java.lang.Integer.valueOf(0);
            }
            // A null first operand is compared as an empty string, so it sorts before any
            // non-empty second string.
            if (first == null){
                string left = "";
                string right = (string) second;
                if (caseSensitive != 0){
                    return java.lang.Integer.valueOf(java.lang.String.instancehelper_compareTo(left, right));
                }
                return java.lang.Integer.valueOf(java.lang.String.instancehelper_compareToIgnoreCase(left, right));
            }
            // A null second operand is compared as an empty string with plain compareTo, whatever
            // the mode.
            if (second == null){
                string left = (string) first;
                string right = "";
                return java.lang.Integer.valueOf(java.lang.String.instancehelper_compareTo(left, right));
            }
            if (first is string && second is string){
                int result;
                if (caseSensitive != 0){
                    try{
                        // Mode 0 compares through the AST root's accent-insensitive comparison.
                        result = runtimeContext.GetAstRoot().CompareAccentInsensitive((string) first, (string) second);
                    }
                    catch (global::System.Exception ex){
                        // Only exceptions that map to java.lang.Exception are caught. Anything
                        // else is rethrown.
                        if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
                            throw;
                        // The fallback compares trimmed text, so leading and trailing blanks do
                        // not affect the result.
                        string left = java.lang.String.instancehelper_trim((string) first);
                        string right = java.lang.String.instancehelper_trim((string) second);
                        result = java.lang.String.instancehelper_compareTo(left, right);
                    }
                } else{
                    result = runtimeContext.GetAstRoot().CompareObjects(first, second);
                }
                // The result is clamped to -1, 0 or 1, whichever comparison produced it.
                if (result > 0){
                    result = 1;
                }
                if (result < 0){
                    result = -1;
                }
                return java.lang.Integer.valueOf(result);
            }
            // Reached when either operand is non-null and not a string.
            throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"StrCmp", "String", new java.lang.StringBuilder().append(first).append(",").append(second).toString()}));
        }
        throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgf, this.location, new object[]{"StrCmp", FormulaBuiltins.GetOrdinalName(3, false), cytanor.report.i18n.Msg.getMsg("ParamTypeErrorStrCmp", new object[0])}));
    }

    private object CallFunction(object text, object search, object replacement, object start, object count){
        // All five arguments are passed through unchanged, with null as the final argument.
        return cytanor.report.formula.FormulaComparer.ReplaceSubstring(text, search, replacement, start, count, null);
    }

    private object NetPresentValue(object rate, object[] values){
        // Fixes the digit count passed on to FutureValue at 2.
        return this.DiscountedSum(rate, values, 2);
    }

    /// <summary>
    /// Discounts the value at index i by (1 + rate) to the power i + 1, so even the first value is
    /// discounted one period. For rate 0.1 and values [110, 121], the sum is 100 + 100 = 200. Every
    /// element is cast to Number.
    /// </summary>
    private object DiscountedSum(object rate, object[] values, int digits){
        if (rate == null || values == null){
            return null;
        }
        double factor = 1.0 + ((java.lang.Number) rate).doubleValue();
        double sum = 0.0;
        for (int index = 0; index < values.Length; index++){
            double amount = ((java.lang.Number) values[index]).doubleValue();
            double divisor = java.lang.Math.pow(factor, (index + 1));
            sum += amount / divisor;
        }
        // The raw sum and digit count are handed to FutureValue, and its result is returned.
        return this.FutureValue(java.lang.Double.valueOf(sum), java.lang.Integer.valueOf(digits));
    }

    /// <summary>
    /// Looks up a shared variable and returns its value only if it is non-null and an instance of
    /// expectedType. A missing variable, a null value or a different type all raise the same error,
    /// naming typeName and the variable.
    /// </summary>
    private object GetTypedVariable(string name, java.lang.Class expectedType, string typeName){
        if (name == null){
            return null;
        }
        cytanor.report.formula.VariableMap variables = this.context.GetSettings().GetSharedVariables();
        VariableNode variable = (VariableNode) variables.@get(name);
        object value = variable == null ? null : variable.Evaluate(this.context);
        if (value == null || !expectedType.isInstance(value)){
            throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.fga, this.location, new object[]{typeName, name}));
        }
        return value;
    }

    private object SetVariable(string name, object value, int type){
        cytanor.report.formula.VariableMap variables = this.context.GetSettings().GetSharedVariables();
        VariableNode variable = (VariableNode) variables.@get(name);
        if (variable == null){
            // A new node is created only when the name is unknown. An existing node is reused with
            // its existing settings.
            variable = new VariableNode(type, name, false, 3);
        }
        variable.SetNodeValue(value, this.context);
        // The value returned is what the node evaluates to after the set, not the argument as
        // passed.
        object result = variable.Evaluate(this.context);
        // The variable is added back to the shared map on each call, so a newly created node
        // becomes visible to later lookups.
        variables.AddVariable(variable);
        return result;
    }

    /// <summary>
    /// Searches for a rate at which NetPresentValue is within 0.005 of zero, starting at 0.1 or the
    /// given guess. For values [-100, 110] the first step gives -100/1.1 + 110/1.21 = 0, so 0.1 is
    /// returned at once.
    /// </summary>
    private object InternalRateOfReturn(object[] values, object guess){
        if (values == null){
            return null;
        }
        double rate = 0.1;
        if (guess != null){
            rate = ((java.lang.Number) guess).doubleValue();
        }
        double step = 0.005;
        double tolerance = 0.005;
        double presentValue = ((java.lang.Number) this.NetPresentValue(new java.lang.Double(rate), values)).doubleValue();
        double deviation = java.lang.Math.abs(presentValue);
        bool increased = false;
        while (deviation > tolerance){
            double sign = java.lang.Math.signum(presentValue);
            // A positive value means the rate is too low, so the rate rises by one step. A
            // negative value lowers the rate. When that follows a rise, the target was overshot,
            // and the step is halved to narrow in.
            if (sign > 0){
                rate += step;
                increased = true;
            } else{
                rate -= step;
                if (increased){
                    step /= 2.0;
                }
                increased = false;
            }
            double nextValue = ((java.lang.Number) this.NetPresentValue(new java.lang.Double(rate), values)).doubleValue();
            // The search stops with null when the value keeps its sign but moves further from
            // zero, or when it stops changing. Either way it is not converging.
            if (!(java.lang.Math.signum(nextValue) == sign && java.lang.Math.abs(nextValue) > deviation || nextValue == presentValue)){
                presentValue = nextValue;
                deviation = java.lang.Math.abs(presentValue);
                continue;
            }
            return null;
        }
        return new java.lang.Double(rate);
    }

    /// <summary>
    /// Computes a rate where negative or zero flows are financed at financeRate and positive flows
    /// are reinvested at reinvestRate. It returns null if either rate or the values are null.
    /// </summary>
    private object ModifiedInternalRateOfReturn(object[] values, object financeRate, object reinvestRate){
        if (financeRate == null || reinvestRate == null || values == null){
            return null;
        }
        java.util.ArrayList incomes = new java.util.ArrayList();
        java.util.ArrayList payments = new java.util.ArrayList();
        java.lang.Double zero = java.lang.Double.valueOf(0.0);
        int length = values.Length;
        int incomeCount = 0;
        for (int index = 0; index < length; index++){
            if (!(values[index] is java.lang.Number)){
                throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, this.location, new object[]{"MIRR", "number", values[index]}));
            }
            // Each value goes into one list, with a zero in the same slot of the other list, so
            // both lists keep the original period positions. A zero value counts as a payment.
            if (((java.lang.Number) values[index]).doubleValue() > 0.0){
                incomes.add((java.lang.Number) values[index]);
                payments.add(zero);
                incomeCount++;
            } else{
                payments.add((java.lang.Number) values[index]);
                incomes.add(zero);
            }
        }
        // Both lists always receive one entry per value, so the count of real incomes decides
        // whether there is at least one income and at least one payment.
        if (incomeCount == 0 || incomeCount == length){
            throw java.lang.Throwable.__unmap__(FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffx, this.location, new object[]{"MIRR"}));
        }
        object[] incomeBuffer = new object[incomes.size()];
        object[] incomeArray = incomes.toArray(incomeBuffer);
        object[] paymentBuffer = new object[payments.size()];
        object[] paymentArray = payments.toArray(paymentBuffer);
        double reinvest = ((java.lang.Number) reinvestRate).doubleValue();
        // Discounting income i by i + 1 periods and then multiplying by (1 + reinvest)^n leaves it
        // compounded by n - i - 1 periods, its value at the end of the last period. The sign is
        // flipped so it can be divided by the non-positive payment total.
        double futureIncome = -(((java.lang.Number) this.DiscountedSum(reinvestRate, incomeArray, 9)).doubleValue() * java.lang.Math.pow(1.0 + reinvest, length));
        double finance = ((java.lang.Number) financeRate).doubleValue();
        // Multiplying by one (1 + finance) undoes one period of discount, so payment i is
        // discounted by i periods and the first payment counts at full value.
        double presentPayments = ((java.lang.Number) this.DiscountedSum(financeRate, paymentArray, 9)).doubleValue() * (1.0 + finance);
        // n values span n - 1 periods. The split above guarantees at least one income and one
        // payment, so n is at least 2.
        double exponent = 1.0 / (length - 1);
        // For [-100, 121] at 10%, the future income is 121 and the present payments are -100,
        // which gives (121 / 100)^(1/1) - 1 = 0.21 before the result is passed to FutureValue with
        // 6.
        double result = java.lang.Math.pow(futureIncome / presentPayments, exponent) - 1.0;
        return this.FutureValue(java.lang.Double.valueOf(result), java.lang.Integer.valueOf(6));
    }
}
}
