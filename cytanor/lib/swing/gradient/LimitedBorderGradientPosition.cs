/*
 * A border position that keeps one point, the anchor, at its edge and places the other point a set
 * distance away instead of at the opposite edge. This confines the gradient to a strip of that
 * width. getStart and getEnd each return their base point unchanged when its code equals the
 * anchor code; otherwise they move it by a rule chosen by its edge. The three-argument constructor
 * anchors on the end code.
 */
using IKVM.Attributes;
using java.awt;

namespace cytanor.lib.swing.gradient
{
    [SourceFile("SourceFile")]
    public class LimitedBorderGradientPosition : cytanor.lib.swing.gradient.BorderGradientPosition
    {
        private int anchorPosition;
        private int distance;
        /// <summary>
        /// If posanchor matches neither the start nor the end code, both getStart and getEnd move
        /// their points.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 122, 130, 107, 104, 105 })]
        public LimitedBorderGradientPosition(int startPoint, int endPoint, int posanchor, int distance)
            : base(startPoint, endPoint)
        {
            anchorPosition = posanchor;
            this.distance = distance;
        }

        [LineNumberTable(new byte[] { 159, 125, 98, 109 })]
        public LimitedBorderGradientPosition(int startPoint, int endPoint, int distance)
            : this(startPoint, endPoint, endPoint, distance)
        {
        }

        [LineNumberTable(new byte[]
        {
        159, 119, 66, 111, 139, 105, 105, 127,
        9, 118, 111, 111, 148
        })]
        public override java.awt.Point getStart(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            if (getStart() == anchorPosition)
            {
                return base.getStart(panel);
            }
            java.awt.Point point = base.getStart(panel);
            java.awt.Point point2 = base.getEnd(panel);

            // Only the four plain edge codes move the point; a corner or centre code matches no
            // branch, and the base point comes back unchanged. For example, take start west, end
            // east anchored east, with distance 30, on a 200-wide panel: the end x is 200, so the
            // start x becomes 170.
            if (getStart() == ColorGradientPanel.POS_WEST)
            {
                point.x = (point2.x - distance);
            }
            else if (getStart() == ColorGradientPanel.POS_EAST)
            {
                point.x = (distance);
            }
            else if (getStart() == ColorGradientPanel.POS_NORTH)
            {
                point.y = (distance);
            }
            else if (getStart() == ColorGradientPanel.POS_SOUTH)
            {
                point.y = (point2.y - distance);
            }
            return point;
        }

        [LineNumberTable(new byte[]
        {
        159, 115, 162, 111, 139, 105, 105, 127,
        9, 118, 111, 111, 148
        })]
        public override java.awt.Point getEnd(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            if (getEnd() == anchorPosition)
            {
                return base.getEnd(panel);
            }
            java.awt.Point point = base.getStart(panel);
            java.awt.Point point2 = base.getEnd(panel);

            // For example, use the four-argument constructor with start east, end west and anchor
            // 2 on a 200-wide panel with distance 30. The start stays at x 200, and the end x
            // becomes 200 - 30 = 170.
            if (getEnd() == ColorGradientPanel.POS_WEST)
            {
                point2.x = (point.x - distance);
            }
            else if (getEnd() == ColorGradientPanel.POS_EAST)
            {
                point2.x = (distance);
            }
            else if (getEnd() == ColorGradientPanel.POS_NORTH)
            {
                point2.y = (distance);
            }
            else if (getEnd() == ColorGradientPanel.POS_SOUTH)
            {
                point2.y = (point.y - distance);
            }
            return point2;
        }
    }
}
