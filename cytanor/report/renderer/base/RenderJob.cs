/*
 * Wraps a Runnable as a job of the job manager. call runs the task on the calling thread and then
 * sets progress to 100. Progress lives in done, which the ProgressUpdater can also write. Resource
 * and client figures report zero or empty, and the state and lifecycle callbacks do nothing.
 */
namespace cytanor.report.renderer.@base
{
    /// <summary>
    /// A background step of a main report's rendering (ReportRendererBase.StartBackgroundTask) run as a job of the
    /// job manager, in a render session of its own (as the sub-thread branch of StartBackgroundTask runs it).
    /// </summary>
    public class RenderJob : java.lang.Object, cytanor.thread.job.Job
    {
        private readonly java.lang.Runnable task;
        private readonly cytanor.report.ReportRendererBase renderer;
        private readonly cytanor.thread.RunnableSession session;
        private int done;

        public RenderJob(java.lang.Runnable task, cytanor.report.ReportRendererBase renderer)
        {
            this.task = task;
            this.renderer = renderer;
            // The session is made once here, so getSession returns the same RenderSession for the
            // whole job.
            this.session = new RenderSession(renderer);
        }

        public virtual object call()
        {
            // If run throws, the exception leaves call and done keeps its last value instead of
            // 100.
            task.run();
            done = 100;
            return null;
        }

        public virtual string jobType() => "Reporting";
        public virtual long memorySize() => 0;
        public virtual string name() => "Rendering " + java.lang.String.valueOf(renderer);
        public virtual long objectHandles() => 0;
        public virtual int progress() => done;
        public virtual long swapSize() => 0;
        public virtual string clientAddress() => "";
        public virtual int estimatedMemory() => 0;
        public virtual cytanor.thread.RunnableSession getSession() => session;
        public virtual void jobStateChanged(cytanor.thread.job.ManageableJobState state, int queuePosition) { }
        public virtual void terminate(cytanor.thread.job.TerminatedBy terminatedBy) { }
        public virtual void prepare() { }
        public virtual cytanor.thread.job.JobProgressUpdater getProgressUpdater() => new ProgressUpdater(this);

        private sealed class ProgressUpdater : java.lang.Object, cytanor.thread.job.JobProgressUpdater
        {
            private readonly RenderJob job;
            internal ProgressUpdater(RenderJob job) { this.job = job; }
            /// <summary>
            /// Writes straight into the job's done with no bounds check, so progress can exceed 100
            /// or go back; a finished call still ends by setting 100.
            /// </summary>
            public void updateProgress(int progress) { job.done = progress; }
        }
    }
}
