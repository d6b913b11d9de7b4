/*
 * Writes a report view's data to a file as a progress task and records the outcome in the task's
 * status and error message. A file name ending in ".jar", in any case, gets the jar form of the
 * archive, and any other name gets the plain archive. Listeners on the task are cleared once run
 * ends.
 */
using System;

namespace cytanor.viewer
{
	
	public class SaveReportProgress:Progress
	{
		private java.io.File file = null;
		private ReportViewer rv = null;
		
		public SaveReportProgress(ReportView reportview, java.io.File file):base(reportview, 2)
		{
			this.file = file;
			rv = reportview.getReportViewer();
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
				// Opening the stream creates or truncates the file before anything is written, so
				// a failed write can leave it empty or partial.
				java.io.FileOutputStream fileoutputstream = new java.io.FileOutputStream(file);
				try
				{
					if (java.lang.String.instancehelper_endsWith(java.lang.String.instancehelper_toLowerCase(file.getName()), ".jar"))
					{
						ViewerUtils.debug("JRA save with viewer");
						cytanor.viewer.archive.ArchiveVersionInfo.WriteJarArchive(fileoutputstream, getReportView().getReportData());
					}
					else
					{
						ViewerUtils.debug("JRA save without viewer");
						cytanor.viewer.archive.ArchiveVersionInfo.WriteArchive(fileoutputstream, getReportView().getReportData());
					}
				}
				finally
				{
					// The stream is closed whether or not writing succeeds.
					fileoutputstream.close();
				}
				setStatus(STATUS_COMPLETED);
			}
			catch (System.Exception exception)
			{
				if (getStatus() == STATUS_CANCELED)
				{
					ViewerUtils.log("JRA Save: Operation canceled by user");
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
