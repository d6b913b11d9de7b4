/*
 * Loads a report archive from a file as a progress task. The file is read into render data, which
 * is handed to the viewer as a new report view, and the outcome is written to the task's status
 * and error message. Listeners on the task are cleared once run ends, whatever the outcome.
 */
using System;

namespace cytanor.viewer
{
	public class LoadReportProgress:Progress
	{
		private ReportViewer rv = null;
		
		private java.io.File file = null;
		
		public LoadReportProgress(ReportViewer reportviewer, java.io.File file):base(reportviewer.getComponent(), reportviewer.getViewerContext(), 0)
		{
			rv = reportviewer;
			this.file = file;
		}
		
		public override void  cancel()
		{
			setStatus(STATUS_CANCELED);
		}
		
		public override System.String getName()
		{
			return "JRA load progress";
		}
		
		public override void  run()
		{
			try
			{
				java.io.FileInputStream fileinputstream = new java.io.FileInputStream(file);
				RenderData renderdata;
				try
				{
					renderdata = cytanor.viewer.archive.ArchiveVersionInfo.ReadArchive(fileinputstream);
				}
				finally
				{
					// The stream is closed whether or not reading succeeds.
					fileinputstream.close();
				}
				// If adding the view throws, the status never reaches completed, and the catch
				// below reports the error.
				rv.addNewReportView(renderdata, true);
				setStatus(STATUS_COMPLETED);
			}
			catch (ViewerException viewerexception)
			{
				// A ViewerException is shown to the user and recorded as a failure in the status
				// and the error message.
				rv.getViewerContext().showError(viewerexception, rv);
				setErrorMessage(java.lang.Throwable.instancehelper_getMessage(viewerexception));
				setStatus(STATUS_ERROR);
			}
			catch (System.Exception exception)
			{
				// A cancel sets the status while run may still be reading, so an exception that
				// follows is only logged and not shown.
				if (getStatus() == STATUS_CANCELED)
				{
					ViewerUtils.log("JRA Load: Operation canceled by user");
				}
				else
				{
					rv.getViewerContext().showError(exception, rv);
					setErrorMessage(java.lang.Throwable.instancehelper_getMessage(exception));
					setStatus(STATUS_ERROR);
				}
			}
			finally
			{
				ClearPropertyChangeListeners();
			}
		}
	}
}
