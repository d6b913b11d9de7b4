/*
 * Selects one list entry by index as a ShowStep action, doing nothing while the list is not
 * showing. It gives no path name.
 */
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.search
{
    public class StepSelectListEntry : Object, ShowStep
    {
        private JList list;
        private int index;

        public StepSelectListEntry(JList jList, int index)
        {
            this.list = jList;
            this.index = index;
        }

        public virtual void performShowStep()
        {
            if (!this.list.isShowing())
                return;
            this.list.setSelectedIndex(this.index);
        }

        public virtual string getPathName()
        {
            return null;
        }
    }
}
