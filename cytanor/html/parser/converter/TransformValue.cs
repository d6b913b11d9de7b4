/*
 * Parses a CSS transform value such as "rotate(30deg) scale(2)" into an AffineTransform and its
 * inverse. parseCssValue finds each function call with a regular expression, converts the
 * arguments with parseNumber, and applies the functions one after another to a single transform.
 * If one function's arguments fail, the error is logged and that function is skipped. The none
 * flag stands for the identity: it is set for "none", for input with no usable function, and for a
 * result that works out to identity. In that state getTransform returns a shared identity
 * transform instead of the stored fields.
 */
#pragma warning disable 109

namespace cytanor.html.parser.converter
{
    public class TransformValue : SingleAttributeValue
    {
        /// <summary>
        /// Shared parser instance; parseCssValue returns either a new object or INHERIT, never this
        /// one.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static)] internal static new global::cytanor.html.parser.converter.TransformValue PARSER;
        /// <summary>
        /// Group 1 captures a function name, and group 2 captures the text up to the first closing
        /// parenthesis after it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] private static new global::java.util.regex.Pattern PARSE_PATTERN;
        /// <summary>
        /// Returned by getTransform for every value in the none state, so all callers share it and
        /// must not modify it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] private static new global::java.awt.geom.AffineTransform IDENTITY_TRANSFORM;
        /// <summary>
        /// Null while none is true; created when the first function's arguments parse.
        /// </summary>
        private global::java.awt.geom.AffineTransform transform;
        /// <summary>
        /// Inverse of transform, set once after all functions are applied; it is the identity when
        /// transform cannot be inverted.
        /// </summary>
        private global::java.awt.geom.AffineTransform inverse;
        /// <summary>
        /// Starts true so that an instance with nothing applied reads as the identity.
        /// </summary>
        private bool none;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public static new void staticInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 130, 233, 76 })]
        public TransformValue() : base()
        {
            this.none = true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.NumberFormatException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 65, 67, 103, 103, 105, 110, 107, 151, 110, 107, 148, 110, 103, 148, 110, 107, 146, 138, 115, 100, 143 })]
        private double parseNumber(string data, bool isAngle)
        {
            double factor;
            // For angles, the suffix picks the factor that converts to radians: deg is pi/180,
            // grad is pi/200, turn is 2*pi, and rad or no suffix is 1. For example, "90deg" gives
            // 90 × 0.0174533 ≈ 1.5708 and "0.5turn" gives 3.1416.
            if (isAngle)
            {
                factor = 1f;
                // Lowercasing lets upper-case suffixes such as "DEG" match.
                data = java.lang.String.instancehelper_toLowerCase(data);
                if (java.lang.String.instancehelper_endsWith(data, "deg"))
                {
                    factor = 0.017453292519943295;
                    data = java.lang.String.instancehelper_substring(data, 0, java.lang.String.instancehelper_length(data) - 3);
                }
                else
                {
                    // "grad" is tested before "rad" because every string ending in "grad" also
                    // ends in "rad"; in the other order, "100grad" would lose only three letters,
                    // and "100g" would fail to parse.
                    if (java.lang.String.instancehelper_endsWith(data, "grad"))
                    {
                        factor = 0.015707963267948967;
                        data = java.lang.String.instancehelper_substring(data, 0, java.lang.String.instancehelper_length(data) - 4);
                    }
                    else
                    {
                        if (java.lang.String.instancehelper_endsWith(data, "rad"))
                        {
                            factor = 1f;
                            data = java.lang.String.instancehelper_substring(data, 0, java.lang.String.instancehelper_length(data) - 3);
                        }
                        else
                        {
                            if (java.lang.String.instancehelper_endsWith(data, "turn"))
                            {
                                factor = 6.283185307179586;
                                data = java.lang.String.instancehelper_substring(data, 0, java.lang.String.instancehelper_length(data) - 4);
                            }
                        }
                    }
                }
                // Text left over that is not a number makes parseDouble throw
                // NumberFormatException, which parseCssValue catches for that function.
                return java.lang.Double.parseDouble(data) * factor;
            }
            // Non-angle arguments, including plain scale factors and matrix entries, go through
            // the LengthUnit parser and are resolved with calculateValue(0, null).
            global::cytanor.html.parser.converter.LengthUnit length = (global::cytanor.html.parser.converter.LengthUnit)global::cytanor.html.parser.converter.LengthUnit.PARSER.parseCssValue(data, false);
            if (length != null)
            {
                return length.calculateValue(0f, null);
            }
            string message = new java.lang.StringBuilder().append("'").append(data).append("' is not a valid transform parameter").toString();
            // Thrown when LengthUnit rejects the text; parseCssValue catches it and skips the
            // whole function.
            throw new global::java.lang.NumberFormatException(message);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 98, 103, 109, 104, 110, 135, 110, 104, 131, 126, 109, 171, 127, 4, 115, 122, 107, 107, 52, 169, 99, 255, 28, 71, 227, 59, 99, 105, 136, 134, 105, 104, 140, 117, 159, 6, 117, 154, 117, 154, 117, 159, 7, 117, 154, 117, 154, 117, 159, 17, 117, 159, 0, 117, 159, 0, 117, 149, 117, 159, 10, 134, 223, 7, 227, 61, 99, 108, 159, 23, 110, 104, 104, 136 })]
        protected internal override global::cytanor.html.parser.converter.AttributeValue parseCssValue(string valueStr, bool important)
        {
            // The working value is always a fresh instance, so the shared PARSER is never changed.
            global::cytanor.html.parser.converter.TransformValue result = new global::cytanor.html.parser.converter.TransformValue();
            string lower = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(valueStr));
            // The original text, with its case, is kept as the string form, while matching uses
            // the lowercased copy.
            result.setString(valueStr);
            if (java.lang.String.instancehelper_equals("inherit", lower))
            {
                // The "inherit" keyword returns the shared INHERIT value, and the new result is
                // discarded.
                return global::cytanor.html.parser.converter.AttributeValue.INHERIT;
            }
            if (java.lang.String.instancehelper_equals("none", lower))
            {
                result.none = true;
                return result;
            }
            global::java.util.regex.Matcher matcher = global::cytanor.html.parser.converter.TransformValue.PARSE_PATTERN.matcher(java.lang.CharSequence.Cast(lower));
            // Each find resumes after the previous match, so functions are applied left to right,
            // and text between function calls is skipped.
            while (matcher.find())
            {
                string function = matcher.group(1);
                double[] args;
                try
                {
                    // The prefixes "rotate" and "skew" also cover "skewx" and "skewy", so the
                    // arguments of all these functions are read as angles.
                    bool isAngle = java.lang.String.instancehelper_startsWith(function, "rotate") || java.lang.String.instancehelper_startsWith(function, "skew");
                    // A comma after position 0 means an argument list; any other text is parsed
                    // whole as one number.
                    if (java.lang.String.instancehelper_indexOf(matcher.group(2), ',') > 0)
                    {
                        // For example, "skew(30deg, 10deg)" splits into "30deg" and "10deg"; if
                        // any one part fails, the whole function is abandoned.
                        string[] parts = java.lang.String.instancehelper_split(java.lang.String.instancehelper_trim(matcher.group(2)), "\\s*,\\s*");
                        args = new double[parts.Length];
                        for (int i = 0; i < parts.Length; i++)
                        {
                            args[i] = this.parseNumber(parts[i], isAngle);
                        }
                    }
                    else
                    {
                        args = new double[] { this.parseNumber(java.lang.String.instancehelper_trim(matcher.group(2)), isAngle) };
                    }
                }
                catch (global::System.Exception ex)
                {
                    // Only exceptions that map to a Java exception are handled here; anything else
                    // is rethrown unchanged.
                    global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                    if (mapped == null)
                    {
                        throw;
                    }
                    if (global::cytanor.html.utils.Logger.doesLog(2))
                    {
                        global::cytanor.html.utils.Logger.error(mapped);
                    }
                    // Only this function is skipped; functions before and after it still apply.
                    continue;
                }
                // The transform is created as soon as a function's arguments parse, even if the
                // name matches no branch below; the identity check after the loop restores none in
                // that case.
                if (result.none)
                {
                    result.none = false;
                    result.transform = new java.awt.geom.AffineTransform();
                }
                // Each branch applies its operation on top of the current transform, so functions
                // compose in the order written; a name or argument count that matches no branch
                // leaves the transform unchanged. For example, "scale(2)" has one argument and
                // scales both axes by 2.
                if (java.lang.String.instancehelper_equals("scale", function) && (args.Length >= 1))
                {
                    result.transform.scale(args[0], args.Length <= 1 ? args[0] : args[1]);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("scalex", function) && (args.Length >= 1))
                {
                    result.transform.scale(args[0], 1f);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("scaley", function) && (args.Length >= 1))
                {
                    result.transform.scale(1f, args[0]);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("translate", function) && (args.Length >= 1))
                {
                    // A missing second argument to translate means no vertical shift.
                    result.transform.translate(args[0], args.Length <= 1 ? 0f : args[1]);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("translatex", function) && (args.Length >= 1))
                {
                    result.transform.translate(args[0], 0f);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("translatey", function) && (args.Length >= 1))
                {
                    result.transform.translate(0f, args[0]);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("skew", function) && (args.Length >= 1))
                {
                    // Skew angles become shear factors through their tangent: 30deg gives
                    // tan(0.5236) ≈ 0.577 on x, and a missing second angle gives 0 on y.
                    result.transform.shear(global::java.lang.Math.tan(args[0]), global::java.lang.Math.tan(args.Length <= 1 ? 0f : args[1]));
                    continue;
                }
                if (java.lang.String.instancehelper_equals("skewx", function) && (args.Length >= 1))
                {
                    result.transform.shear(global::java.lang.Math.tan(args[0]), 0f);
                    continue;
                }
                if (java.lang.String.instancehelper_equals("skewy", function) && (args.Length >= 1))
                {
                    result.transform.shear(0f, global::java.lang.Math.tan(args[0]));
                    continue;
                }
                if (java.lang.String.instancehelper_equals("rotate", function) && (args.Length >= 1))
                {
                    result.transform.rotate(args[0]);
                    continue;
                }
                // matrix needs at least six arguments, and setTransform replaces the whole
                // transform, discarding every function applied before it.
                if (java.lang.String.instancehelper_equals("matrix", function) && (args.Length >= 6))
                {
                    result.transform.setTransform(args[0], args[1], args[2], args[3], args[4], args[5]);
                    continue;
                }
            }
            // No function parsed, so the value stays none with neither transform nor inverse.
            if (result.none)
            {
                return result;
            }
            try
            {
                // A singular transform, such as one with a zero scale, has no inverse; the
                // identity stands in, and a warning is logged.
                result.inverse = result.transform.createInverse();
            }
            catch (global::java.awt.geom.NoninvertibleTransformException ex)
            {
                result.inverse = new java.awt.geom.AffineTransform();
                global::cytanor.html.utils.Logger.warning(new java.lang.StringBuilder().append(java.lang.Throwable.instancehelper_getMessage(ex)).append(" for transform '").append(valueStr).append("'").toString());
            }
            // A transform that equals the identity, such as "rotate(0deg)" or one built only from
            // unmatched functions, is stored as none so that getTransform returns the shared
            // identity.
            if (result.transform.isIdentity())
            {
                result.none = true;
                result.transform = null;
                result.inverse = null;
            }
            return result;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(159)]
        public override bool equals(object obj)
        {
            // Equality is left to the base class; the transform fields are not compared here.
            return base.equals(obj);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 65, 67, 105, 135 })]
        public virtual global::java.awt.geom.AffineTransform getTransform(bool inverse)
        {
            // In the none state both directions return the shared identity, because transform and
            // inverse are null.
            if (this.none)
            {
                return global::cytanor.html.parser.converter.TransformValue.IDENTITY_TRANSFORM;
            }
            // Passing inverse as true selects the inverse computed at parse time.
            return inverse ? this.inverse : this.transform;
        }

        [global::IKVM.Attributes.LineNumberTable(179)]
        public virtual bool isNone() {
            return this.none;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 71, 139, 145 })]
        static TransformValue()
        {
            // Base class setup runs before the parser, the pattern and the identity transform are
            // created.
            global::cytanor.html.parser.converter.SingleAttributeValue.staticInit();
            global::cytanor.html.parser.converter.TransformValue.PARSER = new global::cytanor.html.parser.converter.TransformValue();
            global::cytanor.html.parser.converter.TransformValue.PARSE_PATTERN = global::java.util.regex.Pattern.compile("(\\w+)\\((.*?)\\)", 2);
            global::cytanor.html.parser.converter.TransformValue.IDENTITY_TRANSFORM = new java.awt.geom.AffineTransform();
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSig("<accessstub>0|parseCssValue", "(Ljavax.swing.text.MutableAttributeSet;Lcytanor.html.css.CSS$Attribute;Ljava.lang.String;Z)Z")]
        protected internal new bool parseCssValue(global::javax.swing.text.MutableAttributeSet attrs, global::cytanor.html.css.CSS.Attribute attr, string value, bool important)
        {
            // Routes the four-argument call to the attribute-set overload of SingleAttributeValue.
            return ((global::cytanor.html.parser.converter.SingleAttributeValue)this).parseCssValue(attrs, attr, value, important);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected internal bool baseParseCssValue(javax.swing.text.MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string value, bool important) => base.parseCssValue(attrs, attr, value, important);
    }
}
