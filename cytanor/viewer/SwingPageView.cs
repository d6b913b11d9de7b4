/*
 * Shows one report page as a Swing panel and draws it off the event thread. Page bytes arrive
 * through LoadData or a PageRenderTask that StartLoad runs synchronously. StartRender then queues
 * a RenderRunnable on the scroll pane's active worker, and that runnable turns the offscreen image
 * into the displayed page image. CanRenderItem, called with layout metrics, resizes the pages and
 * calls PrepareRenderImage, which allocates that offscreen image for the visible part of the page
 * plus a margin. paintComponent draws the last finished image, queues a new render when the view
 * moves outside the rendered bounds, and overlays a selection band for pages between the pane's
 * current and last page. Nested mouse handlers turn hits on rendered items into tooltips, cursor
 * changes and link actions, and WaitForImage lets another thread block on imageLock until a render
 * completes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.awt.image;
using java.beans;
using java.io;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	/// <summary>
	/// Acts as the page host for the renderer and orders pages by page number through Comparable.
	/// </summary>
	[Implements(new string[] { "cytanor.viewer.IPageHost", "java.lang.Comparable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class SwingPageView : JPanel, IPageHost, Comparable
	{
		// Translucent fill drawn over the page area shape in PaintPageArea.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color PageAreaColor;

		// Translucent grey laid over everything outside the selection rectangle.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color OutsideSelectionColor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color BackgroundColor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color PageColor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color BorderColor;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Color SelectionBorderColor;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RenderData reportData;

		private int pageNumber;

		private float zoomFactor;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ReportScrollPane reportView;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static Cursor HandCursor;

		// Raw page bytes set by LoadData; null until data arrives, and StartRender does nothing
		// while it is null.
		private byte[] pageData;

		// Task created by StartLoad; StartRender and paintComponent both require it before
		// rendering.
		private PageRenderTask renderTask;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Graphics2DRenderer renderer;

		// Offscreen image allocated by PrepareRenderImage; RenderRunnable promotes it to pageImage
		// and then sets this field back to null.
		private BufferedImage renderImage;

		// Area in component pixels that renderImage covers; copied into imageBounds when a render
		// finishes.
		private Rectangle renderBounds;

		// Image currently painted, with the selection overlay already drawn into it.
		private Image pageImage;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Image NotFoundImage;

		// Component area covered by pageImage; paintComponent queues a render when the grown clip
		// is not contained in it.
		private Rectangle imageBounds;

		private PageClip toolTipItem;

		private PageClip activeItem;

		private bool pageVisible;

		private Rectangle dragArea;

		private bool dragActive;

		private bool selectionShown;

		private Point toolTipLocation;

		// Set once Swing asks for the tooltip location, and cleared when the pointer leaves every
		// tooltip item.
		private bool toolTipShown;

		private MouseMotionListener mouseMotionHandler;

		private Area clipArea;

		private MouseListener mouseHandler;

		private Vector pendingTasks;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Dimension DefaultSize;

		// Monitor shared by WaitForImage and RenderRunnable: waiters sleep on it, and the runnable
		// notifies it after each finished render.
		private object imageLock;

		// Latest queued render. A RenderRunnable that finds a different instance here returns at
		// once, so only the newest of several queued renders does any work.
		private RenderRunnable renderRunnable;

		// Copy of the rendered image taken before the selection is painted, so RefreshImage can
		// redraw the selection without rendering again.
		private Image baseImage;

		// Margins in page units, converted to pixels by dividing by 15 in ComputeSelection; they
		// start at 20 on each side and are replaced by CanRenderItem.
		private Insets pageMargins;

		private LayoutMetrics layoutMetrics;

		// Target rectangle for stretching the old image after a zoom change until the new render
		// arrives; null means the image is drawn unscaled.
		private Rectangle scaledBounds;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Rectangle EmptyRect;

		// Selection in unzoomed pixels relative to this page; PaintSelection multiplies it by
		// zoomFactor. Holds EmptyRect when this page is outside the selected range.
		private Rectangle selectionRect;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Stroke SelectionStroke;

		private bool suppressErrors;

		// Set through SetReloadPending; the next CanRenderItem that sees newer metrics skips one
		// reload and clears this flag.
		private bool reloadPending;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		// Makes sure the scroll pane has a live painter worker, replacing a missing or finished
		// one. It then sets all four size hints to the same dimension: the pane's content size
		// plus 3 pixels, or DefaultSize times the zoom. For example, a 600 by 800 content size
		// gives 603 by 803, and a default of 600 by 800 at zoom 1.5 gives 900 by 1200, truncated
		// toward zero. The tooltip delays set at the end go to the shared ToolTipManager, so they
		// affect every component.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 29, 98, 233, 158, 175, 236, 74, 236, 97,
			236, 69, 200, 232, 76, 204, 232, 69, 232, 69,
			232, 77, 237, 160, 92, 236, 70, 237, 160, 72,
			236, 75, 236, 71, 232, 74, 244, 76, 232, 72,
			236, 94, 168, 108, 115, 168, 108, 104, 109, 114,
			104, 136, 104, 104, 141, 105, 159, 7, 104, 104,
			104, 104, 99, 159, 30, 105, 105, 105, 137, 112,
			146
		})]
		internal SwingPageView(ReportScrollPane scrollPane, RenderData data, int page)
		{
			renderer = new Graphics2DRenderer();
			renderBounds = new Rectangle();
			imageBounds = new Rectangle();
			toolTipItem = null;
			activeItem = null;
			dragArea = new Rectangle();
			dragActive = false;
			selectionShown = false;
			toolTipLocation = null;
			mouseMotionHandler = new PageMouseMotionHandler(this);
			clipArea = new Area();
			mouseHandler = new PageMouseHandler(this);
			pendingTasks = new Vector();
			imageLock = new object();
			baseImage = null;
			pageMargins = new Insets(20, 20, 20, 20);
			scaledBounds = null;
			selectionRect = EmptyRect;
			TaskQueueWorker worker = scrollPane.GetActiveWorker();
			if (worker == null || worker.isFinished())
			{
				TaskQueueWorker value = ReportScrollPane.CreatePainterWorker(scrollPane.GetReportViewer(), scrollPane.GetReportViewer());
				scrollPane.SetActiveWorker(value);
			}
			this.setName("Vpnl_SwingPageView");
			reportView = scrollPane;
			zoomFactor = scrollPane.getZoomFactor();
			renderer.setZoomFactor(zoomFactor);
			reportData = data;
			pageNumber = page;
			this.setRequestFocusEnabled(true);
			this.setFocusable(true);
			// Font scaling follows the pane's busy state at the moment of construction.
			SetDrawerEnabled(scrollPane.IsBusy());
			if (scrollPane.GetContentSize() != null)
			{
				Dimension dimension = new Dimension(scrollPane.GetContentSize().width + 3, scrollPane.GetContentSize().height + 3);
				this.setSize(dimension);
				this.setPreferredSize(dimension);
				this.setMinimumSize(dimension);
				this.setMaximumSize(dimension);
			}
			else
			{
				int num = DefaultSize.width;
				int num2 = DefaultSize.height;
				Dimension dimension2 = new Dimension(ByteCodeHelper.f2i(num * zoomFactor), ByteCodeHelper.f2i(num2 * zoomFactor));
				this.setSize(dimension2);
				this.setPreferredSize(dimension2);
				this.setMinimumSize(dimension2);
				this.setMaximumSize(dimension2);
			}
			ToolTipManager.sharedInstance().setInitialDelay(800);
			ToolTipManager.sharedInstance().setReshowDelay(1000);
		}

		[LineNumberTable(846)]
		public virtual byte[] GetData()
		{
			return pageData;
		}

		// Frees both page images and resets imageBounds to empty, so the next paint treats the
		// view as uncovered. It also removes the mouse handlers, which come back only through
		// addNotify.
		[LineNumberTable(new byte[] { 158, 217, 130, 136, 104, 136, 104, 104, 136, 108, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ClearImages()
		{
			Image image = pageImage;
			FlushImage(image);
			pageImage = null;
			image = baseImage;
			FlushImage(image);
			baseImage = null;
			imageBounds = new Rectangle();
			RemoveHandlers();
		}

		[LineNumberTable(1368)]
		internal virtual PageRenderTask GetRenderer()
		{
			return renderTask;
		}

		[LineNumberTable(1414)]
		public virtual Vector GetPendingTasks()
		{
			return pendingTasks;
		}

		[LineNumberTable(1421)]
		internal virtual Insets GetPageMargins()
		{
			return pageMargins;
		}

		[LineNumberTable(new byte[] { 158, 49, 161, 67, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetDrawerEnabled(bool b)
		{
			renderer.SetFontScaling(b);
		}

		// Runs a new PageRenderTask on the calling thread rather than on the worker, so it has
		// finished by the time this method returns. The hovered item is cleared because it came
		// from an earlier render.
		[LineNumberTable(new byte[] { 159, 14, 65, 67, 127, 1, 117, 108, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void StartLoad(bool b)
		{
			ViewerUtils.debug(new StringBuilder().append("load ").append(this).toString());
			renderTask = new PageRenderTask(renderer, this, b, false);
			renderTask.run();
			activeItem = null;
		}

		// Visibility gates StartRender. A page that becomes visible with no image first syncs its
		// zoom with the pane and then forces a render; a page that becomes hidden drops its images
		// to free memory.
		[LineNumberTable(new byte[] { 158, 170, 161, 67, 104, 100, 113, 148, 146, 170, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetVisible(bool b)
		{
			pageVisible = b;
			if (b)
			{
				if (pageImage == null && renderer != null)
				{
					if (GetReportView().getZoomFactor() != zoomFactor)
					{
						setZoomFactor(GetReportView().getZoomFactor());
					}
					StartRender(true);
				}
			}
			else
			{
				ClearImages();
			}
		}

		[LineNumberTable(541)]
		public virtual int getPage()
		{
			return pageNumber;
		}

		// When the pane has a minimum size and an image exists, computes scaledBounds so the old
		// image can be stretched until the new render arrives. The zoom ratio is applied to the
		// previous scaled size if there is one, otherwise to the image's own size. For example,
		// going from zoom 1 to 2 with a 600 by 400 image gives 1200 by 800, placed one pixel right
		// and down from imageBounds. A render is queued only if an image already exists; otherwise
		// the new zoom waits for SetVisible or paintComponent.
		[LineNumberTable(new byte[]
		{
			158, 165, 98, 108, 110, 145, 104, 167, 105, 105,
			139, 109, 141, 104, 104, byte.MaxValue, 26, 71, 137, 105,
			170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setZoomFactor(float newZoomFactor)
		{
			// The ratio is computed before the guard; equal zooms give 1 and nothing changes.
			float num = newZoomFactor / zoomFactor;
			if (zoomFactor != newZoomFactor)
			{
				if (GetReportView().GetMinSize() != null)
				{
					Image image = pageImage;
					if (image != null)
					{
						int num2;
						int num3;
						if (scaledBounds == null)
						{
							num2 = image.getWidth(null);
							num3 = image.getHeight(null);
						}
						else
						{
							num2 = scaledBounds.width;
							num3 = scaledBounds.height;
						}
						float num4 = num2 * num;
						float num5 = num3 * num;
						int width = ByteCodeHelper.f2i(num4);
						int height = ByteCodeHelper.f2i(num5);
						int num6 = imageBounds.x + 1;
						int num7 = imageBounds.y + 1;
						scaledBounds = new Rectangle(num6, num7, width, height);
					}
				}
				zoomFactor = newZoomFactor;
				Image image2 = pageImage;
				if (image2 != null)
				{
					StartRender(true);
				}
			}
		}

		// Rebuilds the displayed image from baseImage with the current selection, and only when
		// SelectionChanged reports a difference. Without baseImage the overlay is not redrawn and
		// the method only repaints.
		[LineNumberTable(new byte[]
		{
			158, 147, 66, 105, 130, 104, 104, 100, 135, 111,
			109, 109, 108, 104, 103, 136, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RefreshImage()
		{
			if (!SelectionChanged())
			{
				return;
			}
			Image image2 = baseImage;
			if (image2 != null)
			{
				UpdateSelection();
				int width = image2.getWidth(null);
				int height = image2.getHeight(null);
				// A fresh image is drawn from baseImage so the previously painted selection does
				// not remain underneath the new one.
				BufferedImage value = new BufferedImage(width, height, BufferedImage.TYPE_INT_RGB);
				Graphics2D value2 = (Graphics2D)value.getGraphics();
				value2.drawImage(image2, 0, 0, null);
				PaintSelection(value2);
				value2.dispose();
				pageImage = value;
			}
			repaint();
		}

		[LineNumberTable(1233)]
		internal virtual ReportScrollPane GetReportView()
		{
			return reportView;
		}

		// Finds which part of this page is visible in the page panel, in this component's
		// coordinates, allocates renderImage for that part and hands its graphics to the renderer.
		// The graphics are translated by the area's origin, so the renderer draws in whole-page
		// coordinates and only the covered part lands in the image.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 4, 66, 136, 104, 100, 138, 201, 103, 127, 5, 127, 5, 118, 219, 110, 113, 126, 114, 158, 105, 105, 107, 105, 100, 132, 168, byte.MaxValue, 11, 72, 227, 57, 99, 108, 102, 105, 140, 177, 110, 142, 109, 142, 150, 110, 177, 110 })]
		private void PrepareRenderImage()
		{
			Point location = this.getLocation();
			Container parent = this.getParent();
			Point point;
			if (parent != null)
			{
				point = parent.getLocation();
			}
			else
			{
				point = new Point(0, 0);
			}
			Point point2 = point;
			Rectangle visibleRect = GetReportView().GetPagePanel().getVisibleRect();
			// Example: if the panel shows y from 0 to 600 and the page sits at y 1000 inside a
			// parent at 0, y is -1000, meaning the page starts below the visible area.
			int x = visibleRect.x - (location.x + point2.x);
			Rectangle visibleRect2 = GetReportView().GetPagePanel().getVisibleRect();
			int y = visibleRect2.y - (location.y + point2.y);
			Rectangle visibleRect3 = GetReportView().GetPagePanel().getVisibleRect();
			int width = visibleRect3.width;
			Rectangle visibleRect4 = GetReportView().GetPagePanel().getVisibleRect();
			Rectangle rectangle = new Rectangle(x, y, width, visibleRect4.height);
			// The area is grown by 150 pixels on each side and cut to the content size, twice, so
			// a margin beyond the view is rendered ahead while staying inside the page. In the
			// example above, (0, -1000, 800, 600) grows to (-150, -1150, 1100, 900), which does
			// not meet content starting at 0, so the final intersection comes out with a
			// non-positive height.
			if (GetReportView().GetContentSize() != null)
			{
				rectangle.grow(150, 150);
				Rectangle r = rectangle;
				Rectangle r2 = new Rectangle(GetReportView().GetContentSize());
				Rectangle rectangle2 = r.intersection(r2);
				rectangle2.grow(150, 150);
				Rectangle r3 = rectangle2;
				Rectangle r4 = new Rectangle(GetReportView().GetContentSize());
				rectangle = r3.intersection(r4);
			}
			int width2 = rectangle.width;
			int height = rectangle.height;
			// An empty area still gets a 1 by 1 image, so the renderer always has a graphics
			// target.
			if (width2 <= 0 || height <= 0)
			{
				rectangle = new Rectangle(1, 1);
				width2 = 1;
				height = 1;
			}
			renderBounds = rectangle;
			try
			{
				renderImage = new BufferedImage(width2, height, BufferedImage.TYPE_INT_RGB);
			}
			catch (System.Exception ex)
			{
				// Only an out-of-memory error leads to a retry: the pane first releases its
				// inactive pages and requests a collection. A second failure propagates, and any
				// other exception is rethrown unchanged.
				if (ByteCodeHelper.MapException<OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
				GetReportView().ReleaseInactivePages();
				java.lang.System.gc();
				if (renderImage != null)
				{
					renderImage.flush();
				}
				renderImage = new BufferedImage(width2, height, BufferedImage.TYPE_INT_RGB);
			}
			BufferedImage bufferedImage = renderImage;
			Graphics2D gd = bufferedImage.createGraphics();
			gd.setClip(0, 0, width2, height);
			gd.setColor(Color.WHITE);
			gd.fillRect(0, 0, width2, height);
			gd.translate(-rectangle.x, -rectangle.y);
			// Graphics left from a previous render are disposed before the renderer is given the
			// new one.
			if (renderer.GetGraphics() != null)
			{
				renderer.GetGraphics().dispose();
			}
			renderer.BeginPaint(gd);
		}

		// Updates selectionRect and reports whether the overlay must be redrawn. That is the case
		// when the rectangle moved, or when the hidden state (scroll top and zoom both -2) no
		// longer matches whether a selection was last painted. For example, with both values at -2
		// and selectionShown true, the painted band must be removed, so the result is true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 141, 66, 104, 135, 131, 116, 114, 138, 142 })]
		private bool SelectionChanged()
		{
			Rectangle r = selectionRect;
			UpdateSelection();
			bool changed;
			if (GetReportView().GetScrollTop() == -2f && GetReportView().GetZoom() == -2f)
			{
				changed = selectionShown;
			}
			else
			{
				changed = !selectionShown;
			}
			return !r.equals(selectionRect) || changed;
		}

		// Chooses this page's selection from the pane's current and last page. The current page is
		// cut at the scroll top, the last page at the GetZoom value, and pages in between are
		// selected in full; -1 tells ComputeSelection to use the page margin for that edge. For
		// example, with pages 2 to 4 selected, page 3 gets (-1, -1) and page 5 gets EmptyRect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 137, 130, 109, 141, 109, 141, 115, 110, 106,
			111, 106, 111, 115, 147, 140
		})]
		private void UpdateSelection()
		{
			float num = GetReportView().GetScrollTop();
			float num2 = GetReportView().GetZoom();
			int num3 = GetReportView().GetCurrentPage();
			int num4 = GetReportView().GetLastPage();
			if (pageNumber == num3 && pageNumber == num4)
			{
				this.ComputeSelection(num, num2);
			}
			else if (pageNumber == num3)
			{
				this.ComputeSelection(num, -1f);
			}
			else if (pageNumber == num4)
			{
				this.ComputeSelection(-1f, num2);
			}
			else if (pageNumber > num3 && pageNumber < num4)
			{
				this.ComputeSelection(-1f, -1f);
			}
			else
			{
				selectionRect = EmptyRect;
			}
		}

		// Blocks the caller until this page has an image or the pane reports ready or fixed size,
		// holding imageLock except while waiting. Each pass pushes progress itself: with an empty
		// worker queue it loads data synchronously if needed and requests a render, and with
		// queued tasks on a finished worker it runs the next task on this thread. The 100 ms
		// timeout makes the loop check again even without a notify from RenderRunnable. An
		// interruption surfaces as InterruptedException from the wait.
		[LineNumberTable(new byte[]
		{
			158, 118, 66, 110, 127, 13, 114, 110, 228, 69,
			105, 168, 106, 243, 69, 146, 111, 102, 112
		})]
		[Throws(new string[] { "java.lang.InterruptedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WaitForImage()
		{
			lock (imageLock)
			{
				while (true)
				{
					if (pageImage != null || GetReportView().IsReady() || GetReportView().IsFixedSize())
					{
						break;
					}
					java.util.List queue = GetReportView().GetActiveWorker().GetTaskQueue();
					if (queue.size() == 0)
					{
						if (pageData == null)
						{
							StartLoad(false);
						}
						SetVisible(true);
					}
					else if (GetReportView().GetActiveWorker().isFinished())
					{
						RunNextTask(GetReportView().GetActiveWorker());
					}
					java.lang.Object.instancehelper_wait(imageLock, 100L);
				}
			}
		}

		// addNotify calls this before adding, so each listener stays registered only once.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 105, 162, 109, 111 })]
		internal virtual void RemoveHandlers()
		{
			this.removeMouseListener(mouseHandler);
			this.removeMouseMotionListener(mouseMotionHandler);
		}

		// Takes the head of the worker's queue, records it as the worker's current task and runs
		// it on the calling thread; an empty queue does nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 110, 66, 104, 106, 115, 142 })]
		private void RunNextTask(TaskQueueWorker worker)
		{
			java.util.List list = worker.GetTaskQueue();
			if (list.size() > 0)
			{
				worker.currentTask = (Runnable)list.remove(0);
				worker.currentTask.run();
			}
		}

		// With scaledBounds set, the old image is stretched to the zoomed size. Otherwise it is
		// drawn unscaled one pixel inside imageBounds, clear of the border line at 0.
		[LineNumberTable(new byte[]
		{
			158, 229, 162, 104, 132, byte.MaxValue, 29, 69, 111, 143,
			140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawPageImage(Graphics g, Image i)
		{
			Rectangle rectangle = scaledBounds;
			if (rectangle != null)
			{
				g.drawImage(i, rectangle.x + imageBounds.x, rectangle.y + imageBounds.y, rectangle.width, rectangle.height, this);
				return;
			}
			int num = imageBounds.x + 1;
			int num2 = imageBounds.y + 1;
			g.drawImage(i, num, num2, this);
		}

		// Draws the outline plus one-pixel strips along the right and bottom edges; the strips
		// fall in the extra pixels the constructor adds to the content size.
		[LineNumberTable(new byte[] { 158, 232, 162, 108, 127, 4, 127, 2, 127, 4 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawBorder(Graphics g)
		{
			g.setColor(BorderColor);
			g.drawRect(0, 0, this.getSize().width - 2, this.getSize().height - 2);
			g.drawRect(this.getSize().width - 2, 1, 1, this.getSize().height);
			g.drawRect(1, this.getSize().height - 2, this.getSize().width, 1);
		}

		// Queues a render only when the page is visible, has a render task and data, and either
		// the caller forces it or no image exists yet. Storing the new runnable in renderRunnable
		// makes earlier queued ones return without work. A missing or finished worker is replaced
		// first, and the replacement keeps the old worker's owner component when there was one.
		[LineNumberTable(new byte[]
		{
			158, 191, 65, 67, 127, 3, 108, 173, 127, 1,
			159, 13, 185
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void StartRender(bool b)
		{
			if (pageVisible && renderTask != null && pageData != null && (b || pageImage == null))
			{
				renderRunnable = new RenderRunnable(this);
				if (GetReportView().GetActiveWorker() == null || GetReportView().GetActiveWorker().isFinished())
				{
					if (GetReportView().GetActiveWorker() == null)
					{
						GetReportView().SetActiveWorker(ReportScrollPane.CreatePainterWorker(GetReportView().GetReportViewer(), GetReportView().GetReportViewer()));
					}
					else
					{
						GetReportView().SetActiveWorker(ReportScrollPane.CreatePainterWorker(GetReportView().GetReportViewer(), GetReportView().GetActiveWorker().ownerComponent));
					}
				}
				GetReportView().GetActiveWorker().Enqueue(renderRunnable);
			}
		}

		// Dispatches on the item's link type. Type 1 opens its URL through the viewer context and
		// reports any Java exception through showError. Type 2 stores the SubReport text from
		// index 8 on as this report's "reorder" property and reloads it. Type 0 opens a copy of
		// the report data, set up for the item's SubReport and titled by its Bookmark, in a new
		// report view. Types 0 and 2 both report an error when no copy of the data is available,
		// and any other type does nothing.
		[LineNumberTable(new byte[] { 158, 212, 98, 253, 69, 109, 104, 191, 16, 6, 98, 136, 166, 110, 101, 123, 130, 138, 125, 238, 69, 147, 115, 110, 115, 217 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExecuteItemAction(PageClip item)
		{
			switch (item.LinkType)
			{
			case 1:
				try
				{
					SwingReportView swingReportView = GetReportView().GetReportViewer();
					SwingReportViewer swingReportViewer = swingReportView.GetSwingViewer();
					swingReportViewer.getViewerContext().showUrl(item.Url.toExternalForm(), null);
				}
				catch (System.Exception ex)
				{
					java.lang.Exception th = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (th == null)
					{
						throw;
					}
					showError(th);
				}
				break;
			case 0:
			case 2:
			{
				RenderData renderData = reportData.getCopy();
				if (renderData == null)
				{
					GetReportView().showError(new java.lang.Exception(cytanor.viewer.i18n.Messages.getMsg("error.link_not_available_in_offline")));
					break;
				}
				if (item.LinkType == 2)
				{
					reportData.setReportProperty("reorder", item.SubReport.Substring(8));
					GetReportView().reload();
					break;
				}
				// The copy's "subreport" property is removed so it carries only the on-demand
				// value set next.
				renderData.getProperties().remove("subreport");
				renderData.setReportProperty("subreport_ondemand", item.SubReport);
				renderData.setReportTitle(item.Bookmark);
				if (GetReportView().GetReportViewer().GetSwingViewer() != null)
				{
					GetReportView().GetReportViewer().GetSwingViewer().addNewReportView(renderData);
				}
				break;
			}
			}
		}

		// Builds selectionRect in unzoomed pixels relative to this page. A top or bottom of -1
		// falls back to a margin divided by 15; the default bottom is the minimum page height
		// minus the bottom margin over 15. Both edges are then shifted up by imageBounds.y divided
		// by the zoom. Horizontally the rectangle spans the minimum page width minus, on each
		// side, the larger of the margin and one zoomed pixel. For example, at zoom 1 with
		// imageBounds at 0, margins of 300 and a minimum width of 600 give x 20 and width 560.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 156, 162, 104, 104, 104, 104, 137, 121, 127, 13, 123, 123, 216, 127, 0, 222, 110, 106, 127, 2, 142, 116 })]
		private void ComputeSelection(float f1, float f2)
		{
			Insets insets = GetPageMargins();
			int top = insets.top;
			int bottom = insets.bottom;
			int right = insets.right;
			int left = insets.left;
			float num = f1 != -1f ? f1 : top / 15f;
			float num2 = f2 != -1f ? f2 : GetReportView().GetMinSize().height - bottom / 15f;
			float num3 = num - imageBounds.y / zoomFactor;
			float num4 = num2 - imageBounds.y / zoomFactor;
			float num5 = -(imageBounds.x / zoomFactor);
			float num6 = java.lang.Math.max(left / 15f, 1f / zoomFactor);
			float num7 = java.lang.Math.max(right / 15f, 1f / zoomFactor);
			int x = ByteCodeHelper.f2i(num6 + num5);
			int y = ByteCodeHelper.f2i(num3);
			int width = ByteCodeHelper.f2i(GetReportView().GetMinSize().width - num7 - num6);
			int height = ByteCodeHelper.f2i(num4 - num3);
			selectionRect = new Rectangle(x, y, width, height);
		}

		// Fills the pane's page area shape for this page, given in page units, by scaling the
		// graphics by one fifteenth, then restores the old transform so later drawing is
		// unaffected.
		[LineNumberTable(new byte[] { 158, 224, 162, 140, 168, 121, 104, 120, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PaintPageArea(Graphics2D gd)
		{
			gd.setColor(PageAreaColor);
			AffineTransform transform = gd.getTransform();
			AffineTransform scaleInstance = AffineTransform.getScaleInstance(1.0 / 15.0, 1.0 / 15.0);
			gd.transform(scaleInstance);
			gd.fill(reportView.GetPageArea(getPage()));
			gd.setTransform(transform);
		}

		[LineNumberTable(new byte[] { 158, 219, 66, 100, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FlushImage(Image i)
		{
			if (i != null)
			{
				i.flush();
			}
		}

		// Records in selectionShown whether a selection is drawn, which SelectionChanged compares
		// later. When shown, it darkens everything outside the zoomed selection across the content
		// size (or the component bounds if the pane has none) and outlines the selection with the
		// 2 pixel red stroke. The stroke is left changed, and both callers dispose the graphics
		// right afterwards.
		[LineNumberTable(new byte[] { 158, 130, 66, 117, 123, 172, 108, 121, 127, 9, 146, 154, 104, 104, 140, 108, 136, 110, 226, 81 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PaintSelection(Graphics2D gd)
		{
			selectionShown = GetReportView().GetScrollTop() != -2f && GetReportView().GetZoom() != -2f;
			if (selectionShown)
			{
				gd.setColor(OutsideSelectionColor);
				Rectangle r;
				if (GetReportView().GetContentSize() != null)
				{
					r = new Rectangle(GetReportView().GetContentSize());
				}
				else
				{
					r = new Rectangle(this.getBounds());
				}
				Area area = new Area(r);
				Area selection = new Area(selectionRect);
				AffineTransform t = AffineTransform.getScaleInstance(zoomFactor, zoomFactor);
				selection.transform(t);
				area.subtract(selection);
				gd.fill(area);
				gd.setColor(SelectionBorderColor);
				gd.setStroke(SelectionStroke);
				gd.draw(selection);
			}
		}

		[LineNumberTable(new byte[] { 159, 11, 66, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void showError(System.Exception th)
		{
			GetReportView().showError(th);
		}

		// Marking toolTipShown stops mouseMoved from moving the stored location while the tip is
		// up. A null location lets Swing place the tooltip itself.
		[LineNumberTable(new byte[] { 159, 18, 162, 105, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Point getToolTipLocation(MouseEvent e)
		{
			if (this.getToolTipText() != null)
			{
				toolTipShown = true;
			}
			return toolTipLocation;
		}

		[LineNumberTable(533)]
		public virtual RenderData getReportData()
		{
			return reportData;
		}

		// On every paint, notifies property change listeners registered on the default toolkit
		// under "VIEWER_PAGE_VIEW" with the current zoom. It then fills the clip with the
		// background and the page, inset by one pixel, with white. Next it draws the finished
		// image with the page area overlay, or a centered not-found icon when there is no data and
		// the pane is ready or fixed size. Painting also queues a render when the clip, grown by
		// 150 pixels and cut to the content size, is not inside imageBounds, for instance after
		// scrolling past the area rendered ahead.
		[LineNumberTable(new byte[] { 158, 244, 130, 113, 104, 63, 11, 199, 108, 114, 108, 127, 4, 108, 104, 145, 110, 153, 136, 234, 69, 112, 232, 70, 169, 101, 138, 111, 127, 4, 127, 4, 60, 167, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void paintComponent(Graphics g)
		{
			PropertyChangeListener[] propertyChangeListeners = Toolkit.getDefaultToolkit().getPropertyChangeListeners("VIEWER_PAGE_VIEW");
			for (int i = 0; i < propertyChangeListeners.Length; i++)
			{
				PropertyChangeListener propertyChangeListener = propertyChangeListeners[i];
				object source = this;
				string propertyName = "VIEWER_PAGE_VIEW";
				java.lang.Float value = java.lang.Float.valueOf(GetReportView().getZoomFactor());
				propertyChangeListener.propertyChange(new PropertyChangeEvent(source, propertyName, null, value));
			}
			g.setColor(BackgroundColor);
			Graphics2D gd = (Graphics2D)g;
			Shape clip = g.getClip();
			gd.fill(clip);
			g.setColor(PageColor);
			int width = this.getSize().width - 2;
			int height = this.getSize().height - 2;
			g.fillRect(1, 1, width, height);
			if (renderTask != null)
			{
				Rectangle clipBounds = g.getClipBounds();
				clipBounds.grow(150, 150);
				Rectangle rectangle;
				if (GetReportView().GetContentSize() != null)
				{
					Dimension r = GetReportView().GetContentSize();
					rectangle = new Rectangle(r);
				}
				else
				{
					rectangle = this.getBounds();
				}
				Rectangle r2 = rectangle;
				Rectangle r3 = clipBounds.intersection(r2);
				if (!imageBounds.contains(r3))
				{
					StartRender(true);
				}
			}
			Image image = pageImage;
			if (image != null)
			{
				DrawPageImage(g, image);
				PaintPageArea(gd);
			}
			else
			{
				if (pageData == null && (reportView.IsReady() || reportView.IsFixedSize()))
				{
					g.drawImage(NotFoundImage, this.getSize().width / 2 - NotFoundImage.getWidth(this) / 2, this.getSize().height / 2 - NotFoundImage.getHeight(this) / 2, this);
				}
			}
			DrawBorder(g);
		}

		[LineNumberTable(789)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("Page #").append(pageNumber).toString();
		}

		// Parses the bytes with a TokenReader before keeping them, so pageData is set only if
		// parsing returns normally; the old data is dropped first either way. Null input leaves
		// the page without data, and StartRender then skips it.
		[LineNumberTable(new byte[] { 158, 199, 162, 137, 136, 100, 103, 104, 167, 136, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void LoadData(byte[] barr)
		{
			if (pageData != null)
			{
				pageData = null;
			}
			if (barr != null)
			{
				TokenReader value = new TokenReader();
				value.data = barr;
				value.readTokens();
				pageData = barr;
				StartRender(true);
			}
		}

		[LineNumberTable(854)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CanRenderElement(ViewerSettings settings)
		{
			return GetReportView().ApplyRenderState(settings);
		}

		// Called with layout metrics: takes the page number from them, copies four metric values
		// into the margins, and resizes every page to the summed width and height divided by 15.
		// For example, values of 8400, 300 and 300 give a width of 600 pixels. It then allocates
		// the render image for the visible area. When the metrics carry a newer value than the
		// pane's last update ticks, the pane reloads (unless a pending reload was flagged, which
		// is consumed instead), refreshes its group tree and records that value. It always returns
		// true.
		[LineNumberTable(new byte[] { 158, 182, 66, 104, 109, 104, 109, 109, 109, 109, 127, 4, 127, 4, 105, 109, 103, 116, 105, 142, 136, 109, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CanRenderItem(LayoutMetrics metrics)
		{
			layoutMetrics = metrics;
			pageNumber = metrics.GetCode();
			Insets insets = GetPageMargins();
			insets.right = metrics.GetMargin();
			insets.left = metrics.GetRight();
			insets.top = metrics.GetBottom();
			insets.bottom = metrics.GetSpacing();
			int width = ByteCodeHelper.f2i((metrics.GetLeft() + metrics.GetRight() + metrics.GetMargin()) / 15f);
			int height = ByteCodeHelper.f2i((metrics.GetTop() + metrics.GetBottom() + metrics.GetSpacing()) / 15f);
			Dimension pageSize = new Dimension(width, height);
			GetReportView().ResizePages(pageSize);
			PrepareRenderImage();
			if (GetReportView().GetLastUpdateTicks() < metrics.GetSize())
			{
				if (!reloadPending)
				{
					GetReportView().reload();
				}
				else
				{
					reloadPending = false;
				}
				GetReportView().RefreshGroupTree(true);
				GetReportView().SetTimestamp(metrics.GetSize());
			}
			return true;
		}

		[LineNumberTable(895)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasMorePages()
		{
			return reportView.IsZoomInProgress();
		}

		[LineNumberTable(new byte[] { 158, 172, 66, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetPrompts(PromptData[] prompts)
		{
			GetReportView().ShowPrompts(prompts);
		}

		// AWT keeps duplicate registrations, so handlers are removed before being added; otherwise
		// a page added to a container again would get every event twice.
		[LineNumberTable(new byte[] { 158, 107, 98, 103, 109, 109, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addNotify()
		{
			RemoveHandlers();
			this.addMouseListener(mouseHandler);
			this.addMouseMotionListener(mouseMotionHandler);
			base.addNotify();
		}

		// Handlers stay attached when the pane is exportable.
		[LineNumberTable(new byte[] { 158, 102, 98, 110, 135, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeNotify()
		{
			if (!GetReportView().IsExportable())
			{
				RemoveHandlers();
			}
			base.removeNotify();
		}

		// Every key event goes to the pane, and the base class's key processing is skipped.
		[LineNumberTable(new byte[] { 158, 99, 98, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void processKeyEvent(KeyEvent e)
		{
			GetReportView().HandleKeyEvent(e);
		}

		[LineNumberTable(1206)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.awt.Font GetFont(int i1, int i2)
		{
			return ViewerUtils.GetFont(GetReportView().GetRenderedPages(), i1, i2, reportData);
		}

		// Orders by the difference of page numbers; for example, page 3 against page 5 gives -2.
		// Any object that is not a page view gives -1.
		[LineNumberTable(new byte[] { 158, 93, 66, 105, 131, 104 })]
		public virtual int compareTo(object obj)
		{
			if (!(obj is SwingPageView))
			{
				return -1;
			}
			SwingPageView other = (SwingPageView)obj;
			return pageNumber - other.pageNumber;
		}

		[LineNumberTable(1354)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Cursor getCursor()
		{
			return reportView.getCursor();
		}

		[LineNumberTable(new byte[] { 158, 58, 129, 67, 104 })]
		internal virtual void SetReloadPending(bool b)
		{
			reloadPending = b;
		}

		// When no metrics have arrived yet, blocks in WaitForImage until a render completes; an
		// interruption is only logged, so the result can still be null.
		[LineNumberTable(new byte[] { 158, 54, 66, 137, 185, 3, 98, 167 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual LayoutMetrics GetPageInfo()
		{
			if (layoutMetrics == null)
			{
				try
				{
					WaitForImage();
				}
				catch (InterruptedException ex)
				{
					ViewerUtils.printStackTrace(ex);
				}
			}
			return layoutMetrics;
		}

		// Clears the pane's rendered-page collection; nothing here repaints.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 51, 162, 115 })]
		public virtual void Refresh()
		{
			GetReportView().GetRenderedPages().clear();
		}

		// Shared by all pages: PageAreaColor is black at 30 percent opacity, OutsideSelectionColor
		// is dark grey with alpha 64 of 255, and the not-found icon is loaded once.
		[LineNumberTable(new byte[]
		{
			159, 130, 103, byte.MaxValue, 0, 78, 115, 107, 107, 107,
			235, 98, 237, 99, 245, 160, 246, 235, 103, 235, 77
		})]
		static SwingPageView()
		{
			PageAreaColor = new java.awt.Color(0f, 0f, 0f, 0.3f);
			OutsideSelectionColor = new java.awt.Color(15, 15, 15, 64);
			BackgroundColor = Color.LIGHT_GRAY;
			PageColor = Color.WHITE;
			BorderColor = Color.BLACK;
			SelectionBorderColor = Color.RED;
			HandCursor = new Cursor(Cursor.HAND_CURSOR);
			NotFoundImage = ViewerUtils.getImageIcon("notfound.gif").getImage();
			DefaultSize = ReportScrollPane.DefaultPageSize;
			EmptyRect = new Rectangle();
			SelectionStroke = new BasicStroke(2f);
		}

		// Lets .NET comparisons, such as sorting, use the same page-number order.
		[HideFromJava]
		int System.IComparable.CompareTo(object obj)
		{
			return this.compareTo(obj);
		}

		// Deserialization constructor for the serializable type; it passes everything to the base
		// constructor and sets no fields itself.
		[HideFromJava]
		protected SwingPageView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// Handles clicks on a page. Popup triggers go to the pane's handler, and other buttons
		// besides the left one are ignored. A left press records the point in pane coordinates and
		// starts scroll mode; a left release close to that point runs the hovered link or the drag
		// action.
		internal class PageMouseHandler : MouseAdapter
		{
			/// <summary>
			/// Press position in pane coordinates, compared with the release position to tell a
			/// click from a drag.
			/// </summary>
			private Point2D.Double pressPoint;

			internal SwingPageView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 66, 98, 112 })]
			internal PageMouseHandler(SwingPageView owner)
			{
				this.owner = owner;
				pressPoint = null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 65, 98, 110, 110, 150, 106 })]
			public override void mouseExited(MouseEvent e)
			{
				if (owner.activeItem != null)
				{
					owner.activeItem = null;
					owner.reportView.setCursor(Cursor.getDefaultCursor());
				}
				base.mouseExited(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 63, 130, 105, 124, 109, 109, 116, 177, 108, 127, 0, 127, 38, 159, 19, 127, 2, 127, 2, 148 })]
			public override void mousePressed(MouseEvent e)
			{
				// Both press and release check for popup triggers, because platforms report them
				// on either event.
				if (e.isPopupTrigger())
				{
					owner.reportView.GetMouseHandler().mousePressed(e);
					return;
				}
				if (e.getButton() != MouseEvent.BUTTON1)
				{
					return;
				}
				owner.requestFocusInWindow();
				// In mouse action mode 2, every left press clears the pane's pages.
				if (owner.GetReportView().GetMouseActionMode() == 2)
				{
					owner.GetReportView().ClearPages();
				}
				owner.invalidate();
				// The point is converted by adding this page's location, its parent's location and
				// the page panel offset, the same sum mouseReleased uses, so both positions are
				// comparable.
				int x = owner.getLocation().x + e.getX() + owner.getParent().getLocation().x + owner.GetReportView().GetPagePanel().getX();
				int y = owner.getLocation().y + e.getY() + owner.getParent().getLocation().y + owner.GetReportView().GetPagePanel().getY();
				pressPoint = new Point2D.Double(x, y);
				owner.GetReportView().SetScrollOriginX(ByteCodeHelper.d2i(pressPoint.x));
				owner.GetReportView().SetScrollOriginY(ByteCodeHelper.d2i(pressPoint.y));
				owner.GetReportView().SetScrollMode(true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 57, 66, 105, 124, 109, 126, 126, 127, 9, 125, 127, 14, 120, 110, 151, 110, byte.MaxValue, 23, 69, 114, 114, 153 })]
			public override void mouseReleased(MouseEvent e)
			{
				if (e.isPopupTrigger())
				{
					owner.reportView.GetMouseHandler().mouseReleased(e);
					return;
				}
				if (e.getButton() != MouseEvent.BUTTON1)
				{
					return;
				}
				// Example: a release 4 pixels from the press counts as a click and runs the
				// action; one 10 pixels away does nothing here.
				if (owner.activeItem != null || owner.dragActive)
				{
					Point p = new Point(e.getX() + owner.getLocation().x + owner.getParent().getLocation().x + owner.GetReportView().GetPagePanel().getX(), e.getY() + owner.getLocation().y + owner.getParent().getLocation().y + owner.GetReportView().GetPagePanel().getY());
					if (p.distance(pressPoint) < 6d)
					{
						if (owner.activeItem != null)
						{
							owner.ExecuteItemAction(owner.activeItem);
						}
						if (owner.dragActive)
						{
							owner.GetReportView().GetReportViewer().GetSwingViewer().AddReportFromData(owner.GetReportView().GetLayout(), owner.reportData);
						}
					}
				}
				// The scroll origin is reset and the pane's handler receives every left release,
				// pairing it with the press.
				owner.GetReportView().SetScrollOriginX(0);
				owner.GetReportView().SetScrollOriginY(0);
				owner.GetReportView().GetMouseHandler().mouseReleased(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 51, 130, 127, 4 })]
			public override void mouseEntered(MouseEvent e)
			{
				owner.reportView.setCursor(owner.reportView.GetViewerCursor());
			}
		}

		// Tracks the pointer over a page to drive tooltips, link cursors and status text, and
		// forwards drags to the pane.
		internal class PageMouseMotionHandler : MouseMotionAdapter
		{
			internal SwingPageView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(207)]
			internal PageMouseMotionHandler(SwingPageView owner)
			{
				this.owner = owner;
			}

			[LineNumberTable(new byte[]
			{
				159, 89, 130, 152, 114, 109, 99, 113, 111, 127,
				53, 112, 143, 142, 115, 149, 99, 227, 52, 234, 80, 100,
				109, 110, 110, 144, 188, 182, 164, 121, 115, 110, 110, 116,
				113, 127, 20, 111, 100, 118, 106, 152, 106, 250, 54, 236,
				79, 110, 127, 2, 178, 113, 127, 13, 110, 122, 101, 127,
				2, 142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseMoved(MouseEvent e)
			{
				// Tooltip items are hit-tested in page units, the pixel position times 15 divided
				// by the zoom; for example, (100, 50) at zoom 2 gives (750, 375). The list is
				// walked from the end, so the last matching item wins.
				lock (owner.renderer.GetPendingItems())
				{
					ArrayList items = owner.renderer.GetPendingItems();
					if (items.size() > 0)
					{
						bool found = false;
						for (int i = items.size() - 1; i >= 0; i--)
						{
							PageClip item = (PageClip)items.get(i);
							int pageX = ByteCodeHelper.f2i(e.getX() * 15f / owner.GetReportView().getZoomFactor());
							int pageY = ByteCodeHelper.f2i(e.getY() * 15f / owner.GetReportView().getZoomFactor());
							if (item.contains(pageX, pageY))
							{
								if (owner.toolTipItem != item)
								{
									owner.toolTipItem = item;
								}
								// Once a tooltip is showing, its location stays fixed and does not
								// follow the pointer; before that it sits 15 pixels down and right
								// of the pointer.
								if (!owner.toolTipShown)
								{
									owner.toolTipLocation = e.getPoint();
									owner.toolTipLocation.translate(15, 15);
								}
								found = true;
								break;
							}
						}
						// When the pointer leaves every item, the tooltip text, location and item
						// are cleared, and toolTipShown is reset so the next tip is placed afresh.
						if (!found)
						{
							owner.setToolTipText(null);
							owner.toolTipLocation = null;
							owner.toolTipShown = false;
							owner.toolTipItem = null;
						}
						else
						{
							owner.setToolTipText(owner.toolTipItem.ToolTip);
						}
					}
				}
				bool overLink = false;
				// Link items are tested with the pixel position times 15 and no division by the
				// zoom, unlike the tooltip items. The active item is cleared on each move and set
				// to the last matching link, which also sets the hand cursor and shows the link's
				// tooltip as status text.
				lock (owner.renderer.GetScaledItems())
				{
					ArrayList items = owner.renderer.GetScaledItems();
					if (items.size() > 0)
					{
						owner.activeItem = null;
						for (int i = items.size() - 1; i >= 0; i--)
						{
							PageClip targetLink = (PageClip)items.get(i);
							if (targetLink.contains(ByteCodeHelper.f2i(e.getX() * 15f), ByteCodeHelper.f2i(e.getY() * 15f)))
							{
								owner.activeItem = targetLink;
								overLink = true;
								owner.reportView.setCursor(HandCursor);
								if (targetLink.Url != null)
								{
									owner.GetReportView().SetStatusText(targetLink.ToolTip);
								}
								if (targetLink.SubReport != null)
								{
									owner.GetReportView().SetStatusText(targetLink.ToolTip);
								}
								break;
							}
						}
						if (owner.activeItem == null)
						{
							owner.reportView.setCursor(owner.reportView.GetViewerCursor());
							owner.GetReportView().SetStatusText(null);
						}
					}
				}
				// When the pointer is over neither the drag area nor a link, the viewer cursor is
				// restored and dragActive is cleared.
				if (owner.dragArea.contains(e.getX(), e.getY()) && owner.toolTipItem == null)
				{
					owner.dragActive = true;
					owner.reportView.setCursor(Cursor.getPredefinedCursor(Cursor.HAND_CURSOR));
				}
				else if (!overLink)
				{
					owner.reportView.setCursor(owner.reportView.GetViewerCursor());
					owner.dragActive = false;
				}
			}

			/// <summary>
			/// Rebuilds the event with its coordinates shifted by this page's and its parent's
			/// locations, then hands it to the pane's motion handler.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 71, 98, 119, 127, 8, 119, 103, 127, 12,
				159, 0, 121
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseDragged(MouseEvent e)
			{
				Point offset = new Point(owner.getLocation().x + owner.getParent().getLocation().x, owner.getLocation().y + owner.getParent().getLocation().y);
				MouseEvent translated = new MouseEvent((Component)e.getSource(), e.getID(), e.getWhen(), e.getModifiers(), e.getX() + offset.x, e.getY() + offset.y, e.getClickCount(), e.isPopupTrigger());
				owner.GetReportView().GetMouseMotionHandler().mouseDragged(translated);
			}
		}

		// Queued by StartRender and run by the pane's worker: it applies the page data through the
		// render task and installs the resulting image.
		internal class RenderRunnable : java.lang.Object, Runnable
		{
			internal SwingPageView owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1240)]
			internal RenderRunnable(SwingPageView owner)
			{
				this.owner = owner;
			}

			[LineNumberTable(new byte[]
			{
				158, 86, 98, 146, 127, 2, 252, 97, 109, 135,
				99, 109, 141, 123, 114, 108, 103, byte.MaxValue, 9, 72, byte.MaxValue, 15,
				57, 99, 100, 113, 102, 103, 191, 6, 120, 110, 108, 110,
				110, 104, 103, 159, 6, 120, 110, 127, 1, 118, 145, 140,
				116, 113, byte.MaxValue, 52, 77, 227, 53, 99, 110, 104, 112, 223,
				4, 110, 178
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				try
				{
					// Only the runnable most recently stored by StartRender renders; older queued
					// ones return here.
					if (owner.renderRunnable != this)
					{
						return;
					}
					owner.renderer.setZoomFactor(owner.GetReportView().getZoomFactor());
					owner.GetRenderer().ApplyData(owner.pageData);
					BufferedImage bufferedImage = owner.renderImage;
					if (bufferedImage != null)
					{
						Image value = owner.baseImage;
						owner.FlushImage(value);
						// A copy without the selection goes to baseImage for RefreshImage. On
						// out-of-memory, inactive pages are released and baseImage ends up null,
						// so later selection changes only repaint; other errors reach the outer
						// handler.
						try
						{
							value = new BufferedImage(bufferedImage.getWidth(null), bufferedImage.getHeight(null), BufferedImage.TYPE_INT_RGB);
							Graphics2D copyGraphics = (Graphics2D)value.getGraphics();
							copyGraphics.drawImage(bufferedImage, 0, 0, null);
							copyGraphics.dispose();
							owner.baseImage = value;
						}
						catch (System.Exception ex)
						{
							if (ByteCodeHelper.MapException<OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
							if (value != null)
							{
								owner.GetReportView().ReleaseInactivePages();
								java.lang.System.gc();
								value.flush();
								owner.baseImage = null;
							}
						}
						// The finished image becomes pageImage with the selection painted into it.
						// renderImage is then cleared, so the next render needs a new
						// PrepareRenderImage.
						owner.imageBounds = owner.renderBounds;
						owner.pageImage = bufferedImage;
						owner.UpdateSelection();
						Graphics2D gd = (Graphics2D)bufferedImage.getGraphics();
						owner.PaintSelection(gd);
						gd.dispose();
						bufferedImage.flush();
						owner.renderImage = null;
					}
					owner.imageBounds = owner.renderBounds;
					// Clearing scaledBounds ends the stretching used since the zoom change,
					// because the new image already matches the zoom.
					owner.scaledBounds = null;
					if (owner.renderer != null && owner.renderer.GetGraphics() != null)
					{
						owner.renderer.GetGraphics().dispose();
						owner.renderer.Detach();
					}
					owner.repaint();
					// Waiters in WaitForImage are woken under the same lock they wait on.
					lock (owner.imageLock)
					{
						java.lang.Object.instancehelper_notify(owner.imageLock);
					}
				}
				catch (System.Exception ex)
				{
					// Any failure is shown unless errors are suppressed, wrapped in a protocol
					// warning when ViewerUtils reports the outdated flag. The pane is then put
					// into loading state.
					System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (!owner.suppressErrors)
					{
						if (ViewerUtils.GetOutdatedFlag())
						{
							error = new ViewerException(new StringBuilder().append("The report seems to use a newer version of the Viewer protocol (version ").append(ViewerUtils.getProtocolVersion()).append("), this may cause problems...").toString(), error);
						}
						owner.showError(error);
						owner.GetReportView().SetLoading(true);
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1344)]
			public override string toString()
			{
				return new StringBuilder().append("RenderRunnable for page #").append(owner.pageNumber).toString();
			}
		}
	}
}
