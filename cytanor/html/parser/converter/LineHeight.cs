/*
 * Normalizes a line-height value before the LengthUnit base parser reads it. 'inherit' returns the
 * shared INHERIT value, a unitless number becomes a percentage, and 'normal' becomes 1.1em.
 */
namespace cytanor.html.parser.converter
{
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java.lang;
    using java.util;
    using System;

    /// <summary>
    /// Parser for the line-height CSS attribute
    /// </summary>
    public class LineHeight : LengthUnit
    {
        /// 
        internal static LineHeight PARSER;

        /// 
        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            string value = valueStr.ToLower().Trim();
            if (string.Equals("inherit", value, StringComparison.OrdinalIgnoreCase))
            {
                return AttributeValue.INHERIT;
            }
            try
            {
                // A plain number is taken as a multiple of the font size. For example, '1.5'
                // becomes 150 and then '150%'. The int cast truncates, so '1.255' gives '125%'.
                float v = Float.parseFloat(value);
                v *= 100;
                value = Integer.toString((int)v) + '%';
            }
            catch (NumberFormatException e)
            {
            }
            // Values that are not plain numbers, such as '12px' or 'normal', arrive here unchanged
            // because the parse failure is swallowed. 'normal' is then replaced by a fixed length.
            if (value.Equals("normal"))
            {
                value = "1.1em";
            }
            return base.parseCssValue(value, important);
        }

        /// 
        static LineHeight()
        {
            PARSER = new LineHeight();
        }
    }
}
