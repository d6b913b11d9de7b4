// Stand-in for the relocated chart library's block frames (cytanor.jfree.chart.block).
using java.awt;

namespace cytanor.jfree.chart.block
{
    public partial interface BlockFrame { org.jfree.ui.RectangleInsets getInsets(); }

    [System.Serializable]
    public partial class BlockBorder : java.lang.Object, BlockFrame, java.io.Serializable.__Interface
    {
        public static readonly BlockBorder NONE = new(org.jfree.ui.RectangleInsets.ZERO_INSETS, null);
        private readonly org.jfree.ui.RectangleInsets insets; private readonly Paint paint;
        /// <summary>
        /// In this stub the paint is left null, while the library's BlockBorder defaults to black
        /// and rejects a null paint.
        /// </summary>
        public BlockBorder() : this(new org.jfree.ui.RectangleInsets(1, 1, 1, 1), null) { }
        public BlockBorder(Paint paint) : this(new org.jfree.ui.RectangleInsets(1, 1, 1, 1), paint) { }
        public BlockBorder(double top, double left, double bottom, double right) : this(new org.jfree.ui.RectangleInsets(top, left, bottom, right), null) { }
        public BlockBorder(org.jfree.ui.RectangleInsets insets, Paint paint) { this.insets = insets; this.paint = paint; }
        public virtual org.jfree.ui.RectangleInsets getInsets() => insets;
        public virtual Paint getPaint() => paint;
    }

    [System.Serializable]
    public partial class LineBorder : java.lang.Object, BlockFrame, java.io.Serializable.__Interface
    {
        private readonly Paint paint; private readonly Stroke stroke; private readonly org.jfree.ui.RectangleInsets insets;
        /// <summary>
        /// In this stub the paint and stroke are null, unlike the library's LineBorder, which
        /// defaults to black and a one-pixel stroke.
        /// </summary>
        public LineBorder() : this(null, null, new org.jfree.ui.RectangleInsets(1, 1, 1, 1)) { }
        public LineBorder(Paint paint, Stroke stroke, org.jfree.ui.RectangleInsets insets) { this.paint = paint; this.stroke = stroke; this.insets = insets; }
        public virtual Paint getPaint() => paint;
        public virtual Stroke getStroke() => stroke;
        public virtual org.jfree.ui.RectangleInsets getInsets() => insets;
    }
}
