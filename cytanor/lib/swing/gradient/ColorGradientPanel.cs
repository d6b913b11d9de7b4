/*
 * A Swing panel that holds a start color, an end color and a gradient position. Null constructor
 * arguments are replaced by white, black and a shared left-to-right position. Painting calls
 * SolrivikLookAndFeel.paintTitleGradient over the full panel bounds before the normal panel
 * painting, so child components appear on top of it. The panel is built with no layout manager, so
 * children need explicit bounds.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;

namespace cytanor.lib.swing.gradient
{
    [SourceFile("SourceFile")]
    [Serializable]
    public class ColorGradientPanel : javax.swing.JPanel
    {
        /// <summary>
        /// Position codes are bit flags combined with OR: 1 and 2 choose the horizontal edge, 16
        /// and 32 the vertical one, and 0 means the middle on both axes. The corner codes are sums
        /// of these, such as 17 = 16 | 1 for north-west.
        /// </summary>
        public const int POS_WEST = 1;
        public const int POS_EAST = 2;
        public const int POS_NORTH = 16;
        public const int POS_SOUTH = 32;
        public const int POS_CENTER = 0;
        public const int POS_NORTHWEST = 17;
        public const int POS_NORTHEAST = 18;
        public const int POS_SOUTHWEST = 33;
        public const int POS_SOUTHEAST = 34;
        /// <summary>
        /// Created once in the static constructor, running from west (1) to east (2), and shared by
        /// every panel built without a position.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static cytanor.lib.swing.gradient.GradientPosition defaultPosition;
        private cytanor.lib.swing.gradient.GradientPosition position;
        private java.awt.Color startColor;
        private java.awt.Color endColor;
        private java.awt.Insets insets;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ensureInitialized()
        {
        }

        [LineNumberTable(new byte[]
        {
        159, 108, 162, 106, 104, 112, 114, 114,
        114, 140
        })]
        public ColorGradientPanel(java.awt.Color start, java.awt.Color end, cytanor.lib.swing.gradient.GradientPosition pos)
            : base(null)
        {
            // Not opaque, so Swing paints whatever lies behind this panel first, and the UI
            // delegate does not fill a background colour over the gradient.
            setOpaque(false);
            insets = new java.awt.Insets(0, 0, 0, 0);
            startColor = (start == null) ? java.awt.Color.white : start;
            endColor = (end == null) ? java.awt.Color.black : end;
            position = (pos == null) ? defaultPosition : pos;
        }

        [LineNumberTable(new byte[] { 159, 113, 66, 108 })]
        public ColorGradientPanel()
            : this(null, null, null)
        {
        }

        [LineNumberTable(new byte[] { 159, 111, 162, 108 })]
        public ColorGradientPanel(java.awt.Color start, java.awt.Color end)
            : this(start, end, null)
        {
        }

        /// <summary>
        /// Stores the value exactly as given; unlike the constructor, this does not replace null
        /// with a default.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 104, 130, 104 })]
        public virtual void setStartColor(java.awt.Color newStartColor)
        {
            startColor = newStartColor;
        }

        [LineNumberTable(162)]
        public virtual java.awt.Color getStartColor()
        {
            return startColor;
        }

        [LineNumberTable(new byte[] { 159, 100, 162, 104 })]
        public virtual void setEndColor(java.awt.Color newEndColor)
        {
            endColor = newEndColor;
        }

        [LineNumberTable(179)]
        public virtual java.awt.Color getEndColor()
        {
            return endColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 96, 162, 117, 106 })]
        protected override void paintComponent(java.awt.Graphics g)
        {
            // The gradient is painted before the base call, so anything the base painting draws
            // ends up over it rather than under it.
            SolrivikLookAndFeel.paintTitleGradient(g, 0, 0, getWidth(), getHeight());
            base.paintComponent(g);
        }

        [LineNumberTable(88)]
        static ColorGradientPanel()
        {
            defaultPosition = new cytanor.lib.swing.gradient.BorderGradientPosition(1, 2);
        }

        [HideFromJava]
        protected ColorGradientPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
