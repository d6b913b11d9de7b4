// Stand-in for the SLF4J 1.7 API: Logger, Marker, LoggerFactory, MarkerFactory (ILoggerFactory/IMarkerFactory are the product's own).
namespace org.slf4j
{
    public partial interface Logger
    {
        /// <summary>
        /// SLF4J's Logger interface also declares ROOT_LOGGER_NAME, equal to "ROOT". This stub has
        /// no such constant.
        /// </summary>
        string getName();
        bool isTraceEnabled(); bool isTraceEnabled(Marker m);
        void trace(string msg); void trace(string fmt, object a); void trace(string fmt, object a, object b); void trace(string fmt, object[] args); void trace(string msg, global::System.Exception t);
        void trace(Marker m, string msg); void trace(Marker m, string fmt, object a); void trace(Marker m, string fmt, object a, object b); void trace(Marker m, string fmt, object[] args); void trace(Marker m, string msg, global::System.Exception t);
        bool isDebugEnabled(); bool isDebugEnabled(Marker m);
        void debug(string msg); void debug(string fmt, object a); void debug(string fmt, object a, object b); void debug(string fmt, object[] args); void debug(string msg, global::System.Exception t);
        void debug(Marker m, string msg); void debug(Marker m, string fmt, object a); void debug(Marker m, string fmt, object a, object b); void debug(Marker m, string fmt, object[] args); void debug(Marker m, string msg, global::System.Exception t);
        bool isInfoEnabled(); bool isInfoEnabled(Marker m);
        void info(string msg); void info(string fmt, object a); void info(string fmt, object a, object b); void info(string fmt, object[] args); void info(string msg, global::System.Exception t);
        void info(Marker m, string msg); void info(Marker m, string fmt, object a); void info(Marker m, string fmt, object a, object b); void info(Marker m, string fmt, object[] args); void info(Marker m, string msg, global::System.Exception t);
        bool isWarnEnabled(); bool isWarnEnabled(Marker m);
        void warn(string msg); void warn(string fmt, object a); void warn(string fmt, object a, object b); void warn(string fmt, object[] args); void warn(string msg, global::System.Exception t);
        void warn(Marker m, string msg); void warn(Marker m, string fmt, object a); void warn(Marker m, string fmt, object a, object b); void warn(Marker m, string fmt, object[] args); void warn(Marker m, string msg, global::System.Exception t);
        bool isErrorEnabled(); bool isErrorEnabled(Marker m);
        void error(string msg); void error(string fmt, object a); void error(string fmt, object a, object b); void error(string fmt, object[] args); void error(string msg, global::System.Exception t);
        void error(Marker m, string msg); void error(Marker m, string fmt, object a); void error(Marker m, string fmt, object a, object b); void error(Marker m, string fmt, object[] args); void error(Marker m, string msg, global::System.Exception t);
    }


    public partial interface Marker : java.io.Serializable.__Interface
    {
        string getName();
        void add(Marker reference);
        bool remove(Marker reference);
        bool hasChildren();
        bool hasReferences();
        java.util.Iterator iterator();
        bool contains(Marker other);
        bool contains(string name);
    }

    // Finds the binding the SLF4J way: the class org.slf4j.impl.StaticLoggerBinder, reached by reflection because
    // its ILoggerFactory is declared by the product, not here.
    public partial class LoggerFactory : java.lang.Object
    {
        private static object factory;
        private static bool searched;

        public static object getILoggerFactory()
        {
            lock (typeof(LoggerFactory))
            {
                if (!searched)
                {
                    searched = true;
                    foreach (var asm in global::System.AppDomain.CurrentDomain.GetAssemblies())
                    {
                        var t = asm.GetType("org.slf4j.impl.StaticLoggerBinder");
                        if (t == null) continue;
                        var single = t.GetMethod("getSingleton")?.Invoke(null, null);
                        factory = single?.GetType().GetMethod("getLoggerFactory")?.Invoke(single, null);
                        break;
                    }
                }
                return factory;
            }
        }

        public static Logger getLogger(string name)
        {
            var f = getILoggerFactory();
            if (f != null)
            {
                var m = f.GetType().GetMethod("getLogger", new[] { typeof(string) });
                if (m != null && m.Invoke(f, new object[] { name }) is Logger l) return l;
            }
            // When no binder is found, this stub silently returns a new NOPLogger for each call.
            // SLF4J 1.7 instead prints "Failed to load class" and NOP-defaulting warnings to
            // stderr, then hands out its shared NOP logger.
            return new helpers.NOPLogger(name);
        }

        public static Logger getLogger(java.lang.Class clazz) => getLogger(clazz.getName());
    }
}

namespace org.slf4j.spi
{
    // getLoggerFactory() returns the product's ILoggerFactory, so only the class-name member lives here.
    public partial interface LoggerFactoryBinder
    {
        string getLoggerFactoryClassStr();
    }
}
