// Stand-in for javax.xml.parsers: DOM and SAX parsers built on System.Xml's XmlReader/XmlDocument.
using System.Xml;
using Generic = global::System.Collections.Generic;

namespace javax.xml.parsers
{
    public partial class ParserConfigurationException : java.lang.Exception
    {
        public ParserConfigurationException() { }
        public ParserConfigurationException(string msg) : base(msg) { }
    }

    public partial class FactoryConfigurationError : java.lang.Error
    {
        public FactoryConfigurationError() { }
        public FactoryConfigurationError(string msg) : base(msg) { }
        public FactoryConfigurationError(global::System.Exception e, string msg) : base(msg, e) { }
    }

    internal static class XmlInput
    {
        /// <summary>
        /// Parsing reads only this flag from the feature maps kept by the factories and the engine,
        /// and the SAX engine also reads the namespaces and namespace-prefixes flags. Any other
        /// name is accepted and kept but changes nothing, whereas the JDK parsers reject features
        /// they do not recognize.
        /// </summary>
        internal const string DisallowDoctype = "http://apache.org/xml/features/disallow-doctype-decl";

        internal static XmlReaderSettings Settings(bool disallowDoctype, bool ignoreComments) => new XmlReaderSettings
        {
            DtdProcessing = disallowDoctype ? DtdProcessing.Prohibit : DtdProcessing.Parse,
            XmlResolver = null,
            IgnoreComments = ignoreComments,
            IgnoreWhitespace = false,
            CloseInput = true,
        };

        internal static XmlReader Open(org.xml.sax.InputSource input, XmlReaderSettings settings)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("InputSource cannot be null");
            string baseUri = input.getSystemId() ?? "";
            if (input.getCharacterStream() != null) return XmlReader.Create(JavaStreams.In(input.getCharacterStream()), settings, baseUri);
            if (input.getByteStream() != null)
            {
                var s = JavaStreams.In(input.getByteStream());
                if (input.getEncoding() != null)
                {
                    global::System.Text.Encoding enc;
                    try { enc = global::System.Text.Encoding.GetEncoding(input.getEncoding()); }
                    catch (global::System.ArgumentException) { throw new java.io.UnsupportedEncodingException(input.getEncoding()); }
                    return XmlReader.Create(new global::System.IO.StreamReader(s, enc), settings, baseUri);
                }
                return XmlReader.Create(s, settings, baseUri);
            }
            string id = input.getSystemId();
            if (string.IsNullOrEmpty(id)) throw new java.lang.IllegalArgumentException("InputSource has no stream and no system id");
            try
            {
                if (global::System.Uri.TryCreate(id, global::System.UriKind.Absolute, out var uri) && !uri.IsFile)
                {
                    var resolver = new XmlUrlResolver();
                    return XmlReader.Create((global::System.IO.Stream)resolver.GetEntity(uri, null, typeof(global::System.IO.Stream)), settings, id);
                }
                string path = uri != null && uri.IsFile ? uri.LocalPath : id;
                return XmlReader.Create(global::System.IO.File.OpenRead(path), settings, id);
            }
            catch (global::System.IO.FileNotFoundException e) { throw new java.io.FileNotFoundException(e.Message); }
            catch (global::System.IO.DirectoryNotFoundException e) { throw new java.io.FileNotFoundException(e.Message); }
            catch (global::System.IO.IOException e) { throw new java.io.IOException(e.Message, e); }
        }

        internal static org.xml.sax.SAXParseException ParseError(XmlException e, string systemId)
        {
            string message = e.Message.Contains("DTD is prohibited")
                ? "DOCTYPE is disallowed when the feature \"" + DisallowDoctype + "\" set to true." : e.Message;
            return new org.xml.sax.SAXParseException(message, null, systemId, e.LineNumber, e.LinePosition, e);
        }
    }

    // The SAX parser engine: drives SAX handlers from an XmlReader. Serves as SAX1 Parser (for ParserAdapter) and SAX2 XMLReader.
    internal sealed class SaxEngine : java.lang.Object, org.xml.sax.Parser, org.xml.sax.XMLReader
    {
        private const string NAMESPACES = "http://xml.org/sax/features/namespaces", NAMESPACE_PREFIXES = "http://xml.org/sax/features/namespace-prefixes";
        internal readonly Generic.Dictionary<string, bool> features;
        internal readonly Generic.Dictionary<string, object> properties = new Generic.Dictionary<string, object>();
        private org.xml.sax.ContentHandler contentHandler;
        private org.xml.sax.ErrorHandler errorHandler;
        private org.xml.sax.EntityResolver entityResolver;

        internal SaxEngine(Generic.Dictionary<string, bool> features) { this.features = features; }

        private bool Feature(string name, bool dflt) => features.TryGetValue(name, out bool v) ? v : dflt;

        public bool getFeature(string name) => Feature(name, name == NAMESPACES);
        public void setFeature(string name, bool value) => features[name] = value;
        /// <summary>
        /// Any property name is accepted and stored, but parsing never reads properties, so a
        /// lexical handler set here gets no events; the JDK reader throws SAXNotRecognizedException
        /// for unknown names.
        /// </summary>
        public object getProperty(string name) => properties.TryGetValue(name, out var v) ? v : null;
        public void setProperty(string name, object value) => properties[name] = value;
        /// <summary>
        /// The resolver is kept but never consulted during parsing.
        /// </summary>
        public void setEntityResolver(org.xml.sax.EntityResolver resolver) => entityResolver = resolver;
        public org.xml.sax.EntityResolver getEntityResolver() => entityResolver;
        public void setContentHandler(org.xml.sax.ContentHandler handler) => contentHandler = handler;
        public org.xml.sax.ContentHandler getContentHandler() => contentHandler;
        public void setErrorHandler(org.xml.sax.ErrorHandler handler) => errorHandler = handler;
        public org.xml.sax.ErrorHandler getErrorHandler() => errorHandler;
        public void parse(org.xml.sax.InputSource input) => Run(input, contentHandler, errorHandler, entityResolver, Feature(NAMESPACES, false), Feature(NAMESPACE_PREFIXES, false));
        public void parse(string systemId) => parse(new org.xml.sax.InputSource(systemId));

        private sealed class ReaderLocator : java.lang.Object, org.xml.sax.Locator
        {
            internal IXmlLineInfo info;
            internal string systemId;
            public string getPublicId() => null;
            public string getSystemId() => systemId;
            public int getLineNumber() => info != null && info.HasLineInfo() ? info.LineNumber : -1;
            public int getColumnNumber() => info != null && info.HasLineInfo() ? info.LinePosition : -1;
        }

        internal void Run(org.xml.sax.InputSource input, org.xml.sax.ContentHandler ch, org.xml.sax.ErrorHandler eh, org.xml.sax.EntityResolver er, bool namespaces, bool prefixes)
        {
            var locator = new ReaderLocator { systemId = input?.getSystemId() };
            XmlReader reader = XmlInput.Open(input, XmlInput.Settings(Feature(XmlInput.DisallowDoctype, false), false));
            locator.info = reader as IXmlLineInfo;
            var scopes = new Generic.Stack<Generic.List<string>>();
            try
            {
                using (reader)
                {
                    ch?.setDocumentLocator(locator);
                    ch?.startDocument();
                    while (reader.Read())
                    {
                        if (ch == null) continue;
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                            {
                                var attrs = new org.xml.sax.helpers.AttributesImpl();
                                var declared = new Generic.List<string>();
                                string qName = reader.Name, uri = reader.NamespaceURI, local = reader.LocalName;
                                bool empty = reader.IsEmptyElement;
                                if (reader.MoveToFirstAttribute())
                                {
                                    do
                                    {
                                        bool isDecl = reader.Name == "xmlns" || reader.Prefix == "xmlns";
                                        if (isDecl && namespaces)
                                        {
                                            string prefix = reader.Prefix == "xmlns" ? reader.LocalName : "";
                                            declared.Add(prefix);
                                            ch.startPrefixMapping(prefix, reader.Value);
                                            if (!prefixes) continue;
                                        }
                                        // Every attribute is reported as type CDATA, even where a
                                        // DTD declares another type such as ID, which the JDK
                                        // parser would report.
                                        attrs.addAttribute(namespaces && !isDecl ? reader.NamespaceURI : "", namespaces ? (isDecl ? "" : reader.LocalName) : "", reader.Name, "CDATA", reader.Value);
                                    } while (reader.MoveToNextAttribute());
                                    reader.MoveToElement();
                                }
                                ch.startElement(namespaces ? uri : "", namespaces ? local : "", qName, attrs);
                                if (empty) End(ch, namespaces ? uri : "", namespaces ? local : "", qName, declared);
                                else scopes.Push(declared);
                                break;
                            }
                            case XmlNodeType.EndElement:
                                End(ch, namespaces ? reader.NamespaceURI : "", namespaces ? reader.LocalName : "", reader.Name, scopes.Count > 0 ? scopes.Pop() : null);
                                break;
                            case XmlNodeType.Text:
                            case XmlNodeType.CDATA:
                            case XmlNodeType.Whitespace:
                            case XmlNodeType.SignificantWhitespace:
                            {
                                char[] chars = reader.Value.ToCharArray();
                                ch.characters(chars, 0, chars.Length);
                                break;
                            }
                            case XmlNodeType.ProcessingInstruction:
                                ch.processingInstruction(reader.Name, reader.Value);
                                break;
                            case XmlNodeType.EntityReference:
                                ch.skippedEntity(reader.Name);
                                break;
                        }
                    }
                    ch?.endDocument();
                }
            }
            catch (XmlException e)
            {
                var spe = XmlInput.ParseError(e, locator.systemId);
                // The error handler only ever receives fatalError, and warnings and recoverable
                // errors are not reported.
                eh?.fatalError(spe);
                throw spe;
            }
            catch (global::System.IO.IOException e) { throw new java.io.IOException(e.Message, e); }
        }

        private static void End(org.xml.sax.ContentHandler ch, string uri, string local, string qName, Generic.List<string> declared)
        {
            ch.endElement(uri, local, qName);
            if (declared != null) foreach (string p in declared) ch.endPrefixMapping(p);
        }
    }

    public abstract partial class SAXParserFactory : java.lang.Object
    {
        private bool namespaceAware, validating;
        internal readonly Generic.Dictionary<string, bool> features = new Generic.Dictionary<string, bool>();

        protected SAXParserFactory() { }
        public static SAXParserFactory newInstance() => new Impl();
        /// <summary>
        /// Both arguments are ignored and the built-in factory is returned instead of the named
        /// class.
        /// </summary>
        public static SAXParserFactory newInstance(string factoryClassName, java.lang.ClassLoader classLoader) => new Impl();
        public static SAXParserFactory newDefaultInstance() => new Impl();

        public virtual SAXParser newSAXParser()
        {
            var f = new Generic.Dictionary<string, bool>(features) { ["http://xml.org/sax/features/namespaces"] = namespaceAware };
            return new SAXParser(new SaxEngine(f), namespaceAware, validating);
        }
        public virtual void setNamespaceAware(bool awareness) => namespaceAware = awareness;
        public virtual bool isNamespaceAware() => namespaceAware;
        /// <summary>
        /// Stored and reported back by the parser, but no validation is performed.
        /// </summary>
        public virtual void setValidating(bool v) => validating = v;
        public virtual bool isValidating() => validating;
        public virtual void setFeature(string name, bool value) => features[name] = value;
        public virtual bool getFeature(string name) => features.TryGetValue(name, out bool v) && v;

        private sealed class Impl : SAXParserFactory { }
    }

    public partial class SAXParser : java.lang.Object
    {
        private readonly SaxEngine engine;
        private readonly bool namespaceAware, validating;

        internal SAXParser(SaxEngine engine, bool namespaceAware, bool validating) { this.engine = engine; this.namespaceAware = namespaceAware; this.validating = validating; }

        public virtual org.xml.sax.Parser getParser() => engine;
        public virtual org.xml.sax.XMLReader getXMLReader() => engine;
        public virtual bool isNamespaceAware() => namespaceAware;
        public virtual bool isValidating() => validating;
        public virtual void setProperty(string name, object value) => engine.setProperty(name, value);
        public virtual object getProperty(string name) => engine.getProperty(name);
        public virtual void reset() { engine.properties.Clear(); engine.setContentHandler(null); engine.setErrorHandler(null); engine.setEntityResolver(null); }

        public virtual void parse(org.xml.sax.InputSource input, org.xml.sax.helpers.DefaultHandler dh)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("InputSource cannot be null");
            engine.Run(input, dh, dh, dh, namespaceAware, engine.getFeature("http://xml.org/sax/features/namespace-prefixes"));
        }
        public virtual void parse(java.io.InputStream @is, org.xml.sax.helpers.DefaultHandler dh)
        {
            if (@is == null) throw new java.lang.IllegalArgumentException("InputStream cannot be null");
            parse(new org.xml.sax.InputSource(@is), dh);
        }
        public virtual void parse(java.io.InputStream @is, org.xml.sax.helpers.DefaultHandler dh, string systemId)
        {
            // A null stream is not rejected here, unlike JAXP, which throws
            // IllegalArgumentException, and the parse then falls back to reading from the system
            // id.
            var src = new org.xml.sax.InputSource(@is);
            src.setSystemId(systemId);
            parse(src, dh);
        }
        public virtual void parse(string uri, org.xml.sax.helpers.DefaultHandler dh) => parse(new org.xml.sax.InputSource(uri ?? throw new java.lang.IllegalArgumentException("uri cannot be null")), dh);
    }

    public abstract partial class DocumentBuilderFactory : java.lang.Object
    {
        internal bool namespaceAware, validating, ignoringComments, ignoringWhitespace, expandEntities = true, coalescing;
        internal readonly Generic.Dictionary<string, bool> features = new Generic.Dictionary<string, bool>();
        private readonly Generic.Dictionary<string, object> attributes = new Generic.Dictionary<string, object>();

        protected DocumentBuilderFactory() { }
        public static DocumentBuilderFactory newInstance() => new Impl();
        public static DocumentBuilderFactory newInstance(string factoryClassName, java.lang.ClassLoader classLoader) => new Impl();
        public static DocumentBuilderFactory newDefaultInstance() => new Impl();

        public virtual DocumentBuilder newDocumentBuilder() => new DocumentBuilder(this);
        public virtual void setNamespaceAware(bool v) => namespaceAware = v;
        public virtual bool isNamespaceAware() => namespaceAware;
        public virtual void setValidating(bool v) => validating = v;
        public virtual bool isValidating() => validating;
        public virtual void setIgnoringComments(bool v) => ignoringComments = v;
        /// <summary>
        /// This setting and the two below are stored, but DocumentBuilder never reads them, so they
        /// have no effect on parsing.
        /// </summary>
        public virtual void setIgnoringElementContentWhitespace(bool v) => ignoringWhitespace = v;
        public virtual void setExpandEntityReferences(bool v) => expandEntities = v;
        public virtual void setCoalescing(bool v) => coalescing = v;
        /// <summary>
        /// Empty body, so setting true does not turn on XInclude processing as it does in the JDK.
        /// </summary>
        public virtual void setXIncludeAware(bool v) { }
        public virtual void setFeature(string name, bool value) => features[name] = value;
        public virtual bool getFeature(string name) => features.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// Accepts any name, whereas the JDK factory throws IllegalArgumentException for attributes
        /// it does not recognize.
        /// </summary>
        public virtual void setAttribute(string name, object value) => attributes[name] = value;
        public virtual object getAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : throw new java.lang.IllegalArgumentException("Property '" + name + "' is not recognized.");

        private sealed class Impl : DocumentBuilderFactory { }
    }

    public partial class DocumentBuilder : java.lang.Object
    {
        private readonly bool namespaceAware, ignoringComments, disallowDoctype;
        private org.xml.sax.ErrorHandler errorHandler;
        private org.xml.sax.EntityResolver entityResolver;

        internal DocumentBuilder(DocumentBuilderFactory f)
        {
            namespaceAware = f.namespaceAware;
            ignoringComments = f.ignoringComments;
            disallowDoctype = f.getFeature(XmlInput.DisallowDoctype);
        }

        public virtual void reset() { errorHandler = null; entityResolver = null; }
        public virtual bool isNamespaceAware() => namespaceAware;
        public virtual void setErrorHandler(org.xml.sax.ErrorHandler eh) => errorHandler = eh;
        /// <summary>
        /// Stored only; parse never calls it.
        /// </summary>
        public virtual void setEntityResolver(org.xml.sax.EntityResolver er) => entityResolver = er;

        public virtual org.w3c.dom.Document newDocument() => (org.w3c.dom.Document)org.w3c.dom.DomNode.Wrap(new org.w3c.dom.JDocument(namespaceAware));

        public virtual org.w3c.dom.Document parse(org.xml.sax.InputSource input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("InputSource cannot be null");
            var doc = new org.w3c.dom.JDocument(namespaceAware) { XmlResolver = null };
            try
            {
                using (var reader = XmlInput.Open(input, XmlInput.Settings(disallowDoctype, ignoringComments))) doc.Load(reader);
            }
            catch (XmlException e)
            {
                var spe = XmlInput.ParseError(e, input.getSystemId());
                if (errorHandler != null) errorHandler.fatalError(spe);
                else global::System.Console.Error.WriteLine("[Fatal Error] " + (input.getSystemId() ?? "") + ":" + spe.getLineNumber() + ":" + spe.getColumnNumber() + ": " + spe.getMessage());
                throw spe;
            }
            catch (global::System.IO.IOException e) { throw new java.io.IOException(e.Message, e); }
            return (org.w3c.dom.Document)org.w3c.dom.DomNode.Wrap(doc);
        }
        public virtual org.w3c.dom.Document parse(java.io.InputStream @is)
        {
            if (@is == null) throw new java.lang.IllegalArgumentException("InputStream cannot be null");
            return parse(new org.xml.sax.InputSource(@is));
        }
        public virtual org.w3c.dom.Document parse(java.io.InputStream @is, string systemId)
        {
            // As in SAXParser, a null stream is not rejected here, unlike JAXP, and parsing then
            // reads from the system id.
            var src = new org.xml.sax.InputSource(@is);
            src.setSystemId(systemId);
            return parse(src);
        }
        public virtual org.w3c.dom.Document parse(string uri) => parse(new org.xml.sax.InputSource(uri ?? throw new java.lang.IllegalArgumentException("URI cannot be null")));
    }
}
