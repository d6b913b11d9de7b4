// Stand-in for java.awt.geom.Area: a region built by union/intersection/subtraction of shapes, answered exactly for hit tests;
// rectangles combine exactly, other combinations keep an outline made of their operands.
using global::System.Collections.Generic;

namespace java.awt.geom
{
    public partial class Area : java.lang.Object, Shape, java.lang.Cloneable.__Interface
    {
        private enum Op { Leaf, Add, Sub, And, Xor }
        private Op op = Op.Leaf;
        private Path2D leaf;           // Leaf
        private Area left, right;      // combined
        private Rectangle2D rect;      // exact rectangle form, when known

        public Area() { leaf = new Path2D.Double(); }
        public Area(Shape s)
        {
            if (s is Area a) { CopyFrom(a); return; }
            leaf = new Path2D.Double(s);
            if (s is Rectangle2D r) rect = r.isEmpty() ? null : new Rectangle2D.Double(r.getX(), r.getY(), r.getWidth(), r.getHeight());
            if (s is Rectangle2D r2 && r2.isEmpty()) leaf = new Path2D.Double();
        }
        private void CopyFrom(Area a)
        {
            op = a.op; leaf = a.leaf == null ? null : (Path2D)a.leaf.clone(); left = a.left == null ? null : (Area)a.left.clone(); right = a.right == null ? null : (Area)a.right.clone();
            rect = a.rect == null ? null : (Rectangle2D)a.rect.clone();
        }
        private void Combine(Op o, Area other)
        {
            Rectangle2D newRect = null;
            if (o == Op.And)
            {
                if (isEmpty() || other.isEmpty()) { reset(); return; }
                if (rect != null && other.rect != null)
                {
                    newRect = rect.createIntersection(other.rect);
                    if (newRect.isEmpty()) { reset(); return; }
                }
            }
            else if (o == Op.Add)
            {
                if (other.isEmpty()) return;
                if (isEmpty()) { CopyFrom(other); return; }
                if (rect != null && other.rect != null && (rect.contains(other.rect))) return;
                if (rect != null && other.rect != null && other.rect.contains(rect)) { CopyFrom(other); return; }
            }
            else if (o == Op.Sub)
            {
                if (isEmpty() || other.isEmpty() || !getBounds2D().intersects(other.getBounds2D())) return;
                if (rect != null && other.rect != null && other.rect.contains(rect)) { reset(); return; }
            }
            else if (o == Op.Xor)
            {
                if (other.isEmpty()) return;
                if (isEmpty()) { CopyFrom(other); return; }
            }
            var l = (Area)clone();
            op = o; left = l; right = (Area)other.clone(); leaf = null; rect = newRect;
            if (newRect != null) { op = Op.Leaf; leaf = new Path2D.Double(newRect); left = right = null; }
        }
        public virtual void add(Area rhs) => Combine(Op.Add, rhs);
        public virtual void subtract(Area rhs) => Combine(Op.Sub, rhs);
        public virtual void intersect(Area rhs) => Combine(Op.And, rhs);
        public virtual void exclusiveOr(Area rhs) => Combine(Op.Xor, rhs);
        public virtual void reset() { op = Op.Leaf; leaf = new Path2D.Double(); left = right = null; rect = null; }
        /// <summary>
        /// For anything other than two known rectangles, a subtraction or xor counts as empty only
        /// when both operands are empty, so A.subtract(A) still reports non-empty here, unlike
        /// Java's Area, which computes the real, empty result.
        /// </summary>
        public virtual bool isEmpty()
        {
            switch (op)
            {
                case Op.Leaf: { var b = leaf.getBounds2D(); return leaf.types.Count == 0 || b.getWidth() <= 0 || b.getHeight() <= 0; }
                case Op.Add: return left.isEmpty() && right.isEmpty();
                case Op.And: return left.isEmpty() || right.isEmpty() || !left.getBounds2D().intersects(right.getBounds2D());
                default: return left.isEmpty() && right.isEmpty();
            }
        }
        public virtual bool isPolygonal()
        {
            if (op != Op.Leaf) return left.isPolygonal() && right.isPolygonal();
            foreach (int t in leaf.types) if (t == PathIterator.__Fields.SEG_QUADTO || t == PathIterator.__Fields.SEG_CUBICTO) return false;
            return true;
        }
        /// <summary>
        /// Only a known exact rectangle counts, so joining two adjacent rectangles into one
        /// rectangle gives false here, while Java's Area reports true.
        /// </summary>
        public virtual bool isRectangular() => isEmpty() || rect != null;
        public virtual bool isSingular() => op == Op.Leaf && leaf.types.FindAll(t => t == PathIterator.__Fields.SEG_MOVETO).Count <= 1;
        /// <summary>
        /// A subtraction keeps its left operand's bounds and an intersection keeps the overlap of
        /// both operands' bounds, so the box can be larger than the tight bounds Java's Area
        /// returns.
        /// </summary>
        public virtual Rectangle2D getBounds2D()
        {
            if (rect != null) return (Rectangle2D)rect.clone();
            switch (op)
            {
                case Op.Leaf: return leaf.getBounds2D();
                case Op.And: return left.getBounds2D().createIntersection(right.getBounds2D());
                case Op.Sub: return left.getBounds2D();
                default:
                    if (left.isEmpty()) return right.getBounds2D();
                    if (right.isEmpty()) return left.getBounds2D();
                    return left.getBounds2D().createUnion(right.getBounds2D());
            }
        }
        public virtual Rectangle getBounds() => getBounds2D().getBounds();
        public virtual bool contains(double x, double y)
        {
            if (rect != null) return rect.contains(x, y);
            return op switch
            {
                Op.Leaf => leaf.contains(x, y),
                Op.Add => left.contains(x, y) || right.contains(x, y),
                Op.Sub => left.contains(x, y) && !right.contains(x, y),
                Op.And => left.contains(x, y) && right.contains(x, y),
                _ => left.contains(x, y) != right.contains(x, y)
            };
        }
        public virtual bool contains(Point2D p) => contains(p.getX(), p.getY());
        /// <summary>
        /// This test is exact only for a known rectangle; otherwise it samples a 9-by-9 grid of
        /// points, so a hole between samples is missed, while Java's Area tests the region exactly.
        /// </summary>
        public virtual bool contains(double x, double y, double w, double h)
        {
            if (w < 0 || h < 0) return false;
            if (rect != null) return rect.contains(x, y, w, h);
            if (!getBounds2D().contains(x, y, w, h)) return false;
            int n = 8;
            for (int i = 0; i <= n; i++) for (int j = 0; j <= n; j++) if (!contains(x + w * i / n, y + h * j / n)) return false;
            return true;
        }
        public virtual bool contains(Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual bool intersects(double x, double y, double w, double h)
        {
            if (w < 0 || h < 0) return false;
            if (rect != null) return rect.intersects(x, y, w, h);
            return op switch
            {
                Op.Leaf => leaf.intersects(x, y, w, h),
                Op.Add or Op.Xor => left.intersects(x, y, w, h) || right.intersects(x, y, w, h),
                Op.Sub => left.intersects(x, y, w, h) && !right.contains(x, y, w, h),
                _ => left.intersects(x, y, w, h) && right.intersects(x, y, w, h) && left.getBounds2D().createIntersection(right.getBounds2D()).intersects(x, y, w, h)
            };
        }
        public virtual bool intersects(Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        /// <summary>
        /// An intersection without a rectangle operand outlines just the operand with the smaller
        /// bounding box, and a subtraction or xor draws both outlines under the even-odd rule, so
        /// the path can differ from the exact outline Java's Area returns.
        /// </summary>
        private Path2D Outline()
        {
            if (rect != null) return new Path2D.Double(rect);
            switch (op)
            {
                case Op.Leaf: return leaf;
                case Op.Add: { var p = new Path2D.Double(left.Outline()); p.append(right.Outline(), false); return p; }
                case Op.Xor: { var p = new Path2D.Double(left.Outline()); p.append(right.Outline(), false); p.setWindingRule(Path2D.WIND_EVEN_ODD); return p; }
                case Op.Sub:
                    {
                        var p = new Path2D.Double(left.Outline());
                        if (right.getBounds2D().intersects(left.getBounds2D())) { p.append(right.Outline(), false); p.setWindingRule(Path2D.WIND_EVEN_ODD); }
                        return p;
                    }
                default:
                    {
                        if (right.rect != null && left.rect == null) return Clip(left.Outline(), right.rect);
                        if (left.rect != null && right.rect == null) return Clip(right.Outline(), left.rect);
                        var lb = left.getBounds2D(); var rb = right.getBounds2D();
                        return lb.getWidth() * lb.getHeight() <= rb.getWidth() * rb.getHeight() ? left.Outline() : right.Outline();
                    }
            }
        }
        // Clips a flattened outline to a rectangle (Sutherland-Hodgman per subpath).
        private static Path2D Clip(Path2D p, Rectangle2D r)
        {
            var result = new Path2D.Double(p.getWindingRule());
            var it = new FlatteningPathIterator(p.getPathIterator(null), 0.25); var c = new double[6];
            var poly = new List<(double x, double y)>();
            void Flush()
            {
                if (poly.Count == 0) return;
                var pts = poly;
                pts = ClipEdge(pts, q => q.x >= r.getMinX(), (a, b) => Lerp(a, b, (r.getMinX() - a.x) / (b.x - a.x)));
                pts = ClipEdge(pts, q => q.x <= r.getMaxX(), (a, b) => Lerp(a, b, (r.getMaxX() - a.x) / (b.x - a.x)));
                pts = ClipEdge(pts, q => q.y >= r.getMinY(), (a, b) => Lerp(a, b, (r.getMinY() - a.y) / (b.y - a.y)));
                pts = ClipEdge(pts, q => q.y <= r.getMaxY(), (a, b) => Lerp(a, b, (r.getMaxY() - a.y) / (b.y - a.y)));
                if (pts.Count > 2) { result.moveTo(pts[0].x, pts[0].y); for (int i = 1; i < pts.Count; i++) result.lineTo(pts[i].x, pts[i].y); result.closePath(); }
                poly = new List<(double x, double y)>();
            }
            for (; !it.isDone(); it.next())
            {
                int t = it.currentSegment(c);
                if (t == PathIterator.__Fields.SEG_MOVETO) { Flush(); poly.Add((c[0], c[1])); }
                else if (t == PathIterator.__Fields.SEG_LINETO) poly.Add((c[0], c[1]));
                else Flush();
            }
            Flush();
            return result;
        }
        private static (double x, double y) Lerp((double x, double y) a, (double x, double y) b, double t) => (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        private static List<(double x, double y)> ClipEdge(List<(double x, double y)> pts, global::System.Func<(double x, double y), bool> inside, global::System.Func<(double x, double y), (double x, double y), (double x, double y)> cut)
        {
            var res = new List<(double x, double y)>();
            for (int i = 0; i < pts.Count; i++)
            {
                var cur = pts[i]; var prev = pts[(i + pts.Count - 1) % pts.Count];
                bool ci = inside(cur), pi = inside(prev);
                if (ci) { if (!pi) res.Add(cut(prev, cur)); res.Add(cur); }
                else if (pi) res.Add(cut(prev, cur));
            }
            return res;
        }
        public virtual PathIterator getPathIterator(AffineTransform at) => Outline().getPathIterator(at);
        public virtual PathIterator getPathIterator(AffineTransform at, double flatness) => new FlatteningPathIterator(getPathIterator(at), flatness);
        public virtual void transform(AffineTransform t)
        {
            if (t == null) throw new java.lang.NullPointerException("transform must not be null");
            if (op == Op.Leaf) { leaf.transform(t); }
            else { left.transform(t); right.transform(t); }
            if (rect != null)
            {
                int type = t.getType();
                if ((type & (AffineTransform.TYPE_GENERAL_ROTATION | AffineTransform.TYPE_QUADRANT_ROTATION | AffineTransform.TYPE_GENERAL_TRANSFORM)) == 0) rect = new Path2D.Double(rect, t).getBounds2D();
                else { rect = null; if (op != Op.Leaf) { } }
            }
        }
        public virtual Area createTransformedArea(AffineTransform t) { var a = (Area)clone(); a.transform(t); return a; }
        /// <summary>
        /// This compares points on a 16-by-16 grid inside equal bounds rather than the exact
        /// geometry Java compares, so differences that fall between samples go unnoticed.
        /// </summary>
        public virtual bool equals(Area other)
        {
            if (other == this) return true;
            if (other == null) return false;
            if (rect != null && other.rect != null) return rect.equals(other.rect);
            var b = getBounds2D();
            if (!b.equals(other.getBounds2D())) return false;
            int n = 16;
            for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) { double x = b.getX() + b.getWidth() * (i + 0.5) / n, y = b.getY() + b.getHeight() * (j + 0.5) / n; if (contains(x, y) != other.contains(x, y)) return false; }
            return true;
        }
        public override object clone() { var a = new Area(); a.CopyFrom(this); return a; }
    }
}
