/*
 * Declares a leveled logger with one method per level, checks for whether a level is on, and the
 * level as a get and set int.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    public interface Logger
    {
        /// <summary>
        /// Levels run from FATAL 0 up to DEBUG 4, with NONE at -1. PARANOID and DEBUG share the
        /// value 4, so the two cannot be told apart by number.
        /// </summary>
        public const int PARANOID = 4;

        public const int DEBUG = 4;

        public const int INFO = 3;

        public const int WARN = 2;

        public const int ERROR = 1;

        public const int FATAL = 0;

        public const int NONE = -1;

        void debug(object obj);

        bool isDebug();

        void warn(object obj);

        void error(object obj);

        bool isWarning();

        void info(object obj);

        void setLogLevel(int i);

        void status(object obj);

        void fatal(object obj);

        bool isError();

        bool isInfo();

        int getLogLevel();

        /// <summary>
        /// Repeats the level constants with the same values.
        /// </summary>
        [HideFromJava]
        public static class __Fields
        {
            public const int PARANOID = 4;

            public const int DEBUG = 4;

            public const int INFO = 3;

            public const int WARN = 2;

            public const int ERROR = 1;

            public const int FATAL = 0;

            public const int NONE = -1;
        }
    }
}
