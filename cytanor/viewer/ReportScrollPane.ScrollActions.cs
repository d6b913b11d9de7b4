/*
 * Holds the static defaults for the report scroll pane, along with the small listener, action and
 * task objects that drive its keyboard paging, wheel paging, zoom and page refresh. Each nested
 * class keeps a back reference to its pane in OwnerViewer and calls into that pane when an event
 * or action arrives. The internal static helpers let those classes read and write pane state. The
 * keyboard paging actions do nothing unless the pane's report viewer is the current report view of
 * its Swing viewer. Wheel paging turns the page only when a second tick arrives at the scroll edge
 * within 800 ms of the first, and then positions the new page on a later event-queue pass.
 */
using System;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using javax.swing;

namespace cytanor.viewer
{
	public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		static ReportScrollPane()
		{
			OutlineColor = new Color(0f, 0f, 0.2f, 0.4f);
			FillColor = new Color(0f, 0f, 0.2f, 0.2f);
			CursorCache = new Cursor[4];
			CacheLimit = 300000;
			DefaultPageSize = new Dimension(819, 1059);
			// Ordered from largest to smallest, starting at 12800 and ending at 1.
			ZoomLevels = new int[]
			{
				12800,
				6400,
				3200,
				1600,
				800,
				400,
				200,
				150,
				100,
				75,
				50,
				25,
				10,
				5,
				2,
				1
			};
			// These strokes use the platform menu-shortcut modifier from ViewerUtils.GetMenuShortcutKeyMask(); the
			// ones below take no modifier.
			CopyKeyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_C, ViewerUtils.GetMenuShortcutKeyMask());
			// These strokes are built from numeric key codes but use the same menu-shortcut
			// modifier as the named-key strokes around them.
			ZoomOutSubtractKey = KeyStroke.getKeyStroke(109, ViewerUtils.GetMenuShortcutKeyMask());
			ZoomOutMinusKey = KeyStroke.getKeyStroke(KeyEvent.VK_MINUS, ViewerUtils.GetMenuShortcutKeyMask());
			ZoomInAddKey = KeyStroke.getKeyStroke(107, ViewerUtils.GetMenuShortcutKeyMask());
			ZoomInPlusKey = KeyStroke.getKeyStroke(521, ViewerUtils.GetMenuShortcutKeyMask());
			GoToFirstKey = KeyStroke.getKeyStroke(KeyEvent.VK_HOME, ViewerUtils.GetMenuShortcutKeyMask());
			GoToEndKey = KeyStroke.getKeyStroke(KeyEvent.VK_END, ViewerUtils.GetMenuShortcutKeyMask());
			PageDownKey = KeyStroke.getKeyStroke(KeyEvent.VK_PAGE_DOWN, 0);
			PageUpKey = KeyStroke.getKeyStroke(KeyEvent.VK_PAGE_UP, 0);
			DownKey = KeyStroke.getKeyStroke(KeyEvent.VK_DOWN, 0);
			UpKey = KeyStroke.getKeyStroke(KeyEvent.VK_UP, 0);
			RightKey = KeyStroke.getKeyStroke(KeyEvent.VK_RIGHT, 0);
			LeftKey = KeyStroke.getKeyStroke(KeyEvent.VK_LEFT, 0);
			ControlKeyStroke = KeyStroke.getKeyStroke("control pressed CONTROL");
			// Matches the release of the Control key, paired with the press stroke above
			// to track Ctrl state.
			ControlReleaseKeyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_CONTROL, 0, true);
			BackgroundColor2 = Color.LIGHT_GRAY;
			OverlayColor = new Color(0f, 0f, 0f, 0.6f);
			GrayscaleFilter = new CornerMaskFilter();
		}

		/// <summary>
		/// Both explicit interface members forward to the listener methods inherited from the Swing
		/// component, so IPropertyNotifier callers share the pane's own listener list.
		/// </summary>
		void IPropertyNotifier.addPropertyChangeListener(PropertyChangeListener listener)
		{
			addPropertyChangeListener(listener);
		}

		void IPropertyNotifier.removePropertyChangeListener(PropertyChangeListener listener)
		{
			removePropertyChangeListener(listener);
		}

		/// <summary>
		/// Returns the value it stored, so a caller can use the assignment inline.
		/// SetPendingRefresh does the same.
		/// </summary>
		internal static int SetPageIndex(ReportScrollPane owner, int index)
		{
			owner.PageIndex = index;
			return index;
		}

		internal static Runnable GetPendingTask(ReportScrollPane owner)
		{
			return owner.PendingTask;
		}

		internal static bool SetPendingRefresh(ReportScrollPane owner, bool value)
		{
			owner.IsLayoutDirty = value;
			return value;
		}

		internal static Point ToViewPoint(ReportScrollPane owner, Rectangle rectangle)
		{
			return owner.ClampScrollLocation(rectangle);
		}

		internal static void ResetLayout(ReportScrollPane owner)
		{
			owner.UpdateVisibleRange();
		}

		protected ReportScrollPane(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal sealed class PageRefreshTask : java.lang.Object, Runnable
		{
			internal PageRefreshTask(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public void run()
			{
				// The only work done here is to re-evaluate the pane's enabled state when the
				// runnable executes.
				OwnerViewer.UpdateEnabledState();
			}

			internal ReportScrollPane OwnerViewer;
		}

		internal sealed class ClearActionListener : java.lang.Object, ActionListener
		{
			internal ClearActionListener(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public void actionPerformed(ActionEvent e)
			{
				// Pages are cleared before the repaint so that the removed pages leave the screen
				// at once.
				OwnerViewer.ClearPages();
				OwnerViewer.repaint();
			}

			internal ReportScrollPane OwnerViewer;
		}

		[Serializable]
		internal sealed class DownAction : AbstractAction
		{
			internal DownAction(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public override void actionPerformed(ActionEvent actionEvent)
			{
				// If this pane's viewer is not the current report view, the keystroke is ignored.
				if (OwnerViewer.GetReportViewer().GetSwingViewer().getCurrentReportView() == OwnerViewer.GetReportViewer())
				{
				    JScrollBar verticalScrollBar = OwnerViewer.getVerticalScrollBar();
				    // Moves down by one unit increment. Swing's default range model clamps a value
				    // past the end, so a press at the bottom has no effect.
				    verticalScrollBar.getModel().setValue(verticalScrollBar.getModel().getValue() + verticalScrollBar.getUnitIncrement());
				}
			}

			protected DownAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal ReportScrollPane OwnerViewer;
		}

		[Serializable]
		internal sealed class PageDownAction : AbstractAction
		{
			internal PageDownAction(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public override void actionPerformed(ActionEvent actionEvent)
			{
                if (OwnerViewer.GetReportViewer().GetSwingViewer().getCurrentReportView() == OwnerViewer.GetReportViewer())
                {
                    JScrollBar verticalScrollBar = OwnerViewer.getVerticalScrollBar();
                    // In single-page view, a press while the bar is at its bottom (for example
                    // value 700 + extent 300 == maximum 1000) advances to the next page and shows
                    // its top. This happens only when GetPageLimitOf differs from
                    // GetScrollOffsetOf. Otherwise the view scrolls down one block.
                    if (!OwnerViewer.IsMultiPageView() && ReportScrollPane.GetPageLimitOf(OwnerViewer) != ReportScrollPane.GetScrollOffsetOf(OwnerViewer) && verticalScrollBar.getModel().getValue() + verticalScrollBar.getModel().getExtent() == verticalScrollBar.getModel().getMaximum())
                    {
                        OwnerViewer.nextPage();
                        verticalScrollBar.getModel().setValue(0);
                    }
                    else
                    {
                        verticalScrollBar.getModel().setValue(verticalScrollBar.getModel().getValue() + verticalScrollBar.getBlockIncrement(1));
                    }
                }
            }

			protected PageDownAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal ReportScrollPane OwnerViewer;
		}

		[Serializable]
		internal sealed class PageUpAction : AbstractAction
		{
			internal PageUpAction(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public override void actionPerformed(ActionEvent actionEvent)
			{
				if (OwnerViewer.GetReportViewer().GetSwingViewer().getCurrentReportView() == OwnerViewer.GetReportViewer())
				{
					JScrollBar verticalScrollBar = OwnerViewer.getVerticalScrollBar();
					// This mirrors page down. At value 0, and when GetPageLimitOf is not 1, it
					// moves to the previous page and sets the value to maximum minus extent (1000
					// - 300 = 700). That shows the bottom of the page. The maximum is read after
					// prevPage has run.
					if (!OwnerViewer.IsMultiPageView() && ReportScrollPane.GetPageLimitOf(OwnerViewer) != 1 && verticalScrollBar.getModel().getValue() == 0)
					{
						OwnerViewer.prevPage();
						verticalScrollBar.getModel().setValue(verticalScrollBar.getModel().getMaximum() - verticalScrollBar.getModel().getExtent());
					}
					else
					{
						// The block increment is requested for direction -1 and subtracted, which
						// moves the view up by one block.
						verticalScrollBar.getModel().setValue(verticalScrollBar.getModel().getValue() - verticalScrollBar.getBlockIncrement(-1));
					}
				}
			}

			protected PageUpAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal ReportScrollPane OwnerViewer;
		}

		internal sealed class PageLoadTask : java.lang.Object, Runnable
		{
			internal PageLoadTask(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public void run()
			{
				// Does nothing once rendering is complete. If the task queue is empty, it waits up
				// to one second for a notify. An interrupt during that wait ends the run without
				// enqueuing anything.
				if (!ReportScrollPane.IsRenderingCompleteOf(OwnerViewer))
				{
					try
					{
						var list = ReportScrollPane.GetPageTaskOf(OwnerViewer).GetTaskQueue();
						if (list.size() == 0)
						{
							// Object.wait must be called while holding the monitor of the object
							// waited on, which is why it runs inside lock (this).
							lock (this)
							{
								java.lang.Object.instancehelper_wait(this, 1000L);
							}
						}
					}
					catch (InterruptedException)
					{
						return;
					}
					try
					{
						// The after-refresh action is queued only while the page is not yet ready.
						// An InterruptedException from Enqueue is swallowed, so run still returns
						// normally.
						if (!ReportScrollPane.IsPageReadyOf(OwnerViewer))
						{
							ReportScrollPane.GetPageTaskOf(OwnerViewer).Enqueue(ReportScrollPane.GetAfterRefreshActionOf(OwnerViewer));
						}
					}
					catch (InterruptedException)
					{
					}
				}
			}

			internal ReportScrollPane OwnerViewer;
		}

		internal sealed class PageSizeHandler : java.lang.Object, MouseWheelListener
		{
			internal PageSizeHandler(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
				// A zero time means no first edge tick is pending.
				this.lastWheelTime = 0L;
			}

			public void mouseWheelMoved(MouseWheelEvent e)
			{
				// Events already consumed by another listener are skipped. So is all wheel input
				// until rendering is complete.
				if (e.isConsumed())
				{
					return;
				}
				if (!OwnerViewer.IsRenderingComplete())
				{
					return;
				}
				// Ctrl plus wheel zooms instead of scrolling;
				// a negative unit count zooms in. Consuming the event stops the pane from
				// scrolling as well.
				if ((e.getModifiers() & InputEvent.CTRL_MASK) > 0)
				{
					OwnerViewer.ApplyZoomStep(e.getUnitsToScroll() < 0);
					e.consume();
					return;
				}
				// Edge-of-page wheel paging applies only in view modes 1 and 2. In every other
				// mode, normal scrolling proceeds untouched.
				if (OwnerViewer.getViewMode() == 1 || OwnerViewer.getViewMode() == 2)
				{
					// num is 1 for downward movement (positive units) and 0 for upward or zero
					// movement.
					var num = (e.getUnitsToScroll() > 0) ? 1 : 0;
					var value = OwnerViewer.getVerticalScrollBar().getModel().getValue();
					var extent = OwnerViewer.getVerticalScrollBar().getModel().getExtent();
					var maximum = OwnerViewer.getVerticalScrollBar().getModel().getMaximum();
					var minimum = OwnerViewer.getVerticalScrollBar().getModel().getMinimum();
					var num2 = java.lang.System.currentTimeMillis();
					// A downward tick at the bottom turns the page only when GetPageLimitOf is
					// below GetScrollOffsetOf minus GetPagesPerRow plus 1. For example, with
					// offset 10 and 2 pages per row, the limit must be under 9. The jump then
					// advances by one row of pages.
					if (num != 0 && value + extent == maximum && ReportScrollPane.GetPageLimitOf(OwnerViewer) < ReportScrollPane.GetScrollOffsetOf(OwnerViewer) - OwnerViewer.GetPagesPerRow() + 1)
					{
						// The first tick at the edge records its time and returns without
						// consuming the event. A second tick within 800 ms turns the page: ticks
						// at 5000 and 5600 turn it, while 5000 then 5900 just records 5900 and
						// waits again.
						if (num2 - lastWheelTime < 800L)
						{
							OwnerViewer.goToPage(ReportScrollPane.GetPageLimitOf(OwnerViewer) + OwnerViewer.GetPagesPerRow());
							// The scroll to the top is deferred to a later event-queue pass
							// instead of running inside this handler, after goToPage has been
							// called.
							SwingUtilities.invokeLater(new ScrollToTopTask(this));
							e.consume();
							return;
						}
						lastWheelTime = num2;
						return;
					}
					else
					{
						// An upward tick at the minimum moves back one row of pages, provided the
						// limit exceeds GetPagesPerRow. The maximum captured before goToPage
						// becomes the target y, so the view lands near the bottom of the earlier
						// page.
						if (num == 0 && value == minimum && ReportScrollPane.GetPageLimitOf(OwnerViewer) > OwnerViewer.GetPagesPerRow())
						{
							if (num2 - lastWheelTime < 800L)
							{
								OwnerViewer.goToPage(ReportScrollPane.GetPageLimitOf(OwnerViewer) - OwnerViewer.GetPagesPerRow());
								SwingUtilities.invokeLater(new ScrollToPositionTask(this, maximum));
								e.consume();
								return;
							}
							lastWheelTime = num2;
							return;
						}
						// Any tick away from the edges clears the timer, so both ticks of a page
						// turn must happen at the edge.
						lastWheelTime = 0L;
					}
				}
			}

			internal sealed class ScrollToPositionTask : java.lang.Object, Runnable
			{
				internal ScrollToPositionTask(PageSizeHandler listener, int targetY)
				{
				    WheelListener = listener;
					TargetY = targetY;
				}

				public void run()
				{
				    // Passing a 1x1 rectangle at TargetY to scrollRectToVisible asks the enclosing
				    // viewport to bring that y position into view.
				    WheelListener.OwnerViewer.GetPagePanel().scrollRectToVisible(new Rectangle(0, TargetY, 1, 1));
				}

				internal int TargetY;
				internal PageSizeHandler WheelListener;
			}

			internal sealed class ScrollToTopTask : java.lang.Object, Runnable
			{
				internal ScrollToTopTask(PageSizeHandler listener)
				{
					WheelListener = listener;
				}

				public void run()
				{
				    WheelListener.OwnerViewer.GetPagePanel().scrollRectToVisible(new Rectangle(0, 0, 1, 1));
				}

				internal PageSizeHandler WheelListener;
			}

			internal ReportScrollPane OwnerViewer;
			/// <summary>
			/// Holds the time, from currentTimeMillis, of the last unanswered edge tick, or 0 when
			/// none is pending.
			/// </summary>
			private long lastWheelTime;
		}

		internal sealed partial class PageCountLoader : java.lang.Object, Runnable
		{
			internal PageCountLoader(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			internal ReportScrollPane OwnerViewer;
		}

		internal sealed class DocumentRefreshTask : java.lang.Object, Runnable
		{
			internal DocumentRefreshTask(ReportScrollPane owner, SwingPageView renderer)
			{
				OwnerViewer = owner;
				Renderer = renderer;
			}

			public void run()
			{
				// Rebuilds the image of the single page view given at construction.
				Renderer.RefreshImage();
			}

			internal ReportScrollPane OwnerViewer;
			internal SwingPageView Renderer;
		}

		[Serializable]
		internal sealed class GoToEndAction : AbstractAction
		{
			internal GoToEndAction(ReportScrollPane owner)
			{
				this.OwnerViewer = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				// Unlike the paging actions, this action jumps to the last page without checking
				// the current report view.
				OwnerViewer.goToLastPage();
			}

			protected GoToEndAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal ReportScrollPane OwnerViewer;
		}
	}
}
