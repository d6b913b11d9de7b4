/*
 * Resolves and invokes a call to a user-defined formula function that has several candidate
 * signatures. The constructor keeps only the signatures whose arity matches the argument list.
 * getValueType ranks them on static type codes and stores the best as a preferred choice. Evaluate
 * ranks them again on the runtime classes of the evaluated arguments, falls back to that preferred
 * choice when needed, and caches the winner when every argument produced a value. Ranking uses the
 * integer type codes from GetValueTypeCode and the 0–5 scores from ComputeMatchScore. The chosen
 * signature's arguments are converted with CastValue before invoke, and method-based signatures
 * get environment instances from the context cache.
 */
using cytanor.report.i18n;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.report.formula.ast
{
    /// <summary>
    /// Formula AST node for a call to a user-defined function. It holds the arity-filtered
    /// candidate signatures, the argument nodes, and the selection results kept between calls.
    /// </summary>
    [System.Serializable]
    public class UserDefinedFunction2 : AstNode
    {
        /// <summary>
        /// Maps a class to a type code: a base code plus 256 for an array and 128 for a
        /// FormulaRange. The base codes are 6 for numeric (including Color), 8 boolean, 9 date, 10
        /// time, 15 timestamp, 11 string, 14 byte array and 1024 any other object. Null gives 2048,
        /// void gives 0, and a class no check matches, such as primitive char, gives -1. Example:
        /// int[] is an array of int, so it gives 256 + 6 = 262.
        /// </summary>
        public static int GetValueTypeCode(Class type)
        {
            int arrayFlag = 0;
            if (type == null)
            {
                return 2048;
            }
            if (type == Void.TYPE)
            {
                return arrayFlag;
            }
            if (type.isArray())
            {
                // byte[] is treated as one scalar value (code 14) before the array flag is
                // considered, while byte[][] reaches the later byte[] check and gives 256 + 14.
                if (Object.instancehelper_equals(type, ClassLiteral<byte[]>.Value))
                {
                    return 14;
                }
                // Only one level of array is flagged; every later check runs on the component
                // type.
                arrayFlag = 256;
                type = type.getComponentType();
            }
            if (ClassLiteral<FormulaRange>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 128;
            }
            if (ClassLiteral<Number>.Value.isAssignableFrom(type) || Object.instancehelper_equals(ClassLiteral<java.awt.Color>.Value, type) || type == Integer.TYPE || type == Float.TYPE || type == Double.TYPE || type == Byte.TYPE || type == Short.TYPE || type == Long.TYPE)
            {
                return arrayFlag + 6;
            }
            if (ClassLiteral<Boolean>.Value.isAssignableFrom(type) || type == Boolean.TYPE)
            {
                return arrayFlag + 8;
            }
            // The java.sql types are tested before the plain java.util.Date check, so each keeps
            // its own code even though they extend java.util.Date; any other java.util.Date falls
            // through to code 9 further down.
            if (ClassLiteral<java.sql.Date>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 9;
            }
            if (ClassLiteral<java.sql.Time>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 10;
            }
            if (ClassLiteral<java.sql.Timestamp>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 15;
            }
            if (ClassLiteral<String>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 11;
            }
            if (ClassLiteral<byte[]>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 14;
            }
            if (ClassLiteral<java.util.Date>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 9;
            }
            // Reached by any remaining reference type, including wrappers such as Character;
            // primitives such as char fail this check and fall through to -1.
            if (ClassLiteral<Object>.Value.isAssignableFrom(type))
            {
                return arrayFlag + 1024;
            }
            return -1;
        }

        /// <summary>
        /// Used only by Reduce, which sets every other field itself; this constructor sets the same
        /// defaults as the public one.
        /// </summary>
        private UserDefinedFunction2()
        {
            this.argumentTypesResolved = false;
            this.preferredScore = -1;
        }

        /// <summary>
        /// Scores how well a value described by typeCode1 and class type1 fits a parameter
        /// described by typeCode2 and class type2. The score runs from 0 (no fit) to 5 (exact fit).
        /// The classes refine the score within a base type and may both be null when only codes are
        /// known, as in getValueType.
        /// </summary>
        public static int ComputeMatchScore(int typeCode1, int typeCode2, Class type1, Class type2)
        {
            bool isArray1 = (typeCode1 & 256) > 0;
            bool isRange1 = (typeCode1 & 128) > 0;
            bool isArray2 = (typeCode2 & 256) > 0;
            bool isRange2 = (typeCode2 & 128) > 0;
            // The mask clears the range (128) and array (256) flags and leaves the base code, so
            // 262 gives 6.
            int baseType1 = typeCode1 & 3167;
            int baseType2 = typeCode2 & 3167;
            // A shape mismatch, such as a scalar value for an array parameter, can only fall back
            // to an Object parameter, scored 2. Object[] counts too, because its base is also
            // 1024.
            if (isArray1 != isArray2 || isRange1 != isRange2)
            {
                if (baseType2 == 1024)
                {
                    return 2;
                }
                return 0;
            }
            // The flags agree at this point, so two ranges are an exact fit whatever their base.
            if (isRange1 && isRange2)
            {
                return 5;
            }
            if (baseType1 == baseType2)
            {
                // Numeric ranking: exact class 5, any Number subclass to the Number class 4,
                // widening (e.g. Integer to Double) 3, narrowing (e.g. Double to Integer) 1. When
                // both classes are null, type1 == type2 holds and the score is 5.
                if (baseType1 == 6)
                {
                    if (type1 == type2)
                    {
                        return 5;
                    }
                    if (type1 != null && ClassLiteral<Number>.Value.isAssignableFrom(type1) && type2 == ClassLiteral<Number>.Value)
                    {
                        return 4;
                    }
                    if (IsWideningConversion(type1, type2))
                    {
                        return 3;
                    }
                    return 1;
                }
                // For any other shared base, identical non-null classes score 5 and anything else
                // scores 4. So two string codes compared without classes give 4, not 5.
                if (type1 != type2 || type1 == null)
                {
                    return 4;
                }
                return 5;
            }
            // A value code of 2048 (null class) fits a parameter of any other base at full score.
            if (baseType1 == 2048)
            {
                return 5;
            }
            if (baseType2 == 1024)
            {
                return 2;
            }
            // Time (10) or timestamp (15) values may go to a date parameter (9), and numeric
            // values to code 7; both pairs score 3. Every other cross-base pair scores 0.
            if ((baseType1 == 10 || baseType1 == 15) && baseType2 == 9)
            {
                return 3;
            }
            if (baseType1 == 6 && baseType2 == 7)
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Returns how many environment types a method-based signature needs injected. It gives 0
        /// for other signatures or when none are declared, and -1 when the instance map is null or
        /// lacks any declared type as a key. Otherwise it gives the number of declared types.
        /// Evaluate uses this count to break score ties toward the signature that injects more.
        /// </summary>
        private int CountInjectableTypes(cytanor.report.formula.javafunctions.Signature signature, Map instances)
        {
            if (!(signature is cytanor.report.formula.javafunctions.MethodBasedSignature))
            {
                return 0;
            }
            Class[] injectTypes = ((cytanor.report.formula.javafunctions.MethodBasedSignature)signature).getInjectTypes();
            if (injectTypes == null)
            {
                return 0;
            }
            if (instances == null)
            {
                return -1;
            }
            for (int i = 0; i < injectTypes.Length; i++)
            {
                Class injectType = injectTypes[i];
                if (!instances.containsKey(injectType))
                {
                    return -1;
                }
            }
            return injectTypes.Length;
        }

        /// <summary>
        /// Scores a value class against a parameter class by deriving both type codes with
        /// GetValueTypeCode; a null type1 yields code 2048.
        /// </summary>
        public static int GetClassMatchScore(Class type1, Class type2)
        {
            return ComputeMatchScore(GetValueTypeCode(type1), GetValueTypeCode(type2), type1, type2);
        }

        /// <summary>
        /// Converts a value, or each element of an array, to the target class. An array can only go
        /// to an array or to Object, and a non-array only to a non-array. Otherwise it throws a ReportException
        /// with code 192 or 193.
        /// </summary>
        public static object CastValue(object value, Class type)
        {
            // value must not be null, because its class is read first; Evaluate only passes
            // non-null values. Each element is converted on its own into a new array of the target
            // component type, so an Integer[] for a double[] parameter becomes a double[] of
            // converted values.
            if (Object.instancehelper_getClass(value).isArray() && type.isArray())
            {
                Class componentType = type.getComponentType();
                int length = Array.getLength(value);
                object result = Array.newInstance(componentType, length);
                for (int i = 0; i < length; i++)
                {
                    Array.@set(result, i, ConvertValue(Array.@get(value, i), componentType));
                }
                return result;
            }
            // An array passed to an Object parameter goes on to ConvertValue, which returns it
            // unchanged.
            if (Object.instancehelper_getClass(value).isArray() && type != ClassLiteral<Object>.Value)
            {
                throw new ReportException("Unable to cast an Array to non-array", 192);
            }
            if (type.isArray())
            {
                throw new ReportException("Unable to cast a non-array to an array", 193);
            }
            return ConvertValue(value, type);
        }

        /// <summary>
        /// Walks a wrapper-class ladder Byte, Short, Integer, Long, Float, Double, removing the
        /// smallest rung at each step. A from-type on a rung widens to any type not below it, and a
        /// to-type on a rung rejects every larger from-type. Only wrapper classes are recognised,
        /// and from Long every remaining to-type is accepted. Example: Short to Float passes the
        /// Byte checks and returns true at the Short check, while Double to Long reaches the end
        /// and returns false.
        /// </summary>
        private static bool IsWideningConversion(Class from, Class to)
        {
            if (from == to)
            {
                return true;
            }
            if (from == ClassLiteral<Byte>.Value)
            {
                return true;
            }
            if (to == ClassLiteral<Byte>.Value)
            {
                return false;
            }
            if (from == ClassLiteral<Short>.Value)
            {
                return true;
            }
            if (to == ClassLiteral<Short>.Value)
            {
                return false;
            }
            if (from == ClassLiteral<Integer>.Value)
            {
                return true;
            }
            if (to == ClassLiteral<Integer>.Value)
            {
                return false;
            }
            if (from == ClassLiteral<Long>.Value)
            {
                return true;
            }
            if (from == ClassLiteral<Float>.Value && to == ClassLiteral<Double>.Value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts one non-null value toward the target class. An exact class match or an Object
        /// target returns the value as it is. Numbers are rebuilt as the requested wrapper, or as
        /// the wrapper of a primitive target. java.sql date and time values are rebuilt from their
        /// millisecond time. Any other combination returns the value unchanged.
        /// </summary>
        private static object ConvertValue(object value, Class type)
        {
            if (Object.instancehelper_getClass(value) == type || type == ClassLiteral<Object>.Value)
            {
                return value;
            }
            // Number conversions use the narrowing accessors, so a Double 3.7 for an Integer
            // parameter becomes 3.
            if (value is Number)
            {
                Number number = (Number)value;
                if (type == ClassLiteral<Integer>.Value || type == Integer.TYPE)
                {
                    return new Integer(number.intValue());
                }
                if (type == ClassLiteral<Byte>.Value || type == Byte.TYPE)
                {
                    return new Byte(number.byteValue());
                }
                if (type == ClassLiteral<Long>.Value || type == Long.TYPE)
                {
                    return new Long(number.longValue());
                }
                if (type == ClassLiteral<Short>.Value || type == Short.TYPE)
                {
                    return new Short(number.shortValue());
                }
                if (type == ClassLiteral<Double>.Value || type == Double.TYPE)
                {
                    return new Double(number.doubleValue());
                }
                if (type == ClassLiteral<Float>.Value || type == Float.TYPE)
                {
                    return new Float(number.floatValue());
                }
                // Checked after all wrapper targets, so only numeric targets that are not wrappers
                // and are FormulaNumber types reach this conversion.
                if (ClassLiteral<cytanor.report.formula.number.FormulaNumber>.Value.isAssignableFrom(type))
                {
                    return cytanor.report.formula.number.FormulaNumber.ToFormulaNumber(number, true);
                }
            }
            // A Timestamp keeps only its millisecond time when turned into a Time or Date, and the
            // two checks below widen Time or Date values to Timestamp the same way.
            if (value is java.sql.Timestamp)
            {
                if (ClassLiteral<java.sql.Time>.Value.isAssignableFrom(type))
                {
                    return new java.sql.Time(((java.sql.Timestamp)value).getTime());
                }
                if (ClassLiteral<java.sql.Date>.Value.isAssignableFrom(type))
                {
                    return new java.sql.Date(((java.sql.Timestamp)value).getTime());
                }
            }
            if (value is java.sql.Time && ClassLiteral<java.sql.Timestamp>.Value.isAssignableFrom(type))
            {
                return new java.sql.Timestamp(((java.sql.Time)value).getTime());
            }
            if (value is java.sql.Date && ClassLiteral<java.sql.Timestamp>.Value.isAssignableFrom(type))
            {
                return new java.sql.Timestamp(((java.sql.Date)value).getTime());
            }
            return value;
        }

        /// <summary>
        /// Maps a primitive class to its wrapper through primitiveWrappers, so that parameter
        /// classes can be compared with runtime value classes, which are never primitive. Reference
        /// types, and any primitive missing from the map, come back unchanged.
        /// </summary>
        private Class ToWrapperClass(Class type)
        {
            if (!type.isPrimitive())
            {
                return type;
            }
            Class wrapper = (Class)primitiveWrappers.get(type);
            if (wrapper != null)
            {
                return wrapper;
            }
            return type;
        }

        /// <summary>
        /// Turns a type code back into a representative class, for scoring arguments that evaluated
        /// to null: numeric becomes Number, 7 becomes Currency, and so on. The 2048 code returns
        /// null at once. Any base without a case, including 0, throws ReportException 190.
        /// </summary>
        private static Class GetClassForValueType(int valueType)
        {
            Class type;
            // The mask clears the array (256) and range (128) flags before the switch.
            switch (valueType & 3103)
            {
                case 6:
                    type = ClassLiteral<Number>.Value;
                    break;
                case 7:
                    type = ClassLiteral<Currency>.Value;
                    break;
                case 8:
                    type = ClassLiteral<Boolean>.Value;
                    break;
                case 9:
                    type = ClassLiteral<java.sql.Date>.Value;
                    break;
                case 10:
                    type = ClassLiteral<java.sql.Time>.Value;
                    break;
                case 11:
                    type = ClassLiteral<String>.Value;
                    break;
                case 14:
                    type = ClassLiteral<byte[]>.Value;
                    break;
                case 15:
                    type = ClassLiteral<java.sql.Timestamp>.Value;
                    break;
                case 1024:
                    type = ClassLiteral<Object>.Value;
                    break;
                case 2048:
                    return null;
                default:
                    throw new ReportException("Unknown value type: " + valueType, 190);
            }
            // The array flag turns the class into its array class by creating a one-element array
            // and reading that array's class, so 256 + 11 gives String[].
            if ((valueType & 256) != 0)
            {
                type = Object.instancehelper_getClass(Array.newInstance(type, 1));
            }
            // The range flag takes precedence over the array flag: any code with 128 set yields
            // FormulaRange.
            if ((valueType & 128) != 0)
            {
                return ClassLiteral<FormulaRange>.Value;
            }
            return type;
        }

        /// <summary>
        /// Fills argumentTypes once, from each argument's static value type, and uses -1 for a null
        /// argument. The flag is set only after the whole loop, so an exception from an argument's
        /// getValueType leaves it unset.
        /// </summary>
        private void ResolveArgumentTypes(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            if (this.argumentTypesResolved)
            {
                return;
            }
            for (int i = 0; i < this.arguments.Length; i++)
            {
                if (this.arguments[i] != null)
                {
                    this.argumentTypes[i] = this.arguments[i].getValueType(context);
                }
                else
                {
                    this.argumentTypes[i] = -1;
                }
            }
            this.argumentTypesResolved = true;
        }

        /// <summary>
        /// Keeps only the signatures whose parameter-type count equals the argument count, and
        /// treats a null earr as no arguments. A non-empty list with no such signature raises a
        /// parser exception carrying the first signature's name. An empty list passes a
        /// ReportException with code 40 to BaseUtils.error and leaves signatures empty.
        /// </summary>
        public UserDefinedFunction2(List signatureList, Evaluable[] earr, cytanor.report.formula.SourceSpan position) : base(position)
        {
            this.argumentTypesResolved = false;
            this.preferredScore = -1;
            this.signatures = new ArrayList();
            if (earr == null)
            {
                this.arguments = new Evaluable[0];
                this.argumentTypes = new int[0];
            }
            else
            {
                this.arguments = earr;
                this.argumentTypes = new int[earr.Length];
            }
            if (signatureList.size() > 0)
            {
                Iterator it = signatureList.iterator();
                while (it.hasNext())
                {
                    cytanor.report.formula.javafunctions.Signature signature = (cytanor.report.formula.javafunctions.Signature)it.next();
                    int parameterCount = (signature.getParameterTypes() != null) ? signature.getParameterTypes().Length : 0;
                    if (parameterCount == this.arguments.Length)
                    {
                        this.signatures.add(signature);
                    }
                }
                if (this.signatures.size() != 0)
                {
                    return;
                }
                throw cytanor.report.formula.parser.FormulaParserException.create(ReportErrorCode.fix, false, null, new object[]
                {
                    ((cytanor.report.formula.javafunctions.Signature)signatureList.get(0)).getName()
                });
            }
            BaseUtils.error(new ReportException("No Methods provided for user defined function" + position, 40));
        }

        /// <summary>
        /// Evaluates the arguments, picks a signature by runtime classes unless one is already
        /// cached, converts the arguments to its parameter classes, and invokes it. Selection
        /// starts from the preferredSignature and preferredScore left by getValueType, or from the
        /// first signature with score -1 when getValueType has not run. A candidate's score is the
        /// minimum of its per-parameter scores.
        /// </summary>
        public override object Evaluate(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            // A ReportException while resolving argument types is ignored, and finally marks the
            // types resolved so later calls do not retry; entries not yet filled keep the default
            // 0.
            try
            {
                this.ResolveArgumentTypes(context);
            }
            catch (ReportException)
            {
            }
            finally
            {
                this.argumentTypesResolved = true;
            }
            object[] values = new object[this.arguments.Length];
            for (int i = 0; i < this.arguments.Length; i++)
            {
                if (this.arguments[i] != null)
                {
                    // Each argument is evaluated with its static type code passed as the expected
                    // type.
                    object value = FormulaBuiltins.EvaluateWithDebug(this.arguments[i], this.getPosition(), this.argumentTypes[i], context);
                    if (value != null)
                    {
                        // An Evaluable result is kept only when it is a FormulaRange. A
                        // ConstantNode of type 2400, or any other Evaluable, leaves the slot null,
                        // so that argument is scored later from its static type.
                        if (value is Evaluable)
                        {
                            if (value is ConstantNode && ((ConstantNode)value).type == 2400)
                            {
                                values[i] = null;
                            }
                            else if (value is FormulaRange)
                            {
                                values[i] = value;
                            }
                        }
                        else
                        {
                            // A non-empty Object[] is copied into an array typed by its first
                            // element's class, so an Object[] holding Strings becomes String[].
                            // GetValueTypeCode then sees the element type instead of plain Object.
                            if (value is object[] && Array.getLength(value) > 0)
                            {
                                Class componentType = Object.instancehelper_getClass(Array.@get(value, 0));
                                object copy = Array.newInstance(componentType, Array.getLength(value));
                                java.lang.System.arraycopy(value, 0, copy, 0, Array.getLength(value));
                                value = copy;
                            }
                            values[i] = value;
                        }
                    }
                }
            }
            // A cached resolvedSignature skips scoring entirely.
            cytanor.report.formula.javafunctions.Signature signature = this.resolvedSignature;
            Map injectInstances = null;
            if (signature == null)
            {
                signature = (this.preferredSignature != null) ? this.preferredSignature : ((cytanor.report.formula.javafunctions.Signature)this.signatures.get(0));
                int bestScore = this.preferredScore;
                int bestInjectCount = 0;
                int failedParameter = 0;
                // matchFound starts true only when preferredScore equals the argument count.
                bool matchFound = bestScore == this.argumentTypes.Length;
                bool hasUnknownArgument = false;
                bool missingInstances = false;
                Iterator it = this.signatures.iterator();
                while (it.hasNext())
                {
                    cytanor.report.formula.javafunctions.Signature candidate = (cytanor.report.formula.javafunctions.Signature)it.next();
                    // Each candidate starts at the top score 5, and the score can only decrease.
                    int score = 5;
                    Class[] parameterClasses = candidate.getParameterClasses();
                    int parameterCount = (parameterClasses != null) ? parameterClasses.Length : 0;
                    // With no parameters and no values, candidates are ranked only by how many
                    // injectable types they can satisfy, and a later candidate wins ties.
                    if (parameterCount == 0 && values.Length == 0)
                    {
                        if (injectInstances == null)
                        {
                            injectInstances = context.GetCache();
                        }
                        int injectCount = this.CountInjectableTypes(candidate, injectInstances);
                        if (injectCount < 0)
                        {
                            // Missing instances are reported only while nothing has scored yet.
                            if (bestScore < 0)
                            {
                                missingInstances = true;
                            }
                        }
                        else
                        {
                            if (injectCount >= bestInjectCount)
                            {
                                bestScore = score;
                                bestInjectCount = injectCount;
                                signature = candidate;
                            }
                            missingInstances = false;
                            matchFound = true;
                        }
                    }
                    else
                    {
                        if (parameterClasses != null)
                        {
                            for (int k = 0; k < parameterCount; k++)
                            {
                                // Primitive parameter classes are compared by their wrapper,
                                // because values[k] always has a boxed class.
                                Class parameterClass = this.ToWrapperClass(parameterClasses[k]);
                                if (values[k] != null)
                                {
                                    Class valueClass = Object.instancehelper_getClass(values[k]);
                                    // A value whose class equals the parameter class leaves the
                                    // current score as it is.
                                    if (valueClass != parameterClass)
                                    {
                                        score = java.lang.Math.min(score, GetClassMatchScore(valueClass, parameterClass));
                                    }
                                }
                                else
                                {
                                    // A null value is scored from the class of its static type
                                    // code, and the selection is then not cached.
                                    Class argumentClass = GetClassForValueType(this.argumentTypes[k]);
                                    score = java.lang.Math.min(score, GetClassMatchScore(argumentClass, parameterClass));
                                    hasUnknownArgument = true;
                                }
                                // A score of 0 rejects the candidate. It is recorded as the
                                // failing candidate for the error message only while bestScore is
                                // still -1 and nothing has matched, because 0 exceeds no other
                                // bestScore.
                                if (score == 0)
                                {
                                    if (score > bestScore && !matchFound)
                                    {
                                        bestScore = score;
                                        signature = candidate;
                                        failedParameter = k;
                                        missingInstances = false;
                                    }
                                    break;
                                }
                                // After the last parameter the candidate is fully scored. A
                                // candidate whose injectable types are missing is dropped, but it
                                // may set the missing-instances error.
                                if (k == values.Length - 1)
                                {
                                    if (injectInstances == null)
                                    {
                                        injectInstances = context.GetCache();
                                    }
                                    int injectCount = this.CountInjectableTypes(candidate, injectInstances);
                                    if (injectCount < 0)
                                    {
                                        if (score > bestScore || !matchFound)
                                        {
                                            missingInstances = true;
                                        }
                                        break;
                                    }
                                    // The candidate replaces the best one on a higher score, on an
                                    // equal score with at least as many injected types, or when it
                                    // is the first to match. Example: values Integer and String
                                    // against parameters Double and Object score 3 and 2, so the
                                    // candidate scores 2 and loses to one that scores 3.
                                    if (score > bestScore || (score == bestScore && injectCount >= bestInjectCount) || !matchFound)
                                    {
                                        bestScore = score;
                                        bestInjectCount = injectCount;
                                        signature = candidate;
                                    }
                                    missingInstances = false;
                                    matchFound = true;
                                }
                            }
                        }
                    }
                }
                // With no match, the preferredSignature chosen by getValueType is used if some
                // argument was scored only by its static type. Otherwise the error names either
                // missing environment instances (42) or the failing parameter, counted from 1
                // (41).
                if (!matchFound)
                {
                    if (this.preferredSignature == null || !hasUnknownArgument)
                    {
                        if (missingInstances)
                        {
                            throw new ReportException("One or more environment instances required by method '" + signature.getName() + "' are not available in the current context, at position " + this.getPosition(), 42);
                        }
                        throw new ReportException("Incorrect parameter type for parameter number " + (failedParameter + 1) + " in function '" + signature.getName() + "', at position " + this.getPosition(), 41);
                    }
                    else
                    {
                        signature = this.preferredSignature;
                    }
                }
                else
                {
                    // The choice is cached only when every argument had a runtime value; otherwise
                    // scoring runs again on the next evaluation.
                    if (!hasUnknownArgument)
                    {
                        this.resolvedSignature = signature;
                    }
                }
            }
            // Non-null values are converted to the declared parameter classes, not their wrappers;
            // ConvertValue handles primitive targets such as Integer.TYPE, which these classes may
            // be.
            if (values.Length > 0)
            {
                Class[] parameterClasses = signature.getParameterClasses();
                if (parameterClasses != null)
                {
                    for (int k = 0; k < values.Length; k++)
                    {
                        if (values[k] != null)
                        {
                            values[k] = CastValue(values[k], parameterClasses[k]);
                        }
                    }
                }
            }

            // Each reflection failure from invoke is logged through BaseUtils.error and rethrown
            // as ReportException 41, with a message for its cause.
            try
            {
                // Method-based signatures receive the context cache as injected instances, fetched
                // here if scoring did not already fetch it. They receive null when they declare no
                // inject types and the cache was never fetched.
                if (signature is cytanor.report.formula.javafunctions.MethodBasedSignature)
                {
                    cytanor.report.formula.javafunctions.MethodBasedSignature methodSignature = (cytanor.report.formula.javafunctions.MethodBasedSignature)signature;
                    Class[] injectTypes = methodSignature.getInjectTypes();
                    if (injectTypes != null && injectInstances == null)
                    {
                        injectInstances = context.GetCache();
                    }
                    methodSignature.setInjectInstances(injectInstances);
                }
                return signature.invoke(values);
            }
            catch (IllegalArgumentException ex)
            {
                BaseUtils.error(ex);
                throw new ReportException("Incorrect parameter type in parameters of function '" + signature.getName() + "' at position " + this.getPosition(), 41);
            }
            catch (IllegalAccessException ex)
            {
                BaseUtils.error(ex);
                throw new ReportException("Unable to excute the user defined function '" + signature.getName() + "' at position " + this.getPosition(), 41);
            }
            catch (InvocationTargetException ex)
            {
                BaseUtils.error(ex);
                throw new ReportException("Unable to excute the user defined function '" + signature.getName() + "', the method has thrown an exception, at position " + this.getPosition(), 41);
            }
            catch (InstantiationException ex)
            {
                BaseUtils.error(ex);
                throw new ReportException("Unable to excute the user defined function '" + signature.getName() + "', the definining class has no default constructor, at position " + this.getPosition(), 41);
            }
        }

        /// <summary>
        /// Picks a signature from static type codes alone, stores it and its score as
        /// preferredSignature and preferredScore for Evaluate, and returns its return type.
        /// ComputeMatchScore gets null classes here, so only codes are compared. An argument of
        /// unknown type (-1) scores 3.
        /// </summary>
        public override int getValueType(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            cytanor.report.formula.javafunctions.Signature signature = (cytanor.report.formula.javafunctions.Signature)this.signatures.get(0);
            int bestScore = 0;
            int failedParameter = 0;
            bool matchFound = false;
            this.ResolveArgumentTypes(context);
            Iterator it = this.signatures.iterator();
            while (it.hasNext())
            {
                cytanor.report.formula.javafunctions.Signature candidate = (cytanor.report.formula.javafunctions.Signature)it.next();
                int[] parameterTypes = candidate.getParameterTypes();
                int parameterCount = (parameterTypes != null) ? parameterTypes.Length : 0;
                // The constructor already filtered signatures by this count, so every stored
                // signature passes this check.
                if (parameterCount == this.arguments.Length)
                {
                    // A zero-argument call takes the first candidate and stops.
                    if (parameterCount == 0 && this.arguments.Length == 0)
                    {
                        matchFound = true;
                        signature = candidate;
                        break;
                    }
                    if (parameterTypes != null)
                    {
                        for (int k = 0; k < this.arguments.Length; k++)
                        {
                            int score;
                            if (this.argumentTypes[k] != -1)
                            {
                                score = ComputeMatchScore(this.argumentTypes[k], parameterTypes[k], null, null);
                            }
                            else
                            {
                                score = 3;
                            }
                            // A 0 on any argument rejects the candidate. The score compared at the
                            // last argument is that argument's own score, not a minimum over all
                            // arguments. Higher scores win, and earlier candidates keep ties.
                            if (score == 0)
                            {
                                if (score > bestScore && !matchFound)
                                {
                                    bestScore = score;
                                    signature = candidate;
                                    failedParameter = k;
                                }
                                break;
                            }
                            if (k == this.arguments.Length - 1)
                            {
                                if (score > bestScore || !matchFound)
                                {
                                    bestScore = score;
                                    signature = candidate;
                                }
                                matchFound = true;
                            }
                        }
                    }
                }
            }
            // Stored even when no signature matched, so Evaluate can still fall back to it.
            this.preferredSignature = signature;
            this.preferredScore = bestScore;
            if (!matchFound)
            {
                throw new FormulaException("Incorrect parameter type for parameter number " + (failedParameter + 1) + " in function '" + signature.getName() + "' " + this.getPosition(), 41, this.getPosition());
            }
            // In a constant context a JSON-based signature is refused with a FormulaException.
            if (context.IsConstant() && signature is cytanor.report.formula.javafunctions.JSONBasedSignature)
            {
                throw FormulaException.create(ReportErrorCode.fhu, this.getPosition(), new object[]
                {
                    signature.getName()
                });
            }
            return signature.getReturnType();
        }

        /// <summary>
        /// Accepts every context and formula type without checks.
        /// </summary>
        public override void checkContext(cytanor.report.formula.IFormulaRuntimeContext context, int formulaType)
        {
        }

        /// <summary>
        /// Reports the latest evaluation time among the non-null arguments, or 0 when there are
        /// none.
        /// </summary>
        public override int getEvaluateTime(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            int latest = 0;
            if (this.arguments != null && this.arguments.Length != 0)
            {
                for (int i = 0; i < this.arguments.Length; i++)
                {
                    if (this.arguments[i] != null)
                    {
                        int evaluateTime = this.arguments[i].getEvaluateTime(context);
                        if (evaluateTime > latest)
                        {
                            latest = evaluateTime;
                        }
                    }
                }
            }
            return latest;
        }

        /// <summary>
        /// Resolves argument types from the unoptimised arguments first, then replaces each
        /// non-null argument with its optimised form in place and returns this node.
        /// </summary>
        internal override Evaluable CreateEvaluable(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            this.ResolveArgumentTypes(context);
            if (this.arguments != null && this.arguments.Length != 0)
            {
                for (int i = 0; i < this.arguments.Length; i++)
                {
                    if (this.arguments[i] != null)
                    {
                        this.arguments[i] = this.arguments[i].optimize(context);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Builds a copy whose signature list and argument arrays are new containers that share the
        /// same signature and argument objects, and carries over the cached selection state. A
        /// later CreateEvaluable on the copy therefore replaces arguments without touching this
        /// node's array.
        /// </summary>
        internal override AstNode Reduce()
        {
            UserDefinedFunction2 copy = new UserDefinedFunction2();
            copy.setPosition(this.getPosition());
            copy.resolvedSignature = this.resolvedSignature;
            copy.preferredSignature = this.preferredSignature;
            copy.preferredScore = this.preferredScore;
            copy.signatures = (this.signatures != null) ? new ArrayList(this.signatures) : null;
            copy.arguments = (this.arguments != null) ? (Evaluable[])Arrays.copyOf(this.arguments, this.arguments.Length) : null;
            copy.argumentTypes = (this.argumentTypes != null) ? Arrays.copyOf(this.argumentTypes, this.argumentTypes.Length) : null;
            copy.argumentTypesResolved = this.argumentTypesResolved;
            return copy;
        }

        /// <summary>
        /// Always throws ReportException 42 naming the first signature.
        /// </summary>
        public override string toSql(cytanor.report.formula.IFormulaRuntimeContext context, cytanor.report.database.sql.SqlSyntax sqlSyntax, bool isPlaceholder, bool isTopLevel)
        {
            throw new ReportException("The user defined function '" + ((cytanor.report.formula.javafunctions.Signature)this.signatures.get(0)).getName() + "' cannot be converted to sql. " + this.getPosition(), 42);
        }

        /// <summary>
        /// Passes setReferencing on to every non-null argument.
        /// </summary>
        public override void setReferencing(cytanor.report.formula.IFormulaRuntimeContext context)
        {
            if (this.arguments != null && this.arguments.Length != 0)
            {
                for (int i = 0; i < this.arguments.Length; i++)
                {
                    if (this.arguments[i] != null)
                    {
                        this.arguments[i].setReferencing(context);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the call as name(args) by trimming the brackets from Arrays.toString, so
        /// arguments a and b give name(a, b) and no arguments give name().
        /// </summary>
        public override string toString()
        {
            string str = Arrays.toString(this.arguments);
            return ((cytanor.report.formula.javafunctions.Signature)this.signatures.get(0)).getName() + "(" + String.instancehelper_substring(str, 1, String.instancehelper_length(str) - 1) + ")";
        }

        /// <summary>
        /// Returns null rather than an empty array when CollectNodes finds no children.
        /// </summary>
        public override IAstNode[] GetChildren()
        {
            ArrayList children = new ArrayList();
            this.CollectNodes(this.arguments, children);
            if (children.size() > 0)
            {
                return (IAstNode[])children.toArray(new IAstNode[children.size()]);
            }
            return null;
        }

        /// <summary>
        /// Builds the shared primitive-to-wrapper map used by ToWrapperClass.
        /// </summary>
        static UserDefinedFunction2()
        {
            primitiveWrappers = new PrimitiveToWrapperMap();
        }

        /// <summary>
        /// Candidate signatures whose parameter count equals the argument count, in the given
        /// order; the first one names the function in messages.
        /// </summary>
        private ArrayList signatures;

        private static Map primitiveWrappers;

        /// <summary>
        /// Argument nodes in call order; entries may be null.
        /// </summary>
        private Evaluable[] arguments;

        /// <summary>
        /// Static type codes parallel to arguments, filled by ResolveArgumentTypes, with -1 for a
        /// null argument.
        /// </summary>
        private int[] argumentTypes;

        private bool argumentTypesResolved;

        /// <summary>
        /// Signature cached by Evaluate once it is chosen from runtime classes alone; when set,
        /// scoring is skipped.
        /// </summary>
        private cytanor.report.formula.javafunctions.Signature resolvedSignature;

        /// <summary>
        /// Best signature from getValueType; preferredScore holds its score and stays -1 until
        /// getValueType runs.
        /// </summary>
        private cytanor.report.formula.javafunctions.Signature preferredSignature;

        private int preferredScore;

        /// <summary>
        /// Maps the eight primitive classes to their wrappers. void is absent, so ToWrapperClass
        /// returns void.class unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class PrimitiveToWrapperMap : HashMap
        {
            internal PrimitiveToWrapperMap()
            {
                this.put(Byte.TYPE, ClassLiteral<Byte>.Value);
                this.put(Short.TYPE, ClassLiteral<Short>.Value);
                this.put(Integer.TYPE, ClassLiteral<Integer>.Value);
                this.put(Long.TYPE, ClassLiteral<Long>.Value);
                this.put(Float.TYPE, ClassLiteral<Float>.Value);
                this.put(Double.TYPE, ClassLiteral<Double>.Value);
                this.put(Boolean.TYPE, ClassLiteral<Boolean>.Value);
                this.put(Character.TYPE, ClassLiteral<Character>.Value);
            }
        }
    }
}
