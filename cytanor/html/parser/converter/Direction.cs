/*
 * Parses a text direction, 'ltr' or 'rtl' in any letter case, into a Direction that holds the LTR
 * or RTL byte, which getValue exposes. HTML attribute values go through the same CSS parsing.
 * PARSER is a shared instance through which the parse methods are called.
 */
namespace cytanor.html.parser.converter
{
    using IKVM.Attributes;
    using IKVM.Runtime;
    using System;

    /// <summary>
    /// Attribute value for LTR/RTL tags
    /// </summary>
    public class Direction : HtmlAttribute
    {

        /// 
        internal static Direction PARSER;

        /// 
        public const byte LTR = 0;

        /// 
        public const byte RTL = 1;

        /// 
        private byte value;

        /// 
        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            // A new instance is built for each parse, so the shared PARSER never carries a parsed
            // value.
            Direction direction = new Direction();
            // Lower-casing lets 'RTL' and 'Rtl' match, and the lowered text is what setString
            // stores. Whitespace is not trimmed, so ' rtl' is rejected.
            valueStr = valueStr.ToLower();
            if (valueStr.Equals("rtl"))
            {
                direction.value = RTL;
            }
            else if (valueStr.Equals("ltr"))
            {
                direction.value = LTR;
            }
            else
            {
                return null;
            }
            direction.setString(valueStr);
            return direction;
        }

        /// 
        public virtual byte getValue() => value;

        /// 
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string valueStr)
        {
            // HTML attributes carry no important flag, so false is always passed.
            return parseCssValue(valueStr, false);
        }

        /// 
        static Direction()
        {
            PARSER = new Direction();
        }
    }
}
