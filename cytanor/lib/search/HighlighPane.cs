/*
 * Draws an animated highlight over a set of components. While the pane is shown, a 30 ms timer
 * advances a step counter up to the step count and repaints. Each paint draws a rounded box around
 * every registered component, and that box shrinks toward the component and grows more opaque as
 * the step rises. The pane is not opaque, claims no mouse points, and forgets its registered
 * components when hidden.
 */
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.search
{
    public class HighlighPane : JComponent, ActionListener, java.util.EventListener
    {
        private java.util.List areas;
        private javax.swing.Timer timer;
        /// <summary>
        /// Current animation frame, running from 0 up to steps. Every setVisible call resets it to
        /// 0.
        /// </summary>
        private int step;
        private int steps;
        private Color color;
        /// <summary>
        /// Alpha factors: the fill uses both of them multiplied together, while the outline uses
        /// only transparency.
        /// </summary>
        private float backgroundTransparency;
        private float transparency;
        private JComponent clipComponent;

        public HighlighPane()
        {
            this.areas = new ArrayList();
            this.steps = 15;
            this.color = new Color(byte.MaxValue, 0, 0);
            this.backgroundTransparency = 0.2f;
            this.transparency = 0.6f;
            this.setOpaque(false);
        }

        public HighlighPane(int animationSteps)
        {
            this.areas = new ArrayList();
            this.steps = 15;
            this.color = new Color(byte.MaxValue, 0, 0);
            this.backgroundTransparency = 0.2f;
            this.transparency = 0.6f;
            this.steps = animationSteps;
            this.setOpaque(false);
        }

        public virtual void setColor(Color color)
        {
            this.color = color;
        }

        public virtual void setSteps(int steps)
        {
            this.steps = steps;
        }

        public virtual void setBackgroundTransparentcy(float bgTranparency)
        {
            this.backgroundTransparency = (float) bgTranparency;
        }

        /// <summary>
        /// Adds to the list rather than replacing it, so several components stay highlighted
        /// together until the pane is hidden.
        /// </summary>
        public virtual void setHightlightArea(JComponent component)
        {
            this.areas.add(component);
        }

        /// <summary>
        /// Returning false means no point lies inside the pane, so mouse input reaches the
        /// components beneath it.
        /// </summary>
        public override bool contains(int x, int y)
        {
            return false;
        }

        public virtual void setClipComponent(JComponent component)
        {
            this.clipComponent = component;
        }

        protected override void paintComponent(Graphics g)
        {
            Iterator iterator = this.areas.iterator();
            while (iterator.hasNext())
            {
                JComponent component = (JComponent) iterator.next();
                if (component != null)
                {
                    Rectangle convertRectangle1 = SwingUtilities.convertRectangle(
                        component.getParent(), component.getBounds(),
                        this);
                    if (convertRectangle1 != null)
                    {
                        if (this.clipComponent != null)
                        {
                            // Limits drawing to the visible part of the clip component, converted
                            // into this pane's coordinates, so boxes around parts scrolled out of
                            // view are cut off.
                            Rectangle convertRectangle2 = SwingUtilities.convertRectangle(this.clipComponent,
                                this.clipComponent.getVisibleRect(), this);
                            g.clipRect(convertRectangle2.x, convertRectangle2.y, convertRectangle2.width,
                                convertRectangle2.height);
                        }

                        // Fade level from 0 to 255, in proportion to step/steps. With 15 steps,
                        // step 5 gives 1275/15 = 85 and step 15 gives 255.
                        int num = (int) (255 * this.step / (float) this.steps);
                        Graphics graphics1 = g;
                        // With the default factors, the fill alpha at full fade is
                        // (int)(255*0.2*0.6) = 30.
                        Color color1 = new Color(this.color.getRed(), this.color.getGreen(), this.color.getBlue(),
                            (int) ((float) (num * this.backgroundTransparency) * this.transparency));
                        graphics1.setColor(color1);
                        // Margin around the component, shrinking by 2 pixels per step: 34 at step
                        // 0 and 4 at step 15 of 15.
                        int val1 = 2 * (this.steps - this.step) + 4;
                        g.fillRoundRect(convertRectangle1.x - val1, convertRectangle1.y - val1,
                            convertRectangle1.width - 1 + 2 * val1, convertRectangle1.height - 1 + 2 * val1, 6, 6);
                        Graphics graphics2 = g;
                        // The outline uses only transparency, so its alpha reaches 255*0.6 = 153
                        // at full fade.
                        Color color2 = new Color(this.color.getRed(), this.color.getGreen(), this.color.getBlue(),
                            (int) (num * this.transparency));
                        graphics2.setColor(color2);
                        g.drawRoundRect(convertRectangle1.x - val1, convertRectangle1.y - val1,
                            convertRectangle1.width - 1 + 2 * val1, convertRectangle1.height - 1 + 2 * val1, 6, 6);
                    }
                }
            }
        }

        /// <summary>
        /// Showing restarts the animation from step 0 with a 30 ms delay and no coalescing of timer
        /// events. Hiding stops the timer and clears the areas.
        /// </summary>
        public override void setVisible(bool aFlag)
        {
            int num = aFlag ? 1 : 0;
            if (this.timer == null)
                this.timer = new javax.swing.Timer(30, this);
            if (num != 0)
            {
                this.timer.start();
                this.timer.setDelay(30);
                this.timer.setCoalesce(false);
            }
            else
            {
                this.timer.stop();
                this.areas.clear();
            }

            this.step = 0;
            base.setVisible(num != 0);
        }

        public virtual void actionPerformed(ActionEvent e)
        {
            // The timer keeps running after the last step, but further ticks change nothing and
            // cause no repaint.
            if (this.step < this.steps)
            {
                ++this.step;
                this.repaint();
            }
        }
    }
}
