// Stand-in for the java.awt types the swing group needs until the awt group's land (minimum, dropped at merge).
namespace java.awt
{
    public partial class Color : java.lang.Object
    {
        public static readonly Color black = new Color(0, 0, 0);
        public Color(int r, int g, int b) { }
    }

    public partial class Font : java.lang.Object
    {
        public const int PLAIN = 0, BOLD = 1, ITALIC = 2;
        public Font(string name, int style, int size) { }
    }

    public abstract partial class FontMetrics : java.lang.Object { }

    public abstract partial class Toolkit : java.lang.Object
    {
        public static Toolkit getDefaultToolkit() => null;
        public virtual FontMetrics getFontMetrics(Font font) => null;
    }

    public abstract partial class Component : java.lang.Object { }
    public partial class Container : Component { }

    public abstract partial class AWTEvent : java.util.EventObject
    {
        public AWTEvent(object source, int id) : base(source) { }
    }
}

namespace java.awt.@event
{
    public abstract partial class InputEvent : java.awt.AWTEvent
    {
        internal InputEvent() : base(null, 0) { }
    }
    public partial interface MouseListener : java.util.EventListener { }
    public partial interface MouseMotionListener : java.util.EventListener { }
    public abstract partial class MouseAdapter : java.lang.Object, MouseListener, MouseMotionListener { }
}

namespace java.awt
{
    public abstract partial class Graphics : java.lang.Object { }
}
