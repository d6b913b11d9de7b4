// Stand-in for javax.xml.stream (StAX): XMLStreamReader over XmlReader, XMLStreamWriter over XmlWriter.
using System.Xml;
using Generic = global::System.Collections.Generic;

namespace javax.xml.stream
{
    public partial class XMLStreamException : java.lang.Exception
    {
        protected Location location;
        public XMLStreamException() { }
        public XMLStreamException(string msg) : base(msg) { }
        public XMLStreamException(global::System.Exception th) : base(th) { }
        public XMLStreamException(string msg, global::System.Exception th) : base(msg, th) { }
        public XMLStreamException(string msg, Location location) : base("ParseError at [row,col]:[" + location.getLineNumber() + "," + location.getColumnNumber() + "]\nMessage: " + msg) { this.location = location; }
        public XMLStreamException(string msg, Location location, global::System.Exception th) : base("ParseError at [row,col]:[" + location.getLineNumber() + "," + location.getColumnNumber() + "]\nMessage: " + msg, th) { this.location = location; }
        public virtual global::System.Exception getNestedException() => getCause();
        public virtual Location getLocation() => location;
    }

    public partial interface Location
    {
        int getLineNumber();
        int getColumnNumber();
        int getCharacterOffset();
        string getPublicId();
        string getSystemId();
    }

    public partial interface XMLStreamConstants
    {
        public const int START_ELEMENT = 1, END_ELEMENT = 2, PROCESSING_INSTRUCTION = 3, CHARACTERS = 4, COMMENT = 5, SPACE = 6,
            START_DOCUMENT = 7, END_DOCUMENT = 8, ENTITY_REFERENCE = 9, ATTRIBUTE = 10, DTD = 11, CDATA = 12, NAMESPACE = 13,
            NOTATION_DECLARATION = 14, ENTITY_DECLARATION = 15;
    }

    public partial interface XMLStreamReader : XMLStreamConstants
    {
        object getProperty(string name);
        int next();
        bool hasNext();
        int getEventType();
        int nextTag();
        string getElementText();
        void close();
        string getLocalName();
        @namespace.QName getName();
        string getNamespaceURI();
        string getPrefix();
        string getText();
        char[] getTextCharacters();
        bool isStartElement();
        bool isEndElement();
        bool isCharacters();
        bool isWhiteSpace();
        int getAttributeCount();
        string getAttributeLocalName(int index);
        string getAttributeNamespace(int index);
        string getAttributeValue(int index);
        string getAttributeValue(string namespaceURI, string localName);
        Location getLocation();
        string getVersion();
        string getEncoding();
        string getPITarget();
        string getPIData();
    }

    public partial interface XMLStreamWriter
    {
        void writeStartElement(string localName);
        void writeStartElement(string namespaceURI, string localName);
        void writeStartElement(string prefix, string localName, string namespaceURI);
        void writeEmptyElement(string localName);
        void writeEmptyElement(string namespaceURI, string localName);
        void writeEmptyElement(string prefix, string localName, string namespaceURI);
        void writeEndElement();
        void writeEndDocument();
        void close();
        void flush();
        void writeAttribute(string localName, string value);
        void writeAttribute(string prefix, string namespaceURI, string localName, string value);
        void writeAttribute(string namespaceURI, string localName, string value);
        void writeNamespace(string prefix, string namespaceURI);
        void writeDefaultNamespace(string namespaceURI);
        void writeComment(string data);
        void writeProcessingInstruction(string target);
        void writeProcessingInstruction(string target, string data);
        void writeCData(string data);
        void writeDTD(string dtd);
        void writeEntityRef(string name);
        void writeStartDocument();
        void writeStartDocument(string version);
        void writeStartDocument(string encoding, string version);
        void writeCharacters(string text);
        void writeCharacters(char[] text, int start, int len);
        string getPrefix(string uri);
        void setPrefix(string prefix, string uri);
        void setDefaultNamespace(string uri);
        object getProperty(string name);
    }

    public abstract partial class XMLInputFactory : java.lang.Object
    {
        public const string IS_NAMESPACE_AWARE = "javax.xml.stream.isNamespaceAware", IS_VALIDATING = "javax.xml.stream.isValidating",
            IS_COALESCING = "javax.xml.stream.isCoalescing", IS_REPLACING_ENTITY_REFERENCES = "javax.xml.stream.isReplacingEntityReferences",
            IS_SUPPORTING_EXTERNAL_ENTITIES = "javax.xml.stream.isSupportingExternalEntities", SUPPORT_DTD = "javax.xml.stream.supportDTD",
            REPORTER = "javax.xml.stream.reporter", RESOLVER = "javax.xml.stream.resolver", ALLOCATOR = "javax.xml.stream.allocator";

        /// <summary>
        /// Holds only these seven names, so setProperty with REPORTER, RESOLVER or ALLOCATOR throws
        /// IllegalArgumentException here, while the JDK factory accepts a reporter and a resolver.
        /// </summary>
        internal readonly Generic.Dictionary<string, object> props = new Generic.Dictionary<string, object>
        {
            [IS_NAMESPACE_AWARE] = java.lang.Boolean.TRUE, [IS_VALIDATING] = java.lang.Boolean.FALSE, [IS_COALESCING] = java.lang.Boolean.FALSE,
            [IS_REPLACING_ENTITY_REFERENCES] = java.lang.Boolean.TRUE, [IS_SUPPORTING_EXTERNAL_ENTITIES] = java.lang.Boolean.TRUE, [SUPPORT_DTD] = java.lang.Boolean.TRUE,
            // The JDK's own StAX parser takes this property too; CDATA is reported as its own event either way.
            ["http://java.sun.com/xml/stream/properties/report-cdata-event"] = java.lang.Boolean.TRUE,
        };

        protected XMLInputFactory() { }
        public static XMLInputFactory newInstance() => new Impl();
        public static XMLInputFactory newFactory() => new Impl();
        /// <summary>
        /// factoryId and classLoader are ignored and this stub's own factory is returned, whereas
        /// the JDK uses factoryId to look up an implementation class.
        /// </summary>
        public static XMLInputFactory newFactory(string factoryId, java.lang.ClassLoader classLoader) => new Impl();
        public static XMLInputFactory newDefaultFactory() => new Impl();

        public virtual void setProperty(string name, object value)
        {
            if (!props.ContainsKey(name)) throw new java.lang.IllegalArgumentException("Property " + name + " is not supported");
            props[name] = value;
        }
        public virtual object getProperty(string name) => props.TryGetValue(name, out var v) ? v : throw new java.lang.IllegalArgumentException("Property " + name + " is not supported");
        public virtual bool isPropertySupported(string name) => props.ContainsKey(name);

        private bool Flag(string name) => props.TryGetValue(name, out var v) && v is java.lang.Boolean b && b.booleanValue();

        private XMLStreamReader Create(org.xml.sax.InputSource src)
        {
            // Only SUPPORT_DTD is read here. IS_NAMESPACE_AWARE, IS_COALESCING and
            // IS_SUPPORTING_EXTERNAL_ENTITIES are stored but change nothing, unlike the JDK. With
            // XmlResolver null, no external entity is loaded even though that flag defaults to
            // true.
            var settings = new XmlReaderSettings { DtdProcessing = Flag(SUPPORT_DTD) ? DtdProcessing.Parse : DtdProcessing.Prohibit, XmlResolver = null, CloseInput = false };
            try { return new StreamReaderImpl(parsers.XmlInput.Open(src, settings), src.getSystemId()); }
            catch (XmlException e) { throw new XMLStreamException(e.Message, e); }
        }
        public virtual XMLStreamReader createXMLStreamReader(java.io.InputStream stream) => Create(new org.xml.sax.InputSource(stream));
        public virtual XMLStreamReader createXMLStreamReader(java.io.InputStream stream, string encoding)
        {
            var src = new org.xml.sax.InputSource(stream);
            src.setEncoding(encoding);
            return Create(src);
        }
        public virtual XMLStreamReader createXMLStreamReader(java.io.Reader reader) => Create(new org.xml.sax.InputSource(reader));
        public virtual XMLStreamReader createXMLStreamReader(string systemId, java.io.InputStream stream)
        {
            var src = new org.xml.sax.InputSource(stream);
            src.setSystemId(systemId);
            return Create(src);
        }

        private sealed class Impl : XMLInputFactory { }
    }

    public abstract partial class XMLOutputFactory : java.lang.Object
    {
        public const string IS_REPAIRING_NAMESPACES = "javax.xml.stream.isRepairingNamespaces";
        /// <summary>
        /// IS_REPAIRING_NAMESPACES can be set, but no writer reads it, so no prefixes or xmlns
        /// declarations are ever added; the JDK writer repairs namespaces when it is true.
        /// </summary>
        internal readonly Generic.Dictionary<string, object> props = new Generic.Dictionary<string, object> { [IS_REPAIRING_NAMESPACES] = java.lang.Boolean.FALSE };

        protected XMLOutputFactory() { }
        public static XMLOutputFactory newInstance() => new Impl();
        public static XMLOutputFactory newFactory() => new Impl();
        public static XMLOutputFactory newFactory(string factoryId, java.lang.ClassLoader classLoader) => new Impl();
        public static XMLOutputFactory newDefaultFactory() => new Impl();

        public virtual void setProperty(string name, object value)
        {
            if (!props.ContainsKey(name)) throw new java.lang.IllegalArgumentException("Property " + name + " is not supported");
            props[name] = value;
        }
        public virtual object getProperty(string name) => props.TryGetValue(name, out var v) ? v : throw new java.lang.IllegalArgumentException("Property " + name + " is not supported");
        public virtual bool isPropertySupported(string name) => props.ContainsKey(name);

        public virtual XMLStreamWriter createXMLStreamWriter(java.io.Writer stream) => new StreamWriterImpl(JavaStreams.Out(stream), null);
        public virtual XMLStreamWriter createXMLStreamWriter(java.io.OutputStream stream) => createXMLStreamWriter(stream, "UTF-8");
        public virtual XMLStreamWriter createXMLStreamWriter(java.io.OutputStream stream, string encoding)
        {
            global::System.Text.Encoding enc;
            try { enc = encoding == null || encoding.Equals("UTF-8", global::System.StringComparison.OrdinalIgnoreCase) ? new global::System.Text.UTF8Encoding(false) : global::System.Text.Encoding.GetEncoding(encoding); }
            catch (global::System.ArgumentException e) { throw new XMLStreamException("Unsupported encoding " + encoding, e); }
            // Written through (AutoFlush), as the JDK's writer does: callers mix it with direct writes to the stream.
            return new StreamWriterImpl(new global::System.IO.StreamWriter(JavaStreams.Out(stream), enc) { AutoFlush = true }, encoding ?? "UTF-8");
        }

        private sealed class Impl : XMLOutputFactory { }
    }

    internal sealed class StreamReaderImpl : java.lang.Object, XMLStreamReader, Location
    {
        private readonly XmlReader r;
        private readonly string systemId;
        private int eventType = XMLStreamConstants.START_DOCUMENT;
        private bool pendingEnd, done;
        private string version = null, encoding = null;
        private readonly Generic.List<(string ns, string local, string value)> attrs = new Generic.List<(string, string, string)>();
        private string local, ns, prefix, text;

        internal StreamReaderImpl(XmlReader r, string systemId)
        {
            this.r = r; this.systemId = systemId;
            try
            {
                if (r.Read())
                {
                    if (r.NodeType == XmlNodeType.XmlDeclaration)
                    {
                        version = r.GetAttribute("version");
                        encoding = r.GetAttribute("encoding");
                    }
                    else Load();
                }
                else done = true;
            }
            catch (XmlException e) { throw new XMLStreamException(e.Message, this, e); }
        }

        private bool loaded;
        // Snapshot of the XmlReader's current node, used when it becomes the current event.
        private void Load() { loaded = true; }

        /// <summary>
        /// Returns null for every name, null included, while the JDK reader throws
        /// IllegalArgumentException on a null name and reports the values of the properties it
        /// supports.
        /// </summary>
        public object getProperty(string name) => null;
        public bool hasNext() => eventType != XMLStreamConstants.END_DOCUMENT;

        public int next()
        {
            if (eventType == XMLStreamConstants.END_DOCUMENT) throw new java.util.NoSuchElementException();
            try
            {
                if (pendingEnd) { pendingEnd = false; attrs.Clear(); return eventType = XMLStreamConstants.END_ELEMENT; }
                while (true)
                {
                    if (loaded) loaded = false;
                    else if (done || !r.Read()) { done = true; return eventType = XMLStreamConstants.END_DOCUMENT; }
                    switch (r.NodeType)
                    {
                        case XmlNodeType.Element:
                            local = r.LocalName; ns = r.NamespaceURI; prefix = r.Prefix; text = null;
                            attrs.Clear();
                            if (r.MoveToFirstAttribute())
                            {
                                do { if (r.Name != "xmlns" && r.Prefix != "xmlns") attrs.Add((r.NamespaceURI, r.LocalName, r.Value)); } while (r.MoveToNextAttribute());
                                r.MoveToElement();
                            }
                            pendingEnd = r.IsEmptyElement;
                            return eventType = XMLStreamConstants.START_ELEMENT;
                        case XmlNodeType.EndElement:
                            local = r.LocalName; ns = r.NamespaceURI; prefix = r.Prefix; text = null; attrs.Clear();
                            return eventType = XMLStreamConstants.END_ELEMENT;
                        case XmlNodeType.Text: text = r.Value; return eventType = XMLStreamConstants.CHARACTERS;
                        case XmlNodeType.CDATA: text = r.Value; return eventType = XMLStreamConstants.CDATA;
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.SignificantWhitespace: text = r.Value; return eventType = r.Depth == 0 ? XMLStreamConstants.SPACE : XMLStreamConstants.CHARACTERS;
                        case XmlNodeType.Comment: text = r.Value; return eventType = XMLStreamConstants.COMMENT;
                        case XmlNodeType.ProcessingInstruction: local = r.Name; text = r.Value; return eventType = XMLStreamConstants.PROCESSING_INSTRUCTION;
                        case XmlNodeType.DocumentType: text = r.Value; return eventType = XMLStreamConstants.DTD;
                        case XmlNodeType.EntityReference: local = r.Name; text = null; return eventType = XMLStreamConstants.ENTITY_REFERENCE;
                    }
                }
            }
            catch (XmlException e) { throw new XMLStreamException(e.Message, this, e); }
        }

        public int getEventType() => eventType;

        public int nextTag()
        {
            int e = next();
            while ((e == XMLStreamConstants.CHARACTERS && isWhiteSpace()) || (e == XMLStreamConstants.CDATA && isWhiteSpace()) || e == XMLStreamConstants.SPACE
                   || e == XMLStreamConstants.PROCESSING_INSTRUCTION || e == XMLStreamConstants.COMMENT) e = next();
            if (e != XMLStreamConstants.START_ELEMENT && e != XMLStreamConstants.END_ELEMENT) throw new XMLStreamException("expected start or end tag", this);
            return e;
        }

        public string getElementText()
        {
            if (eventType != XMLStreamConstants.START_ELEMENT) throw new XMLStreamException("parser must be on START_ELEMENT to read next text", this);
            var sb = new global::System.Text.StringBuilder();
            int e = next();
            while (e != XMLStreamConstants.END_ELEMENT)
            {
                if (e is XMLStreamConstants.CHARACTERS or XMLStreamConstants.CDATA or XMLStreamConstants.SPACE or XMLStreamConstants.ENTITY_REFERENCE) sb.Append(text);
                else if (e is XMLStreamConstants.END_DOCUMENT) throw new XMLStreamException("unexpected end of document when reading element text content", this);
                else if (e is XMLStreamConstants.START_ELEMENT) throw new XMLStreamException("elementGetText() function expects text only elment but START_ELEMENT was encountered.", this);
                e = next();
            }
            return sb.ToString();
        }

        public void close() { }
        private void Need(bool ok, string what) { if (!ok) throw new java.lang.IllegalStateException(what + " is not valid for the current event " + eventType); }
        public string getLocalName() { Need(eventType is XMLStreamConstants.START_ELEMENT or XMLStreamConstants.END_ELEMENT or XMLStreamConstants.ENTITY_REFERENCE, "getLocalName"); return local; }
        public @namespace.QName getName() { Need(eventType is XMLStreamConstants.START_ELEMENT or XMLStreamConstants.END_ELEMENT, "getName"); return new @namespace.QName(ns, local, prefix ?? ""); }
        public string getNamespaceURI() => eventType is XMLStreamConstants.START_ELEMENT or XMLStreamConstants.END_ELEMENT && !string.IsNullOrEmpty(ns) ? ns : null;
        public string getPrefix() => eventType is XMLStreamConstants.START_ELEMENT or XMLStreamConstants.END_ELEMENT ? prefix : null;
        public string getText()
        {
            Need(eventType is XMLStreamConstants.CHARACTERS or XMLStreamConstants.CDATA or XMLStreamConstants.SPACE or XMLStreamConstants.COMMENT or XMLStreamConstants.DTD or XMLStreamConstants.ENTITY_REFERENCE, "getText");
            return text;
        }
        public char[] getTextCharacters() => getText()?.ToCharArray();
        public bool isStartElement() => eventType == XMLStreamConstants.START_ELEMENT;
        public bool isEndElement() => eventType == XMLStreamConstants.END_ELEMENT;
        public bool isCharacters() => eventType == XMLStreamConstants.CHARACTERS;
        public bool isWhiteSpace() => (eventType is XMLStreamConstants.CHARACTERS or XMLStreamConstants.SPACE or XMLStreamConstants.CDATA) && string.IsNullOrWhiteSpace(text);
        public int getAttributeCount() { Need(eventType == XMLStreamConstants.START_ELEMENT, "getAttributeCount"); return attrs.Count; }
        public string getAttributeLocalName(int index) { Need(eventType == XMLStreamConstants.START_ELEMENT, "getAttributeLocalName"); return attrs[index].local; }
        public string getAttributeNamespace(int index) { Need(eventType == XMLStreamConstants.START_ELEMENT, "getAttributeNamespace"); return attrs[index].ns.Length == 0 ? null : attrs[index].ns; }
        public string getAttributeValue(int index) { Need(eventType == XMLStreamConstants.START_ELEMENT, "getAttributeValue"); return attrs[index].value; }
        public string getAttributeValue(string namespaceURI, string localName)
        {
            Need(eventType == XMLStreamConstants.START_ELEMENT, "getAttributeValue");
            foreach (var a in attrs) if (a.local == localName && (namespaceURI == null || a.ns == namespaceURI)) return a.value;
            return null;
        }
        public Location getLocation() => this;
        public string getVersion() => version;
        public string getEncoding() => encoding;
        public string getPITarget() => eventType == XMLStreamConstants.PROCESSING_INSTRUCTION ? local : null;
        public string getPIData() => eventType == XMLStreamConstants.PROCESSING_INSTRUCTION ? text : null;

        public int getLineNumber() => r is IXmlLineInfo li && li.HasLineInfo() ? li.LineNumber : -1;
        public int getColumnNumber() => r is IXmlLineInfo li && li.HasLineInfo() ? li.LinePosition : -1;
        public int getCharacterOffset() => -1;
        public string getPublicId() => null;
        public string getSystemId() => systemId;
    }

    // Writes StAX events straight to the text output, as the JDK's writer does (<e/>, <a></a>, escaped text).
    internal sealed class StreamWriterImpl : java.lang.Object, XMLStreamWriter
    {
        private readonly global::System.IO.TextWriter output;
        private readonly string encoding;
        private readonly Generic.Stack<string> open = new Generic.Stack<string>();
        private readonly Generic.List<Generic.Dictionary<string, string>> scopes = new Generic.List<Generic.Dictionary<string, string>> { new Generic.Dictionary<string, string>() };
        private bool startOpen, emptyOpen;

        internal StreamWriterImpl(global::System.IO.TextWriter output, string encoding) { this.output = output; this.encoding = encoding; }

        private void Out(string s)
        {
            try { output.Write(s); }
            catch (global::System.IO.IOException e) { throw new XMLStreamException(e.Message, e); }
            catch (java.io.IOException e) { throw new XMLStreamException(e.getMessage(), e); }
        }

        private void CloseStart()
        {
            if (!startOpen) return;
            Out(emptyOpen ? "/>" : ">");
            if (emptyOpen) scopes.RemoveAt(scopes.Count - 1);
            startOpen = emptyOpen = false;
        }

        private static string Name(string prefix, string local) => string.IsNullOrEmpty(prefix) ? local : prefix + ":" + local;

        private void Start(string name, bool empty)
        {
            CloseStart();
            Out("<" + name);
            startOpen = true; emptyOpen = empty;
            scopes.Add(new Generic.Dictionary<string, string>());
            if (!empty) open.Push(name);
        }

        public void writeStartElement(string localName) => Start(localName, false);
        public void writeStartElement(string namespaceURI, string localName) => Start(Name(PrefixOrFail(namespaceURI), localName), false);
        public void writeStartElement(string prefix, string localName, string namespaceURI) => Start(Name(prefix, localName), false);
        public void writeEmptyElement(string localName) => Start(localName, true);
        public void writeEmptyElement(string namespaceURI, string localName) => Start(Name(PrefixOrFail(namespaceURI), localName), true);
        public void writeEmptyElement(string prefix, string localName, string namespaceURI) => Start(Name(prefix, localName), true);

        private string PrefixOrFail(string uri) => getPrefix(uri) ?? throw new XMLStreamException("Prefix cannot be null");

        public void writeEndElement()
        {
            CloseStart();
            if (open.Count == 0) throw new XMLStreamException("No element was found to write: java.lang.ArrayIndexOutOfBoundsException");
            Out("</" + open.Pop() + ">");
            scopes.RemoveAt(scopes.Count - 1);
        }

        public void writeEndDocument()
        {
            CloseStart();
            while (open.Count > 0) writeEndElement();
        }

        public void close() => flush();
        public void flush()
        {
            try { output.Flush(); }
            catch (global::System.IO.IOException e) { throw new XMLStreamException(e.Message, e); }
        }

        private void Attribute(string name, string value)
        {
            if (!startOpen) throw new XMLStreamException("Attribute not associated with any element");
            Out(" " + name + "=\"" + transform.DomWriter.Text(value ?? "", true) + "\"");
        }

        public void writeAttribute(string localName, string value) => Attribute(localName, value);
        public void writeAttribute(string prefix, string namespaceURI, string localName, string value) => Attribute(Name(prefix, localName), value);
        public void writeAttribute(string namespaceURI, string localName, string value) => Attribute(Name(PrefixOrFail(namespaceURI), localName), value);
        public void writeNamespace(string prefix, string namespaceURI)
        {
            if (string.IsNullOrEmpty(prefix) || prefix == "xmlns") { writeDefaultNamespace(namespaceURI); return; }
            Attribute("xmlns:" + prefix, namespaceURI);
            scopes[scopes.Count - 1][prefix] = namespaceURI;
        }
        public void writeDefaultNamespace(string namespaceURI)
        {
            Attribute("xmlns", namespaceURI);
            scopes[scopes.Count - 1][""] = namespaceURI;
        }
        public void writeComment(string data) { CloseStart(); Out("<!--" + data + "-->"); }
        public void writeProcessingInstruction(string target) { CloseStart(); Out("<?" + target + "?>"); }
        public void writeProcessingInstruction(string target, string data) { CloseStart(); Out("<?" + target + " " + data + "?>"); }
        public void writeCData(string data) { CloseStart(); Out("<![CDATA[" + data + "]]>"); }
        public void writeDTD(string dtd) { CloseStart(); Out(dtd); }
        public void writeEntityRef(string name) { CloseStart(); Out("&" + name + ";"); }
        public void writeStartDocument() => Out("<?xml version=\"1.0\" ?>");
        public void writeStartDocument(string version) => Out("<?xml version=\"" + version + "\"?>");
        public void writeStartDocument(string enc, string version)
        {
            if (encoding != null && enc != null && !string.Equals(encoding, enc, global::System.StringComparison.OrdinalIgnoreCase)
                && !(encoding.Replace("-", "").Equals(enc.Replace("-", ""), global::System.StringComparison.OrdinalIgnoreCase)))
                throw new XMLStreamException("Underlying stream encoding '" + encoding + "' and input paramter for writeStartDocument() method '" + enc + "' do not match.");
            Out("<?xml version=\"" + (version ?? "1.0") + "\"" + (enc != null ? " encoding=\"" + enc + "\"" : "") + "?>");
        }
        public void writeCharacters(string text) { CloseStart(); if (text != null) Out(transform.DomWriter.Text(text, false)); }
        public void writeCharacters(char[] text, int start, int len) => writeCharacters(new string(text, start, len));
        public string getPrefix(string uri)
        {
            for (int i = scopes.Count - 1; i >= 0; i--)
                foreach (var kv in scopes[i]) if (kv.Value == uri) return kv.Key;
            return null;
        }
        public void setPrefix(string prefix, string uri) => scopes[scopes.Count - 1][prefix ?? ""] = uri;
        public void setDefaultNamespace(string uri) => scopes[scopes.Count - 1][""] = uri;
        /// <summary>
        /// Throws for every name, including IS_REPAIRING_NAMESPACES, which the JDK writer answers
        /// with its setting.
        /// </summary>
        public object getProperty(string name) => throw new java.lang.IllegalArgumentException("Property '" + name + "' is not supported");
    }
}
