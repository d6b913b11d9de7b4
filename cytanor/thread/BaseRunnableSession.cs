/*
 * Carries a creating thread's client locale, log ID and SessionLocal values over to the thread
 * that later runs the work. The constructor captures them through copyThreadLocal; the executing
 * thread then calls setThreadLocal before the work and resetThreadLocal after it, which also binds
 * and unbinds this object in SessionLocator.
 */
using global::System;

namespace cytanor.thread
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class BaseRunnableSession : global::java.lang.Object, global::cytanor.thread.RunnableSession
    {

        private global::java.util.Locale locale;
        protected internal string logID;
        /// <summary>
        /// Copied holders for each SessionLocal registered at construction; setThreadLocal hands
        /// these same holder objects to the executing thread.
        /// </summary>
        private global::cytanor.thread.SessionLocal.Snapshot sessionValues;
        /// <summary>
        /// Runs inside the constructor, so all three values come from the constructing thread, not
        /// from the thread that later executes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 162, 108, 108, 108 })]
        protected internal virtual void copyThreadLocal()
        {
            this.locale = global::cytanor.http.servlet.ClientLocale.getThreadLocale();
            this.logID = global::cytanor.logging.LogID.getID();
            this.sessionValues = global::cytanor.thread.SessionLocal.snapshot();
        }

        /// <summary>
        /// Reads the captured snapshot rather than the current thread, so it answers on any thread
        /// and returns null for a key created after construction. Because the snapshot's holders
        /// are shared after setThreadLocal, a set on the executing thread shows up here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(68)]
        [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/thread/SessionLocal<TT;>;)TT;")]
        public virtual object getSessionValue(global::cytanor.thread.SessionLocal key)
        {
            return this.sessionValues.getValue(key);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 130, 105, 105 })]
        public BaseRunnableSession()
        {
            this.copyThreadLocal();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 98, 103, 108, 108, 110 })]
        public virtual void setThreadLocal()
        {
            global::cytanor.thread.SessionLocator.put(this);
            global::cytanor.http.servlet.ClientLocale.setThreadLocale(this.locale);
            global::cytanor.logging.LogID.setID(this.logID);
            global::cytanor.thread.SessionLocal.restore(this.sessionValues);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 66, 102, 104 })]
        public virtual void resetThreadLocal()
        {
            // Only the session binding and SessionLocal values are cleared; the locale and log ID
            // set by setThreadLocal stay on the thread.
            global::cytanor.thread.SessionLocator.remove();
            global::cytanor.thread.SessionLocal.allRemoveThreadFromSession();
        }
    }
}
