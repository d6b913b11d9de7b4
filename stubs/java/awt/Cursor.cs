// Stand-in for java.awt.Cursor: the predefined cursors as values.
namespace java.awt
{
    public partial class Cursor : java.lang.Object, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Predefined cursors are cached one per type on first request, and a custom cursor carries
        /// only its name.
        /// </summary>
        public const int DEFAULT_CURSOR = 0, CROSSHAIR_CURSOR = 1, TEXT_CURSOR = 2, WAIT_CURSOR = 3, SW_RESIZE_CURSOR = 4, SE_RESIZE_CURSOR = 5, NW_RESIZE_CURSOR = 6,
            NE_RESIZE_CURSOR = 7, N_RESIZE_CURSOR = 8, S_RESIZE_CURSOR = 9, W_RESIZE_CURSOR = 10, E_RESIZE_CURSOR = 11, HAND_CURSOR = 12, MOVE_CURSOR = 13, CUSTOM_CURSOR = -1;
        private static readonly string[] names = { "Default Cursor", "Crosshair Cursor", "Text Cursor", "Wait Cursor", "Southwest Resize Cursor", "Southeast Resize Cursor",
            "Northwest Resize Cursor", "Northeast Resize Cursor", "North Resize Cursor", "South Resize Cursor", "West Resize Cursor", "East Resize Cursor", "Hand Cursor", "Move Cursor" };
        private static readonly Cursor[] predefined = new Cursor[14];
        private readonly int type;
        protected string name;
        public Cursor(int type)
        {
            if (type < DEFAULT_CURSOR || type > MOVE_CURSOR) throw new java.lang.IllegalArgumentException("illegal cursor type");
            this.type = type; name = names[type];
        }
        protected Cursor(string name) { type = CUSTOM_CURSOR; this.name = name; }
        public static Cursor getPredefinedCursor(int type)
        {
            if (type < DEFAULT_CURSOR || type > MOVE_CURSOR) throw new java.lang.IllegalArgumentException("illegal cursor type");
            lock (predefined) return predefined[type] ??= new Cursor(type);
        }
        public static Cursor getDefaultCursor() => getPredefinedCursor(DEFAULT_CURSOR);
        /// <summary>
        /// When not headless, this returns null for every name, where AWT loads the named system
        /// cursor.
        /// </summary>
        public static Cursor getSystemCustomCursor(string name) { if (GraphicsEnvironment.isHeadless()) throw new HeadlessException(); return null; }
        public virtual int getType() => type;
        public virtual string getName() => name;
        public override string toString() => getClass().getName() + "[" + getName() + "]";
    }

    public partial class HeadlessException : java.lang.UnsupportedOperationException
    {
        public HeadlessException() { }
        public HeadlessException(string msg) : base(msg) { }
        public override string getMessage()
        {
            string m = base.getMessage();
            const string headless = "\nNo X11 DISPLAY variable was set,\nor no headful library support was found,\nbut this program performed an operation which requires it,";
            return m == null ? headless : m + headless;
        }
    }

    public sealed partial class ComponentOrientation : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly int orientation;
        private ComponentOrientation(int o) { orientation = o; }
        public static readonly ComponentOrientation LEFT_TO_RIGHT = new ComponentOrientation(6), RIGHT_TO_LEFT = new ComponentOrientation(2), UNKNOWN = new ComponentOrientation(7);
        public bool isHorizontal() => (orientation & 4) != 0;
        public bool isLeftToRight() => orientation != 2;
        /// <summary>
        /// The locale is ignored and every locale gets left-to-right, while AWT gives right-to-left
        /// for right-to-left scripts.
        /// </summary>
        public static ComponentOrientation getOrientation(java.util.Locale locale) => LEFT_TO_RIGHT;
    }
}
