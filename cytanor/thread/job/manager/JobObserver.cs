/*
 * A daemon thread wakes every checkInterval milliseconds, takes a copy of the running jobs from
 * the JobManager and asks it to terminate any job whose last recorded progress is older than the
 * configured timeout. Jobs seen in the terminating state get a TerminationInfo in terminatedJobs,
 * keyed by uuid. Once such a job has stayed terminating longer than the hard-kill timeout, it is
 * hard-killed once and marked with KILLED. Entries for jobs no longer in the running copy are
 * dropped at the end of each round. The constructor starts the thread and shutdown() stops it.
 */
using System;
using cytanor.config;
using cytanor.thread.job;

namespace cytanor.thread.job.manager
{
    /// <summary>
    /// JobObserver checks every minute that no job is stuck without progress; such jobs are terminated and, if they do not respond, hard-killed.
    /// </summary>
    public class JobObserver : java.lang.Object
    {
        /// <summary>
        /// Pause between rounds in milliseconds, set to 60000 by the static constructor.
        /// </summary>
        private static int checkInterval;

        /// <summary>
        /// Read on every round as an Integer number of seconds; values below 1 skip the whole
        /// round, which disables the checks without stopping the thread.
        /// </summary>
        private static ConfigValue jobTimeout;

        /// <summary>
        /// Seconds a job may stay terminating before it is hard-killed; 0 or less disables hard
        /// kill.
        /// </summary>
        private static ConfigValue hardKillTimeout;

        /// <summary>
        /// Stored in TerminationInfo.since after a hard kill so the job is not killed again; being
        /// negative, it can never be a real timestamp.
        /// </summary>
        private const int KILLED = -2;

        private JobManager jobManager;

        private bool shutdownRequested;

        /// <summary>
        /// Maps job uuid to TerminationInfo; it is only read and written by the observer thread,
        /// inside run.
        /// </summary>
        private java.util.Map terminatedJobs;

        private java.lang.Thread thread;

        private static bool hasUuid(string uuid, ManageableJob job)
        {
            return job.uuid().Equals(uuid);
        }

        private bool containsJob(string uuid, java.util.List jobs)
        {
            // True when any job in the list has the given uuid; used to keep the terminatedJobs
            // entries of jobs that are still running.
            return jobs.stream().anyMatch(new JobObserver.UuidMatcher(uuid));
        }

        private void startThread()
        {
            thread = new java.lang.Thread(new JobObserver.ObserverRunnable(this), "JobObserver");
            // A daemon thread does not keep the process alive when all other threads have ended.
            thread.setDaemon(true);
            thread.start();
        }

        public JobObserver(JobManager jobManager)
        {
            // The map must exist before startThread, since the new thread uses it.
            terminatedJobs = new java.util.HashMap();
            this.jobManager = jobManager;
            startThread();
        }

        public virtual void shutdown()
        {
            // The flag is set before the interrupt, so the thread that is woken early from sleep
            // finds it and leaves the loop.
            shutdownRequested = true;
            thread.interrupt();
        }

        static JobObserver()
        {
            JobObserver.checkInterval = 60000;
            JobObserver.jobTimeout = new ConfigValue(ConfigKey.JOB_TIMEOUT);
            JobObserver.hardKillTimeout = new ConfigValue(ConfigKey.JOB_TIMEOUT_HARDKILL);
        }

        internal class ObserverRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly JobObserver owner;

            internal ObserverRunnable(JobObserver owner)
            {
                this.owner = owner;
            }

            public virtual void run()
            {
                while (true)
                {
                    try
                    {
                        // An interrupt only ends the sleep early; whether to stop is decided by
                        // shutdownRequested below.
                        java.lang.Thread.sleep(checkInterval);
                    }
                    catch (java.lang.InterruptedException)
                    {
                    }
                    if (owner.shutdownRequested)
                        break;
                    // Re-read each round, so a changed config value applies from the next round
                    // on.
                    int timeout = ((java.lang.Integer)jobTimeout.get()).intValue();
                    if (timeout < 1)
                        continue;
                    long killTimeout = ((java.lang.Integer)hardKillTimeout.get()).intValue();
                    // Working on a copy lets the manager change its job list while this round
                    // runs; the same copy is used again for the cleanup below.
                    java.util.List jobs = owner.jobManager.copyOfRunningJobs();
                    java.util.Iterator iterator = jobs.iterator();
                    while (iterator.hasNext())
                    {
                        ManageableJob manageableJob = (ManageableJob)iterator.next();
                        JobObserver.TerminationInfo info = (JobObserver.TerminationInfo)owner.terminatedJobs.get(manageableJob.uuid());
                        if (info == null)
                        {
                            // The first sighting of a terminating job starts its hard-kill clock
                            // now, not at the moment termination was requested.
                            if (manageableJob.@is(ManageableJobState.TERMINATING))
                            {
                                owner.terminatedJobs.put(manageableJob.uuid(), new JobObserver.TerminationInfo());
                            }
                            else
                            {
                                long lastProgress = JobStore.@get(manageableJob.job()).getLastProgressTimestamp();
                                // A value of -1 means no progress has been recorded, so such jobs
                                // never time out. Example: with timeout 300 and last progress at
                                // 1,000,000 ms, the deadline is 1,300,000 ms, and any later round
                                // terminates the job.
                                if (lastProgress > -1L && lastProgress + timeout * 1000L < java.lang.System.currentTimeMillis())
                                {
                                    owner.jobManager.terminateJob(manageableJob.uuid(), TerminatedBy.byTimeout());
                                    JobManager.LOGGER.error(java.lang.String.format("The Job \"%s\" will be terminated because it did not make any progress since %tc.", new object[2]
                                    {
                                        manageableJob.job().name(),
                                        java.lang.Long.valueOf(JobStore.@get(manageableJob.job()).getLastProgressTimestamp())
                                    }));
                                }
                            }
                            continue;
                        }
                        // A job that has an entry and is still terminating is checked for hard
                        // kill; one that has an entry but is no longer terminating is only logged
                        // as a warning.
                        if (manageableJob.@is(ManageableJobState.TERMINATING))
                        {
                            if (killTimeout <= 0L)
                                continue;
                            // Example: with since at 5,000 ms and killTimeout 30, the kill happens
                            // on the first round after 35,000 ms.
                            if (!(info.since + killTimeout * 1000L < java.lang.System.currentTimeMillis()))
                                continue;
                            // Needed because with since = -2 the test above always passes; without
                            // this check, a killed job would be hard-killed again every round.
                            if (info.since == KILLED)
                                continue;
                            JobManager.LOGGER.error(java.lang.String.format("The Job \"%s\" will be hard-killed because it did not respond to termation since %tc.", new object[2]
                            {
                                manageableJob.job().name(),
                                java.lang.Long.valueOf(info.since)
                            }));
                            info.since = KILLED;
                            manageableJob.hardKill();
                            continue;
                        }
                        JobManager.LOGGER.warn(java.lang.String.format("[Observer] Job %s is %s", new object[2]
                        {
                            manageableJob.job().name(),
                            manageableJob.manageableJobState()
                        }));
                    }
                    // Drops entries for jobs absent from this round's copy, so terminatedJobs only
                    // holds running jobs. Iterator.remove is used because removing through the map
                    // while iterating would throw ConcurrentModificationException.
                    java.util.Iterator keys = owner.terminatedJobs.keySet().iterator();
                    while (keys.hasNext())
                    {
                        string uuid = (string)keys.next();
                        if (owner.containsJob(uuid, jobs))
                            continue;
                        keys.remove();
                    }
                }
            }
        }

        /// <summary>
        /// Remembers since when a job is in termination
        /// </summary>
        internal class TerminationInfo : java.lang.Object
        {
            /// <summary>
            /// Milliseconds since the epoch when the observer first saw the job terminating, or
            /// KILLED after a hard kill.
            /// </summary>
            internal long since;

            internal TerminationInfo()
            {
                since = java.lang.System.currentTimeMillis();
            }
        }

        /// <summary>
        /// Predicate wrapping hasUuid for the stream in containsJob; and, negate and or forward to
        /// the interface's default implementations.
        /// </summary>
        private sealed class UuidMatcher : java.util.function.Predicate
        {
            private readonly string uuid;

            internal UuidMatcher(string uuid) => this.uuid = uuid;

            public bool test(object h) => JobObserver.hasUuid(this.uuid, (ManageableJob)h);

            public java.util.function.Predicate and(java.util.function.Predicate h) => java.util.function.Predicate.__DefaultMethods.and(this, h);

            public java.util.function.Predicate negate() => java.util.function.Predicate.__DefaultMethods.negate(this);

            public java.util.function.Predicate or(java.util.function.Predicate h) => java.util.function.Predicate.__DefaultMethods.or(this, h);
        }
    }
}
