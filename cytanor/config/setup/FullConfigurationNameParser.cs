/*
 * Turns a full configuration name of the form scope/name into a ConfigInfo. The text is trimmed,
 * split at a single slash, the name part is checked with isLegalName, and the scope part is
 * matched case-insensitively against the display names of the system, user and temporary scopes.
 * Any failure gives an empty Optional instead of an exception. The temporary scope is accepted
 * here; callers filter it out if they need to.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using java.util.function;
using IKVM.Attributes;

namespace cytanor.config.setup
{
    [SourceFile("FullConfigurationNameParser.java")]
    public class FullConfigurationNameParser : java.lang.Object
    {
        // Methods
        [ Signature("(Ljava/lang/String;)Ljava/util/Optional<Lcom/solrivik/config/setup/ConfigInfo;>;"), LineNumberTable(new byte[] {
            159, 137, 162, 100, 137, 137, 123, 169, 109, 102,
            169, 101, 133, 105, 187
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Optional parseFullConfigName(string configFullName)
        {
            if (configFullName == null)
            {
                // A null name is treated like any other unparseable input and gives empty rather
                // than throwing.
                return java.util.Optional.empty();
            }
            configFullName = java.lang.String.instancehelper_trim(configFullName);
            // Trimming happens before this check, so surrounding spaces are ignored. A leading or
            // trailing slash, as in "/a" or "a/", or a lone "/", is rejected.
            if (java.lang.String.instancehelper_startsWith(configFullName, "/") || java.lang.String.instancehelper_endsWith(configFullName, "/"))
            {
                return java.util.Optional.empty();
            }
            string[] parts = java.lang.String.instancehelper_split(configFullName, "/");
            // Exactly one separator is allowed. "a/b/c" gives three parts and "a//b" gives ["a",
            // "", "b"], so both are rejected. An empty string gives a single part and is rejected
            // as well.
            if (parts.Length != 2)
            {
                return java.util.Optional.empty();
            }
            string scopeName = parts[0];
            string configName = parts[1];
            if (cytanor.config.ConfigurationManagerImplBase.isLegalName(configName))
            {
                Function function = new ConfigInfoFactory(configName);
                // Map runs only when the scope part matched. For example, if
                // getScopeName(SCOPE_USER) returns "user", then " USER/reports " becomes
                // ConfigInfo(SCOPE_USER, "reports"), provided "reports" is a legal name.
                return this.parseScope(scopeName).map(function);
            }
            return java.util.Optional.empty();
        }

        [Signature("(Ljava/lang/String;)Ljava/util/Optional<Ljava/lang/Integer;>;"), LineNumberTable(new byte[] {
            159, 129, 130, 104, 104, 136, 120, 120, 120
        }), MethodImpl(MethodImplOptions.NoInlining)]
        private java.util.Optional parseScope(string str)
        {
            // Scope names are fetched from ConfigurationManager on every call rather than being
            // cached. Only these three scopes can be recognised.
            string scope1Name = cytanor.config.ConfigurationManager.getScopeName(cytanor.config.Configuration.SCOPE_SYSTEM);
            string scope2Name = cytanor.config.ConfigurationManager.getScopeName(cytanor.config.Configuration.SCOPE_USER);
            string scope4Name = cytanor.config.ConfigurationManager.getScopeName(cytanor.config.Configuration.SCOPE_TEMP);
            // The comparisons run in the order system, user, temporary. If two display names were
            // equal ignoring case, the earlier scope would win.
            if (java.lang.String.instancehelper_equalsIgnoreCase(scope1Name, str))
            {
                return java.util.Optional.of(java.lang.Integer.valueOf(cytanor.config.Configuration.SCOPE_SYSTEM));
            }
            if (java.lang.String.instancehelper_equalsIgnoreCase(scope2Name, str))
            {
                return java.util.Optional.of(java.lang.Integer.valueOf(cytanor.config.Configuration.SCOPE_USER));
            }
            if (java.lang.String.instancehelper_equalsIgnoreCase(scope4Name, str))
            {
                return java.util.Optional.of(java.lang.Integer.valueOf(cytanor.config.Configuration.SCOPE_TEMP));
            }
            return java.util.Optional.empty();
        }

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic), LineNumberTable(41), MethodImpl(MethodImplOptions.NoInlining)]
        private static ConfigInfo createConfigInfo(string str, java.lang.Integer i)
        {
            return new ConfigInfo(i.intValue(), str);
        }

        [LineNumberTable(12), 
        MethodImpl(MethodImplOptions.NoInlining)]
        public FullConfigurationNameParser()
        {
        }

        // Nested Types
        private sealed class ConfigInfoFactory : Function
        {
            /// <summary>
            /// Captures the configuration name so that Optional.map can pair it with the parsed
            /// scope code. The compose and andThen methods only forward to the interface's default
            /// implementations.
            /// </summary>
            private readonly string configName;

            internal ConfigInfoFactory(string b)
            {
                configName = b;
            }
            public object apply(object b)
            {
                return FullConfigurationNameParser.createConfigInfo(configName, (java.lang.Integer)b);
            }
            [SpecialName]
            public Function compose(Function b)
            {
                return Function.__DefaultMethods.compose(this, b);
            }
            [SpecialName]
            public Function andThen(Function b)
            {
                return Function.__DefaultMethods.andThen(this, b);
            }
        }
    }
}
