/*
 * Cancels a report load for a scroll pane. The cancel path marks the pane as loading and not
 * refreshing, sets a canceled status and shows a canceled message. It then hands teardown to
 * CancelWorker before the base cancel runs. CancelWorker stops the pane's report data, clears the
 * task queue, interrupts any live worker thread and updates the pane's enabled state.
 */
using System.Runtime.CompilerServices;
using cytanor.viewer.i18n;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class ReportLoadTask : TaskQueueWorker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReportLoadTask(ReportScrollPane pane, JComponent component)
			: base(pane.GetReportViewer(), component, 0)
		{
			scrollPane = pane;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void cancel()
		{
			try
			{
				scrollPane.SetLoading(true);
				scrollPane.SetRefreshing(false);
				setStatus(STATUS_CANCELED);
				SwingReportView reportView = scrollPane.GetReportViewer();
				reportView.getReportViewer().getViewerContext().showStatusMessage(reportView, Messages.getMsg("error.loading.canceled"), true);
				CancelWorker cancelWorker = new CancelWorker(this);
				// On the event dispatch thread, teardown runs on a new thread so stopping and
				// interrupting do not block the UI. Elsewhere it runs inline, finishing before
				// base.cancel.
				if (SwingUtilities.isEventDispatchThread())
				{
					new Thread(cancelWorker, "Worker - Cancel Loading").start();
				}
				else
				{
					cancelWorker.run();
				}
				base.cancel();
			}
			catch (ViewerException)
			{
				// A ViewerException skips the remaining steps, including base.cancel.
				ViewerUtils.debug("progress canceled");
				return;
			}
		}

		public override string getName()
		{
			return "Worker - DataFetcher";
		}

		internal class CancelWorker : java.lang.Object, Runnable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				try
				{
					owner.scrollPane.getReportData().stop();
					List taskQueue = owner.GetTaskQueue();
					taskQueue.clear();
					// Only a thread still alive is interrupted, and the reference is then cleared.
					if (owner.worker != null && owner.worker.isAlive())
					{
						owner.worker.interrupt();
						owner.worker = null;
					}
					owner.scrollPane.UpdateEnabledState();
				}
				catch (ViewerException)
				{
					ViewerUtils.debug("progress canceled");
					return;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CancelWorker(ReportLoadTask task)
			{
				owner = task;
			}

			internal ReportLoadTask owner;
		}

		private ReportScrollPane scrollPane;
	}
}
