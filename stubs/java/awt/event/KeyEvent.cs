// Stand-in for java.awt.event.KeyEvent.
namespace java.awt.@event
{
    public partial class KeyEvent : InputEvent
    {
        public const int KEY_FIRST = 400, KEY_LAST = 402, KEY_TYPED = 400, KEY_PRESSED = 401, KEY_RELEASED = 402;
        public const char CHAR_UNDEFINED = '\uffff';
        public const int KEY_LOCATION_UNKNOWN = 0, KEY_LOCATION_STANDARD = 1, KEY_LOCATION_LEFT = 2, KEY_LOCATION_RIGHT = 3, KEY_LOCATION_NUMPAD = 4;
        public const int VK_ENTER = '\n', VK_BACK_SPACE = '\b', VK_TAB = '\t', VK_CANCEL = 0x03, VK_CLEAR = 0x0C, VK_SHIFT = 0x10, VK_CONTROL = 0x11, VK_ALT = 0x12,
            VK_PAUSE = 0x13, VK_CAPS_LOCK = 0x14, VK_ESCAPE = 0x1B, VK_SPACE = 0x20, VK_PAGE_UP = 0x21, VK_PAGE_DOWN = 0x22, VK_END = 0x23, VK_HOME = 0x24,
            VK_LEFT = 0x25, VK_UP = 0x26, VK_RIGHT = 0x27, VK_DOWN = 0x28, VK_COMMA = 0x2C, VK_MINUS = 0x2D, VK_PERIOD = 0x2E, VK_SLASH = 0x2F,
            VK_0 = 0x30, VK_1 = 0x31, VK_2 = 0x32, VK_3 = 0x33, VK_4 = 0x34, VK_5 = 0x35, VK_6 = 0x36, VK_7 = 0x37, VK_8 = 0x38, VK_9 = 0x39,
            VK_SEMICOLON = 0x3B, VK_EQUALS = 0x3D, VK_A = 0x41, VK_B = 0x42, VK_C = 0x43, VK_D = 0x44, VK_E = 0x45, VK_F = 0x46, VK_G = 0x47, VK_H = 0x48,
            VK_I = 0x49, VK_J = 0x4A, VK_K = 0x4B, VK_L = 0x4C, VK_M = 0x4D, VK_N = 0x4E, VK_O = 0x4F, VK_P = 0x50, VK_Q = 0x51, VK_R = 0x52, VK_S = 0x53,
            VK_T = 0x54, VK_U = 0x55, VK_V = 0x56, VK_W = 0x57, VK_X = 0x58, VK_Y = 0x59, VK_Z = 0x5A, VK_OPEN_BRACKET = 0x5B, VK_BACK_SLASH = 0x5C,
            VK_CLOSE_BRACKET = 0x5D, VK_DELETE = 0x7F, VK_F1 = 0x70, VK_F2 = 0x71, VK_F3 = 0x72, VK_F4 = 0x73, VK_F5 = 0x74, VK_F6 = 0x75, VK_F7 = 0x76,
            VK_F8 = 0x77, VK_F9 = 0x78, VK_F10 = 0x79, VK_F11 = 0x7A, VK_F12 = 0x7B, VK_INSERT = 0x9B, VK_META = 0x9D, VK_CONTEXT_MENU = 0x020D, VK_UNDEFINED = 0;
        private int keyCode; private char keyChar; private readonly int keyLocation;
        public KeyEvent(Component source, int id, long when, int modifiers, int keyCode, char keyChar) : this(source, id, when, modifiers, keyCode, keyChar, KEY_LOCATION_UNKNOWN) { }
        public KeyEvent(Component source, int id, long when, int modifiers, int keyCode, char keyChar, int keyLocation) : base(source, id, when, modifiers)
        {
            // Only keyChar and keyCode are checked for KEY_TYPED here; the real constructor also
            // requires KEY_LOCATION_UNKNOWN for KEY_TYPED and rejects location values outside the
            // defined range.
            if (id == KEY_TYPED && (keyChar == CHAR_UNDEFINED || keyCode != VK_UNDEFINED)) throw new java.lang.IllegalArgumentException("invalid keyChar/keyCode for KEY_TYPED");
            this.keyCode = keyCode; this.keyChar = keyChar; this.keyLocation = keyLocation;
        }
        public virtual int getKeyCode() => keyCode;
        public virtual void setKeyCode(int keyCode) => this.keyCode = keyCode;
        public virtual char getKeyChar() => keyChar;
        public virtual void setKeyChar(char keyChar) => this.keyChar = keyChar;
        public virtual int getKeyLocation() => keyLocation;
        public virtual bool isActionKey() => keyCode is >= VK_PAGE_UP and <= VK_DOWN or >= VK_F1 and <= VK_F12 or VK_INSERT or VK_CAPS_LOCK or VK_PAUSE or VK_CONTEXT_MENU;
        /// <summary>
        /// Texts here are fixed English strings, with no Toolkit property lookup as in the real
        /// method.
        /// </summary>
        public static string getKeyText(int keyCode)
        {
            if (keyCode >= VK_0 && keyCode <= VK_9 || keyCode >= VK_A && keyCode <= VK_Z) return ((char)keyCode).ToString();
            if (keyCode >= VK_F1 && keyCode <= VK_F12) return "F" + (keyCode - VK_F1 + 1);
            return keyCode switch
            {
                VK_ENTER => "Enter", VK_BACK_SPACE => "Backspace", VK_TAB => "Tab", VK_CANCEL => "Cancel", VK_CLEAR => "Clear", VK_SHIFT => "Shift",
                VK_CONTROL => "Ctrl", VK_ALT => "Alt", VK_PAUSE => "Pause", VK_CAPS_LOCK => "Caps Lock", VK_ESCAPE => "Escape", VK_SPACE => "Space",
                VK_PAGE_UP => "Page Up", VK_PAGE_DOWN => "Page Down", VK_END => "End", VK_HOME => "Home", VK_LEFT => "Left", VK_UP => "Up",
                VK_RIGHT => "Right", VK_DOWN => "Down", VK_COMMA => "Comma", VK_MINUS => "Minus", VK_PERIOD => "Period", VK_SLASH => "Slash",
                VK_SEMICOLON => "Semicolon", VK_EQUALS => "Equals", VK_OPEN_BRACKET => "Open Bracket", VK_BACK_SLASH => "Back Slash",
                VK_CLOSE_BRACKET => "Close Bracket", VK_DELETE => "Delete", VK_INSERT => "Insert", VK_META => "Meta", VK_CONTEXT_MENU => "Context Menu",
                _ => "Unknown keyCode: 0x" + keyCode.ToString("x")
            };
        }
        /// <summary>
        /// The same fixed English names are used here, without the real method's Toolkit lookup.
        /// </summary>
        public static string getKeyModifiersText(int modifiers)
        {
            var parts = new global::System.Collections.Generic.List<string>();
            if ((modifiers & META_MASK) != 0) parts.Add("Meta"); if ((modifiers & CTRL_MASK) != 0) parts.Add("Ctrl");
            if ((modifiers & ALT_MASK) != 0) parts.Add("Alt"); if ((modifiers & SHIFT_MASK) != 0) parts.Add("Shift");
            if ((modifiers & ALT_GRAPH_MASK) != 0) parts.Add("Alt Graph"); if ((modifiers & BUTTON1_MASK) != 0) parts.Add("Button1");
            return string.Join("+", parts);
        }
        /// <summary>
        /// Any id other than KEY_PRESSED or KEY_RELEASED prints as KEY_TYPED here, where the real
        /// method says unknown type; the real one also prints modifiers and key location.
        /// </summary>
        public override string paramString() => (id == KEY_PRESSED ? "KEY_PRESSED" : id == KEY_RELEASED ? "KEY_RELEASED" : "KEY_TYPED") + ",keyCode=" + keyCode + ",keyText=" + getKeyText(keyCode) + ",keyChar='" + keyChar + "'";
    }
}
