/*
 * Carries one configuration change notice: the affected Configuration, whether it is the current
 * one, and a kind code taken from the TYPE constants. Only code in the same assembly can build
 * one, and the constructor rejects any code outside 0 to 6, so every event that reaches a reader
 * holds one of the seven kinds. The name and scope getters read through to the stored
 * configuration on each call instead of keeping their own values.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using cytanor.config;
using IKVM.Attributes;

namespace cytanor.config
{
    [SourceFile("ConfigurationChangeEvent.java")]
    public class ConfigurationChangeEvent : java.lang.Object
    {
        // Fields
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Configuration configuration;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool current;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int type;
        /// <summary>
        /// The constructor accepts exactly these seven values. Adding a new kind needs a new
        /// constant here and a matching test in the constructor's check.
        /// </summary>
        public const int TYPE_CHANGE = 0;
        public const int TYPE_CREATE = 1;
        public const int TYPE_MODIFY = 2;
        public const int TYPE_DELETE = 3;
        public const int TYPE_IMPORT = 4;
        public const int TYPE_COPY = 5;
        public const int TYPE_CLEAR = 6;

        // Methods
        [LineNumberTable(0x51)]
        public virtual Configuration getChangedConfiguration()
        {
            return configuration;
        }

        [LineNumberTable(0x72)]
        public virtual bool isCurrentConfiguration()
        {
            return this.current;
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            159, 127, 161, 67, 105, 104, 104, 104, 191, 34,
            159, 12
        })]
        internal ConfigurationChangeEvent(Configuration configuration, bool isCurrentConfiguration, int eventType)
        {
            this.configuration = configuration;
            this.current = isCurrentConfiguration;
            this.type = eventType;
            // Throws for any code that is not one of the seven constants. For example, eventType 7
            // or -1 throws IllegalArgumentException, and the offending number is appended to the
            // message. The fields are already assigned at that point, but the half-built object
            // never reaches the caller.
            if ((this.type != 0) && ((this.type != 2) && ((this.type != 4) && ((this.type != 3) && ((this.type != 1) && ((this.type != 5) && (this.type != 6)))))))
            {
                string message = new java.lang.StringBuilder().append("illegal type, must be one of the TYPE constants: ").append(this.type).toString();
                java.lang.Throwable.__suppressFillInStackTrace__();
                throw new java.lang.IllegalArgumentException(message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x5b)]
        public virtual string getChangedConfigurationName()
        {
            // Nothing is cached here. Each call asks the stored configuration again, so the result
            // follows what getName returns at that moment. The constructor does not check
            // configuration for null, so these calls need a non-null one.
            return configuration.getName();
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x68)]
        public virtual int getChangedConfigurationScope()
        {
            return configuration.getScope();
        }

        [LineNumberTable(0x83)]
        public virtual int getType()
        {
            return type;
        }
    }
}
