/*
 * Formats logging events as text lines and prints them to a PrintStream, which is standard output
 * unless setStream replaces it. append sends exception messages to printException and everything
 * else to print, which prefixes each line with module, level, time stamp and log id. The time
 * format is one static SimpleDateFormat shared by all instances; the static constructor installs a
 * default and, on the common ForkJoinPool, creates the config value that can replace it from
 * ConfigKey.LOG_DATEFORMAT. After closeStream, append drops events until setStream supplies a new
 * stream.
 */
using cytanor.config;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.sql;
using java.text;
using java.util;
using java.util.concurrent;
using JString = java.lang.String;
using JSystem = java.lang.System;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    [Implements(new string[]{"cytanor.logging.LoggingAppender"})]
    internal class FormattedLogStream : StaticInit, LoggingAppender
    {
        // Null after closeStream, which turns append into a no-op.
        private PrintStream output;

        // Decides per event whether a full stack trace may be printed; it can be swapped through
        // setTraceCounter.
        private TraceCounter traceCounter;

        // Shared by all instances and replaced when the configured format changes.
        // SimpleDateFormat is not thread-safe, so appends lock the formatter while formatting.
        private static DateFormat dateFormat;

        [LineNumberTable(new byte[] {159, 137, 66, 137, 140})]
        internal FormattedLogStream()
        {
            output = JSystem.@out;
            traceCounter = new TraceCounter();
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(20)]
        internal static DateFormat setDateFormat(DateFormat df)
        {
            // Assigns and returns the new formatter; DateFormatConfigValue calls it each time it
            // converts a setting.
            return dateFormat = df;
        }

        [LineNumberTable(new byte[] {159, 118, 162, 127, 58, 117, 159, 5})]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static void print([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] PrintStream ps, string module, LogLevel level, string message, string logID)
        {
            // The static is read once, so the lock and the format call use the same instance even
            // if the config value swaps in a new formatter meanwhile.
            DateFormat df = FormattedLogStream.dateFormat;
            string stamp;
            lock (df)
            {
                stamp = df.format(new java.util.Date());
            }
            // Prefix shared by every line of this message, of the form [module,level,stamp,logID]
            // plus a space, with the level written through its toString.
            string text0 = new StringBuilder().append('[').append(module).append(',').append(level).append(',').append(stamp).append(',').append(logID).append("] ").toString();
            // StringTokenizer treats both \n and \r as separators and skips empty tokens, so
            // "a\r\n\r\nb" prints two lines and an empty message prints none.
            StringTokenizer tokenizer = new StringTokenizer(message, "\n\r");
            while (tokenizer.hasMoreTokens())
            {
                ps.println(new StringBuilder().append(text0).append(tokenizer.nextToken()).toString());
            }
        }

        [LineNumberTable(new byte[] {159, 126, 66, 114, 103, 109, 105, 136, 104, 100, 255, 4, 70, 104, 109, 101, 127, 2, 127, 2, 162, 127, 2})]
        private void printException([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})]
            PrintStream ps, [DynamicAnnotation(new object[]{
                (byte)64,
                "Ljavax/annotation/Nonnull;"
            })]
            System.Exception throwable, LoggingEvent le)
        {
            if (!traceCounter.traceLimitExceeded(le))
            {
                StringWriter stringWriter0 = new StringWriter();
                Throwable.instancehelper_printStackTrace(throwable, new PrintWriter(stringWriter0));
                if (throwable is SQLException sqlException)
                {
                    while (true)
                    {
                        // The first SQLException is already in the stack trace, so the loop starts
                        // from the one chained after it.
                        sqlException = sqlException.getNextException();
                        if (sqlException == null)
                        {
                            break;
                        }
                        stringWriter0.write(new StringBuilder().append("\n\t").append(sqlException).toString());
                    }
                }
                string text0 = stringWriter0.toString();
                int num0 = JString.instancehelper_indexOf(text0, "\n");
                // The first line goes out at the event's own level; the rest of the trace,
                // starting at its newline, goes out at LogLevel.TRACE.
                if (num0 >= 0)
                {
                    FormattedLogStream.print(ps, le.getModule(), le.getLevel(), JString.instancehelper_substring(text0, 0, num0), le.getLogID());
                    // The substring keeps its leading newline, but the tokenizer in print drops
                    // it.
                    FormattedLogStream.print(ps, le.getModule(), LogLevel.TRACE, JString.instancehelper_substring(text0, num0), le.getLogID());
                    return;
                }
            }
            FormattedLogStream.print(ps, le.getModule(), le.getLevel(), Throwable.instancehelper_toString(throwable), le.getLogID());
        }

        [LineNumberTable(new byte[] {159, 135, 98, 241, 72})]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        private static void registerDateFormatConfig()
        {
            FormattedLogStream.DateFormatConfigValue.EnsureStaticInit();
            // Creating the value with the date-format key is all this does; EnsureStaticInit makes
            // sure the nested class's static setup has run first.
            new FormattedLogStream.DateFormatConfigValue(ConfigKey.LOG_DATEFORMAT);
        }

        // A null output drops the event silently. A message that is an exception gets trace
        // handling, and any other object, including null, is printed through String.valueOf, so
        // null shows as the text null.
        [LineNumberTable(new byte[] {159, 131, 98, 104, 100, 104, 105, 145, 191, 2})]
        public virtual void append([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] LoggingEvent @event)
        {
            PrintStream printStream = output;
            if (printStream != null)
            {
                object obj = @event.getMessage();
                if (obj is System.Exception)
                {
                    printException(printStream, (System.Exception)obj, @event);
                }
                else
                {
                    FormattedLogStream.print(printStream, @event.getModule(), @event.getLevel(), JString.valueOf(obj), @event.getLogID());
                }
            }
        }

        [LineNumberTable(new byte[] {159, 115, 130, 104})]
        internal virtual void setStream(PrintStream ps)
        {
            output = ps;
        }

        [LineNumberTable(119)]
        internal virtual PrintStream getStream()
        {
            return output;
        }

        [LineNumberTable(new byte[] {159, 111, 130, 105, 123, 140, 136})]
        internal virtual void closeStream()
        {
            if (output != null)
            {
                // Standard output and standard error are only detached, not closed, so other code
                // printing to them keeps working.
                if (output != JSystem.@out && output != JSystem.err)
                {
                    output.close();
                }
                output = null;
            }
        }

        [LineNumberTable(new byte[] {159, 108, 162, 104})]
        internal virtual void setTraceCounter(TraceCounter tc)
        {
            traceCounter = tc;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static void EnsureStaticInit()
        {
        }

        [LineNumberTable(new byte[] {159, 136, 135, 144, 247, 74})]
        static FormattedLogStream()
        {
            StaticInit.bxm();
            // Default in effect until the config value converts a setting: month and day without
            // leading zeros, then 24-hour time with zero-padded minutes and seconds.
            dateFormat = new SimpleDateFormat("M/d H:mm:ss");
            // Registration runs on the common pool instead of inside the static constructor, so
            // class setup doesn't wait for it; until it runs, the default format above is used.
            ForkJoinPool.commonPool().execute(new FormattedLogStream.RegisterConfigTask());
        }

        [EnclosingMethod(null, "registerDateFormatConfig", "()V")]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/text/DateFormat;>;")]
        internal sealed class DateFormatConfigValue : ConfigValue
        {
            [Throws(new string[]{"java.lang.IllegalArgumentException"})]
            [LineNumberTable(new byte[] {159, 135, 162, 110, 141})]
            protected internal DateFormat toDateFormat([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] string strValue)
            {
                if (String.instancehelper_isEmpty(String.instancehelper_trim(strValue)))
                {
                    strValue = ConfigKey.LOG_DATEFORMAT.getDefault();
                }
                return FormattedLogStream.setDateFormat(new SimpleDateFormat(strValue));
            }

            [System.Runtime.CompilerServices.SpecialName]
            public static void EnsureStaticInit()
            {
            }

            [HideFromJava]
            static DateFormatConfigValue() => ConfigValue.ans();

            [LineNumberTable(29)]
            internal DateFormatConfigValue(ConfigKey key) : base(key)
            {
            }

            [Modifiers(Modifiers.Protected | Modifiers.Synthetic | Modifiers.Bridge)]
            [Throws(new string[]{"java.lang.IllegalArgumentException"})]
            [LineNumberTable(29)]
            protected internal override object convert([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] string obj0)
            {
                return toDateFormat(obj0);
            }
        }

        // Runs registerDateFormatConfig off the thread that first uses FormattedLogStream, as
        // scheduled by the static constructor.
        private sealed class RegisterConfigTask : Runnable
        {
            internal RegisterConfigTask()
            {
            }

            public void run()
            {
                FormattedLogStream.registerDateFormatConfig();
            }
        }
    }
}
