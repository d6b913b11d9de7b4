/*
 * Gives its Box base class the per-side border width attributes for top, right, bottom and left,
 * and BorderWidthValue.PARSER as the parser for each side's value. Each method returns a fixed
 * constant.
 */
namespace cytanor.html.parser.converter
{
    using cytanor.html.css;
    using System;

    /// <summary>
    /// The parser for the HTML attributes border-width and -top-,-right-,-bottom- and -left-width
    /// </summary>
    public class BorderWidth : Box
    {
        /// 
        public override CSS.Attribute getTopAttribute()
        {
            return CSS.Attribute.BORDER_TOP_WIDTH;
        }

        /// 
        public override CSS.Attribute getRightAttribute()
        {
            return CSS.Attribute.BORDER_RIGHT_WIDTH;
        }

        /// 
        public override CSS.Attribute getBottomAttribute()
        {
            return CSS.Attribute.BORDER_BOTTOM_WIDTH;
        }

        /// 
        public override CSS.Attribute getLeftAttribute()
        {
            return CSS.Attribute.BORDER_LEFT_WIDTH;
        }

        /// 
        public override SingleAttributeValue getParser()
        {
            // One shared width parser is returned for all four sides; the side is determined only
            // by the attribute getters above.
            return BorderWidthValue.PARSER;
        }
    }
}
