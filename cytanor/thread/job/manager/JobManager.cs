/*
 * JobManager is a process-wide scheduler that decides when submitted jobs run on the thread pool.
 * A submitted job is wrapped in a ManageableJob and queued. It may start at once as a sub-job of a
 * running job. Otherwise startWaitingJobs starts paused jobs first and then queued jobs, for as
 * long as canStart allows by count, weight and memory. Each job moves between three collections:
 * runningJobs, pausedJobs and waitingQueue. Synchronized methods and the lock(manager) blocks in
 * the nested classes share one monitor, so worker threads (JobCall, Pauser, TerminateTask) and the
 * memory listener change those collections consistently. Low memory pauses the newest pausable
 * top-level job, and good memory starts waiting jobs again.
 */
namespace cytanor.thread.job.manager
{
    using System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.CompilerServices;
    using global::System.Text;
    using cytanor.error;
    using global::cytanor.thread.job;
    using global::cytanor.thread.job.manager;
    using global::cytanor.thread.job.manager.queue;
    using cytanor.config;
    using cytanor.logging;
    using cytanor.plugin;
    using cytanor.thread;

    /// <summary>
    /// Instance methods marked MethodImplOptions.Synchronized lock on the instance itself. The
    /// nested classes therefore use lock(manager) to enter the same monitor as those methods.
    /// </summary>
    public class JobManager : java.lang.Object
    {
        public static Logger LOGGER => logger;

        /// <summary>
        /// Reads go through ThreadPoolMaxSizeConfigValue.get, so callers never see a value below 1.
        /// </summary>
        public static ConfigValue THREAD_POOL_MAX_SIZE => threadPoolMaxSize;

        internal static Logger logger;
        /// <summary>
        /// Holds a millisecond interval. pauseJobIfRequired compares it with the time since the
        /// last pause, and negative settings read as 5000.
        /// </summary>
        internal static ConfigValue pauseInterval;
        internal static ConfigValue threadPoolMaxSize;

        /// <summary>
        /// This is the total weight budget shared by running jobs. weightFor divides it by the pool
        /// size, so with a size of 4 each job weighs 250 and four of them use the whole 1000.
        /// </summary>
        public const int MAX_WEIGHT = 1000;

        /// <summary>
        /// Holds jobs handed to the thread pool, and also non-running jobs that terminate() moves
        /// here while they are being terminated. Insertion order matters, because
        /// pauseJobIfRequired scans from the end and so pauses the most recently started candidate.
        /// </summary>
        private java.util.List runningJobs;
        /// <summary>
        /// pause inserts at index 0 and nextJobToExecute takes index 0, so the most recently paused
        /// job is resumed first, ahead of every waiting job.
        /// </summary>
        private java.util.List pausedJobs;
        /// <summary>
        /// The queue gets a read-only view of runningJobs, so it sees later changes to that list
        /// when it picks the next job.
        /// </summary>
        private ManageableJobQueue waitingQueue;
        private ThreadPool threadPool;
        /// <summary>
        /// Time of the last pause in milliseconds. Starting at 0 lets the first low-memory signal
        /// pause a job without waiting for the interval.
        /// </summary>
        private long lastPauseTime;
        private MemoryObsFinalizer memoryObserver;
        /// <summary>
        /// Set only by stop(). Public entry points then fail in checkNotStopped.
        /// </summary>
        private bool stopped;
        /// <summary>
        /// theInstance and jobObserver are read and written under the JobManager class lock used by
        /// stop() and instance().
        /// </summary>
        private static JobManager theInstance;
        private static JobObserver jobObserver;

        static JobManager()
        {
            logger = LogManager.getLogger("JobManager");
            pauseInterval = new PauseIntervalConfigValue(ConfigKey.JOB_TIME_UNTIL_NEXT_JOB_PAUSED);
            threadPoolMaxSize = new ThreadPoolMaxSizeConfigValue(ConfigKey.JOB_CONCURRENT_TASKS);
        }

        /// <summary>
        /// createMemoryObserver is virtual, so a subclass can supply its own observer. The observer
        /// reports low and good memory to a MemoryListener bound to this instance.
        /// </summary>
        internal JobManager()
        {
            runningJobs = new java.util.ArrayList(5);
            pausedJobs = new java.util.ArrayList();
            waitingQueue = new TakeOnePerUserQueue(java.util.Collections.unmodifiableList(runningJobs));
            threadPool = ThreadPool.DEFAULT;
            lastPauseTime = 0L;
            memoryObserver = createMemoryObserver(new MemoryListener(this));
        }

        /// <summary>
        /// The order inside the lock matters. informationAboutJobs and terminateJob both call
        /// checkNotStopped, and TerminateOnStop reads theInstance. The termination requests must
        /// therefore run before stopped is set and before theInstance is cleared, or they would
        /// throw. The next call to instance() creates a fresh manager.
        /// </summary>
        public static void stop()
        {
            lock (ikvm.@internal.ClassLiteral<JobManager>.Value)
            {
                if (jobObserver != null)
                {
                    jobObserver.shutdown();
                }
                if (theInstance != null)
                {
                    theInstance.informationAboutJobs().stream().forEach(new TerminateOnStop());
                    theInstance.stopped = true;
                }
                theInstance = null;
            }
        }

        /// <summary>
        /// Lazily creates the single manager and its JobObserver under the same class lock that
        /// stop() uses. A call after stop() gets a new instance, not the stopped one.
        /// </summary>
        public static JobManager instance()
        {
            lock (ikvm.@internal.ClassLiteral<JobManager>.Value)
            {
                if (theInstance == null)
                {
                    theInstance = new JobManager();
                    jobObserver = new JobObserver(theInstance);
                }
                return theInstance;
            }
        }

        /// <summary>
        /// -1 maps to -MAX_WEIGHT. Any other count gets an integer share of the budget, for example
        /// 3 gives 333, so three jobs use 999 of 1000.
        /// </summary>
        private int weightFor(int count)
        {
            if (count == -1)
            {
                return -MAX_WEIGHT;
            }
            return MAX_WEIGHT / count;
        }

        /// <summary>
        /// The weight comes from the pool size at the moment of submission. Pausable jobs get the
        /// PausableManageableJob wrapper, which is the only kind pauseJobIfRequired will pick.
        /// </summary>
        private ManageableJob createManageableJob(Job job)
        {
            if (job is PausableJob)
            {
                return new PausableManageableJob((PausableJob)job, weightFor(((java.lang.Integer)threadPoolMaxSize.get()).intValue()));
            }
            return new ManageableJob(job, weightFor(((java.lang.Integer)threadPoolMaxSize.get()).intValue()));
        }

        /// <summary>
        /// The completion callback is registered before the job is queued, so a completion from
        /// outside is routed back through this manager. assignParentJob may start the job at once
        /// as a sub-job; start then takes it out of the queue again. startWaitingJobs then fills
        /// any free capacity, and positions are refreshed for every remaining waiting job.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private JobSubmitData submit(ManageableJob job)
        {
            logger.debug("Submitted job " + job.job().name());
            job.setJobManagerInternal(new CompleteCallback(this, job));
            waitingQueue.add(job);
            assignParentJob(job);
            startWaitingJobs(null);
            updateWaitingPositions(false);
            return new JobSubmitData(this, job.uuid(), job.completableFuture());
        }

        /// <summary>
        /// Positions below 1 are clamped to 0. This is how informationAboutJobs reports running
        /// jobs, which it numbers with zero or negative positions.
        /// </summary>
        private JobInfo jobInfo(ManageableJob job, int position)
        {
            java.util.List stackTraces = threadPool.getStackTraces(job.job().getSession());
            return JobInfo.@from(job, stackTraces, position >= 1 ? position : 0);
        }

        /// <summary>
        /// The first test refuses only when the running count has reached the pool size and the
        /// running jobs not blocked on a running sub-job also reach it. Example with size 2: parent
        /// P with running child C gives a count of 1 (C only), so a new job may pass. With a third
        /// job X running, C and X give 2 and it is refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private bool canStart(ManageableJob job, long freeMemory)
        {
            if (runningJobs.size() >= ((java.lang.Integer)threadPoolMaxSize.get()).intValue()
                && runningJobs.stream().filter(new RunningWithoutRunningSubJobs(this)).count() >= ((java.lang.Integer)threadPoolMaxSize.get()).intValue())
            {
                return false;
            }
            logger.debug("Check if can START: " + job.job().name());
            // A job still being paused is not restarted until the Pauser has finished with it.
            if (job.manageableJobState() == ManageableJobState.PAUSING)
            {
                logger.debug("Cannot START: Job's State is Pausing");
                return false;
            }
            // With nothing running, the job starts whatever its weight and memory estimate, so one
            // large job cannot stall the queue forever.
            if (runningJobs.isEmpty())
            {
                return true;
            }
            if (memoryObserver.memoryState() != MemoryObsFinalizer.MemoryState.GOOD)
            {
                logger.debug("Cannot START: State is not GOOD");
                return false;
            }
            // Example: with 1000 budget and three jobs of 250 running, 250 remain, so a fourth job
            // of weight 250 fits and a fifth is refused.
            int usedWeight = runningJobs.stream().mapToInt(new JobWeight()).sum();
            int weight = job.weight();
            if (MAX_WEIGHT - usedWeight < weight)
            {
                logger.debug(java.lang.String.format("Cannot START: job has weight %d, which is too much", new object[] { java.lang.Integer.valueOf(weight) }));
                return false;
            }
            // Two separate memory checks: this one against the memory free right now, the next
            // against the maximum minus what running jobs are estimated to need. Example: max
            // 4000, MEM_LOW_THRESHOLD 500, running estimates 3000 leaves 500, so a job estimated at 600
            // waits even if 2000 is currently free.
            if (freeMemory - MemoryObsFinalizer.MEM_LOW_THRESHOLD < job.estimatedMemory())
            {
                logger.debug(java.lang.String.format("Cannot START: job requires %d MB", new object[] { java.lang.Integer.valueOf(job.estimatedMemory()) }));
                return false;
            }
            long estimatedOfRunning = runningJobs.stream().mapToInt(new JobEstimatedMemory()).sum();
            if (memoryObserver.maxMemory() - MemoryObsFinalizer.MEM_LOW_THRESHOLD - estimatedOfRunning < job.estimatedMemory())
            {
                logger.debug(java.lang.String.format("Cannot START: job requires %d MB, which we do not have considering estimations of running jobs", new object[] { java.lang.Integer.valueOf(job.estimatedMemory()) }));
                return false;
            }
            return true;
        }

        /// <summary>
        /// A job that is not running is moved into runningJobs first. The later removal in
        /// terminateNow and the start of waiting jobs then treat it like a running job. Outside the
        /// listed states, only the terminatedBy reason is recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void terminate(ManageableJob job, TerminatedBy terminatedBy)
        {
            logger.info("Terminate the job " + job.job().name() + " by " + java.lang.String.valueOf(terminatedBy.getType()));
            if (!runningJobs.contains(job))
            {
                waitingQueue.remove(job);
                pausedJobs.remove(job);
                runningJobs.add(job);
                updateWaitingPositions(false);
            }
            job.setTerminatedBy(terminatedBy);
            ThreadPool.Work work = null;
            ManageableJobState state = job.manageableJobState();
            if (state == ManageableJobState.WAITING || state == ManageableJobState.READY || state == ManageableJobState.STARTED
                || state == ManageableJobState.PAUSED || state == ManageableJobState.PAUSING)
            {
                // No TerminateTask is started while a pause call is still in progress. The
                // Pauser's finally block sees TERMINATING and calls terminateNow itself once
                // pause() returns.
                if (job.manageableJobState() != ManageableJobState.PAUSING || job.stateOfPause() != ManageableJob.ThreadState.RUNNING)
                {
                    work = ThreadPool.DEFAULT.startSubThread(new TerminateTask(this, job), job.job().getSession());
                }
                job.onTerminating(work);
            }
            else if (state == ManageableJobState.STARTING)
            {
                // A starting job gets no termination thread here. JobCall terminates it itself
                // once prepare returns, if the job is then in TERMINATING.
                job.onTerminating(work);
            }
        }

        /// <summary>
        /// The job is removed from all three collections because it may still sit in any of them.
        /// Passing it to startWaitingJobs lets a sibling sub-job start and reuses the freed
        /// capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void onJobFinished(ManageableJob job, object result)
        {
            logger.info("Job finished " + job.job().name());
            runningJobs.remove(job);
            waitingQueue.remove(job);
            pausedJobs.remove(job);
            job.onFinish(result);
            startWaitingJobs(job);
            updateWaitingPositions(false);
        }

        /// <summary>
        /// Takes the same cleanup path as onJobFinished, but records the failure on the job and
        /// logs it with an error code first.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void onJobFailed(ManageableJob job, Exception throwable)
        {
            logger.error(ErrorCodeObject.create(java.lang.String.format("Job failed %s: %s : %s", new object[] { job.job().name(), java.lang.Object.instancehelper_getClass(throwable).getName(), java.lang.Throwable.instancehelper_getMessage(throwable) }), throwable));
            logger.error(throwable);
            runningJobs.remove(job);
            waitingQueue.remove(job);
            pausedJobs.remove(job);
            job.onFailed(throwable);
            startWaitingJobs(job);
            updateWaitingPositions(false);
        }

        /// <summary>
        /// Both lines are guarded by the info-level check, so the debug line is skipped when info
        /// logging is off, even if debug is on.
        /// </summary>
        private void logMemoryState(MemoryObsFinalizer.MemoryState memoryState)
        {
            if (logger.isInfo())
            {
                logger.debug("Memory State is " + java.lang.String.valueOf(memoryState));
                logger.info(java.lang.String.format("Running jobs %d, waiting=%d", new object[] { java.lang.Integer.valueOf(runningJobs.size()), java.lang.Integer.valueOf(waitingQueue.size()) }));
            }
        }

        internal virtual MemoryObsFinalizer createMemoryObserver(MemoryObserverListener listener)
        {
            return new MemoryObsFinalizer(listener);
        }

        /// <summary>
        /// The pause runs on a sub-thread in the job's session; this method does not wait for it.
        /// Putting the job at index 0 of pausedJobs makes it the first candidate for the next
        /// start. The caller has already rebalanced weights.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void pause(PausableManageableJob job)
        {
            logger.info("Pause the job " + job.job().name());
            ThreadPool.Work work = ThreadPool.DEFAULT.startSubThread(new Pauser(this, job), job.job().getSession());
            runningJobs.remove(job);
            pausedJobs.add(0, job);
            job.onPausing(work);
        }

        /// <summary>
        /// Searches running, then waiting, then paused jobs, and returns the first job whose uuid
        /// matches. A uuid found nowhere yields an empty Optional.
        /// </summary>
        private java.util.Optional findJob(string uuid)
        {
            java.util.Iterator running = runningJobs.iterator();
            while (running.hasNext())
            {
                ManageableJob job = (ManageableJob)running.next();
                if (job.uuid().Equals(uuid))
                {
                    return java.util.Optional.of(job);
                }
            }
            java.util.Iterator waiting = waitingQueue.iterator();
            while (waiting.hasNext())
            {
                ManageableJob job = (ManageableJob)waiting.next();
                if (job.uuid().Equals(uuid))
                {
                    return java.util.Optional.of(job);
                }
            }
            java.util.Iterator paused = pausedJobs.iterator();
            while (paused.hasNext())
            {
                ManageableJob job = (ManageableJob)paused.next();
                if (job.uuid().Equals(uuid))
                {
                    return java.util.Optional.of(job);
                }
            }
            return java.util.Optional.empty();
        }

        /// <summary>
        /// An unknown uuid is ignored. A known one goes to terminate() through TerminateConsumer
        /// while this lock is held.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal virtual void terminateJob(string uuid, TerminatedBy terminatedBy)
        {
            findJob(uuid).ifPresent(new TerminateConsumer(this, terminatedBy));
        }

        /// <summary>
        /// Positions are zero-based in queue order. Every call in this class passes false, so every
        /// waiting job is told its current position.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void updateWaitingPositions(bool skipFirst)
        {
            int position = -1;
            java.util.Iterator waiting = waitingQueue.iterator();
            while (waiting.hasNext())
            {
                ManageableJob job = (ManageableJob)waiting.next();
                position++;
                if (skipFirst && position == 0)
                {
                    continue;
                }
                job.sendStatusChangeIfWaitingPositionChanged(position);
            }
        }

        private void checkNotStopped()
        {
            if (stopped)
            {
                throw new java.lang.IllegalStateException("This JobManager was stopped.");
            }
        }

        /// <summary>
        /// Applies only when the submitting thread has a session. The parent sessions of the
        /// current thread are tried in order, and the first running job whose session is one of
        /// them becomes the parent. A sub-job that canStartSubJob accepts is started directly,
        /// skipping canStart's count, weight and memory checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void assignParentJob(ManageableJob job)
        {
            logger.debug("[Sub] Job Session is " + java.lang.String.valueOf(job.job().getSession()));
            if (!SessionLocator.exists())
            {
                logger.debug("[Sub] has no Session");
                return;
            }
            java.util.List parentSessions = threadPool.getParentSessionsForCurrentThread();
            java.util.Iterator sessions = parentSessions.iterator();
            while (sessions.hasNext())
            {
                RunnableSession session = (RunnableSession)sessions.next();
                java.util.Optional parent = runningJobs.stream().filter(new BelongsToSession(session)).findFirst();
                if (parent.isPresent())
                {
                    job.setParentJob((ManageableJob)parent.get());
                    break;
                }
            }
            if (job.getParentJob() != null)
            {
                if (canStartSubJob(job))
                {
                    logger.debug(java.lang.String.format("Start Job %s now because is a sub job of %s", new object[] { job.job().name(), job.getParentJob().job().name() }));
                    start(job);
                }
            }
            else
            {
                logger.debug("[Sub] does not match a running job's session");
            }
        }

        /// <summary>
        /// Returns null when nothing is paused and the queue offers nothing, which ends the loop in
        /// startWaitingJobs.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private ManageableJob nextJobToExecute()
        {
            if (!pausedJobs.isEmpty())
            {
                return (ManageableJob)pausedJobs.get(0);
            }
            return waitingQueue.getNextWaitingJobToExecute();
        }

        /// <summary>
        /// Sub-jobs of one parent run one at a time. Example: with subJobs [A, B] and A running, B
        /// is refused and stays queued. When A ends, startWaitingJobs removes it and starts B,
        /// which is then first. The job at index 0 always passes, even if a sibling is running.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private bool canStartSubJob(ManageableJob job)
        {
            if (job.getParentJob() == null)
            {
                logger.debug("[Sub] [Start] has no parent job");
                return false;
            }
            java.util.List subJobs = job.getParentJob().getSubJobs();
            if (subJobs.isEmpty())
            {
                logger.warn("Inconsistent job hierarchy: " + java.lang.String.valueOf(job) + " is a child process of " + java.lang.String.valueOf(job.getParentJob()) + " but is not registered a in it's list of children");
                // A parent with an empty sub-job list is treated as having no conflict, so the job
                // may start.
                return true;
            }
            ManageableJob first = (ManageableJob)subJobs.get(0);
            if (first == job)
            {
                logger.debug("[Sub] [Start] is first job");
                return true;
            }
            java.util.Iterator iterator = subJobs.iterator();
            while (iterator.hasNext())
            {
                ManageableJob subJob = (ManageableJob)iterator.next();
                if (runningJobs.contains(subJob))
                {
                    logger.debug("[Sub] [Start] already running");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pauses at most one job per interval, and only while more than one job runs. The scan
        /// goes newest first and considers only pausable top-level jobs. The first such candidate
        /// decides: if it is starting or terminating, the scan stops without pausing any older job.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void pauseJobIfRequired()
        {
            long now = java.lang.System.currentTimeMillis();
            bool intervalPassed = now - lastPauseTime >= ((java.lang.Integer)pauseInterval.get()).intValue();
            if (intervalPassed && runningJobs.size() > 1)
            {
                for (int i = runningJobs.size() - 1; i >= 0; i--)
                {
                    ManageableJob job = (ManageableJob)runningJobs.get(i);
                    if (job is PausableManageableJob && job.getParentJob() == null)
                    {
                        if (job.@is(ManageableJobState.STARTING))
                        {
                            logger.debug("Pause the job later because is still starting: " + job.job().name());
                            break;
                        }
                        if (job.@is(ManageableJobState.TERMINATING))
                        {
                            logger.debug("Pause the job later because is already terminating: " + job.job().name());
                            break;
                        }
                        // The weights of all running jobs are reset for one job fewer. Example: 3
                        // running gives weightFor(2) = 500 each.
                        int weight = weightFor(runningJobs.size() - 1);
                        runningJobs.stream().forEach(new SetWeight(weight));
                        pause((PausableManageableJob)job);
                        lastPauseTime = now;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called after submissions, completions, pauses and good-memory signals. Any exception is
        /// logged as fatal and swallowed, so callers such as onJobFinished still go on to update
        /// positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void startWaitingJobs(ManageableJob endedJob)
        {
            try
            {
                // When a sub-job ends, it is detached from its parent. If no remaining sibling is
                // running, the first one starts at once, again without canStart's limits.
                if (endedJob != null && endedJob.getParentJob() != null)
                {
                    ManageableJob parent = endedJob.getParentJob();
                    parent.removeSubJob(endedJob);
                    java.util.List subJobs = parent.getSubJobs();
                    if (!subJobs.isEmpty())
                    {
                        bool anyRunning = false;
                        java.util.Iterator iterator = subJobs.iterator();
                        while (iterator.hasNext())
                        {
                            ManageableJob subJob = (ManageableJob)iterator.next();
                            if (runningJobs.contains(subJob))
                            {
                                anyRunning = true;
                            }
                        }
                        if (!anyRunning)
                        {
                            start((ManageableJob)subJobs.get(0));
                        }
                    }
                }
                // While memory is not GOOD and something is running, no job starts and only a
                // garbage collection is requested. When nothing runs, the else branch still lets a
                // job start.
                if (memoryObserver.memoryState() != MemoryObsFinalizer.MemoryState.GOOD && !runningJobs.isEmpty())
                {
                    java.lang.System.gc();
                }
                else
                {
                    // The free memory is read once. Each start then subtracts its estimate, so
                    // later checks in the same pass see the reduced figure. Example with threshold
                    // 500 and 2000 free: a job estimated at 800 starts and leaves 1200; a next job
                    // estimated at 900 fails, since 1200 - 500 < 900.
                    long freeMemory = memoryObserver.freeMemory();
                    ManageableJob next;
                    while ((next = nextJobToExecute()) != null)
                    {
                        if (!canStart(next, freeMemory))
                        {
                            // The first refusal ends the pass, so smaller jobs behind the refused
                            // one are not tried.
                            break;
                        }
                        start(next);
                        freeMemory -= next.estimatedMemory();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.fatal("Cannot Start new Jobs");
                logger.fatal(ex);
            }
        }

        /// <summary>
        /// A job that is not running gives false. A running job gives true unless one of its
        /// sub-jobs is itself running.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private bool isRunningWithoutRunningSubJobs(ManageableJob job)
        {
            if (!runningJobs.contains(job))
            {
                return false;
            }
            java.util.List subJobs = job.getSubJobs();
            if (subJobs.isEmpty())
            {
                return true;
            }
            java.util.Iterator iterator = subJobs.iterator();
            while (iterator.hasNext())
            {
                ManageableJob subJob = (ManageableJob)iterator.next();
                if (runningJobs.contains(subJob))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A sub-job runs on a sub-thread tied to its parent's session; a top-level job runs on a
        /// main thread. A resumed paused job also comes through here with a fresh JobCall, so its
        /// prepare and call run again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void start(ManageableJob job)
        {
            logger.info(java.lang.String.format("Starting job %s.", new object[] { job.job().name() }));
            RunnableSession session = job.job().getSession();
            ThreadPool.Work work;
            if (job.getParentJob() != null)
            {
                work = threadPool.startSubThread(new JobCall(this, job), session, job.getParentJob().job().getSession());
            }
            else
            {
                work = threadPool.startMainThread(new JobCall(this, job), session, null);
            }
            runningJobs.add(job);
            waitingQueue.remove(job);
            pausedJobs.remove(job);
            updateWaitingPositions(false);
            job.onStarting(work);
        }

        /// <summary>
        /// The job's own terminate runs outside the lock and may block. The finally block removes
        /// the job from runningJobs and calls onTerminate even if terminate threw. Starting waiting
        /// jobs is left to the caller.
        /// </summary>
        private void terminateNow(ManageableJob job)
        {
            try
            {
                job.job().terminate(job.getTerminatedBy());
            }
            finally
            {
                lock (this)
                {
                    runningJobs.remove(job);
                    logger.info("Job terminated " + job.job().name());
                    job.onTerminate();
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void onJobPaused(ManageableJob job)
        {
            logger.debug("Job PAUSED " + job.job().name());
            job.onPaused();
        }

        /// <summary>
        /// Renames the pool thread for the job, terminates it, and then starts waiting jobs so the
        /// freed slot and any sibling sub-job are used.
        /// </summary>
        private void runTermination(ManageableJob job)
        {
            java.lang.Thread.currentThread().setName("Terminate Thread for " + job.job().name());
            terminateNow(job);
            startWaitingJobs(job);
        }

        /// <summary>
        /// Takes the snapshot under the lock and builds the JobInfo objects outside it, since stack
        /// traces come from the pool. Example with 2 running, 1 paused and 2 waiting: numbering
        /// starts at -1, so running jobs get 0 and 0, the paused job 1, and the waiting jobs 2 and
        /// 3.
        /// </summary>
        public virtual java.util.List informationAboutJobs()
        {
            checkNotStopped();
            java.util.ArrayList result = new java.util.ArrayList();
            java.util.ArrayList jobs = new java.util.ArrayList();
            int position = 1;
            lock (this)
            {
                runningJobs.stream().forEach(new AddToList(jobs));
                pausedJobs.stream().forEach(new AddToList(jobs));
                position -= runningJobs.size();
                java.util.Iterator waiting = waitingQueue.iterator();
                while (waiting.hasNext())
                {
                    ManageableJob job = (ManageableJob)waiting.next();
                    jobs.add(job);
                }
            }
            java.util.Iterator iterator = jobs.iterator();
            while (iterator.hasNext())
            {
                ManageableJob job = (ManageableJob)iterator.next();
                result.add(jobInfo(job, position++));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void terminateJob(string jobUUID)
        {
            checkNotStopped();
            terminateJob(jobUUID, TerminatedBy.byAdmin());
        }

        /// <summary>
        /// Returns only the future; submitManagedJob returns the uuid as well, for later lookup or
        /// termination.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual java.util.concurrent.CompletableFuture submitJob(Job job)
        {
            checkNotStopped();
            return submit(createManageableJob(job)).getFuture();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual JobSubmitData submitManagedJob(Job job)
        {
            checkNotStopped();
            return submit(createManageableJob(job));
        }

        /// <summary>
        /// The listener list is static on ManageableJob, so it is shared by every manager instance
        /// and outlives stop().
        /// </summary>
        public virtual void addJobDoneListener(JobDoneListener listener)
        {
            if (listener == null)
            {
                throw new java.lang.IllegalArgumentException("I said NOT NULL!");
            }
            ManageableJob.jobDoneListeners.add(listener);
        }

        /// <summary>
        /// Unlike the add method, this has no null check; removing a listener that is not
        /// registered changes nothing.
        /// </summary>
        public virtual void removeJobDoneListener(JobDoneListener listener)
        {
            ManageableJob.jobDoneListeners.remove(listener);
        }

        /// <summary>
        /// Returns a snapshot, so the caller can iterate it without holding the manager lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal virtual java.util.List copyOfRunningJobs()
        {
            return new java.util.ArrayList(runningJobs);
        }

        /// <summary>
        /// A handle that pairs a submitted job's uuid and future with the manager that holds it.
        /// </summary>
        public class JobSubmitData : java.lang.Object
        {
            private string uuid;
            private java.util.concurrent.CompletableFuture future;
            internal JobManager manager;

            internal JobSubmitData(JobManager manager, string uuid, java.util.concurrent.CompletableFuture future)
            {
                this.manager = manager;
                this.uuid = uuid;
                this.future = future;
            }

            /// <summary>
            /// Looks up the job under the manager's monitor. Running and paused jobs get position
            /// 0. Waiting jobs are counted from 1 in queue order, no matter how many jobs are
            /// paused. Returns null once the job has left all three collections, such as after it
            /// finished, failed or was terminated.
            /// </summary>
            public virtual JobInfo getJobInfo()
            {
                manager.checkNotStopped();
                ManageableJob found = null;
                int position = 0;
                lock (manager)
                {
                    java.util.Iterator running = manager.runningJobs.iterator();
                    while (running.hasNext())
                    {
                        ManageableJob job = (ManageableJob)running.next();
                        if (job.uuid().Equals(uuid))
                        {
                            found = job;
                        }
                    }
                    if (found == null)
                    {
                        java.util.Iterator paused = manager.pausedJobs.iterator();
                        while (paused.hasNext())
                        {
                            ManageableJob job = (ManageableJob)paused.next();
                            if (job.uuid().Equals(uuid))
                            {
                                found = job;
                            }
                        }
                    }
                    if (found == null)
                    {
                        java.util.Iterator waiting = manager.waitingQueue.iterator();
                        while (waiting.hasNext())
                        {
                            ManageableJob job = (ManageableJob)waiting.next();
                            position++;
                            if (job.uuid().Equals(uuid))
                            {
                                found = job;
                                break;
                            }
                        }
                    }
                }

                if (found != null)
                {
                    return manager.jobInfo(found, position);
                }
                return null;
            }

            public virtual java.util.concurrent.CompletableFuture getFuture()
            {
                return future;
            }

            public virtual string getUuid()
            {
                return uuid;
            }
        }

        /// <summary>
        /// A configured size below 1 is replaced. During plugin manager INIT, the application's
        /// default number of jobs is used (at least 1) and written back, so later reads find it
        /// stored. In any other state, 1 is returned and nothing is stored. Example: 0 configured
        /// with a default of 4 during INIT gives 4.
        /// </summary>
        internal sealed class ThreadPoolMaxSizeConfigValue : ConfigValue
        {
            internal ThreadPoolMaxSizeConfigValue(ConfigKey key) : base(key)
            {
            }

            public java.lang.Integer getMaxSize()
            {
                java.lang.Integer size = (java.lang.Integer)base.get();
                if (size.intValue() < 1)
                {
                    ServerPluginManager pluginManager = ServerPluginManager.getInstance();
                    if (pluginManager.getState() == ServerPluginManager.ServerPluginManagerState.INIT)
                    {
                        size = java.lang.Integer.valueOf(((ApplicationDescription)pluginManager.getSingleInstance(ikvm.@internal.ClassLiteral<ApplicationDescription>.Value)).getDefaultNumberOfJobs());
                        if (size.intValue() < 1)
                        {
                            size = java.lang.Integer.valueOf(1);
                        }
                        base.setValue(size.toString());
                    }
                    else
                    {
                        size = java.lang.Integer.valueOf(1);
                    }
                }
                return size;
            }

            public override object get()
            {
                return getMaxSize();
            }
        }

        /// <summary>
        /// Negative settings fall back to 5000 ms. Zero is kept, which lets a job be paused on
        /// every low-memory signal.
        /// </summary>
        internal sealed class PauseIntervalConfigValue : ConfigValue
        {
            internal PauseIntervalConfigValue(ConfigKey key) : base(key)
            {
            }

            public java.lang.Integer getInterval()
            {
                java.lang.Integer interval = (java.lang.Integer)base.get();
                if (interval.intValue() < 0)
                {
                    return java.lang.Integer.valueOf(5000);
                }
                return interval;
            }

            public override object get()
            {
                return getInterval();
            }
        }

        /// <summary>
        /// Runs pause() on a sub-thread while JobCall's call() may still be running. Both threads
        /// record how they ended, and whichever finishes second completes the move to paused,
        /// finished or failed.
        /// </summary>
        internal class Pauser : java.lang.Object, java.lang.Runnable
        {
            internal PausableManageableJob pausableJob;
            internal JobManager manager;

            internal Pauser(JobManager manager, PausableManageableJob pausableJob)
            {
                this.manager = manager;
                this.pausableJob = pausableJob;
            }

            public virtual void run()
            {
                java.lang.Thread.currentThread().setName("Pauser Thread for " + pausableJob.job().name());
                try
                {
                    ((PausableJob)pausableJob.job()).pause();
                    lock (manager)
                    {
                        pausableJob.pauseFinishedWith(ManageableJob.ThreadState.RETURNED);
                        if (!pausableJob.@is(ManageableJobState.TERMINATING))
                        {
                            // If call() is still running, the job is not marked paused here;
                            // JobCall does it when call returns and sees the pause RETURNED.
                            if (pausableJob.stateOfCall() != ManageableJob.ThreadState.RUNNING)
                            {
                                manager.onJobPaused(pausableJob);
                            }
                            manager.startWaitingJobs(null);
                        }
                    }
                }
                catch (AlreadyFinishedException ex)
                {
                    lock (manager)
                    {
                        pausableJob.pauseFinishedWith(ManageableJob.ThreadState.ALREADY_FINISHED);
                        if (!pausableJob.@is(ManageableJobState.TERMINATED))
                        {
                            // ALREADY_FINISHED is reconciled with how call() ended. An interrupted
                            // or throwing call is a contradiction and fails the job. A call that
                            // returned finishes the job with the result JobCall stored for this
                            // case. If call is still running, JobCall does the finishing itself.
                            if (pausableJob.stateOfCall() == ManageableJob.ThreadState.TERMINATED_BY_PAUSING)
                            {
                                manager.onJobFailed(pausableJob, new java.lang.IllegalStateException("Pause cannot end with ALREADY_FINISHED when call() ended with TERMINATED_BY_PAUSING.", ex));
                            }
                            if (pausableJob.stateOfCall() == ManageableJob.ThreadState.THREW)
                            {
                                manager.onJobFailed(pausableJob, new java.lang.IllegalStateException("Pause cannot end with ALREADY_FINISHED when call() threw an exception.", ex));
                            }
                            if (pausableJob.stateOfCall() == ManageableJob.ThreadState.RETURNED)
                            {
                                logger.debug("Job threw AlreadyFinished " + pausableJob.job().name());
                                manager.onJobFinished(pausableJob, pausableJob.getResultOfCallWhilePausing());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lock (manager)
                    {
                        pausableJob.pauseFinishedWith(ManageableJob.ThreadState.THREW);
                        if (!pausableJob.@is(ManageableJobState.TERMINATED) && !pausableJob.@is(ManageableJobState.TERMINATING))
                        {
                            manager.onJobFailed(pausableJob, ex);
                        }
                    }
                }
                finally
                {
                    // The stored result is always cleared. A termination requested while pausing
                    // is carried out here, outside the lock, because terminate() started no thread
                    // for it.
                    bool terminate = false;
                    lock (manager)
                    {
                        pausableJob.setResultOfCallWhilePausing(null);
                        if (pausableJob.@is(ManageableJobState.TERMINATING))
                        {
                            terminate = true;
                        }
                    }
                    if (terminate)
                    {
                        logger.debug("Terminate the job now because terminate() was called while pausing " + pausableJob.job().name());
                        manager.terminateNow(pausableJob);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles a completion of the job's future with the manager's view of the job. A
        /// cancellation becomes a client termination if the job is still active. Otherwise a
        /// failure or a non-null result is recorded unless the job is already FAILED or FINISHED. A
        /// null result without an exception changes nothing.
        /// </summary>
        internal class CompleteCallback : java.lang.Object, JobManagerCompleteCallback
        {
            internal ManageableJob job;
            internal JobManager manager;

            internal CompleteCallback(JobManager manager, ManageableJob job)
            {
                this.manager = manager;
                this.job = job;
            }

            public virtual void whenComplete(object result, Exception throwable)
            {
                lock (manager)
                {
                    if (throwable is java.util.concurrent.CancellationException)
                    {
                        ManageableJobState state = job.manageableJobState();
                        if (state == ManageableJobState.WAITING || state == ManageableJobState.READY || state == ManageableJobState.STARTED
                            || state == ManageableJobState.STARTING || state == ManageableJobState.PAUSED || state == ManageableJobState.PAUSING)
                        {
                            manager.terminate(job, TerminatedBy.byClient());
                        }
                        return;
                    }

                    if (throwable != null && !job.@is(ManageableJobState.FAILED))
                    {
                        logger.warn(java.lang.String.format("Job %s was completedExceptionally from outside JobManager. JobManager will count the Job as FAILED.", new object[] { job.job().name() }));
                        manager.onJobFailed(job, throwable);
                    }

                    if (result != null && !job.@is(ManageableJobState.FINISHED))
                    {
                        logger.warn(java.lang.String.format("Job %s was completed from outside JobManager. JobManager will count the job as FINISHED", new object[] { job.job().name() }));
                        manager.onJobFinished(job, result);
                    }
                }
            }
        }

        /// <summary>
        /// A low-memory signal may pause a job, and a good-memory signal starts waiting jobs.
        /// memoryUsedByCache copies runningJobs under the lock and sums the jobs' memory sizes
        /// outside it.
        /// </summary>
        internal class MemoryListener : java.lang.Object, MemoryObserverListener
        {
            internal JobManager manager;

            internal MemoryListener(JobManager manager)
            {
                this.manager = manager;
            }

            public virtual void onLowMemory()
            {
                manager.logMemoryState(MemoryObsFinalizer.MemoryState.LOW);
                manager.pauseJobIfRequired();
            }

            public virtual void onGoodMemory()
            {
                manager.logMemoryState(MemoryObsFinalizer.MemoryState.GOOD);
                manager.startWaitingJobs(null);
            }

            public virtual long memoryUsedByCache()
            {
                java.util.ArrayList jobs;
                lock (manager)
                {
                    jobs = new java.util.ArrayList(manager.runningJobs);
                }
                return jobs.stream().mapToLong(new JobMemorySize()).sum();
            }

            internal sealed class JobMemorySize : java.util.function.ToLongFunction
            {
                internal JobMemorySize()
                {
                }

                public long applyAsLong(object k)
                {
                    return ((ManageableJob)k).job().memorySize();
                }
            }
        }

        /// <summary>
        /// The Callable run by the pool for each start. It prepares the job, checks for a pending
        /// termination, calls the job, and then reconciles the outcome with any pause running at
        /// the same time.
        /// </summary>
        internal class JobCall : java.lang.Object, NamedTask, java.util.concurrent.Callable
        {
            private ManageableJob manageableJob;
            internal JobManager manager;

            internal JobCall(JobManager manager, ManageableJob manageableJob)
            {
                this.manager = manager;
                this.manageableJob = manageableJob;
            }

            public virtual object call()
            {
                logger.debug("Job call started for " + manageableJob.job().name());
                try
                {
                    // A prepare failure is held back until after the lock, so a termination
                    // requested during prepare takes precedence over the error.
                    Exception prepareError = null;
                    try
                    {
                        manageableJob.job().prepare();
                    }
                    catch (Exception ex)
                    {
                        prepareError = ex;
                    }
                    logger.debug("Job prepare done for " + manageableJob.job().name());
                    bool terminate = false;
                    lock (manager)
                    {
                        if (manageableJob.@is(ManageableJobState.TERMINATING))
                        {
                            terminate = true;
                        }
                        else if (prepareError == null)
                        {
                            manageableJob.onStart();
                        }
                    }
                    if (terminate)
                    {
                        logger.debug("Terminate the job now because terminate() was called while starting " + manageableJob.job().name());
                        manager.terminateNow(manageableJob);
                        manager.startWaitingJobs(manageableJob);
                        return null;
                    }
                    // Rethrowing here sends a prepare failure to the generic handler, where the
                    // STARTING check covers it, since onStart was skipped.
                    if (prepareError != null)
                    {
                        throw prepareError;
                    }

                    logger.debug(java.lang.String.format("Started job %s, it requies %d MB.", new object[] { manageableJob.job().name(), java.lang.Integer.valueOf(manageableJob.estimatedMemory()) }));
                    object result = manageableJob.job().call();
                    lock (manager)
                    {
                        manageableJob.callFinishedWith(ManageableJob.ThreadState.RETURNED);
                        // After call returns, a STARTED job simply finishes. A PAUSING job depends
                        // on the Pauser: if it reported already finished, the job finishes; if it
                        // returned, the job is paused; if it is still running, the result is
                        // stored for the Pauser to use.
                        if (manageableJob.@is(ManageableJobState.STARTED))
                        {
                            manager.onJobFinished(manageableJob, result);
                        }
                        if (manageableJob.@is(ManageableJobState.PAUSING))
                        {
                            ManageableJob.ThreadState pauseState = manageableJob.stateOfPause();
                            if (pauseState == ManageableJob.ThreadState.ALREADY_FINISHED)
                            {
                                logger.debug("Job Already Finished " + manageableJob.job().name());
                                manager.onJobFinished(manageableJob, result);
                            }
                            else if (pauseState == ManageableJob.ThreadState.RETURNED)
                            {
                                manager.onJobPaused(manageableJob);
                            }
                            else if (pauseState == ManageableJob.ThreadState.RUNNING)
                            {
                                logger.debug("Job call returned with result " + manageableJob.job().name());
                                manageableJob.setResultOfCallWhilePausing(result);
                            }
                            else
                            {
                                throw new java.lang.IllegalStateException(pauseState.toString());
                            }
                        }
                        // Runs whatever the outcome above, so freed capacity and sibling sub-jobs
                        // are picked up.
                        manager.startWaitingJobs(manageableJob);
                    }
                    logger.debug("Job call ended " + manageableJob.job().name());
                    return result;
                }
                catch (TerminatedByPausing ex)
                {
                    lock (manager)
                    {
                        manageableJob.callFinishedWith(ManageableJob.ThreadState.TERMINATED_BY_PAUSING);
                        if (manageableJob.@is(ManageableJobState.STARTED))
                        {
                            manager.onJobFailed(manageableJob, new java.lang.IllegalStateException("Call() cannot end with TERMINATED_BY_PAUSING if no pausing was triggered", ex));
                        }
                        if (manageableJob.@is(ManageableJobState.PAUSING))
                        {
                            ManageableJob.ThreadState pauseState = manageableJob.stateOfPause();
                            if (pauseState == ManageableJob.ThreadState.ALREADY_FINISHED)
                            {
                                manager.onJobFailed(manageableJob, new java.lang.IllegalStateException("Call() cannot end with TERMINATED_BY_PAUSING if pause ended with ALREADY_FINISHED"));
                            }
                            else if (pauseState == ManageableJob.ThreadState.RETURNED)
                            {
                                manager.onJobPaused(manageableJob);
                            }
                        }
                    }
                    logger.debug("Job call ended by pausing " + manageableJob.job().name());
                    throw;
                }
                catch (Exception ex)
                {
                    lock (manager)
                    {
                        manageableJob.callFinishedWith(ManageableJob.ThreadState.THREW);
                        if (manageableJob.@is(ManageableJobState.STARTED) || manageableJob.@is(ManageableJobState.STARTING))
                        {
                            manager.onJobFailed(manageableJob, ex);
                        }
                        else if (manageableJob.@is(ManageableJobState.PAUSING))
                        {
                            ManageableJob.ThreadState pauseState = manageableJob.stateOfPause();
                            if (pauseState == ManageableJob.ThreadState.ALREADY_FINISHED)
                            {
                                manager.onJobFailed(manageableJob, ex);
                            }
                            else if (pauseState == ManageableJob.ThreadState.RETURNED)
                            {
                                manager.onJobPaused(manageableJob);
                            }
                        }
                    }
                    logger.debug("Job call got exception: " + manageableJob.job().name());
                    logger.debug(ex);
                    throw;
                }
            }

            /// <summary>
            /// Prefers the wrapped job's own task name when the job provides one, and falls back to
            /// its name otherwise.
            /// </summary>
            public virtual string getTaskName()
            {
                if (manageableJob.job() is NamedTask)
                {
                    return ((NamedTask)manageableJob.job()).getTaskName();
                }
                return manageableJob.job().name();
            }
        }

        /// <summary>
        /// Called from terminateJob while the manager lock is held; terminate enters the same
        /// monitor again, which the lock allows.
        /// </summary>
        private sealed class TerminateConsumer : java.util.function.Consumer
        {
            private readonly JobManager manager;
            private readonly TerminatedBy terminatedBy;

            internal TerminateConsumer(JobManager manager, TerminatedBy terminatedBy)
            {
                this.manager = manager;
                this.terminatedBy = terminatedBy;
            }

            public void accept(object k)
            {
                manager.terminate((ManageableJob)k, terminatedBy);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer k)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, k);
            }
        }

        /// <summary>
        /// Matches a job only by reference equality of its session with the given one.
        /// </summary>
        private sealed class BelongsToSession : java.util.function.Predicate
        {
            private readonly RunnableSession session;

            internal BelongsToSession(RunnableSession session)
            {
                this.session = session;
            }

            public bool test(object k)
            {
                return ((ManageableJob)k).job().getSession() == session;
            }

            public java.util.function.Predicate @and(java.util.function.Predicate k)
            {
                return java.util.function.Predicate.__DefaultMethods.and(this, k);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate k)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, k);
            }
        }

        /// <summary>
        /// Used in canStart's first test, so running parents blocked on a running sub-job are not
        /// counted against the pool size.
        /// </summary>
        private sealed class RunningWithoutRunningSubJobs : java.util.function.Predicate
        {
            private readonly JobManager manager;

            internal RunningWithoutRunningSubJobs(JobManager manager)
            {
                this.manager = manager;
            }

            public bool test(object k)
            {
                return manager.isRunningWithoutRunningSubJobs((ManageableJob)k);
            }

            public java.util.function.Predicate @and(java.util.function.Predicate k)
            {
                return java.util.function.Predicate.__DefaultMethods.and(this, k);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate k)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, k);
            }
        }

        /// <summary>
        /// Supplies each running job's weight for canStart's sum against MAX_WEIGHT.
        /// </summary>
        private sealed class JobWeight : java.util.function.ToIntFunction
        {
            internal JobWeight()
            {
            }

            public int applyAsInt(object k)
            {
                return ((ManageableJob)k).weight();
            }
        }

        /// <summary>
        /// Supplies each running job's memory estimate for canStart's comparison against maximum
        /// memory.
        /// </summary>
        private sealed class JobEstimatedMemory : java.util.function.ToIntFunction
        {
            internal JobEstimatedMemory()
            {
            }

            public int applyAsInt(object k)
            {
                return ((ManageableJob)k).estimatedMemory();
            }
        }

        /// <summary>
        /// Runs runTermination on a pool sub-thread, so the job's terminate call does not block the
        /// thread that asked for it.
        /// </summary>
        private sealed class TerminateTask : java.lang.Runnable
        {
            private readonly JobManager manager;
            private readonly ManageableJob job;

            internal TerminateTask(JobManager manager, ManageableJob job)
            {
                this.manager = manager;
                this.job = job;
            }

            public void run()
            {
                manager.runTermination(job);
            }
        }

        /// <summary>
        /// pauseJobIfRequired applies one weight to every running job.
        /// </summary>
        private sealed class SetWeight : java.util.function.Consumer
        {
            private readonly int weight;

            internal SetWeight(int weight)
            {
                this.weight = weight;
            }

            public void accept(object k)
            {
                ((ManageableJob)k).setWeight(weight);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer k)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, k);
            }
        }

        /// <summary>
        /// Reads the static theInstance, so it works only while stop() holds the class lock and has
        /// not yet cleared it.
        /// </summary>
        private sealed class TerminateOnStop : java.util.function.Consumer
        {
            internal TerminateOnStop()
            {
            }

            public void accept(object k)
            {
                theInstance.terminateJob(((JobInfo)k).getUuid());
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer k)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, k);
            }
        }

        /// <summary>
        /// informationAboutJobs uses this to collect jobs into its snapshot list while holding the
        /// lock.
        /// </summary>
        private sealed class AddToList : java.util.function.Consumer
        {
            private readonly java.util.List list;

            internal AddToList(java.util.List list)
            {
                this.list = list;
            }

            public void accept(object k)
            {
                list.add((ManageableJob)k);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer k)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, k);
            }
        }
    }
}
