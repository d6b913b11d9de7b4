/*
 * Runs an IProgressTask on a SwingWorker while an undecorated modal dialog shows a progress view,
 * then returns the task's result or rethrows its failure. call() builds the dialog on the event
 * dispatch thread and blocks until that step ends; the dialog is made visible only if the worker
 * is still running after DELAY ms. The runner listens to the task, forwarding its messages and
 * values to the model and view, and to the view's cancel button. Cancel sets a flag that a timer
 * polls to close the dialog. DefaultProgressTask is a base task that passes its progress updates
 * on to registered listeners.
 */
using System;

namespace cytanor.lib.swing.progress
{
	public class ProgressRunner : java.lang.Object, IProgressChangeListener, java.awt.@event.ActionListener, java.util.EventListener
	{
		/// <summary>
		/// Filled by checkWorkerResult from worker.get(); call() rethrows the execution failure
		/// before the interruption.
		/// </summary>
		private java.lang.InterruptedException interruptedException;
		private java.util.concurrent.ExecutionException executionException;
		private readonly IProgressTask task;
		/// <summary>
		/// Written on the worker thread in doInBackground and returned by call() unless canceled is
		/// set.
		/// </summary>
		private object result;
		private IProgressView progressView;
		private IProgressModel progressModel;
		private readonly java.awt.Component parent;
		/// <summary>
		/// Once true, progress updates from the task are ignored so the canceling message stays
		/// shown, and call() returns null.
		/// </summary>
		private bool canceled;
		private const long DELAY = 500L;
		protected internal const int CANCEL_CHECK_DELAY = 100;
		private javax.swing.Timer cancelTimer;
		private javax.swing.SwingWorker worker;

		/// <summary>
		/// Runs from both done() and call(); calling get() only when the worker is done keeps it
		/// from blocking.
		/// </summary>
		private void checkWorkerResult()
		{
			try
			{
				if (worker.isDone())
				{
					worker.get();
				}
			}
			catch (java.lang.InterruptedException e)
			{
				interruptedException = e;
			}
			catch (java.util.concurrent.ExecutionException e)
			{
				executionException = e;
			}
		}

		/// <summary>
		/// Either branch runs r to completion before returning. invokeAndWait wraps an exception
		/// thrown by r in InvocationTargetException, which call() turns into ExecutionException.
		/// </summary>
		private static void runOnDispatchThread(java.lang.Runnable r)
		{
			if (java.awt.EventQueue.isDispatchThread())
			{
				r.run();
			}
			else
			{
				java.awt.EventQueue.invokeAndWait(r);
			}
		}

		private void closeDialog(javax.swing.JDialog jd)
		{
			// Deferred with invokeLater so the close runs on the dispatch thread after the current
			// event, whichever thread or callback asks for it.
			javax.swing.SwingUtilities.invokeLater(new CloseDialogRunnable(this, jd));
		}

		private void startCancelCheckTimer(javax.swing.JDialog jd)
		{
			// Fires on the dispatch thread every 100 ms while the modal dialog is up, closing it
			// once cancel has been pressed.
			cancelTimer = new javax.swing.Timer(CANCEL_CHECK_DELAY, new CancelCheckListener(this, jd));
			cancelTimer.start();
		}

		/// <summary>
		/// Both factories are called from the constructor, so an override runs before a subclass
		/// constructor body.
		/// </summary>
		protected internal virtual IProgressModel createProgressModel()
		{
			return new ProgressModel();
		}

		protected internal virtual IProgressView createProgressView(IProgressModel model)
		{
			return new ProgressPanel(model);
		}

		public ProgressRunner(java.awt.Component parent, IProgressTask task)
		{
			this.parent = parent;
			this.task = task;
			progressModel = createProgressModel();
			progressView = createProgressView(progressModel);
			progressView.addCancelListener(this);
			task.addProgressChangeListener(this);
		}

		public virtual IProgressView getProgressView()
		{
			return progressView;
		}

		public virtual object call()
		{
			try
			{
				// Returns only after the dialog step finishes: at once for a fast task, or once
				// the modal dialog has been closed.
				runOnDispatchThread(new ShowDialogRunnable(this));
			}
			catch (java.lang.reflect.InvocationTargetException e)
			{
				throw new java.util.concurrent.ExecutionException(e);
			}
			// If cancel closed the dialog while the worker still runs, nothing is recorded here
			// and the outcome rests on canceled.
			checkWorkerResult();
			if (executionException != null)
			{
				throw executionException;
			}
			if (interruptedException != null)
			{
				throw interruptedException;
			}
			// Cancel wins even when the task went on to finish with a value.
			if (canceled)
			{
				return null;
			}
			return result;
		}

		public virtual void setCurrentMessage(string msg)
		{
			if (!canceled)
			{
				progressModel.setCurrentMessage(msg);
				progressView.refresh();
			}
		}

		public virtual void setCurrentValue(int value)
		{
			if (!canceled)
			{
				progressModel.setValue(value);
				progressView.refresh();
			}
		}

		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			// The message is set before the flag, because setCurrentMessage drops updates once
			// canceled is true.
			progressModel.setCurrentMessage(cytanor.lib.i18n.Msg.getMsg("ProgressRunner.canceling"));
			canceled = true;
			task.cancel();
			progressView.refresh();
		}

		public virtual bool isCanceled()
		{
			return canceled;
		}

		internal class ShowDialogRunnable : java.lang.Object, java.lang.Runnable
		{
			internal readonly ProgressRunner runner;

			internal ShowDialogRunnable(ProgressRunner runner)
			{
				this.runner = runner;
			}

			public virtual void run()
			{
				// Owner is the parent itself if it is a Window, else its window ancestor, else
				// null. The dialog constructor is then chosen by owner type: Dialog, Frame or
				// null, or another Window.
				java.awt.Window owner = runner.parent != null ? javax.swing.SwingUtilities.getWindowAncestor(runner.parent) : null;
				if (runner.parent is java.awt.Window)
				{
					owner = (java.awt.Window)runner.parent;
				}
				javax.swing.JDialog dialog;
				if (owner is java.awt.Dialog)
				{
					dialog = new javax.swing.JDialog((java.awt.Dialog)owner, true);
				}
				else if (owner == null || owner is java.awt.Frame)
				{
					dialog = new javax.swing.JDialog((java.awt.Frame)owner, true);
				}
				else
				{
					dialog = new javax.swing.JDialog(owner, java.awt.Dialog.DEFAULT_MODALITY_TYPE);
				}
				dialog.setUndecorated(true);
				runner.worker = new ProgressWorker(this, dialog);
				dialog.add(runner.progressView.getComponent());
				dialog.pack();
				dialog.setLocationRelativeTo(owner);
				// wait releases the dialog's monitor for up to DELAY (500 ms), so a task finishing
				// in under half a second never shows the dialog. done() later disposes the unshown
				// dialog.
				lock (dialog)
				{
					runner.worker.execute();
					try
					{
						java.lang.Object.instancehelper_wait(dialog, DELAY);
						if (!runner.worker.isDone())
						{
							runner.startCancelCheckTimer(dialog);
							dialog.setVisible(true);
						}
					}
					catch (java.lang.InterruptedException e)
					{
						cytanor.lib.core.LibBase.getInstance().getLogHandler().debug(e.getMessage());
					}
				}
			}

			internal class ProgressWorker : javax.swing.SwingWorker
			{
				internal readonly javax.swing.JDialog dialog;
				internal readonly ShowDialogRunnable outer;

				internal ProgressWorker(ShowDialogRunnable outer, javax.swing.JDialog dialog)
				{
					this.outer = outer;
					this.dialog = dialog;
				}

				protected override object doInBackground()
				{
					object value = outer.runner.task.call();
					// Disabling cancel after the task returns keeps a late click from making
					// call() discard a finished result.
					outer.runner.progressView.setCancelButtonEnabled(false);
					outer.runner.result = value;
					return value;
				}

				protected override void done()
				{
					try
					{
						// Records any failure before closing; the finally closes the dialog even
						// if checkWorkerResult throws something it does not catch.
						outer.runner.checkWorkerResult();
					}
					finally
					{
						// Takes the same monitor that ShowDialogRunnable holds around execute and
						// wait.
						lock (dialog)
						{
							outer.runner.closeDialog(dialog);
						}
					}
				}
			}
		}

		internal class CancelCheckListener : java.lang.Object, java.awt.@event.ActionListener, java.util.EventListener
		{
			internal readonly javax.swing.JDialog dialog;
			internal readonly ProgressRunner runner;

			internal CancelCheckListener(ProgressRunner runner, javax.swing.JDialog dialog)
			{
				this.runner = runner;
				this.dialog = dialog;
			}

			public virtual void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// Only cancellation closes the dialog here; normal completion closes it through
				// done().
				if (runner.canceled)
				{
					runner.closeDialog(dialog);
				}
			}
		}

		internal class CloseDialogRunnable : java.lang.Object, java.lang.Runnable
		{
			internal readonly javax.swing.JDialog dialog;
			internal readonly ProgressRunner runner;

			internal CloseDialogRunnable(ProgressRunner runner, javax.swing.JDialog dialog)
			{
				this.runner = runner;
				this.dialog = dialog;
			}

			public virtual void run()
			{
				dialog.setVisible(false);
				dialog.dispose();
				// cancelTimer is null when the dialog was never shown, because the timer starts
				// only alongside setVisible.
				if (runner.cancelTimer != null)
				{
					runner.cancelTimer.stop();
				}
				runner.progressView.stopTimer();
			}
		}
	}

	/// <summary>
	/// Subclasses implement call and cancel and report progress through setCurrentMessage and
	/// setCurrentValue. These notify listeners in registration order; a listener added twice is
	/// notified twice, and remove drops one registration.
	/// </summary>
	public abstract class DefaultProgressTask : java.lang.Object, IProgressChangeListener, IProgressTask, java.util.concurrent.Callable
	{
		private java.util.List listeners;

		public abstract object call();

		public abstract void cancel();

		public DefaultProgressTask()
		{
			this.listeners = new java.util.ArrayList();
		}

		public virtual void addProgressChangeListener(IProgressChangeListener listener)
		{
			this.listeners.add(listener);
		}

		public virtual void removeProgressChangeListener(IProgressChangeListener listener)
		{
			this.listeners.remove(listener);
		}

		public virtual void setCurrentMessage(string msg)
		{
			java.util.Iterator iterator = this.listeners.iterator();
			for (; ; )
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IProgressChangeListener listener = (IProgressChangeListener)iterator.next();
				listener.setCurrentMessage(msg);
			}
		}

		public virtual void setCurrentValue(int value)
		{
			java.util.Iterator iterator = this.listeners.iterator();
			for (; ; )
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IProgressChangeListener listener = (IProgressChangeListener)iterator.next();
				listener.setCurrentValue(value);
			}
		}
	}
}
