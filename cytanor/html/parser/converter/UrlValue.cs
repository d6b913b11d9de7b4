/*
 * Holds a URL attribute value as written and resolves it to an absolute java.net.URL against an
 * optional base that is set later through setBase. HTML parsing wraps the raw text unchanged, and
 * CSS parsing returns null, so CSS text is never turned into a value here. PARSER is a shared
 * instance whose parse method returns new objects. Equality ignores the case of the URL and the
 * base URL.
 */
namespace cytanor.html.parser.converter
{
    using System;
    using java.net;

    public class UrlValue : HtmlAttribute
    {
        internal static UrlValue PARSER;
        private string url;
        private java.net.URL baseURL;

        public UrlValue(string value)
        {
            this.setString(value);
            this.url = value;
        }

        public override void setBase(java.net.URL baseURL)
        {
            this.baseURL = baseURL;
        }

        public virtual java.net.URL getAbsoluteURL()
        {
            if ((this.url == null) || this.url.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return null;
            }
            try
            {
                if (this.getBaseURL() != null)
                {
                    return new URL(this.getBaseURL(), this.url);
                }
                return new URL(this.url);
            }
            catch (MalformedURLException)
            {
                return null;
            }
        }

        public virtual string getUrl()
        {
            return this.url;
        }

        private UrlValue()
        {
        }

        public override java.net.URL getBaseURL()
        {
            return this.baseURL;
        }

        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
        {
            UrlValue e = new UrlValue();
            e.setString(value);
            e.url = value;
            return e;
        }

        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            return null;
        }

        /// <summary>
        /// Values are equal when their importance flags match, both URLs are null or both are set,
        /// and the URLs match ignoring case.
        /// </summary>
        public override bool equals(object obj)
        {
            if (((obj == null) || !(obj is UrlValue)))
            {
                return false;
            }
            UrlValue value2 = (UrlValue) obj;
            if (this.isImportant() != value2.isImportant())
            {
                return false;
            }
            if (((this.url != null) && (value2.url == null)) || ((this.url == null) && (value2.url != null)))
            {
                return false;
            }
            if ((this.url != null) && !this.url.ToLower().Equals(value2.url.ToLower()))
            {
                return false;
            }
            return true;
        }

        static UrlValue()
        {
            PARSER = new UrlValue();
        }
    }
}
