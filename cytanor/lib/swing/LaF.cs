/*
 * Collects shared Swing layout values and helpers: spacing constants, side flags for borders, and
 * a fixed colour palette created once in the static constructor and exposed through read-only
 * properties. getBorder turns a bitmask of side flags into a two-tone line border with padding
 * inside it. createNorthPanel fills a new title panel, and center fits a window to the usable
 * screen area and places it over its showing parent or the screen. Apart from the static colours,
 * the methods keep no state between calls.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;
using javax.swing;
using javax.swing.border;

namespace cytanor.lib.swing
{
    [SourceFile("SourceFile")]
    public sealed class LaF : java.lang.Object
    {
        public const int MARGIN = 10;
        public const int GAP = 10;
        public const int GAP_DEPENDED = 20;
        public const int GAP_HALF = 5;
        public const int DIVIDER_SIZE = 6;

        /// <summary>
        /// The palette fields are assigned only in the static constructor and are read through the
        /// properties at the end of the class.
        /// </summary>
        internal static Color titledBorderShadow;

        internal static Color gradientColor;

        internal static Color gradientBrighterColor;

        internal static Color greenBright;

        internal static Color greenDark;

        internal static Color redBright;

        internal static Color redDark;

        internal static Color blueBright;

        internal static Color blueDark;

        internal static Color orange;

        internal static Color greyBorder;

        /// <summary>
        /// Unlike the other colours this one is private, and getEditorPageBGColor is its only
        /// accessor.
        /// </summary>
        private static Color editorPageBackground;
        /// <summary>
        /// The side flags are distinct bits, so callers can combine them: BORDER_TOP | BORDER_LEFT
        /// gives 5, which draws the top and left edges.
        /// </summary>
        public const int BORDER_TOP = 1;
        public const int BORDER_BOTTOM = 2;
        public const int BORDER_LEFT = 4;
        public const int BORDER_RIGHT = 8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159, 110, 130, 100, 172, 107, 107, 107,
        139, 109, 237, 69, 105, 110, 144, 110,
        174, 127, 1, 108
        })]

        public static Border getBorder(int side, Insets insets)
        {
            // Null insets mean no padding inside the lines.
            if (insets == null)
            {
                insets = new Insets(0, 0, 0, 0);
            }

            // Each edge gets a one-pixel line when its bit is set and none otherwise, so side 6
            // draws only the bottom and left edges.
            int top = ((side & 1) != 0) ? 1 : 0;
            int bottom = ((side & 2) != 0) ? 1 : 0;
            int left = ((side & 4) != 0) ? 1 : 0;
            int right = ((side & 8) != 0) ? 1 : 0;
            // Both shades come from the look-and-feel gradient colour on every call, not from this
            // class's palette.
            Color dark = SolrivikLookAndFeel.ILNF_GRADIENTCOLOR.darker();
            Color bright = SolrivikLookAndFeel.ILNF_GRADIENTCOLOR.brighter();

            MatteBorder inner, outer;
            // Only a lone top flag (1) or a lone left flag (4) puts the dark line outside and the
            // bright line inside. Every other value swaps them, including bottom, right and
            // combinations such as 5.
            if (side == 1 || side == 4)
            {
                inner = BorderFactory.createMatteBorder(top, left, bottom, right, bright);
                outer = BorderFactory.createMatteBorder(top, left, bottom, right, dark);
            }
            else
            {
                outer = BorderFactory.createMatteBorder(top, left, bottom, right, bright);
                inner = BorderFactory.createMatteBorder(top, left, bottom, right, dark);
            }

            Border emptyBorder = BorderFactory.createEmptyBorder(insets.top, insets.left, insets.bottom, insets.right);
            // createCompoundBorder takes the outside border first, so the line pair is drawn
            // outermost and the padding sits inside it. Each flagged edge is two pixels thick plus
            // its insets.
            CompoundBorder lineBorder = BorderFactory.createCompoundBorder(outer, inner);

            return BorderFactory.createCompoundBorder(lineBorder, emptyBorder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(19)]
        public LaF()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159, 127, 162, 103, 104, 104, 103, 110,
        105, 159, 36, 121, 121, 168, 105, 139,
        165, 123, 123, 127, 1, 107, 127, 1,
        107, 109
        })]

        public static void center(Window window)
        {
            // pack sizes the window to its preferred layout before it is measured, so the size
            // read next reflects its content.
            window.pack();
            Dimension size = window.getSize();

            Container parent = window.getParent();

            Toolkit defaultToolkit = Toolkit.getDefaultToolkit();
            Insets screenInsets = defaultToolkit.getScreenInsets(window.getGraphicsConfiguration());
            Dimension screenSize = defaultToolkit.getScreenSize();

            // The usable area leaves out screen insets such as a taskbar, and its origin is offset
            // by the left and top insets.
            Rectangle screen = new Rectangle(screenInsets.left, screenInsets.top, screenSize.width - screenInsets.left - screenInsets.right, screenSize.height - screenInsets.top - screenInsets.bottom);

            // A window larger than the usable area is shrunk to fit before it is positioned.
            size.width = java.lang.Math.min(size.width, screen.width);
            size.height = java.lang.Math.min(size.height, screen.height);
            window.setSize(size);

            Rectangle bounds;
            // The parent is used only while it is showing; otherwise the window is centred on the
            // usable screen area.
            if (parent != null && parent.isShowing())
            {
                bounds = parent.getBounds();
            }
            else
            {
                bounds = screen;
            }

            // For example, bounds at 0,0 sized 1920 by 1040 with a window 800 by 600 give x 560
            // and y 220.
            int x = bounds.x + (bounds.width - size.width) / 2;
            int y = bounds.y + (bounds.height - size.height) / 2;

            // Each coordinate is clamped so the far edge stays inside the usable area, then raised
            // to at least 0. A parent at x 1700 that is 400 wide, with an 800-wide window on a
            // 1920-wide screen, gives x 1500, which is clamped to 1120.
            int maxX = java.lang.Math.min(x, screen.x + screen.width - size.width);
            int left = java.lang.Math.max(maxX, 0);

            int maxY = java.lang.Math.min(y, screen.y + screen.height - size.height);
            int top = java.lang.Math.max(maxY, 0);

            window.setLocation(left, top);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159, 118, 162, 103, 104, 104, 104
        })]

        public static SolrivikTitlePanel createNorthPanel(string title, string description, Icon icon)
        {
            // Each call builds a new panel from the three arguments.
            SolrivikTitlePanel solrivikTitlePanel = new SolrivikTitlePanel();
            solrivikTitlePanel.setTitle(title);
            solrivikTitlePanel.setDescription(description);
            solrivikTitlePanel.setIcon(icon);

            return solrivikTitlePanel;
        }

        [LineNumberTable(111)]
        public static Color getEditorPageBGColor()
        {
            return editorPageBackground;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(120)]
        public static Border getBorder(int side)
        {
            // Gives the same border as the two-argument overload, with no padding.
            return LaF.getBorder(side, null);
        }

        [LineNumberTable(new byte[]
        {
        159, 133, 66, 154, 122, 154, 116, 116,
        116, 116, 116, 116, 116, 145
        })]
        static LaF()
        {

            // Runs once before the class is first used, so each property returns the same Color
            // instance on every read.
            titledBorderShadow = new Color(148, 145, 140);
            gradientColor = new Color(142, 180, 212);

            gradientBrighterColor = new Color(198, 217, 233);
            greenBright = new Color(85, 255, 85);

            greenDark = new Color(59, 178, 59);
            redBright = new Color(255, 85, 85);

            redDark = new Color(178, 59, 59);
            blueBright = new Color(85, 85, 255);

            blueDark = new Color(59, 59, 178);
            orange = new Color(222, 125, 51);

            greyBorder = new Color(92, 92, 92);
            editorPageBackground = new Color(110, 130, 145);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color TITELD_BORDER_SHADOW { [HideFromJava] get { return titledBorderShadow; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color CLR_GRADIENT { [HideFromJava] get { return gradientColor; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color CLR_GRADIENT_BRIGTHER { [HideFromJava] get { return gradientBrighterColor; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcGreenBright { [HideFromJava] get { return greenBright; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcGreenDark { [HideFromJava] get { return greenDark; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcRedBright { [HideFromJava] get { return redBright; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcRedDark { [HideFromJava] get { return redDark; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcBlueBright { [HideFromJava] get { return blueBright; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color jfcBlueDark { [HideFromJava] get { return blueDark; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color iconOrange { [HideFromJava] get { return orange; } }


        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Color iconGreyBorder { [HideFromJava] get { return greyBorder; } }
    }
}
