/*
 * Routes log messages from per-module loggers to registered preparers and appenders, writing to
 * appenders mostly on a background daemon thread. The static constructor creates the shared
 * collections and a formatted output stream. It then schedules initialize on the common fork-join
 * pool, which registers that stream and a file archiver as appenders, creates the config logger
 * and starts the spooler. For each message, logMessage builds an event, runs the preparers on the
 * calling thread, and then either writes to the appenders directly or queues the event in
 * LogBuffer for the spooler. The loggers map also serves as the lock for the spooler thread
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using cytanor.plugin;

using java.io;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.stream;

namespace cytanor.logging
{
    /**
     * <p>
     * This manager controls the logging. It creates the loggers per module and passes the
     * logged messages to the registered preparers and appenders.
     * </p>
     * <p>
     * Messages are handed to a spooler thread that writes them to the appenders, so they are
     * written asynchronously.
     * </p>
     */
    public class LogManager : StaticInit
    {

        /// <summary>
        /// Cached loggers keyed by normalized module name; the map object is also the lock used
        /// when starting and clearing the spooler thread.
        /// </summary>
        private static java.util.Map loggers;

        /// <summary>
        /// Registration list for appenders; changes happen under its lock and are copied into
        /// appenderArray, which the write path reads without locking.
        /// </summary>
        private static java.util.List appenders;

        /// <summary>
        /// Snapshot read by appendEvent; after a removal it can keep its old length with a null
        /// marking the end of the live entries.
        /// </summary>
        private static cytanor.logging.LoggingAppender[] appenderArray;

        /// <summary>
        /// Preparers run synchronously on the logging thread before an event is queued, kept in the
        /// same list-plus-snapshot pattern as the appenders.
        /// </summary>
        private static java.util.List preparers;

        private static cytanor.logging.LoggingAppender[] preparerArray;

        /// <summary>
        /// Queried in registration order by logMessage; the first one returning a non-null
        /// description supplies the event's source.
        /// </summary>
        private static java.util.List sourceFactories;

        /// <summary>
        /// Shared formatted stream, registered as the first appender during initialize and also
        /// reached through setLogStream, getLogStream and setTraceCounter.
        /// </summary>
        private static cytanor.logging.FormattedLogStream logStream;

        /// <summary>
        /// Non-null while spooling is active; when null, logMessage writes to the appenders on the
        /// caller's thread instead of queueing.
        /// </summary>
        private static java.lang.Thread spoolerThread;

        /// <summary>
        /// Stays null until initialize has run asynchronously, so early calls to getConfigLogger
        /// get a console fallback.
        /// </summary>
        private static cytanor.logging.Logger configLogger;

        /// <summary>
        /// Cached only once a created logger matching the core plugin id has been found.
        /// </summary>
        private static cytanor.logging.Logger applicationLogger;

        /**
         * Return the logger for a specific plugin/module. The logger can be used to log each message
         * for the plugin. Package names of known libraries are mapped to a readable module name.
         *
         * @param module
         *            String The name of the plugin or module where the logger should be used for.
         * @return Logger The developers hero!
         */
        public static cytanor.logging.Logger getLogger(string module)
        {
            // Started lazily so loggers handed out before initialize finishes still get
            // asynchronous delivery; startSpooler does nothing if a spooler already exists.
            if (spoolerThread == null)
            {
                startSpooler();
            }
            string originalName = module;

            // Loggers are keyed by the normalized name, so "org.foo.bar.Baz" and "org.foo.bar.Qux"
            // share one logger named "Foo Bar".
            module = normalizeModuleName(module);
            cytanor.logging.Logger moduleLogger = (cytanor.logging.Logger)loggers.get(module);
            if (moduleLogger == null)
            {
                // The rename is reported only when a new logger is created and the name changed
                // beyond letter case; a dotless name is never changed, so it is never reported.
                if (!java.lang.String.instancehelper_equalsIgnoreCase(originalName, module))
                {
                    getConfigLogger().debug(new java.lang.StringBuilder().append("Changed '").append(originalName).append("' to '").append(module)
                                                                        .append("'").toString());
                }
                moduleLogger = new cytanor.logging.DefaultLogger(module);
                loggers.put(module, moduleLogger);
            }
            return moduleLogger;
        }

        public static Logger getConfigLogger()
        {
            if (configLogger != null)
            {
                return configLogger;
            }
            // Until configLogger is set, each call returns a new fallback that prints to the
            // console, so config messages do not depend on a log manager that is still starting.
            return new cytanor.logging.LogManager.FallbackConfigLogger("Config");
        }

        public static cytanor.logging.Logger getApplicationLogger()
        {
            if (applicationLogger == null)
            {
                // Only already created loggers are searched, comparing names to the core plugin id
                // ignoring case; getLogger then returns that same cached instance.
                System.String pluginId = cytanor.plugin.ServerPluginManager.getInstance().getCorePluginId();
                java.util.Iterator iterator = loggers.keySet().iterator();
                while (iterator.hasNext())
                {
                    System.String key = (System.String)iterator.next();
                    if (java.lang.String.instancehelper_equalsIgnoreCase(key, pluginId))
                    {
                        applicationLogger = getLogger(key);
                        break;
                    }
                }
                if (applicationLogger == null)
                {
                    // Returned without caching, so a later call can still find the application
                    // logger once it has been created.
                    return getConfigLogger();
                }
            }
            return applicationLogger;
        }

        /**
         * Logs a warning with the application logger that the calling method is deprecated.
         */
        public static void deprecatedMessage()
        {
            // Any exception while building or writing the warning is swallowed so the notice never
            // disturbs the calling method.
            try
            {
                cytanor.logging.Logger logger = getApplicationLogger();
                if (logger.isWarning())
                {
                    // Element 0 of a fresh stack trace is deprecatedMessage itself, so element 1
                    // is the method that called it.
                    java.lang.StackTraceElement ste = java.lang.Throwable.instancehelper_getStackTrace(new java.lang.Throwable())[1];
                    string methodName = new java.lang.StringBuilder().append(ste.getClassName()).append('.').append(ste.getMethodName()).toString();
                    logger.warn(new java.lang.StringBuilder().append("The method '").append(methodName).append("' is deprecated and will be removed in future major versions. See the API documentation for details of replacement.").toString());
                }
            }
            catch (System.Exception)
            {
            }
        }


        public static java.util.List getCreatedLoggerNames()
        {
            // Returns a sorted snapshot of the names; the list from Arrays.asList is fixed-size
            // and does not track loggers created later.
            object[] names = loggers.keySet().toArray();
            java.util.Arrays.sort(names);
            return java.util.Arrays.asList(names);
        }

        public static void stopSpooler()
        {
            // The thread is captured before the field is cleared, because clearing it makes
            // logMessage write directly and lets the spooler loop end once LogBuffer is empty.
            java.lang.Thread th = spoolerThread;
            lock (loggers)
            {
                spoolerThread = null;
            }
            if (th != null)
            {
                // Waits up to 100 joins of 10 ms, about one second, for the spooler to drain the
                // queue, ending early when the buffer empties or the thread dies.
                for (int i = 0; i < 100 && !LogBuffer.isEmpty(); i++)
                {
                    if (!th.isAlive())
                    {
                        break;
                    }
                    try
                    {
                        th.join(10L);
                    }
                    catch (java.lang.InterruptedException)
                    {
                    }
                }
                // The interrupt wakes a spooler blocked in LogBuffer.take; up to ten more 10 ms
                // joins then wait for the thread to end.
                th.interrupt();
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        th.join(10L);
                        if (!th.isAlive())
                        {
                            break;
                        }
                    }
                    catch (java.lang.InterruptedException)
                    {
                    }
                }
            }
            // The stream is closed even when no spooler was running.
            logStream.closeStream();
            return;
        }

        public static void setLogStream(java.io.PrintStream stream)
        {
            logStream.setStream(stream);
        }

        internal static void logMessage(string str, cytanor.logging.LogLevel ll, object obj)
        {
            // Factories are asked in registration order and the first non-null description wins;
            // with none, the event has a null source.
            SourceDescription sourceDescription = null;
            java.util.Iterator iterator = sourceFactories.iterator();
            while (iterator.hasNext())
            {
                SourceDescription factoryDescription = ((SourceFactory)iterator.next()).getSourceDescription();
                if (factoryDescription != null)
                {
                    sourceDescription = factoryDescription;
                    break;
                }
            }
            // LogID.getID() runs on the calling thread, so the event keeps the caller's id even
            // when the spooler, whose own id is "logger", writes it later.
            cytanor.logging.LoggingEvent logging = new cytanor.logging.LoggingEvent(str, sourceDescription, ll, obj, LogID.getID());
            appendEvent(logging, preparerArray);
            // Events logged on the spooler thread itself are written directly instead of going
            // back into the queue.
            if (spoolerThread == null || spoolerThread == java.lang.Thread.currentThread())
            {
                appendEvent(logging, appenderArray);
            }
            else
            {
                LogBuffer.add(logging);
            }
        }

        internal static void appendEvent(LoggingEvent le, LoggingAppender[] laarr)
        {
            LoggingAppender[] array = laarr;
            int length = array.Length;
            for (int i = 0; i < length; i++)
            {
                LoggingAppender la = array[i];
                // A null ends the loop because List.toArray into a larger array sets the slot
                // after the last element to null; removing one of three appenders leaves a
                // length-3 array holding two appenders and a null.
                if (la == null)
                {
                    break;
                }
                la.append(le);
            }
            return;
        }

        private static string normalizeModuleName(string str)
        {
            // 46 is the character code for '.'; names without a dot, or starting with one, are
            // returned unchanged.
            int idx = java.lang.String.instancehelper_indexOf(str, 46);
            if (idx > 0)
            {
                // Known library package prefixes collapse to fixed module names, checked in order
                // before the generic segment rules.
                if (java.lang.String.instancehelper_startsWith(str, "waffle."))
                {
                    return "Authentication";
                }
                if (java.lang.String.instancehelper_startsWith(str, "com.bradmcevoy."))
                {
                    return "Webdav";
                }
                if (java.lang.String.instancehelper_startsWith(str, "net.sf.ehcache."))
                {
                    return "Cache";
                }
                if (java.lang.String.instancehelper_startsWith(str, "com.asual.lesscss."))
                {
                    return "Theme";
                }
                if (java.lang.String.instancehelper_startsWith(str, "org.eclipse.jetty."))
                {
                    return "Webserver";
                }
                if (java.lang.String.instancehelper_startsWith(str, "cytanor.http."))
                {
                    return "Webserver";
                }
                if (java.lang.String.instancehelper_startsWith(str, "cytanor.webserver."))
                {
                    return "Webserver";
                }
                if (java.lang.String.instancehelper_startsWith(str, "org.shredzone.acme4j"))
                {
                    return "Webserver";
                }
                if (java.lang.String.instancehelper_startsWith(str, "org.jose4j"))
                {
                    return "Webserver";
                }
                if (java.lang.String.instancehelper_startsWith(str, "org.mongodb."))
                {
                    return "Persistence";
                }
                if (java.lang.String.instancehelper_startsWith(str, "org.bson."))
                {
                    return "Persistence";
                }
                // A first segment longer than three characters becomes the module name, so
                // "plugin.Foo" gives "Plugin".
                if (idx > 3)
                {
                    return capitalize(java.lang.String.instancehelper_substring(str, 0, idx));
                }
                // Otherwise the short first segment is skipped: "org.foo.bar.Baz" gives "Foo Bar",
                // "org.foo.Baz" gives "Foo", and "org.foo" stays unchanged.
                int secondIdx = java.lang.String.instancehelper_indexOf(str, 46, idx + 1);
                if (secondIdx > 0)
                {
                    string first = capitalize(java.lang.String.instancehelper_substring(str, idx + 1, secondIdx));
                    int thirdIdx = java.lang.String.instancehelper_indexOf(str, 46, secondIdx + 1);
                    // Rejects an empty segment, so "org.foo..Baz" yields just "Foo".
                    if (thirdIdx > 0 && thirdIdx - secondIdx > 1)
                    {
                        string second = capitalize(java.lang.String.instancehelper_substring(str, secondIdx + 1, thirdIdx));
                        return new java.lang.StringBuilder().append(first).append(' ').append(second).toString();
                    }
                    return first;
                }
            }
            return str;
        }

        public static void addLoggingAppender(cytanor.logging.LoggingAppender appender)
        {
            // Null is rejected up front, so the snapshot never gets a null in the middle that
            // would cut off later appenders.
            if (appender == null)
            {
                string arg = "LoggingAppender is null";
                throw new java.lang.NullPointerException(arg);
            }
            lock (appenders)
            {
                appenders.add(appender);
                // toArray writes into the existing snapshot when it has room and allocates a new
                // array otherwise.
                appenderArray = (cytanor.logging.LoggingAppender[])appenders.toArray(appenderArray);
            }
        }

        private static string capitalize(string str)
        {
            // Only a lowercase first character changes; empty strings and already capitalized text
            // come back as given.
            if (java.lang.String.instancehelper_length(str) > 0 && java.lang.Character.isLowerCase(java.lang.String.instancehelper_charAt(str, 0)))
            {
                return new java.lang.StringBuilder().append(java.lang.Character.toUpperCase(java.lang.String.instancehelper_charAt(str, 0)))
                              .append(java.lang.String.instancehelper_substring(str, 1)).toString();
            }
            return str;
        }

        private static void startSpooler()
        {
            lock (loggers)
            {
                // Checked under the loggers lock so concurrent callers start at most one spooler,
                // and none before logStream exists.
                if (spoolerThread == null && logStream != null)
                {
                    java.lang.Thread th = new java.lang.Thread(new cytanor.logging.LogManager.Spooler(), "Logging Spooler");
                    // As a daemon, the spooler does not keep the process running.
                    th.setDaemon(true);
                    th.start();
                    spoolerThread = th;
                }
            }
            return;
        }

        private static void initialize()
        {
            try
            {
                // The formatted stream is registered first, the config logger is created next, and
                // the archiver and spooler follow.
                cytanor.logging.LogManager.addLoggingAppender(logStream);
                configLogger = cytanor.logging.LogManager.getLogger("Config");
                cytanor.logging.LogManager.addLoggingAppender(new cytanor.logging.LogFileArchiver());
                startSpooler();
            }
            catch (System.Exception e)
            {
                // Failures are printed to standard error; steps that already succeeded stay in
                // place.
                java.lang.Throwable.instancehelper_printStackTrace(e);
            }
            return;
        }

        public static void removeLoggingPreparer(cytanor.logging.LoggingAppender preparer)
        {
            lock (preparers)
            {
                // Removing an unregistered preparer leaves the list unchanged but still refreshes
                // the snapshot.
                preparers.remove(preparer);
                preparerArray = (cytanor.logging.LoggingAppender[])preparers.toArray(preparerArray);
            }
        }

        public static void addLoggingPreparer(cytanor.logging.LoggingAppender preparer)
        {
            if (preparer == null)
            {
                string arg = "LoggingAppender is null";
                throw new java.lang.NullPointerException(arg);
            }
            lock (preparers)
            {
                preparers.add(preparer);
                preparerArray = (cytanor.logging.LoggingAppender[])preparers.toArray(preparerArray);
            }
        }

        public static void removeLoggingAppender(cytanor.logging.LoggingAppender appender)
        {
            lock (appenders)
            {
                appenders.remove(appender);
                appenderArray = (cytanor.logging.LoggingAppender[])appenders.toArray(appenderArray);
            }
        }

        public static java.io.PrintStream getLogStream()
        {
            return logStream.getStream();
        }

        public static void addSourceFactory(SourceFactory factory)
        {
            // Appended without locking; factories added earlier take precedence in logMessage.
            sourceFactories.add(factory);
        }

        public static void setTraceCounter(cytanor.logging.TraceCounter newCounter)
        {
            logStream.setTraceCounter(newCounter);
        }

        static LogManager()
        {
            StaticInit.bxm();
            // A concurrent map lets getLogger read and add loggers without taking a lock.
            loggers = new java.util.concurrent.ConcurrentHashMap();
            appenders = new java.util.ArrayList();
            appenderArray = new cytanor.logging.LoggingAppender[0];
            preparers = new java.util.ArrayList();
            preparerArray = new cytanor.logging.LoggingAppender[0];
            sourceFactories = new java.util.ArrayList();
            logStream = new cytanor.logging.FormattedLogStream();
            // Initialization runs asynchronously, so loggers can be handed out and messages logged
            // before any appender is registered.
            java.util.concurrent.ForkJoinPool.commonPool().execute(new cytanor.logging.LogManager.Initializer());
        }

        /*
         * Default logger for the Config Logger. This is to avoid cascading calling if the log
         * manager itself has an issue.
         */
        internal sealed class FallbackConfigLogger : StaticLogger
        {
            internal FallbackConfigLogger(string module)
                : base(module)
            {
            }

            protected internal override void log(cytanor.logging.LogLevel level, object message)
            {
                // Exceptions go to standard error as stack traces; other messages reach standard
                // output only when the level's numeric value is at most 1.
                if (message is System.Exception)
                {
                    java.lang.Throwable.instancehelper_printStackTrace((System.Exception)message);
                }
                else if (level.getValue() <= 1)
                {
                    java.lang.System.@out.println(message);
                }
            }
        }

        /*
         * Spooler for the logging messages.
         */
        internal sealed class Spooler : java.lang.Object, java.lang.Runnable
        {
            internal Spooler()
            {
            }

            public void run()
            {
                // The spooler records itself here as well as in startSpooler.
                spoolerThread = java.lang.Thread.currentThread();
                LogID.setID("logger");
                // After stopSpooler or an interrupt clears the field, the loop keeps running until
                // LogBuffer is empty.
                while (spoolerThread != null || !LogBuffer.isEmpty())
                {
                    try
                    {
                        LogManager.appendEvent(LogBuffer.take(), appenderArray);
                    }
                    catch (java.lang.InterruptedException)
                    {
                        // Interruption is the stop signal: with the field cleared, the loop ends
                        // once the remaining buffered events are written.
                        spoolerThread = null;
                    }
                    catch (java.lang.OutOfMemoryError)
                    {
                    }
                    catch (System.Exception e)
                    {
                        // Other failures are reported to the config logger at debug level; if that
                        // fails too, the error is dropped so the spooler keeps running.
                        try
                        {
                            LogManager.getConfigLogger().debug(e);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
                lock (loggers)
                {
                    spoolerThread = null;
                }
                LogManager.getConfigLogger().debug("Logging Spooler stopped");
            }
        }

        /*
         * Registers the default appenders and starts the spooler.
         */
        private sealed class Initializer : java.lang.Object, java.lang.Runnable
        {
            internal Initializer()
            {
            }

            public void run() => LogManager.initialize();
        }
    }
}
