/*
 * Wraps an HtmlRootView as a Swing view of fixed width for the report layout. Painting is passed
 * straight to the root view. After a paint, ComputeMinPaintY walks the view tree and reads each
 * leaf BoxView's ClipBoundsPainter to find the smallest y where painting stopped at the clip. Only
 * the horizontal span is reported, as the constructor's width; the vertical span is 0, and
 * positions are not mapped between model and view.
 */
using System;
using System.Runtime;
using java.lang;
using java.awt;
using javax.swing.text;
namespace cytanor.report.layout.richhtml {
    
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class HtmlBoxView : javax.swing.text.View {
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private int width;
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private javax.swing.text.ViewFactory viewFactory;
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private cytanor.html.views.HtmlRootView rootView;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 134, 162, 106, 104, 104, 105})]
        public HtmlBoxView(javax.swing.text.ViewFactory vf, cytanor.html.views.HtmlRootView rootView, javax.swing.text.Element e, int width) : 
                base(e) {
            this.viewFactory = vf;
            this.rootView = rootView;
            this.width = width;
        }
        
        [IKVM.Attributes.LineNumberTable(46)]
        internal virtual cytanor.html.views.HtmlRootView GetRootView() {
            return this.rootView;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 126, 98, 112})]
        public override void paint(java.awt.Graphics g, java.awt.Shape allocation) {
            this.rootView.paint(g, allocation);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(83)]
        internal virtual int GetMinPaintY() {
            // The walk starts at the root view; int.MaxValue means no leaf was cut off by the
            // clip.
            return this.ComputeMinPaintY(this.rootView);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 119, 66, 99, 105, 146, 104, 100, 100, 105, 
            135, 170, 127, 11, 167, 103, 103, 204, 115, 104, 
            127, 2, 106, 131, 111, 112, 106, 227, 70, 108, 
            107, 207, 131, 106, 107, 106, 99, 255, 12, 52, 
            236, 79})]
        internal virtual int ComputeMinPaintY(javax.swing.text.View v) {
            // Only a BoxView carries a painter, and it must be a ClipBoundsPainter or the cast
            // throws.
            cytanor.report.layout.richhtml.ClipBoundsPainter painter = null;
            if ((v is cytanor.html.views.BoxView)) {
                painter = (cytanor.report.layout.richhtml.ClipBoundsPainter)((cytanor.html.views.BoxView)v).getPainter();
            }
            int i = v.getViewCount();
            // For a leaf its own painter decides. A missing painter is logged and yields
            // int.MaxValue, and a leaf that painted completely yields int.MaxValue as well.
            if ((i == 0)) {
                if ((painter == null)) {
                    cytanor.report.BaseUtils.error(new java.lang.StringBuilder().append("painter was null: ").append(v.getClass().getName()).toString());
                    return 2147483647;
                }
                if (painter.IsPaintDone()) {
                    return 2147483647;
                }
                return painter.GetMinPaintY();
            }
            // For a container the result is the minimum over its children and its own painter is
            // not consulted; e.g. children giving 120, int.MaxValue and 80 give 80.
            int val = 2147483647;
            // Views reached through the layout are remembered so the child loop below does not
            // visit them twice.
            java.util.HashSet hashset = new java.util.HashSet();
            if ((v is cytanor.html.views.layouts.ILayouted)) {
                java.util.List list = ((cytanor.html.views.layouts.ILayouted)v).getLayout().getChildren();
                if ((list != null)) {
                    java.util.Iterator iterator = list.iterator();
                    while (iterator.hasNext()) {
                        cytanor.html.views.layouts.Layout.PositionInfo positioninfo = (cytanor.html.views.layouts.Layout.PositionInfo)iterator.next();
                        if ((positioninfo.view == null)) {
                            continue;
                        }
                        hashset.add(positioninfo.view);
                        int j = this.ComputeMinPaintY(positioninfo.view);
                        val = java.lang.Math.min(val, j);
                    }
                }
            }
            // For the remaining direct children, only BoxView instances are descended into; other
            // view types are logged and add nothing.
            for (int l = 0; (l < i); l++) {
                javax.swing.text.View view = v.getView(l);
                if ((view != null)) {
                    if (hashset.contains(view)) {
                        continue;
                    }
                    if ((view is cytanor.html.views.BoxView)) {
                        int k = this.ComputeMinPaintY(view);
                        val = java.lang.Math.min(val, k);
                    }
                    else {
                        cytanor.report.BaseUtils.error(new java.lang.StringBuilder().append("Not BoxView: ").append(view.getClass().getName()).toString());
                    }
                }
            }
            return val;
        }
        
        [IKVM.Attributes.LineNumberTable(new byte[] {
            159, 130, 162, 100, 137})]
        public override float getPreferredSpan(int axis) {
            // Axis 0 is Swing's horizontal axis, which reports the fixed width; the vertical
            // preferred span is always 0.
            if ((axis == 0)) {
                return this.width;
            }
            return 0f;
        }
        
        [IKVM.Attributes.LineNumberTable(60)]
        [IKVM.Attributes.Throws(new string[] { "javax.swing.text.BadLocationException" })]
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, javax.swing.text.Position.Bias b) {
            // No mapping between document offsets and screen positions: modelToView gives null and
            // viewToModel gives 0.
            return null;
        }
        
        [IKVM.Attributes.LineNumberTable(70)]
        public override int viewToModel(float x, float y, java.awt.Shape a, javax.swing.text.Position.Bias[] biasReturn) {
            return 0;
        }
        
        [IKVM.Attributes.LineNumberTable(75)]
        public override javax.swing.text.ViewFactory getViewFactory() {
            // Returns the factory given to the constructor, so views that ask up their parent
            // chain for a factory get it here.
            return this.viewFactory;
        }
    }
}
