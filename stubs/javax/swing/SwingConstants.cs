// Stand-in for javax.swing.SwingConstants, WindowConstants and ScrollPaneConstants: positions and orientations.
namespace javax.swing
{
    public partial interface SwingConstants
    {
        public const int CENTER = 0, TOP = 1, LEFT = 2, BOTTOM = 3, RIGHT = 4;
        public const int NORTH = 1, NORTH_EAST = 2, EAST = 3, SOUTH_EAST = 4, SOUTH = 5, SOUTH_WEST = 6, WEST = 7, NORTH_WEST = 8;
        public const int HORIZONTAL = 0, VERTICAL = 1, LEADING = 10, TRAILING = 11, NEXT = 12, PREVIOUS = 13;

        public static class __Fields
        {
            public const int CENTER = 0, TOP = 1, LEFT = 2, BOTTOM = 3, RIGHT = 4;
            public const int NORTH = 1, NORTH_EAST = 2, EAST = 3, SOUTH_EAST = 4, SOUTH = 5, SOUTH_WEST = 6, WEST = 7, NORTH_WEST = 8;
            public const int HORIZONTAL = 0, VERTICAL = 1, LEADING = 10, TRAILING = 11, NEXT = 12, PREVIOUS = 13;
        }
    }

    public partial interface WindowConstants
    {
        public const int DO_NOTHING_ON_CLOSE = 0, HIDE_ON_CLOSE = 1, DISPOSE_ON_CLOSE = 2, EXIT_ON_CLOSE = 3;

        public static class __Fields
        {
            public const int DO_NOTHING_ON_CLOSE = 0, HIDE_ON_CLOSE = 1, DISPOSE_ON_CLOSE = 2, EXIT_ON_CLOSE = 3;
        }
    }

    public partial interface ScrollPaneConstants
    {
        public const string VIEWPORT = "VIEWPORT", VERTICAL_SCROLLBAR = "VERTICAL_SCROLLBAR", HORIZONTAL_SCROLLBAR = "HORIZONTAL_SCROLLBAR",
            ROW_HEADER = "ROW_HEADER", COLUMN_HEADER = "COLUMN_HEADER", LOWER_LEFT_CORNER = "LOWER_LEFT_CORNER", LOWER_RIGHT_CORNER = "LOWER_RIGHT_CORNER",
            UPPER_LEFT_CORNER = "UPPER_LEFT_CORNER", UPPER_RIGHT_CORNER = "UPPER_RIGHT_CORNER";
        public const int VERTICAL_SCROLLBAR_AS_NEEDED = 20, VERTICAL_SCROLLBAR_NEVER = 21, VERTICAL_SCROLLBAR_ALWAYS = 22;
        public const int HORIZONTAL_SCROLLBAR_AS_NEEDED = 30, HORIZONTAL_SCROLLBAR_NEVER = 31, HORIZONTAL_SCROLLBAR_ALWAYS = 32;

        public static class __Fields
        {
            public const int VERTICAL_SCROLLBAR_AS_NEEDED = 20, VERTICAL_SCROLLBAR_NEVER = 21, VERTICAL_SCROLLBAR_ALWAYS = 22;
            public const int HORIZONTAL_SCROLLBAR_AS_NEEDED = 30, HORIZONTAL_SCROLLBAR_NEVER = 31, HORIZONTAL_SCROLLBAR_ALWAYS = 32;
        }
    }
}
