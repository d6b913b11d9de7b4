/*
 * Serves as the program's entry point: it passes an optional first command-line argument to the
 * init call on the server plugin manager's singleton.
 */
using System;

using cytanor.plugin;

namespace cytanor
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class Start : java.lang.Object
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(8)]
        public Start()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 138, 66, 108, 110})]
        public static void main(System.String[] args)
        {
            // With no arguments, init receives null. Any arguments after the first are ignored.
            System.String text = args.Length != 0 ? args[0] : null;
            cytanor.plugin.ServerPluginManager.getInstance().init(text);
        }
    }
}
