// Stand-in for a DOM implementation: org.w3c.dom nodes as live views over System.Xml's XmlNode tree.
using System.Xml;
using System.Runtime.CompilerServices;

namespace org.w3c.dom
{
    internal abstract class DomNode : java.lang.Object, Node
    {
        private static readonly ConditionalWeakTable<XmlNode, DomNode> views = new ConditionalWeakTable<XmlNode, DomNode>();
        internal readonly XmlNode x;
        protected DomNode(XmlNode x) { this.x = x; }

        internal static Node Wrap(XmlNode n) => n == null ? null : views.GetValue(n, Create);
        internal static T Wrap<T>(XmlNode n) where T : class, Node => (T)Wrap(n);

        /// <summary>
        /// Here the XML declaration becomes a ProcessingInstruction child of the document, with
        /// target "xml". A Java DOM parser keeps the declaration out of the tree and exposes it
        /// only through getXmlVersion, getXmlEncoding and getXmlStandalone.
        /// </summary>
        private static DomNode Create(XmlNode n) => n switch
        {
            XmlDocument d => new DomDocument(d),
            XmlElement e => new DomElement(e),
            XmlAttribute a => new DomAttr(a),
            XmlCDataSection c => new DomCData(c),
            XmlText t => new DomText(t),
            XmlWhitespace w => new DomText(w),
            XmlSignificantWhitespace sw => new DomText(sw),
            XmlComment c => new DomComment(c),
            XmlProcessingInstruction p => new DomPI(p),
            XmlDocumentFragment f => new DomFragment(f),
            XmlDocumentType dt => new DomDocType(dt),
            XmlEntityReference er => new DomEntityRef(er),
            XmlDeclaration decl => new DomPI(decl),
            _ => new DomOther(n)
        };

        internal static XmlNode Unwrap(Node n) => n == null ? null : n is DomNode d ? d.x : throw new DOMException(DOMException.WRONG_DOCUMENT_ERR, "Node from another DOM implementation");

        internal static DOMException Map(global::System.Exception e) => e switch
        {
            DOMException d => d,
            global::System.ArgumentException a => new DOMException(a.Message.Contains("context") || a.Message.Contains("document") ? DOMException.WRONG_DOCUMENT_ERR : DOMException.NOT_FOUND_ERR, a.Message),
            global::System.InvalidOperationException i => new DOMException(DOMException.HIERARCHY_REQUEST_ERR, i.Message),
            XmlException xe => new DOMException(DOMException.INVALID_CHARACTER_ERR, xe.Message),
            _ => new DOMException(DOMException.NOT_SUPPORTED_ERR, e.Message)
        };

        internal bool NamespaceAware => (x is XmlDocument d ? d : x.OwnerDocument) is JDocument jd ? jd.namespaceAware : true;

        public virtual string getNodeName() => x.Name;
        public virtual string getNodeValue() => x.NodeType is XmlNodeType.Element or XmlNodeType.Document or XmlNodeType.DocumentFragment or XmlNodeType.DocumentType or XmlNodeType.EntityReference ? null : x.Value;
        public virtual void setNodeValue(string v) { if (getNodeValue() != null || x is XmlCharacterData) { try { x.Value = v; } catch (global::System.Exception e) { throw Map(e); } } }
        public abstract short getNodeType();
        public Node getParentNode() => x is XmlAttribute ? null : Wrap(x.ParentNode);
        public NodeList getChildNodes() => new DomNodeList(x.ChildNodes);
        public Node getFirstChild() => Wrap(x.FirstChild);
        public Node getLastChild() => Wrap(x.LastChild);
        public Node getPreviousSibling() => Wrap(x.PreviousSibling);
        public Node getNextSibling() => Wrap(x.NextSibling);
        public virtual NamedNodeMap getAttributes() => x.Attributes == null ? null : new DomNamedNodeMap(x.Attributes, (XmlElement)x);
        public Document getOwnerDocument() => Wrap<Document>(x.OwnerDocument);

        public Node insertBefore(Node newChild, Node refChild)
        {
            try { if (refChild == null) x.AppendChild(Unwrap(newChild)); else x.InsertBefore(Unwrap(newChild), Unwrap(refChild)); return newChild; }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public Node replaceChild(Node newChild, Node oldChild)
        {
            try { x.ReplaceChild(Unwrap(newChild), Unwrap(oldChild)); return oldChild; }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public Node removeChild(Node oldChild)
        {
            try { x.RemoveChild(Unwrap(oldChild)); return oldChild; }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public Node appendChild(Node newChild)
        {
            try { x.AppendChild(Unwrap(newChild)); return newChild; }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public bool hasChildNodes() => x.HasChildNodes;
        public Node cloneNode(bool deep) => Wrap(x.CloneNode(deep));
        public void normalize() => x.Normalize();
        public string getNamespaceURI() => !NamespaceAware || string.IsNullOrEmpty(x.NamespaceURI) ? null : x.NamespaceURI;
        public string getPrefix() => !NamespaceAware || string.IsNullOrEmpty(x.Prefix) ? null : x.Prefix;
        public string getLocalName() => !NamespaceAware || !(x is XmlElement || x is XmlAttribute) ? null : x.LocalName;
        public bool hasAttributes() => x.Attributes != null && x.Attributes.Count > 0;
        public virtual string getTextContent() => x.NodeType is XmlNodeType.Document or XmlNodeType.DocumentType ? null : x.InnerText;
        public virtual void setTextContent(string t)
        {
            if (x.NodeType is XmlNodeType.Document or XmlNodeType.DocumentType) return;
            try
            {
                if (x is XmlElement || x is XmlDocumentFragment || x is XmlEntityReference)
                {
                    while (x.FirstChild != null) x.RemoveChild(x.FirstChild);
                    if (!string.IsNullOrEmpty(t)) x.AppendChild(x.OwnerDocument.CreateTextNode(t));
                }
                else x.Value = t;
            }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public bool isSameNode(Node other) => other is DomNode d && ReferenceEquals(d.x, x);
        public string lookupNamespaceURI(string prefix) { string ns = x.GetNamespaceOfPrefix(prefix ?? ""); return string.IsNullOrEmpty(ns) ? null : ns; }
        public override string toString() => "[" + getNodeName() + ": " + getNodeValue() + "]";
    }

    // XmlDocument that remembers how its builder was configured.
    internal sealed class JDocument : XmlDocument
    {
        internal bool namespaceAware;
        internal bool standalone;
        internal JDocument(bool namespaceAware) { this.namespaceAware = namespaceAware; PreserveWhitespace = true; }
    }

    internal sealed class DomNodeList : java.lang.Object, NodeList
    {
        private readonly XmlNodeList list;
        internal DomNodeList(XmlNodeList list) { this.list = list; }
        public Node item(int index) => index < 0 || index >= list.Count ? null : DomNode.Wrap(list[index]);
        public int getLength() => list.Count;
    }

    internal sealed class DomNamedNodeMap : java.lang.Object, NamedNodeMap
    {
        private readonly XmlAttributeCollection attrs;
        private readonly XmlElement owner;
        internal DomNamedNodeMap(XmlAttributeCollection attrs, XmlElement owner) { this.attrs = attrs; this.owner = owner; }
        public Node getNamedItem(string name) => DomNode.Wrap(attrs[name]);
        public Node setNamedItem(Node arg)
        {
            try { var a = (XmlAttribute)DomNode.Unwrap(arg); var old = attrs[a.Name]; attrs.SetNamedItem(a); return DomNode.Wrap(old == a ? null : old); }
            catch (global::System.Exception e) { throw DomNode.Map(e); }
        }
        public Node removeNamedItem(string name)
        {
            var a = attrs[name] ?? throw new DOMException(DOMException.NOT_FOUND_ERR, "NOT_FOUND_ERR: " + name);
            attrs.Remove(a);
            return DomNode.Wrap(a);
        }
        public Node item(int index) => index < 0 || index >= attrs.Count ? null : DomNode.Wrap(attrs[index]);
        public int getLength() => attrs.Count;
    }

    internal sealed class DomElement : DomNode, Element
    {
        private XmlElement E => (XmlElement)x;
        internal DomElement(XmlElement e) : base(e) { }
        public override short getNodeType() => Node.ELEMENT_NODE;
        public string getTagName() => x.Name;
        public string getAttribute(string name) => E.GetAttributeNode(name)?.Value ?? "";
        public void setAttribute(string name, string value)
        {
            try { XmlConvert.VerifyName(name); E.SetAttribute(name, value); }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public void removeAttribute(string name) => E.RemoveAttribute(name);
        public Attr getAttributeNode(string name) => Wrap<Attr>(E.GetAttributeNode(name));
        public Attr setAttributeNode(Attr newAttr)
        {
            try { var old = E.GetAttributeNode(newAttr.getName()); E.SetAttributeNode((XmlAttribute)Unwrap(newAttr)); return old == null || old == Unwrap(newAttr) ? null : Wrap<Attr>(old); }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public bool hasAttribute(string name) => E.HasAttribute(name);
        public NodeList getElementsByTagName(string name) => new DomNodeList(E.GetElementsByTagName(name));
        public string getAttributeNS(string ns, string localName) => E.GetAttributeNode(localName, ns ?? "")?.Value ?? "";
        public void setAttributeNS(string ns, string qualifiedName, string value)
        {
            try
            {
                int colon = qualifiedName.IndexOf(':');
                string local = colon < 0 ? qualifiedName : qualifiedName.Substring(colon + 1);
                var a = E.GetAttributeNode(local, ns ?? "");
                // An attribute that already exists keeps its old prefix here. DOM setAttributeNS
                // changes the prefix to the one in qualifiedName. So setting "b:x" over an
                // existing "a:x" in the same namespace still leaves "a:x" in this stub.
                if (a == null) { a = x.OwnerDocument.CreateAttribute(qualifiedName, ns ?? ""); E.SetAttributeNode(a); }
                a.Value = value;
            }
            catch (global::System.Exception e) { throw Map(e); }
        }
        public bool hasAttributeNS(string ns, string localName) => E.HasAttribute(localName, ns ?? "");
        public NodeList getElementsByTagNameNS(string ns, string localName) => new DomNodeList(E.GetElementsByTagName(localName, ns ?? ""));
    }

    internal sealed class DomAttr : DomNode, Attr
    {
        internal DomAttr(XmlAttribute a) : base(a) { }
        public override short getNodeType() => Node.ATTRIBUTE_NODE;
        public string getName() => x.Name;
        public bool getSpecified() => ((XmlAttribute)x).Specified;
        public string getValue() => x.Value;
        public void setValue(string value) => x.Value = value;
        public Element getOwnerElement() => Wrap<Element>(((XmlAttribute)x).OwnerElement);
        public override string toString() => getName() + "=\"" + getValue() + "\"";
    }

    internal class DomCharacterData : DomNode, CharacterData
    {
        internal DomCharacterData(XmlNode c) : base(c) { }
        public override short getNodeType() => x.NodeType == XmlNodeType.Comment ? Node.COMMENT_NODE : x.NodeType == XmlNodeType.CDATA ? Node.CDATA_SECTION_NODE : Node.TEXT_NODE;
        public override string getNodeName() => x.NodeType == XmlNodeType.Comment ? "#comment" : x.NodeType == XmlNodeType.CDATA ? "#cdata-section" : "#text";
        public string getData() => x.Value;
        public void setData(string data) => x.Value = data;
        public int getLength() => x.Value?.Length ?? 0;
        public void appendData(string arg) => x.Value += arg;
    }

    internal class DomText : DomCharacterData, Text
    {
        internal DomText(XmlNode t) : base(t) { }
        public Text splitText(int offset)
        {
            if (x is XmlText t) { try { return Wrap<Text>(t.SplitText(offset)); } catch (global::System.Exception e) { throw new DOMException(DOMException.INDEX_SIZE_ERR, e.Message); } }
            string v = x.Value;
            if (offset < 0 || offset > v.Length) throw new DOMException(DOMException.INDEX_SIZE_ERR, "INDEX_SIZE_ERR");
            x.Value = v.Substring(0, offset);
            // When a CDATA section or a whitespace node is split, the tail is created as a plain
            // text node. DOM splitText returns a new node of the same type as the one split.
            var rest = x.OwnerDocument.CreateTextNode(v.Substring(offset));
            x.ParentNode?.InsertAfter(rest, x);
            return Wrap<Text>(rest);
        }
        public string getWholeText()
        {
            XmlNode first = x;
            while (first.PreviousSibling is XmlCharacterData p && !(p is XmlComment)) first = p;
            var sb = new global::System.Text.StringBuilder();
            for (XmlNode n = first; n is XmlCharacterData c && !(c is XmlComment); n = n.NextSibling) sb.Append(c.Value);
            return sb.ToString();
        }
    }

    internal sealed class DomCData : DomText, CDATASection { internal DomCData(XmlCDataSection c) : base(c) { } }
    internal sealed class DomComment : DomCharacterData, Comment { internal DomComment(XmlComment c) : base(c) { } }

    internal sealed class DomPI : DomNode, ProcessingInstruction
    {
        internal DomPI(XmlNode p) : base(p) { }
        public override short getNodeType() => Node.PROCESSING_INSTRUCTION_NODE;
        public string getTarget() => x.Name;
        public string getData() => x.Value;
        public void setData(string data) => x.Value = data;
    }

    internal sealed class DomFragment : DomNode, DocumentFragment
    {
        internal DomFragment(XmlDocumentFragment f) : base(f) { }
        public override short getNodeType() => Node.DOCUMENT_FRAGMENT_NODE;
        public override string getNodeName() => "#document-fragment";
    }

    internal sealed class DomEntityRef : DomNode, EntityReference
    {
        internal DomEntityRef(XmlEntityReference e) : base(e) { }
        public override short getNodeType() => Node.ENTITY_REFERENCE_NODE;
    }

    internal sealed class DomDocType : DomNode, DocumentType
    {
        internal DomDocType(XmlDocumentType d) : base(d) { }
        public override short getNodeType() => Node.DOCUMENT_TYPE_NODE;
        public string getName() => x.Name;
        public string getPublicId() => ((XmlDocumentType)x).PublicId;
        public string getSystemId() => ((XmlDocumentType)x).SystemId;
    }

    internal sealed class DomOther : DomNode
    {
        internal DomOther(XmlNode n) : base(n) { }
        public override short getNodeType() => x.NodeType switch { XmlNodeType.Entity => Node.ENTITY_NODE, XmlNodeType.Notation => Node.NOTATION_NODE, _ => (short)0 };
    }

    internal sealed class DomDocument : DomNode, Document
    {
        private XmlDocument D => (XmlDocument)x;
        internal DomDocument(XmlDocument d) : base(d) { }
        public override short getNodeType() => Node.DOCUMENT_NODE;
        public override string getNodeName() => "#document";
        public DocumentType getDoctype() => Wrap<DocumentType>(D.DocumentType);
        public Element getDocumentElement() => Wrap<Element>(D.DocumentElement);

        private T Make<T>(global::System.Func<XmlNode> f) where T : class, Node
        {
            try { return Wrap<T>(f()); }
            catch (global::System.Exception e) { throw Map(e); }
        }

        public Element createElement(string tagName) => Make<Element>(() => { XmlConvert.VerifyName(tagName); return D.CreateElement(tagName); });
        public Element createElementNS(string ns, string qualifiedName) => Make<Element>(() => D.CreateElement(qualifiedName, ns ?? ""));
        public DocumentFragment createDocumentFragment() => Wrap<DocumentFragment>(D.CreateDocumentFragment());
        public Text createTextNode(string data) => Wrap<Text>(D.CreateTextNode(data));
        public Comment createComment(string data) => Wrap<Comment>(D.CreateComment(data));
        public CDATASection createCDATASection(string data) => Wrap<CDATASection>(D.CreateCDataSection(data));
        public ProcessingInstruction createProcessingInstruction(string target, string data) => Make<ProcessingInstruction>(() => D.CreateProcessingInstruction(target, data));
        public Attr createAttribute(string name) => Make<Attr>(() => { XmlConvert.VerifyName(name); return D.CreateAttribute(name); });
        public Attr createAttributeNS(string ns, string qualifiedName) => Make<Attr>(() => D.CreateAttribute(qualifiedName, ns ?? ""));
        public NodeList getElementsByTagName(string tagname) => new DomNodeList(D.GetElementsByTagName(tagname));
        public NodeList getElementsByTagNameNS(string ns, string localName) => new DomNodeList(D.GetElementsByTagName(localName, ns ?? ""));
        public Element getElementById(string elementId) => Wrap<Element>(D.GetElementById(elementId));
        public Node importNode(Node importedNode, bool deep) => Make<Node>(() => D.ImportNode(Unwrap(importedNode), deep));
        public Node adoptNode(Node source)
        {
            XmlNode s = Unwrap(source);
            // A node from another document is deep-copied, and the copy's wrapper is returned. The
            // caller's source object therefore stays owned by its old document, merely detached.
            // DOM adoptNode moves that same node and returns it.
            if (s.OwnerDocument == D) { s.ParentNode?.RemoveChild(s); return source; }
            XmlNode copy = D.ImportNode(s, true);
            s.ParentNode?.RemoveChild(s);
            return Wrap(copy);
        }
        public string getXmlEncoding() => (D.FirstChild as XmlDeclaration)?.Encoding is string e && e.Length > 0 ? e : null;
        public bool getXmlStandalone() => (D.FirstChild as XmlDeclaration)?.Standalone == "yes" || (D is JDocument j && j.standalone);
        /// <summary>
        /// On an XmlDocument that is not a JDocument, this call does nothing. A declaration that
        /// says standalone="yes" also keeps getXmlStandalone true after setXmlStandalone(false). A
        /// Java DOM instead reports the value last set.
        /// </summary>
        public void setXmlStandalone(bool value) { if (D is JDocument j) j.standalone = value; }
        public string getXmlVersion() => (D.FirstChild as XmlDeclaration)?.Version ?? "1.0";
        public string getDocumentURI() => string.IsNullOrEmpty(D.BaseURI) ? null : D.BaseURI;
        public override string getTextContent() => null;
    }
}
