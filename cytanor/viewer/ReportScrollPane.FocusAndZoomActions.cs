/*
 * Nested helpers of ReportScrollPane that load the page count in the background, track scrolling
 * to keep the current page up to date, and bind keystroke and menu actions. PageCountLoader.run
 * reads the page count from the report data into the owner's value behind GetScrollOffsetOf and
 * SetScrollOffsetOf, then fires TotalPageCount changes. Its finally block marks rendering complete
 * whatever happens. PageFocusHandler reacts to every scrollbar adjustment: it starts the render
 * timer, recomputes the visible page and fires CurrentPage. It then queues a MouseDragDispatcher
 * on the event thread, which replays a drag at the last recorded bounds. The action classes just
 * forward to owner methods.
 */
using System;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using java.lang;
using javax.swing;
using Object = java.lang.Object;

namespace cytanor.viewer
{
	public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		internal partial class PageCountLoader : Object, Runnable
		{
			public void run()
			{
				// Holds the value before loading, used as the old value in each TotalPageCount
				// event.
				int totalPageCount;
				try
				{
					totalPageCount = ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer);
					try
					{
						ReportScrollPane.SetScrollOffsetOf(this.OwnerViewer, ReportScrollPane.GetReportDataOf(this.OwnerViewer).getPageCount());
						// Returning here still runs the finally block, but it skips the pending
						// action and the later events.
						if (this.OwnerViewer.IsReady())
						{
							return;
						}
						// A count below 1, e.g. 0, is replaced by Int32.MaxValue.
						if (ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer) < 1)
						{
							ReportScrollPane.SetScrollOffsetOf(this.OwnerViewer, 2147483647);
						}
						// A one-page report forces view mode 1.
						if (ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer) == 1 && this.OwnerViewer.getViewMode() != 1)
						{
							this.OwnerViewer.setViewMode(1);
						}
						this.OwnerViewer.GetReportViewer().firePropertyChange("TotalPageCount", totalPageCount, ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer));
					}
					catch (ViewerException ex)
					{
						// Exceptions that do not ask for prompts go to the outer handler, which
						// logs them.
						if (!ex.isNeedPrompts())
						{
							throw;
						}
						PromptData[] prompts = ex.getPrompts();
						// With null prompts nothing is shown and the count is not re-read; flow
						// continues to the pending action.
						if (prompts != null)
						{
							this.OwnerViewer.ShowPrompts(prompts);
							if (this.OwnerViewer.IsReady())
							{
								return;
							}
							// The count is read again after the prompts have been shown.
							ReportScrollPane.SetScrollOffsetOf(this.OwnerViewer, ReportScrollPane.GetReportDataOf(this.OwnerViewer).getPageCount());
							this.OwnerViewer.GetReportViewer().firePropertyChange("TotalPageCount", totalPageCount, ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer));
						}
					}
					// The pending action is queued on the event dispatch thread only after the
					// count is stored.
					SwingUtilities.invokeLater(ReportScrollPane.GetPendingActionOf(this.OwnerViewer));
					this.OwnerViewer.GetReportViewer().setPageLimitExceeded(ReportScrollPane.GetReportDataOf(this.OwnerViewer).isPageLimitExceeded());
					// Swing drops a property change whose old and new values are equal, so
					// listeners are told only if the count differs from the starting value.
					this.OwnerViewer.GetReportViewer().firePropertyChange("TotalPageCount", totalPageCount, ReportScrollPane.GetScrollOffsetOf(this.OwnerViewer));
				}
				catch (ViewerException ex2)
				{
					// Interrupted or stopped rendering is only logged at debug level; other
					// failures are logged as errors and shown to the user unless the viewer is
					// fixed size.
					if (ex2.getMessage().IndexOf("interrupted", StringComparison.Ordinal) != -1 || ex2.getMessage().IndexOf("Rendering was stopped", StringComparison.Ordinal) != -1)
					{
						ViewerUtils.debug("GetPageCount interrupted");
					}
					else
					{
						ViewerUtils.error(ex2.getMessage());
						if (!this.OwnerViewer.IsFixedSize())
						{
							this.OwnerViewer.showError(ex2);
						}
					}
				}
				catch (java.lang.Exception ex3)
				{
					ViewerUtils.error(ex3.getMessage());
				}
				finally
				{
					// The status is read before rendering is marked complete, so the event carries
					// both the old and the new state.
					int loadingStatus = this.OwnerViewer.getLoadingStatus();
					ReportScrollPane.SetRenderingCompleteOf(this.OwnerViewer, true);
					this.OwnerViewer.GetReportViewer().firePropertyChange("LoadingStatus", loadingStatus, this.OwnerViewer.getLoadingStatus());
				}
			}
		}

		[Serializable]
		internal class HorizontalScrollAction : AbstractAction
		{
			internal ReportScrollPane owner;

			internal HorizontalScrollAction(ReportScrollPane owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent actionEvent)
			{
				// Acts only when this pane's viewer is the current report view, so hidden views
				// ignore the keystroke.
				if (this.owner.GetReportViewer().GetSwingViewer().getCurrentReportView() == this.owner.GetReportViewer())
				{
					JScrollBar horizontalScrollBar = this.owner.getHorizontalScrollBar();
					horizontalScrollBar.getModel().setValue(horizontalScrollBar.getModel().getValue() + horizontalScrollBar.getUnitIncrement());
				}
			}

			protected HorizontalScrollAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		internal class ZoomOutAction2 : AbstractAction
		{
			internal ReportScrollPane owner;

			internal ZoomOutAction2(ReportScrollPane owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				try
				{
					// Passing false steps the zoom out; a failure is only logged.
					this.owner.ApplyZoomStep(false);
				}
				catch (ViewerException ex)
				{
					ViewerUtils.debug(new StringBuilder().append(ex.toString()).append(" - zoomOut Keystroke").toString());
				}
			}

			protected ZoomOutAction2(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		internal class PageFocusHandler : Object, AdjustmentListener
		{
			/// <summary>
			/// When nonzero, applied as the page limit on the next adjustment, then cleared.
			/// </summary>
			private int pendingPage;

			private int lastPage;

			private int lastOffset;

			internal ReportScrollPane owner;

			internal PageFocusHandler(ReportScrollPane owner)
			{
				this.owner = owner;
			}

			public virtual void adjustmentValueChanged(AdjustmentEvent e)
			{
				// The timer is started lazily on the first adjustment while it is idle.
				if (!ReportScrollPane.GetRenderTimerOf(this.owner).isRunning())
				{
					ReportScrollPane.GetRenderTimerOf(this.owner).addActionListener(ReportScrollPane.GetScrollListenerOf(this.owner));
					ReportScrollPane.GetRenderTimerOf(this.owner).start();
				}
				if (this.pendingPage != 0)
				{
					ReportScrollPane.SetPageLimitOf(this.owner, this.pendingPage);
					this.pendingPage = 0;
				}
				if (this.owner.IsMultiPageView() && !this.owner.IsUpdating())
				{
					int value = this.owner.getHorizontalScrollBar().getValue();
					int value2 = this.owner.getVerticalScrollBar().getValue();
					int num = this.owner.ComputeVisiblePage(value, value2);
					int num2 = this.owner.ComputeFirstPageAt(value, value2);
					long num3 = java.lang.System.currentTimeMillis();
					// A change of visible page resets the last render time.
					if (this.lastPage != num)
					{
						ReportScrollPane.SetLastRenderTimeOf(this.owner, num3);
						this.lastPage = num;
					}
					// Example: limit 3, two pages per row, stored count 10, visible page 5. Here
					// 3+1 < 10, so the CurrentPage event fires. Any change of the first-page
					// offset fires it too.
					if (this.lastOffset != num2 || (ReportScrollPane.GetPageLimitOf(this.owner) != num && (ReportScrollPane.GetPageLimitOf(this.owner) + (this.owner.GetPagesPerRow() - 1) < ReportScrollPane.GetScrollOffsetOf(this.owner) || num < ReportScrollPane.GetPageLimitOf(this.owner))))
					{
						// The flag stays true only while the CurrentPage event is being fired.
						ReportScrollPane.SetPendingRefreshOf(this.owner, true);
						int oldValue = ReportScrollPane.GetPageLimitOf(this.owner);
						this.lastOffset = num2;
						ReportScrollPane.SetPageLimitOf(this.owner, num);
						this.owner.GetReportViewer().firePropertyChange("CurrentPage", oldValue, ReportScrollPane.GetPageLimitOf(this.owner));
						ReportScrollPane.SetPendingRefreshOf(this.owner, false);
						this.owner.UpdateEnabledState();
					}
				}
				AdjustmentEvent ev = e;
				// The drag replay is deferred to the event thread, while the pending task runs
				// right away.
				SwingUtilities.invokeLater(new ReportScrollPane.PageFocusHandler.MouseDragDispatcher(this, ev));
				ReportScrollPane.GetPendingTask(this.owner).run();
			}

			internal class MouseDragDispatcher : Object, Runnable
			{
				internal AdjustmentEvent adjustmentEvent;

				internal PageFocusHandler owner;

				internal MouseDragDispatcher(PageFocusHandler handler, AdjustmentEvent adjustmentEvent)
				{
					this.owner = handler;
					this.adjustmentEvent = adjustmentEvent;
				}

				public virtual void run()
				{
					// Skipped while the last bounds are empty (zero width and height).
					if (ReportScrollPane.GetLastBoundsOf(this.owner.owner).width != 0 || ReportScrollPane.GetLastBoundsOf(this.owner.owner).height != 0)
					{
						// Example: scrollbar at 300 and stored value 250 give 50, so the scroll
						// origin Y moves up by 50 before the drag.
						int num = this.owner.owner.getVerticalScrollBar().getValue() - ReportScrollPane.GetZoomLevelOf(this.owner.owner);
						// A synthetic event at the bottom-right corner of the last bounds,
						// relative to the page panel, with a click count of 1.
						MouseEvent me = new MouseEvent((Component)this.adjustmentEvent.getSource(), this.adjustmentEvent.getID(), 0L, 1024, ReportScrollPane.GetLastBoundsOf(this.owner.owner).x + ReportScrollPane.GetLastBoundsOf(this.owner.owner).width - this.owner.owner.GetPagePanel().getX(), ReportScrollPane.GetLastBoundsOf(this.owner.owner).y + ReportScrollPane.GetLastBoundsOf(this.owner.owner).height - this.owner.owner.GetPagePanel().getY(), 1, false);
						this.owner.owner.SetScrollOriginY(this.owner.owner.GetScrollOriginY() - num);
						ReportScrollPane.GetMouseMotionAdapterOf(this.owner.owner).mouseDragged(me);
					}
					// Records the vertical scroll value after the drag has been replayed.
					ReportScrollPane.SetPageIndex(this.owner.owner, this.owner.owner.getVerticalScrollBar().getValue());
				}
			}
		}

		internal class CopyActionListener : Object, ActionListener
		{
			internal ReportScrollPane owner;

			internal CopyActionListener(ReportScrollPane owner)
			{
				this.owner = owner;
			}

			public virtual void actionPerformed(ActionEvent e)
			{
				this.owner.CopyToClipboard();
			}
		}

		internal partial class PageLoader : Object, Runnable
		{
			internal ReportScrollPane Owner;

			internal PageLoader(ReportScrollPane owner)
			{
				this.Owner = owner;
			}
		}
	}
}
