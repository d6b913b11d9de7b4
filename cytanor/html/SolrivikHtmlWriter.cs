/*
 * Serializes a Swing text Document, or a range of it, to HTML text through AbstractWriter. write()
 * emits the doctype when the whole document is written, then writeNode walks the element tree
 * recursively, with startTag, emptyTag for leaves and endTag producing the markup. init decides
 * between full-document mode and inline mode: a partial range or an explicit parent element
 * selects inline mode, picks a shared ancestor and decides where a span carrying resolved text
 * styles is opened. In inline mode writeAttributes resolves effective CSS values per element and
 * keeps only those that differ from defaults, while full mode copies the stored attributes. All
 * text ends in the overridden output, which entity-encodes characters while the shared flags
 * needEncoding and needSpacesEncoding are set; callers set these flags just before a write and
 * clear them after it.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using javax.swing.text;

namespace cytanor.html
{
    public class SolrivikHtmlWriter : AbstractWriter
    {
        /// <summary>
        /// Set by writeHead, so the head section is produced at most once by that method; a BODY
        /// start tag seen while it is still false makes startTag synthesize a head first.
        /// </summary>
        private bool wasHead;

        /// <summary>
        /// While true, output replaces markup characters and non-ASCII characters with entities;
        /// set around text leaves, attribute values and the title.
        /// </summary>
        private bool needEncoding;

        /// <summary>
        /// Set only for non-preformatted text leaves; lets output turn repeated or leading spaces
        /// into &amp;nbsp;.
        /// </summary>
        private bool needSpacesEncoding;

        /// <summary>
        /// Used in two ways: by the tag methods as "the last thing written ended a line or block",
        /// deciding whether addFormatLine runs, and by output as "the previous character was a
        /// space". Starting true means a space at the very start of text is encoded.
        /// </summary>
        private bool wasSpace = true;

        /// <summary>
        /// When true, writeAttributes resolves effective styles per element, writeAttribute drops
        /// class attributes, and writeHead skips the style block.
        /// </summary>
        private bool inlineMode = false;

        /// <summary>
        /// Read from the document property in inline mode; when true, isToWrite writes every tag
        /// instead of only those inside the shared parent.
        /// </summary>
        private bool writeHierachie = true;

        private bool allowStyleSpan = true;

        /// <summary>
        /// Innermost ancestor that contains the written range, adjusted in init; null in
        /// full-document mode, which is how write() knows to emit a doctype.
        /// </summary>
        private Element sharedParent;

        /// <summary>
        /// When true, the style span is opened right after the BODY start tag instead of at the
        /// shared parent.
        /// </summary>
        private bool writeStyleSpanAfterBody = false;

        /// <summary>
        /// Element whose children the open span encloses; non-null also means the span is already
        /// open, so at most one span is written per writer.
        /// </summary>
        private Element styleSpanParent = null;

        private SolrivikHtmlConfiguration currentConfig;

        /// <summary>
        /// Maps the string form of an IMG SRC value to a replacement string written in its place.
        /// </summary>
        private java.util.Map imageReplaceMap = null;

        /// <summary>
        /// Maps a tag, as stored under NameAttribute, to a java.lang.Boolean that forces whether
        /// that tag is written.
        /// </summary>
        private java.util.Map tagWritingOptionsMap;

        /// <summary>
        /// Exclusive end of the written range; one past the document length when the range reaches
        /// the end, because the root element of a Swing document ends at length + 1.
        /// </summary>
        private int endOffset = 0;

        /// <summary>
        /// Start and end of sharedParent, cached by init for the range checks in isToWrite.
        /// </summary>
        private int sharedParentStartOffset;

        private int sharedParentEnd;

        /// <summary>
        /// Static, so it applies to every writer in the process; when true, attribute names are
        /// written in the order of their string forms.
        /// </summary>
        private static bool sortAttributes;

        private Document document;

        private bool absolutePathMode;

        /// <summary>
        /// Border style and width attributes, used by writeAttributes to keep a default border
        /// width that follows a written visible border style.
        /// </summary>
        private static java.util.Set BORDER_STYLES;

        private static java.util.Set BORDER_WIDTH;

        /// <summary>
        /// CSS properties whose resolved values the style span carries.
        /// </summary>
        private static java.util.List STYLE_SPAN_ATTS;

        /// <summary>
        /// When true, SRC values taken from imageReplaceMap are written without entity encoding.
        /// </summary>
        private bool trustedImagePath;

        /// <summary>
        /// Writes the element's own range and passes the element as the parent, so init uses it as
        /// the shared parent without searching and always selects inline mode.
        /// </summary>
        public SolrivikHtmlWriter(java.io.Writer @out, Element element) : base(@out, element.getDocument(), element.getStartOffset(), element.getEndOffset() - element.getStartOffset())
        {
            init(element.getDocument(), element.getStartOffset(), element.getEndOffset() - element.getStartOffset(), element);
        }

        /// <summary>
        /// Writes the range pos..pos+len; only a range covering the whole document, starting at 0,
        /// gives full-document mode.
        /// </summary>
        public SolrivikHtmlWriter(java.io.Writer @out, Document doc, int pos, int len) : base(@out, doc, pos, len)
        {
            init(doc, pos, len, null);
        }

        /// <summary>
        /// Overrides the mode init chose; it is read only while writing, so it must be set before
        /// write().
        /// </summary>
        public virtual void setInlineMode(bool inlineMode)
        {
            this.inlineMode = inlineMode;
        }

        /// <summary>
        /// Writes nothing when the range is non-empty but no element in it has content; otherwise
        /// writes the doctype, if any, and the tree from the root element of the iteration.
        /// </summary>
        public override void write()
        {
            Element element = getElementIterator().first();
            // getEndOffset is the overridden endOffset, so the test compares against the extended
            // end; an empty range (end <= start) skips the emptiness check and is still written.
            if (getStartOffset() + 1 <= getEndOffset() && isEmpty(element))
            {
                return;
            }
            // sharedParent is null only when init stayed in full-document mode, so partial writes
            // never get a doctype.
            if (sharedParent == null && document is SolrivikHtmlDocument)
            {
                string typeString = ((SolrivikHtmlDocument)document).getDocType().getTypeString();
                if (typeString != null)
                {
                    write(typeString);
                    writeLineSeparator();
                }
            }
            writeNode(element);
        }

        /// <summary>
        /// Entries are consulted in isToWrite after the TBODY rule and before every other rule; a
        /// null value falls through to the remaining rules.
        /// </summary>
        public virtual void setTagWritingOptions(java.util.Map tagWritingOptionsMap)
        {
            this.tagWritingOptionsMap = tagWritingOptionsMap;
        }

        /// <summary>
        /// Keys are matched against the string form of each SRC value; values are cast to string,
        /// so other value types fail the cast.
        /// </summary>
        public virtual void registerImageSRCreplace(java.util.Map imageReplaceMap)
        {
            this.imageReplaceMap = imageReplaceMap;
        }

        public virtual void setTrustedImagePath(bool trustedImagePath)
        {
            this.trustedImagePath = trustedImagePath;
        }

        /// <summary>
        /// Can only clear writeStyleSpanAfterBody, never set it, because that flag is computed once
        /// in init from the value at construction time.
        /// </summary>
        public virtual void setAllowStyleSpan(bool allowStyleSpan)
        {
            this.allowStyleSpan = allowStyleSpan;
            writeStyleSpanAfterBody = (writeStyleSpanAfterBody && allowStyleSpan);
        }

        /// <summary>
        /// Picks the configuration and indent, computes the exclusive end offset and, for a partial
        /// range or a given parent, switches to inline mode and settles the shared parent and the
        /// span placement.
        /// </summary>
        private void init(Document doc, int pos, int len, Element parent)
        {
            document = doc;
            if (doc is SolrivikHtmlDocument)
            {
                currentConfig = ((SolrivikHtmlDocument)doc).getConfiguration();
            }
            else
            {
                currentConfig = SolrivikHtmlConfiguration.getBrowserConfig();
            }
            // Lines are never wrapped, so long text and tags stay on one output line unless
            // addFormatLine breaks them.
            setCanWrapLines(false);
            setCurrentLineLength(0);
            try
            {
                // A property that is not a Number makes the cast throw; the exception is ignored
                // and the default indent space stays.
                java.lang.Number number = (java.lang.Number)doc.getProperty(SolrivikHtmlDocument.PROPERTY_INDENT_SPACE);
                if (number != null)
                {
                    setIndentSpace(number.intValue());
                }
            }
            catch (System.Exception)
            {
            }
            endOffset = pos + len;
            // For example, a 100-character document written from pos 0 with len 100 gives
            // endOffset 101, matching the root element's end, so inRange accepts the root.
            if (endOffset == doc.getLength())
            {
                endOffset++;
            }
            // For example, pos 0 and len 100 on a 100-character document with no parent stays in
            // full mode; pos 5, or len 90, or any parent, selects inline mode.
            if (pos > 0 || len < doc.getLength() || parent != null)
            {
                inlineMode = true;
                // Only the exact value Boolean.TRUE turns hierarchy writing on; a missing property
                // or a string "true" leaves it off.
                writeHierachie = java.lang.Boolean.TRUE.equals(doc.getProperty(SolrivikHtmlDocument.PROPERTY_WRITE_HIERARCHY));
                sharedParent = ((parent == null) ? ElementUtils.findSharedParagraph(pos, len, doc.getDefaultRootElement()) : parent);
                // Climbs past TR, TBODY, THEAD and TFOOT so the shared parent is never a table row
                // or row group; it stops at the first element that is another tag or whose name is
                // not an HTML.Tag.
                while (sharedParent != null)
                {
                    object attribute = sharedParent.getAttributes().getAttribute(StyleConstants.NameAttribute);
                    HTML.Tag tag;
                    if (!(attribute is HTML.Tag))
                    {
                        break;
                    }
                    tag = (HTML.Tag)attribute;
                    bool skipToParent = false;
                    if (tag == HTML.Tag.TR)
                    {
                        skipToParent = true;
                    }
                    else
                    {
                        if (tag == HTML.Tag.TBODY)
                        {
                            skipToParent = true;
                        }
                        else
                        {
                            if (tag == HTML.Tag.THEAD)
                            {
                                skipToParent = true;
                            }
                            else
                            {
                                if (tag == HTML.Tag.TFOOT)
                                {
                                    skipToParent = true;
                                }
                            }
                        }
                    }
                    if (!skipToParent)
                    {
                        break;
                    }
                    sharedParent = sharedParent.getParentElement();
                }
                // Only when no parent was given: climbs while the range starts at the shared
                // parent's start and reaches its end, so a fully selected element is written
                // whole, tag included, by its parent.
                if (parent == null)
                {
                    int parentEnd = sharedParent.getEndOffset();
                    // A paragraph also counts as covered one offset before its end, since its last
                    // character is its closing newline; for example a paragraph 10..21 with pos 10
                    // and endOffset 20 is covered.
                    bool coversEnd = endOffset == parentEnd || (SolrivikHtmlDocument.isParagraph(sharedParent) && endOffset == parentEnd - 1);
                    while (sharedParent != null && sharedParent.getStartOffset() == pos && coversEnd)
                    {
                        sharedParent = sharedParent.getParentElement();
                        parentEnd = sharedParent.getEndOffset();
                        coversEnd = (endOffset == parentEnd || (SolrivikHtmlDocument.isParagraph(sharedParent) && endOffset == parentEnd - 1));
                    }
                }
                sharedParentStartOffset = sharedParent.getStartOffset();
                sharedParentEnd = sharedParent.getEndOffset();
                if (allowStyleSpan)
                {
                    object parentTag = sharedParent.getAttributes().getAttribute(StyleConstants.NameAttribute);
                    // The span goes inside BODY when the shared parent is HTML or BODY, or when
                    // hierarchy mode writes every tag anyway; otherwise it is opened at the shared
                    // parent itself.
                    writeStyleSpanAfterBody = (parentTag == HTML.Tag.HTML || parentTag == HTML.Tag.BODY || writeHierachie);
                }
            }
        }

        /// <summary>
        /// Overrides AbstractWriter so range checks such as inRange use the extended end offset
        /// computed in init.
        /// </summary>
        public override int getEndOffset()
        {
            return endOffset;
        }

        /// <summary>
        /// Returns true for null, for an element outside the range, for a CONTENT leaf marked CR,
        /// and for a branch whose children are all empty; any other leaf, such as an image, counts
        /// as content.
        /// </summary>
        private bool isEmpty(Element elem)
        {
            if (elem != null)
            {
                if (!inRange(elem))
                {
                    return true;
                }
                if (elem.isLeaf())
                {
                    AttributeSet attributes = elem.getAttributes();
                    object attribute = attributes.getAttribute(StyleConstants.NameAttribute);
                    if (attribute == HTML.Tag.CONTENT && attributes.getAttribute("CR") != null)
                    {
                        return true;
                    }
                    return false;
                }
                for (int i = 0; i < elem.getElementCount(); i++)
                {
                    Element child = elem.getElement(i);
                    if (!isEmpty(child))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recursive walk: leaves go to emptyTag, branches get a start tag if isToWrite allows it,
        /// their children one indent level deeper, and a matching end tag; branches with no
        /// children and elements out of range produce nothing.
        /// </summary>
        private void writeNode(Element elem)
        {
            if (elem != null && (elem.isLeaf() || elem.getElementCount() > 0))
            {
                if (!inRange(elem))
                {
                    return;
                }
                if (elem.isLeaf())
                {
                    emptyTag(elem);
                    return;
                }
                bool writeTag = isToWrite(elem);
                bool isHead = elem.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.HEAD;
                if (writeTag)
                {
                    // Captured before startTag because startTag may run writeHead and set wasHead;
                    // a HEAD element met while the head was still pending has then been written
                    // whole by writeHead, so its children are skipped here.
                    bool headPending = !wasHead;
                    // startTag returns true only when it wrote the complete element itself, so no
                    // end tag must follow.
                    writeTag = !startTag(elem);
                    if (isHead && headPending)
                    {
                        return;
                    }
                }
                // Runs after the start tag, so a span opened here sits inside that element's tag.
                sharedParentStart(elem);
                for (int i = 0; i < elem.getElementCount(); i++)
                {
                    Element child = elem.getElement(i);
                    incrIndent();
                    writeNode(child);
                    decrIndent();
                }
                // The span is closed after the children and before the element's own end tag,
                // keeping the nesting balanced.
                if (elem == styleSpanParent)
                {
                    write("</span>");
                }
                if (writeTag)
                {
                    endTag(elem);
                }
            }
        }

        /// <summary>
        /// Writes a leaf: text content through text() with encoding on, other leaves as a lone
        /// start tag with attributes and no end tag; a CONTENT leaf marked CR writes nothing.
        /// </summary>
        protected internal virtual void emptyTag(Element elem)
        {
            AttributeSet attributes = elem.getAttributes();
            object attribute = attributes.getAttribute(StyleConstants.NameAttribute);
            if (attribute == HTML.Tag.CONTENT)
            {
                if (!attributes.isDefined("CR"))
                {
                    needEncoding = true;
                    // Preformatted text keeps its spaces, so only space encoding is left off; the
                    // separator is switched to CR LF so newlines inside it come out as CR LF, then
                    // restored.
                    if (isPreformatted(elem))
                    {
                        string lineSeparator = getLineSeparator();
                        setLineSeparator("\r\n");
                        text(elem);
                        setLineSeparator(lineSeparator);
                    }
                    else
                    {
                        needSpacesEncoding = true;
                        text(elem);
                    }
                    needSpacesEncoding = false;
                    needEncoding = false;
                    return;
                }
            }
            else
            {
                write('<');
                write(java.lang.Object.instancehelper_toString(attribute));
                writeAttributes(attributes);
                write('>');
                // After an inline leaf tag the next start tag does not force a new line.
                wasSpace = false;
            }
        }

        /// <summary>
        /// Decides whether a branch element's tags are written, checking in order the TBODY rule,
        /// the option map, hierarchy mode, STYLE, the shared parent itself, and finally whether the
        /// element lies within the shared parent's range.
        /// </summary>
        private bool isToWrite(Element elem)
        {
            object attribute = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
            if (attribute == HTML.Tag.TBODY)
            {
                // A TBODY carrying nothing but nonessential attributes, the init flag and its name
                // is omitted; its rows are still written by writeNode.
                MutableAttributeSet mutableAttributeSet = ElementUtils.removeNonessentialAttributes(elem.getAttributes(), elem.getParentElement());
                mutableAttributeSet.removeAttribute(SolrivikHtmlDocument.FLAG_INIT);
                mutableAttributeSet.removeAttribute(StyleConstants.NameAttribute);
                if (mutableAttributeSet.getAttributeCount() == 0)
                {
                    return false;
                }
            }
            if (tagWritingOptionsMap != null && tagWritingOptionsMap.get(attribute) != null)
            {
                return ((java.lang.Boolean)tagWritingOptionsMap.get(attribute)).booleanValue();
            }
            if (writeHierachie)
            {
                return true;
            }
            if (attribute == HTML.Tag.STYLE)
            {
                return true;
            }
            // The shared parent's own tag is left out in inline mode; its content is written and
            // its text styles go on the span.
            if (!writeHierachie && sharedParent == elem)
            {
                return false;
            }
            int startOffset = elem.getStartOffset();
            int elemEndOffset = elem.getEndOffset();
            // Elements outside the shared parent's range are ancestors above it and are not
            // written; for example, with the shared parent BODY at 0..50, an HTML element at 0..51
            // is skipped.
            if (startOffset >= sharedParentStartOffset && elemEndOffset <= sharedParentEnd)
            {
                // An element spanning exactly the shared parent's range and related to it is
                // skipped, as is a zero-length element at the shared parent's start that is not
                // related to it.
                if (startOffset == sharedParentStartOffset && elemEndOffset == sharedParentEnd && ElementUtils.isRelated(sharedParent, elem))
                {
                    return false;
                }
                if (startOffset == elemEndOffset && startOffset == sharedParentStartOffset && !ElementUtils.isRelated(elem, sharedParent))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the start tag with its attributes and returns false; only for the first HEAD does
        /// it write the whole head and return true. A BODY met before any head gets a synthesized
        /// head first.
        /// </summary>
        protected internal virtual bool startTag(Element elem)
        {
            AttributeSet attributes = elem.getAttributes();
            object attribute = attributes.getAttribute(StyleConstants.NameAttribute);
            if (attribute == HTML.Tag.HEAD && !wasHead)
            {
                writeHead(elem);
                return true;
            }
            if (attribute == HTML.Tag.BODY && !wasHead)
            {
                writeHead(null);
            }
            // After a line or block end, a new line is started unless the current line is empty or
            // the element is preformatted; otherwise a block tag marks wasSpace so the tag after
            // it starts a new line.
            if (wasSpace && !isLineEmpty())
            {
                if (!isPreformatted(elem))
                {
                    addFormatLine();
                }
            }
            else
            {
                if (isBlockTag(elem))
                {
                    wasSpace = true;
                }
            }
            write('<');
            write(java.lang.Object.instancehelper_toString(attribute));
            writeAttributes(attributes);
            write('>');
            return false;
        }

        /// <summary>
        /// Opens the single style span in inline mode: after the BODY start tag when
        /// writeStyleSpanAfterBody is set, else after the shared parent's start tag; it does
        /// nothing once a span is open.
        /// </summary>
        private void sharedParentStart(Element elem)
        {
            if (!inlineMode || sharedParent == null || styleSpanParent != null)
            {
                return;
            }
            if (writeStyleSpanAfterBody && allowStyleSpan && elem.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.BODY)
            {
                writeStyleSpan(elem);
                styleSpanParent = elem;
                return;
            }
            if (elem == sharedParent && allowStyleSpan)
            {
                writeStyleSpan(elem);
                styleSpanParent = elem;
            }
        }

        /// <summary>
        /// Mirrors startTag's line handling for the closing tag, after the optional &amp;nbsp;
        /// filler for a block holding only a CR leaf.
        /// </summary>
        protected internal virtual void endTag(Element elem)
        {
            AttributeSet attributes = elem.getAttributes();
            object attribute = attributes.getAttribute(StyleConstants.NameAttribute);
            bool isBlock = isBlockTag(elem);
            // An element holding only a CR leaf gets &nbsp;, so an empty block keeps its height.
            // Root-level tags and SolrivikHtmlParser.emptyTags are exempt.
            if (currentConfig.isTransformEmptyBlocks() && elem.getElementCount() == 1)
            {
                Element child = elem.getElement(0);
                if (child.getAttributes().isDefined("CR"))
                {
                    // The filler decision uses the nearest enclosing block of the CR leaf, which
                    // need not be elem itself.
                    Element block = ElementUtils.findNextHigherBlock(child);
                    if (fillIfEmpy(block))
                    {
                        write("&nbsp;");
                        if (isBlock)
                        {
                            wasSpace = false;
                        }
                    }
                }
            }
            if (wasSpace && isBlock)
            {
                if (!isPreformatted(elem))
                {
                    addFormatLine();
                }
            }
            else
            {
                if (isBlock)
                {
                    wasSpace = true;
                }
            }
            write("</");
            write(java.lang.Object.instancehelper_toString(attribute));
            write('>');
        }

        /// <summary>
        /// Collects the resolved values of the STYLE_SPAN_ATTS properties for elem into an
        /// attribute set, which writeAttributes turns into the span's style attribute because the
        /// set is not an Element.
        /// </summary>
        private void writeStyleSpan(Element elem)
        {
            write("<span ");
            SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
            java.util.Iterator iterator = STYLE_SPAN_ATTS.iterator();
            while (iterator.hasNext())
            {
                CSS.Attribute attribute = (CSS.Attribute)iterator.next();
                AttributeFinder finder = GenericFinder.getFinder(attribute);
                if (finder != null)
                {
                    object value = null;
                    if (attribute != CSS.Attribute.FONT_SIZE)
                    {
                        value = StyleResolver.getAttributeValue(elem, finder, attribute != CSS.Attribute.FONT_SIZE);
                    }
                    else
                    {
                        // Font size is taken from the temporary pixel value, converted to points
                        // and rounded; any non-Float value leaves font size out of the span.
                        value = elem.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
                        if (value is java.lang.Float)
                        {
                            value = new FontSize(java.lang.Math.round(LengthUnit.getPTforPX(((java.lang.Float)value).floatValue())));
                        }
                        else
                        {
                            value = null;
                        }
                    }
                    if (value != null)
                    {
                        simpleAttributeSet.addAttribute(attribute, value);
                    }
                }
            }
            writeAttributes(simpleAttributeSet);
            write('>');
        }

        /// <summary>
        /// Writes the attributes of a tag and then, once, a combined style attribute. For an
        /// element in inline mode it emits resolved CSS values that differ from the defaults plus
        /// the element's HTML attributes; otherwise it copies the stored attributes.
        /// </summary>
        protected override void writeAttributes(AttributeSet attrs)
        {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            if (inlineMode && attrs is Element)
            {
                // Inline mode expects the document to be a CssDocument; the defaults come from the
                // stylesheet named "DEFAULT".
                StyleResolver styleResolver = ((CssDocument)document).getStyleResolver();
                Styles styleSheet = styleResolver.getStyleSheet("DEFAULT");
                Element element = (Element)attrs;
                Element parentElement = element.getParentElement();
                object attribute = element.getAttributes().getAttribute(StyleConstants.NameAttribute);
                MutableAttributeSet defaultSet = styleSheet.getDefaultSet(attribute);
                bool borderStyleWritten = false;
                CSS.Attribute[] values = CSS.Attribute.values();
                for (int i = 0; i < values.Length; i++)
                {
                    CSS.Attribute cssAttribute = values[i];
                    AttributeFinder finder = GenericFinder.getFinder(cssAttribute);
                    if (finder == null) continue;
                    // Iterates every known CSS property, resolving the effective value for the
                    // element, not only the values stored on it.
                    object value = StyleResolver.getAttributeValue(element, finder, cssAttribute != CSS.Attribute.FONT_SIZE);
                    if (value == null)
                    {
                        continue;
                    }
                    // A value that is the same object as the element's matching HTML attribute is
                    // skipped, since that attribute is written on its own below.
                    if (finder.getHTMLAttribute() != null && value == element.getAttributes().getAttribute(finder.getHTMLAttribute()))
                    {
                        continue;
                    }
                    object defaultValue = (defaultSet == null) ? null : defaultSet.getAttribute(TemporaryStyle.getAttribute(cssAttribute));
                    object sheetValue = styleSheet.getCssAttribute(element, cssAttribute, false);
                    // A stylesheet value for this element takes precedence over the tag's default
                    // as the value to compare against.
                    defaultValue = ((sheetValue == null) ? defaultValue : sheetValue);
                    bool inherited = finder.isInherited();
                    if (cssAttribute == CSS.Attribute.TEXT_DECORATION)
                    {
                        // Text decoration is compared by its own, non-inherited value and then
                        // handled as non-inherited.
                        value = ((CssDocument)document).getStyleResolver().getAttributeValueNonInherit(element, finder);
                        if (value == null)
                        {
                            continue;
                        }
                        inherited = false;
                    }
                    // A non-inherited value equal to its default is dropped, except a border width
                    // that follows a visible border style written earlier with no width since;
                    // writing that width clears the marker.
                    if ((!finder.isInherited() || parentElement == null) && java.lang.Object.instancehelper_equals(value, defaultValue))
                    {
                        if (!BORDER_WIDTH.contains(cssAttribute))
                        {
                            continue;
                        }
                        if (!borderStyleWritten)
                        {
                            continue;
                        }
                        borderStyleWritten = false;
                    }
                    // An inherited value is dropped when it equals the default or, with no
                    // default, the parent's resolved value; for example a color equal to the
                    // parent's is not repeated.
                    if (inherited && (java.lang.Object.instancehelper_equals(value, defaultValue) || (defaultValue == null && parentElement != null && java.lang.Object.instancehelper_equals(value, StyleResolver.getAttributeValue(parentElement, finder)))))
                    {
                        continue;
                    }
                    if (BORDER_STYLES.contains(cssAttribute) && ((BorderStyleValue)value).getStyle() != BorderStyleValue.NONE)
                    {
                        borderStyleWritten = true;
                    }
                    if (BORDER_WIDTH.contains(cssAttribute))
                    {
                        borderStyleWritten = false;
                    }
                    writeStyleAttribute(stringBuilder, cssAttribute, value);
                }
                // Known CSS attributes stored on the element are already covered by the loop
                // above; only unknown CSS attributes and HTML attributes other than style are
                // taken from the stored set.
                java.util.Enumeration enumeration = attrs.getAttributeNames();
                if (sortAttributes)
                {
                    enumeration = getSortedEnumeration(enumeration);
                }
                while (enumeration.hasMoreElements())
                {
                    object name = enumeration.nextElement();
                    if (name is CSS.UnknownAttribute)
                    {
                        object styleValue = attrs.getAttribute(name);
                        writeStyleAttribute(stringBuilder, name, styleValue);
                    }
                    else if ((name is HTML.Attribute && name != HTML.Attribute.STYLE) || name is HTML.UnknownAttribute)
                    {
                        object attributeValue = attrs.getAttribute(name);
                        writeAttribute(name, attributeValue, true);
                    }
                }
            }
            else
            {
                java.util.Enumeration enumeration = attrs.getAttributeNames();
                if (sortAttributes)
                {
                    enumeration = getSortedEnumeration(enumeration);
                }
                while (enumeration.hasMoreElements())
                {
                    object name = enumeration.nextElement();
                    // In this branch stored CSS attributes are gathered into the style string, and
                    // internal markers, tag names, the style attribute and the "CR" and "/" flags
                    // are never written as attributes.
                    if (name is CSS.Attribute || name is CSS.UnknownAttribute)
                    {
                        writeStyleAttribute(stringBuilder, name, attrs.getAttribute(name));
                        continue;
                    }
                    if (!(name is HTML.Tag) && !(name is StyleConstants) && !(name is TemporaryStyle.Attribute) && name != SolrivikHtmlDocument.ATTRIBUTES_RESOLVED && name != HTML.Attribute.STYLE && !"CR".Equals(name) && !"/".Equals(name))
                    {
                        object attributeValue = attrs.getAttribute(name);
                        bool encode = true;
                        if (name == HTML.Attribute.SRC && imageReplaceMap != null)
                        {
                            string text = (string)imageReplaceMap.get(java.lang.Object.instancehelper_toString(attributeValue));
                            if (text != null)
                            {
                                attributeValue = text;
                                // A replaced SRC is written unencoded only when the image path is
                                // marked trusted.
                                encode = !trustedImagePath;
                            }
                        }
                        writeAttribute(name, attributeValue, encode);
                    }
                }
            }
            if (stringBuilder.length() > 0)
            {
                writeAttribute("style", stringBuilder, true);
            }
            // A "/" attribute of Boolean.TRUE writes a slash just before the closing '>', giving a
            // self-closing tag.
            if (attrs.getAttribute("/") == java.lang.Boolean.TRUE)
            {
                write('/');
            }
        }

        private bool isPreformatted(Element elem)
        {
            // Only the three listed white-space value codes count as preformatted.
            WhiteSpace attributeValue = (WhiteSpace)StyleResolver.getAttributeValue(elem, AttributeFinder.WHITE_SPACE);
            return attributeValue.getValue() switch
            {
                1 => true,
                3 => true,
                4 => true,
                _ => false,
            };
        }

        /// <summary>
        /// Writes a complete head section: the children of the root's first HEAD element except
        /// STYLE and text, then the title and, in full-document mode, the style sheets regenerated
        /// from the resolver.
        /// </summary>
        private void writeHead(Element elem)
        {
            wasHead = true;
            addFormatLine();
            write("<head>");
            incrIndent();
            addFormatLine();
            Element head = null;
            Element defaultRootElement = getDocument().getDefaultRootElement();
            for (int i = 0; i < defaultRootElement.getElementCount(); i++)
            {
                Element child = defaultRootElement.getElement(i);
                if (child.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.HEAD)
                {
                    head = child;
                    break;
                }
            }
            if (head != null)
            {
                for (int j = 0; j < head.getElementCount(); j++)
                {
                    Element headChild = head.getElement(j);
                    // A BadLocationException while writing one head child skips that child and
                    // continues with the next.
                    try
                    {
                        object attribute = headChild.getAttributes().getAttribute(StyleConstants.NameAttribute);
                        if (attribute != HTML.Tag.STYLE && attribute != HTML.Tag.CONTENT)
                        {
                            writeNode(headChild);
                            addFormatLine();
                        }
                    }
                    catch (BadLocationException)
                    {
                    }
                }
            }
            writeTitle();
            if (!inlineMode)
            {
                writeStyles();
            }
            decrIndent();
            addFormatLine();
            write("</head>");
        }

        /// <summary>
        /// Breaks and indents the line only when indent space is positive, but always sets
        /// wasSpace, so with zero indent the output stays on one line while the tag state still
        /// advances.
        /// </summary>
        private void addFormatLine()
        {
            if (getIndentSpace() > 0)
            {
                writeLineSeparator();
                indent();
            }
            wasSpace = true;
        }

        protected internal virtual bool isBlockTag(Element elem)
        {
            return SolrivikHtmlParser.breaksFlow(elem);
        }

        /// <summary>
        /// False for the parser's empty tags and for HTML, HEAD, META, SCRIPT and BODY; true for
        /// every other tag and for names that are not tags.
        /// </summary>
        private bool fillIfEmpy(Element elem)
        {
            object attribute = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
            if (SolrivikHtmlParser.emptyTags.contains(attribute))
            {
                return false;
            }
            if (attribute is HTML.Tag)
            {
                if (attribute == HTML.Tag.HTML || attribute == HTML.Tag.HEAD || attribute == HTML.Tag.META || attribute == HTML.Tag.SCRIPT || attribute == HTML.Tag.BODY)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Appends "name:value;" to the style string; null becomes "none", and quotes are turned
        /// into spaces so the value cannot end the style attribute, e.g. 'Times New Roman' becomes
        /// " Times New Roman ".
        /// </summary>
        private void writeStyleAttribute(java.lang.StringBuilder styles, object att, object value)
        {
            styles.append(att);
            styles.append(':');
            string text = (value == null) ? null : java.lang.Object.instancehelper_toString(value);
            styles.append((text == null) ? "none" : text.Replace('"', ' ').Replace('\'', ' '));
            if (value is AttributeValue && ((AttributeValue)value).isImportant())
            {
                styles.append(" !important");
            }
            styles.append(';');
        }

        /// <summary>
        /// Sorts names by their string forms; equal strings get "_" appended until unique, so both
        /// survive, e.g. two names printing "color" become keys "color" and "color_".
        /// </summary>
        private java.util.Enumeration getSortedEnumeration(java.util.Enumeration e)
        {
            java.util.HashMap hashMap = new java.util.HashMap();
            while (e.hasMoreElements())
            {
                object element = e.nextElement();
                string key = java.lang.Object.instancehelper_toString(element);
                while (hashMap.containsKey(key))
                {
                    key = key + "_";
                }
                hashMap.put(key, element);
            }
            java.util.TreeSet treeSet = new java.util.TreeSet(hashMap.keySet());
            java.util.Vector vector = new java.util.Vector(hashMap.size());
            java.util.Iterator iterator = treeSet.iterator();
            while (iterator.hasNext())
            {
                string key = (string)iterator.next();
                vector.add(hashMap.get(key));
            }
            return vector.elements();
        }

        /// <summary>
        /// Writes one name="value" pair; in inline mode class is dropped entirely, and an
        /// EmptyValue or an AttributeValue that asks not to write its value gives the bare name.
        /// </summary>
        private void writeAttribute(object name, object value, bool encode)
        {
            if (inlineMode && name == HTML.Attribute.CLASS)
            {
                return;
            }
            write(' ');
            write(java.lang.Object.instancehelper_toString(name));
            if (value is EmptyValue)
            {
                return;
            }
            if (value is AttributeValue && !((AttributeValue)value).isWriteValue())
            {
                return;
            }
            // In absolute path mode a URL value is resolved against the document base and written
            // in external form; setBase changes the UrlValue held by the attribute set, and if no
            // absolute URL results the value is written as it was.
            if (absolutePathMode && value is UrlValue)
            {
                UrlValue urlValue = (UrlValue)value;
                if (document is SolrivikHtmlDocument)
                {
                    urlValue.setBase(((SolrivikHtmlDocument)document).getBase());
                }
                java.net.URL absoluteURL = urlValue.getAbsoluteURL();
                if (absoluteURL != null)
                {
                    value = absoluteURL.toExternalForm();
                }
            }
            write("=\"");
            needEncoding = encode;
            write(java.lang.Object.instancehelper_toString(value));
            needEncoding = false;
            write('"');
        }

        private void writeTitle()
        {
            // Writes an encoded title element only when the "title" property has a non-empty
            // string form.
            object title = document.getProperty("title");
            if (title != null && java.lang.Object.instancehelper_toString(title).Length > 0)
            {
                write("<title>");
                incrIndent();
                addFormatLine();
                needEncoding = true;
                write(java.lang.Object.instancehelper_toString(title));
                needEncoding = false;
                decrIndent();
                addFormatLine();
                write("</title>");
                addFormatLine();
            }
        }

        /// <summary>
        /// Writes external style sources as link elements, then one style element holding each
        /// internal source's rules, wrapping media selector sources in "selector { ... }"; nothing
        /// is written when the sheet has no rules.
        /// </summary>
        private void writeStyles()
        {
            // Runs only in full-document mode, and assumes a SolrivikHtmlDocument.
            SolrivikHtmlDocument solrivikHtmlDocument = (SolrivikHtmlDocument)getDocument();
            Styles styles = solrivikHtmlDocument.getStyleResolver().getStyles();
            int ruleCount = styles.getRuleCount();
            if (ruleCount == 0)
            {
                return;
            }
            java.util.Iterator externalSources = styles.getSourceIdentifiers().iterator();
            while (externalSources.hasNext())
            {
                object sourceIdentifier = externalSources.next();
                if (styles.isExternal(sourceIdentifier))
                {
                    addFormatLine();
                    write("<link rel=\"stylesheet\" type=\"text/css\" href=\"");
                    write(java.lang.Object.instancehelper_toString(sourceIdentifier));
                    write("\">");
                }
            }
            addFormatLine();
            write("<style>");
            incrIndent();
            java.util.Iterator internalSources = styles.getSourceIdentifiers().iterator();
            while (internalSources.hasNext())
            {
                object sourceIdentifier2 = internalSources.next();
                if (styles.isExternal(sourceIdentifier2))
                {
                    continue;
                }
                bool isMedia = sourceIdentifier2 is CssParser.MediaSelector;
                if (isMedia)
                {
                    addFormatLine();
                    write(java.lang.Object.instancehelper_toString(sourceIdentifier2));
                    write(" {");
                    incrIndent();
                }
                java.util.List entries = styles.getEntries(sourceIdentifier2);
                if (entries == null || entries.size() == 0)
                {
                    if (isMedia)
                    {
                        decrIndent();
                        addFormatLine();
                        write("}");
                    }
                    continue;
                }
                java.util.Iterator iterator = entries.iterator();
                while (iterator.hasNext())
                {
                    Styles.StyleSheetEntry styleSheetEntry = (Styles.StyleSheetEntry)iterator.next();
                    addFormatLine();
                    write(styleSheetEntry.getSelector());
                    AttributeSet attributess = styleSheetEntry.getAttributess();
                    // A rule without attributes is written as its bare selector with no braces.
                    if (attributess.getAttributeCount() == 0)
                    {
                        continue;
                    }
                    write(" { ");
                    java.util.Enumeration enumeration = attributess.getAttributeNames();
                    if (sortAttributes)
                    {
                        enumeration = getSortedEnumeration(enumeration);
                    }
                    while (enumeration.hasMoreElements())
                    {
                        object name = enumeration.nextElement();
                        if (name is CSS.Attribute || name is CSS.UnknownAttribute)
                        {
                            write(java.lang.Object.instancehelper_toString(name));
                            write(':');
                            object value = attributess.getAttribute(name);
                            // Values here are written without entity encoding, since needEncoding
                            // is off.
                            write(java.lang.Object.instancehelper_toString(value));
                            if (value is AttributeValue && ((AttributeValue)value).isImportant())
                            {
                                write(" !important");
                            }
                            write("; ");
                        }
                    }
                    write("}");
                }
                if (isMedia)
                {
                    decrIndent();
                    addFormatLine();
                    write("}");
                }
            }
            decrIndent();
            addFormatLine();
            write("</style>");
        }

        /// <summary>
        /// Every write path ends here. Without encoding the chunk passes through; with it, plain
        /// runs are buffered from pending and flushed before each replacement, so order is kept,
        /// e.g. "a&lt;b" goes out as "a", "&amp;lt;", "b".
        /// </summary>
        protected override void output(char[] chars, int start, int length)
        {
            if (!needEncoding)
            {
                base.output(chars, start, length);
                return;
            }
            java.io.Writer writer = getWriter();
            int pending = start;
            int end = length + start;
            for (int i = start; i < end; i++)
            {
                string text = null;
                int ch = chars[i];
                switch (ch)
                {
                    case 9:
                    case 10:
                    case 13:
                        break;
                    case 160:
                        text = "&nbsp;";
                        break;
                    case 60:
                        text = "&lt;";
                        break;
                    case 34:
                        text = "&quot;";
                        break;
                    case 62:
                        text = "&gt;";
                        break;
                    case 38:
                        text = "&amp;";
                        break;
                    // With space encoding on, a space right after another space, or at the start
                    // of a text run, becomes &nbsp;. Collapsing whitespace would otherwise drop
                    // it. For example, "a  b" becomes "a &nbsp;b".
                    case 32:
                        if (needSpacesEncoding && wasSpace)
                        {
                            text = "&nbsp;";
                        }
                        break;
                    default:
                        // Control characters other than tab, LF and CR, and everything above 127,
                        // become numeric references, e.g. 233 becomes "&#233;".
                        if (ch >= 32 && ch <= 127)
                        {
                            break;
                        }
                        if (i > pending)
                        {
                            base.output(chars, pending, i - pending);
                        }
                        pending = i + 1;
                        writer.write("&#");
                        // A high surrogate followed by another char in this chunk is joined into
                        // one code point. For example, high 0xD83D and low 0xDE00 give ((0x3D <<
                        // 10) | 0x200) + 65536 = 128512, written "&#128512;". The low char is not
                        // checked to be a surrogate. A high surrogate at the chunk end is written
                        // by its own value.
                        if (ch >= 55296 && ch <= 56319 && i + 1 < end)
                        {
                            pending++;
                            i++;
                            int low = chars[i];
                            int codePoint = (((ch & 0x3FF) << 10) | (low & 0x3FF)) + 65536;
                            writer.write(java.lang.String.valueOf(codePoint));
                        }
                        else
                        {
                            writer.write(java.lang.String.valueOf(ch));
                        }
                        writer.write(59);
                        break;
                }
                if (text != null)
                {
                    if (i > pending)
                    {
                        base.output(chars, pending, i - pending);
                    }
                    pending = i + 1;
                    writer.write(text);
                }
                // wasSpace tracks the previous char only while spaces are encoded, so consecutive
                // spaces can alternate between plain and &nbsp;.
                if (needSpacesEncoding)
                {
                    wasSpace = (ch == 32);
                }
            }
            // Flushes the plain run left after the last replacement.
            if (pending < end)
            {
                base.output(chars, pending, end - pending);
            }
        }

        /// <summary>
        /// Static: changes attribute ordering for every writer, including the styles block.
        /// </summary>
        public static void setSorted(bool sorted)
        {
            sortAttributes = sorted;
        }

        public virtual void setAbsolutePathMode(bool absolutePathMode)
        {
            this.absolutePathMode = absolutePathMode;
        }

        public virtual java.util.Map getTagWritingOptions()
        {
            return tagWritingOptionsMap;
        }

        /// <summary>
        /// Sorting is on when the system property "sortAttributes" equals "true" in any case; if
        /// reading the property is denied, it stays off.
        /// </summary>
        static SolrivikHtmlWriter()
        {
            sortAttributes = false;
            BORDER_STYLES = new BorderStyleSet();
            BORDER_WIDTH = new BorderWidthSet();
            STYLE_SPAN_ATTS = new StyleSpanAttributeList();
            try
            {
                if (java.lang.String.instancehelper_equalsIgnoreCase("true", java.lang.System.getProperty("sortAttributes")))
                {
                    sortAttributes = true;
                }
            }
            catch (java.lang.SecurityException)
            {
                sortAttributes = false;
            }
        }

        /// <summary>
        /// The four per-side border style properties.
        /// </summary>
        internal sealed class BorderStyleSet : java.util.HashSet
        {
            internal BorderStyleSet()
            {
                add(CSS.Attribute.BORDER_BOTTOM_STYLE);
                add(CSS.Attribute.BORDER_TOP_STYLE);
                add(CSS.Attribute.BORDER_LEFT_STYLE);
                add(CSS.Attribute.BORDER_RIGHT_STYLE);
            }
        }

        /// <summary>
        /// The four per-side border width properties.
        /// </summary>
        internal sealed class BorderWidthSet : java.util.HashSet
        {
            internal BorderWidthSet()
            {
                add(CSS.Attribute.BORDER_BOTTOM_WIDTH);
                add(CSS.Attribute.BORDER_TOP_WIDTH);
                add(CSS.Attribute.BORDER_LEFT_WIDTH);
                add(CSS.Attribute.BORDER_RIGHT_WIDTH);
            }
        }

        /// <summary>
        /// Text-related properties that writeStyleSpan resolves for the span; a property without a
        /// finder is skipped there.
        /// </summary>
        internal sealed class StyleSpanAttributeList : java.util.ArrayList
        {
            internal StyleSpanAttributeList()
            {
                add(CSS.Attribute.COLOR);
                add(CSS.Attribute.DIRECTION);
                add(CSS.Attribute.FONT_FAMILY);
                add(CSS.Attribute.FONT_SIZE);
                add(CSS.Attribute.FONT_STYLE);
                add(CSS.Attribute.FONT_VARIANT);
                add(CSS.Attribute.FONT_WEIGHT);
                add(CSS.Attribute.LETTER_SPACING);
                add(CSS.Attribute.LINE_HEIGHT);
                add(CSS.Attribute.TEXT_DECORATION);
                add(CSS.Attribute.TEXT_INDENT);
                add(CSS.Attribute.TEXT_TRANSFORM);
                add(CSS.Attribute.VERTICAL_ALIGN);
                add(CSS.Attribute.WHITE_SPACE);
                add(CSS.Attribute.WORD_SPACING);
            }
        }
    }
}
