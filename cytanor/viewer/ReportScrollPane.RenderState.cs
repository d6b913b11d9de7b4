/*
 * Shows report pages in a Swing scroll pane and ties the viewer's state to that view. addNotify
 * installs the pane's mouse, wheel, resize and scroll-bar listeners, and removeNotify takes them
 * off again. Selected text ranges, refreshes and prompt tasks are queued on EventDispatcher, which
 * is rebuilt whenever it has finished. ApplyRenderState and WaitForPage share the SelectionState
 * monitor: the first applies settings and notifies, and the second blocks until PageLayoutState
 * exists. The static accessors at the end let other classes read and write the pane's fields.
 */
using System;
using System.Threading;

namespace cytanor.viewer
{
    public partial class ReportScrollPane : global::javax.swing.JScrollPane, IPropertyNotifier
    {

        /// <summary>
        /// Cancels the event dispatcher task, if one exists, before base finalization runs.
        /// </summary>
        protected override void finalize()
        {
            if (this.EventDispatcher != null)
            {
                this.EventDispatcher.cancel();
            }
            base.finalize();
        }

        public override void addNotify()
        {
            this.GetPagePanel().addMouseListener(this.MouseHandler);
            this.GetPagePanel().addMouseMotionListener(this.MouseMotionHandler);
            // Takes the first wheel listener already registered and re-adds it after
            // MouseWheelHandler, so the pane's handler comes ahead of it in the listener chain.
            // This assumes at least one wheel listener is present, because an empty array would
            // throw here.
            global::java.awt.@event.MouseWheelListener wheelListener = this.getMouseWheelListeners()[0];
            this.removeMouseWheelListener(wheelListener);
            this.addMouseWheelListener(this.MouseWheelHandler);
            this.addMouseWheelListener(wheelListener);
            this.addComponentListener(this.ResizeHandler);
            this.GetPagePanel().addComponentListener(this.ResizeHandler);
            this.getVerticalScrollBar().addAdjustmentListener(this.VerticalScrollListener);
            this.getHorizontalScrollBar().addAdjustmentListener(this.ScrollBarListener);
            // The superclass runs only after every listener is attached.
            base.addNotify();
        }

        public override void removeNotify()
        {
            this.GetPagePanel().removeMouseListener(this.MouseHandler);
            this.GetPagePanel().removeMouseMotionListener(this.MouseMotionHandler);
            // Only the pane's own wheel handler is removed. The listener re-added in addNotify
            // stays registered, so it is again at index 0 the next time addNotify runs.
            this.removeMouseWheelListener(this.MouseWheelHandler);
            this.removeComponentListener(this.ResizeHandler);
            this.GetPagePanel().removeComponentListener(this.ResizeHandler);
            this.getVerticalScrollBar().removeAdjustmentListener(this.VerticalScrollListener);
            this.getHorizontalScrollBar().removeAdjustmentListener(this.ScrollBarListener);
            base.removeNotify();
        }

        /// <summary>Key events the page views pass on to the pane (Java's package access to processKeyEvent).</summary>
        internal virtual void HandleKeyEvent(global::java.awt.@event.KeyEvent e)
        {
            // Goes through processKeyEvent so that events forwarded from page views get the same
            // layout-pending filtering as the pane's own key events.
            processKeyEvent(e);
        }

        protected override void processKeyEvent(global::java.awt.@event.KeyEvent e)
        {
            // While a layout is pending these keys are consumed so the scroll pane does not move over stale
            // geometry.
            if ((e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_DOWN || e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_UP || e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_RIGHT || e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_LEFT || e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_PAGE_DOWN || e.getKeyCode() == global::java.awt.@event.KeyEvent.VK_PAGE_UP) && this.IsLayoutPending())
            {
                e.consume();
            }
            // The base method still runs for consumed events, so key listeners still see them, but
            // Swing does not run key bindings for an event that is already consumed.
            base.processKeyEvent(e);
        }

        internal virtual void unregister()
        {
            // Stops the active worker, the event dispatcher and both timers. A timer that is not
            // running is left alone.
            if (this.GetActiveWorker() != null)
            {
                this.GetActiveWorker().cancel();
            }
            this.EventDispatcher.cancel();
            if (this.RefreshTimer.isRunning())
            {
                this.RefreshTimer.stop();
            }
            if (this.ScrollTimer.isRunning())
            {
                this.ScrollTimer.stop();
            }
        }

        internal virtual void RefreshPageState()
        {
            // A finished worker is replaced by a new one for the same owner component.
            // GetActiveWorker must not return null here.
            if (this.GetActiveWorker().isFinished())
            {
                this.SetActiveWorker(CreatePainterWorker(this.GetReportViewer(), this.GetActiveWorker().ownerComponent));
            }
            // Each timer is started only if it is stopped, so repeated calls do not restart a
            // timer that is already running.
            if (!this.RefreshTimer.isRunning())
            {
                this.RefreshTimer.start();
            }
            if (!this.ScrollTimer.isRunning())
            {
                this.ScrollTimer.start();
            }
        }

        internal virtual void RenderPages(global::cytanor.viewer.PageTextRange[] arr)
        {
            // Selections that arrive while the pane is not processing are dropped.
            if (!this.IsProcessing())
            {
                return;
            }
            global::cytanor.viewer.PageTextRange[] otherSel = arr;
            // When a search tab exists, the code continues only if arr is the same array instance
            // as that tab's current selection, so an older selection that arrives late is ignored.
            int navIdx = this.GetReportViewer().getNavigationView().getNavigationTabIndex(global::cytanor.viewer.INavigationPanel.Label);
            if (navIdx > -1)
            {
                global::cytanor.viewer.SearchPanel tab = (global::cytanor.viewer.SearchPanel)this.GetReportViewer().GetSwingNavigationView().getNavigationTab(navIdx);
                if (tab != null && otherSel != tab.GetSelectedPages())
                {
                    return;
                }
            }
            global::cytanor.viewer.SwingPageView newThumb = null;
            if (otherSel != null && otherSel.Length > 0)
            {
                // Only the first range decides which page is shown; an empty array is treated like
                // no range.
                int page = otherSel[0].page;
                // Marks a repaint as pending. For example, if arr[0].page is 5 and PageLookup has
                // no view for 5, the pane jumps to page 5, creates that page, clears the flag and
                // repaints. If a view for page 5 is cached, the flag is left set.
                this.SetPendingRepaint(true);
                newThumb = (global::cytanor.viewer.SwingPageView)this.PageLookup.@get(global::java.lang.Integer.valueOf(page));
                if (newThumb == null || page != newThumb.getPage())
                {
                    this.SetCurrentPage(page, true);
                    this.EnsurePagesCreated(1, page);
                    this.SetPendingRepaint(false);
                    this.GetPagePanel().repaint();
                }
            }
            // The highlight task gets the cached page view, which is null when no range was given
            // or no view was found.
            global::cytanor.viewer.SelectionHighlightTask p = new global::cytanor.viewer.SelectionHighlightTask(this, otherSel, newThumb);
            // A finished dispatcher is replaced before the task is queued, so the task always goes
            // onto a live dispatcher.
            if (this.EventDispatcher.isFinished())
            {
                this.EventDispatcher = this.CreateRenderWorker(this.EventDispatcher.ownerComponent);
            }
            this.EventDispatcher.Enqueue(p);
        }

        internal virtual bool ApplyRenderState(ViewerSettings bi)
        {
            // When IsReady() is true nothing is applied, yet true is still returned. WaitForPage
            // treats the same flag as a cancelled rendering.
            if (this.IsReady())
            {
                return true;
            }
            object obj = this.SelectionState;
            Monitor.Enter(obj);
            try
            {
                this.SetDocument(bi);
                // The notify happens while the monitor is held. It wakes one thread waiting in
                // WaitForPage, which then re-checks PageLayoutState once this block exits.
                global::java.lang.Object.instancehelper_notify(this.SelectionState);
                SwingReportView sw = this.GetReportViewer();
                // Export is enabled only when IsOptionF is set and Items is either empty or holds
                // something besides "java", "jra" and "jar". For example, ["jar"] disables export
                // and ["jar", "pdf"] enables it. ArrayList.remove drops one occurrence, so ["jar",
                // "jar"] leaves one entry and export is enabled.
                if (bi.IsOptionF)
                {
                    global::java.util.ArrayList list = new global::java.util.ArrayList();
                    if (bi.Items.size() > 0)
                    {
                        list.addAll(bi.Items);
                        list.remove("java");
                        list.remove("jra");
                        list.remove("jar");
                        if (list.size() == 0)
                        {
                            sw.setExportEnabled(false);
                        }
                        else
                        {
                            sw.setExportEnabled(bi.IsOptionF);
                        }
                    }
                    else
                    {
                        sw.setExportEnabled(bi.IsOptionF);
                    }
                }
                else
                {
                    sw.setExportEnabled(false);
                }
                sw.SetReportSuppressed(bi.IsOptionI);
                this.setClipboardEnabled(bi.IsOptionE);
                // The lock state and each page's drawer follow PageLayoutState.IsOptionH, not the
                // settings passed in. Null entries in the page list are skipped.
                this.SetLocked(this.PageLayoutState.IsOptionH);
                global::java.util.ArrayList pages = this.GetPageList2();
                global::java.util.Iterator i = pages.iterator();
                while (i.hasNext())
                {
                    int c = this.PageLayoutState.IsOptionH ? 1 : 0;
                    global::cytanor.viewer.SwingPageView pageView = (global::cytanor.viewer.SwingPageView)i.next();
                    if (pageView != null)
                    {
                        pageView.SetDrawerEnabled(c != 0);
                    }
                }
                this.ReportView.SetNavigationVisible(this.GetDocument().IsOptionG);
                // The rest of the update is deferred to the Swing event thread, so it runs after
                // this monitor has been released.
                global::javax.swing.SwingUtilities.invokeLater(new ApplyStateRunnable(this));
            }
            finally
            {
                Monitor.Exit(obj);
            }
            return true;
        }

        internal virtual float GetZoom()
        {
            return this.MaxZoom;
        }

        internal virtual void SetOpaqueFlag(bool b)
        {
            int bi = b ? 1 : 0;
            this.IsMouseCaptured = (bi != 0);
        }

        internal virtual global::cytanor.viewer.ViewerSettings WaitForPage()
        {
            // Blocks until PageLayoutState is non-null and then returns it. It throws
            // ViewerException if rendering is cancelled (IsReady), if the size is fixed (wrapping
            // the viewer's last error when there is one, otherwise an unknown-error message), or
            // if the thread is interrupted.
            object obj = this.SelectionState;
            Monitor.Enter(obj);
            try
            {
                while (this.PageLayoutState == null)
                {
                    if (this.IsReady())
                    {
                        string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.page_rendering_canceled");
                        throw new ViewerException(msg);
                    }
                    if (this.IsFixedSize())
                    {
                        Exception lastError = this.ReportView.GetSwingViewer().getLastError();
                        if (lastError != null)
                        {
                            throw ViewerException.createViewerException(lastError);
                        }
                        string msg = cytanor.viewer.i18n.Messages.getMsg("error.unknown");
                        throw new ViewerException(msg);
                    }
                    try
                    {
                        // The wait releases the SelectionState monitor and takes it back before
                        // the loop tests PageLayoutState again, so a wake-up without a layout just
                        // loops.
                        global::java.lang.Object.instancehelper_wait(this.SelectionState);
                    }
                    catch (global::java.lang.InterruptedException e)
                    {
                        throw ViewerException.createViewerException(e);
                    }
                }
                return this.PageLayoutState;
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }

        internal virtual void SetScrollOriginX(int x)
        {
            this.ScrollOriginX = x;
        }

        internal virtual int GetScrollOriginX()
        {
            return this.ScrollOriginX;
        }

        internal virtual void SetScrollOriginY(int y)
        {
            this.ScrollOriginY = y;
        }

        internal virtual int GetScrollOriginY()
        {
            return this.ScrollOriginY;
        }

        internal virtual void RunPendingAction()
        {
            try
            {
                // LayoutCallback runs on the event thread. Any exception it throws is reported
                // through ViewerUtils.error with its message and is not passed on to the caller.
                cytanor.viewer.ViewerUtils.RunOnEventThread(this.LayoutCallback);
            }
            catch (Exception ex)
            {
                cytanor.viewer.ViewerUtils.error(global::java.lang.Throwable.instancehelper_getMessage(ex));
            }
        }

        internal virtual global::java.util.ArrayList GetRenderedPages()
        {
            // Returns the SelectedItems list itself, so callers share the live list.
            return this.SelectedItems;
        }

        internal virtual void SetScrollMode(bool b)
        {
            int bi = b ? 1 : 0;
            // Zero increments stop scroll bar stepping in this mode unless the mouse action mode
            // is 1.
            if (bi != 0 && this.GetMouseActionMode() != 1)
            {
                this.getVerticalScrollBar().setUnitIncrement(0);
                this.getVerticalScrollBar().setBlockIncrement(0);
                this.getHorizontalScrollBar().setUnitIncrement(0);
                this.getHorizontalScrollBar().setBlockIncrement(0);
            }
            else
            {
                // The normal stepping is 11 pixels per unit and one viewport extent per block. For
                // example, a viewport 600 high makes page-down move 600 pixels.
                this.getVerticalScrollBar().setUnitIncrement(11);
                int y = this.viewport.getHeight();
                this.getVerticalScrollBar().setBlockIncrement(y);
                this.getHorizontalScrollBar().setUnitIncrement(11);
                int x = this.viewport.getWidth();
                this.getHorizontalScrollBar().setBlockIncrement(x);
                // Wheel scrolling is switched back on only when the layout is not dirty. The
                // zero-increment branch above does not change it.
                if (!this.IsLayoutDirty)
                {
                    this.setWheelScrollingEnabled(true);
                }
            }
            this.IsTextDirty = (bi != 0);
            // The cursor is refreshed because it depends on the scroll mode just stored.
            this.setCursor(this.GetViewerCursor());
        }

        internal virtual bool UpdateAtEndState()
        {
            // Keeps the previous value so that a property change fires only when the state flips.
            int isAtEnd = this.IsScrolling ? 1 : 0;
            if (this.IsMultiPageView())
            {
                // In the multi-page view, the end is reached when the vertical bar is hidden or
                // scrolled to its last extent. For example, with a maximum of 1000 and a visible
                // amount of 200, any value of 800 or more counts as the end.
                this.IsScrolling = (!this.getVerticalScrollBar().isVisible() || this.getVerticalScrollBar().getValue() >= this.getVerticalScrollBar().getMaximum() - this.getVerticalScrollBar().getVisibleAmount());
            }
            else
            {
                int lastElement = this.GetLastPage2();
                // With more than one page per row, an odd last page is rounded up to fill its row.
                // For example, with last page 7 and 2 per row, the count becomes 8, and 8 - 2 = 6
                // is below CurrentPage when CurrentPage is 7 or 8.
                if (lastElement % 2 != 0 && this.GetPagesPerRow() > 1)
                {
                    lastElement++;
                }
                this.IsScrolling = (lastElement - this.GetPagesPerRow() < this.CurrentPage);
            }
            // The pane must also be at the horizontal end: the horizontal bar is hidden, the
            // current page is the last page, or the bar is at its right extent.
            this.IsScrolling = (this.IsScrolling && (!this.getHorizontalScrollBar().isVisible() || this.CurrentPage == this.GetLastPage2() || this.getHorizontalScrollBar().getValue() >= this.getHorizontalScrollBar().getMaximum() - this.getHorizontalScrollBar().getVisibleAmount()));
            if (isAtEnd != (this.IsScrolling ? 1 : 0))
            {
                // ViewIsAtEndOfReport is fired on the report viewer with the old and new values.
                this.GetReportViewer().firePropertyChange("ViewIsAtEndOfReport", isAtEnd != 0, this.IsScrolling);
            }
            return this.IsScrolling;
        }

        internal virtual bool IsBusy()
        {
            return this.IsSelecting;
        }

        internal virtual global::java.awt.@event.MouseMotionAdapter GetMouseMotionHandler()
        {
            return this.MouseMotionHandler;
        }

        internal virtual global::java.awt.@event.MouseListener GetMouseHandler()
        {
            return this.MouseHandler;
        }

        public virtual bool IsSelectable()
        {
            return this.IsAnimating;
        }

        public virtual bool IsExportable()
        {
            return this.ContainerLocked;
        }

        protected internal virtual bool IsRenderingComplete()
        {
            return this.IsPendingRefresh;
        }

        public virtual void RefreshReport()
        {
            // Refreshes only when no zoom is in progress, no paint task is queued, rendering is
            // not cancelled and the size is not fixed.
            if (!this.IsZoomInProgress() && !this.IsPaintTaskQueued() && !this.IsReady() && !this.IsFixedSize())
            {
                RenderData data = this.getReportData();
                // The prompt-on-refresh flag and property are saved and then cleared, so refresh()
                // runs without them. The saved values travel with the PromptOnRefreshTask queued
                // on EventDispatcher.
                int promptonrefresh = data.isPromptOnRefresh() ? 1 : 0;
                string pompValue = data.getReportProperty("promptonrefresh");
                data.setPromptOnRefresh(false);
                data.getProperties().remove("promptonrefresh");
                this.refresh();
                this.EventDispatcher.Enqueue(new PromptOnRefreshTask(this, data, promptonrefresh != 0, pompValue));
            }
        }

        internal virtual void AddPageArea(global::java.awt.geom.Area a, int i)
        {
            // Areas are merged per page index by union. The first area stored for a page is the
            // caller's own object, so later adds change that object.
            global::java.awt.geom.Area aa = (global::java.awt.geom.Area)this.PageAreas.@get(global::java.lang.Integer.valueOf(i));
            if (aa != null)
            {
                aa.add(a);
            }
            else
            {
                this.PageAreas.put(global::java.lang.Integer.valueOf(i), a);
            }
        }

        public virtual global::java.awt.geom.Area GetPageArea(int i)
        {
            // The area returned is the live stored one. When a page has none, a new empty Area is
            // returned and is not stored.
            global::java.awt.geom.Area area = (global::java.awt.geom.Area)this.PageAreas.@get(global::java.lang.Integer.valueOf(i));
            if (area != null)
            {
                return area;
            }
            return new global::java.awt.geom.Area();
        }

        /// <summary>
        /// The static helpers below give other classes access to the pane's members. Their names do
        /// not always match the member they touch, for example GetCurrentPageNumberOf reads
        /// VisiblePageCount and GetPageCountOf reads AutomaticZoomMode, so go by the member used.
        /// The setters return the value they assign.
        /// </summary>
        internal static void PaintPage(ReportScrollPane pane, global::java.awt.Graphics g)
        {
            pane.PaintSelection(g);
        }

        internal static global::java.awt.Rectangle SetLastBounds(ReportScrollPane pane, global::java.awt.Rectangle r)
        {
            return pane.SelectionBounds = r;
        }

        internal static void ResetStateOf(ReportScrollPane pane)
        {
            pane.UpdateVisiblePageCount();
        }

        internal static global::java.util.ArrayList GetRenderedPagesOf(ReportScrollPane pane)
        {
            return pane.GetPageList();
        }

        internal static int GetCurrentPageNumberOf(ReportScrollPane pane)
        {
            return pane.VisiblePageCount;
        }

        internal static global::java.util.Map GetPageCacheOf(ReportScrollPane pane)
        {
            return pane.PageLookup;
        }

        internal static void HandleMouseEvent(ReportScrollPane pane, global::java.awt.@event.MouseEvent e)
        {
            pane.ShowContextMenu(e);
        }

        internal static global::java.awt.Rectangle GetLastBoundsOf(ReportScrollPane pane)
        {
            return pane.SelectionBounds;
        }

        internal static bool SetRenderingActive(ReportScrollPane pane, bool b)
        {
            int bi = b ? 1 : 0;
            return pane.IsDragging = (bi != 0);
        }

        internal static SwingReportView GetReportViewOf(ReportScrollPane pane)
        {
            return pane.ReportView;
        }

        internal static int GetPageLimitOf(ReportScrollPane pane)
        {
            return pane.CurrentPage;
        }

        internal static int GetScrollOffsetOf(ReportScrollPane pane)
        {
            return pane.LastPage;
        }

        /// <summary>
        /// Writes LastPage, the same field that GetScrollOffsetOf reads.
        /// </summary>
        internal static int SetScrollOffsetOf(ReportScrollPane pane, int i)
        {
            return pane.LastPage = i;
        }

        internal static global::cytanor.viewer.RenderData GetReportDataOf(ReportScrollPane pane)
        {
            return pane.ReportRenderData;
        }

        internal static global::java.lang.Runnable GetPendingActionOf(ReportScrollPane pane)
        {
            return pane.LayoutCallback;
        }

        internal static bool SetRenderingCompleteOf(ReportScrollPane pane, bool b)
        {
            int bi = b ? 1 : 0;
            return pane.IsPendingRefresh = (bi != 0);
        }

        internal static int SetPageLimitOf(ReportScrollPane pane, int i)
        {
            return pane.CurrentPage = i;
        }

        internal static global::cytanor.viewer.SwingPageView GetCurrentPageOf(ReportScrollPane pane)
        {
            return pane.ActivePage;
        }

        internal static global::java.util.ArrayList GetListenersOf(ReportScrollPane pane)
        {
            return pane.PageComponents;
        }

        internal static bool SetCancelledOf(ReportScrollPane pane, bool b)
        {
            int bi = b ? 1 : 0;
            return pane.IsResizing = (bi != 0);
        }

        internal static global::java.lang.Runnable GetRefreshActionOf(ReportScrollPane pane)
        {
            return pane.ScrollTask;
        }

        internal static global::cytanor.viewer.ReportLoadTask GetPageTaskOf(ReportScrollPane pane)
        {
            return pane.EventDispatcher;
        }

        /// <summary>
        /// Replaces EventDispatcher, the task that RenderPages and RefreshReport queue work on.
        /// </summary>
        internal static global::cytanor.viewer.ReportLoadTask SetPageTaskOf(ReportScrollPane pane, global::cytanor.viewer.ReportLoadTask task)
        {
            return pane.EventDispatcher = task;
        }

        internal static bool IsRenderingCompleteOf(ReportScrollPane pane)
        {
            return pane.IsPendingRefresh;
        }

        internal static global::java.lang.Runnable GetAfterRenderActionOf(ReportScrollPane pane)
        {
            return pane.ReadyCallback;
        }

        internal static global::java.lang.Runnable GetAfterRefreshActionOf(ReportScrollPane pane)
        {
            return pane.LoadCompletedSignal;
        }

        internal static bool IsPageReadyOf(ReportScrollPane pane)
        {
            return pane.LoadingActive;
        }

        internal static bool IsAtEndOfReportOf(ReportScrollPane pane)
        {
            return pane.IsScrolling;
        }

        internal static bool SetAtEndFlagOf(ReportScrollPane pane, bool b)
        {
            int bi = b ? 1 : 0;
            return pane.IsScrolling = (bi != 0);
        }

        internal static int GetPageCountOf(ReportScrollPane pane)
        {
            return pane.AutomaticZoomMode;
        }

        internal static long GetLastRenderTimeOf(ReportScrollPane pane)
        {
            return pane.LastUpdateTicks;
        }

        /// <summary>
        /// ScrollTimer is the timer that RefreshPageState starts and unregister stops.
        /// </summary>
        internal static global::javax.swing.Timer GetRenderTimerOf(ReportScrollPane pane)
        {
            return pane.ScrollTimer;
        }

        /// <summary>
        /// RefreshTimer is the second timer, started and stopped together with ScrollTimer.
        /// </summary>
        internal static global::javax.swing.Timer GetRefreshTimerOf(ReportScrollPane pane)
        {
            return pane.RefreshTimer;
        }

        internal static bool IsPendingRefreshOf(ReportScrollPane pane)
        {
            return pane.IsInteractive;
        }

        /// <summary>
        /// Sets IsInteractive, which IsPendingRefreshOf reads, and has nothing to do with the
        /// IsPendingRefresh field.
        /// </summary>
        internal static bool SetPendingRefreshOf(ReportScrollPane pane, bool b)
        {
            int bi = b ? 1 : 0;
            return pane.IsInteractive = (bi != 0);
        }

        internal static global::java.awt.@event.ActionListener GetScrollListenerOf(ReportScrollPane pane)
        {
            return pane.NextPageListener;
        }

        internal static long SetLastRenderTimeOf(ReportScrollPane pane, long l)
        {
            return pane.LastUpdateTicks = l;
        }

        internal static int GetZoomLevelOf(ReportScrollPane pane)
        {
            return pane.PageIndex;
        }

        /// <summary>
        /// Returns the same handler as GetMouseMotionHandler, the one addNotify attaches to the
        /// page panel.
        /// </summary>
        internal static global::java.awt.@event.MouseMotionAdapter GetMouseMotionAdapterOf(ReportScrollPane pane)
        {
            return pane.MouseMotionHandler;
        }
    }
}
