/*
 * Copies formatting properties from a source object onto a report Element through Java reflection.
 * Each public method named get… or is… is paired with a target method named set plus the same
 * suffix that takes the getter's return type, and the getter's value is passed to it. Getters are
 * skipped when their name is in an exclusion set, or when isExcluded finds a MinValue line-spacing
 * value. FormulaField values are re-created in the target's engine by copyFormulaField rather than
 * shared. A Java exception on one property only skips that property; other exceptions are
 * rethrown.
 */
using IKVM.Runtime;
using java.lang.reflect;
using java.util;

namespace cytanor.report.util
{
    public class FormatFactory2 : FormatFactory
    {
        /// <summary>
        /// Shared caller identity for every reflective call here; null until GetFormatCallerId
        /// first runs.
        /// </summary>
        private static ikvm.@internal.CallerID callerId;

        public FormatFactory2()
        {
        }

        /// <summary>
        /// Enumerates the methods of inteface rather than of source's runtime class, so only
        /// properties that interface declares are copied. If source does not implement it, invoke
        /// throws a Java exception, which the catch swallows per property.
        /// </summary>
        public static void applyPropertiesToElement(object source, Element target, java.lang.Class inteface, HashSet additionnalExcludes)
        {
            Method[] methods = inteface.getMethods(GetFormatCallerId());
            java.lang.Class targetClass = java.lang.Object.instancehelper_getClass(target);
            for (int i = 0; i < methods.Length; i++)
            {
                Method method = methods[i];
                string name = method.getName();
                string str;
                // Example: "getFontSize" gives the suffix "FontSize" and "isBold" gives "Bold",
                // while "toString" is skipped. A getter with no matching setter makes getMethod
                // throw, and that exception is swallowed below.
                if (java.lang.String.instancehelper_startsWith(name, "get"))
                {
                    str = java.lang.String.instancehelper_substring(name, java.lang.String.instancehelper_length("get"));
                }
                else
                {
                    if (!java.lang.String.instancehelper_startsWith(name, "is"))
                    {
                        continue;
                    }
                    str = java.lang.String.instancehelper_substring(name, java.lang.String.instancehelper_length("is"));
                }
                try
                {
                    // A fresh copy is built on each iteration, so addAll never modifies
                    // ExcludedGetters itself.
                    HashSet hashSet = new HashSet(FormatFactory.ExcludedGetters);
                    if (additionnalExcludes != null && !additionnalExcludes.isEmpty())
                    {
                        hashSet.addAll(additionnalExcludes);
                    }
                    if (!isExcluded(source, method, hashSet))
                    {
                        // The setter's parameter type must match the getter's return type exactly,
                        // so a getter returning int needs a setter taking int, not Integer.
                        Method setter = targetClass.getMethod(new java.lang.StringBuilder().append("set").append(str).toString(), new java.lang.Class[]
                        {
                            method.getReturnType()
                        }, GetFormatCallerId());
                        object value = method.invoke(source, new object[0], GetFormatCallerId());
                        if (value is FormulaField)
                        {
                            // copyFormulaField returns null when creation fails, and in that case
                            // the setter receives null.
                            value = copyFormulaField((FormulaField)value, target.getEngine());
                        }
                        setter.invoke(target, new object[]
                        {
                            value
                        }, GetFormatCallerId());
                    }
                }
                catch (System.Exception e)
                {
                    // MapException yields null for exceptions that are not java.lang.Exception;
                    // those are rethrown, while any Java exception, such as a missing setter or a
                    // failed invoke, only skips this property.
                    if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Walks source's own public methods and uses FormatFactory.ExcludedGetters as the only
        /// exclusion set.
        /// </summary>
        public static void applyPropertiesToElement(object source, Element target)
        {
            applyPropertiesToElement(source, target, FormatFactory.ExcludedGetters);
        }

        /// <summary>
        /// Creates the FormatCallerId lazily on first call and returns the same instance
        /// afterwards.
        /// </summary>
        internal static ikvm.@internal.CallerID GetFormatCallerId()
        {
            if (callerId == null)
            {
                callerId = new FormatCallerId();
            }
            return callerId;
        }

        /// <summary>
        /// Runs FormatFactory.InitializeStatics the first time this type is touched.
        /// </summary>
        static FormatFactory2()
        {
            FormatFactory.InitializeStatics();
        }

        /// <summary>
        /// Has an empty body, so calling it only forces the static constructor above to run.
        /// </summary>
        public static void EnsureInitialized()
        {
        }

        /// <summary>
        /// Works like the interface overload, but enumerates all public methods of source's runtime
        /// class, inherited ones included, and uses excluded as given. With a null excluded, only
        /// the line-spacing checks can skip a getter.
        /// </summary>
        public static void applyPropertiesToElement(object source, Element target, HashSet excluded)
        {
            Method[] methods = java.lang.Object.instancehelper_getClass(source).getMethods(GetFormatCallerId());
            java.lang.Class targetClass = java.lang.Object.instancehelper_getClass(target);
            for (int i = 0; i < methods.Length; i++)
            {
                Method method = methods[i];
                string name = method.getName();
                string str;
                if (java.lang.String.instancehelper_startsWith(name, "get"))
                {
                    str = java.lang.String.instancehelper_substring(name, java.lang.String.instancehelper_length("get"));
                }
                else
                {
                    if (!java.lang.String.instancehelper_startsWith(name, "is"))
                    {
                        continue;
                    }
                    str = java.lang.String.instancehelper_substring(name, java.lang.String.instancehelper_length("is"));
                }
                try
                {
                    if (!isExcluded(source, method, excluded))
                    {
                        Method setter = targetClass.getMethod(new java.lang.StringBuilder().append("set").append(str).toString(), new java.lang.Class[]
                        {
                            method.getReturnType()
                        }, GetFormatCallerId());
                        object value = method.invoke(source, new object[0], GetFormatCallerId());
                        if (value is FormulaField)
                        {
                            value = copyFormulaField((FormulaField)value, target.getEngine());
                        }
                        setter.invoke(target, new object[]
                        {
                            value
                        }, GetFormatCallerId());
                    }
                }
                catch (System.Exception e)
                {
                    if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Excludes by name first. For the two line-spacing getters it calls the getter on obj and
        /// excludes it when the result equals MinValue, so the target keeps its own value. Those
        /// getters are therefore invoked twice, once here and once by the caller. If the call
        /// throws a Java exception, the method falls through to false.
        /// </summary>
        private static bool isExcluded(object obj, Method method, HashSet excluded)
        {
            string name = method.getName();
            if (excluded != null && excluded.contains(name))
            {
                return true;
            }
            if (java.lang.String.instancehelper_equals(name, "getLineSpacingRelative"))
            {
                try
                {
                    if (((java.lang.Double)method.invoke(obj, new object[0], GetFormatCallerId())).doubleValue() == double.MinValue)
                    {
                        return true;
                    }
                }
                catch (System.Exception e)
                {
                    if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
            else if (java.lang.String.instancehelper_equals(name, "getLineSpacingAbsolute"))
            {
                try
                {
                    if (((java.lang.Integer)method.invoke(obj, new object[0], GetFormatCallerId())).intValue() == int.MinValue)
                    {
                        return true;
                    }
                }
                catch (System.Exception e)
                {
                    if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a formula field with ff's name, formula and formula type to e's field collection
        /// and returns the new field. On a Java exception it logs the name and stack trace and
        /// returns null.
        /// </summary>
        private static object copyFormulaField(FormulaField ff, Engine e)
        {
            FormulaField formulaField = null;
            try
            {
                formulaField = e.getFields().addFormulaField(ff.getName(), ff.getFormula(), ff.getFormulaType());
            }
            catch (System.Exception e2)
            {
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e2, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                BaseUtils.error(new java.lang.StringBuilder().append("Error by creating formula").append(ff.getName()).toString());
                BaseUtils.printStackTrace(ex);
            }
            return formulaField;
        }

        /// <summary>
        /// Subclass with no members, used only as the caller identity passed to the reflective
        /// calls.
        /// </summary>
        private sealed class FormatCallerId : ikvm.@internal.CallerID
        {
            internal FormatCallerId()
            {
            }
        }
    }
}
