/*
 * Writes each log message to standard output as one line with a level tag in front. The handler
 * keeps no state, and reset does nothing, so calls may come in any order.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace cytanor.lib.core {
    [SourceFile("SourceFile")]
    public class DefaultLogHandler : Object, LogHandler {
        [LineNumberTable(14)]
        public DefaultLogHandler() {
        }

        [LineNumberTable(new byte[] { 159, 137, 98, 127, 8 })]
        public virtual void error(string msg) {
            java.lang.System.@out.println(new StringBuilder().append("[ERROR] ").append(msg).toString());
        }

        [LineNumberTable(new byte[] { 159, 135, 98, 127, 8 })]
        public virtual void info(string msg) {
            // The tags "[INFO ]" and "[WARN ]" end in a space, so every prefix is seven characters
            // wide and the messages line up in the console.
            java.lang.System.@out.println(new StringBuilder().append("[INFO ] ").append(msg).toString());
        }

        [LineNumberTable(new byte[] { 159, 133, 98, 127, 8 })]
        public virtual void debug(string msg) {
            java.lang.System.@out.println(new StringBuilder().append("[DEBUG] ").append(msg).toString());
        }

        [LineNumberTable(45)]
        public virtual void reset() {
        }

        [LineNumberTable(new byte[] { 159, 129, 66, 127, 8 })]
        public virtual void warn(string msg) {
            java.lang.System.@out.println(new StringBuilder().append("[WARN ] ").append(msg).toString());
        }
    }
}
