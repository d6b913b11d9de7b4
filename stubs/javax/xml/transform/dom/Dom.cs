// Stand-in for javax.xml.transform.dom: DOMSource and DOMResult.
namespace javax.xml.transform.dom
{
    public partial class DOMSource : java.lang.Object, Source
    {
        private org.w3c.dom.Node node;
        private string systemId;
        public DOMSource() { }
        public DOMSource(org.w3c.dom.Node n) { node = n; }
        public DOMSource(org.w3c.dom.Node node, string systemId) { this.node = node; this.systemId = systemId; }
        public virtual void setNode(org.w3c.dom.Node n) => node = n;
        public virtual org.w3c.dom.Node getNode() => node;
        public virtual void setSystemId(string id) => systemId = id;
        public virtual string getSystemId() => systemId;
        public virtual bool isEmpty() => systemId == null && (node == null || !node.hasChildNodes());
    }

    public partial class DOMResult : java.lang.Object, Result
    {
        private org.w3c.dom.Node node;
        private string systemId;
        public DOMResult() { }
        public DOMResult(org.w3c.dom.Node node) { this.node = node; }
        public virtual void setNode(org.w3c.dom.Node n) => node = n;
        public virtual org.w3c.dom.Node getNode() => node;
        public virtual void setSystemId(string id) => systemId = id;
        public virtual string getSystemId() => systemId;
    }
}
