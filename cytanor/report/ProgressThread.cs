/*
 * Base for a thread whose progress can be shown: subclasses supply the current value through
 * getValue, while the range defaults to 0 through 100 and the title and message default to fixed
 * texts that subclasses may override.
 */
using System.Runtime.CompilerServices;

namespace cytanor.report {

    public abstract class ProgressThread : java.lang.Thread {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static void EnsureInitialized ()
        {
        }
        
        public virtual int getMaximum()
        {
            return 100;
        }
        
        public virtual string getMessage()
        {
            return "please wait";
        }
        
        public virtual int getMinimum()
        {
            return 0;
        }
        
        public abstract int getValue();

        public virtual string getTitle()
        {
            return "Progress...";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgressThread ()
        {
        }
    }
}
