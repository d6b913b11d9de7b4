/*
 * Pairs a configuration scope code with a configuration name. Both values are set once in the
 * constructor and afterwards only read through scope() and name(). Nothing is validated here, so
 * checks on the scope range or on a null name are left to the code that builds the pair.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;
using java;
using IKVM.Attributes;

namespace cytanor.config.setup
{
    [SourceFile("ConfigInfo.java")]
    public class ConfigInfo : java.lang.Object
    {
        // Fields
        private int configScope;
        private string configName;

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
             159, 139, 162, 105, 104, 104
         })]
        public ConfigInfo(int scope, string name)
        {
            configScope = scope;
            this.configName = name;
        }

        [LineNumberTable(0x18)]
        public virtual int scope()
        {
            return configScope;
        }

        [LineNumberTable(0x1f)]
        public virtual string name()
        {
            return this.configName;
        }
    }
}
