/*
 * Draws a horizontal bar whose filled width is value's share of the range from minimum to maximum,
 * filled either from the left or from the right edge. The getters and setters only store and
 * return fields, and nothing here calls repaint, so a change shows on the next paint.
 */
using java.awt;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.beans
{
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class ProgressBar : Component
    {
        private int minimum;
        private int maximum;
        private int value;
        private bool alignLeft;

        [LineNumberTable(new byte[] { 159, 136, 130, 137, 120 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgressBar()
        {
            minimum = 0;
            maximum = 100;
            value = 50;
            alignLeft = true;
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 66, 99, 111, 130, 111, 106, 111, 133,
            112, 112, 103, 145, 114, 109, 149, 105, 109, 146,
            109, 153
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void paint(Graphics g)
        {
            // An empty or inverted range paints nothing at all, not even the background.
            if (minimum >= maximum)
            {
                return;
            }

            int num2;
            if (value >= maximum)
            {
                // Values outside the range are clamped: at or above maximum the bar fills the
                // whole width, and at or below minimum it is empty.
                num2 = getWidth();
            }
            else if (value <= minimum)
            {
                num2 = 0;
            }
            else
            {
                double num3 = value - minimum;
                double num4 = maximum - minimum;
                double num5 = num3 / num4;
                // d2i truncates toward zero; for example, with minimum 0, maximum 100, value 50
                // and a width of 200, the filled width is 0.5 * 200 = 100.
                num2 = ByteCodeHelper.d2i(getWidth() * num5);
            }

            // The background is only painted when part of it stays visible, which means it is
            // skipped when the bar covers the full width.
            if (getBackground() != null && num2 != getWidth())
            {
                g.setColor(getBackground());
                g.fillRect(0, 0, getWidth(), getHeight());
            }

            if (alignLeft)
            {
                g.setColor(getForeground());
                g.fillRect(0, 0, num2, getHeight());
            }
            else
            {
                g.setColor(getForeground());
                // Right alignment anchors the filled part at the right edge by starting it at the
                // width minus the filled width.
                g.fillRect(getWidth() - num2, 0, num2, getHeight());
            }
        }

        [LineNumberTable(67)]
        public virtual int getMaximum()
        {
            return maximum;
        }

        [LineNumberTable(new byte[] { 159, 124, 130, 104 })]
        public virtual void setMaximum(int maximum)
        {
            this.maximum = maximum;
        }

        [LineNumberTable(81)]
        public virtual int getMinimum()
        {
            return minimum;
        }

        [LineNumberTable(new byte[] { 159, 120, 66, 104 })]
        public virtual void setMinimum(int minimum)
        {
            this.minimum = minimum;
        }

        [LineNumberTable(95)]
        public virtual int getValue()
        {
            return value;
        }

        [LineNumberTable(new byte[] { 159, 117, 130, 104 })]
        public virtual void setValue(int value)
        {
            this.value = value;
        }

        [LineNumberTable(109)]
        public virtual bool isAlignLeft()
        {
            return alignLeft;
        }

        [LineNumberTable(new byte[] { 159, 113, 65, 67, 104 })]
        public virtual void setAlignLeft(bool alignLeft)
        {
            int num = alignLeft ? 1 : 0;
            this.alignLeft = num != 0;
        }
    }
}
