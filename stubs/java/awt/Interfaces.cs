// Stand-in for small java.awt interfaces: ItemSelectable, Adjustable, ActiveEvent, Transparency, Paint, Stroke, Composite.
namespace java.awt
{
    public partial interface ItemSelectable
    {
        object[] getSelectedObjects();
        void addItemListener(@event.ItemListener l);
        void removeItemListener(@event.ItemListener l);
    }
    public partial interface Adjustable
    {
        /// <summary>
        /// Declares only part of java.awt.Adjustable, which also has setters for minimum, maximum
        /// and visible amount, unit and block increments, and adjustment listener methods.
        /// </summary>
        int getOrientation(); int getValue(); void setValue(int v); int getMinimum(); int getMaximum(); int getVisibleAmount();
        public static partial class __Fields { public const int HORIZONTAL = 0, VERTICAL = 1, NO_ORIENTATION = 2; }
    }
    public partial interface ActiveEvent { void dispatch(); }
    public partial interface Transparency
    {
        int getTransparency();
        public static partial class __Fields { public const int OPAQUE = 1, BITMASK = 2, TRANSLUCENT = 3; }
    }
    public partial interface Paint : Transparency
    {
        PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints);
    }
    public partial interface PaintContext
    {
        void dispose();
        image.ColorModel getColorModel();
        image.Raster getRaster(int x, int y, int w, int h);
    }
    public partial interface Stroke { Shape createStrokedShape(Shape p); }
    public partial interface Composite { CompositeContext createContext(image.ColorModel srcColorModel, image.ColorModel dstColorModel, RenderingHints hints); }
    public partial interface CompositeContext
    {
        void dispose();
        void compose(image.Raster src, image.Raster dstIn, image.WritableRaster dstOut);
    }
}
