// Stand-in for java.awt.Container: keeps its children, layout manager and insets; layout managers do run.
using global::System.Collections.Generic;

namespace java.awt
{
    public partial class Container : Component
    {
        /// <summary>
        /// Holds children in z-order in a list guarded by the tree lock, passes adds and removes on
        /// to the layout manager, and fires container events only after the lock is released. On
        /// validate, the layout manager sizes and places the children.
        /// </summary>
        private readonly List<Component> children = new List<Component>();
        private LayoutManager layoutMgr;
        private bool focusCycleRoot;

        public Container() { }
        protected Container(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// This always returns null here. AWT throws HeadlessException when headless, and otherwise
        /// gives the pointer position when the pointer is over the container.
        /// </summary>
        public virtual Point getMousePosition(bool allowChildren) => null; // headless: no mouse
        public virtual int getComponentCount() { lock (getTreeLock()) return children.Count; }
        public virtual int countComponents() => getComponentCount();
        public virtual Component getComponent(int n)
        {
            lock (getTreeLock())
            {
                if (n < 0 || n >= children.Count) throw new java.lang.ArrayIndexOutOfBoundsException("No such child: " + n);
                return children[n];
            }
        }
        public virtual Component[] getComponents() { lock (getTreeLock()) return children.ToArray(); }
        public virtual Insets getInsets() => new Insets(0, 0, 0, 0);
        public virtual Insets insets() => getInsets();

        public virtual Component add(Component comp) { addImpl(comp, null, -1); return comp; }
        public virtual Component add(string name, Component comp) { addImpl(comp, name, -1); return comp; }
        public virtual Component add(Component comp, int index) { addImpl(comp, null, index); return comp; }
        public virtual void add(Component comp, object constraints) => addImpl(comp, constraints, -1);
        public virtual void add(Component comp, object constraints, int index) => addImpl(comp, constraints, index);
        protected virtual void addImpl(Component comp, object constraints, int index)
        {
            lock (getTreeLock())
            {
                if (index > children.Count || (index < 0 && index != -1)) throw new java.lang.IllegalArgumentException("illegal component position");
                for (Container cn = this; cn != null; cn = cn.parent)
                    if (cn == comp) throw new java.lang.IllegalArgumentException("adding container's parent to itself");
                if (comp is Window) throw new java.lang.IllegalArgumentException("adding a window to a container");
                if (comp.parent != null)
                {
                    if (comp.parent == this && index >= 0 && children.IndexOf(comp) < index) index--;
                    comp.parent.remove(comp);
                }
                if (index == -1) children.Add(comp); else children.Insert(index, comp);
                comp.parent = this;
                if (layoutMgr is LayoutManager2 lm2) lm2.addLayoutComponent(comp, constraints);
                else if (layoutMgr != null) layoutMgr.addLayoutComponent(constraints as string, comp);
                if (isDisplayable()) comp.addNotify();
                invalidate();
            }
            var e = new @event.ContainerEvent(this, @event.ContainerEvent.COMPONENT_ADDED, comp);
            foreach (var l in Listeners<@event.ContainerListener>()) l.componentAdded(e);
        }
        public virtual void remove(int index)
        {
            Component comp;
            lock (getTreeLock())
            {
                if (index < 0 || index >= children.Count) throw new java.lang.ArrayIndexOutOfBoundsException("Array index out of range: " + index);
                comp = children[index];
                if (isDisplayable()) comp.removeNotify();
                layoutMgr?.removeLayoutComponent(comp);
                children.RemoveAt(index);
                comp.parent = null;
                invalidate();
            }
            var e = new @event.ContainerEvent(this, @event.ContainerEvent.COMPONENT_REMOVED, comp);
            foreach (var l in Listeners<@event.ContainerListener>()) l.componentRemoved(e);
        }
        public virtual void remove(Component comp)
        {
            int i;
            lock (getTreeLock()) i = comp != null && comp.parent == this ? children.IndexOf(comp) : -1;
            if (i >= 0) remove(i);
        }
        public virtual void removeAll() { while (getComponentCount() > 0) remove(getComponentCount() - 1); }
        public virtual bool isAncestorOf(Component c)
        {
            for (Container p = c?.parent; p != null; p = p.parent) if (p == this) return true;
            return false;
        }
        public virtual int getComponentZOrder(Component comp) { lock (getTreeLock()) return comp?.parent == this ? children.IndexOf(comp) : -1; }
        public virtual void setComponentZOrder(Component comp, int index)
        {
            lock (getTreeLock())
            {
                if (comp.parent == this) children.Remove(comp); else comp.parent?.remove(comp);
                // An index past the end is clamped to the end here, where AWT throws
                // IllegalArgumentException. A negative index makes List.Insert throw
                // ArgumentOutOfRangeException instead.
                children.Insert(global::System.Math.Min(index, children.Count), comp); comp.parent = this;
            }
        }

        public virtual LayoutManager getLayout() => layoutMgr;
        public virtual void setLayout(LayoutManager mgr) { layoutMgr = mgr; invalidate(); }
        public override void doLayout() => layoutMgr?.layoutContainer(this);
        public virtual void layout() => doLayout();
        public override void invalidate()
        {
            if (layoutMgr is LayoutManager2 lm2) lm2.invalidateLayout(this);
            base.invalidate();
        }
        public override void validate()
        {
            lock (getTreeLock())
            {
                if (isValid()) return;
                validateTree();
                base.validate();
            }
        }
        protected virtual void validateTree()
        {
            doLayout();
            foreach (var c in children.ToArray()) if (c is Container cc) cc.validate(); else c.validate();
        }
        public override Dimension getPreferredSize() => isPreferredSizeSet() || layoutMgr == null ? base.getPreferredSize() : layoutMgr.preferredLayoutSize(this);
        public override Dimension getMinimumSize() => isMinimumSizeSet() || layoutMgr == null ? base.getMinimumSize() : layoutMgr.minimumLayoutSize(this);
        public override Dimension getMaximumSize() => isMaximumSizeSet() || !(layoutMgr is LayoutManager2 lm2) ? base.getMaximumSize() : lm2.maximumLayoutSize(this);
        public override float getAlignmentX() => layoutMgr is LayoutManager2 lm2 ? lm2.getLayoutAlignmentX(this) : base.getAlignmentX();
        public override float getAlignmentY() => layoutMgr is LayoutManager2 lm2 ? lm2.getLayoutAlignmentY(this) : base.getAlignmentY();

        public override void addNotify() { base.addNotify(); foreach (var c in getComponents()) c.addNotify(); }
        public override void removeNotify() { foreach (var c in getComponents()) c.removeNotify(); base.removeNotify(); }
        public override Component getComponentAt(int x, int y)
        {
            if (!contains(x, y)) return null;
            foreach (var c in getComponents())
                if (c.isVisible() && c.contains(x - c.x, y - c.y)) return c;
            return this;
        }
        public virtual Component findComponentAt(int x, int y)
        {
            var c = getComponentAt(x, y);
            return c != this && c is Container cc ? cc.findComponentAt(x - c.x, y - c.y) ?? c : c;
        }
        /// <summary>
        /// Each child paints with the container's Graphics exactly as given. AWT first translates
        /// it to the child's position and clips it to the child's bounds.
        /// </summary>
        public virtual void paintComponents(Graphics g) { foreach (var c in getComponents()) if (c.isVisible()) c.paint(g); }
        public override void paint(Graphics g) => paintComponents(g);
        public virtual void addContainerListener(@event.ContainerListener l) => AddListener(l);
        public virtual void removeContainerListener(@event.ContainerListener l) => RemoveListener(l);
        public virtual @event.ContainerListener[] getContainerListeners() => Listeners<@event.ContainerListener>();
        public virtual bool isFocusCycleRoot() => focusCycleRoot;
        public virtual void setFocusCycleRoot(bool b) => focusCycleRoot = b;
        /// <summary>
        /// The policy is ignored here. In AWT it is stored and given back by
        /// getFocusTraversalPolicy.
        /// </summary>
        public virtual void setFocusTraversalPolicy(FocusTraversalPolicy policy) { }
    }

    public abstract partial class FocusTraversalPolicy : java.lang.Object { }

    public partial interface LayoutManager
    {
        void addLayoutComponent(string name, Component comp);
        void removeLayoutComponent(Component comp);
        Dimension preferredLayoutSize(Container parent);
        Dimension minimumLayoutSize(Container parent);
        void layoutContainer(Container parent);
    }

    public partial interface LayoutManager2 : LayoutManager
    {
        void addLayoutComponent(Component comp, object constraints);
        Dimension maximumLayoutSize(Container target);
        float getLayoutAlignmentX(Container target);
        float getLayoutAlignmentY(Container target);
        void invalidateLayout(Container target);
    }
}
