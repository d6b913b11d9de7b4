/*
 * Decides whether a full configuration name can be used by turning it into a ConfigInfo and
 * keeping it only if its scope is acceptable. The name parser does the parsing; the nested
 * predicate then drops any result in the temporary scope, and any result whose scope the caller's
 * predicate rejects. An empty Optional means either that the name did not parse or that it was
 * filtered out.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using java.util.function;
using IKVM.Attributes;

namespace cytanor.config.setup
{
    [SourceFile("ConfigurationApplicabilityChecker.java")]
    public class ConfigurationApplicabilityChecker : java.lang.Object
    {
        // Fields
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FullConfigurationNameParser nameParser;

        // Methods
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic), LineNumberTable(38), MethodImpl(MethodImplOptions.NoInlining)]
        private static bool isApplicable(IntPredicate ip, ConfigInfo ci)
        {
            // The temporary-scope test comes first and short-circuits, so the caller's predicate
            // is never asked about SCOPE_TEMP. A temporary configuration is rejected even if its
            // scope would be writeable.
            return ((cytanor.config.Configuration.SCOPE_TEMP != ci.scope()) && ip.test(ci.scope()));
        }

        [LineNumberTable(new byte[] {
             159, 138, 162, 105, 100, 145, 104
         }), MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationApplicabilityChecker(FullConfigurationNameParser cfgNameParser)
        {
            // The parser is required because every call to parseIfCanRunWithThatConfig goes
            // through it.
            if (cfgNameParser == null)
            {
                string message = "cfgNameParser must not be null";
                java.lang.Throwable.__suppressFillInStackTrace__();
                throw new java.lang.IllegalArgumentException(message);
            }
            nameParser = cfgNameParser;
        }

        [LineNumberTable(new byte[] {
             159, 134, 162, 100, 145, 109
         }), Signature("(Ljava/lang/String;Ljava/util/function/IntPredicate;)Ljava/util/Optional<Lcom/solrivik/config/setup/ConfigInfo;>;"), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Optional parseIfCanRunWithThatConfig(string configFullName, IntPredicate isScopeWriteablePredicate)
        {
            // The predicate is checked before parsing, so a null predicate throws even when the
            // name could not be parsed.
            if (isScopeWriteablePredicate == null)
            {
                string message = "isScopeWriteablePredicate must not be null";
                java.lang.Throwable.__suppressFillInStackTrace__();
                throw new java.lang.IllegalArgumentException(message);
            }
            Predicate predicate = new ApplicablePredicate(isScopeWriteablePredicate);
            // Suppose the scope part maps to SCOPE_USER, the name is legal, and the predicate
            // accepts that scope code. The result is then Optional of ConfigInfo(SCOPE_USER,
            // name). The same name under the temporary scope, or a scope the predicate rejects,
            // gives empty. A null or malformed name gives empty from the parser, and filter never
            // runs.
            return this.nameParser.parseFullConfigName(configFullName).filter(predicate);
        }

        // Nested Types
        private sealed class ApplicablePredicate : Predicate
        {

            /// <summary>
            /// Adapts the caller's int test on scope codes into the object Predicate that
            /// Optional.filter expects. The and, negate and or methods only forward to the
            /// interface's default implementations.
            /// </summary>
            private readonly IntPredicate isScopeWriteable;

            internal ApplicablePredicate(IntPredicate b)
            {
                isScopeWriteable = b;
            }
            public bool test(object b)
            {
                return ConfigurationApplicabilityChecker.isApplicable(isScopeWriteable, (ConfigInfo)b);
            }

            [SpecialName]
            public Predicate and(Predicate b)
            {
                return Predicate.__DefaultMethods.and(this, b);
            }
            [SpecialName]
            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }
            [SpecialName]
            public Predicate or(Predicate b)
            {
                return Predicate.__DefaultMethods.or(this, b);
            }
        }
    }
}
