/*
 * Runs each submitted command on a sub-thread started through the shared default thread pool,
 * attaching a session obtained from the factory given at construction, so that code written
 * against the standard Executor interface can use that pool.
 */
using cytanor.error;
using cytanor.logging;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.thread
{
    [SourceFile("SourceFile")]
    public class CorePoolExecutor : java.lang.Object, java.util.concurrent.Executor
    {
        /// <summary>
        /// Fixed at construction and asked for a session again on every execute call.
        /// </summary>
        private RunnableSessionFactory sessionFactory;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 98, 105, 104 })]
        public CorePoolExecutor(RunnableSessionFactory sessionFactory)
        {
            this.sessionFactory = sessionFactory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 136, 162, 120 })]
        public virtual void execute(java.lang.Runnable command)
        {
            // getOrCreateSession is called per command, not once per executor.
            ThreadPool.DEFAULT.startSubThread(command, sessionFactory.getOrCreateSession());
        }
    }
}
