// Stand-in for javax.xml.transform: identity serialization of DOM/stream sources and XSLT through System.Xml.Xsl.
using System.Xml;
using Generic = global::System.Collections.Generic;

namespace javax.xml.transform
{
    public partial interface Source
    {
        void setSystemId(string systemId);
        string getSystemId();
    }

    public partial interface Result
    {
        void setSystemId(string systemId);
        string getSystemId();
    }

    public partial interface ErrorListener
    {
        void warning(TransformerException exception);
        void error(TransformerException exception);
        void fatalError(TransformerException exception);
    }

    public partial interface URIResolver
    {
        Source resolve(string href, string @base);
    }

    public static partial class OutputKeys
    {
        public const string METHOD = "method", VERSION = "version", ENCODING = "encoding", OMIT_XML_DECLARATION = "omit-xml-declaration",
            STANDALONE = "standalone", DOCTYPE_PUBLIC = "doctype-public", DOCTYPE_SYSTEM = "doctype-system",
            CDATA_SECTION_ELEMENTS = "cdata-section-elements", INDENT = "indent", MEDIA_TYPE = "media-type";
    }

    public partial class TransformerException : java.lang.Exception
    {
        public TransformerException(string message) : base(message) { }
        public TransformerException(global::System.Exception e) : base(e) { }
        public TransformerException(string message, global::System.Exception e) : base(message, e) { }
        public virtual global::System.Exception getException() => getCause();
        public virtual string getMessageAndLocation() => getMessage();
    }

    public partial class TransformerConfigurationException : TransformerException
    {
        public TransformerConfigurationException() : base("Configuration Error") { }
        public TransformerConfigurationException(string message) : base(message) { }
        public TransformerConfigurationException(global::System.Exception e) : base(e) { }
        public TransformerConfigurationException(string message, global::System.Exception e) : base(message, e) { }
    }

    public partial class TransformerFactoryConfigurationError : java.lang.Error
    {
        public TransformerFactoryConfigurationError() { }
        public TransformerFactoryConfigurationError(string msg) : base(msg) { }
    }

    public abstract partial class TransformerFactory : java.lang.Object
    {
        private readonly Generic.Dictionary<string, object> attributes = new Generic.Dictionary<string, object>();
        private readonly Generic.Dictionary<string, bool> features = new Generic.Dictionary<string, bool>();
        private ErrorListener errorListener;
        private URIResolver uriResolver;

        protected TransformerFactory() { }
        public static TransformerFactory newInstance() => new sax.SAXTransformerFactory.Impl();
        /// <summary>
        /// factoryClassName and classLoader are ignored, whereas the JDK loads and instantiates the
        /// named class.
        /// </summary>
        public static TransformerFactory newInstance(string factoryClassName, java.lang.ClassLoader classLoader) => newInstance();
        public static TransformerFactory newDefaultInstance() => newInstance();

        public virtual Transformer newTransformer() => new IdentityTransformer();

        public virtual Transformer newTransformer(Source source)
        {
            var xslt = new global::System.Xml.Xsl.XslCompiledTransform();
            try
            {
                // The resolver argument is null and XsltSettings turns off document() and scripts.
                // So the URIResolver set on this factory is never consulted for xsl:include,
                // xsl:import or document(), as the JDK's would be. The ErrorListener is never
                // called either.
                using (var reader = SourceReader.Open(source)) xslt.Load(reader, new global::System.Xml.Xsl.XsltSettings(false, false), null);
            }
            catch (global::System.Exception e) when (!(e is java.lang.Throwable)) { throw new TransformerConfigurationException(e.Message, e); }
            return new XsltTransformer(xslt);
        }

        /// <summary>
        /// Any name is stored here, while the JDK throws IllegalArgumentException for attributes it
        /// does not recognize; getAttribute throws for any name never set.
        /// </summary>
        public virtual void setAttribute(string name, object value) => attributes[name] = value;
        public virtual object getAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : throw new java.lang.IllegalArgumentException("Not supported: " + name);
        public virtual void setFeature(string name, bool value) => features[name] = value;
        /// <summary>
        /// Any unset name starting with this prefix reports true, while the JDK answers true only
        /// for the features it knows.
        /// </summary>
        public virtual bool getFeature(string name) => features.TryGetValue(name, out bool v) ? v
            : name.StartsWith("http://javax.xml.transform.", global::System.StringComparison.Ordinal);
        public virtual void setErrorListener(ErrorListener listener) => errorListener = listener ?? throw new java.lang.IllegalArgumentException("ErrorListener");
        public virtual ErrorListener getErrorListener() => errorListener;
        public virtual void setURIResolver(URIResolver resolver) => uriResolver = resolver;
        public virtual URIResolver getURIResolver() => uriResolver;
    }

    public abstract partial class Transformer : java.lang.Object
    {
        protected Transformer() { }
        public abstract void transform(Source xmlSource, Result outputTarget);
        public abstract void setParameter(string name, object value);
        public abstract object getParameter(string name);
        public abstract void clearParameters();
        public abstract void setOutputProperty(string name, string value);
        public abstract string getOutputProperty(string name);
        public virtual void reset() { }
        /// <summary>
        /// Both setters are empty, so the listener and resolver are dropped, while a JDK
        /// Transformer keeps them and uses them during transform.
        /// </summary>
        public virtual void setErrorListener(ErrorListener listener) { }
        public virtual void setURIResolver(URIResolver resolver) { }
    }

    internal static class SourceReader
    {
        internal static XmlReader Open(Source source)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            switch (source)
            {
                case dom.DOMSource ds:
                    var node = org.w3c.dom.DomNode.Unwrap(ds.getNode() ?? throw new TransformerException("DOMSource has no node"));
                    return new XmlNodeReader(node);
                case stream.StreamSource ss:
                    var input = new org.xml.sax.InputSource(ss.getSystemId());
                    if (ss.getReader() != null) input.setCharacterStream(ss.getReader());
                    else if (ss.getInputStream() != null) input.setByteStream(ss.getInputStream());
                    return parsers.XmlInput.Open(input, settings);
                default:
                    throw new TransformerException("Source type not supported: " + (source == null ? "null" : java.lang.Object.instancehelper_getClass(source).getName()));
            }
        }

        // A DOM node to serialize: DOM sources are used as they are, stream sources are read into a document.
        internal static XmlNode Node(Source source)
        {
            if (source is dom.DOMSource ds) return org.w3c.dom.DomNode.Unwrap(ds.getNode() ?? throw new TransformerException("DOMSource has no node"));
            var doc = new org.w3c.dom.JDocument(true);
            try { using (var r = Open(source)) doc.Load(r); }
            catch (XmlException e) { throw new TransformerException(e.Message, e); }
            return doc;
        }
    }

    // The output side: Java output properties over an XmlWriter, to a stream, writer, file or DOM node.
    internal class OutputFormat
    {
        internal readonly Generic.Dictionary<string, string> props = new Generic.Dictionary<string, string>();

        internal string Get(string key, string dflt) => props.TryGetValue(key, out var v) && v != null ? v : dflt;

        internal void Write(XmlNode node, Result result, bool fromDom)
        {
            if (result is dom.DOMResult dr)
            {
                XmlNode target = dr.getNode() == null ? null : org.w3c.dom.DomNode.Unwrap(dr.getNode());
                if (target == null) { target = new org.w3c.dom.JDocument(true); dr.setNode(org.w3c.dom.DomNode.Wrap(target)); }
                XmlDocument owner = target as XmlDocument ?? target.OwnerDocument;
                if (node is XmlDocument d) { foreach (XmlNode c in d.ChildNodes) if (!(c is XmlDeclaration)) target.AppendChild(owner.ImportNode(c, true)); }
                else target.AppendChild(owner.ImportNode(node, true));
                return;
            }
            if (!(result is stream.StreamResult sr)) throw new TransformerException("Result type not supported: " + (result == null ? "null" : java.lang.Object.instancehelper_getClass(result).getName()));
            string encodingName = Get(OutputKeys.ENCODING, "UTF-8");
            global::System.Text.Encoding encoding;
            try { encoding = encodingName.Equals("UTF-8", global::System.StringComparison.OrdinalIgnoreCase) ? new global::System.Text.UTF8Encoding(false) : global::System.Text.Encoding.GetEncoding(encodingName); }
            catch (global::System.ArgumentException) { encoding = new global::System.Text.UTF8Encoding(false); }
            global::System.IO.TextWriter text;
            global::System.IO.Stream fileStream = null;
            if (sr.getWriter() != null) text = JavaStreams.Out(sr.getWriter());
            else if (sr.getOutputStream() != null) text = new global::System.IO.StreamWriter(JavaStreams.Out(sr.getOutputStream()), encoding);
            else if (sr.getSystemId() != null)
            {
                string id = sr.getSystemId();
                string path = global::System.Uri.TryCreate(id, global::System.UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : id;
                try { fileStream = global::System.IO.File.Create(path); }
                catch (global::System.Exception e) { throw new TransformerException(e.Message, e); }
                text = new global::System.IO.StreamWriter(fileStream, encoding);
            }
            else throw new TransformerException("Result has no output");
            try
            {
                Serialize(node, text, encodingName, fromDom);
                text.Flush();
            }
            catch (global::System.IO.IOException e) { throw new TransformerException(e.Message, e); }
            finally { fileStream?.Dispose(); }
        }

        private void Serialize(XmlNode node, global::System.IO.TextWriter text, string encodingName, bool fromDom)
        {
            string method = Get(OutputKeys.METHOD, "xml");
            bool indent = Get(OutputKeys.INDENT, "no") == "yes";
            if (method == "text") { text.Write(node.InnerText); return; }
            int amount = int.TryParse(Get("{http://xml.apache.org/xslt}indent-amount", Get("{http://xml.apache.org/xalan}indent-amount", "4")), out int a) ? a : 4;
            bool isDocument = node is XmlDocument;
            if (method == "xml" && Get(OutputKeys.OMIT_XML_DECLARATION, "no") != "yes" && isDocument)
            {
                string standalone = props.TryGetValue(OutputKeys.STANDALONE, out var s) ? s
                    : fromDom ? (node is org.w3c.dom.JDocument jd && jd.standalone ? "yes" : "no") : null;
                text.Write("<?xml version=\"" + Get(OutputKeys.VERSION, "1.0") + "\" encoding=\"" + encodingName + "\"" + (standalone != null ? " standalone=\"" + standalone + "\"" : "") + "?>");
                if (indent) text.Write("\n");
            }
            string docSystem = Get(OutputKeys.DOCTYPE_SYSTEM, null);
            XmlElement root = isDocument ? ((XmlDocument)node).DocumentElement : node as XmlElement;
            var ser = new DomWriter(text, indent, amount, method == "html");
            if (docSystem != null && root != null)
            {
                string pub = Get(OutputKeys.DOCTYPE_PUBLIC, null);
                text.Write("<!DOCTYPE " + root.Name + (pub != null ? " PUBLIC \"" + pub + "\" \"" : " SYSTEM \"") + docSystem + "\">");
                if (indent) text.Write("\n");
            }
            if (isDocument)
            {
                bool first = true;
                foreach (XmlNode c in node.ChildNodes)
                {
                    if (c is XmlDeclaration || c is XmlDocumentType && docSystem != null || c is XmlWhitespace) continue;
                    if (!first && indent) text.Write("\n");
                    ser.Write(c, 0);
                    first = false;
                }
            }
            else ser.Write(node, 0);
        }
    }

    // Serializes a DOM the way the JDK's serializer does: <e/> for empty elements, &lt; &gt; &amp; in text, &quot; in attributes.
    internal sealed class DomWriter
    {
        private readonly global::System.IO.TextWriter w;
        private readonly bool indent, html;
        private readonly int amount;

        internal DomWriter(global::System.IO.TextWriter w, bool indent, int amount, bool html) { this.w = w; this.indent = indent; this.amount = amount; this.html = html; }

        internal static string Text(string s, bool attr)
        {
            var sb = new global::System.Text.StringBuilder(s.Length + 8);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"' when attr: sb.Append("&quot;"); break;
                    case '\n' when attr: sb.Append("&#10;"); break;
                    case '\r': sb.Append("&#13;"); break;
                    case '\t' when attr: sb.Append("&#9;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private void Pad(int depth) { w.Write("\n"); w.Write(new string(' ', amount * depth)); }

        internal void Write(XmlNode n, int depth)
        {
            switch (n)
            {
                case XmlElement e:
                    w.Write('<'); w.Write(e.Name);
                    foreach (XmlAttribute a in e.Attributes) { w.Write(' '); w.Write(a.Name); w.Write("=\""); w.Write(Text(a.Value, true)); w.Write('"'); }
                    // With method html, every childless element gets an end tag, void elements
                    // such as br included, which the JDK's HTML output writes as a bare start tag.
                    if (!e.HasChildNodes) { w.Write(html ? "></" + e.Name + ">" : "/>"); return; }
                    w.Write('>');
                    bool block = indent;
                    if (block) foreach (XmlNode c in e.ChildNodes) if ((c is XmlText || c is XmlCDataSection || c is XmlSignificantWhitespace || c is XmlEntityReference) && c.Value?.Trim().Length != 0) { block = false; break; }
                    bool any = false;
                    foreach (XmlNode c in e.ChildNodes)
                    {
                        if (block && (c is XmlWhitespace || c is XmlText && c.Value.Trim().Length == 0)) continue;
                        if (block) Pad(depth + 1);
                        Write(c, depth + 1);
                        any = true;
                    }
                    if (block && any) Pad(depth);
                    w.Write("</"); w.Write(e.Name); w.Write('>');
                    return;
                case XmlCDataSection cd: w.Write("<![CDATA["); w.Write(cd.Value.Replace("]]>", "]]]]><![CDATA[>")); w.Write("]]>"); return;
                case XmlCharacterData t when !(t is XmlComment): w.Write(Text(t.Value, false)); return;
                case XmlComment cm: w.Write("<!--"); w.Write(cm.Value); w.Write("-->"); return;
                case XmlProcessingInstruction pi: w.Write("<?"); w.Write(pi.Name); if (!string.IsNullOrEmpty(pi.Value)) { w.Write(' '); w.Write(pi.Value); } w.Write("?>"); return;
                case XmlEntityReference er: w.Write('&'); w.Write(er.Name); w.Write(';'); return;
                case XmlDocumentType dt:
                    w.Write("<!DOCTYPE " + dt.Name + (dt.PublicId != null ? " PUBLIC \"" + dt.PublicId + "\" \"" + dt.SystemId + "\"" : dt.SystemId != null ? " SYSTEM \"" + dt.SystemId + "\"" : "") + (string.IsNullOrEmpty(dt.InternalSubset) ? "" : " [" + dt.InternalSubset + "]") + ">");
                    return;
                case XmlDocumentFragment f: foreach (XmlNode c in f.ChildNodes) Write(c, depth); return;
                case XmlDocument d: foreach (XmlNode c in d.ChildNodes) if (!(c is XmlDeclaration)) Write(c, depth); return;
            }
        }
    }

    internal sealed class IdentityTransformer : Transformer
    {
        private readonly OutputFormat format = new OutputFormat();
        private readonly Generic.Dictionary<string, object> parameters = new Generic.Dictionary<string, object>();

        public override void transform(Source xmlSource, Result outputTarget) => format.Write(SourceReader.Node(xmlSource), outputTarget, xmlSource is dom.DOMSource);
        internal void TransformFromSax(XmlNode node, Result outputTarget) => format.Write(node, outputTarget, false);
        public override void setParameter(string name, object value) => parameters[name] = value;
        public override object getParameter(string name) => parameters.TryGetValue(name, out var v) ? v : null;
        public override void clearParameters() => parameters.Clear();
        /// <summary>
        /// Any name is accepted and unknown names read back as null, while the JDK throws
        /// IllegalArgumentException for an unsupported name that is not qualified with a namespace.
        /// </summary>
        public override void setOutputProperty(string name, string value) => format.props[name] = value;
        public override string getOutputProperty(string name) => format.props.TryGetValue(name, out var v) ? v
            : name switch { OutputKeys.METHOD => "xml", OutputKeys.ENCODING => "UTF-8", OutputKeys.INDENT => "no", OutputKeys.VERSION => "1.0", OutputKeys.OMIT_XML_DECLARATION => "no", _ => null };
        public override void reset() { format.props.Clear(); parameters.Clear(); }
    }

    internal sealed class XsltTransformer : Transformer
    {
        private readonly global::System.Xml.Xsl.XslCompiledTransform xslt;
        private readonly OutputFormat format = new OutputFormat();
        private readonly Generic.Dictionary<string, object> parameters = new Generic.Dictionary<string, object>();

        internal XsltTransformer(global::System.Xml.Xsl.XslCompiledTransform xslt) { this.xslt = xslt; }

        public override void transform(Source xmlSource, Result outputTarget)
        {
            var args = new global::System.Xml.Xsl.XsltArgumentList();
            foreach (var p in parameters) args.AddParam(p.Key, "", p.Value is string || p.Value is double || p.Value is bool ? p.Value : java.lang.Object.instancehelper_toString(p.Value));
            var output = new org.w3c.dom.JDocument(true);
            try
            {
                using (var reader = SourceReader.Open(xmlSource))
                using (var w = output.CreateNavigator().AppendChild()) xslt.Transform(reader, args, w);
            }
            catch (global::System.Exception e) when (!(e is java.lang.Throwable)) { throw new TransformerException(e.Message, e); }
            var outSettings = xslt.OutputSettings;
            if (outSettings != null)
            {
                if (!format.props.ContainsKey(OutputKeys.INDENT) && outSettings.Indent) format.props[OutputKeys.INDENT] = "yes";
                if (!format.props.ContainsKey(OutputKeys.OMIT_XML_DECLARATION) && outSettings.OmitXmlDeclaration) format.props[OutputKeys.OMIT_XML_DECLARATION] = "yes";
                if (!format.props.ContainsKey(OutputKeys.METHOD) && outSettings.OutputMethod == XmlOutputMethod.Text) format.props[OutputKeys.METHOD] = "text";
            }
            format.Write(output, outputTarget, false);
        }

        public override void setParameter(string name, object value) => parameters[name] = value;
        public override object getParameter(string name) => parameters.TryGetValue(name, out var v) ? v : null;
        public override void clearParameters() => parameters.Clear();
        public override void setOutputProperty(string name, string value) => format.props[name] = value;
        /// <summary>
        /// An unset property gives null here, not the stylesheet's xsl:output value or the default
        /// that the JDK returns.
        /// </summary>
        public override string getOutputProperty(string name) => format.props.TryGetValue(name, out var v) ? v : null;
        public override void reset() { format.props.Clear(); parameters.Clear(); }
    }
}
