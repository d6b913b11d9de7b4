/*
 * Selects a given tab of a tabbed pane as a ShowStep action, skipping the selection while the pane
 * is not showing. The title of that tab serves as the path name.
 */
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    public class StepOpenTab : Object, ShowStep
    {
        private JTabbedPane tabbedPane;
        private int index;

        public StepOpenTab(JTabbedPane tabbedPane, int index)
        {
            this.tabbedPane = tabbedPane;
            this.index = index;
        }

        public virtual string getPathName()
        {
            return this.tabbedPane.getTitleAt(this.index);
        }

        public virtual void performShowStep()
        {
            if (!this.tabbedPane.isShowing())
                return;
            this.tabbedPane.setSelectedIndex(this.index);
        }
    }
}
