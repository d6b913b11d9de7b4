/*
 * A border position that can stretch the gradient past the panel on one side. When the start or
 * end code equals the expand code, that point is pushed outward by the full start-to-end vector.
 * Only the half of the gradient nearer the other point then falls inside the panel. Points whose
 * codes don't match resolve as in the base class.
 */
using IKVM.Attributes;
using java.awt;

namespace cytanor.lib.swing.gradient
{
    [SourceFile("SourceFile")]
    public class HalfBorderGradientPosition : cytanor.lib.swing.gradient.BorderGradientPosition
    {
        private int expandPosition;
        [LineNumberTable(new byte[] { 159, 134, 98, 107, 104 })]
        public HalfBorderGradientPosition(int startPoint, int endPoint, int expandPosition)
            : base(startPoint, endPoint)
        {
            this.expandPosition = expandPosition;
        }

        [LineNumberTable(new byte[]
        {
        159, 132, 130, 111, 139, 105, 105, 111,
        111
        })]
        public override java.awt.Point getStart(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            // For example, take start west, end east and expand west on a 100-wide panel. The base
            // start x 0 and end x 100 give xdiff 100, so the start moves to x -100 and the panel
            // shows the gradient from its midpoint on.
            if (getStart() != expandPosition)
            {
                return base.getStart(panel);
            }
            java.awt.Point point = base.getStart(panel);
            java.awt.Point point2 = base.getEnd(panel);
            int xdiff = point2.x - point.x;
            int ydiff = point2.y - point.y;
            return new java.awt.Point(point.x - xdiff, point.y - ydiff);
        }

        [LineNumberTable(new byte[]
        {
        159, 128, 98, 111, 139, 105, 105, 111,
        111
        })]
        public override java.awt.Point getEnd(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            // Mirrors the start case by moving the end forward along the same vector. With expand
            // east on that panel, the end moves from x 100 to x 200.
            if (getEnd() != expandPosition)
            {
                return base.getEnd(panel);
            }
            java.awt.Point point = base.getStart(panel);
            java.awt.Point point2 = base.getEnd(panel);
            int xdiff = point2.x - point.x;
            int ydiff = point2.y - point.y;
            return new java.awt.Point(point2.x + xdiff, point2.y + ydiff);
        }
    }
}
