// Stand-in for the java.awt.event event classes: values carrying what happened.
namespace java.awt.@event
{
    public partial class ComponentEvent : AWTEvent
    {
        public const int COMPONENT_FIRST = 100, COMPONENT_LAST = 103, COMPONENT_MOVED = 100, COMPONENT_RESIZED = 101, COMPONENT_SHOWN = 102, COMPONENT_HIDDEN = 103;
        public ComponentEvent(Component source, int id) : base(source, id) { }
        public virtual Component getComponent() => source as Component;
    }

    public partial class ContainerEvent : ComponentEvent
    {
        public const int CONTAINER_FIRST = 300, CONTAINER_LAST = 301, COMPONENT_ADDED = 300, COMPONENT_REMOVED = 301;
        private readonly Component child;
        public ContainerEvent(Component source, int id, Component child) : base(source, id) { this.child = child; }
        public virtual Container getContainer() => source as Container;
        public virtual Component getChild() => child;
    }

    public partial class FocusEvent : ComponentEvent
    {
        public const int FOCUS_FIRST = 1004, FOCUS_LAST = 1005, FOCUS_GAINED = 1004, FOCUS_LOST = 1005;
        private readonly bool temporary; private readonly Component opposite;
        public FocusEvent(Component source, int id) : this(source, id, false, null) { }
        public FocusEvent(Component source, int id, bool temporary) : this(source, id, temporary, null) { }
        public FocusEvent(Component source, int id, bool temporary, Component opposite) : base(source, id) { this.temporary = temporary; this.opposite = opposite; }
        public virtual bool isTemporary() => temporary;
        public virtual Component getOppositeComponent() => opposite;
    }

    public partial class WindowEvent : ComponentEvent
    {
        public const int WINDOW_FIRST = 200, WINDOW_OPENED = 200, WINDOW_CLOSING = 201, WINDOW_CLOSED = 202, WINDOW_ICONIFIED = 203, WINDOW_DEICONIFIED = 204,
            WINDOW_ACTIVATED = 205, WINDOW_DEACTIVATED = 206, WINDOW_GAINED_FOCUS = 207, WINDOW_LOST_FOCUS = 208, WINDOW_STATE_CHANGED = 209, WINDOW_LAST = 209;
        private readonly Window opposite; private readonly int oldState, newState;
        public WindowEvent(Window source, int id) : this(source, id, null, 0, 0) { }
        public WindowEvent(Window source, int id, Window opposite, int oldState, int newState) : base(source, id) { this.opposite = opposite; this.oldState = oldState; this.newState = newState; }
        public virtual Window getWindow() => source as Window;
        public virtual Window getOppositeWindow() => opposite;
        public virtual int getOldState() => oldState;
        public virtual int getNewState() => newState;
    }

    public abstract partial class InputEvent : ComponentEvent
    {
        public const int SHIFT_MASK = 1, CTRL_MASK = 2, META_MASK = 4, ALT_MASK = 8, ALT_GRAPH_MASK = 32, BUTTON1_MASK = 16, BUTTON2_MASK = 8, BUTTON3_MASK = 4,
            SHIFT_DOWN_MASK = 64, CTRL_DOWN_MASK = 128, META_DOWN_MASK = 256, ALT_DOWN_MASK = 512, BUTTON1_DOWN_MASK = 1024, BUTTON2_DOWN_MASK = 2048,
            BUTTON3_DOWN_MASK = 4096, ALT_GRAPH_DOWN_MASK = 8192;
        protected readonly long when; protected int modifiers;
        /// <summary>
        /// Modifiers are converted once here, the same way for every subclass. If any extended bit
        /// (0x3FC0) is set, the old Shift, Ctrl, Meta, Alt and Button1 bits are added from it;
        /// otherwise each old bit gains its *_DOWN_MASK partner, so SHIFT_MASK 1 becomes 65. Bits 4
        /// and 8 always count as Meta and Alt, so BUTTON2_DOWN_MASK and BUTTON3_DOWN_MASK are never
        /// set, and Alt Graph is not carried from extended to old. The real KeyEvent copies Alt
        /// Graph, and the real MouseEvent maps these bits to mouse buttons.
        /// </summary>
        internal InputEvent(Component source, int id, long when, int modifiers) : base(source, id) { this.when = when; this.modifiers = Extend(modifiers); }
        private static int Extend(int m)
        {
            if ((m & 0x3FC0) != 0 || m == 0) return m | (((m & SHIFT_DOWN_MASK) != 0 ? SHIFT_MASK : 0) | ((m & CTRL_DOWN_MASK) != 0 ? CTRL_MASK : 0) | ((m & META_DOWN_MASK) != 0 ? META_MASK : 0) | ((m & ALT_DOWN_MASK) != 0 ? ALT_MASK : 0) | ((m & BUTTON1_DOWN_MASK) != 0 ? BUTTON1_MASK : 0));
            int r = m;
            if ((m & SHIFT_MASK) != 0) r |= SHIFT_DOWN_MASK; if ((m & CTRL_MASK) != 0) r |= CTRL_DOWN_MASK;
            if ((m & META_MASK) != 0) r |= META_DOWN_MASK; if ((m & ALT_MASK) != 0) r |= ALT_DOWN_MASK;
            if ((m & BUTTON1_MASK) != 0) r |= BUTTON1_DOWN_MASK; if ((m & ALT_GRAPH_MASK) != 0) r |= ALT_GRAPH_DOWN_MASK;
            return r;
        }
        public virtual bool isShiftDown() => (modifiers & SHIFT_DOWN_MASK) != 0;
        public virtual bool isControlDown() => (modifiers & CTRL_DOWN_MASK) != 0;
        public virtual bool isMetaDown() => (modifiers & META_DOWN_MASK) != 0;
        public virtual bool isAltDown() => (modifiers & ALT_DOWN_MASK) != 0;
        public virtual bool isAltGraphDown() => (modifiers & ALT_GRAPH_DOWN_MASK) != 0;
        public virtual long getWhen() => when;
        public virtual int getModifiers() => modifiers & 0x3F;
        public virtual int getModifiersEx() => modifiers & ~0x3F;
        public new virtual void consume() => base.consume();
        public new virtual bool isConsumed() => base.isConsumed();
        /// <summary>
        /// Names here come from fixed English text with no Toolkit lookup, and button bits are left
        /// out; the real method reads Toolkit properties and also lists pressed mouse buttons.
        /// </summary>
        public static string getModifiersExText(int m)
        {
            var parts = new global::System.Collections.Generic.List<string>();
            if ((m & META_DOWN_MASK) != 0) parts.Add("Meta"); if ((m & CTRL_DOWN_MASK) != 0) parts.Add("Ctrl");
            if ((m & ALT_DOWN_MASK) != 0) parts.Add("Alt"); if ((m & SHIFT_DOWN_MASK) != 0) parts.Add("Shift");
            if ((m & ALT_GRAPH_DOWN_MASK) != 0) parts.Add("Alt Graph");
            return string.Join("+", parts);
        }
    }

    public partial class MouseEvent : InputEvent
    {
        public const int MOUSE_FIRST = 500, MOUSE_LAST = 507, MOUSE_CLICKED = 500, MOUSE_PRESSED = 501, MOUSE_RELEASED = 502, MOUSE_MOVED = 503,
            MOUSE_ENTERED = 504, MOUSE_EXITED = 505, MOUSE_DRAGGED = 506, MOUSE_WHEEL = 507, NOBUTTON = 0, BUTTON1 = 1, BUTTON2 = 2, BUTTON3 = 3;
        private int x, y; private readonly int xAbs, yAbs, clickCount, button; private readonly bool popupTrigger;
        /// <summary>
        /// Screen coordinates are copied from x and y here, whereas the real constructor adds the
        /// source component's on-screen location when it is showing; the real one also rejects a
        /// negative button, which this stub never checks.
        /// </summary>
        public MouseEvent(Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger, int button)
            : this(source, id, when, modifiers, x, y, x, y, clickCount, popupTrigger, button) { }
        public MouseEvent(Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger)
            : this(source, id, when, modifiers, x, y, clickCount, popupTrigger, NOBUTTON) { }
        public MouseEvent(Component source, int id, long when, int modifiers, int x, int y, int xAbs, int yAbs, int clickCount, bool popupTrigger, int button)
            : base(source, id, when, modifiers)
        {
            this.x = x; this.y = y; this.xAbs = xAbs; this.yAbs = yAbs; this.clickCount = clickCount; this.popupTrigger = popupTrigger; this.button = button;
        }
        public virtual int getX() => x;
        public virtual int getY() => y;
        public virtual int getXOnScreen() => xAbs;
        public virtual int getYOnScreen() => yAbs;
        public virtual Point getPoint() => new Point(x, y);
        public virtual Point getLocationOnScreen() => new Point(xAbs, yAbs);
        public virtual void translatePoint(int dx, int dy) { x += dx; y += dy; }
        public virtual int getClickCount() => clickCount;
        public virtual int getButton() => button;
        public virtual bool isPopupTrigger() => popupTrigger;
        public override string paramString() => "(" + x + "," + y + "),button=" + button + ",clickCount=" + clickCount;
    }

    public partial class MouseWheelEvent : MouseEvent
    {
        public const int WHEEL_UNIT_SCROLL = 0, WHEEL_BLOCK_SCROLL = 1;
        private readonly int scrollType, scrollAmount, wheelRotation;
        public MouseWheelEvent(Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger, int scrollType, int scrollAmount, int wheelRotation)
            : base(source, id, when, modifiers, x, y, clickCount, popupTrigger) { this.scrollType = scrollType; this.scrollAmount = scrollAmount; this.wheelRotation = wheelRotation; }
        public virtual int getScrollType() => scrollType;
        public virtual int getScrollAmount() => scrollAmount;
        public virtual int getWheelRotation() => wheelRotation;
        public virtual double getPreciseWheelRotation() => wheelRotation;
        public virtual int getUnitsToScroll() => scrollAmount * wheelRotation;
    }

    public partial class ActionEvent : AWTEvent
    {
        public const int SHIFT_MASK = 1, CTRL_MASK = 2, META_MASK = 4, ALT_MASK = 8, ACTION_FIRST = 1001, ACTION_LAST = 1001, ACTION_PERFORMED = 1001;
        private readonly string command; private readonly long when; private readonly int modifiers;
        public ActionEvent(object source, int id, string command) : this(source, id, command, 0) { }
        public ActionEvent(object source, int id, string command, int modifiers) : this(source, id, command, 0, modifiers) { }
        public ActionEvent(object source, int id, string command, long when, int modifiers) : base(source, id) { this.command = command; this.when = when; this.modifiers = modifiers; }
        public virtual string getActionCommand() => command;
        public virtual long getWhen() => when;
        public virtual int getModifiers() => modifiers;
        /// <summary>
        /// Modifiers print as a number here; the real method prints them as text through
        /// KeyEvent.getKeyModifiersText.
        /// </summary>
        public override string paramString() => (id == ACTION_PERFORMED ? "ACTION_PERFORMED" : "unknown type") + ",cmd=" + command + ",when=" + when + ",modifiers=" + modifiers;
    }

    public partial class ItemEvent : AWTEvent
    {
        public const int ITEM_FIRST = 701, ITEM_LAST = 701, ITEM_STATE_CHANGED = 701, SELECTED = 1, DESELECTED = 2;
        private readonly object item; private readonly int stateChange;
        public ItemEvent(ItemSelectable source, int id, object item, int stateChange) : base(source, id) { this.item = item; this.stateChange = stateChange; }
        public virtual ItemSelectable getItemSelectable() => source as ItemSelectable;
        public virtual object getItem() => item;
        public virtual int getStateChange() => stateChange;
    }

    public partial class AdjustmentEvent : AWTEvent
    {
        public const int ADJUSTMENT_FIRST = 601, ADJUSTMENT_VALUE_CHANGED = 601, UNIT_INCREMENT = 1, UNIT_DECREMENT = 2, BLOCK_DECREMENT = 3, BLOCK_INCREMENT = 4, TRACK = 5;
        private readonly int type, value; private readonly bool adjusting;
        public AdjustmentEvent(Adjustable source, int id, int type, int value) : this(source, id, type, value, false) { }
        public AdjustmentEvent(Adjustable source, int id, int type, int value, bool isAdjusting) : base(source, id) { this.type = type; this.value = value; adjusting = isAdjusting; }
        public virtual Adjustable getAdjustable() => source as Adjustable;
        public virtual int getValue() => value;
        public virtual int getAdjustmentType() => type;
        public virtual bool getValueIsAdjusting() => adjusting;
    }

    public partial class TextEvent : AWTEvent
    {
        public const int TEXT_FIRST = 900, TEXT_LAST = 900, TEXT_VALUE_CHANGED = 900;
        public TextEvent(object source, int id) : base(source, id) { }
    }

    public partial class HierarchyEvent : AWTEvent
    {
        public const int HIERARCHY_CHANGED = 1400, ANCESTOR_MOVED = 1401, ANCESTOR_RESIZED = 1402, PARENT_CHANGED = 1, DISPLAYABILITY_CHANGED = 2, SHOWING_CHANGED = 4;
        private readonly Component changed; private readonly Container changedParent; private readonly long flags;
        public HierarchyEvent(Component source, int id, Component changed, Container changedParent) : this(source, id, changed, changedParent, 0) { }
        public HierarchyEvent(Component source, int id, Component changed, Container changedParent, long changeFlags) : base(source, id) { this.changed = changed; this.changedParent = changedParent; flags = changeFlags; }
        public virtual Component getComponent() => source as Component;
        public virtual Component getChanged() => changed;
        public virtual Container getChangedParent() => changedParent;
        public virtual long getChangeFlags() => flags;
    }

    public partial class InvocationEvent : AWTEvent, ActiveEvent
    {
        public const int INVOCATION_DEFAULT = 1200;
        protected java.lang.Runnable runnable;
        public InvocationEvent(object source, java.lang.Runnable runnable) : base(source, INVOCATION_DEFAULT) { this.runnable = runnable; }
        /// <summary>
        /// A null runnable is skipped here, while the real dispatch calls it directly and throws
        /// NullPointerException; no notifier, exception catching or dispatched flag is kept.
        /// </summary>
        public virtual void dispatch() => runnable?.run();
    }
}
