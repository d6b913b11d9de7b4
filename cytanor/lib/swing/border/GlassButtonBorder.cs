/*
 * Paints a two-line frame around buttons: an outer translucent black rectangle and an inner
 * translucent white one inset by one pixel, while the caller-supplied insets report the space the
 * border takes.
 */
using java.awt;
using java.lang;
using javax.swing;
using javax.swing.border;

namespace cytanor.lib.swing.border
{
public class GlassButtonBorder : AbstractBorder
{
    private Insets insets;

    /// <summary>
    /// Copies the colour's RGB with a new alpha from 0 (transparent) to 255 (opaque); 100 gives
    /// roughly 40% opacity.
    /// </summary>
    internal static Color withAlpha(Color color, int alpha)
    {
        return new Color(color.getRed(), color.getGreen(), color.getBlue(), alpha);
    }

    static internal void drawDisabledBorder(Graphics graphics, int x, int y, int width, int height)
    {
        drawButtonBorder(graphics, x, y, width, height);
    }

    public static void drawButtonBorder(Graphics graphics, int x, int y, int width, int height)
    {
        graphics.setColor(withAlpha(Color.BLACK, 100));
        graphics.drawRect(x, y, width - 1, height - 1);
        graphics.setColor(withAlpha(Color.WHITE, 100));
        graphics.drawRect(x + 1, y + 1, width - 3, height - 3);
    }

    public GlassButtonBorder(Insets insets) : base()
    {
        this.insets = insets;
    }

    public override Insets getBorderInsets(Component comp)
    {
        return this.insets;
    }

    /// <summary>
    /// Casts comp to AbstractButton, so this border is only for buttons; the model's enabled,
    /// pressed and armed state pick the drawing routine.
    /// </summary>
    public override void paintBorder(Component comp, Graphics graphics, int x, int y, int width, int height)
    {
        AbstractButton abstractButton = (AbstractButton)comp;
        ButtonModel buttonModel = abstractButton.getModel();
        if (buttonModel.isEnabled())
        {
            int flag = !(buttonModel.isPressed() && buttonModel.isArmed()) ? 0 : 1;
            if (flag != 0)
            {
                drawButtonBorder(graphics, x, y, width, height);
                return;
            }
            drawButtonBorder(graphics, x, y, width, height);
            return;
        }
        drawDisabledBorder(graphics, x, y, width, height);
    }
}
}
