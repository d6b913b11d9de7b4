/*
 * Supplies ViewPainter objects by creating a new ClipBoundsPainter on each createInstance call.
 */
using System;
using System.Runtime;
using java.lang;
namespace cytanor.report.layout.richhtml {
    
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class ClipBoundsPainterFactory : java.lang.Object, cytanor.html.PainterFactory {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(9)]
        public ClipBoundsPainterFactory() {
            return;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(16)]
        public virtual cytanor.html.ViewPainter createInstance() {
            // A new instance per call, so paintDone and minPaintY are never shared between views.
            return new cytanor.report.layout.richhtml.ClipBoundsPainter();
        }
    }
}
