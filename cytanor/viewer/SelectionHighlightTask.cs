/*
 * Highlights text ranges in a report view and scrolls to the first highlighted run, running as a
 * Runnable task. All instances lock on one shared static object, so only one run works at a time.
 * The task stops early when the search panel's selection is no longer the same array it was given.
 * It clears each page's pending tasks, then matches each range against the target page's rendered
 * text runs. For every match it queues a highlight text run and a zoomed area on the page. The
 * opaque flag is cleared while running and set again in a finally block.
 */
using cytanor.viewer.i18n;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	public class SelectionHighlightTask : java.lang.Object, Runnable
	{
		private readonly ReportScrollPane scrollPane;
		private readonly PageTextRange[] ranges;
		private static readonly object Lock;
		private readonly SwingPageView pageView;

		internal SelectionHighlightTask(ReportScrollPane scrollPane, PageTextRange[] ranges, SwingPageView pageView)
		{
			this.scrollPane = scrollPane;
			this.ranges = ranges;
			this.pageView = pageView;
		}

		public virtual void run()
		{
			try
			{
				lock (Lock)
				{
					scrollPane.SetOpaqueFlag(false);
					float zoom = scrollPane.getZoomFactor();
					JScrollBar verticalBar = scrollPane.getVerticalScrollBar();
					JScrollBar horizontalBar = scrollPane.getHorizontalScrollBar();
					int tabIndex = scrollPane.GetReportViewer().getNavigationView().getNavigationTabIndex(INavigationPanel.Label);
					if (tabIndex == -1)
					{
						return;
					}

					SearchPanel searchPanel = (SearchPanel)scrollPane.GetReportViewer().GetSwingNavigationView().getNavigationTab(tabIndex);
					// A reference comparison: another selection has replaced this task's array, so
					// this run is stale.
					if (searchPanel != null && ranges != searchPanel.GetSelectedPages())
					{
						return;
					}

					scrollPane.SetViewportBusy(true);
					ArrayList pages = scrollPane.GetPageList2();
					for (int i = 0; i < pages.size(); i++)
					{
						SwingPageView view = (SwingPageView)pages.get(i);
						scrollPane.AddPageArea(view.getPage());
						view.GetPendingTasks().clear();
					}

					if (ranges != null && ranges.Length > 0)
					{
						// Every range is taken to lie on the page of the first one; an empty array
						// is treated like no range.
						int page = ranges[0].page;
						// A page view passed to the constructor takes priority over a lookup by
						// page number.
						SwingPageView target = pageView != null ? pageView : scrollPane.FindPage(page, pages);
						if (target != null && ranges != null)
						{
							scrollPane.SetCurrentPage(page, false);
							try
							{
								// An interruption is only logged, and processing continues with
								// whatever renderer the page has.
								target.WaitForImage();
							}
							catch (InterruptedException)
							{
								ViewerUtils.debug(Messages.getMsg("error.interrupted_text_selection"));
							}

							// int.MaxValue marks that no scroll target is set yet, so only the
							// first matching range decides where the view scrolls.
							int scrollY = int.MaxValue;
							int scrollX = int.MaxValue;
							if (target.GetRenderer() == null)
							{
								return;
							}

							Vector textRuns = target.GetRenderer().renderedTexts;
							Iterator iterator = textRuns.iterator();
							while (iterator.hasNext())
							{
								TextRun textRun = (TextRun)iterator.next();
								if (textRun.Flags != page)
								{
									continue;
								}

								for (int r = 0; r < ranges.Length; r++)
								{
									PageTextRange range = ranges[r];
									// A range matches a run only when both StartIndex and EndIndex
									// are equal. The highlight covers FirstLine to LastLine, and
									// its text is that substring of the run.
									if (range.StartIndex != textRun.StartIndex || range.EndIndex != textRun.EndIndex)
									{
										continue;
									}

									Area area = new Area(textRun.GetHighlightShape(range.FirstLine, range.LastLine));
									TextRun highlight = new TextRun(textRun.GetLayout(), (AffineTransform)textRun.getTransform().clone(),
										textRun.StartIndex, textRun.EndIndex, textRun.Flags,
										java.lang.String.instancehelper_substring(textRun.Text, range.FirstLine, range.LastLine),
										textRun.Spacing, textRun.getGlyphOrientation());
									// Areas are built at 15 times zoom, and the scroll math
									// divides by 15 again: at zoom 2 the scale is 30.
									AffineTransform transform = AffineTransform.getTranslateInstance(
										(double)(float)(textRun.StartIndex * zoom), (double)(float)(textRun.EndIndex * zoom));
									transform.scale((double)(float)(zoom * 15f), (double)(float)(zoom * 15f));
									area.transform(transform);
									// Spacing acts as an angle in degrees, turned into
									// -Spacing/180·π radians, so 90 rotates by -π/2. The pivot is
									// the run's left baseline, or its horizontal middle for 180. A
									// zero width or height becomes 1.
									if (textRun.Spacing != 0)
									{
										Rectangle bounds = new Rectangle();
										bounds.width = ByteCodeHelper.f2i((float)(textRun.GetTextWidth() * zoom));
										if (bounds.width == 0)
										{
											bounds.width = 1;
										}

										bounds.height = ByteCodeHelper.f2i((float)(textRun.getAscent() * zoom));
										if (bounds.height == 0)
										{
											bounds.height = 1;
										}

										bounds.x = ByteCodeHelper.f2i((float)(textRun.StartIndex * zoom));
										bounds.y = ByteCodeHelper.f2i((float)((float)((float)(textRun.EndIndex * zoom) - bounds.height) + textRun.getDescent()));
										float centerX = bounds.x;
										if (textRun.Spacing == 180)
										{
											centerX = (float)(centerX + bounds.width / 2d);
										}

										float centerY = (float)(bounds.y + bounds.height - textRun.getDescent());
										AffineTransform rotation = AffineTransform.getRotateInstance(
											(float)(-(float)textRun.Spacing / 180f) * 3.141592653589793, (double)centerX, (double)centerY);
										area.transform(rotation);
									}

									if (scrollY == int.MaxValue)
									{
										// Centres the area vertically in the visible rectangle.
										// Multi-page views add the page's offset, and the result
										// is capped at the scroll bar maximum.
										int offsetY = area.getBounds().y / 15
										              - scrollPane.GetPagePanel().getVisibleRect().height / 2
										              + area.getBounds().height / 15 / 2;
										if (scrollPane.IsMultiPageView())
										{
											scrollY = Math.min(scrollPane.PageOffsetOf(page) + offsetY, verticalBar.getMaximum());
										}
										else
										{
											scrollY = Math.min(offsetY, verticalBar.getMaximum());
										}

										int left = area.getBounds().x / 15;
										// Finds the page's column in the grid. Page 4 with 2 pages
										// per row gives (4-1) % 2 = 1, so one cell width is added.
										// A value of -1 means a single column.
										int pageIndex = page - 1;
										int pagesPerRow = scrollPane.GetPagesPerRow();
										int column;
										if (pagesPerRow == -1)
										{
											column = 0;
										}
										else
										{
											column = pageIndex % pagesPerRow;
										}

										scrollX = left + column * scrollPane.GetCellSize().width
										          - scrollPane.GetPagePanel().getVisibleRect().width / 2
										          + area.getBounds().width / 15 / 2;
									}

									target.GetPendingTasks().add(highlight);
									scrollPane.AddPageArea(area, page);
								}
							}

							if (scrollY != int.MaxValue)
							{
								Rectangle visible = scrollPane.GetPagePanel().getVisibleRect();
								// Shifts the visible rectangle by the distance from the current
								// scroll values to the target. The current page is then set from
								// the target point.
								visible.translate(scrollX - horizontalBar.getValue(), scrollY - verticalBar.getValue());
								scrollPane.SetCurrentPage(scrollPane.ComputeVisiblePage(scrollX, scrollY), false);
								scrollPane.SetViewRect(visible);
							}
						}

						scrollPane.SetPendingRepaint(false);
					}

					scrollPane.SetViewportBusy(false);
					// Busy state is cleared before any pending action runs, so that action sees a
					// free viewport.
					scrollPane.RunPendingAction();
				}
			}
			finally
			{
				scrollPane.SetOpaqueFlag(true);
			}
		}

		static SelectionHighlightTask()
		{
			Lock = new object();
		}
	}
}
