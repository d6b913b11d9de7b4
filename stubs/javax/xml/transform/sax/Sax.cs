// Stand-in for javax.xml.transform.sax: a TransformerHandler that builds the SAX events into a document and serializes it.
using System.Xml;
using Generic = global::System.Collections.Generic;

namespace javax.xml.transform.sax
{
    public partial interface TransformerHandler : org.xml.sax.ContentHandler
    {
        void setResult(Result result);
        void setSystemId(string systemID);
        string getSystemId();
        Transformer getTransformer();
    }

    public abstract partial class SAXTransformerFactory : TransformerFactory
    {
        public const string FEATURE = "http://javax.xml.transform.sax.SAXTransformerFactory/feature";
        protected SAXTransformerFactory() { }
        /// <summary>
        /// In the Java API this method is abstract and left to each implementation, but this stub
        /// implements it and always returns an identity handler.
        /// </summary>
        public virtual TransformerHandler newTransformerHandler() => new Handler();

        internal sealed class Impl : SAXTransformerFactory { }

        private sealed class Handler : java.lang.Object, TransformerHandler
        {
            private readonly IdentityTransformer transformer = new IdentityTransformer();
            private Result result;
            private string systemId;
            private org.w3c.dom.JDocument doc;
            private XmlNode current;
            private readonly Generic.List<(string prefix, string uri)> pending = new Generic.List<(string, string)>();

            public void setResult(Result r) => result = r ?? throw new java.lang.IllegalArgumentException("result should not be null");
            public void setSystemId(string id) => systemId = id;
            public string getSystemId() => systemId;
            public Transformer getTransformer() => transformer;

            public void setDocumentLocator(org.xml.sax.Locator locator) { }
            public void startDocument() { doc = new org.w3c.dom.JDocument(true); current = doc; }
            public void endDocument()
            {
                if (result == null) throw new org.xml.sax.SAXException("No result set on the TransformerHandler");
                try { transformer.TransformFromSax(doc, result); }
                catch (TransformerException e) { throw new org.xml.sax.SAXException(e); }
            }
            public void startPrefixMapping(string prefix, string uri) => pending.Add((prefix, uri));
            public void endPrefixMapping(string prefix) { }

            public void startElement(string uri, string localName, string qName, org.xml.sax.Attributes atts)
            {
                if (doc == null) startDocument();
                string name = string.IsNullOrEmpty(qName) ? localName : qName;
                XmlElement e = doc.CreateElement(name, uri ?? "");
                foreach (var (p, u) in pending)
                {
                    var decl = doc.CreateAttribute(p.Length == 0 ? "xmlns" : "xmlns:" + p, "http://www.w3.org/2000/xmlns/");
                    decl.Value = u;
                    e.Attributes.Append(decl);
                }
                pending.Clear();
                for (int i = 0; atts != null && i < atts.getLength(); i++)
                {
                    string an = string.IsNullOrEmpty(atts.getQName(i)) ? atts.getLocalName(i) : atts.getQName(i);
                    string au = atts.getURI(i) ?? "";
                    if (an == "xmlns" || an.StartsWith("xmlns:", global::System.StringComparison.Ordinal)) au = "http://www.w3.org/2000/xmlns/";
                    var a = doc.CreateAttribute(an, au);
                    a.Value = atts.getValue(i);
                    e.Attributes.Append(a);
                }
                current.AppendChild(e);
                current = e;
            }

            public void endElement(string uri, string localName, string qName) => current = current.ParentNode ?? doc;

            public void characters(char[] ch, int start, int length)
            {
                if (doc == null) startDocument();
                if (current == doc) return;
                current.AppendChild(doc.CreateTextNode(new string(ch, start, length)));
            }
            public void ignorableWhitespace(char[] ch, int start, int length) => characters(ch, start, length);
            public void processingInstruction(string target, string data)
            {
                if (doc == null) startDocument();
                current.AppendChild(doc.CreateProcessingInstruction(target, data));
            }
            public void skippedEntity(string name) { }
        }
    }
}
