/*
 * Suggests which configuration, as a scope and name pair, should be used by default, and which one
 * should be removed on uninstall. The normal proposal takes its scope from ConfigurationUtils for
 * the stored name and gives nothing when that scope is the temporary one. The uninstall proposal
 * uses the system scope directly when running on Windows with a writeable system preferences node,
 * and otherwise falls back to the normal proposal.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using cytanor.config;
using cytanor.lib.core;
using cytanor.lib.util;
using IKVM.Attributes;

namespace cytanor.config.setup
{
    [SourceFile("DefaultConfigurationProposer.java")]
    public class DefaultConfigurationProposer : java.lang.Object
    {
        // Fields
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string defaultConfigName;

        // Methods
        [LineNumberTable(0x33), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual int getDefaulConfigScope(string configName)
        {
            // Overridable, and proposeDefaultConfiguration goes through this method, so a subclass
            // can change the scope that gets proposed.
            return ConfigurationUtils.getDefaultConfigScope(configName);
        }

        [Signature("()Ljava/util/Optional<Lcom/solrivik/config/setup/ConfigInfo;>;"), LineNumberTable(new byte[] {
            159, 133, 130, 110, 101, 137
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Optional proposeDefaultConfiguration()
        {
            int defaulConfigScope = this.getDefaulConfigScope(defaultConfigName);
            // A temporary-scope default is not offered. In that case the caller receives an empty
            // Optional instead of a ConfigInfo.
            if (defaulConfigScope == Configuration.SCOPE_TEMP)
            {
                return java.util.Optional.empty();
            }
            return java.util.Optional.of(new ConfigInfo(defaulConfigScope, defaultConfigName));
        }

        [LineNumberTable(new byte[] {
            159, 137, 98, 105, 104
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultConfigurationProposer(string defaultConfigName)
        {
            this.defaultConfigName = defaultConfigName;
        }

        [LineNumberTable(new byte[] {
            159, 126, 98, 116, 133, 138
        }), Signature("()Ljava/util/Optional<Lcom/solrivik/config/setup/ConfigInfo;>;"), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Optional proposeDefaultConfigurationToUninstall()
        {
            int num = Configuration.SCOPE_SYSTEM;
            // System scope is proposed only when both conditions hold: the OS is Windows and the
            // fixed system preferences node is writeable. If either one fails, the default scope
            // lookup is used instead, and that may also give empty.
            if (!OS.isWindows() || !PreferencesUtils.isSystemWriteable("/com/solrivik/report/config/cc"))
            {
                return this.proposeDefaultConfiguration();
            }
            return java.util.Optional.of(new ConfigInfo(num, this.defaultConfigName));
        }
    }
}
