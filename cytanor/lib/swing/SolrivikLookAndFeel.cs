/*
 * Supplies shared painting helpers, button factories and a fixed colour palette for the Swing UI.
 * The static constructor fills the colour fields once, and the ILNF properties expose them
 * read-only. paintTitleGradient builds on paintGradient, and createScrollButton builds on
 * createRolloverButton by adding a listener that keeps firing the button's action while the mouse
 * is held.
 */
using cytanor.lib.core;
using cytanor.lib.util;
using java.awt;
using java.awt.@event;
using java.lang;
using java.net;
using javax.swing;

namespace cytanor.lib.swing
{
public sealed class SolrivikLookAndFeel : object
{
    /// <summary>
    /// Repeats an action while a mouse button is held: a press starts a Swing timer, and the
    /// release stops it. The pressed flag keeps a second press from starting another timer before
    /// the release.
    /// </summary>
    internal sealed class ScrollRepeatListener : MouseAdapter
    {
        internal bool pressed;
        internal javax.swing.Timer timer;
        internal Action action;

        internal ScrollRepeatListener(Action action)
            : base()
        {
            this.action = action;
            this.pressed = false;
            this.timer = null;
        }

        public override void mousePressed(MouseEvent evt)
        {
            if (this.pressed)
            {
                return;
            }
            this.pressed = true;
            // This Timer constructor uses 100 ms as both first delay and repeat interval, so a 350
            // ms hold fires the action three times, besides the normal click the button delivers.
            this.timer = new javax.swing.Timer(100, this.action);
            this.timer.start();
        }

        public override void mouseReleased(MouseEvent evt)
        {
            if (this.timer != null)
            {
                this.timer.stop();
            }
            this.pressed = false;
        }
    }

    internal sealed class FrameDisposer : object, Runnable
    {
        internal Frame frame;

        internal FrameDisposer(Frame frame)
        {
            this.frame = frame;
        }

        public void run()
        {
            this.frame.dispose();
        }
    }

    public const int ILNF_MARGIN = 10;
    public const int ILNF_GAP = 10;
    public const int ILNF_GAPDEPENDENT = 20;

    internal static Color gradientColor;
    internal static Color defaultBackground;
    internal static Color buttonDisabledColor;
    internal static Color buttonColor;
    internal static Color buttonRolloverColor;
    internal static Color buttonFocusedColor;
    internal static Color buttonPressedColor;

    public SolrivikLookAndFeel()
    {
    }

    /// <summary>
    /// Fills the area with paintGradient in gradientColor, then overlays a horizontal fade from
    /// opaque white 0.2 widths left of x to transparent 0.1 widths past the right edge, whitening
    /// the left side. title_image.png is drawn last, right-aligned at the top.
    /// </summary>
    public static void paintTitleGradient(Graphics g1, int x, int y, int width, int heigth)
    {
        Graphics2D graphics2D = (Graphics2D)g1;
        paintGradient(g1, SolrivikLookAndFeel.gradientColor, x, y, width, heigth);
        graphics2D.setPaint(new GradientPaint((int)(x - 0.2 * width), y, Color.WHITE, (int)(x + 1.1 * width), y, new Color(255, 255, 255, 0)));
        graphics2D.fillRect(x, y, width, heigth);
        ImageIcon icon = LibBase.getInstance().getIcon("title_image.png");
        graphics2D.drawImage(icon.getImage(), x + width - icon.getIconWidth(), y, null);
    }

    public static JButton createRolloverButton(Action action)
    {
        JButton jButton = new JButton(action);
        jButton.setRolloverEnabled(true);
        jButton.setBorder(SwingFunctions.createRolloverBorder());
        jButton.setFocusPainted(false);
        return jButton;
    }

    /// <summary>
    /// Two-stage vertical gradient: the whole rectangle runs from white (anchored 0.1 heights above
    /// y) to color1 (1.2 heights below), then the part below 0.65 of the height is refilled from
    /// color1 back toward white. For y = 0 and heigth = 20 the second fill starts at row 13 and is
    /// 7 rows tall.
    /// </summary>
    public static void paintGradient(Graphics g1, Color color1, int x, int y, int width, int heigth)
    {
        Graphics2D graphics2D = (Graphics2D)g1;
        graphics2D.setPaint(new GradientPaint(x, (int)(y - 0.1 * heigth), Color.WHITE, x, (int)(y + 1.2 * heigth), color1));
        graphics2D.fillRect(x, y, width, heigth);
        graphics2D.setPaint(new GradientPaint(x, (int)(y + 0.65 * heigth), color1, x, (int)(y + 1.3 * heigth), Color.WHITE));
        graphics2D.fillRect(x, (int)(y + 0.65 * heigth), width, (int)(heigth - 0.65 * heigth));
    }

    /// <summary>
    /// Same layout as the other overload, with color2 in place of white at both outer ends.
    /// </summary>
    public static void paintGradient(Graphics g1, Color color1, Color color2, int x, int y, int width, int heigth)
    {
        Graphics2D graphics2D = (Graphics2D)g1;
        graphics2D.setPaint(new GradientPaint(x, (int)(y - 0.1 * heigth), color2, x, (int)(y + 1.2 * heigth), color1));
        graphics2D.fillRect(x, y, width, heigth);
        graphics2D.setPaint(new GradientPaint(x, (int)(y + 0.65 * heigth), color1, x, (int)(y + 1.3 * heigth), color2));
        graphics2D.fillRect(x, (int)(y + 0.65 * heigth), width, (int)(heigth - 0.65 * heigth));
    }

    /// <summary>
    /// Null or empty keys give null; otherwise the key is resolved under the library's image folder
    /// through LibBase and the default Toolkit builds the Image from that URL.
    /// </summary>
    public static Image getImage(string key)
    {
        if (key == null || key.Length == 0)
        {
            return null;
        }
        URL resource = LibBase.getInstance().getResource("/com/solrivik/lib/images/" + key);
        return Toolkit.getDefaultToolkit().getImage(resource);
    }

    public static JButton createScrollButton(Action action)
    {
        JButton jButton = SolrivikLookAndFeel.createRolloverButton(action);
        jButton.addMouseListener(new ScrollRepeatListener(action));
        return jButton;
    }

    /// <summary>
    /// A new Frame has no native peer; addNotify creates one so getBackground reports the
    /// platform's default background. AWT refuses to create windows when headless, so light gray is
    /// used there.
    /// </summary>
    static SolrivikLookAndFeel()
    {
        SolrivikLookAndFeel.gradientColor = new Color(155, 175, 220);
        if (!GraphicsEnvironment.isHeadless())
        {
            Frame frame = new Frame();
            frame.addNotify();
            SolrivikLookAndFeel.defaultBackground = frame.getBackground();
            // Disposal is queued to the event thread when running elsewhere, and done at once when
            // already on it.
            if (!EventQueue.isDispatchThread())
            {
                SwingUtilities.invokeLater(new FrameDisposer(frame));
            }
            else
            {
                frame.dispose();
            }
        }
        else
        {
            SolrivikLookAndFeel.defaultBackground = Color.LIGHT_GRAY;
        }
        SolrivikLookAndFeel.buttonDisabledColor = new Color(185, 185, 185);
        SolrivikLookAndFeel.buttonColor = new Color(155, 175, 220);
        SolrivikLookAndFeel.buttonRolloverColor = new Color(247, 211, 146);
        SolrivikLookAndFeel.buttonFocusedColor = new Color(117, 140, 193);
        SolrivikLookAndFeel.buttonPressedColor = new Color(230, 183, 94);
    }

    public static Color ILNF_GRADIENTCOLOR
    {
        get
        {
            return SolrivikLookAndFeel.gradientColor;
        }
    }

    public static Color ILNF_DEFAULTBACKGROUND
    {
        get
        {
            return SolrivikLookAndFeel.defaultBackground;
        }
    }

    public static Color ILNF_BUTTON_DISABLED_COLOR
    {
        get
        {
            return SolrivikLookAndFeel.buttonDisabledColor;
        }
    }

    public static Color ILNF_BUTTON_COLOR
    {
        get
        {
            return SolrivikLookAndFeel.buttonColor;
        }
    }

    public static Color ILNF_BUTTON_ROLLOVER_COLOR
    {
        get
        {
            return SolrivikLookAndFeel.buttonRolloverColor;
        }
    }

    public static Color ILNF_BUTTON_FOCUSED_COLOR
    {
        get
        {
            return SolrivikLookAndFeel.buttonFocusedColor;
        }
    }

    public static Color ILNF_BUTTON_PRESSED_COLOR
    {
        get
        {
            return SolrivikLookAndFeel.buttonPressedColor;
        }
    }
}
}
