/*
 * Keeps a process-wide set of logger names and, whenever the set actually grows, asks
 * DefaultLogger to recompute the level of every logger created so far. The static constructor
 * builds the set first, calls LogManager.getConfigLogger, and then registers "Config" through the
 * same addLoggers path, so that name gets the same refresh as any later caller's.
 */
namespace cytanor.logging{

    using cytanor.logging;
    
    using global::java.lang;

    using global::java.util;

    using global::ikvm.@internal;
    
    using global::ikvm.runtime;
    
    using global::IKVM.Attributes;
    
    using global::IKVM.Runtime;
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class CoreLoggers : global::java.lang.Object {
        
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Ljava/lang/String;>;")]
        internal static global::java.util.Set coreLoggers;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 134, 
            98, 115, 
            136})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void addLoggers(params string[] loggers) {
            // addAll returns true only if at least one name was new. Adding "Config" a second time
            // returns false and triggers no refresh of the loggers.
            if (CoreLoggers.coreLoggers.addAll(global::java.util.Arrays.asList(loggers))) {
                global::cytanor.logging.DefaultLogger.updateAllLoggers();
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(19)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CoreLoggers() {
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 137, 
            98, 144, 
            135, 118})]
        static CoreLoggers() {
            // The set has to be created here, before addLoggers runs below, because addLoggers
            // dereferences it.
            global::cytanor.logging.CoreLoggers.coreLoggers = global::java.util.Collections.newSetFromMap((global::java.util.Map)(new global::java.util.concurrent.ConcurrentHashMap()));
            // Called only for its side effect; the returned logger is discarded.
            global::cytanor.logging.LogManager.getConfigLogger();
            global::cytanor.logging.CoreLoggers.addLoggers(new string[] {
                        "Config"});
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final)]
        public static global::java.util.Set CORE_LOGGERS {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                // Returns the live set rather than a copy, so a caller that adds to it directly
                // skips the logger refresh that addLoggers performs.
                return global::cytanor.logging.CoreLoggers.coreLoggers;
            }
        }
    }
}
