/*
 * Gives its Box base class the per-side border style attributes for top, right, bottom and left,
 * and BorderStyleValue.PARSER as the parser for each side's value. Each method returns a fixed
 * constant.
 */
namespace cytanor.html.parser.converter
{
    using cytanor.html.css;
    using System;

    /// <summary>
    /// Parser for css/html attributes border-style and border-{top|left|right|bottom}-style
    /// </summary>
    public class BorderStyle : Box
    {
        /// 
        public override CSS.Attribute getTopAttribute()
        {
            return CSS.Attribute.BORDER_TOP_STYLE;
        }

        /// 
        public override CSS.Attribute getRightAttribute()
        {
            return CSS.Attribute.BORDER_RIGHT_STYLE;
        }

        /// 
        public override CSS.Attribute getBottomAttribute()
        {
            return CSS.Attribute.BORDER_BOTTOM_STYLE;
        }

        /// 
        public override CSS.Attribute getLeftAttribute()
        {
            return CSS.Attribute.BORDER_LEFT_STYLE;
        }

        /// 
        public override SingleAttributeValue getParser()
        {
            // The same style parser serves every side, so a single keyword such as 'dashed' is
            // read identically for whichever side it is applied to.
            return BorderStyleValue.PARSER;
        }
    }
}
