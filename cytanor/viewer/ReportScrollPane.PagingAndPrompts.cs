/*
 * Drives a Swing scroll pane that shows report pages. The constructor sets default state and the
 * workers, and Initialize binds the keys, creates the first page view and starts the refresh
 * timer. Paging either moves CurrentPage by up to one row of pages or, in a multi-page view, sets
 * the vertical scroll bar to a multiple of the row height. ResizePages sets that row height.
 * ShowPrompts fills prompts from stored values, shows the dialog and writes the answers back.
 * PageLookup holds page views by page number; GetCurrentPageView reads it and ReleaseInactivePages
 * trims it.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.viewer.i18n;
using cytanor.viewer.props;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.datatransfer;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 40, 162, 233, 154, 217, 236, 70, 140, 236,
			94, 236, 83, 200, 232, 69, 232, 80, 232, 75,
			237, 79, 236, 70, 236, 69, 232, 69, 237, 160,
			191, 237, 160, 140, 237, 160, 66, 232, 75, 237,
			160, 75, 237, 72, 237, 69, 237, 86, 237, 160,
			133, 237, 92, 232, 86, 232, 74, 232, 69, 236,
			69, 236, 74, 241, 69, 236, 69, 232, 69, 236,
			69, 232, 69, 237, 75, 236, 74, 232, 71, 237,
			84, 137, 137, 140, 236, 74, 237, 82, 237, 75,
			237, 83, 237, 80, 114, 242, 71, 237, 125, 237,
			73, 237, 77, 237, 76, 237, 72, 237, 75, 237,
			83, 237, 83, 237, 78, 237, 78, 237, 78, 237,
			75, 237, 73, 237, 75, 236, 83, 236, 74, 232,
			96, 113, 241, 81, 104, 104, 104, 108, 100, 138,
			140, 103, 109, 112
		})]
		internal ReportScrollPane(SwingReportView reportView, ISettingResolver viewerOptions, ViewerContext context)
		{
			this.PageComponents = new ArrayList();
			this.PageLookup = new WeakHashMap();
			this.PageAreas = new HashMap();
			// int.MaxValue marks the page count as not yet known; goToLastPage does nothing while
			// it holds this value, and nextPage's bounds test always passes.
			this.LastPage = int.MaxValue;
			this.VisiblePageCount = 1;
			this.ViewMode = 1;
			this.MouseActionMode = 1;
			this.PromptValues = null;
			this.PageContainer = new ReportScrollPane.ContentPanel(this);
			this.LayoutPanel = new JPanel();
			this.SelectionBounds = new Rectangle();
			this.IsDragging = false;
			this.MouseMotionHandler = new ReportScrollPane.ScrollHandler(this);
			this.MouseHandler = new ReportScrollPane.PageLayoutHandler(this);
			this.MouseWheelHandler = new ReportScrollPane.PageSizeHandler(this);
			this.PageIndex = 0;
			this.ReadyCallback = new ReportScrollPane.PageCountLoader(this);
			this.LayoutCallback = new ReportScrollPane.PageRefreshTask(this);
			this.ScrollTask = new ReportScrollPane.ClearScrollingTask(this);
			this.ResizeTask = new ReportScrollPane.PageChangeNotifier(this);
			this.ReloadTask = new ReportScrollPane.PageLoader(this);
			this.LoadCompletedSignal = new ReportScrollPane.PageLoadTask(this);
			this.IsUpdating2 = false;
			this.IsRefreshPending = false;
			this.PagesPerRowSetting = 2;
			this.PageGap = 1059;
			this.ScrollExtent = int.MaxValue;
			this.PageGap2 = 8.0;
			this.PageZoom = 1f;
			this.ViewportBounds = null;
			this.MinimumPageSize = DefaultPageSize;
			this.MaximumPageSize = null;
			this.CurrentPageSize = this.MinimumPageSize;
			this.LockObject = new object();
			this.IsLoading = false;
			this.PendingTask = new ReportScrollPane.ViewEndStateNotifier(this);
			this.HorizontalGap = -2;
			this.ScrollTargetY = -2;
			this.MinZoom = -2f;
			this.MaxZoom = -2f;
			this.ResizeHandler = new ReportScrollPane.PageCopyAction(this);
			this.NextPageListener = new ReportScrollPane.PageLoadTask2(this);
			this.PreviousPageListener = new ReportScrollPane.PageRefreshListener(this);
			this.ScrollBarListener = new ReportScrollPane.MouseDragHandler(this);
			// ScrollTimer is created with no listener. RefreshTimer's delay comes from CacheLimit,
			// and Initialize adds PreviousPageListener to it and starts it.
			this.ScrollTimer = new javax.swing.Timer(150, null);
			this.RefreshTimer = new javax.swing.Timer(CacheLimit, null);
			this.VerticalScrollListener = new ReportScrollPane.PageFocusHandler(this);
			this.CopyKeyAction = new ReportScrollPane.CommandAction(this);
			this.ZoomOutKeyAction = new ReportScrollPane.ZoomOutAction2(this);
			this.ZoomInAction = new ReportScrollPane.ZoomInAction2(this);
			this.GoToFirstKeyAction = new ReportScrollPane.FirstPageAction2(this);
			this.GoToEndKeyAction = new ReportScrollPane.GoToEndAction(this);
			this.PageDownKeyAction = new ReportScrollPane.PageDownAction(this);
			this.PageUpKeyAction = new ReportScrollPane.PageUpAction(this);
			this.DownKeyAction = new ReportScrollPane.DownAction(this);
			this.UpKeyAction = new ReportScrollPane.ScrollUpAction(this);
			this.RightKeyAction = new ReportScrollPane.HorizontalScrollAction(this);
			this.LeftKeyAction = new ReportScrollPane.LeftAction(this);
			this.CtrlDownKeyAction = new ReportScrollPane.CtrlDownAction(this);
			this.CtrlUpKeyAction = new ReportScrollPane.CtrlUpAction(this);
			this.SelectionState = new object();
			this.SelectedItems = new ArrayList();
			this.IsMouseCaptured = true;
			this.getHorizontalScrollBar().setCursor(Cursor.getDefaultCursor());
			this.getVerticalScrollBar().setCursor(Cursor.getDefaultCursor());
			this.ReportView = reportView;
			this.ViewerOptions = viewerOptions;
			this.Context = context;
			// A look-and-feel colour overrides the built-in default; with no entry set,
			// BackgroundColor2 is used.
			Color color = UIManager.getColor("Viewer.scrollPaneBackground");
			if (color != null)
			{
				this.BackgroundColor = color;
			}
			else
			{
				this.BackgroundColor = BackgroundColor2;
			}
			// The defaults are applied before the page panel becomes the viewport view.
			this.ApplyDefaultSettings();
			this.setViewportView(this.GetPagePanel());
			this.setMinimumSize(new Dimension(30, 30));
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			158, 27, 97, 67, 99, 127, 4, 135, 100, 103,
			127, 5, 133, 101, 101, 106, 138, 152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ApplyZoomStep(bool b)
		{
			int num = b ? 1 : 0;
			int i;
			// The loop stops at the first index whose level is at or below the current zoom
			// percentage, or at the last index if none is. Take levels 200, 100, 50 and a zoom of
			// 0.75: the loop stops at index 2 (50). True steps to index 1 (100), and false keeps
			// 50 because 75 is not within 0.0001 of 50.
			for (i = 0; i < ZoomLevels.Length - 1; i++)
			{
				if ((float)(this.PageZoom * 100f) >= ZoomLevels[i])
				{
					break;
				}
			}
			if (num != 0)
			{
				i--;
			}
			else if (java.lang.Math.abs((float)((float)(this.PageZoom * 100f) - ZoomLevels[i])) < 0.0001f)
			{
				i++;
			}
			if (i < 0)
			{
				i = 0;
			}
			else if (i >= ZoomLevels.Length)
			{
				i = ZoomLevels.Length - 1;
			}
			this.setZoomFactor((float)(ZoomLevels[i] / 100f));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 12, 162, 114, 200, 105, 137, 113, 113, 113,
			113, 151, 113, 113, 113, 113, 151, 113, 113, 151,
			113, 113, 151, 113, 113, 151, 113, 113, 151, 113,
			113, 151, 113, 113, 151, 113, 113, 151, 113, 113,
			151, 113, 113, 151, 113, 113, 151, 113, 151, 136,
			248, 76, 179, 169, 172, 175, 135, 114, 120, 113,
			215, 110, 142, 114, 110
		})]
		internal virtual void Initialize(RenderData data)
		{
			// From here on, every access to PageLookup goes through a synchronized view.
			// GetCurrentPageView reads it repeatedly in a loop, and ReleaseInactivePages removes
			// from it.
			this.PageLookup = Collections.synchronizedMap(this.PageLookup);
			this.setRequestFocusEnabled(true);
			// Map 2 is WHEN_IN_FOCUSED_WINDOW and map 1 is WHEN_ANCESTOR_OF_FOCUSED_COMPONENT.
			// Each binding goes into both maps, so the key works when focus is on this pane's
			// children and elsewhere in the window.
			InputMap inputMap = this.getInputMap(2);
			InputMap inputMap2 = this.getInputMap(1);
			inputMap.put(ZoomInAddKey, "zoomIn");
			inputMap.put(ZoomInPlusKey, "zoomIn");
			inputMap2.put(ZoomInAddKey, "zoomIn");
			inputMap2.put(ZoomInPlusKey, "zoomIn");
			this.getActionMap().put("zoomIn", this.ZoomInAction);
			inputMap.put(ZoomOutSubtractKey, "zoomOut");
			inputMap.put(ZoomOutMinusKey, "zoomOut");
			inputMap2.put(ZoomOutSubtractKey, "zoomOut");
			inputMap2.put(ZoomOutMinusKey, "zoomOut");
			this.getActionMap().put("zoomOut", this.ZoomOutKeyAction);
			inputMap.put(GoToEndKey, "goToEnd");
			inputMap2.put(GoToEndKey, "goToEnd");
			this.getActionMap().put("goToEnd", this.GoToEndKeyAction);
			inputMap.put(GoToFirstKey, "goToFirst");
			inputMap2.put(GoToFirstKey, "goToFirst");
			this.getActionMap().put("goToFirst", this.GoToFirstKeyAction);
			inputMap.put(PageDownKey, "pageDown");
			inputMap2.put(PageDownKey, "pageDown");
			this.getActionMap().put("pageDown", this.PageDownKeyAction);
			inputMap.put(PageUpKey, "pageUp");
			inputMap2.put(PageUpKey, "pageUp");
			this.getActionMap().put("pageUp", this.PageUpKeyAction);
			inputMap.put(DownKey, "down");
			inputMap2.put(DownKey, "down");
			this.getActionMap().put("down", this.DownKeyAction);
			inputMap.put(UpKey, "up");
			inputMap2.put(UpKey, "up");
			this.getActionMap().put("up", this.UpKeyAction);
			inputMap.put(RightKey, "right");
			inputMap2.put(RightKey, "right");
			this.getActionMap().put("right", this.RightKeyAction);
			inputMap.put(LeftKey, "left");
			inputMap2.put(LeftKey, "left");
			this.getActionMap().put("left", this.LeftKeyAction);
			inputMap.put(ControlKeyStroke, "ctrld");
			inputMap2.put(ControlKeyStroke, "ctrld");
			this.getActionMap().put("ctrld", this.CtrlDownKeyAction);
			inputMap.put(ControlReleaseKeyStroke, "ctrl_up");
			inputMap2.put(ControlReleaseKeyStroke, "ctrl_up");
			this.getActionMap().put("ctrl_up", this.CtrlUpKeyAction);
			// Copy is bound only in the ancestor map, so it fires only while focus is inside this
			// pane.
			inputMap2.put(CopyKeyStroke, "copy");
			this.getActionMap().put("copy", this.CopyKeyAction);
			// The render data must be stored before the workers and the first page view are
			// created, because these read it through this pane.
			this.ReportRenderData = data;
			this.SetActiveWorker(CreatePainterWorker(this.GetReportViewer(), this.GetReportViewer()));
			this.EventDispatcher = this.CreateRenderWorker(this.GetReportViewer());
			// A URL-based render data has its cancel state cleared before loading starts, so a
			// previous cancel does not stop the new load.
			if (data is URLRenderData)
			{
				((URLRenderData)data).ClearCancel();
			}
			// The first page view is created for page 1, and reload runs before the page container
			// gets its layout and is added to the page panel.
			this.ActivePage = new SwingPageView(this, data, 1);
			this.reload();
			this.PageContainer.setBackground(this.BackgroundColor);
			this.PageContainer.setLayout(new InvalidatingBoxLayout(this.PageContainer, 3));
			this.GetPagePanel().setLayout(new BorderLayout());
			this.GetPagePanel().add(this.PageContainer, "Center");
			this.getVerticalScrollBar().setUnitIncrement(11);
			this.getHorizontalScrollBar().setUnitIncrement(11);
			this.RefreshTimer.addActionListener(this.PreviousPageListener);
			this.RefreshTimer.start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			157, 203, 66, 137, 104, 106, 104, 140, 137, 99,
			107, 104, 181
		})]
		internal virtual void CopyToClipboard()
		{
			// Empty page text is not copied. When copying is disabled, the user sees a status
			// message flagged as an error instead.
			if (this.ClipboardEnabled)
			{
				string text = this.GetPageText();
				if (text.Length > 0)
				{
					StringSelection contents = new StringSelection(text);
					Clipboard systemClipboard = Toolkit.getDefaultToolkit().getSystemClipboard();
					systemClipboard.setContents(contents, null);
				}
			}
			else
			{
				ViewerUtils.debug("Tried to copy to clipboard, but copying to clipboard is disabled for this report");
				SwingReportView swingReportView = this.GetReportViewer();
				this.Context.showStatusMessage(swingReportView, "Tried to copy to clipboard, but copying to clipboard is disabled for this report", true);
			}
		}

		[LineNumberTable(new byte[]
		{
			157, 171, 162, 137, 99, 104, 104, 104, 147, 104,
			116, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void showError(System.Exception th)
		{
			// If the pane is already ready, the error is dropped. Otherwise the old loading status
			// is read before SetWakeup(true), so the LoadingStatus change event carries both the
			// old and the new value.
			if (this.IsReady())
			{
				return;
			}
			System.Exception ex = th;
			int loadingStatus = this.getLoadingStatus();
			this.SetWakeup(true);
			SwingReportView swingReportView = this.GetReportViewer();
			swingReportView.firePropertyChange("LoadingStatus", loadingStatus, this.getLoadingStatus());
			this.SetRefreshing(false);
			this.Context.showStatusMessage(swingReportView, Throwable.instancehelper_getMessage(ex), true);
			swingReportView.showError(ex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			157, 160, 130, 116, 104, 103, 131
		})]
		internal virtual bool ReloadIfNewer(long l)
		{
			// A stored timestamp of zero never triggers a reload. For example, with a stored value
			// of 100 and l = 150, the timestamp becomes 150, the pane reloads and true is
			// returned. With 0 stored, false is returned.
			if (this.GetLastUpdateTicks() < l && this.GetLastUpdateTicks() != 0L)
			{
				this.SetTimestamp(l);
				this.reload();
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			157, 157, 162, 110, 130, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void cancel()
		{
			// Cancel is forwarded only to a dispatcher that has not finished.
			if (this.EventDispatcher.isFinished())
			{
				return;
			}
			this.EventDispatcher.cancel();
		}

		[LineNumberTable(new byte[]
		{
			157, 146, 65, 67, 100, 123, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RefreshGroupTree(bool b)
		{
			int num = b ? 1 : 0;
			// The navigation view is rebuilt only when asked to and when the viewer both has a
			// group tree and is showing navigation.
			if (num != 0 && this.ReportView.hasGroupTree() && this.ReportView.IsNavigationShown())
			{
				this.GetReportViewer().InitNavigationView(this.ReportRenderData);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			157, 143, 66, 100, 148, 147
		})]
		public virtual void SetStatusText(string str)
		{
			// A null text clears the info message instead of setting it.
			if (str != null)
			{
				this.GetReportViewer().getStatusBar().setInfoMessage(str);
			}
			else
			{
				this.GetReportViewer().getStatusBar().clearInfoMessage();
			}
		}

		[LineNumberTable(new byte[]
		{
			157, 140, 130, 111, 122, 113, 162, 145, 136, 123,
			125, 162, 104, 108, 106, 15, 231, 69, 152, 105,
			174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void prevPage()
		{
			// In two-page mode, a viewport narrower than a full row of pages moves by single pages
			// through goToPage.
			if (this.IsTwoPageMode() && this.viewport.getWidth() < this.CurrentPageSize.width * this.GetPagesPerRow())
			{
				this.goToPage(this.CurrentPage - 1);
				return;
			}
			// In single-page or interactive mode, CurrentPage drops by up to one row of pages but
			// never below 1. With 2 pages per row, page 5 becomes 3 and page 2 becomes 1.
			// Listeners get the old and new numbers, and the layout refresh is queued unless an
			// update is already running.
			if (!this.IsMultiPageView() || this.IsInteractive)
			{
				int currentPage = this.CurrentPage;
				for (int i = 0; i < this.GetPagesPerRow(); i++)
				{
					if (this.CurrentPage <= 1)
					{
						break;
					}
					this.CurrentPage--;
				}
				this.GetReportViewer().firePropertyChange("CurrentPage", currentPage, this.CurrentPage);
				if (!this.IsUpdating())
				{
					SwingUtilities.invokeLater(this.LayoutCallback);
				}
				return;
			}
			// Otherwise the target is the previous row's top. The row index is (CurrentPage - 1) /
			// pagesPerRow, and each row is PageGap plus the truncated PageGap2 tall. For page 5
			// with 2 per row, row 2 becomes row 1, so the value is 1 × row height. A negative
			// value from row 0 is clamped to the minimum by the scroll bar model.
			JScrollBar verticalScrollBar = this.getVerticalScrollBar();
			int num = this.CurrentPage - 1;
			int num2 = this.GetPagesPerRow();
			int num3;
			if (num2 == -1)
			{
				num3 = -num;
			}
			else
			{
				num3 = num / num2;
			}
			int num4 = num3 - 1;
			verticalScrollBar.setValue(num4 * (this.PageGap + ByteCodeHelper.d2i(this.PageGap2)));
		}

		[LineNumberTable(new byte[]
		{
			157, 132, 162, 200, 111, 122, 113, 130, 145, 104,
			123, 125, 130, 104, 159, 6, 119, 113, 15, 233,
			70, 120, 105, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void nextPage()
		{
			// This method is synchronized on the pane, unlike prevPage.
			int num = this.GetPagesPerRow();
			if (this.IsTwoPageMode() && this.viewport.getWidth() < this.CurrentPageSize.width * this.GetPagesPerRow())
			{
				this.goToPage(this.CurrentPage + 1);
				return;
			}
			if (!this.IsMultiPageView() || this.IsInteractive)
			{
				int currentPage = this.CurrentPage;
				int currentPage2 = this.CurrentPage;
				// num4 is the page's position within its row. For example, with 2 per row, page 3
				// gives 0 and page 4 gives 1.
				int num2 = this.CurrentPage - 1;
				int num3 = num;
				int num4;
				if (num == -1)
				{
					num4 = 0;
				}
				else
				{
					num4 = num2 % num3;
				}
				// The pane advances only if the next row starts at or before LastPage. With 2 per
				// row, page 3 and LastPage 5: 3 - 0 + 2 = 5 ≤ 5, so the loop moves to 5 and stops
				// there. With LastPage 4, 5 > 4 and the page stays put.
				if (currentPage2 - num4 + num <= this.LastPage)
				{
					for (int i = 0; i < num; i++)
					{
						if (this.CurrentPage == this.LastPage)
						{
							break;
						}
						if (this.CurrentPage + 1 <= this.LastPage)
						{
							this.CurrentPage++;
						}
					}
				}
				this.GetReportViewer().firePropertyChange("CurrentPage", currentPage, this.CurrentPage);
				if (!this.IsUpdating())
				{
					SwingUtilities.invokeLater(this.LayoutCallback);
				}
				return;
			}
			// Scrolls to the next row's top, using the same row height as prevPage. The scroll bar
			// model clamps values past its maximum.
			JScrollBar verticalScrollBar = this.getVerticalScrollBar();
			int num5 = this.CurrentPage - 1;
			int num6 = this.GetPagesPerRow();
			int num7;
			if (num6 == -1)
			{
				num7 = -num5;
			}
			else
			{
				num7 = num5 / num6;
			}
			int num8 = num7 + 1;
			verticalScrollBar.setValue(num8 * (this.PageGap + ByteCodeHelper.d2i(this.PageGap2)));
		}

		[LineNumberTable(new byte[]
		{
			157, 88, 130, 116, 120, 103, 204, 124, 108, 106,
			109, 127, 62, 159, 16, 100, 195, 3, 195, 116,
			159, 1, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual SwingPageView GetCurrentPageView()
		{
			// A page number of zero or below is treated as page 1.
			int num = (this.CurrentPage > 0) ? this.CurrentPage : 1;
			SwingPageView swingPageView = (SwingPageView)this.PageLookup.get(new Integer(num));
			if (swingPageView == null)
			{
				if (this.IsPaintTaskQueued())
				{
					// The lock object is local, so nothing can notify it. Each wait is therefore a
					// one-second pause before PageLookup is checked again, for as long as a paint
					// task is queued.
					object obj = new object();
					try
					{
						while (this.IsPaintTaskQueued() && swingPageView == null)
						{
							object obj2 = obj;
							lock (obj2)
							{
								java.lang.Object.instancehelper_wait(obj, 1000L);
							}
							swingPageView = (SwingPageView)this.PageLookup.get(new Integer(num));
						}
						if (swingPageView != null)
						{
							return swingPageView;
						}
					}
					catch (InterruptedException)
					{
					}
				}
				SwingPageView.InitializeStatics();
				// The temporary view starts loading but is not put into PageLookup here, so a
				// later call may build another one.
				swingPageView = new SwingPageView(this, this.ReportRenderData, num);
				ViewerUtils.debug(new StringBuilder().append("Couldn't find current page view...creating and loading temporary page view for page #").append(num).toString());
				swingPageView.StartLoad(false);
			}
			return swingPageView;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			156, 165, 162, 137, 108, 188, 110, 107, 107, 134,
			106, 100, 134, 115, 100, 159, 8, 103, 105, 118,
			145, 105, 104, 108, 101, 235, 43, 234, 92, 136,
			117, 133, 125, 104, 104, 108, 105, 140, 184, 104,
			36, 99, 131, 103, 109, 114, 104
		})]
		internal virtual void ShowPrompts(PromptData[] pdarr)
		{
			// PromptValues is seeded once from the viewer's stored values. After that,
			// ExtractPromptValues is applied to the current render data on every call.
			if (this.PromptValues == null)
			{
				this.PromptValues = new HashMap();
				this.PromptValues.putAll(this.GetReportViewer().GetSwingViewer().GetPromptValues());
			}
			this.ExtractPromptValues(this.ReportRenderData);
			for (int i = 0; i < pdarr.Length; i++)
			{
				// Prompts marked unused or without a name are skipped. A value is looked up first
				// by the lowercased name and then by the prompt's index as a string, such as "0"
				// for the first prompt.
				if (!pdarr[i].isNotUsed())
				{
					string name;
					if ((name = pdarr[i].getName()) != null)
					{
						object obj = this.PromptValues.get(java.lang.String.instancehelper_toLowerCase(name));
						if (obj == null)
						{
							obj = this.PromptValues.get(new StringBuilder().append("").append(i).toString());
						}
						if (obj != null)
						{
							// A stored PromptValue is used only when its type matches the prompt.
							// A string is converted by the prompt itself, and a null result leaves
							// the current value alone.
							if (obj is PromptValue)
							{
								if (pdarr[i].type == ((PromptValue)obj).getType())
								{
									pdarr[i].currentValue = (PromptValue)obj;
								}
							}
							else if (obj is string)
							{
								string text = (string)obj;
								PromptValue promptValue = pdarr[i].createFromURLPropertyValue(text);
								if (promptValue != null)
								{
									pdarr[i].currentValue = promptValue;
								}
							}
						}
					}
				}
			}
			// ZoomInProgress is true while the dialog is open and is reset in finally, even when
			// cancelling throws.
			this.ZoomInProgress = true;
			try
			{
				int num2 = this.Context.showPrompts(pdarr, this.ReportRenderData) ? 1 : 0;
				// Cancelling stops the render data, has the dispatcher keep only its first task,
				// marks loading and not refreshing, and then throws, so none of the write-back
				// below runs.
				if (num2 == 0)
				{
					this.Context.showStatusMessage(this.GetReportViewer(), Messages.getMsg("error.loading.canceled"), true);
					this.SetLoading(true);
					this.SetRefreshing(false);
					this.ReportRenderData.stop();
					if (this.EventDispatcher != null)
					{
						this.EventDispatcher.KeepFirstTask();
					}
					string message = Messages.getMsg("error.loading.canceled");
					throw new ViewerException(message);
				}
			}
			finally
			{
				this.ZoomInProgress = false;
			}
			// The accepted values are stored on the render data, in the viewer and in this pane,
			// after the old prompt properties are removed.
			this.RemovePromptProperties();
			SwingPromptDialog.setPromptValues(this.ReportRenderData, pdarr);
			this.GetReportViewer().GetSwingViewer().SetPromptValues(pdarr);
			this.UpdatePromptValues(pdarr);
		}

		[LineNumberTable(new byte[]
		{
			156, 143, 98, 104
		})]
		internal virtual void SetMouseActionMode(int mode)
		{
			this.MouseActionMode = mode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			156, 136, 66, 148, 103, 104, 118, 118, 101, 131,
			101, 131, 110, 114, 114, 109, 105, 110, 110, 110,
			110, 110, 104, 131
		})]
		internal virtual void ResizePages(Dimension d)
		{
			// Nothing happens when the new size equals the stored minimum size, so repeated calls
			// with the same size do no work.
			int num = d.equals(this.GetMinSize()) ? 0 : 1;
			if (num != 0)
			{
				this.SetMinSize(d);
				// Sizes are scaled by the zoom, truncated and kept at least 1, and the cell adds 3
				// pixels each way. For 600×800 at zoom 1.5, the content is 900×1200 and the cell
				// is 903×1203. PageGap becomes 1203, which is the row height used for paging.
				int num2 = ByteCodeHelper.f2i((float)(d.width * this.PageZoom));
				int num3 = ByteCodeHelper.f2i((float)(d.height * this.PageZoom));
				if (num2 < 1)
				{
					num2 = 1;
				}
				if (num3 < 1)
				{
					num3 = 1;
				}
				this.SetContentSize(new Dimension(num2, num3));
				this.SetCellSize(new Dimension(num2 + 3, num3 + 3));
				this.PageGap = this.GetCellSize().height;
				Iterator enumerator = this.GetPageList2().iterator();
				while (enumerator.hasNext())
				{
					SwingPageView anObject = (SwingPageView)enumerator.next();
					// Every page view gets the cell as its preferred, maximum, minimum and actual
					// size, and then has ClearImages called.
					anObject.setPreferredSize(this.GetCellSize());
					anObject.setMaximumSize(this.GetCellSize());
					anObject.setMinimumSize(this.GetCellSize());
					anObject.setSize(this.GetCellSize());
					anObject.ClearImages();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			156, 128, 162, 104, 104, 141, 121, 153, 102, 102,
			100, 100, 105, 159, 5, 105, 159, 5, 110, 122,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void DragViewport(MouseEvent me, int i1, int i2)
		{
			JScrollBar horizontalScrollBar = this.getHorizontalScrollBar();
			JScrollBar verticalScrollBar = this.getVerticalScrollBar();
			this.setCursor(this.GetViewerCursor());
			// Event coordinates are shifted by the page panel's location, and the movement is
			// measured from the anchor (i1, i2).
			int num = me.getX() + this.GetPagePanel().getLocation().x;
			int num2 = me.getY() + this.GetPagePanel().getLocation().y;
			int num3 = num - i1;
			int num4 = num2 - i2;
			int value = -1;
			int value2 = -1;
			if (horizontalScrollBar.isVisible())
			{
				// The new value is the old value minus the movement, kept within 0 and maximum
				// minus visible amount. For example, value 50 with the mouse 30 pixels past the
				// anchor gives 20.
				value = java.lang.Math.min(java.lang.Math.max(horizontalScrollBar.getValue() - num3, 0), horizontalScrollBar.getMaximum() - horizontalScrollBar.getVisibleAmount());
			}
			if (verticalScrollBar.isVisible())
			{
				value2 = java.lang.Math.min(java.lang.Math.max(verticalScrollBar.getValue() - num4, 0), verticalScrollBar.getMaximum() - verticalScrollBar.getVisibleAmount());
			}
			// The visible rectangle is moved by the change in value and scrolled into view,
			// instead of setting the scroll bars directly.
			Rectangle visibleRect = this.GetPagePanel().getVisibleRect();
			visibleRect.translate(value - horizontalScrollBar.getValue(), value2 - verticalScrollBar.getValue());
			this.GetPagePanel().scrollRectToVisible(visibleRect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			156, 63, 130, 110, 130, 105, 119, 110, 130, 111
		})]
		internal virtual void goToLastPage()
		{
			if (this.LastPage == int.MaxValue)
			{
				return;
			}
			// A multi-page view scrolls to the bottom and queues a layout refresh. Other views go
			// to the last page directly.
			if (this.IsMultiPageView())
			{
				this.getVerticalScrollBar().setValue(this.getVerticalScrollBar().getMaximum());
				SwingUtilities.invokeLater(this.LayoutCallback);
				return;
			}
			this.goToPage(this.LastPage);
		}

		[LineNumberTable(3407)]
		public virtual int getViewMode()
		{
			return this.ViewMode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			156, 31, 66, 119, 104, 104, 108, 109, 126, 100,
			131, 103, 105, 145, 119, 189, 134
		})]
		internal virtual void ReleaseInactivePages()
		{
			// The views are copied into a list first, so removing entries from PageLookup does not
			// disturb this iteration.
			ArrayList arrayList = new ArrayList(this.PageLookup.values());
			ArrayList arrayList2 = this.GetPageList();
			Iterator enumerator = arrayList.iterator();
			while (enumerator.hasNext())
			{
				SwingPageView anObject = (SwingPageView)enumerator.next();
				// Only views that are in neither the page list nor PageComponents are released.
				// These lose their images and rendered texts.
				if (!arrayList2.contains(anObject) && !this.PageComponents.contains(anObject))
				{
					SwingPageView swingPageView = anObject;
					if (swingPageView != null)
					{
						swingPageView.ClearImages();
						if (swingPageView.GetRenderer() != null)
						{
							swingPageView.GetRenderer().renderedTexts.clear();
						}
						// Only views whose data is longer than 204800 are removed from PageLookup.
						// Smaller ones stay cached, without their images.
						if (swingPageView.GetData() != null && swingPageView.GetData().Length > 204800)
						{
							Map map = this.PageLookup;
							map.remove(new Integer(swingPageView.getPage()));
						}
					}
				}
			}
		}
	}
}
