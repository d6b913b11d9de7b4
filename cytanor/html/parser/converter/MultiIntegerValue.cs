/*
 * Parses a space-separated list of integers, from CSS or from an HTML attribute, into a value
 * holding one IntegerValue per number. The shared PARSER instance stays blank. Parsing through it
 * creates a new instance for the first number, and each further number is parsed through that new
 * instance, which appends to its own list. The HTML path follows the same flow but logs a warning
 * when the first number fails.
 */
#pragma warning disable 109

namespace cytanor.html.parser.converter
{
    public class MultiIntegerValue : global::cytanor.html.parser.converter.MultiAttributeValue
    {
        /// <summary>
        /// Numbers in the order they were parsed; getValues returns this list object itself.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/html/parser/converter/IntegerValue;>;")] private global::java.util.List values;
        /// <summary>
        /// True until a number has been added; a blank instance never stores numbers itself but
        /// creates a new instance, which keeps the shared parser empty.
        /// </summary>
        private bool isBlank;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static)] internal static global::cytanor.html.parser.converter.MultiIntegerValue PARSER;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public static new void staticInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 161, 67, 109, 99, 143, 109, 113, 106, 45, 169, 131, 105, 135, 116, 101, 145, 131, 104, 104 })]
        protected internal override global::cytanor.html.parser.converter.AttributeValue parseCssValue(string valueStr, bool important)
        {
            string lower = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(valueStr));
            MultiIntegerValue result = this;
            // A space after position 0 means more than one number; text without a space goes
            // straight to the single-number path below.
            if (java.lang.String.instancehelper_indexOf(lower, " ") > 0)
            {
                // Example "10 20": the parts are "10" and "20"; the call on the blank parser
                // returns a new instance holding 10, and the loop's call on that instance appends
                // 20 to the same list.
                string[] parts = java.lang.String.instancehelper_split(lower, "[\\s\\t]+");
                // The recursive call sees a single token and takes the single-number path; null
                // there means the first token is not an integer, and the whole value is rejected.
                result = (MultiIntegerValue)result.parseCssValue(parts[0], important);
                if (result == null)
                {
                    return null;
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    result.parseCssValue(parts[i], important);
                }
                return result;
            }
            if (this.isBlank)
            {
                // On an instance that is not blank, the number is appended to this instance
                // instead.
                result = new global::cytanor.html.parser.converter.MultiIntegerValue();
            }
            cytanor.html.parser.converter.IntegerValue number = (global::cytanor.html.parser.converter.IntegerValue)global::cytanor.html.parser.converter.IntegerValue.PARSER.parseCssValue(valueStr, important);
            if (number != null)
            {
                result.values.add(number);
            }
            else
            {
                // A number that does not parse returns null, even when the instance already holds
                // earlier numbers.
                return null;
            }
            result.isBlank = false;
            result.setString(lower);
            return result;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 233, 56, 232, 73, 108 })]
        public MultiIntegerValue() : base() {
            // A new instance starts blank with an empty list, which is the state PARSER keeps.
            this.isBlank = true;
            this.values = new java.util.ArrayList();
        }

        [global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/html/parser/converter/IntegerValue;>;")]
        [global::IKVM.Attributes.LineNumberTable(39)]
        public virtual global::java.util.List getValues() {
            return this.values;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 98, 109, 99, 146, 109, 113, 100, 105, 159, 11, 131, 104, 44, 167, 131, 105, 135, 116, 101, 145, 131, 104, 104 })]
        internal override global::cytanor.html.parser.converter.AttributeValue parseHtmlValue(global::cytanor.html.SolrivikHtmlDocument doc, string value)
        {
            // Same flow as parseCssValue with important always false; each token is still parsed
            // through parseCssValue.
            string lower = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(value));
            MultiIntegerValue result = this;
            if (java.lang.String.instancehelper_indexOf(lower, " ") > 0)
            {
                string[] parts = java.lang.String.instancehelper_split(lower, "[\\s\\t]+");
                result = (MultiIntegerValue)result.parseCssValue(parts[0], false);
                if (result == null)
                {
                    // The logging level is checked before the message is built, so the string is
                    // only assembled when it will be logged.
                    if (cytanor.html.utils.Logger.doesLog(2))
                    {
                        cytanor.html.utils.Logger.warning(new java.lang.StringBuilder().append("Cannot parse '").append(value).append("' as a sequence of integer numbers").toString());
                    }
                    return null;
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    result.parseCssValue(parts[i], false);
                }
                return result;
            }
            if (this.isBlank)
            {
                result = new MultiIntegerValue();
            }
            cytanor.html.parser.converter.IntegerValue number = (global::cytanor.html.parser.converter.IntegerValue)global::cytanor.html.parser.converter.IntegerValue.PARSER.parseCssValue(lower, false);
            if (number != null)
            {
                result.values.add(number);
            }
            else
            {
                return null;
            }
            result.isBlank = false;
            // The HTML path records the original untrimmed text, whereas the CSS path records the
            // lowercased, trimmed text.
            result.setString(value);
            return result;
        }

        [global::IKVM.Attributes.LineNumberTable(25)]
        static MultiIntegerValue()
        {
            global::cytanor.html.parser.converter.MultiAttributeValue.staticInit();
            global::cytanor.html.parser.converter.MultiIntegerValue.PARSER = new global::cytanor.html.parser.converter.MultiIntegerValue();
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSig("<accessstub>0|parseCssValue", "(Ljavax.swing.text.MutableAttributeSet;Lcytanor.html.css.CSS$Attribute;Ljava.lang.String;Z)Z")]
        protected internal new bool parseCssValue(javax.swing.text.MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string value, bool important) => ((cytanor.html.parser.converter.MultiAttributeValue) this).parseCssValue(attrs, attr, value, important);

        [global::IKVM.Attributes.HideFromJava]
        protected internal bool baseParseCssValue(javax.swing.text.MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string value, bool important) => base.parseCssValue(attrs, attr, value, important);
    }

}
