// Stand-in for javax.swing.JComponent: the Swing component base (borders, client properties, key bindings, tooltips, UI delegate); nothing is painted.
using global::System.Collections.Generic;

namespace javax.swing
{
    public abstract partial class JComponent : java.awt.Container, java.io.Serializable.__Interface, TransferHandler.HasGetTransferHandler
    {
        public const int WHEN_FOCUSED = 0, WHEN_ANCESTOR_OF_FOCUSED_COMPONENT = 1, WHEN_IN_FOCUSED_WINDOW = 2, UNDEFINED_CONDITION = -1;
        public const string TOOL_TIP_TEXT_KEY = "ToolTipText";
        [global::System.NonSerialized] protected plaf.ComponentUI ui;
        protected javax.swing.@event.EventListenerList listenerList = new javax.swing.@event.EventListenerList();
        private border.Border border;
        private bool opaque, doubleBuffered = true, autoscrolls, requestFocusEnabled = true, verifyInputWhenFocusTarget = true, inheritsPopupMenu;
        private float? alignmentX, alignmentY;
        private Dictionary<object, object> clientProperties;
        private InputMap focusInputMap, ancestorInputMap;
        private ComponentInputMap windowInputMap;
        private ActionMap actionMap;
        private JPopupMenu popupMenu;
        private TransferHandler transferHandler;
        private InputVerifier inputVerifier;
        private readonly List<javax.swing.@event.AncestorListener> ancestorListeners = new List<javax.swing.@event.AncestorListener>();
        private readonly List<java.beans.VetoableChangeListener> vetoableListeners = new List<java.beans.VetoableChangeListener>();
        private int debugGraphicsOptions;

        public JComponent() { base.setLocale(getDefaultLocale()); }
        // Triggers the class's static initialisation (IKVM's static-init hook); nothing else to do here.
        public static void __clinit__() { }
        protected JComponent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public virtual void setInheritsPopupMenu(bool value) { bool old = inheritsPopupMenu; inheritsPopupMenu = value; firePropertyChange("inheritsPopupMenu", old, value); }
        public virtual bool getInheritsPopupMenu() => inheritsPopupMenu;
        public virtual void setComponentPopupMenu(JPopupMenu popup) { var old = popupMenu; popupMenu = popup; firePropertyChange("componentPopupMenu", old, popup); }
        public virtual JPopupMenu getComponentPopupMenu()
        {
            if (!getInheritsPopupMenu()) return popupMenu;
            if (popupMenu == null)
                for (java.awt.Container parent = getParent(); parent != null; parent = parent.getParent())
                {
                    if (parent is JComponent jc) return jc.getComponentPopupMenu();
                    if (parent is java.awt.Window) break;
                }
            return popupMenu;
        }
        public virtual void updateUI() { }
        public virtual plaf.ComponentUI getUI() => ui;
        protected virtual void setUI(plaf.ComponentUI newUI)
        {
            ui?.uninstallUI(this);
            plaf.ComponentUI oldUI = ui;
            ui = newUI;
            ui?.installUI(this);
            firePropertyChange("UI", oldUI, newUI);
            revalidate();
            repaint();
        }
        public virtual string getUIClassID() => "ComponentUI";
        protected virtual java.awt.Graphics getComponentGraphics(java.awt.Graphics g) => g;
        protected virtual void paintComponent(java.awt.Graphics g) { if (ui != null) ui.update(g, this); }
        protected virtual void paintChildren(java.awt.Graphics g) => base.paint(g);
        protected virtual void paintBorder(java.awt.Graphics g) => border?.paintBorder(this, g, 0, 0, getWidth(), getHeight());
        public override void update(java.awt.Graphics g) => paint(g);
        public override void paint(java.awt.Graphics g)
        {
            if (g == null || getWidth() <= 0 || getHeight() <= 0) return;
            paintComponent(g);
            paintBorder(g);
            paintChildren(g);
        }
        /// <summary>
        /// Both overloads have empty bodies and paint nothing, unlike Swing, which paints the given
        /// region at once.
        /// </summary>
        public virtual void paintImmediately(int x, int y, int w, int h) { }
        public virtual void paintImmediately(java.awt.Rectangle r) { }
        /// <summary>
        /// Always false in this stub, unlike Swing, which reports whether a tile is being painted
        /// during a paint pass.
        /// </summary>
        public virtual bool isPaintingTile() => false;
        /// <summary>
        /// Always false here, unlike Swing, which returns true while the component is being
        /// printed.
        /// </summary>
        public virtual bool isPaintingForPrint() => false;
        public virtual bool isManagingFocus() => false;
        public virtual void setRequestFocusEnabled(bool requestFocusEnabled) => this.requestFocusEnabled = requestFocusEnabled;
        public virtual bool isRequestFocusEnabled() => requestFocusEnabled;
        public virtual void grabFocus() => requestFocus();
        public virtual void setVerifyInputWhenFocusTarget(bool verify) => verifyInputWhenFocusTarget = verify;
        public virtual bool getVerifyInputWhenFocusTarget() => verifyInputWhenFocusTarget;
        public virtual void setInputVerifier(InputVerifier inputVerifier) { var old = this.inputVerifier; this.inputVerifier = inputVerifier; firePropertyChange("inputVerifier", old, inputVerifier); }
        public virtual InputVerifier getInputVerifier() => inputVerifier;
        public virtual void setDebugGraphicsOptions(int debugOptions) => debugGraphicsOptions = debugOptions;
        public virtual int getDebugGraphicsOptions() => debugGraphicsOptions;

        public virtual void registerKeyboardAction(java.awt.@event.ActionListener anAction, string aCommand, KeyStroke aKeyStroke, int aCondition)
        {
            InputMap inputMap = getInputMap(aCondition, true);
            if (inputMap != null)
            {
                ActionMap am = getActionMap(true);
                var action = new ActionStandin(anAction, aCommand);
                inputMap.put(aKeyStroke, action);
                am?.put(action, action);
            }
        }
        public virtual void registerKeyboardAction(java.awt.@event.ActionListener anAction, KeyStroke aKeyStroke, int aCondition) => registerKeyboardAction(anAction, null, aKeyStroke, aCondition);
        public virtual void unregisterKeyboardAction(KeyStroke aKeyStroke)
        {
            ActionMap am = getActionMap(false);
            for (int counter = 0; counter < 3; counter++)
            {
                InputMap km = getInputMap(counter, false);
                if (km != null)
                {
                    object actionID = km.get(aKeyStroke);
                    if (am != null && actionID != null) am.remove(actionID);
                    km.remove(aKeyStroke);
                }
            }
        }
        public virtual KeyStroke[] getRegisteredKeyStrokes()
        {
            var all = new List<KeyStroke>();
            for (int counter = 0; counter < 3; counter++) { InputMap km = getInputMap(counter, false); if (km?.allKeys() is KeyStroke[] k) all.AddRange(k); }
            return all.ToArray();
        }
        public virtual int getConditionForKeyStroke(KeyStroke aKeyStroke)
        {
            for (int counter = 0; counter < 3; counter++) { InputMap inputMap = getInputMap(counter, false); if (inputMap != null && inputMap.get(aKeyStroke) != null) return counter; }
            return UNDEFINED_CONDITION;
        }
        public virtual java.awt.@event.ActionListener getActionForKeyStroke(KeyStroke aKeyStroke)
        {
            ActionMap am = getActionMap(false);
            if (am == null) return null;
            for (int counter = 0; counter < 3; counter++)
            {
                InputMap inputMap = getInputMap(counter, false);
                if (inputMap != null)
                {
                    object actionBinding = inputMap.get(aKeyStroke);
                    if (actionBinding != null) { Action action = am.get(actionBinding); return action is ActionStandin s ? s.getActionListener() : action; }
                }
            }
            return null;
        }
        public virtual void resetKeyboardActions()
        {
            for (int counter = 0; counter < 3; counter++) getInputMap(counter, false)?.clear();
            getActionMap(false)?.clear();
        }
        public void setInputMap(int condition, InputMap map)
        {
            switch (condition)
            {
                case WHEN_IN_FOCUSED_WINDOW:
                    if (map != null && !(map is ComponentInputMap)) throw new java.lang.IllegalArgumentException("WHEN_IN_FOCUSED_WINDOW InputMaps must be of type ComponentInputMap");
                    windowInputMap = (ComponentInputMap)map;
                    break;
                case WHEN_ANCESTOR_OF_FOCUSED_COMPONENT: ancestorInputMap = map; break;
                case WHEN_FOCUSED: focusInputMap = map; break;
                default: throw new java.lang.IllegalArgumentException("condition must be one of JComponent.WHEN_IN_FOCUSED_WINDOW, JComponent.WHEN_FOCUSED or JComponent.WHEN_ANCESTOR_OF_FOCUSED_COMPONENT");
            }
        }
        public InputMap getInputMap(int condition) => getInputMap(condition, true);
        public InputMap getInputMap() => getInputMap(WHEN_FOCUSED, true);
        public void setActionMap(ActionMap am) => actionMap = am;
        public ActionMap getActionMap() => getActionMap(true);
        internal InputMap getInputMap(int condition, bool create)
        {
            switch (condition)
            {
                case WHEN_FOCUSED: return focusInputMap ??= create ? new InputMap() : null;
                case WHEN_ANCESTOR_OF_FOCUSED_COMPONENT: return ancestorInputMap ??= create ? new InputMap() : null;
                case WHEN_IN_FOCUSED_WINDOW: return windowInputMap ??= create ? new ComponentInputMap(this) : null;
                default: throw new java.lang.IllegalArgumentException("condition must be one of JComponent.WHEN_IN_FOCUSED_WINDOW, JComponent.WHEN_FOCUSED or JComponent.WHEN_ANCESTOR_OF_FOCUSED_COMPONENT");
            }
        }
        internal ActionMap getActionMap(bool create) => actionMap ??= create ? new ActionMap() : null;

        // Runs the action bound to a key stroke, as the key binding machinery would on a key press.
        protected virtual bool processKeyBinding(KeyStroke ks, java.awt.@event.KeyEvent e, int condition, bool pressed)
        {
            InputMap map = getInputMap(condition, false);
            ActionMap am = getActionMap(false);
            if (map != null && am != null && isEnabled())
            {
                object binding = map.get(ks);
                Action action = binding == null ? null : am.get(binding);
                if (action != null) return SwingUtilities.notifyAction(action, ks, e, this, e.getModifiers());
            }
            return false;
        }

        public virtual void setBorder(border.Border border)
        {
            border.Border oldBorder = this.border;
            this.border = border;
            firePropertyChange("border", oldBorder, border);
            if (border != oldBorder) { revalidate(); repaint(); }
        }
        public virtual border.Border getBorder() => border;
        public override java.awt.Insets getInsets() => border != null ? border.getBorderInsets(this) : base.getInsets();
        public virtual java.awt.Insets getInsets(java.awt.Insets insets)
        {
            insets ??= new java.awt.Insets(0, 0, 0, 0);
            java.awt.Insets i = getInsets();
            insets.top = i.top; insets.left = i.left; insets.bottom = i.bottom; insets.right = i.right;
            return insets;
        }
        public override float getAlignmentY() => alignmentY ?? base.getAlignmentY();
        public virtual void setAlignmentY(float a) => alignmentY = a > 1 ? 1 : a < 0 ? 0 : a;
        public override float getAlignmentX() => alignmentX ?? base.getAlignmentX();
        public virtual void setAlignmentX(float a) => alignmentX = a > 1 ? 1 : a < 0 ? 0 : a;
        public override bool isOpaque() => opaque;
        public virtual void setOpaque(bool isOpaque) { bool old = opaque; opaque = isOpaque; firePropertyChange("opaque", old, isOpaque); }
        public virtual bool isOptimizedDrawingEnabled() => true;
        public virtual void setDoubleBuffered(bool aFlag) => doubleBuffered = aFlag;
        public virtual bool isDoubleBuffered() => doubleBuffered;
        public virtual void setAutoscrolls(bool autoscrolls) => this.autoscrolls = autoscrolls;
        public virtual bool getAutoscrolls() => autoscrolls;
        public virtual void setTransferHandler(TransferHandler newHandler) { var old = transferHandler; transferHandler = newHandler; firePropertyChange("transferHandler", old, newHandler); }
        public virtual TransferHandler getTransferHandler() => transferHandler;

        public virtual void setToolTipText(string text)
        {
            string oldText = getToolTipText();
            putClientProperty(TOOL_TIP_TEXT_KEY, text);
            ToolTipManager toolTipManager = ToolTipManager.sharedInstance();
            if (text != null) { if (oldText == null) toolTipManager.registerComponent(this); }
            else toolTipManager.unregisterComponent(this);
        }
        public virtual string getToolTipText() => (string)getClientProperty(TOOL_TIP_TEXT_KEY);
        public virtual string getToolTipText(java.awt.@event.MouseEvent @event) => getToolTipText();
        public virtual java.awt.Point getToolTipLocation(java.awt.@event.MouseEvent @event) => null;
        public virtual JToolTip createToolTip()
        {
            var tip = new JToolTip();
            tip.setComponent(this);
            return tip;
        }

        public virtual void scrollRectToVisible(java.awt.Rectangle aRect)
        {
            java.awt.Container parent;
            int dx = getX(), dy = getY();
            for (parent = getParent(); parent != null && !(parent is JComponent) && !(parent is java.awt.Window); parent = parent.getParent())
            {
                java.awt.Rectangle bounds = parent.getBounds();
                dx += bounds.x; dy += bounds.y;
            }
            if (parent != null && !(parent is java.awt.Window))
            {
                aRect.x += dx; aRect.y += dy;
                ((JComponent)parent).scrollRectToVisible(aRect);
                aRect.x -= dx; aRect.y -= dy;
            }
        }
        public virtual java.awt.Rectangle getVisibleRect()
        {
            var visibleRect = new java.awt.Rectangle(0, 0, getWidth(), getHeight());
            java.awt.Component p = getParent();
            int x = getX(), y = getY();
            while (p != null && !(p is java.awt.Window))
            {
                var r = new java.awt.Rectangle(-x, -y, p.getWidth(), p.getHeight());
                visibleRect = visibleRect.intersection(r);
                x += p.getX(); y += p.getY();
                p = p.getParent();
            }
            return visibleRect;
        }
        public virtual void computeVisibleRect(java.awt.Rectangle visibleRect) => visibleRect.setBounds(getVisibleRect());

        public object getClientProperty(object key)
        {
            if (key == null || clientProperties == null) return null;
            lock (clientProperties) return clientProperties.TryGetValue(key, out object v) ? v : null;
        }
        public void putClientProperty(object key, object value)
        {
            if (value == null && clientProperties == null) return;
            clientProperties ??= new Dictionary<object, object>(JavaEquality.Instance);
            object oldValue;
            lock (clientProperties)
            {
                clientProperties.TryGetValue(key, out oldValue);
                if (value != null) clientProperties[key] = value; else if (oldValue != null) clientProperties.Remove(key); else return;
            }
            firePropertyChange(java.lang.Object.instancehelper_toString(key), oldValue, value);
        }

        public virtual void addAncestorListener(javax.swing.@event.AncestorListener listener) { if (listener != null) ancestorListeners.Add(listener); }
        public virtual void removeAncestorListener(javax.swing.@event.AncestorListener listener) => ancestorListeners.Remove(listener);
        public virtual javax.swing.@event.AncestorListener[] getAncestorListeners() => ancestorListeners.ToArray();
        public virtual void addVetoableChangeListener(java.beans.VetoableChangeListener listener) { if (listener != null) vetoableListeners.Add(listener); }
        public virtual void removeVetoableChangeListener(java.beans.VetoableChangeListener listener) => vetoableListeners.Remove(listener);
        public virtual java.beans.VetoableChangeListener[] getVetoableChangeListeners() => vetoableListeners.ToArray();
        protected virtual void fireVetoableChange(string propertyName, object oldValue, object newValue)
        {
            if (vetoableListeners.Count == 0) return;
            var evt = new java.beans.PropertyChangeEvent(this, propertyName, oldValue, newValue);
            foreach (var l in vetoableListeners.ToArray()) l.vetoableChange(evt);
        }
        /// <summary>
        /// Only listenerList is asked here, so listeners kept in ancestorListeners and
        /// vetoableListeners are never returned. Swing answers AncestorListener,
        /// VetoableChangeListener and PropertyChangeListener types from their own lists.
        /// </summary>
        public virtual java.util.EventListener[] getListeners(java.lang.Class listenerType) => listenerList.getListeners(listenerType);
        // JComponent makes the boolean and int forms public (they are protected in Component).
        public new virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue) => base.firePropertyChange(propertyName, oldValue, newValue);
        public new virtual void firePropertyChange(string propertyName, int oldValue, int newValue) => base.firePropertyChange(propertyName, oldValue, newValue);
        public virtual void firePropertyChange(string propertyName, char oldValue, char newValue) =>
            firePropertyChange(propertyName, (object)java.lang.Character.valueOf(oldValue), java.lang.Character.valueOf(newValue));

        public virtual java.awt.Container getTopLevelAncestor()
        {
            for (java.awt.Container p = this; p != null; p = p.getParent())
                if (p is java.awt.Window) return p;
            return null;
        }
        public virtual JRootPane getRootPane() => SwingUtilities.getRootPane(this);
        public override void addNotify()
        {
            base.addNotify();
            FireAncestor(javax.swing.@event.AncestorEvent.ANCESTOR_ADDED);
        }
        public override void removeNotify()
        {
            base.removeNotify();
            FireAncestor(javax.swing.@event.AncestorEvent.ANCESTOR_REMOVED);
        }
        /// <summary>
        /// Only addNotify and removeNotify call this, so ancestorMoved never fires here. Swing also
        /// reports ancestor moves and visibility changes.
        /// </summary>
        private void FireAncestor(int id)
        {
            if (ancestorListeners.Count == 0) return;
            var e = new javax.swing.@event.AncestorEvent(this, id, getParent(), getParent()?.getParent());
            foreach (var l in ancestorListeners.ToArray())
            {
                if (id == javax.swing.@event.AncestorEvent.ANCESTOR_ADDED) l.ancestorAdded(e);
                else if (id == javax.swing.@event.AncestorEvent.ANCESTOR_REMOVED) l.ancestorRemoved(e);
                else l.ancestorMoved(e);
            }
        }
        public virtual void repaint(java.awt.Rectangle r) => repaint(0, r.x, r.y, r.width, r.height);
        public virtual bool isValidateRoot() => false;
        public static bool isLightweightComponent(java.awt.Component c) => c.isLightweight();
        public virtual java.awt.Point getPopupLocation(java.awt.@event.MouseEvent @event) => null;
        /// <summary>
        /// The body is empty, so the keys are dropped, unlike Swing, which stores them as the focus
        /// traversal keys for that id.
        /// </summary>
        public virtual void setFocusTraversalKeys(int id, java.util.Set keystrokes) { }
        private static java.util.Locale defaultLocale;
        public static java.util.Locale getDefaultLocale() => defaultLocale ?? java.util.Locale.getDefault();
        public static void setDefaultLocale(java.util.Locale l) => defaultLocale = l;

        // Wraps an ActionListener registered through registerKeyboardAction as an Action.
        private sealed class ActionStandin : java.lang.Object, Action
        {
            private readonly java.awt.@event.ActionListener actionListener;
            private readonly string command;
            public ActionStandin(java.awt.@event.ActionListener actionListener, string command) { this.actionListener = actionListener; this.command = command; }
            public object getValue(string key) => key == Action.ACTION_COMMAND_KEY ? command : null;
            /// <summary>
            /// A null listener counts as enabled here, unlike Swing, where it is disabled and the
            /// binding does nothing.
            /// </summary>
            public bool isEnabled() => actionListener == null || !(actionListener is Action a) || a.isEnabled();
            public void actionPerformed(java.awt.@event.ActionEvent ae) => actionListener?.actionPerformed(ae);
            public void putValue(string key, object value) { }
            public void setEnabled(bool b) { }
            public void addPropertyChangeListener(java.beans.PropertyChangeListener listener) { }
            public void removePropertyChangeListener(java.beans.PropertyChangeListener listener) { }
            public java.awt.@event.ActionListener getActionListener() => actionListener;
        }
    }

    public abstract partial class InputVerifier : java.lang.Object
    {
        public abstract bool verify(JComponent input);
        public virtual bool shouldYieldFocus(JComponent input) => verify(input);
        public virtual bool shouldYieldFocus(JComponent source, JComponent target) => shouldYieldFocus(source);
        public virtual bool verifyTarget(JComponent input) => true;
    }

    public partial interface Scrollable
    {
        java.awt.Dimension getPreferredScrollableViewportSize();
        int getScrollableUnitIncrement(java.awt.Rectangle visibleRect, int orientation, int direction);
        int getScrollableBlockIncrement(java.awt.Rectangle visibleRect, int orientation, int direction);
        bool getScrollableTracksViewportWidth();
        bool getScrollableTracksViewportHeight();
    }

    public partial interface RootPaneContainer
    {
        JRootPane getRootPane();
        void setContentPane(java.awt.Container contentPane);
        java.awt.Container getContentPane();
        void setLayeredPane(JLayeredPane layeredPane);
        JLayeredPane getLayeredPane();
        void setGlassPane(java.awt.Component glassPane);
        java.awt.Component getGlassPane();
    }

    public partial class JLayeredPane : JComponent
    {
        public static readonly java.lang.Integer DEFAULT_LAYER = java.lang.Integer.valueOf(0);
        public static readonly java.lang.Integer PALETTE_LAYER = java.lang.Integer.valueOf(100);
        public static readonly java.lang.Integer MODAL_LAYER = java.lang.Integer.valueOf(200);
        public static readonly java.lang.Integer POPUP_LAYER = java.lang.Integer.valueOf(300);
        public static readonly java.lang.Integer DRAG_LAYER = java.lang.Integer.valueOf(400);
        public static readonly java.lang.Integer FRAME_CONTENT_LAYER = java.lang.Integer.valueOf(-30000);
        public const string LAYER_PROPERTY = "layeredContainerLayer";
        private readonly Dictionary<java.awt.Component, int> layers = new Dictionary<java.awt.Component, int>();

        public JLayeredPane() { setLayout(null); }
        protected override void addImpl(java.awt.Component comp, object constraints, int index)
        {
            // The layer is recorded, but the child goes in at the given index. Swing picks the
            // insertion index from the layer, so children stay ordered by layer.
            layers[comp] = constraints is java.lang.Integer i ? i.intValue() : getLayer(comp);
            base.addImpl(comp, constraints is java.lang.Integer ? null : constraints, index);
        }
        public virtual void setLayer(java.awt.Component c, int layer) => layers[c] = layer;
        /// <summary>
        /// The position argument is ignored, unlike Swing, which also moves the component to that
        /// position within its layer.
        /// </summary>
        public virtual void setLayer(java.awt.Component c, int layer, int position) => layers[c] = layer;
        public virtual int getLayer(java.awt.Component c) => layers.TryGetValue(c, out int l) ? l : c is JComponent jc && jc.getClientProperty(LAYER_PROPERTY) is java.lang.Integer i ? i.intValue() : 0;
        /// <summary>
        /// The z-order is set across the whole container, not within the component's layer as in
        /// Swing.
        /// </summary>
        public virtual void moveToFront(java.awt.Component c) => setComponentZOrder(c, 0);
        public virtual void moveToBack(java.awt.Component c) => setComponentZOrder(c, getComponentCount() - 1);
        public static JLayeredPane getLayeredPaneAbove(java.awt.Component c)
        {
            for (java.awt.Component parent = c?.getParent(); parent != null; parent = parent.getParent()) if (parent is JLayeredPane lp) return lp;
            return null;
        }
    }

    public partial class JRootPane : JComponent
    {
        public const int NONE = 0, FRAME = 1, PLAIN_DIALOG = 2, INFORMATION_DIALOG = 3, ERROR_DIALOG = 4, COLOR_CHOOSER_DIALOG = 5, FILE_CHOOSER_DIALOG = 6, QUESTION_DIALOG = 7, WARNING_DIALOG = 8;
        protected JMenuBar menuBar;
        protected java.awt.Container contentPane;
        protected JLayeredPane layeredPane;
        protected java.awt.Component glassPane;
        protected JButton defaultButton;
        private int windowDecorationStyle;

        /// <summary>
        /// No root layout is set, so the glass, layered and content panes are never sized to the
        /// root pane as Swing's RootLayout does.
        /// </summary>
        public JRootPane()
        {
            setGlassPane(createGlassPane());
            setLayeredPane(createLayeredPane());
            setContentPane(createContentPane());
        }
        protected virtual java.awt.Container createContentPane()
        {
            var c = new JPanel();
            c.setName(getName() + ".contentPane");
            c.setLayout(new java.awt.BorderLayout());
            return c;
        }
        protected virtual JLayeredPane createLayeredPane() { var p = new JLayeredPane(); p.setName(getName() + ".layeredPane"); return p; }
        protected virtual java.awt.Component createGlassPane() { var c = new JPanel(); c.setName(getName() + ".glassPane"); c.setVisible(false); c.setOpaque(false); return c; }
        public virtual void setJMenuBar(JMenuBar menu)
        {
            if (menuBar != null && menuBar.getParent() == layeredPane) layeredPane.remove(menuBar);
            menuBar = menu;
            if (menuBar != null) layeredPane.add(menuBar, JLayeredPane.FRAME_CONTENT_LAYER);
        }
        public virtual JMenuBar getJMenuBar() => menuBar;
        public virtual void setContentPane(java.awt.Container content)
        {
            if (content == null) throw new java.awt.IllegalComponentStateException("contentPane cannot be set to null.");
            if (contentPane != null && contentPane.getParent() == layeredPane) layeredPane.remove(contentPane);
            contentPane = content;
            layeredPane.add(contentPane, JLayeredPane.FRAME_CONTENT_LAYER);
        }
        public virtual java.awt.Container getContentPane() => contentPane;
        public virtual void setLayeredPane(JLayeredPane layered)
        {
            if (layered == null) throw new java.awt.IllegalComponentStateException("layeredPane cannot be set to null.");
            if (layeredPane != null && layeredPane.getParent() == this) remove(layeredPane);
            layeredPane = layered;
            add(layeredPane, -1);
        }
        public virtual JLayeredPane getLayeredPane() => layeredPane;
        public virtual void setGlassPane(java.awt.Component glass)
        {
            if (glass == null) throw new java.lang.NullPointerException("glassPane cannot be set to null.");
            bool visible = false;
            if (glassPane != null && glassPane.getParent() == this) { remove(glassPane); visible = glassPane.isVisible(); }
            glass.setVisible(visible);
            glassPane = glass;
            add(glassPane, 0);
        }
        public virtual java.awt.Component getGlassPane() => glassPane;
        public virtual void setDefaultButton(JButton defaultButton) { var old = this.defaultButton; this.defaultButton = defaultButton; firePropertyChange("defaultButton", old, defaultButton); }
        public virtual JButton getDefaultButton() => defaultButton;
        public virtual int getWindowDecorationStyle() => windowDecorationStyle;
        /// <summary>
        /// Any int is accepted, unlike Swing, which throws IllegalArgumentException for a style
        /// outside NONE to WARNING_DIALOG.
        /// </summary>
        public virtual void setWindowDecorationStyle(int style) { int old = windowDecorationStyle; windowDecorationStyle = style; firePropertyChange("windowDecorationStyle", old, style); }
        public override bool isValidateRoot() => true;
        public override string getUIClassID() => "RootPaneUI";
    }

    public partial class JPanel : JComponent
    {
        public JPanel(java.awt.LayoutManager layout, bool isDoubleBuffered)
        {
            setLayout(layout);
            setDoubleBuffered(isDoubleBuffered);
            setOpaque(true);
        }
        public JPanel(java.awt.LayoutManager layout) : this(layout, true) { }
        public JPanel(bool isDoubleBuffered) : this(new java.awt.FlowLayout(), isDoubleBuffered) { }
        public JPanel() : this(true) { }
        protected JPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "PanelUI";
    }
}
