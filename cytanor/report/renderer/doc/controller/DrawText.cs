/*
 * Holds the arguments of one multi-line text draw and replays them unchanged through
 * IDocumentPainter.DrawList when executed.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class DrawText : global::cytanor.report.renderer.doc.controller.RenderCommand
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 125, 98, 159, 32})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute(global::cytanor.report.renderer.doc.IDocumentPainter painter)
        {
            // Passes the fields in the same order the constructor took them, with no change. The
            // painter therefore sees the values as recorded, and the lines array as it stands at
            // replay time.
            painter.DrawList(x, y, width, height, style, alignment, lines, fontLayout, hyperlink);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 129, 66, 105, 104, 104, 104, 105, 105, 105, 105, 105, 105})]
        public DrawText(int x, int y, int width, int height, global::cytanor.report.renderer.doc.BoxStyle style, int alignment, string[] lines, global::cytanor.font.layout.FontLayout fontLayout, string hyperlink) : base()
        {
            // The references are stored as given. Neither the lines array nor the style is copied,
            // so later changes made by the caller to either of them appear at replay.
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.style = style;
            this.alignment = alignment;
            this.lines = lines;
            this.fontLayout = fontLayout;
            this.hyperlink = hyperlink;
        }
        
        /// <summary>
        /// The base serialization constructor restores every field through the runtime helper, so
        /// nothing is set here.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected DrawText(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        private int x;
        
        private int y;
        
        private int width;
        
        private int height;
        
        /// <summary>
        /// A plain integer that is passed to the painter unchanged and never checked here.
        /// </summary>
        private int alignment;
        
        private string[] lines;
        
        private global::cytanor.report.renderer.doc.BoxStyle style;
        
        private global::cytanor.font.layout.FontLayout fontLayout;
        
        private string hyperlink;
    }
}
