/*
 * Wraps a Job so the job manager can drive it through its lifecycle, and tracks its state, weight,
 * timing, owning user, client address and parent and sub-job links. The manager calls the on*
 * callbacks (onStarting, onStart, onPausing, onPaused, onTerminating, onTerminate, onFinish,
 * onFailed). Each one sets the state and then hands Runnable notifiers to a static EventDispatcher
 * shared by all instances, instead of calling listeners directly. The public future is a JobFuture
 * holding two futures: a completionFuture that feeds the manager's callback, and a delegate future
 * that callers chain on. The completion handler calls completeCallback with no null check, so
 * setJobManagerInternal is expected to run before the future completes.
 */
using System;
using System.Runtime.CompilerServices;
using java.util.concurrent;

namespace cytanor.thread.job.manager
{
    public class ManageableJob : Object
    {
		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void staticInit()
		{
		}

        /// <summary>
        /// Divisor applied by weight() and estimatedMemory() while the job has sub-jobs. For
        /// example, a weight of 500 with one sub-job reports 50.
        /// </summary>
        private const int RUNNING_TO_IDLE_FACTOR = 10;

        /// <summary>
        /// Shared by all instances and created in the static constructor. Status, finish, fail,
        /// terminate and job-done notifications are wrapped in Runnables and handed to it in the
        /// order the callbacks run.
        /// </summary>
        private static readonly EventDispatcher eventDispatcher;

        private readonly Job wrappedJob;

        private readonly string jobUuid;

        /// <summary>
        /// Raw weight, held within 0..JobManager.MAX_WEIGHT by setWeight. weight() may report a
        /// reduced figure.
        /// </summary>
        private int jobWeight;

        /// <summary>
        /// Lifecycle state. The constructor sets it to READY and after that only setState changes
        /// it, from the on* callbacks. It is read and written without the instance lock.
        /// </summary>
        private ManageableJobState state;

        private readonly long submitTime;

        /// <summary>
        /// Stays -1 until markStarted runs from onStart. startTime() turns -1 into an empty
        /// Optional.
        /// </summary>
        private long startTimeMillis;

        /// <summary>
        /// Stays null when the job's session is not a BaseRunnableSession. In that case
        /// completeWithResult completes the future without a user scope.
        /// </summary>
        private cytanor.id.GUID userAccountId;

        private readonly string clientIp;

        private JobManagerCompleteCallback completeCallback;

        /// <summary>
        /// Null when no pause is in progress. onPausing sets it to RUNNING, pauseFinishedWith
        /// stores the pause's outcome, and onPaused resets it to null.
        /// </summary>
        private ThreadState pauseState;

        /// <summary>
        /// onStart sets it to RUNNING, callFinishedWith records the call's outcome, and onPaused
        /// clears it to null.
        /// </summary>
        private ThreadState callState;

        private object resultOfCallWhilePausing;

        /// <summary>
        /// Last zero-based queue index sent in a status change, or -1 when the job is not waiting.
        /// It lets duplicate position events be skipped, and onPaused re-sends it.
        /// </summary>
        private int waitingPosition;

        private TerminatedBy terminatedBy;

        /// <summary>
        /// Static copy-on-write list, so notifyJobDoneListeners iterates a snapshot while listeners
        /// are added or removed concurrently.
        /// </summary>
        internal static readonly java.util.List jobDoneListeners;

        private ManageableJob parentJob;

        private JobFuture future;

        /// <summary>
        /// Writes happen under the instance lock in addSubJob and removeSubJob, and getSubJobs
        /// copies under it. weight(), estimatedMemory() and hasSubJobs() read the size without the
        /// lock.
        /// </summary>
        private java.util.List subJobs;

        /// <summary>
        /// Recorded by onStarting so hardKill can cancel it. It is null until that callback runs,
        /// and the same holds for the pause and terminate work below.
        /// </summary>
        private ThreadPool.Work mainWork;

        private ThreadPool.Work terminateWork;

        private ThreadPool.Work pauseWork;

        public virtual string getClientIp()
        {
            return clientIp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual java.util.List getSubJobs()
        {
            // Returns a copy taken under the lock, so callers can iterate it while sub-jobs are
            // added or removed.
            return new java.util.ArrayList(subJobs);
        }

        public virtual Job job()
        {
            return wrappedJob;
        }

        public virtual ManageableJobState manageableJobState()
        {
            return state;
        }

        public virtual java.util.Optional startTime()
        {
            // -1 is the marker for "not started"; any other value is wrapped as a Long.
            return startTimeMillis != -1L ? java.util.Optional.of(java.lang.Long.valueOf(startTimeMillis)) : java.util.Optional.empty();
        }

        public virtual long submitDate()
        {
            return submitTime;
        }

        public virtual cytanor.id.GUID userAccountID()
        {
            return userAccountId;
        }

        public virtual string uuid()
        {
            return jobUuid;
        }

        private void markStarted()
        {
            startTimeMillis = java.lang.System.currentTimeMillis();
        }

        private void sendStatusChange(int position)
        {
            // The position is stored before dispatching so later comparisons use it. The state is
            // captured now, so the queued notifier reports this state even if another callback
            // changes it before the dispatcher runs.
            waitingPosition = position;
            ManageableJobState currentState = state;
            eventDispatcher.dispatchEvent(new StatusChangeNotifier(this, currentState, position));
        }

        private static void notifyJobDoneListeners(JobInfo info)
        {
            // Each listener is called inside its own try block. If one listener throws, its
            // exception is logged and the remaining listeners still run.
            java.util.Iterator iterator = jobDoneListeners.iterator();
            while (iterator.hasNext())
            {
                JobDoneListener listener = (JobDoneListener)iterator.next();
                try
                {
                    listener.jobDone(info);
                }
                catch (Exception ex)
                {
                    JobManager.LOGGER.error("JobDoneListener threw exception:");
                    JobManager.LOGGER.error(ex);
                }
            }
        }

        private void setState(ManageableJobState newState)
        {
            state = newState;
        }

        private void fireStateChanged(ManageableJobState newState, int position)
        {
            // Exceptions from the job's own listener are logged here and not rethrown, so they
            // never escape the dispatcher's Runnable.
            try
            {
                if (JobManager.LOGGER.isDebug())
                {
                    // Positions are zero-based internally but shifted by one for the log and the
                    // listener. -1 ("not waiting") becomes 0, and queue index 0 becomes 1.
                    JobManager.LOGGER.debug(java.lang.String.format("State for %s is %s (%d)", new object[] { wrappedJob.name(), newState.toString(), java.lang.Integer.valueOf(position + 1) }));
                }
                wrappedJob.jobStateChanged(newState, position + 1);
            }
            catch (Exception ex)
            {
                JobManager.LOGGER.error("Job StatusChangeListener threw exception:");
                JobManager.LOGGER.error(ex);
            }
        }

        private void completeWithResult(object result)
        {
            // When an owning user is known, completion runs inside that user's UserAccountScope.
            // Dependents already registered on the futures run synchronously on this thread during
            // complete, so they see that scope.
            if (userAccountId != null)
            {
                cytanor.usersandgroups.api.user.UserAccountScope scope = cytanor.usersandgroups.api.user.UserAccountScope.create(userAccountId);
                try
                {
                    future.complete(result);
                }
                finally
                {
                    // The scope is closed in finally, so it is released even if completing the
                    // future or one of its dependents throws.
                    if (scope != null)
                    {
                        scope.close();
                    }
                }
            }
            else
            {
                future.complete(result);
            }
        }

        private void onFutureCompleted(object result, Exception error)
        {
            // Reached through CompletionHandler when completionFuture finishes, fails or is
            // cancelled. The error is null on success and the result is null on failure.
            completeCallback.whenComplete(result, error);
        }

        private void dispatchJobDone(Exception error)
        {
            // The JobInfo is built when dispatch is requested, not when the listener runs, and
            // carries the error (null for finish and terminate).
            JobInfo info = JobInfo.from(this, error);
            eventDispatcher.dispatchEvent(new JobDoneNotifier(info));
        }

        private void dispatchJobDone()
        {
            dispatchJobDone(null);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void addSubJob(ManageableJob subJob)
        {
            // The contains check keeps the list free of duplicates. setParentJob is then called
            // either way; since the parent already matches, it returns without calling back, which
            // ends the mutual recursion.
            if (!subJobs.contains(subJob))
            {
                subJobs.add(subJob);
            }
            subJob.setParentJob(this);
        }

        private void failFuture(Exception error)
        {
            future.completeExceptionally(error);
        }

        private void cancelFuture()
        {
            // Both futures are cancelled without interrupting. completionFuture goes first, so the
            // manager's callback receives the cancellation before the delegate's dependents do.
            future.completionFuture.cancel(false);
            future.delegateFuture.cancel(false);
        }

        public virtual void setParentJob(ManageableJob parentJob)
        {
            // Trace: setParentJob(p) sees a change, stores p and calls p.addSubJob(this). That
            // adds this job and calls setParentJob(p) again, which sees no change and stops.
            bool changed = parentJob != this.parentJob;
            this.parentJob = parentJob;
            if (changed)
            {
                parentJob.addSubJob(this);
            }
        }

        public virtual void setWeight(int weight)
        {
            // An out-of-range weight throws IllegalArgumentException and leaves the stored weight
            // unchanged. The constructor's call can therefore abort construction.
            if (weight < 0)
            {
                throw new java.lang.IllegalArgumentException("weight must not be negative");
            }
            if (weight > JobManager.MAX_WEIGHT)
            {
                throw new java.lang.IllegalArgumentException("weight must not be greater than 1000");
            }
            jobWeight = weight;
        }

        internal ManageableJob(Job job, int defaultWeight)
        {
            // Defaults are set before setWeight, which may throw, and before the future is built.
            // JobStore.add runs last, so only fully constructed jobs are registered.
            startTimeMillis = -1L;
            pauseState = null;
            callState = null;
            waitingPosition = -1;
            subJobs = new java.util.ArrayList();
            state = ManageableJobState.READY;
            wrappedJob = job;
            setWeight(defaultWeight);
            submitTime = java.lang.System.currentTimeMillis();
            jobUuid = java.util.UUID.randomUUID().toString();
            // JobSessionFactory lets the thread-pool future obtain the job's own session.
            future = new JobFuture(this, new ThreadPoolCompletableFuture(new JobSessionFactory(job)));
            // Only completionFuture carries the manager's handler. Callers' chained stages attach
            // to the delegate through JobFuture's overrides.
            future.completionFuture.whenComplete(new CompletionHandler(this));
            RunnableSession session = job.getSession();
            if (session is BaseRunnableSession)
            {
                // The owning user is resolved from the session at construction time, on the
                // submitting thread.
                userAccountId = cytanor.usersandgroups.api.user.UserManager.getInstance().getCurrentUserAccountID((BaseRunnableSession)session);
            }
            clientIp = job.clientAddress();
            JobStore.add(job);
        }

        public virtual void setJobManagerInternal(JobManagerCompleteCallback jobManagerInternal)
        {
            completeCallback = jobManagerInternal;
        }

        public virtual int weight()
        {
            // For example, jobWeight 300 gives 300 with no sub-jobs and 30 with any. The division
            // is integer, so a weight below 10 reports 0.
            return subJobs.size() <= 0 ? jobWeight : jobWeight / RUNNING_TO_IDLE_FACTOR;
        }

        public virtual void setTerminatedBy(TerminatedBy terminatedBy)
        {
            this.terminatedBy = terminatedBy;
        }

        public virtual TerminatedBy getTerminatedBy()
        {
            return terminatedBy;
        }

        public virtual bool @is(ManageableJobState manageableJobState)
        {
            // equals is called on state, which the constructor sets to READY.
            return state.equals(manageableJobState);
        }

        public virtual void onStart()
        {
            // Order: state STARTED, start time, callState RUNNING, then a status event with -1
            // (not waiting). The log records the queue wait, measured as now minus submitTime.
            setState(ManageableJobState.STARTED);
            markStarted();
            callState = ManageableJob.ThreadState.RUNNING;
            sendStatusChange(-1);
            JobManagerEventLog.JobStart.log(this, new object[] { java.lang.Long.valueOf(java.lang.System.currentTimeMillis() - submitTime) });
        }

        public virtual void onStarting(ThreadPool.Work threadPoolWork)
        {
            mainWork = threadPoolWork;
            // Progress is reset to 0 through the JobStore entry registered in the constructor,
            // before the state becomes STARTING.
            JobStore.get(wrappedJob).getJobProgressUpdater().updateProgress(0);
            setState(ManageableJobState.STARTING);
            sendStatusChange(-1);
            JobManagerEventLog.JobQueued.log(this, new object[0]);
        }

        public virtual void onFailed(Exception exception)
        {
            // The fail notifier is queued before the status and job-done events. The futures fail
            // before job-done listeners run, provided the dispatcher runs Runnables in the order
            // received.
            setState(ManageableJobState.FAILED);
            eventDispatcher.dispatchEvent(new FailNotifier(this, exception));
            sendStatusChange(-1);
            dispatchJobDone(exception);
            JobManagerEventLog.JobFailed.log(this, new object[] { cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(exception) });
        }

        public virtual void onPaused()
        {
            // Clears both call and pause outcomes, then re-sends the stored queue position, so
            // listeners see the job as waiting again.
            setState(ManageableJobState.PAUSED);
            callState = null;
            pauseState = null;
            sendStatusChange(waitingPosition);
            JobManagerEventLog.JobPaused.log(this, new object[0]);
        }

        public virtual void onPausing(ThreadPool.Work pauseWork)
        {
            this.pauseWork = pauseWork;
            setState(ManageableJobState.PAUSING);
            pauseState = ManageableJob.ThreadState.RUNNING;
            sendStatusChange(-1);
        }

        public virtual CompletableFuture completableFuture()
        {
            return future;
        }

        public virtual void onFinish(object result)
        {
            // The finish notifier is queued first, so the futures complete with the result before
            // job-done listeners are told. The logged duration is measured from startTimeMillis.
            setState(ManageableJobState.FINISHED);
            eventDispatcher.dispatchEvent(new FinishNotifier(this, result));
            sendStatusChange(-1);
            dispatchJobDone();
            JobManagerEventLog.JobFinished.log(this, new object[] { java.lang.Long.valueOf(java.lang.System.currentTimeMillis() - startTimeMillis) });
        }

        public virtual void onTerminate()
        {
            // The queued TerminateNotifier cancels both futures. Job-done listeners then receive a
            // JobInfo with no error.
            setState(ManageableJobState.TERMINATED);
            eventDispatcher.dispatchEvent(new TerminateNotifier(this));
            sendStatusChange(-1);
            dispatchJobDone();
        }

        public virtual void onTerminating(ThreadPool.Work terminateWork)
        {
            // Recorded so hardKill can cancel the terminate work as well.
            this.terminateWork = terminateWork;
            setState(ManageableJobState.TERMINATING);
            sendStatusChange(-1);
        }

        public virtual int estimatedMemory()
        {
            int memory = wrappedJob.estimatedMemory();
            // Uses the same reduction as weight(). For example, 2000 with sub-jobs reports 200.
            return subJobs.size() <= 0 ? memory : memory / RUNNING_TO_IDLE_FACTOR;
        }

        public virtual ManageableJob.ThreadState stateOfCall()
        {
            return callState;
        }

        public virtual ManageableJob.ThreadState stateOfPause()
        {
            return pauseState;
        }

        public virtual void callFinishedWith(ManageableJob.ThreadState state)
        {
            // Of the five values, only RETURNED, THREW and TERMINATED_BY_PAUSING are accepted as
            // the outcome of the main call.
            if (state == ManageableJob.ThreadState.ALREADY_FINISHED)
            {
                throw new java.lang.IllegalArgumentException("Call cannot end with ALREADY_FINISHED");
            }
            if (state == ManageableJob.ThreadState.RUNNING)
            {
                throw new java.lang.IllegalArgumentException("RUNNING is not finished");
            }
            callState = state;
        }

        public virtual void pauseFinishedWith(ManageableJob.ThreadState state)
        {
            // Only RETURNED, ALREADY_FINISHED and THREW are accepted as the outcome of a pause.
            if (state == ManageableJob.ThreadState.TERMINATED_BY_PAUSING)
            {
                throw new java.lang.IllegalArgumentException("Pause cannot end with TERMINATED_BY_PAUSE");
            }
            if (state == ManageableJob.ThreadState.RUNNING)
            {
                throw new java.lang.IllegalArgumentException("RUNNING is not finished");
            }
            pauseState = state;
        }

        public virtual object getResultOfCallWhilePausing()
        {
            return resultOfCallWhilePausing;
        }

        public virtual void setResultOfCallWhilePausing(object resultOfCallWhilePausing)
        {
            this.resultOfCallWhilePausing = resultOfCallWhilePausing;
        }

        public virtual void sendStatusChangeIfWaitingPositionChanged(int indexInWaitingQueue)
        {
            // For example, a stored position of 3 with index 3 sends nothing. Index 2 sends an
            // event, and listeners see 3.
            if (indexInWaitingQueue != waitingPosition)
            {
                sendStatusChange(indexInWaitingQueue);
            }
        }

        public virtual ManageableJob getParentJob()
        {
            return parentJob;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void removeSubJob(ManageableJob job)
        {
            subJobs.remove(job);
        }

        public virtual bool hasSubJobs()
        {
            return subJobs.size() > 0;
        }

        /// <summary>
        /// <tt>ManageableJob#hardKill</tt> is needed to fully stop the running job.
        /// </summary>
        public virtual void hardKill()
        {
            // Each work item is cancelled independently, and a failed cancel is only logged. One
            // thread that cannot be stopped does not prevent attempts on the others.
            if (mainWork != null && !mainWork.cancel())
            {
                JobManager.LOGGER.warn(new java.lang.StringBuilder().append("[Hard Kill] Cannot stop Main-Thread of ").append(this.job().name()).toString());
            }
            if (pauseWork != null && !pauseWork.cancel())
            {
                JobManager.LOGGER.warn(new java.lang.StringBuilder().append("[Hard Kill] Cannot stop Pause-Thread of ").append(this.job().name()).toString());
            }
            if (terminateWork != null && !terminateWork.cancel())
            {
                JobManager.LOGGER.warn(new java.lang.StringBuilder().append("[Hard Kill] Cannot stop Terminate-Thread of ").append(this.job().name()).toString());
            }
        }

        static ManageableJob()
        {
            // Runs before any instance exists, so the dispatcher and the listener list are ready
            // for the first constructor call.
            eventDispatcher = new EventDispatcher();
            jobDoneListeners = new java.util.concurrent.CopyOnWriteArrayList();
        }

        /// <summary>
        /// Java-style enum for the outcome of the main call or of a pause call. Its five constants
        /// are built in the static constructor.
        /// </summary>
        [Serializable]
        public sealed class ThreadState : java.lang.Enum
        {
            private static readonly ManageableJob.ThreadState returnedState;

            private static readonly ManageableJob.ThreadState alreadyFinishedState;

            private static readonly ManageableJob.ThreadState threwState;

            private static readonly ManageableJob.ThreadState runningState;

            private static readonly ManageableJob.ThreadState terminatedByPausingState;

            private static readonly ManageableJob.ThreadState[] allValues;

            private ThreadState(string name, int ordinal)
                : base(name, ordinal)
            {
            }

            public static ManageableJob.ThreadState[] values()
            {
                // Returns a clone so callers cannot reorder or replace entries in the shared
                // array.
                return (ManageableJob.ThreadState[])allValues.Clone();
            }

            public static ManageableJob.ThreadState valueOf(string name)
            {
                // Looks the constant up by its exact name through Java's Enum.valueOf, which
                // throws IllegalArgumentException for an unknown name.
                return (ManageableJob.ThreadState)java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ManageableJob.ThreadState).TypeHandle), name);
            }

            static ThreadState()
            {
                // Each ordinal matches the constant's position in allValues, which values()
                // returns.
                returnedState = new ManageableJob.ThreadState("RETURNED", 0);
                alreadyFinishedState = new ManageableJob.ThreadState("ALREADY_FINISHED", 1);
                threwState = new ManageableJob.ThreadState("THREW", 2);
                runningState = new ManageableJob.ThreadState("RUNNING", 3);
                terminatedByPausingState = new ManageableJob.ThreadState("TERMINATED_BY_PAUSING", 4);
                allValues = new ManageableJob.ThreadState[] { returnedState, alreadyFinishedState, threwState, runningState, terminatedByPausingState };
            }

            public static ManageableJob.ThreadState RETURNED
            {
                get
                {
                    return returnedState;
                }
            }

            public static ManageableJob.ThreadState ALREADY_FINISHED
            {
                get
                {
                    return alreadyFinishedState;
                }
            }

            public static ManageableJob.ThreadState THREW
            {
                get
                {
                    return threwState;
                }
            }

            public static ManageableJob.ThreadState RUNNING
            {
                get
                {
                    return runningState;
                }
            }

            public static ManageableJob.ThreadState TERMINATED_BY_PAUSING
            {
                get
                {
                    return terminatedByPausingState;
                }
            }
        }

        /// <summary>
        /// Holds two futures. complete and completeExceptionally go to both; every chaining and
        /// query method goes only to delegateFuture. Callers therefore observe the delegate, while
        /// completionFuture serves only the manager's handler.
        /// </summary>
        internal class JobFuture : CompletableFuture
        {
            internal CompletableFuture delegateFuture;

            internal CompletableFuture completionFuture;

            internal readonly ManageableJob owner;

            internal JobFuture(ManageableJob owner, CompletableFuture delegateFuture)
            {
                this.owner = owner;
                completionFuture = new CompletableFuture();
                this.delegateFuture = delegateFuture;
            }

            public override bool complete(object value)
            {
                // completionFuture is completed first, so the manager's callback runs before the
                // delegate's dependents. The return value reflects the delegate only.
                completionFuture.complete(value);
                return delegateFuture.complete(value);
            }

            public override bool completeExceptionally(Exception ex)
            {
                // Same ordering as complete: the manager's handler sees the failure before the
                // delegate's dependents.
                completionFuture.completeExceptionally(ex);
                return delegateFuture.completeExceptionally(ex);
            }

            public override CompletableFuture acceptEither(CompletionStage other, java.util.function.Consumer action)
            {
                return delegateFuture.acceptEither(other, action);
            }

            public override CompletableFuture acceptEitherAsync(CompletionStage other, java.util.function.Consumer action)
            {
                return delegateFuture.acceptEitherAsync(other, action);
            }

            public override CompletableFuture acceptEitherAsync(CompletionStage other, java.util.function.Consumer action, Executor executor)
            {
                return delegateFuture.acceptEitherAsync(other, action, executor);
            }

            public override CompletableFuture applyToEither(CompletionStage other, java.util.function.Function fn)
            {
                return delegateFuture.applyToEither(other, fn);
            }

            public override CompletableFuture applyToEitherAsync(CompletionStage other, java.util.function.Function fn)
            {
                return delegateFuture.applyToEitherAsync(other, fn);
            }

            public override CompletableFuture applyToEitherAsync(CompletionStage other, java.util.function.Function fn, Executor executor)
            {
                return delegateFuture.applyToEitherAsync(other, fn, executor);
            }

            public override CompletableFuture exceptionally(java.util.function.Function fn)
            {
                return delegateFuture.exceptionally(fn);
            }

            public override CompletableFuture handle(java.util.function.BiFunction fn)
            {
                return delegateFuture.handle(fn);
            }

            public override CompletableFuture handleAsync(java.util.function.BiFunction fn)
            {
                return delegateFuture.handleAsync(fn);
            }

            public override CompletableFuture handleAsync(java.util.function.BiFunction fn, Executor executor)
            {
                return delegateFuture.handleAsync(fn, executor);
            }

            public override CompletableFuture runAfterBoth(CompletionStage other, java.lang.Runnable action)
            {
                return delegateFuture.runAfterBoth(other, action);
            }

            public override CompletableFuture runAfterBothAsync(CompletionStage other, java.lang.Runnable action)
            {
                return delegateFuture.runAfterBothAsync(other, action);
            }

            public override CompletableFuture runAfterBothAsync(CompletionStage other, java.lang.Runnable action, Executor executor)
            {
                return delegateFuture.runAfterBothAsync(other, action, executor);
            }

            public override CompletableFuture runAfterEither(CompletionStage other, java.lang.Runnable action)
            {
                return delegateFuture.runAfterEither(other, action);
            }

            public override CompletableFuture runAfterEitherAsync(CompletionStage other, java.lang.Runnable action)
            {
                return delegateFuture.runAfterEitherAsync(other, action);
            }

            public override CompletableFuture runAfterEitherAsync(CompletionStage other, java.lang.Runnable action, Executor executor)
            {
                return delegateFuture.runAfterEitherAsync(other, action, executor);
            }

            public override CompletableFuture thenAccept(java.util.function.Consumer action)
            {
                return delegateFuture.thenAccept(action);
            }

            public override CompletableFuture thenAcceptAsync(java.util.function.Consumer action)
            {
                return delegateFuture.thenAcceptAsync(action);
            }

            public override CompletableFuture thenAcceptAsync(java.util.function.Consumer action, Executor executor)
            {
                return delegateFuture.thenAcceptAsync(action, executor);
            }

            public override CompletableFuture thenAcceptBoth(CompletionStage other, java.util.function.BiConsumer action)
            {
                return delegateFuture.thenAcceptBoth(other, action);
            }

            public override CompletableFuture thenAcceptBothAsync(CompletionStage other, java.util.function.BiConsumer action)
            {
                return delegateFuture.thenAcceptBothAsync(other, action);
            }

            public override CompletableFuture thenAcceptBothAsync(CompletionStage other, java.util.function.BiConsumer action, Executor executor)
            {
                return delegateFuture.thenAcceptBothAsync(other, action, executor);
            }

            public override CompletableFuture thenApply(java.util.function.Function fn)
            {
                return delegateFuture.thenApply(fn);
            }

            public override CompletableFuture thenApplyAsync(java.util.function.Function fn)
            {
                return delegateFuture.thenApplyAsync(fn);
            }

            public override CompletableFuture thenApplyAsync(java.util.function.Function fn, Executor executor)
            {
                return delegateFuture.thenApplyAsync(fn, executor);
            }

            public override CompletableFuture thenCombine(CompletionStage other, java.util.function.BiFunction fn)
            {
                return delegateFuture.thenCombine(other, fn);
            }

            public override CompletableFuture thenCombineAsync(CompletionStage other, java.util.function.BiFunction fn)
            {
                return delegateFuture.thenCombineAsync(other, fn);
            }

            public override CompletableFuture thenCombineAsync(CompletionStage other, java.util.function.BiFunction fn, Executor executor)
            {
                return delegateFuture.thenCombineAsync(other, fn, executor);
            }

            public override CompletableFuture thenCompose(java.util.function.Function fn)
            {
                return delegateFuture.thenCompose(fn);
            }

            public override CompletableFuture thenComposeAsync(java.util.function.Function fn)
            {
                return delegateFuture.thenComposeAsync(fn);
            }

            public override CompletableFuture thenComposeAsync(java.util.function.Function fn, Executor executor)
            {
                return delegateFuture.thenComposeAsync(fn, executor);
            }

            public override CompletableFuture thenRun(java.lang.Runnable action)
            {
                return delegateFuture.thenRun(action);
            }

            public override CompletableFuture thenRunAsync(java.lang.Runnable action)
            {
                return delegateFuture.thenRunAsync(action);
            }

            public override CompletableFuture thenRunAsync(java.lang.Runnable action, Executor executor)
            {
                return delegateFuture.thenRunAsync(action, executor);
            }

            public override CompletableFuture whenComplete(java.util.function.BiConsumer action)
            {
                return delegateFuture.whenComplete(action);
            }

            public override CompletableFuture whenCompleteAsync(java.util.function.BiConsumer action)
            {
                return delegateFuture.whenCompleteAsync(action);
            }

            public override CompletableFuture whenCompleteAsync(java.util.function.BiConsumer action, Executor executor)
            {
                return delegateFuture.whenCompleteAsync(action, executor);
            }

            public override bool isDone()
            {
                return delegateFuture.isDone();
            }

            public override object get()
            {
                return delegateFuture.get();
            }

            public override object get(long timeout, TimeUnit unit)
            {
                return delegateFuture.get(timeout, unit);
            }

            public override object join()
            {
                return delegateFuture.join();
            }

            public override object getNow(object valueIfAbsent)
            {
                return delegateFuture.getNow(valueIfAbsent);
            }

            public override CompletableFuture toCompletableFuture()
            {
                // Returns the delegate's own future, so the caller holds the delegate rather than
                // this wrapper.
                return delegateFuture.toCompletableFuture();
            }

            public override bool cancel(bool mayInterruptIfRunning)
            {
                // owner.future is this same instance, so this cancels only completionFuture, with
                // interruption set. It returns true whatever mayInterruptIfRunning is and whatever
                // the cancel does, and the delegate is not cancelled here.
                owner.future.completionFuture.cancel(true);
                return true;
            }

            public override bool isCancelled()
            {
                // Reads the delegate, so it turns true once the delegate is cancelled, as
                // cancelFuture does during termination.
                return delegateFuture.isCancelled();
            }

            public override bool isCompletedExceptionally()
            {
                return delegateFuture.isCompletedExceptionally();
            }

            public override void obtrudeValue(object value)
            {
                delegateFuture.obtrudeValue(value);
            }

            public override void obtrudeException(Exception ex)
            {
                delegateFuture.obtrudeException(ex);
            }

            public override int getNumberOfDependents()
            {
                return delegateFuture.getNumberOfDependents();
            }

            public override string toString()
            {
                return new java.lang.StringBuilder().append("Wrapper of :").append(delegateFuture.toString()).toString();
            }
        }

        /// <summary>
        /// Hands the thread-pool future the session the job already holds, on every call.
        /// </summary>
        private sealed class JobSessionFactory : RunnableSessionFactory
        {
            private readonly Job job;

            internal JobSessionFactory(Job job)
            {
                this.job = job;
            }

            public RunnableSession getOrCreateSession()
            {
                return job.getSession();
            }
        }

        /// <summary>
        /// Adapts the Java BiConsumer callback to onFutureCompleted. The error argument is cast to
        /// Exception.
        /// </summary>
        private sealed class CompletionHandler : java.util.function.BiConsumer
        {
            private readonly ManageableJob owner;

            internal CompletionHandler(ManageableJob owner)
            {
                this.owner = owner;
            }

            public void accept(object result, object error)
            {
                owner.onFutureCompleted(result, (Exception)error);
            }

            public java.util.function.BiConsumer andThen(java.util.function.BiConsumer after)
            {
                // Uses the interface's default andThen through IKVM's default-method helper class.
                return java.util.function.BiConsumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Queued by onFailed. When the dispatcher runs it, both futures are completed
        /// exceptionally with the stored error.
        /// </summary>
        private sealed class FailNotifier : java.lang.Runnable
        {
            private readonly ManageableJob owner;
            private readonly Exception error;

            internal FailNotifier(ManageableJob owner, Exception error)
            {
                this.owner = owner;
                this.error = error;
            }

            public void run()
            {
                owner.failFuture(error);
            }
        }

        /// <summary>
        /// Queued by onFinish. It completes both futures with the result, inside the user scope
        /// when one is known.
        /// </summary>
        private sealed class FinishNotifier : java.lang.Runnable
        {
            private readonly ManageableJob owner;
            private readonly object result;

            internal FinishNotifier(ManageableJob owner, object result)
            {
                this.owner = owner;
                this.result = result;
            }

            public void run()
            {
                owner.completeWithResult(result);
            }
        }

        /// <summary>
        /// Queued by onTerminate. It cancels both futures without interruption.
        /// </summary>
        private sealed class TerminateNotifier : java.lang.Runnable
        {
            private readonly ManageableJob owner;

            internal TerminateNotifier(ManageableJob owner)
            {
                this.owner = owner;
            }

            public void run()
            {
                owner.cancelFuture();
            }
        }

        /// <summary>
        /// Carries the state and position captured when the change was sent, not the values current
        /// when it runs.
        /// </summary>
        private sealed class StatusChangeNotifier : java.lang.Runnable
        {
            private readonly ManageableJob owner;
            private readonly ManageableJobState state;
            private readonly int position;

            internal StatusChangeNotifier(ManageableJob owner, ManageableJobState state, int position)
            {
                this.owner = owner;
                this.state = state;
                this.position = position;
            }

            public void run()
            {
                owner.fireStateChanged(state, position);
            }
        }

        /// <summary>
        /// Holds only the JobInfo, not the job, and passes it to every registered JobDoneListener.
        /// </summary>
        private sealed class JobDoneNotifier : java.lang.Runnable
        {
            private readonly JobInfo info;

            internal JobDoneNotifier(JobInfo info)
            {
                this.info = info;
            }

            public void run()
            {
                ManageableJob.notifyJobDoneListeners(info);
            }
        }
    }
}
