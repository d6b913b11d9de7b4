/*
 * Makes a Swing label that acts like a hyperlink. It shows its text wrapped in HTML, underlines
 * the text while the mouse is over it, and on a click sends an ActionEvent to every registered
 * ActionListener. The nested mouse listener keeps a reference to its label and calls back into it
 * for all three behaviours. Listeners live in the inherited listenerList, stored under the
 * ActionListener class.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer
{
    internal class ClickableLabel : JLabel
    {
        private string linkText;

        internal ClickableLabel(string text) : base(PlainHtml(text))
        {
            // The raw text is kept so hover changes can rewrap it each time instead of wrapping
            // already-tagged HTML.
            linkText = text;
            setForeground(new Color(16823));
            setCursor(Cursor.getPredefinedCursor(Cursor.HAND_CURSOR));
            addMouseListener(new LinkMouseListener(this));
        }

        protected internal virtual void FireActionPerformed(ActionEvent e)
        {
            object[] listeners = listenerList.getListenerList();
            object actionListenerClass = ikvm.runtime.Util.getClassFromTypeHandle(typeof(ActionListener).TypeHandle);
            // listenerList holds alternating class/listener pairs, so the loop steps by two from
            // the last pair and notifies the most recently added listener first.
            for (var i = listeners.Length - 2; i >= 0; i -= 2)
            {
                if (listeners[i] == actionListenerClass)
                {
                    ((ActionListener)listeners[i + 1]).actionPerformed(e);
                }
            }
        }

        public virtual void addActionListener(ActionListener l)
        {
            listenerList.add(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ActionListener).TypeHandle), l);
        }

        private static string PlainHtml(string text)
        {
            return "<html>" + text + "</html>";
        }

        private static string UnderlinedHtml(string text)
        {
            return "<html><u>" + text + "</u></html>";
        }

        internal class LinkMouseListener : MouseListener
        {
            internal readonly ClickableLabel Owner;

            internal LinkMouseListener(ClickableLabel owner)
            {
                Owner = owner;
            }

            public virtual void mouseReleased(MouseEvent e)
            {
            }

            public virtual void mousePressed(MouseEvent e)
            {
            }

            public virtual void mouseExited(MouseEvent e)
            {
                Owner.setText(PlainHtml(Owner.linkText));
            }

            public virtual void mouseEntered(MouseEvent e)
            {
                Owner.setText(UnderlinedHtml(Owner.linkText));
            }

            public virtual void mouseClicked(MouseEvent e)
            {
                // The event has a null action command, so listeners can only tell the source apart
                // by the label passed as the source.
                Owner.FireActionPerformed(new ActionEvent(Owner, ActionEvent.ACTION_PERFORMED, null));
            }
        }
    }
}
