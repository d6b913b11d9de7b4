/*
 * Looks up a typed attribute value on a text element, from a CSS attribute, an HTML attribute, or
 * both. Each new finder registers itself in two shared static maps under whichever of its
 * attributes is non-null. A later finder with the same key replaces the earlier one, so getFinder
 * returns the most recent one. Each lookup returns a value only if it is an instance of the
 * configured class, or for CSS lookups the INHERIT marker, and returns null otherwise.
 * getAttributeValue hands the view's element and this finder to StyleResolver, which does the
 * resolution.
 */
using cytanor.html.parser.converter;

namespace cytanor.html.finder
{
    public class GenericFinder : java.lang.Object, AttributeFinder
    {
        /// <summary>
        /// Filled only by the constructor; keyed by CSS attribute, with the finder as the value.
        /// </summary>
        private static java.util.HashMap FINDER_MAP_CSS = new java.util.HashMap();

        private static java.util.HashMap FINDER_MAP_HTML = new java.util.HashMap();

        private css.CSS.Attribute cssAttr;

        private css.HTML.Attribute htmlAttr;

        private java.lang.Class type;

        private bool inherited;

        public static AttributeFinder getFinder(css.CSS.Attribute forAttribute)
        {
            return (AttributeFinder)FINDER_MAP_CSS.get(forAttribute);
        }

        public static AttributeFinder getFinder(css.HTML.Attribute forAttribute)
        {
            return (AttributeFinder)FINDER_MAP_HTML.get(forAttribute);
        }

        public GenericFinder(css.CSS.Attribute cssAttr, css.HTML.Attribute htmlAttr, bool inherited, java.lang.Class type)
        {
            int i = inherited ? 1 : 0;
            this.cssAttr = cssAttr;
            this.htmlAttr = htmlAttr;
            this.inherited = i != 0;
            this.type = type;
            // Registration happens here, so a finder is reachable through getFinder as soon as it
            // exists.
            if (cssAttr != null)
                FINDER_MAP_CSS.put(cssAttr, this);
            if (htmlAttr != null)
                FINDER_MAP_HTML.put(htmlAttr, this);
        }

        public virtual AttributeValue getAttributeValue(javax.swing.text.View view)
        {
            return (AttributeValue)cytanor.html.css.StyleResolver.getAttributeValue(view.getElement(), this);
        }

        public virtual object findStyleAttribute(javax.swing.text.Element element)
        {
            // isDefined checks only this element's own attribute set without resolving through
            // parents, so inherited values are never picked up here.
            if (cssAttr != null && element.getAttributes().isDefined(cssAttr))
            {
                object obj = element.getAttributes().getAttribute(cssAttr);
                // INHERIT is returned even though it is not of the configured type, so callers can
                // tell an explicit inherit apart from an absent value (null).
                if (obj == AttributeValue.INHERIT || type.isInstance(obj))
                    return obj;
            }
            return null;
        }

        public virtual object findCssAttribute(css.Styles styles, javax.swing.text.Element element, bool important)
        {
            int i = important ? 1 : 0;
            object obj;
            // A missing value gives null, which isInstance rejects, so both a missing value and a
            // wrongly typed one come back as null.
            if ((obj = styles.getCssAttribute(element, cssAttr, i != 0)) == AttributeValue.INHERIT || type.isInstance(obj))
                return obj;
            return null;
        }

        public virtual object findCssAttribute(css.Styles styles, javax.swing.text.Element element, bool important, java.util.List matchList)
        {
            int i = important ? 1 : 0;
            object obj;
            if ((obj = styles.getCssAttribute(element, cssAttr, i != 0, matchList)) == AttributeValue.INHERIT || type.isInstance(obj))
                return obj;
            return null;
        }

        public virtual object findHtmlAttribute(javax.swing.text.Element element)
        {
            object obj;
            // HTML values have no INHERIT pass-through; only values of the configured type are
            // returned.
            if (htmlAttr != null && element.getAttributes().isDefined(htmlAttr) && type.isInstance(obj = element.getAttributes().getAttribute(htmlAttr)))
                return obj;
            return null;
        }

        public virtual bool isInherited()
        {
            return inherited;
        }

        /// <summary>
        /// Prefers the CSS name and falls back to the HTML one when there is no CSS attribute.
        /// </summary>
        public override string toString()
        {
            return cssAttr == null ? htmlAttr.toString() : cssAttr.toString();
        }

        public virtual css.CSS.Attribute getCSSAttribute()
        {
            return cssAttr;
        }

        public virtual css.HTML.Attribute getHTMLAttribute()
        {
            return htmlAttr;
        }

        /// <summary>
        /// The interface call forwards to the virtual method, so subclass overrides also apply
        /// through the interface.
        /// </summary>
        object AttributeFinder.getAttributeValue(javax.swing.text.View view)
        {
            return getAttributeValue(view);
        }
    }
}
