/*
 * Gives SLF4J's static binding one shared binder, built when the class initializes, whose single
 * CRLoggerFactory is shared, so all loggers obtained through it use one wrapper cache.
 */
using org.slf4j.spi;

namespace org.slf4j.impl
{
    public class StaticLoggerBinder : java.lang.Object, LoggerFactoryBinder
    {
        public const string REQUESTED_API_VERSION = "1.7";
        private static StaticLoggerBinder SINGLETON = new StaticLoggerBinder();

        private readonly ILoggerFactory loggerFactory;

        public static StaticLoggerBinder getSingleton()
        {
            return SINGLETON;
        }

        public virtual ILoggerFactory getLoggerFactory()
        {
            return loggerFactory;
        }

        public virtual string getLoggerFactoryClassStr()
        {
            // Reports the factory type by name without touching the instance.
            return typeof( CRLoggerFactory ).FullName;
        }

        private StaticLoggerBinder()
        {
            loggerFactory = new CRLoggerFactory();
        }
    }
}
