/*
 * Holds eight integer drawing settings with a text dump, and runs a search as a cancellable
 * progress job. SearchProgress builds its SearchTask once, in the constructor. Its run method
 * executes that task and turns the outcome into a status. Its cancel method, called from
 * elsewhere, stops the task, marks the status canceled, shows the navigation panel and interrupts
 * the worker. Property change listeners are cleared whenever run ends.
 */
using java.lang;

namespace cytanor.viewer
{
    internal class Adornment : java.lang.Object
    {
        internal int leftStyle;

        internal int rightStyle;

        internal int topStyle;

        internal int bottomStyle;

        internal int lineWidth;

        internal int ellipseWidth;

        internal int ellipseHeight;

        internal int shadow;

        /// <summary>
        /// Copies each argument into the field of the same name without checks; the no-argument
        /// constructor leaves all eight fields at zero.
        /// </summary>
        internal Adornment(int leftStyle, int rightStyle, int topStyle, int bottomStyle, int lineWidth, int ellipseWidth, int ellipseHeight,
            int shadow)
        {
            this.leftStyle = leftStyle;
            this.rightStyle = rightStyle;
            this.topStyle = topStyle;
            this.bottomStyle = bottomStyle;
            this.lineWidth = lineWidth;
            this.ellipseWidth = ellipseWidth;
            this.ellipseHeight = ellipseHeight;
            this.shadow = shadow;
        }

        internal Adornment()
        {
        }

        public override string toString()
        {
            // The text ends with a newline after the closing bracket, so successive dumps print on
            // separate lines.
            return new StringBuilder().append("Adornment [leftStyle=")
                .append(leftStyle)
                .append(", rightStyle=")
                .append(rightStyle)
                .append(", topStyle=")
                .append(topStyle)
                .append(", bottomStyle=")
                .append(bottomStyle)
                .append(", lineWidth=")
                .append(lineWidth)
                .append(", ellipseWidth=")
                .append(ellipseWidth)
                .append(", ellipseHeight=")
                .append(ellipseHeight)
                .append(", shadow=")
                .append(shadow)
                .append("]\n")
                .toString();
        }
    }

    public class SearchProgress : Progress
    {
        private readonly SearchTask searchTask;

        private readonly INavigationPanel navigationPanel;

        public SearchProgress(ReportView rv, INavigationPanel panel, string searchText, int flags, int startPage)
            : base(rv, 3)
        {
            navigationPanel = panel;
            // The bar stays indeterminate: run sets a total of 1 and never advances it here.
            setIndeterminate(true);
            searchTask = new SearchTask(panel, searchText, flags, startPage);
        }

        public override void cancel()
        {
            // The task is canceled before the status changes, so a run whose task then throws sees
            // isCanceled as true and skips the error path.
            searchTask.cancel();
            setStatus(STATUS_CANCELED);
            navigationPanel.Show();
            worker.interrupt();
        }

        public override string getName()
        {
            return "Search";
        }

        public override void run()
        {
            try
            {
                setTotalProgress(1);
                try
                {
                    // Runs the search synchronously on the thread that called run.
                    searchTask.run();
                }
                catch (System.Exception ex)
                {
                    // An exception from a canceled task is not shown to the user, and the status 3
                    // set by cancel stays.
                    if (!searchTask.isCanceled())
                    {
                        navigationPanel.showError(ex);
                        navigationPanel.Show();
                        setErrorMessage(Throwable.instancehelper_getMessage(ex));
                        setStatus(STATUS_ERROR);
                    }
                    // Returning skips the completed status, but the finally block still clears the
                    // listeners.
                    return;
                }
                // A task that was canceled and did not throw gets no status change here, so the
                // status set by cancel remains.
                if (!searchTask.isCanceled())
                    setStatus(STATUS_COMPLETED);
            }
            finally
            {
                ClearPropertyChangeListeners();
            }
        }
    }
}
