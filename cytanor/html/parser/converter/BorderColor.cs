/*
 * Supplies its Box base class with the four per-side border color attributes and with
 * ColorValue.PARSER as the parser for each side's value. The getters are fixed mappings that hold
 * no state.
 */
namespace cytanor.html.parser.converter
{
    using cytanor.html.css;

    /// <summary>
    /// Parser for css/html border-color and related attributes
    /// </summary>
    internal class BorderColor : Box
    {
        /// 
        internal BorderColor()
        {
        }

        /// 
        public override CSS.Attribute getTopAttribute()
        {
            return CSS.Attribute.BORDER_TOP_COLOR;
        }

        /// 
        public override CSS.Attribute getRightAttribute()
        {
            return CSS.Attribute.BORDER_RIGHT_COLOR;
        }

        /// 
        public override CSS.Attribute getBottomAttribute()
        {
            return CSS.Attribute.BORDER_BOTTOM_COLOR;
        }

        /// 
        public override CSS.Attribute getLeftAttribute()
        {
            return CSS.Attribute.BORDER_LEFT_COLOR;
        }

        /// 
        public override SingleAttributeValue getParser()
        {
            // All four sides share this one ColorValue.PARSER instance; only the attribute
            // returned for each side differs.
            return ColorValue.PARSER;
        }
    }
}
