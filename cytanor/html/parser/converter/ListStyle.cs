/*
 * Parses the CSS list-style shorthand into its three longhand attributes inside a mutable
 * attribute set. The text is trimmed and split into tokens. Each token is offered in turn to the
 * position, type and image parsers, and each of them writes whatever it accepts into the set. The
 * return value only reports whether any token was taken.
 */
#pragma warning disable 109

namespace cytanor.html.parser.converter
{
    internal class ListStyle : global::cytanor.html.parser.converter.AttributeValue
    {
        /// <summary>
        /// Single shared parser, created by the static constructor.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] internal static global::cytanor.html.parser.converter.ListStyle PARSER;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public static new void staticInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(17)]
        internal ListStyle() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 129, 68, 108, 108, 140, 146, 99, 121, 119, 119, 247, 61, 236, 69 })]
        protected internal override bool parseCssValue(global::javax.swing.text.MutableAttributeSet attrs, global::cytanor.html.css.CSS.Attribute attr, string strValues, bool important)
        {
            // The three longhands are cleared first so that values from an earlier declaration
            // cannot mix with this shorthand; a longhand that no token supplies stays absent.
            attrs.removeAttribute(global::cytanor.html.css.CSS.Attribute.LIST_STYLE_IMAGE);
            attrs.removeAttribute(global::cytanor.html.css.CSS.Attribute.LIST_STYLE_POSITION);
            attrs.removeAttribute(global::cytanor.html.css.CSS.Attribute.LIST_STYLE_TYPE);
            // Trimming before the split keeps leading spaces from producing an empty first token.
            string[] parts = java.lang.String.instancehelper_split(java.lang.String.instancehelper_trim(strValues), "[\\ŧ\\s]+");
            bool found = false;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                // Every token is tried against all three parsers, not only until one accepts it;
                // found becomes true as soon as any parser accepts any token and never returns to
                // false.
                found |= ((global::cytanor.html.parser.converter.SingleAttributeValue)global::cytanor.html.parser.converter.ListPositionValue.PARSER).parseCssValue(attrs, cytanor.html.css.CSS.Attribute.LIST_STYLE_POSITION, part, important);
                found |= ((global::cytanor.html.parser.converter.SingleAttributeValue)global::cytanor.html.parser.converter.ListStyleType.PARSER).parseCssValue(attrs, cytanor.html.css.CSS.Attribute.LIST_STYLE_TYPE, part, important);
                found |= ((global::cytanor.html.parser.converter.SingleAttributeValue)global::cytanor.html.parser.converter.UriValue.PARSER).parseCssValue(attrs, cytanor.html.css.CSS.Attribute.LIST_STYLE_IMAGE, part, important);
            }
            // False means no token was recognised, and the set then holds none of the three
            // longhands.
            return found;
        }

        [global::IKVM.Attributes.LineNumberTable(19)]
        static ListStyle()
        {
            // Base class setup must run before PARSER is created.
            global::cytanor.html.parser.converter.AttributeValue.staticInit();
            global::cytanor.html.parser.converter.ListStyle.PARSER = new global::cytanor.html.parser.converter.ListStyle();
        }
    }
}
