// Stand-in for the javax.swing data models: list, combo box, list selection, bounded range and spinner models (real data, events fired).
using global::System.Collections.Generic;
using javax.swing.@event;

namespace javax.swing
{
    public partial interface ListModel
    {
        int getSize();
        object getElementAt(int index);
        void addListDataListener(ListDataListener l);
        void removeListDataListener(ListDataListener l);
    }

    public partial interface ComboBoxModel : ListModel
    {
        void setSelectedItem(object anItem);
        object getSelectedItem();
    }

    public partial interface MutableComboBoxModel : ComboBoxModel
    {
        void addElement(object item);
        void removeElement(object obj);
        void insertElementAt(object item, int index);
        void removeElementAt(int index);
    }

    public abstract partial class AbstractListModel : java.lang.Object, ListModel, java.io.Serializable.__Interface
    {
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// Registered listeners are kept only in this private list, so the protected listenerList
        /// above always stays empty in this stub. In Swing, listeners are stored in listenerList,
        /// so a subclass that reads listenerList sees them.
        /// </summary>
        private readonly List<ListDataListener> listeners = new List<ListDataListener>();

        public abstract int getSize();
        public abstract object getElementAt(int index);
        public virtual void addListDataListener(ListDataListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeListDataListener(ListDataListener l) => listeners.Remove(l);
        public virtual ListDataListener[] getListDataListeners() => listeners.ToArray();
        protected virtual void fireContentsChanged(object source, int index0, int index1)
        {
            var e = new ListDataEvent(source, ListDataEvent.CONTENTS_CHANGED, index0, index1);
            for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].contentsChanged(e);
        }
        protected virtual void fireIntervalAdded(object source, int index0, int index1)
        {
            var e = new ListDataEvent(source, ListDataEvent.INTERVAL_ADDED, index0, index1);
            for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].intervalAdded(e);
        }
        protected virtual void fireIntervalRemoved(object source, int index0, int index1)
        {
            var e = new ListDataEvent(source, ListDataEvent.INTERVAL_REMOVED, index0, index1);
            for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].intervalRemoved(e);
        }
    }

    public partial class DefaultListModel : AbstractListModel
    {
        private readonly List<object> delegate_ = new List<object>();

        private void Check(int index, int size) { if (index < 0 || index >= size) throw new java.lang.ArrayIndexOutOfBoundsException(index + " >= " + size); }
        public override int getSize() => delegate_.Count;
        public override object getElementAt(int index) { Check(index, delegate_.Count); return delegate_[index]; }
        public virtual void copyInto(object[] anArray) => delegate_.CopyTo(anArray, 0);
        public virtual void trimToSize() => delegate_.TrimExcess();
        public virtual void ensureCapacity(int minCapacity) { if (delegate_.Capacity < minCapacity) delegate_.Capacity = minCapacity; }
        public virtual void setSize(int newSize)
        {
            int oldSize = delegate_.Count;
            while (delegate_.Count > newSize) delegate_.RemoveAt(delegate_.Count - 1);
            while (delegate_.Count < newSize) delegate_.Add(null);
            if (oldSize > newSize) fireIntervalRemoved(this, newSize, oldSize - 1);
            else if (oldSize < newSize) fireIntervalAdded(this, oldSize, newSize - 1);
        }
        public virtual int capacity() => delegate_.Capacity;
        public virtual int size() => delegate_.Count;
        public virtual bool isEmpty() => delegate_.Count == 0;
        public virtual java.util.Enumeration elements() => new ListEnumeration(delegate_);
        public virtual bool contains(object elem) => indexOf(elem) >= 0;
        public virtual int indexOf(object elem) => indexOf(elem, 0);
        public virtual int indexOf(object elem, int index)
        {
            for (int i = index; i < delegate_.Count; i++) if (JavaEquality.Instance.Equals(elem, delegate_[i])) return i;
            return -1;
        }
        public virtual int lastIndexOf(object elem) => lastIndexOf(elem, delegate_.Count - 1);
        public virtual int lastIndexOf(object elem, int index)
        {
            for (int i = index; i >= 0; i--) if (JavaEquality.Instance.Equals(elem, delegate_[i])) return i;
            return -1;
        }
        public virtual object elementAt(int index) => getElementAt(index);
        public virtual object firstElement() => delegate_.Count > 0 ? delegate_[0] : throw new java.util.NoSuchElementException();
        public virtual object lastElement() => delegate_.Count > 0 ? delegate_[delegate_.Count - 1] : throw new java.util.NoSuchElementException();
        public virtual void setElementAt(object element, int index) { Check(index, delegate_.Count); delegate_[index] = element; fireContentsChanged(this, index, index); }
        public virtual void removeElementAt(int index) { Check(index, delegate_.Count); delegate_.RemoveAt(index); fireIntervalRemoved(this, index, index); }
        public virtual void insertElementAt(object element, int index) { Check(index, delegate_.Count + 1); delegate_.Insert(index, element); fireIntervalAdded(this, index, index); }
        public virtual void addElement(object element) { int index = delegate_.Count; delegate_.Add(element); fireIntervalAdded(this, index, index); }
        public virtual bool removeElement(object obj)
        {
            int index = indexOf(obj);
            if (index >= 0) { delegate_.RemoveAt(index); fireIntervalRemoved(this, index, index); return true; }
            return false;
        }
        public virtual void removeAllElements()
        {
            int index1 = delegate_.Count - 1;
            delegate_.Clear();
            if (index1 >= 0) fireIntervalRemoved(this, 0, index1);
        }
        public override string toString() => "[" + string.Join(", ", delegate_.ConvertAll(o => o == null ? "null" : java.lang.Object.instancehelper_toString(o))) + "]";
        public virtual object[] toArray() => delegate_.ToArray();
        public virtual object get(int index) => getElementAt(index);
        public virtual object set(int index, object element) { object rv = getElementAt(index); delegate_[index] = element; fireContentsChanged(this, index, index); return rv; }
        public virtual void add(int index, object element) => insertElementAt(element, index);
        public virtual object remove(int index) { object rv = getElementAt(index); delegate_.RemoveAt(index); fireIntervalRemoved(this, index, index); return rv; }
        public virtual void clear() => removeAllElements();
        public virtual void removeRange(int fromIndex, int toIndex)
        {
            if (fromIndex > toIndex) throw new java.lang.IllegalArgumentException("fromIndex must be <= toIndex");
            delegate_.RemoveRange(fromIndex, toIndex - fromIndex + 1);
            fireIntervalRemoved(this, fromIndex, toIndex);
        }
    }

    public partial class DefaultComboBoxModel : AbstractListModel, MutableComboBoxModel
    {
        private readonly List<object> objects = new List<object>();
        private object selectedObject;

        public DefaultComboBoxModel() { }
        public DefaultComboBoxModel(object[] items)
        {
            objects.AddRange(items);
            if (getSize() > 0) selectedObject = getElementAt(0);
        }
        public DefaultComboBoxModel(java.util.Vector v)
        {
            // The vector's elements are copied into a private list in this stub, so later changes
            // to the vector do not reach the model. Swing's DefaultComboBoxModel uses the passed
            // Vector itself as its storage.
            for (int i = 0; i < v.size(); i++) objects.Add(v.get(i));
            if (getSize() > 0) selectedObject = getElementAt(0);
        }

        public virtual void setSelectedItem(object anObject)
        {
            if ((selectedObject != null && !JavaEquality.Instance.Equals(selectedObject, anObject)) || (selectedObject == null && anObject != null))
            {
                selectedObject = anObject;
                fireContentsChanged(this, -1, -1);
            }
        }
        public virtual object getSelectedItem() => selectedObject;
        public override int getSize() => objects.Count;
        public override object getElementAt(int index) => index >= 0 && index < objects.Count ? objects[index] : null;
        public virtual int getIndexOf(object anObject) => objects.FindIndex(o => JavaEquality.Instance.Equals(o, anObject));
        public virtual void addElement(object anObject)
        {
            objects.Add(anObject);
            fireIntervalAdded(this, objects.Count - 1, objects.Count - 1);
            if (objects.Count == 1 && selectedObject == null && anObject != null) setSelectedItem(anObject);
        }
        public virtual void insertElementAt(object anObject, int index)
        {
            objects.Insert(index, anObject);
            fireIntervalAdded(this, index, index);
        }
        public virtual void removeElementAt(int index)
        {
            if (getElementAt(index) == selectedObject)
                setSelectedItem(index == 0 ? (getSize() == 1 ? null : getElementAt(index + 1)) : getElementAt(index - 1));
            objects.RemoveAt(index);
            fireIntervalRemoved(this, index, index);
        }
        public virtual void removeElement(object anObject)
        {
            int index = getIndexOf(anObject);
            if (index != -1) removeElementAt(index);
        }
        public virtual void removeAllElements()
        {
            if (objects.Count > 0)
            {
                int lastIndex = objects.Count - 1;
                objects.Clear();
                selectedObject = null;
                fireIntervalRemoved(this, 0, lastIndex);
            }
            else selectedObject = null;
        }
    }

    public partial interface ListSelectionModel
    {
        void setSelectionInterval(int index0, int index1);
        void addSelectionInterval(int index0, int index1);
        void removeSelectionInterval(int index0, int index1);
        int getMinSelectionIndex();
        int getMaxSelectionIndex();
        bool isSelectedIndex(int index);
        int getAnchorSelectionIndex();
        void setAnchorSelectionIndex(int index);
        int getLeadSelectionIndex();
        void setLeadSelectionIndex(int index);
        void clearSelection();
        bool isSelectionEmpty();
        void insertIndexInterval(int index, int length, bool before);
        void removeIndexInterval(int index0, int index1);
        void setValueIsAdjusting(bool valueIsAdjusting);
        bool getValueIsAdjusting();
        void setSelectionMode(int selectionMode);
        int getSelectionMode();
        void addListSelectionListener(ListSelectionListener x);
        void removeListSelectionListener(ListSelectionListener x);

        public static class __Fields
        {
            public const int SINGLE_SELECTION = 0, SINGLE_INTERVAL_SELECTION = 1, MULTIPLE_INTERVAL_SELECTION = 2;
        }
    }

    public partial class DefaultListSelectionModel : java.lang.Object, ListSelectionModel, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const int SINGLE_SELECTION = 0, SINGLE_INTERVAL_SELECTION = 1, MULTIPLE_INTERVAL_SELECTION = 2;
        private SortedSet<int> value = new SortedSet<int>();
        private int selectionMode = MULTIPLE_INTERVAL_SELECTION;
        private int anchorIndex = -1, leadIndex = -1;
        private bool isAdjusting;
        private int firstChanged = int.MaxValue, lastChanged = -1;
        private List<ListSelectionListener> listeners = new List<ListSelectionListener>();
        protected bool leadAnchorNotificationEnabled = true;

        public virtual int getMinSelectionIndex() => value.Count == 0 ? -1 : value.Min;
        public virtual int getMaxSelectionIndex() => value.Count == 0 ? -1 : value.Max;
        public virtual bool getValueIsAdjusting() => isAdjusting;
        public virtual int getSelectionMode() => selectionMode;
        public virtual void setSelectionMode(int selectionMode)
        {
            if (selectionMode < 0 || selectionMode > 2) throw new java.lang.IllegalArgumentException("invalid selectionMode");
            this.selectionMode = selectionMode;
        }
        public virtual bool isSelectedIndex(int index) => value.Contains(index);
        public virtual bool isSelectionEmpty() => value.Count == 0;
        public virtual void addListSelectionListener(ListSelectionListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeListSelectionListener(ListSelectionListener l) => listeners.Remove(l);
        public virtual ListSelectionListener[] getListSelectionListeners() => listeners.ToArray();
        protected virtual void fireValueChanged(bool isAdjusting)
        {
            if (lastChanged == -1) return;
            int o = firstChanged, l = lastChanged;
            firstChanged = int.MaxValue; lastChanged = -1;
            fireValueChanged(o, l, isAdjusting);
        }
        protected virtual void fireValueChanged(int firstIndex, int lastIndex) => fireValueChanged(firstIndex, lastIndex, getValueIsAdjusting());
        protected virtual void fireValueChanged(int firstIndex, int lastIndex, bool isAdjusting)
        {
            var e = new ListSelectionEvent(this, firstIndex, lastIndex, isAdjusting);
            for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].valueChanged(e);
        }
        private void Changed(int a, int b)
        {
            firstChanged = global::System.Math.Min(firstChanged, global::System.Math.Min(a, b));
            lastChanged = global::System.Math.Max(lastChanged, global::System.Math.Max(a, b));
        }
        private void Set(int i) { if (value.Add(i)) Changed(i, i); }
        private void Clear(int i) { if (value.Remove(i)) Changed(i, i); }
        private void Done() { if (!isAdjusting) fireValueChanged(false); }
        private void UpdateLeadAnchor(int anchor, int lead)
        {
            if (leadAnchorNotificationEnabled)
            {
                if (anchorIndex != anchor) { if (anchorIndex != -1) Changed(anchorIndex, anchorIndex); if (anchor != -1) Changed(anchor, anchor); }
                if (leadIndex != lead) { if (leadIndex != -1) Changed(leadIndex, leadIndex); if (lead != -1) Changed(lead, lead); }
            }
            anchorIndex = anchor; leadIndex = lead;
        }
        public virtual void clearSelection()
        {
            foreach (int i in new List<int>(value)) Clear(i);
            Done();
        }
        public virtual void setSelectionInterval(int index0, int index1)
        {
            if (index0 == -1 || index1 == -1) return;
            if (selectionMode == SINGLE_SELECTION) index0 = index1;
            UpdateLeadAnchor(index0, index1);
            int lo = global::System.Math.Min(index0, index1), hi = global::System.Math.Max(index0, index1);
            foreach (int i in new List<int>(value)) if (i < lo || i > hi) Clear(i);
            for (int i = lo; i <= hi; i++) Set(i);
            Done();
        }
        public virtual void addSelectionInterval(int index0, int index1)
        {
            if (index0 == -1 || index1 == -1) return;
            if (selectionMode == SINGLE_SELECTION) { setSelectionInterval(index0, index1); return; }
            if (selectionMode == SINGLE_INTERVAL_SELECTION && value.Count > 0 && (global::System.Math.Min(index0, index1) > getMaxSelectionIndex() + 1 || global::System.Math.Max(index0, index1) < getMinSelectionIndex() - 1))
            { setSelectionInterval(index0, index1); return; }
            UpdateLeadAnchor(index0, index1);
            for (int i = global::System.Math.Min(index0, index1); i <= global::System.Math.Max(index0, index1); i++) Set(i);
            Done();
        }
        public virtual void removeSelectionInterval(int index0, int index1)
        {
            // In this stub, only the given range is cleared in every selection mode, so removing
            // from the middle of a single interval leaves two intervals. Swing instead extends the
            // cleared range to the end of the selection when the mode is not
            // MULTIPLE_INTERVAL_SELECTION.
            if (index0 == -1 || index1 == -1) return;
            UpdateLeadAnchor(index0, index1);
            for (int i = global::System.Math.Min(index0, index1); i <= global::System.Math.Max(index0, index1); i++) Clear(i);
            Done();
        }
        public virtual void insertIndexInterval(int index, int length, bool before)
        {
            int insMinIndex = before ? index : index + 1;
            // This stub copies the selected state of the row at index onto the inserted rows in
            // every mode. Swing does this only outside SINGLE_SELECTION mode and leaves inserted
            // rows unselected there.
            bool setInserted = value.Contains(index);
            var shifted = new SortedSet<int>();
            foreach (int i in value) shifted.Add(i >= insMinIndex ? i + length : i);
            if (setInserted) for (int i = insMinIndex; i < insMinIndex + length; i++) shifted.Add(i);
            // Only the selected indexes are shifted in this stub; the anchor and lead stay where
            // they were. Swing also moves the anchor and lead past the inserted rows.
            value = shifted;
            Changed(insMinIndex, insMinIndex + length + (value.Count > 0 ? value.Max : 0));
            Done();
        }
        public virtual void removeIndexInterval(int index0, int index1)
        {
            int rmMinIndex = global::System.Math.Min(index0, index1), rmMaxIndex = global::System.Math.Max(index0, index1), gapLength = rmMaxIndex - rmMinIndex + 1;
            var shifted = new SortedSet<int>();
            int oldMax = getMaxSelectionIndex();
            foreach (int i in value) { if (i < rmMinIndex) shifted.Add(i); else if (i > rmMaxIndex) shifted.Add(i - gapLength); }
            // The anchor and lead are not adjusted for the removed rows in this stub. Swing shifts
            // them or moves them into range after removing an interval.
            value = shifted;
            if (oldMax >= rmMinIndex) Changed(rmMinIndex, oldMax);
            Done();
        }
        public virtual void setValueIsAdjusting(bool isAdjusting)
        {
            if (isAdjusting != this.isAdjusting) { this.isAdjusting = isAdjusting; fireValueChanged(isAdjusting); }
        }
        public virtual int getAnchorSelectionIndex() => anchorIndex;
        public virtual int getLeadSelectionIndex() => leadIndex;
        public virtual void setAnchorSelectionIndex(int anchorIndex) { UpdateLeadAnchor(anchorIndex, leadIndex); Done(); }
        /// <summary>
        /// In this stub, only the lead index moves and the selection is left as it is. Swing's
        /// setLeadSelectionIndex also changes the selection between the anchor and the new lead,
        /// based on whether the anchor is selected.
        /// </summary>
        public virtual void setLeadSelectionIndex(int leadIndex) { UpdateLeadAnchor(anchorIndex, leadIndex); Done(); }
        public virtual void setLeadAnchorNotificationEnabled(bool flag) => leadAnchorNotificationEnabled = flag;
        public virtual bool isLeadAnchorNotificationEnabled() => leadAnchorNotificationEnabled;
        public override object clone()
        {
            var clone = (DefaultListSelectionModel)MemberwiseClone();
            clone.value = new SortedSet<int>(value);
            clone.listeners = new List<ListSelectionListener>();
            return clone;
        }
        public override string toString() => base.toString() + " " + (getValueIsAdjusting() ? "~" : "=") + "{" + string.Join(", ", value) + "}";
    }

    public partial interface BoundedRangeModel
    {
        int getMinimum();
        void setMinimum(int newMinimum);
        int getMaximum();
        void setMaximum(int newMaximum);
        int getValue();
        void setValue(int newValue);
        void setValueIsAdjusting(bool b);
        bool getValueIsAdjusting();
        int getExtent();
        void setExtent(int newExtent);
        void setRangeProperties(int value, int extent, int min, int max, bool adjusting);
        void addChangeListener(ChangeListener x);
        void removeChangeListener(ChangeListener x);
    }

    public partial class DefaultBoundedRangeModel : java.lang.Object, BoundedRangeModel, java.io.Serializable.__Interface
    {
        [global::System.NonSerialized] protected ChangeEvent changeEvent;
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// As in AbstractListModel, this stub keeps listeners in this private list only, so the
        /// protected listenerList stays empty. Swing's fireStateChanged walks listenerList instead.
        /// </summary>
        private readonly List<ChangeListener> listeners = new List<ChangeListener>();
        private int value, extent, min, max = 100;
        private bool isAdjusting;

        public DefaultBoundedRangeModel() { }
        protected DefaultBoundedRangeModel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public DefaultBoundedRangeModel(int value, int extent, int min, int max)
        {
            if (max >= min && value >= min && value + extent >= value && value + extent <= max)
            { this.value = value; this.extent = extent; this.min = min; this.max = max; }
            else throw new java.lang.IllegalArgumentException("invalid range properties");
        }
        public virtual int getValue() => value;
        public virtual int getExtent() => extent;
        public virtual int getMinimum() => min;
        public virtual int getMaximum() => max;
        public virtual void setValue(int n)
        {
            n = global::System.Math.Min(n, int.MaxValue - extent);
            int newValue = global::System.Math.Max(n, min);
            if (newValue + extent > max) newValue = max - extent;
            setRangeProperties(newValue, extent, min, max, isAdjusting);
        }
        public virtual void setExtent(int n)
        {
            int newExtent = global::System.Math.Max(0, n);
            if (value + newExtent > max) newExtent = max - value;
            setRangeProperties(value, newExtent, min, max, isAdjusting);
        }
        public virtual void setMinimum(int n)
        {
            int newMax = global::System.Math.Max(n, max), newValue = global::System.Math.Max(n, value), newExtent = global::System.Math.Min(newMax - newValue, extent);
            setRangeProperties(newValue, newExtent, n, newMax, isAdjusting);
        }
        public virtual void setMaximum(int n)
        {
            int newMin = global::System.Math.Min(n, min), newExtent = global::System.Math.Min(n - newMin, extent), newValue = global::System.Math.Min(n - newExtent, value);
            setRangeProperties(newValue, newExtent, newMin, n, isAdjusting);
        }
        public virtual void setValueIsAdjusting(bool b) => setRangeProperties(value, extent, min, max, b);
        public virtual bool getValueIsAdjusting() => isAdjusting;
        public virtual void setRangeProperties(int newValue, int newExtent, int newMin, int newMax, bool adjusting)
        {
            if (newMin > newMax) newMin = newMax;
            if (newValue > newMax) newMax = newValue;
            if (newValue < newMin) newMin = newValue;
            if (((long)newExtent + newValue) > newMax) newExtent = newMax - newValue;
            if (newExtent < 0) newExtent = 0;
            bool isChange = newValue != value || newExtent != extent || newMin != min || newMax != max || adjusting != isAdjusting;
            if (isChange)
            {
                value = newValue; extent = newExtent; min = newMin; max = newMax; isAdjusting = adjusting;
                fireStateChanged();
            }
        }
        public virtual void addChangeListener(ChangeListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeChangeListener(ChangeListener l) => listeners.Remove(l);
        public virtual ChangeListener[] getChangeListeners() => listeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = listeners.Count - 1; i >= 0; i--) { changeEvent ??= new ChangeEvent(this); listeners[i].stateChanged(changeEvent); }
        }
        public override string toString() => GetType().FullName + "[value=" + value + ", extent=" + extent + ", min=" + min + ", max=" + max + ", adj=" + (isAdjusting ? "true" : "false") + "]";
    }

    public partial interface SpinnerModel
    {
        object getValue();
        void setValue(object value);
        object getNextValue();
        object getPreviousValue();
        void addChangeListener(ChangeListener l);
        void removeChangeListener(ChangeListener l);
    }

    public abstract partial class AbstractSpinnerModel : java.lang.Object, SpinnerModel, java.io.Serializable.__Interface
    {
        [global::System.NonSerialized] private ChangeEvent changeEvent;
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// Listeners live only in this private list, so listenerList stays empty in this stub,
        /// unlike Swing.
        /// </summary>
        private readonly List<ChangeListener> listeners = new List<ChangeListener>();
        public abstract object getValue();
        public abstract void setValue(object value);
        public abstract object getNextValue();
        public abstract object getPreviousValue();
        public virtual void addChangeListener(ChangeListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeChangeListener(ChangeListener l) => listeners.Remove(l);
        public virtual ChangeListener[] getChangeListeners() => listeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = listeners.Count - 1; i >= 0; i--) { changeEvent ??= new ChangeEvent(this); listeners[i].stateChanged(changeEvent); }
        }
    }

    public partial class SpinnerNumberModel : AbstractSpinnerModel
    {
        private java.lang.Number stepSize;
        private java.lang.Number value;
        private java.lang.Comparable minimum, maximum;

        public SpinnerNumberModel(java.lang.Number value, java.lang.Comparable minimum, java.lang.Comparable maximum, java.lang.Number stepSize)
        {
            if (value == null || stepSize == null) throw new java.lang.IllegalArgumentException("value and stepSize must be non-null");
            if (!((minimum == null || minimum.compareTo(value) <= 0) && (maximum == null || maximum.compareTo(value) >= 0)))
                throw new java.lang.IllegalArgumentException("(minimum <= value <= maximum) is false");
            this.value = value; this.minimum = minimum; this.maximum = maximum; this.stepSize = stepSize;
        }
        public SpinnerNumberModel(int value, int minimum, int maximum, int stepSize)
            : this(java.lang.Integer.valueOf(value), java.lang.Integer.valueOf(minimum), java.lang.Integer.valueOf(maximum), java.lang.Integer.valueOf(stepSize)) { }
        public SpinnerNumberModel(double value, double minimum, double maximum, double stepSize)
            : this(java.lang.Double.valueOf(value), java.lang.Double.valueOf(minimum), java.lang.Double.valueOf(maximum), java.lang.Double.valueOf(stepSize)) { }
        public SpinnerNumberModel() : this(java.lang.Integer.valueOf(0), null, null, java.lang.Integer.valueOf(1)) { }

        public virtual void setMinimum(java.lang.Comparable minimum) { if (!Equals(minimum, this.minimum)) { this.minimum = minimum; fireStateChanged(); } }
        public virtual java.lang.Comparable getMinimum() => minimum;
        public virtual void setMaximum(java.lang.Comparable maximum) { if (!Equals(maximum, this.maximum)) { this.maximum = maximum; fireStateChanged(); } }
        public virtual java.lang.Comparable getMaximum() => maximum;
        public virtual void setStepSize(java.lang.Number stepSize)
        {
            if (stepSize == null) throw new java.lang.IllegalArgumentException("null stepSize");
            if (!stepSize.equals(this.stepSize)) { this.stepSize = stepSize; fireStateChanged(); }
        }
        public virtual java.lang.Number getStepSize() => stepSize;
        private java.lang.Number incrValue(int dir)
        {
            java.lang.Number newValue;
            if (value is java.lang.Float || value is java.lang.Double)
            {
                double v = value.doubleValue() + stepSize.doubleValue() * dir;
                newValue = value is java.lang.Double ? java.lang.Double.valueOf(v) : java.lang.Float.valueOf((float)v);
            }
            else
            {
                long v = value.longValue() + stepSize.longValue() * dir;
                if (value is java.lang.Long) newValue = java.lang.Long.valueOf(v);
                else if (value is java.lang.Short) newValue = java.lang.Short.valueOf((short)v);
                else if (value is java.lang.Byte) newValue = java.lang.Byte.valueOf((byte)v);
                else newValue = java.lang.Integer.valueOf((int)v);
            }
            if (maximum != null && maximum.compareTo(newValue) < 0) return null;
            if (minimum != null && minimum.compareTo(newValue) > 0) return null;
            return newValue;
        }
        public override object getNextValue() => incrValue(+1);
        public override object getPreviousValue() => incrValue(-1);
        public virtual java.lang.Number getNumber() => value;
        public override object getValue() => value;
        public override void setValue(object value)
        {
            if (!(value is java.lang.Number n)) throw new java.lang.IllegalArgumentException("illegal value");
            if (!n.equals(this.value)) { this.value = n; fireStateChanged(); }
        }
    }

    public partial class SpinnerDateModel : AbstractSpinnerModel
    {
        private java.lang.Comparable start, end;
        private java.util.Date value;
        private int calendarField;

        public SpinnerDateModel(java.util.Date value, java.lang.Comparable start, java.lang.Comparable end, int calendarField)
        {
            // This stub checks only for a null value. Swing also throws IllegalArgumentException
            // when calendarField is not a valid Calendar field, or when start and end do not
            // bracket the value.
            if (value == null) throw new java.lang.IllegalArgumentException("value is null");
            this.value = value; this.start = start; this.end = end; this.calendarField = calendarField;
        }
        public SpinnerDateModel() : this(new java.util.Date(), null, null, 5) { }
        /// <summary>
        /// In this stub, this setter, setEnd and setCalendarField store the value and fire a change
        /// event every time, even when the value is equal to the current one. Swing fires only on a
        /// real change, and its setCalendarField also rejects invalid fields.
        /// </summary>
        public virtual void setStart(java.lang.Comparable start) { this.start = start; fireStateChanged(); }
        public virtual java.lang.Comparable getStart() => start;
        public virtual void setEnd(java.lang.Comparable end) { this.end = end; fireStateChanged(); }
        public virtual java.lang.Comparable getEnd() => end;
        public virtual void setCalendarField(int calendarField) { this.calendarField = calendarField; fireStateChanged(); }
        public virtual int getCalendarField() => calendarField;
        private java.util.Date Step(int dir)
        {
            var dt = global::System.DateTimeOffset.FromUnixTimeMilliseconds(value.getTime()).LocalDateTime;
            dt = calendarField switch
            {
                1 => dt.AddYears(dir),
                2 => dt.AddMonths(dir),
                3 or 4 => dt.AddDays(7 * dir),
                10 or 11 => dt.AddHours(dir),
                12 => dt.AddMinutes(dir),
                13 => dt.AddSeconds(dir),
                14 => dt.AddMilliseconds(dir),
                _ => dt.AddDays(dir)
            };
            var next = new java.util.Date(new global::System.DateTimeOffset(dt).ToUnixTimeMilliseconds());
            if (end != null && end.compareTo(next) < 0) return null;
            if (start != null && start.compareTo(next) > 0) return null;
            return next;
        }
        public override object getNextValue() => Step(+1);
        public override object getPreviousValue() => Step(-1);
        public virtual java.util.Date getDate() => (java.util.Date)value.clone();
        public override object getValue() => value.clone();
        public override void setValue(object value)
        {
            if (!(value is java.util.Date d)) throw new java.lang.IllegalArgumentException("illegal value");
            // The caller's Date object itself is stored in this stub, so mutating it later changes
            // the model without firing an event. Swing copies the time into its own Calendar.
            if (!d.equals(this.value)) { this.value = d; fireStateChanged(); }
        }
    }
}
