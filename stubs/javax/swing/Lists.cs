// Stand-in for javax.swing lists and combo boxes: JList, JComboBox, cell renderers and editors (models and selection are real; nothing is drawn).
using global::System.Collections.Generic;

namespace javax.swing
{
    public partial interface ListCellRenderer
    {
        java.awt.Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus);
    }

    public partial class DefaultListCellRenderer : JLabel, ListCellRenderer, java.io.Serializable.__Interface
    {
        protected static border.Border noFocusBorder = new border.EmptyBorder(1, 1, 1, 1);
        public DefaultListCellRenderer() { setOpaque(true); setBorder(noFocusBorder); setName("List.cellRenderer"); }
        protected DefaultListCellRenderer(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual java.awt.Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus)
        {
            setComponentOrientation(list.getComponentOrientation());
            if (isSelected) { setBackground(list.getSelectionBackground()); setForeground(list.getSelectionForeground()); }
            else { setBackground(list.getBackground()); setForeground(list.getForeground()); }
            if (value is Icon icon) { setIcon(icon); setText(""); }
            else { setIcon(null); setText(value == null ? "" : java.lang.Object.instancehelper_toString(value)); }
            setEnabled(list.isEnabled());
            setFont(list.getFont());
            // cellHasFocus is ignored and the border is always the empty one, whereas Swing
            // switches to the look and feel's focus cell highlight border when the cell has focus.
            setBorder(noFocusBorder);
            return this;
        }
        /// <summary>
        /// Plain opacity in this stub; Swing's renderer reports itself as not opaque when its
        /// background matches the component behind the list.
        /// </summary>
        public override bool isOpaque() => base.isOpaque();
        public override void validate() { }
        public override void invalidate() { }
        public override void repaint() { }
        public override void revalidate() { }
        public override void repaint(long tm, int x, int y, int width, int height) { }

        public partial class UIResource : DefaultListCellRenderer, javax.swing.plaf.UIResource { }
    }

    public partial class JList : JComponent, Scrollable
    {
        public const int VERTICAL = 0, VERTICAL_WRAP = 1, HORIZONTAL_WRAP = 2;
        private ListModel dataModel;
        private ListSelectionModel selectionModel;
        private ListCellRenderer cellRenderer;
        private java.awt.Color selectionForeground, selectionBackground;
        private int fixedCellWidth = -1, fixedCellHeight = -1, visibleRowCount = 8, layoutOrientation;
        private object prototypeCellValue;
        private bool dragEnabled;
        private ListSelectionHandler selectionListener;
        private readonly List<javax.swing.@event.ListSelectionListener> selectionListeners = new List<javax.swing.@event.ListSelectionListener>();

        public JList(ListModel dataModel)
        {
            this.dataModel = dataModel ?? throw new java.lang.IllegalArgumentException("dataModel must be non null");
            selectionModel = createSelectionModel();
            setAutoscrolls(true);
            setOpaque(true);
            cellRenderer = new DefaultListCellRenderer();
            // No list UI is installed, so the selection colors stay null until set. In Swing, the
            // list UI fills them from the look and feel defaults.
            LookAndFeel.installColorsAndFont(this, "List.background", "List.foreground", "List.font"); // as the list's UI does
        }
        public JList(object[] listData) : this(new ArrayListModel(listData)) { }
        public JList(java.util.Vector listData) : this(new ArrayListModel(VectorToArray(listData))) { }
        public JList() : this(new ArrayListModel(new object[0])) { }
        protected JList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        internal static object[] VectorToArray(java.util.Vector v)
        {
            var a = new object[v.size()];
            for (int i = 0; i < a.Length; i++) a[i] = v.get(i);
            return a;
        }

        private sealed class ArrayListModel : AbstractListModel
        {
            private readonly object[] data;
            public ArrayListModel(object[] data) { this.data = data; }
            public override int getSize() => data.Length;
            public override object getElementAt(int i) => data[i];
        }

        public override string getUIClassID() => "ListUI";
        public new virtual javax.swing.plaf.ListUI getUI() => ui as javax.swing.plaf.ListUI;
        public virtual void setUI(javax.swing.plaf.ListUI ui) => base.setUI(ui);
        public virtual object getPrototypeCellValue() => prototypeCellValue;
        public virtual void setPrototypeCellValue(object prototypeCellValue) { var old = this.prototypeCellValue; this.prototypeCellValue = prototypeCellValue; firePropertyChange("prototypeCellValue", old, prototypeCellValue); }
        public virtual int getFixedCellWidth() => fixedCellWidth;
        public virtual void setFixedCellWidth(int width) { int old = fixedCellWidth; fixedCellWidth = width; firePropertyChange("fixedCellWidth", old, width); }
        public virtual int getFixedCellHeight() => fixedCellHeight;
        public virtual void setFixedCellHeight(int height) { int old = fixedCellHeight; fixedCellHeight = height; firePropertyChange("fixedCellHeight", old, height); }
        public virtual ListCellRenderer getCellRenderer() => cellRenderer;
        public virtual void setCellRenderer(ListCellRenderer cellRenderer) { var old = this.cellRenderer; this.cellRenderer = cellRenderer; firePropertyChange("cellRenderer", old, cellRenderer); }
        public virtual java.awt.Color getSelectionForeground() => selectionForeground;
        public virtual void setSelectionForeground(java.awt.Color c) { var old = selectionForeground; selectionForeground = c; firePropertyChange("selectionForeground", old, c); }
        public virtual java.awt.Color getSelectionBackground() => selectionBackground;
        public virtual void setSelectionBackground(java.awt.Color c) { var old = selectionBackground; selectionBackground = c; firePropertyChange("selectionBackground", old, c); }
        public virtual int getVisibleRowCount() => visibleRowCount;
        public virtual void setVisibleRowCount(int visibleRowCount) { int old = this.visibleRowCount; this.visibleRowCount = global::System.Math.Max(0, visibleRowCount); firePropertyChange("visibleRowCount", old, visibleRowCount); }
        public virtual int getLayoutOrientation() => layoutOrientation;
        /// <summary>
        /// Any value is stored here; Swing throws IllegalArgumentException for a value other than
        /// VERTICAL, VERTICAL_WRAP or HORIZONTAL_WRAP.
        /// </summary>
        public virtual void setLayoutOrientation(int layoutOrientation) { int old = this.layoutOrientation; this.layoutOrientation = layoutOrientation; firePropertyChange("layoutOrientation", old, layoutOrientation); }
        /// <summary>
        /// Visibility is not computed: this stub treats every row as visible, so a nonempty list
        /// gives 0 here and its last index below. Swing uses only the rows inside the visible
        /// rectangle.
        /// </summary>
        public virtual int getFirstVisibleIndex() => getModel().getSize() > 0 ? 0 : -1;
        public virtual int getLastVisibleIndex() => getModel().getSize() - 1;
        /// <summary>
        /// Does nothing in this stub; Swing scrolls the cell's bounds into view.
        /// </summary>
        public virtual void ensureIndexIsVisible(int index) { }
        public virtual void setDragEnabled(bool b) => dragEnabled = b;
        public virtual bool getDragEnabled() => dragEnabled;
        public virtual int getNextMatch(string prefix, int startIndex, javax.swing.text.Position.Bias bias)
        {
            ListModel model = getModel();
            int max = model.getSize();
            if (prefix == null) throw new java.lang.IllegalArgumentException();
            if (startIndex < 0 || startIndex >= max) throw new java.lang.IllegalArgumentException();
            prefix = prefix.ToUpperInvariant();
            int increment = bias == javax.swing.text.Position.Bias.Forward ? 1 : -1;
            int index = startIndex;
            do
            {
                object o = model.getElementAt(index);
                if (o != null)
                {
                    string s = o is string str ? str.ToUpperInvariant() : java.lang.Object.instancehelper_toString(o)?.ToUpperInvariant();
                    if (s != null && s.StartsWith(prefix, global::System.StringComparison.Ordinal)) return index;
                }
                index = (index + increment + max) % max;
            } while (index != startIndex);
            return -1;
        }
        /// <summary>
        /// Geometry here assumes one vertical column of rows that are fixedCellHeight high, or 16
        /// pixels when that is unset. x, the layout orientation and the renderer's sizes are
        /// ignored, while Swing asks the list UI. For y = 40 with no fixed height, 40 / 16 gives
        /// row 2, and a y below the last row gives the last index. indexToLocation and
        /// getCellBounds use the same rows.
        /// </summary>
        public virtual int locationToIndex(java.awt.Point location)
        {
            int h = fixedCellHeight > 0 ? fixedCellHeight : 16;
            int index = location.y / h;
            return index >= 0 && index < getModel().getSize() ? index : getModel().getSize() - 1;
        }
        public virtual java.awt.Point indexToLocation(int index) => index < 0 || index >= getModel().getSize() ? null : new java.awt.Point(0, index * (fixedCellHeight > 0 ? fixedCellHeight : 16));
        public virtual java.awt.Rectangle getCellBounds(int index0, int index1)
        {
            int h = fixedCellHeight > 0 ? fixedCellHeight : 16;
            int lo = global::System.Math.Min(index0, index1), hi = global::System.Math.Max(index0, index1);
            if (lo < 0 || hi >= getModel().getSize()) return null;
            return new java.awt.Rectangle(0, lo * h, getWidth(), (hi - lo + 1) * h);
        }
        public virtual ListModel getModel() => dataModel;
        public virtual void setModel(ListModel model)
        {
            if (model == null) throw new java.lang.IllegalArgumentException("model must be non null");
            ListModel oldValue = dataModel;
            dataModel = model;
            firePropertyChange("model", oldValue, dataModel);
            clearSelection();
        }
        public virtual void setListData(object[] listData) => setModel(new ArrayListModel(listData));
        public virtual void setListData(java.util.Vector listData) => setModel(new ArrayListModel(VectorToArray(listData)));
        protected virtual ListSelectionModel createSelectionModel() => new DefaultListSelectionModel();
        public virtual ListSelectionModel getSelectionModel() => selectionModel;
        protected virtual void fireSelectionValueChanged(int firstIndex, int lastIndex, bool isAdjusting)
        {
            var e = new javax.swing.@event.ListSelectionEvent(this, firstIndex, lastIndex, isAdjusting);
            for (int i = selectionListeners.Count - 1; i >= 0; i--) selectionListeners[i].valueChanged(e);
        }
        private sealed class ListSelectionHandler : java.lang.Object, javax.swing.@event.ListSelectionListener
        {
            private readonly JList list;
            public ListSelectionHandler(JList list) { this.list = list; }
            public void valueChanged(javax.swing.@event.ListSelectionEvent e) => list.fireSelectionValueChanged(e.getFirstIndex(), e.getLastIndex(), e.getValueIsAdjusting());
        }
        public virtual void addListSelectionListener(javax.swing.@event.ListSelectionListener listener)
        {
            if (selectionListener == null) { selectionListener = new ListSelectionHandler(this); getSelectionModel().addListSelectionListener(selectionListener); }
            if (listener != null) selectionListeners.Add(listener);
        }
        public virtual void removeListSelectionListener(javax.swing.@event.ListSelectionListener listener) => selectionListeners.Remove(listener);
        public virtual javax.swing.@event.ListSelectionListener[] getListSelectionListeners() => selectionListeners.ToArray();
        public virtual void setSelectionModel(ListSelectionModel selectionModel)
        {
            if (selectionModel == null) throw new java.lang.IllegalArgumentException("selectionModel must be non null");
            if (selectionListener != null) { this.selectionModel.removeListSelectionListener(selectionListener); selectionModel.addListSelectionListener(selectionListener); }
            ListSelectionModel oldValue = this.selectionModel;
            this.selectionModel = selectionModel;
            firePropertyChange("selectionModel", oldValue, selectionModel);
        }
        public virtual void setSelectionMode(int selectionMode) => getSelectionModel().setSelectionMode(selectionMode);
        public virtual int getSelectionMode() => getSelectionModel().getSelectionMode();
        public virtual int getAnchorSelectionIndex() => getSelectionModel().getAnchorSelectionIndex();
        public virtual int getLeadSelectionIndex() => getSelectionModel().getLeadSelectionIndex();
        public virtual int getMinSelectionIndex() => getSelectionModel().getMinSelectionIndex();
        public virtual int getMaxSelectionIndex() => getSelectionModel().getMaxSelectionIndex();
        public virtual bool isSelectedIndex(int index) => getSelectionModel().isSelectedIndex(index);
        public virtual bool isSelectionEmpty() => getSelectionModel().isSelectionEmpty();
        public virtual void clearSelection() => getSelectionModel().clearSelection();
        public virtual void setSelectionInterval(int anchor, int lead) => getSelectionModel().setSelectionInterval(anchor, lead);
        public virtual void addSelectionInterval(int anchor, int lead) => getSelectionModel().addSelectionInterval(anchor, lead);
        public virtual void removeSelectionInterval(int index0, int index1) => getSelectionModel().removeSelectionInterval(index0, index1);
        public virtual void setValueIsAdjusting(bool b) => getSelectionModel().setValueIsAdjusting(b);
        public virtual bool getValueIsAdjusting() => getSelectionModel().getValueIsAdjusting();
        public virtual int[] getSelectedIndices()
        {
            ListSelectionModel sm = getSelectionModel();
            int iMin = sm.getMinSelectionIndex(), iMax = sm.getMaxSelectionIndex();
            if (iMin < 0 || iMax < 0) return new int[0];
            var rv = new List<int>();
            for (int i = iMin; i <= iMax; i++) if (sm.isSelectedIndex(i)) rv.Add(i);
            return rv.ToArray();
        }
        public virtual void setSelectedIndex(int index)
        {
            if (index >= getModel().getSize()) return;
            getSelectionModel().setSelectionInterval(index, index);
        }
        public virtual void setSelectedIndices(int[] indices)
        {
            ListSelectionModel sm = getSelectionModel();
            sm.clearSelection();
            int size = getModel().getSize();
            foreach (int i in indices) if (i < size) sm.addSelectionInterval(i, i);
        }
        public virtual object[] getSelectedValues()
        {
            var rv = new List<object>();
            foreach (int i in getSelectedIndices()) rv.Add(getModel().getElementAt(i));
            return rv.ToArray();
        }
        public virtual java.util.List getSelectedValuesList()
        {
            var list = new java.util.ArrayList();
            foreach (object o in getSelectedValues()) list.add(o);
            return list;
        }
        public virtual int getSelectedIndex() => getMinSelectionIndex();
        public virtual object getSelectedValue() { int i = getMinSelectionIndex(); return i == -1 ? null : getModel().getElementAt(i); }
        public virtual void setSelectedValue(object anObject, bool shouldScroll)
        {
            if (anObject == null) { setSelectedIndex(-1); return; }
            if (!java.lang.Object.Equals(anObject, getSelectedValue()))
            {
                ListModel dm = getModel();
                for (int i = 0, c = dm.getSize(); i < c; i++)
                    if (java.lang.Object.instancehelper_equals(anObject, dm.getElementAt(i))) { setSelectedIndex(i); if (shouldScroll) ensureIndexIsVisible(i); repaint(); return; }
                setSelectedIndex(-1);
            }
        }
        public virtual java.awt.Dimension getPreferredScrollableViewportSize()
        {
            // Always the fallback size: 256 wide unless fixedCellWidth is set, and visibleRowCount
            // rows of fixedCellHeight or 16 high (8 rows give 128), with no insets added. Swing
            // measures the cells when the sizes are not fixed and adds the insets.
            int h = (fixedCellHeight > 0 ? fixedCellHeight : 16) * visibleRowCount;
            int w = fixedCellWidth > 0 ? fixedCellWidth : 256;
            return new java.awt.Dimension(w, h);
        }
        /// <summary>
        /// A fixed step of one row height; Swing shortens the step when the row at the edge is only
        /// partly visible.
        /// </summary>
        public virtual int getScrollableUnitIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => fixedCellHeight > 0 ? fixedCellHeight : 16;
        public virtual int getScrollableBlockIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) => orientation == 1 ? visibleRect.height : visibleRect.width;
        public virtual bool getScrollableTracksViewportWidth() => getParent() is JViewport vp && vp.getWidth() > getPreferredSize().width;
        public virtual bool getScrollableTracksViewportHeight() => getParent() is JViewport vp && vp.getHeight() > getPreferredSize().height;
    }

    public partial interface ComboBoxEditor
    {
        java.awt.Component getEditorComponent();
        void setItem(object anObject);
        object getItem();
        void selectAll();
        void addActionListener(java.awt.@event.ActionListener l);
        void removeActionListener(java.awt.@event.ActionListener l);
    }

    public partial class JComboBox : JComponent, java.awt.ItemSelectable, javax.swing.@event.ListDataListener, java.awt.@event.ActionListener
    {
        protected ComboBoxModel dataModel;
        protected ListCellRenderer renderer;
        protected ComboBoxEditor editor;
        protected int maximumRowCount = 8;
        protected bool isEditable_;
        protected KeySelectionManager keySelectionManager;
        protected string actionCommand = "comboBoxChanged";
        protected bool lightWeightPopupEnabled = true;
        protected object selectedItemReminder;
        private Action action;
        private object prototypeDisplayValue;
        private bool popupVisible;
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private readonly List<java.awt.@event.ItemListener> itemListeners = new List<java.awt.@event.ItemListener>();
        private readonly List<javax.swing.@event.PopupMenuListener> popupListeners = new List<javax.swing.@event.PopupMenuListener>();
        private bool firingActionEvent, selectingItem;

        public JComboBox(ComboBoxModel aModel) { setModel(aModel); init(); }
        public JComboBox(object[] items) : this(new DefaultComboBoxModel(items)) { }
        public JComboBox(java.util.Vector items) : this(new DefaultComboBoxModel(JList.VectorToArray(items))) { }
        public JComboBox() : this(new DefaultComboBoxModel()) { }
        protected JComboBox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        private void init()
        {
            // No combo box UI is installed, so the stub creates the renderer and editor itself. In
            // Swing, the look and feel's UI supplies them.
            renderer = new DefaultListCellRenderer();
            editor = new BasicComboBoxEditor();
            setOpaque(true);
        }
        public override string getUIClassID() => "ComboBoxUI";
        public new virtual javax.swing.plaf.ComboBoxUI getUI() => ui as javax.swing.plaf.ComboBoxUI;
        public virtual void setUI(javax.swing.plaf.ComboBoxUI ui) => base.setUI(ui);
        public virtual void setModel(ComboBoxModel aModel)
        {
            ComboBoxModel oldModel = dataModel;
            oldModel?.removeListDataListener(this);
            dataModel = aModel;
            dataModel.addListDataListener(this);
            selectedItemReminder = dataModel.getSelectedItem();
            firePropertyChange("model", oldModel, dataModel);
        }
        public virtual ComboBoxModel getModel() => dataModel;
        public virtual void setLightWeightPopupEnabled(bool aFlag) { bool old = lightWeightPopupEnabled; lightWeightPopupEnabled = aFlag; firePropertyChange("lightWeightPopupEnabled", old, aFlag); }
        public virtual bool isLightWeightPopupEnabled() => lightWeightPopupEnabled;
        public virtual void setEditable(bool aFlag) { bool old = isEditable_; isEditable_ = aFlag; firePropertyChange("editable", old, aFlag); }
        public virtual bool isEditable() => isEditable_;
        public virtual void setMaximumRowCount(int count) { int old = maximumRowCount; maximumRowCount = count; firePropertyChange("maximumRowCount", old, count); }
        public virtual int getMaximumRowCount() => maximumRowCount;
        public virtual void setRenderer(ListCellRenderer aRenderer) { var old = renderer; renderer = aRenderer; firePropertyChange("renderer", old, renderer); }
        public virtual ListCellRenderer getRenderer() => renderer;
        public virtual void setEditor(ComboBoxEditor anEditor) { var old = editor; editor = anEditor; firePropertyChange("editor", old, editor); }
        public virtual ComboBoxEditor getEditor() => editor;
        public virtual void setSelectedItem(object anObject)
        {
            object oldSelection = selectedItemReminder;
            object objectToSelect = anObject;
            if (oldSelection == null || !java.lang.Object.instancehelper_equals(oldSelection, anObject))
            {
                if (anObject != null && !isEditable())
                {
                    bool found = false;
                    for (int i = 0; i < dataModel.getSize(); i++)
                    {
                        object element = dataModel.getElementAt(i);
                        if (java.lang.Object.instancehelper_equals(anObject, element)) { found = true; objectToSelect = element; break; }
                    }
                    if (!found) return;
                }
                selectingItem = true;
                dataModel.setSelectedItem(objectToSelect);
                selectingItem = false;
                if (selectedItemReminder != dataModel.getSelectedItem()) selectedItemChanged();
            }
            fireActionEvent();
        }
        public virtual object getSelectedItem() => dataModel.getSelectedItem();
        public virtual void setSelectedIndex(int anIndex)
        {
            int size = dataModel.getSize();
            if (anIndex == -1) setSelectedItem(null);
            else if (anIndex < -1 || anIndex >= size) throw new java.lang.IllegalArgumentException("setSelectedIndex: " + anIndex + " out of bounds");
            else setSelectedItem(dataModel.getElementAt(anIndex));
        }
        public virtual int getSelectedIndex()
        {
            object sObject = dataModel.getSelectedItem();
            for (int i = 0, c = dataModel.getSize(); i < c; i++)
            {
                object obj = dataModel.getElementAt(i);
                if (obj != null && java.lang.Object.instancehelper_equals(obj, sObject)) return i;
            }
            return -1;
        }
        public virtual object getPrototypeDisplayValue() => prototypeDisplayValue;
        public virtual void setPrototypeDisplayValue(object prototypeDisplayValue) { var old = this.prototypeDisplayValue; this.prototypeDisplayValue = prototypeDisplayValue; firePropertyChange("prototypeDisplayValue", old, prototypeDisplayValue); }
        public virtual void addItem(object item)
        {
            checkMutableComboBoxModel();
            ((MutableComboBoxModel)dataModel).addElement(item);
        }
        public virtual void insertItemAt(object item, int index)
        {
            checkMutableComboBoxModel();
            ((MutableComboBoxModel)dataModel).insertElementAt(item, index);
        }
        public virtual void removeItem(object anObject)
        {
            checkMutableComboBoxModel();
            ((MutableComboBoxModel)dataModel).removeElement(anObject);
        }
        public virtual void removeItemAt(int anIndex)
        {
            checkMutableComboBoxModel();
            ((MutableComboBoxModel)dataModel).removeElementAt(anIndex);
        }
        public virtual void removeAllItems()
        {
            checkMutableComboBoxModel();
            var model = (MutableComboBoxModel)dataModel;
            if (model is DefaultComboBoxModel d) d.removeAllElements();
            else for (int i = model.getSize() - 1; i >= 0; i--) model.removeElementAt(i);
            selectedItemReminder = null;
            if (isEditable()) editor.setItem(null);
        }
        private void checkMutableComboBoxModel()
        {
            if (!(dataModel is MutableComboBoxModel)) throw new java.lang.RuntimeException("Cannot use this method with a non-Mutable data model.");
        }
        public virtual void showPopup() => setPopupVisible(true);
        public virtual void hidePopup() => setPopupVisible(false);
        public virtual void setPopupVisible(bool v)
        {
            // Only a flag changes and the popup events fire; nothing is shown. Swing hands the
            // request to the combo box UI, which shows or hides a real popup.
            if (v == popupVisible) return;
            if (v) firePopupMenuWillBecomeVisible(); else firePopupMenuWillBecomeInvisible();
            popupVisible = v;
        }
        public virtual bool isPopupVisible() => popupVisible;
        public virtual void addItemListener(java.awt.@event.ItemListener aListener) { if (aListener != null) itemListeners.Add(aListener); }
        public virtual void removeItemListener(java.awt.@event.ItemListener aListener) => itemListeners.Remove(aListener);
        public virtual java.awt.@event.ItemListener[] getItemListeners() => itemListeners.ToArray();
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) actionListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l) { if (l != null && getAction() == l) setAction(null); else actionListeners.Remove(l); }
        public virtual java.awt.@event.ActionListener[] getActionListeners() => actionListeners.ToArray();
        public virtual void addPopupMenuListener(javax.swing.@event.PopupMenuListener l) { if (l != null) popupListeners.Add(l); }
        public virtual void removePopupMenuListener(javax.swing.@event.PopupMenuListener l) => popupListeners.Remove(l);
        public virtual javax.swing.@event.PopupMenuListener[] getPopupMenuListeners() => popupListeners.ToArray();
        public virtual void firePopupMenuWillBecomeVisible() { var e = new javax.swing.@event.PopupMenuEvent(this); for (int i = popupListeners.Count - 1; i >= 0; i--) popupListeners[i].popupMenuWillBecomeVisible(e); }
        public virtual void firePopupMenuWillBecomeInvisible() { var e = new javax.swing.@event.PopupMenuEvent(this); for (int i = popupListeners.Count - 1; i >= 0; i--) popupListeners[i].popupMenuWillBecomeInvisible(e); }
        public virtual void firePopupMenuCanceled() { var e = new javax.swing.@event.PopupMenuEvent(this); for (int i = popupListeners.Count - 1; i >= 0; i--) popupListeners[i].popupMenuCanceled(e); }
        public virtual void setActionCommand(string aCommand) => actionCommand = aCommand;
        public virtual string getActionCommand() => actionCommand;
        public virtual void setAction(Action a)
        {
            Action oldValue = getAction();
            if (action == null || !action.Equals(a))
            {
                if (action != null) actionListeners.Remove(action);
                action = a;
                // Only the enabled state is taken from the action. Swing also takes its tooltip
                // and action command and follows later changes to the action's properties.
                if (action != null) { setEnabled(action.isEnabled()); if (!actionListeners.Contains(action)) addActionListener(action); }
                firePropertyChange("action", oldValue, action);
            }
        }
        public virtual Action getAction() => action;
        protected virtual void fireItemStateChanged(java.awt.@event.ItemEvent e)
        {
            for (int i = itemListeners.Count - 1; i >= 0; i--) itemListeners[i].itemStateChanged(e);
        }
        protected virtual void fireActionEvent()
        {
            if (firingActionEvent) return;
            firingActionEvent = true;
            try
            {
                // The modifiers are always 0 and the time is the current clock. Swing copies both
                // from the event being dispatched.
                var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, getActionCommand(), java.lang.System.currentTimeMillis(), 0);
                for (int i = actionListeners.Count - 1; i >= 0; i--) actionListeners[i].actionPerformed(e);
            }
            finally { firingActionEvent = false; }
        }
        protected virtual void selectedItemChanged()
        {
            if (selectedItemReminder != null)
                fireItemStateChanged(new java.awt.@event.ItemEvent(this, java.awt.@event.ItemEvent.ITEM_STATE_CHANGED, selectedItemReminder, java.awt.@event.ItemEvent.DESELECTED));
            selectedItemReminder = dataModel.getSelectedItem();
            if (selectedItemReminder != null)
                fireItemStateChanged(new java.awt.@event.ItemEvent(this, java.awt.@event.ItemEvent.ITEM_STATE_CHANGED, selectedItemReminder, java.awt.@event.ItemEvent.SELECTED));
        }
        public virtual object[] getSelectedObjects() { object selectedObject = getSelectedItem(); return selectedObject == null ? new object[0] : new[] { selectedObject }; }
        public virtual void actionPerformed(java.awt.@event.ActionEvent e)
        {
            ComboBoxEditor ed = getEditor();
            if (ed != null && e != null && ed == e.getSource()) setSelectedItem(ed.getItem());
        }
        public virtual void contentsChanged(javax.swing.@event.ListDataEvent e)
        {
            object oldSelection = selectedItemReminder;
            object newSelection = dataModel.getSelectedItem();
            if (oldSelection == null || !java.lang.Object.instancehelper_equals(oldSelection, newSelection))
            {
                selectedItemChanged();
                if (!selectingItem) fireActionEvent();
            }
        }
        public virtual void intervalAdded(javax.swing.@event.ListDataEvent e) { if (selectedItemReminder != dataModel.getSelectedItem()) selectedItemChanged(); }
        public virtual void intervalRemoved(javax.swing.@event.ListDataEvent e) => contentsChanged(e);
        public virtual bool selectWithKeyChar(char keyChar)
        {
            // The key selection manager is ignored and the search always starts at the first item.
            // Swing asks the manager, whose default searches after the current selection and wraps
            // around.
            string prefix = char.ToUpperInvariant(keyChar).ToString();
            for (int i = 0; i < dataModel.getSize(); i++)
            {
                object o = dataModel.getElementAt(i);
                if (o != null && java.lang.Object.instancehelper_toString(o).ToUpperInvariant().StartsWith(prefix)) { setSelectedIndex(i); return true; }
            }
            return false;
        }
        public override void setEnabled(bool b) { base.setEnabled(b); firePropertyChange("enabled", !isEnabled(), isEnabled()); }
        public virtual void configureEditor(ComboBoxEditor anEditor, object anItem) => anEditor.setItem(anItem);
        public virtual void setKeySelectionManager(KeySelectionManager aManager) => keySelectionManager = aManager;
        public virtual KeySelectionManager getKeySelectionManager() => keySelectionManager;
        public virtual int getItemCount() => dataModel.getSize();
        public virtual object getItemAt(int index) => dataModel.getElementAt(index);

        public partial interface KeySelectionManager
        {
            int selectionForKey(char aKey, ComboBoxModel aModel);
        }

        // The editor used while the combo box is editable: a text field holding the item's text.
        private sealed class BasicComboBoxEditor : java.lang.Object, ComboBoxEditor
        {
            private readonly JTextField editor = new JTextField("", 9);
            private object oldValue;
            public java.awt.Component getEditorComponent() => editor;
            public void setItem(object anObject)
            {
                string text = anObject != null ? java.lang.Object.instancehelper_toString(anObject) : "";
                if (anObject != null) oldValue = anObject;
                if (text != editor.getText()) editor.setText(text);
            }
            public object getItem()
            {
                object newValue = editor.getText();
                // Text that differs from the old item's string is returned as a plain string.
                // Swing's editor first tries to turn it back into the old item's type through a
                // static valueOf method.
                if (oldValue != null && !(oldValue is string) && newValue.Equals(java.lang.Object.instancehelper_toString(oldValue))) return oldValue;
                return newValue;
            }
            public void selectAll() { editor.selectAll(); editor.requestFocus(); }
            public void addActionListener(java.awt.@event.ActionListener l) => editor.addActionListener(l);
            public void removeActionListener(java.awt.@event.ActionListener l) => editor.removeActionListener(l);
        }
    }
}
