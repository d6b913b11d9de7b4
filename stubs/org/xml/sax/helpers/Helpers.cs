// Stand-in for org.xml.sax.helpers: DefaultHandler, AttributesImpl, LocatorImpl and the SAX1-to-SAX2 ParserAdapter.
namespace org.xml.sax.helpers
{
    public partial class DefaultHandler : java.lang.Object, EntityResolver, DTDHandler, ContentHandler, ErrorHandler
    {
        public DefaultHandler() { }
        public virtual InputSource resolveEntity(string publicId, string systemId) => null;
        public virtual void notationDecl(string name, string publicId, string systemId) { }
        public virtual void unparsedEntityDecl(string name, string publicId, string systemId, string notationName) { }
        public virtual void setDocumentLocator(Locator locator) { }
        public virtual void startDocument() { }
        public virtual void endDocument() { }
        public virtual void startPrefixMapping(string prefix, string uri) { }
        public virtual void endPrefixMapping(string prefix) { }
        public virtual void startElement(string uri, string localName, string qName, Attributes attributes) { }
        public virtual void endElement(string uri, string localName, string qName) { }
        public virtual void characters(char[] ch, int start, int length) { }
        public virtual void ignorableWhitespace(char[] ch, int start, int length) { }
        public virtual void processingInstruction(string target, string data) { }
        public virtual void skippedEntity(string name) { }
        public virtual void warning(SAXParseException e) { }
        public virtual void error(SAXParseException e) { }
        public virtual void fatalError(SAXParseException e) => throw e;
    }

    public partial class AttributesImpl : java.lang.Object, Attributes
    {
        private readonly global::System.Collections.Generic.List<string[]> items = new global::System.Collections.Generic.List<string[]>();

        public AttributesImpl() { }
        public AttributesImpl(Attributes atts) { setAttributes(atts); }

        public virtual int getLength() => items.Count;
        private string Field(int index, int f) => index >= 0 && index < items.Count ? items[index][f] : null;
        public virtual string getURI(int index) => Field(index, 0);
        public virtual string getLocalName(int index) => Field(index, 1);
        public virtual string getQName(int index) => Field(index, 2);
        public virtual string getType(int index) => Field(index, 3);
        public virtual string getValue(int index) => Field(index, 4);

        public virtual int getIndex(string uri, string localName)
        {
            for (int i = 0; i < items.Count; i++) if (items[i][0] == uri && items[i][1] == localName) return i;
            return -1;
        }
        public virtual int getIndex(string qName)
        {
            for (int i = 0; i < items.Count; i++) if (items[i][2] == qName) return i;
            return -1;
        }
        public virtual string getType(string uri, string localName) => Field(getIndex(uri, localName), 3);
        public virtual string getType(string qName) => Field(getIndex(qName), 3);
        public virtual string getValue(string uri, string localName) => Field(getIndex(uri, localName), 4);
        public virtual string getValue(string qName) => Field(getIndex(qName), 4);

        public virtual void clear() => items.Clear();
        public virtual void setAttributes(Attributes atts)
        {
            clear();
            for (int i = 0; i < atts.getLength(); i++) addAttribute(atts.getURI(i), atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
        }
        public virtual void addAttribute(string uri, string localName, string qName, string type, string value) => items.Add(new[] { uri, localName, qName, type, value });
        public virtual void setAttribute(int index, string uri, string localName, string qName, string type, string value) { Check(index); items[index] = new[] { uri, localName, qName, type, value }; }
        public virtual void removeAttribute(int index) { Check(index); items.RemoveAt(index); }
        public virtual void setURI(int index, string v) { Check(index); items[index][0] = v; }
        public virtual void setLocalName(int index, string v) { Check(index); items[index][1] = v; }
        public virtual void setQName(int index, string v) { Check(index); items[index][2] = v; }
        public virtual void setType(int index, string v) { Check(index); items[index][3] = v; }
        public virtual void setValue(int index, string v) { Check(index); items[index][4] = v; }
        private void Check(int index) { if (index < 0 || index >= items.Count) throw new java.lang.ArrayIndexOutOfBoundsException("Attempt to modify attribute at illegal index: " + index); }
    }

    public partial class LocatorImpl : java.lang.Object, Locator
    {
        private string publicId, systemId;
        private int line, column;
        public LocatorImpl() { }
        public LocatorImpl(Locator l) { publicId = l.getPublicId(); systemId = l.getSystemId(); line = l.getLineNumber(); column = l.getColumnNumber(); }
        public virtual string getPublicId() => publicId;
        public virtual string getSystemId() => systemId;
        public virtual int getLineNumber() => line;
        public virtual int getColumnNumber() => column;
        public virtual void setPublicId(string v) => publicId = v;
        public virtual void setSystemId(string v) => systemId = v;
        public virtual void setLineNumber(int v) => line = v;
        public virtual void setColumnNumber(int v) => column = v;
    }

    // SAX2 XMLReader over a SAX1 Parser: namespaces on, namespace-prefixes off by default, as in Java.
    public partial class ParserAdapter : java.lang.Object, XMLReader
    {
        private const string NAMESPACES = "http://xml.org/sax/features/namespaces", NAMESPACE_PREFIXES = "http://xml.org/sax/features/namespace-prefixes";
        private readonly Parser parser;
        private readonly global::System.Collections.Generic.Dictionary<string, object> properties = new global::System.Collections.Generic.Dictionary<string, object>();
        private bool namespaces = true, prefixes;
        private ContentHandler contentHandler;
        private ErrorHandler errorHandler;
        private EntityResolver entityResolver;

        public ParserAdapter(Parser parser)
        {
            this.parser = parser ?? throw new java.lang.NullPointerException("Parser argument must not be null");
        }

        public virtual bool getFeature(string name) => name switch
        {
            NAMESPACES => namespaces,
            NAMESPACE_PREFIXES => prefixes,
            _ => throw new SAXNotRecognizedException("Feature: " + name)
        };
        /// <summary>
        /// Java's ParserAdapter also recognizes the xmlns-uris feature and refuses changes with
        /// SAXNotSupportedException while parsing. It also never lets namespaces and
        /// namespace-prefixes both be false, switching the other one on instead. This stub knows
        /// only these two features, changes them at any time and allows both to be off.
        /// </summary>
        public virtual void setFeature(string name, bool value)
        {
            if (name == NAMESPACES) namespaces = value;
            else if (name == NAMESPACE_PREFIXES) prefixes = value;
            else throw new SAXNotRecognizedException("Feature: " + name);
        }
        public virtual object getProperty(string name) => properties.TryGetValue(name, out var v) ? v : throw new SAXNotRecognizedException("Property: " + name);
        public virtual void setProperty(string name, object value)
        {
            if (!name.StartsWith("http://", global::System.StringComparison.Ordinal)) throw new SAXNotRecognizedException("Property: " + name);
            properties[name] = value;
        }
        public virtual void setEntityResolver(EntityResolver resolver) => entityResolver = resolver;
        public virtual EntityResolver getEntityResolver() => entityResolver;
        public virtual void setContentHandler(ContentHandler handler) => contentHandler = handler;
        public virtual ContentHandler getContentHandler() => contentHandler;
        public virtual void setErrorHandler(ErrorHandler handler) => errorHandler = handler;
        public virtual ErrorHandler getErrorHandler() => errorHandler;

        public virtual void parse(InputSource input)
        {
            // Java's ParserAdapter works with any SAX1 Parser by registering itself as that
            // parser's DocumentHandler. This stub accepts only a javax.xml.parsers.SaxEngine and
            // throws SAXNotSupportedException for every other Parser. It hands the input, the
            // three handlers and both feature flags to the engine's Run.
            if (!(parser is javax.xml.parsers.SaxEngine engine)) throw new SAXNotSupportedException("Parser " + java.lang.Object.instancehelper_getClass(parser).getName() + " is not supported");
            engine.Run(input, contentHandler, errorHandler, entityResolver, namespaces, prefixes);
        }
        public virtual void parse(string systemId) => parse(new InputSource(systemId));
    }
}
