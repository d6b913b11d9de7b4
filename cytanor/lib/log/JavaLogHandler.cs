/*
 * Adapts LogHandler calls onto a java.util.logging Logger: debug and info both go out at INFO
 * level, error at SEVERE and warn at WARNING, while reset does nothing.
 */
using cytanor.lib.core;
using java.lang;
using java.util.logging;

namespace cytanor.lib.log
{
    public class JavaLogHandler : Object, LogHandler
    {
        private Logger logger;

        public JavaLogHandler(Logger javalogger)
        {
            this.logger = javalogger;
        }

        public virtual void debug(string msg)
        {
            this.logger.info(msg);
        }

        public virtual void error(string msg)
        {
            this.logger.severe(msg);
        }

        public virtual void info(string msg)
        {
            this.logger.info(msg);
        }

        public virtual void warn(string msg)
        {
            this.logger.warning(msg);
        }

        /// <summary>
        /// Left empty, because this adapter keeps no state of its own to reset.
        /// </summary>
        public virtual void reset()
        {
        }
    }
}
