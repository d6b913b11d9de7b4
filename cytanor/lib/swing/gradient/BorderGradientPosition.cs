/*
 * Turns two position codes into the start and end points of a gradient inside a panel. Each code
 * is a set of bit flags: 1 picks the left edge, 2 the right, 16 the top and 32 the bottom, and
 * with neither flag set on an axis the point sits at the middle of that axis. The codes are stored
 * as given and resolved against the panel's current size on each call, so the points follow
 * resizing.
 */
using System;
using IKVM.Attributes;
using java.awt;

namespace cytanor.lib.swing.gradient
{
    [SourceFile("SourceFile")]
    public class BorderGradientPosition : java.lang.Object, GradientPosition
    {
        private int startPosition;
        private int endPosition;
        [LineNumberTable(new byte[] { 159, 118, 162, 102, 131, 102, 138 })]
        private int computeX(cytanor.lib.swing.gradient.ColorGradientPanel cgp, int i)
        {
            if ((i & 1) != 0)
            {
                return 0;
            }
            if ((i & 2) != 0)
            {
                return cgp.getWidth();
            }
            return cgp.getWidth() / 2;
        }

        [LineNumberTable(new byte[] { 159, 113, 98, 103, 131, 103, 138 })]
        private int computeY(cytanor.lib.swing.gradient.ColorGradientPanel cgp, int i)
        {
            if ((i & 16) != 0)
            {
                return 0;
            }
            if ((i & 32) != 0)
            {
                return cgp.getHeight();
            }
            return cgp.getHeight() / 2;
        }

        [LineNumberTable(new byte[] { 159, 130, 162, 105, 104, 104 })]
        public BorderGradientPosition(int startPoint, int endPoint)
        {
            startPosition = startPoint;
            endPosition = endPoint;
        }

        [LineNumberTable(62)]
        public virtual int getStart()
        {
            return startPosition;
        }

        [LineNumberTable(71)]
        public virtual int getEnd()
        {
            return endPosition;
        }

        /// <summary>
        /// Builds a new Point on each call, so subclasses can change the result. For example, start
        /// code 18 (16 | 2) on a 200 by 50 panel gives (200, 0).
        /// </summary>
        [LineNumberTable(79)]
        public virtual java.awt.Point getStart(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            return new java.awt.Point(computeX(panel, startPosition), computeY(panel, startPosition));
        }

        [LineNumberTable(87)]
        public virtual java.awt.Point getEnd(cytanor.lib.swing.gradient.ColorGradientPanel panel)
        {
            return new java.awt.Point(computeX(panel, endPosition), computeY(panel, endPosition));
        }
    }
}
