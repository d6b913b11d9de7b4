// Stand-in for the org.xml.sax API: handler interfaces, InputSource, SAX exceptions.
namespace org.xml.sax
{
    public partial interface Attributes
    {
        int getLength();
        string getURI(int index);
        string getLocalName(int index);
        string getQName(int index);
        string getType(int index);
        string getValue(int index);
        int getIndex(string uri, string localName);
        int getIndex(string qName);
        string getType(string uri, string localName);
        string getType(string qName);
        string getValue(string uri, string localName);
        string getValue(string qName);
    }

    public partial interface Locator
    {
        string getPublicId();
        string getSystemId();
        int getLineNumber();
        int getColumnNumber();
    }

    public partial interface ContentHandler
    {
        void setDocumentLocator(Locator locator);
        void startDocument();
        void endDocument();
        void startPrefixMapping(string prefix, string uri);
        void endPrefixMapping(string prefix);
        void startElement(string uri, string localName, string qName, Attributes atts);
        void endElement(string uri, string localName, string qName);
        void characters(char[] ch, int start, int length);
        void ignorableWhitespace(char[] ch, int start, int length);
        void processingInstruction(string target, string data);
        void skippedEntity(string name);
    }

    public partial interface ErrorHandler
    {
        void warning(SAXParseException exception);
        void error(SAXParseException exception);
        void fatalError(SAXParseException exception);
    }

    public partial interface EntityResolver
    {
        InputSource resolveEntity(string publicId, string systemId);
    }

    public partial interface DTDHandler
    {
        void notationDecl(string name, string publicId, string systemId);
        void unparsedEntityDecl(string name, string publicId, string systemId, string notationName);
    }

    public partial interface XMLReader
    {
        /// <summary>
        /// Unlike Java's XMLReader, this stub has no setDTDHandler or getDTDHandler, so a
        /// DTDHandler cannot be registered through it.
        /// </summary>
        bool getFeature(string name);
        void setFeature(string name, bool value);
        object getProperty(string name);
        void setProperty(string name, object value);
        void setEntityResolver(EntityResolver resolver);
        EntityResolver getEntityResolver();
        void setContentHandler(ContentHandler handler);
        ContentHandler getContentHandler();
        void setErrorHandler(ErrorHandler handler);
        ErrorHandler getErrorHandler();
        void parse(InputSource input);
        void parse(string systemId);
    }

    // SAX1 parser interface, as SAXParser.getParser() returns it.
    public partial interface Parser
    {
        /// <summary>
        /// Java's SAX1 Parser also declares setLocale, setDocumentHandler and setDTDHandler. This
        /// stub keeps only the entity resolver, the error handler and the two parse overloads, so
        /// no document handler can be attached to it directly.
        /// </summary>
        void setEntityResolver(EntityResolver resolver);
        void setErrorHandler(ErrorHandler handler);
        void parse(InputSource source);
        void parse(string systemId);
    }

    public partial class InputSource : java.lang.Object
    {
        private string publicId, systemId, encoding;
        private java.io.InputStream byteStream;
        private java.io.Reader characterStream;

        public InputSource() { }
        public InputSource(string systemId) { this.systemId = systemId; }
        public InputSource(java.io.InputStream byteStream) { this.byteStream = byteStream; }
        public InputSource(java.io.Reader characterStream) { this.characterStream = characterStream; }

        public virtual void setPublicId(string publicId) => this.publicId = publicId;
        public virtual string getPublicId() => publicId;
        public virtual void setSystemId(string systemId) => this.systemId = systemId;
        public virtual string getSystemId() => systemId;
        public virtual void setByteStream(java.io.InputStream byteStream) => this.byteStream = byteStream;
        public virtual java.io.InputStream getByteStream() => byteStream;
        public virtual void setEncoding(string encoding) => this.encoding = encoding;
        public virtual string getEncoding() => encoding;
        public virtual void setCharacterStream(java.io.Reader characterStream) => this.characterStream = characterStream;
        public virtual java.io.Reader getCharacterStream() => characterStream;
        public virtual bool isEmpty() => characterStream == null && byteStream == null && (systemId == null || systemId.Length == 0);
    }

    public partial class SAXException : java.lang.Exception
    {
        private readonly global::System.Exception exception;

        public SAXException() { }
        public SAXException(string message) : base(message) { }
        public SAXException(global::System.Exception e) : base((string)null, e) { exception = e; }
        public SAXException(string message, global::System.Exception e) : base(message, e) { exception = e; }

        public override string getMessage()
        {
            string message = base.getMessage();
            return message == null && exception != null ? (exception is java.lang.Throwable t ? t.getMessage() : exception.Message) : message;
        }
        public virtual global::System.Exception getException() => exception;
        public override global::System.Exception getCause() => exception;
        public override string toString() => exception != null ? base.toString() + "\n" + java.lang.Throwable.instancehelper_toString(exception) : base.toString();
    }

    public partial class SAXParseException : SAXException
    {
        private readonly string publicId, systemId;
        private readonly int lineNumber = -1, columnNumber = -1;

        public SAXParseException(string message, Locator locator) : base(message)
        {
            if (locator != null) { publicId = locator.getPublicId(); systemId = locator.getSystemId(); lineNumber = locator.getLineNumber(); columnNumber = locator.getColumnNumber(); }
        }
        public SAXParseException(string message, Locator locator, global::System.Exception e) : base(message, e)
        {
            if (locator != null) { publicId = locator.getPublicId(); systemId = locator.getSystemId(); lineNumber = locator.getLineNumber(); columnNumber = locator.getColumnNumber(); }
        }
        public SAXParseException(string message, string publicId, string systemId, int lineNumber, int columnNumber) : base(message)
        {
            this.publicId = publicId; this.systemId = systemId; this.lineNumber = lineNumber; this.columnNumber = columnNumber;
        }
        public SAXParseException(string message, string publicId, string systemId, int lineNumber, int columnNumber, global::System.Exception e) : base(message, e)
        {
            this.publicId = publicId; this.systemId = systemId; this.lineNumber = lineNumber; this.columnNumber = columnNumber;
        }

        public virtual string getPublicId() => publicId;
        public virtual string getSystemId() => systemId;
        public virtual int getLineNumber() => lineNumber;
        public virtual int getColumnNumber() => columnNumber;

        public override string toString()
        {
            var sb = new global::System.Text.StringBuilder(java.lang.Object.instancehelper_getClass(this).getName());
            string message = getLocalizedMessage();
            if (publicId != null) sb.Append("publicId: ").Append(publicId);
            if (systemId != null) sb.Append("; systemId: ").Append(systemId);
            if (lineNumber != -1) sb.Append("; lineNumber: ").Append(lineNumber);
            if (columnNumber != -1) sb.Append("; columnNumber: ").Append(columnNumber);
            if (message != null) sb.Append("; ").Append(message);
            return sb.ToString();
        }
    }

    public partial class SAXNotRecognizedException : SAXException
    {
        public SAXNotRecognizedException() { }
        public SAXNotRecognizedException(string message) : base(message) { }
    }

    public partial class SAXNotSupportedException : SAXException
    {
        public SAXNotSupportedException() { }
        public SAXNotSupportedException(string message) : base(message) { }
    }
}
