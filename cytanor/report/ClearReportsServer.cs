using System;
using cytanor.config;
using cytanor.process;
using String=System.String;
using System.Runtime.CompilerServices;

namespace cytanor.report {

    public class ClearReportsServer : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClearReportsServer()
        {
        }

        /// <summary>
        /// Starts the ClearReports Server in a own JVM. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void main(String[] args)
        {
            // The system property takes priority; only when it is absent is the "Default" scope
            // name built.
            String config = java.lang.System.getProperty("clearreports.config");
            if (config == null)
            {
                config = ConfigurationManager.getScopeName(ConfigurationUtils.getDefaultConfigScope("Default")) + '/' + "Default";
            }
            // When ProcessStarter.start returns false, the server runs in this JVM instead, so
            // main always ends up starting it one way or the other.
            if (!ProcessStarter.start(ikvm.@internal.ClassLiteral<ClearReportsServer>.Value, args, config))
            {
                //if process isn't started, start the server directly in this JVM
                WebServerStarter.main(args);
            }
        }
    }
}
