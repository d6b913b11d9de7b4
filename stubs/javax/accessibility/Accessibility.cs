// Stand-in for javax.accessibility: Accessible and AccessibleContext keep their name, description and parent; no assistive technology is attached.
namespace javax.accessibility
{
    public partial interface Accessible { AccessibleContext getAccessibleContext(); }

    public abstract partial class AccessibleContext : java.lang.Object
    {
        public const string ACCESSIBLE_NAME_PROPERTY = "AccessibleName", ACCESSIBLE_DESCRIPTION_PROPERTY = "AccessibleDescription", ACCESSIBLE_STATE_PROPERTY = "AccessibleState",
            ACCESSIBLE_VALUE_PROPERTY = "AccessibleValue", ACCESSIBLE_SELECTION_PROPERTY = "AccessibleSelection", ACCESSIBLE_CARET_PROPERTY = "AccessibleCaret",
            ACCESSIBLE_VISIBLE_DATA_PROPERTY = "AccessibleVisibleData", ACCESSIBLE_CHILD_PROPERTY = "AccessibleChild", ACCESSIBLE_TEXT_PROPERTY = "AccessibleText";
        protected Accessible accessibleParent;
        protected string accessibleName, accessibleDescription;
        private java.beans.PropertyChangeSupport pcs;
        protected AccessibleContext() { }
        public virtual string getAccessibleName() => accessibleName;
        public virtual void setAccessibleName(string s) { var old = accessibleName; accessibleName = s; firePropertyChange(ACCESSIBLE_NAME_PROPERTY, old, s); }
        public virtual string getAccessibleDescription() => accessibleDescription;
        public virtual void setAccessibleDescription(string s) { var old = accessibleDescription; accessibleDescription = s; firePropertyChange(ACCESSIBLE_DESCRIPTION_PROPERTY, old, s); }
        public virtual Accessible getAccessibleParent() => accessibleParent;
        public virtual void setAccessibleParent(Accessible a) => accessibleParent = a;
        /// <summary>
        /// The real AccessibleContext also declares abstract getAccessibleRole and
        /// getAccessibleStateSet. This stub lacks them, so subclasses here need not supply a role
        /// or a state set.
        /// </summary>
        public abstract int getAccessibleIndexInParent();
        public abstract int getAccessibleChildrenCount();
        public abstract Accessible getAccessibleChild(int i);
        public abstract java.util.Locale getLocale();
        public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener l) => (pcs ??= new java.beans.PropertyChangeSupport(this)).addPropertyChangeListener(l);
        public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener l) => pcs?.removePropertyChangeListener(l);
        public virtual void firePropertyChange(string propertyName, object oldValue, object newValue) => pcs?.firePropertyChange(propertyName, oldValue, newValue);
    }
}
