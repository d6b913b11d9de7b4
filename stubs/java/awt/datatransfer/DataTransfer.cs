// Stand-in for java.awt.datatransfer: DataFlavor (MIME type values), Transferable, StringSelection and a local Clipboard.
namespace java.awt.datatransfer
{
    public partial interface Transferable
    {
        DataFlavor[] getTransferDataFlavors();
        bool isDataFlavorSupported(DataFlavor flavor);
        object getTransferData(DataFlavor flavor);
    }

    public partial interface ClipboardOwner { void lostOwnership(Clipboard clipboard, Transferable contents); }
    public partial interface FlavorListener : java.util.EventListener { void flavorsChanged(FlavorEvent e); }
    public partial class FlavorEvent : java.util.EventObject { public FlavorEvent(Clipboard source) : base(source) { } }

    public partial class UnsupportedFlavorException : java.lang.Exception
    {
        public UnsupportedFlavorException(DataFlavor flavor) : base(flavor?.getHumanPresentableName()) { }
    }

    public partial class DataFlavor : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public static readonly string javaSerializedObjectMimeType = "application/x-java-serialized-object", javaJVMLocalObjectMimeType = "application/x-java-jvm-local-objectref",
            javaRemoteObjectMimeType = "application/x-java-remote-object";
        public static readonly DataFlavor stringFlavor = new DataFlavor("application/x-java-serialized-object; class=java.lang.String", "Unicode String", typeof(string));
        public static readonly DataFlavor imageFlavor = new DataFlavor("image/x-java-image; class=java.awt.Image", "Image", typeof(Image));
        public static readonly DataFlavor javaFileListFlavor = new DataFlavor("application/x-java-file-list; class=java.util.List", null, typeof(java.util.List));
        public static readonly DataFlavor allHtmlFlavor = new DataFlavor("text/html; class=java.lang.String; document=all; charset=Unicode", "HTML", typeof(string));
        public static readonly DataFlavor selectionHtmlFlavor = new DataFlavor("text/html; class=java.lang.String; document=selection; charset=Unicode", "HTML", typeof(string));
        public static readonly DataFlavor fragmentHtmlFlavor = new DataFlavor("text/html; class=java.lang.String; document=fragment; charset=Unicode", "HTML", typeof(string));
        public static readonly DataFlavor plainTextFlavor = new DataFlavor("text/plain; charset=unicode; class=java.io.InputStream", "Plain Text", typeof(java.io.InputStream));

        private string primaryType, subType, humanPresentableName;
        private readonly global::System.Collections.Generic.Dictionary<string, string> parameters = new();
        private java.lang.Class representationClass;

        public DataFlavor() { }
        private DataFlavor(string mime, string name, global::System.Type rep) { Parse(mime); humanPresentableName = name ?? MimeNoParams(); representationClass = java.lang.Class.forType(rep); }
        public DataFlavor(java.lang.Class representationClass, string humanPresentableName)
        {
            primaryType = "application"; subType = "x-java-serialized-object"; this.representationClass = representationClass ?? throw new java.lang.NullPointerException("representationClass");
            parameters["class"] = representationClass.getName(); this.humanPresentableName = humanPresentableName ?? getMimeType();
        }
        public DataFlavor(string mimeType, string humanPresentableName)
        {
            if (mimeType == null) throw new java.lang.NullPointerException("mimeType");
            Parse(mimeType); this.humanPresentableName = humanPresentableName ?? MimeNoParams();
            // A class that cannot be loaded leaves the representation class null; Java's
            // constructor throws IllegalArgumentException instead.
            representationClass = parameters.TryGetValue("class", out var c) ? SafeClass(c) : java.lang.Class.forType(typeof(java.io.InputStream));
        }
        /// <summary>
        /// The class loader is ignored; Java uses it to load the class named in the MIME type.
        /// </summary>
        public DataFlavor(string mimeType, string humanPresentableName, java.lang.ClassLoader classLoader) : this(mimeType, humanPresentableName) { }
        public DataFlavor(string mimeType) : this(mimeType, null)
        {
            if (parameters.TryGetValue("class", out var c) && representationClass == null) throw new java.lang.ClassNotFoundException(c);
        }
        private static java.lang.Class SafeClass(string name)
        {
            if (name == "java.lang.String") return java.lang.Class.forType(typeof(string));
            try { return java.lang.Class.forName(name); } catch (global::System.Exception) { return null; }
        }
        private void Parse(string mime)
        {
            var parts = mime.Split(';');
            var type = parts[0].Trim().ToLowerInvariant(); int slash = type.IndexOf('/');
            if (slash <= 0) throw new java.lang.IllegalArgumentException("failed to parse:" + mime);
            primaryType = type.Substring(0, slash); subType = type.Substring(slash + 1);
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0) parameters[parts[i].Substring(0, eq).Trim().ToLowerInvariant()] = parts[i].Substring(eq + 1).Trim().Trim('"');
            }
        }
        private string MimeNoParams() => primaryType + "/" + subType;
        public virtual string getMimeType()
        {
            var sb = new global::System.Text.StringBuilder(MimeNoParams());
            foreach (var kv in parameters) sb.Append("; ").Append(kv.Key).Append('=').Append(kv.Value);
            return sb.ToString();
        }
        public virtual java.lang.Class getRepresentationClass() => representationClass;
        public virtual string getHumanPresentableName() => humanPresentableName;
        public virtual void setHumanPresentableName(string name) => humanPresentableName = name;
        public virtual string getPrimaryType() => primaryType;
        public virtual string getSubType() => subType;
        public virtual string getParameter(string paramName) => paramName == "humanPresentableName" ? humanPresentableName : parameters.TryGetValue(paramName.ToLowerInvariant(), out var v) ? v : null;
        public virtual bool isMimeTypeEqual(string mimeType) { try { var o = new DataFlavor(mimeType, null); return o.primaryType == primaryType && o.subType == subType; } catch (java.lang.IllegalArgumentException) { return false; } }
        public bool isMimeTypeEqual(DataFlavor dataFlavor) => dataFlavor.primaryType == primaryType && dataFlavor.subType == subType;
        public virtual bool isMimeTypeSerializedObject() => isMimeTypeEqual(javaSerializedObjectMimeType);
        public virtual bool isRepresentationClassInputStream() => representationClass != null && typeof(java.io.InputStream).IsAssignableFrom(representationClass.getType());
        public virtual bool isFlavorTextType() => primaryType == "text" || equals(stringFlavor);
        public virtual bool isFlavorJavaFileListType() => equals(javaFileListFlavor);
        public virtual bool equals(DataFlavor that)
        {
            if (that == null) return false;
            if (this == that) return true;
            if (!java.lang.Object.instancehelper_equals(representationClass, that.representationClass)) return false;
            return isMimeTypeEqual(that) && (primaryType != "text" || getParameter("charset") == that.getParameter("charset"));
        }
        public override bool equals(object o) => o is DataFlavor d && equals(d);
        public override int hashCode() => (representationClass?.hashCode() ?? 0) ^ MimeNoParams().GetHashCode();
        public override string toString() => getClass().getName() + "[mimetype=" + MimeNoParams() + ";representationclass=" + representationClass?.getName() + "]";
        /// <summary>
        /// The copy shares the parameter dictionary with the original; Java clones the MIME type as
        /// well.
        /// </summary>
        public override object clone() => MemberwiseClone();
    }

    public partial class StringSelection : java.lang.Object, Transferable, ClipboardOwner
    {
        private static readonly DataFlavor[] flavors = { DataFlavor.stringFlavor, DataFlavor.plainTextFlavor };
        private readonly string data;
        public StringSelection(string data) { this.data = data; }
        public virtual DataFlavor[] getTransferDataFlavors() => (DataFlavor[])flavors.Clone();
        public virtual bool isDataFlavorSupported(DataFlavor flavor) { foreach (var f in flavors) if (f.equals(flavor)) return true; return false; }
        public virtual object getTransferData(DataFlavor flavor)
        {
            if (flavor.equals(DataFlavor.stringFlavor)) return data;
            // Listed as supported, yet it throws; Java returns a StringReader over the text for
            // plainTextFlavor.
            if (flavor.equals(DataFlavor.plainTextFlavor)) throw new UnsupportedFlavorException(flavor);
            throw new UnsupportedFlavorException(flavor);
        }
        public virtual void lostOwnership(Clipboard clipboard, Transferable contents) { }
    }

    // A clipboard within this process; the system clipboard is not reachable headless.
    public partial class Clipboard : java.lang.Object
    {
        private readonly string name;
        protected ClipboardOwner owner;
        protected Transferable contents;
        private readonly global::System.Collections.Generic.List<FlavorListener> listeners = new();
        public Clipboard(string name) { this.name = name; }
        public virtual string getName() => name;
        public virtual void setContents(Transferable contents, ClipboardOwner owner)
        {
            ClipboardOwner oldOwner; Transferable oldContents;
            lock (this) { oldOwner = this.owner; oldContents = this.contents; this.owner = owner; this.contents = contents; }
            // The old owner is told at once on the calling thread, after the lock is released;
            // Java queues lostOwnership on the event dispatch thread.
            if (oldOwner != null && oldOwner != owner) oldOwner.lostOwnership(this, oldContents);
            FlavorListener[] ls; lock (listeners) ls = listeners.ToArray();
            // Listeners hear of every call, even when the flavours stay the same; Java fires
            // flavorsChanged only when the set of flavours differs.
            foreach (var l in ls) l.flavorsChanged(new FlavorEvent(this));
        }
        public virtual Transferable getContents(object requestor) { lock (this) return contents; }
        public virtual DataFlavor[] getAvailableDataFlavors() { lock (this) return contents?.getTransferDataFlavors() ?? new DataFlavor[0]; }
        public virtual bool isDataFlavorAvailable(DataFlavor flavor) { if (flavor == null) throw new java.lang.NullPointerException("flavor"); lock (this) return contents != null && contents.isDataFlavorSupported(flavor); }
        public virtual object getData(DataFlavor flavor)
        {
            if (flavor == null) throw new java.lang.NullPointerException("flavor");
            Transferable c; lock (this) c = contents;
            if (c == null) throw new UnsupportedFlavorException(flavor);
            return c.getTransferData(flavor);
        }
        public virtual void addFlavorListener(FlavorListener l) { if (l != null) lock (listeners) listeners.Add(l); }
        public virtual void removeFlavorListener(FlavorListener l) { lock (listeners) listeners.Remove(l); }
        public virtual FlavorListener[] getFlavorListeners() { lock (listeners) return listeners.ToArray(); }
    }
}
