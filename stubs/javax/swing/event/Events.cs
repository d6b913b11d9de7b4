// Stand-in for javax.swing.event: the Swing listener interfaces and event objects.
namespace javax.swing.@event
{
    public partial interface ChangeListener : java.util.EventListener { void stateChanged(ChangeEvent e); }
    public partial class ChangeEvent : java.util.EventObject
    {
        public ChangeEvent(object source) : base(source) { }
    }

    public partial interface DocumentListener : java.util.EventListener
    {
        void insertUpdate(DocumentEvent e);
        void removeUpdate(DocumentEvent e);
        void changedUpdate(DocumentEvent e);
    }

    public partial interface DocumentEvent
    {
        int getOffset();
        int getLength();
        javax.swing.text.Document getDocument();
        EventType getType();
        ElementChange getChange(javax.swing.text.Element elem);

        public sealed partial class EventType : java.lang.Object
        {
            public static readonly EventType INSERT = new EventType("INSERT");
            public static readonly EventType REMOVE = new EventType("REMOVE");
            public static readonly EventType CHANGE = new EventType("CHANGE");
            private readonly string typeString;
            private EventType(string s) { typeString = s; }
            public override string toString() => typeString;
        }

        public partial interface ElementChange
        {
            javax.swing.text.Element getElement();
            int getIndex();
            javax.swing.text.Element[] getChildrenRemoved();
            javax.swing.text.Element[] getChildrenAdded();
        }
    }

    public partial interface UndoableEditListener : java.util.EventListener { void undoableEditHappened(UndoableEditEvent e); }
    public partial class UndoableEditEvent : java.util.EventObject
    {
        private readonly javax.swing.undo.UndoableEdit myEdit;
        public UndoableEditEvent(object source, javax.swing.undo.UndoableEdit edit) : base(source) { myEdit = edit; }
        public virtual javax.swing.undo.UndoableEdit getEdit() => myEdit;
    }

    public partial interface CaretListener : java.util.EventListener { void caretUpdate(CaretEvent e); }
    public abstract partial class CaretEvent : java.util.EventObject
    {
        public CaretEvent(object source) : base(source) { }
        protected CaretEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(new java.lang.Object()) { }
        public abstract int getDot();
        public abstract int getMark();
    }

    public partial interface HyperlinkListener : java.util.EventListener { void hyperlinkUpdate(HyperlinkEvent e); }
    public partial class HyperlinkEvent : java.util.EventObject
    {
        private readonly EventType type;
        private readonly java.net.URL u;
        private readonly string desc;
        private readonly javax.swing.text.Element sourceElement;
        private readonly java.awt.@event.InputEvent inputEvent;

        public HyperlinkEvent(object source, EventType type, java.net.URL u) : this(source, type, u, null) { }
        public HyperlinkEvent(object source, EventType type, java.net.URL u, string desc) : this(source, type, u, desc, null) { }
        public HyperlinkEvent(object source, EventType type, java.net.URL u, string desc, javax.swing.text.Element sourceElement) : this(source, type, u, desc, sourceElement, null) { }
        public HyperlinkEvent(object source, EventType type, java.net.URL u, string desc, javax.swing.text.Element sourceElement, java.awt.@event.InputEvent inputEvent) : base(source)
        {
            this.type = type; this.u = u; this.desc = desc; this.sourceElement = sourceElement; this.inputEvent = inputEvent;
        }
        public virtual EventType getEventType() => type;
        public virtual string getDescription() => desc;
        public virtual java.net.URL getURL() => u;
        public virtual javax.swing.text.Element getSourceElement() => sourceElement;
        public virtual java.awt.@event.InputEvent getInputEvent() => inputEvent;

        public sealed partial class EventType : java.lang.Object
        {
            public static readonly EventType ENTERED = new EventType("ENTERED");
            public static readonly EventType EXITED = new EventType("EXITED");
            public static readonly EventType ACTIVATED = new EventType("ACTIVATED");
            private readonly string typeString;
            private EventType(string s) { typeString = s; }
            public override string toString() => typeString;
        }
    }

    public partial interface ListSelectionListener : java.util.EventListener { void valueChanged(ListSelectionEvent e); }
    public partial class ListSelectionEvent : java.util.EventObject
    {
        private readonly int firstIndex, lastIndex;
        private readonly bool isAdjusting;
        public ListSelectionEvent(object source, int firstIndex, int lastIndex, bool isAdjusting) : base(source)
        {
            this.firstIndex = firstIndex; this.lastIndex = lastIndex; this.isAdjusting = isAdjusting;
        }
        public virtual int getFirstIndex() => firstIndex;
        public virtual int getLastIndex() => lastIndex;
        public virtual bool getValueIsAdjusting() => isAdjusting;
        public override string toString() => GetType().FullName + "[ source=" + getSource() + " firstIndex= " + firstIndex + " lastIndex= " + lastIndex + " isAdjusting= " + (isAdjusting ? "true" : "false") + " ]";
    }

    public partial interface ListDataListener : java.util.EventListener
    {
        void intervalAdded(ListDataEvent e);
        void intervalRemoved(ListDataEvent e);
        void contentsChanged(ListDataEvent e);
    }
    public partial class ListDataEvent : java.util.EventObject
    {
        public const int CONTENTS_CHANGED = 0, INTERVAL_ADDED = 1, INTERVAL_REMOVED = 2;
        private readonly int type, index0, index1;
        public ListDataEvent(object source, int type, int index0, int index1) : base(source)
        {
            this.type = type; this.index0 = global::System.Math.Min(index0, index1); this.index1 = global::System.Math.Max(index0, index1);
        }
        public virtual int getType() => type;
        public virtual int getIndex0() => index0;
        public virtual int getIndex1() => index1;
    }

    public partial interface TableModelListener : java.util.EventListener { void tableChanged(TableModelEvent e); }
    public partial class TableModelEvent : java.util.EventObject
    {
        public const int INSERT = 1, UPDATE = 0, DELETE = -1, HEADER_ROW = -1, ALL_COLUMNS = -1;
        protected int type, firstRow, lastRow, column;
        public TableModelEvent(javax.swing.table.TableModel source) : this(source, 0, int.MaxValue, ALL_COLUMNS, UPDATE) { }
        public TableModelEvent(javax.swing.table.TableModel source, int row) : this(source, row, row, ALL_COLUMNS, UPDATE) { }
        public TableModelEvent(javax.swing.table.TableModel source, int firstRow, int lastRow) : this(source, firstRow, lastRow, ALL_COLUMNS, UPDATE) { }
        public TableModelEvent(javax.swing.table.TableModel source, int firstRow, int lastRow, int column) : this(source, firstRow, lastRow, column, UPDATE) { }
        public TableModelEvent(javax.swing.table.TableModel source, int firstRow, int lastRow, int column, int type) : base(source)
        {
            this.firstRow = firstRow; this.lastRow = lastRow; this.column = column; this.type = type;
        }
        public virtual int getFirstRow() => firstRow;
        public virtual int getLastRow() => lastRow;
        public virtual int getColumn() => column;
        public virtual int getType() => type;
    }

    public partial interface TreeSelectionListener : java.util.EventListener { void valueChanged(TreeSelectionEvent e); }
    public partial class TreeSelectionEvent : java.util.EventObject
    {
        protected javax.swing.tree.TreePath[] paths;
        protected bool[] areNew;
        protected javax.swing.tree.TreePath oldLeadSelectionPath, newLeadSelectionPath;
        public TreeSelectionEvent(object source, javax.swing.tree.TreePath[] paths, bool[] areNew, javax.swing.tree.TreePath oldLeadSelectionPath, javax.swing.tree.TreePath newLeadSelectionPath) : base(source)
        {
            this.paths = paths; this.areNew = areNew; this.oldLeadSelectionPath = oldLeadSelectionPath; this.newLeadSelectionPath = newLeadSelectionPath;
        }
        public TreeSelectionEvent(object source, javax.swing.tree.TreePath path, bool isNew, javax.swing.tree.TreePath oldLeadSelectionPath, javax.swing.tree.TreePath newLeadSelectionPath)
            : this(source, new[] { path }, new[] { isNew }, oldLeadSelectionPath, newLeadSelectionPath) { }
        public virtual javax.swing.tree.TreePath[] getPaths() => (javax.swing.tree.TreePath[])paths.Clone();
        public virtual javax.swing.tree.TreePath getPath() => paths[0];
        public virtual bool isAddedPath() => areNew[0];
        public virtual bool isAddedPath(javax.swing.tree.TreePath path)
        {
            for (int i = paths.Length - 1; i >= 0; i--) if (paths[i].equals(path)) return areNew[i];
            throw new java.lang.IllegalArgumentException("path is not a path identified by the TreeSelectionEvent");
        }
        public virtual bool isAddedPath(int index) => areNew[index];
        public virtual javax.swing.tree.TreePath getOldLeadSelectionPath() => oldLeadSelectionPath;
        public virtual javax.swing.tree.TreePath getNewLeadSelectionPath() => newLeadSelectionPath;
    }

    public partial interface TreeModelListener : java.util.EventListener
    {
        void treeNodesChanged(TreeModelEvent e);
        void treeNodesInserted(TreeModelEvent e);
        void treeNodesRemoved(TreeModelEvent e);
        void treeStructureChanged(TreeModelEvent e);
    }
    public partial class TreeModelEvent : java.util.EventObject
    {
        protected javax.swing.tree.TreePath path;
        protected int[] childIndices;
        protected object[] children;
        public TreeModelEvent(object source, object[] path) : this(source, path == null ? null : new javax.swing.tree.TreePath(path)) { }
        public TreeModelEvent(object source, javax.swing.tree.TreePath path) : base(source) { this.path = path; childIndices = new int[0]; }
        public TreeModelEvent(object source, object[] path, int[] childIndices, object[] children) : this(source, path == null ? null : new javax.swing.tree.TreePath(path), childIndices, children) { }
        public TreeModelEvent(object source, javax.swing.tree.TreePath path, int[] childIndices, object[] children) : base(source)
        {
            this.path = path; this.childIndices = childIndices; this.children = children;
        }
        public virtual javax.swing.tree.TreePath getTreePath() => path;
        public virtual object[] getPath() => path?.getPath();
        public virtual int[] getChildIndices() => (int[])childIndices?.Clone();
        public virtual object[] getChildren() => (object[])children?.Clone();
    }

    public partial interface TreeExpansionListener : java.util.EventListener
    {
        void treeExpanded(TreeExpansionEvent e);
        void treeCollapsed(TreeExpansionEvent e);
    }
    public partial class TreeExpansionEvent : java.util.EventObject
    {
        protected javax.swing.tree.TreePath path;
        public TreeExpansionEvent(object source, javax.swing.tree.TreePath path) : base(source) { this.path = path; }
        public virtual javax.swing.tree.TreePath getPath() => path;
    }

    public partial interface PopupMenuListener : java.util.EventListener
    {
        void popupMenuWillBecomeVisible(PopupMenuEvent e);
        void popupMenuWillBecomeInvisible(PopupMenuEvent e);
        void popupMenuCanceled(PopupMenuEvent e);
    }
    public partial class PopupMenuEvent : java.util.EventObject
    {
        public PopupMenuEvent(object source) : base(source) { }
    }

    public partial interface MenuListener : java.util.EventListener
    {
        void menuSelected(MenuEvent e);
        void menuDeselected(MenuEvent e);
        void menuCanceled(MenuEvent e);
    }
    public partial class MenuEvent : java.util.EventObject
    {
        public MenuEvent(object source) : base(source) { }
    }

    public partial interface MouseInputListener : java.awt.@event.MouseListener, java.awt.@event.MouseMotionListener { }
    public abstract partial class MouseInputAdapter : java.awt.@event.MouseAdapter, MouseInputListener { }

    public partial class EventListenerList : java.lang.Object, java.io.Serializable.__Interface
    {
        private static readonly object[] NULL_ARRAY = new object[0];
        protected object[] listenerList = NULL_ARRAY;

        public virtual object[] getListenerList() => listenerList;
        public virtual int getListenerCount() => listenerList.Length / 2;
        public virtual int getListenerCount(java.lang.Class t)
        {
            int count = 0;
            for (int i = 0; i < listenerList.Length; i += 2) if (t == (java.lang.Class)listenerList[i]) count++;
            return count;
        }
        public virtual void add(java.lang.Class t, java.util.EventListener l)
        {
            // Unlike Swing's EventListenerList, this does not check that l is an instance of t.
            // Swing throws IllegalArgumentException when it is not, but here any pairing is
            // stored.
            if (l == null) return;
            lock (this)
            {
                var n = new object[listenerList.Length + 2];
                global::System.Array.Copy(listenerList, n, listenerList.Length);
                n[listenerList.Length] = t; n[listenerList.Length + 1] = l;
                listenerList = n;
            }
        }
        public virtual void remove(java.lang.Class t, java.util.EventListener l)
        {
            // As in add, the stub skips Swing's check that l is an instance of t. Swing throws
            // IllegalArgumentException for a mismatch, while this stub finds no matching pair and
            // returns quietly.
            if (l == null) return;
            lock (this)
            {
                for (int i = listenerList.Length - 2; i >= 0; i -= 2)
                    if (listenerList[i] == t && listenerList[i + 1] == l)
                    {
                        var n = new object[listenerList.Length - 2];
                        global::System.Array.Copy(listenerList, 0, n, 0, i);
                        global::System.Array.Copy(listenerList, i + 2, n, i, listenerList.Length - i - 2);
                        listenerList = n;
                        return;
                    }
            }
        }
        public virtual java.util.EventListener[] getListeners(java.lang.Class t)
        {
            var result = new global::System.Collections.Generic.List<java.util.EventListener>();
            object[] lList = listenerList;
            for (int i = lList.Length - 2; i >= 0; i -= 2) if (lList[i] == t) result.Add((java.util.EventListener)lList[i + 1]);
            return result.ToArray();
        }
    }
}
