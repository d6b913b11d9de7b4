/*
 * Combines the validation state of a main control and its sub-editors into one result for the
 * control. editors and messages are parallel vectors: slot 0 holds the control and its own
 * message, and each editor's latest report is moved to the end, so the most recent non-null editor
 * message wins, falling back to the control's own. Each change refires a ValidationEvent sourced
 * from the control to listeners on the Swing event thread and updates isValidInput.
 */
using cytanor.lib.log;
using cytanor.lib.swing.api;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.@event
{
public class CompositeValidatingMediator : object
{
    internal class ListenerNotifier : object, Runnable
    {
        internal object[] listeners;
        internal ValidationEvent evt;

        internal ListenerNotifier(object[] listeners, ValidationEvent evt)
        {
            this.listeners = listeners;
            this.evt = evt;
        }

        public virtual void run()
        {
            for (int i = 0; i < this.listeners.Length; i++)
            {
                ((ValidationListener)this.listeners[i]).validationChanged(this.evt);
            }
        }
    }

    internal class EditorListener : object, ValidationListener
    {
        internal CompositeValidatingMediator mediator;

        internal EditorListener(CompositeValidatingMediator mediator)
        {
            this.mediator = mediator;
        }

        public virtual void validationChanged(ValidationEvent evt)
        {
            this.mediator.validationChange(evt);
        }
    }

    private Vector listeners;
    private Vector editors;
    private Vector messages;

    private ValidatingEditor control;

    private CompositeValidatingMediator.EditorListener editorListener;
    /// <summary>
    /// When true, fireValidationEvent treats its event as the control's own and stores the message
    /// in slot 0; updateState clears it so the aggregated event leaves that slot alone.
    /// </summary>
    private bool updateOwnMessage;
    private bool validInput;

    public CompositeValidatingMediator(ValidatingEditor validatingEditor) : this(validatingEditor, true)
    {
    }

    /// <summary>
    /// Duplicates are not checked. The new editor starts with no message and the combined state is
    /// refired at once.
    /// </summary>
    public virtual void addValidatingEditor(ValidatingEditor validatingEditor)
    {
        this.editors.add(validatingEditor);
        this.messages.add(null);
        validatingEditor.addValidationListener(this.editorListener);
        this.updateState();
    }

    public virtual void addValidationListener(ValidationListener l)
    {
        if (l != null && !this.listeners.contains(l))
        {
            this.listeners.add(l);
        }
    }

    /// <summary>
    /// The editor must have been added: indexOf gives -1 otherwise, and Vector.remove(-1) throws.
    /// </summary>
    public virtual void remValidatingEditor(ValidatingEditor validatingEditor)
    {
        validatingEditor.remValidationListener(this.editorListener);
        int num = this.editors.indexOf(validatingEditor);
        this.editors.remove(num);
        this.messages.remove(num);
        this.updateState();
    }

    public virtual void remValidationListener(ValidationListener l)
    {
        if (l != null && this.listeners.contains(l))
        {
            this.listeners.remove(l);
        }
    }

    /// <summary>
    /// The control sits in slot 0 but is not subscribed to; its message comes only through
    /// fireValidationEvent. Nothing is fired here, so isValidInput reports initial until the first
    /// change.
    /// </summary>
    public CompositeValidatingMediator(ValidatingEditor control, bool initial)
    {
        this.listeners = new Vector();
        this.editors = new Vector();
        this.messages = new Vector();
        this.control = control;
        this.updateOwnMessage = true;
        this.validInput = initial;
        this.editorListener = new EditorListener(this);
        this.editors.add(control);
        this.messages.add(null);
    }

    /// <summary>
    /// Scans back from the end for a non-null message, stopping at 0. For [m0, null, mB, null] it
    /// returns 2; if every slot after 0 is null it returns 0, the control's own message.
    /// </summary>
    private int lastMessageIndex()
    {
        int num;
        for (num = this.messages.size() - 1; num > 0 && this.messages.get(num) == null; num--)
        {
        }
        return num;
    }

    private void validationChange(ValidationEvent ve)
    {
        int num = this.editors.indexOf(ve.getSource());
        ValidatingEditor validatingEditor = (ValidatingEditor)this.editors.remove(num);
        this.messages.remove(num);
        this.editors.add(validatingEditor);
        this.messages.add(ve.getMessage());
        this.updateState();
    }

    private void updateState()
    {
        this.updateOwnMessage = false;
        int num = this.lastMessageIndex();
        LogMessage message = (LogMessage)this.messages.get(num);
        this.fireValidationEvent(ValidationEvent.create(this.control, message));
        this.updateOwnMessage = true;
    }

    public virtual void fireValidationEvent(ValidationEvent evt)
    {
        if (this.updateOwnMessage)
        {
            this.messages.set(0, evt.getMessage());
        }
        this.validInput = evt.getMessage() == null;
        object[] array = this.listeners.toArray();
        SwingUtilities.invokeLater(new ListenerNotifier(array, evt));
    }

    public virtual bool isValidInput()
    {
        return this.validInput;
    }
}
}
