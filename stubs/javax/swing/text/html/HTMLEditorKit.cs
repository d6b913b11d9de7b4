// Stand-in for javax.swing.text.html.HTMLEditorKit, HTMLDocument, StyleSheet and CSS: HTML is read into a styled document (paragraphs of attributed runs) and written back as simple HTML.
using global::System.Collections.Generic;

namespace javax.swing.text.html
{
    public partial class HTMLEditorKit : StyledEditorKit, javax.accessibility.Accessible
    {
        public const string DEFAULT_CSS = "default.css";
        public const string BOLD_ACTION = "html-bold-action", ITALIC_ACTION = "html-italic-action", PARA_INDENT_LEFT = "html-para-indent-left",
            PARA_INDENT_RIGHT = "html-para-indent-right", FONT_CHANGE_BIGGER = "html-font-bigger", FONT_CHANGE_SMALLER = "html-font-smaller",
            COLOR_ACTION = "html-color-action", LOGICAL_STYLE_ACTION = "html-logical-style-action", IMG_ALIGN_TOP = "html-image-align-top",
            IMG_ALIGN_MIDDLE = "html-image-align-middle", IMG_ALIGN_BOTTOM = "html-image-align-bottom", IMG_BORDER = "html-image-border";
        private static StyleSheet defaultStyles;
        private static Parser defaultParser;
        private bool autoFormSubmission = true;
        /// <summary>
        /// Both cursors stay null until set in this stub; Swing's kit starts with the default
        /// cursor and the hand cursor.
        /// </summary>
        private java.awt.Cursor defaultCursor, linkCursor;

        public HTMLEditorKit() { }
        protected HTMLEditorKit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getContentType() => "text/html";
        public override ViewFactory getViewFactory() => new HTMLFactory();
        public override Document createDefaultDocument()
        {
            StyleSheet styles = getStyleSheet();
            var ss = new StyleSheet();
            ss.addStyleSheet(styles);
            var doc = new HTMLDocument(ss);
            doc.setParser(getParser());
            doc.setAsynchronousLoadPriority(4);
            doc.setTokenThreshold(100);
            return doc;
        }
        public override void read(java.io.Reader @in, Document doc, int pos)
        {
            if (doc is HTMLDocument hdoc)
            {
                Parser p = getParser();
                if (p == null) throw new java.io.IOException("Can't load parser");
                if (pos > doc.getLength()) throw new BadLocationException("Invalid location", pos);
                ParserCallback receiver = hdoc.getReader(pos);
                object desc = doc.getProperty("IgnoreCharsetDirective");
                p.parse(@in, receiver, desc != null && desc is java.lang.Boolean b && b.booleanValue());
                receiver.flush();
            }
            else base.read(@in, doc, pos);
        }
        public virtual void insertHTML(HTMLDocument doc, int offset, string html, int popDepth, int pushDepth, HTML.Tag insertTag)
        {
            if (offset > doc.getLength()) throw new BadLocationException("Invalid location", offset);
            Parser p = getParser();
            if (p == null) throw new java.io.IOException("Can't load parser");
            ParserCallback receiver = doc.getReader(offset, popDepth, pushDepth, insertTag);
            p.parse(new java.io.StringReader(html), receiver, true);
            receiver.flush();
        }
        public override void write(java.io.Writer @out, Document doc, int pos, int len)
        {
            if (doc is HTMLDocument)
            {
                var w = new HTMLWriter(@out, (HTMLDocument)doc, pos, len);
                w.write();
            }
            else base.write(@out, doc, pos, len);
        }
        /// <summary>
        /// Only the base installation runs in this stub; Swing's kit also adds its LinkController
        /// as mouse and mouse-motion listener on the editor, and deinstall removes it again.
        /// </summary>
        public override void install(javax.swing.JEditorPane c) { base.install(c); }
        public override void deinstall(javax.swing.JEditorPane c) { base.deinstall(c); }
        public virtual void setStyleSheet(StyleSheet s) => defaultStyles = s;
        /// <summary>
        /// The fallback sheet is empty in this stub; Swing loads the rules of default.css into it.
        /// </summary>
        public virtual StyleSheet getStyleSheet() => defaultStyles ??= new StyleSheet();
        /// <summary>
        /// No HTML actions are added in this stub; Swing appends its own actions, such as the
        /// insert-HTML actions, to the base list.
        /// </summary>
        public override javax.swing.Action[] getActions() => TextAction.augmentList(base.getActions(), new javax.swing.Action[0]);
        protected override void createInputAttributes(Element element, MutableAttributeSet set)
        {
            set.removeAttributes(set);
            set.addAttributes(element.getAttributes());
            set.removeAttribute(StyleConstants.ComposedTextAttribute);
            object o = set.getAttribute(StyleConstants.NameAttribute);
            if (o is HTML.Tag tag)
            {
                if (tag == HTML.Tag.IMG) { set.removeAttribute(HTML.Attribute.SRC); set.removeAttribute(HTML.Attribute.HEIGHT); set.removeAttribute(HTML.Attribute.WIDTH); set.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT); }
                else if (tag == HTML.Tag.HR || tag == HTML.Tag.BR) set.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
                else if (tag == HTML.Tag.COMMENT) { set.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT); set.removeAttribute(HTML.Attribute.COMMENT); }
                else if (tag == HTML.Tag.INPUT) { set.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT); set.removeAttribute(HTML.Tag.INPUT); }
                else if (tag is HTML.UnknownTag) { set.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT); set.removeAttribute(HTML.Attribute.ENDTAG); }
            }
        }
        public override MutableAttributeSet getInputAttributes() => base.getInputAttributes();
        public virtual void setDefaultCursor(java.awt.Cursor cursor) => defaultCursor = cursor;
        public virtual java.awt.Cursor getDefaultCursor() => defaultCursor;
        public virtual void setLinkCursor(java.awt.Cursor cursor) => linkCursor = cursor;
        public virtual java.awt.Cursor getLinkCursor() => linkCursor;
        public virtual bool isAutoFormSubmission() => autoFormSubmission;
        public virtual void setAutoFormSubmission(bool isAuto) => autoFormSubmission = isAuto;
        public override object clone()
        {
            var o = (HTMLEditorKit)base.clone();
            return o;
        }
        protected virtual Parser getParser() => defaultParser ??= new parser.ParserDelegator();
        /// <summary>
        /// Always null in this stub; Swing builds an accessible context for the installed editor.
        /// </summary>
        public virtual javax.accessibility.AccessibleContext getAccessibleContext() => null;

        public partial class LinkController : java.awt.@event.MouseAdapter, java.awt.@event.MouseMotionListener, java.io.Serializable.__Interface
        {
            /// <summary>
            /// Mouse events do nothing in this stub's controller, since it overrides none of the
            /// adapter's methods; Swing's controller activates links on clicks in a non-editable
            /// editor. Here a link always fires a plain HyperlinkEvent, while Swing also handles
            /// image maps and sends HTMLFrameHyperlinkEvent for frame documents.
            /// </summary>
            protected virtual void activateLink(int pos, javax.swing.JEditorPane editor)
            {
                Document doc = editor.getDocument();
                if (doc is HTMLDocument hdoc)
                {
                    Element e = hdoc.getCharacterElement(pos);
                    if (e.getAttributes().getAttribute(HTML.Tag.A) is AttributeSet a && a.getAttribute(HTML.Attribute.HREF) is string href)
                    {
                        java.net.URL u;
                        try { u = new java.net.URL(hdoc.getBase(), href); } catch (java.net.MalformedURLException) { u = null; }
                        editor.fireHyperlinkUpdate(new javax.swing.@event.HyperlinkEvent(editor, javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED, u, href, e));
                    }
                }
            }
        }

        public abstract partial class Parser : java.lang.Object
        {
            public abstract void parse(java.io.Reader r, ParserCallback cb, bool ignoreCharSet);
        }

        public partial class ParserCallback : java.lang.Object
        {
            public static readonly object IMPLIED = "_implied_";
            public virtual void flush() { }
            public virtual void handleText(char[] data, int pos) { }
            public virtual void handleComment(char[] data, int pos) { }
            public virtual void handleStartTag(HTML.Tag t, MutableAttributeSet a, int pos) { }
            public virtual void handleEndTag(HTML.Tag t, int pos) { }
            public virtual void handleSimpleTag(HTML.Tag t, MutableAttributeSet a, int pos) { }
            public virtual void handleError(string errorMsg, int pos) { }
            public virtual void handleEndOfLineString(string eol) { }
        }

        public partial class HTMLFactory : java.lang.Object, ViewFactory
        {
            /// <summary>
            /// Views are chosen by element name only in this stub, so all other elements get a
            /// vertical BoxView; Swing chooses by HTML tag and builds views such as images, tables,
            /// lists and form controls.
            /// </summary>
            public virtual View create(Element elem)
            {
                string kind = elem.getName();
                if (kind == AbstractDocument.ContentElementName) return new LabelView(elem);
                if (kind == AbstractDocument.ParagraphElementName) return new ParagraphView(elem);
                if (kind == StyleConstants.ComponentElementName) return new ComponentView(elem);
                if (kind == StyleConstants.IconElementName) return new IconView(elem);
                return new BoxView(elem, View.Y_AXIS);
            }
        }

        public abstract partial class HTMLTextAction : StyledTextAction
        {
            public HTMLTextAction(string name) : base(name) { }
            protected HTMLTextAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            protected virtual HTMLDocument getHTMLDocument(javax.swing.JEditorPane e) => e.getDocument() as HTMLDocument ?? throw new java.lang.IllegalArgumentException("document must be HTMLDocument");
            protected virtual HTMLEditorKit getHTMLEditorKit(javax.swing.JEditorPane e) => e.getEditorKit() as HTMLEditorKit ?? throw new java.lang.IllegalArgumentException("EditorKit must be HTMLEditorKit");
            protected virtual Element[] getElementsAt(HTMLDocument doc, int offset)
            {
                var list = new List<Element>();
                for (Element e = doc.getDefaultRootElement(); e != null; e = e.isLeaf() ? null : e.getElement(e.getElementIndex(offset))) list.Add(e);
                return list.ToArray();
            }
            protected virtual int elementCountToTag(HTMLDocument doc, int offset, HTML.Tag tag)
            {
                int depth = -1;
                for (Element e = doc.getCharacterElement(offset); e != null; e = e.getParentElement())
                {
                    if (e.getAttributes().getAttribute(StyleConstants.NameAttribute) == tag) return depth;
                    depth++;
                }
                return -1;
            }
            protected virtual Element findElementMatchingTag(HTMLDocument doc, int offset, HTML.Tag tag)
            {
                for (Element e = doc.getCharacterElement(offset); e != null; e = e.getParentElement())
                    if (e.getAttributes().getAttribute(StyleConstants.NameAttribute) == tag) return e;
                return null;
            }
        }

        public partial class InsertHTMLTextAction : HTMLTextAction
        {
            protected string html;
            protected HTML.Tag parentTag, addTag, alternateParentTag, alternateAddTag;
            public InsertHTMLTextAction(string name, string html, HTML.Tag parentTag, HTML.Tag addTag) : this(name, html, parentTag, addTag, null, null) { }
            public InsertHTMLTextAction(string name, string html, HTML.Tag parentTag, HTML.Tag addTag, HTML.Tag alternateParentTag, HTML.Tag alternateAddTag) : base(name)
            {
                this.html = html; this.parentTag = parentTag; this.addTag = addTag; this.alternateParentTag = alternateParentTag; this.alternateAddTag = alternateAddTag;
            }
            protected InsertHTMLTextAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            protected virtual void insertHTML(javax.swing.JEditorPane editor, HTMLDocument doc, int offset, string html, int popDepth, int pushDepth, HTML.Tag addTag)
            {
                try { getHTMLEditorKit(editor).insertHTML(doc, offset, html, popDepth, pushDepth, addTag); }
                catch (java.io.IOException ioe) { throw new java.lang.RuntimeException("Unable to insert: " + ioe); }
                catch (BadLocationException ble) { throw new java.lang.RuntimeException("Unable to insert: " + ble); }
            }
            /// <summary>
            /// parentTag and the alternate tags are not used in this stub: the HTML always goes in
            /// at the selection start with no elements popped or pushed, while Swing finds the
            /// matching parent element and computes the depths from it.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent ae)
            {
                javax.swing.JEditorPane editor = getEditor(ae);
                if (editor == null) return;
                HTMLDocument doc = getHTMLDocument(editor);
                int offset = editor.getSelectionStart();
                insertHTML(editor, doc, offset, html, 0, 0, addTag);
            }
        }
    }

    public partial class HTMLDocument : DefaultStyledDocument
    {
        public const string AdditionalComments = "AdditionalComments";
        private java.net.URL @base;
        private bool preservesUnknownTags = true;
        private int tokenThreshold = int.MaxValue;
        private HTMLEditorKit.Parser parser;
        private bool frameDocument;

        public HTMLDocument() : this(new GapContent(BUFFER_SIZE_DEFAULT), new StyleSheet()) { }
        public HTMLDocument(StyleSheet styles) : this(new GapContent(BUFFER_SIZE_DEFAULT), styles) { }
        public HTMLDocument(Content c, StyleSheet styles) : base(c, styles) { }
        protected HTMLDocument(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Swing's version also takes the StreamDescriptionProperty as base URL when it is a URL;
        /// this stub does not.
        /// </summary>
        public virtual HTMLEditorKit.ParserCallback getReader(int pos) => new HTMLReader(this, pos);
        /// <summary>
        /// popDepth, pushDepth and insertTag are ignored in this stub, so this reader inserts like
        /// the one-argument overload; Swing uses them to close and open elements around the
        /// insertion.
        /// </summary>
        public virtual HTMLEditorKit.ParserCallback getReader(int pos, int popDepth, int pushDepth, HTML.Tag insertTag) => new HTMLReader(this, pos);
        public virtual java.net.URL getBase() => @base;
        public virtual void setBase(java.net.URL u) { @base = u; getStyleSheet().setBase(u); }
        public virtual void setTokenThreshold(int n) => tokenThreshold = n;
        public virtual int getTokenThreshold() => tokenThreshold;
        public virtual void setPreservesUnknownTags(bool preservesTags) => preservesUnknownTags = preservesTags;
        public virtual bool getPreservesUnknownTags() => preservesUnknownTags;
        public virtual void setParser(HTMLEditorKit.Parser parser) { this.parser = parser; putProperty("__PARSER__", null); }
        /// <summary>
        /// With no parser set, this stub returns a new ParserDelegator; Swing returns the
        /// __PARSER__ property or the set parser, which can be null, and its setInnerHTML and
        /// related methods then throw IllegalStateException.
        /// </summary>
        public virtual HTMLEditorKit.Parser getParser() => parser ?? new parser.ParserDelegator();
        public virtual StyleSheet getStyleSheet() => (StyleSheet)getAttributeContext();
        public virtual Iterator getIterator(HTML.Tag t) => t.isBlock() ? null : new LeafIterator(t, this);
        protected override Element createLeafElement(Element parent, AttributeSet a, int p0, int p1) => new RunElement(this, parent, a, p0, p1);
        protected override Element createBranchElement(Element parent, AttributeSet a) => new BlockElement(this, parent, a);
        /// <summary>
        /// Empty in this stub; Swing updates the target frame's source from the event.
        /// </summary>
        public virtual void processHTMLFrameHyperlinkEvent(HTMLFrameHyperlinkEvent e) { }
        public virtual Element getElement(string id) => id == null ? null : getElement(getDefaultRootElement(), HTML.Attribute.ID, id, true);
        public virtual Element getElement(Element e, object attribute, object value) => getElement(e, attribute, value, true);
        private Element getElement(Element e, object attribute, object value, bool searchLeafAttributes)
        {
            AttributeSet attr = e.getAttributes();
            if (attr != null && attr.isDefined(attribute) && java.lang.Object.instancehelper_equals(value, attr.getAttribute(attribute))) return e;
            if (!e.isLeaf())
                for (int counter = 0, maxCounter = e.getElementCount(); counter < maxCounter; counter++)
                {
                    Element retValue = getElement(e.getElement(counter), attribute, value, searchLeafAttributes);
                    if (retValue != null) return retValue;
                }
            else if (searchLeafAttributes && attr != null)
                for (java.util.Enumeration names = attr.getAttributeNames(); names.hasMoreElements();)
                    if (attr.getAttribute(names.nextElement()) is AttributeSet nested && nested.isDefined(attribute) && java.lang.Object.instancehelper_equals(value, nested.getAttribute(attribute))) return e;
            return null;
        }
        private void InsertHtml(int offset, string html)
        {
            var reader = new HTMLReader(this, offset);
            getParser().parse(new java.io.StringReader(html), reader, true);
            reader.flush();
        }
        /// <summary>
        /// Swing replaces the element's children with the parsed elements; here the element's text,
        /// except its last character, is removed and the HTML is parsed as flat text at the start
        /// offset.
        /// </summary>
        public virtual void setInnerHTML(Element elem, string htmlText)
        {
            if (elem != null && elem.isLeaf()) throw new java.lang.IllegalArgumentException("Can not set inner HTML of a leaf");
            if (elem == null || htmlText == null) return;
            int start = elem.getStartOffset(), end = elem.getEndOffset();
            if (end - 1 > start) remove(start, end - 1 - start);
            InsertHtml(start, htmlText);
        }
        public virtual void setOuterHTML(Element elem, string htmlText)
        {
            if (elem == null || htmlText == null) return;
            int start = elem.getStartOffset(), end = global::System.Math.Min(elem.getEndOffset(), getLength());
            if (end > start) remove(start, end - start);
            InsertHtml(start, htmlText);
        }
        /// <summary>
        /// A leaf element is accepted here and by insertBeforeEnd; Swing rejects a leaf with
        /// IllegalArgumentException in both.
        /// </summary>
        public virtual void insertAfterStart(Element elem, string htmlText) { if (elem != null && htmlText != null) InsertHtml(elem.getStartOffset(), htmlText); }
        public virtual void insertBeforeEnd(Element elem, string htmlText) { if (elem != null && htmlText != null) InsertHtml(global::System.Math.Max(elem.getStartOffset(), global::System.Math.Min(elem.getEndOffset() - 1, getLength())), htmlText); }
        public virtual void insertBeforeStart(Element elem, string htmlText) { if (elem != null && htmlText != null) InsertHtml(elem.getStartOffset(), htmlText); }
        public virtual void insertAfterEnd(Element elem, string htmlText) { if (elem != null && htmlText != null) InsertHtml(global::System.Math.Min(elem.getEndOffset(), getLength()), htmlText); }
        protected override void insertUpdate(DefaultDocumentEvent chng, AttributeSet attr)
        {
            if (attr == null) attr = contentAttributeSet;
            else if (attr.isDefined(StyleConstants.ComposedTextAttribute)) ((MutableAttributeSet)attr).addAttributes(contentAttributeSet);
            if (attr.isDefined(IMPLIED_CR)) ((MutableAttributeSet)attr).removeAttribute(IMPLIED_CR);
            base.insertUpdate(chng, attr);
        }
        private static readonly AttributeSet contentAttributeSet = CreateContentAttributes();
        private static AttributeSet CreateContentAttributes() { var a = new SimpleAttributeSet(); a.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT); return a; }
        internal const string IMPLIED_CR = "CR";
        protected override void fireChangedUpdate(javax.swing.@event.DocumentEvent e) => base.fireChangedUpdate(e);
        protected override void fireUndoableEditUpdate(javax.swing.@event.UndoableEditEvent e) => base.fireUndoableEditUpdate(e);
        internal bool IsFrameDocument => frameDocument;

        public abstract partial class Iterator : java.lang.Object
        {
            public abstract AttributeSet getAttributes();
            public abstract void next();
            public abstract bool isValid();
            public abstract int getStartOffset();
            public abstract int getEndOffset();
            public abstract HTML.Tag getTag();
        }

        /// <summary>
        /// Each matching leaf is a separate step in this stub; Swing's iterator joins adjacent
        /// leaves with equal attributes for the tag into one range.
        /// </summary>
        private sealed class LeafIterator : Iterator
        {
            private readonly HTML.Tag tag;
            private readonly List<Element> matches = new List<Element>();
            private int index;
            public LeafIterator(HTML.Tag t, Document doc)
            {
                tag = t;
                Collect(doc.getDefaultRootElement());
            }
            private void Collect(Element e)
            {
                if (e.isLeaf()) { if (e.getAttributes().getAttribute(tag) is AttributeSet) matches.Add(e); return; }
                for (int i = 0; i < e.getElementCount(); i++) Collect(e.getElement(i));
            }
            public override AttributeSet getAttributes() => index < matches.Count ? (AttributeSet)matches[index].getAttributes().getAttribute(tag) : null;
            public override int getStartOffset() => index < matches.Count ? matches[index].getStartOffset() : -1;
            public override int getEndOffset() => index < matches.Count ? matches[index].getEndOffset() : -1;
            public override void next() => index++;
            public override bool isValid() => index < matches.Count;
            public override HTML.Tag getTag() => tag;
        }

        public partial class BlockElement : BranchElement
        {
            public BlockElement(HTMLDocument doc, Element parent, AttributeSet a) : base(doc, parent, a) { }
            protected BlockElement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            public override string getName() => getAttribute(StyleConstants.NameAttribute) is object o ? java.lang.Object.instancehelper_toString(o) : base.getName();
            public override AttributeSet getResolveParent() => null;
        }

        public partial class RunElement : LeafElement
        {
            public RunElement(HTMLDocument doc, Element parent, AttributeSet a, int offs0, int offs1) : base(doc, parent, a, offs0, offs1) { }
            protected RunElement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            public override string getName() => getAttribute(StyleConstants.NameAttribute) is object o ? java.lang.Object.instancehelper_toString(o) : base.getName();
            public override AttributeSet getResolveParent() => null;
        }

        // Receives parser callbacks and inserts the text with the attributes of its enclosing tags; blocks end in a newline.
        public partial class HTMLReader : HTMLEditorKit.ParserCallback
        {
            private readonly HTMLDocument doc;
            private int offset;
            private readonly List<(HTML.Tag tag, SimpleAttributeSet attrs)> inline = new List<(HTML.Tag, SimpleAttributeSet)>();
            private bool inBody, inTitle, inStyle, atBlockStart = true;
            private readonly global::System.Text.StringBuilder styleText = new global::System.Text.StringBuilder();

            public HTMLReader(HTMLDocument doc, int offset) { this.doc = doc; this.offset = offset; }
            private SimpleAttributeSet RunAttributes(HTML.Tag nameTag)
            {
                var a = new SimpleAttributeSet();
                foreach (var (tag, attrs) in inline) a.addAttribute(tag, attrs.copyAttributes());
                a.addAttribute(StyleConstants.NameAttribute, nameTag);
                return a;
            }
            private void Insert(string text, HTML.Tag nameTag)
            {
                doc.insertString(offset, text, RunAttributes(nameTag));
                offset += text.Length;
            }
            public override void handleText(char[] data, int pos)
            {
                if (inTitle) { doc.putProperty(Document.__Fields.TitleProperty, new string(data)); return; }
                if (inStyle) { styleText.Append(data); return; }
                if (!inBody) return;
                string t = new string(data);
                if (atBlockStart) t = t.TrimStart(' ');
                if (t.Length == 0) return;
                Insert(t, HTML.Tag.CONTENT);
                atBlockStart = false;
            }
            public override void handleComment(char[] data, int pos) { if (inStyle) styleText.Append(data); }
            public override void handleStartTag(HTML.Tag t, MutableAttributeSet a, int pos)
            {
                if (t == HTML.Tag.BODY) { inBody = true; return; }
                if (t == HTML.Tag.TITLE) { inTitle = true; return; }
                if (t == HTML.Tag.STYLE) { inStyle = true; return; }
                if (!inBody) return;
                // Block and flow-breaking tags only end the current line here; Swing's reader
                // creates a branch element for the tag, so headings, lists and tables keep their
                // structure there.
                if (t.isBlock() || t.breaksFlow()) { BreakBlock(); return; }
                var attrs = new SimpleAttributeSet(a);
                doc.getStyleSheet().TranslateTag(t, attrs);
                inline.Add((t, attrs));
            }
            public override void handleEndTag(HTML.Tag t, int pos)
            {
                if (t == HTML.Tag.TITLE) { inTitle = false; return; }
                if (t == HTML.Tag.STYLE) { inStyle = false; doc.getStyleSheet().addRule(styleText.ToString()); styleText.Clear(); return; }
                if (t == HTML.Tag.BODY) { inBody = false; return; }
                if (!inBody) return;
                if (t.isBlock() || t.breaksFlow()) { BreakBlock(); return; }
                for (int i = inline.Count - 1; i >= 0; i--) if (inline[i].tag == t) { inline.RemoveAt(i); break; }
            }
            public override void handleSimpleTag(HTML.Tag t, MutableAttributeSet a, int pos)
            {
                if (!inBody)
                {
                    if (t == HTML.Tag.BASE && a.getAttribute(HTML.Attribute.HREF) is string href)
                        try { doc.setBase(new java.net.URL(doc.getBase(), href)); } catch (java.net.MalformedURLException) { }
                    return;
                }
                if (t == HTML.Tag.BR) { Insert("\n", HTML.Tag.BR); atBlockStart = true; return; }
                if (t == HTML.Tag.HR) { BreakBlock(); Insert(" ", HTML.Tag.HR); BreakBlock(); return; }
                var attrs = new SimpleAttributeSet(a);
                attrs.addAttribute(StyleConstants.NameAttribute, t);
                doc.insertString(offset, " ", attrs);
                offset++;
                atBlockStart = false;
            }
            private void BreakBlock()
            {
                if (atBlockStart) return;
                Insert("\n", HTML.Tag.CONTENT);
                atBlockStart = true;
            }
            /// <summary>
            /// Text goes into the document as each callback arrives, so nothing is pending here;
            /// Swing's reader buffers element specs and applies them in flush.
            /// </summary>
            public override void flush() { }
        }
    }

    public partial class HTMLFrameHyperlinkEvent : javax.swing.@event.HyperlinkEvent
    {
        private readonly string targetFrame;
        public HTMLFrameHyperlinkEvent(object source, EventType type, java.net.URL targetURL, string targetFrame) : base(source, type, targetURL) { this.targetFrame = targetFrame; }
        public HTMLFrameHyperlinkEvent(object source, EventType type, java.net.URL targetURL, string desc, string targetFrame) : base(source, type, targetURL, desc) { this.targetFrame = targetFrame; }
        public HTMLFrameHyperlinkEvent(object source, EventType type, java.net.URL targetURL, Element sourceElement, string targetFrame) : base(source, type, targetURL, null, sourceElement) { this.targetFrame = targetFrame; }
        public HTMLFrameHyperlinkEvent(object source, EventType type, java.net.URL targetURL, string desc, Element sourceElement, string targetFrame) : base(source, type, targetURL, desc, sourceElement) { this.targetFrame = targetFrame; }
        public virtual string getTarget() => targetFrame;
    }

    // Writes a document read from HTML back out: paragraphs become <p>, runs keep their inline tags.
    public partial class HTMLWriter : java.lang.Object
    {
        private readonly java.io.Writer @out;
        private readonly HTMLDocument doc;
        private readonly int pos, len;
        public HTMLWriter(java.io.Writer w, HTMLDocument doc) : this(w, doc, 0, doc.getLength()) { }
        public HTMLWriter(java.io.Writer w, HTMLDocument doc, int pos, int len) { @out = w; this.doc = doc; this.pos = pos; this.len = len; }
        /// <summary>
        /// Only top-level paragraphs, as p, and inline tags with their HTML attributes are written
        /// in this stub; Swing's writer keeps the document's block tags, head elements, styles and
        /// indentation.
        /// </summary>
        public virtual void write()
        {
            var sb = new global::System.Text.StringBuilder("<html>\n  <head>\n");
            if (doc.getProperty(Document.__Fields.TitleProperty) is string title) sb.Append("    <title>").Append(global::System.Net.WebUtility.HtmlEncode(title)).Append("</title>\n");
            sb.Append("  </head>\n  <body>\n");
            Element root = doc.getDefaultRootElement();
            int end = pos + len;
            for (int i = 0; i < root.getElementCount(); i++)
            {
                Element para = root.getElement(i);
                if (para.getEndOffset() <= pos || para.getStartOffset() >= end) continue;
                sb.Append("    <p>");
                for (int j = 0; j < para.getElementCount(); j++)
                {
                    Element run = para.getElement(j);
                    int p0 = global::System.Math.Max(pos, run.getStartOffset()), p1 = global::System.Math.Min(end, run.getEndOffset());
                    if (p1 <= p0) continue;
                    string text = doc.getText(p0, p1 - p0).TrimEnd('\n');
                    AttributeSet a = run.getAttributes();
                    var tags = new List<HTML.Tag>();
                    for (java.util.Enumeration e = a.getAttributeNames(); e.hasMoreElements();) if (e.nextElement() is HTML.Tag t && !t.isBlock() && t != HTML.Tag.CONTENT) tags.Add(t);
                    object name = a.getAttribute(StyleConstants.NameAttribute);
                    if (name == HTML.Tag.BR) { sb.Append("<br>"); continue; }
                    foreach (var t in tags) sb.Append('<').Append(t).Append(Attrs(a.getAttribute(t) as AttributeSet)).Append('>');
                    sb.Append(global::System.Net.WebUtility.HtmlEncode(text));
                    for (int k = tags.Count - 1; k >= 0; k--) sb.Append("</").Append(tags[k]).Append('>');
                }
                sb.Append("</p>\n");
            }
            sb.Append("  </body>\n</html>\n");
            @out.write(sb.ToString());
            @out.flush();
        }
        private static string Attrs(AttributeSet a)
        {
            if (a == null) return "";
            var sb = new global::System.Text.StringBuilder();
            for (java.util.Enumeration e = a.getAttributeNames(); e.hasMoreElements();)
            {
                object k = e.nextElement();
                if (k is HTML.Attribute) sb.Append(' ').Append(k).Append("=\"").Append(global::System.Net.WebUtility.HtmlEncode(java.lang.Object.instancehelper_toString(a.getAttribute(k)))).Append('"');
            }
            return sb.ToString();
        }
    }

    public partial class StyleSheet : StyleContext
    {
        private java.net.URL @base;
        private readonly List<StyleSheet> linkedStyleSheets = new List<StyleSheet>();
        private readonly Dictionary<string, SimpleAttributeSet> rules = new Dictionary<string, SimpleAttributeSet>();
        private int baseFontSize = 4;
        private static readonly int[] sizeMap = { 8, 10, 12, 14, 18, 24, 36 };

        public StyleSheet() { }
        /// <summary>
        /// Only the tag's name is looked up in this stub; Swing also matches the element's
        /// ancestors, class and id against the selectors.
        /// </summary>
        public virtual Style getRule(HTML.Tag t, Element e) => getRule(t.toString());
        /// <summary>
        /// Selectors match only as exact lowercased text here, and linked sheets' rules overwrite
        /// this sheet's equal keys; Swing resolves selectors by specificity.
        /// </summary>
        public virtual Style getRule(string selector)
        {
            Style style = addStyle(selector, null);
            if (rules.TryGetValue(selector.Trim().ToLowerInvariant(), out SimpleAttributeSet a)) style.addAttributes(a);
            foreach (var ss in linkedStyleSheets) if (ss.rules.TryGetValue(selector.Trim().ToLowerInvariant(), out SimpleAttributeSet b)) style.addAttributes(b);
            return style;
        }
        public virtual void addRule(string rule)
        {
            if (rule == null) return;
            // Rules are split with regular expressions in this stub; Swing reads them with a full
            // CSS parser.
            rule = global::System.Text.RegularExpressions.Regex.Replace(rule, @"/\*.*?\*/", "", global::System.Text.RegularExpressions.RegexOptions.Singleline);
            foreach (global::System.Text.RegularExpressions.Match m in global::System.Text.RegularExpressions.Regex.Matches(rule, @"([^{}]+)\{([^}]*)\}"))
            {
                AttributeSet decl = getDeclaration(m.Groups[2].Value);
                foreach (string sel in m.Groups[1].Value.Split(','))
                {
                    string key = sel.Trim().ToLowerInvariant();
                    if (key.Length == 0) continue;
                    if (!rules.TryGetValue(key, out SimpleAttributeSet set)) rules[key] = set = new SimpleAttributeSet();
                    set.addAttributes(decl);
                }
            }
        }
        public virtual AttributeSet getDeclaration(string decl)
        {
            var a = new SimpleAttributeSet();
            if (decl == null) return a;
            foreach (string part in decl.Split(';'))
            {
                int colon = part.IndexOf(':');
                if (colon <= 0) continue;
                string name = part.Substring(0, colon).Trim().ToLowerInvariant(), value = part.Substring(colon + 1).Trim();
                CSS.Attribute key = CSS.getAttribute(name);
                // Values stay raw strings and shorthand properties such as margin or font are not
                // expanded in this stub; Swing converts values into its CSS value objects and
                // expands shorthands.
                if (key != null) a.addAttribute(key, value);
            }
            return a;
        }
        /// <summary>
        /// The ref argument is unused here; Swing's parser resolves relative imports against it.
        /// </summary>
        public virtual void loadRules(java.io.Reader @in, java.net.URL @ref)
        {
            var sb = new global::System.Text.StringBuilder();
            char[] buf = new char[4096];
            int n;
            while ((n = @in.read(buf, 0, buf.Length)) > 0) sb.Append(buf, 0, n);
            addRule(sb.ToString());
        }
        /// <summary>
        /// The element's own attributes are returned in this stub; Swing returns a set that also
        /// resolves the style sheet's rules for the view.
        /// </summary>
        public virtual AttributeSet getViewAttributes(View v) => v.getElement().getAttributes();
        public override void removeStyle(string nm) { base.removeStyle(nm); rules.Remove(nm.Trim().ToLowerInvariant()); }
        public virtual void addStyleSheet(StyleSheet ss) { if (ss != null && !linkedStyleSheets.Contains(ss)) linkedStyleSheets.Insert(0, ss); }
        public virtual void removeStyleSheet(StyleSheet ss) => linkedStyleSheets.Remove(ss);
        public virtual StyleSheet[] getStyleSheets() => linkedStyleSheets.Count == 0 ? null : linkedStyleSheets.ToArray();
        public virtual void importStyleSheet(java.net.URL url)
        {
            // Errors from opening or reading the URL propagate in this stub; Swing swallows them
            // and leaves the sheet without those rules.
            java.io.InputStream @is = url.openStream();
            try { loadRules(new java.io.InputStreamReader(@is), url); } finally { @is.close(); }
        }
        public virtual void setBase(java.net.URL @base) => this.@base = @base;
        public virtual java.net.URL getBase() => @base;
        public virtual void addCSSAttribute(MutableAttributeSet attr, CSS.Attribute key, string value) => attr.addAttribute(key, value);
        /// <summary>
        /// The value is stored as a raw string and true is always returned here; Swing converts it
        /// to a CSS value and returns false when that fails.
        /// </summary>
        public virtual bool addCSSAttributeFromHTML(MutableAttributeSet attr, CSS.Attribute key, string value) { attr.addAttribute(key, value); return true; }
        /// <summary>
        /// Only style, color, bgcolor, face and align are translated in this stub; Swing also maps
        /// attributes such as size, width, border and cellpadding.
        /// </summary>
        public virtual AttributeSet translateHTMLToCSS(AttributeSet htmlAttrSet)
        {
            var a = new SimpleAttributeSet();
            if (htmlAttrSet.getAttribute(HTML.Attribute.STYLE) is string style) a.addAttributes(getDeclaration(style));
            if (htmlAttrSet.getAttribute(HTML.Attribute.COLOR) is string color) a.addAttribute(CSS.Attribute.COLOR, color);
            if (htmlAttrSet.getAttribute(HTML.Attribute.BGCOLOR) is string bg) a.addAttribute(CSS.Attribute.BACKGROUND_COLOR, bg);
            if (htmlAttrSet.getAttribute(HTML.Attribute.FACE) is string face) a.addAttribute(CSS.Attribute.FONT_FAMILY, face);
            if (htmlAttrSet.getAttribute(HTML.Attribute.ALIGN) is string align) a.addAttribute(CSS.Attribute.TEXT_ALIGN, align);
            return a;
        }
        internal void TranslateTag(HTML.Tag t, MutableAttributeSet attrs)
        {
            if (t == HTML.Tag.B || t == HTML.Tag.STRONG) StyleConstants.setBold(attrs, true);
            else if (t == HTML.Tag.I || t == HTML.Tag.EM) StyleConstants.setItalic(attrs, true);
            else if (t == HTML.Tag.U) StyleConstants.setUnderline(attrs, true);
            else if (t == HTML.Tag.S || t == HTML.Tag.STRIKE) StyleConstants.setStrikeThrough(attrs, true);
            else if (t == HTML.Tag.SUB) StyleConstants.setSubscript(attrs, true);
            else if (t == HTML.Tag.SUP) StyleConstants.setSuperscript(attrs, true);
            attrs.addAttributes(translateHTMLToCSS(attrs));
        }
        /// <summary>
        /// Only the StyleConstants font attributes are used here; Swing also reads the CSS
        /// font-family, font-size, font-weight and font-style values.
        /// </summary>
        public override java.awt.Font getFont(AttributeSet a) => base.getFont(a);
        public override java.awt.Color getForeground(AttributeSet a) => a.getAttribute(CSS.Attribute.COLOR) is string s ? stringToColor(s) ?? base.getForeground(a) : base.getForeground(a);
        public override java.awt.Color getBackground(AttributeSet a) => a.getAttribute(CSS.Attribute.BACKGROUND_COLOR) is string s ? stringToColor(s) : null;
        public virtual void setBaseFontSize(int sz) => baseFontSize = sz < 1 ? 0 : sz > 7 ? 7 : sz;
        public virtual void setBaseFontSize(string size)
        {
            if (size == null) return;
            if (size.StartsWith("+")) setBaseFontSize(baseFontSize + int.Parse(size.Substring(1)));
            else if (size.StartsWith("-")) setBaseFontSize(baseFontSize - int.Parse(size.Substring(1)));
            else setBaseFontSize(int.Parse(size));
        }
        public static int getIndexOfSize(float pt)
        {
            for (int i = 0; i < sizeMap.Length; i++) if (pt <= sizeMap[i]) return i + 1;
            return sizeMap.Length;
        }
        public virtual float getPointSize(int index) => sizeMap[global::System.Math.Max(0, global::System.Math.Min(sizeMap.Length - 1, index - 1))];
        public virtual float getPointSize(string size)
        {
            if (size == null) return 0;
            int relSize = baseFontSize;
            if (size.StartsWith("+")) relSize += int.Parse(size.Substring(1));
            else if (size.StartsWith("-")) relSize -= int.Parse(size.Substring(1));
            else relSize = int.Parse(size);
            return getPointSize(relSize);
        }
        public virtual java.awt.Color stringToColor(string str)
        {
            if (str == null) return null;
            str = str.Trim();
            if (str.Length == 0) return java.awt.Color.black;
            if (str.StartsWith("rgb(", global::System.StringComparison.OrdinalIgnoreCase) && str.EndsWith(")"))
            {
                string[] p = str.Substring(4, str.Length - 5).Split(',');
                if (p.Length == 3 && int.TryParse(p[0].Trim(), out int r) && int.TryParse(p[1].Trim(), out int g) && int.TryParse(p[2].Trim(), out int b)) return new java.awt.Color(r, g, b);
                return null;
            }
            string hex = str[0] == '#' ? str.Substring(1) : str;
            if ((hex.Length == 6 || hex.Length == 3) && int.TryParse(hex, global::System.Globalization.NumberStyles.HexNumber, null, out int rgb))
            {
                if (hex.Length == 3) rgb = ((rgb >> 8 & 0xF) * 0x110000) | ((rgb >> 4 & 0xF) * 0x1100) | ((rgb & 0xF) * 0x11);
                return new java.awt.Color(rgb);
            }
            switch (str.ToLowerInvariant())
            {
                case "black": return new java.awt.Color(0, 0, 0);
                case "silver": return new java.awt.Color(192, 192, 192);
                case "gray": return new java.awt.Color(128, 128, 128);
                case "white": return new java.awt.Color(255, 255, 255);
                case "maroon": return new java.awt.Color(128, 0, 0);
                case "red": return new java.awt.Color(255, 0, 0);
                case "purple": return new java.awt.Color(128, 0, 128);
                case "fuchsia": return new java.awt.Color(255, 0, 255);
                case "green": return new java.awt.Color(0, 128, 0);
                case "lime": return new java.awt.Color(0, 255, 0);
                case "olive": return new java.awt.Color(128, 128, 0);
                case "yellow": return new java.awt.Color(255, 255, 0);
                case "navy": return new java.awt.Color(0, 0, 128);
                case "blue": return new java.awt.Color(0, 0, 255);
                case "teal": return new java.awt.Color(0, 128, 128);
                case "aqua": return new java.awt.Color(0, 255, 255);
                case "orange": return new java.awt.Color(255, 165, 0);
                default: return null;
            }
        }
    }

    public partial class CSS : java.lang.Object, java.io.Serializable.__Interface
    {
        private static Dictionary<string, Attribute> attributeMap;

        public sealed partial class Attribute : java.lang.Object
        {
            private readonly string name, defaultValue;
            private readonly bool inherited;
            private Attribute(string name, string defaultValue, bool inherited) { this.name = name; this.defaultValue = defaultValue; this.inherited = inherited; }
            public override string toString() => name;
            public string getDefaultValue() => defaultValue;
            public bool isInherited() => inherited;

            public static readonly Attribute BACKGROUND = new("background", null, false), BACKGROUND_ATTACHMENT = new("background-attachment", "scroll", false),
                BACKGROUND_COLOR = new("background-color", "transparent", false), BACKGROUND_IMAGE = new("background-image", "none", false),
                BACKGROUND_POSITION = new("background-position", null, false), BACKGROUND_REPEAT = new("background-repeat", "repeat", false),
                BORDER = new("border", null, false), BORDER_BOTTOM = new("border-bottom", null, false), BORDER_BOTTOM_COLOR = new("border-bottom-color", null, false),
                BORDER_BOTTOM_STYLE = new("border-bottom-style", "none", false), BORDER_BOTTOM_WIDTH = new("border-bottom-width", "medium", false),
                BORDER_COLOR = new("border-color", null, false), BORDER_LEFT = new("border-left", null, false), BORDER_LEFT_COLOR = new("border-left-color", null, false),
                BORDER_LEFT_STYLE = new("border-left-style", "none", false), BORDER_LEFT_WIDTH = new("border-left-width", "medium", false),
                BORDER_RIGHT = new("border-right", null, false), BORDER_RIGHT_COLOR = new("border-right-color", null, false),
                BORDER_RIGHT_STYLE = new("border-right-style", "none", false), BORDER_RIGHT_WIDTH = new("border-right-width", "medium", false),
                BORDER_STYLE = new("border-style", "none", false), BORDER_TOP = new("border-top", null, false), BORDER_TOP_COLOR = new("border-top-color", null, false),
                BORDER_TOP_STYLE = new("border-top-style", "none", false), BORDER_TOP_WIDTH = new("border-top-width", "medium", false),
                BORDER_WIDTH = new("border-width", "medium", false), CLEAR = new("clear", "none", false), COLOR = new("color", "black", true),
                DISPLAY = new("display", "block", false), FLOAT = new("float", "none", false), FONT = new("font", null, true), FONT_FAMILY = new("font-family", null, true),
                FONT_SIZE = new("font-size", "medium", true), FONT_STYLE = new("font-style", "normal", true), FONT_VARIANT = new("font-variant", "normal", true),
                FONT_WEIGHT = new("font-weight", "normal", true), HEIGHT = new("height", "auto", false), LETTER_SPACING = new("letter-spacing", "normal", true),
                LINE_HEIGHT = new("line-height", "normal", true), LIST_STYLE = new("list-style", null, true), LIST_STYLE_IMAGE = new("list-style-image", "none", true),
                LIST_STYLE_POSITION = new("list-style-position", "outside", true), LIST_STYLE_TYPE = new("list-style-type", "disc", true),
                MARGIN = new("margin", null, false), MARGIN_BOTTOM = new("margin-bottom", "0", false), MARGIN_LEFT = new("margin-left", "0", false),
                MARGIN_RIGHT = new("margin-right", "0", false), MARGIN_TOP = new("margin-top", "0", false), PADDING = new("padding", null, false),
                PADDING_BOTTOM = new("padding-bottom", "0", false), PADDING_LEFT = new("padding-left", "0", false), PADDING_RIGHT = new("padding-right", "0", false),
                PADDING_TOP = new("padding-top", "0", false), TEXT_ALIGN = new("text-align", null, true), TEXT_DECORATION = new("text-decoration", "none", true),
                TEXT_INDENT = new("text-indent", "0", true), TEXT_TRANSFORM = new("text-transform", "none", true), VERTICAL_ALIGN = new("vertical-align", "baseline", false),
                WORD_SPACING = new("word-spacing", "normal", true), WHITE_SPACE = new("white-space", "normal", true), WIDTH = new("width", "auto", false),
                BORDER_SPACING = new("border-spacing", "0", true), CAPTION_SIDE = new("caption-side", "left", true);
            internal static readonly Attribute[] allAttributes =
            {
                BACKGROUND, BACKGROUND_ATTACHMENT, BACKGROUND_COLOR, BACKGROUND_IMAGE, BACKGROUND_POSITION, BACKGROUND_REPEAT, BORDER, BORDER_BOTTOM,
                BORDER_BOTTOM_COLOR, BORDER_BOTTOM_STYLE, BORDER_BOTTOM_WIDTH, BORDER_COLOR, BORDER_LEFT, BORDER_LEFT_COLOR, BORDER_LEFT_STYLE, BORDER_LEFT_WIDTH,
                BORDER_RIGHT, BORDER_RIGHT_COLOR, BORDER_RIGHT_STYLE, BORDER_RIGHT_WIDTH, BORDER_STYLE, BORDER_TOP, BORDER_TOP_COLOR, BORDER_TOP_STYLE,
                BORDER_TOP_WIDTH, BORDER_WIDTH, CLEAR, COLOR, DISPLAY, FLOAT, FONT, FONT_FAMILY, FONT_SIZE, FONT_STYLE, FONT_VARIANT, FONT_WEIGHT, HEIGHT,
                LETTER_SPACING, LINE_HEIGHT, LIST_STYLE, LIST_STYLE_IMAGE, LIST_STYLE_POSITION, LIST_STYLE_TYPE, MARGIN, MARGIN_BOTTOM, MARGIN_LEFT, MARGIN_RIGHT,
                MARGIN_TOP, PADDING, PADDING_BOTTOM, PADDING_LEFT, PADDING_RIGHT, PADDING_TOP, TEXT_ALIGN, TEXT_DECORATION, TEXT_INDENT, TEXT_TRANSFORM,
                VERTICAL_ALIGN, WORD_SPACING, WHITE_SPACE, WIDTH, BORDER_SPACING, CAPTION_SIDE
            };
        }

        public static Attribute[] getAllAttributeKeys() => (Attribute[])Attribute.allAttributes.Clone();
        public static Attribute getAttribute(string name)
        {
            if (attributeMap == null)
            {
                var m = new Dictionary<string, Attribute>();
                foreach (var a in Attribute.allAttributes) m[a.toString()] = a;
                attributeMap = m;
            }
            return name != null && attributeMap.TryGetValue(name, out Attribute r) ? r : null;
        }
    }
}
