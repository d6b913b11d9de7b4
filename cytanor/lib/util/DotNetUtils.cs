/*
 * Finds out once, when the class is first used, whether the runtime uses a .NET toolkit, and
 * caches the answer for isDotNet.
 */
using java.awt;
using java.io;
using java.lang;
using java.net;
using javax.swing;

namespace cytanor.lib.util {

    public class DotNetUtils : Object {

        private static readonly bool DOTNET;

        public static bool isDotNet(){
            return DotNetUtils.DOTNET;
        }

        private DotNetUtils(){
        }

        static DotNetUtils(){
            // True when the class name of the default AWT toolkit starts with "cli", compared
            // ordinally.
            DotNetUtils.DOTNET = Object.instancehelper_getClass(Toolkit.getDefaultToolkit()).getName().StartsWith( "cli", System.StringComparison.Ordinal );
        }
    }
}
