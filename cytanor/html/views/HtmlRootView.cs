/*
 * Serves as the root of a CSS box-view tree shown in a Swing editor pane. It owns the
 * RenderContext shared by the tree and fits its width to the container's visible area. It runs
 * pre-layout, width and layout passes under one shared lock, then reports size changes to the
 * parent view on the event dispatch thread. Document events, resizes and changes in font rendering
 * all end in initLayout. Caret geometry is cached in nativeModelToView and refreshed through the
 * updateCaret flag. Vertical caret moves are resolved by scanning the neighbouring visual row for
 * the position closest to the caret's x.
 */
#pragma warning disable 1591, 108, 109
using cytanor.html.views;
using cytanor.html.views.form;
using java.awt;
using java.awt.geom;
using java.text;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
namespace cytanor.html.views
{
	public class HtmlRootView : cytanor.html.views.BlockView, java.lang.Cloneable.__Interface
	{
		/// <summary>
		/// Set when the whole subtree must be rebuilt by detaching and reattaching through
		/// setParent; checkReBuild consumes it.
		/// </summary>
		private bool mustRebuild;

		/// <summary>
		/// True once a pre-layout pass has run since the last detach; setSize and paint use it to
		/// decide whether pre-layout must run or be redone.
		/// </summary>
		private bool initiated;

		/// <summary>
		/// True after a width or full layout pass; paint draws nothing from the tree until this is
		/// set.
		/// </summary>
		private bool layouted;

		/// <summary>
		/// Last size reported to the parent. Comparing against it decides whether a resize or
		/// preferenceChanged notification is needed.
		/// </summary>
		private float oldWidth;

		private float oldHeight;

		/// <summary>
		/// Deadline in milliseconds for a debounced forced layout; ForcedLayoutRunner sleeps until
		/// the clock passes it.
		/// </summary>
		private long nextLayout;

		/// <summary>
		/// Cached caret shape for lastCursorPos and lastCursorBias, reused by nativeModelToView
		/// until updateCaret is set. lastCursorPos starts at int.MaxValue, so the first lookup that
		/// finds no shape searches backwards.
		/// </summary>
		private java.awt.Shape lastCursor;

		private int lastCursorPos;

		private javax.swing.text.Position.Bias lastCursorBias;

		/// <summary>
		/// Set after layout and document changes so the next modelToView recomputes the cached
		/// caret shape instead of reusing it.
		/// </summary>
		private bool updateCaret;

		/// <summary>
		/// Monitor held during document updates, pre-layout, width and full layout passes, and
		/// rebuilds.
		/// </summary>
		private string update_sync_lock;

		/// <summary>
		/// initLayout stops after pre-layout until setSize has supplied a real size and set this.
		/// </summary>
		private bool widthSet;

		/// <summary>
		/// Insets of the container from the last setSize; paint offsets the painted area by their
		/// left and top.
		/// </summary>
		private java.awt.Insets containerInsets;

		public const int IMAGE_LOAD_TIMEOUT = 30000;

		private cytanor.html.views.RenderContext renderContext;

		/// <summary>
		/// layoutRunning and layoutThread are set around each layout pass, letting other threads
		/// wait in blockOnLayoutRunning while the layout thread itself passes through.
		/// </summary>
		private bool layoutRunning;

		private java.lang.Thread layoutThread;

		/// <summary>
		/// Bounds produced by the last full layout; once a layout has run it is never null, and the
		/// span getters prefer it over the outer size.
		/// </summary>
		private java.awt.Rectangle span;

		/// <summary>
		/// Guards against starting a second ForcedLayoutRunner while one is still waiting or
		/// queued.
		/// </summary>
		private bool isForcedReloadPending;

		/// <summary>
		/// When true, checkPublishException rethrows caught failures instead of letting the caller
		/// log them.
		/// </summary>
		private bool throwAsRuntime;

		/// <summary>
		/// Extra painters drawn over the content on every paint call, created lazily on the first
		/// add.
		/// </summary>
		private java.util.List overlayPainters;

		/// <summary>
		/// The RenderContext gets the element's document (null when the element is null), a fresh
		/// form registry and the supplied font factory.
		/// </summary>
		public HtmlRootView(javax.swing.text.Element elem, cytanor.html.ViewPainter painter, cytanor.html.SolrivikHtmlFontFactory fontFactory) : base(elem, painter)
		{
			this.mustRebuild = true;
			this.initiated = false;
			this.layouted = false;
			this.lastCursorPos = 2147483647;
			this.updateCaret = false;
			this.update_sync_lock = "updateSync";
			this.containerInsets = new java.awt.Insets(0, 0, 0, 0);
			this.isForcedReloadPending = false;
			this.throwAsRuntime = false;
			this.renderContext = new cytanor.html.views.RenderContext((elem == null) ? null : elem.getDocument(), new cytanor.html.views.form.FormRegistry(), fontFactory);
		}

		public override cytanor.html.views.RenderContext getRenderContext()
		{
			return this.renderContext;
		}

		/// <summary>
		/// Returns at once when no layout is running or when called from the layout thread itself,
		/// which would otherwise wait on its own work. Otherwise it polls every 10 ms for at most
		/// 1000 tries, roughly ten seconds, and gives up silently on timeout or interrupt.
		/// </summary>
		public virtual void blockOnLayoutRunning()
		{
			if (this.layoutThread == java.lang.Thread.currentThread() || !this.layoutRunning)
			{
				return;
			}
			int tries = 1000;
			while (this.layoutRunning && tries > 0)
			{
				tries--;
				try
				{
					java.lang.Thread.sleep(10L);
				}
				catch (java.lang.InterruptedException)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Runs the layout pipeline under the update lock: optional pre-layout, then the width
		/// pass, then the full layout. The document revision and site count are captured first so a
		/// failure caused by a concurrent document change can be told apart from a genuine one.
		/// </summary>
		private void initLayout(bool doPreLayout, bool forceLayout)
		{
			lock (this.update_sync_lock)
			{
				cytanor.html.CssDocument cssDocument = this.getCssDocument();
				int revision = cssDocument.getRevision();
				int siteCount = cssDocument.getSiteCount();
				try
				{
					// Pre-layout runs when the caller asks for it or when this view's status is 2,
					// which setParent and resetAllStatus assign.
					if (this.getStatus() == 2 || doPreLayout)
					{
						this.performPreLayout();
						this.initiated = true;
					}
					// Before setSize has run there is no usable width, so only pre-layout can
					// happen.
					if (!this.widthSet)
					{
						return;
					}
					this.performLayoutWidth();
					this.span = this.performLayout(forceLayout);
					// The layout may have moved text, so the cached caret shape must be
					// recomputed.
					this.updateCaret = true;
					int outerWidth = this.getOuterWidth();
					int outerHeight = this.getOuterHeight();
					// The change flags are computed before oldWidth and oldHeight are overwritten.
					// The parent is told through invokeLater, so preferenceChanged runs on the
					// event dispatch thread and outside this lock.
					if (this.oldWidth != outerWidth || this.oldHeight != outerHeight)
					{
						base.setSize((float)outerWidth, (float)outerHeight);
						if (this.getParent() != null)
						{
							bool heightChanged = this.oldHeight != outerHeight;
							bool widthChanged = this.oldWidth != outerWidth;
							javax.swing.text.View parent = this.getParent();
							javax.swing.SwingUtilities.invokeLater(new HtmlRootView.LayoutChangeNotifier(this, parent, widthChanged, heightChanged));
						}
						this.oldWidth = (float)outerWidth;
						this.oldHeight = (float)outerHeight;
					}
				}
				catch (System.Exception thrown)
				{
					// The caught exception is mapped to a Java exception; anything that does not
					// map is rethrown unchanged.
					java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					// A failure while the document changed underneath is dropped silently, because
					// a later update will lay it out again. Only failures against an unchanged
					// document are published or logged.
					if (revision == cssDocument.getRevision() && siteCount == cssDocument.getSiteCount())
					{
						this.checkPublishException(ex);
						// Nothing is logged when the view no longer belongs to the container's
						// document, or when the container does not use SolrivikHtmlEditorKit.
						if (this.renderContext.getTextContainerDocument() != cssDocument || !(this.renderContext.getTextContainerKit() is cytanor.html.SolrivikHtmlEditorKit))
						{
							return;
						}
						if (cytanor.html.utils.Logger.doesLog(1))
						{
							cytanor.html.utils.Logger.error(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// A timeout of 0 lays out synchronously with pre-layout and a forced pass. Any other value
		/// debounces. For example, a call at t=0 with 1000 starts one runner and sets the deadline
		/// to 1000. A call at t=500 starts no new runner but pushes the deadline to 1500, so one
		/// layout runs shortly after 1500. Nothing happens while the render context blocks on image
		/// loading.
		/// </summary>
		public override void forceLayout(long timeout)
		{
			if (this.renderContext.isBlockOnImageLoad())
			{
				if (cytanor.html.utils.Logger.doesLog(4))
				{
					cytanor.html.utils.Logger.debug("Forcelayout blocked, cause: blocking render mode.");
				}
				return;
			}
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("Forcelayout in " + timeout + "ms");
			}
			if (timeout == 0L)
			{
				this.initLayout(true, true);
				return;
			}
			long now = java.lang.System.currentTimeMillis();
			lock (this)
			{
				if (now > this.nextLayout && !this.isForcedReloadPending)
				{
					this.isForcedReloadPending = true;
					new java.lang.Thread(new HtmlRootView.ForcedLayoutRunner(this)).start();
				}
			}
			this.nextLayout = now + timeout;
		}

		/// <summary>
		/// Is called first in most catch blocks. It rethrows runtime exceptions as they are and
		/// wraps checked ones in a RuntimeException, but only when setPublishExceptions(true) was
		/// called; otherwise it returns and the caller decides whether to log.
		/// </summary>
		private void checkPublishException(java.lang.Exception e)
		{
			if (this.throwAsRuntime)
			{
				if (e is java.lang.RuntimeException)
				{
					throw (java.lang.RuntimeException)e;
				}
				throw new java.lang.RuntimeException(e);
			}
		}

		/// <summary>
		/// Tells the render context about bidirectional text. First it reports an explicit override
		/// with the view's direction. Then it scans the document text spanned by all child views
		/// with java.text.Bidi.requiresBidi and reports code 2 or 0 depending on the result.
		/// </summary>
		private void checkForBidiContent()
		{
			if (this.getUnicodeBidi() == cytanor.html.parser.converter.UnicodeBidi.OVERRIDE)
			{
				this.renderContext.notifiyBidi((this.getDirection() == cytanor.html.parser.converter.Direction.LTR) ? 0 : 1, true);
			}
			if (this.getViewCount() > 0)
			{
				int startOffset = this.getView(0).getStartOffset();
				int endOffset = this.getView(this.getViewCount() - 1).getEndOffset();
				javax.swing.text.Segment segment = new javax.swing.text.Segment();
				try
				{
					// The range runs from the first child's start offset to the last child's end
					// offset, which covers all content under this root.
					this.getDocument().getText(startOffset, endOffset - startOffset, segment);
				}
				catch (javax.swing.text.BadLocationException ex)
				{
					cytanor.html.utils.Logger.error(ex);
				}
				if (java.text.Bidi.requiresBidi(segment.array, segment.getBeginIndex(), segment.getEndIndex()))
				{
					this.renderContext.notifiyBidi(2, true);
				}
				else
				{
					this.renderContext.notifiyBidi(0, true);
				}
			}
		}

		/// <summary>
		/// Returns null when the container is not a JComponent; callers then keep the requested
		/// size or allocation.
		/// </summary>
		protected internal virtual java.awt.Rectangle getVisibleRect()
		{
			java.awt.Container container = this.getContainer();
			if (container is javax.swing.JComponent)
			{
				return ((javax.swing.JComponent)container).getVisibleRect();
			}
			return null;
		}

		/// <summary>
		/// Rebuilds and lays out first, so the span reflects current content. Horizontally, with no
		/// layout span yet, it subtracts the editor pane's left and right insets from the base
		/// minimum. After layout it uses the span's right edge minus 2; for example, a span from
		/// x=0 with width 500 gives 498.
		/// </summary>
		public override float getMinimumSpan(int axis)
		{
			this.checkReBuild();
			this.checkLayout();
			if (axis == 0)
			{
				int insetsWidth = 0;
				javax.swing.JEditorPane textContainer = this.renderContext.getTextContainer();
				if (textContainer != null)
				{
					java.awt.Insets insets = textContainer.getInsets();
					if (insets != null)
					{
						insetsWidth += insets.left + textContainer.getInsets().right;
					}
				}
				return (float)((this.span == null) ? ((float)(base.getMinimumSpan(axis) - insetsWidth)) : (this.span.getMaxX() - 2.0));
			}
			return (float)((this.span == null) ? this.getOuterHeight() : this.span.getMaxY());
		}

		/// <summary>
		/// Rebuilds only when flagged, when no layout pass is running and when attached to a
		/// parent. The flag is cleared first so a successful reattach leaves it false.
		/// </summary>
		private void checkReBuild()
		{
			if (this.mustRebuild && !this.layoutRunning && this.getParent() != null)
			{
				if (cytanor.html.utils.Logger.doesLog(4))
				{
					cytanor.html.utils.Logger.debug("HtmlRootView:reBuild");
				}
				this.mustRebuild = false;
				javax.swing.text.View parent = this.getParent();
				lock (this.update_sync_lock)
				{
					cytanor.html.CssDocument cssDocument = this.getCssDocument();
					int revision = cssDocument.getRevision();
					int siteCount = cssDocument.getSiteCount();
					try
					{
						// Detaching drops all children and resets the layout flags; clearing forms
						// between detach and reattach discards the old form state before
						// setParent(parent) builds the new tree.
						this.setParent(null);
						this.renderContext.clearForms();
						this.setParent(parent);
					}
					catch (System.Exception thrown)
					{
						java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (ex == null)
						{
							throw;
						}
						this.checkPublishException(ex);
						// If the document changed meanwhile, the container is invalidated so Swing
						// asks for a fresh layout. Otherwise, when the container still shows this
						// document, the error is logged and the flag is set again so a later call
						// retries.
						if (revision != cssDocument.getRevision() || siteCount != cssDocument.getSiteCount())
						{
							this.getContainer().invalidate();
						}
						else
						{
							if (this.renderContext.getTextContainerDocument() != cssDocument)
							{
								return;
							}
							if (cytanor.html.utils.Logger.doesLog(1))
							{
								cytanor.html.utils.Logger.error(ex);
							}
							this.mustRebuild = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks a layout as running for the duration of the base pre-layout; the finally block
		/// clears the marker even on failure, so waiting threads and checkReBuild are never blocked
		/// for good.
		/// </summary>
		public override void performPreLayout()
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("RootView: PreLayout requested");
			}
			this.renderContext.checkImageLoading();
			this.layoutThread = java.lang.Thread.currentThread();
			this.layoutRunning = true;
			try
			{
				if (cytanor.html.utils.Logger.doesLog(4))
				{
					cytanor.html.utils.Logger.debug("RootView: PreLayout starting");
				}
				base.performPreLayout();
			}
			finally
			{
				this.layoutThread = null;
				this.layoutRunning = false;
			}
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("RootView: PreLayout done");
			}
		}

		/// <summary>
		/// Like getMinimumSpan it rebuilds and lays out first. The span's right or bottom edge is
		/// truncated to an int, while the outer size is used before any layout span exists.
		/// </summary>
		public override float getPreferredSpan(int axis)
		{
			this.checkReBuild();
			this.checkLayout();
			if (axis == 0)
			{
				return (this.span == null) ? ((float)this.getOuterWidth()) : ((float)IKVM.Runtime.ByteCodeHelper.d2i(this.span.getMaxX()));
			}
			return (this.span == null) ? ((float)this.getOuterHeight()) : ((float)IKVM.Runtime.ByteCodeHelper.d2i(this.span.getMaxY()));
		}

		/// <summary>
		/// Recursively sets status 2 on this view and every descendant so the next pre-layout
		/// redoes all of them. Each child is cast to BoxView.
		/// </summary>
		private void resetAllStatus(cytanor.html.views.BoxView view)
		{
			view.setStatus(2);
			if (view.getViewCount() > 0)
			{
				for (int i = 0; i < view.getViewCount(); i++)
				{
					this.resetAllStatus((cytanor.html.views.BoxView)view.getView(i));
				}
			}
		}

		private cytanor.html.CssDocument getCssDocument()
		{
			return (cytanor.html.CssDocument)this.getDocument();
		}

		/// <summary>
		/// Detaching with a null parent tears down all children and resets initiated, layouted and
		/// the image timeout, so the next attach rebuilds from scratch. A BoxView parent means this
		/// root was nested inside page content and is rejected; that exception goes through the
		/// catch below like any other failure.
		/// </summary>
		public override void setParent(javax.swing.text.View parent)
		{
			lock (this.update_sync_lock)
			{
				cytanor.html.CssDocument cssDocument = (cytanor.html.CssDocument)this.getDocument();
				int revision = cssDocument.getRevision();
				int siteCount = cssDocument.getSiteCount();
				try
				{
					base.setParent(parent);
					if (parent == null)
					{
						if (this.getViewCount() > 0)
						{
							for (int i = 0; i < this.getViewCount(); i++)
							{
								this.getView(i).setParent(null);
							}
							this.removeAll();
						}
						this.initiated = false;
						this.layouted = false;
						this.mustRebuild = true;
						this.renderContext.resetImageTimeout();
						return;
					}
					if (parent is cytanor.html.views.BoxView)
					{
						throw new java.lang.IllegalArgumentException("The tag HTML must not be used within the pages content!");
					}
				}
				catch (System.Exception thrown)
				{
					java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					this.checkPublishException(ex);
					javax.swing.text.EditorKit textContainerKit = this.renderContext.getTextContainerKit();
					// With a known editor kit, a concurrent document change or a kit other than
					// SolrivikHtmlEditorKit invalidates the container and logs. Otherwise the
					// method returns quietly when the container shows another document, or logs
					// and carries on.
					if (textContainerKit != null && (cssDocument.getRevision() != revision || cssDocument.getSiteCount() != siteCount || !(textContainerKit is cytanor.html.SolrivikHtmlEditorKit)))
					{
						this.getContainer().invalidate();
						if (cytanor.html.utils.Logger.doesLog(1))
						{
							cytanor.html.utils.Logger.error(ex);
						}
					}
					else
					{
						if (this.renderContext.getTextContainerDocument() != null && this.renderContext.getTextContainerDocument() != cssDocument)
						{
							return;
						}
						if (cytanor.html.utils.Logger.doesLog(1))
						{
							cytanor.html.utils.Logger.error(ex);
						}
					}
				}
			}
			// When the root has no background or a transparent one, it takes the first child's
			// background so the whole canvas is painted with it.
			if (this.getBackgroundValue() == null || this.getBackgroundValue().isTransparent())
			{
				if (this.getViewCount() > 0)
				{
					cytanor.html.views.BoxView boxView = (cytanor.html.views.BoxView)this.getView(0);
					this.getBox().setBackgroundValue(boxView.getBackgroundValue());
					this.getBox().updateRelevance();
				}
			}
			this.checkForBidiContent();
			// Status 2 makes the next initLayout run a pre-layout on the new tree.
			this.setStatus(2);
			this.mustRebuild = false;
		}

		/// <summary>
		/// The layout-running marker is set inside the lock, so it is only true while this thread
		/// actually holds the lock.
		/// </summary>
		public override void performLayoutWidth()
		{
			lock (this.update_sync_lock)
			{
				this.layoutThread = java.lang.Thread.currentThread();
				this.layoutRunning = true;
				try
				{
					base.performLayoutWidth();
				}
				finally
				{
					this.layoutThread = null;
					this.layoutRunning = false;
				}
			}
			this.layouted = true;
		}

		/// <summary>
		/// The running marker is set before the lock is taken, so waiters may see a layout as
		/// running while it still waits for the lock. A null result from the base is stored as an
		/// empty Rectangle so span is never null after a layout.
		/// </summary>
		public override java.awt.Rectangle performLayout(bool hard)
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("RootView: Layout starting");
			}
			this.layoutRunning = true;
			this.layoutThread = java.lang.Thread.currentThread();
			java.awt.Rectangle layoutSpan;
			lock (this.update_sync_lock)
			{
				try
				{
					layoutSpan = base.performLayout(hard);
				}
				finally
				{
					this.layoutThread = null;
					this.layoutRunning = false;
				}
			}
			this.layouted = true;
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("RootView: Layout done");
			}
			this.span = ((layoutSpan == null) ? new java.awt.Rectangle() : layoutSpan);
			return this.span;
		}

		/// <summary>
		/// On first use it runs a plain layout without forced pre-layout. Afterwards it only
		/// re-lays out in blocking image mode when the status is not 0. Taking and releasing the
		/// empty lock first makes this thread wait for a layout running elsewhere.
		/// </summary>
		private void checkLayout()
		{
			if (!this.layouted)
			{
				this.renderContext.checkImageLoading();
				this.initLayout(false, false);
				return;
			}
			this.renderContext.checkImageLoading();
			if (this.layoutRunning && this.renderContext.isBlockOnImageLoad())
			{
				// waits until the running layout releases the lock
				lock (this.update_sync_lock)
				{
				}
			}
			if (this.renderContext.isBlockOnImageLoad() && this.getStatus() != 0)
			{
				this.initLayout(false, false);
			}
		}

		/// <summary>
		/// Holds the document read lock while it computes, and the finally releases it. The cached
		/// shape is reused unless the position or bias changed, updateCaret is set or nothing is
		/// cached. forward is decided before lastCursorPos is overwritten, so caret movement to the
		/// right searches forward for a position that has a shape.
		/// </summary>
		public java.awt.Shape nativeModelToView(int pos, java.awt.Shape a, javax.swing.text.Position.Bias b)
		{
			try
			{
				((javax.swing.text.AbstractDocument)this.getDocument()).readLock();
				bool forward = pos > this.lastCursorPos;
				if (this.lastCursorPos != pos || this.lastCursorBias != b || this.updateCaret || this.lastCursor == null)
				{
					this.updateCaret = false;
					java.awt.Rectangle bounds = a.getBounds();
					this.lastCursorPos = pos;
					this.lastCursorBias = b;
					bool turned = false;
					// When the base finds no shape, it steps in the current direction. On reaching
					// the document length or position 1 it turns around once, and it stops at the
					// second boundary. For example, with length 20, a forward search from 19 tries
					// 20, reaches 21, steps back and then tries 19, 18 and so on down to 1.
					do
					{
						this.lastCursor = base.modelToView(pos, bounds, b);
						if (this.lastCursor == null)
						{
							if (forward)
							{
								pos++;
								if (pos > this.getDocument().getLength())
								{
									if (turned)
									{
										break;
									}
									pos--;
									forward = false;
									turned = true;
								}
							}
							else
							{
								pos--;
								if (pos <= 1)
								{
									if (turned)
									{
										break;
									}
									pos++;
									forward = true;
									turned = true;
								}
							}
						}
					}
					while (this.lastCursor == null && pos > 1 && pos <= this.getDocument().getLength());
				}
				// When no position yields a shape, the caller's allocation is returned, so callers
				// never get null.
				if (this.lastCursor == null)
				{
					if (cytanor.html.utils.Logger.doesLog(4))
					{
						cytanor.html.utils.Logger.debug("modelToView " + pos + " # " + a + " # " + b + " FAILED");
					}
					return a;
				}
				return this.lastCursor;
			}
			finally
			{
				((javax.swing.text.AbstractDocument)this.getDocument()).readUnlock();
			}
		}

		/// <summary>
		/// Finds the offset in the row above or below whose x is closest to x. It jumps to the
		/// current row's begin or end, steps one past it into the neighbouring row and skips
		/// positions that are not valid edit positions. It returns -1 when there is no row above or
		/// the start has no view rectangle.
		/// </summary>
		private int getPositionAboveBelow(javax.swing.text.JTextComponent textComp, int offs, int x, bool above)
		{
			int length = textComp.getDocument().getLength();
			int count = 0;
			int step = above ? -1 : 1;
			offs = cytanor.html.actions.BeginEndLineAction.getRowBeginEnd(textComp, offs, above) + step;
			if (offs < 0)
			{
				return -1;
			}
			int minDistance = 2147483647;
			while (!cytanor.html.utils.ElementUtils.isValidEditPosition(offs, this.getDocument()) && offs > 0 && offs < length)
			{
				offs += step;
			}
			java.awt.Rectangle rectangle = textComp.modelToView(offs);
			if (rectangle == null)
			{
				return -1;
			}
			int rowTop = rectangle.y;
			int rowBottom = rowTop + rectangle.height;
			// Walks along the target row while the distance to x keeps shrinking and stops once it
			// grows, the rectangle leaves the row's vertical band, or 100000 steps pass. For
			// example, with x=100 and positions at x=80, 95 and 110, the distances are 20, 5 and
			// 10, so the walk stops at 110 and returns the position at 95 via offs - step.
			do
			{
				int distance = java.lang.Math.abs(x - ((rectangle == null) ? 0 : rectangle.x));
				if (distance > minDistance)
				{
					break;
				}
				minDistance = distance;
				if (above)
				{
					offs--;
				}
				else
				{
					offs++;
				}
				rectangle = (offs <= length && offs >= 0) ? textComp.modelToView(offs) : null;
			}
			while (count++ < 100000 && ((rectangle == null) ? (offs <= length && offs >= 0) : (rowBottom > rectangle.y && rowTop < rectangle.y + rectangle.height)));
			return offs - step;
		}

		/// <summary>
		/// Same defaults as the other constructor, but the RenderContext gets no font factory.
		/// </summary>
		public HtmlRootView(javax.swing.text.Element elem) : base(elem)
		{
			this.mustRebuild = true;
			this.initiated = false;
			this.layouted = false;
			this.lastCursorPos = 2147483647;
			this.updateCaret = false;
			this.update_sync_lock = "updateSync";
			this.containerInsets = new java.awt.Insets(0, 0, 0, 0);
			this.isForcedReloadPending = false;
			this.throwAsRuntime = false;
			this.renderContext = new cytanor.html.views.RenderContext((elem == null) ? null : elem.getDocument(), new cytanor.html.views.form.FormRegistry(), null);
		}

		/// <summary>
		/// Uses a one-second debounce, so a burst of requests yields a single layout.
		/// </summary>
		public override void forceLayout()
		{
			this.forceLayout(1000L);
		}

		protected internal override cytanor.html.views.IBoxPainter createBoxPainter()
		{
			return BoxPainter.createRootPainter(this);
		}

		/// <summary>
		/// The width comes from the container's visible rectangle minus its insets whenever one is
		/// available, overriding the requested width. For example, a visible width of 800 with
		/// insets of 10 and 10 gives 780. A non-positive visible width keeps the last width when
		/// one exists. A positive viewport height from the render context replaces the requested
		/// height.
		/// </summary>
		public override void setSize(float newWidth, float newHeight)
		{
			java.awt.Container container = this.getContainer();
			java.awt.Rectangle visibleRect = this.getVisibleRect();
			if (container is javax.swing.JComponent && visibleRect != null)
			{
				float visibleWidth = (float)visibleRect.width;
				java.awt.Insets insets = ((javax.swing.JComponent)container).getInsets();
				if (insets != null)
				{
					this.containerInsets = insets;
					visibleWidth -= (float)(insets.left + insets.right);
				}
				if (container is javax.swing.JEditorPane)
				{
					this.renderContext.setTextContainer((javax.swing.JEditorPane)container);
				}
				if (visibleWidth <= 0f)
				{
					if (this.oldWidth != 0f)
					{
						newWidth = this.oldWidth;
					}
				}
				else
				{
					newWidth = visibleWidth;
				}
			}
			int viewportHeight = this.getRenderContext().getViewportHeight();
			if (viewportHeight > 0)
			{
				newHeight = (float)viewportHeight;
			}
			int minimumWidth = 0;
			// getMinimumSpan also triggers rebuild and layout as a side effect. Its value only
			// feeds the debug message below.
			try
			{
				if (this.getLayout() != null)
				{
					minimumWidth = IKVM.Runtime.ByteCodeHelper.f2i(this.getMinimumSpan(0));
				}
			}
			catch (System.Exception thrown)
			{
				java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				this.checkPublishException(ex);
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error(ex.getMessage());
				}
			}
			if (cytanor.html.utils.Logger.doesLog(4) && newWidth != this.oldWidth)
			{
				cytanor.html.utils.Logger.debug(java.lang.String.valueOf(newWidth) + " : " + minimumWidth);
			}
			this.checkReBuild();
			// The first sizing after a detach needs a pre-layout before the width can be applied.
			if (!this.initiated)
			{
				lock (this.update_sync_lock)
				{
					this.performPreLayout();
				}
				this.initiated = true;
			}
			// A width that converts to int.MaxValue means the content should take its preferred
			// width.
			if (IKVM.Runtime.ByteCodeHelper.f2i(newWidth) == 2147483647)
			{
				try
				{
					newWidth = this.getPreferredSpan(0);
				}
				catch (System.Exception thrown)
				{
					java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					this.checkPublishException(ex);
					if (cytanor.html.utils.Logger.doesLog(1))
					{
						cytanor.html.utils.Logger.error(ex);
					}
				}
			}
			// A height change counts only when the render context asks for layout on height
			// changes; it then forces a full layout pass.
			bool heightChanged = this.getRenderContext().isLayoutOnHeightChange() && this.oldHeight != newHeight;
			bool widthChanged = this.oldWidth != newWidth;
			if (widthChanged || heightChanged)
			{
				base.setSize(newWidth, newHeight);
				this.layouted = false;
				// widthSet lets initLayout go past pre-layout from now on. The parent is notified
				// synchronously on the event dispatch thread and posted there otherwise.
				this.widthSet = true;
				this.initLayout(false, heightChanged);
				if (this.getParent() != null)
				{
					javax.swing.text.View parent = this.getParent();
					HtmlRootView.SizeChangeNotifier runnable = new HtmlRootView.SizeChangeNotifier(this, parent, widthChanged, heightChanged, container);
					if (javax.swing.SwingUtilities.isEventDispatchThread())
					{
						runnable.run();
					}
					else
					{
						javax.swing.SwingUtilities.invokeLater(runnable);
					}
				}
				this.oldWidth = newWidth;
				this.oldHeight = newHeight;
			}
		}

		/// <summary>
		/// Keeps the render context in step with the target device and the font rendering context.
		/// A default anti-alias hint is replaced by the context's own hint. A change that affects
		/// font sizes resets every view's status and redoes the whole layout before painting.
		/// </summary>
		public override void paint(java.awt.Graphics g, java.awt.Shape allocation)
		{
			java.awt.Shape area = allocation;
			if (g is java.awt.Graphics2D)
			{
				java.awt.Graphics2D graphics2D = (java.awt.Graphics2D)g;
				this.renderContext.updateTargetDevice(graphics2D.getDeviceConfiguration().getDevice());
				java.awt.font.FontRenderContext fontRenderContext = graphics2D.getFontRenderContext();
				if (fontRenderContext.getAntiAliasingHint() == java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_DEFAULT)
				{
					fontRenderContext = new java.awt.font.FontRenderContext(fontRenderContext.getTransform(), this.renderContext.getTextAntiAliasHint(true), fontRenderContext.getFractionalMetricsHint());
				}
				if (!this.renderContext.getFontRenderContext().equals(fontRenderContext) && cytanor.html.utils.ViewUtils.isFRCChangeRelevantToFontSizes(this.renderContext.getFontRenderContext(), fontRenderContext))
				{
					this.renderContext.setFontRenderContext(fontRenderContext);
					if (this.initiated)
					{
						this.resetAllStatus(this);
						this.initiated = false;
						this.layouted = false;
						this.initLayout(true, false);
					}
				}
			}
			// Nothing from the tree is painted before the first layout; rendering hints are
			// swapped for painting and restored afterwards.
			if (this.layouted)
			{
				this.checkLayout();
				object oldAntiAliasing = null;
				object oldInterpolation = null;
				if (g is java.awt.Graphics2D)
				{
					java.awt.Graphics2D graphics2D2 = (java.awt.Graphics2D)g;
					oldAntiAliasing = graphics2D2.getRenderingHint(java.awt.RenderingHints.KEY_TEXT_ANTIALIASING);
					oldInterpolation = graphics2D2.getRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION);
					graphics2D2.setRenderingHint(java.awt.RenderingHints.KEY_TEXT_ANTIALIASING, this.renderContext.getFontRenderContext().getAntiAliasingHint());
					graphics2D2.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_BICUBIC);
				}
				java.awt.Rectangle bounds = area.getBounds();
				java.awt.Rectangle clip = (g.getClip() == null) ? bounds : g.getClip().getBounds();
				java.awt.Rectangle visibleRect = this.getVisibleRect();
				if (visibleRect != null)
				{
					area = visibleRect;
				}
				bool clipChanged = false;
				// The clip is narrowed to the allocation only when it reaches outside it, and the
				// original clip is put back after painting.
				if (!bounds.contains(clip))
				{
					g.setClip(clip.intersection(bounds));
					clipChanged = true;
				}
				// Paints at least the content's outer size and at least to the far edge of the
				// visible area. For example, an outer size of 600x400 with a visible rect at
				// (0,300) sized 800x500 gives a paint area of 800x800.
				int width = java.lang.Math.max(this.getOuterWidth(), area.getBounds().width + area.getBounds().x);
				int height = java.lang.Math.max(this.getOuterHeight(), area.getBounds().height + area.getBounds().y);
				java.awt.Rectangle paintArea = new java.awt.Rectangle(this.containerInsets.left, this.containerInsets.top, width, height);
				cytanor.html.CssDocument cssDocument = this.getCssDocument();
				int revision = cssDocument.getRevision();
				int siteCount = cssDocument.getSiteCount();
				try
				{
					base.paint(g, paintArea);
				}
				catch (System.Exception thrown)
				{
					java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					this.checkPublishException(ex);
					// As elsewhere, a document changed during painting or a foreign editor kit
					// only invalidates the container; other failures are logged.
					if (this.renderContext.getTextContainerKit() != null && (revision != cssDocument.getRevision() || siteCount != cssDocument.getSiteCount() || !(this.renderContext.getTextContainerKit() is cytanor.html.SolrivikHtmlEditorKit)))
					{
						this.getContainer().invalidate();
					}
					else
					{
						if (cytanor.html.utils.Logger.doesLog(1))
						{
							cytanor.html.utils.Logger.error(ex);
						}
					}
				}
				if (clipChanged)
				{
					g.setClip(clip);
				}
				if (oldAntiAliasing != null && oldAntiAliasing != this.renderContext.getTextAntiAliasHint())
				{
					((java.awt.Graphics2D)g).setRenderingHint(java.awt.RenderingHints.KEY_TEXT_ANTIALIASING, oldAntiAliasing);
				}
				if (oldInterpolation != null)
				{
					((java.awt.Graphics2D)g).setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, oldInterpolation);
				}
			}
			// Overlay painters run after the content and even when no layout exists yet, in the
			// order they were added.
			if (this.overlayPainters != null)
			{
				for (int i = 0; i < this.overlayPainters.size(); i++)
				{
					((cytanor.html.edit.EditPainter)this.overlayPainters.get(i)).paint(g);
				}
			}
		}

		/// <summary>
		/// The current outer size is stored as the old size, so initLayout reports only changes
		/// caused by this event. A change spanning the whole document that touches the root element
		/// rebuilds the tree instead of updating it. Any failure during the update also falls back
		/// to a rebuild.
		/// </summary>
		public override void changedUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f)
		{
			int offset = cytanor.html.utils.ViewUtils.getOffset(e);
			int length = cytanor.html.utils.ViewUtils.getLength(e);
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("HtmlRootView:changedUpdate(" + offset + ":" + length + ")");
			}
			this.oldHeight = (float)this.getOuterHeight();
			this.oldWidth = (float)this.getOuterWidth();
			if (offset == 0 && length >= this.getDocument().getLength() && e.getChange(this.getElement()) != null)
			{
				this.mustRebuild = true;
				this.checkReBuild();
			}
			else
			{
				try
				{
					lock (this.update_sync_lock)
					{
						base.changedUpdate(e, a, f);
					}
					this.initLayout(false, false);
				}
				catch (System.Exception thrown)
				{
					java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					this.mustRebuild = true;
					this.checkReBuild();
				}
			}
			// The container is always repainted and the caret cache invalidated, whichever path
			// ran.
			java.awt.Container container = this.getContainer();
			if (container != null)
			{
				container.repaint();
			}
			this.updateCaret = true;
		}

		/// <summary>
		/// When the root element itself changed, its attributes are reread before the base inserts
		/// child views. A missing or transparent background is then copied from the first child,
		/// like the check in setParent.
		/// </summary>
		public override void insertUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f)
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("HtmlRootView:insertUpdate");
			}
			this.oldHeight = (float)this.getOuterHeight();
			this.oldWidth = (float)this.getOuterWidth();
			try
			{
				lock (this.update_sync_lock)
				{
					if (e.getChange(this.getElement()) != null)
					{
						this.setPropertiesFromAttributes(false);
					}
					base.insertUpdate(e, a, f);
					if (e.getChange(this.getElement()) != null && (this.getBackgroundValue() == null || "transparent".Equals(this.getBackgroundValue().ToString())) && this.getViewCount() > 0)
					{
						cytanor.html.views.BoxView boxView = (cytanor.html.views.BoxView)this.getView(0);
						this.setBackgroundValue(boxView.getBackgroundValue());
					}
				}
				this.initLayout(false, false);
			}
			catch (System.Exception thrown)
			{
				java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error(ex);
				}
				// A failed update leaves the view tree in an unknown state, so the tree is rebuilt
				// from the document.
				this.mustRebuild = true;
				this.checkReBuild();
			}
			java.awt.Container container = this.getContainer();
			if (container != null)
			{
				container.repaint();
			}
			this.updateCaret = true;
		}

		/// <summary>
		/// Works like insertUpdate without attribute handling; a failure is printed to the error
		/// stream and then triggers a rebuild.
		/// </summary>
		public override void removeUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f)
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug("HtmlRootView:removeUpdate");
			}
			this.oldHeight = (float)this.getOuterHeight();
			this.oldWidth = (float)this.getOuterWidth();
			try
			{
				lock (this.update_sync_lock)
				{
					base.removeUpdate(e, a, f);
				}
				this.initLayout(false, false);
			}
			catch (System.Exception thrown)
			{
				java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error("Exception while updating views:");
				}
				ex.printStackTrace(java.lang.System.err);
				this.mustRebuild = true;
				this.checkReBuild();
			}
			java.awt.Container container = this.getContainer();
			if (container != null)
			{
				container.repaint();
			}
			this.updateCaret = true;
		}

		/// <summary>
		/// Any mapped exception is logged as a warning and yields offset 0, so hit-testing never
		/// throws to the caller.
		/// </summary>
		public override int viewToModel(float x, float y, java.awt.Shape a, javax.swing.text.Position.Bias[] biasReturn)
		{
			try
			{
				return base.viewToModel(x, y, a, biasReturn);
			}
			catch (System.Exception thrown)
			{
				java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(thrown, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (cytanor.html.utils.Logger.doesLog(2))
				{
					cytanor.html.utils.Logger.warning("HtmlRootView.viewToModel:" + ex.getMessage());
				}
				return 0;
			}
		}

		public override java.awt.Shape modelToView(int pos, java.awt.Shape a, javax.swing.text.Position.Bias b)
		{
			return this.nativeModelToView(pos, a, b);
		}

		/// <summary>
		/// Directions use the SwingConstants values: 1 is NORTH, 3 is EAST, 5 is SOUTH and 7 is
		/// WEST. Vertical moves use getPositionAboveBelow and, when the result is not a valid edit
		/// position, continue as a horizontal move from there. EAST and WEST skip over invalid
		/// positions and over positions with no shape. All other directions go straight to the
		/// base.
		/// </summary>
		public override int getNextVisualPositionFrom(int pos, javax.swing.text.Position.Bias b, java.awt.Shape a, int direction, javax.swing.text.Position.Bias[] biasRet)
		{
			switch (direction)
			{
			case 1:
			case 5:
			{
				javax.swing.text.JTextComponent jTextComponent = (javax.swing.text.JTextComponent)this.getContainer();
				if (pos == -1 || jTextComponent == null)
				{
					// With no position or no text component, NORTH yields the last offset, at
					// least 0, and SOUTH yields the start offset.
					return (direction != 1) ? this.getStartOffset() : java.lang.Math.max(0, this.getEndOffset() - 1);
				}
				java.awt.Shape shape = this.nativeModelToView(pos, a, b);
				int x = (shape != null) ? shape.getBounds().x : 0;
				int positionAboveBelow = this.getPositionAboveBelow(jTextComponent, pos, x, direction == 1);
				if (positionAboveBelow >= this.getDocument().getLength())
				{
					positionAboveBelow = base.getNextVisualPositionFrom(positionAboveBelow, b, a, 3, biasRet);
				}
				if (cytanor.html.utils.ElementUtils.isValidEditPosition(positionAboveBelow, this.getDocument()))
				{
					return positionAboveBelow;
				}
				pos = positionAboveBelow;
				// A vertical result that is not editable continues horizontally: NORTH turns into
				// EAST and SOUTH into WEST.
				direction = ((direction != 1) ? 7 : 3);
				break;
			}
			case 3:
			case 7:
				break;
			default:
				return base.getNextVisualPositionFrom(pos, b, a, direction, biasRet);
			}
			int next = base.getNextVisualPositionFrom(pos, b, a, direction, biasRet);
			int count = 0;
			// Steps until an editable position is found, reversing between EAST and WEST at offset
			// 0 or the document length, with a cap of 100000 steps.
			while (!cytanor.html.utils.ElementUtils.isValidEditPosition(next, this.getDocument()))
			{
				if (next == 0 || next >= this.getDocument().getLength())
				{
					direction = ((direction == 3) ? 7 : 3);
				}
				if (count++ >= 100000)
				{
					break;
				}
				next = base.getNextVisualPositionFrom(next, b, a, direction, biasRet);
			}
			java.awt.Shape shape2 = base.modelToView(next, a, javax.swing.text.Position.Bias.Forward);
			if (next > this.getDocument().getLength())
			{
				return pos;
			}
			int previous = next - 1;
			count = 0;
			// Keeps stepping while the position has no shape. It stops at the document bounds,
			// when a step makes no progress, or after 100000 steps.
			do
			{
				if (shape2 != null || next < 0 || next >= this.getDocument().getLength() || previous == next)
				{
					break;
				}
				previous = next;
				next = base.getNextVisualPositionFrom(next, b, a, direction, biasRet);
				shape2 = base.modelToView(next, new java.awt.Rectangle(0, 0, 0, 0), javax.swing.text.Position.Bias.Forward);
			}
			while (count++ < 100000);
			return next;
		}

		public override cytanor.html.views.HtmlRootView getHTMLRoot()
		{
			return this;
		}

		/// <summary>
		/// Switches every catch site that calls checkPublishException from logging to rethrowing.
		/// </summary>
		public virtual void setPublishExceptions(bool throwAsRuntime)
		{
			this.throwAsRuntime = throwAsRuntime;
		}

		public virtual void setAntiAlias(bool calculateAntiAlias)
		{
			this.renderContext.setTextAntiAlias(calculateAntiAlias);
		}

		public virtual void setFraction(bool useFractional)
		{
			this.renderContext.setFraction(useFractional);
		}

		public override bool isPositionRoot()
		{
			return true;
		}

		/// <summary>
		/// Duplicates, as judged by the list's contains, are ignored, so a painter is drawn at most
		/// once per paint.
		/// </summary>
		public virtual void addOverlayPainter(cytanor.html.edit.EditPainter painter)
		{
			if (this.overlayPainters == null)
			{
				this.overlayPainters = new java.util.ArrayList();
			}
			if (!this.overlayPainters.contains(painter))
			{
				this.overlayPainters.add(painter);
			}
		}

		public virtual void removeOverlayPainter(cytanor.html.edit.EditPainter painter)
		{
			if (this.overlayPainters != null && this.overlayPainters.contains(painter))
			{
				this.overlayPainters.remove(painter);
			}
		}

		/// <summary>
		/// Posted or run by setSize. It passes the root's size change to the parent captured at
		/// resize time and then invalidates the container, so Swing lays out the component again.
		/// Nothing happens if the parent was null.
		/// </summary>
		internal class SizeChangeNotifier : java.lang.Object, java.lang.Runnable
		{
			internal javax.swing.text.View parent;

			internal bool widthChanged;

			internal bool heightChanged;

			internal java.awt.Container container;

			internal HtmlRootView root;

			internal SizeChangeNotifier(HtmlRootView root, javax.swing.text.View parent, bool widthChanged, bool heightChanged, java.awt.Container container)
			{
				this.root = root;
				this.parent = parent;
				this.widthChanged = widthChanged;
				this.heightChanged = heightChanged;
				this.container = container;
			}

			public virtual void run()
			{
				if (this.parent != null)
				{
					this.parent.preferenceChanged(this.root, this.widthChanged, this.heightChanged);
					if (this.container != null)
					{
						this.container.invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Runs on its own thread started by forceLayout. It waits in 100 ms steps until the
		/// deadline, which later calls may keep pushing back, and then hands the layout to the
		/// event dispatch thread.
		/// </summary>
		internal class ForcedLayoutRunner : java.lang.Object, java.lang.Runnable
		{
			internal HtmlRootView root;

			internal ForcedLayoutRunner(HtmlRootView root)
			{
				this.root = root;
			}

			public virtual void run()
			{
				while (java.lang.System.currentTimeMillis() < this.root.nextLayout)
				{
					try
					{
						java.lang.Thread.sleep(100L);
					}
					catch (java.lang.InterruptedException)
					{
						return;
					}
				}
				// A root that has not been pre-laid out yet has nothing to redo, so the pending
				// flag is simply cleared.
				if (this.root.initiated)
				{
					javax.swing.SwingUtilities.invokeLater(new HtmlRootView.ForcedLayoutRunner.ForcedLayoutTask(this));
				}
				else
				{
					this.root.isForcedReloadPending = false;
				}
			}

			/// <summary>
			/// Runs on the event dispatch thread. The flag is checked and cleared before the
			/// layout, so a forceLayout arriving during this layout can schedule a new runner.
			/// </summary>
			internal class ForcedLayoutTask : java.lang.Object, java.lang.Runnable
			{
				internal HtmlRootView.ForcedLayoutRunner runner;

				internal ForcedLayoutTask(HtmlRootView.ForcedLayoutRunner runner)
				{
					this.runner = runner;
				}

				public virtual void run()
				{
					HtmlRootView root = this.runner.root;
					if (!root.isForcedReloadPending)
					{
						return;
					}
					root.isForcedReloadPending = false;
					// A layout with pre-layout but without a forced pass, followed by a repaint
					// requested within 100 ms.
					root.initLayout(true, false);
					java.awt.Container container = root.getContainer();
					if (container != null)
					{
						container.repaint(100L);
					}
				}
			}
		}

		/// <summary>
		/// Posted by initLayout when the outer size changed. It notifies the captured parent, or
		/// the root's current parent when none was captured.
		/// </summary>
		internal class LayoutChangeNotifier : java.lang.Object, java.lang.Runnable
		{
			internal javax.swing.text.View parent;

			internal bool widthChanged;

			internal bool heightChanged;

			internal HtmlRootView root;

			internal LayoutChangeNotifier(HtmlRootView root, javax.swing.text.View parent, bool widthChanged, bool heightChanged)
			{
				this.root = root;
				this.parent = parent;
				this.widthChanged = widthChanged;
				this.heightChanged = heightChanged;
			}

			public virtual void run()
			{
				if (this.parent != null)
				{
					this.parent.preferenceChanged(this.root, this.widthChanged, this.heightChanged);
					return;
				}
				if (this.root.getParent() != null)
				{
					this.root.getParent().preferenceChanged(this.root, this.widthChanged, this.heightChanged);
				}
			}
		}
	}
}
