/*
 * Keeps a list of action listeners and delivers each fired event to them later on the Swing event
 * thread, in the order they were added.
 */
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.@event
{
public class ActionMediator : object
{
    internal class ActionNotifier : object, Runnable
    {
        internal object[] listeners;

        internal ActionEvent evt;

        internal ActionNotifier(object[] listeners, ActionEvent evt)
        {
            this.listeners = listeners;
            this.evt = evt;
        }

        public virtual void run()
        {
            for (int i = 0; i < this.listeners.Length; i++)
            {
                ((ActionListener)this.listeners[i]).actionPerformed(this.evt);
            }
        }
    }

    private Vector listeners;

    public ActionMediator()
    {
        this.listeners = new Vector();
    }

    /// <summary>
    /// Nulls and listeners already present are ignored, so each listener gets one call per event.
    /// </summary>
    public virtual void addActionListener(ActionListener l)
    {
        if (l != null && !this.listeners.contains(l))
        {
            this.listeners.add(l);
        }
    }

    public virtual void remActionListener(ActionListener l)
    {
        if (l != null && this.listeners.contains(l))
        {
            this.listeners.remove(l);
        }
    }

    public virtual void fireActionEvent(ActionEvent evt)
    {
        // Copying first means listeners added or removed afterwards do not change who receives
        // this event; the method returns before any listener runs.
        object[] array = this.listeners.toArray();
        SwingUtilities.invokeLater(new ActionNotifier(array, evt));
    }
}
}
