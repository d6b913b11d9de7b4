/*
 * Defines the common base for attribute parsers that accept values from HTML markup as well as CSS
 * text. Subclasses implement parseHtmlValue for markup and may override allowesEmptyValue, while
 * the CSS path is inherited from SingleAttributeValue through the forwarding members below.
 */
#pragma warning disable 109

namespace cytanor.html.parser.converter
{
    /// <summary>
    /// Base for attributes that can also be given as HTML markup values and not only as CSS.
    /// </summary>
    public abstract class HtmlAttribute : global::cytanor.html.parser.converter.SingleAttributeValue
    {

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        protected internal static new void staticInit()
        {
        }

        /// <summary>
        /// Defaults to rejecting empty attribute values; subclasses that accept them return true.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(28)]
        internal virtual bool allowesEmptyValue() {
            return false;
        }

        /// <summary>
        /// Subclasses turn markup text into a value. MultiIntegerValue, for one, returns null when
        /// the text fails to parse and otherwise returns a new result, leaving its shared PARSER
        /// untouched.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Abstract)]
        internal abstract global::cytanor.html.parser.converter.AttributeValue parseHtmlValue(global::cytanor.html.SolrivikHtmlDocument doc, string str);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(12)]
        public HtmlAttribute() : base() {
        }

        /// <summary>
        /// Runs the base class's staticInit before any member of this type is used.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        static HtmlAttribute() => cytanor.html.parser.converter.SingleAttributeValue.staticInit();

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSig("<accessstub>0|parseCssValue", "(Ljavax.swing.text.MutableAttributeSet;Lcytanor.html.css.CSS$Attribute;Ljava.lang.String;Z)Z")]
        protected internal override bool parseCssValue(javax.swing.text.MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string value, bool important) => base.parseCssValue(attrs, attr, value, important);

        /// <summary>
        /// Calls the base implementation directly, so a subclass's override or new declaration of
        /// parseCssValue is not involved.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected internal bool baseParseCssValue(javax.swing.text.MutableAttributeSet attrs, cytanor.html.css.CSS.Attribute attr, string value, bool important) => base.parseCssValue(attrs, attr, value, important);
    }
}
