/*
 * The static constructor sets a JDK system property and then calls
 * CombinedProvider.getKeystoreType and LogManager.getConfigLogger, keeping neither result. bxm has
 * an empty body, so a call to it does nothing except make sure that static setup has run. In C#,
 * any first use of the class, including that call or the constructor, runs the static setup
 * exactly once.
 */
namespace cytanor.logging{

    using cytanor.http.security;
    
    using global::java.lang;

    using global::IKVM.Attributes;
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class StaticInit : global::java.lang.Object {
		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void bxm()
		{
		}

        
        [global::IKVM.Attributes.LineNumberTableAttribute(9)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StaticInit() {
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 139, 
            98, 145, 
            135, 103})]
        static StaticInit() {
            // Sets the process-wide JDK property that controls transparent NTLM authentication for
            // HTTP, limited here to trusted hosts.
            global::java.lang.System.setProperty("jdk.http.ntlm.transparentAuth", "trustedHosts");
            // Both calls run only for their side effects; their return values are discarded.
            global::cytanor.http.security.CombinedProvider.getKeystoreType();
            global::cytanor.logging.LogManager.getConfigLogger();
        }
    }
}
