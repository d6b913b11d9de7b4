// Stand-in for java.awt.AWTEvent.
namespace java.awt
{
    public abstract partial class AWTEvent : java.util.EventObject
    {
        public const long COMPONENT_EVENT_MASK = 0x01, CONTAINER_EVENT_MASK = 0x02, FOCUS_EVENT_MASK = 0x04, KEY_EVENT_MASK = 0x08,
            MOUSE_EVENT_MASK = 0x10, MOUSE_MOTION_EVENT_MASK = 0x20, WINDOW_EVENT_MASK = 0x40, ACTION_EVENT_MASK = 0x80,
            ADJUSTMENT_EVENT_MASK = 0x100, ITEM_EVENT_MASK = 0x200, TEXT_EVENT_MASK = 0x400, INPUT_METHOD_EVENT_MASK = 0x800,
            PAINT_EVENT_MASK = 0x2000, INVOCATION_EVENT_MASK = 0x4000, HIERARCHY_EVENT_MASK = 0x8000, MOUSE_WHEEL_EVENT_MASK = 0x20000;
        public const int RESERVED_ID_MAX = 1999;
        protected int id;
        protected bool consumed;
        protected AWTEvent(object source, int id) : base(source) { this.id = id; }
        public virtual int getID() => id;
        public virtual void setSource(object newSource) => source = newSource;
        /// <summary>
        /// Consumes every event here; Java's AWTEvent consumes only input events.
        /// </summary>
        protected virtual void consume() => consumed = true;
        protected virtual bool isConsumed() => consumed;
        public virtual string paramString() => "";
        public override string toString() => getClass().getName() + "[" + paramString() + "] on " + source;
    }
}
