// Stand-in for the relocated chart library's series base (cytanor.jfree.data.general.Series) and its change events.
using System;
using System.Collections.Generic;

namespace cytanor.jfree.data.general
{
    public partial interface SeriesChangeListener : java.util.EventListener { void seriesChanged(SeriesChangeEvent @event); }

    public partial class SeriesChangeEvent : java.util.EventObject
    {
        public SeriesChangeEvent(object source) : base(source) { }
    }

    [Serializable]
    public abstract partial class Series : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private IComparable key;
        private string description;
        private bool notify = true;
        [NonSerialized] private List<SeriesChangeListener> listeners = new();
        protected Series(IComparable key) : this(key, null) { }
        protected Series(IComparable key, string description) { this.key = key ?? throw new java.lang.IllegalArgumentException("Null 'key' argument."); this.description = description; }
        public virtual IComparable getKey() => key;
        public virtual void setKey(IComparable key) => this.key = key ?? throw new java.lang.IllegalArgumentException("Null 'key' argument.");
        public virtual string getDescription() => description;
        public virtual void setDescription(string d) => description = d;
        public virtual bool getNotify() => notify;
        public virtual void setNotify(bool n) { if (notify != n) { notify = n; fireSeriesChanged(); } }
        public virtual bool isEmpty() => getItemCount() == 0;
        public abstract int getItemCount();
        public virtual void addChangeListener(SeriesChangeListener l) => listeners.Add(l);
        public virtual void removeChangeListener(SeriesChangeListener l) => listeners.Remove(l);
        public virtual void fireSeriesChanged() { if (notify) notifyListeners(new SeriesChangeEvent(this)); }
        /// <summary>
        /// Listeners are called in the order they were added, while JFreeChart's Series calls them
        /// from the last added to the first.
        /// </summary>
        protected virtual void notifyListeners(SeriesChangeEvent e) { foreach (var l in listeners.ToArray()) l.seriesChanged(e); }
        public virtual object clone() { var c = (Series)MemberwiseClone(); c.listeners = new(); return c; }
    }
}
