/*
 * Enables and performs four page-navigation commands, chosen by the action id: 3 goes to the first
 * page, 4 to the previous, 5 to the next and 6 to the last. UpdateEnabledState works out
 * enablement from the current view's page, total and loading status. actionPerformed recomputes it
 * right after each move.
 */
using System;
using System.Runtime.Serialization;
using java.awt.@event;

namespace cytanor.viewer
{
    [Serializable]
    internal class PageNavigationAction : ViewerAction
    {
        internal override void UpdateEnabledState()
        {
            if (CurrentView != null)
            {
                int currentPage = CurrentView.getCurrentPage();
                int totalPages = CurrentView.getTotalPages();
                // A total of int.MaxValue marks a page count that is not yet known.
                bool totalUnknown = totalPages == int.MaxValue;
                // Both casts require the current view to be a SwingReportView; any other view
                // throws InvalidCastException.
                bool lastPageVisible = ReportScrollPane.IsAtEndOfReportOf(((SwingReportView)CurrentView).GetReportPanel());
                int loadingStatus = ((SwingReportView)CurrentView).getLoadingStatus();
                // Loading statuses 0 and -1 disable the action whatever its id.
                if (loadingStatus == 0 || loadingStatus == -1)
                {
                    ApplyEnabled(false);
                }
                else
                {
                    // Ids other than 3 to 6 leave the enabled state as it was.
                    switch (GetActionId())
                    {
                        case 3:
                        case 4:
                            // On page 1 both first and previous are disabled; from page 2 on both
                            // are enabled.
                            ApplyEnabled(currentPage > 1);
                            break;
                        case 5:
                            // With an unknown total, next stays enabled only while the loading
                            // status is 1. With status 2 and a total of int.MaxValue, it is
                            // disabled.
                            ApplyEnabled(!lastPageVisible && (loadingStatus == 1 || !totalUnknown));
                            break;
                        case 6:
                            // Last always needs a known total, whatever the loading status.
                            ApplyEnabled(!lastPageVisible && !totalUnknown);
                            break;
                    }
                }
            }
            else
                ApplyEnabled(false);
        }

        public override void actionPerformed(ActionEvent e)
        {
            if (CurrentView == null)
                return;
            switch (GetActionId())
            {
                case 3:
                    CurrentView.goToPage(1);
                    break;
                case 4:
                    CurrentView.prevPage();
                    break;
                case 5:
                    CurrentView.nextPage();
                    break;
                case 6:
                    CurrentView.goToLastPage();
                    break;
            }
            // Refreshes the state so the buttons match the new page at once.
            UpdateEnabledState();
        }

        internal PageNavigationAction(ReportViewer rv, string str1, string str2, int i1, int i2, int i3, ActionPool ap)
            : base(rv, str1, str2, i1, i2, i3, ap)
        {
        }

        protected PageNavigationAction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
