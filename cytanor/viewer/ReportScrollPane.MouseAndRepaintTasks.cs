/*
 * Mouse handling, painting, actions and background page loading for ReportScrollPane, each nested
 * type holding a back-reference to its pane and working only through that pane's accessors. A left
 * drag on the page area records a scroll origin and, in mouse action mode 3, the dragged rectangle
 * is captured from the screen and put on the clipboard; helper threads then restore the view and
 * clear the status message. PageLoader reloads the current page, an optional target page and pages
 * up to the scroll offset, checking between steps whether the load was stopped. It then queues a
 * completion task on the pane's page task queue, where the after-refresh action is queued behind
 * it. State shared across these types lives on the pane: last bounds, rendering flags, the page
 * cache, page limit, listeners and the page task queue.
 */
using System;
using System.Runtime.Serialization;
using cytanor.viewer;
using java.awt;
using java.awt.@event;
using java.awt.image;
using java.lang;
using java.util;
using javax.swing;
namespace cytanor.viewer
{
    public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
    {
        /// <summary>
        /// Key-bindable action whose only effect is asking the owning pane to copy to the
        /// clipboard; the protected constructor exists so the serialization machinery can rebuild
        /// it.
        /// </summary>
        [Serializable]
        internal class CommandAction : AbstractAction
        {
            internal ReportScrollPane Owner;

            public override void actionPerformed(ActionEvent actionEvent)
            {
                Owner.CopyToClipboard();
            }

            protected CommandAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            internal CommandAction(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
            }
        }

        /// <summary>
        /// Image filter that forces 32 by 32 output and alters every pixel whose x or y exceeds 16,
        /// leaving the upper-left block unchanged.
        /// </summary>
        internal sealed class CornerMaskFilter : RGBImageFilter
        {
            public override void setDimensions(int width, int height)
            {
                // The width and height passed in are ignored, so consumers of the filtered image
                // always see a 32 by 32 size.
                base.setDimensions(32, 32);
            }

            public override int filterRGB(int x, int y, int rgb)
            {
                // With the default ARGB int layout, masking with 255 keeps only the lowest byte
                // and zeroes the alpha byte, so these pixels come out fully transparent.
                if (x > 16 || y > 16)
                {
                    return (rgb & 255);
                }
                return rgb;
            }

            internal CornerMaskFilter()
            {
            }
        }

        /// <summary>
        /// Panel whose painting is standard Swing painting followed by the pane's own page drawing.
        /// </summary>
        [Serializable]
        internal class ContentPanel : JPanel
        {
            internal ReportScrollPane Owner;

            public override void paint(Graphics g)
            {
                // Children and background are painted first so that PaintPage draws on top of
                // them; swapping the two calls would let the default painting cover the pages.
                base.paint(g);
                ReportScrollPane.PaintPage(Owner, g);
            }

            protected ContentPanel(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            internal ContentPanel(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
            }
        }

        /// <summary>
        /// Mouse listener for the page area that turns a left press into a drag session and, on
        /// release, either ends the drag or takes a snapshot of the dragged region.
        /// </summary>
        internal class PageLayoutHandler : MouseAdapter
        {
            /// <summary>
            /// Press location in the listener's own component coordinates; reset to zero when a
            /// left release ends the drag.
            /// </summary>
            private int pressX;

            private int pressY;

            internal ReportScrollPane Owner;

            public override void mousePressed(MouseEvent e)
            {
                // Focus is requested before anything else so key bindings on the pane respond
                // right after any click, popup or not.
                this.Owner.requestFocusInWindow();
                if (e.isPopupTrigger())
                {
                    // Popup triggers are forwarded and no drag session starts; Swing platforms
                    // differ on whether press or release is the trigger, which is why both
                    // handlers check.
                    ReportScrollPane.HandleMouseEvent(this.Owner, e);
                    return;
                }
                if (e.getButton() == 1)
                {
                    // In mouse action mode 2, a left press drops the current pages before the drag starts.
                    if (this.Owner.GetMouseActionMode() == 2)
                    {
                        this.Owner.ClearPages();
                    }
                    // Button 1 is the primary button; the press point is kept and then offset by
                    // the page panel's position so the stored scroll origin is in the pane's
                    // coordinates, e.g. a press at (10, 20) over a panel at (5, 40) stores (15,
                    // 60).
                    this.pressX = e.getX();
                    this.pressY = e.getY();
                    this.Owner.SetScrollOriginX(this.pressX + this.Owner.GetPagePanel().getX());
                    this.Owner.SetScrollOriginY(this.pressY + this.Owner.GetPagePanel().getY());
                    // Scroll mode stays on until a left release turns it off, so drag handling
                    // elsewhere can rely on the origin set just above.
                    this.Owner.SetScrollMode(true);
                }
            }

            public override void mouseReleased(MouseEvent e)
            {
                if (e.isPopupTrigger())
                {
                    ReportScrollPane.HandleMouseEvent(this.Owner, e);
                    return;
                }
                if (e.getButton() == 1)
                {
                    // Mode 3 is the snapshot mode; any other mode just discards the stored bounds
                    // further down.
                    if (this.Owner.GetMouseActionMode() == 3)
                    {
                        try
                        {
                            // A zero width or height means no area was dragged, so the stored
                            // bounds are reset instead of capturing an empty region.
                            if (ReportScrollPane.GetLastBoundsOf(this.Owner).width != 0 && ReportScrollPane.GetLastBoundsOf(this.Owner).height != 0)
                            {
                                // Inset, in pixels, added to both screen coordinates of the
                                // capture rectangle.
                                int numAnts = 3;
                                // A drag up or left leaves a negative size; the origin moves back
                                // and the size flips, e.g. x=100 and width=-40 become x=60 and
                                // width=40. These edits go through repeated GetLastBoundsOf calls,
                                // so they only hold if that call returns the same stored rectangle
                                // each time.
                                if (ReportScrollPane.GetLastBoundsOf(this.Owner).width < 0)
                                {
                                    ReportScrollPane.GetLastBoundsOf(this.Owner).x += ReportScrollPane.GetLastBoundsOf(this.Owner).width;
                                    ReportScrollPane.GetLastBoundsOf(this.Owner).width = -ReportScrollPane.GetLastBoundsOf(this.Owner).width;
                                }
                                if (ReportScrollPane.GetLastBoundsOf(this.Owner).height < 0)
                                {
                                    ReportScrollPane.GetLastBoundsOf(this.Owner).y += ReportScrollPane.GetLastBoundsOf(this.Owner).height;
                                    ReportScrollPane.GetLastBoundsOf(this.Owner).height = -ReportScrollPane.GetLastBoundsOf(this.Owner).height;
                                }
                                Rectangle rectangle = ReportScrollPane.GetLastBoundsOf(this.Owner).getBounds();
                                // Converts the pane-relative rectangle to screen coordinates, as
                                // Robot capture needs, then shrinks it by 2 in each dimension only
                                // when that dimension exceeds 2, so it never reaches zero or
                                // below.
                                rectangle.x += this.Owner.getLocationOnScreen().x + numAnts;
                                rectangle.y += this.Owner.getLocationOnScreen().y + numAnts;
                                if (rectangle.width > 2)
                                {
                                    rectangle.width -= 2;
                                }
                                if (rectangle.height > 2)
                                {
                                    rectangle.height -= 2;
                                }
                                // The capture is limited to the pane's visible area on screen,
                                // shifted by one pixel and reduced by the thickness of each
                                // visible scroll bar, so scroll bars and content outside the
                                // viewport are not captured.
                                Rectangle rectangle2 = this.Owner.getVisibleRect();
                                rectangle2.translate(this.Owner.getLocationOnScreen().x + 1, this.Owner.getLocationOnScreen().y + 1);
                                if (this.Owner.getHorizontalScrollBar().isVisible())
                                {
                                    rectangle2.width -= this.Owner.getHorizontalScrollBar().getHeight();
                                }
                                if (this.Owner.getVerticalScrollBar().isVisible())
                                {
                                    rectangle2.height -= this.Owner.getVerticalScrollBar().getWidth();
                                }
                                Rectangle intersection = rectangle.intersection(rectangle2);
                                // The rendering flag is raised and the repaint thread started
                                // before the capture; that thread clears the flag and the stored
                                // bounds after its delay.
                                ReportScrollPane.SetRenderingActive(this.Owner, true);
                                new Thread(new ReportScrollPane.PageLayoutHandler.DelayedRepaintTask(this)).start();
                                // Robot reads real screen pixels, so whatever is drawn over the
                                // region at this moment ends up on the clipboard; AWTException
                                // from Robot is reported through showError.
                                BufferedImage image = new Robot().createScreenCapture(intersection);
                                ImageTransferable.CopyToClipboard(image);
                                ReportScrollPane.GetReportViewOf(this.Owner).getStatusBar().setInfoMessage(cytanor.viewer.i18n.Messages.getMsg("snapshot.successful"));
                                // A separate thread clears the success message after a delay so
                                // the event thread is never blocked by the wait.
                                new Thread(new ReportScrollPane.PageLayoutHandler.StatusClearTask(this)).start();
                            }
                            else
                            {
                                ReportScrollPane.SetLastBounds(this.Owner, new Rectangle());
                            }
                        }
                        catch (AWTException ex)
                        {
                            this.Owner.showError(ex);
                        }
                    }
                    else
                    {
                        ReportScrollPane.SetLastBounds(this.Owner, new Rectangle());
                    }
                    // Runs after every left release, including the snapshot and error paths: it
                    // ends the drag session, repaints the panel and restores the viewer cursor.
                    this.pressX = (this.pressY = 0);
                    this.Owner.SetScrollOriginX(0);
                    this.Owner.SetScrollOriginY(0);
                    this.Owner.GetPagePanel().repaint();
                    this.Owner.setCursor(this.Owner.GetViewerCursor());
                    this.Owner.SetScrollMode(false);
                }
            }

            public override void mouseClicked(MouseEvent e)
            {
                // Any completed click of any button clears the pages and repaints the pane, in
                // addition to what press and release already did.
                this.Owner.ClearPages();
                this.Owner.repaint();
            }

            public override void mouseEntered(MouseEvent e)
            {
                this.Owner.setCursor(this.Owner.GetViewerCursor());
            }

            internal PageLayoutHandler(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
                this.pressX = (this.pressY = 0);
            }

            /// <summary>
            /// Background job started before a snapshot: it posts a repaint to the event thread,
            /// waits 150 ms, then always resets the snapshot state.
            /// </summary>
            internal class DelayedRepaintTask : Runnable
            {
                internal ReportScrollPane.PageLayoutHandler Owner;

                public virtual void run()
                {
                    try
                    {
                        ViewerUtils.RunOnEventThread(new ReportScrollPane.PageLayoutHandler.DelayedRepaintTask.RepaintTask(this));
                        // Any exception, interruption included, is swallowed; the finally block
                        // still lowers the rendering flag, empties the stored bounds and repaints,
                        // so the pane never stays in snapshot state.
                        Thread.sleep(150L);
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        ReportScrollPane.SetRenderingActive(this.Owner.Owner, false);
                        ReportScrollPane.SetLastBounds(this.Owner.Owner, new Rectangle());
                        this.Owner.Owner.repaint();
                    }
                }

                internal DelayedRepaintTask(ReportScrollPane.PageLayoutHandler _enclosing)
                {
                    Owner = _enclosing;
                }

                /// <summary>
                /// Event-thread job that only repaints the pane three levels up the owner chain.
                /// </summary>
                internal class RepaintTask : Runnable
                {
                    internal ReportScrollPane.PageLayoutHandler.DelayedRepaintTask Owner;

                    public virtual void run()
                    {
                        this.Owner.Owner.Owner.repaint();
                    }

                    internal RepaintTask(ReportScrollPane.PageLayoutHandler.DelayedRepaintTask _enclosing)
                    {
                        Owner = _enclosing;
                    }
                }
            }

            /// <summary>
            /// Waits three seconds on its own thread and then clears the status bar message; if
            /// interrupted during the wait, the message is left in place.
            /// </summary>
            internal class StatusClearTask : Runnable
            {
                internal ReportScrollPane.PageLayoutHandler Owner;

                public virtual void run()
                {
                    try
                    {
                        Thread.sleep(3000L);
                        ReportScrollPane.GetReportViewOf(this.Owner.Owner).getStatusBar().clearInfoMessage();
                    }
                    catch (InterruptedException)
                    {
                    }
                }

                internal StatusClearTask(ReportScrollPane.PageLayoutHandler _enclosing)
                {
                    Owner = _enclosing;
                }
            }
        }

        /// <summary>
        /// Scrolls up by one unit, but only when this pane's report view is the swing viewer's
        /// current view, so a shared key binding moves only the visible report.
        /// </summary>
        [Serializable]
        internal class ScrollUpAction : AbstractAction
        {
            internal ReportScrollPane Owner;

            public override void actionPerformed(ActionEvent actionEvent)
            {
                if (this.Owner.GetReportViewer().GetSwingViewer().getCurrentReportView() == this.Owner.GetReportViewer())
                {
                    JScrollBar verticalScrollBar = this.Owner.getVerticalScrollBar();
                    // getUnitIncrement(-1) asks for the increment in the upward direction, which
                    // is subtracted from the scroll model's current value.
                    verticalScrollBar.getModel().setValue(verticalScrollBar.getModel().getValue() - verticalScrollBar.getUnitIncrement(-1));
                }
            }

            protected ScrollUpAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            internal ScrollUpAction(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
            }
        }

        internal partial class PageLoader : Runnable
        {
            public virtual void run()
            {
                // Rendered pages are cleared first; list then holds the pane's rendered pages and
                // flag records whether page 1 is among them, which later decides whether tokens
                // need processing.
                this.Owner.GetRenderedPages().clear();
                ArrayList list = ReportScrollPane.GetRenderedPagesOf(this.Owner);
                bool flag = this.Owner.FindPage(1, list) != null;
                // A load cannot continue without a current page, so a null one stops the loader
                // with an IllegalStateException.
                if (ReportScrollPane.GetCurrentPageOf(this.Owner) == null)
                {
                    string message = "First Page is null.";
                    throw new IllegalStateException(message);
                }
                if (this.Owner.IsFixedSize())
                {
                    return;
                }
                ReportScrollPane.GetCurrentPageOf(this.Owner).SetReloadPending(true);
                ReportScrollPane.GetCurrentPageOf(this.Owner).LoadData(null);
                ReportScrollPane.GetCurrentPageOf(this.Owner).StartLoad(this.Owner.IsSelectable());
                // This test repeats after each blocking step: a pane already ready, an interrupted
                // thread or a fixed-size pane ends the load early without queuing anything.
                if (this.Owner.IsReady() || Thread.currentThread().isInterrupted() || this.Owner.IsFixedSize())
                {
                    return;
                }
                // The page limit is kept at 1 or above, so a value of 0 or a negative value
                // becomes 1 before it is announced as the current page.
                if (ReportScrollPane.GetPageLimitOf(this.Owner) < 1)
                {
                    ReportScrollPane.SetPageLimitOf(this.Owner, 1);
                }
                // The property change fires while holding the swing viewer's monitor, so listeners
                // synchronizing on the same viewer do not run at the same time.
                lock (ReportScrollPane.GetReportViewOf(this.Owner).GetSwingViewer())
                {
                    this.Owner.GetReportViewer().firePropertyChange("CurrentPage", -1, ReportScrollPane.GetPageLimitOf(this.Owner));
                }
                this.Owner.SetTimestamp(0L);
                ArrayList arrayList = this.Owner.GetPageList2();
                // Every page other than the current one has its data reset to null before the
                // cache is rebuilt.
                for (int i = 0; i < arrayList.size(); i++)
                {
                    SwingPageView pageView = (SwingPageView)arrayList.get(i);
                    if (pageView != ReportScrollPane.GetCurrentPageOf(this.Owner))
                    {
                        pageView.LoadData(null);
                    }
                }
                // The cache and listeners are emptied and refilled with just the current page
                // under key 1; later pages are added only when created below.
                ReportScrollPane.GetPageCacheOf(this.Owner).clear();
                ReportScrollPane.GetListenersOf(this.Owner).clear();
                Integer key = new Integer(1);
                ReportScrollPane.GetPageCacheOf(this.Owner).put(key, ReportScrollPane.GetCurrentPageOf(this.Owner));
                // Tokens are processed only when page 1 was not among the rendered pages; any
                // failure is printed and ends the load with nothing else done.
                if (!flag)
                {
                    try
                    {
                        TokenProcessor tokenProcessor = new TokenProcessor(this.Owner);
                        tokenProcessor.data = ReportScrollPane.GetCurrentPageOf(this.Owner).GetData();
                        tokenProcessor.ProcessTokens();
                    }
                    catch (System.Exception ex)
                    {
                        ViewerUtils.printStackTrace(ex);
                        return;
                    }
                }
                // The old loading status is read before the cancelled and refreshing flags change,
                // so the event reports the status before and after those changes.
                int loadingStatus = this.Owner.getLoadingStatus();
                ReportScrollPane.SetCancelledOf(this.Owner, true);
                this.Owner.SetRefreshing(false);
                this.Owner.GetReportViewer().firePropertyChange("LoadingStatus", loadingStatus, this.Owner.getLoadingStatus());
                SwingPageView targetPage;
                // With a page limit above 1, that page is looked up among the rendered pages or
                // created and cached under its page number, then reloaded; with limit 1 the
                // current page is the target.
                if (ReportScrollPane.GetPageLimitOf(this.Owner) > 1)
                {
                    targetPage = this.Owner.FindPage(ReportScrollPane.GetPageLimitOf(this.Owner), list);
                    if (targetPage == null)
                    {
                        Integer key2 = new Integer(ReportScrollPane.GetPageLimitOf(this.Owner));
                        targetPage = new SwingPageView(this.Owner, ReportScrollPane.GetReportDataOf(this.Owner), ReportScrollPane.GetPageLimitOf(this.Owner));
                        ReportScrollPane.GetPageCacheOf(this.Owner).put(key2, targetPage);
                    }
                    if (this.Owner.IsFixedSize())
                    {
                        return;
                    }
                    targetPage.SetReloadPending(true);
                    targetPage.StartLoad(false);
                    if (this.Owner.IsReady() || Thread.currentThread().isInterrupted() || this.Owner.IsFixedSize())
                    {
                        return;
                    }
                }
                else
                {
                    targetPage = ReportScrollPane.GetCurrentPageOf(this.Owner);
                }
                // The refresh action is posted to the event thread here and again after the loop,
                // so the view updates once after the target page loads and once after the other
                // pages.
                SwingUtilities.invokeLater(ReportScrollPane.GetRefreshActionOf(this.Owner));
                for (int j = 0; j < arrayList.size(); j++)
                {
                    // Breaking on ready still posts the second refresh, but the test after the
                    // loop then fails, so no completion task is queued.
                    if (this.Owner.IsReady())
                    {
                        break;
                    }
                    if (this.Owner.IsFixedSize() || Thread.currentThread().isInterrupted())
                    {
                        return;
                    }
                    SwingPageView otherPage = (SwingPageView)arrayList.get(j);
                    // Pages numbered from 1 to the scroll offset, other than the target, are
                    // reloaded if they were rendered and hidden if not; everything else, the
                    // target page included, is hidden.
                    if (otherPage.getPage() >= 1 && otherPage.getPage() <= ReportScrollPane.GetScrollOffsetOf(this.Owner) && otherPage != targetPage)
                    {
                        if (list.contains(otherPage))
                        {
                            otherPage.SetReloadPending(true);
                            otherPage.StartLoad(false);
                            this.Owner.SetRefreshing(false);
                        }
                        else
                        {
                            otherPage.SetVisible(false);
                        }
                    }
                    else
                    {
                        otherPage.SetVisible(false);
                    }
                }
                SwingUtilities.invokeLater(ReportScrollPane.GetRefreshActionOf(this.Owner));
                if (!this.Owner.IsReady() && !Thread.currentThread().isInterrupted() && !this.Owner.IsFixedSize())
                {
                    // A finished worker cannot take new tasks, so a new render worker for the same
                    // owner component replaces it before the completion task is queued.
                    if (ReportScrollPane.GetPageTaskOf(this.Owner).isFinished())
                    {
                        ReportScrollPane.SetPageTaskOf(this.Owner, this.Owner.CreateRenderWorker(ReportScrollPane.GetPageTaskOf(this.Owner).ownerComponent));
                    }
                    ReportScrollPane.GetPageTaskOf(this.Owner).Enqueue(new ReportScrollPane.PageLoader.LoadCompletionTask(this));
                }
            }

            /// <summary>
            /// Runs on the page task queue after the loader's queued work; it reports a finished
            /// render once and then starts the after-render steps.
            /// </summary>
            internal class LoadCompletionTask : Runnable
            {
                internal ReportScrollPane.PageLoader Loader;

                public virtual void run()
                {
                    // The complete flag is cleared before the status change fires, so the event
                    // carries the status read before the clear and the status read after it.
                    if (ReportScrollPane.IsRenderingCompleteOf(this.Loader.Owner))
                    {
                        int loadingStatus = this.Loader.Owner.getLoadingStatus();
                        ReportScrollPane.SetRenderingCompleteOf(this.Loader.Owner, false);
                        this.Loader.Owner.GetReportViewer().firePropertyChange("LoadingStatus", loadingStatus, this.Loader.Owner.getLoadingStatus());
                    }
                    // The after-render action runs on a new thread, while the after-refresh action
                    // is queued on the page task queue, so it runs after this task.
                    new Thread(ReportScrollPane.GetAfterRenderActionOf(this.Loader.Owner)).start();
                    ReportScrollPane.GetPageTaskOf(this.Loader.Owner).Enqueue(ReportScrollPane.GetAfterRefreshActionOf(this.Loader.Owner));
                }

                internal LoadCompletionTask(ReportScrollPane.PageLoader _enclosing)
                {
                    Loader = _enclosing;
                }
            }
        }

        /// <summary>
        /// Timer listener that waits until rendering has been quiet for over 150 ms, then posts the
        /// pending action once and detaches itself.
        /// </summary>
        internal class PageLoadTask2 : ActionListener
        {
            internal ReportScrollPane Owner;

            public virtual void actionPerformed(ActionEvent e)
            {
                // E.g. last render at 1000 ms: a tick at 1100 sees 100 ms and does nothing, a tick
                // at 1200 sees 200 ms and fires.
                if (java.lang.System.currentTimeMillis() - ReportScrollPane.GetLastRenderTimeOf(this.Owner) > 150L)
                {
                    SwingUtilities.invokeLater(ReportScrollPane.GetPendingActionOf(this.Owner));
                    ReportScrollPane.GetRenderTimerOf(this.Owner).stop();
                    // After removal this listener gets no more ticks; it must be added to the
                    // timer again for another pending action to run.
                    ReportScrollPane.GetRenderTimerOf(this.Owner).removeActionListener(this);
                }
            }

            internal PageLoadTask2(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
            }
        }

        internal partial class PageRefreshListener : ActionListener
        {
            internal ReportScrollPane Owner;

            internal partial class KeepAliveTask : Runnable
            {
                internal ReportScrollPane.PageRefreshListener Owner;
            }

            /// <summary>
            /// Each action event queues a new KeepAliveTask on the pane's page task queue rather
            /// than doing work on the event thread.
            /// </summary>
            public virtual void actionPerformed(ActionEvent e)
            {
                ReportScrollPane.GetPageTaskOf(this.Owner).Enqueue(new ReportScrollPane.PageRefreshListener.KeepAliveTask(this));
            }

            internal PageRefreshListener(ReportScrollPane _enclosing)
            {
                Owner = _enclosing;
            }
        }
    }
}
