/*
 * Maps a format string to a document session and builds the controller and visitor that work with
 * that session. GetWriter creates the session from the format on its first call and returns the
 * same instance after that, so each DocumentFormat holds at most one session. CreateController
 * wraps a session in a new OperationDispatcher. CreateVisitor chooses a visitor by checking
 * whether the session's layout surface is an IDocumentPainter. Serialization in both directions
 * goes through the runtime's java.io.Serializable helpers.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Implements(new string[] {"java.io.Serializable"})]
    public class DocumentFormat : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 133, 130, 105, 104})]
        internal DocumentFormat(string format) : base()
        {
            this.format = format;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 113, 98, 104, 105, 156, 100, 131})]
        [global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})]
        internal virtual global::cytanor.report.renderer.doc.controller.RenderVisitor CreateVisitor(global::cytanor.report.renderer.doc.controller.DocumentController controller, global::cytanor.report.renderer.doc.IDocumentSession session, global::cytanor.report.renderer.doc.controller.RenderVisitor visitor)
        {
            global::cytanor.report.renderer.doc.IGraphicsSurface surface = session.getLayout();
            if (surface is cytanor.report.renderer.doc.IDocumentPainter)
            {
                cytanor.report.renderer.doc.controller.DocumentBuilder.DoNothing();
                return new cytanor.report.renderer.doc.controller.DocumentBuilder(controller, session.getCapabilities(), (cytanor.report.renderer.doc.controller.DocumentBuilder)visitor, surface);
            }
            else
            {
                return visitor != null ? visitor : new cytanor.report.renderer.doc.controller.PageFlowController(controller);
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(105)]
        [global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})]
        internal virtual global::cytanor.report.renderer.doc.controller.IRendererController CreateController(global::cytanor.report.renderer.doc.IDocumentSession session)
        {
            // A new dispatcher is made on every call. Unlike the writer, nothing is cached here.
            return new cytanor.report.renderer.doc.controller.OperationDispatcher(session);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 127, 130, 105, 145, 115, 110, 106, 115, 105, 115, 105, 
            115, 105, 115, 110, 106, 115, 106, 115, 106, 115, 106, 115, 110, 115, 105, 115, 
            105, 127, 35, 104, 180})]
        private cytanor.report.renderer.doc.IDocumentSession CreateWriter()
        {
            // A null format is reported here with its own message rather than failing inside the
            // startsWith call.
            if (this.format == null)
            {
                throw new global::java.lang.NullPointerException("Format is null");
            }
            else
            {
                if (global::java.lang.String.instancehelper_startsWith(this.format, "htm"))
                {
                    // Removes the three-letter prefix and passes the rest on: "html" gives "l" and
                    // "htm" gives an empty suffix.
                    string suffix = global::java.lang.String.instancehelper_substring(this.format, 3);
                    return new cytanor.report.renderer.html.HtmlDocumentWriter(suffix);
                }
                else if (global::java.lang.String.instancehelper_equals("java", this.format))
                {
                    return new cytanor.report.renderer.paged.PagedDocumentRenderer();
                }
                else if (global::java.lang.String.instancehelper_equals("ods", this.format))
                {
                    return new cytanor.report.renderer.od.Spreadsheet.OdsDocumentWriter();
                }
                else if (global::java.lang.String.instancehelper_equals("xlsx", this.format))
                {
                    return new cytanor.report.renderer.xlsx.XlsxDocumentWriter();
                }
                else if (global::java.lang.String.instancehelper_equals("ps", this.format))
                {
                    // The three PostScript formats use one class and differ only in the integer
                    // passed: "ps" gives 1, "ps2" gives 2, "ps3" gives 3.
                    return new cytanor.report.renderer.postscript.RenderContext(1);
                }
                else if (global::java.lang.String.instancehelper_equals("ps2", this.format))
                {
                    return new cytanor.report.renderer.postscript.RenderContext(2);
                }
                else if (global::java.lang.String.instancehelper_equals("ps3", this.format))
                {
                    return new cytanor.report.renderer.postscript.RenderContext(3);
                }
                else if (global::java.lang.String.instancehelper_equals("pdf", this.format))
                {
                    // Each PDF writer gets a new default PdfConfigSettings, so writers share no
                    // configuration object.
                    return new cytanor.report.renderer.pdf.PDFDocumentWriter(new cytanor.report.renderer.pdf.PdfConfigSettings());
                }
                else if (global::java.lang.String.instancehelper_equals("rtf", this.format))
                {
                    return new cytanor.report.renderer.rtf.RtfDocumentWriter();
                }
                else if (global::java.lang.String.instancehelper_equals("txt", this.format))
                {
                    return new cytanor.report.renderer.txt.TxtDocumentWriter();
                }
                else if (global::java.lang.String.instancehelper_equals("png", this.format) || global::java.lang.String.instancehelper_equals("jpg", this.format) || global::java.lang.String.instancehelper_equals("bmp", this.format) || global::java.lang.String.instancehelper_equals("gif", this.format))
                {
                    // The four raster formats share one renderer, which receives the format string
                    // itself. InitializeType is called before the constructor.
                    cytanor.report.renderer.paged.ImagePageRenderer.InitializeType();
                    return new cytanor.report.renderer.paged.ImagePageRenderer(this.format);
                }
                else
                {
                    // Every other value ends here, including case variants such as "PDF" or "Txt".
                    // The exception message includes the rejected format.
                    throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Unknown format: ").append(format).toString());
                }
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 130, 98, 105, 141})]
        internal virtual cytanor.report.renderer.doc.IDocumentSession GetWriter()
        {
            if (this.writer == null)
            {
                this.writer = this.CreateWriter();
            }

            return this.writer;
        }
        
        [global::IKVM.Attributes.LineNumberTable(133)]
        public virtual string getFormat()
        {
            return this.format;
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::System.Security.SecurityCritical]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Writes this object's state through the runtime serialization helper. The explicit
            // interface method below forwards to this one.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected DocumentFormat(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base()
        {
            // Restores the fields through readObject. This is the counterpart of GetObjectData.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string format;
        
        // Stays null until the first GetWriter call, then holds the cached session.
        private cytanor.report.renderer.doc.IDocumentSession writer;
    }
}
