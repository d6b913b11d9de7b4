/*
 * Nested helper classes of ReportScrollPane: Runnables, Swing actions and listeners that each keep
 * a back-reference to the pane and act on its state through its static accessors and instance
 * methods. The Runnables keep the report alive in the server cache, report end-of-report
 * transitions, lay out pages, scroll to a rectangle and clear the pending flags, store
 * prompt-on-refresh settings and set the report title. Each Runnable's explicit
 * java.lang.Runnable.run only forwards to Run. The listeners update the current page while
 * scrolling a multi-page row. Mouse drags either pan the viewport, record a rectangle, or select
 * text by hit-testing text runs on the visible pages and queueing the selected substrings on each
 * page view.
 */
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.util;
using javax.swing;
using System;

namespace cytanor.viewer
{
	public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		internal partial class PageRefreshListener : object, ActionListener, EventListener
		{
			internal partial class KeepAliveTask : object, java.lang.Runnable
			{
				/// <summary>
				/// Owner is the enclosing refresh listener; Owner.Owner reaches the scroll pane
				/// whose report data and refresh timer this task uses.
				/// </summary>
				internal KeepAliveTask(ReportScrollPane.PageRefreshListener owner)
				{
					this.Owner = owner;
				}

				/// <summary>
				/// Resets the server cache timeout. On a ViewerException it stops the refresh
				/// timer, so a failed keep-alive is not retried; other exceptions are not caught
				/// here.
				/// </summary>
				public virtual void Run()
				{
					try
					{
						ReportScrollPane.GetReportDataOf(this.Owner.Owner).resetServerCacheTimeout();
					}
					catch (ViewerException)
					{
						ViewerUtils.debug("Unsuccessful attempt at keeping the report alive in the server cache.");
						ReportScrollPane.GetRefreshTimerOf(this.Owner.Owner).stop();
					}
				}

				void java.lang.Runnable.run()
				{
					this.Run();
				}
			}
		}

		/// <summary>
		/// Keystroke action that zooms in one step through ApplyZoomStep(true); a ViewerException
		/// is only logged, tagged with the keystroke name.
		/// </summary>
		internal class ZoomInAction2 : AbstractAction
		{
			internal ReportScrollPane Viewer;

			internal ZoomInAction2(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			public override void actionPerformed(ActionEvent e)
			{
				try
				{
					this.Viewer.ApplyZoomStep(true);
				}
				catch (ViewerException ex)
				{
					ViewerUtils.debug(new java.lang.StringBuilder().append(ex.toString()).append(" - zoomIn Keystroke").toString());
				}
			}
		}

		internal class ViewEndStateNotifier : object, java.lang.Runnable
		{
			internal ReportScrollPane Viewer;

			internal ViewEndStateNotifier(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			/// <summary>
			/// Compares the stored end-of-report flag with the freshly computed state and fires
			/// only on a change. Example: stored false and UpdateAtEndState returns true fires
			/// ("ViewIsAtEndOfReport", false, true) and stores true, so a second run in the same
			/// state fires nothing.
			/// </summary>
			public virtual void Run()
			{
				bool wasAtEnd = ReportScrollPane.IsAtEndOfReportOf(this.Viewer);
				bool isAtEnd = this.Viewer.UpdateAtEndState();
				if (wasAtEnd != isAtEnd)
				{
					this.Viewer.GetReportViewer().firePropertyChange("ViewIsAtEndOfReport", wasAtEnd, isAtEnd);
					ReportScrollPane.SetAtEndFlagOf(this.Viewer, isAtEnd);
				}
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class CtrlDownAction : AbstractAction
		{
			internal ReportScrollPane Viewer;

			internal CtrlDownAction(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			/// <summary>
			/// Ctrl-down turns off wheel scrolling and raises the pending-refresh flag through
			/// SetPendingRefresh.
			/// </summary>
			public override void actionPerformed(ActionEvent actionEvent)
			{
				this.Viewer.setWheelScrollingEnabled(false);
				ReportScrollPane.SetPendingRefresh(this.Viewer, true);
			}
		}

		internal class ClearScrollingTask : object, java.lang.Runnable
		{
			internal ReportScrollPane Viewer;

			internal ClearScrollingTask(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			/// <summary>
			/// Re-lays out the pages, passing false to LayoutPages.
			/// </summary>
			public virtual void Run()
			{
				this.Viewer.LayoutPages(false);
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class ScrollToRectangleTask : object, java.lang.Runnable
		{
			internal Rectangle Bounds;

			internal ReportScrollPane Viewer;

			internal ScrollToRectangleTask(ReportScrollPane viewer, Rectangle bounds)
			{
				this.Viewer = viewer;
				this.Bounds = bounds;
			}

			/// <summary>
			/// Pages are laid out before both scroll calls, so they act on the panel as
			/// LayoutPages(true) leaves it. The pending-refresh, pending-repaint and busy flags are
			/// cleared only after the viewport position has been set, followed by a repaint.
			/// </summary>
			public virtual void Run()
			{
				this.Viewer.SetViewRect(this.Bounds);
				this.Viewer.LayoutPages(true);
				this.Viewer.GetPagePanel().scrollRectToVisible(this.Bounds);
				Point point = ReportScrollPane.ToViewPoint(this.Viewer, this.Bounds);
				this.Viewer.getViewport().setViewPosition(point);
				ReportScrollPane.SetPendingRefreshOf(this.Viewer, false);
				this.Viewer.SetPendingRepaint(false);
				this.Viewer.SetViewportBusy(false);
				this.Viewer.repaint();
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class ApplyPendingTask : object, java.lang.Runnable
		{
			internal ReportScrollPane Viewer;

			internal ApplyPendingTask(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			/// <summary>
			/// Delegates entirely to ResetLayout for this pane.
			/// </summary>
			public virtual void Run()
			{
				ReportScrollPane.ResetLayout(this.Viewer);
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class PromptOnRefreshTask : object, java.lang.Runnable
		{
			internal RenderData Data;

			internal bool PromptOnRefresh;

			internal string PromptValue;

			internal ReportScrollPane Viewer;

			internal PromptOnRefreshTask(ReportScrollPane viewer, RenderData data, bool promptOnRefresh, string promptValue)
			{
				this.Viewer = viewer;
				this.Data = data;
				this.PromptOnRefresh = promptOnRefresh;
				this.PromptValue = promptValue;
			}

			/// <summary>
			/// Sets the boolean prompt flag and stores the string value under the "promptonrefresh"
			/// report property.
			/// </summary>
			public virtual void Run()
			{
				this.Data.setPromptOnRefresh(this.PromptOnRefresh);
				this.Data.setReportProperty("promptonrefresh", this.PromptValue);
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class MouseDragHandler : object, AdjustmentListener, EventListener
		{
			internal ReportScrollPane Viewer;

			internal MouseDragHandler(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			/// <summary>
			/// Acts only with more than one page per row, while no update is running and no refresh
			/// is pending. The pending flag is raised for the duration, so adjustment events raised
			/// during the CurrentPage notification fail this guard and are ignored.
			/// </summary>
			public virtual void adjustmentValueChanged(AdjustmentEvent e)
			{
				if (this.Viewer.GetPagesPerRow() > 1 && !this.Viewer.IsUpdating() && !ReportScrollPane.IsPendingRefreshOf(this.Viewer))
				{
					int horizontal = this.Viewer.getHorizontalScrollBar().getValue();
					int vertical = this.Viewer.getVerticalScrollBar().getValue();
					int visiblePage = this.Viewer.ComputeVisiblePage(horizontal, vertical);
					ReportScrollPane.SetPendingRefreshOf(this.Viewer, true);
					int oldPage = ReportScrollPane.GetPageLimitOf(this.Viewer);
					// The page limit becomes the page computed from the scroll bar values, and the
					// change is reported with the old and new values.
					ReportScrollPane.SetPageLimitOf(this.Viewer, visiblePage);
					this.Viewer.GetReportViewer().firePropertyChange("CurrentPage", oldPage, ReportScrollPane.GetPageLimitOf(this.Viewer));
					ReportScrollPane.SetPendingRefreshOf(this.Viewer, false);
					// Refreshes the enabled state once the new page is stored.
					this.Viewer.UpdateEnabledState();
				}
			}
		}

		internal class ApplyStateRunnable : object, java.lang.Runnable
		{
			internal ReportScrollPane Viewer;

			internal ApplyStateRunnable(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			public virtual void Run()
			{
				SwingReportView swingReportView = this.Viewer.GetReportViewer();
				// The title falls back to the document Caption when the report data has none.
				string text = ReportScrollPane.GetReportDataOf(this.Viewer).getReportTitle();
				if (text == null)
				{
					text = this.Viewer.GetDocument().Caption;
				}
				try
				{
					swingReportView.setReportTitle(text);
				}
				catch (Exception ex)
				{
					// Exceptions that map to a Java exception are printed and swallowed; any that
					// do not map are rethrown.
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					ViewerUtils.printStackTrace(mapped);
				}
			}

			void java.lang.Runnable.run()
			{
				this.Run();
			}
		}

		internal class ScrollHandler : MouseMotionAdapter
		{
			internal ReportScrollPane Viewer;

			internal ScrollHandler(ReportScrollPane viewer)
			{
				this.Viewer = viewer;
			}

			public override void mouseDragged(MouseEvent e)
			{
				// Only left-button drags are handled.
				if (!SwingUtilities.isLeftMouseButton(e))
				{
					return;
				}
				// Converts event coordinates into pane coordinates by adding the page panel's
				// location.
				int x = e.getX() + this.Viewer.GetPagePanel().getLocation().x;
				int y = e.getY() + this.Viewer.GetPagePanel().getLocation().y;
				// Mode 1 pans relative to the last origin, then moves the origin to the current
				// point so each drag event pans only by its own movement.
				if (this.Viewer.GetMouseActionMode() == 1)
				{
					this.Viewer.DragViewport(e, this.Viewer.GetScrollOriginX(), this.Viewer.GetScrollOriginY());
					this.Viewer.SetScrollOriginX(x);
					this.Viewer.SetScrollOriginY(y);
					this.Viewer.repaint();
				}
				else if (this.Viewer.GetMouseActionMode() == 3)
				{
					// Mode 3 stores the rectangle from the origin to the pointer as is; width and
					// height may be negative.
					int startX = this.Viewer.GetScrollOriginX();
					int startY = this.Viewer.GetScrollOriginY();
					int width = x - this.Viewer.GetScrollOriginX();
					int height = y - this.Viewer.GetScrollOriginY();
					ReportScrollPane.SetLastBounds(this.Viewer, new Rectangle(startX, startY, width, height));
					this.Viewer.GetPagePanel().repaint();
				}
				else if (this.Viewer.GetMouseActionMode() == 2)
				{
					// Mode 2 selects text. The raw rectangle is stored first, then normalized:
					// origin (100,50) and pointer (60,80) give width -40, so selX becomes 60 and
					// width 40, while height stays 30.
					int selX = this.Viewer.GetScrollOriginX();
					int selY = this.Viewer.GetScrollOriginY();
					int selWidth = x - this.Viewer.GetScrollOriginX();
					int selHeight = y - this.Viewer.GetScrollOriginY();
					ReportScrollPane.SetLastBounds(this.Viewer, new Rectangle(selX, selY, selWidth, selHeight));
					if (selWidth < 0)
					{
						selX += selWidth;
						selWidth = -selWidth;
					}
					if (selHeight < 0)
					{
						selY += selHeight;
						selHeight = -selHeight;
					}
					else if (selHeight == 0)
					{
						selHeight = 1;
					}
					Rectangle selection = new Rectangle(selX, selY, selWidth, selHeight);
					// Selection state is reset and then rebuilt from scratch on every drag event.
					ReportScrollPane.ResetStateOf(this.Viewer);
					ArrayList renderedPages = ReportScrollPane.GetRenderedPagesOf(this.Viewer);
					// Visits GetCurrentPageNumberOf pages, starting at the first page under the
					// current scroll position.
					int firstPage = this.Viewer.ComputeFirstPageAt(this.Viewer.getHorizontalScrollBar().getValue(), this.Viewer.getVerticalScrollBar().getValue());
					for (int page = firstPage; page < firstPage + ReportScrollPane.GetCurrentPageNumberOf(this.Viewer); page++)
					{
						// Looks the page up in the page cache first, then falls back to a linear
						// search of the rendered pages by page number.
						SwingPageView pageView = (SwingPageView)ReportScrollPane.GetPageCacheOf(this.Viewer).get(new java.lang.Integer(page));
						if (pageView == null)
						{
							for (int j = 0; j < renderedPages.size(); j++)
							{
								object candidate = renderedPages.get(j);
								if (((SwingPageView)candidate).getPage() == page)
								{
									pageView = (SwingPageView)candidate;
									break;
								}
							}
						}
						// Pages without a renderer have no text runs and are skipped.
						if (pageView == null || pageView.GetRenderer() == null)
						{
							continue;
						}
						// Every rendered page gets a page area and loses its queued selected runs,
						// even when it lies outside the selection.
						this.Viewer.AddPageArea(page);
						pageView.GetPendingTasks().clear();
						// Page bounds in viewport coordinates: the page position within its
						// parent, plus the parent offset, minus the scroll values.
						int pageX = pageView.getX() + pageView.getParent().getX() - this.Viewer.getHorizontalScrollBar().getModel().getValue();
						int pageY = pageView.getY() + pageView.getParent().getY() - this.Viewer.getVerticalScrollBar().getModel().getValue();
						Rectangle pageBounds = new Rectangle(pageX, pageY, pageView.getWidth(), pageView.getHeight());
						if (!pageBounds.intersects(selection))
						{
							continue;
						}
						Vector runs = pageView.GetRenderer().renderedTexts;
						for (int k = 0; k < runs.size(); k++)
						{
							TextRun run = (TextRun)runs.get(k);
							// Only runs whose Flags equal the current page number are considered.
							if (run.Flags != page)
							{
								continue;
							}
							int pageOffsetX = 15 * (pageView.getX() + pageView.getParent().getX());
							int pageOffsetY = 15 * (pageView.getY() + pageView.getParent().getY());
							// The transform is cloned before the rotation is removed, so the run's
							// own transform is left unchanged; the unrotated scales size one unit
							// of 15.
							AffineTransform runTransform = (AffineTransform)run.getTransform().clone();
							runTransform.concatenate(AffineTransform.getRotateInstance(-TransformAngle.GetRotationAngle(runTransform)));
							double scaleX = runTransform.getScaleX();
							double scaleY = runTransform.getScaleY();
							double scaledWidth = 15d * scaleX;
							double scaledHeight = 15d * scaleY;
							// The whole run's highlight shape is placed at (StartIndex*zoom,
							// EndIndex*zoom) and scaled by zoom*15.
							Area runArea = new Area(run.GetHighlightShape(0, run.Text.Length));
							AffineTransform runPlacement = AffineTransform.getTranslateInstance((double)(float)(run.StartIndex * this.Viewer.getZoomFactor()), (double)(float)(run.EndIndex * this.Viewer.getZoomFactor()));
							runPlacement.scale((double)(float)(this.Viewer.getZoomFactor() * 15f), (double)(float)(this.Viewer.getZoomFactor() * 15f));
							runArea.transform(runPlacement);
							Rectangle runBounds = runArea.getBounds();
							// A nonzero Spacing rotates the area by -Spacing/180*pi radians around
							// the placement point, for example -pi/2 for 90. When Spacing is 180
							// the pivot shifts right by half the width.
							if (run.Spacing != 0)
							{
								AffineTransform runRotation = AffineTransform.getRotateInstance((float)(-(float)run.Spacing / 180f) * 3.141592653589793, (double)(float)((float)(run.StartIndex * this.Viewer.getZoomFactor()) + (run.Spacing != 180 ? 0 : runBounds.width / 2)), (double)(float)(run.EndIndex * this.Viewer.getZoomFactor()));
								runArea.transform(runRotation);
							}
							Rectangle rotatedBounds = runArea.getBounds();
							int startIndex = 0;
							int endIndex = 0;
							Area selectionArea = new Area(selection);
							// Brings the selection into the same space as the run area: translate
							// by the panel position and page offset, then scale by 15.
							AffineTransform toPageSpace = AffineTransform.getScaleInstance(15d, 15d);
							toPageSpace.translate(-this.Viewer.GetPagePanel().getX() - pageOffsetX / 15d, -this.Viewer.GetPagePanel().getY() - pageOffsetY / 15d);
							selectionArea.transform(toPageSpace);
							// Hit-testing uses the bounding box of the transformed selection,
							// intersected with the run's area; runs with no overlap are skipped.
							Area hit = new Area(selectionArea.getBounds());
							hit.intersect(runArea);
							if (hit.isEmpty())
							{
								continue;
							}
							try
							{
								// The inverse rotation takes the hit back to unrotated run space.
								// Offsets from the placement point are then divided by the unit
								// size and the zoom to give local points for GetIndexAtPoint.
								AffineTransform unrotate = AffineTransform.getRotateInstance(-TransformAngle.GetRotationAngle(run.getTransform()) + (float)(run.Spacing / 180f) * 3.141592653589793, (double)(float)((float)(run.StartIndex * this.Viewer.getZoomFactor()) + (run.Spacing != 180 ? 0 : rotatedBounds.width / 2)), (double)(float)(run.EndIndex * this.Viewer.getZoomFactor()));
								Area hitArea = new Area(unrotate.createTransformedShape(hit));
								Rectangle2D.Double hitBounds = new Rectangle2D.Double();
								hitBounds.setRect(hitArea.getBounds2D());
								float startX = (float)((hitBounds.x - (float)(run.StartIndex * this.Viewer.getZoomFactor())) / scaledWidth / this.Viewer.getZoomFactor());
								float startY = (float)((hitBounds.y - (float)(run.EndIndex * this.Viewer.getZoomFactor())) / scaledHeight / this.Viewer.getZoomFactor());
								startIndex = run.GetIndexAtPoint(startX, startY);
								float endX = (float)((hitBounds.x - (float)(run.StartIndex * this.Viewer.getZoomFactor()) + hitBounds.width) / scaledWidth / this.Viewer.getZoomFactor());
								float endY = (float)((hitBounds.y - (float)(run.EndIndex * this.Viewer.getZoomFactor()) + hitBounds.height) / scaledHeight / this.Viewer.getZoomFactor());
								endIndex = run.GetIndexAtPoint(endX, endY);
								// The highlight for the chosen character range gets the same
								// placement and rotation as the run area.
								Area highlight = new Area(run.GetHighlightShape(startIndex, endIndex));
								AffineTransform highlightPlacement = AffineTransform.getTranslateInstance((double)(float)(run.StartIndex * this.Viewer.getZoomFactor()), (double)(float)(run.EndIndex * this.Viewer.getZoomFactor()));
								highlightPlacement.scale((double)(float)(this.Viewer.getZoomFactor() * 15f), (double)(float)(this.Viewer.getZoomFactor() * 15f));
								highlight.transform(highlightPlacement);
								if (run.Spacing != 0)
								{
									AffineTransform highlightRotation = AffineTransform.getRotateInstance((float)(-(float)run.Spacing / 180f) * 3.141592653589793, (double)(float)((float)(run.StartIndex * this.Viewer.getZoomFactor()) + (run.Spacing != 180 ? 0 : rotatedBounds.width / 2)), (double)(float)(run.EndIndex * this.Viewer.getZoomFactor()));
									highlight.transform(highlightRotation);
								}
								// The indexes are put in ascending order so the substring below
								// gets valid bounds.
								if (startIndex > endIndex)
								{
									int swap = startIndex;
									startIndex = endIndex;
									endIndex = swap;
								}
								TextRun.InitializeStatics();
								// A copy of the run that carries only the selected substring is
								// queued on the page view, and its highlight is added as a page
								// area.
								TextRun selectedRun = new TextRun(run.GetLayout(), (AffineTransform)run.getTransform().clone(), run.StartIndex, run.EndIndex, run.Flags, java.lang.String.instancehelper_substring(run.Text, startIndex, endIndex), run.Spacing, run.getGlyphOrientation());
								pageView.GetPendingTasks().add(selectedRun);
								this.Viewer.AddPageArea(highlight, page);
							}
							catch (Exception ex)
							{
								java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
								if (mapped == null)
								{
									throw;
								}
								// Runtime exceptions print a stack trace; other Java exceptions
								// log the two indexes; unmappable exceptions are rethrown.
								if (mapped is java.lang.RuntimeException)
								{
									ViewerUtils.printStackTrace(mapped);
								}
								else
								{
									ViewerUtils.error(new java.lang.StringBuilder().append("Text Selection: indexes: ").append(startIndex).append("    ").append(endIndex).toString());
								}
							}
						}
					}
					// The page panel is repainted once, after all pages have been processed.
					this.Viewer.GetPagePanel().repaint();
				}
			}
		}
	}
}
