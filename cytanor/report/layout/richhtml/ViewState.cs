/*
 * Extends LayoutState with three values for the rich-HTML layout: the owning HtmlBoxView and a
 * start and end offset. They are plain fields read and written through accessors. Nothing checks
 * that the end lies after the start, or ties the offsets to the view.
 */
using System.Runtime;
using java.lang;
using java.awt;
namespace cytanor.report.layout.richhtml {
    [IKVM.Attributes.SourceFile("SourceFile")]
    internal class ViewState : cytanor.report.LayoutState {
        
        /// <summary>
        /// The offsets stay 0 and the owner stays null until their setters are called.
        /// </summary>
        private int startOffset;
        
        private cytanor.report.layout.richhtml.HtmlBoxView ownerView;
        
        private int endOffset;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(14)]
        internal ViewState() : 
                base() {
            return;
        }
        
        [IKVM.Attributes.LineNumberTable(31)]
        public virtual int GetStartOffset() {
            return this.startOffset;
        }
        
        [IKVM.Attributes.LineNumberTable(45)]
        public virtual cytanor.report.layout.richhtml.HtmlBoxView GetOwnerView() {
            return this.ownerView;
        }
        
        [IKVM.Attributes.LineNumberTable(59)]
        public virtual int GetEndOffset() {
            return this.endOffset;
        }
        
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 133, 130, 104})]
        public virtual void SetOwnerView(cytanor.report.layout.richhtml.HtmlBoxView view) {
            // Only the reference is stored; later changes to the view are seen through
            // GetOwnerView.
            this.ownerView = view;
        }
        
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 136, 66, 104})]
        public virtual void SetStartOffset(int offset) {
            this.startOffset = offset;
        }
        
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 129, 66, 104})]
        public virtual void SetEndOffset(int offset) {
            this.endOffset = offset;
        }
    }
}
