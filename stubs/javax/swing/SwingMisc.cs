// Stand-in for javax.swing utilities and small components: SwingUtilities, Timer, UIManager, UIDefaults, LookAndFeel, ImageIcon, GrayFilter, BorderFactory, ToolTipManager, popups, SwingWorker, progress bar, slider, spinner, transfer handler.
using global::System.Collections.Generic;
using static javax.swing.SwingConstants;
using static javax.swing.ScrollPaneConstants;

namespace javax.swing
{
    public partial class SwingUtilities : java.lang.Object, SwingConstants
    {
        private static java.awt.Frame sharedOwnerFrame;

        public static void invokeLater(java.lang.Runnable doRun) => java.awt.EventQueue.invokeLater(doRun);
        public static void invokeAndWait(java.lang.Runnable doRun) => java.awt.EventQueue.invokeAndWait(doRun);
        public static bool isEventDispatchThread() => java.awt.EventQueue.isDispatchThread();
        internal static java.awt.Frame getSharedOwnerFrame() => sharedOwnerFrame;
        public static java.awt.Window getWindowAncestor(java.awt.Component c)
        {
            for (java.awt.Container p = c?.getParent(); p != null; p = p.getParent()) if (p is java.awt.Window w) return w;
            return null;
        }
        public static java.awt.Window windowForComponent(java.awt.Component c) => getWindowAncestor(c);
        public static java.awt.Container getAncestorOfClass(java.lang.Class c, java.awt.Component comp)
        {
            if (comp == null || c == null) return null;
            java.awt.Container parent = comp.getParent();
            while (parent != null && !c.isInstance(parent)) parent = parent.getParent();
            return parent;
        }
        public static java.awt.Container getAncestorNamed(string name, java.awt.Component comp)
        {
            if (comp == null || name == null) return null;
            java.awt.Container parent = comp.getParent();
            while (parent != null && name != parent.getName()) parent = parent.getParent();
            return parent;
        }
        public static java.awt.Component getRoot(java.awt.Component c)
        {
            java.awt.Component applet = null;
            for (java.awt.Component p = c; p != null; p = p.getParent()) if (p is java.awt.Window) return p; else applet = p;
            return applet;
        }
        public static JRootPane getRootPane(java.awt.Component c)
        {
            if (c is RootPaneContainer rpc) return rpc.getRootPane();
            for (; c != null; c = c.getParent()) if (c is JRootPane rp) return rp;
            return null;
        }
        internal static java.awt.Container getUnwrappedParent(java.awt.Component component) => component.getParent();
        public static bool isDescendingFrom(java.awt.Component a, java.awt.Component b)
        {
            if (a == b) return true;
            for (java.awt.Container p = a.getParent(); p != null; p = p.getParent()) if (p == b) return true;
            return false;
        }
        public static java.awt.Component getDeepestComponentAt(java.awt.Component parent, int x, int y)
        {
            if (!parent.contains(x, y)) return null;
            if (parent is java.awt.Container c)
            {
                foreach (java.awt.Component comp in c.getComponents())
                    if (comp != null && comp.isVisible())
                    {
                        java.awt.Point loc = comp.getLocation();
                        java.awt.Component deeper = getDeepestComponentAt(comp, x - loc.x, y - loc.y);
                        if (deeper != null) return deeper;
                    }
            }
            return parent;
        }
        public static java.awt.Point convertPoint(java.awt.Component source, java.awt.Point aPoint, java.awt.Component destination)
        {
            if (source == null && destination == null) return aPoint;
            var p = new java.awt.Point(aPoint.x, aPoint.y);
            for (java.awt.Component c = source; c != null && !(c is java.awt.Window); c = c.getParent()) { p.x += c.getX(); p.y += c.getY(); }
            for (java.awt.Component c = destination; c != null && !(c is java.awt.Window); c = c.getParent()) { p.x -= c.getX(); p.y -= c.getY(); }
            return p;
        }
        public static java.awt.Point convertPoint(java.awt.Component source, int x, int y, java.awt.Component destination) => convertPoint(source, new java.awt.Point(x, y), destination);
        public static java.awt.Rectangle convertRectangle(java.awt.Component source, java.awt.Rectangle aRectangle, java.awt.Component destination)
        {
            java.awt.Point point = convertPoint(source, new java.awt.Point(aRectangle.x, aRectangle.y), destination);
            return new java.awt.Rectangle(point.x, point.y, aRectangle.width, aRectangle.height);
        }
        public static void convertPointToScreen(java.awt.Point p, java.awt.Component c)
        {
            for (; c != null; c = c.getParent()) { p.x += c.getX(); p.y += c.getY(); if (c is java.awt.Window) break; }
        }
        public static void convertPointFromScreen(java.awt.Point p, java.awt.Component c)
        {
            for (; c != null; c = c.getParent()) { p.x -= c.getX(); p.y -= c.getY(); if (c is java.awt.Window) break; }
        }
        public static java.awt.@event.MouseEvent convertMouseEvent(java.awt.Component source, java.awt.@event.MouseEvent sourceEvent, java.awt.Component destination)
        {
            java.awt.Point p = convertPoint(source, new java.awt.Point(sourceEvent.getX(), sourceEvent.getY()), destination);
            return new java.awt.@event.MouseEvent(destination ?? source, sourceEvent.getID(), sourceEvent.getWhen(), sourceEvent.getModifiers(), p.x, p.y, sourceEvent.getClickCount(), sourceEvent.isPopupTrigger(), sourceEvent.getButton());
        }
        public static bool isLeftMouseButton(java.awt.@event.MouseEvent anEvent) => (anEvent.getModifiersEx() & java.awt.@event.InputEvent.BUTTON1_DOWN_MASK) != 0 || anEvent.getButton() == java.awt.@event.MouseEvent.BUTTON1;
        public static bool isMiddleMouseButton(java.awt.@event.MouseEvent anEvent) => (anEvent.getModifiersEx() & java.awt.@event.InputEvent.BUTTON2_DOWN_MASK) != 0 || anEvent.getButton() == java.awt.@event.MouseEvent.BUTTON2;
        public static bool isRightMouseButton(java.awt.@event.MouseEvent anEvent) => (anEvent.getModifiersEx() & java.awt.@event.InputEvent.BUTTON3_DOWN_MASK) != 0 || anEvent.getButton() == java.awt.@event.MouseEvent.BUTTON3;
        public static int computeStringWidth(java.awt.FontMetrics fm, string str) => fm.stringWidth(str);
        public static java.awt.Rectangle computeIntersection(int x, int y, int width, int height, java.awt.Rectangle dest)
        {
            int x1 = global::System.Math.Max(x, dest.x), x2 = global::System.Math.Min(x + width, dest.x + dest.width);
            int y1 = global::System.Math.Max(y, dest.y), y2 = global::System.Math.Min(y + height, dest.y + dest.height);
            dest.x = x1; dest.y = y1; dest.width = x2 - x1; dest.height = y2 - y1;
            if (dest.width < 0 || dest.height < 0) dest.x = dest.y = dest.width = dest.height = 0;
            return dest;
        }
        public static string layoutCompoundLabel(JComponent c, java.awt.FontMetrics fm, string text, Icon icon, int verticalAlignment, int horizontalAlignment,
            int verticalTextPosition, int horizontalTextPosition, java.awt.Rectangle viewR, java.awt.Rectangle iconR, java.awt.Rectangle textR, int textIconGap) =>
            layoutCompoundLabel(fm, text, icon, verticalAlignment, horizontalAlignment, verticalTextPosition, horizontalTextPosition, viewR, iconR, textR, textIconGap);
        public static string layoutCompoundLabel(java.awt.FontMetrics fm, string text, Icon icon, int verticalAlignment, int horizontalAlignment,
            int verticalTextPosition, int horizontalTextPosition, java.awt.Rectangle viewR, java.awt.Rectangle iconR, java.awt.Rectangle textR, int textIconGap)
        {
            if (icon != null) { iconR.width = icon.getIconWidth(); iconR.height = icon.getIconHeight(); } else iconR.width = iconR.height = 0;
            bool textIsEmpty = text == null || text.Length == 0;
            if (textIsEmpty) textR.width = textR.height = 0;
            else { textR.width = fm != null ? fm.stringWidth(text) : 0; textR.height = fm != null ? fm.getHeight() : 0; }
            if (!textIsEmpty && textR.width > viewR.width && fm != null)
            {
                string clip = "...";
                int available = viewR.width - fm.stringWidth(clip) - (icon != null ? iconR.width + textIconGap : 0);
                int n = text.Length;
                while (n > 0 && fm.stringWidth(text.Substring(0, n)) > available) n--;
                text = text.Substring(0, n) + clip;
                textR.width = fm.stringWidth(text);
            }
            int gap = textIsEmpty || icon == null ? 0 : textIconGap;
            bool textRight = horizontalTextPosition == RIGHT || horizontalTextPosition == TRAILING;
            bool textLeft = horizontalTextPosition == LEFT || horizontalTextPosition == LEADING;
            if (textRight) textR.x = iconR.width + gap;
            else if (textLeft) textR.x = -(textR.width + gap);
            else textR.x = (iconR.width - textR.width) / 2;
            if (verticalTextPosition == TOP) textR.y = horizontalTextPosition != CENTER ? 0 : -(textR.height + gap);
            else if (verticalTextPosition == CENTER) textR.y = iconR.height / 2 - textR.height / 2;
            else textR.y = horizontalTextPosition != CENTER ? iconR.height - textR.height : iconR.height + gap;
            int labelR_x = global::System.Math.Min(iconR.x, textR.x), labelR_width = global::System.Math.Max(iconR.x + iconR.width, textR.x + textR.width) - labelR_x;
            int labelR_y = global::System.Math.Min(iconR.y, textR.y), labelR_height = global::System.Math.Max(iconR.y + iconR.height, textR.y + textR.height) - labelR_y;
            int dy = verticalAlignment == TOP ? viewR.y - labelR_y : verticalAlignment == CENTER ? viewR.y + viewR.height / 2 - (labelR_y + labelR_height / 2) : viewR.y + viewR.height - (labelR_y + labelR_height);
            int dx = horizontalAlignment == LEFT || horizontalAlignment == LEADING ? viewR.x - labelR_x
                : horizontalAlignment == RIGHT || horizontalAlignment == TRAILING ? viewR.x + viewR.width - (labelR_x + labelR_width)
                : viewR.x + viewR.width / 2 - (labelR_x + labelR_width / 2);
            textR.x += dx; textR.y += dy; iconR.x += dx; iconR.y += dy;
            return text;
        }
        public static void updateComponentTreeUI(java.awt.Component c)
        {
            if (c is JComponent jc) jc.updateUI();
            if (c is java.awt.Container cont) foreach (java.awt.Component child in cont.getComponents()) updateComponentTreeUI(child);
        }
        public static bool notifyAction(Action action, KeyStroke ks, java.awt.@event.KeyEvent @event, object sender, int modifiers)
        {
            if (action == null || !action.isEnabled()) return false;
            object commandO = action.getValue(Action.ACTION_COMMAND_KEY);
            string command = commandO != null ? java.lang.Object.instancehelper_toString(commandO) : @event != null && @event.getKeyChar() != '\uffff' ? @event.getKeyChar().ToString() : null;
            action.actionPerformed(new java.awt.@event.ActionEvent(sender, java.awt.@event.ActionEvent.ACTION_PERFORMED, command, @event?.getWhen() ?? java.lang.System.currentTimeMillis(), modifiers));
            return true;
        }
        public static void replaceUIInputMap(JComponent component, int type, InputMap uiInputMap) => component.setInputMap(type, uiInputMap);
        public static void replaceUIActionMap(JComponent component, ActionMap uiActionMap) => component.setActionMap(uiActionMap);
        public static bool isRectangleContainingRectangle(java.awt.Rectangle a, java.awt.Rectangle b) =>
            b.x >= a.x && b.x + b.width <= a.x + a.width && b.y >= a.y && b.y + b.height <= a.y + a.height;
        public static java.awt.Rectangle getLocalBounds(java.awt.Component aComponent) => new java.awt.Rectangle(0, 0, aComponent.getWidth(), aComponent.getHeight());
    }

    public partial class Timer : java.lang.Object, java.io.Serializable.__Interface
    {
        private static bool logTimers;
        private readonly List<java.awt.@event.ActionListener> listeners = new List<java.awt.@event.ActionListener>();
        private int initialDelay, delay;
        private bool repeats = true, coalesce = true;
        private string actionCommand;
        private global::System.Threading.Timer timer;
        private int pending;

        public Timer(int delay, java.awt.@event.ActionListener listener)
        {
            this.delay = initialDelay = delay;
            if (listener != null) addActionListener(listener);
        }
        public virtual void addActionListener(java.awt.@event.ActionListener listener) { if (listener != null) lock (listeners) listeners.Add(listener); }
        public virtual void removeActionListener(java.awt.@event.ActionListener listener) { lock (listeners) listeners.Remove(listener); }
        public virtual java.awt.@event.ActionListener[] getActionListeners() { lock (listeners) return listeners.ToArray(); }
        protected virtual void fireActionPerformed(java.awt.@event.ActionEvent e)
        {
            foreach (var l in getActionListeners()) l.actionPerformed(e);
        }
        public static void setLogTimers(bool flag) => logTimers = flag;
        public static bool getLogTimers() => logTimers;
        public virtual void setDelay(int delay)
        {
            if (delay < 0) throw new java.lang.IllegalArgumentException("Invalid delay: " + delay);
            this.delay = delay;
        }
        public virtual int getDelay() => delay;
        public virtual void setInitialDelay(int initialDelay)
        {
            if (initialDelay < 0) throw new java.lang.IllegalArgumentException("Invalid initial delay: " + initialDelay);
            this.initialDelay = initialDelay;
        }
        public virtual int getInitialDelay() => initialDelay;
        public virtual void setRepeats(bool flag) => repeats = flag;
        public virtual bool isRepeats() => repeats;
        public virtual void setCoalesce(bool flag) => coalesce = flag;
        public virtual bool isCoalesce() => coalesce;
        public virtual void setActionCommand(string command) => actionCommand = command;
        public virtual string getActionCommand() => actionCommand;
        public virtual void start()
        {
            lock (this)
            {
                if (timer != null) return;
                timer = new global::System.Threading.Timer(_ => Tick(), null, initialDelay, repeats ? global::System.Math.Max(1, delay) : global::System.Threading.Timeout.Infinite);
            }
        }
        public virtual bool isRunning() { lock (this) return timer != null; }
        public virtual void stop() { lock (this) { timer?.Dispose(); timer = null; } }
        public virtual void restart() { stop(); start(); }
        private void Tick()
        {
            if (coalesce && global::System.Threading.Interlocked.CompareExchange(ref pending, 1, 0) != 0) return;
            if (!repeats) stop();
            java.awt.EventQueue.invokeLater(new TickRunnable(this));
        }
        private sealed class TickRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly Timer t;
            public TickRunnable(Timer t) { this.t = t; }
            public void run()
            {
                global::System.Threading.Interlocked.Exchange(ref t.pending, 0);
                t.fireActionPerformed(new java.awt.@event.ActionEvent(t, 0, t.getActionCommand(), java.lang.System.currentTimeMillis(), 0));
            }
        }
    }

    public partial class UIDefaults : java.util.Hashtable
    {
        private readonly List<java.lang.Object> resourceBundles = new List<java.lang.Object>();
        public UIDefaults() { }
        public UIDefaults(object[] keyValueList) { putDefaults(keyValueList); }
        public override object get(object key)
        {
            object value = base.get(key);
            if (value is LazyValue lazy) { value = lazy.createValue(this); if (value != null) base.put(key, value); }
            else if (value is ActiveValue active) value = active.createValue(this);
            return value;
        }
        public virtual object get(object key, java.util.Locale l) => get(key);
        public override object put(object key, object value) => value == null ? remove(key) : base.put(key, value);
        public virtual void putDefaults(object[] keyValueList)
        {
            for (int i = 0; i + 1 < keyValueList.Length; i += 2)
            {
                object value = keyValueList[i + 1];
                if (value == null) base.remove(keyValueList[i]); else base.put(keyValueList[i], value);
            }
        }
        public virtual java.awt.Font getFont(object key) => get(key) as java.awt.Font;
        public virtual java.awt.Color getColor(object key) => get(key) as java.awt.Color;
        public virtual Icon getIcon(object key) => get(key) as Icon;
        public virtual border.Border getBorder(object key) => get(key) as border.Border;
        public virtual string getString(object key) => get(key) as string;
        public virtual int getInt(object key) => get(key) is java.lang.Integer i ? i.intValue() : 0;
        public virtual bool getBoolean(object key) => get(key) is java.lang.Boolean b && b.booleanValue();
        public virtual java.awt.Insets getInsets(object key) => get(key) as java.awt.Insets;
        public virtual java.awt.Dimension getDimension(object key) => get(key) as java.awt.Dimension;
        public virtual plaf.ComponentUI getUI(JComponent target)
        {
            object cl = get(target.getUIClassID());
            string className = cl as string;
            if (className == null) return null;
            try
            {
                java.lang.Class uiClass = java.lang.Class.forName(className);
                var m = uiClass.getMethod("createUI", new java.lang.Class[] { java.lang.Class.forType(typeof(JComponent)) });
                return (plaf.ComponentUI)m.invoke(null, new object[] { target });
            }
            catch (global::System.Exception) { return null; }
        }

        public partial interface LazyValue { object createValue(UIDefaults table); }
        public partial interface ActiveValue { object createValue(UIDefaults table); }
    }

    public abstract partial class LookAndFeel : java.lang.Object
    {
        public abstract string getName();
        public abstract string getID();
        public abstract string getDescription();
        public abstract bool isNativeLookAndFeel();
        public abstract bool isSupportedLookAndFeel();
        public virtual bool getSupportsWindowDecorations() => false;
        public virtual void initialize() { }
        public virtual void uninitialize() { }
        public virtual UIDefaults getDefaults() => null;
        public virtual Icon getDisabledIcon(JComponent component, Icon icon) => icon is ImageIcon ii ? new ImageIcon(GrayFilter.createDisabledImage(ii.getImage())) : null;
        public virtual Icon getDisabledSelectedIcon(JComponent component, Icon icon) => getDisabledIcon(component, icon);
        public virtual void provideErrorFeedback(java.awt.Component component) { }
        public static void installColors(JComponent c, string defaultBgName, string defaultFgName)
        {
            java.awt.Color bg = c.getBackground();
            if (bg == null || bg is plaf.UIResource) c.setBackground(UIManager.getColor(defaultBgName));
            java.awt.Color fg = c.getForeground();
            if (fg == null || fg is plaf.UIResource) c.setForeground(UIManager.getColor(defaultFgName));
        }
        public static void installColorsAndFont(JComponent c, string defaultBgName, string defaultFgName, string defaultFontName)
        {
            java.awt.Font f = c.getFont();
            if (f == null || f is plaf.UIResource) c.setFont(UIManager.getFont(defaultFontName));
            installColors(c, defaultBgName, defaultFgName);
        }
        public static void installBorder(JComponent c, string defaultBorderName)
        {
            border.Border b = c.getBorder();
            if (b == null || b is plaf.UIResource) c.setBorder(UIManager.getBorder(defaultBorderName));
        }
        public static void uninstallBorder(JComponent c) { if (c.getBorder() is plaf.UIResource) c.setBorder(null); }
        public override string toString() => "[" + getDescription() + " - " + GetType().FullName + "]";
    }

    public partial class UIManager : java.lang.Object
    {
        private static LookAndFeel lookAndFeel;
        private static UIDefaults lafDefaults;
        private static readonly UIDefaults userDefaults = new UIDefaults();
        private static readonly List<java.beans.PropertyChangeListener> listeners = new List<java.beans.PropertyChangeListener>();

        public static LookAndFeelInfo[] getInstalledLookAndFeels() => new[] { new LookAndFeelInfo("Metal", "javax.swing.plaf.metal.MetalLookAndFeel") };
        public static LookAndFeel getLookAndFeel() { EnsureLookAndFeel(); return lookAndFeel; }
        public static void setLookAndFeel(LookAndFeel newLookAndFeel)
        {
            if (newLookAndFeel != null && !newLookAndFeel.isSupportedLookAndFeel()) throw new UnsupportedLookAndFeelException(newLookAndFeel.toString() + " not supported on this platform");
            LookAndFeel oldLookAndFeel = lookAndFeel;
            oldLookAndFeel?.uninitialize();
            lookAndFeel = newLookAndFeel;
            if (newLookAndFeel != null) { newLookAndFeel.initialize(); lafDefaults = newLookAndFeel.getDefaults() ?? new UIDefaults(); }
            else lafDefaults = null;
            var e = new java.beans.PropertyChangeEvent(typeof(UIManager), "lookAndFeel", oldLookAndFeel, newLookAndFeel);
            foreach (var l in listeners.ToArray()) l.propertyChange(e);
        }
        public static void setLookAndFeel(string className)
        {
            java.lang.Class lnfClass;
            try { lnfClass = java.lang.Class.forName(className); }
            catch (java.lang.ClassNotFoundException) { throw; }
            setLookAndFeel((LookAndFeel)lnfClass.newInstance());
        }
        public static string getSystemLookAndFeelClassName() => getCrossPlatformLookAndFeelClassName();
        public static string getCrossPlatformLookAndFeelClassName() => "javax.swing.plaf.metal.MetalLookAndFeel";
        public static UIDefaults getDefaults() { EnsureLookAndFeel(); return new MergedDefaults(); }
        public static UIDefaults getLookAndFeelDefaults() { EnsureLookAndFeel(); return lafDefaults; }
        public static object get(object key) { object v = userDefaults.get(key); return v ?? getLookAndFeelDefaults()?.get(key); }
        public static object get(object key, java.util.Locale l) => get(key);
        public static object put(object key, object value) { object old = get(key); userDefaults.put(key, value); return old; }
        public static java.awt.Font getFont(object key) => get(key) as java.awt.Font;
        public static java.awt.Color getColor(object key) => get(key) as java.awt.Color;
        public static Icon getIcon(object key) => get(key) as Icon;
        public static border.Border getBorder(object key) => get(key) as border.Border;
        public static string getString(object key) => get(key) as string;
        public static string getString(object key, java.util.Locale l) => getString(key);
        public static int getInt(object key) => get(key) is java.lang.Integer i ? i.intValue() : 0;
        public static bool getBoolean(object key) => get(key) is java.lang.Boolean b && b.booleanValue();
        public static java.awt.Insets getInsets(object key) => get(key) as java.awt.Insets;
        public static java.awt.Dimension getDimension(object key) => get(key) as java.awt.Dimension;
        public static plaf.ComponentUI getUI(JComponent target) => getDefaults().getUI(target);
        public static void addPropertyChangeListener(java.beans.PropertyChangeListener listener) { if (listener != null) listeners.Add(listener); }
        public static void removePropertyChangeListener(java.beans.PropertyChangeListener listener) => listeners.Remove(listener);
        private static void EnsureLookAndFeel()
        {
            if (lookAndFeel == null) setLookAndFeel(new plaf.metal.MetalLookAndFeel());
        }

        private sealed class MergedDefaults : UIDefaults
        {
            public override object get(object key) => UIManager.get(key);
            public override object put(object key, object value) => UIManager.put(key, value);
        }

        public partial class LookAndFeelInfo : java.lang.Object
        {
            private readonly string name, className;
            public LookAndFeelInfo(string name, string className) { this.name = name; this.className = className; }
            public virtual string getName() => name;
            public virtual string getClassName() => className;
            public override string toString() => GetType().FullName + "[" + getName() + " " + getClassName() + "]";
        }
    }

    public partial class UnsupportedLookAndFeelException : java.lang.Exception
    {
        public UnsupportedLookAndFeelException(string s) : base(s) { }
    }

    public partial class ImageIcon : java.lang.Object, Icon, java.io.Serializable.__Interface
    {
        protected static readonly java.awt.Component component = null;
        private java.awt.Image image;
        private string description;
        private int width = -1, height = -1;
        private java.awt.image.ImageObserver imageObserver;
        private java.net.URL location;

        public ImageIcon(string filename, string description)
        {
            image = java.awt.Toolkit.getDefaultToolkit().getImage(filename);
            this.description = description;
            LoadSize();
        }
        public ImageIcon(string filename) : this(filename, filename) { }
        public ImageIcon(java.net.URL location, string description)
        {
            this.location = location;
            image = java.awt.Toolkit.getDefaultToolkit().getImage(location);
            this.description = description;
            LoadSize();
        }
        public ImageIcon(java.net.URL location) : this(location, location?.toExternalForm()) { }
        public ImageIcon(java.awt.Image image, string description) : this(image) { this.description = description; }
        public ImageIcon(java.awt.Image image)
        {
            this.image = image;
            if (image?.getProperty("comment", null) is string c) description = c;
            LoadSize();
        }
        public ImageIcon(byte[] imageData, string description) : this(java.awt.Toolkit.getDefaultToolkit().createImage(imageData)) { this.description = description; }
        public ImageIcon(byte[] imageData) : this(java.awt.Toolkit.getDefaultToolkit().createImage(imageData)) { }
        public ImageIcon() { }
        private void LoadSize()
        {
            if (image == null) return;
            width = image.getWidth(imageObserver);
            height = image.getHeight(imageObserver);
        }
        protected virtual void loadImage(java.awt.Image image) { this.image = image; LoadSize(); }
        public virtual int getImageLoadStatus() => image == null || width < 0 ? java.awt.MediaTracker.ERRORED : java.awt.MediaTracker.COMPLETE;
        public virtual java.awt.Image getImage() => image;
        public virtual void setImage(java.awt.Image image) { this.image = image; LoadSize(); }
        public virtual string getDescription() => description;
        public virtual void setDescription(string description) => this.description = description;
        public virtual void paintIcon(java.awt.Component c, java.awt.Graphics g, int x, int y)
        {
            if (image != null) g.drawImage(image, x, y, imageObserver ?? c);
        }
        public virtual int getIconWidth() => width;
        public virtual int getIconHeight() => height;
        public virtual void setImageObserver(java.awt.image.ImageObserver observer) => imageObserver = observer;
        public virtual java.awt.image.ImageObserver getImageObserver() => imageObserver;
        public override string toString() => description ?? base.toString();
    }

    public partial class GrayFilter : java.lang.Object
    {
        private readonly bool brighter;
        private readonly int percent;
        public GrayFilter(bool b, int p) { brighter = b; percent = p; }
        public static java.awt.Image createDisabledImage(java.awt.Image i)
        {
            if (i == null) return null;
            var filter = new GrayFilter(true, 50);
            int w = i.getWidth(null), h = i.getHeight(null);
            if (w <= 0 || h <= 0) return i;
            var result = new java.awt.image.BufferedImage(w, h, java.awt.image.BufferedImage.TYPE_INT_ARGB);
            java.awt.Graphics2D g = result.createGraphics();
            g.drawImage(i, 0, 0, null);
            g.dispose();
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) result.setRGB(x, y, filter.filterRGB(x, y, result.getRGB(x, y)));
            return result;
        }
        public virtual int filterRGB(int x, int y, int rgb)
        {
            int gray = (int)((0.30 * ((rgb >> 16) & 0xff) + 0.59 * ((rgb >> 8) & 0xff) + 0.11 * (rgb & 0xff)) / 3);
            if (brighter) gray = 255 - ((255 - gray) * (100 - percent) / 100);
            else gray = gray * (100 - percent) / 100;
            if (gray < 0) gray = 0;
            if (gray > 255) gray = 255;
            return (rgb & unchecked((int)0xff000000)) | (gray << 16) | (gray << 8) | gray;
        }
    }

    public partial class BorderFactory : java.lang.Object
    {
        private static readonly border.Border emptyBorder = new border.EmptyBorder(0, 0, 0, 0);
        public static border.Border createLineBorder(java.awt.Color color) => new border.LineBorder(color, 1);
        public static border.Border createLineBorder(java.awt.Color color, int thickness) => new border.LineBorder(color, thickness);
        public static border.Border createLineBorder(java.awt.Color color, int thickness, bool rounded) => new border.LineBorder(color, thickness, rounded);
        public static border.Border createRaisedBevelBorder() => new border.BevelBorder(border.BevelBorder.RAISED);
        public static border.Border createLoweredBevelBorder() => new border.BevelBorder(border.BevelBorder.LOWERED);
        public static border.Border createBevelBorder(int type) => new border.BevelBorder(type);
        public static border.Border createBevelBorder(int type, java.awt.Color highlight, java.awt.Color shadow) => new border.BevelBorder(type, highlight, shadow);
        public static border.Border createBevelBorder(int type, java.awt.Color highlightOuter, java.awt.Color highlightInner, java.awt.Color shadowOuter, java.awt.Color shadowInner) =>
            new border.BevelBorder(type, highlightOuter, highlightInner, shadowOuter, shadowInner);
        public static border.Border createSoftBevelBorder(int type) => new border.SoftBevelBorder(type);
        public static border.Border createEtchedBorder() => new border.EtchedBorder();
        public static border.Border createEtchedBorder(java.awt.Color highlight, java.awt.Color shadow) => new border.EtchedBorder(highlight, shadow);
        public static border.Border createEtchedBorder(int type) => new border.EtchedBorder(type);
        public static border.Border createEtchedBorder(int type, java.awt.Color highlight, java.awt.Color shadow) => new border.EtchedBorder(type, highlight, shadow);
        public static border.TitledBorder createTitledBorder(string title) => new border.TitledBorder(title);
        public static border.TitledBorder createTitledBorder(border.Border border) => new border.TitledBorder(border);
        public static border.TitledBorder createTitledBorder(border.Border border, string title) => new border.TitledBorder(border, title);
        public static border.TitledBorder createTitledBorder(border.Border border, string title, int titleJustification, int titlePosition) => new border.TitledBorder(border, title, titleJustification, titlePosition);
        public static border.TitledBorder createTitledBorder(border.Border border, string title, int titleJustification, int titlePosition, java.awt.Font titleFont) => new border.TitledBorder(border, title, titleJustification, titlePosition, titleFont);
        public static border.TitledBorder createTitledBorder(border.Border border, string title, int titleJustification, int titlePosition, java.awt.Font titleFont, java.awt.Color titleColor) =>
            new border.TitledBorder(border, title, titleJustification, titlePosition, titleFont, titleColor);
        public static border.Border createEmptyBorder() => emptyBorder;
        public static border.Border createEmptyBorder(int top, int left, int bottom, int right) => new border.EmptyBorder(top, left, bottom, right);
        public static border.CompoundBorder createCompoundBorder() => new border.CompoundBorder();
        public static border.CompoundBorder createCompoundBorder(border.Border outsideBorder, border.Border insideBorder) => new border.CompoundBorder(outsideBorder, insideBorder);
        public static border.MatteBorder createMatteBorder(int top, int left, int bottom, int right, java.awt.Color color) => new border.MatteBorder(top, left, bottom, right, color);
        public static border.MatteBorder createMatteBorder(int top, int left, int bottom, int right, Icon tileIcon) => new border.MatteBorder(top, left, bottom, right, tileIcon);
    }

    public partial class ToolTipManager : java.awt.@event.MouseAdapter
    {
        private static readonly ToolTipManager instance = new ToolTipManager();
        private readonly HashSet<JComponent> registered = new HashSet<JComponent>();
        private bool enabled = true, lightWeightPopupEnabled = true;
        private int initialDelay = 750, dismissDelay = 4000, reshowDelay = 500;
        public static ToolTipManager sharedInstance() => instance;
        public virtual void setEnabled(bool flag) => enabled = flag;
        public virtual bool isEnabled() => enabled;
        public virtual void setLightWeightPopupEnabled(bool aFlag) => lightWeightPopupEnabled = aFlag;
        public virtual bool isLightWeightPopupEnabled() => lightWeightPopupEnabled;
        public virtual void setInitialDelay(int milliseconds) => initialDelay = milliseconds;
        public virtual int getInitialDelay() => initialDelay;
        public virtual void setDismissDelay(int milliseconds) => dismissDelay = milliseconds;
        public virtual int getDismissDelay() => dismissDelay;
        public virtual void setReshowDelay(int milliseconds) => reshowDelay = milliseconds;
        public virtual int getReshowDelay() => reshowDelay;
        public virtual void registerComponent(JComponent component) { lock (registered) registered.Add(component); }
        public virtual void unregisterComponent(JComponent component) { lock (registered) registered.Remove(component); }
    }

    public partial class Popup : java.lang.Object
    {
        private java.awt.Component component;
        private bool visible;
        protected Popup(java.awt.Component owner, java.awt.Component contents, int x, int y)
        {
            if (contents == null) throw new java.lang.IllegalArgumentException("Contents must be non-null");
            component = contents;
            contents.setLocation(x, y);
        }
        protected Popup() { }
        public virtual void show() { visible = true; component?.setVisible(true); }
        public virtual void hide() { visible = false; component?.setVisible(false); component = null; }
        internal bool IsVisible => visible;
        internal static Popup Create(java.awt.Component owner, java.awt.Component contents, int x, int y) => new Popup(owner, contents, x, y);
    }

    public partial class PopupFactory : java.lang.Object
    {
        private static PopupFactory shared = new PopupFactory();
        public static void setSharedInstance(PopupFactory factory) => shared = factory ?? throw new java.lang.IllegalArgumentException("PopupFactory can not be null");
        public static PopupFactory getSharedInstance() => shared;
        public virtual Popup getPopup(java.awt.Component owner, java.awt.Component contents, int x, int y) => Popup.Create(owner, contents, x, y);
    }

    public abstract partial class SwingWorker : java.lang.Object, java.util.concurrent.RunnableFuture
    {
        public sealed partial class StateValue : java.lang.Enum
        {
            public enum __Enum { PENDING, STARTED, DONE }
            private StateValue(string n, int o) : base(n, o) { }
            public static readonly StateValue PENDING = new StateValue("PENDING", 0), STARTED = new StateValue("STARTED", 1), DONE = new StateValue("DONE", 2);
            public static StateValue[] values() => new[] { PENDING, STARTED, DONE };
        }

        private volatile StateValue state = StateValue.PENDING;
        private volatile int progress;
        private readonly java.beans.PropertyChangeSupport propertyChangeSupport;
        private readonly global::System.Threading.Tasks.TaskCompletionSource<object> result = new global::System.Threading.Tasks.TaskCompletionSource<object>();
        private volatile bool cancelled;
        private global::System.Threading.Thread worker;

        public SwingWorker() { propertyChangeSupport = new java.beans.PropertyChangeSupport(this); }
        protected abstract object doInBackground();
        public void run()
        {
            setState(StateValue.STARTED);
            worker = global::System.Threading.Thread.CurrentThread;
            try
            {
                object value = doInBackground();
                result.TrySetResult(value);
            }
            catch (global::System.Exception e) { result.TrySetException(e); }
            finally
            {
                worker = null;
                java.awt.EventQueue.invokeLater(new DoneRunnable(this));
            }
        }
        private sealed class DoneRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly SwingWorker w;
            public DoneRunnable(SwingWorker w) { this.w = w; }
            public void run() { w.done(); w.setState(StateValue.DONE); }
        }
        protected virtual void publish(params object[] chunks) => process(java.util.Arrays.asList(chunks));
        protected virtual void process(java.util.List chunks) { }
        protected virtual void done() { }
        protected void setProgress(int progress)
        {
            if (progress < 0 || progress > 100) throw new java.lang.IllegalArgumentException("the value should be from 0 to 100");
            int oldProgress = this.progress;
            this.progress = progress;
            firePropertyChange("progress", java.lang.Integer.valueOf(oldProgress), java.lang.Integer.valueOf(progress));
        }
        public int getProgress() => progress;
        public void execute() => new global::System.Threading.Thread(run) { IsBackground = true, Name = "SwingWorker" }.Start();
        public bool cancel(bool mayInterruptIfRunning)
        {
            if (result.Task.IsCompleted) return false;
            cancelled = true;
            result.TrySetException(new java.util.concurrent.CancellationException());
            if (mayInterruptIfRunning) worker?.Interrupt();
            return true;
        }
        public bool isCancelled() => cancelled;
        public bool isDone() => result.Task.IsCompleted;
        public object get()
        {
            try { return result.Task.GetAwaiter().GetResult(); }
            catch (java.util.concurrent.CancellationException) { throw; }
            catch (global::System.Exception e) { throw new java.util.concurrent.ExecutionException(e); }
        }
        public object get(long timeout, java.util.concurrent.TimeUnit unit)
        {
            if (!result.Task.Wait(global::System.TimeSpan.FromMilliseconds(unit.toMillis(timeout)))) throw new java.util.concurrent.TimeoutException();
            return get();
        }
        public void addPropertyChangeListener(java.beans.PropertyChangeListener listener) => propertyChangeSupport.addPropertyChangeListener(listener);
        public void removePropertyChangeListener(java.beans.PropertyChangeListener listener) => propertyChangeSupport.removePropertyChangeListener(listener);
        public void firePropertyChange(string propertyName, object oldValue, object newValue) => propertyChangeSupport.firePropertyChange(propertyName, oldValue, newValue);
        public java.beans.PropertyChangeSupport getPropertyChangeSupport() => propertyChangeSupport;
        public StateValue getState() => isDone() && state != StateValue.DONE ? StateValue.DONE : state;
        private void setState(StateValue state)
        {
            StateValue old = this.state;
            this.state = state;
            firePropertyChange("state", old, state);
        }
    }

    public partial class JProgressBar : JComponent, SwingConstants
    {
        protected int orientation;
        protected bool paintBorder = true, paintString;
        protected BoundedRangeModel model;
        protected string progressString;
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        protected javax.swing.@event.ChangeListener changeListener;
        private bool indeterminate;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();

        public JProgressBar() : this(0) { }
        public JProgressBar(int orient) : this(orient, 0, 100) { }
        public JProgressBar(int min, int max) : this(0, min, max) { }
        public JProgressBar(int orient, int min, int max)
        {
            setModel(new DefaultBoundedRangeModel(min, 0, min, max));
            setOrientation(orient);
        }
        public JProgressBar(BoundedRangeModel newModel) { setModel(newModel); }
        public override string getUIClassID() => "ProgressBarUI";
        public virtual int getOrientation() => orientation;
        public virtual void setOrientation(int newOrientation)
        {
            if (newOrientation != 0 && newOrientation != 1) throw new java.lang.IllegalArgumentException(newOrientation + " is not a legal orientation");
            int old = orientation; orientation = newOrientation; firePropertyChange("orientation", old, newOrientation);
        }
        public virtual bool isStringPainted() => paintString;
        public virtual void setStringPainted(bool b) { bool old = paintString; paintString = b; firePropertyChange("stringPainted", old, b); }
        public virtual string getString() => progressString ?? ((int)global::System.Math.Round(getPercentComplete() * 100)).ToString() + "%";
        public virtual void setString(string s) { string old = progressString; progressString = s; firePropertyChange("string", old, s); }
        public virtual double getPercentComplete()
        {
            long span = model.getMaximum() - model.getMinimum();
            return span == 0 ? 0 : (double)(model.getValue() - model.getMinimum()) / span;
        }
        public virtual bool isBorderPainted() => paintBorder;
        public virtual void setBorderPainted(bool b) { bool old = paintBorder; paintBorder = b; firePropertyChange("borderPainted", old, b); }
        protected virtual javax.swing.@event.ChangeListener createChangeListener() => new Forward(this);
        private sealed class Forward : java.lang.Object, javax.swing.@event.ChangeListener
        {
            private readonly JProgressBar b;
            public Forward(JProgressBar b) { this.b = b; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) => b.fireStateChanged();
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged() { for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); } }
        public virtual BoundedRangeModel getModel() => model;
        public virtual void setModel(BoundedRangeModel newModel)
        {
            BoundedRangeModel oldModel = getModel();
            if (newModel != oldModel)
            {
                if (oldModel != null && changeListener != null) oldModel.removeChangeListener(changeListener);
                model = newModel;
                if (newModel != null) { changeListener ??= createChangeListener(); newModel.addChangeListener(changeListener); }
                if (model != null) model.setExtent(0);
                repaint();
            }
        }
        public virtual int getValue() => getModel().getValue();
        public virtual int getMinimum() => getModel().getMinimum();
        public virtual int getMaximum() => getModel().getMaximum();
        public virtual void setValue(int n) => getModel().setValue(n);
        public virtual void setMinimum(int n) => getModel().setMinimum(n);
        public virtual void setMaximum(int n) => getModel().setMaximum(n);
        public virtual void setIndeterminate(bool newValue) { bool old = indeterminate; indeterminate = newValue; firePropertyChange("indeterminate", old, newValue); }
        public virtual bool isIndeterminate() => indeterminate;
    }

    public partial class JSlider : JComponent, SwingConstants
    {
        protected BoundedRangeModel sliderModel;
        protected int majorTickSpacing, minorTickSpacing, snapToTicks_ = 0, orientation;
        protected javax.swing.@event.ChangeListener changeListener;
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        private bool paintTicks, paintTrack = true, paintLabels, isInverted, snapToTicks;
        private java.util.Dictionary labelTable;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();

        public JSlider() : this(0, 0, 100, 50) { }
        public JSlider(int orientation) : this(orientation, 0, 100, 50) { }
        public JSlider(int min, int max) : this(0, min, max, (min + max) / 2) { }
        public JSlider(int min, int max, int value) : this(0, min, max, value) { }
        public JSlider(int orientation, int min, int max, int value)
        {
            checkOrientation(orientation);
            this.orientation = orientation;
            setModel(new DefaultBoundedRangeModel(value, 0, min, max));
        }
        public JSlider(BoundedRangeModel brm) { orientation = 0; setModel(brm); }
        protected JSlider(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        private void checkOrientation(int orientation)
        {
            if (orientation != 1 && orientation != 0) throw new java.lang.IllegalArgumentException("orientation must be one of: VERTICAL, HORIZONTAL");
        }
        public override string getUIClassID() => "SliderUI";
        protected virtual javax.swing.@event.ChangeListener createChangeListener() => new Forward(this);
        private sealed class Forward : java.lang.Object, javax.swing.@event.ChangeListener
        {
            private readonly JSlider s;
            public Forward(JSlider s) { this.s = s; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) => s.fireStateChanged();
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged() { for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); } }
        public virtual BoundedRangeModel getModel() => sliderModel;
        public virtual void setModel(BoundedRangeModel newModel)
        {
            BoundedRangeModel oldModel = getModel();
            if (oldModel != null && changeListener != null) oldModel.removeChangeListener(changeListener);
            sliderModel = newModel;
            if (newModel != null) { changeListener ??= createChangeListener(); newModel.addChangeListener(changeListener); }
            firePropertyChange("model", oldModel, sliderModel);
        }
        public virtual int getValue() => getModel().getValue();
        public virtual void setValue(int n)
        {
            BoundedRangeModel m = getModel();
            if (m.getValue() == n) return;
            m.setValue(n);
        }
        public virtual int getMinimum() => getModel().getMinimum();
        public virtual void setMinimum(int minimum) { int old = getModel().getMinimum(); getModel().setMinimum(minimum); firePropertyChange("minimum", old, minimum); }
        public virtual int getMaximum() => getModel().getMaximum();
        public virtual void setMaximum(int maximum) { int old = getModel().getMaximum(); getModel().setMaximum(maximum); firePropertyChange("maximum", old, maximum); }
        public virtual bool getValueIsAdjusting() => getModel().getValueIsAdjusting();
        public virtual void setValueIsAdjusting(bool b) { BoundedRangeModel m = getModel(); bool old = m.getValueIsAdjusting(); m.setValueIsAdjusting(b); firePropertyChange("valueIsAdjusting", old, b); }
        public virtual int getExtent() => getModel().getExtent();
        public virtual void setExtent(int extent) => getModel().setExtent(extent);
        public virtual int getOrientation() => orientation;
        public virtual void setOrientation(int orientation) { checkOrientation(orientation); int old = this.orientation; this.orientation = orientation; firePropertyChange("orientation", old, orientation); }
        public virtual java.util.Dictionary getLabelTable() => labelTable;
        public virtual void setLabelTable(java.util.Dictionary labels) { var old = labelTable; labelTable = labels; firePropertyChange("labelTable", old, labelTable); }
        public virtual bool getInverted() => isInverted;
        public virtual void setInverted(bool b) { bool old = isInverted; isInverted = b; firePropertyChange("inverted", old, b); }
        public virtual int getMajorTickSpacing() => majorTickSpacing;
        public virtual void setMajorTickSpacing(int n) { int old = majorTickSpacing; majorTickSpacing = n; firePropertyChange("majorTickSpacing", old, n); }
        public virtual int getMinorTickSpacing() => minorTickSpacing;
        public virtual void setMinorTickSpacing(int n) { int old = minorTickSpacing; minorTickSpacing = n; firePropertyChange("minorTickSpacing", old, n); }
        public virtual bool getSnapToTicks() => snapToTicks;
        public virtual void setSnapToTicks(bool b) { bool old = snapToTicks; snapToTicks = b; firePropertyChange("snapToTicks", old, b); }
        public virtual bool getPaintTicks() => paintTicks;
        public virtual void setPaintTicks(bool b) { bool old = paintTicks; paintTicks = b; firePropertyChange("paintTicks", old, b); }
        public virtual bool getPaintTrack() => paintTrack;
        public virtual void setPaintTrack(bool b) { bool old = paintTrack; paintTrack = b; firePropertyChange("paintTrack", old, b); }
        public virtual bool getPaintLabels() => paintLabels;
        public virtual void setPaintLabels(bool b) { bool old = paintLabels; paintLabels = b; firePropertyChange("paintLabels", old, b); }
    }

    public partial class JSpinner : JComponent
    {
        private SpinnerModel model;
        private JComponent editor;
        private javax.swing.@event.ChangeListener modelListener;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();
        [global::System.NonSerialized] private javax.swing.@event.ChangeEvent changeEvent;

        public JSpinner(SpinnerModel model)
        {
            if (model == null) throw new java.lang.NullPointerException("model cannot be null");
            this.model = model;
            editor = createEditor(model);
            setLayout(new java.awt.BorderLayout());
            add(editor, java.awt.BorderLayout.CENTER);
            model.addChangeListener(getModelListener());
        }
        public JSpinner() : this(new SpinnerNumberModel()) { }
        public override string getUIClassID() => "SpinnerUI";
        protected virtual JComponent createEditor(SpinnerModel model)
        {
            if (model is SpinnerDateModel) return new DateEditor(this);
            if (model is SpinnerNumberModel) return new NumberEditor(this);
            return new DefaultEditor(this);
        }
        public virtual void setModel(SpinnerModel model)
        {
            if (model == null) throw new java.lang.IllegalArgumentException("null model");
            if (model != this.model)
            {
                SpinnerModel oldModel = this.model;
                this.model = model;
                if (modelListener != null) { oldModel.removeChangeListener(modelListener); model.addChangeListener(modelListener); }
                firePropertyChange("model", oldModel, model);
                setEditor(createEditor(model));
            }
        }
        public virtual SpinnerModel getModel() => model;
        public virtual object getValue() => getModel().getValue();
        public virtual void setValue(object value) => getModel().setValue(value);
        public virtual object getNextValue() => getModel().getNextValue();
        public virtual object getPreviousValue() => getModel().getPreviousValue();
        private javax.swing.@event.ChangeListener getModelListener() => modelListener ??= new ModelListener(this);
        private sealed class ModelListener : java.lang.Object, javax.swing.@event.ChangeListener
        {
            private readonly JSpinner s;
            public ModelListener(JSpinner s) { this.s = s; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) => s.fireStateChanged();
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener listener) { if (listener != null) changeListeners.Add(listener); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener listener) => changeListeners.Remove(listener);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); }
        }
        public virtual void setEditor(JComponent editor)
        {
            if (editor == null) throw new java.lang.IllegalArgumentException("null editor");
            if (!editor.Equals(this.editor))
            {
                JComponent oldEditor = this.editor;
                if (oldEditor != null) remove(oldEditor);
                this.editor = editor;
                add(editor, java.awt.BorderLayout.CENTER);
                firePropertyChange("editor", oldEditor, editor);
            }
        }
        public virtual JComponent getEditor() => editor;
        public virtual void commitEdit() { if (editor is DefaultEditor de) de.commitEdit(); }

        public partial class DefaultEditor : JPanel, javax.swing.@event.ChangeListener, java.beans.PropertyChangeListener, java.awt.LayoutManager
        {
            private readonly JSpinner spinner;
            private readonly JFormattedTextField ftf;
            public DefaultEditor(JSpinner spinner) : base(null)
            {
                this.spinner = spinner;
                ftf = new JFormattedTextField();
                ftf.setName("Spinner.formattedTextField");
                ftf.setValue(spinner.getValue());
                ftf.addPropertyChangeListener(this);
                ftf.setEditable(false);
                add(ftf);
                setLayout(this);
                spinner.addChangeListener(this);
            }
            public virtual void dismiss(JSpinner spinner) { spinner.removeChangeListener(this); ftf.removePropertyChangeListener(this); }
            public virtual JSpinner getSpinner() => spinner;
            public virtual JFormattedTextField getTextField() => ftf;
            public virtual void stateChanged(javax.swing.@event.ChangeEvent e) => ftf.setValue(spinner.getValue());
            public virtual void propertyChange(java.beans.PropertyChangeEvent e)
            {
                if (e.getSource() == ftf && e.getPropertyName() == "value")
                {
                    object lastValue = spinner.getValue();
                    try { spinner.setValue(ftf.getValue()); }
                    catch (java.lang.IllegalArgumentException) { ftf.setValue(lastValue); }
                }
            }
            public virtual void addLayoutComponent(string name, java.awt.Component child) { }
            public virtual void removeLayoutComponent(java.awt.Component child) { }
            public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container parent) { java.awt.Dimension d = ftf.getPreferredSize(); java.awt.Insets i = parent.getInsets(); return new java.awt.Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom); }
            public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container parent) => preferredLayoutSize(parent);
            public virtual void layoutContainer(java.awt.Container parent)
            {
                java.awt.Insets i = parent.getInsets();
                ftf.setBounds(i.left, i.top, parent.getWidth() - i.left - i.right, parent.getHeight() - i.top - i.bottom);
            }
            public virtual void commitEdit() => ftf.commitEdit();
        }

        public partial class NumberEditor : DefaultEditor
        {
            public NumberEditor(JSpinner spinner) : base(spinner) { }
            public NumberEditor(JSpinner spinner, string decimalFormatPattern) : base(spinner) { getTextField().setFormatterFactory(new javax.swing.text.DefaultFormatterFactory(new javax.swing.text.NumberFormatter(new java.text.DecimalFormat(decimalFormatPattern)))); }
            public virtual java.text.DecimalFormat getFormat() => (getTextField().getFormatter() as javax.swing.text.NumberFormatter)?.getFormat() as java.text.DecimalFormat;
            public virtual SpinnerNumberModel getModel() => (SpinnerNumberModel)getSpinner().getModel();
        }

        public partial class DateEditor : DefaultEditor
        {
            public DateEditor(JSpinner spinner) : base(spinner) { }
            public DateEditor(JSpinner spinner, string dateFormatPattern) : base(spinner)
            {
                getTextField().setFormatterFactory(new javax.swing.text.DefaultFormatterFactory(new javax.swing.text.DateFormatter(new java.text.SimpleDateFormat(dateFormatPattern))));
                getTextField().setValue(spinner.getValue());
            }
            public virtual java.text.SimpleDateFormat getFormat() => (getTextField().getFormatter() as javax.swing.text.DateFormatter)?.getFormat() as java.text.SimpleDateFormat;
            public virtual SpinnerDateModel getModel() => (SpinnerDateModel)getSpinner().getModel();
        }
    }

    public partial class TransferHandler : java.lang.Object, java.io.Serializable.__Interface
    {
        public const int NONE = 0, COPY = 1, MOVE = 2, COPY_OR_MOVE = 3, LINK = 0x40000000;
        private readonly string propertyName;

        public interface HasGetTransferHandler { TransferHandler getTransferHandler(); }

        public TransferHandler(string property) { propertyName = property; }
        protected TransferHandler() : this(null) { }
        protected TransferHandler(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this(null) { }
        public static Action getCutAction() => new TransferAction("cut");
        public static Action getCopyAction() => new TransferAction("copy");
        public static Action getPasteAction() => new TransferAction("paste");
        public virtual void setDragImage(java.awt.Image img) { }
        public virtual void exportAsDrag(JComponent comp, java.awt.@event.InputEvent e, int action) => exportDone(comp, null, NONE);
        public virtual void exportToClipboard(JComponent comp, java.awt.datatransfer.Clipboard clip, int action)
        {
            if ((action & getSourceActions(comp)) == 0) { exportDone(comp, null, NONE); return; }
            java.awt.datatransfer.Transferable t = createTransferable(comp);
            if (t != null)
            {
                clip.setContents(t, null);
                exportDone(comp, t, action);
                return;
            }
            exportDone(comp, null, NONE);
        }
        public virtual bool importData(TransferSupport support) => support.getComponent() is JComponent c && importData(c, support.getTransferable());
        public virtual bool importData(JComponent comp, java.awt.datatransfer.Transferable t) => false;
        public virtual bool canImport(TransferSupport support) => support.getComponent() is JComponent c && canImport(c, support.getDataFlavors());
        public virtual bool canImport(JComponent comp, java.awt.datatransfer.DataFlavor[] transferFlavors) => false;
        public virtual int getSourceActions(JComponent c) => propertyName != null ? COPY : NONE;
        public virtual Icon getVisualRepresentation(java.awt.datatransfer.Transferable t) => null;
        protected virtual java.awt.datatransfer.Transferable createTransferable(JComponent c) => null;
        protected virtual void exportDone(JComponent source, java.awt.datatransfer.Transferable data, int action) { }

        private sealed class TransferAction : AbstractAction
        {
            public TransferAction(string name) : base(name) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                if (!(e.getSource() is JComponent c)) return;
                TransferHandler th = c.getTransferHandler();
                if (th == null) return;
                java.awt.datatransfer.Clipboard clipboard = c.getToolkit().getSystemClipboard();
                string name = (string)getValue(Action.NAME);
                // Paste calls the component-and-transferable overload of importData directly, so a
                // handler that overrides only importData(TransferSupport) is never reached. Swing
                // wraps the clipboard contents in a TransferSupport instead.
                if (name == "cut") th.exportToClipboard(c, clipboard, MOVE);
                else if (name == "copy") th.exportToClipboard(c, clipboard, COPY);
                else if (name == "paste") th.importData(c, clipboard.getContents(null));
            }
        }

        public sealed partial class TransferSupport : java.lang.Object
        {
            private readonly java.awt.Component component;
            private readonly java.awt.datatransfer.Transferable transferable;
            private int dropAction = -1;
            public TransferSupport(java.awt.Component component, java.awt.datatransfer.Transferable transferable) { this.component = component; this.transferable = transferable; }
            public java.awt.Component getComponent() => component;
            public java.awt.datatransfer.Transferable getTransferable() => transferable;
            public java.awt.datatransfer.DataFlavor[] getDataFlavors() => transferable.getTransferDataFlavors();
            public bool isDataFlavorSupported(java.awt.datatransfer.DataFlavor df) => transferable.isDataFlavorSupported(df);
            public bool isDrop() => false;
            /// <summary>
            /// For this non-drop support the drop getters and setter just work, giving -1 or
            /// COPY_OR_MOVE. Swing throws IllegalStateException from each of them when isDrop is
            /// false.
            /// </summary>
            public int getDropAction() => dropAction;
            public void setDropAction(int dropAction) => this.dropAction = dropAction;
            public int getSourceDropActions() => COPY_OR_MOVE;
            public int getUserDropAction() => dropAction;
        }
    }
    // javax.swing.FocusManager: the old focus manager API; getCurrentManager hands on to the current
    // KeyboardFocusManager (wrapping it, as the JDK does, when it is not a FocusManager itself).
    public partial class FocusManager : java.awt.DefaultKeyboardFocusManager
    {
        public const string FOCUS_MANAGER_CLASS_PROPERTY = "FocusManagerClassName";
        private readonly java.awt.KeyboardFocusManager target;
        public FocusManager() { }
        private FocusManager(java.awt.KeyboardFocusManager target) { this.target = target; }
        public static FocusManager getCurrentManager()
        {
            java.awt.KeyboardFocusManager m = java.awt.KeyboardFocusManager.getCurrentKeyboardFocusManager();
            return m as FocusManager ?? new FocusManager(m);
        }
        public static void setCurrentManager(FocusManager m) => java.awt.KeyboardFocusManager.setCurrentKeyboardFocusManager(m);
        /// <summary>
        /// Only getFocusOwner is passed on to the wrapped manager, and every other query is
        /// answered from this object's own inherited state. Swing's delegating manager forwards
        /// most calls.
        /// </summary>
        public override java.awt.Component getFocusOwner() => target != null ? target.getFocusOwner() : base.getFocusOwner();
    }
}

namespace javax.swing.plaf.metal
{
    public partial class MetalLookAndFeel : javax.swing.LookAndFeel
    {
        public override string getName() => "Metal";
        public override string getID() => "Metal";
        public override string getDescription() => "The Java(tm) Look and Feel";
        public override bool isNativeLookAndFeel() => false;
        public override bool isSupportedLookAndFeel() => true;
        public override bool getSupportsWindowDecorations() => true;
        public override javax.swing.UIDefaults getDefaults()
        {
            var control = new ColorUIResource(0xEE, 0xEE, 0xEE);
            var shadow = new ColorUIResource(0xB8, 0xCF, 0xE5);
            var dark = new ColorUIResource(0x63, 0x82, 0xBF);
            var black = new ColorUIResource(0, 0, 0);
            var white = new ColorUIResource(0xFF, 0xFF, 0xFF);
            var font = new FontUIResource("Dialog", java.awt.Font.BOLD, 12);
            var plain = new FontUIResource("Dialog", java.awt.Font.PLAIN, 12);
            // The table holds only colors, fonts and strings, with no UI class entries such as
            // ButtonUI. UIDefaults.getUI therefore finds no class name and gives null for every
            // component, while Swing's Metal defaults map each UI class ID to a Metal UI class.
            return new javax.swing.UIDefaults(new object[]
            {
                "control", control, "controlShadow", new ColorUIResource(0x7A, 0x8A, 0x99), "controlDkShadow", new ColorUIResource(0x33, 0x33, 0x33),
                "controlHighlight", white, "controlLtHighlight", white, "controlText", black, "text", white, "textText", black,
                "textHighlight", shadow, "textHighlightText", black, "textInactiveText", new ColorUIResource(0x99, 0x99, 0x99), "window", white,
                "windowText", black, "info", new ColorUIResource(0xFF, 0xFF, 0xE1), "infoText", black, "desktop", dark,
                "Panel.background", control, "Panel.foreground", black, "Label.background", control, "Label.foreground", black, "Label.font", font,
                "Button.background", control, "Button.foreground", black, "Button.font", font, "Button.select", shadow,
                "TextField.background", white, "TextField.foreground", black, "TextField.font", plain, "TextArea.font", plain, "TextPane.font", plain,
                "EditorPane.font", plain, "TextField.inactiveBackground", control, "TextField.selectionBackground", shadow,
                "List.background", white, "List.foreground", black, "List.selectionBackground", shadow, "List.selectionForeground", black, "List.font", plain,
                "Table.background", white, "Table.foreground", black, "Table.selectionBackground", shadow, "Table.selectionForeground", black,
                "Table.gridColor", new ColorUIResource(0x7A, 0x8A, 0x99), "Table.font", plain, "TableHeader.font", plain,
                "Tree.background", white, "Tree.textBackground", white, "Tree.textForeground", black, "Tree.selectionBackground", shadow,
                "Tree.selectionForeground", black, "Tree.selectionBorderColor", dark, "Tree.font", plain,
                "ComboBox.background", control, "ComboBox.foreground", black, "ComboBox.font", font, "ComboBox.selectionBackground", shadow,
                "ToolTip.background", new ColorUIResource(0xB8, 0xCF, 0xE5), "ToolTip.foreground", black, "ToolTip.font", plain,
                "TitledBorder.font", font, "TitledBorder.titleColor", new ColorUIResource(0x33, 0x33, 0x33),
                "TitledBorder.border", new BorderUIResource(new javax.swing.border.LineBorder(new java.awt.Color(0x7A, 0x8A, 0x99))),
                "TabbedPane.background", control, "TabbedPane.foreground", black, "TabbedPane.font", font,
                "Menu.font", font, "MenuItem.font", font, "PopupMenu.font", font, "MenuBar.font", font, "CheckBox.font", font, "RadioButton.font", font,
                "ToggleButton.font", font, "ProgressBar.font", font, "Spinner.font", font, "Slider.font", font, "OptionPane.font", font,
                "ScrollPane.background", control, "Viewport.background", control, "ToolBar.background", control,
                "OptionPane.okButtonText", "OK", "OptionPane.cancelButtonText", "Cancel", "OptionPane.yesButtonText", "Yes", "OptionPane.noButtonText", "No",
                "OptionPane.messageDialogTitle", "Message", "OptionPane.titleText", "Select an Option", "OptionPane.inputDialogTitle", "Input",
                "FileChooser.openDialogTitleText", "Open", "FileChooser.saveDialogTitleText", "Save",
            });
        }
    }
}
