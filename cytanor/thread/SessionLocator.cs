/*
 * Keeps the RunnableSession bound to each thread in one static ThreadLocal, created by the static
 * constructor. Sessions call put and remove when they bind to or leave a thread; getCurrent and
 * exists read the current thread's binding. getViaReflektion reads another thread's binding by
 * reaching into the ThreadLocal internals through reflection, and the two obsolete methods forward
 * to the session's own setThreadLocal and resetThreadLocal.
 */
using global::System;

namespace cytanor.thread
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class SessionLocator : global::java.lang.Object
    {

        /// <summary>
        /// Single shared instance; every static method goes through it, so its ThreadLocal is the
        /// one session slot per thread.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static global::cytanor.thread.SessionLocator instance;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/lang/ThreadLocal<Lcom/solrivik/thread/RunnableSession;>;")]
        private global::java.lang.ThreadLocal sessions;
        
        /// <summary>
        /// Caller identity passed to the reflective calls; built lazily by getCallerID.
        /// </summary>
        private static global::ikvm.@internal.CallerID callerID;
        /// <summary>
        /// Unlike getCurrent, this does not throw when no session is bound to the current thread.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(42)]
        public static bool exists()
        {
            return (instance.sessions.get() != null);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 169 })]
        public SessionLocator()
        {
            sessions = new global::java.lang.ThreadLocal();
        }
        
        /// <summary>
        /// Throws IllegalStateException instead of returning null, so getCurrent yields a bound
        /// session or an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 130, 114, 132, 145 })]
        [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        private global::cytanor.thread.RunnableSession getSession()
        {
            global::cytanor.thread.RunnableSession rs = (global::cytanor.thread.RunnableSession)this.sessions.get();
            if (rs == null)
            {
                string msg = "RunnableSession is null";
                throw new global::java.lang.IllegalStateException(msg);
            }
            return rs;
        }
        
        /// <summary>
        /// Null is rejected so a bound slot always holds a session; unbinding goes through
        /// removeSession instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 162, 100, 145, 111 })]
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" })]
        private void setSession(global::cytanor.thread.RunnableSession rs)
        {
            if (rs == null)
            {
                string msg = "RunnableSession is null";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
            this.sessions.set(rs);
        }
        
        /// <summary>
        /// Deletes this thread's entry rather than storing null, so exists then returns false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 66, 110 })]
        private void removeSession()
        {
            this.sessions.remove();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(34)]
        [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        public static global::cytanor.thread.RunnableSession getCurrent()
        {
            return instance.getSession();
        }
        
        /// <summary>
        /// Reads the session bound to another thread without running code on it: obtains that
        /// thread's ThreadLocalMap through ThreadLocal.getMap, looks up this locator's ThreadLocal
        /// with getEntry, and reads the entry's value field. Returns null when the thread has no
        /// map or no entry for the slot; reflection failures propagate as exceptions.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 130, 127, 5, 104, 127, 2, 103, 127,
															6, 104, 127, 2, 100, 120, 105, 180 })]
        [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
        public static global::cytanor.thread.RunnableSession getViaReflektion(global::java.lang.Thread thread)
        {
            global::java.lang.reflect.Method getMapMethod = global::ikvm.@internal.ClassLiteral<global::java.lang.ThreadLocal>.Value.getDeclaredMethod("getMap", new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<global::java.lang.Thread>.Value }, getCallerID());
            // setAccessible lifts the access check on the non-public getMap before invoking it;
            // the same is done for getEntry and the value field below.
            getMapMethod.setAccessible(true);
            object threadLocalMap = getMapMethod.invoke(instance.sessions, new object[] { thread }, getCallerID());
            if (threadLocalMap != null)
            {
                global::java.lang.reflect.Method getEntryMethod = global::java.lang.Object.instancehelper_getClass(threadLocalMap).getDeclaredMethod("getEntry", new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<global::java.lang.ThreadLocal>.Value }, getCallerID());
                getEntryMethod.setAccessible(true);
                object entry = getEntryMethod.invoke(threadLocalMap, new object[] { instance.sessions }, getCallerID());
                if (entry != null)
                {
                    global::java.lang.reflect.Field valueField = global::java.lang.Object.instancehelper_getClass(entry).getDeclaredField("value", getCallerID());
                    valueField.setAccessible(true);
                    return (global::cytanor.thread.RunnableSession)valueField.get(entry, getCallerID());
                }
            }
            return null;
        }
        
        /// <summary>
        /// setSession throws IllegalArgumentException for a null session.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 162, 110 })]
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" })]
        internal static void put(global::cytanor.thread.RunnableSession rs)
        {
            instance.setSession(rs);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 98, 109 })]
        internal static void remove()
        {
            instance.removeSession();
        }
        
        /// <summary>
        /// Marked obsolete; the session binds itself, including the SessionLocator slot, through
        /// setThreadLocal, which this just calls.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 98, 137 })]
        [global::System.Obsolete, global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        public static void putForCustomThread(global::cytanor.thread.RunnableSession session)
        {
            session.setThreadLocal();
        }
        
        /// <summary>
        /// Marked obsolete; forwards to resetThreadLocal, which removes the binding and the
        /// thread's SessionLocal values.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 102, 162, 137 })]
        [global::System.Obsolete, global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        public static void removeForCustomThread(global::cytanor.thread.RunnableSession session)
        {
            session.resetThreadLocal();
        }
        
        [global::IKVM.Attributes.LineNumberTable(22)]
        static SessionLocator()
        {
            instance = new global::cytanor.thread.SessionLocator();
        }
        
        /// <summary>
        /// Created on the first call and reused afterwards.
        /// </summary>
        internal static ikvm.@internal.CallerID getCallerID()
        {
            if (callerID == null)
            {
                callerID = new CallerIDImpl();
            }
            return callerID;
        }
        
        private sealed class CallerIDImpl : ikvm.@internal.CallerID
        {
            
            internal CallerIDImpl()
            {
            }
        }
    }
}
