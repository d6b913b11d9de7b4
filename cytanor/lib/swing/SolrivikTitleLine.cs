/*
 * Draws a section heading: a bold text label on the left, followed by a horizontal bar that
 * stretches across the remaining width. The constructor puts the label in the west slot and the
 * bar panel in the center slot of a border layout, so the bar gets whatever width the label
 * leaves. The label's preferred width is padded so that the bar starts a few pixels after the
 * text. The bar panel works out its shape from its current size on every repaint, so it follows
 * resizing without extra state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.lib.swing;
using java.awt;
using javax.swing;

namespace cytanor.lib.swing
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class SolrivikTitleLine : JPanel
    {
        private JLabel textLabel;
        private JPanel linePanel;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ensureInitialized()
        {
        }

        /// <summary>
        /// Builds the bar and the label, then makes the label bold by deriving from the label's own
        /// font, which keeps that font's family and size.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 130, 130, 233, 40, 237, 89, 108, 238, 77, 125, 114, 116 })]
        public SolrivikTitleLine(string text)
        {
            linePanel = new SolrivikTitleLine.LinePanel(this);
            this.setLayout(new BorderLayout());
            textLabel = new SolrivikTitleLine.TitleLabel(this, text);
            textLabel.setFont(textLabel.getFont().deriveFont(Font.BOLD));
            @add(textLabel, "West");
            @add(linePanel, "Center");
        }

        /// <summary>
        /// Runs the one-argument constructor, then indents the text with an empty left border. This
        /// replaces any border the label had; for example, offset 12 moves the text 12 pixels right
        /// and adds 12 to the label's preferred width.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 123, 98, 106, 119 })]
        public SolrivikTitleLine(string text, int offset)
            : this(text)
        {
            textLabel.setBorder(BorderFactory.createEmptyBorder(0, offset, 0, 0));
        }

        /// <summary>
        /// Changes only the label text; after the next layout a longer text leaves less width for
        /// the bar.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 121, 130, 111 })]
        public virtual void setText(string text)
        {
            textLabel.setText(text);
        }

        [LineNumberTable(94)]
        public virtual JLabel getTextLabel()
        {
            return textLabel;
        }

        [HideFromJava]
        protected SolrivikTitleLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [Serializable]
        [SpecialName]
        internal class TitleLabel : JLabel
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal cytanor.lib.swing.SolrivikTitleLine owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void ensureInitialized()
            {
            }

            [LineNumberTable(52)]
            internal TitleLabel(cytanor.lib.swing.SolrivikTitleLine itl, string str)
                : base(str)
            {
                owner = itl;
            }

            /// <summary>
            /// Asks for 5 pixels more width than the label needs, leaving a gap between the text
            /// and the bar; the height is unchanged.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 129, 162, 232, 70, 99 })]
            public override java.awt.Dimension getPreferredSize()
            {
                java.awt.Dimension size = base.getPreferredSize();
                int i = 5;
                return new java.awt.Dimension(size.width + i, size.height);
            }

            [HideFromJava]
            protected TitleLabel(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }

        [Serializable]
        [SpecialName]
        internal class LinePanel : JPanel
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal cytanor.lib.swing.SolrivikTitleLine owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void ensureInitialized()
            {
            }

            [LineNumberTable(26)]
            internal LinePanel(cytanor.lib.swing.SolrivikTitleLine itl)
            {
                owner = itl;
            }

            /// <summary>
            /// Paints a 4-pixel bar centred vertically and starting 5 pixels from the left: first a
            /// fill, then a white highlight on its second row, then a black outline drawn last so
            /// it covers the fill's edges. For a 100 by 20 panel, the fill covers x 5 to 97 and y 8
            /// to 11, the highlight runs along y 9, and the outline spans x 5 to 98 and y 8 to 12,
            /// because drawRect reaches one pixel past its width and height.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 134, 130, 104, 108, 123, 108, 127, 5, 108, 125 })]
            protected override void paintComponent(Graphics g)
            {
                base.paintComponent(g);
                g.setColor(SolrivikLookAndFeel.ILNF_BUTTON_DISABLED_COLOR);
                g.fillRect(5, this.getHeight() / 2 - 2, this.getWidth() - 7, 4);
                g.setColor(Color.WHITE);
                g.drawLine(5, this.getHeight() / 2 - 1, this.getWidth() - 3, this.getHeight() / 2 - 1);
                g.setColor(Color.BLACK);
                g.drawRect(5, this.getHeight() / 2 - 2, this.getWidth() - 7, 4);
            }

            [HideFromJava]
            protected LinePanel(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }
    }
}
