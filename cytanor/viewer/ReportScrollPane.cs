/*
 * Hosts report page views in a Swing scroll pane and keeps the current page, view mode, zoom and
 * scroll position in step with them. Page views sit two levels deep: PageContainer holds row
 * JPanels, and each row holds SwingPageView children, so the page lookups walk that nesting.
 * Setting a page moves the scroll bars and fires a "CurrentPage" property change, and layout and
 * repaint follow-ups are queued on the Swing event thread with invokeLater. ApplyDefaultSettings
 * turns stored options into integer view-mode codes 1, 2, 4 and 8 and automatic zoom codes 0 to 3.
 * GetPageText sorts the text runs of the pages into reading order and joins them into one string.
 */
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.awt.image;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer;

[System.Serializable]
public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
{
    private static readonly Color OutlineColor;
    private static readonly Color FillColor;
    private readonly SwingReportView ReportView;
    private bool ZoomInProgress;
    private readonly Color BackgroundColor;
    /// <summary>
    /// Static, so every instance shares it; GetViewerCursor fills its four slots lazily, and each
    /// cursor is built only once.
    /// </summary>
    private static Cursor[] CursorCache;
    private ArrayList PageComponents;
    private Map PageLookup;
    private Map PageAreas;
    private ViewerSettings PageLayoutState;
    /// <summary>
    /// One-based; SetCurrentPage accepts only values from 1 to LastPage.
    /// </summary>
    private int CurrentPage;
    private RenderData ReportRenderData;
    private int LastPage;
    private static int CacheLimit;
    private int VisiblePageCount;
    /// <summary>
    /// Mode code: 1 single page, 2 double page, 4 single page continuous, 8 double page continuous,
    /// as ApplyDefaultSettings maps them.
    /// </summary>
    private int ViewMode;
    private int MouseActionMode;
    internal static readonly Dimension DefaultPageSize;
    private int ScrollOriginX;
    private int ScrollOriginY;
    private HashMap PromptValues;
    private bool IsTextDirty;
    private bool IsLayoutDirty;
    private JPanel PageContainer;
    private JPanel LayoutPanel;
    private Rectangle SelectionBounds;
    private bool IsDragging;
    private MouseMotionAdapter MouseMotionHandler;
    private MouseListener MouseHandler;
    /// <summary>
    /// Integer zoom steps; nothing shown here reads them.
    /// </summary>
    private static readonly int[] ZoomLevels;
    private MouseWheelListener MouseWheelHandler;
    private int PageIndex;
    private bool IsPendingRefresh;
    private Runnable ReadyCallback;
    private bool IsInitialized;
    private bool LoadingActive;
    private bool IsAnimating;
    private readonly Runnable LayoutCallback;
    private readonly Runnable ScrollTask;
    private Runnable ResizeTask;
    private bool IsResizing;
    private SwingPageView ActivePage;
    private readonly Runnable ReloadTask;
    private readonly Runnable LoadCompletedSignal;
    /// <summary>
    /// When false, UpdateEnabledState passes true to LayoutPages, and SetCurrentPage queues
    /// LayoutCallback unless an update is running.
    /// </summary>
    private bool IsInteractive;
    private bool IsUpdating2;
    private ReportLoadTask EventDispatcher;
    private TaskQueueWorker ViewerSettings;
    private bool IsFirstLayout;
    private bool IsRefreshPending;
    private bool ContainerLocked;
    /// <summary>
    /// Pages in each row; GetPagesPerRow returns it only in a two-page mode.
    /// </summary>
    private int PagesPerRowSetting;
    /// <summary>
    /// PageGap plus the integer part of PageGap2 gives the height of one row, used by
    /// UpdateVisiblePageCount and UpdateScrollExtent.
    /// </summary>
    private int PageGap;
    private int ScrollExtent;
    private double PageGap2;
    private float PageZoom;
    private Rectangle ViewportBounds;
    private Dimension MinimumPageSize;
    private Dimension MaximumPageSize;
    private Dimension CurrentPageSize;
    private bool IsDirty;
    private object LockObject;
    private int AutomaticZoomMode;
    private bool IsLoading;
    private Runnable PendingTask;
    private int HorizontalGap;
    private int ScrollTargetY;
    private float MinZoom;
    private float MaxZoom;
    private ViewState Source;
    private ComponentAdapter ResizeHandler;
    private long LastUpdateTicks;
    private ActionListener NextPageListener;
    private ActionListener PreviousPageListener;
    private AdjustmentListener ScrollBarListener;
    private bool IsScrolling;
    private readonly javax.swing.Timer ScrollTimer;
    private readonly javax.swing.Timer RefreshTimer;
    private AdjustmentListener VerticalScrollListener;
    private static readonly KeyStroke CopyKeyStroke;
    private AbstractAction CopyKeyAction;
    private static readonly KeyStroke ZoomOutSubtractKey;
    private static readonly KeyStroke ZoomOutMinusKey;
    private AbstractAction ZoomOutKeyAction;
    private static readonly KeyStroke ZoomInAddKey;
    private static readonly KeyStroke ZoomInPlusKey;
    private AbstractAction ZoomInAction;
    private static readonly KeyStroke GoToFirstKey;
    private AbstractAction GoToFirstKeyAction;
    private static readonly KeyStroke GoToEndKey;
    private AbstractAction GoToEndKeyAction;
    private static readonly KeyStroke PageDownKey;
    private AbstractAction PageDownKeyAction;
    private static readonly KeyStroke PageUpKey;
    private AbstractAction PageUpKeyAction;
    private static readonly KeyStroke DownKey;
    private AbstractAction DownKeyAction;
    private static readonly KeyStroke UpKey;
    private AbstractAction UpKeyAction;
    private static readonly KeyStroke RightKey;
    private AbstractAction RightKeyAction;
    private static readonly KeyStroke LeftKey;
    private AbstractAction LeftKeyAction;
    private static readonly KeyStroke ControlKeyStroke;
    private AbstractAction CtrlDownKeyAction;
    private static readonly KeyStroke ControlReleaseKeyStroke;
    private AbstractAction CtrlUpKeyAction;
    private bool ClipboardEnabled;
    private bool IsSelecting;
    private readonly object SelectionState;
    private static readonly Color BackgroundColor2;
    private static readonly Color OverlayColor;
    private ArrayList SelectedItems;
    private long LastSelectionTicks;
    private bool IsMouseCaptured;
    private static ImageFilter GrayscaleFilter;
    private readonly cytanor.viewer.props.ISettingResolver ViewerOptions;
    private readonly ViewerContext Context;

    /// <summary>
    /// Returns the LoadingActive flag unchanged.
    /// </summary>
    [LineNumberTable(4087)]
    internal virtual bool IsReady()
    {
        return LoadingActive;
    }

    [LineNumberTable(new byte[] { 157, 80, 162, 117 })]
    internal virtual void UpdateEnabledState()
    {
        // Passes the inverse of IsInteractive, so a non-interactive pane asks LayoutPages for the
        // true case.
        LayoutPages(!IsInteractive);
    }

    [LineNumberTable(new byte[]
    {
        156, 7, 130, 104, 101, 142
    })]
    private bool IsPageInRange(int page, int first, int last)
    {
        // Tests whether the row holding page overlaps first..last, not just the page itself.
        var pagesPerRow = GetPagesPerRow();
        bool result;
        if (pagesPerRow == 1)
        {
            result = page >= first && page <= last;
        }
        else
        {
            // The left side rounds page up to the last page of its row and the right side rounds
            // it down to the first. With 2 per row, page 3 spans 3..4, since 3 + (2 - 1) % 2 = 4
            // and 3 - 2 % 2 = 3, so it matches when the range reaches 3 or 4.
            result = page + (pagesPerRow - page % pagesPerRow) % pagesPerRow >= first
                     && page - (page - 1) % pagesPerRow <= last;
        }

        return result;
    }

    [LineNumberTable(new byte[]
    {
        156, 74, 97, 67, 110, 226, 70, 105, 127, 36,
        223, 12, 106, 100, 127, 14, 205, 104, 104, 152,
        100, 137, 120, 109, 131, 173, 145, 174
    })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal virtual void SetCurrentPage(int page, bool adjustScroll)
    {
        // Pages outside 1..LastPage are ignored with no change and no event. The method is
        // synchronized on the instance.
        var flag = adjustScroll;
        if (page <= LastPage && page >= 1)
        {
            // Without a content size, it takes the minimum size times PageZoom. The cell adds 3
            // pixels on each axis: 600x800 at zoom 1.5 gives 900x1200 and a 903x1203 cell.
            if (GetContentSize() == null)
            {
                SetContentSize(new Dimension((int)(GetMinSize().width * PageZoom), (int)(GetMinSize().height * PageZoom)));
                SetCellSize(new Dimension(GetContentSize().width + 3, GetContentSize().height + 3));
            }

            if (GetPagesPerRow() > 1 && flag)
            {
                // Column of the page in its row times the cell width plus gap. With 2 per row,
                // page 4 sits in column 1, so the offset is one cell width plus (int)PageGap2.
                var offset = (page - 1) % GetPagesPerRow() * (GetCellSize().width + (int)PageGap2);
                getHorizontalScrollBar().setValue(offset);
            }

            var oldPage = CurrentPage;
            CurrentPage = page;
            // Fires on the viewer, not on this pane, with the old and new page numbers.
            GetReportViewer().firePropertyChange("CurrentPage", oldPage, CurrentPage);
            if (flag)
            {
                if (IsMultiPageView())
                {
                    // Continuous modes scroll to the page's offset, capped at the scroll bar
                    // maximum. Single-screen modes return to the top.
                    var value = Math.min(GetScrollOffset(), getVerticalScrollBar().getMaximum());
                    getVerticalScrollBar().setValue(value);
                }
                else
                {
                    getVerticalScrollBar().setValue(0);
                }
            }

            if (!IsInteractive && !IsUpdating())
            {
                SwingUtilities.invokeLater(LayoutCallback);
            }
        }
    }

    [LineNumberTable(4376)]
    internal virtual bool IsZoomInProgress()
    {
        return ZoomInProgress;
    }

    [LineNumberTable(new byte[]
    {
        158, 35, 130, 105, 130, 114, 105, 106, 105, 106,
        105, 138, 168, 114, 105, 106, 105, 106, 105, 138,
        138
    })]
    private void ApplyDefaultSettings()
    {
        // With no resolver nothing is set. Otherwise each unmatched value falls back to mode 1 and
        // zoom type 0.
        if (ViewerOptions != null)
        {
            var defaultSetting = ViewerOptions.GetSetting(cytanor.viewer.props.DefaultSetting.ViewModeKey);
            if (defaultSetting == cytanor.viewer.props.DefaultSetting.DoublePageValue)
            {
                setViewMode(2);
            }
            else
            {
                if (defaultSetting == cytanor.viewer.props.DefaultSetting.SinglePageContinuousValue)
                {
                    setViewMode(4);
                }
                else
                {
                    if (defaultSetting == cytanor.viewer.props.DefaultSetting.DoublePageContinuousValue)
                    {
                        setViewMode(8);
                    }
                    else
                    {
                        setViewMode(1);
                    }
                }
            }

            var defaultSetting2 = ViewerOptions.GetSetting(cytanor.viewer.props.DefaultSetting.ZoomKey);
            if (defaultSetting2 == cytanor.viewer.props.DefaultSetting.PageWidthValue)
            {
                setAutomaticZoomType(1);
            }
            else
            {
                if (defaultSetting2 == cytanor.viewer.props.DefaultSetting.PageHeightValue)
                {
                    setAutomaticZoomType(2);
                }
                else
                {
                    if (defaultSetting2 == cytanor.viewer.props.DefaultSetting.WholePageValue)
                    {
                        setAutomaticZoomType(3);
                    }
                    else
                    {
                        setAutomaticZoomType(0);
                    }
                }
            }
        }
    }

    [LineNumberTable(new byte[]
    {
        157, 198, 162, 103, 103, 131, 167, 136, 135, 113,
        112, 118, 134, 104, 247, 71, 118, 132, 114, 113,
        223, 4, 99, 223, 4, 227, 69, 145, 227, 46,
        236, 87, 236, 31, 236, 99, 107, 138, 109, 237,
        19, 236, 115, 100, 100, 113, 112, 106, 109, 99,
        100, 100, 166, 126, 127, 2, 111, 125, 141, 105,
        106, 124, 239, 45, 236, 85
    })]
    private string GetPageText()
    {
        // Two passes. The first gathers the runs of each page in reading order, with TextRun.Empty
        // between pages. The second turns them into text with newlines and spaces.
        var vector = new Vector();
        var stringBuffer = new StringBuffer();
        var lastY = -1;
        UpdateVisiblePageCount();
        var arrayList = GetPageList2();
        // Pages are joined in their natural sort order, not in container order.
        Collections.sort(arrayList);
        for (var i = 0; i < arrayList.size(); i++)
        {
            var pageView = (SwingPageView) arrayList.get(i);
            // Null pages and pages with no runs add nothing, not even a page separator.
            if (pageView == null || pageView.GetPendingTasks().size() == 0)
            {
                continue;
            }

            var pageRuns = new Vector();
            int k;
            for (var j = 0; j < pageView.GetPendingTasks().size(); j++)
            {
                var textRun = (TextRun) pageView.GetPendingTasks().get(j);
                // Insertion sort: EndIndex is compared using half the ascent, so it serves as the
                // vertical position and StartIndex as the horizontal one. A run goes before the
                // first run lying more than half an ascent below it, or before one on the same
                // line that starts to its right.
                for (k = 0; k < pageRuns.size(); k++)
                {
                    var otherRun = (TextRun) pageRuns.get(k);
                    if (textRun.EndIndex < otherRun.EndIndex - otherRun.getAscent() / 2f)
                    {
                        break;
                    }

                    if (textRun.EndIndex <= otherRun.EndIndex + otherRun.getAscent() / 2f && textRun.StartIndex < otherRun.StartIndex)
                    {
                        break;
                    }
                }

                pageRuns.add(k, textRun);
            }

            if (pageRuns.size() > 0)
            {
                vector.addAll(pageRuns);
                // No separator is added after the last list entry. A following page with no runs
                // can still leave a trailing separator.
                if (i < arrayList.size() - 1)
                {
                    vector.add(TextRun.Empty);
                }
            }
        }

        var lastX = -1;
        var lastWidth = 0;
        for (var i = 0; i < vector.size(); i++)
        {
            var run = (TextRun) vector.get(i);
            if (run == TextRun.Empty)
            {
                stringBuffer.append("\n");
                // Clearing lastY means the next run adds neither a newline nor a space.
                lastY = -1;
                lastX = 0;
                lastWidth = 0;
            }
            else
            {
                // The space threshold grows with the horizontal scale: a scale of 1.0 gives 15, so
                // a gap wider than 45 units adds a space.
                var scale = (int) (run.getTransform().getScaleX() * 15.0);
                // A run lying more than half its ascent below the previous line starts a new line.
                // Otherwise, on the same line, a space goes in only when the gap to the previous
                // run exceeds three times the scale.
                if (lastY < run.EndIndex - run.getAscent() / 2f && lastY >= 0)
                {
                    stringBuffer.append("\n");
                }
                else
                {
                    if (lastY >= 0)
                    {
                        if (lastX < 0 || lastX + lastWidth + 3 * scale < run.StartIndex)
                        {
                            stringBuffer.append(" ");
                        }
                    }
                }

                lastY = run.EndIndex;
                lastX = run.StartIndex;
                // The cast truncates the width before multiplying by the scale.
                lastWidth = (int) run.GetLayout().getBounds().getWidth() * scale;
                stringBuffer.append(run.Text);
            }
        }

        return stringBuffer.toString();
    }

    [LineNumberTable(new byte[]
    {
        157, 175, 162, 104, 108, 110, 109, 236, 61, 231,
        69
    })]
    internal virtual void ClearPages()
    {
        // For each page view it calls AddPageArea with its page, then empties its run list.
        // GetPageText then yields nothing for those pages until new runs come in.
        var arrayList = GetPageList2();
        for (var i = 0; i < arrayList.size(); i++)
        {
            var pageView = (SwingPageView) arrayList.get(i);
            AddPageArea(pageView.getPage());
            pageView.GetPendingTasks().clear();
        }
    }

    [LineNumberTable(new byte[]
    {
        157, 102, 98, 105, 127, 10, 105, 207, 173
    })]
    private void UpdateVisiblePageCount()
    {
        if (IsMultiPageView())
        {
            // Continuous modes count the rows that fit in the viewport, plus two spare rows, times
            // the pages per row. A 1000-pixel viewport with a 410-pixel row and 2 per row gives 2
            // * 2 + 4 = 8.
            VisiblePageCount = (getViewport().getHeight() / (PageGap + (int) PageGap2)) * GetPagesPerRow() + 2 * GetPagesPerRow();
        }
        else
        {
            // Single-screen modes show exactly one row.
            VisiblePageCount = GetPagesPerRow();
        }
    }

    [LineNumberTable(new byte[]
    {
        157, 53, 66, 115
    })]
    private void NotifyListeners()
    {
        // Drops queued PendingCheckTask items from the EventDispatcher queue. It does not call
        // listeners itself.
        EventDispatcher.RemoveTasksOfType(ClassLiteral<PendingCheckTask>.Value);
    }

    [LineNumberTable(2561)]
    internal virtual int GetScrollOffset()
    {
        return PageOffsetOf(CurrentPage);
    }

    [LineNumberTable(new byte[]
    {
        157, 9, 66, 127, 13
    })]
    private void UpdateScrollExtent()
    {
        // All rows with their gaps, minus the gap after the last row: 5 rows at 400 + 10 give 2050
        // - 10 = 2040.
        ScrollExtent = GetRowCount() * (PageGap + (int) PageGap2) - (int) PageGap2;
    }

    [LineNumberTable(new byte[]
    {
        157, 8, 162, 104, 111, 142, 105, 109, 109, 109,
        141, 111, 237, 54, 234, 77, 105, 114, 110, 114,
        104, 108, 108, 104, 103, 99, 108, 108, 104, 135,
        104, 236, 69, 108, 110
    })]
    private void ResizePages()
    {
        // GetPageList2 gives the pages to size. Zoom goes only to pages that are also children of
        // the row panels.
        var arrayList = GetPageList2();
        for (var i = 0; i < arrayList.size(); i++)
        {
            var pageView = (SwingPageView) arrayList.get(i);
            // With no content size yet, page sizes stay as they are and only the zoom is applied.
            if (GetContentSize() != null)
            {
                pageView.setSize(GetCellSize());
                pageView.setMinimumSize(GetCellSize());
                pageView.setMaximumSize(GetCellSize());
                pageView.setPreferredSize(GetCellSize());
            }

            if (GetPageList().contains(pageView))
            {
                pageView.setZoomFactor(PageZoom);
            }
        }

        if (GetViewRect() != null)
        {
            // A pending view rectangle is applied once, clamped by ClampScrollLocation, then
            // cleared so later resizes keep the user's scroll position.
            GetPagePanel().scrollRectToVisible(GetViewRect());
            var location = ClampScrollLocation(GetViewRect()).getLocation();
            getViewport().setViewPosition(location);
            SetViewRect(null);
            PageContainer.revalidate();
            LayoutPanel.invalidate();
            SetPendingRepaint(false);
            repaint();
        }
        else
        {
            LayoutPanel.invalidate();
            GetPagePanel().revalidate();
            SetPendingRepaint(false);
            repaint();
        }

        // The follow-up tasks are queued last, in this order, so they run after this pass of
        // layout and repaint.
        IsRefreshPending = false;
        SwingUtilities.invokeLater(new ApplyPendingTask(this));
        SwingUtilities.invokeLater(ResizeTask);
        SwingUtilities.invokeLater(PendingTask);
    }

    [LineNumberTable(2653)]
    internal virtual bool IsMultiPageView()
    {
        // Codes 4 and 8 are the continuous modes, whose pages scroll vertically as one strip.
        return ViewMode == 8 || ViewMode == 4;
    }

    [LineNumberTable(2661)]
    internal virtual bool IsTwoPageMode()
    {
        // Codes 2 and 8 lay pages out in rows of PagesPerRowSetting.
        return ViewMode == 8 || ViewMode == 2;
    }

    [LineNumberTable(new byte[] { 156, 243, 98, 105, 136 })]
    internal virtual int GetPagesPerRow()
    {
        if (IsTwoPageMode())
        {
            return PagesPerRowSetting;
        }

        return 1;
    }

    [LineNumberTable(new byte[]
    {
        156, 176, 66, 109, 104, 108, 109, 142, 119, 187,
        3, 195, 102
    })]
    private void RemovePromptProperties()
    {
        // Removes keys made of "prompt" and text that Integer.parseInt accepts, such as "prompt3"
        // or "prompt-1". Keys such as "prompt" alone or "promptTitle" fail to parse and are kept.
        var properties = ReportRenderData.getProperties();
        var enumeration = properties.keys();
        while (enumeration.hasMoreElements())
        {
            var text = (string) enumeration.nextElement();
            if (text.StartsWith("prompt", System.StringComparison.Ordinal))
            {
                try
                {
                    Integer.parseInt(text.Substring("prompt".Length));
                    properties.remove(text);
                }
                catch (NumberFormatException)
                {
                }
            }
        }
    }

    [LineNumberTable(3084)]
    internal virtual int GetMouseActionMode()
    {
        return MouseActionMode;
    }

    [LineNumberTable(new byte[]
    {
        156, 120, 66, 123, 120, 135, 108, 131, 109, 168,
        114, 105, 117, 121, 107, 124, 135, 112, 133, 109,
        107, 223, 1
    })]
    protected internal virtual Cursor GetViewerCursor()
    {
        // Cursor cache slots: 0 default, 1 for mouse action mode 2, 2 for mode 3, 3 the moving hand
        // while a layout is pending.
        var cursorIndex = GetMouseActionMode() switch
        {
            3 => 2,
            2 => 1,
            _ => 0,
        };
        // While a layout is pending and the hand cursor (Cursor.HAND_CURSOR, 12) is already shown,
        // the page view's hand cursor is returned and the cache is bypassed.
        if (IsLayoutPending() && getCursor().getType() == 12)
        {
            return SwingPageView.HandCursor;
        }

        if (cursorIndex == 0 && IsLayoutPending())
        {
            cursorIndex = 3;
        }

        if (CursorCache[cursorIndex] == null)
        {
            // Slots 0 and 1 come from the small icons of viewer actions 0 and 1, passed through
            // FilterImage. Their hotspots are (8,8) and (3,3).
            if (cursorIndex < 2)
            {
                var actionPool = GetReportViewer().GetSwingViewer().getActionPool();
                var actionType = cursorIndex != 0 ? 1 : 0;
                var point = cursorIndex != 0 ? new Point(3, 3) : new Point(8, 8);
                var imageIcon = (ImageIcon)actionPool.getViewerAction(actionType).getValue("SmallIcon");
                var image = FilterImage(imageIcon);
                CursorCache[cursorIndex] = Toolkit.getDefaultToolkit().createCustomCursor(image, point, imageIcon.getDescription());
            }
            else
            {
                if (cursorIndex == 2)
                {
                    CursorCache[cursorIndex] = Cursor.getPredefinedCursor(Cursor.CROSSHAIR_CURSOR);
                }
                else
                {
                    if (cursorIndex == 3)
                    {
                        var image = ViewerUtils.getImageIcon("hand2.gif");
                        var image2 = FilterImage(image);
                        CursorCache[cursorIndex] = Toolkit.getDefaultToolkit()
                            .createCustomCursor(image2, new Point(8, 8), "moving");
                    }
                }
            }
        }

        return CursorCache[cursorIndex];
    }

    [LineNumberTable(new byte[]
    {
        156, 108, 98, 104, 104, 139, 106, 162, 103, 109,
        109, 105, 109, 141, 139, 112, 118, 105, 105, 146,
        114, 113, 110, 104, 138
    })]
    private void UpdateVisibleRange()
    {
        // When both bounds are -2, layout runs at once without checking what is visible.
        var currentPage = GetCurrentPage();
        var lastPage = GetLastPage();
        if (currentPage == -2 && lastPage == -2)
        {
            ApplyLayout(null);
        }
        else
        {
            UpdateVisiblePageCount();
            var y = getVerticalScrollBar().getValue();
            var x = getHorizontalScrollBar().getValue();
            // A pending view rectangle takes precedence over the scroll bar values, so the range
            // matches where the pane is about to scroll.
            if (GetViewRect() != null)
            {
                y = GetViewRect().y;
                x = GetViewRect().x;
            }

            var pageUnderX = ComputeFirstPageAt(x, y);
            var bottom = y + getViewport().getHeight();
            var pageUnderX2 = ComputeFirstPageAt(getHorizontalScrollBar().getMaximum(), bottom);
            // Outside continuous modes the visible range is just the row starting at CurrentPage.
            if (!IsMultiPageView())
            {
                pageUnderX = CurrentPage;
                pageUnderX2 = CurrentPage + GetPagesPerRow() - 1;
            }

            // A new layout runs only when the visible range and the laid-out range share no page
            // in any of the four checks.
            if (!IsPageInRange(pageUnderX, currentPage, lastPage) && !IsPageInRange(pageUnderX2, currentPage, lastPage)
                && !IsPageInRange(CurrentPage, currentPage, lastPage) && !IsPageInRange(currentPage, pageUnderX,
                    pageUnderX2))
            {
                ApplyLayout(null);
            }
        }
    }

    [LineNumberTable(new byte[]
    {
        156, 99, 130, 145, 109, 105, 109, 100, 243, 71,
        99
    })]
    private void RegisterPageListeners()
    {
        // Removes queued render tasks first, so each page gets one fresh DocumentRefreshTask and
        // not a stale render as well.
        GetActiveWorker().RemoveTasksOfType(ClassLiteral<SwingPageView.RenderRunnable>.Value);
        var enumerator = GetPageList2().iterator();
        while (enumerator.hasNext())
        {
            var pageView = (SwingPageView) enumerator.next();
            if (pageView != null)
            {
                GetActiveWorker().Enqueue(new DocumentRefreshTask(this, pageView));
            }
        }
    }

    [LineNumberTable(new byte[]
    {
        156, 56, 98, 109, 104, 107, 17, 231, 69
    })]
    private int GetFirstPanelY()
    {
        // Returns the Y of the first row panel, or 0 when the container holds no JPanel.
        var components = PageContainer.getComponents();
        for (var i = 0; i < components.Length; i++)
        {
            if (components[i] is JPanel)
            {
                return ((JPanel) components[i]).getY();
            }
        }

        return 0;
    }

    [LineNumberTable(new byte[]
    {
        156, 53, 162, 109, 139, 107, 175, 104, 139, 234,
        61, 231, 58, 234, 79
    })]
    private SwingPageView GetFirstPage()
    {
        // Scans row panels in container order and returns the first page view found, or null if
        // none exists.
        var components = PageContainer.getComponents();
        for (var i = 0; i < components.Length; i++)
        {
            if (!(components[i] is JPanel))
            {
                continue;
            }

            var components2 = ((JPanel) components[i]).getComponents();
            for (var j = 0; j < components2.Length; j++)
            {
                if (components2[j] is SwingPageView)
                {
                    return (SwingPageView) components2[j];
                }
            }
        }

        return null;
    }

    [LineNumberTable(new byte[]
    {
        156, 47, 130, 103, 109, 107, 107, 111, 106, 108,
        12, 233, 61, 234, 74
    })]
    private ArrayList GetPageList()
    {
        // Collects page views in container order, row by row. Children of PageContainer that are
        // not JPanels are skipped.
        var arrayList = new ArrayList();
        var components = PageContainer.getComponents();
        for (var i = 0; i < components.Length; i++)
        {
            if (!(components[i] is JPanel))
            {
                continue;
            }

            var components2 = ((JPanel) components[i]).getComponents();
            for (var j = 0; j < components2.Length; j++)
            {
                if (components2[j] is SwingPageView)
                {
                    arrayList.add(components2[j]);
                }
            }
        }

        return arrayList;
    }
}
