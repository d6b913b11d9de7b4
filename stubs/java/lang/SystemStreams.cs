// Stand-in for java.lang.System's security manager slot.
namespace java.lang
{
    public sealed partial class System
    {
        private static volatile SecurityManager security;

        public static SecurityManager getSecurityManager() => security;
        public static void setSecurityManager(SecurityManager s) { security = s; }
    }
}
