/*
 * Base for timer tasks: subclasses put their work in runImpl, and run calls it and logs any
 * exception. This matters because an uncaught exception from a java.util.Timer task ends that
 * timer's thread, which would stop every task sharing DefaultTimer.
 */
using cytanor.error;
using cytanor.logging;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.thread.timer
{
    [SourceFile("SourceFile")]
    public abstract class DefaultTimerTask : java.util.TimerTask
    {
        [Throws(new string[] {
      "java.lang.Throwable"})]
        public abstract void runImpl();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(12)]
        public DefaultTimerTask()
        {
        }

        /// <summary>
        /// Sealed so subclasses cannot bypass the exception guard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 137, 66, 185, 3, 98, 140
        })]
        public sealed override void run()
        {
            try
            {
                this.runImpl();
            }
            catch (Exception ex)
            {
                // Turns the caught .NET exception into its Java form before it is handed to the
                // logger.
                Exception exception = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                LogManager.getApplicationLogger().error(exception);
            }
        }
    }
}
