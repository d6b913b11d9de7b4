/*
 * Points a component out by flashing a highlight over it for about two seconds. performShowStep
 * queues a task on the Swing event thread. That task installs or reuses a HighlighPane as the root
 * pane's glass pane, registers the component, makes the pane visible and then starts the timer.
 * When the timer fires, the glass pane is hidden again.
 */
using java.awt;
using java.awt.@event;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    public class StepHighlight : Object, ShowStep, ActionListener, java.util.EventListener
    {
        private JComponent component;
        private Timer timer;

        public StepHighlight(JComponent comp)
        {
            // Fires after 2000 ms. actionPerformed stops it on its first event, so it acts once
            // per performShowStep.
            this.timer = new Timer(2000, this);
            this.component = comp;
        }

        public virtual void performShowStep()
        {
            SwingUtilities.invokeLater(new StepHighlight.ShowHighlight(this));
        }

        /// <summary>
        /// Hides whatever glass pane the root pane has at that moment. For a HighlighPane, this
        /// also stops its animation and clears its areas.
        /// </summary>
        public virtual void actionPerformed(ActionEvent e)
        {
            JRootPane rootPane = SwingUtilities.getRootPane(this.component);
            if (rootPane != null)
            {
                Component component = rootPane.getGlassPane();
                if (component != null)
                    component.setVisible(false);
            }

            this.timer.stop();
        }

        public virtual string getPathName()
        {
            return null;
        }

        internal sealed class ShowHighlight : Object, Runnable
        {
            internal StepHighlight owner;

            internal ShowHighlight(StepHighlight stepHighlight)
            {
                this.owner = stepHighlight;
            }

            public void run()
            {
                JRootPane jrootPane = SwingUtilities.getRootPane(this.owner.component);
                if (jrootPane != null)
                {
                    Component glassPane = jrootPane.getGlassPane();
                    HighlighPane highlighPane;
                    if (glassPane is HighlighPane)
                    {
                        highlighPane = (HighlighPane) glassPane;
                    }
                    else
                    {
                        highlighPane = new HighlighPane();
                        jrootPane.setGlassPane(highlighPane);
                    }

                    try
                    {
                        Container container1 = this.owner.component;
                        JViewport jviewport = null;
                        // Walks up to the top of the hierarchy and keeps overwriting jviewport, so
                        // it ends as the outermost enclosing viewport. When there is none, it
                        // stays null and painting is left unclipped.
                        while (container1 != null)
                        {
                            if (container1 is JViewport)
                                jviewport = (JViewport) container1;
                            container1 = container1.getParent();
                        }

                        highlighPane.setClipComponent(jviewport);
                    }
                    catch (System.InvalidCastException)
                    {
                    }

                    highlighPane.setHightlightArea(this.owner.component);
                    highlighPane.setVisible(true);
                }

                // Starts even when the component has no root pane, so actionPerformed still runs
                // later and stops the timer.
                this.owner.timer.start();
            }
        }
    }
}
