/*
 * Holds a single flag saying whether the configuration view shows advanced settings; it starts
 * false until setAdvanced is called.
 */
using System;

namespace cytanor.plugin.help
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::cytanor.annotations.JsonDataAttribute(new object[] {
        (byte)64, 
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class ConfigViewConfig : global::java.lang.Object
    {
        private bool advanced;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(16)]
        public ConfigViewConfig()
        {
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 131, 129, 67, 104 })]
        public virtual void setAdvanced(bool advanced)
        {
            // The detour through an int stores exactly the boolean that was passed in.
            int a = advanced ? 1 : 0;
            this.advanced = a != 0;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(37)]
        public virtual bool isAdvanced()
        {
            return this.advanced;
        }
    }
}
