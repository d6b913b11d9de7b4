/*
 * Parses src-style values that may be url(...) references or inline data: values. A CSS url(...)
 * value is unwrapped to its inner, unquoted text and marked as CSS so toString wraps it again, and
 * other CSS values go to UriValue. For HTML attributes, data: values become a SrcDataValue and
 * everything else a UrlValue.
 */
namespace cytanor.html.parser.converter
{
    using IKVM.Attributes;
    using IKVM.Runtime;
    using System;

    /// <summary>
    /// Value parser for the src attribute with possible inline data.
    /// </summary>
    public class SrcDataValue : HtmlAttribute
    {
        /// 
        private bool isCSSattribute = false;

        /// 
        public virtual void setRawData(string data)
        {
            setString(data);
        }

        /// 
        public virtual void setCSSattribute(bool isCSSattribute)
        {
            this.isCSSattribute = isCSSattribute;
        }

        /// 
        public override string toString()
        {
            // Only the wrapper is restored; quotes removed while parsing are not. For example,
            // url('a.png') prints as url(a.png).
            return isCSSattribute ? "url(" + base.toString() + ")" : base.toString();
        }

        /// 
        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            string data = valueStr.ToLower();

            // use the original string and not the lowercase copy 'data'
            if (data.StartsWith("url(", StringComparison.Ordinal))
            {
                // The last ')' is used, so parentheses inside the URL are kept. With no ')', pos
                // is -1 and the value falls through to UriValue.
                int pos = valueStr.LastIndexOf(')');
                if (pos > 0)
                {
                    // This skips the four characters of 'url(' and trims, so url( "a.png" ) gives
                    // "a.png" with its quotes still on.
                    string file = valueStr.Substring(4, pos - 4).Trim();
                    if (file.Length >= 2)
                    {
                        char first = file[0];
                        char last = file[file.Length - 1];
                        // Only a matching pair of single or double quotes is removed; a lone or
                        // mismatched quote stays in the text.
                        if (first == last && (first == '\'' || first == '\"'))
                        {
                            file = file.Substring(1, file.Length - 2);
                        }
                    }
                    SrcDataValue value = new SrcDataValue();
                    value.setString(file);
                    value.isCSSattribute = true;
                    return value;
                }
            }
            // Values not in url(...) form are handed to UriValue, whose result is returned (null
            // when it parsed nothing).
            UriValue uri = new UriValue();
            return uri.parseCssValue(valueStr, important);
        }

        /// 
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
        {
            // The data: check is case-sensitive, and null goes to UrlValue. Marking the value as
            // CSS makes toString print url(data:...).
            if (value != null && value.StartsWith("data:", StringComparison.Ordinal))
            {
                SrcDataValue data = new SrcDataValue();
                data.setString(value);
                data.isCSSattribute = true;
                return data;
            }
            return new UrlValue(value);
        }
    }
}
