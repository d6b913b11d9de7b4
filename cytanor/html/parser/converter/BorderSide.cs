/*
 * Splits a one-side border shorthand, such as a border-top value, into that side's separate style,
 * color and width attributes. parseCssValue first clears those three attributes. It then splits
 * the text into tokens and offers each token to the style, color and width parsers in turn, and
 * each parser stores whatever it accepts. The three private mapping methods turn the shorthand
 * attribute into its per-side targets, and a static constructor creates the single shared PARSER
 * instance.
 */
namespace cytanor.html.parser.converter
{
    using cytanor.html.css;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using javax.swing.text;
    using System;

    /// <summary>
    /// Parser for the CSS shorthand attributes border-top, border-right, border-bottom and border-left.
    /// </summary>
    internal class BorderSide : AttributeValue
    {

        /// 
        internal static BorderSide PARSER;

        /// 
        protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string strValues, bool important)
        {
            // This acts as a flag. It becomes 1 once any token is accepted by any of the three
            // parsers, so the method returns true if at least one part of the shorthand was
            // understood.
            int valid = 0;
            // Clearing all three side attributes first means a part left out of the shorthand
            // doesn't keep a value from an earlier declaration. For example, 'border-top: red'
            // leaves no earlier top style or top width behind.
            attrs.removeAttribute(getStyleAttr(attr));
            attrs.removeAttribute(getColorAttr(attr));
            attrs.removeAttribute(getWidthAttr(attr));
            string[] values = AttributeValue.split(strValues);
            foreach (string value in values)
            {
                // Every token is tried against all three parsers without stopping at the first
                // match. The order of tokens therefore does not matter: 'solid red 2px' and '2px
                // red solid' set the same attributes.
                valid |= BorderStyleValue.PARSER.parseCssValue(attrs, getStyleAttr(attr), value, important) ? 1 : 0;
                valid |= ColorValue.PARSER.parseCssValue(attrs, getColorAttr(attr), value, important) ? 1 : 0;
                valid |= BorderWidthValue.PARSER.parseCssValue(attrs, getWidthAttr(attr), value, important) ? 1 : 0;
            }
            return valid != 0;
        }

        /// 
        private CSS.Attribute getStyleAttr(CSS.Attribute attr)
        {
            if (attr == CSS.Attribute.BORDER_TOP)
            {
                return CSS.Attribute.BORDER_TOP_STYLE;
            }
            if (attr == CSS.Attribute.BORDER_RIGHT)
            {
                return CSS.Attribute.BORDER_RIGHT_STYLE;
            }
            if (attr == CSS.Attribute.BORDER_BOTTOM)
            {
                return CSS.Attribute.BORDER_BOTTOM_STYLE;
            }
            if (attr == CSS.Attribute.BORDER_LEFT)
            {
                return CSS.Attribute.BORDER_LEFT_STYLE;
            }
            // This is reached for any attribute other than the four side shorthands. Because
            // parseCssValue calls this mapping first, an unsupported attribute throws before any
            // attribute is removed.
            throw new java.lang.IllegalArgumentException(java.lang.String.valueOf(attr));
        }

        /// 
        private CSS.Attribute getColorAttr(CSS.Attribute attr)
        {
            if (attr == CSS.Attribute.BORDER_TOP)
            {
                return CSS.Attribute.BORDER_TOP_COLOR;
            }
            if (attr == CSS.Attribute.BORDER_RIGHT)
            {
                return CSS.Attribute.BORDER_RIGHT_COLOR;
            }
            if (attr == CSS.Attribute.BORDER_BOTTOM)
            {
                return CSS.Attribute.BORDER_BOTTOM_COLOR;
            }
            if (attr == CSS.Attribute.BORDER_LEFT)
            {
                return CSS.Attribute.BORDER_LEFT_COLOR;
            }
            throw new java.lang.IllegalArgumentException(java.lang.String.valueOf(attr));
        }

        /// 
        private CSS.Attribute getWidthAttr(CSS.Attribute attr)
        {
            if (attr == CSS.Attribute.BORDER_TOP)
            {
                return CSS.Attribute.BORDER_TOP_WIDTH;
            }
            if (attr == CSS.Attribute.BORDER_RIGHT)
            {
                return CSS.Attribute.BORDER_RIGHT_WIDTH;
            }
            if (attr == CSS.Attribute.BORDER_BOTTOM)
            {
                return CSS.Attribute.BORDER_BOTTOM_WIDTH;
            }
            if (attr == CSS.Attribute.BORDER_LEFT)
            {
                return CSS.Attribute.BORDER_LEFT_WIDTH;
            }
            throw new java.lang.IllegalArgumentException(java.lang.String.valueOf(attr));
        }

        /// 
        internal BorderSide()
        {
        }

        /// 
        static BorderSide()
        {
            PARSER = new BorderSide();
        }
    }
}
