/*
 * Runs queued Runnables one at a time on a worker thread and reports the queue length as total
 * progress. Enqueue adds a task under the list's lock and notifies the waiting thread. run
 * repeatedly takes NextTask, which waits in 5-second slices while the queue is empty and calls
 * CheckInterrupted on each pass. The loop ends when the thread is interrupted, when cancel sets
 * cancelled, or when the owner's root pane stops being displayable after having been displayable;
 * listeners are cleared on every exit.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	public class TaskQueueWorker : Progress
	{

		internal JComponent ownerComponent;

		private string name;

		/// <summary>
		/// Set once the owner's root pane has been seen displayable, so a worker created before its
		/// window is shown is not stopped for that reason.
		/// </summary>
		private bool wasDisplayed;

		internal Runnable currentTask;

		private readonly List tasks;

		private volatile bool cancelled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TaskQueueWorker(ReportView reportView, JComponent ownerComponent, int totalProgress)
			: 
			base(reportView, totalProgress)
		{
			name = "Worker";
			tasks = Collections.synchronizedList(new ArrayList());
			cancelled = false;
			System.Threading.Thread.MemoryBarrier();
			setIndeterminate(true);
			this.ownerComponent = ownerComponent;
			if (ownerComponent != null && ownerComponent.getRootPane() != null && ownerComponent.getRootPane().isDisplayable()) {
				wasDisplayed = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void KeepFirstTask()
		{
			// cancel uses this to drop everything queued except the head of the list.
			lock (tasks) {
				if (tasks.size() > 0) {
					var firstTask = (Runnable)tasks.get(0);
					tasks.clear();
					tasks.add(firstTask);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Enqueue(Runnable task)
		{
			if (task == null) {
				throw new NullPointerException("Runnable is null");
			}
			lock (tasks) {
				tasks.add(task);
				setTotalProgress(tasks.size());
				java.lang.Object.instancehelper_notify(tasks);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void cancel()
		{
			KeepFirstTask();
			if (worker != null) {
				worker.interrupt();
			}
			setStatus(STATUS_CANCELED);
			cancelled = true;
			System.Threading.Thread.MemoryBarrier();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RemoveTasksOfType(Class type)
		{
			lock (tasks) {
				// Stepping index back after each removal rechecks the element that shifted into
				// the same slot. For example, removing A from [A,A,B] leaves [B].
				for (var index = 0; index < tasks.size(); index++) {
					if (type.isInstance(tasks.get(index))) {
						tasks.remove(index);
						index--;
					}
				}
			}
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		protected internal virtual List GetTaskQueue()
		{
			return tasks;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Runnable NextTask()
		{
			lock (tasks) {
				currentTask = null;
				if (tasks.size() > 0) {
					// Checked even when tasks are waiting, so a cancelled worker stops before
					// starting the next one.
					CheckInterrupted();
				}
				while (tasks.size() == 0) {
					CheckInterrupted();
					setTotalProgress(0);
					java.lang.Object.instancehelper_wait(tasks, 5000L);
				}
				return (Runnable)tasks.remove(0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckInterrupted()
		{
			if (cancelled || wasDisplayed && ownerComponent != null && (ownerComponent.getRootPane() == null || !ownerComponent.getRootPane().isDisplayable())) {
				throw new InterruptedException();
			}
			if (ownerComponent != null && ownerComponent.getRootPane() != null && ownerComponent.getRootPane().isDisplayable()) {
				wasDisplayed = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ClearPropertyChangeListeners()
		{
			base.ClearPropertyChangeListeners();
			currentTask = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void run()
		{
			try {
				while (!java.lang.Thread.currentThread().isInterrupted() && !cancelled) {
					try {
						currentTask = NextTask();
						currentTask.run();
						setTotalProgress(tasks.size());
					} catch (InterruptedException) {
						ViewerUtils.debug("Interrupted worker thread");
						setStatus(STATUS_COMPLETED);
						return;
					} catch (ViewerException ex) {
						// A ViewerException whose message mentions interruption or stopped
						// rendering ends the worker like an interrupt. Any other failure is
						// printed, and the loop goes on to the next task.
						if (ex.getMessage().IndexOf("interrupted", StringComparison.Ordinal) != -1 || ex.getMessage().IndexOf("Rendering was stopped", StringComparison.Ordinal) != -1) {
							ViewerUtils.debug("Interrupted worker thread");
							setStatus(STATUS_COMPLETED);
							return;
						}
						ViewerUtils.printStackTrace(ex);
					} catch (System.Exception ex) {
						ViewerUtils.printStackTrace(ex);
					}
				}
				ViewerUtils.debug("Interrupted worker thread");
				setStatus(STATUS_COMPLETED);
			} finally {
				ClearPropertyChangeListeners();
			}
		}

		public override string getName()
		{
			return name;
		}
	}
}
