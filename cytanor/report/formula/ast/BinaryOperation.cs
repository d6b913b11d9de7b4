/*
 * Implements the formula-tree node for an operator applied to a right operand and, in binary
 * forms, a left operand, selected by an integer operator code. getValueType checks the operand
 * types and caches them in the node, and Evaluate computes the value at run time using that cache.
 * CreateEvaluable optimizes the children, then folds constant operands and simplifies boolean
 * patterns. toSql renders the node as a SQL condition or expression using the OperatorSymbols
 * table and the given SqlSyntax. Static helpers test membership in ranges and value lists and
 * build IN and LIKE lists. Some paths rewrite the operator code or operands in place, so a node's
 * behaviour can change after first use.
 */
using cytanor.lib.list;
using cytanor.report.database.sql;
using cytanor.report.formula.number;
using cytanor.report.i18n;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;

namespace cytanor.report.formula.ast
{
  /// <summary>
  /// Marked serializable for both .NET and Java serialization; the protected constructor at the end
  /// serves .NET deserialization.
  /// </summary>
  [global::System.Serializable]
  public class BinaryOperation : AstNode, java.io.Serializable.__Interface
  {
    /// <summary>
    /// Seven value-type codes set in the static constructor, which sorts them ascending to 6, 7, 8,
    /// 9, 10, 11, 15.
    /// </summary>
    private static int[] ORDERED_VALUES;
    /// <summary>
    /// SQL text per operator code, filled in the static constructor; toSql, createSimpleBoundary
    /// and the list builders splice these fragments between operand SQL.
    /// </summary>
    internal static IntStringMap OperatorSymbols;
    /// <summary>
    /// Last result stored by Evaluate on most branches. The short-circuit returns and several
    /// arithmetic returns do not update it. Reduce copies it into the clone.
    /// </summary>
    private object value;
    /// <summary>
    /// Null for the unary forms; the constructor relies on that to remap 181 and 182.
    /// CreateEvaluable may replace it with its optimized form.
    /// </summary>
    private Evaluable leftOperand;
    /// <summary>
    /// Needed by every operator: getValueType throws MissingUnaryOperand or MissingOperand, and
    /// toSql returns null, when it is missing.
    /// </summary>
    private Evaluable rightOperand;
    /// <summary>
    /// Operator code, named in GetOperatorSymbol. It is not fixed: the constructor remaps unary +
    /// and -, and Evaluate can permanently switch = or != to 135 (IN).
    /// </summary>
    private int @operator;
    /// <summary>
    /// Cached operand types. int.MinValue means not yet computed, and -1 in oprandType1 means no
    /// left operand was inspected (unary operators). Filled by getValueType and by the IN branch of
    /// toSql.
    /// </summary>
    private int oprandType1;
    private int oprandType2;

    public static void InitializeStatics()
    {
    }

    /// <summary>
    /// Stores the operator and operands. A null left operand marks a unary use, so subtraction code
    /// 181 becomes unary minus 221 and addition 182 becomes unary plus 220. Operand types start as
    /// int.MinValue so getValueType computes them on first use.
    /// </summary>
    public BinaryOperation(int op, Evaluable e1, Evaluable e2, SourceSpan l)
      : base(l)
    {
      this.oprandType1 = int.MinValue;
      this.oprandType2 = int.MinValue;
      this.@operator = op;
      this.leftOperand = e1;
      this.rightOperand = e2;
      if (e1 != null)
        return;
      // Example: a parsed "-x" arrives as 181 with e1 null and leaves as 221, which getValueType,
      // Evaluate, toSql and toString all treat as a one-operand operator.
      if (this.@operator == 181)
        this.@operator = 221;
      else if (this.@operator == 182)
        this.@operator = 220;
    }

    /// <summary>
    /// Renders one side of an IN range as operator symbol plus boundary SQL, e.g. " &gt;= "
    /// followed by the boundary; toSql appends it to the tested expression. A null boundary gives
    /// "", so the caller drops that side.
    /// </summary>
    private string createSimpleBoundary(Evaluable boundary, int op, IFormulaRuntimeContext formula, SqlSyntax syntax, bool placeHolder, bool top)
    {
      if (boundary == null)
        return "";
      // For type-9 boundaries, strict lower (143) and inclusive upper (146) comparisons are
      // rewritten, while 144 and 145 stay as they are. Any other operator returns the plain form
      // at once.
      if (boundary.getValueType(formula) == 9)
      {
        switch (op)
        {
          case 144:
          case 145:
            break;
          case 143:
          case 146:
            // 143 maps to 144 and 146 to 145, and the boundary b is wrapped in function 1124 with
            // the constants "d" and 1. So x > b becomes x >= f(b) and x <= b becomes x < f(b).
            op = op == 143 ? 144 : 145;
            ConstantNode unit = new ConstantNode("d", 11, this.getPosition());
            ConstantNode count = new ConstantNode(Integer.valueOf(1), 6, this.getPosition());
            unit.setConstant(true);
            count.setConstant(true);
            boundary = new FormulaFunctions(1124, new Evaluable[] { unit, count, boundary }, this.getPosition());
            break;
          default:
            return new StringBuilder().append(OperatorSymbols.get(op)).append(boundary.toSql(formula, syntax, placeHolder, top)).toString();
        }
      }
      // Shared exit for the rewritten 143/146 cases, for 144/145, and for boundaries that are not
      // type 9.
      return new StringBuilder().append(OperatorSymbols.get(op)).append(boundary.toSql(formula, syntax, placeHolder, top)).toString();
    }

    /// <summary>
    /// Builds function 1222 over the operand. When isNull is false, the call is wrapped in NOT
    /// (124, null left). CreateEvaluable uses this for = and != against a type-2400 constant and
    /// then optimizes the result.
    /// </summary>
    private Evaluable createNullCheck(Evaluable operand, bool isNull)
    {
      FormulaFunctions check = new FormulaFunctions(1222, new Evaluable[] { operand }, this.getPosition());
      if (isNull)
        return check;
      return new BinaryOperation(124, null, check, this.getPosition());
    }

    /// <summary>
    /// Fallback result type for the arithmetic operators after their own special cases. Types 0,
    /// 1024 and 2048 defer to the other side, and a pair of the same one keeps it. Otherwise both
    /// sides must be 6 or 7, and any such pair yields 6. Examples: (1024, 7) gives 7, (7, 6) gives
    /// 6, and (11, 6) throws an error naming the left operand.
    /// </summary>
    private int computeValueType(IFormulaRuntimeContext formula, int oprandType1, int oprandType2)
    {
      if (oprandType1 == 0 && oprandType2 == 0)
        return 0;
      if (oprandType1 == 1024 && oprandType2 == 1024)
        return 1024;
      if (oprandType1 == 2048 && oprandType2 == 2048)
        return 2048;
      if (oprandType1 == 0 || oprandType1 == 1024)
        return oprandType2;
      if (oprandType2 == 0 || oprandType2 == 1024)
        return oprandType1;
      switch (oprandType1)
      {
        case 6:
        case 7:
          switch (oprandType2)
          {
            case 6:
            case 7:
              // Power (240) refuses a type-7 exponent, although other 6/7 pairs pass.
              if (this.@operator == 240 && oprandType2 == 7)
                throw FormulaException.create(ReportErrorCode.InvalidFunctionArgument, this.getPosition(), new object[] { "pow", "NUMBER", FormulaEngine2.getValueTypeString(oprandType2) });
              return 6;
            default:
              // A right operand outside 6 and 7 raises an error positioned at the right operand; a
              // bad left one falls to the outer default.
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, oprandType2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        default:
          throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6, 7 }, oprandType1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
      }
    }

    /// <summary>
    /// Simplifies = (equals true) or != against a constant. TRUE keeps c for = and wraps it in NOT
    /// for !=, and FALSE does the reverse. An empty array constant folds to FALSE. A null or any
    /// other value leaves this node unchanged. Example: x = FALSE becomes NOT x, and x != FALSE
    /// becomes x.
    /// </summary>
    private Evaluable combineConstantBoolean(IFormulaRuntimeContext formula, ConstantNode constant, Evaluable c, bool equals)
    {
      object obj = constant.Evaluate(formula);
      if (obj == null)
        return this;
      if (obj.Equals(Boolean.TRUE))
      {
        if (equals)
          return c;
        return new BinaryOperation(124, null, c, this.getPosition());
      }
      if (obj.Equals(Boolean.FALSE))
      {
        if (equals)
          return new BinaryOperation(124, null, c, this.getPosition());
        return c;
      }
      if (obj is object[] && ((object[]) obj).Length == 0)
        return new ConstantNode(Boolean.FALSE, 8, this.getPosition());
      return this;
    }

    /// <summary>
    /// Adds a possibly fractional, possibly negative number of days to a date with the locale's
    /// calendar and returns a Timestamp. Whole days go through DAY_OF_MONTH; the fraction is turned
    /// into seconds and split into hours, minutes and seconds.
    /// </summary>
    private java.sql.Timestamp combineIntDate(Number days, java.util.Date date, Locale locale)
    {
      // intValue truncates toward zero, so -1.5 gives -1 whole day and a remaining fraction of
      // -0.5.
      int wholeDays = days.intValue();
      double exactDays = days.doubleValue();
      Calendar calendar = FormatCache.GetCalendar(locale);
      calendar.setTime(date);
      calendar.add(Calendar.DAY_OF_MONTH, wholeDays);
      if (exactDays != wholeDays)
      {
        // Example: 1.5 days leaves 0.5, i.e. 43200 seconds, split as 12 hours, 0 minutes and 0
        // seconds. With -1.5 every part is negative, so the same split subtracts 12 hours. The int
        // cast drops fractions of a second.
        int seconds = (int) ((exactDays - wholeDays) * 86400.0);
        int hours = seconds / 3600;
        int minutes = seconds / 60 - hours * 60;
        calendar.add(Calendar.HOUR, hours);
        calendar.add(Calendar.MINUTE, minutes);
        calendar.add(Calendar.SECOND, seconds - hours * 3600 - minutes * 60);
      }
      return new java.sql.Timestamp(calendar.getTimeInMillis());
    }

    /// <summary>
    /// Tests whether obj lies within a range, choosing the comparison by the bound types: dates
    /// first, then numbers, then strings. Any other combination gives FALSE. A range with both
    /// bounds null enters the date branch and yields TRUE without looking at obj.
    /// </summary>
    public static object IsWithinRange(object obj, FormulaRange fr, Locale locale)
    {
      object to = fr.getTo();
      // Date branch, entered when the lower bound is a Date or absent. obj is cast to Date here,
      // so it must be one whenever a bound is set.
      if (fr.getFrom() is java.util.Date || fr.getFrom() == null)
      {
        object from = fr.getFrom();
        if (to is java.util.Date || to == null)
        {
          bool lowOk;
          if (from == null)
            lowOk = true;
          else if (fr.isLowLimitIncluded())
            lowOk = ((java.util.Date) from).getTime() <= ((java.util.Date) obj).getTime();
          else if (from.GetType() == typeof (java.util.Date) || from.GetType() == typeof (java.sql.Date))
          {
            // Exclusive lower bound whose exact class is java.util.Date or java.sql.Date (a
            // Timestamp does not qualify): the bound's whole day is excluded, because obj must
            // come after the last millisecond of that day.
            Calendar calendar = FormatCache.GetCalendar(locale);
            calendar.setTime((java.util.Date) from);
            calendar.add(Calendar.DAY_OF_MONTH, 1);
            // Field 11 is HOUR_OF_DAY, so the bound moves to midnight at the start of the next
            // day.
            calendar.set(Calendar.HOUR_OF_DAY, 0);
            calendar.set(Calendar.MINUTE, 0);
            calendar.set(Calendar.SECOND, 0);
            calendar.set(Calendar.MILLISECOND, 0);
            // Stepping back 1 ms lets before() accept an obj at exactly the following midnight.
            calendar.add(Calendar.MILLISECOND, -1);
            lowOk = calendar.getTime().before((java.util.Date) obj);
          }
          else
            lowOk = ((java.util.Date) from).getTime() < ((java.util.Date) obj).getTime();
          bool highOk;
          if (to == null)
            highOk = true;
          else if (fr.isHighLimitIncluded())
          {
            // Inclusive upper bound of plain date class: the bound is moved forward one day and
            // obj must be strictly before it, so a bound at midnight includes its whole day. The
            // bound's time of day is kept, not cleared.
            if (to.GetType() == typeof (java.util.Date) || to.GetType() == typeof (java.sql.Date))
            {
              Calendar calendar = FormatCache.GetCalendar(locale);
              calendar.setTime((java.util.Date) to);
              calendar.add(Calendar.DAY_OF_MONTH, 1);
              highOk = calendar.getTime().after((java.util.Date) obj);
            }
            else
              highOk = ((java.util.Date) to).getTime() >= ((java.util.Date) obj).getTime();
          }
          else
            highOk = ((java.util.Date) to).getTime() > ((java.util.Date) obj).getTime();
          return lowOk && highOk ? Boolean.TRUE : Boolean.FALSE;
        }
        // Lower bound is a Date but the upper bound is neither a Date nor null: no match. With a
        // null lower bound the code instead falls through to the number and string tests.
        if (fr.getFrom() != null)
          return Boolean.FALSE;
      }
      // Number branch: obj must be a Number and the lower bound a Number or absent. Both sides are
      // compared as doubles, so integer and decimal values mix freely.
      if ((fr.getFrom() is Number || fr.getFrom() == null) && obj is Number)
      {
        if (to is Number || to == null)
        {
          bool lowOk;
          if (fr.getFrom() == null)
            lowOk = true;
          else if (fr.isLowLimitIncluded())
            lowOk = ((Number) obj).doubleValue() >= ((Number) fr.getFrom()).doubleValue();
          else
            lowOk = ((Number) obj).doubleValue() > ((Number) fr.getFrom()).doubleValue();
          bool highOk;
          if (to == null)
            highOk = true;
          else if (fr.isHighLimitIncluded())
            highOk = ((Number) obj).doubleValue() <= ((Number) to).doubleValue();
          else
            highOk = ((Number) obj).doubleValue() < ((Number) to).doubleValue();
          return lowOk && highOk ? Boolean.TRUE : Boolean.FALSE;
        }
        // An upper bound of another type with a numeric obj is no match.
        return Boolean.FALSE;
      }
      // String branch: obj must be a string and each bound a string or absent.
      if ((fr.getFrom() is string || fr.getFrom() == null) && (to is string || to == null) && obj is string)
      {
        // Collator.getInstance() uses the JVM default locale, not the locale argument. Strength 2
        // is Collator.TERTIARY, so case and accent differences still affect the order.
        Collator collator = Collator.getInstance();
        collator.setStrength(2);
        bool lowOk;
        if (fr.getFrom() == null)
        {
          lowOk = true;
        }
        else
        {
          int result = collator.compare((string) obj, (string) fr.getFrom());
          lowOk = fr.isLowLimitIncluded() ? result >= 0 : result > 0;
        }
        bool highOk;
        if (to == null)
        {
          highOk = true;
        }
        else
        {
          int result = collator.compare((string) obj, (string) to);
          highOk = fr.isHighLimitIncluded() ? result <= 0 : result < 0;
        }
        return lowOk && highOk ? Boolean.TRUE : Boolean.FALSE;
      }
      // Any other mix of value and bound types, such as a numeric range tested with a string, is
      // no match.
      return Boolean.FALSE;
    }

    /// <summary>
    /// Run-time body of IN (135). An array right side means membership through compareValue, and a
    /// FormulaRange means IsWithinRange. A string right side is decided by
    /// FormulaFunctions.CompareValues. Any other right side gives FALSE.
    /// </summary>
    public static object MatchesValue(object obj1, object obj2, FormulaComparer comparer, Locale locale)
    {
      if (obj2 is object[])
        return BinaryOperation.compareValue(obj1, (object[]) obj2, comparer, locale);
      if (obj2 is FormulaRange)
        return BinaryOperation.IsWithinRange(obj1, (FormulaRange) obj2, locale);
      if (obj2 is string)
        return ((Integer) FormulaFunctions.CompareValues(obj2, obj1)).intValue() == 0 ? Boolean.FALSE : Boolean.TRUE;
      return Boolean.FALSE;
    }

    /// <summary>
    /// Returns TRUE at the first element that matches obj, and FALSE after the whole array,
    /// including an empty one. A range element matches an obj range when the comparer finds them
    /// equal, and matches a plain obj when it contains it. Other elements match when CompareObjects
    /// returns 0.
    /// </summary>
    private static object compareValue(object obj, object[] value, FormulaComparer comparer, Locale locale)
    {
      for (int index = 0; index < value.Length; ++index)
      {
        if (value[index] is FormulaRange)
        {
          if (obj is FormulaRange)
          {
            if (comparer.compare(obj, value[index]) != 0)
              continue;
            return Boolean.TRUE;
          }
          // A range element that does not contain obj is skipped rather than ending the search.
          object result = BinaryOperation.IsWithinRange(obj, (FormulaRange) value[index], locale);
          if (result.Equals(Boolean.TRUE))
            return result;
        }
        else if (comparer.CompareObjects(obj, value[index]) == 0)
          return Boolean.TRUE;
      }
      return Boolean.FALSE;
    }

    /// <summary>
    /// Builds SQL for STARTSWITH (133) against a list: one LIKE per element joined by OR, e.g. (col
    /// LIKE 'a%' OR col LIKE 'b%'). An empty list returns "" instead of "()".
    /// </summary>
    private static string getStringCompare(string str, object[] v, IFormulaRuntimeContext formula, SqlSyntax ss)
    {
      StringBuilder stringBuilder = new StringBuilder(v.Length * 10);
      stringBuilder.append('(');
      for (int index = 0; index < v.Length; ++index)
      {
        if (index > 0)
          stringBuilder.append(" OR ");
        stringBuilder.append(str).append(" LIKE ");
        string pattern;
        // For literal values (constant nodes or raw objects), * in the SQL literal becomes % and
        // the last character is cut before %' is appended. A literal rendered as 'ab' thus ends as
        // 'ab%'.
        if (v[index] is ConstantNode || !(v[index] is Evaluable))
        {
          string literal = ConstantNode.toSqlValue(v[index], formula, ss);
          string replaced = java.lang.String.instancehelper_replace(literal, '*', '%');
          string unquoted = java.lang.String.instancehelper_substring(replaced, 0, java.lang.String.instancehelper_length(replaced) - 1);
          pattern = new StringBuilder().append(unquoted).append("%'").toString();
        }
        else
        {
          // For computed elements, the pattern is the expression joined to '%' with the dialect's
          // concatenation.
          string expression = ((Evaluable) v[index]).toSql(formula, ss, false, false);
          pattern = ss.sqlConcat(expression, "'%'");
        }
        stringBuilder.append(pattern);
      }
      stringBuilder.append(')');
      // Only the two parentheses were written, which means the list was empty.
      if (stringBuilder.length() == 2)
        return "";
      return stringBuilder.toString();
    }

    /// <summary>
    /// Builds SQL for IN against a list that may mix plain values and ranges. Plain values go into
    /// one IN list, each range becomes its own bound comparison, and the two groups are joined with
    /// OR. Example: 1, 2 and a range from 5 (included) to 10 (excluded) give ((col IN (1,2)) OR
    /// ((col &gt;= 5 AND col &lt; 10))); the literal forms come from the nodes' toSql.
    /// </summary>
    private static string getStringCompare(
      string str,
      object[] v,
      IFormulaRuntimeContext formula,
      SqlSyntax syntax,
      bool placeHolder)
    {
      // A null list is treated as empty and ends as the dialect's false value.
      if (v == null)
        v = new object[0];
      // all collects the plain values for the IN list; any collects the ranges.
      ArrayList all = new ArrayList();
      ArrayList any = new ArrayList();
      for (int index = 0; index < v.Length; ++index)
      {
        // && binds tighter than ||, so a range arrives here either bare or wrapped in a
        // ConstantNode.
        if (v[index] is ConstantNode && ((ConstantNode) v[index]).value is FormulaRange || v[index] is FormulaRange)
          any.add(v[index]);
        else
          all.add(v[index]);
      }
      StringBuilder stringBuilder = new StringBuilder(v.Length * 10);
      stringBuilder.append('(');
      if (all.size() > 0)
      {
        Iterator iterator = all.iterator();
        stringBuilder.append('(');
        stringBuilder.append(str);
        stringBuilder.append(" IN (");
        bool first = true;
        while (iterator.hasNext())
        {
          object obj = iterator.next();
          if (first)
            first = false;
          else
            stringBuilder.append(',');
          string sql;
          // Evaluable elements render themselves; raw values go through ConstantNode.toSqlValue.
          if (obj is Evaluable)
            sql = ((Evaluable) obj).toSql(formula, syntax, placeHolder, false);
          else
            sql = ConstantNode.toSqlValue(obj, formula, syntax);
          stringBuilder.append(sql);
        }
        stringBuilder.append("))");
        if (any.size() > 0)
          stringBuilder.append(" OR ");
      }
      if (any.size() > 0)
      {
        stringBuilder.append('(');
        bool first = true;
        Iterator iterator = any.iterator();
        while (iterator.hasNext())
        {
          object obj = iterator.next();
          if (first)
            first = false;
          else
            stringBuilder.append(" OR ");
          stringBuilder.append('(');
          FormulaRange formulaRange;
          if (obj is FormulaRange)
            formulaRange = (FormulaRange) obj;
          else
            formulaRange = (FormulaRange) ((ConstantNode) obj).value;
          // Each bound is wrapped in a temporary ConstantNode with the range's value type, so it
          // renders like any constant of that type. An included bound uses >= or <=, an excluded
          // one > or <.
          if (formulaRange.getFrom() != null)
          {
            int op = formulaRange.isLowLimitIncluded() ? 144 : 143;
            string sql = new ConstantNode(formulaRange.getFrom(), formulaRange.getValueType(formula), null).toSql(formula, syntax, placeHolder, false);
            stringBuilder.append(str);
            stringBuilder.append(OperatorSymbols.get(op));
            stringBuilder.append(sql);
          }
          if (formulaRange.getTo() != null)
          {
            if (formulaRange.getFrom() != null)
              stringBuilder.append(" AND ");
            int op = formulaRange.isHighLimitIncluded() ? 146 : 145;
            string sql = new ConstantNode(formulaRange.getTo(), formulaRange.getValueType(formula), null).toSql(formula, syntax, placeHolder, false);
            stringBuilder.append(str);
            stringBuilder.append(OperatorSymbols.get(op));
            stringBuilder.append(sql);
          }
          stringBuilder.append(')');
        }
        stringBuilder.append(')');
      }
      stringBuilder.append(')');
      // Only the outer parentheses were written, meaning no values at all, so the dialect's false
      // value is returned and nothing matches.
      if (stringBuilder.length() == 2)
        return syntax.convertToBoolean(false);
      return stringBuilder.toString();
    }

    /// <summary>
    /// Subtracts times of day only, ignoring any date part; the result can be negative. Example:
    /// 10:00:30 minus 09:59:00 is 36030 - 35940 = 90 seconds.
    /// </summary>
    public static int DifferenceInSeconds(java.sql.Time t1, java.sql.Time t2)
    {
      int hours1 = t1.getHours() * 60 * 60;
      int minutes1 = t1.getMinutes() * 60;
      int seconds1 = t1.getSeconds();
      int hours2 = t2.getHours() * 60 * 60;
      int minutes2 = t2.getMinutes() * 60;
      int seconds2 = t2.getSeconds();
      return hours1 + minutes1 + seconds1 - (hours2 + minutes2 + seconds2);
    }

    /// <summary>
    /// Turns a range bound into a node. An Evaluable is used as is, and a Number becomes a type-6
    /// constant. Anything else, including null, gives null, which makes getTableFieldSubscript give
    /// up.
    /// </summary>
    private Evaluable mathEval(object value)
    {
      if (value is Evaluable)
        return (Evaluable) value;
      if (value is Number)
        return new ConstantNode(value, 6, this.getPosition());
      return null;
    }

    /// <summary>
    /// Run-time body of SUBSCRIPT (134): index is the left operand's value and target the right
    /// one's. Strings are indexed by character and arrays by element, arrays counting from 1. A
    /// null index or target, or any other type combination, gives null.
    /// </summary>
    private object evaluateSubscript(object index, object target, IFormulaRuntimeContext formula)
    {
      if (index == null || target == null)
        return null;
      if (target is string)
      {
        string text = (string) target;
        int length = java.lang.String.instancehelper_length(text);
        // String with a range index: a missing lower bound defaults to 0 and a missing upper bound
        // to the length. Positive starts go through FormulaFunctions.Mid with length end - start +
        // 1, while negative bounds count from the end.
        if (index is FormulaRange)
        {
          FormulaRange range = (FormulaRange) index;
          int start = range.getFrom() != null ? ((Number) range.getFrom()).intValue() : 0;
          int end = range.getTo() != null ? ((Number) range.getTo()).intValue() : length;
          // Two negative bounds given high to low, e.g. -1 to -3, are swapped to -3 to -1.
          if (start < 0 && end < 0 && start > end)
          {
            int swap = start;
            start = end;
            end = swap;
          }
          // Reversed, zero or out-of-range bounds give an empty string. A start of 0, including
          // the default for a missing lower bound, always lands here, as does a positive start
          // with a negative end.
          if (start > end || start == 0 || end == 0 || Math.abs(start) > length || Math.abs(end) > length)
            return "";
          if (start > 0)
            return FormulaFunctions.Mid(target, new Integer(start), new Integer(end - start + 1), this.getPosition());
          // Both bounds negative: on "hello" (length 5), -3 to -1 gives substring(2, 5), which is
          // "llo".
          return java.lang.String.instancehelper_substring(text, length + start, length + end + 1);
        }
        if (index is Number)
        {
          int position = ((Number) index).intValue();
          // Single position: 0 or beyond the length gives "", and -1 on "hello" takes substring(4,
          // 5), which is "o".
          if (position == 0 || Math.abs(position) > length)
            return "";
          if (position > 0)
            return FormulaFunctions.Mid(target, new Integer(position), new Integer(1), this.getPosition());
          return java.lang.String.instancehelper_substring(text, length + position, length + position + 1);
        }
      }
      if (target is object[])
      {
        object[] array = (object[]) target;
        // Array with a number: position 1 is array[0], and anything outside 1..length gives null.
        if (index is Number)
        {
          int position = ((Number) index).intValue();
          if (position < 1 || position > array.Length)
            return null;
          return array[position - 1];
        }
        if (index is FormulaRange)
        {
          FormulaRange range = (FormulaRange) index;
          // Array with a range: a missing lower bound defaults to 0 and fails the start < 1 test,
          // while a missing upper bound means the last element. The slice is a new array; e.g. 2
          // to 3 on {a, b, c, d} gives {b, c}.
          int start = range.getFrom() != null ? ((Number) range.getFrom()).intValue() : 0;
          if (start < 1 || start > array.Length)
            return null;
          int end = range.getTo() != null ? ((Number) range.getTo()).intValue() : array.Length;
          if (end < 1 || end > array.Length)
            return null;
          if (start > end)
            return null;
          ArrayList part = new ArrayList(end - start + 1);
          for (int i = start - 1; i < end; ++i)
            part.add(array[i]);
          return part.toArray();
        }
      }
      return null;
    }

    /// <summary>
    /// Computes the node's value from its operands' values. The order is fixed: constant-null
    /// shortcuts, type check, left evaluation, OR/AND short-circuit, right evaluation, empty-marker
    /// and null handling, then one branch per operator.
    /// </summary>
    public override object Evaluate(IFormulaRuntimeContext formulaToEvaluate)
    {
      // In an optimized context, a logical operator (codes up to 116) with a type-2400 constant on
      // the left is FALSE without evaluating anything. The same check for the right side follows
      // the left evaluation.
      if (this.@operator <= 116 && this.leftOperand is ConstantNode && ((ConstantNode) this.leftOperand).type == 2400 && formulaToEvaluate.IsOptimized())
      {
        this.value = Boolean.FALSE;
        return this.value;
      }
      // Unoptimized contexts run getValueType once, which validates the operand types and fills
      // the cache passed to EvaluateWithDebug as the expected type. In an optimized context an
      // unfilled cache passes int.MinValue.
      if (this.oprandType1 == int.MinValue && !formulaToEvaluate.IsOptimized())
        this.getValueType(formulaToEvaluate);
      // NOT and unary forms with no left operand leave left null.
      object left = this.@operator != 124 && this.leftOperand != null ? FormulaBuiltins.EvaluateWithDebug(this.leftOperand, this.getPosition(), this.oprandType1, formulaToEvaluate) : null;
      if (this.@operator <= 116 && this.rightOperand is ConstantNode && ((ConstantNode) this.rightOperand).type == 2400 && formulaToEvaluate.IsOptimized())
      {
        this.value = Boolean.FALSE;
        return this.value;
      }
      // Short-circuit in optimized contexts: TRUE OR x and FALSE AND x return before the right
      // operand is evaluated, so its errors and side effects are skipped. These returns leave
      // value untouched.
      if (this.@operator == 109 && left is Boolean && ((Boolean) left).booleanValue() && formulaToEvaluate.IsOptimized())
        return Boolean.TRUE;
      if (this.@operator == 112 && left is Boolean && !((Boolean) left).booleanValue() && formulaToEvaluate.IsOptimized())
        return Boolean.FALSE;
      object right = FormulaBuiltins.EvaluateWithDebug(this.rightOperand, this.getPosition(), this.oprandType2, formulaToEvaluate);
      // With a non-zero null behavior, an empty marker on either side is returned unchanged.
      if (formulaToEvaluate.getNullBehavior() != 0 && (left == IAstNode.EmptyMarker || right == IAstNode.EmptyMarker))
        return IAstNode.EmptyMarker;
      // Optimized arithmetic (codes 181 to 240) treats a null beside a number as 0.0. A null right
      // operand is not zeroed for 210 (/) or 200 (DIVIDE_INTEGER), so those return null instead of
      // dividing by zero.
      if (left == null && right is Number && this.@operator >= 181 && this.@operator <= 240 && formulaToEvaluate.IsOptimized())
        left = new Double(0.0);
      if (left is Number && right == null && this.@operator >= 181 && this.@operator <= 240 && this.@operator != 210 && this.@operator != 200 && formulaToEvaluate.IsOptimized())
        right = new Double(0.0);
      // Two null operands give null for every operator except = and !=, which apply their own null
      // rule below.
      if (left == null && right == null && this.@operator != 141 && this.@operator != 142)
        return null;
      switch (this.@operator)
      {
        // IN uses the context's AST root as the comparer for membership and ranges.
        case 135:
          if (left == null || right == null)
            return null;
          this.value = BinaryOperation.MatchesValue(left, right, formulaToEvaluate.GetAstRoot(), formulaToEvaluate.GetLocale());
          return this.value;
        // OR counts a non-Boolean side as false when the other side is Boolean. Two Integers give
        // a bitwise OR, e.g. 5 OR 3 = 7. Other mixes give FALSE.
        case 109:
          if (left is Boolean || right is Boolean)
          {
            bool leftTrue = left is Boolean && ((Boolean) left).booleanValue();
            bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
            this.value = leftTrue || rightTrue ? Boolean.TRUE : Boolean.FALSE;
            return this.value;
          }
          if (left is Integer && right is Integer)
            return new Integer(((Integer) left).intValue() | ((Integer) right).intValue());
          return Boolean.FALSE;
        // AND follows the same rules, e.g. 6 AND 3 = 2.
        case 112:
          if (left is Boolean || right is Boolean)
          {
            bool leftTrue = left is Boolean && ((Boolean) left).booleanValue();
            bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
            this.value = leftTrue && rightTrue ? Boolean.TRUE : Boolean.FALSE;
            return this.value;
          }
          if (left is Integer && right is Integer)
            return new Integer(((Integer) left).intValue() & ((Integer) right).intValue());
          return Boolean.FALSE;
        // NOT: only a Boolean TRUE yields FALSE; any other non-null right value yields TRUE.
        case 124:
        {
          bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
          this.value = rightTrue ? Boolean.FALSE : Boolean.TRUE;
          return this.value;
        }
        // XOR, EQV (115) and IMP (116) read non-Boolean operands as false. IMP is false only for
        // TRUE IMP FALSE.
        case 114:
        {
          bool leftTrue = left is Boolean && ((Boolean) left).booleanValue();
          bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
          this.value = leftTrue ^ rightTrue ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        }
        case 115:
        {
          bool leftTrue = left is Boolean && ((Boolean) left).booleanValue();
          bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
          this.value = leftTrue == rightTrue ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        }
        case 116:
        {
          bool leftTrue = left is Boolean && ((Boolean) left).booleanValue();
          bool rightTrue = right is Boolean && ((Boolean) right).booleanValue();
          this.value = !leftTrue || rightTrue ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        }
        // LIKE is decided by the comparer's LikeMatch; the result is not stored in value.
        case 132:
          return formulaToEvaluate.GetAstRoot().LikeMatch(left, right);
        case 141:
        case 142:
        {
          bool notEqual = this.@operator == 142;
          // A null operand gives null unless one side is a type-2400 constant; only then does the
          // comparison go on with the null.
          if ((left == null || right == null) && !this.isConstant(this.leftOperand) && !this.isConstant(this.rightOperand))
            return null;
          // A range on the right turns this node into IN (135) for good. The operator field is
          // overwritten before re-evaluating, so later calls, getValueType and toSql all see 135.
          if (right is FormulaRange && !(left is FormulaRange))
          {
            this.@operator = 135;
            return this.Evaluate(formulaToEvaluate);
          }
          // An array on either side means membership of the other value; otherwise equality is the
          // comparer returning 0.
          if (right is object[])
            this.value = BinaryOperation.compareValue(left, (object[]) right, formulaToEvaluate.GetAstRoot(), formulaToEvaluate.GetLocale());
          else if (left is object[])
            this.value = BinaryOperation.compareValue(right, (object[]) left, formulaToEvaluate.GetAstRoot(), formulaToEvaluate.GetLocale());
          else
            this.value = formulaToEvaluate.GetAstRoot().compare(left, right) != 0 ? Boolean.FALSE : Boolean.TRUE;
          // != flips the equality result.
          if (notEqual && this.value != null)
            this.value = this.value != Boolean.TRUE ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        }
        // The ordering comparisons return null for a null operand and otherwise test the sign of
        // the comparer's result.
        case 143:
          if (left == null || right == null)
            return null;
          this.value = formulaToEvaluate.GetAstRoot().compare(left, right) > 0 ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        case 144:
          if (left == null || right == null)
            return null;
          this.value = formulaToEvaluate.GetAstRoot().compare(left, right) >= 0 ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        case 145:
          if (left == null || right == null)
            return null;
          this.value = formulaToEvaluate.GetAstRoot().compare(left, right) < 0 ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        case 146:
          if (left == null || right == null)
            return null;
          this.value = formulaToEvaluate.GetAstRoot().compare(left, right) <= 0 ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        // Subtraction (181). The Number pair is tested before the null check because both being
        // Numbers implies both are non-null.
        case 181:
          if (left is Number && right is Number)
          {
            this.value = FormulaNumber.ToFormulaNumber((Number) left).Subtract((Number) right);
            return this.value;
          }
          if (left == null || right == null)
            return null;
          // Time minus a number subtracts that many whole seconds, keeping only hour, minute and
          // second. So 00:00:30 minus 60 gives 23:59:30.
          if (left is java.sql.Time && right is Number)
          {
            int seconds = ((Number) right).intValue();
            Calendar calendar = FormatCache.GetCalendar(formulaToEvaluate.GetLocale());
            calendar.setTime((java.util.Date) left);
            calendar.add(Calendar.SECOND, 0 - seconds);
            return new java.sql.Time(calendar.get(Calendar.HOUR_OF_DAY), calendar.get(Calendar.MINUTE), calendar.get(Calendar.SECOND));
          }
          // Two times give the seconds between them as a Double. java.sql.Time extends
          // java.util.Date, so the Time cases must precede the general Date case.
          if (left is java.sql.Time && right is java.sql.Time)
          {
            int difference = BinaryOperation.DifferenceInSeconds((java.sql.Time) left, (java.sql.Time) right);
            this.value = new Double(difference);
            return this.value;
          }
          // Two dates give a fractional day count: the raw millisecond difference, minus the
          // difference of their time zone offsets (minutes scaled to ms), divided by 86,400,000.
          // Example: 36 hours apart with equal offsets gives 1.5.
          if (left is java.util.Date && right is java.util.Date)
          {
            java.util.Date date1 = (java.util.Date) left;
            java.util.Date date2 = (java.util.Date) right;
            double millis = (date1.getTime() - date2.getTime());
            double offset = ((date1.getTimezoneOffset() - date2.getTimezoneOffset()) * 60 * 1000);
            return new Double((millis - offset) / 86400000.0);
          }
          // Date minus a number adds the negated day count, fractions included, through
          // combineIntDate.
          if (left is java.util.Date && right is Number)
          {
            Double days = new Double(0.0 - ((Number) right).doubleValue());
            this.value = this.combineIntDate(days, (java.util.Date) left, formulaToEvaluate.GetLocale());
            return this.value;
          }
          // Number minus time gets a type-mismatch error; any other mix is an invalid subtraction.
          if (left is Number && right is java.sql.Time)
            throw FormulaException.create(ReportErrorCode.TypeMismatch, this.getPosition(), new object[] { "subtract", "number", "number" });
          throw FormulaException.create(ReportErrorCode.InvalidSubtraction, this.getPosition(), new object[] { "subtract" });
        // Addition (182): null on either side gives null. After that, arrays, strings, numbers,
        // times and dates are tried in that order.
        case 182:
          if (left == null || right == null)
          {
            this.value = null;
            return null;
          }
          // Array addition concatenates, left elements first, wrapping a scalar as a one-element
          // array. Example: {1, 2} + 3 gives {1, 2, 3}, and 0 + {1} gives {0, 1}.
          if (left is object[] || right is object[])
          {
            if (!(right is object[]))
              right = new object[] { right };
            else if (!(left is object[]))
              left = new object[] { left };
            int leftLength = ((object[]) left).Length;
            int rightLength = ((object[]) right).Length;
            object[] joined = new object[leftLength + rightLength];
            java.lang.System.arraycopy(left, 0, joined, 0, leftLength);
            java.lang.System.arraycopy(right, 0, joined, leftLength, rightLength);
            this.value = joined;
            return this.value;
          }
          // A string adds only to another string; the right side is not converted.
          if (left is string)
          {
            if (!(right is string))
              throw FormulaException.create(ReportErrorCode.TypeMismatch, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), new object[] { "add", "STRING", "STRING" });
            this.value = new StringBuilder().append((string) left).append((string) right).toString();
            return this.value;
          }
          if (left is Number)
          {
            if (right is Number)
              return FormulaNumber.ToFormulaNumber((Number) left).Add((Number) right);
            // Number + time adds whole seconds, wrapping within the day as in subtraction.
            if (right is java.sql.Time)
            {
              int seconds = ((Number) left).intValue();
              Calendar calendar = FormatCache.GetCalendar(formulaToEvaluate.GetLocale());
              calendar.setTime((java.util.Date) right);
              calendar.add(Calendar.SECOND, seconds);
              return new java.sql.Time(calendar.get(Calendar.HOUR_OF_DAY), calendar.get(Calendar.MINUTE), calendar.get(Calendar.SECOND));
            }
            // Number + java.sql.Date keeps fractional days through combineIntDate. Other Date
            // types, such as Timestamp, get the truncated integer count through
            // FormulaFunctions.DateAdd with "d".
            if (right is java.sql.Date)
            {
              this.value = this.combineIntDate((Number) left, (java.util.Date) right, formulaToEvaluate.GetLocale());
              return this.value;
            }
            if (right is java.util.Date)
            {
              Integer days = new Integer(((Number) left).intValue());
              this.value = FormulaFunctions.DateAdd("d", days, right);
              return this.value;
            }
            string or = Msg.getMsg("or", new object[0]);
            throw FormulaException.create(ReportErrorCode.TypeMismatch, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), new object[] { "add", "NUMBER", new StringBuilder().append("NUMBER, TIME, DATE ").append(or).append(" DATETIME").toString() });
          }
          // Time + java.sql.Date reads the time-of-day fields from the Time and adds them to the
          // date, giving a Timestamp. Time + Time is an explicit mismatch.
          if (left is java.sql.Time)
          {
            if (right is Number)
            {
              int seconds = ((Number) right).intValue();
              Calendar calendar = FormatCache.GetCalendar(formulaToEvaluate.GetLocale());
              calendar.setTime((java.util.Date) left);
              calendar.add(Calendar.SECOND, seconds);
              return new java.sql.Time(calendar.get(Calendar.HOUR_OF_DAY), calendar.get(Calendar.MINUTE), calendar.get(Calendar.SECOND));
            }
            if (right is java.sql.Time)
              throw FormulaException.create(ReportErrorCode.TypeMismatch, this.getPosition(), new object[] { "add", "TIME", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" DATE").toString() });
            if (right is java.sql.Date)
            {
              Calendar calendar = FormatCache.GetCalendar(formulaToEvaluate.GetLocale());
              calendar.setTime((java.util.Date) left);
              int hours = calendar.get(Calendar.HOUR_OF_DAY);
              int minutes = calendar.get(Calendar.MINUTE);
              int seconds = calendar.get(Calendar.SECOND);
              calendar.setTime((java.util.Date) right);
              calendar.add(Calendar.HOUR, hours);
              calendar.add(Calendar.MINUTE, minutes);
              calendar.add(Calendar.SECOND, seconds);
              return new java.sql.Timestamp(calendar.getTimeInMillis());
            }
            string or = Msg.getMsg("or", new object[0]);
            throw FormulaException.create(ReportErrorCode.TypeMismatch, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), new object[] { "add", "TIME", new StringBuilder().append("NUMBER, TIME ").append(or).append(" DATETIME").toString() });
          }
          // Date + number uses combineIntDate; date + time adds the time of day as above and
          // returns a Timestamp.
          if (left is java.util.Date)
          {
            if (right is Number)
            {
              this.value = this.combineIntDate((Number) right, (java.util.Date) left, formulaToEvaluate.GetLocale());
              return this.value;
            }
            if (right is java.sql.Time)
            {
              Calendar calendar = FormatCache.GetCalendar(formulaToEvaluate.GetLocale());
              calendar.setTime((java.util.Date) right);
              int hours = calendar.get(Calendar.HOUR_OF_DAY);
              int minutes = calendar.get(Calendar.MINUTE);
              int seconds = calendar.get(Calendar.SECOND);
              calendar.setTime((java.util.Date) left);
              calendar.add(Calendar.HOUR, hours);
              calendar.add(Calendar.MINUTE, minutes);
              calendar.add(Calendar.SECOND, seconds);
              return new java.sql.Timestamp(calendar.getTimeInMillis());
            }
            string or = Msg.getMsg("or", new object[0]);
            throw FormulaException.create(ReportErrorCode.TypeMismatch, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), new object[] { "add", "DATE", new StringBuilder().append("NUMBER ").append(or).append(" TIME").toString() });
          }
          this.value = new Double(((Number) left).doubleValue() + ((Number) right).doubleValue());
          return this.value;
        // Division returns null for a null operand and accepts only two numbers; the division
        // itself is FormulaNumber.Divide.
        case 210:
          if (right == null || left == null)
            return null;
          if (left is Number && right is Number)
          {
            this.value = FormulaNumber.ToFormulaNumber((Number) left).Divide((Number) right);
            return this.value;
          }
          throw FormulaException.create(ReportErrorCode.InvalidOperandType, this.getPosition(), new object[] { "divide", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString() });
        // DIVIDE_INTEGER (200): same null and type checks as /, computed by
        // FormulaNumber.Remainder.
        case 200:
          if (right == null || left == null)
            return null;
          if (left is Number && right is Number)
          {
            this.value = FormulaNumber.ToFormulaNumber((Number) left).Remainder((Number) right);
            return this.value;
          }
          throw FormulaException.create(ReportErrorCode.InvalidOperandType, this.getPosition(), new object[] { "divide integer", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString() });
        // MOD (190): same null and type checks as /.
        case 190:
          if (right == null || left == null)
            return null;
          if (left is Number && right is Number)
          {
            // FormulaNumber.Power computes value % divisor (Remainder gives the whole-number
            // quotient, see case 200), so this is the modulo.
            this.value = FormulaNumber.ToFormulaNumber((Number) left).Power((Number) right);
            return this.value;
          }
          throw FormulaException.create(ReportErrorCode.InvalidOperandType, this.getPosition(), new object[] { "modulo", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString() });
        // Power (240): currency values on either side are rejected. The operands are then raised
        // as doubles with Math.pow, so the result is a plain Double.
        case 240:
        {
          if (right == null || left == null)
            return null;
          if (FormulaNumber.IsCurrencyValue(left) || FormulaNumber.IsCurrencyValue(right))
            throw FormulaException.create(ReportErrorCode.InvalidFunctionArgument, this.getPosition(), new object[] { "pow", "NUMBER", right.ToString() });
          double baseValue = ((Number) left).doubleValue();
          double exponent = ((Number) right).doubleValue();
          this.value = new Double(Math.pow(baseValue, exponent));
          return this.value;
        }
        // Multiplication through FormulaNumber, with the same checks as /.
        case 211:
          if (right == null || left == null)
            return null;
          if (left is Number && right is Number)
          {
            this.value = FormulaNumber.ToFormulaNumber((Number) left).Multiply((Number) right);
            return this.value;
          }
          throw FormulaException.create(ReportErrorCode.InvalidOperandType, this.getPosition(), new object[] { "multiply", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString() });
        // Percentage (212): left / right * 100, rounded half-even to 2 decimals as a BigDecimal.
        // Example: 1 and 3 give 33.333..., stored as 33.33, and 1 and 8 give 12.50. A zero divisor
        // raises DivisionByZero rather than producing infinity.
        case 212:
          if (right == null || left == null)
            return null;
          if (left is Number && right is Number)
          {
            double dividend = ((Number) left).doubleValue();
            double divisor = ((Number) right).doubleValue();
            if (divisor == 0.0)
              throw FormulaException.create(ReportErrorCode.DivisionByZero, this.getPosition(), new object[] { "percentage" });
            java.math.BigDecimal percentage = new java.math.BigDecimal(dividend / divisor * 100.0);
            this.value = percentage.setScale(2, java.math.BigDecimal.ROUND_HALF_EVEN);
            return this.value;
          }
          throw FormulaException.create(ReportErrorCode.InvalidOperandType, this.getPosition(), new object[] { "percentage", new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString() });
        // STARTSWITH: a non-string left gives FALSE. An array right side matches if any string
        // element is a prefix, skipping non-strings. Otherwise the right value itself is the
        // prefix.
        case 133:
        {
          string text = left as string;
          string prefix = right as string;
          if (text == null)
            return Boolean.FALSE;
          if (right is object[])
          {
            object[] prefixes = (object[]) right;
            for (int index = 0; index < prefixes.Length; ++index)
            {
              if (prefixes[index] is string && java.lang.String.instancehelper_startsWith(text, (string) prefixes[index]))
                return Boolean.TRUE;
            }
            return Boolean.FALSE;
          }
          this.value = java.lang.String.instancehelper_startsWith(text, prefix) ? Boolean.TRUE : Boolean.FALSE;
          return this.value;
        }
        // SUBSCRIPT passes left as the index and right as the target.
        case 134:
          return this.evaluateSubscript(left, right, formulaToEvaluate);
        // 230 ("$") converts a number with FormulaNumber.FromDouble(..., true); getValueType types
        // the result as 7.
        case 230:
          this.value = right == null ? null : FormulaNumber.FromDouble(((Number) right).doubleValue(), true);
          return this.value;
        // Unary plus passes the value through unchanged.
        case 220:
          this.value = right;
          return this.value;
        // Unary minus requires a number and negates it through FormulaNumber.
        case 221:
          if (!(right is Number))
            throw FormulaException.create(ReportErrorCode.InvalidFunctionArgument, this.getPosition(), new object[] { "- value", "NUMBER", this.rightOperand });
          this.value = FormulaNumber.ToFormulaNumber((Number) right).Negate();
          return this.value;
        // One-sided ranges built from the right value: 174 (UP_FROM) and 175 (UP_FROM_EXCL) set a
        // lower bound, and 176 (UP_TO) and 177 (UP_TO_EXCL) an upper bound. Dates and numbers get
        // the extra "d" argument.
        case 174:
          if (right is java.util.Date || right is Number)
            this.value = new RangeExpression(right, null, "d", true, false, this.getPosition());
          else
            this.value = new RangeExpression(right, null, true, false, this.getPosition());
          return this.value;
        case 175:
          if (right is java.util.Date || right is Number)
            this.value = new RangeExpression(right, null, "d", false, false, this.getPosition());
          else
            this.value = new RangeExpression(right, null, false, false, this.getPosition());
          return this.value;
        case 176:
          if (right is java.util.Date || right is Number)
            this.value = new RangeExpression(null, right, "d", false, true, this.getPosition());
          else
            this.value = new RangeExpression(null, right, false, true, this.getPosition());
          return this.value;
        case 177:
          if (right is java.util.Date || right is Number)
            this.value = new RangeExpression(null, right, "d", false, false, this.getPosition());
          else
            this.value = new RangeExpression(null, right, false, false, this.getPosition());
          return this.value;
        // Two-sided ranges pass these flag pairs: TO (170) true/true, TO_ (171) true/false, _TO
        // (172) false/true and _TO_ (173) false/false. Number bounds become Double (except for
        // 170), time pairs get "s" and date pairs "d". The Time test must precede the Date test
        // because Time is a Date.
        case 171:
          if (left is Number && right is Number)
            this.value = new RangeExpression(new Double(((Number) left).doubleValue()), new Double(((Number) right).doubleValue()), true, false, this.getPosition());
          else if (left is java.sql.Time && right is java.sql.Time)
            this.value = new RangeExpression(left, right, "s", true, false, this.getPosition());
          else if (left is java.util.Date && right is java.util.Date)
            this.value = new RangeExpression(left, right, "d", true, false, this.getPosition());
          else
            this.value = new RangeExpression(left, right, true, false, this.getPosition());
          return this.value;
        case 172:
          if (left is Number && right is Number)
            this.value = new RangeExpression(new Double(((Number) left).doubleValue()), new Double(((Number) right).doubleValue()), false, true, this.getPosition());
          else if (left is java.sql.Time && right is java.sql.Time)
            this.value = new RangeExpression(left, right, "s", false, true, this.getPosition());
          else if (left is java.util.Date && right is java.util.Date)
            this.value = new RangeExpression(left, right, "d", false, true, this.getPosition());
          else
            this.value = new RangeExpression(left, right, false, true, this.getPosition());
          return this.value;
        case 173:
          if (left is Number && right is Number)
            this.value = new RangeExpression(new Double(((Number) left).doubleValue()), new Double(((Number) right).doubleValue()), false, false, this.getPosition());
          else if (left is java.sql.Time && right is java.sql.Time)
            this.value = new RangeExpression(left, right, "s", false, false, this.getPosition());
          else if (left is java.util.Date && right is java.util.Date)
            this.value = new RangeExpression(left, right, "d", false, false, this.getPosition());
          else
            this.value = new RangeExpression(left, right, false, false, this.getPosition());
          return this.value;
        case 170:
          if (left is java.sql.Time && right is java.sql.Time)
            this.value = new RangeExpression(left, right, "s", true, true, this.getPosition());
          else if (left is java.util.Date && right is java.util.Date)
            this.value = new RangeExpression(left, right, "d", true, true, this.getPosition());
          else
            this.value = new RangeExpression(left, right, true, true, this.getPosition());
          return this.value;
        // CONCAT (150): non-string values are converted with String.valueOf, and a single null
        // side yields the other side unchanged. Example: 'a' CONCAT 5 gives 'a5'.
        case 150:
        {
          string leftText = left as string;
          string rightText = right as string;
          if (left == null && right == null)
            return "";
          if (leftText == null && left != null)
            leftText = java.lang.String.valueOf(left);
          if (rightText == null && right != null)
            rightText = java.lang.String.valueOf(right);
          if (leftText == null && rightText != null)
            return rightText;
          if (leftText != null && rightText == null)
            return leftText;
          if (leftText == null || rightText == null)
            return null;
          return new StringBuilder().append(leftText).append(rightText).toString();
        }
        // Codes without a branch evaluate to null.
        default:
          return null;
      }
    }

    /// <summary>
    /// Checks the operand types for this operator and returns the result type, throwing a formula
    /// error on a mismatch. Operand types are looked up once and cached, and later calls reuse them
    /// even after the operator is rewritten. The result itself is recomputed from the cache on each
    /// call.
    /// </summary>
    public override int getValueType(IFormulaRuntimeContext formula)
    {
      int t1 = -1;
      int t2;
      if (this.oprandType1 == int.MinValue || this.oprandType2 == int.MinValue)
      {
        // Unary operators inspect only the right operand, so t1 stays -1 and is cached as -1.
        if (this.@operator == 124 || this.@operator == 220 || this.@operator == 221 || this.@operator == 174 || this.@operator == 175 || this.@operator == 176 || this.@operator == 177 || this.@operator == 230)
        {
          if (this.rightOperand == null)
            throw FormulaException.create(ReportErrorCode.MissingUnaryOperand, this.getPosition(), new object[0]);
          t2 = this.rightOperand.getValueType(formula);
        }
        else
        {
          if (this.leftOperand == null)
            throw FormulaException.create(ReportErrorCode.MissingOperand, this.getPosition(), new object[] { FormulaBuiltins.GetOrdinalName(1, true) });
          t1 = this.leftOperand.getValueType(formula);
          if (this.rightOperand == null)
            throw FormulaException.create(ReportErrorCode.MissingOperand, this.getPosition(), new object[] { FormulaBuiltins.GetOrdinalName(2, true) });
          t2 = this.rightOperand.getValueType(formula);
        }
        // The cache is written only after both lookups succeed, so a failed lookup is repeated on
        // the next call.
        this.oprandType1 = t1;
        this.oprandType2 = t2;
      }
      else
      {
        t1 = this.oprandType1;
        t2 = this.oprandType2;
      }
      // Type codes combine by arithmetic: the range operators return 128 plus the bound type, and
      // the array cases subtract 256. So 134 below is 128 + 6 and 267 is 256 + 11.
      switch (this.@operator)
      {
        // NOT accepts a right type of 0, 8, 1024 or 2048 and yields 8.
        case 124:
          switch (t2)
          {
            case 0:
            case 8:
            case 1024:
            case 2048:
              return 8;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 8 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // OR and AND on two type-6 operands yield 6, matching the bitwise case in Evaluate. Any
        // other pair falls through to the logical checks of XOR, EQV and IMP.
        case 109:
        case 112:
          if (t1 == 6 && t2 == 6)
            return 6;
          goto case 114;
        case 114:
        case 115:
        case 116:
          // The logical operators accept 8, 0, 1024 or 2048 on each side and yield 8.
          if (t1 != 8 && t1 != 0 && t1 != 1024 && t1 != 2048)
            throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 8 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          switch (t2)
          {
            case 0:
            case 8:
            case 1024:
            case 2048:
              return 8;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 8 }, t2, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // LIKE, like STARTSWITH below, needs a type-11 left side and an 11 or 267 right side, and
        // yields 8.
        case 132:
          if (t1 != 11)
            throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 11 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          switch (t2)
          {
            case 11:
            case 267:
              return 8;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 11, 267 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        case 133:
          if (t1 != 11)
            throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 11 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          switch (t2)
          {
            case 11:
            case 267:
              return 8;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 11 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // CONCAT yields 11 without checking its operands.
        case 150:
          return 11;
        // SUBSCRIPT: the index must be 6 or 134 and the target an array or 11. An 11 target yields
        // 11, a 134 index yields the target's own type (a slice), and a 6 index yields the element
        // type, e.g. 6 on 267 gives 11.
        case 134:
          switch (t1)
          {
            case 6:
            case 134:
              if (!FormulaEngine2.isArray(t2) && t2 != 11)
                throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 256, 11 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              if (t2 == 11)
                return 11;
              if (t1 == 134)
                return t2;
              return t2 - 256;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6, 134 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // IN: the left type must be usable (1024 only beside 2048), and the right must be 11, an
        // array, a range or a range array. Unless the right is 11, the right type less 256, 128 or
        // 384, adjusted by offset, must equal the left type.
        case 135:
        {
          if (t1 == -1 || t1 == 0 || t1 == 1024 && t2 != 2048)
            throw FormulaException.create(ReportErrorCode.InvalidRangeBoundary, this.getPosition(), new object[0]);
          if (t2 != 11 && !FormulaEngine2.isArray(t2) && !FormulaEngine2.isRange(t2) && !FormulaEngine2.IsRangeArray(t2))
            throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 256, 128, 384, 11 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          int offset = 0;
          // The offsets let a 15 value be tested against collections of 9 (9 + 6 = 15) or 10 (10 +
          // 5 = 15), and a 9 value against 143 (143 - 128 - 6 = 9).
          if (t1 == 15)
          {
            if (t2 == 9 || t2 - 128 == 9 || t2 - 256 == 9)
              offset = 6;
            else if (t2 == 10 || t2 - 128 == 10 || t2 - 256 == 10)
              offset = 5;
          }
          if (t1 == 9 && (t2 == 15 || t2 == 265 || t2 == 143))
            offset = -6;
          // A 6 value may be tested against an array of 7, i.e. right type 263.
          if (t1 == 6 && t2 - 256 + offset == 7)
            return 8;
          if (t1 != t2 - 256 + offset && t1 != t2 - 128 + offset && t1 != t2 - 384 + offset && t2 != 11)
          {
            // For the error message only, the collection offsets are removed to show the base
            // type, e.g. 267 shows as 11.
            if (t2 >= 384)
              t2 += -384;
            if (t2 >= 256)
              t2 += -256;
            if (t2 >= 128)
              t2 += -128;
            string msg = Msg.getMsg("TypeMissmatchGeneric", new object[] { FormulaEngine2.getValueTypeString(t1), FormulaEngine2.getValueTypeString(t2) });
            throw FormulaException.create(ReportErrorCode.TypeMismatchGeneric, this.getPosition(), new object[] { msg });
          }
          return 8;
        }
        case 141:
        case 142:
          // For formula type 1, an 11 beside an 8 is checked as 8 on both sides. toSql then
          // accepts such a string only if it spells the dialect's true or false value.
          if (this.isTimeMissmatch(formula))
          {
            if (t1 == 11 && t2 == 8)
              t1 = 8;
            if (t2 == 11 && t1 == 8)
              t2 = 8;
          }
          // Without a 2048 side, = and != share the ordering checks below. With one, they yield 8
          // but are not allowed in a constant context.
          if (t2 != 2048 && t1 != 2048)
            goto case 143;
          if (formula.IsConstant())
            throw FormulaException.create(ReportErrorCode.RuntimeValueNotAllowed, this.getPosition(), new object[0]);
          return 8;
        case 143:
        case 144:
        case 145:
        case 146:
          // Null (0) or missing (-1) operands cannot be compared, and the error names which
          // operand.
          if (t1 == -1 || t1 == 0)
            throw FormulaException.create(ReportErrorCode.NullComparisonOperand, this.getPosition(), new object[] { FormulaBuiltins.GetOrdinalName(1, true) });
          if (t2 == -1 || t2 == 0)
            throw FormulaException.create(ReportErrorCode.NullComparisonOperand, this.getPosition(), new object[] { FormulaBuiltins.GetOrdinalName(2, true) });
          // Only 143 to 146 can meet a 2048 here, since = and != with 2048 returned above.
          if (t2 == 2048 || t1 == 2048)
            return 2048;
          // = and != need equal types modulo 128, so a value may equal a range of its own type (6
          // vs 134). Ordering needs exactly equal types. The pairs 6/7, 9/10, 9/15 and 10/15 are
          // accepted in either order.
          if (t2 % 128 != t1 % 128 || this.@operator != 141 && this.@operator != 142 && t2 != t1)
          {
            if (!this.isPromptFieldEnumCompatision(t1, t2, 6, 7) && !this.isPromptFieldEnumCompatision(t1, t2, 9, 10) && !this.isPromptFieldEnumCompatision(t1, t2, 9, 15) && !this.isPromptFieldEnumCompatision(t1, t2, 10, 15))
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { t1 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
          return 8;
        // Unary + and - keep 0, 1024, 2048, 6 and 7 and reject any other type.
        case 220:
        case 221:
          if (t2 == 0)
            return 0;
          if (t2 == 1024)
            return 1024;
          if (t2 == 2048)
            return 2048;
          switch (t2)
          {
            case 6:
              return 6;
            case 7:
              return 7;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // Addition with an array on either side: the types are swapped so t1 is the array. The
        // added type must match the array's element type, with the same 15 offsets as IN, or equal
        // the array type itself; the result is the array type. Example: t1 262 and t2 6 give 262.
        case 182:
          if (FormulaEngine2.isArray(t1) || FormulaEngine2.isArray(t2))
          {
            if (FormulaEngine2.isArray(t2))
            {
              int swap = t2;
              t2 = t1;
              t1 = swap;
            }
            int offset = 0;
            if (t2 == 15)
            {
              if (t1 - 256 == 9)
                offset = 6;
              else if (t1 - 256 == 10)
                offset = 5;
            }
            // A 6 may be added to an array of 7, keeping the array type.
            if (t2 == 6 && t1 - 256 + offset == 7)
              return t1;
            if (t2 != t1 - 256 + offset && t2 != t1)
            {
              if (t1 >= 384)
                t1 += -384;
              if (t1 >= 256)
                t1 += -256;
              if (t1 >= 128)
                t1 += -128;
              string msg = Msg.getMsg("TypeMissmatchGeneric", new object[] { FormulaEngine2.getValueTypeString(t1), FormulaEngine2.getValueTypeString(t2) });
              throw FormulaException.create(ReportErrorCode.TypeMismatchGeneric, this.getPosition(), new object[] { msg });
            }
            return t1;
          }
          // Scalar addition table. Some results: 6 + 9 gives 15, 9 + 9 gives 15, 10 + 6 gives 10,
          // 7 + 6 gives 7 and 9 + 0 gives 11. A left 0, 1024 or 2048 takes the right type.
          switch (t1)
          {
            case 0:
            case 1024:
            case 2048:
              return t2;
            case 6:
              switch (t2)
              {
                case 6:
                  return 6;
                case 7:
                  return 7;
                case 10:
                  return 10;
                case 9:
                case 15:
                  return 15;
                case 0:
                case 1024:
                case 2048:
                  return 6;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7, 9, 10, 15 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 7:
              switch (t2)
              {
                case 6:
                case 7:
                case 0:
                case 1024:
                case 2048:
                  return 7;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 11:
              switch (t2)
              {
                case 11:
                case 0:
                case 1024:
                case 2048:
                  return 11;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 11 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 9:
              switch (t2)
              {
                case 9:
                case 6:
                case 15:
                case 10:
                  return 15;
                case 0:
                case 1024:
                case 2048:
                  return 11;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 9, 10, 15 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 15:
              switch (t2)
              {
                case 15:
                case 10:
                case 9:
                case 6:
                  return 15;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 9, 10, 15 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 10:
              switch (t2)
              {
                case 10:
                case 6:
                  return 10;
                case 15:
                case 9:
                  return 15;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 0, 9, 10, 15 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7, 11, 9, 10, 15 }, t1, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // Subtraction: two 10s, two 9s, or 9 and 15 in either order yield 6. 9 - 6 yields 15, and
        // 15 - 6 and 10 - 6 keep 15 and 10. This mirrors Evaluate, where date minus date gives a
        // day count and date minus number gives a date.
        case 181:
          switch (t1)
          {
            case 0:
            case 1024:
            case 2048:
              if (t2 == 1024)
                return 1024;
              if (t2 == 2048)
                return 2048;
              if (t2 == 0)
                return 0;
              return t1;
            case 6:
              switch (t2)
              {
                case 6:
                  return 6;
                case 7:
                  return 7;
                case 0:
                case 1024:
                case 2048:
                  return 6;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 7:
              switch (t2)
              {
                case 6:
                case 7:
                case 0:
                case 1024:
                case 2048:
                  return 7;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 10:
              switch (t2)
              {
                case 10:
                  return 6;
                case 6:
                case 0:
                case 1024:
                case 2048:
                  return 10;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 10 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 9:
              switch (t2)
              {
                case 9:
                case 15:
                  return 6;
                case 6:
                  return 15;
                case 0:
                case 1024:
                case 2048:
                  return 9;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 9 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            case 15:
              switch (t2)
              {
                case 15:
                case 9:
                  return 6;
                case 6:
                case 0:
                case 1024:
                case 2048:
                  return 15;
                default:
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 15 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(1, new int[] { 6, 7, 9, 10, 15 }, t1, FormulaBuiltins.ResolvePosition(this.leftOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // Division and DIVIDE_INTEGER: 7 by 7 or 6 stays 7, 6 by 6 is 6, and 6 by 7 is rejected.
        // Anything else goes to computeValueType.
        case 200:
        case 210:
          if (t1 == 7 && (t2 == 7 || t2 == 6))
            return 7;
          if (t1 == 6)
          {
            if (t2 == 7)
              throw FormulaException.create(ReportErrorCode.TypeMismatch, this.getPosition(), new object[] { "divide", "number", "number" });
            if (t2 == 6)
              return 6;
          }
          return this.computeValueType(formula, t1, t2);
        // Multiplication: 7 * 7 is rejected and 7 with 6 yields 7. Other pairs containing a 6
        // yield 6, and the remaining pairs go to computeValueType.
        case 211:
          if (t1 == 7 && t2 == 7)
            throw FormulaException.create(ReportErrorCode.CurrencyMultiplication, this.getPosition(), new object[0]);
          if (t1 == 7 || t2 == 7)
          {
            if (t1 == 6 || t2 == 6)
              return 7;
            return this.computeValueType(formula, t1, t2);
          }
          if (t1 == 6 || t2 == 6)
            return 6;
          return this.computeValueType(formula, t1, t2);
        // Percentage yields 6 for a 6 or 7 over a 6; other pairs go to computeValueType.
        case 212:
          if (t2 == 6 && (t1 == 6 || t1 == 7))
            return 6;
          return this.computeValueType(formula, t1, t2);
        // MOD and power keep a 6 or 7 base over a 6 exponent. Other pairs go to computeValueType,
        // which rejects a 7 exponent for power.
        case 190:
        case 240:
          if (t2 == 6)
          {
            if (t1 == 6)
              return 6;
            if (t1 == 7)
              return 7;
          }
          return this.computeValueType(formula, t1, t2);
        // One-sided range: the bound must have a real type, and the result is 128 plus that type,
        // e.g. 9 gives 137.
        case 174:
        case 175:
        case 176:
        case 177:
          if (t2 == 0 || t2 == -1 || t2 == 1024 || t2 == 2048)
            throw FormulaException.create(ReportErrorCode.InvalidRangeBoundary, this.getPosition(), new object[0]);
          return 128 + t2;
        // Two-sided range: both bounds must have a real type, and the result is 128 plus the left
        // type. Unlike the one-sided forms, a 2048 bound passes here.
        case 170:
        case 171:
        case 172:
        case 173:
          if (t1 == 0 || t1 == -1 || t1 == 1024)
            throw FormulaException.create(ReportErrorCode.InvalidRangeBoundary, this.getPosition(), new object[0]);
          if (t2 == 0 || t2 == -1 || t2 == 1024)
            throw FormulaException.create(ReportErrorCode.InvalidRangeBoundary, this.getPosition(), new object[0]);
          return 128 + t1;
        // 230 accepts 6 or 7 and yields 7 for both.
        case 230:
          switch (t2)
          {
            case 6:
            case 7:
              return 7;
            default:
              throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 6, 7 }, t2, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
          }
        // Unknown codes report -1.
        default:
          return -1;
      }
    }

    /// <summary>
    /// True when the two types are the given pair in either order; getValueType uses it to accept
    /// four specific mixed pairs in comparisons.
    /// </summary>
    private bool isPromptFieldEnumCompatision(int t1, int t2, int t1ECheck, int t2ECheck)
    {
      return t1 == t1ECheck && t2 == t2ECheck || t2 == t1ECheck && t1 == t2ECheck;
    }

    /// <summary>
    /// Renders the node as SQL. Operands are rendered first; the operator's own branch then returns
    /// its text or falls through to the generic (left symbol right) form from OperatorSymbols.
    /// Returns null without a right operand, and for binary operators without a left one.
    /// </summary>
    public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
    {
      if (this.rightOperand == null)
        return null;
      // SUBSCRIPT into a string target is rendered as function 1086 over from, to and target when
      // getTableFieldSubscript can build it; otherwise the normal path continues.
      if (this.@operator == 134 && this.isTableFieldSubscript(formula))
      {
        Evaluable subscript = this.getTableFieldSubscript();
        if (subscript != null)
          return subscript.toSql(formula, syntax, isPlaceholder, isTopLevel);
      }
      string leftSql = "";
      string rightSql;
      // NOT, OR and AND render their operands with isTopLevel true; all other operators pass
      // false.
      if (this.@operator == 124 || this.@operator == 109 || this.@operator == 112)
      {
        if (this.@operator != 124)
          leftSql = this.leftOperand.toSql(formula, syntax, isPlaceholder, true);
        rightSql = this.rightOperand.toSql(formula, syntax, isPlaceholder, true);
      }
      else
      {
        // Unary minus renders as (0-x). Unary plus and 230 leave the left side empty, and their
        // empty symbols give (x).
        if (this.@operator == 221)
        {
          leftSql = "0";
        }
        else if (this.@operator != 220 && this.@operator != 230)
        {
          if (this.leftOperand == null)
            return null;
          leftSql = this.leftOperand.toSql(formula, syntax, isPlaceholder, false);
        }
        rightSql = this.rightOperand.toSql(formula, syntax, isPlaceholder, false);
      }
      string symbol = OperatorSymbols.get(this.@operator);
      switch (this.@operator)
      {
        case 124:
          return new StringBuilder().append("(NOT ( ").append(rightSql).append(" ))").toString();
        // TO renders as a AND b, with no surrounding parentheses.
        case 170:
          return new StringBuilder().append(leftSql).append(symbol).append(rightSql).toString();
        // The other range forms have no SQL of their own; IN turns them into boundary comparisons
        // instead.
        case 171:
        case 172:
        case 173:
        case 174:
        case 175:
        case 176:
        case 177:
          return "";
        case 190:
          // MOD is delegated to the dialect's convertModOperation, re-rendering both operands.
          return new StringBuilder().append("(").append(syntax.convertModOperation(this.leftOperand.toSql(formula, syntax, isPlaceholder, false), this.rightOperand.toSql(formula, syntax, isPlaceholder, false))).append(")").toString();
        case 212:
          // Unlike Evaluate, the SQL percentage has no rounding to two decimals and no
          // zero-divisor check.
          return new StringBuilder().append("((").append(leftSql).append("*100.0)/").append(rightSql).append(")").toString();
        case 240:
          // Power uses the JDBC/ODBC scalar-function escape {fn POWER(a, b)}.
          return new StringBuilder().append("{fn POWER(").append(leftSql).append(", ").append(rightSql).append(")}").toString();
        // LIKE: the wildcards * and ? become SQL % and _, except that a ? directly after { is left
        // alone. Example: 'a?c*' becomes 'a_c%'.
        case 132:
        {
          rightSql = java.lang.String.instancehelper_replace(rightSql, '*', '%');
          int index = 0;
          while (java.lang.String.instancehelper_indexOf(rightSql, "?", index) != -1)
          {
            index = java.lang.String.instancehelper_indexOf(rightSql, "?", index);
            if (index == 0 || java.lang.String.instancehelper_charAt(rightSql, index - 1) != '{')
              rightSql = new StringBuilder().append(java.lang.String.instancehelper_substring(rightSql, 0, index)).append('_').append(java.lang.String.instancehelper_substring(rightSql, index + 1)).toString();
            ++index;
          }
          // For MySQL, the regex matches a single backslash, and the Java replacement holds four
          // escaped pairs, so each backslash in the pattern becomes four.
          if (syntax is DatabaseMysql)
            rightSql = java.lang.String.instancehelper_replaceAll(rightSql, "\\\\", "\\\\\\\\\\\\\\\\");
          break;
        }
        // STARTSWITH: a constant list (type 2300 or an array type) becomes an OR of LIKEs. A
        // single value gets a trailing %, so 'ab' becomes 'ab%', and then the generic (left LIKE
        // right) form.
        case 133:
        {
          ConstantNode constant = this.rightOperand as ConstantNode;
          if (constant != null && (constant.type == 2300 || (constant.getValueType(formula) & 256) == 256))
            return BinaryOperation.getStringCompare(leftSql, (object[]) constant.value, formula, syntax);
          string replaced = java.lang.String.instancehelper_replace(rightSql, '*', '%');
          string unquoted = java.lang.String.instancehelper_substring(replaced, 0, java.lang.String.instancehelper_length(replaced) - 1);
          rightSql = new StringBuilder().append(unquoted).append("%'").toString();
          break;
        }
        // IN tries, in order: a prompt-field array, a constant list or range, a range expression,
        // a string-in-string test, and finally the generic form with the BETWEEN symbol.
        case 135:
        {
          try
          {
            if (this.rightOperand is FieldNode && ((FieldNode) this.rightOperand).GetValue() is PromptField)
            {
              PromptField promptField = (PromptField) ((FieldNode) this.rightOperand).GetValue();
              // Array-typed prompt field: a compiled formula puts the field's own SQL after IN,
              // unless the type also has the 128 bit, which is an error. Otherwise the field's
              // current values are evaluated and expanded by getStringCompare.
              if ((promptField.getValueType() & 256) == 256)
              {
                if (formula.IsCompiled())
                {
                  if ((promptField.getValueType() & 128) == 0)
                    return new StringBuilder().append("(").append(leftSql).append(" IN ").append(this.rightOperand.toSql(formula, syntax, isPlaceholder, false)).append(")").toString();
                  throw FormulaException.create(ReportErrorCode.EnumerationArrayQuery, ((FieldNode) this.rightOperand).getPosition(), new object[0]);
                }
                return BinaryOperation.getStringCompare(leftSql, (object[]) ((FieldNode) this.rightOperand).Evaluate(formula), formula, syntax, isPlaceholder);
              }
            }
          }
          catch (global::System.InvalidCastException)
          {
            // A prompt-field value that is not an array is only logged in debug mode, and the
            // remaining strategies are tried.
            if (BaseUtils.isDebug())
              BaseUtils.debug("right operand in toSQL for 'in' keyword is not an array -> classCast problem.");
          }
          if (this.rightOperand is ConstantNode)
          {
            ConstantNode constant = (ConstantNode) this.rightOperand;
            if (constant.type == 2300 || (constant.getValueType(formula) & 256) == 256)
              return BinaryOperation.getStringCompare(leftSql, (object[]) constant.value, formula, syntax, isPlaceholder);
            // Constant range: each bound becomes a comparison node rendered recursively, and the
            // two are joined with AND. With neither bound set, condition stays null and null is
            // returned.
            if (constant.value is FormulaRange)
            {
              FormulaRange formulaRange = (FormulaRange) constant.value;
              string condition = null;
              if (formulaRange.getFrom() != null)
              {
                object from = formulaRange.getFrom();
                int op;
                if (formulaRange.isLowLimitIncluded())
                {
                  op = 144;
                }
                else if (from.GetType() == typeof (java.util.Date) || from.GetType() == typeof (java.sql.Date))
                {
                  // An exclusive lower bound of plain date class becomes >= the bound plus 24
                  // hours, excluding the bound's day as IsWithinRange does.
                  from = new java.sql.Date(((java.util.Date) from).getTime() + 86400000L);
                  op = 144;
                }
                else
                  op = 143;
                condition = new BinaryOperation(op, this.leftOperand, new ConstantNode(from, formulaRange.getValueType(formula), this.getPosition()), this.getPosition()).toSql(formula, syntax, isPlaceholder, isTopLevel);
              }
              if (formulaRange.getTo() != null)
              {
                string prefix = condition != null ? new StringBuilder().append(condition).append(" AND ").toString() : "";
                object to = formulaRange.getTo();
                int op;
                if (formulaRange.isHighLimitIncluded())
                {
                  if (to.GetType() == typeof (java.util.Date) || to.GetType() == typeof (java.sql.Date))
                  {
                    // An inclusive upper bound of plain date class becomes < the bound plus 24
                    // hours, so the whole bound day counts.
                    to = new java.sql.Date(((java.util.Date) to).getTime() + 86400000L);
                    op = 145;
                  }
                  else
                    op = 146;
                }
                else
                  op = 145;
                condition = new StringBuilder().append(prefix).append(new BinaryOperation(op, this.leftOperand, new ConstantNode(to, formulaRange.getValueType(formula), this.getPosition()), this.getPosition()).toSql(formula, syntax, isPlaceholder, isTopLevel)).toString();
              }
              return condition;
            }
          }
          else if (this.rightOperand is BinaryOperation)
          {
            // Range expression on the right: its operator picks the comparison for each bound,
            // e.g. x IN (a TO_ b) gives (x >= a AND x < b). The AND comes from the symbol of 112.
            BinaryOperation range = (BinaryOperation) this.rightOperand;
            string lower = "";
            string upper = "";
            switch (range.@operator)
            {
              case 170:
                lower = this.createSimpleBoundary(range.leftOperand, 144, formula, syntax, isPlaceholder, isTopLevel);
                upper = this.createSimpleBoundary(range.rightOperand, 146, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 171:
                lower = this.createSimpleBoundary(range.leftOperand, 144, formula, syntax, isPlaceholder, isTopLevel);
                upper = this.createSimpleBoundary(range.rightOperand, 145, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 172:
                lower = this.createSimpleBoundary(range.leftOperand, 143, formula, syntax, isPlaceholder, isTopLevel);
                upper = this.createSimpleBoundary(range.rightOperand, 146, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 173:
                lower = this.createSimpleBoundary(range.leftOperand, 143, formula, syntax, isPlaceholder, isTopLevel);
                upper = this.createSimpleBoundary(range.rightOperand, 145, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 174:
                lower = this.createSimpleBoundary(range.rightOperand, 144, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 175:
                lower = this.createSimpleBoundary(range.rightOperand, 143, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 176:
                upper = this.createSimpleBoundary(range.rightOperand, 146, formula, syntax, isPlaceholder, isTopLevel);
                break;
              case 177:
                upper = this.createSimpleBoundary(range.rightOperand, 145, formula, syntax, isPlaceholder, isTopLevel);
                break;
            }
            string condition = "";
            if (java.lang.String.instancehelper_length(lower) > 0)
              condition = new StringBuilder().append(condition).append(leftSql).append(lower).toString();
            if (java.lang.String.instancehelper_length(upper) > 0)
            {
              if (java.lang.String.instancehelper_length(condition) > 0)
                condition = new StringBuilder().append(condition).append(OperatorSymbols.get(112)).toString();
              condition = new StringBuilder().append(condition).append(leftSql).append(upper).toString();
            }
            if (java.lang.String.instancehelper_length(condition) > 0)
              return new StringBuilder().append("(").append(condition).append(")").toString();
          }
          // Fallback: fill the operand type cache if needed. Two 11 operands are rendered as
          // function 1083 over (right, left), compared > 0.
          if (this.oprandType1 == int.MinValue)
            this.oprandType1 = this.leftOperand.getValueType(formula);
          if (this.oprandType2 == int.MinValue)
            this.oprandType2 = this.rightOperand.getValueType(formula);
          if (this.oprandType1 == 11 && this.oprandType2 == 11)
          {
            FormulaFunctions position = new FormulaFunctions(1083, new Evaluable[] { this.rightOperand, this.leftOperand }, this.getPosition());
            ConstantNode zero = new ConstantNode(Long.valueOf(0L), 6, this.getPosition());
            BinaryOperation comparison = new BinaryOperation(143, position, zero, this.getPosition());
            return comparison.toSql(formula, syntax, isPlaceholder, isTopLevel);
          }
          // Anything else uses the generic form with " BETWEEN ".
          break;
        }
        // != renders as NOT of a fresh = node over the same operands.
        case 142:
          return new BinaryOperation(124, null, new BinaryOperation(141, this.leftOperand, this.rightOperand, this.getPosition()), this.getPosition()).toSql(formula, syntax, isPlaceholder, isTopLevel);
        // =: special handling for boolean operands, strings standing for booleans, ranges and
        // lists comes before the generic (l = r) form.
        case 141:
        {
          if (leftSql != null && rightSql != null)
          {
            string trueValue = syntax.convertToBoolean(true);
            string falseValue = syntax.convertToBoolean(false);
            int leftType = this.leftOperand.getValueType(formula);
            int rightType = this.rightOperand.getValueType(formula);
            if (leftType == 8)
            {
              // A side rendered as the dialect's true or false literal is matched by reference
              // (object ==), so only the same string instance counts. Then x = TRUE becomes x and
              // x = FALSE becomes NOT (x); field operands go through convertToBoolean with a
              // negate flag.
              if ((object) rightSql == (object) trueValue || (object) rightSql == (object) falseValue)
              {
                if (this.leftOperand is FieldNode)
                  return syntax.convertToBoolean(leftSql, (object) rightSql == (object) falseValue);
                return (object) rightSql != (object) trueValue ? new StringBuilder().append("NOT (").append(leftSql).append(")").toString() : leftSql;
              }
              // For formula type 1, a string compared with a boolean is accepted only when the
              // dialect's true value reads "true" in any case and the string equals the quoted
              // true or false. It is then replaced by the bare literal; anything else is a type
              // mismatch.
              if (this.isTimeMissmatch(formula) && rightType == 11)
              {
                bool converted = false;
                if (java.lang.String.instancehelper_equalsIgnoreCase("true", trueValue))
                {
                  if (java.lang.String.instancehelper_equalsIgnoreCase(rightSql, syntax.convertStringToSQLSyntax(trueValue, false)))
                  {
                    rightSql = trueValue;
                    converted = true;
                  }
                  else if (java.lang.String.instancehelper_equalsIgnoreCase(rightSql, syntax.convertStringToSQLSyntax(falseValue, false)))
                  {
                    rightSql = falseValue;
                    converted = true;
                  }
                }
                if (!converted)
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 8 }, rightType, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            }
            // Mirror of the checks above with the sides swapped.
            if (rightType == 8)
            {
              if ((object) leftSql == (object) trueValue || (object) leftSql == (object) falseValue)
              {
                if (this.rightOperand is FieldNode)
                  return syntax.convertToBoolean(rightSql, (object) leftSql == (object) falseValue);
                return (object) leftSql != (object) trueValue ? new StringBuilder().append("NOT (").append(rightSql).append(")").toString() : rightSql;
              }
              if (this.isTimeMissmatch(formula) && leftType == 11)
              {
                bool converted = false;
                if (java.lang.String.instancehelper_equalsIgnoreCase("true", trueValue))
                {
                  if (java.lang.String.instancehelper_equalsIgnoreCase(leftSql, syntax.convertStringToSQLSyntax(trueValue, false)))
                  {
                    leftSql = trueValue;
                    converted = true;
                  }
                  else if (java.lang.String.instancehelper_equalsIgnoreCase(leftSql, syntax.convertStringToSQLSyntax(falseValue, false)))
                  {
                    leftSql = falseValue;
                    converted = true;
                  }
                }
                if (!converted)
                  throw FormulaBuiltins.BuildTypeMismatchError(2, new int[] { 8 }, rightType, FormulaBuiltins.ResolvePosition(this.rightOperand, this.getPosition()), this, FormulaComparer.TypeMismatchKind.OperationMismatch);
              }
            }
            // A right type with the 128 bit but not the 256 bit is rendered as IN. The operator is
            // switched to 135 for the recursive call and restored in finally, even when rendering
            // throws.
            if (this.leftOperand != null && (rightType & 128) > 0 && (rightType & 256) == 0)
            {
              int savedOperator = this.@operator;
              this.@operator = 135;
              try
              {
                return this.toSql(formula, syntax, isPlaceholder, isTopLevel);
              }
              finally
              {
                this.@operator = savedOperator;
              }
            }
            // An array-typed prompt field on the right expands to its current values.
            if (this.rightOperand is FieldNode && ((FieldNode) this.rightOperand).GetValue() is PromptField && (((Field) ((FieldNode) this.rightOperand).GetValue()).getValueType() & 256) == 256)
              return BinaryOperation.getStringCompare(leftSql, (object[]) ((FieldNode) this.rightOperand).Evaluate(formula), formula, syntax, isPlaceholder);
          }
          // A type-2300 constant list on either side becomes an IN list against the other side's
          // SQL.
          if (this.rightOperand is ConstantNode && ((ConstantNode) this.rightOperand).type == 2300)
            return BinaryOperation.getStringCompare(leftSql, (object[]) ((ConstantNode) this.rightOperand).value, formula, syntax, isPlaceholder);
          if (this.leftOperand is ConstantNode && ((ConstantNode) this.leftOperand).type == 2300)
            return BinaryOperation.getStringCompare(rightSql, (object[]) ((ConstantNode) this.leftOperand).value, formula, syntax, isPlaceholder);
          break;
        }
        // CONCAT and addition use the dialect's concatenation when either operand has type 11;
        // otherwise they fall through to the " + " symbol.
        case 150:
        case 182:
          if (this.leftOperand.getValueType(formula) == 11 || this.rightOperand.getValueType(formula) == 11)
            return syntax.sqlConcat(this.leftOperand.toSql(formula, syntax, isPlaceholder, false), this.rightOperand.toSql(formula, syntax, isPlaceholder, false));
          break;
      }
      // A null symbol raises a formula error; the static constructor registers no entry for codes
      // such as 114, 134 or 200.
      if (symbol == null)
        throw FormulaBuiltins.CreateFormulaException(this.getPosition());
      return new StringBuilder().append("(").append(leftSql).append(symbol).append(rightSql).append(")").toString();
    }

    /// <summary>
    /// True only for a ConstantNode of type 2400; = and != use it to decide whether a null operand
    /// may still be compared.
    /// </summary>
    private bool isConstant(Evaluable e)
    {
      return e is ConstantNode && ((ConstantNode) e).type == 2400;
    }

    /// <summary>
    /// True for SUBSCRIPT with result type 11 and a non-array target, i.e. indexing into a string.
    /// Type errors are logged in debug mode and read as false.
    /// </summary>
    private bool isTableFieldSubscript(IFormulaRuntimeContext formula)
    {
      try
      {
        int valueType = this.getValueType(formula);
        return this.@operator == 134 && valueType == 11 && !FormulaEngine2.isArray(this.oprandType2);
      }
      catch (ReportException ex)
      {
        if (BaseUtils.isDebug())
          BaseUtils.debug(ex);
      }
      return false;
    }

    /// <summary>
    /// Reads the formula field's type, where only type 1 enables the string-to-boolean leniency in
    /// = and !=. With no formula field the answer is false.
    /// </summary>
    private bool isTimeMissmatch(IFormulaRuntimeContext formula)
    {
      if (formula.GetFormulaField() != null)
        return formula.GetFormulaField().getFormulaType() == 1;
      return false;
    }

    /// <summary>
    /// Readable operator name used by toString; unknown codes give OP(n), e.g. OP(999).
    /// </summary>
    public virtual string GetOperatorSymbol()
    {
      switch (this.@operator)
      {
        case 109:
          return "OR";
        case 112:
          return "AND";
        case 114:
          return "XOR";
        case 115:
          return "EQV";
        case 116:
          return "IMP";
        case 124:
          return "NOT";
        case 132:
          return "LIKE";
        case 133:
          return "STARTSWITH";
        case 134:
          return "SUBSCRIPT";
        case 135:
          return "IN";
        case 141:
          return "=";
        case 142:
          return "!=";
        case 143:
          return ">";
        case 144:
          return ">=";
        case 145:
          return "<";
        case 146:
          return "<=";
        case 150:
          return "CONCAT";
        case 162:
          return "LITERAL";
        case 170:
          return "TO";
        case 171:
          return "TO_";
        case 172:
          return "_TO";
        case 173:
          return "_TO_";
        case 174:
          return "UP_FROM";
        case 175:
          return "UP_FROM_EXCL";
        case 176:
          return "UP_TO";
        case 177:
          return "UP_TO_EXCL";
        case 181:
          return "+";
        case 182:
          return "+";
        case 190:
          return "MOD";
        case 200:
          return "DIVIDE_INTEGER";
        case 210:
          return "/";
        case 211:
          return "*";
        case 212:
          return "%";
        case 220:
          return "";
        case 221:
          return "-";
        case 230:
          return "$";
        case 240:
          return "^";
        default:
          return new StringBuilder().append("OP(").append(this.@operator).append(")").toString();
      }
    }

    /// <summary>
    /// Builds function 1086 over (from, to, target) for toSql. A range index must be a constant
    /// range whose bounds are numbers or nodes, while a single index serves as both from and to.
    /// Returns null when a bound cannot become a node, including a missing bound.
    /// </summary>
    private Evaluable getTableFieldSubscript()
    {
      Evaluable from;
      Evaluable to;
      if (FormulaEngine2.isRange(this.oprandType1))
      {
        if (this.leftOperand is ConstantNode && ((ConstantNode) this.leftOperand).value is FormulaRange)
        {
          FormulaRange formulaRange = (FormulaRange) ((ConstantNode) this.leftOperand).value;
          from = this.mathEval(formulaRange.from);
          to = this.mathEval(formulaRange.to);
        }
        else
          return null;
      }
      else
      {
        from = this.leftOperand;
        to = this.leftOperand;
      }
      if (from != null && to != null)
        return new FormulaFunctions(1086, new Evaluable[] { from, to, this.rightOperand }, this.getPosition());
      return null;
    }

    public virtual Evaluable GetLeftOperand()
    {
      return this.leftOperand;
    }

    public virtual Evaluable GetRightOperand()
    {
      return this.rightOperand;
    }

    public virtual int GetOperatorCode()
    {
      return this.@operator;
    }

    /// <summary>
    /// Passes the context check to both operands, left first.
    /// </summary>
    public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
    {
      if (this.leftOperand != null)
        this.leftOperand.checkContext(formula, formulaType);
      if (this.rightOperand == null)
        return;
      this.rightOperand.checkContext(formula, formulaType);
    }

    /// <summary>
    /// The evaluate time is the larger of the operands' times. A left time of 2 is returned without
    /// asking the right operand.
    /// </summary>
    public override int getEvaluateTime(IFormulaRuntimeContext formulaToEvaluate)
    {
      int leftTime = 0;
      int rightTime = 0;
      if (this.leftOperand != null)
        leftTime = this.leftOperand.getEvaluateTime(formulaToEvaluate);
      if (leftTime == 2)
        return leftTime;
      if (this.rightOperand != null)
        rightTime = this.rightOperand.getEvaluateTime(formulaToEvaluate);
      if (leftTime > rightTime)
        return leftTime;
      return rightTime;
    }

    /// <summary>
    /// Prefix form for one-operand operators, e.g. (- x), and infix form otherwise, e.g. (a = b);
    /// null operands print as null.
    /// </summary>
    public override string toString()
    {
      switch (this.@operator)
      {
        case 124:
        case 174:
        case 175:
        case 176:
        case 177:
        case 220:
        case 221:
          return new StringBuilder().append("(").append(this.GetOperatorSymbol()).append(" ").append(java.lang.String.valueOf(this.rightOperand)).append(")").toString();
        default:
          return new StringBuilder().append("(").append(java.lang.String.valueOf(this.leftOperand)).append(" ").append(this.GetOperatorSymbol()).append(" ").append(java.lang.String.valueOf(this.rightOperand)).append(")").toString();
      }
    }

    /// <summary>
    /// Shallow copy: the clone shares the operand nodes and takes over the cached operand types and
    /// the last value.
    /// </summary>
    internal override AstNode Reduce()
    {
      BinaryOperation clone = new BinaryOperation(this.@operator, this.leftOperand, this.rightOperand, this.getPosition());
      clone.oprandType1 = this.oprandType1;
      clone.oprandType2 = this.oprandType2;
      clone.value = this.value;
      return clone;
    }

    /// <summary>
    /// Optimizes both operands in place, then tries to replace this node. Fully constant operands
    /// are evaluated into a ConstantNode, and constant contexts with only constant or default
    /// operands give a DefaultValueNode. Boolean patterns are simplified, and this node is returned
    /// when nothing applies.
    /// </summary>
    internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formulaToEvaluate)
    {
      if (this.leftOperand != null)
        this.leftOperand = this.leftOperand.optimize(formulaToEvaluate);
      if (this.rightOperand != null)
        this.rightOperand = this.rightOperand.optimize(formulaToEvaluate);
      try
      {
        // An absent operand counts as constant, so a unary node over a constant folds too.
        bool leftConstant = this.leftOperand == null || this.leftOperand is ConstantNode;
        bool rightConstant = this.rightOperand == null || this.rightOperand is ConstantNode;
        if (leftConstant && rightConstant)
        {
          object result = this.Evaluate(formulaToEvaluate);
          return new ConstantNode(result, this.getValueType(formulaToEvaluate), this.getPosition());
        }
        if (formulaToEvaluate.IsConstant())
        {
          // In a constant context, DefaultValueNode operands stand for run-time values, so the
          // node becomes a DefaultValueNode of its result type.
          bool leftRuntime = this.leftOperand == null || this.leftOperand is DefaultValueNode;
          bool rightRuntime = this.rightOperand == null || this.rightOperand is DefaultValueNode;
          if ((leftConstant || leftRuntime) && (rightConstant || rightRuntime))
            return new DefaultValueNode(this.getValueType(formulaToEvaluate));
        }
        switch (this.@operator)
        {
          // OR with a constant side: TRUE makes the node TRUE and FALSE leaves the other operand.
          // Two Integer constants fold bitwise.
          case 109:
            if (this.leftOperand is ConstantNode)
            {
              object leftValue = this.leftOperand.Evaluate(formulaToEvaluate);
              if (leftValue.Equals(Boolean.TRUE))
                return new ConstantNode(Boolean.TRUE, this.getValueType(formulaToEvaluate), this.getPosition());
              if (leftValue.Equals(Boolean.FALSE))
                return this.rightOperand;
              if (this.rightOperand is ConstantNode && leftValue is Integer)
              {
                object rightValue = this.rightOperand.Evaluate(formulaToEvaluate);
                if (rightValue is Integer)
                  return new ConstantNode(new Integer(((Integer) leftValue).intValue() | ((Integer) rightValue).intValue()), this.getValueType(formulaToEvaluate), this.getPosition());
              }
            }
            else if (this.rightOperand is ConstantNode)
            {
              object rightValue = this.rightOperand.Evaluate(formulaToEvaluate);
              if (rightValue.Equals(Boolean.TRUE))
                return new ConstantNode(Boolean.TRUE, this.getValueType(formulaToEvaluate), this.getPosition());
              if (rightValue.Equals(Boolean.FALSE))
                return this.leftOperand;
            }
            return this;
          // AND mirrors OR: TRUE leaves the other operand, and FALSE makes the node FALSE.
          case 112:
            if (this.leftOperand is ConstantNode)
            {
              object leftValue = this.leftOperand.Evaluate(formulaToEvaluate);
              if (leftValue.Equals(Boolean.TRUE))
                return this.rightOperand;
              if (leftValue.Equals(Boolean.FALSE))
                return new ConstantNode(Boolean.FALSE, this.getValueType(formulaToEvaluate), this.getPosition());
              if (this.rightOperand is ConstantNode && leftValue is Integer)
              {
                object rightValue = this.rightOperand.Evaluate(formulaToEvaluate);
                if (rightValue is Integer)
                  return new ConstantNode(new Integer(((Integer) leftValue).intValue() & ((Integer) rightValue).intValue()), this.getValueType(formulaToEvaluate), this.getPosition());
              }
            }
            else if (this.rightOperand is ConstantNode)
            {
              object rightValue = this.rightOperand.Evaluate(formulaToEvaluate);
              if (rightValue.Equals(Boolean.TRUE))
                return this.leftOperand;
              if (rightValue.Equals(Boolean.FALSE))
                return new ConstantNode(Boolean.FALSE, this.getValueType(formulaToEvaluate), this.getPosition());
            }
            return this;
          // NOT NOT x reduces to x.
          case 124:
            if (this.rightOperand is BinaryOperation && ((BinaryOperation) this.rightOperand).@operator == 124)
              return ((BinaryOperation) this.rightOperand).rightOperand;
            return this;
          // IN against an empty constant collection (type 256 or higher) is FALSE.
          case 135:
            if (this.rightOperand is ConstantNode && ((ConstantNode) this.rightOperand).type >= 256 && ((object[]) ((ConstantNode) this.rightOperand).value).Length == 0)
              return new ConstantNode(Boolean.FALSE, this.getValueType(formulaToEvaluate), this.getPosition());
            return this;
          // = and != with a constant: a type-2400 constant becomes the createNullCheck form, and
          // other constants go to combineConstantBoolean.
          case 141:
          case 142:
          {
            bool isEqual = this.@operator == 141;
            if (this.leftOperand is ConstantNode)
            {
              if (((ConstantNode) this.leftOperand).type == 2400)
                return this.createNullCheck(this.rightOperand, isEqual).optimize(formulaToEvaluate);
              return this.combineConstantBoolean(formulaToEvaluate, (ConstantNode) this.leftOperand, this.rightOperand, isEqual);
            }
            if (this.rightOperand is ConstantNode)
            {
              if (((ConstantNode) this.rightOperand).type == 2400)
                return this.createNullCheck(this.leftOperand, isEqual).optimize(formulaToEvaluate);
              return this.combineConstantBoolean(formulaToEvaluate, (ConstantNode) this.rightOperand, this.leftOperand, isEqual);
            }
            return this;
          }
          default:
            return this;
        }
      }
      catch (global::System.Exception caught)
      {
        // Exceptions thrown while folding are mapped to Java exceptions by IKVM, and unmapped ones
        // are rethrown. In a constant context the error is reported; otherwise the node stays
        // unfolded for run time.
        java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
        if (ex == null)
          throw;
        if (formulaToEvaluate.IsConstant())
          throw FormulaBuiltins.ToReportException(ex, this);
        return this;
      }
    }

    /// <summary>
    /// Passes the referencing call to both operands, left first.
    /// </summary>
    public override void setReferencing(IFormulaRuntimeContext formula)
    {
      if (this.leftOperand != null)
        this.leftOperand.setReferencing(formula);
      if (this.rightOperand == null)
        return;
      this.rightOperand.setReferencing(formula);
    }

    /// <summary>
    /// Returns the nodes collected from the left and right operands, or null instead of an empty
    /// array when none are collected.
    /// </summary>
    public override IAstNode[] GetChildren()
    {
      ArrayList arrayList = new ArrayList();
      this.CollectNodes(this.leftOperand, arrayList);
      this.CollectNodes(this.rightOperand, arrayList);
      if (arrayList.size() > 0)
        return (IAstNode[]) arrayList.toArray(new IAstNode[arrayList.size()]);
      return null;
    }

    /// <summary>
    /// Static setup: sorts ORDERED_VALUES and fills the SQL symbol table. 150 and 182 share " + ",
    /// 112 and 170 share " AND ", and 135 maps to " BETWEEN " for the generic IN form.
    /// </summary>
    static BinaryOperation()
    {
      BinaryOperation.ORDERED_VALUES = new int[7] { 8, 7, 9, 15, 10, 11, 6 };
      BinaryOperation.OperatorSymbols = new IntStringMap();
      // Sorting gives 6, 7, 8, 9, 10, 11, 15.
      Arrays.sort(BinaryOperation.ORDERED_VALUES);
      BinaryOperation.OperatorSymbols.put(109, " OR ");
      BinaryOperation.OperatorSymbols.put(112, " AND ");
      BinaryOperation.OperatorSymbols.put(124, " NOT ");
      BinaryOperation.OperatorSymbols.put(132, " LIKE ");
      BinaryOperation.OperatorSymbols.put(133, " LIKE ");
      BinaryOperation.OperatorSymbols.put(135, " BETWEEN ");
      BinaryOperation.OperatorSymbols.put(141, " = ");
      BinaryOperation.OperatorSymbols.put(142, " <> ");
      BinaryOperation.OperatorSymbols.put(143, " > ");
      BinaryOperation.OperatorSymbols.put(144, " >= ");
      BinaryOperation.OperatorSymbols.put(145, " < ");
      BinaryOperation.OperatorSymbols.put(146, " <= ");
      BinaryOperation.OperatorSymbols.put(150, " + ");
      BinaryOperation.OperatorSymbols.put(170, " AND ");
      BinaryOperation.OperatorSymbols.put(181, " - ");
      BinaryOperation.OperatorSymbols.put(182, " + ");
      BinaryOperation.OperatorSymbols.put(210, " / ");
      BinaryOperation.OperatorSymbols.put(211, " * ");
      BinaryOperation.OperatorSymbols.put(220, "");
      BinaryOperation.OperatorSymbols.put(221, "-");
      BinaryOperation.OperatorSymbols.put(230, "");
    }

    /// <summary>
    /// Deserialization constructor for .NET serialization; it adds nothing beyond the base call.
    /// </summary>
    protected BinaryOperation(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
  }
}
