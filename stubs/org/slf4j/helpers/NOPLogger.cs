// Stand-in for SLF4J's NOPLogger, used when no binding is found.
namespace org.slf4j.helpers
{
    public partial class NOPLogger : java.lang.Object, Logger
    {
        private readonly string name;
        /// <summary>
        /// This constructor is public and builds one logger per name. SLF4J 1.7's NOPLogger has a
        /// protected constructor and is shared as the single NOPLogger.NOP_LOGGER.
        /// </summary>
        public NOPLogger(string name) { this.name = name; }
        /// <summary>
        /// This returns the name passed in. SLF4J's NOPLogger always answers "NOP".
        /// </summary>
        public string getName() => name;
        public bool isTraceEnabled() => false; public bool isTraceEnabled(Marker m) => false;
        public void trace(string msg) { } public void trace(string fmt, object a) { } public void trace(string fmt, object a, object b) { } public void trace(string fmt, object[] args) { } public void trace(string msg, global::System.Exception t) { }
        public void trace(Marker m, string msg) { } public void trace(Marker m, string fmt, object a) { } public void trace(Marker m, string fmt, object a, object b) { } public void trace(Marker m, string fmt, object[] args) { } public void trace(Marker m, string msg, global::System.Exception t) { }
        public bool isDebugEnabled() => false; public bool isDebugEnabled(Marker m) => false;
        public void debug(string msg) { } public void debug(string fmt, object a) { } public void debug(string fmt, object a, object b) { } public void debug(string fmt, object[] args) { } public void debug(string msg, global::System.Exception t) { }
        public void debug(Marker m, string msg) { } public void debug(Marker m, string fmt, object a) { } public void debug(Marker m, string fmt, object a, object b) { } public void debug(Marker m, string fmt, object[] args) { } public void debug(Marker m, string msg, global::System.Exception t) { }
        public bool isInfoEnabled() => false; public bool isInfoEnabled(Marker m) => false;
        public void info(string msg) { } public void info(string fmt, object a) { } public void info(string fmt, object a, object b) { } public void info(string fmt, object[] args) { } public void info(string msg, global::System.Exception t) { }
        public void info(Marker m, string msg) { } public void info(Marker m, string fmt, object a) { } public void info(Marker m, string fmt, object a, object b) { } public void info(Marker m, string fmt, object[] args) { } public void info(Marker m, string msg, global::System.Exception t) { }
        public bool isWarnEnabled() => false; public bool isWarnEnabled(Marker m) => false;
        public void warn(string msg) { } public void warn(string fmt, object a) { } public void warn(string fmt, object a, object b) { } public void warn(string fmt, object[] args) { } public void warn(string msg, global::System.Exception t) { }
        public void warn(Marker m, string msg) { } public void warn(Marker m, string fmt, object a) { } public void warn(Marker m, string fmt, object a, object b) { } public void warn(Marker m, string fmt, object[] args) { } public void warn(Marker m, string msg, global::System.Exception t) { }
        public bool isErrorEnabled() => false; public bool isErrorEnabled(Marker m) => false;
        public void error(string msg) { } public void error(string fmt, object a) { } public void error(string fmt, object a, object b) { } public void error(string fmt, object[] args) { } public void error(string msg, global::System.Exception t) { }
        public void error(Marker m, string msg) { } public void error(Marker m, string fmt, object a) { } public void error(Marker m, string fmt, object a, object b) { } public void error(Marker m, string fmt, object[] args) { } public void error(Marker m, string msg, global::System.Exception t) { }
    }
}
