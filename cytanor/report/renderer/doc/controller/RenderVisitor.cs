/*
 * Abstract visitor that the layout walk calls into. It covers document, section and row
 * boundaries; positioned drawing of lines, links, images, text blocks and layout elements;
 * visiting or skipping nodes of a SectionRenderer by index; processing element and group runs into
 * a BoxCommand; and applying or reverting ListCheckpoints. DocumentFormat.CreateVisitor returns
 * either a DocumentBuilder or a PageFlowController for this type. ReportProgress is the only
 * member with a body, and that body is empty, so implementers may ignore progress but must
 * implement everything else. The internal constructor limits subclasses to this assembly.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    internal abstract class RenderVisitor : global::java.lang.Object
    {
        internal abstract void DrawLineElement(int x, int y, int width, int height, global::cytanor.report.AbstractLineElement element, bool flag);
        
        internal abstract void DrawLine(int x, int y, int width, int height, [global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.Line line, bool flag);
        
        /// <summary>
        /// Marks the start of the whole document, paired with FinishDocument.
        /// </summary>
        internal abstract void BeginDocument();
        
        internal abstract void FinishDocument();
        
        /// <summary>
        /// BeginSection and EndSection bracket the work for one section.
        /// </summary>
        internal abstract void BeginSection();
        
        internal abstract void EndSection();
        
        /// <summary>
        /// BeginRow and FlushRow bracket the drawing for one row.
        /// </summary>
        internal abstract void BeginRow();
        
        internal abstract void FlushRow();
        
        internal abstract void DrawLink(int x, int y, int width, int height, string url, string target);
        
        /// <summary>
        /// The ElementDrawCommand returned here has the type that DrawElement takes as its first
        /// argument.
        /// </summary>
        internal abstract global::cytanor.report.renderer.doc.controller.ElementDrawCommand BeginTextBlock(int x, int y, int width, int height, global::cytanor.report.renderer.doc.BoxStyle style, global::cytanor.graphics.buffered.BufferedGraphics2D graphics, string url, string target);
        
        [global::IKVM.Attributes.LineNumberTable(255)]
        internal virtual void ReportProgress(int progress)
        {
        }
        
        internal abstract void Reset();
        
        internal abstract void DrawLayoutElement([global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.layout.LayoutElement element, int x, int y, int width);
        
        internal abstract void SetPageNumber(int pageNumber);
        
        internal abstract void MoveTo(int x, int y, int width);
        
        /// <summary>
        /// SkipNode, VisitNode and VisitNodeRange each take a SectionRenderer and indices into it.
        /// The range form takes a start and an end index.
        /// </summary>
        internal abstract void SkipNode(global::cytanor.report.renderer.@base.SectionRenderer section, int index);
        
        internal abstract void VisitNode(global::cytanor.report.renderer.@base.SectionRenderer section, int index);
        
        internal abstract void VisitNodeRange(global::cytanor.report.renderer.@base.SectionRenderer section, int start, int end);
        
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        [global::IKVM.Attributes.Signature("(Lcom/solrivik/report/renderer/base/h<+Lcom/solrivik/report/Element;>;ILcom/solrivik/report/renderer/doc/controller/ax;)I")]
        internal abstract int ProcessElements(global::cytanor.report.renderer.@base.ElementRenderer renderer, int offset, global::cytanor.report.renderer.doc.controller.BoxCommand box);
        
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal abstract int ProcessGroup(global::cytanor.report.renderer.@base.FieldFormatter formatter, int offset, global::cytanor.report.renderer.doc.controller.BoxCommand box);
        
        internal abstract void RenderSubreport(global::cytanor.report.Subreport subreport);
        
        internal abstract void ApplyElements([global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.renderer.doc.controller.ElementList elements);
        
        /// <summary>
        /// ApplyCommand and RevertCommand take the same ListCheckpoint type, so a checkpoint
        /// applied here can later be reverted.
        /// </summary>
        internal abstract void ApplyCommand(global::cytanor.report.renderer.doc.controller.ListCheckpoint checkpoint);
        
        internal abstract void RevertCommand(global::cytanor.report.renderer.doc.controller.ListCheckpoint checkpoint);
        
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal abstract void DrawLineState([global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.renderer.@base.LineElementState state, int x, int y, int width, int height, [global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.AbstractLineElement element);
        
        internal abstract void DrawElement([global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.renderer.doc.controller.ElementDrawCommand command, [global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] global::cytanor.report.Element element, int offset);
        
        /// <summary>
        /// Takes the same values, in the same order, as the DrawImage command constructor.
        /// </summary>
        internal abstract void DrawImageData(global::java.awt.Image image, byte[] data, string key, global::java.awt.Rectangle bounds, global::java.awt.Rectangle clip, global::cytanor.report.renderer.doc.BoxStyle style, string url, string target);
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(26)]
        internal RenderVisitor() : base()
        {
        }
    }
}
