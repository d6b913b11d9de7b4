/*
 * Switches the current report view between modes for action ids 9 to 12 and enables those actions
 * according to loading status and page count.
 */
using System;
using System.Runtime.CompilerServices;
using java.awt.@event;
using IKVM.Runtime;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	internal class ViewModeAction : ViewerAction
	{
		[LineNumberTable(new byte[]
		{
			159,
			48,
			162,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewModeAction(ReportViewer rv, String str1, String str2, int i1, int i2, int i3, ActionPool ap)
			: base(rv, str1, str2, i1, i2, i3, ap)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			46,
			162,
			105,
			130,
			159,
			2,
			109,
			131,
			109,
			131,
			109,
			131,
			175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			if (CurrentView == null)
				return;

			// Id 9 sets mode 1, 10 sets 4, 11 sets 2 and 12 sets 8; any other id does nothing.
			switch (GetActionId())
			{
				case 9:
					CurrentView.setViewMode(1);
					break;
				case 10:
					CurrentView.setViewMode(4);
					break;
				case 11:
					CurrentView.setViewMode(2);
					break;
				case 12:
					CurrentView.setViewMode(8);
					break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			39,
			66,
			108,
			109,
			146,
			164,
			170,
			159,
			2,
			104,
			195,
			249,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void UpdateEnabledState()
		{
            // With no current view the enabled state is left as it was.
            if (CurrentView != null)
            {
                int totalPages = CurrentView.getTotalPages();
                // CurrentView must be a SwingReportView here, or the cast throws.
                int loadingStatus = ((SwingReportView)CurrentView).getLoadingStatus();
                // Loading status 0 disables all four actions.
                if (loadingStatus == 0)
                    ApplyEnabled(false);
                else
                    switch (GetActionId())
                    {
                        case 9:
                            ApplyEnabled(true);
                            break;
                        case 10:
                        case 11:
                        case 12:
                            // Needs a page count above 1 that is not int.MaxValue: 5 pages
                            // enables, 1 page or int.MaxValue disables. Id 9 ignores the page
                            // count.
                            ApplyEnabled(totalPages != int.MaxValue && totalPages > 1);
                            break;
                    }
            }
        }

		[HideFromJava]
		protected ViewModeAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
