/*
 * Runs a field's formula and converts its result to the type the caller wants. Whenever the
 * formula is absent, gives nothing usable, or throws, it falls back to the caller's current value.
 * Each typed method passes that current value, together with the field, into EvaluateForField,
 * checks the formula tree only afterwards, and then converts the result. A result of the wrong
 * type is reported through BaseUtils.info with a localized message. Caught exceptions are printed
 * rather than rethrown, so callers always get a value back. EvaluateRaw alone skips all of this.
 */
using System;
using cytanor.report;
using cytanor.report.i18n;

namespace cytanor.report
{
    public class FormulaEvaluator : java.lang.Object
    {
        public static int EvaluateInt(cytanor.report.FormulaField ff, int i, cytanor.report.Field f)
        {
            try
            {
                // A null or zero-length formula skips evaluation entirely and returns i unchanged.
                if (ff != null && ff.getFormula() != null && java.lang.String.instancehelper_length(ff.getFormula()) > 0)
                {
                    object result = ff.EvaluateForField(f, new java.lang.Integer(i));
                    // The tree is tested only after EvaluateForField has run, so evaluation is
                    // attempted even when a null tree then discards its result.
                    if (ff.getFormulaTree() == null)
                        return i;
                    if (result == null)
                        return i;
                    // Any Number is narrowed with intValue, so a Double result of 3.9 becomes 3
                    // and -3.9 becomes -3.
                    if (result is java.lang.Number)
                        return ((java.lang.Number)result).intValue();
                    // A result that is not a Number, such as a String, is logged and falls through
                    // to return i.
                    BaseUtils.info(Msg.getMsg("InvalidFormInteger", new object[2] {ff, result}));
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return i;
        }

        public static bool EvaluateBool(
          cytanor.report.FormulaField ff,
          bool b,
          cytanor.report.Field f)
        {
            // b is held as 0 or 1, which picks the Boolean passed to the formula and also serves
            // as the fallback return.
            int num = b ? 1 : 0;
            try
            {
                if (ff != null && ff.getFormula() != null && java.lang.String.instancehelper_length(ff.getFormula()) > 0)
                {
                    object obj = ff.EvaluateForField(f, (num == 0 ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE));
                    if (ff.getFormulaTree() == null)
                        return num != 0;
                    // Unlike the other typed methods, a null result here gives false rather than
                    // the fallback b.
                    if (obj == null)
                        return false;
                    if (obj is java.lang.Boolean)
                        return ((java.lang.Boolean)obj).booleanValue();
                    // A Number counts as true when its int value is nonzero, so 0.5 truncates to 0
                    // and gives false, while 2 gives true.
                    if (obj is java.lang.Number)
                        return ((java.lang.Number)obj).intValue() != 0;
                    BaseUtils.info(Msg.getMsg("InvalidFormBoolean", new object[2] {ff, obj}));
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return num != 0;
        }

        public static string EvaluateString(cytanor.report.FormulaField ff, string str, cytanor.report.Field f)
        {
            try
            {
                if (ff != null && ff.getFormula() != null && java.lang.String.instancehelper_length(ff.getFormula()) > 0)
                {
                    object result = ff.EvaluateForField(f, str);
                    if (ff.getFormulaTree() == null)
                        return str;
                    // A null result fails the is-string test, so it is logged as invalid and str
                    // is returned.
                    if (result is string)
                        return (string)result;
                    BaseUtils.info(Msg.getMsg("InvalidFormString", new object[2] {ff, result}));
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return str;
        }

        public static object EvaluateValue(cytanor.report.FormulaField ff, object obj, cytanor.report.Field f)
        {
            try
            {
                // Emptiness is decided by isEmpty here instead of the formula-length test the
                // other methods use.
                if (ff != null && !ff.isEmpty())
                {
                    object result = ff.EvaluateForField(f, obj);
                    // With a tree present the result is returned as it is, including null or any
                    // type, with no conversion.
                    return ff.getFormulaTree() != null ? result : obj;
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return obj;
        }

        public static double EvaluateDouble(cytanor.report.FormulaField ff, double d, cytanor.report.Field f)
        {
            try
            {
                if (ff != null && ff.getFormula() != null && java.lang.String.instancehelper_length(ff.getFormula()) > 0)
                {
                    object result = ff.EvaluateForField(f, new java.lang.Double(d));
                    if (ff.getFormulaTree() == null)
                        return d;
                    if (result == null)
                        return d;
                    if (result is java.lang.Number)
                        return ((java.lang.Number)result).doubleValue();
                    BaseUtils.info(Msg.getMsg("InvalidFormDouble", new object[2] {ff, result}));
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return d;
        }

        public static object EvaluateObject(cytanor.report.FormulaField ff, object obj, cytanor.report.Field f)
        {
            try
            {
                if (ff != null && ff.getFormula() != null && java.lang.String.instancehelper_length(ff.getFormula()) > 0)
                {
                    object result = ff.EvaluateForField(f, obj);
                    if (ff.getFormulaTree() == null)
                        return obj;
                    // A null result falls back to obj; anything non-null is returned without a
                    // type check.
                    if (result == null)
                        return obj;
                    return result;
                }
            }
            catch (java.lang.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            return obj;
        }

        /// <summary>
        /// There is no null check, tree check or exception handling here: ff must be non-null, and
        /// any exception from EvaluateForField reaches the caller.
        /// </summary>
        public static object EvaluateRaw(cytanor.report.FormulaField ff, cytanor.report.Field f, object obj) => ff.EvaluateForField(f, obj);
    }
}
