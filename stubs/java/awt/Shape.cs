// Stand-in for java.awt.Shape.
namespace java.awt
{
    public partial interface Shape
    {
        Rectangle getBounds();
        geom.Rectangle2D getBounds2D();
        bool contains(double x, double y);
        bool contains(geom.Point2D p);
        bool intersects(double x, double y, double w, double h);
        bool intersects(geom.Rectangle2D r);
        bool contains(double x, double y, double w, double h);
        bool contains(geom.Rectangle2D r);
        geom.PathIterator getPathIterator(geom.AffineTransform at);
        geom.PathIterator getPathIterator(geom.AffineTransform at, double flatness);
    }
}
