/*
 * Expands an expandable widget as a ShowStep action. It does nothing while the widget is not
 * showing, and getPathName supplies no name.
 */
using cytanor.lib.swing.widgets;
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    public class StepOpenExpandable : Object, ShowStep
    {
        private ExpandableComponent expandable;

        public StepOpenExpandable(ExpandableComponent expandComp)
        {
            this.expandable = expandComp;
        }

        public virtual void performShowStep()
        {
            if (!this.expandable.isShowing())
                return;
            this.expandable.setExpanded(true);
        }

        public virtual string getPathName()
        {
            return null;
        }
    }
}
