/*
 * Detects once, when the class is first initialized, whether the JVM was started with a JDWP debug
 * agent or with remote JMX enabled. The result is cached and exposed through the DEBUG property. A
 * debugger attached later is not reflected.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class DebugUtils : global::java.lang.Object
    {
        /// <summary>
        /// Written only by the static constructor; every read through DEBUG returns this one cached
        /// value for the life of the class.
        /// </summary>
        internal static bool debugMode;

        /// <summary>
        /// Returns true if the debug mode is activated. This occure if a debugger
        /// is attached or a JMX connection is opened. This only checks the start
        /// arguments not the runtime status.
        /// 
        /// </summary>
        /// <returns>
        /// true if the debug mode is activated
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool isDebugMode()
        {
            // Scans the JVM's startup input arguments in order and stops at the first match; a
            // list holding neither option yields false.
            global::java.lang.management.RuntimeMXBean runtime = global::java.lang.management.ManagementFactory.getRuntimeMXBean();
            global::java.util.Iterator arguments = runtime.getInputArguments().iterator();
            while (arguments.hasNext())
            {
                string argument = (string)arguments.next();
                if (argument.StartsWith("-agentlib:jdwp=", StringComparison.Ordinal) || argument.StartsWith("-Dcom.sun.management.jmxremote", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugUtils()
        {
        }
        
        static DebugUtils()
        {
            debugMode = isDebugMode();
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static bool DEBUG
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                return debugMode;
            }
        }
    }
}
