// Stand-in for javax.print: print services are looked up and none is found (no printer is attached to this stand-in); DocFlavor values are real.
namespace javax.print
{
    public partial interface PrintService
    {
        string getName();
        DocPrintJob createPrintJob();
        DocFlavor[] getSupportedDocFlavors();
        bool isDocFlavorSupported(DocFlavor flavor);
        java.lang.Class[] getSupportedAttributeCategories();
        bool isAttributeCategorySupported(java.lang.Class category);
        object getDefaultAttributeValue(java.lang.Class category);
        object getSupportedAttributeValues(java.lang.Class category, DocFlavor flavor, attribute.AttributeSet attributes);
        bool isAttributeValueSupported(attribute.Attribute attrval, DocFlavor flavor, attribute.AttributeSet attributes);
        attribute.PrintServiceAttributeSet getAttributes();
    }
    public partial interface MultiDocPrintService : PrintService { }
    public partial interface DocPrintJob
    {
        PrintService getPrintService();
        void print(Doc doc, attribute.PrintRequestAttributeSet attributes);
    }
    public partial interface Doc
    {
        DocFlavor getDocFlavor();
        object getPrintData();
        attribute.DocAttributeSet getAttributes();
    }

    public partial class SimpleDoc : java.lang.Object, Doc
    {
        private readonly DocFlavor flavor; private readonly object printData; private readonly attribute.DocAttributeSet attributes;
        public SimpleDoc(object printData, DocFlavor flavor, attribute.DocAttributeSet attributes)
        {
            if (flavor == null || printData == null) throw new java.lang.IllegalArgumentException("null argument(s)");
            this.flavor = flavor; this.printData = printData; this.attributes = attributes;
        }
        public virtual DocFlavor getDocFlavor() => flavor;
        public virtual object getPrintData() => printData;
        public virtual attribute.DocAttributeSet getAttributes() => attributes;
    }

    public abstract partial class PrintServiceLookup : java.lang.Object
    {
        /// <summary>
        /// Always returns no services, and lookupDefaultPrintService gives null, unlike the JDK,
        /// which reports the installed printers; the register methods return false instead of
        /// adding the service.
        /// </summary>
        public static PrintService[] lookupPrintServices(DocFlavor flavor, attribute.AttributeSet attributes) => new PrintService[0];
        public static MultiDocPrintService[] lookupMultiDocPrintServices(DocFlavor[] flavors, attribute.AttributeSet attributes) => new MultiDocPrintService[0];
        public static PrintService lookupDefaultPrintService() => null;
        public static bool registerServiceProvider(PrintServiceLookup sp) => false;
        public static bool registerService(PrintService service) => false;
    }

    public partial class PrintException : java.lang.Exception
    {
        public PrintException() { }
        public PrintException(string s) : base(s) { }
        public PrintException(global::System.Exception e) : base(e) { }
    }

    public partial class DocFlavor : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        /// <summary>
        /// Fixed to UTF-8, whereas the JDK sets it to the platform's default encoding.
        /// </summary>
        public static readonly string hostEncoding = "UTF-8";
        private readonly string mimeType, className;
        /// <summary>
        /// The MIME type is stored as given, unlike the JDK, which parses it, throws
        /// IllegalArgumentException on bad syntax and normalizes it for getMimeType, toString and
        /// equals.
        /// </summary>
        public DocFlavor(string mimeType, string className)
        {
            if (className == null) throw new java.lang.NullPointerException();
            this.mimeType = mimeType ?? throw new java.lang.NullPointerException(); this.className = className;
        }
        public virtual string getMimeType() => mimeType;
        public virtual string getMediaType() => mimeType.Split('/')[0];
        public virtual string getMediaSubtype() => mimeType.Split('/', ';')[1].Trim();
        public virtual string getRepresentationClassName() => className;
        public override string toString() => mimeType + "; class=\"" + className + "\"";
        public override bool equals(object o) => o is DocFlavor d && d.mimeType == mimeType && d.className == className;
        public override int hashCode() => mimeType.GetHashCode() ^ className.GetHashCode();

        public partial class SERVICE_FORMATTED : DocFlavor
        {
            public SERVICE_FORMATTED(string className) : base("application/x-java-jvm-local-objectref", className) { }
            public static readonly SERVICE_FORMATTED RENDERABLE_IMAGE = new("java.awt.image.renderable.RenderableImage"), PRINTABLE = new("java.awt.print.Printable"), PAGEABLE = new("java.awt.print.Pageable");
        }
        public partial class INPUT_STREAM : DocFlavor
        {
            public INPUT_STREAM(string mimeType) : base(mimeType, "java.io.InputStream") { }
            public static readonly INPUT_STREAM AUTOSENSE = new("application/octet-stream"), PDF = new("application/pdf"), POSTSCRIPT = new("application/postscript"),
                PNG = new("image/png"), JPEG = new("image/jpeg"), GIF = new("image/gif");
        }
        public partial class BYTE_ARRAY : DocFlavor
        {
            public BYTE_ARRAY(string mimeType) : base(mimeType, "[B") { }
            public static readonly BYTE_ARRAY AUTOSENSE = new("application/octet-stream"), PDF = new("application/pdf"), POSTSCRIPT = new("application/postscript");
        }
    }
}
