// Stand-in for java.util.logging: Logger tree with levels, handlers and parent hand-off; the root logs to the console (stderr).
using Sys = global::System;
using SCG = global::System.Collections.Generic;

namespace java.util.logging
{
    public partial class Level : java.lang.Object, java.io.Serializable.__Interface
    {
        readonly string name_; readonly int value; readonly string bundle;
        public static readonly Level OFF = new Level("OFF", int.MaxValue);
        public static readonly Level SEVERE = new Level("SEVERE", 1000);
        public static readonly Level WARNING = new Level("WARNING", 900);
        public static readonly Level INFO = new Level("INFO", 800);
        public static readonly Level CONFIG = new Level("CONFIG", 700);
        public static readonly Level FINE = new Level("FINE", 500);
        public static readonly Level FINER = new Level("FINER", 400);
        public static readonly Level FINEST = new Level("FINEST", 300);
        public static readonly Level ALL = new Level("ALL", int.MinValue);
        static readonly Level[] Known = { OFF, SEVERE, WARNING, INFO, CONFIG, FINE, FINER, FINEST, ALL };
        protected Level(string name, int value) : this(name, value, null) { }
        protected Level(string name, int value, string resourceBundleName) { name_ = name ?? throw new java.lang.NullPointerException(); this.value = value; bundle = resourceBundleName; }
        public string getName() => name_;
        /// <summary>
        /// Returns the plain name; Java looks the name up in the level's resource bundle, and the
        /// built-in levels here carry no bundle name.
        /// </summary>
        public virtual string getLocalizedName() => name_;
        public virtual string getResourceBundleName() => bundle;
        public int intValue() => value;
        public override string toString() => name_;
        public override bool equals(object o) => o is Level l && l.value == value;
        public override int hashCode() => value;
        public static Level parse(string name)
        {
            // A null name ends in IllegalArgumentException here, where Java throws
            // NullPointerException, and localized level names are not matched.
            foreach (var l in Known) if (l.name_ == name) return l;
            if (int.TryParse(name, out int v)) { foreach (var l in Known) if (l.value == v) return l; return new Level(name, v); }
            throw new java.lang.IllegalArgumentException("Bad level \"" + name + "\"");
        }
    }

    public partial class LogRecord : java.lang.Object, java.io.Serializable.__Interface
    {
        static long seq;
        Level level; string msg, loggerName, sourceClass, sourceMethod; object[] parameters; Sys.Exception thrown; long millis, sequence;
        int threadId; ResourceBundle bundle; string bundleName;
        public LogRecord(Level level, string msg)
        {
            this.level = level ?? throw new java.lang.NullPointerException();
            this.msg = msg;
            millis = java.lang.System.currentTimeMillis();
            sequence = Sys.Threading.Interlocked.Increment(ref seq) - 1;
            threadId = Sys.Environment.CurrentManagedThreadId;
        }
        public virtual Level getLevel() => level;
        public virtual void setLevel(Level l) => level = l ?? throw new java.lang.NullPointerException();
        public virtual string getMessage() => msg;
        public virtual void setMessage(string m) => msg = m;
        public virtual string getLoggerName() => loggerName;
        public virtual void setLoggerName(string n) => loggerName = n;
        public virtual object[] getParameters() => parameters;
        public virtual void setParameters(object[] p) => parameters = p;
        public virtual Sys.Exception getThrown() => thrown;
        public virtual void setThrown(Sys.Exception t) => thrown = t;
        public virtual long getMillis() => millis;
        public virtual void setMillis(long m) => millis = m;
        public virtual long getSequenceNumber() => sequence;
        public virtual void setSequenceNumber(long s) => sequence = s;
        public virtual string getSourceClassName() => sourceClass;
        public virtual void setSourceClassName(string s) => sourceClass = s;
        public virtual string getSourceMethodName() => sourceMethod;
        public virtual void setSourceMethodName(string s) => sourceMethod = s;
        public virtual int getThreadID() => threadId;
        public virtual void setThreadID(int id) => threadId = id;
        public virtual ResourceBundle getResourceBundle() => bundle;
        public virtual void setResourceBundle(ResourceBundle b) => bundle = b;
        public virtual string getResourceBundleName() => bundleName;
        public virtual void setResourceBundleName(string n) => bundleName = n;
    }

    public partial interface Filter { bool isLoggable(LogRecord record); }

    public abstract partial class Formatter : java.lang.Object
    {
        protected Formatter() { }
        public abstract string format(LogRecord record);
        public virtual string getHead(Handler h) => "";
        public virtual string getTail(Handler h) => "";
        public virtual string formatMessage(LogRecord record)
        {
            string m = record.getMessage();
            var b = record.getResourceBundle();
            if (b != null && m != null) { try { m = b.getString(m); } catch (MissingResourceException) { } }
            var p = record.getParameters();
            if (m == null || p == null || p.Length == 0 || m.IndexOf('{') < 0) return m;
            try
            {
                // Placeholders are replaced as plain text, so format types such as {0,number} and
                // apostrophe quoting are not handled the way java.text.MessageFormat handles them
                // in Java.
                for (int i = 0; i < p.Length; i++) m = m.Replace("{" + i + "}", JU.Str(p[i]));
                return m;
            }
            catch (Sys.Exception) { return record.getMessage(); }
        }
    }

    public partial class SimpleFormatter : Formatter
    {
        public SimpleFormatter() { }
        public override string format(LogRecord r)
        {
            var d = Sys.DateTimeOffset.FromUnixTimeMilliseconds(r.getMillis()).ToLocalTime();
            string src = r.getSourceClassName() != null ? r.getSourceClassName() + (r.getSourceMethodName() != null ? " " + r.getSourceMethodName() : "") : r.getLoggerName();
            // The layout is fixed here; Java takes it from the
            // java.util.logging.SimpleFormatter.format property.
            string s = d.ToString("MMM dd, yyyy h:mm:ss tt", Sys.Globalization.CultureInfo.InvariantCulture) + " " + src + java.lang.System.lineSeparator()
                + r.getLevel().getLocalizedName() + ": " + formatMessage(r) + java.lang.System.lineSeparator();
            // Only the exception's toString line is added, where Java prints the whole stack
            // trace.
            if (r.getThrown() != null) s += java.lang.Throwable.instancehelper_toString(r.getThrown()) + java.lang.System.lineSeparator();
            return s;
        }
    }

    public abstract partial class Handler : java.lang.Object
    {
        Level level = Level.ALL; Filter filter; Formatter formatter; string encoding; ErrorManager errorManager = new ErrorManager();
        protected Handler() { }
        public abstract void publish(LogRecord record);
        public abstract void flush();
        public abstract void close();
        public virtual void setFormatter(Formatter f) => formatter = f ?? throw new java.lang.NullPointerException();
        public virtual Formatter getFormatter() => formatter;
        /// <summary>
        /// Any string is stored unchecked; Java throws UnsupportedEncodingException for a charset
        /// it does not support.
        /// </summary>
        public virtual void setEncoding(string e) => encoding = e;
        public virtual string getEncoding() => encoding;
        public virtual void setFilter(Filter f) => filter = f;
        public virtual Filter getFilter() => filter;
        public virtual void setErrorManager(ErrorManager em) => errorManager = em ?? throw new java.lang.NullPointerException();
        public virtual ErrorManager getErrorManager() => errorManager;
        protected virtual void reportError(string msg, Sys.Exception ex, int code) => errorManager?.error(msg, ex, code);
        public virtual void setLevel(Level l) => level = l ?? throw new java.lang.NullPointerException();
        public virtual Level getLevel() => level;
        public virtual bool isLoggable(LogRecord r)
        {
            if (r == null) return false;
            int lv = level.intValue();
            if (r.getLevel().intValue() < lv || lv == Level.OFF.intValue()) return false;
            return filter == null || filter.isLoggable(r);
        }
    }

    public partial class ErrorManager : java.lang.Object
    {
        public const int GENERIC_FAILURE = 0, WRITE_FAILURE = 1, FLUSH_FAILURE = 2, CLOSE_FAILURE = 3, OPEN_FAILURE = 4, FORMAT_FAILURE = 5;
        bool reported;
        public ErrorManager() { }
        public virtual void error(string msg, Sys.Exception ex, int code)
        {
            lock (this) { if (reported) return; reported = true; }
            // The exception argument is not printed, where Java prints its stack trace after this
            // line.
            Sys.Console.Error.WriteLine("java.util.logging.ErrorManager: " + code + (msg != null ? ": " + msg : ""));
        }
    }

    public partial class ConsoleHandler : Handler
    {
        /// <summary>
        /// Level and formatter are fixed; Java first reads them from the ConsoleHandler properties
        /// held by LogManager.
        /// </summary>
        public ConsoleHandler() { setLevel(Level.INFO); setFormatter(new SimpleFormatter()); }
        public override void publish(LogRecord r)
        {
            if (!isLoggable(r)) return;
            string s;
            try { s = getFormatter().format(r); } catch (Sys.Exception e) { reportError(null, e, ErrorManager.FORMAT_FAILURE); return; }
            lock (this) Sys.Console.Error.Write(s);
        }
        public override void flush() => Sys.Console.Error.Flush();
        public override void close() => flush();
    }

    public partial class Logger : java.lang.Object
    {
        public const string GLOBAL_LOGGER_NAME = "global";
        readonly string name_;
        Level level;
        Logger parent;
        bool useParentHandlers = true;
        Filter filter;
        ResourceBundle bundle; string bundleName;
        readonly SCG.List<Handler> handlers = new SCG.List<Handler>();

        protected internal Logger(string name, string resourceBundleName) { name_ = name; bundleName = resourceBundleName; }
        public static Logger getGlobal() => getLogger(GLOBAL_LOGGER_NAME);
        public static Logger getLogger(string name) => LogManager.getLogManager().Demand(name);
        public static Logger getLogger(string name, ikvm.@internal.CallerID caller) => getLogger(name);
        /// <summary>
        /// An existing logger with another bundle name silently keeps its own; Java throws
        /// IllegalArgumentException in that case.
        /// </summary>
        public static Logger getLogger(string name, string resourceBundleName) { var l = getLogger(name); if (l.bundleName == null) l.bundleName = resourceBundleName; return l; }
        public static Logger getAnonymousLogger() { var l = new Logger(null, null); l.parent = LogManager.getLogManager().Root; return l; }

        public virtual string getName() => name_;
        public virtual Logger getParent() => parent;
        public virtual void setParent(Logger p) => parent = p ?? throw new java.lang.NullPointerException();
        internal void SetParentInternal(Logger p) => parent = p;
        public virtual void setLevel(Level l) => level = l;
        public virtual Level getLevel() => level;
        Level Effective() { for (Logger l = this; l != null; l = l.parent) if (l.level != null) return l.level; return Level.INFO; }
        public virtual bool isLoggable(Level l)
        {
            int lv = Effective().intValue();
            return l.intValue() >= lv && lv != Level.OFF.intValue();
        }
        public virtual void setFilter(Filter f) => filter = f;
        public virtual Filter getFilter() => filter;
        public virtual void addHandler(Handler h) { if (h == null) throw new java.lang.NullPointerException(); lock (handlers) handlers.Add(h); }
        public virtual void removeHandler(Handler h) { if (h == null) return; lock (handlers) handlers.Remove(h); }
        public virtual Handler[] getHandlers() { lock (handlers) return handlers.ToArray(); }
        public virtual void setUseParentHandlers(bool b) => useParentHandlers = b;
        public virtual bool getUseParentHandlers() => useParentHandlers;
        public virtual ResourceBundle getResourceBundle() => bundle;
        public virtual string getResourceBundleName() => bundleName;
        /// <summary>
        /// A null bundle is accepted and clears the name, where Java throws NullPointerException.
        /// </summary>
        public virtual void setResourceBundle(ResourceBundle b) { bundle = b; bundleName = b?.getBaseBundleName(); }

        public virtual void log(LogRecord r)
        {
            if (!isLoggable(r.getLevel())) return;
            if (filter != null && !filter.isLoggable(r)) return;
            for (Logger l = this; l != null; l = l.parent)
            {
                foreach (var h in l.getHandlers()) h.publish(r);
                if (!l.useParentHandlers) break;
            }
        }
        LogRecord Rec(Level l, string msg)
        {
            var r = new LogRecord(l, msg);
            r.setLoggerName(name_);
            if (bundle != null) r.setResourceBundle(bundle);
            r.setResourceBundleName(bundleName);
            return r;
        }
        public virtual void log(Level l, string msg) { if (isLoggable(l)) log(Rec(l, msg)); }
        public virtual void log(Level l, string msg, object param) { if (!isLoggable(l)) return; var r = Rec(l, msg); r.setParameters(new[] { param }); log(r); }
        public virtual void log(Level l, string msg, object[] @params) { if (!isLoggable(l)) return; var r = Rec(l, msg); r.setParameters(@params); log(r); }
        public virtual void log(Level l, string msg, Sys.Exception thrown) { if (!isLoggable(l)) return; var r = Rec(l, msg); r.setThrown(thrown); log(r); }
        public virtual void logp(Level l, string sourceClass, string sourceMethod, string msg) { if (!isLoggable(l)) return; var r = Rec(l, msg); r.setSourceClassName(sourceClass); r.setSourceMethodName(sourceMethod); log(r); }
        public virtual void logp(Level l, string sourceClass, string sourceMethod, string msg, Sys.Exception thrown) { if (!isLoggable(l)) return; var r = Rec(l, msg); r.setSourceClassName(sourceClass); r.setSourceMethodName(sourceMethod); r.setThrown(thrown); log(r); }
        public virtual void severe(string msg) => log(Level.SEVERE, msg);
        public virtual void warning(string msg) => log(Level.WARNING, msg);
        public virtual void info(string msg) => log(Level.INFO, msg);
        public virtual void config(string msg) => log(Level.CONFIG, msg);
        public virtual void fine(string msg) => log(Level.FINE, msg);
        public virtual void finer(string msg) => log(Level.FINER, msg);
        public virtual void finest(string msg) => log(Level.FINEST, msg);
        public virtual void entering(string sourceClass, string sourceMethod) => logp(Level.FINER, sourceClass, sourceMethod, "ENTRY");
        public virtual void exiting(string sourceClass, string sourceMethod) => logp(Level.FINER, sourceClass, sourceMethod, "RETURN");
        public virtual void throwing(string sourceClass, string sourceMethod, Sys.Exception thrown) => logp(Level.FINER, sourceClass, sourceMethod, "THROW", thrown);
    }

    public partial class LogManager : java.lang.Object
    {
        static readonly LogManager manager = new LogManager();
        internal readonly Logger Root;
        readonly SCG.Dictionary<string, Logger> loggers = new SCG.Dictionary<string, Logger>();
        sealed class RootLogger : Logger { internal RootLogger() : base("", null) { } }
        protected LogManager()
        {
            Root = new RootLogger();
            Root.setLevel(Level.INFO);
            Root.addHandler(new ConsoleHandler());
            loggers[""] = Root;
        }
        public static LogManager getLogManager() => manager;
        internal Logger Demand(string name)
        {
            if (name == null) throw new java.lang.NullPointerException();
            lock (loggers)
            {
                if (loggers.TryGetValue(name, out var l)) return l;
                l = new Logger(name, null);
                addLoggerLocked(l);
                return l;
            }
        }
        void addLoggerLocked(Logger l)
        {
            string name = l.getName();
            loggers[name] = l;
            // nearest existing ancestor
            Logger p = Root;
            for (int dot = name.LastIndexOf('.'); dot > 0; dot = name.LastIndexOf('.', dot - 1))
                if (loggers.TryGetValue(name.Substring(0, dot), out var a)) { p = a; break; }
            l.SetParentInternal(p);
            // re-parent existing descendants
            foreach (var other in loggers.Values)
            {
                if (other == l || other.getName() == null || !other.getName().StartsWith(name + ".")) continue;
                var op = other.getParent();
                if (op == null || op == Root || !(op.getName() + ".").StartsWith(name + ".") || op.getName().Length < name.Length) other.SetParentInternal(l);
            }
        }
        public virtual bool addLogger(Logger l) { lock (loggers) { if (loggers.ContainsKey(l.getName())) return false; addLoggerLocked(l); return true; } }
        public virtual Logger getLogger(string name) { lock (loggers) return loggers.TryGetValue(name, out var l) ? l : null; }
        public virtual Enumeration getLoggerNames() { lock (loggers) return Collections.enumeration(new ArrayList(Arrays.asList(new SCG.List<string>(loggers.Keys).ToArray()))); }
        public virtual string getProperty(string name) => null;
        public virtual void reset()
        {
            lock (loggers)
                foreach (var l in loggers.Values)
                {
                    foreach (var h in l.getHandlers()) { try { h.close(); } catch (Sys.Exception) { } l.removeHandler(h); }
                    if (l != Root) l.setLevel(null); else l.setLevel(Level.INFO);
                }
        }
        /// <summary>
        /// Both overloads do nothing and getProperty always gives null, so no logging.properties or
        /// stream configuration reaches the loggers as it does in Java.
        /// </summary>
        public virtual void readConfiguration() { }
        public virtual void readConfiguration(java.io.InputStream ins) { }
    }
}
