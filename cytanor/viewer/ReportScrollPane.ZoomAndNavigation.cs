/*
 * Handles page layout, zoom, view mode and reload for the report scroll pane. setAutomaticZoomType
 * works out a fit-to-width, fit-to-height or fit-to-page factor and passes it to setZoomFactor.
 * setZoomFactor rescales the page views, recomputes the cell size and row height, recentres the
 * view rectangle and schedules LayoutCallback on the Swing thread. LayoutPages rebuilds
 * PageContainer from the rows at the current scroll position. reload and SetLoading report
 * progress through "LoadingStatus" property changes and Monitor pulses on LoadCompletedSignal and
 * SelectionState, and reload puts ReloadTask on the render worker.
 */
using cytanor.viewer.i18n;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
public partial class ReportScrollPane
{
	internal virtual void UpdatePromptValues(PromptData[] pdarr)
	{
		// Locking PromptValues keeps other threads that lock it from seeing a half-applied set.
		// Keys are lower-cased so lookups ignore case, and entries with a null name are skipped.
		lock (PromptValues)
		{
			for (int index = 0; index < pdarr.Length; index++)
			{
				string name = pdarr[index].getName();
				if (name != null)
				{
					PromptValues.put(java.lang.String.instancehelper_toLowerCase(name), pdarr[index].getPromptValueObject());
				}
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	internal virtual void LayoutPages(bool flag)
	{
		// Only one layout pass runs at a time: the call returns unless resizing is active and no
		// refresh is already pending.
		lock (this)
		{
			if (IsRefreshPending || !IsResizing)
			{
				return;
			}
			IsRefreshPending = true;
		}
		if (CurrentPage > LastPage)
		{
			goToPage(LastPage);
		}
		int savedPage = CurrentPage;
		int scrollX = 0;
		int scrollY = 0;
		if (GetViewRect() != null)
		{
			if (getHorizontalScrollBar().isVisible())
			{
				int viewX = GetViewRect().x;
				scrollX = java.lang.Math.min(viewX, getHorizontalScrollBar().getMaximum() - getHorizontalScrollBar().getVisibleAmount());
			}
			// A vertical offset is kept only when all rows (page height plus gap, times the row
			// count) are taller than the visible area; otherwise the view stays at the top.
			if (GetRowCount() * (CurrentPageSize.height + ByteCodeHelper.d2i(PageGap2)) > getVisibleRect().getHeight())
			{
				int viewY = GetViewRect().y;
				scrollY = java.lang.Math.min(viewY, getVerticalScrollBar().getMaximum() - getVerticalScrollBar().getVisibleAmount());
			}
		}
		else
		{
			scrollX = getHorizontalScrollBar().getValue();
			scrollY = getVerticalScrollBar().getValue();
		}
		CurrentPage = ComputeFirstPageAt(scrollX, scrollY);
		// Moves CurrentPage back to the first page of its row. For example, with 2 pages per row
		// and page 4, 4 - (3 % 2) gives 3.
		CurrentPage = CurrentPage - (CurrentPage - 1) % GetPagesPerRow();
		NotifyListeners();
		java.util.ArrayList pages = GetPageList();
		SetContainerLocked(true);
		PageContainer.removeAll();
		SetContainerLocked(false);
		int rowCount = GetTotalRowCount();
		int usedHeight = 0;
		// In multi-page view, a rigid area of the scroll offset stands in for the rows above the
		// ones that are built.
		if (IsMultiPageView())
		{
			int offset = GetScrollOffset();
			if (offset > 0)
			{
				usedHeight += offset;
				PageContainer.add(javax.swing.Box.createRigidArea(new java.awt.Dimension(0, offset)));
			}
		}
		PageContainer.add(javax.swing.Box.createVerticalGlue());
		PageComponents = pages;
		// Builds rows until the row count runs out or a row would start past LastPage. For
		// example, starting at page 3 with 2 per row and LastPage 6, rows start at 3 and 5, and
		// the next row (7) is skipped.
		for (int row = 0; row < rowCount && CurrentPage + row * GetPagesPerRow() <= LastPage; row++)
		{
			usedHeight += PageGap;
			javax.swing.JPanel rowPanel = new javax.swing.JPanel();
			rowPanel.setLayout(new InvalidatingBoxLayout(rowPanel, 2));
			rowPanel.setBackground(BackgroundColor);
			BuildRow(rowPanel, row, flag && !IsReady());
			PageContainer.add(rowPanel);
			// The gap goes only between rows, never after the last one built.
			if (row < rowCount - 1 && CurrentPage + row * GetPagesPerRow() < LastPage)
			{
				usedHeight += ByteCodeHelper.d2i(PageGap2);
				PageContainer.add(javax.swing.Box.createRigidArea(new Dimension(0, ByteCodeHelper.d2i(PageGap2))));
			}
		}
		PageContainer.add(javax.swing.Box.createVerticalGlue());
		// Pads the container so that built rows plus filler fill ScrollExtent and the scroll range
		// still spans the whole report. For example, an extent of 5000 and 1200 used adds 3800; if
		// the rows already exceed the extent, the filler is 0.
		if (IsMultiPageView())
		{
			UpdateScrollExtent();
			int filled = java.lang.Math.min(ScrollExtent, usedHeight);
			PageContainer.add(javax.swing.Box.createRigidArea(new Dimension(0, ScrollExtent - filled)));
		}
		// CurrentPage was moved to the first page of the visible row only while the rows were
		// built, so the user's page is restored here.
		CurrentPage = savedPage;
		ResizePages();
		PageComponents.clear();
	}

	/// <summary>
	/// flag tells whether the vertical scroll bar is visible; if it is not, its width is held back.
	/// Each page gets its width plus a 15-pixel margin. For example, 1000 px visible, a 595-wide
	/// page and 1 page per row gives 1000 / 610 ≈ 1.64. A result of 0 falls back to 1.
	/// </summary>
	private float ComputeFitWidthZoom(bool flag)
	{
		float width = GetPagePanel().getVisibleRect().width;
		if (!flag)
		{
			width = width - getVerticalScrollBar().getWidth();
		}
		float pageWidth = (GetMinSize() == null ? (float) DefaultPageSize.width : (float) GetMinSize().width) + 15f;
		float zoom = width / pageWidth / GetPagesPerRow();
		if (zoom == 0f)
		{
			zoom = 1f;
		}
		return zoom;
	}

	/// <summary>
	/// Same as the width case, but for height: the horizontal bar's height is held back when that
	/// bar is hidden. Rows are not counted, since one page must fit vertically.
	/// </summary>
	private float ComputeFitHeightZoom(bool flag)
	{
		float height = GetPagePanel().getVisibleRect().height;
		if (!flag)
		{
			height = height - getHorizontalScrollBar().getHeight();
		}
		float pageHeight = (GetMinSize() == null ? (float) DefaultPageSize.height : (float) GetMinSize().height) + 15f;
		float zoom = height / pageHeight;
		if (zoom == 0f)
		{
			zoom = 1f;
		}
		return zoom;
	}

	internal virtual void SetWakeup(bool flag)
	{
		IsInitialized = flag;
		// Waiters on SelectionState are pulsed only when the flag turns on. Pulse wakes a single
		// waiting thread.
		if (flag)
		{
			lock (SelectionState)
			{
				System.Threading.Monitor.Pulse(SelectionState);
			}
		}
	}

	internal virtual void SetLoading(bool flag)
	{
		// The old status is read before LoadingActive changes, so listeners get the real before
		// and after values. Nothing fires if the value is unchanged.
		if (LoadingActive != flag)
		{
			int oldStatus = getLoadingStatus();
			LoadingActive = flag;
			GetReportViewer().firePropertyChange("LoadingStatus", oldStatus, getLoadingStatus());
		}
		if (!flag)
		{
			return;
		}
		ReportView.SetNavigationVisible(false);
		lock (LoadCompletedSignal)
		{
			System.Threading.Monitor.Pulse(LoadCompletedSignal);
		}
		lock (SelectionState)
		{
			System.Threading.Monitor.Pulse(SelectionState);
		}
		SwingNavigationView navigationView = (SwingNavigationView) ReportView.getNavigationView();
		int tabIndex = navigationView.getNavigationTabIndex(INavigationPanel.Label);
		if (tabIndex != -1)
		{
			navigationView.removeNavigationTab(tabIndex);
		}
	}

	internal virtual void SetPendingRepaint(bool flag)
	{
		IsUpdating2 = flag;
	}

	public virtual void SetViewportBusy(bool flag)
	{
		IsFirstLayout = flag;
	}

	public virtual void SetRefreshing(bool flag)
	{
		IsAnimating = flag;
	}

	public virtual void SetContainerLocked(bool flag)
	{
		ContainerLocked = flag;
	}

	internal virtual void SetReportSource(ViewState bi)
	{
		Source = bi;
	}

	public virtual int getAutomaticZoomType()
	{
		return AutomaticZoomMode;
	}

	public virtual int getCurrentPage()
	{
		return CurrentPage;
	}

	/// <summary>
	/// Returns -1 when ready or fixed size, 2 when resizing with a refresh pending and no paint
	/// task queued, 1 otherwise while resizing, and 0 when not resizing.
	/// </summary>
	internal virtual int getLoadingStatus()
	{
		if (IsReady() || IsFixedSize())
		{
			return -1;
		}
		if (IsResizing)
		{
			if (IsPendingRefresh && !IsPaintTaskQueued())
			{
				return 2;
			}
			return 1;
		}
		return 0;
	}

	public virtual RenderData getReportData()
	{
		return ReportRenderData;
	}

	internal virtual float getZoomFactor()
	{
		return PageZoom;
	}

	public virtual void goToPage(int pageNumber)
	{
		SetCurrentPage(pageNumber, true);
		return;
	}

	/// <summary>
	/// Sets the search timestamp like SetTimestamp; true when it differs from the one before,
	/// that is, when a new search run starts.
	/// </summary>
	internal virtual bool ChangeTimestamp(long timestamp)
	{
		bool changed = LastSelectionTicks != timestamp;
		SetTimestamp(timestamp);
		return changed;
	}

	internal virtual void SetTimestamp(long timestamp)
	{
		// The event fires before the field changes, so it carries the previous timestamp as its
		// old value.
		GetReportViewer().firePropertyChange("Timestamp", LastSelectionTicks, timestamp);
		LastSelectionTicks = timestamp;
	}

	/// <summary>
	/// Maps a 1-based page to a 0-based row. For example, page 5 with 2 per row is row 2.
	/// </summary>
	private int RowForPage(int i)
	{
		int pagesPerRow = GetPagesPerRow();
		if (pagesPerRow == 1)
		{
			return i - 1;
		}
		return (i - 1) / pagesPerRow;
	}

	private SwingPageView CreatePageTask(int i)
	{
		// This path runs when a page was not found in the cache. It logs that, builds a fresh page
		// view and queues a check task for it, replacing the worker if it has finished.
		ViewerUtils.error("Problem with cache, tried to add " + i + " and didn't cache it!");
		SwingPageView.InitializeStatics();
		SwingPageView pageView = new SwingPageView(this, ReportRenderData, i);
		if (EventDispatcher.isFinished())
		{
			EventDispatcher = CreateRenderWorker(EventDispatcher.ownerComponent);
		}
		EventDispatcher.Enqueue(new PendingCheckTask(this, pageView));
		return pageView;
	}

	internal virtual int PageOffsetOf(int i)
	{
		// Vertical offset of a page's row. For example, page 5 with 2 per row, PageGap 800 and
		// PageGap2 8 gives 2 * 808 = 1616.
		int row = (i - 1) / GetPagesPerRow();
		return row * (PageGap + ByteCodeHelper.d2i(PageGap2));
	}

	internal virtual void SetScrollTargetX(int i)
	{
		HorizontalGap = i;
	}

	internal virtual void SetScrollTargetY(int i)
	{
		ScrollTargetY = i;
	}

	public virtual int GetLastPage2()
	{
		return LastPage;
	}

	internal virtual void AddPageArea(int i)
	{
		PageAreas.put(java.lang.Integer.valueOf(i), new java.awt.geom.Area());
	}

	internal virtual void SetPageMarginX(float f)
	{
		MinZoom = f;
	}

	internal virtual void SetPageMarginY(float f)
	{
		MaxZoom = f;
	}

	public virtual void refresh()
	{
		SetRefreshing(true);
		if (!RefreshTimer.isRunning())
		{
			RefreshTimer.start();
		}
		reload();
		return;
	}

	public virtual void reload()
	{
		// int.MaxValue marks the page count as unknown. setViewMode and setZoomFactor test for it
		// before relying on LastPage.
		LastPage = int.MaxValue;
		SetWakeup(false);
		ClearPages();
		if (EventDispatcher.isFinished())
		{
			EventDispatcher = CreateRenderWorker(EventDispatcher.ownerComponent);
		}
		SetLoading(false);
		GetReportViewer().getStatusBar().clearStatusMessage();
		ApplyLayout(null);
		java.util.List taskQueue = EventDispatcher.GetTaskQueue();
		// ReloadTask is enqueued only if it is neither queued nor running, so repeated reloads do
		// not stack up. Status 1 is announced first.
		bool queued = taskQueue.contains(ReloadTask);
		if (!queued && EventDispatcher.worker != ReloadTask)
		{
			NotifyListeners();
			int oldStatus = getLoadingStatus();
			GetReportViewer().firePropertyChange("LoadingStatus", oldStatus, 1);
			EventDispatcher.Enqueue(ReloadTask);
		}
		return;
	}

	internal virtual void setAutomaticZoomType(int type)
	{
		AutomaticZoomMode = type;
		bool verticalVisible = getVerticalScrollBar().isVisible();
		bool horizontalVisible = getHorizontalScrollBar().isVisible();
		// 0 keeps the current zoom, 1 fits width, 2 fits height and 3 fits the whole page (the
		// smaller of the two). IsLoading stays set around setZoomFactor so that it does not reset
		// the mode to 0.
		switch (type)
		{
			case 0:
				break;
			case 3:
			{
				float widthZoom = ComputeFitWidthZoom(verticalVisible);
				float heightZoom = ComputeFitHeightZoom(horizontalVisible);
				IsLoading = true;
				setZoomFactor(java.lang.Math.min(heightZoom, widthZoom));
				IsLoading = false;
				break;
			}
			case 2:
			{
				float heightZoom = ComputeFitHeightZoom(horizontalVisible);
				IsLoading = true;
				setZoomFactor(heightZoom);
				IsLoading = false;
				break;
			}
			case 1:
			{
				float widthZoom = ComputeFitWidthZoom(verticalVisible);
				IsLoading = true;
				setZoomFactor(widthZoom);
				IsLoading = false;
				break;
			}
			default:
				throw new ViewerException(Messages.getMsg("error.automatic_zoom_type_unknown") + " " + type);
		}
	}

	internal virtual void setClipboardEnabled(bool clipBoardEnabled)
	{
		ClipboardEnabled = clipBoardEnabled;
	}

	public virtual void setViewMode(int i)
	{
		// Other modes are refused for a one-page report.
		if (ViewMode == i || (LastPage == 1 && i != 1))
		{
			return;
		}
		java.awt.Rectangle visible = GetPagePanel().getVisibleRect();
		if (IsMultiPageView())
		{
			visible.translate(0, -GetScrollOffset());
		}
		// The scroll position is kept in row heights so it can be restored after the mode change
		// alters the layout.
		float relativeY = visible.y / (float) PageGap;
		bool wasTwoPageMode = IsTwoPageMode();
		int oldMode = ViewMode;
		ViewMode = i;
		int page = getCurrentPage();
		// Reapplies the automatic zoom, because the new mode can change how many pages share a
		// row.
		setAutomaticZoomType(getAutomaticZoomType());
		SetCurrentPage(page, false);
		GetReportViewer().firePropertyChange("ViewMode", oldMode, i);
		if (IsTwoPageMode() != wasTwoPageMode && LastPage != int.MaxValue)
		{
			UpdateScrollExtent();
			// In two-page mode an even page sits in the right column, so x moves past one page
			// width plus the gap.
			if (IsTwoPageMode() && CurrentPage % 2 == 0)
			{
				visible.x = MaximumPageSize.width + ByteCodeHelper.d2i(PageGap2);
				if (getHorizontalScrollBar().isVisible())
				{
					visible.x += getHorizontalScrollBar().getValue();
				}
			}
		}
		IsInteractive = true;
		SetCurrentPage(CurrentPage, false);
		SetPendingRepaint(true);
		SetViewportBusy(true);
		if (IsMultiPageView())
		{
			visible.y = ByteCodeHelper.f2i(relativeY * PageGap) + GetScrollOffset();
		}
		javax.swing.SwingUtilities.invokeLater(new ScrollToRectangleTask(this, visible));
		return;
	}

	internal virtual void setZoomFactor(float newZoom)
	{
		// Clamps to 0.01–128. IsDirty makes calls made while the ZoomFactor event is firing return
		// at once.
		if (newZoom < 0.01f)
		{
			newZoom = 0.01f;
		}
		else if (newZoom > 128f)
		{
			newZoom = 128f;
		}
		if (IsDirty || newZoom == PageZoom)
		{
			return;
		}
		lock (LockObject)
		{
			// Zooming is ignored in paged mode, during an update or while a layout refresh is
			// pending.
			if (IsPagedMode() || IsUpdating() || IsRefreshPending)
			{
				return;
			}
			if (!IsLoading)
			{
				setAutomaticZoomType(0);
			}
			SetViewportBusy(true);
			SetPendingRepaint(true);
			int oldExtent = ScrollExtent;
			if (IsMultiPageView())
			{
				if (LastPage != int.MaxValue && PageGap != int.MaxValue)
				{
					UpdateScrollExtent();
				}
			}
			else
			{
				ScrollExtent = PageGap;
			}
			GetActiveWorker().KeepFirstTask();
			java.util.ArrayList pages = GetPageList2();
			// Existing page views are scaled by the ratio of new to old zoom and hidden until the
			// deferred layout shows them again.
			float scale = newZoom / PageZoom;
			java.awt.geom.AffineTransform transform = java.awt.geom.AffineTransform.getScaleInstance(scale, scale);
			for (int index = 0; index < pages.size(); index++)
			{
				SwingPageView pageView = (SwingPageView) pages.get(index);
				TransformPage(transform, index);
				pageView.SetVisible(false);
			}
			java.awt.Rectangle visible = (java.awt.Rectangle)GetPagePanel().getVisibleRect().clone();
			SwingPageView firstPage = GetFirstPage();
			double centerX = visible.getCenterX();
			// A first page with x > 0 means the pages are centred horizontally, so the new centre
			// becomes the middle of the row width rather than a scaled x.
			bool centered = firstPage != null && firstPage.getX() > 0;
			double centerY = visible.getCenterY();
			if (oldExtent < visible.height)
			{
				centerY -= GetFirstPanelY();
			}
			// The vertical centre is kept as a fraction of a row height (cell plus gap when past
			// the first row) and mapped back after the cell size changes.
			double relativeY = centerY / (GetCellSize().height + ((IsMultiPageView() && CurrentPage > GetPagesPerRow()) ? ByteCodeHelper.d2i(PageGap2) : 0));
			float oldZoom = PageZoom;
			// The row gap scales with zoom. For example, zoom 1.5 gives 12.
			PageGap2 = 8d * newZoom;
			PageZoom = newZoom;
			IsDirty = true;
			try
			{
				GetReportViewer().firePropertyChange("ZoomFactor", oldZoom, PageZoom);
			}
			finally
			{
				IsDirty = false;
			}
			if (GetMinSize() != null)
			{
				// Content size is the minimum page size times zoom, truncated and at least 1, and
				// the cell adds 3 pixels. For example, 595x842 at 0.5 gives 297x421 and a 300x424
				// cell.
				int width = ByteCodeHelper.d2i(GetMinSize().getWidth() * PageZoom);
				if (width == 0)
				{
					width = 1;
				}
				int height = ByteCodeHelper.d2i(GetMinSize().getHeight() * PageZoom);
				if (height == 0)
				{
					height = 1;
				}
				SetContentSize(new Dimension(width, height));
				SetCellSize(new Dimension(GetContentSize().width + 1 + 2, GetContentSize().height + 1 + 2));
			}
			if (GetCellSize() != null)
			{
				PageGap = GetCellSize().height;
			}
			if (PageGap == 0)
			{
				PageGap = 1;
			}
			if (getHorizontalScrollBar().isVisible())
			{
				// If the rows will fit the width, the horizontal bar will go away, so its height
				// is added to the visible area.
				if (GetCellSize().width * GetPagesPerRow() + ((GetPagesPerRow() <= 1) ? 0 : ByteCodeHelper.d2i(PageGap2)) < visible.width)
				{
					visible.height += getHorizontalScrollBar().getHeight();
				}
			}
			double newCenterX;
			if (!centered)
			{
				newCenterX = centerX * (newZoom / oldZoom);
			}
			else
			{
				newCenterX = ByteCodeHelper.f2i(GetCellSize().width * GetPagesPerRow() / 2f);
			}
			double newCenterY = relativeY * (GetCellSize().height + ((IsMultiPageView() && CurrentPage > GetPagesPerRow()) ? ByteCodeHelper.d2i(PageGap2) : 0));
			java.awt.geom.Point2D.Double center = new Point2D.Double(newCenterX, newCenterY);
			visible.x = ByteCodeHelper.d2i(center.x - visible.width / 2d);
			visible.y = ByteCodeHelper.d2i(center.y - visible.height / 2d);
			SetViewRect(visible);
			IsInteractive = true;
			if (IsMultiPageView() && GetViewRect() != null)
			{
				// In multi-page view the current page follows the recentred view rectangle.
				int page = ComputeVisiblePage(GetViewRect().x, GetViewRect().y);
				SetCurrentPage(page, false);
			}
			SetViewportBusy(false);
			IsInteractive = false;
			javax.swing.SwingUtilities.invokeLater(LayoutCallback);
		}
	}
}
}
