/*
 * Draws a section heading: an optional title in the look-and-feel's titled-border font and color,
 * followed by a two-pixel etched rule out to the right edge. Its preferred size always equals its
 * minimum size, which is the title's text width and line height, or 0×2 with no title, just enough
 * for the two rule lines.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;



namespace cytanor.viewer.widgets
{
    [Serializable, SourceFile("SourceFile")]
    public sealed class SectionHeader : javax.swing.JComponent
    {
        /// <summary>
        /// Read once at construction, so later look-and-feel changes do not update it.
        /// </summary>
        private java.awt.Color titleColor;
        private string title;
        /// <summary>
        /// Header with no title, which draws only the rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
                                                                       {
                                                                           159, 133, 130, 106
                                                                       })]
        public SectionHeader() : this(null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
                                                                       {
                                                                           159, 131, 98, 233, 49, 241, 80, 104, 115
                                                                       })]
        public SectionHeader(string title)
        {
            // The color and font come from the UIManager keys for titled borders. Here the font is
            // set once while the color is kept in a field.
            this.titleColor = javax.swing.UIManager.getColor("TitledBorder.titleColor");
            this.title = title;
            base.setFont(javax.swing.UIManager.getFont("TitledBorder.font"));
        }
        /// <summary>
        /// Uses the component's own font. For example, a title 60 pixels wide with a 16-pixel line
        /// height gives 60×16.
        /// </summary>
        [LineNumberTable(new byte[]
                             {
                                 159, 126, 66, 105, 110, 159, 1
                             })]
        public override java.awt.Dimension getMinimumSize()
        {
            if (this.title != null)
            {
                java.awt.FontMetrics metrics = this.getFontMetrics(this.getFont());
                return new java.awt.Dimension(metrics.stringWidth(this.title), metrics.getHeight());
            }

            // Without a title, the height of 2 fits exactly the two rule lines painted at y 0 and
            // 1.
            return new java.awt.Dimension(0, 2);
        }
        /// <summary>
        /// The same as the minimum, so layouts never stretch the header beyond its content.
        /// </summary>
        [LineNumberTable(55)]
        public override java.awt.Dimension getPreferredSize()
        {
            return this.getMinimumSize();
        }

        /// <summary>
        /// The rule starts 5 pixels after the title and sits near the middle of the text line. The
        /// shadow line is drawn at y = i and the highlight one pixel below, giving an etched look.
        /// </summary>
        [LineNumberTable(new byte[]
                             {
                                 159, 123, 66, 104, 99, 99, 105, 104, 109, 116, 111, 111, 172, 108, 121, 108,
                                 151
                             })]
        protected override void paintComponent(java.awt.Graphics g)
        {
            base.paintComponent(g);
            int h = 0;
            int i = 0;
            if (this.title != null)
            {
                java.awt.FontMetrics metrics = g.getFontMetrics();
                g.setColor(this.titleColor);
                g.drawString(this.title, 0, metrics.getAscent());
                java.awt.geom.Rectangle2D bounds = metrics.getStringBounds(this.title, g);
                // For example, a 60.0-pixel title width gives h = 65, and a line height of 16
                // gives i = 16/2 + 1 = 9, so the lines are drawn at y 9 and 10.
                h = ByteCodeHelper.d2i(bounds.getWidth()) + 5;
                i = metrics.getHeight() / 2 + 1;
            }

            // With no title h and i stay 0, so the lines run from x 0 at y 0 and 1.
            g.setColor(java.awt.SystemColor.controlLtHighlight);
            g.drawLine(h, i + 1, this.getSize().width, i + 1);
            g.setColor(java.awt.SystemColor.controlShadow);
            g.drawLine(h, i, this.getSize().width, i);
        }
        /// <summary>
        /// Runs JComponent's class initialization before this class is used.
        /// </summary>
        [HideFromJava]
        static SectionHeader() => javax.swing.JComponent.__clinit__();
        [HideFromJava]
        private SectionHeader(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Empty; calling it only makes the static constructor run.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
        public static void StaticInitialize()
        {
        }
    }
}
