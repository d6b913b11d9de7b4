/*
 * A StaticLogger whose level follows two configuration values: an on/off switch and a table of
 * levels keyed by logger name. The static constructor does not create these values itself. It
 * hands initConfigValues to the common ForkJoinPool, so for a while both fields can be null, and
 * updateLogLevel then leaves the level at the base default of 1. Once a config value receives a
 * new setting, its setValue stores that value in the matching static field and calls
 * updateAllLoggers. updateAllLoggers walks every logger name LogManager reports and reapplies the
 * level. CoreLoggers.addLoggers starts the same refresh.
 */
namespace cytanor.logging{

    using cytanor.config;
    
    using cytanor.logging;
    
    using global::java.util;

    using global::java.util.concurrent;
    
    using global::ikvm.@internal;
    
    using global::ikvm.runtime;
    
    using global::IKVM.Attributes;
    
    using global::IKVM.Runtime;
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    internal class DefaultLogger : global::cytanor.logging.StaticLogger {
                
        [global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static global::cytanor.config.ConfigValue logEnabled;
        
        [global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/logging/LogLevelsDefaults;>;")]
        private static global::cytanor.config.ConfigValue logLevels;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 129, 
            162, 106, 
            105})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DefaultLogger([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                        (byte)64, 
                        "Ljavax/annotation/Nonnull;"})] string module) 
            : base(module) {
            // Applies the configuration as it stands now. If the values are not ready yet, the
            // level stays at 1 until a later updateAllLoggers call.
            this.updateLogLevel();
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 127, 
            162, 127, 
            1, 109, 
            103, 99})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void updateAllLoggers() {
            global::java.util.Iterator it = global::cytanor.logging.LogManager.getCreatedLoggerNames().iterator();
            while (it.hasNext()) {
                string name = ((string)(it.next()));
                // The cast requires every logger that LogManager returns for these names to be a
                // DefaultLogger; any other type raises a ClassCastException and ends the loop.
                global::cytanor.logging.DefaultLogger logger = ((global::cytanor.logging.DefaultLogger)(global::cytanor.logging.LogManager.getLogger(name)));
                logger.updateLogLevel();
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 124, 
            98, 155, 
            130, 127, 
            34})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateLogLevel() {
            // Leaves the current level unchanged while either config value is missing or the table
            // holds no value yet.
            if (global::cytanor.logging.DefaultLogger.logEnabled == null || global::cytanor.logging.DefaultLogger.logLevels == null || global::cytanor.logging.DefaultLogger.logLevels.get() == null) {
                return;
            }
            // When logging is disabled the level becomes -1, so isError through isDebug all return
            // false. Otherwise the level comes from this logger's name in the table: if the table
            // gives 3 for "Config", that logger gets level 3, so isInfo is true and isDebug is
            // false. setLogLevel throws if the value falls outside -1 to 4.
            this.setLogLevel(!((java.lang.Boolean)(global::cytanor.logging.DefaultLogger.logEnabled.get())).booleanValue() ? -1 : ((global::cytanor.logging.LogLevelsDefaults)(global::cytanor.logging.DefaultLogger.logLevels.get())).get(this.getName()).intValue());
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 137, 
            162, 245, 
            76, 245, 
            76})]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void initConfigValues() {
            // Runs on a pool thread, not during class initialisation, so loggers can be
            // constructed before these assignments happen.
            global::cytanor.logging.DefaultLogger.logEnabled = new global::cytanor.logging.DefaultLogger.LogEnabledConfigValue(global::cytanor.config.ConfigKey.LOG_ENGINE);
            global::cytanor.logging.DefaultLogger.logLevels = new global::cytanor.logging.DefaultLogger.LogLevelsConfigValue(global::cytanor.config.ConfigKey.LOG_LEVELS);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(15)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Synthetic)]
        internal static global::cytanor.config.ConfigValue setLogEnabledValue(global::cytanor.config.ConfigValue cv) {
            // Assigns the field and returns the stored value. The nested LogEnabledConfigValue
            // uses it to register itself.
            return (global::cytanor.logging.DefaultLogger.logEnabled = cv);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(15)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Synthetic)]
        internal static global::cytanor.config.ConfigValue setLogLevelsValue(global::cytanor.config.ConfigValue cv) {
            // Same pattern as setLogEnabledValue, but for the level table; LogLevelsConfigValue
            // calls it from setValue.
            return (global::cytanor.logging.DefaultLogger.logLevels = cv);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 137, 
            130, 247, 
            90})]
        static DefaultLogger() {
            // Class initialisation does not wait for the config values. InitRunnable fills them in
            // later on the common pool.
            global::java.util.concurrent.ForkJoinPool.commonPool().execute(new global::cytanor.logging.DefaultLogger.InitRunnable());
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/logging/LogLevelsDefaults;>;")]
        [global::IKVM.Attributes.EnclosingMethodAttribute(null, "initConfigValues", "()V")]
        internal sealed class LogLevelsConfigValue : global::cytanor.config.ConfigValue {
            
            [global::IKVM.Attributes.LineNumberTableAttribute(35)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal LogLevelsConfigValue(global::cytanor.config.ConfigKey key) 
                : base(key) {
            }
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.lang.IllegalArgumentException"})]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 132, 
                98, 104, 
                104, 104})]
            protected internal override void setValue([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                            (byte)64, 
                            "Ljavax/annotation/Nullable;"})] string strValue) {
                // Parsing happens first. If the base call throws IllegalArgumentException, the two
                // lines below never run, so neither the field nor any logger level changes.
                base.setValue(strValue);
                // Stores this instance before the refresh so that updateLogLevel reads the value
                // that was just set.
                cytanor.logging.DefaultLogger.setLogLevelsValue(this);
                cytanor.logging.DefaultLogger.updateAllLoggers();
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        [global::IKVM.Attributes.EnclosingMethodAttribute(null, "initConfigValues", "()V")]
        internal sealed class LogEnabledConfigValue : global::cytanor.config.ConfigValue {
            
            [global::IKVM.Attributes.LineNumberTableAttribute(23)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal LogEnabledConfigValue(global::cytanor.config.ConfigKey key) 
                : base(key) {
            }
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.lang.IllegalArgumentException"})]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 135, 
                98, 104, 
                104, 104})]
            protected internal override void setValue([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                            (byte)64, 
                            "Ljavax/annotation/Nullable;"})] string strValue) {
                // The same order as in LogLevelsConfigValue: parse, store this instance in the
                // static field, then refresh all loggers. A parse failure skips both later steps.
                base.setValue(strValue);
                cytanor.logging.DefaultLogger.setLogEnabledValue(this);
                cytanor.logging.DefaultLogger.updateAllLoggers();
            }
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        private sealed class InitRunnable : global::java.lang.Runnable {
            
            internal InitRunnable() {
            }
            
            public void run() {
                cytanor.logging.DefaultLogger.initConfigValues();
            }
        }
    }
}
