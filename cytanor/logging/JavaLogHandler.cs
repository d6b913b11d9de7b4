/*
 * Forwards records from a named java.util.logging logger into a cytanor Logger and keeps the JUL
 * logger's level in step with it. The constructor attaches the handler to the JUL logger, records
 * it in a shared static set and copies the level across through updateLevel. publish splits each
 * record into its message and its throwable and sends each one that is present to the severity
 * method chosen by log. When the LOG_LEVELS configuration value is set, LogLevelsConfigValue walks
 * the set and calls updateLevel on every handler, so a level change reaches every attached JUL
 * logger.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.config;
using java.util;
using java.util.concurrent;
using java.util.logging;
using java.lang;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    public class JavaLogHandler : global::java.util.logging.Handler
    {
        /// <summary>
        /// Every constructed handler, kept in a concurrent key set so setValue can iterate it while
        /// other threads add handlers.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Ljava/util/Set<Lcom/solrivik/logging/JavaLogHandler;>;")]
        private static global::java.util.Set handlers;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/logging/LogLevelsDefaults;>;")]
        private static global::cytanor.config.ConfigValue logLevels;
        /// <summary>
        /// JUL logger this handler is attached to; its level is the one updateLevel adjusts.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::java.util.logging.Logger javaLogger;
        /// <summary>
        /// Destination for forwarded records and the source of the level mirrored onto javaLogger.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::cytanor.logging.Logger logger;
        /// <summary>
        /// Created on first use by getCallerID and reused afterwards.
        /// </summary>
        [SpecialName]
        private static global::ikvm.@internal.CallerID callerID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void EnsureStaticInit()
        {
        }

        /// <summary>
        /// Does nothing if either argument is null, so a record without a throwable produces only
        /// its message. Standard JUL levels map as follows: SEVERE goes to error, WARNING to warn,
        /// INFO to info, and anything lower, such as CONFIG (700) or FINE (500), goes to debug.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 118, 98, 103, 130, 104, 110, 111, 110, 111,
			110, 143, 143
		})]
        private void log(global::java.util.logging.Level level, object message)
        {
            bool flag = level == null || message == null;
            if (!flag)
            {
                int num = level.intValue();
                bool flag2 = num >= Level.SEVERE.intValue();
                if (flag2)
                {
                    this.logger.error(message);
                }
                else
                {
                    bool flag3 = num >= Level.WARNING.intValue();
                    if (flag3)
                    {
                        this.logger.warn(message);
                    }
                    else
                    {
                        bool flag4 = num >= Level.INFO.intValue();
                        if (flag4)
                        {
                            this.logger.info(message);
                        }
                        else
                        {
                            this.logger.debug(message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the cytanor level 0 to 4 onto OFF, SEVERE, WARNING, INFO and ALL. Any other value,
        /// such as 5 or -1, turns the JUL logger off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 128, 130, 159, 8, 103, 131, 103, 131, 103,
			131, 103, 131, 103, 131, 135, 111
		})]
        private void updateLevel()
        {
            int logLevel = this.logger.getLogLevel();
            Level level;
            switch (logLevel)
            {
                case 0:
                    level = Level.OFF;
                    break;
                case 1:
                    level = Level.SEVERE;
                    break;
                case 2:
                    level = Level.WARNING;
                    break;
                case 3:
                    level = Level.INFO;
                    break;
                case 4:
                    level = Level.ALL;
                    break;
                default:
                    level = Level.OFF;
                    break;
            }
            // The JUL logger drops records below this level before publish sees them. For example,
            // at INFO a FINE record never reaches debug.
            this.javaLogger.setLevel(level);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 131, 66, 105, 114, 104, 141, 109, 105
        })]
        public JavaLogHandler(string javaLoggerName, Logger solrivikLogger)
        {
            // The JUL logger is fetched with this class's caller ID.
            this.javaLogger = global::java.util.logging.Logger.getLogger(javaLoggerName, JavaLogHandler.getCallerID());
            this.logger = solrivikLogger;
            this.javaLogger.addHandler(this);
            JavaLogHandler.handlers.add(this);
            // Runs last because it reads this.logger and writes to javaLogger, which must both be
            // assigned first.
            this.updateLevel();
        }

        /// <summary>
        /// The message and the throwable are forwarded as two separate calls at the record's level.
        /// A null level drops both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 121, 98, 104, 110, 112
        })]
        public override void publish(LogRecord @record)
        {
            Level level = @record.getLevel();
            this.log(level, @record.getMessage());
            this.log(level, @record.getThrown());
        }

        /// <summary>
        /// Nothing is buffered, so there is nothing to flush.
        /// </summary>
        [LineNumberTable(118)]
        public override void flush()
        {
        }

        /// <summary>
        /// Does nothing; the handler stays attached to its JUL logger and stays in handlers.
        /// </summary>
        [LineNumberTable(126)]
        public override void close()
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 138, 135, 171
        })]
        static JavaLogHandler()
        {
            // handlers is created before the configuration value whose setValue iterates it.
            handlers = ConcurrentHashMap.newKeySet();
            LogLevelsConfigValue.EnsureStaticInit();
            logLevels = new LogLevelsConfigValue(ConfigKey.LOG_LEVELS);
        }

        internal static ikvm.@internal.CallerID getCallerID()
        {
            if (JavaLogHandler.callerID == null) JavaLogHandler.callerID = new JavaLogHandlerCallerID();
            return JavaLogHandler.callerID;
        }

        /// <summary>
        /// Configuration value for LOG_LEVELS whose setValue also refreshes the level of every
        /// registered handler.
        /// </summary>
        [SpecialName]
        internal sealed class LogLevelsConfigValue : global::cytanor.config.ConfigValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void EnsureStaticInit()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(21)]
            internal LogLevelsConfigValue(ConfigKey key) : base(key)
            {
            }

            /// <summary>
            /// base.setValue runs first; if it throws, no handler is refreshed. Otherwise every
            /// handler re-reads its level from its cytanor Logger.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 136, 162, 104, 127, 1, 103, 99
            })]
            [Throws(new string[]
            {
                "java.lang.IllegalArgumentException"
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void setValue([DynamicAnnotation(new object[]
            {
                64,
                "Ljavax/annotation/Nullable;"
            })] string strValue)
            {
                base.setValue(strValue);
                Iterator iterator = JavaLogHandler.handlers.iterator();
                while (iterator.hasNext())
                {
                    JavaLogHandler handler = (JavaLogHandler)iterator.next();
                    handler.updateLevel();
                }
            }

            [HideFromJava]
            static LogLevelsConfigValue()
            {
                ConfigValue.ans();
            }
        }

        private sealed class JavaLogHandlerCallerID : ikvm.@internal.CallerID
        {
            internal JavaLogHandlerCallerID()
            {
            }
        }
    }
}
