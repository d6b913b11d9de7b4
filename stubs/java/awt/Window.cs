// Stand-in for java.awt.Window, Frame, Dialog, Panel, Canvas, Label, Button and AWTException: heavyweight windows need a screen, so in this headless stand-in they report HeadlessException as Java does.
namespace java.awt
{
    public partial class Window : Container
    {
        private string title;
        private readonly global::System.Collections.Generic.List<Window> owned = new();
        private Window owner;
        public Window(Frame owner) : this((Window)owner) { }
        public Window(Window owner) : this(owner, null) { }
        public Window(Window owner, GraphicsConfiguration gc) { GraphicsEnvironment.checkHeadless(); this.owner = owner; owner?.owned.Add(this); }
        internal Window(bool headlessOk) { }
        protected Window(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual Window getOwner() => owner;
        public virtual Window[] getOwnedWindows() => owned.ToArray();
        /// <summary>
        /// Always empty in this stub, even for windows made through the internal constructor; Java
        /// lists every window the application has created.
        /// </summary>
        public static Window[] getWindows() => new Window[0];
        public static Window[] getOwnerlessWindows() => new Window[0];
        public virtual void pack() { addNotify(); setSize(getPreferredSize()); validate(); }
        /// <summary>
        /// Listeners get windowClosed at once on the calling thread, and owned windows are not
        /// disposed; Java disposes every owned window too and delivers WINDOW_CLOSED through the
        /// event queue.
        /// </summary>
        public virtual void dispose() { removeNotify(); foreach (var l in Listeners<@event.WindowListener>()) l.windowClosed(new @event.WindowEvent(this, @event.WindowEvent.WINDOW_CLOSED)); }
        public virtual void toFront() { }
        public virtual void toBack() { }
        public virtual bool isActive() => false;
        public virtual bool isFocused() => false;
        public virtual Component getFocusOwner() => null;
        public virtual Component getMostRecentFocusOwner() => null;
        /// <summary>
        /// Ignored here, so the location never changes; Java moves the window relative to the
        /// component, or centres it on the screen when the component is null.
        /// </summary>
        public virtual void setLocationRelativeTo(Component c) { }
        public virtual void setAlwaysOnTop(bool b) { }
        public virtual bool isAlwaysOnTop() => false;
        public virtual void setIconImage(Image image) { }
        public virtual void setIconImages(java.util.List icons) { }
        public virtual void setAutoRequestFocus(bool b) { }
        public virtual void setType(object type) { }
        public virtual void setOpacity(float opacity) { }
        public virtual void addWindowListener(@event.WindowListener l) => AddListener(l);
        public virtual void removeWindowListener(@event.WindowListener l) => RemoveListener(l);
        public virtual @event.WindowListener[] getWindowListeners() => Listeners<@event.WindowListener>();
        public virtual void addWindowFocusListener(@event.WindowFocusListener l) => AddListener(l);
        public virtual void removeWindowFocusListener(@event.WindowFocusListener l) => RemoveListener(l);
        public virtual void addWindowStateListener(@event.WindowStateListener l) => AddListener(l);
        public virtual void removeWindowStateListener(@event.WindowStateListener l) => RemoveListener(l);
        public override GraphicsConfiguration getGraphicsConfiguration() => null;
        public override Toolkit getToolkit() => Toolkit.getDefaultToolkit();
        public override bool isShowing() => isVisible() && isDisplayable();
        internal string Title { get => title; set => title = value; }
    }

    public partial class Frame : Window, MenuContainer
    {
        public const int NORMAL = 0, ICONIFIED = 1, MAXIMIZED_HORIZ = 2, MAXIMIZED_VERT = 4, MAXIMIZED_BOTH = 6;
        private int state; private bool resizable = true, undecorated;
        public Frame() : this("") { }
        protected Frame(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Frame(string title) : base((Window)null) { Title = title ?? ""; }
        public Frame(GraphicsConfiguration gc) : base((Window)null, gc) { Title = ""; }
        public Frame(string title, GraphicsConfiguration gc) : base((Window)null, gc) { Title = title ?? ""; }
        public virtual string getTitle() => Title;
        public virtual void setTitle(string title) { var old = Title; Title = title ?? ""; firePropertyChange("title", old, Title); }
        public virtual bool isResizable() => resizable;
        public virtual void setResizable(bool b) => resizable = b;
        public virtual bool isUndecorated() => undecorated;
        public virtual void setUndecorated(bool b) => undecorated = b;
        public virtual int getExtendedState() => state;
        public virtual void setExtendedState(int state) => this.state = state;
        public virtual int getState() => (state & ICONIFIED) != 0 ? ICONIFIED : NORMAL;
        /// <summary>
        /// Overwrites the whole extended state; Java's setState only toggles the ICONIFIED bit and
        /// keeps any maximized bits.
        /// </summary>
        public virtual void setState(int state) => this.state = state;
        /// <summary>
        /// Always null because setIconImage is ignored; Java returns the icon that was last set.
        /// </summary>
        public virtual Image getIconImage() => null;
        public virtual object getPeer() => null;
        public static Frame[] getFrames() => new Frame[0];
    }

    public partial class Dialog : Window
    {
        public sealed partial class ModalityType : java.lang.Enum
        {
            public enum __Enum { MODELESS, DOCUMENT_MODAL, APPLICATION_MODAL, TOOLKIT_MODAL }
            private ModalityType(string n, int o) : base(n, o) { }
            public static readonly ModalityType MODELESS = new("MODELESS", 0), DOCUMENT_MODAL = new("DOCUMENT_MODAL", 1), APPLICATION_MODAL = new("APPLICATION_MODAL", 2), TOOLKIT_MODAL = new("TOOLKIT_MODAL", 3);
            public static ModalityType[] values() => new[] { MODELESS, DOCUMENT_MODAL, APPLICATION_MODAL, TOOLKIT_MODAL };
        }
        public sealed partial class ModalExclusionType : java.lang.Enum
        {
            private ModalExclusionType(string n, int o) : base(n, o) { }
            public static readonly ModalExclusionType NO_EXCLUDE = new("NO_EXCLUDE", 0), APPLICATION_EXCLUDE = new("APPLICATION_EXCLUDE", 1), TOOLKIT_EXCLUDE = new("TOOLKIT_EXCLUDE", 2);
            public static ModalExclusionType[] values() => new[] { NO_EXCLUDE, APPLICATION_EXCLUDE, TOOLKIT_EXCLUDE };
        }
        public static readonly ModalityType DEFAULT_MODALITY_TYPE = ModalityType.APPLICATION_MODAL;
        private ModalityType modality = ModalityType.MODELESS; private bool resizable = true, undecorated;
        public Dialog(Frame owner) : this(owner, "", false) { }
        protected Dialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Dialog(Frame owner, bool modal) : this(owner, "", modal) { }
        public Dialog(Frame owner, string title) : this(owner, title, false) { }
        public Dialog(Frame owner, string title, bool modal) : this((Window)owner, title, modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS) { }
        public Dialog(Dialog owner) : this(owner, "", false) { }
        public Dialog(Dialog owner, bool modal) : this(owner, "", modal) { }
        public Dialog(Dialog owner, string title) : this(owner, title, false) { }
        public Dialog(Dialog owner, string title, bool modal) : this((Window)owner, title, modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS) { }
        public Dialog(Window owner) : this(owner, "", ModalityType.MODELESS) { }
        public Dialog(Window owner, string title) : this(owner, title, ModalityType.MODELESS) { }
        public Dialog(Window owner, ModalityType modalityType) : this(owner, "", modalityType) { }
        /// <summary>
        /// Any window is accepted as owner; Java throws IllegalArgumentException unless the owner
        /// is a Frame or a Dialog.
        /// </summary>
        public Dialog(Window owner, string title, ModalityType modalityType) : base(owner) { Title = title ?? ""; modality = modalityType ?? ModalityType.MODELESS; }
        public virtual string getTitle() => Title;
        public virtual void setTitle(string title) { var old = Title; Title = title ?? ""; firePropertyChange("title", old, Title); }
        public virtual bool isModal() => modality != ModalityType.MODELESS;
        public virtual void setModal(bool modal) => modality = modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS;
        public virtual ModalityType getModalityType() => modality;
        public virtual void setModalityType(ModalityType type) => modality = type ?? ModalityType.MODELESS;
        public virtual bool isResizable() => resizable;
        public virtual void setResizable(bool b) => resizable = b;
        public virtual bool isUndecorated() => undecorated;
        public virtual void setUndecorated(bool b) => undecorated = b;
    }

    public partial class Panel : Container
    {
        public Panel() : this(new FlowLayout()) { }
        protected Panel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Panel(LayoutManager layout) { setLayout(layout); }
    }

    public partial class Canvas : Component
    {
        public Canvas() { }
        protected Canvas(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Canvas(GraphicsConfiguration config) { }
    }

    public partial class Label : Component
    {
        public const int LEFT = 0, CENTER = 1, RIGHT = 2;
        private string text; private int alignment;
        public Label() : this("", LEFT) { }
        public Label(string text) : this(text, LEFT) { }
        public Label(string text, int alignment) { GraphicsEnvironment.checkHeadless(); this.text = text; this.alignment = alignment; }
        public virtual string getText() => text;
        public virtual void setText(string text) => this.text = text;
        public virtual int getAlignment() => alignment;
        public virtual void setAlignment(int alignment) => this.alignment = alignment;
    }

    public partial class Button : Component
    {
        private string label, actionCommand;
        public Button() : this("") { }
        public Button(string label) { GraphicsEnvironment.checkHeadless(); this.label = label; }
        public virtual string getLabel() => label;
        public virtual void setLabel(string label) => this.label = label;
        public virtual string getActionCommand() => actionCommand ?? label;
        public virtual void setActionCommand(string command) => actionCommand = command;
        public virtual void addActionListener(@event.ActionListener l) => AddListener(l);
        public virtual void removeActionListener(@event.ActionListener l) => RemoveListener(l);
    }

    public partial class AWTException : java.lang.Exception
    {
        public AWTException(string msg) : base(msg) { }
    }

    public partial class Robot : java.lang.Object
    {
        public Robot() { if (GraphicsEnvironment.isHeadless()) throw new AWTException("headless environment"); }
        public Robot(GraphicsDevice screen) : this() { }
        /// <summary>
        /// Always throws HeadlessException, though a Robot can only exist when not headless; Java
        /// returns an image of the screen area.
        /// </summary>
        public virtual image.BufferedImage createScreenCapture(Rectangle screenRect) => throw new HeadlessException();
        /// <summary>
        /// No range check; Java's delay throws IllegalArgumentException for values outside 0 to
        /// 60000 milliseconds.
        /// </summary>
        public virtual void delay(int ms) => java.lang.Thread.sleep(ms);
    }

    public partial class Desktop : java.lang.Object
    {
        public sealed partial class Action : java.lang.Enum
        {
            private Action(string n, int o) : base(n, o) { }
            public static readonly Action OPEN = new("OPEN", 0), EDIT = new("EDIT", 1), PRINT = new("PRINT", 2), MAIL = new("MAIL", 3), BROWSE = new("BROWSE", 4);
            public static Action[] values() => new[] { OPEN, EDIT, PRINT, MAIL, BROWSE };
        }
        private Desktop() { }
        /// <summary>
        /// Always false, even with a display; Java reports true where the platform supports the
        /// Desktop API.
        /// </summary>
        public static bool isDesktopSupported() => false;
        public static Desktop getDesktop() { if (GraphicsEnvironment.isHeadless()) throw new HeadlessException(); throw new java.lang.UnsupportedOperationException("Desktop API is not supported on the current platform"); }
        public virtual bool isSupported(Action action) => false;
        public virtual void browse(java.net.URI uri) => throw new java.lang.UnsupportedOperationException("The BROWSE action is not supported on the current platform!");
        public virtual void mail(java.net.URI mailtoURI) => throw new java.lang.UnsupportedOperationException("The MAIL action is not supported on the current platform!");
        public virtual void mail() => throw new java.lang.UnsupportedOperationException("The MAIL action is not supported on the current platform!");
        public virtual void open(java.io.File file) => throw new java.lang.UnsupportedOperationException("The OPEN action is not supported on the current platform!");
    }

    public partial class SystemColor : Color
    {
        private SystemColor(int rgb) : base(rgb) { }
        public static readonly SystemColor desktop = new(0x005C5C), activeCaption = new(0x000080), activeCaptionText = new(0xFFFFFF), activeCaptionBorder = new(0xC0C0C0),
            inactiveCaption = new(0x808080), inactiveCaptionText = new(0xC0C0C0), inactiveCaptionBorder = new(0xC0C0C0), window = new(0xFFFFFF), windowBorder = new(0x000000),
            windowText = new(0x000000), menu = new(0xC0C0C0), menuText = new(0x000000), text = new(0xC0C0C0), textText = new(0x000000), textHighlight = new(0x000080),
            textHighlightText = new(0xFFFFFF), textInactiveText = new(0x808080), control = new(0xC0C0C0), controlText = new(0x000000), controlHighlight = new(0xFFFFFF),
            controlLtHighlight = new(0xE0E0E0), controlShadow = new(0x808080), controlDkShadow = new(0x000000), scrollbar = new(0xE0E0E0), info = new(0xE0E000), infoText = new(0x000000);
        /// <summary>
        /// Prints the RGB value after i=, while Java's SystemColor prints its internal index there.
        /// </summary>
        public override string toString() => getClass().getName() + "[i=" + getRGB() + "]";
    }
}
