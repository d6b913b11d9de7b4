/*
 * Provides the base for long-running viewer tasks that run on their own worker thread. The base
 * tracks status, total work and current step, and publishes each change as a property change
 * event. Subclasses supply the name, cancel and run. startProgress creates the thread, marks the
 * task running and starts it. setStatus wakes every thread blocked in waitUntilFinished, which
 * returns once the status is completed, canceled or error. A task built from a report view
 * registers itself with that viewer's progress pool and takes its parent component and context
 * from the view. Errors go to the context when one exists and are printed otherwise.
 */
using java.awt;
using java.beans;
using java.lang;

namespace cytanor.viewer
{
    public abstract class Progress : Runnable
    {
        public const int TYPE_PAGELOADER = 0;
        public const int TYPE_PRINT = 1;
        public const int TYPE_EXPORT = 2;
        public const int TYPE_SEARCH = 3;
        public const int TYPE_INVISIBLE = 4;

        /// <summary>
        /// Only COMPLETED, CANCELED and ERROR count as finished, while IDLE and RUNNING keep
        /// waiters blocked.
        /// </summary>
        public const int STATUS_NOT_INITIALIZED = -1;
        public const int STATUS_INITIALIZED = 0;
        public const int STATUS_RUNNING = 1;
        public const int STATUS_COMPLETED = 2;
        public const int STATUS_CANCELED = 3;
        public const int STATUS_ERROR = 4;
        public const int STATUS_IDLE = 5;

        /// <summary>
        /// These names identify which value changed in events sent to listeners added through
        /// addPropertyChangeListener.
        /// </summary>
        public const string PROP_PROGRESS_STATUS    = "ProgressStatus";
        public const string PROP_PROGRESS_TOTAL     = "ProgressTotal";
        public const string PROP_PROGRESS_STEP      = "ProgressStep";
        public const string PROP_PROGRESS_INDETERMINATE = "ProgressIndeterminate";

        internal PropertyChangeSupport PropertyChanges;

        private int type;
        /// <summary>
        /// Both constructors replace this with STATUS_INITIALIZED right away, so the -1 value is
        /// never seen from outside.
        /// </summary>
        private int status = STATUS_NOT_INITIALIZED;
        private int total;
        private int progress;
        private bool indeterminate;

        private string message;

        private ReportView reportView;

        private ViewerContext context;

        private Component parent;
        /// <summary>
        /// Stays null until startProgress runs, and is replaced on each start once the previous
        /// thread has ended.
        /// </summary>
        internal Thread worker;

        public abstract string getName();
        public abstract void cancel();
        public abstract void run();

        public virtual int getStatus()
        {
            return status;
        }

        public virtual bool isFinished()
        {
            var finished = status == STATUS_CANCELED || status == STATUS_COMPLETED || status == STATUS_ERROR;
            return finished;
        }

        public virtual void setErrorMessage(string msg)
        {
            message = msg;
        }

        /// <summary>
        /// PropertyChangeSupport sends no event when the old and new values are equal, but waiters
        /// are still notified either way.
        /// </summary>
        public virtual void setStatus(int status)
        {
            var tempStatus = this.status;
            this.status = status;
            PropertyChanges.firePropertyChange(PROP_PROGRESS_STATUS, tempStatus, this.status);
            // The monitor must be held to call notifyAll, and this is the same monitor that
            // waitUntilFinished waits on.
            lock (this)
            {
                java.lang.Object.instancehelper_notifyAll(this);
            }
        }

        public virtual void setTotalProgress(int total)
        {
            var tempTotal = this.total;
            this.total = total;
            // A total of zero moves the status to IDLE, and a nonzero total brings an IDLE task
            // back to RUNNING. For example, with status IDLE, setTotalProgress(10) sets RUNNING.
            // Other statuses are left as they are, and the total event fires after any status
            // event.
            if (total == 0)
            {
                setStatus(STATUS_IDLE);
            }
            else
            {
                if (getStatus() == STATUS_IDLE)
                {
                    setStatus(STATUS_RUNNING);
                }
            }
            PropertyChanges.firePropertyChange(PROP_PROGRESS_TOTAL, tempTotal, total);
        }

        public Progress(ReportView reportView, int type)
        {
            PropertyChanges = new PropertyChangeSupport(this);
            this.type = type;
            this.reportView = reportView;
            // Without a report view, parent and context stay null, so showError prints the stack
            // trace instead.
            if (reportView != null)
            {
                // Registration happens in the base constructor, before the subclass constructor
                // has run.
                reportView.getReportViewer().getProgressPool().AddProgress(this);
                parent = reportView.getComponent();
                context = reportView.getReportViewer().getViewerContext();
            }
            setStatus(STATUS_INITIALIZED);
        }

        public Progress(Component parent, ViewerContext viewerContext, int type)
        {
            PropertyChanges = new PropertyChangeSupport(this);
            this.type = type;
            context = viewerContext;
            this.parent = parent;
            setStatus(STATUS_INITIALIZED);
        }

        public void startProgress()
        {
            // Only a live thread blocks a restart, so a finished task can be started again with a
            // new thread.
            if (worker != null && worker.isAlive())
            {
                var text = "Progress '" + getName() + "' is already running";
                throw new ViewerException(text);
            }
            else
            {
                worker = new Thread(this, getName());
                worker.setPriority(5);
                setStatus(STATUS_RUNNING);
                // Clears any error message left from an earlier run.
                setErrorMessage(null);
                if (indeterminate)
                {
                    // setDaemon must be called before start, and a daemon worker does not keep the
                    // JVM running.
                    worker.setDaemon(true);
                    // A nonzero total keeps the status RUNNING, whereas a total of zero would set
                    // it to IDLE.
                    setTotalProgress(1);
                }

                worker.start();
            }
        }

        public virtual int getType()
        {
            return type;
        }

        public virtual void waitUntilFinished()
        {
            // The condition is checked again after every wake-up, because setStatus notifies on
            // every change and not only on completion. If the thread is interrupted, the method
            // returns quietly even though the task may not be finished.
            try
            {
                lock (this)
                {
                    while (true)
                    {
                        if (isFinished())
                        {
                            break;
                        }

                        java.lang.Object.instancehelper_wait(this);
                    }
                }
            }
            catch (InterruptedException)
            {
            }
        }

        public virtual bool isIndeterminate()
        {
            return indeterminate;
        }

        public virtual void setIndeterminate(bool indeterminate)
        {
            var previous = this.indeterminate;
            this.indeterminate = indeterminate;
            PropertyChanges.firePropertyChange(PROP_PROGRESS_INDETERMINATE, previous, indeterminate);
        }

        public virtual bool isCanceled()
        {
            return status == STATUS_CANCELED;
        }

        public virtual bool isErrored()
        {
            return status == STATUS_ERROR;
        }

        public virtual int getTotalProgress()
        {
            return total;
        }

        /// <summary>
        /// The step is stored without being checked against the total.
        /// </summary>
        public virtual void setProgress(int step)
        {
            var tempProgress = progress;
            progress = step;
            PropertyChanges.firePropertyChange(PROP_PROGRESS_STEP, tempProgress, progress);
        }

        public virtual int getProgress()
        {
            return progress;
        }

        public virtual ReportView getReportView()
        {
            return reportView;
        }

        public virtual string getErrorMessage()
        {
            return message;
        }

        /// <summary>
        /// The message and ERROR status are set before reporting, so waiters are released even if
        /// the error display blocks.
        /// </summary>
        public virtual void showError(System.Exception th)
        {
            setErrorMessage(Throwable.instancehelper_getMessage(th));
            setStatus(STATUS_ERROR);
            if (context == null)
            {
                ViewerUtils.printStackTrace(th);
            }
            else
            {
                context.showError(th, parent);
            }
        }

        public virtual void addPropertyChangeListener(PropertyChangeListener l)
        {
            PropertyChanges.addPropertyChangeListener(l);
        }

        public virtual void removePropertyChangeListener(PropertyChangeListener l)
        {
            PropertyChanges.removePropertyChangeListener(l);
        }

        protected internal virtual void ClearPropertyChangeListeners()
        {
            // The listeners are copied into an array first, so each one is removed from the
            // support object while walking that copy.
            PropertyChangeListener[] listeners = PropertyChanges.getPropertyChangeListeners();
            for (var i = 0; i < listeners.Length; i++)
            {
                PropertyChangeListener pcl = listeners[i];
                PropertyChanges.removePropertyChangeListener(pcl);
            }
        }
        /// <summary>
        /// Exposes the same support object as the PropertyChanges field, so both always refer to
        /// one instance.
        /// </summary>
        protected internal PropertyChangeSupport ChangeSupport
        {
            get { return PropertyChanges; }
            private set { PropertyChanges = value; }
        }
    }
}
