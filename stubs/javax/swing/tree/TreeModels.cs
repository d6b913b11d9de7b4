// Stand-in for the javax.swing.tree models: tree nodes, paths, the default tree model and selection model (real data and events).
using global::System.Collections.Generic;
using javax.swing.@event;

namespace javax.swing.tree
{
    public partial interface TreeNode
    {
        TreeNode getChildAt(int childIndex);
        int getChildCount();
        TreeNode getParent();
        int getIndex(TreeNode node);
        bool getAllowsChildren();
        bool isLeaf();
        java.util.Enumeration children();
    }

    public partial interface MutableTreeNode : TreeNode
    {
        void insert(MutableTreeNode child, int index);
        void remove(int index);
        void remove(MutableTreeNode node);
        void setUserObject(object @object);
        void removeFromParent();
        void setParent(MutableTreeNode newParent);
    }

    public partial interface TreeModel
    {
        object getRoot();
        object getChild(object parent, int index);
        int getChildCount(object parent);
        bool isLeaf(object node);
        void valueForPathChanged(TreePath path, object newValue);
        int getIndexOfChild(object parent, object child);
        void addTreeModelListener(TreeModelListener l);
        void removeTreeModelListener(TreeModelListener l);
    }

    public partial class DefaultMutableTreeNode : java.lang.Object, MutableTreeNode, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        protected MutableTreeNode parent;
        private readonly List<object> kids = new List<object>();
        protected object userObject;
        protected bool allowsChildren;

        public DefaultMutableTreeNode() : this(null) { }
        public DefaultMutableTreeNode(object userObject) : this(userObject, true) { }
        public DefaultMutableTreeNode(object userObject, bool allowsChildren)
        {
            this.allowsChildren = allowsChildren;
            this.userObject = userObject;
        }

        public virtual void insert(MutableTreeNode newChild, int childIndex)
        {
            if (!allowsChildren) throw new java.lang.IllegalStateException("node does not allow children");
            if (newChild == null) throw new java.lang.IllegalArgumentException("new child is null");
            if (isNodeAncestor(newChild)) throw new java.lang.IllegalArgumentException("new child is an ancestor");
            var oldParent = (MutableTreeNode)newChild.getParent();
            oldParent?.remove(newChild);
            newChild.setParent(this);
            if (childIndex < 0 || childIndex > kids.Count) throw new java.lang.ArrayIndexOutOfBoundsException(childIndex + " > " + kids.Count);
            kids.Insert(childIndex, newChild);
        }
        public virtual void remove(int childIndex)
        {
            var child = (MutableTreeNode)getChildAt(childIndex);
            kids.RemoveAt(childIndex);
            child.setParent(null);
        }
        public virtual void setParent(MutableTreeNode newParent) => parent = newParent;
        public virtual TreeNode getParent() => parent;
        public virtual TreeNode getChildAt(int index)
        {
            if (index < 0 || index >= kids.Count) throw new java.lang.ArrayIndexOutOfBoundsException("node has no children");
            return (TreeNode)kids[index];
        }
        public virtual int getChildCount() => kids.Count;
        public virtual int getIndex(TreeNode aChild)
        {
            if (aChild == null) throw new java.lang.IllegalArgumentException("argument is null");
            return isNodeChild(aChild) ? kids.IndexOf(aChild) : -1;
        }
        public virtual java.util.Enumeration children() => new javax.swing.ListEnumeration(kids);
        public virtual void setAllowsChildren(bool allows)
        {
            if (allows != allowsChildren) { allowsChildren = allows; if (!allowsChildren) removeAllChildren(); }
        }
        public virtual bool getAllowsChildren() => allowsChildren;
        public virtual void setUserObject(object userObject) => this.userObject = userObject;
        public virtual object getUserObject() => userObject;
        public virtual void removeFromParent() => ((MutableTreeNode)getParent())?.remove(this);
        public virtual void remove(MutableTreeNode aChild)
        {
            if (aChild == null) throw new java.lang.IllegalArgumentException("argument is null");
            if (!isNodeChild(aChild)) throw new java.lang.IllegalArgumentException("argument is not a child");
            remove(getIndex(aChild));
        }
        public virtual void removeAllChildren() { for (int i = getChildCount() - 1; i >= 0; i--) remove(i); }
        public virtual void add(MutableTreeNode newChild)
        {
            if (newChild != null && newChild.getParent() == this) insert(newChild, getChildCount() - 1);
            else insert(newChild, getChildCount());
        }
        public virtual bool isNodeAncestor(TreeNode anotherNode)
        {
            if (anotherNode == null) return false;
            for (TreeNode ancestor = this; ancestor != null; ancestor = ancestor.getParent()) if (ancestor == anotherNode) return true;
            return false;
        }
        public virtual bool isNodeDescendant(DefaultMutableTreeNode anotherNode) => anotherNode != null && anotherNode.isNodeAncestor(this);
        public virtual int getDepth()
        {
            int depth = 0;
            foreach (object k in kids) if (k is DefaultMutableTreeNode d) depth = global::System.Math.Max(depth, d.getDepth() + 1); else depth = global::System.Math.Max(depth, 1);
            return depth;
        }
        public virtual int getLevel()
        {
            int levels = 0;
            for (TreeNode ancestor = this; (ancestor = ancestor.getParent()) != null;) levels++;
            return levels;
        }
        public virtual TreeNode[] getPath() => getPathToRoot(this, 0);
        protected virtual TreeNode[] getPathToRoot(TreeNode aNode, int depth)
        {
            if (aNode == null) return depth == 0 ? null : new TreeNode[depth];
            depth++;
            TreeNode[] retNodes = getPathToRoot(aNode.getParent(), depth);
            retNodes[retNodes.Length - depth] = aNode;
            return retNodes;
        }
        public virtual object[] getUserObjectPath()
        {
            TreeNode[] realPath = getPath();
            var retPath = new object[realPath.Length];
            for (int i = 0; i < realPath.Length; i++) retPath[i] = ((DefaultMutableTreeNode)realPath[i]).getUserObject();
            return retPath;
        }
        public virtual TreeNode getRoot()
        {
            TreeNode ancestor = this, previous;
            do { previous = ancestor; ancestor = ancestor.getParent(); } while (ancestor != null);
            return previous;
        }
        public virtual bool isRoot() => getParent() == null;
        public virtual DefaultMutableTreeNode getNextNode()
        {
            if (getChildCount() == 0)
            {
                DefaultMutableTreeNode nextSibling = getNextSibling();
                if (nextSibling != null) return nextSibling;
                for (var aNode = (DefaultMutableTreeNode)getParent(); aNode != null; aNode = (DefaultMutableTreeNode)aNode.getParent())
                {
                    nextSibling = aNode.getNextSibling();
                    if (nextSibling != null) return nextSibling;
                }
                return null;
            }
            return (DefaultMutableTreeNode)getChildAt(0);
        }
        public virtual java.util.Enumeration preorderEnumeration() { var l = new List<object>(); Preorder(this, l); return new javax.swing.ListEnumeration(l); }
        public virtual java.util.Enumeration postorderEnumeration() { var l = new List<object>(); Postorder(this, l); return new javax.swing.ListEnumeration(l); }
        public virtual java.util.Enumeration depthFirstEnumeration() => postorderEnumeration();
        public virtual java.util.Enumeration breadthFirstEnumeration()
        {
            var l = new List<object>();
            var q = new Queue<TreeNode>();
            q.Enqueue(this);
            while (q.Count > 0) { TreeNode n = q.Dequeue(); l.Add(n); for (int i = 0; i < n.getChildCount(); i++) q.Enqueue(n.getChildAt(i)); }
            return new javax.swing.ListEnumeration(l);
        }
        private static void Preorder(TreeNode n, List<object> l) { l.Add(n); for (int i = 0; i < n.getChildCount(); i++) Preorder(n.getChildAt(i), l); }
        private static void Postorder(TreeNode n, List<object> l) { for (int i = 0; i < n.getChildCount(); i++) Postorder(n.getChildAt(i), l); l.Add(n); }
        public virtual bool isNodeChild(TreeNode aNode) => aNode != null && getChildCount() != 0 && aNode.getParent() == this;
        public virtual TreeNode getFirstChild() => getChildCount() == 0 ? throw new java.util.NoSuchElementException("node has no children") : getChildAt(0);
        public virtual TreeNode getLastChild() => getChildCount() == 0 ? throw new java.util.NoSuchElementException("node has no children") : getChildAt(getChildCount() - 1);
        public virtual TreeNode getChildAfter(TreeNode aChild)
        {
            int index = getIndex(aChild);
            if (index == -1) throw new java.lang.IllegalArgumentException("node is not a child");
            return index < getChildCount() - 1 ? getChildAt(index + 1) : null;
        }
        public virtual TreeNode getChildBefore(TreeNode aChild)
        {
            int index = getIndex(aChild);
            if (index == -1) throw new java.lang.IllegalArgumentException("argument is not a child");
            return index > 0 ? getChildAt(index - 1) : null;
        }
        public virtual int getSiblingCount() => parent == null ? 1 : parent.getChildCount();
        public virtual DefaultMutableTreeNode getNextSibling()
        {
            var myParent = (DefaultMutableTreeNode)getParent();
            return myParent == null ? null : (DefaultMutableTreeNode)myParent.getChildAfter(this);
        }
        public virtual DefaultMutableTreeNode getPreviousSibling()
        {
            var myParent = (DefaultMutableTreeNode)getParent();
            return myParent == null ? null : (DefaultMutableTreeNode)myParent.getChildBefore(this);
        }
        public virtual bool isLeaf() => getChildCount() == 0;
        public virtual int getLeafCount()
        {
            int count = 0;
            for (java.util.Enumeration e = breadthFirstEnumeration(); e.hasMoreElements();) if (((TreeNode)e.nextElement()).isLeaf()) count++;
            return count;
        }
        /// <summary>
        /// A node with no user object gives an empty string here. Swing's DefaultMutableTreeNode
        /// returns null in that case.
        /// </summary>
        public override string toString() => userObject == null ? "" : java.lang.Object.instancehelper_toString(userObject);
        /// <summary>
        /// This always builds a plain DefaultMutableTreeNode, so cloning a subclass loses its
        /// runtime type and its extra fields. Swing calls Object.clone, which keeps the type, and
        /// then clears the parent and children. In both, the copy shares the user object and starts
        /// with no parent or children.
        /// </summary>
        public override object clone()
        {
            var n = new DefaultMutableTreeNode(userObject, allowsChildren);
            return n;
        }
    }

    public partial class TreePath : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly TreePath parentPath;
        private readonly object lastPathComponent;

        public TreePath(object[] path)
        {
            if (path == null || path.Length == 0) throw new java.lang.IllegalArgumentException("path in TreePath must be non null and not empty.");
            lastPathComponent = path[path.Length - 1];
            if (lastPathComponent == null) throw new java.lang.IllegalArgumentException("Last path component must be non-null");
            if (path.Length > 1) parentPath = new TreePath(path, path.Length - 1);
        }
        public TreePath(object lastPathComponent)
        {
            this.lastPathComponent = lastPathComponent ?? throw new java.lang.IllegalArgumentException("path in TreePath must be non null.");
        }
        protected TreePath(TreePath parent, object lastPathComponent)
        {
            parentPath = parent;
            this.lastPathComponent = lastPathComponent ?? throw new java.lang.IllegalArgumentException("path in TreePath must be non null.");
        }
        protected TreePath(object[] path, int length)
        {
            lastPathComponent = path[length - 1];
            if (length > 1) parentPath = new TreePath(path, length - 1);
        }
        protected TreePath() { }

        public virtual object[] getPath()
        {
            int i = getPathCount();
            var result = new object[i--];
            for (TreePath path = this; path != null; path = path.getParentPath()) result[i--] = path.getLastPathComponent();
            return result;
        }
        public virtual object getLastPathComponent() => lastPathComponent;
        public virtual int getPathCount()
        {
            int result = 0;
            for (TreePath path = this; path != null; path = path.getParentPath()) result++;
            return result;
        }
        public virtual object getPathComponent(int index)
        {
            int pathLength = getPathCount();
            if (index < 0 || index >= pathLength) throw new java.lang.IllegalArgumentException("Index " + index + " is out of the specified range");
            TreePath path = this;
            for (int i = pathLength - 1; i != index; i--) path = path.getParentPath();
            return path.getLastPathComponent();
        }
        public override bool equals(object o)
        {
            if (o == this) return true;
            if (o is TreePath oTreePath)
            {
                if (getPathCount() != oTreePath.getPathCount()) return false;
                for (TreePath path = this; path != null; path = path.getParentPath())
                {
                    if (!java.lang.Object.instancehelper_equals(path.getLastPathComponent(), oTreePath.getLastPathComponent())) return false;
                    oTreePath = oTreePath.getParentPath();
                }
                return true;
            }
            return false;
        }
        public override int hashCode() => java.lang.Object.instancehelper_hashCode(getLastPathComponent());
        public virtual bool isDescendant(TreePath aTreePath)
        {
            if (aTreePath == this) return true;
            if (aTreePath != null)
            {
                int pathLength = getPathCount(), oPathLength = aTreePath.getPathCount();
                if (oPathLength < pathLength) return false;
                while (oPathLength-- > pathLength) aTreePath = aTreePath.getParentPath();
                return equals(aTreePath);
            }
            return false;
        }
        public virtual TreePath pathByAddingChild(object child) => child == null ? throw new java.lang.NullPointerException("Null child not allowed") : new TreePath(this, child);
        public virtual TreePath getParentPath() => parentPath;
        public override string toString()
        {
            var sb = new global::System.Text.StringBuilder("[");
            object[] p = getPath();
            for (int i = 0; i < p.Length; i++) { if (i > 0) sb.Append(", "); sb.Append(java.lang.Object.instancehelper_toString(p[i])); }
            return sb.Append(']').ToString();
        }
    }

    public partial class DefaultTreeModel : java.lang.Object, java.io.Serializable.__Interface, TreeModel
    {
        protected TreeNode root;
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// Listeners are kept in this list and listenerList stays empty. The fire methods below
        /// call them in the order they were added. Swing's DefaultTreeModel keeps them in
        /// listenerList and notifies the most recently added first.
        /// </summary>
        private readonly List<TreeModelListener> listeners = new List<TreeModelListener>();
        protected bool asksAllowsChildren;

        public DefaultTreeModel(TreeNode root) : this(root, false) { }
        public DefaultTreeModel(TreeNode root, bool asksAllowsChildren) { this.root = root; this.asksAllowsChildren = asksAllowsChildren; }

        public virtual void setAsksAllowsChildren(bool newValue) => asksAllowsChildren = newValue;
        public virtual void setRoot(TreeNode root)
        {
            object oldRoot = this.root;
            this.root = root;
            if (root == null && oldRoot != null) fireTreeStructureChanged(this, null);
            else nodeStructureChanged(root);
        }
        public virtual object getRoot() => root;
        public virtual int getIndexOfChild(object parent, object child) => parent == null || child == null ? -1 : ((TreeNode)parent).getIndex((TreeNode)child);
        public virtual object getChild(object parent, int index) => ((TreeNode)parent).getChildAt(index);
        public virtual int getChildCount(object parent) => ((TreeNode)parent).getChildCount();
        public virtual bool isLeaf(object node) => asksAllowsChildren ? !((TreeNode)node).getAllowsChildren() : ((TreeNode)node).isLeaf();
        public virtual void reload() => reload(root);
        public virtual void valueForPathChanged(TreePath path, object newValue)
        {
            var aNode = (MutableTreeNode)path.getLastPathComponent();
            aNode.setUserObject(newValue);
            nodeChanged(aNode);
        }
        public virtual void insertNodeInto(MutableTreeNode newChild, MutableTreeNode parent, int index)
        {
            parent.insert(newChild, index);
            nodesWereInserted(parent, new[] { index });
        }
        public virtual void removeNodeFromParent(MutableTreeNode node)
        {
            var parent = (MutableTreeNode)node.getParent();
            if (parent == null) throw new java.lang.IllegalArgumentException("node does not have a parent.");
            int[] childIndex = { parent.getIndex(node) };
            parent.remove(childIndex[0]);
            nodesWereRemoved(parent, childIndex, new object[] { node });
        }
        public virtual void nodeChanged(TreeNode node)
        {
            if (listeners.Count > 0 && node != null)
            {
                TreeNode parent = node.getParent();
                if (parent != null)
                {
                    int anIndex = parent.getIndex(node);
                    if (anIndex != -1) nodesChanged(parent, new[] { anIndex });
                }
                else if (node == getRoot()) nodesChanged(node, null);
            }
        }
        public virtual void reload(TreeNode node) { if (node != null) fireTreeStructureChanged(this, getPathToRoot(node), null, null); }
        public virtual void nodesWereInserted(TreeNode node, int[] childIndices)
        {
            if (listeners.Count > 0 && node != null && childIndices != null && childIndices.Length > 0)
            {
                var newChildren = new object[childIndices.Length];
                for (int i = 0; i < childIndices.Length; i++) newChildren[i] = node.getChildAt(childIndices[i]);
                fireTreeNodesInserted(this, getPathToRoot(node), childIndices, newChildren);
            }
        }
        public virtual void nodesWereRemoved(TreeNode node, int[] childIndices, object[] removedChildren)
        {
            if (node != null && childIndices != null) fireTreeNodesRemoved(this, getPathToRoot(node), childIndices, removedChildren);
        }
        public virtual void nodesChanged(TreeNode node, int[] childIndices)
        {
            if (node == null) return;
            if (childIndices != null)
            {
                if (childIndices.Length > 0)
                {
                    var cChildren = new object[childIndices.Length];
                    for (int i = 0; i < childIndices.Length; i++) cChildren[i] = node.getChildAt(childIndices[i]);
                    fireTreeNodesChanged(this, getPathToRoot(node), childIndices, cChildren);
                }
            }
            else if (node == getRoot()) fireTreeNodesChanged(this, getPathToRoot(node), null, null);
        }
        public virtual void nodeStructureChanged(TreeNode node) { if (node != null) fireTreeStructureChanged(this, getPathToRoot(node), null, null); }
        public virtual TreeNode[] getPathToRoot(TreeNode aNode) => getPathToRoot(aNode, 0);
        protected virtual TreeNode[] getPathToRoot(TreeNode aNode, int depth)
        {
            if (aNode == null) return depth == 0 ? null : new TreeNode[depth];
            depth++;
            TreeNode[] retNodes = aNode == root ? new TreeNode[depth] : getPathToRoot(aNode.getParent(), depth);
            retNodes[retNodes.Length - depth] = aNode;
            return retNodes;
        }
        public virtual void addTreeModelListener(TreeModelListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeTreeModelListener(TreeModelListener l) => listeners.Remove(l);
        public virtual TreeModelListener[] getTreeModelListeners() => listeners.ToArray();
        protected virtual void fireTreeNodesChanged(object source, object[] path, int[] childIndices, object[] children)
        {
            var e = new TreeModelEvent(source, path, childIndices, children);
            foreach (var l in listeners.ToArray()) l.treeNodesChanged(e);
        }
        protected virtual void fireTreeNodesInserted(object source, object[] path, int[] childIndices, object[] children)
        {
            var e = new TreeModelEvent(source, path, childIndices, children);
            foreach (var l in listeners.ToArray()) l.treeNodesInserted(e);
        }
        protected virtual void fireTreeNodesRemoved(object source, object[] path, int[] childIndices, object[] children)
        {
            var e = new TreeModelEvent(source, path, childIndices, children);
            foreach (var l in listeners.ToArray()) l.treeNodesRemoved(e);
        }
        protected virtual void fireTreeStructureChanged(object source, object[] path, int[] childIndices, object[] children)
        {
            var e = new TreeModelEvent(source, path, childIndices, children);
            foreach (var l in listeners.ToArray()) l.treeStructureChanged(e);
        }
        private void fireTreeStructureChanged(object source, TreePath path)
        {
            var e = new TreeModelEvent(source, path);
            foreach (var l in listeners.ToArray()) l.treeStructureChanged(e);
        }
    }

    public partial interface RowMapper { int[] getRowsForPaths(TreePath[] path); }

    public partial interface TreeSelectionModel
    {
        void setSelectionMode(int mode);
        int getSelectionMode();
        void setSelectionPath(TreePath path);
        void setSelectionPaths(TreePath[] paths);
        void addSelectionPath(TreePath path);
        void addSelectionPaths(TreePath[] paths);
        void removeSelectionPath(TreePath path);
        void removeSelectionPaths(TreePath[] paths);
        TreePath getSelectionPath();
        TreePath[] getSelectionPaths();
        int getSelectionCount();
        bool isPathSelected(TreePath path);
        bool isSelectionEmpty();
        void clearSelection();
        TreePath getLeadSelectionPath();
        void addTreeSelectionListener(TreeSelectionListener x);
        void removeTreeSelectionListener(TreeSelectionListener x);

        public static class __Fields
        {
            public const int SINGLE_TREE_SELECTION = 1, CONTIGUOUS_TREE_SELECTION = 2, DISCONTIGUOUS_TREE_SELECTION = 4;
        }
    }

    public partial class DefaultTreeSelectionModel : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface, TreeSelectionModel
    {
        public const string SELECTION_MODE_PROPERTY = "selectionMode";
        public const int SINGLE_TREE_SELECTION = 1, CONTIGUOUS_TREE_SELECTION = 2, DISCONTIGUOUS_TREE_SELECTION = 4;
        protected int selectionMode = DISCONTIGUOUS_TREE_SELECTION;
        private readonly List<TreePath> selection = new List<TreePath>();
        private readonly List<TreeSelectionListener> listeners = new List<TreeSelectionListener>();
        private TreePath leadPath;

        /// <summary>
        /// Swing fires a property change for SELECTION_MODE_PROPERTY when the mode changes; this
        /// stub fires nothing. It also stores CONTIGUOUS_TREE_SELECTION without enforcing it,
        /// because there is no row mapper. Only the single mode trims the current selection,
        /// keeping its first path.
        /// </summary>
        public virtual void setSelectionMode(int mode)
        {
            selectionMode = mode == SINGLE_TREE_SELECTION || mode == CONTIGUOUS_TREE_SELECTION ? mode : DISCONTIGUOUS_TREE_SELECTION;
            if (selectionMode == SINGLE_TREE_SELECTION && selection.Count > 1) setSelectionPath(selection[0]);
        }
        public virtual int getSelectionMode() => selectionMode;
        public virtual void setSelectionPath(TreePath path) => setSelectionPaths(path == null ? null : new[] { path });
        public virtual void setSelectionPaths(TreePath[] paths)
        {
            var old = selection.ToArray();
            TreePath oldLead = leadPath;
            selection.Clear();
            if (paths != null)
                foreach (var p in paths)
                    if (p != null && !selection.Contains(p)) { selection.Add(p); if (selectionMode == SINGLE_TREE_SELECTION) break; }
            leadPath = selection.Count > 0 ? selection[selection.Count - 1] : null;
            Notify(old, oldLead);
        }
        public virtual void addSelectionPath(TreePath path) { if (path != null) addSelectionPaths(new[] { path }); }
        public virtual void addSelectionPaths(TreePath[] paths)
        {
            if (selectionMode == SINGLE_TREE_SELECTION) { if (paths != null && paths.Length > 0) setSelectionPath(paths[paths.Length - 1]); return; }
            var old = selection.ToArray();
            TreePath oldLead = leadPath;
            if (paths != null) foreach (var p in paths) if (p != null && !selection.Contains(p)) { selection.Add(p); leadPath = p; }
            Notify(old, oldLead);
        }
        public virtual void removeSelectionPath(TreePath path) { if (path != null) removeSelectionPaths(new[] { path }); }
        public virtual void removeSelectionPaths(TreePath[] paths)
        {
            var old = selection.ToArray();
            TreePath oldLead = leadPath;
            if (paths != null) foreach (var p in paths) selection.Remove(p);
            if (leadPath != null && !selection.Contains(leadPath)) leadPath = selection.Count > 0 ? selection[selection.Count - 1] : null;
            Notify(old, oldLead);
        }
        public virtual TreePath getSelectionPath() => selection.Count > 0 ? selection[0] : null;
        public virtual TreePath[] getSelectionPaths() => selection.Count > 0 ? selection.ToArray() : null;
        public virtual int getSelectionCount() => selection.Count;
        public virtual bool isPathSelected(TreePath path) => path != null && selection.Contains(path);
        public virtual bool isSelectionEmpty() => selection.Count == 0;
        public virtual void clearSelection() => setSelectionPaths(null);
        public virtual TreePath getLeadSelectionPath() => leadPath;
        public virtual void addTreeSelectionListener(TreeSelectionListener x) { if (x != null) listeners.Add(x); }
        public virtual void removeTreeSelectionListener(TreeSelectionListener x) => listeners.Remove(x);
        public virtual TreeSelectionListener[] getTreeSelectionListeners() => listeners.ToArray();
        /// <summary>
        /// Listeners run in the order they were added. Swing's DefaultTreeSelectionModel notifies
        /// them from the most recently added back to the first.
        /// </summary>
        protected virtual void fireValueChanged(TreeSelectionEvent e) { foreach (var l in listeners.ToArray()) l.valueChanged(e); }

        private void Notify(TreePath[] old, TreePath oldLead)
        {
            var changed = new List<TreePath>();
            var isNew = new List<bool>();
            foreach (var p in old) if (!selection.Contains(p)) { changed.Add(p); isNew.Add(false); }
            foreach (var p in selection) if (global::System.Array.IndexOf(old, p) < 0) { changed.Add(p); isNew.Add(true); }
            if (changed.Count > 0) fireValueChanged(new TreeSelectionEvent(this, changed.ToArray(), isNew.ToArray(), oldLead, leadPath));
        }
        /// <summary>
        /// MemberwiseClone copies only the references to the lists. The clone and this model
        /// therefore share one selection list and one listener list, and a change through either
        /// shows in both. Swing's clone gets its own copy of the selection and no listeners.
        /// </summary>
        public override object clone() => MemberwiseClone();
    }
}
