// Stand-in for java.beans property change support: PropertyChangeListener, PropertyChangeEvent, PropertyChangeSupport, and their vetoable forms.
using global::System.Collections.Generic;

namespace java.beans
{
    public partial interface PropertyChangeListener : java.util.EventListener { void propertyChange(PropertyChangeEvent evt); }
    public partial interface VetoableChangeListener : java.util.EventListener { void vetoableChange(PropertyChangeEvent evt); }

    public partial class PropertyChangeEvent : java.util.EventObject
    {
        private readonly string propertyName;
        private readonly object newValue, oldValue;
        private object propagationId;
        public PropertyChangeEvent(object source, string propertyName, object oldValue, object newValue) : base(source)
        { this.propertyName = propertyName; this.newValue = newValue; this.oldValue = oldValue; }
        public virtual string getPropertyName() => propertyName;
        public virtual object getNewValue() => newValue;
        public virtual object getOldValue() => oldValue;
        public virtual void setPropagationId(object propagationId) => this.propagationId = propagationId;
        public virtual object getPropagationId() => propagationId;
        public override string toString() => getClass().getName() + "[propertyName=" + propertyName + "; oldValue=" + java.lang.String.valueOf(oldValue) + "; newValue=" + java.lang.String.valueOf(newValue) + "; propagationId=" + java.lang.String.valueOf(propagationId) + "; source=" + java.lang.String.valueOf(getSource()) + "]";
    }

    public partial class IndexedPropertyChangeEvent : PropertyChangeEvent
    {
        private readonly int index;
        /// <summary>
        /// toString is not overridden here, so the index is left out of the text, which the JDK
        /// includes.
        /// </summary>
        public IndexedPropertyChangeEvent(object source, string propertyName, object oldValue, object newValue, int index) : base(source, propertyName, oldValue, newValue) { this.index = index; }
        public virtual int getIndex() => index;
    }

    public partial class PropertyChangeListenerProxy : java.util.EventListenerProxy, PropertyChangeListener
    {
        private readonly string propertyName;
        public PropertyChangeListenerProxy(string propertyName, PropertyChangeListener listener) : base(listener) { this.propertyName = propertyName; }
        public virtual void propertyChange(PropertyChangeEvent e) => ((PropertyChangeListener)getListener()).propertyChange(e);
        public virtual string getPropertyName() => propertyName;
    }

    public partial class PropertyChangeSupport : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly object source;
        private readonly List<PropertyChangeListener> all = new();
        private readonly Dictionary<string, List<PropertyChangeListener>> named = new();
        public PropertyChangeSupport(object sourceBean) { source = sourceBean ?? throw new java.lang.NullPointerException(); }
        public virtual void addPropertyChangeListener(PropertyChangeListener listener)
        {
            if (listener == null) return;
            if (listener is PropertyChangeListenerProxy p) { addPropertyChangeListener(p.getPropertyName(), (PropertyChangeListener)p.getListener()); return; }
            lock (this) all.Add(listener);
        }
        public virtual void removePropertyChangeListener(PropertyChangeListener listener)
        {
            if (listener == null) return;
            if (listener is PropertyChangeListenerProxy p) { removePropertyChangeListener(p.getPropertyName(), (PropertyChangeListener)p.getListener()); return; }
            lock (this) all.Remove(listener);
        }
        public virtual void addPropertyChangeListener(string propertyName, PropertyChangeListener listener)
        {
            if (listener == null || propertyName == null) return;
            lock (this) { if (!named.TryGetValue(propertyName, out var l)) named[propertyName] = l = new(); l.Add(listener); }
        }
        public virtual void removePropertyChangeListener(string propertyName, PropertyChangeListener listener)
        {
            if (listener == null || propertyName == null) return;
            lock (this) if (named.TryGetValue(propertyName, out var l)) l.Remove(listener);
        }
        public virtual PropertyChangeListener[] getPropertyChangeListeners()
        {
            lock (this)
            {
                var r = new List<PropertyChangeListener>(all);
                foreach (var kv in named) foreach (var l in kv.Value) r.Add(new PropertyChangeListenerProxy(kv.Key, l));
                return r.ToArray();
            }
        }
        public virtual PropertyChangeListener[] getPropertyChangeListeners(string propertyName)
        { lock (this) return propertyName != null && named.TryGetValue(propertyName, out var l) ? l.ToArray() : new PropertyChangeListener[0]; }
        public virtual bool hasListeners(string propertyName) { lock (this) return all.Count > 0 || (propertyName != null && named.TryGetValue(propertyName, out var l) && l.Count > 0); }
        public virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
        {
            if (oldValue == null || newValue == null || !java.lang.Object.instancehelper_equals(oldValue, newValue))
                firePropertyChange(new PropertyChangeEvent(source, propertyName, oldValue, newValue));
        }
        public virtual void firePropertyChange(string propertyName, int oldValue, int newValue) { if (oldValue != newValue) firePropertyChange(propertyName, java.lang.Integer.valueOf(oldValue), java.lang.Integer.valueOf(newValue)); }
        public virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue) { if (oldValue != newValue) firePropertyChange(propertyName, java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue)); }
        public virtual void firePropertyChange(PropertyChangeEvent evt)
        {
            object o = evt.getOldValue(), n = evt.getNewValue();
            if (o != null && n != null && java.lang.Object.instancehelper_equals(o, n)) return;
            PropertyChangeListener[] common, specific = null;
            lock (this)
            {
                common = all.ToArray();
                if (evt.getPropertyName() != null && named.TryGetValue(evt.getPropertyName(), out var l)) specific = l.ToArray();
            }
            foreach (var l in common) l.propertyChange(evt);
            if (specific != null) foreach (var l in specific) l.propertyChange(evt);
        }
        /// <summary>
        /// The JDK also has int and boolean overloads of this method, which this stub lacks.
        /// </summary>
        public virtual void fireIndexedPropertyChange(string propertyName, int index, object oldValue, object newValue)
        {
            if (oldValue == null || newValue == null || !java.lang.Object.instancehelper_equals(oldValue, newValue))
                firePropertyChange(new IndexedPropertyChangeEvent(source, propertyName, oldValue, newValue, index));
        }
    }

    public partial class PropertyVetoException : java.lang.Exception
    {
        private readonly PropertyChangeEvent evt;
        public PropertyVetoException(string mess, PropertyChangeEvent evt) : base(mess) { this.evt = evt; }
        public virtual PropertyChangeEvent getPropertyChangeEvent() => evt;
    }

    public partial class VetoableChangeSupport : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly object source;
        private readonly List<(string name, VetoableChangeListener l)> listeners = new();
        public VetoableChangeSupport(object sourceBean) { source = sourceBean ?? throw new java.lang.NullPointerException(); }
        /// <summary>
        /// A VetoableChangeListenerProxy is stored here as an unnamed listener, where the JDK
        /// unwraps it into a listener for its property.
        /// </summary>
        public virtual void addVetoableChangeListener(VetoableChangeListener listener) { if (listener != null) lock (this) listeners.Add((null, listener)); }
        public virtual void removeVetoableChangeListener(VetoableChangeListener listener) { lock (this) { int i = listeners.FindIndex(e => e.name == null && e.l == listener); if (i >= 0) listeners.RemoveAt(i); } }
        public virtual void addVetoableChangeListener(string propertyName, VetoableChangeListener listener) { if (listener != null && propertyName != null) lock (this) listeners.Add((propertyName, listener)); }
        public virtual void removeVetoableChangeListener(string propertyName, VetoableChangeListener listener) { lock (this) { int i = listeners.FindIndex(e => e.name == propertyName && e.l == listener); if (i >= 0) listeners.RemoveAt(i); } }
        /// <summary>
        /// Named listeners come back bare, without the VetoableChangeListenerProxy the JDK wraps
        /// them in, so their property names are lost.
        /// </summary>
        public virtual VetoableChangeListener[] getVetoableChangeListeners() { lock (this) return listeners.ConvertAll(e => e.l).ToArray(); }
        public virtual bool hasListeners(string propertyName) { lock (this) return listeners.Exists(e => e.name == null || e.name == propertyName); }
        public virtual void fireVetoableChange(string propertyName, object oldValue, object newValue)
        {
            if (oldValue == null || newValue == null || !java.lang.Object.instancehelper_equals(oldValue, newValue))
                fireVetoableChange(new PropertyChangeEvent(source, propertyName, oldValue, newValue));
        }
        public virtual void fireVetoableChange(string propertyName, int oldValue, int newValue) { if (oldValue != newValue) fireVetoableChange(propertyName, java.lang.Integer.valueOf(oldValue), java.lang.Integer.valueOf(newValue)); }
        public virtual void fireVetoableChange(string propertyName, bool oldValue, bool newValue) { if (oldValue != newValue) fireVetoableChange(propertyName, java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue)); }
        public virtual void fireVetoableChange(PropertyChangeEvent evt)
        {
            object o = evt.getOldValue(), n = evt.getNewValue();
            if (o != null && n != null && java.lang.Object.instancehelper_equals(o, n)) return;
            VetoableChangeListener[] ls;
            // Listeners run in registration order, with named and unnamed ones mixed, whereas the
            // JDK calls all unnamed listeners before the ones for the property.
            lock (this) ls = listeners.FindAll(e => e.name == null || e.name == evt.getPropertyName()).ConvertAll(e => e.l).ToArray();
            int current = 0;
            try { for (; current < ls.Length; current++) ls[current].vetoableChange(evt); }
            catch (PropertyVetoException veto)
            {
                var revert = new PropertyChangeEvent(source, evt.getPropertyName(), n, o);
                for (int i = 0; i < current; i++) try { ls[i].vetoableChange(revert); } catch (PropertyVetoException) { }
                throw veto;
            }
        }
    }
}
