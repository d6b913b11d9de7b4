// Stand-in for javax.imageio.metadata: IIOMetadata and IIOMetadataNode. The stand-in's readers keep no metadata trees, so asking for one reports an unsupported format, as Java does for a format a plugin lacks.
namespace javax.imageio.metadata
{
    public abstract partial class IIOMetadata : java.lang.Object
    {
        protected bool standardFormatSupported;
        protected string nativeMetadataFormatName;
        protected string[] extraMetadataFormatNames;
        protected IIOMetadata() { }
        /// <summary>
        /// Both class-name arrays are dropped and no argument is checked; Java keeps the class
        /// names for getMetadataFormat and throws IllegalArgumentException on bad arguments, such
        /// as a zero-length extra-name array.
        /// </summary>
        protected IIOMetadata(bool standardMetadataFormatSupported, string nativeMetadataFormatName, string nativeMetadataFormatClassName, string[] extraMetadataFormatNames, string[] extraMetadataFormatClassNames)
        { standardFormatSupported = standardMetadataFormatSupported; this.nativeMetadataFormatName = nativeMetadataFormatName; this.extraMetadataFormatNames = extraMetadataFormatNames; }
        public virtual bool isStandardMetadataFormatSupported() => standardFormatSupported;
        public abstract bool isReadOnly();
        public virtual string getNativeMetadataFormatName() => nativeMetadataFormatName;
        public virtual string[] getExtraMetadataFormatNames() => extraMetadataFormatNames == null ? null : (string[])extraMetadataFormatNames.Clone();
        public virtual string[] getMetadataFormatNames()
        {
            var l = new global::System.Collections.Generic.List<string>();
            if (nativeMetadataFormatName != null) l.Add(nativeMetadataFormatName);
            if (standardFormatSupported) l.Add(IIOMetadataFormatImpl.standardMetadataFormatName);
            if (extraMetadataFormatNames != null) l.AddRange(extraMetadataFormatNames);
            return l.Count == 0 ? null : l.ToArray();
        }
        public abstract org.w3c.dom.Node getAsTree(string formatName);
        public abstract void mergeTree(string formatName, org.w3c.dom.Node root);
        public abstract void reset();
    }

    public abstract partial class IIOMetadataFormatImpl : java.lang.Object
    {
        public const string standardMetadataFormatName = "javax_imageio_1.0";
    }

    internal sealed class EmptyMetadata : IIOMetadata
    {
        public override bool isReadOnly() => true;
        public override org.w3c.dom.Node getAsTree(string formatName)
        {
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            throw new java.lang.IllegalArgumentException("Unsupported format name: " + formatName);
        }
        public override void mergeTree(string formatName, org.w3c.dom.Node root) => throw new java.lang.IllegalStateException("Metadata is read-only!");
        public override void reset() => throw new java.lang.IllegalStateException("Metadata is read-only!");
    }

    public partial class IIOMetadataNode : java.lang.Object
    {
        private string nodeName;
        private object userObject;
        private readonly global::System.Collections.Generic.Dictionary<string, string> attributes = new();
        public IIOMetadataNode() { }
        public IIOMetadataNode(string nodeName) { this.nodeName = nodeName; }
        public virtual string getNodeName() => nodeName;
        public virtual object getUserObject() => userObject;
        public virtual void setUserObject(object userObject) => this.userObject = userObject;
        public virtual string getAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : "";
        public virtual void setAttribute(string name, string value) => attributes[name] = value;
    }

    public partial class IIOInvalidTreeException : javax.imageio.IIOException
    {
        /// <summary>
        /// The offending node is dropped in this stub, whereas Java keeps it and returns it from
        /// getOffendingNode.
        /// </summary>
        public IIOInvalidTreeException(string message, org.w3c.dom.Node offendingNode) : base(message) { }
    }
}
