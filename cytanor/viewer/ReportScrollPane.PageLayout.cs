/*
 * Lays out report pages inside a scroll pane and maps between scroll positions and page numbers.
 * BuildRow fills one row panel with page views, reusing views from PageComponents or PageLookup,
 * or creating them through EnsurePagesCreated and queueing render checks on EventDispatcher.
 * Before it enqueues work, a finished EventDispatcher is replaced by a new render worker.
 * ComputeFirstPageAt and ComputeVisiblePage turn an x/y scroll position into a page number from
 * pages-per-row, cell size and gap fields. ApplyLayout goes the other way, turning a ViewState
 * into scroll targets and scrolling the page panel. Shared state includes PageLookup, CurrentPage
 * and LastPage.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.awt.image;
using java.lang;
using java.lang.reflect;
using java.security;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.concurrent.locks;
using javax.swing;

namespace cytanor.viewer
{
    public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		internal virtual long GetLastUpdateTicks()
		{
			return LastSelectionTicks;
		}

		internal virtual bool IsLayoutPending()
		{
			return IsTextDirty;
		}

		public virtual bool IsPagedMode()
		{
			return IsFirstLayout;
		}

		public virtual Rectangle GetViewRect()
		{
			return ViewportBounds;
		}

		internal virtual ArrayList GetPageList2()
		{
			// Starts from the PageLookup views, then appends each non-null GetPageList item not
			// already present; contains compares with equals, so equal items are added once.
			ArrayList list = new ArrayList(PageLookup.values());
			Iterator iterator = GetPageList().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object item = iterator.next();
				if (!list.contains(item) && item != null)
				{
					list.add(item);
				}
			}
			// Walks backward so that removing an index does not shift elements still to be
			// visited; this strips null values that came from PageLookup.
			int i = list.size() - 1;
			while (true)
			{
				if (i < 0)
				{
					break;
				}
				if (list.get(i) == null)
				{
					list.remove(i);
				}
				i--;
			}
			return list;
		}

		private int GetRowCount()
		{
			// When LastPage holds the int maximum, the layout counts as a single row.
			if (LastPage == 2147483647)
			{
				return 1;
			}
			// Ceiling division: LastPage 7 with 3 pages per row gives (7 + 2) / 3 = 3 rows.
			return (LastPage + GetPagesPerRow() - 1) / GetPagesPerRow();
		}

		private int GetTotalRowCount()
		{
			// VisiblePageCount is refreshed first; the integer division then drops a partial last
			// row, so 7 visible pages at 3 per row gives 2.
			UpdateVisiblePageCount();
			return VisiblePageCount / GetPagesPerRow();
		}

		internal virtual SwingReportView GetReportViewer()
		{
			return ReportView;
		}

		internal virtual int GetCurrentPage()
		{
			return HorizontalGap;
		}

		internal virtual int GetLastPage()
		{
			return ScrollTargetY;
		}

		internal virtual float GetScrollTop()
		{
			return MinZoom;
		}

		internal virtual bool IsPaintTaskQueued()
		{
			java.util.List list = EventDispatcher.GetTaskQueue();
			// True while ReloadTask is the task running now or is still waiting in the
			// dispatcher's queue.
			return EventDispatcher.currentTask == ReloadTask || list.contains(ReloadTask);
		}

		internal virtual bool IsProcessing()
		{
			return IsMouseCaptured;
		}

		internal virtual ViewerSettings GetDocument()
		{
			return PageLayoutState;
		}

		internal virtual JPanel GetPagePanel()
		{
			return LayoutPanel;
		}

		internal virtual bool IsFixedSize()
		{
			return IsInitialized;
		}

		internal virtual bool IsUpdating()
		{
			return IsUpdating2;
		}

		internal virtual TaskQueueWorker GetActiveWorker()
		{
			return ViewerSettings;
		}

		internal virtual Dimension GetMinSize()
		{
			return MinimumPageSize;
		}

		internal virtual Dimension GetContentSize()
		{
			return MaximumPageSize;
		}

		internal virtual Dimension GetCellSize()
		{
			return CurrentPageSize;
		}

		internal virtual ViewState GetLayout()
		{
			return Source;
		}

		internal virtual HashMap ExtractPromptValues(RenderData rd)
		{
			// Each key starting with "prompt", other than "promptonrefresh", is stored in
			// PromptValues under the lowercased rest of the key, so "promptRegion" becomes
			// "region". The shared map itself is returned, so entries from earlier calls remain
			// and callers see later changes.
			Properties properties = rd.getProperties();
			Iterator iterator = properties.keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				string key = (string)iterator.next();
				if (String.instancehelper_startsWith(key, "prompt") && !String.instancehelper_equals(key, "promptonrefresh"))
				{
					string name = String.instancehelper_substring(key, String.instancehelper_length("prompt"));
					object existing = PromptValues.get(String.instancehelper_toLowerCase(name));
					// An existing PromptValue entry is kept when the new property string ends with
					// that value's string form; otherwise the raw property value overwrites it.
					if (existing != null && existing is PromptValue)
					{
						string current = (string)properties.get(key);
						if (current != null && String.instancehelper_endsWith(current, ((PromptValue)existing).getValueString()))
						{
							continue;
						}
					}
					string promptName = String.instancehelper_toLowerCase(String.instancehelper_substring(key, String.instancehelper_length("prompt")));
					PromptValues.put(promptName, properties.get(key));
				}
			}
			return PromptValues;
		}

		internal static TaskQueueWorker CreatePainterWorker(ReportView rv, JComponent jc)
		{
			// The worker is started before it is returned, so callers get a running worker.
			TaskQueueWorker worker = new TaskQueueWorker(rv, jc, 4);
			worker.setName("Worker - Painter");
			worker.startProgress();
			return worker;
		}

		internal virtual void TransformPage(AffineTransform transform, int page)
		{
			// Pages with no stored Area are skipped; the stored Area is transformed in place, so
			// later lookups see the new geometry.
			Area area = (Area)PageAreas.get(Integer.valueOf(page));
			if (area != null)
			{
				area.transform(transform);
			}
		}

		private Image FilterImage(ImageIcon icon)
		{
			// The grayscale filter runs through an image producer; wrapping the result in an
			// ImageIcon makes Swing load it through a MediaTracker before getImage returns it.
			FilteredImageSource filteredImageSource = new FilteredImageSource(icon.getImage().getSource(), GrayscaleFilter);
			Image image = Toolkit.getDefaultToolkit().createImage(filteredImageSource);
			return new ImageIcon(image).getImage();
		}

		internal virtual ReportLoadTask CreateRenderWorker(JComponent jc)
		{
			ReportLoadTask task = new ReportLoadTask(this, jc);
			task.startProgress();
			return task;
		}

		private void BuildRow(JPanel panel, int row, bool createPages)
		{
			// Glue on both ends centres the row; the pages between them are separated by rigid
			// gaps PageGap2 wide, truncated to int.
			panel.add(Box.createHorizontalGlue());
			// With the int-maximum LastPage, only CurrentPage is placed, and the loop condition
			// below skips the per-column pass.
			if (LastPage == 2147483647)
			{
				SwingPageView view = FindPage(CurrentPage, PageComponents);
				if (view == null)
				{
					view = (SwingPageView)PageLookup.get(new Integer(CurrentPage));
				}
				if (view == null)
				{
					if (createPages)
					{
						EnsurePagesCreated(1, CurrentPage);
						view = (SwingPageView)PageLookup.get(new Integer(CurrentPage));
						if (view == null)
						{
							view = CreatePageTask(CurrentPage);
						}
					}
					else
					{
						// Without createPages, a throwaway view is built and is not stored in
						// PageLookup.
						SwingPageView.InitializeStatics();
						view = new SwingPageView(this, ReportRenderData, CurrentPage);
					}
				}
				panel.add(view);
				view.invalidate();
				view.SetVisible(true);
			}
			int column = 0;
			while (LastPage != 2147483647 && IsPageInRange(column, row))
			{
				// Page for this slot: CurrentPage 4, 3 per row, row 1, column 2 gives 4 + 2 + 3 =
				// 9.
				int pageNumber = CurrentPage + column + row * GetPagesPerRow();
				SwingPageView pageView = FindPage(pageNumber, PageComponents);
				Integer key = new Integer(pageNumber);
				if (pageView == null)
				{
					pageView = (SwingPageView)PageLookup.get(key);
				}
				if (pageView == null)
				{
					if (createPages)
					{
						if (column < GetPagesPerRow())
						{
							// Asking for two pages also pre-creates the next page, if it is within
							// LastPage and the memory check in EnsurePagesCreated allows it.
							EnsurePagesCreated(2, pageNumber);
						}
						pageView = (SwingPageView)PageLookup.get(new Integer(pageNumber));
						if (pageView == null)
						{
							pageView = CreatePageTask(pageNumber);
						}
					}
					else
					{
						SwingPageView.InitializeStatics();
						pageView = new SwingPageView(this, ReportRenderData, pageNumber);
					}
				}
				else
				{
					// A view found only in PageComponents is registered in PageLookup, so later
					// lookups by number find the same instance.
					if (!PageLookup.containsKey(key))
					{
						PageLookup.put(key, pageView);
					}
					// An existing view with no data gets a PendingCheckTask, but only for page
					// numbers above zero. A finished dispatcher is first replaced by a new render
					// worker on the same owner component.
					if (pageView.GetData() == null && createPages)
					{
						if (EventDispatcher.isFinished())
						{
							EventDispatcher = CreateRenderWorker(EventDispatcher.ownerComponent);
						}
						if (pageView.getPage() > 0)
						{
							EventDispatcher.Enqueue(new PendingCheckTask(this, pageView));
						}
					}
				}
				if (column < GetPagesPerRow())
				{
					panel.add(pageView);
					pageView.invalidate();
					pageView.SetVisible(true);
					// When the last page ends a row early, one gap and one blank cell-sized area
					// follow it. With 3 per row and the last page in column 0, column 2 stays
					// empty.
					if (pageNumber == LastPage && column < GetPagesPerRow() - 1)
					{
						panel.add(Box.createRigidArea(new Dimension(ByteCodeHelper.d2i(PageGap2), 0)));
						panel.add(Box.createRigidArea(GetCellSize()));
					}
					else
					{
						if (column < GetPagesPerRow() - 1)
						{
							panel.add(Box.createRigidArea(new Dimension(ByteCodeHelper.d2i(PageGap2), 0)));
						}
					}
				}
				column++;
			}
			panel.add(Box.createHorizontalGlue());
		}

		internal virtual SwingPageView FindPage(int page, ArrayList pages)
		{
			// Linear search; the first view with a matching page number wins, and null is returned
			// when none matches.
			Iterator iterator = pages.iterator();
			while (iterator.hasNext())
			{
				SwingPageView view = (SwingPageView)iterator.next();
				if (view.getPage() == page)
				{
					return view;
				}
			}
			return null;
		}

		internal virtual void SetActiveWorker(TaskQueueWorker worker)
		{
			ViewerSettings = worker;
		}

		internal virtual void SetMinSize(Dimension d)
		{
			MinimumPageSize = d;
		}

		private void ShowContextMenu(MouseEvent me)
		{
			JPopupMenu jpopupMenu = new JPopupMenu();
			ActionPool actionPool = GetReportViewer().GetSwingViewer().getActionPool();
			// Refresh is always offered. Export needs PageLayoutState set with IsOptionF. Copy and
			// clear, after a separator, appear only when the clipboard is enabled and GetPageText
			// is non-empty.
			JMenuItem menuItem = new JMenuItem(cytanor.viewer.i18n.Messages.getMsg("actions.refresh"));
			menuItem.setAction(actionPool.getViewerAction(16));
			jpopupMenu.add(menuItem);
			if (PageLayoutState != null && PageLayoutState.IsOptionF)
			{
				JMenuItem menuItem2 = new JMenuItem(cytanor.viewer.i18n.Messages.getMsg("actions.export") + "...");
				menuItem2.setAction(actionPool.getViewerAction(14));
				jpopupMenu.add(menuItem2);
			}
			if (ClipboardEnabled)
			{
				string text = GetPageText();
				if (String.instancehelper_length(text) > 0)
				{
					jpopupMenu.add(new JSeparator());
					JMenuItem menuItem3 = new JMenuItem(cytanor.viewer.i18n.Messages.getMsg("contextmenu.copy"));
					menuItem3.addActionListener(new ReportScrollPane.CopyActionListener(this));
					JMenuItem menuItem4 = new JMenuItem(cytanor.viewer.i18n.Messages.getMsg("contextmenu.clear"));
					menuItem4.addActionListener(new ReportScrollPane.ClearActionListener(this));
					jpopupMenu.add(menuItem3);
					jpopupMenu.add(menuItem4);
				}
			}
			// The menu opens at the mouse position, relative to the component that raised the
			// event.
			jpopupMenu.show(me.getComponent(), me.getX(), me.getY());
		}

		internal virtual int ComputeVisiblePage(int x, int y)
		{
			// Half the viewport width is an integer division before it is added, so the page pick
			// uses the horizontal centre of the view.
			double centerX = x + viewport.getWidth() / 2;
			int page;
			if (IsMultiPageView())
			{
				int firstPage = ComputeFirstPageAt(x, y);
				int rowCount = GetTotalRowCount();
				int bestVisible = 0;
				int bestRow = 0;
				int rowPage = firstPage;
				int row;
				// Each row band runs from its page offset for PageGap plus half of PageGap2, and
				// its overlap with the viewport is measured. A row with overlap equal to PageGap
				// wins at once; otherwise the largest overlap wins. Rows that do not overlap give
				// negative values and never beat the starting 0, which leaves row 0.
				for (row = 0; row < rowCount; row++)
				{
					int offset = PageOffsetOf(rowPage);
					int top = java.lang.Math.max(offset, y);
					int bottom = java.lang.Math.min(offset + PageGap + ByteCodeHelper.d2i(PageGap2 / 2.0), y + viewport.getHeight());
					int visible = bottom - top;
					if (visible == PageGap)
					{
						bestRow = row;
						break;
					}
					if (visible > bestVisible)
					{
						bestVisible = visible;
						bestRow = row;
					}
					rowPage += GetPagesPerRow();
				}
				int rowNumber = RowForPage(firstPage) + bestRow + 1;
				// Converts the row number to the first page of that row: row 3 at 2 per row gives
				// 3 * 2 - 1 = 5. The column from the centre position is then added, capped at the
				// last column.
				page = rowNumber * GetPagesPerRow() - (GetPagesPerRow() - 1);
				if (GetPagesPerRow() > 1 && x > 0)
				{
					page += java.lang.Math.min(ByteCodeHelper.d2i(centerX / (GetCellSize().width + ByteCodeHelper.d2i(PageGap2 / 2.0))), GetPagesPerRow() - 1);
				}
				if (page > LastPage && LastPage != -1)
				{
					page = LastPage;
				}
			}
			else
			{
				page = CurrentPage;
				if (GetPagesPerRow() > 1)
				{
					// Snaps back to the first page of the current row: CurrentPage 5 at 3 per row
					// gives 5 - (4 % 3) = 4. A column is added only when the horizontal scroll bar
					// is showing.
					page -= (CurrentPage - 1) % GetPagesPerRow();
					if (getHorizontalScrollBar().isVisible())
					{
						page = ByteCodeHelper.d2i(page + centerX / (GetCellSize().width + ByteCodeHelper.d2i(PageGap2 / 2.0)));
					}
				}
			}
			// The result is clamped into 1..LastPage after either branch.
			if (page < 1)
			{
				page = 1;
			}
			if (page > LastPage)
			{
				page = LastPage;
			}
			return page;
		}

		internal virtual int ComputeFirstPageAt(int x, int y)
		{
			int page;
			if (IsMultiPageView())
			{
				// Row from y over the full row stride: PageGap 800, PageGap2 20, y 1700 gives 1700
				// / 820 = 2, so page (2 + 1) * 2 - 1 = 5 at 2 per row. The column uses the left
				// edge x, not the centre, and only half of PageGap2.
				page = (y / (PageGap + ByteCodeHelper.d2i(PageGap2)) + 1) * GetPagesPerRow() - (GetPagesPerRow() - 1);
				if (GetPagesPerRow() > 1 && x > 0)
				{
					page += java.lang.Math.min(x / (GetCellSize().width + ByteCodeHelper.d2i(PageGap2 / 2.0)), GetPagesPerRow() - 1);
				}
				if (page > LastPage && LastPage != -1)
				{
					page = LastPage;
				}
			}
			else
			{
				page = CurrentPage;
				if (GetPagesPerRow() > 1)
				{
					// In single-page mode the column from x is added whenever there is more than
					// one page per row, with no scroll bar check.
					page -= (CurrentPage - 1) % GetPagesPerRow();
					page += x / (GetCellSize().width + ByteCodeHelper.d2i(PageGap2 / 2.0));
				}
			}
			if (page < 1)
			{
				page = 1;
			}
			if (page > LastPage)
			{
				page = LastPage;
			}
			return page;
		}

		private void EnsurePagesCreated(int count, int startPage)
		{
			// Creates up to count views from startPage, stopping at the first page past LastPage.
			// Pages already in PageLookup are left untouched.
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
				{
					// After the first page, creation stops when used heap exceeds
					// ViewerUtils.ModeFlagHigh while PageLookup holds exactly one entry.
					if (java.lang.Runtime.getRuntime().totalMemory() - java.lang.Runtime.getRuntime().freeMemory() > ViewerUtils.ModeFlagHigh && PageLookup.size() == 1)
					{
						break;
					}
				}
				int pageNumber = startPage + i;
				if (pageNumber <= LastPage)
				{
					if (!PageLookup.containsKey(new Integer(pageNumber)))
					{
						SwingPageView.InitializeStatics();
						SwingPageView view = new SwingPageView(this, ReportRenderData, pageNumber);
						Integer key = new Integer(pageNumber);
						PageLookup.put(key, view);
						// Render checks are queued only while IsReady is false, and only for page
						// numbers above zero.
						if (!IsReady())
						{
							if (EventDispatcher.isFinished())
							{
								EventDispatcher = CreateRenderWorker(EventDispatcher.ownerComponent);
							}
							if (view.getPage() > 0)
							{
								EventDispatcher.Enqueue(new PendingCheckTask(this, view));
							}
						}
					}
					continue;
				}
				break;
			}
		}

		private bool IsPageInRange(int column, int row)
		{
			// A slot is in range only when its page number does not pass LastPage and its column
			// is inside the row.
			return CurrentPage + column + row * GetPagesPerRow() <= LastPage && column < GetPagesPerRow();
		}

		internal virtual void SetDocument(ViewerSettings settings)
		{
			PageLayoutState = settings;
		}

		internal virtual void SetContentSize(Dimension d)
		{
			MaximumPageSize = d;
		}

		private void PaintSelection(Graphics g)
		{
			int x = SelectionBounds.x;
			int y = SelectionBounds.y;
			int width = SelectionBounds.width;
			int height = SelectionBounds.height;
			// Normalises a selection dragged up or left: x 100 with width -30 becomes x 70 with
			// width 30.
			if (width < 0)
			{
				x += width;
				width = -width;
			}
			if (height < 0)
			{
				y += height;
				height = -height;
			}
			// While dragging, the overlay colour fills the box. Otherwise the fill colour is used,
			// and in both cases the outline follows. Coordinates are shifted by the page panel's
			// position.
			if (IsDragging)
			{
				g.setColor(OverlayColor);
			}
			else
			{
				// For mouse action mode 3, only an outline is drawn, with no fill.
				if (GetMouseActionMode() == 3)
				{
					g.setColor(OutlineColor);
					g.drawRect(x - GetPagePanel().getX(), y - GetPagePanel().getY(), width, height);
					return;
				}
				g.setColor(FillColor);
			}
			g.fillRect(x - GetPagePanel().getX(), y - GetPagePanel().getY(), width, height);
			g.setColor(OutlineColor);
			g.drawRect(x - GetPagePanel().getX(), y - GetPagePanel().getY(), width, height);
		}

		private Point ClampScrollLocation(Rectangle r)
		{
			Point location = r.getLocation();
			// Keeps the viewport inside the page panel: panel width 1000, viewport 400, x 800
			// gives a right edge of 1200, so x becomes 600. If the panel is narrower than the
			// viewport, the second step makes x negative.
			location.x = java.lang.Math.max(0, location.x);
			location.y = java.lang.Math.max(0, location.y);
			Dimension size = GetPagePanel().getSize();
			int right = location.x + getViewport().getWidth();
			int bottom = location.y + getViewport().getHeight();
			if (right > size.width)
			{
				location.x = size.width - getViewport().getWidth();
			}
			if (bottom > size.height)
			{
				location.y = size.height - getViewport().getHeight();
			}
			return location;
		}

		internal virtual void SetLocked(bool b)
		{
			IsSelecting = b;
		}

		internal virtual void ApplyLayout(ViewState viewState)
		{
			bool changed = false;
			// The source is replaced only when viewState is a different reference from the current
			// one.
			if (GetLayout() != viewState)
			{
				changed = true;
				SetReportSource(viewState);
			}
			// A null, default, or degenerate state (offsets equal to each other and width equal to
			// height) resets scroll targets and margins to -2. On change, the default state also
			// moves to page 1 and listeners are re-registered.
			if (viewState == null || viewState == ViewState.DefaultInstance || (viewState.GetOffsetX() == viewState.GetOffsetY() && viewState.GetWidth() == viewState.GetHeight()))
			{
				SetScrollTargetX(-2);
				SetScrollTargetY(-2);
				SetPageMarginX(-2f);
				SetPageMarginY(-2f);
				if (changed)
				{
					if (viewState == ViewState.DefaultInstance)
					{
						SetCurrentPage(1, true);
					}
					RegisterPageListeners();
				}
			}
			else
			{
				SetScrollTargetX(viewState.GetOffsetX());
				SetCurrentPage(GetCurrentPage(), false);
				SetScrollTargetY(viewState.GetOffsetY());
				// Margins are the state's size divided by 15, so a width of 300 gives 20.
				SetPageMarginX((float)(viewState.GetWidth() / 15f));
				SetPageMarginY((float)(viewState.GetHeight() / 15f));
				if (changed)
				{
					RegisterPageListeners();
				}
				// Horizontal scroll: the page's column times the cell width plus gap, plus the
				// page's left margin over 15 scaled by the zoom factor.
				int column = (GetCurrentPage() - 1) % GetPagesPerRow();
				int scrollX = column * (GetCellSize().width + ByteCodeHelper.d2i(PageGap2));
				SwingPageView page = (SwingPageView)PageLookup.get(new Integer(CurrentPage));
				if (page != null)
				{
					scrollX = ByteCodeHelper.f2i((float)(scrollX + (float)((float)(page.GetPageMargins().left / 15f) * getZoomFactor())));
				}
				int scrollY;
				// In a multi-page view, vertical scroll adds the page's offset to the zoomed
				// scroll top minus 5. Either way it is capped at the vertical scroll bar maximum.
				if (IsMultiPageView())
				{
					scrollY = java.lang.Math.min(PageOffsetOf(GetCurrentPage()) + ByteCodeHelper.f2i((float)((float)(GetScrollTop() - 5f) * getZoomFactor())), getVerticalScrollBar().getMaximum());
				}
				else
				{
					scrollY = java.lang.Math.min(ByteCodeHelper.f2i((float)((float)(GetScrollTop() - 5f) * getZoomFactor())), getVerticalScrollBar().getMaximum());
				}
				Rectangle visibleRect = GetPagePanel().getVisibleRect();
				// Shifting the visible rect by the distance from the current scroll bar values
				// makes scrollRectToVisible move the view to scrollX, scrollY. IsInteractive stays
				// true only for that call.
				visibleRect.translate(scrollX - getHorizontalScrollBar().getValue(), scrollY - getVerticalScrollBar().getValue());
				IsInteractive = true;
				GetPagePanel().scrollRectToVisible(visibleRect);
				IsInteractive = false;
			}
		}

		internal virtual void SetCellSize(Dimension d)
		{
			CurrentPageSize = d;
		}

		public virtual void SetViewRect(Rectangle r)
		{
			ViewportBounds = r;
		}
	}
}
