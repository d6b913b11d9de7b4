/*
 * Decides, for one view, whether its box fits vertically inside the graphics clip, and remembers
 * where painting stopped. paint sets paintDone once the box fits, and after that every call
 * returns false. GetMinPaintY reports the top y of a box that ran past the clip bottom, or
 * int.MaxValue when no such cut-off was recorded.
 */
using System;
using System.Runtime;
using java.lang;
using java.awt;
namespace cytanor.report.layout.richhtml {
    
    [IKVM.Attributes.SourceFile("SourceFile")]
    [IKVM.Attributes.Implements(new string[] {
        "cytanor.html.ViewPainter"
    })]
    public class ClipBoundsPainter : java.lang.Object, cytanor.html.ViewPainter, java.lang.Cloneable.__Interface {
        
        // Top y of the last box that ended past the clip; int.MaxValue when no cut-off was
        // recorded.
        private int minPaintY;
        
        private bool paintDone;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 139, 66, 137})]
        public ClipBoundsPainter() {
            this.minPaintY = 2147483647;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 137, 130, 105, 131, 104, 145, 131, 136, 127, 
            5, 104, 108, 131, 111, 108, 131, 109})]
        public virtual bool paint(java.awt.Graphics g, java.awt.Shape allocation) {
            if (this.paintDone) {
                return false;
            }
            java.awt.Rectangle rectangle = (java.awt.Rectangle)allocation;
            if ((rectangle.width == 0) || (rectangle.height == 0)) {
                return false;
            }
            java.awt.Rectangle rectangle2 = g.getClipBounds();
            // Containment uses the clip's own x and width, so only the vertical extent counts; a
            // missing clip counts as fitting.
            if (((rectangle2 == null) || rectangle2.contains(rectangle2.x, rectangle.y, rectangle2.width, rectangle.height))) {
                this.paintDone = true;
                this.minPaintY = 2147483647;
                return true;
            }
            // The box starts at or above the clip top, e.g. clip 0–100 and box y -20; this returns
            // true without marking the view done.
            if ((rectangle2.y >= rectangle.y)) {
                this.minPaintY = 2147483647;
                return true;
            }
            // The box starts below the clip top but does not fit, e.g. clip 0–100 and box y 80
            // height 40, so minPaintY becomes 80.
            this.minPaintY = rectangle.y;
            return false;
        }
        
        [IKVM.Attributes.LineNumberTable(52)]
        public virtual int GetMinPaintY() {
            return this.minPaintY;
        }
        
        [IKVM.Attributes.LineNumberTable(60)]
        public virtual bool IsPaintDone() {
            return this.paintDone;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(68)]
        [IKVM.Attributes.Throws(new string[] { "java.lang.CloneNotSupportedException" })]
        public override object clone() {
            // The copy starts with fresh state; paintDone and minPaintY are not carried over.
            return new cytanor.report.layout.richhtml.ClipBoundsPainter();
        }
    }
}
