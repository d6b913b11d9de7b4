// Stand-in for the org.w3c.dom interfaces (DOM Level 3 core shapes the product calls).
namespace org.w3c.dom
{
    public partial interface Node
    {
        public const short ELEMENT_NODE = 1, ATTRIBUTE_NODE = 2, TEXT_NODE = 3, CDATA_SECTION_NODE = 4, ENTITY_REFERENCE_NODE = 5,
            ENTITY_NODE = 6, PROCESSING_INSTRUCTION_NODE = 7, COMMENT_NODE = 8, DOCUMENT_NODE = 9, DOCUMENT_TYPE_NODE = 10,
            DOCUMENT_FRAGMENT_NODE = 11, NOTATION_NODE = 12;
        /// <summary>
        /// Java's Node also declares Level 3 methods such as compareDocumentPosition, isEqualNode,
        /// lookupPrefix and getUserData, and this stub declares none of them.
        /// </summary>
        string getNodeName();
        string getNodeValue();
        void setNodeValue(string nodeValue);
        short getNodeType();
        Node getParentNode();
        NodeList getChildNodes();
        Node getFirstChild();
        Node getLastChild();
        Node getPreviousSibling();
        Node getNextSibling();
        NamedNodeMap getAttributes();
        Document getOwnerDocument();
        Node insertBefore(Node newChild, Node refChild);
        Node replaceChild(Node newChild, Node oldChild);
        Node removeChild(Node oldChild);
        Node appendChild(Node newChild);
        bool hasChildNodes();
        Node cloneNode(bool deep);
        void normalize();
        string getNamespaceURI();
        string getPrefix();
        string getLocalName();
        bool hasAttributes();
        string getTextContent();
        void setTextContent(string textContent);
        bool isSameNode(Node other);
        string lookupNamespaceURI(string prefix);
    }

    public partial interface NodeList
    {
        Node item(int index);
        int getLength();
    }

    public partial interface NamedNodeMap
    {
        Node getNamedItem(string name);
        Node setNamedItem(Node arg);
        Node removeNamedItem(string name);
        Node item(int index);
        int getLength();
    }

    public partial interface Element : Node
    {
        /// <summary>
        /// Java's Element also has removeAttributeNS, getAttributeNodeNS and setIdAttribute, which
        /// are absent in this stub.
        /// </summary>
        string getTagName();
        string getAttribute(string name);
        void setAttribute(string name, string value);
        void removeAttribute(string name);
        Attr getAttributeNode(string name);
        Attr setAttributeNode(Attr newAttr);
        bool hasAttribute(string name);
        NodeList getElementsByTagName(string name);
        string getAttributeNS(string namespaceURI, string localName);
        void setAttributeNS(string namespaceURI, string qualifiedName, string value);
        bool hasAttributeNS(string namespaceURI, string localName);
        NodeList getElementsByTagNameNS(string namespaceURI, string localName);
    }

    public partial interface Attr : Node
    {
        string getName();
        bool getSpecified();
        string getValue();
        void setValue(string value);
        Element getOwnerElement();
    }

    public partial interface CharacterData : Node
    {
        /// <summary>
        /// Java's CharacterData also offers substringData, insertData, deleteData and replaceData,
        /// which this stub does not declare.
        /// </summary>
        string getData();
        void setData(string data);
        int getLength();
        void appendData(string arg);
    }

    public partial interface Text : CharacterData
    {
        Text splitText(int offset);
        string getWholeText();
    }

    public partial interface CDATASection : Text { }
    public partial interface Comment : CharacterData { }
    public partial interface DocumentFragment : Node { }
    public partial interface EntityReference : Node { }

    public partial interface ProcessingInstruction : Node
    {
        string getTarget();
        string getData();
        void setData(string data);
    }

    public partial interface DocumentType : Node
    {
        string getName();
        string getPublicId();
        string getSystemId();
    }

    public partial interface Document : Node
    {
        DocumentType getDoctype();
        Element getDocumentElement();
        /// <summary>
        /// Java's Document also declares getImplementation, renameNode, normalizeDocument and
        /// getDomConfig, which this stub leaves out.
        /// </summary>
        Element createElement(string tagName);
        Element createElementNS(string namespaceURI, string qualifiedName);
        DocumentFragment createDocumentFragment();
        Text createTextNode(string data);
        Comment createComment(string data);
        CDATASection createCDATASection(string data);
        ProcessingInstruction createProcessingInstruction(string target, string data);
        Attr createAttribute(string name);
        Attr createAttributeNS(string namespaceURI, string qualifiedName);
        NodeList getElementsByTagName(string tagname);
        NodeList getElementsByTagNameNS(string namespaceURI, string localName);
        Element getElementById(string elementId);
        Node importNode(Node importedNode, bool deep);
        Node adoptNode(Node source);
        string getXmlEncoding();
        bool getXmlStandalone();
        void setXmlStandalone(bool xmlStandalone);
        string getXmlVersion();
        string getDocumentURI();
    }

    public partial class DOMException : java.lang.RuntimeException
    {
        public const short INDEX_SIZE_ERR = 1, DOMSTRING_SIZE_ERR = 2, HIERARCHY_REQUEST_ERR = 3, WRONG_DOCUMENT_ERR = 4,
            INVALID_CHARACTER_ERR = 5, NO_DATA_ALLOWED_ERR = 6, NO_MODIFICATION_ALLOWED_ERR = 7, NOT_FOUND_ERR = 8,
            NOT_SUPPORTED_ERR = 9, INUSE_ATTRIBUTE_ERR = 10, INVALID_STATE_ERR = 11, SYNTAX_ERR = 12, INVALID_MODIFICATION_ERR = 13,
            NAMESPACE_ERR = 14, INVALID_ACCESS_ERR = 15;
        public short code;
        public DOMException(short code, string message) : base(message) { this.code = code; }
    }
}
