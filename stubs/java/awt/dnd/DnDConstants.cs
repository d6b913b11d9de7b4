// Stand-in for java.awt.dnd.DnDConstants: the drag-and-drop action values.
namespace java.awt.dnd
{
    public sealed partial class DnDConstants : java.lang.Object
    {
        private DnDConstants() { }
        public const int ACTION_NONE = 0x0, ACTION_COPY = 0x1, ACTION_MOVE = 0x2, ACTION_COPY_OR_MOVE = ACTION_COPY | ACTION_MOVE, ACTION_LINK = 0x40000000, ACTION_REFERENCE = ACTION_LINK;
    }
}
