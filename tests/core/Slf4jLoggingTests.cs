using System.Collections.Generic;
using cytanor.logging;
using Xunit;

namespace tests.core
{
    // A plugin's SLF4J logger (found through org.slf4j.LoggerFactory, bound to cytanor.logging by org.slf4j.impl),
    // read back from a logging preparer, which sees each event on the caller's thread.
    public class Slf4jLoggingTests
    {
        private sealed class Collector : java.lang.Object, LoggingAppender
        {
            internal readonly List<string> messages = new List<string>();

            public void append(LoggingEvent le)
            {
                if (le.getModule() == "Slf4jTest")
                    lock (messages) messages.Add(java.lang.String.valueOf(le.getMessage()));
            }
        }

        [Fact]
        public void AnchorsAreFilledInOrder()
        {
            var collector = new Collector();
            LogManager.addLoggingPreparer(collector);
            try
            {
                org.slf4j.LoggerFactory.getLogger("Slf4jTest").error("Can't load {} of {} rows", java.lang.Integer.valueOf(3), java.lang.Integer.valueOf(7));
            }
            finally
            {
                LogManager.removeLoggingPreparer(collector);
            }
            Assert.Equal(new[] { "Can't load 3 of 7 rows" }, collector.messages);
        }
    }
}
