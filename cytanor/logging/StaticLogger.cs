/*
 * Every level-named method funnels into log. log first runs the filters as vetoes, then compares
 * the message level with the threshold, and only then forwards the message. The threshold starts
 * at 1, setLogLevel confines it to -1 through 4, and the is* methods compare it against the fixed
 * values 1 through 4. addFilter never changes an existing filter array: it builds a new one under
 * a lock and swaps it in, so log can read the array without locking.
 */
namespace cytanor.logging{

    using global::java.lang;
    
    using global::java.lang.reflect;
    
    using global::java.util;
    
    using global::java.util.function;
    
    using global::ikvm.@internal;
    
    using global::ikvm.runtime;
    
    using global::IKVM.Attributes;
    
    /// <summary>
    /// Named logger with a numeric level in the range -1 to 4 and optional veto filters. Messages
    /// that pass both checks go to LogManager.logMessage along with the module name.
    /// </summary>
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class StaticLogger : global::java.lang.Object, global::cytanor.logging.Logger {
        
        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"})]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private|global::IKVM.Attributes.Modifiers.Final)]
        private string module;
        
        /// <summary>
        /// The threshold: a message whose level value is greater than this number is dropped.
        /// </summary>
        private int logLevel;
        
        [global::IKVM.Attributes.SignatureAttribute("[Ljava/util/function/BiPredicate<Lcom/solrivik/logging/LogLevel;Ljava/lang/Object;>;")]
        private global::java.util.function.BiPredicate[] filters;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 118, 
            66, 105, 
            117, 107, 
            2, 231, 
            71, 111, 
            130, 112})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void log(global::cytanor.logging.LogLevel level, object message) {
            if (this.filters != null) {
                // Copies the reference into a local first, so the loop runs over one complete
                // array even if addFilter swaps in a new one meanwhile.
                global::java.util.function.BiPredicate[] arr = this.filters;
                int len = arr.Length;
                int i = 0;
                while (i < len) {
                    global::java.util.function.BiPredicate filter = arr[i];
                    // A filter that returns true vetoes the message, and the remaining filters are
                    // not called.
                    if (filter.test(level, message)) {
                        return;
                    }
                    i++;
                }
            }
            // With a threshold of 1, a level whose getValue is 3 is dropped because 3 > 1, while a
            // level whose getValue is 1 is forwarded.
            if (level.getValue() > this.logLevel) {
                return;
            }
            global::cytanor.logging.LogManager.logMessage(this.module, level, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 136, 
            162, 105, 
            136, 104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StaticLogger([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                        (byte)64, 
                        "Ljavax/annotation/Nonnull;"})] string module) {
            this.module = module;
            // The default threshold of 1 makes isError true and isWarning, isInfo and isDebug
            // false.
            this.logLevel = 1;
        }
        
        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(39)]
        public virtual string getName() {
            return this.module;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 131, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void status(object message) {
            // Each of these helpers passes a fixed LogLevel constant to log, which applies the
            // filters and the threshold in the same way for all of them.
            this.log(cytanor.logging.LogLevel.STATUS, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 129, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void debug(object message) {
            this.log(cytanor.logging.LogLevel.DEBUG, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 127, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void error(object message) {
            this.log(cytanor.logging.LogLevel.ERROR, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 125, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void fatal(object message) {
            this.log(cytanor.logging.LogLevel.FATAL, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 123, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void info(object message) {
            this.log(cytanor.logging.LogLevel.INFO, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 121, 
            162, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void warn(object message) {
            this.log(cytanor.logging.LogLevel.WARN, message);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 114, 
            162, 105, 
            146, 104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setLogLevel(int level) {
            // setLogLevel(5) throws IllegalArgumentException with the message "5" and keeps the
            // old threshold.
            if (level < -1 || level > 4) {
                string v = java.lang.String.valueOf(level);
                throw new java.lang.IllegalArgumentException(v);
            }
            this.logLevel = level;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(126)]
        public virtual int getLogLevel() {
            return this.logLevel;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(134)]
        public virtual bool isDebug() {
            // Only the highest threshold, 4, makes isDebug true; at 4, every is* method returns
            // true.
            return this.logLevel >= 4;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(142)]
        public virtual bool isInfo() {
            return this.logLevel >= 3;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(150)]
        public virtual bool isWarning() {
            return this.logLevel >= 2;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(158)]
        public virtual bool isError() {
            // Thresholds of 0 and -1 make this and the three other is* methods return false.
            return this.logLevel >= 1;
        }
        
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/function/BiPredicate<Lcom/solrivik/logging/LogLevel;Ljava/lang/Object;>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 101, 
            162, 104, 
            100, 152, 
            100, 112, 
            143, 104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void addFilter([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                        (byte)64, 
                        "Ljavax/annotation/Nonnull;"})] global::java.util.function.BiPredicate filter) {
            // The method is synchronized, so two concurrent calls cannot both copy the same old
            // array and lose one of the filters.
            global::java.util.function.BiPredicate[] oldFilters = this.filters;
            global::java.util.function.BiPredicate[] arr;
            if (oldFilters == null) {
                // requireNonNull throws NullPointerException for a null filter before the field is
                // assigned, so the existing filters stay in place.
                arr = new java.util.function.BiPredicate[] {
                        ((global::java.util.function.BiPredicate)(global::java.util.Objects.requireNonNull(filter)))};
            }
            else {
                int oldLength = oldFilters.Length;
                // Copies the array with one extra slot at the end. A null filter throws on the
                // next line, before the copy replaces the field.
                arr = ((global::java.util.function.BiPredicate[])(global::java.util.Arrays.copyOf(oldFilters, oldLength + 1)));
                arr[oldLength] = ((global::java.util.function.BiPredicate)(global::java.util.Objects.requireNonNull(filter)));
            }
            // The field is assigned only after the new array is fully built, so log never iterates
            // over a half-filled array.
            this.filters = arr;
        }
    }
}
