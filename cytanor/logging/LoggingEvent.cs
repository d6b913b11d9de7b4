/*
 * Carries one log call to the appenders as an immutable value: module, source description, level,
 * message object and log id, each set once by the internal constructor and read back through
 * getters.
 */
using IKVM.Attributes;
using java.lang;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    public class LoggingEvent : Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string module;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SourceDescription source;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private LogLevel level;

        /// <summary>
        /// Can be any object; FormattedLogStream prints a stack trace when it is an exception and
        /// its String.valueOf text otherwise.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private object message;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string logID;

        [LineNumberTable(new byte[] {159, 135, 66, 105, 104, 104, 104, 105, 105})]
        internal LoggingEvent(string module, SourceDescription source, LogLevel level, object message, string logID)
        {
            this.module = module;
            this.source = source;
            this.level = level;
            this.message = message;
            this.logID = logID;
        }

        [LineNumberTable(42)]
        public virtual string getModule()
        {
            return module;
        }

        [LineNumberTable(51)]
        public virtual SourceDescription getSourceDescription()
        {
            return source;
        }

        [LineNumberTable(60)]
        public virtual LogLevel getLevel()
        {
            return level;
        }

        [LineNumberTable(69)]
        public virtual object getMessage()
        {
            return message;
        }

        [LineNumberTable(78)]
        public virtual string getLogID()
        {
            return logID;
        }
    }
}
