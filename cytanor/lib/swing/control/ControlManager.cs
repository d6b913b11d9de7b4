/*
 * Coordinates a set of Control panels and relays their property-change events to the manager's own
 * listeners. The manager registers itself as listener on every control it holds, so each control
 * event reaches propertyChange. There, selection, commit, rollback, help, apply, verify and enable
 * requests are handled against the list and the abstract hooks, and other events are re-fired with
 * the manager as source. selectedIndex tracks the current panel through adds and removes. Outgoing
 * string values for SELECTED, ADD and REMOVE are turned into the named Control before delivery.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.lib.swing.control;

namespace cytanor.lib.swing.control {
    
    [Implements(new String[] {"java.beans.PropertyChangeListener"})]
    [SourceFile("SourceFile")]
    public abstract class ControlManager : java.lang.Object, java.beans.PropertyChangeListener {
        
        // Event names shared by controls, this manager and its listeners; propertyChange decides
        // what each one triggers.
        public const String PROPERTY_SELECTED = "SELECTED";
        
        public const String PROPERTY_STATUS = "STATUS";
        
        public const String PROPERTY_CLOSE = "CLOSE";
        
        public const String PROPERTY_ADD = "ADD";
        
        public const String PROPERTY_REMOVE = "REMOVE";
        
        public const String PROPERTY_COMMIT = "COMMIT";
        
        public const String PROPERTY_ROLLBACK = "ROLLBACK";
        
        public const String PROPERTY_VERIFY = "VERIFY";
        
        public const String PROPERTY_HELP = "HELP";
        
        public const String PROPERTY_APPLY = "APPLY";
        
        public const String PROPERTY_ENABLE = "ENABLE";
        
        // Event values: FIRE asks for an action to run, while ENABLE and DISABLE are sent with
        // COMMIT to switch commit on or off.
        public const String VALUE_FIRE = "FIRE";
        
        public const String VALUE_ENABLE = "ENABLE";
        
        public const String VALUE_DISABLE = "DISABLE";
        
        // Managed controls in display order; the manager stays registered as listener on each
        // control while it is in this list.
        [Signature("Ljava/util/ArrayList<Lcom/solrivik/lib/swing/control/Control;>;")]
        private java.util.ArrayList controlList;
        
        // Stays -1 until the array constructor or setSelected sets it. Removing a panel shifts it
        // to keep the same panel, or resets it to -1 when the selected panel is removed.
        private int selectedIndex;
        
        // Delivers this manager's own events, with the manager as event source.
        private java.beans.PropertyChangeSupport changeSupport;

        // Subclass hooks called from propertyChange: apply, commit and rollback report success,
        // help supplies the text for a HELP event, and verify checks the whole set when no single
        // control is named.
        public abstract bool apply();

        public abstract bool commit();

        public abstract String help();

        public abstract bool rollback();

        public abstract Message verify(bool b);

        [LineNumberTable(new byte[] {
            159, 100, 98, 115
        })]
        public Control getControl(int index) {
            // The index must lie in 0..getControlCount()-1, or ArrayList.get throws.
            return (Control) this.controlList.get(index);
        }

        [LineNumberTable(160)]
        public int getControlCount() {
            return this.controlList.size();
        }

        [LineNumberTable(new byte[] {
            159, 45, 130, 127, 2, 104, 105, 104, 
            171
        })]
        private Object resolveValue(String str, Object obj) {
            // For these three events a control name is swapped for the Control itself, so firing
            // ("SELECTED", "Users") delivers the control named "Users", or null if no control has
            // that name.
            if ((str.Equals(PROPERTY_SELECTED) || str.Equals(PROPERTY_ADD)) || str.Equals(PROPERTY_REMOVE)) {
                if (obj is String) {
                    String str2 = (String) obj;
                    obj = getControl(str2);
                }
            }
            return obj;
        }

        [LineNumberTable(new byte[] {
            159, 77, 98, 110, 106
        })]
        protected internal void addSilent(int index, Control control) {
            // Does no duplicate check and fires no event; index may range from 0 to the current
            // size.
            this.controlList.add(index, control);
            control.addPropertyChangeListener(this);
        }

        [LineNumberTable(new byte[] {
            159, 80, 130, 117
        })]
        protected internal void addSilent(Control control) {
            // Appends at the end of the list.
            this.addSilent(this.controlList.size(), control);
        }

        [LineNumberTable(new byte[] {
            159, 40, 98, 110, 105, 104, 106, 147, 
            209, 120
        })]
        public void firePropertyChange(String propertyName, Object value) {
            // A STATUS message first toggles commit: an error (type 1) sends COMMIT/DISABLE, and
            // any other type sends COMMIT/ENABLE, before the STATUS event itself goes out.
            if ((propertyName.Equals(PROPERTY_STATUS)) && (value is Message)) {
                Message message = (Message) value;
                if (message.getType() == 1) {
                    firePropertyChange(PROPERTY_COMMIT, VALUE_DISABLE);
                }
                else {
                    firePropertyChange(PROPERTY_COMMIT, "ENABLE");
                }
            }
            // With a null old value, PropertyChangeSupport always delivers the event.
            this.changeSupport.firePropertyChange(propertyName, null, resolveValue(propertyName, value));
        }

        [LineNumberTable(new byte[] {
            159, 35, 130, 120
        })]
        public void firePropertyChange(String propertyName, Object value, Object info) {
            // info travels as the old value, so if it equals the resolved new value,
            // PropertyChangeSupport drops the event.
            this.changeSupport.firePropertyChange(propertyName, info, resolveValue(propertyName, value));
        }

        [LineNumberTable(new byte[] {
            159, 97, 130, 108, 105, 111, 105, 140, 
            227, 58, 231, 73
        })]
        public Control getControl(String name) {
            // Linear search that returns the first control whose name matches.
            int i = 0;
            while (i < getControlCount()) {
                Control control = getControl(i);
                if (control.getName().Equals(name)) {
                    // init() runs on every successful lookup by name, including those made through
                    // resolveValue, not only on the first one.
                    if (control is Initializable) {
                        ((Initializable) control).init();
                    }
                    return control;
                }
                i++;
            }
            return null;
        }

        [LineNumberTable(202)]
        public int indexOf(Control control) {
            return this.controlList.indexOf(control);
        }

        [LineNumberTable(new byte[] {
            159, 74, 98, 111, 104, 131
        })]
        protected internal Control removeSilent(Control control) {
            // The position is read before removal because the selection shift below depends on it.
            int i = this.controlList.indexOf(control);
            if (!this.controlList.remove(control)) {
                return null;
            }
            else {
                // With controls [A,B,C] and C selected (index 2), removing A moves the index to 1,
                // still C; removing C itself clears the selection.
                if (i < this.selectedIndex) {
                    this.selectedIndex--;
                }
                else if (i == this.selectedIndex) {
                    this.selectedIndex = -1;
                }
                // Once detached, the removed control's events no longer reach this manager.
                control.removePropertyChangeListener(this);
                return control;
            }
        }

        [LineNumberTable(new byte[] {
            159, 83, 66, 110, 101, 104, 103, 143
        })]
        public void setSelected(Control control) {
            // Controls that are not in the list are ignored without an event.
            int i = this.controlList.indexOf(control);
            if (i != -1) {
                this.selectedIndex = i;
                // The control is told first, then listeners receive SELECTED with the Control as
                // value.
                control.select();
                firePropertyChange(PROPERTY_SELECTED, control);
            }
        }

        [LineNumberTable(new byte[] {
            159, 108, 98, 233, 45, 236, 70, 232, 
            70, 237, 73
        })]
        protected internal ControlManager() {
            this.controlList = new java.util.ArrayList();
            this.selectedIndex = -1;
            this.changeSupport = new java.beans.PropertyChangeSupport(this);
        }

        [LineNumberTable(new byte[] {
            159, 105, 66, 233, 34, 236, 70, 232, 
            70, 237, 83, 104, 42, 167, 104
        })]
        protected internal ControlManager(Control[] controls) {
            this.controlList = new java.util.ArrayList();
            this.selectedIndex = -1;
            this.changeSupport = new java.beans.PropertyChangeSupport(this);
            int i = 0;
            while (i < controls.Length) {
                // addSilent is used so that construction fires no ADD events.
                addSilent(controls[i]);
                i++;
            }
            // The first entry becomes selected without calling select() or firing SELECTED.
            this.selectedIndex = 0;
        }

        [LineNumberTable(213)]
        public bool contains(Control control) {
            return indexOf(control) != -1;
        }

        [LineNumberTable(new byte[] {
            159, 87, 130, 106, 131
        })]
        public Control getSelected() {
            if (this.selectedIndex == -1) {
                return null;
            }
            return getControl(this.selectedIndex);
        }

        [LineNumberTable(new byte[] {
            159, 70, 66, 107, 130, 104, 111
        })]
        public void add(Control control) {
            // Adding a control that is already present does nothing and fires nothing.
            if (indexOf(control) != -1) {
                return;
            }
            addSilent(control);
            firePropertyChange(PROPERTY_ADD, control);
        }

        [LineNumberTable(new byte[] {
            159, 67, 162, 107, 130, 105, 117
        })]
        public void add(int index, Control control) {
            if (indexOf(control) != -1) {
                return;
            }
            addSilent(index, control);
            // The insert position reaches listeners as the event's old value.
            firePropertyChange(PROPERTY_ADD, control, new java.lang.Integer(index));
        }

        [LineNumberTable(new byte[] {
            159, 62, 66, 107, 163, 141, 109, 36, 
            3
        })]
        public Control remove(Control control) {
            if (indexOf(control) == -1) {
                return null;
            }
            // The finally block sends REMOVE even if removeSilent throws.
            try {
                return removeSilent(control);
            }
            finally {
                firePropertyChange(PROPERTY_REMOVE, control);
            }
        }

        [LineNumberTable(new byte[] {
            159, 58, 162, 111
        })]
        public void addPropertyChangeListener(java.beans.PropertyChangeListener listener) {
            this.changeSupport.addPropertyChangeListener(listener);
        }

        [LineNumberTable(new byte[] {
            159, 55, 130, 143
        })]
        public void removePropertyChangeListener(java.beans.PropertyChangeListener listener) {
            this.changeSupport.removePropertyChangeListener(listener);
        }

        [LineNumberTable(new byte[] {
            159, 53, 130, 109, 113, 46, 167, 127, 
            6, 105, 99, 110
        })]
        public virtual void removeAllListenerReferences() {
            // Listeners are removed from a snapshot array, not from the live collection.
            java.beans.PropertyChangeListener[] propertyChangeListeners = this.changeSupport.getPropertyChangeListeners();
            java.beans.PropertyChangeListener[] listenerArr = propertyChangeListeners;
            int length = listenerArr.Length;
            int i = 0;
            while (i < length) {
                java.beans.PropertyChangeListener propertyChangeListener = listenerArr[i];
                this.changeSupport.removePropertyChangeListener(propertyChangeListener);
                i++;
            }
            // Each control is detached from this manager before the list is emptied; selectedIndex
            // is left as it is.
            java.util.Iterator it = this.controlList.iterator();
            while (it.hasNext()) {
                Control control = (Control) it.next();
                control.removePropertyChangeListener(this);
            }
            this.controlList.clear();
        }

        [LineNumberTable(new byte[] {
            159, 33, 130, 118, 104, 105, 104, 105, 
            100, 106, 130, 127, 6, 107, 112, 111, 
            130, 223, 6, 115, 115, 105, 147, 162, 115, 
            115, 105, 179, 130, 115, 115, 104, 149, 130, 
            115, 115, 105, 147, 194, 115, 142, 101, 141, 138, 
            111, 144, 209, 118, 105, 115, 106, 106, 107, 101, 
            108, 162, 108, 113, 113, 226, 69, 127, 3, 112
        })]
        public virtual void propertyChange(java.beans.PropertyChangeEvent evtReceived) {
            // Selection requests may name the target control by string or pass the Control itself.
            if (evtReceived.getPropertyName().Equals(PROPERTY_SELECTED)) {
                Object newValue = evtReceived.getNewValue();
                if (newValue is String) {
                    String str = (String) newValue;
                    Control control = getControl(str);
                    if (control != null) {
                        setSelected(control);
                        return;
                    }
                    // An unknown target is only printed, and the event then falls through to the
                    // generic forwarding at the end.
                    java.lang.System.@out.println(new java.lang.StringBuilder().append("Control not found: ").append(str).toString());
                }
                else if ((newValue is Control)) {
                    if (indexOf((Control) newValue) != -1) {
                        setSelected((Control) newValue);
                        return;
                    }
                    java.lang.System.@out.println(new java.lang.StringBuilder().append("Control index not found: ").append(newValue).toString());
                }
            }
            // COMMIT/FIRE runs commit() and, on success, asks listeners to close with CLOSE/FIRE.
            // Other COMMIT values, such as ENABLE or DISABLE, are forwarded.
            if (evtReceived.getPropertyName().Equals(PROPERTY_COMMIT) && VALUE_FIRE.Equals(evtReceived.getNewValue())) {
                if (commit()) {
                    firePropertyChange(PROPERTY_CLOSE, VALUE_FIRE);
                }
                return;
            }
            // ROLLBACK events always stop here and are never forwarded.
            if (evtReceived.getPropertyName().Equals(PROPERTY_ROLLBACK)) {
                if (VALUE_FIRE.Equals(evtReceived.getNewValue()) && rollback()) {
                    firePropertyChange(PROPERTY_CLOSE, VALUE_FIRE);
                }
                return;
            }
            // HELP/FIRE is answered with help()'s text as the new value and the incoming old value
            // as info; HELP events are never forwarded.
            if (evtReceived.getPropertyName().Equals(PROPERTY_HELP)) {
                if (VALUE_FIRE.Equals(evtReceived.getNewValue())) {
                    firePropertyChange(PROPERTY_HELP, help(), evtReceived.getOldValue());
                }
                return;
            }
            // A successful apply() is announced to this manager's listeners as APPLY/FIRE.
            if (evtReceived.getPropertyName().Equals(PROPERTY_APPLY) && VALUE_FIRE.Equals(evtReceived.getNewValue())) {
                if (apply()) {
                    firePropertyChange(PROPERTY_APPLY, VALUE_FIRE);
                }
                return;
            }
            if (evtReceived.getPropertyName().Equals(PROPERTY_VERIFY)) {
                // The new value must be a Control or null; a null value makes the manager verify
                // the whole set instead of one control.
                Control control2 = (Control) evtReceived.getNewValue();
                Message Message = null;
                if (control2 != null) {
                    Message = control2.verify(false);
                }
                else {
                    Message = verify(false);
                }
                // A missing message, or one of type -1, is reported as Message.NONE. VERIFY has no
                // return, so the event is also forwarded below.
                if ((Message != null) && (Message.getType() != -1)) {
                    firePropertyChange(PROPERTY_STATUS, Message);
                }
                else {
                    firePropertyChange(PROPERTY_STATUS, Message.NONE);
                }
            }
            // For ENABLE, the old value carries the Boolean flag and the new value names the
            // target by string or by instance.
            if (evtReceived.getPropertyName().Equals("ENABLE")) {
                Object newValue = evtReceived.getNewValue();
                bool enabled = ((java.lang.Boolean) evtReceived.getOldValue()).booleanValue();
                if (newValue is String) {
                    String str = (String) newValue;
                    Control control = getControl(str);
                    if (control != null) {
                        control.setControlEnabled(enabled);
                        return;
                    }
                }
                else if ((newValue is Control) && indexOf((Control) newValue) != -1) {
                    ((Control) newValue).setControlEnabled(enabled);
                    return;
                }
            }
            // Any event not consumed above is re-fired with this manager as source, a null old
            // value and a resolved new value.
            java.beans.PropertyChangeEvent event1 = new java.beans.PropertyChangeEvent(this, evtReceived.getPropertyName(), null, resolveValue(evtReceived.getPropertyName(), evtReceived.getNewValue()));
            this.changeSupport.firePropertyChange(event1);
        }
    }
}
