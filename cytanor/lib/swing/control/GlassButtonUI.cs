/*
 * Swing button UI that paints a layered gradient background for the focus, rollover and pressed
 * states, then the icon and text. update fills the background of opaque, content-filled buttons
 * before calling paint, and makes toolbar buttons transparent. createUI hands the same instance to
 * every button, so the class keeps no per-button state.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using javax.swing.plaf;
using javax.swing.plaf.basic;
using javax.swing;
using cytanor.lib.swing.control;

namespace cytanor.lib.swing.control {
    
    [SourceFile("SourceFile")]
    public class GlassButtonUI : BasicButtonUI {
        
        private static GlassButtonUI instance;

        [LineNumberTable(new byte[] {
            159, 134, 162, 137
        })]
        public GlassButtonUI(JComponent c) {
        }

        [LineNumberTable(new byte[] {
            159, 121, 66, 104
        })]
        private bool isInToolBar(AbstractButton ab) {
            // A button counts as being in a toolbar if its parent or its grandparent is a
            // JToolBar.
            java.awt.Container parent = ab.getParent();
            return (parent != null && (parent is JToolBar || parent.getParent() is JToolBar));
        }

        [LineNumberTable(new byte[] {
            159, 119, 98, 104, 136, 103, 103, 136, 
            137, 137, 110, 110, 124, 156, 127, 25, 159, 29, 
            105, 169, 159, 37, 135, 140, 113, 186, 105, 218, 
            121, 188, 218, 105, 171, 115, 115, 101, 140, 206
        })]
        public override void paint(java.awt.Graphics g, JComponent c) {
            AbstractButton ab = (AbstractButton) c;
            ButtonModel model = ab.getModel();
            java.awt.Rectangle viewRect = new java.awt.Rectangle();
            java.awt.Rectangle textRect = new java.awt.Rectangle();
            java.awt.Rectangle iconRect = new java.awt.Rectangle();
            java.awt.FontMetrics fontMetrics = g.getFontMetrics();
            java.awt.Insets insets = c.getInsets();
            // The view area is the button's bounds minus its insets; for example, a 100x30 button
            // with insets of 4 gets an area of 92x22 at (4,4).
            viewRect.x = insets.left;
            viewRect.y = insets.top;
            viewRect.width = ab.getWidth() - (insets.right + viewRect.x);
            viewRect.height = ab.getHeight() - (insets.bottom + viewRect.y);
            textRect.x = textRect.y = textRect.width = textRect.height = 0;
            iconRect.x = iconRect.y = iconRect.width = iconRect.height = 0;
            java.awt.Font font = c.getFont();
            g.setFont(font);
            // layoutCompoundLabel fills iconRect and textRect and returns the text, clipped to
            // fit. The icon-text gap is 0 when there is no text.
            String text = javax.swing.SwingUtilities.layoutCompoundLabel(c, fontMetrics, ab.getText(), ab.getIcon(), ab.getVerticalAlignment(), ab.getHorizontalAlignment(), ab.getVerticalTextPosition(), ab.getHorizontalTextPosition(), viewRect, iconRect, textRect, (ab.getText() == null) ? 0 : ab.getIconTextGap());
            // Resetting the shift offset keeps the text from moving when the button is pressed.
            clearTextShiftOffset();
            if (ab.isEnabled()) {
                // The overlays are drawn in order, focus, then rollover, then pressed or selected,
                // so each later state paints over the earlier ones.
                if (ab.isFocusPainted() && ab.hasFocus()) {
                    SolrivikLookAndFeel.paintGradient(g, SolrivikLookAndFeel.ILNF_BUTTON_FOCUSED_COLOR, 0, 0, c.getWidth(), c.getHeight());
                }
                if (model.isRollover()) {
                    SolrivikLookAndFeel.paintGradient(g, SolrivikLookAndFeel.ILNF_BUTTON_ROLLOVER_COLOR, 0, 0, c.getWidth(), c.getHeight());
                }
                if (model.isArmed() && model.isPressed() || model.isSelected()) {
                    SolrivikLookAndFeel.paintGradient(g, SolrivikLookAndFeel.ILNF_BUTTON_PRESSED_COLOR, 0, 0, c.getWidth(), c.getHeight());
                }
            }
            else {
                // Disabled buttons get only the default background gradient, with no state
                // overlays.
                SolrivikLookAndFeel.paintGradient(g, SolrivikLookAndFeel.ILNF_DEFAULTBACKGROUND, 0, 0, c.getWidth(), c.getHeight());
            }
            if (ab.getIcon() != null) {
                paintIcon(g, c, iconRect);
            }
            if (text != null && !text.Equals("")) {
                // Swing stores a rendered View under the "html" client property for HTML labels;
                // if one is present, it draws the text instead of paintText.
                javax.swing.text.View view = (javax.swing.text.View) c.getClientProperty("html");
                if (view != null) {
                    view.paint(g, textRect);
                }
                else {
                    paintText(g, ab, textRect, text);
                }
            }
        }

        [LineNumberTable(new byte[] {
            159, 131, 66, 106
        })]
        protected override void installDefaults(AbstractButton b) {
            base.installDefaults(b);
        }

        [LineNumberTable(new byte[] {
            159, 129, 98, 104, 140
        })]
        public new static ComponentUI createUI(JComponent c) {
            // The instance is created lazily on first use and then shared by every button; the
            // component passed in does not affect it.
            if (GlassButtonUI.instance == null) {
                GlassButtonUI.instance = new GlassButtonUI(c);
            }
            return GlassButtonUI.instance;
        }

        [LineNumberTable(new byte[] {
            159, 126, 66, 105, 136, 106, 106, 137, 
            218, 107
        })]
        public override void update(java.awt.Graphics g, JComponent c) {
            if (c.isOpaque()) {
                AbstractButton ab = (AbstractButton) c;
                if (isInToolBar(ab)) {
                    // Toolbar buttons are made non-opaque here, so this fill is skipped for them
                    // from then on.
                    c.setOpaque(false);
                }
                else if (ab.isContentAreaFilled()) {
                    SolrivikLookAndFeel.paintGradient(g, SolrivikLookAndFeel.ILNF_BUTTON_DISABLED_COLOR, 0, 0, c.getWidth(), c.getHeight());
                }
            }
            paint(g, c);
        }
    }
}
