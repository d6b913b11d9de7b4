/*
 * Gives the whole program one shared java.util.Timer, created eagerly when the class loads, and
 * forwards scheduling calls to it. Because every task runs on that one timer thread, a slow task
 * delays the rest; only DefaultTimerTask instances are accepted.
 */
using cytanor.error;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.thread.timer
{
    [SourceFile("SourceFile")]
    public class DefaultTimer : java.lang.Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static DefaultTimer instance;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.util.Timer timer;

        [LineNumberTable(31)]
        public static DefaultTimer getInstance()
        {
            // Never null after class initialisation, because the static constructor builds it.
            return DefaultTimer.instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 129, 130, 113
        })]
        public virtual void schedule(DefaultTimerTask task, long delay, long period)
        {
            this.timer.schedule(task, delay, period);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 137, 98, 233, 59, 242, 71
        })]
        private DefaultTimer()
        {
            // The true flag makes the timer thread a daemon, so it does not keep the process alive
            // on its own.
            this.timer = new java.util.Timer("Default Timer", true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 132, 130, 112
        })]
        public virtual void schedule(DefaultTimerTask task, java.util.Date time)
        {
            this.timer.schedule(task, time);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 126, 130, 113
        })]
        public virtual void scheduleAtFixedRate(DefaultTimerTask task, long delay, long period)
        {
            this.timer.scheduleAtFixedRate(task, delay, period);
        }

        [LineNumberTable(14)]
        static DefaultTimer()
        {
            DefaultTimer.instance = new DefaultTimer();
        }
    }
}
