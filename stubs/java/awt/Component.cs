// Stand-in for java.awt.Component: a GUI element that keeps its state (bounds, colours, font, visibility, listeners) and dispatches events; nothing is shown.
using global::System.Collections.Generic;

namespace java.awt
{
    public abstract partial class Component : java.lang.Object, image.ImageObserver, MenuContainer, java.io.Serializable.__Interface
    {
        public const float TOP_ALIGNMENT = 0.0f, CENTER_ALIGNMENT = 0.5f, BOTTOM_ALIGNMENT = 1.0f, LEFT_ALIGNMENT = 0.0f, RIGHT_ALIGNMENT = 1.0f;
        private static readonly object treeLock = new object();
        internal Container parent;
        internal int x, y, width, height;
        private string name;
        private bool visible = true, enabled = true, focusable = true, valid, ignoreRepaint, displayable;
        private Color foreground, background;
        private Font font;
        private Cursor cursor;
        private Dimension prefSize, minSize, maxSize;
        private java.util.Locale locale;
        private long eventMask;
        private readonly Dictionary<global::System.Type, List<java.util.EventListener>> listeners = new();
        private java.beans.PropertyChangeSupport changeSupport;

        protected Component() { }
        protected Component(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public object getTreeLock() => treeLock;
        public virtual string getName() => name;
        public virtual void setName(string name) { string old = this.name; this.name = name; firePropertyChange("name", old, name); }
        public virtual Container getParent() => parent;
        public virtual Container getFocusCycleRootAncestor()
        {
            for (Container p = parent; p != null; p = p.getParent()) if (p.isFocusCycleRoot()) return p;
            return null;
        }
        public virtual Toolkit getToolkit() => Toolkit.getDefaultToolkit();

        public virtual int getX() => x;
        public virtual int getY() => y;
        public virtual int getWidth() => width;
        public virtual int getHeight() => height;
        public virtual Rectangle getBounds() => new Rectangle(x, y, width, height);
        public virtual Rectangle getBounds(Rectangle rv) { if (rv == null) return getBounds(); rv.setBounds(x, y, width, height); return rv; }
        public virtual Point getLocation() => new Point(x, y);
        public virtual Point getLocation(Point rv) { if (rv == null) return getLocation(); rv.setLocation(x, y); return rv; }
        public virtual Dimension getSize() => new Dimension(width, height);
        public virtual Dimension getSize(Dimension rv) { if (rv == null) return getSize(); rv.setSize(width, height); return rv; }
        public virtual void setBounds(int x, int y, int width, int height) => reshape(x, y, width, height);
        public virtual void setBounds(Rectangle r) => setBounds(r.x, r.y, r.width, r.height);
        public virtual void reshape(int x, int y, int width, int height)
        {
            bool resized = this.width != width || this.height != height, moved = this.x != x || this.y != y;
            this.x = x; this.y = y; this.width = width; this.height = height;
            // Listeners are called at once on the calling thread, and only if some are registered;
            // Java posts the ComponentEvent to the event queue instead.
            if (resized) { invalidate(); fireComponentEvent(@event.ComponentEvent.COMPONENT_RESIZED); }
            if (moved) fireComponentEvent(@event.ComponentEvent.COMPONENT_MOVED);
        }
        public virtual void setLocation(int x, int y) => setBounds(x, y, width, height);
        public virtual void setLocation(Point p) => setLocation(p.x, p.y);
        public virtual void setSize(int width, int height) => setBounds(x, y, width, height);
        public virtual void setSize(Dimension d) => setSize(d.width, d.height);
        public virtual void resize(int width, int height) => setSize(width, height);
        public virtual bool contains(int x, int y) => x >= 0 && x < width && y >= 0 && y < height;
        public virtual bool contains(Point p) => contains(p.x, p.y);
        public virtual bool inside(int x, int y) => contains(x, y);
        public virtual Component getComponentAt(int x, int y) => contains(x, y) ? this : null;
        public virtual Component getComponentAt(Point p) => getComponentAt(p.x, p.y);
        // Headless: no mouse lies over a component and no screen configuration is attached.
        public virtual Point getMousePosition() => null;
        public virtual GraphicsConfiguration getGraphicsConfiguration() => null;
        public virtual Point getLocationOnScreen()
        {
            if (!isShowing()) throw new IllegalComponentStateException("component must be showing on the screen to determine its location");
            Point p = new Point(x, y);
            for (Container c = parent; c != null; c = c.parent) p.translate(c.x, c.y);
            return p;
        }

        public virtual Dimension getPreferredSize() => prefSize != null ? new Dimension(prefSize) : getMinimumSize();
        public virtual void setPreferredSize(Dimension d) { var old = prefSize; prefSize = d; firePropertyChange("preferredSize", old, d); }
        public virtual bool isPreferredSizeSet() => prefSize != null;
        public virtual Dimension getMinimumSize() => minSize != null ? new Dimension(minSize) : getSize();
        public virtual void setMinimumSize(Dimension d) { var old = minSize; minSize = d; firePropertyChange("minimumSize", old, d); }
        public virtual bool isMinimumSizeSet() => minSize != null;
        public virtual Dimension getMaximumSize() => maxSize != null ? new Dimension(maxSize) : new Dimension(short.MaxValue, short.MaxValue);
        public virtual void setMaximumSize(Dimension d) { var old = maxSize; maxSize = d; firePropertyChange("maximumSize", old, d); }
        public virtual bool isMaximumSizeSet() => maxSize != null;
        public virtual Dimension preferredSize() => getPreferredSize();
        public virtual Dimension minimumSize() => getMinimumSize();
        public virtual float getAlignmentX() => CENTER_ALIGNMENT;
        public virtual float getAlignmentY() => CENTER_ALIGNMENT;
        public virtual int getBaseline(int width, int height) { if (width < 0 || height < 0) throw new java.lang.IllegalArgumentException("Width and height must be >= 0"); return -1; }

        public virtual bool isVisible() => visible;
        public virtual void setVisible(bool b)
        {
            if (visible == b) return;
            visible = b;
            if (parent != null) parent.invalidate();
            fireComponentEvent(b ? @event.ComponentEvent.COMPONENT_SHOWN : @event.ComponentEvent.COMPONENT_HIDDEN);
        }
        public virtual void show() => setVisible(true);
        public virtual void hide() => setVisible(false);
        public virtual bool isShowing() => visible && displayable && (parent == null ? this is Window : parent.isShowing());
        public virtual bool isDisplayable() => displayable;
        public virtual void addNotify() { displayable = true; invalidate(); }
        public virtual void removeNotify() { displayable = false; }
        public virtual bool isEnabled() => enabled;
        public virtual void setEnabled(bool b) { enabled = b; }
        public virtual void enable() => setEnabled(true);
        public virtual void disable() => setEnabled(false);
        public virtual bool isOpaque() => false;
        /// <summary>
        /// Always true here; Java's Component is lightweight only once it has a lightweight peer,
        /// so it is false before addNotify.
        /// </summary>
        public virtual bool isLightweight() => true;
        public virtual bool isValid() => valid;
        /// <summary>
        /// Only this flag is cleared here; Java's invalidate also invalidates the parent chain.
        /// </summary>
        public virtual void invalidate() { valid = false; }
        public virtual void validate() { valid = true; }
        /// <summary>
        /// Validates just the parent here; Java climbs to the nearest validate root and validates
        /// that.
        /// </summary>
        public virtual void revalidate() { invalidate(); if (parent != null) parent.validate(); else validate(); }
        public virtual void doLayout() { }
        public virtual void setIgnoreRepaint(bool b) => ignoreRepaint = b;
        public virtual bool getIgnoreRepaint() => ignoreRepaint;

        public virtual Color getForeground() => foreground ?? parent?.getForeground();
        public virtual void setForeground(Color c) { var old = foreground; foreground = c; firePropertyChange("foreground", old, c); }
        public virtual bool isForegroundSet() => foreground != null;
        public virtual Color getBackground() => background ?? parent?.getBackground();
        public virtual void setBackground(Color c) { var old = background; background = c; firePropertyChange("background", old, c); }
        public virtual bool isBackgroundSet() => background != null;
        public virtual Font getFont() => font ?? parent?.getFont();
        public virtual void setFont(Font f) { var old = font; font = f; firePropertyChange("font", old, f); invalidate(); }
        public virtual bool isFontSet() => font != null;
        public virtual FontMetrics getFontMetrics(Font f) => FontMetrics.forFont(f);
        public virtual Cursor getCursor() => cursor ?? parent?.getCursor() ?? Cursor.getDefaultCursor();
        public virtual void setCursor(Cursor c) => cursor = c;
        public virtual bool isCursorSet() => cursor != null;
        public virtual java.util.Locale getLocale()
        {
            if (locale != null) return locale;
            if (parent == null) throw new IllegalComponentStateException("This component must have a parent in order to determine its locale");
            return parent.getLocale();
        }
        public virtual void setLocale(java.util.Locale l) { var old = locale; locale = l; firePropertyChange("locale", old, l); }

        public virtual Graphics getGraphics() => null;
        public virtual void paint(Graphics g) { }
        public virtual void update(Graphics g) => paint(g);
        public virtual void paintAll(Graphics g) => paint(g);
        public virtual void print(Graphics g) => paint(g);
        public virtual void printAll(Graphics g) => print(g);
        /// <summary>
        /// Repaint requests are dropped here; Java schedules a later call to update.
        /// </summary>
        public virtual void repaint() { }
        public virtual void repaint(long tm) { }
        public virtual void repaint(int x, int y, int width, int height) { }
        public virtual void repaint(long tm, int x, int y, int width, int height) { }
        public virtual Image createImage(int width, int height) => displayable ? new image.BufferedImage(width, height, image.BufferedImage.TYPE_INT_ARGB) : null;
        public virtual Image createImage(image.ImageProducer producer) => getToolkit().createImage(producer);
        public virtual bool imageUpdate(Image img, int infoflags, int x, int y, int w, int h) => (infoflags & (image.ImageObserver.__Fields.ALLBITS | image.ImageObserver.__Fields.ABORT)) == 0;
        /// <summary>
        /// Every image counts as fully prepared here; Java asks the toolkit for the real load
        /// status.
        /// </summary>
        public virtual bool prepareImage(Image img, image.ImageObserver observer) => true;
        public virtual int checkImage(Image img, image.ImageObserver observer) => image.ImageObserver.__Fields.ALLBITS;

        public virtual void requestFocus() { }
        public virtual bool requestFocusInWindow() => false;
        public virtual bool hasFocus() => false;
        public virtual bool isFocusOwner() => false;
        public virtual bool isFocusable() => focusable;
        public virtual void setFocusable(bool b) => focusable = b;
        public virtual void transferFocus() { }
        /// <summary>
        /// The flag is ignored here; Java stores it and fires a focusTraversalKeysEnabled property
        /// change.
        /// </summary>
        public virtual void setFocusTraversalKeysEnabled(bool b) { }

        // Listener bookkeeping shared by all add/remove pairs.
        internal void AddListener<T>(T l) where T : class, java.util.EventListener
        {
            if (l == null) return;
            lock (listeners) { if (!listeners.TryGetValue(typeof(T), out var list)) listeners[typeof(T)] = list = new List<java.util.EventListener>(); list.Add(l); }
        }
        internal void RemoveListener<T>(T l) where T : class, java.util.EventListener
        {
            if (l == null) return;
            lock (listeners) { if (listeners.TryGetValue(typeof(T), out var list)) list.Remove(l); }
        }
        internal T[] Listeners<T>() where T : class, java.util.EventListener
        {
            lock (listeners) { if (!listeners.TryGetValue(typeof(T), out var list)) return new T[0]; var r = new T[list.Count]; for (int i = 0; i < r.Length; i++) r[i] = (T)list[i]; return r; }
        }
        public virtual void addMouseListener(@event.MouseListener l) => AddListener(l);
        public virtual void removeMouseListener(@event.MouseListener l) => RemoveListener(l);
        public virtual @event.MouseListener[] getMouseListeners() => Listeners<@event.MouseListener>();
        public virtual void addMouseMotionListener(@event.MouseMotionListener l) => AddListener(l);
        public virtual void removeMouseMotionListener(@event.MouseMotionListener l) => RemoveListener(l);
        public virtual @event.MouseMotionListener[] getMouseMotionListeners() => Listeners<@event.MouseMotionListener>();
        public virtual @event.MouseWheelListener[] getMouseWheelListeners() => Listeners<@event.MouseWheelListener>();
        public virtual void addMouseWheelListener(@event.MouseWheelListener l) => AddListener(l);
        public virtual void removeMouseWheelListener(@event.MouseWheelListener l) => RemoveListener(l);
        public virtual void addKeyListener(@event.KeyListener l) => AddListener(l);
        public virtual void removeKeyListener(@event.KeyListener l) => RemoveListener(l);
        public virtual @event.KeyListener[] getKeyListeners() => Listeners<@event.KeyListener>();
        public virtual void addFocusListener(@event.FocusListener l) => AddListener(l);
        public virtual void removeFocusListener(@event.FocusListener l) => RemoveListener(l);
        public virtual @event.FocusListener[] getFocusListeners() => Listeners<@event.FocusListener>();
        public virtual void addComponentListener(@event.ComponentListener l) => AddListener(l);
        public virtual void removeComponentListener(@event.ComponentListener l) => RemoveListener(l);
        public virtual @event.ComponentListener[] getComponentListeners() => Listeners<@event.ComponentListener>();
        public virtual void addHierarchyListener(@event.HierarchyListener l) => AddListener(l);
        public virtual void removeHierarchyListener(@event.HierarchyListener l) => RemoveListener(l);

        public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener l) { if (l == null) return; (changeSupport ??= new java.beans.PropertyChangeSupport(this)).addPropertyChangeListener(l); }
        public virtual void addPropertyChangeListener(string propertyName, java.beans.PropertyChangeListener l) { if (l == null) return; (changeSupport ??= new java.beans.PropertyChangeSupport(this)).addPropertyChangeListener(propertyName, l); }
        public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener l) => changeSupport?.removePropertyChangeListener(l);
        public virtual void removePropertyChangeListener(string propertyName, java.beans.PropertyChangeListener l) => changeSupport?.removePropertyChangeListener(propertyName, l);
        public virtual java.beans.PropertyChangeListener[] getPropertyChangeListeners() => changeSupport?.getPropertyChangeListeners() ?? new java.beans.PropertyChangeListener[0];
        protected virtual void firePropertyChange(string propertyName, object oldValue, object newValue) => changeSupport?.firePropertyChange(propertyName, oldValue, newValue);
        protected virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue) => changeSupport?.firePropertyChange(propertyName, oldValue, newValue);
        protected virtual void firePropertyChange(string propertyName, int oldValue, int newValue) => changeSupport?.firePropertyChange(propertyName, oldValue, newValue);
        public virtual void firePropertyChange(string propertyName, long oldValue, long newValue) => changeSupport?.firePropertyChange(propertyName, java.lang.Long.valueOf(oldValue), java.lang.Long.valueOf(newValue));
        public virtual void firePropertyChange(string propertyName, float oldValue, float newValue) => changeSupport?.firePropertyChange(propertyName, java.lang.Float.valueOf(oldValue), java.lang.Float.valueOf(newValue));
        public virtual void firePropertyChange(string propertyName, double oldValue, double newValue) => changeSupport?.firePropertyChange(propertyName, java.lang.Double.valueOf(oldValue), java.lang.Double.valueOf(newValue));

        /// <summary>
        /// The mask is stored but never read here, so enabling events without listeners dispatches
        /// nothing, unlike Java's Component.
        /// </summary>
        protected void enableEvents(long eventsToEnable) => eventMask |= eventsToEnable;
        protected void disableEvents(long eventsToDisable) => eventMask &= ~eventsToDisable;
        private void fireComponentEvent(int id)
        {
            var ls = Listeners<@event.ComponentListener>();
            if (ls.Length > 0) processComponentEvent(new @event.ComponentEvent(this, id));
        }
        /// <summary>
        /// Goes straight to processEvent here; Java first checks whether the event type is enabled
        /// or has listeners.
        /// </summary>
        public void dispatchEvent(AWTEvent e) => processEvent(e);
        protected virtual void processEvent(AWTEvent e)
        {
            switch (e)
            {
                case @event.MouseWheelEvent w: processMouseWheelEvent(w); break;
                case @event.MouseEvent m when m.getID() == @event.MouseEvent.MOUSE_MOVED || m.getID() == @event.MouseEvent.MOUSE_DRAGGED: processMouseMotionEvent(m); break;
                case @event.MouseEvent m: processMouseEvent(m); break;
                case @event.KeyEvent k: processKeyEvent(k); break;
                case @event.FocusEvent f: processFocusEvent(f); break;
                case @event.ComponentEvent c when c.GetType() == typeof(@event.ComponentEvent): processComponentEvent(c); break;
            }
        }
        protected virtual void processComponentEvent(@event.ComponentEvent e)
        {
            foreach (var l in Listeners<@event.ComponentListener>())
                switch (e.getID())
                {
                    case @event.ComponentEvent.COMPONENT_RESIZED: l.componentResized(e); break;
                    case @event.ComponentEvent.COMPONENT_MOVED: l.componentMoved(e); break;
                    case @event.ComponentEvent.COMPONENT_SHOWN: l.componentShown(e); break;
                    case @event.ComponentEvent.COMPONENT_HIDDEN: l.componentHidden(e); break;
                }
        }
        protected virtual void processMouseEvent(@event.MouseEvent e)
        {
            foreach (var l in Listeners<@event.MouseListener>())
                switch (e.getID())
                {
                    case @event.MouseEvent.MOUSE_PRESSED: l.mousePressed(e); break;
                    case @event.MouseEvent.MOUSE_RELEASED: l.mouseReleased(e); break;
                    case @event.MouseEvent.MOUSE_CLICKED: l.mouseClicked(e); break;
                    case @event.MouseEvent.MOUSE_ENTERED: l.mouseEntered(e); break;
                    case @event.MouseEvent.MOUSE_EXITED: l.mouseExited(e); break;
                }
        }
        protected virtual void processMouseMotionEvent(@event.MouseEvent e)
        {
            foreach (var l in Listeners<@event.MouseMotionListener>())
                if (e.getID() == @event.MouseEvent.MOUSE_DRAGGED) l.mouseDragged(e); else l.mouseMoved(e);
        }
        protected virtual void processMouseWheelEvent(@event.MouseWheelEvent e)
        {
            foreach (var l in Listeners<@event.MouseWheelListener>()) l.mouseWheelMoved(e);
        }
        protected virtual void processKeyEvent(@event.KeyEvent e)
        {
            foreach (var l in Listeners<@event.KeyListener>())
                switch (e.getID())
                {
                    case @event.KeyEvent.KEY_PRESSED: l.keyPressed(e); break;
                    case @event.KeyEvent.KEY_RELEASED: l.keyReleased(e); break;
                    case @event.KeyEvent.KEY_TYPED: l.keyTyped(e); break;
                }
        }
        protected virtual void processFocusEvent(@event.FocusEvent e)
        {
            foreach (var l in Listeners<@event.FocusListener>())
                if (e.getID() == @event.FocusEvent.FOCUS_GAINED) l.focusGained(e); else l.focusLost(e);
        }

        public virtual javax.accessibility.AccessibleContext getAccessibleContext() => null;
        public virtual ComponentOrientation getComponentOrientation() => ComponentOrientation.UNKNOWN;
        /// <summary>
        /// The orientation is ignored here; Java's Component stores it and fires a
        /// componentOrientation property change.
        /// </summary>
        public virtual void setComponentOrientation(ComponentOrientation o) { }
        protected virtual string paramString() => (name ?? "") + "," + x + "," + y + "," + width + "x" + height + (valid ? "" : ",invalid") + (visible ? "" : ",hidden") + (enabled ? "" : ",disabled");
        public override string toString() => getClass().getName() + "[" + paramString() + "]";
    }

    public partial interface MenuContainer { }

    public partial class IllegalComponentStateException : java.lang.IllegalStateException
    {
        public IllegalComponentStateException() { }
        public IllegalComponentStateException(string s) : base(s) { }
    }
}
