/*
 * Sets up a renderer's starting state and paints parts of a report page. Group headers marked to
 * repeat are re-rendered over a range of group entries, and the vertical space they use is added
 * to pageNumber. Beans are written to the auxiliary stream and painted, with a fallback to image
 * painting. Region visibility depends on whether the engine is a drill-down engine.
 */
using System;
using IKVM.Attributes;
using cytanor.report.formula;
using cytanor.report.layout;
using cytanor.report.renderer.@base;

namespace cytanor.report
{
	public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
	{
		[Throws(new[] { "cytanor.report.ReportException" })]
		protected internal ReportRendererBase(FormulaScopes ct)
			: base(null, ct)
		{
			isReady = true;
			isBusy = false;
			isLayoutPending = false;
			currentPageIndex = -1;
			isEnabled = true;
			contentStream = new cytanor.shared.utils.MemoryStream();
			auxStream = new cytanor.shared.utils.MemoryStream();
			outputName = "";
			random = new java.util.Random();
			currentElement = null;
			bufferStream = null;
			dataCursor = new ReportRowProcessor(this);
			layoutState = new EngineTimer();
			baseIndex = 2;
			parentRenderer = null;
			pendingItems = new java.util.ArrayList();
		}

		private void SetPainting(bool b)
		{
			finished = b;
		}

		[Throws(new[] { "cytanor.report.ReportException" })]
		internal virtual void DrawBorder(int i1, int i2, int i3, int i4, BorderProperties bp)
		{
		}

		[Throws(new[] { "cytanor.report.ReportException" })]
		protected internal virtual void PaintRange(int i1, int i2, bool b)
		{
			// When b is true, nothing is painted and isProcessing is left unchanged.
			if (b)
			{
				return;
			}
			// The upper bound is exclusive, so lowering it drops the last entry: with i1 0 and i2
			// 3, only entries 0 and 1 are painted.
			if (skipLastLine)
			{
				i2 += -1;
			}
			isProcessing = true;
			for (int index = i1; index < i2; index++)
			{
				GroupBands bands = groupEntries[index];
				Group group = bands.GetGroup();
				if (group.repeatGroupHeader && group.getField() != null && group.Header != null)
				{
					// The header gets recordCount minus currentY as its height. Afterwards
					// pageNumber grows by how far currentY moved, so going from 100 to 130 adds
					// 30.
					int startY = currentY;
					try
					{
						RenderPage(bands.GetHeader(), recordCount - currentY);
					}
					catch (RenderErrorException error)
					{
						throw ReportExceptionFactory.createReportExceptionWithCause(error);
					}
					pageNumber += currentY - startY;
				}
			}
			isProcessing = false;
		}

		[Throws(new[] { "cytanor.report.ReportException" })]
		internal void DrawLineElementOffset(int i, AbstractLineElement ale)
		{
			// Only the y values move: y 10 and y2 20 with i 5 become 15 and 25.
			DrawLineElement(ale.getX(), ale.getY() + i, ale.getX2(), ale.getY2() + i, ale, false);
		}

		internal void DrawLineOffset(int i, Line l)
		{
			DrawLine(l.getX(), l.getY() + i, l.getX2(), l.getY2() + i, l, false);
		}

		protected internal virtual void SetPageData(int i, byte[] barr)
		{
			// The output call takes the bytes first, then the page index.
			documentOutput.setPageData(barr, i);
		}

		private void PaintSections(Area area)
		{
			// Each section is passed to EndSection on every listener, with sections in order and
			// listeners in the inner loop.
			for (int index = 0; index < area.getSectionCount(); index++)
			{
				Section section = area.getSection(index);
				java.util.Iterator listeners = sectionListeners.iterator();
				while (listeners.hasNext())
				{
					SectionVisitor listener = (SectionVisitor)listeners.next();
					listener.EndSection(section);
				}
			}
		}

		[Throws(new[] { "cytanor.report.ReportException" })]
		internal void PaintJavaBean(JavaBean jb, int i)
		{
			AdjustForBorder(jb.getX(), jb.getY(), jb.getWidth(), jb.getHeight(), (BorderProperties)jb, auxStream);
			WriteElement(jb.XPosition, jb.YPosition, jb.getWidth(), jb.getHeight(), jb, auxStream);
			OnDocumentClosed();
			bool paintToImage = jb.isPaintToImage();
			LineRenderState state = null;
			// The state is saved only when the fallback can run, so it can be restored before the
			// retry.
			if (!paintToImage)
			{
				state = CreatePageStyle();
				CaptureState(state);
			}
			try
			{
				PaintBean(jb);
			}
			catch (Exception e) when (e is InvalidCastException || e is java.lang.ClassCastException || e is java.lang.UnsupportedOperationException)
			{
				if (paintToImage)
				{
					throw;
				}
				PaintJavaBeanFallback(jb, state);
			}
		}

		private void PaintJavaBeanFallback(JavaBean jb, LineRenderState state)
		{
			try
			{
				// A failed restore only logs a warning, and only when warnings are on. The retry
				// still runs, and its errors propagate.
				RestoreState(state);
			}
			catch (ReportException e)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning(e);
				}
			}
			jb.setPaintToImage(true);
			PaintBean(jb);
		}

		internal virtual bool IsRegionVisible(Region r)
		{
			// Drill-down engines use the drill-down suppression check instead of the normal one.
			if (getEngine().isDrillDownEngine())
			{
				return !r.IsDrillDownSuppressed(this);
			}
			return !r.IsSuppressed(this);
		}
	}
}
