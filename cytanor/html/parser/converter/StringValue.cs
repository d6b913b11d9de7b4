/*
 * Wraps CSS or HTML attribute text unchanged in a StringValue, keeping the important flag for CSS
 * values. Equality compares that flag and the stored text, and two null texts count as equal.
 * PARSER is a shared instance with no text that gives access to the parse methods.
 */
namespace cytanor.html.parser.converter
{
    using IKVM.Attributes;
    using IKVM.Runtime;
    using System;

    /// <summary>
    /// The value for a CSS-Style attributes with a string content. The string will not modified.
    /// </summary>
    internal class StringValue : HtmlAttribute
    {

        /// 
        internal static StringValue PARSER;

        /// 
        private string value;

        /// 
        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            // No text is rejected, so this parser never returns null.
            StringValue value = new StringValue(valueStr);
            value.setImportant(important);
            return value;
        }

        /// 
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
        {
            return parseCssValue(value, false);
        }

        /// 
        public override bool equals(object obj)
        {
            if (obj == null || !(obj is StringValue))
            {
                return false;
            }
            StringValue other = (StringValue)obj;
            if (isImportant() != other.isImportant())
            {
                return false;
            }
            // The null cases are settled first, so value.Equals below runs only when both texts
            // are non-null.
            if (value == null && other.value == null)
            {
                return true;
            }
            if ((value == null && other.value != null) || (value != null && other.value == null))
            {
                return false;
            }
            return value.Equals(other.value);
        }

        /// <summary>
        /// Leaves value null. Within this class it is called only for PARSER.
        /// </summary>
        private StringValue()
        {
        }

        /// <summary>
        /// Stores the text both in the field that equals compares and through setString.
        /// </summary>
        public StringValue(string value)
        {
            this.value = value;
            setString(value);
        }

        /// 
        static StringValue()
        {
            PARSER = new StringValue();
        }
    }
}
