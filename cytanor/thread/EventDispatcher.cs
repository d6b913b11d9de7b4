/*
 * Runs events one at a time, in the order they are dispatched, on the shared fork-join common
 * pool, optionally inside a privileged user-account scope. Each EventDispatcher owns a back end
 * that holds the queue, the listener array and a running flag. dispatchEvent appends to the queue,
 * and the QueuedEvent, PrivilegedEvent and ConsumerEvent wrappers carry each entry to execute and,
 * for consumers, to every listener. Each finished event submits the next, so at most one event
 * from a back end sits on the pool at a time. The back end is registered with ShutdownManager so
 * that pending events drain at shutdown.
 */
using System;

using cytanor.cache.shutdown;
using cytanor.usersandgroups.api.user;
using cytanor.thread.job.manager;
using Thread = java.lang.Thread;

namespace cytanor.thread
{
    [IKVM.Attributes.Signature("<LISTENER:Ljava/lang/Object;>Ljava/lang/Object;")]
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class EventDispatcher : java.lang.Object
    {
        /// <summary>
        /// ShutdownManager holds this back end, not the dispatcher, and the back end keeps no
        /// reference to its dispatcher, so the dispatcher can still be collected and finalized.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.Signature("Lcom/solrivik/thread/EventDispatcher$a<TLISTENER;>;")]
        private readonly EventDispatcherBackEnd backEnd;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 130, 65, 67, 105, 109, 108})]
        public EventDispatcher(bool runPrivileged)
        {
            bool flag = runPrivileged;
            this.backEnd = new EventDispatcherBackEnd(flag);
            // Registration makes onShutdown run at shutdown and wait for queued events. finalize
            // undoes it.
            ShutdownManager.add(this.backEnd);
            // Keeps this instance reachable up to this point, so its finalizer cannot run before
            // the back end has been registered.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queues the consumer without waiting. When its turn comes, on a pool thread and after
        /// every earlier queued event, it is applied to each listener registered at that moment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("(Ljava/util/function/Consumer<TLISTENER;>;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 119, 130, 111})]
        public virtual void dispatchEvent(java.util.function.Consumer @event)
        {
            this.backEnd.handleEvent(@event);
        }

        /// <summary>
        /// The back end rejects null with a NullPointerException. Registering the same listener
        /// twice makes it receive every event twice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("(TLISTENER;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 128, 162, 111})]
        public virtual void registerListener(object listener)
        {
            this.backEnd.addListener(listener);
        }

        /// <summary>
        /// Removes only one occurrence, and a listener that was never registered is ignored. A
        /// listener loop already in progress keeps the array it started with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("(TLISTENER;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 125, 66, 111})]
        public virtual void unregisterListener(object listener)
        {
            this.backEnd.removeListener(listener);
        }

        /// <summary>
        /// Defaults to privileged execution, so queued events run inside a privileged user-account
        /// scope.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 132, 66, 104})]
        public EventDispatcher() : this(true)
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queues a plain task that runs once, not once per listener, in the same FIFO sequence as
        /// consumer events.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 109, 66, 111})]
        public virtual void dispatchEvent(java.lang.Runnable @event)
        {
            this.backEnd.handleEvent(@event);
        }

        /// <summary>
        /// Applies the consumer to each listener on the calling thread before returning. It skips
        /// the queue, so it can run ahead of or alongside queued events, and it uses no privileged
        /// scope. An exception from a listener reaches the caller and the remaining listeners are
        /// skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("(Ljava/util/function/Consumer<TLISTENER;>;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 112, 66, 111})]
        public virtual void dispatchEventAndWait(java.util.function.Consumer @event)
        {
            this.backEnd.handleEventAndWait(@event);
        }

        /// <summary>
        /// Deregisters the back end when this dispatcher is collected. Events already queued are
        /// not cancelled, but shutdown no longer waits for them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[]{"java.lang.Throwable"})]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 107, 66, 110})]
        protected override void finalize()
        {
            ShutdownManager.remove(this.backEnd);
        }

        /// <summary>
        /// Holds all dispatch state. The queue object doubles as the lock that guards both the
        /// queue and every replacement of the listener array.
        /// </summary>
        [IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.Signature("<LISTENER:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/cache/shutdown/ShutdownFinalizer;")]
        [IKVM.Attributes.Implements(new string[]{"cytanor.cache.shutdown.ShutdownFinalizer"})]
        internal class EventDispatcherBackEnd : java.lang.Object, ShutdownFinalizer, java.lang.Comparable
        {
            // True from the moment a drain chain starts until processNext finds the queue empty.
            // The compare-and-set in startIfIdle lets only one chain exist at a time.
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private readonly java.util.concurrent.atomic.AtomicBoolean running;

            // FIFO of pending events, read and written only while holding its own monitor.
            // Consumer events are added already wrapped as ConsumerEvent.
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            [IKVM.Attributes.Signature("Ljava/util/Queue<Ljava/lang/Runnable;>;")]
            private readonly java.util.Queue queue;

            // Copy-on-write, starting empty. add and remove build a new array instead of changing
            // this one, so a loop over an array read earlier is never disturbed.
            [IKVM.Attributes.Signature("[TLISTENER;")]
            private object[] listeners;

            // Fixed at construction. It decides whether execute wraps each queued event in a
            // privileged user-account scope.
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private readonly bool privileged;

            [System.Runtime.CompilerServices.SpecialName]
            private static ikvm.@internal.CallerID callerId;

            // Only the caller that flips running from false to true starts processing. If a chain
            // is already active, the event just added will be reached by that chain.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 72, 98, 112, 137})]
            private void startIfIdle()
            {
                if (this.running.compareAndSet(false, true))
                    this.processNext();
            }

            // Adding and starting happen under the same lock that processNext holds while it polls
            // and resets running. So an event cannot slip in after the queue was found empty but
            // before running went false, and then be left unprocessed.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 75, 130, 110, 110, 103, 112})]
            internal virtual void handleEvent(java.lang.Runnable r)
            {
                java.util.Queue monitor;
                System.Threading.Monitor.Enter(monitor = this.queue);
                try
                {
                    this.queue.add(r);
                    this.startIfIdle();
                }
                finally
                {
                    System.Threading.Monitor.Exit(monitor);
                }
            }

            // Takes one event and hands it to the pool. The next call comes from runEvent once
            // that event finishes. Example: with A and B queued, A runs, then B is polled and
            // submitted, then a poll returns null and running goes back to false.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 70, 162, 110, 114, 132, 109, 137, 119, 247, 83})]
            private void processNext()
            {
                java.util.Queue monitor;
                System.Threading.Monitor.Enter(monitor = this.queue);
                java.lang.Runnable r;
                try
                {
                    r = (java.lang.Runnable) this.queue.poll();
                    if (r == null)
                    {
                        this.running.set(false);
                        return;
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(monitor);
                }

                // The event itself always runs on a pool thread, never on the thread that
                // dispatched it.
                java.util.concurrent.ForkJoinPool.commonPool().execute(new QueuedEvent(this, r));
            }

            // Runs the event through AccessController.doPrivileged with this class's caller id,
            // then continues the chain. Because execute catches and logs exceptions, a failing
            // event does not stop later events.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Synthetic)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 67, 66, 248, 80, 105})]
            private void runEvent(java.lang.Runnable r)
            {
                java.security.AccessController.doPrivileged(new PrivilegedEvent(this, r), getCallerId());
                this.processNext();
            }

            // Reads the array reference once, so listeners added or removed during the loop do not
            // affect this pass. With no listeners it does nothing.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Signature("(Ljava/util/function/Consumer<TLISTENER;>;)V")]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 79, 162, 104, 113, 41, 167})]
            internal virtual void handleEventAndWait(java.util.function.Consumer c)
            {
                object[] current = this.listeners;
                foreach (object listener in current)
                    c.accept(listener);
            }

            // Returns null only to satisfy PrivilegedAction. Exceptions from the event are logged
            // with their message and then with the exception itself, and are not rethrown.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Synthetic)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 67, 130, 140, 39, 131, 127, 0, 255, 160, 67, 61, 191, 18, 159, 121, 251, 69, 227, 61, 99, 127, 12, 141})]
            private object execute(java.lang.Runnable r)
            {
                try
                {
                    if (this.privileged)
                    {
                        // The scope is closed in finally, so it is released even when the event
                        // throws. The exception then reaches the outer catch.
                        UserAccountScope scope = UserAccountScope.createPrivileged();
                        try
                        {
                            r.run();
                        }
                        finally
                        {
                            if (scope != null)
                                scope.close();
                        }
                    }
                    else
                        r.run();
                }
                catch (System.Exception ex)
                {
                    JobManager.LOGGER.error(new java.lang.StringBuilder().append("Exception in Event: ").append(java.lang.Throwable.instancehelper_getMessage(ex)).toString());
                    JobManager.LOGGER.error(ex);
                }
                return null;
            }

            // Lets queued ConsumerEvents reach the listeners through the same loop that
            // dispatchEventAndWait uses.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Synthetic)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 85, 66, 106})]
            private void notifyListeners(java.util.function.Consumer c)
            {
                this.handleEventAndWait(c);
            }

            // The back end starts idle, with an empty queue and no listeners.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 102, 129, 67, 233, 51, 141, 140, 242, 74, 104})]
            internal EventDispatcherBackEnd(bool b)
            {
                int num = b ? 1 : 0;
                this.running = new java.util.concurrent.atomic.AtomicBoolean(false);
                this.queue = new java.util.ArrayDeque();
                this.listeners = new object[0];
                this.privileged = num != 0;
            }

            // Starts a drain if none is running, then blocks until running is false, waiting up to
            // ten seconds per round for the common pool to go quiet. A queue that keeps refilling,
            // or an event that never ends, keeps this call waiting.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 100, 162, 103, 110, 150})]
            public virtual void onShutdown()
            {
                this.startIfIdle();
                while (this.running.get())
                    java.util.concurrent.ForkJoinPool.commonPool().awaitQuiescence(10L, java.util.concurrent.TimeUnit.SECONDS);
            }

            // Builds a new array with the listener appended. The lock stops two concurrent adds or
            // removes from losing each other's change.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Signature("(TLISTENER;)V")]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 97, 162, 109, 110, 119, 105, 114, 112})]
            internal virtual void addListener(object obj)
            {
                java.util.Objects.requireNonNull(obj, "listener must not be null");
                java.util.Queue monitor;
                System.Threading.Monitor.Enter(monitor = this.queue);
                try
                {
                    java.util.ArrayList list = new java.util.ArrayList(java.util.Arrays.asList(this.listeners));
                    list.add(obj);
                    this.listeners = list.toArray();
                }
                finally
                {
                    System.Threading.Monitor.Exit(monitor);
                }
            }

            // ArrayList.remove drops only the first equal element. The array is replaced even when
            // nothing matched.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Signature("(TLISTENER;)V")]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 93, 98, 110, 119, 105, 114, 112})]
            internal virtual void removeListener(object obj)
            {
                java.util.Queue monitor;
                System.Threading.Monitor.Enter(monitor = this.queue);
                try
                {
                    java.util.ArrayList list = new java.util.ArrayList(java.util.Arrays.asList(this.listeners));
                    list.remove(obj);
                    this.listeners = list.toArray();
                }
                finally
                {
                    System.Threading.Monitor.Exit(monitor);
                }
            }

            // Wraps the consumer so it is queued like any other event and applied to the listeners
            // when its turn comes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.Signature("(Ljava/util/function/Consumer<TLISTENER;>;)V")]
            [IKVM.Attributes.LineNumberTable(new byte[]{159, 86, 162, 181})]
            internal virtual void handleEvent(java.util.function.Consumer c)
            {
                this.handleEvent(new ConsumerEvent(this, c));
            }

            // Shutdown ordering comes from the ShutdownFinalizer default methods. This class sets
            // no order of its own.
            public virtual int compareTo(object other) => ShutdownFinalizer.__DefaultMethods.compareTo(this, other);

            public virtual int order() => ShutdownFinalizer.__DefaultMethods.order(this);

            public virtual int compareTo(ShutdownFinalizer other) => ShutdownFinalizer.__DefaultMethods.compareTo(this, other);

            // Created on first use and reused afterwards. It is the caller id that runEvent passes
            // to doPrivileged.
            internal static ikvm.@internal.CallerID getCallerId()
            {
                if (callerId == null)
                    callerId = new EventCallerId();
                return callerId;
            }

            int System.IComparable.CompareTo(object other) => this.compareTo(other);

            internal sealed class ConsumerEvent : java.lang.Runnable
            {
                private readonly EventDispatcherBackEnd owner;
                private readonly java.util.function.Consumer consumer;

                internal ConsumerEvent(EventDispatcherBackEnd owner, java.util.function.Consumer consumer)
                {
                    this.owner = owner;
                    this.consumer = consumer;
                }

                public void run() => this.owner.notifyListeners(this.consumer);
            }

            // The task submitted to the pool. Running it executes the event and then schedules the
            // next one.
            internal sealed class QueuedEvent : java.lang.Runnable
            {
                private readonly EventDispatcherBackEnd owner;
                private readonly java.lang.Runnable runnable;

                internal QueuedEvent(EventDispatcherBackEnd owner, java.lang.Runnable runnable)
                {
                    this.owner = owner;
                    this.runnable = runnable;
                }

                public void run() => this.owner.runEvent(this.runnable);
            }

            // Connects doPrivileged to execute, so the event runs inside the privileged action.
            internal sealed class PrivilegedEvent : java.security.PrivilegedAction
            {
                private readonly EventDispatcherBackEnd owner;
                private readonly java.lang.Runnable runnable;

                internal PrivilegedEvent(EventDispatcherBackEnd owner, java.lang.Runnable runnable)
                {
                    this.owner = owner;
                    this.runnable = runnable;
                }

                public object run() => this.owner.execute(this.runnable);
            }

            internal sealed class EventCallerId : ikvm.@internal.CallerID
            {
                internal EventCallerId()
                {
                }
            }
        }
    }
}
