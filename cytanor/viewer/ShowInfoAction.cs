/*
 * An action that asks the viewer's context to show its information; it is enabled once when built,
 * and UpdateEnabledState leaves that unchanged.
 */
using System;

namespace cytanor.viewer
{
	
	[Serializable]
	internal class ShowInfoAction:ViewerAction
	{
		internal ReportViewer Viewer = null;
		
		internal ShowInfoAction(ReportViewer reportviewer, System.String str1, System.String str2, int ds, int i, int j, ActionPool actionpool):base(reportviewer, str1, str2, ds, i, j, actionpool)
		{
			Viewer = reportviewer;
			ApplyEnabled(true);
		}
		
		public override void  actionPerformed(java.awt.@event.ActionEvent actionevent)
		{
			Viewer.getViewerContext().showInfo();
		}
		
		internal override void  UpdateEnabledState()
		{
		}
	}
}
