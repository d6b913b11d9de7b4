/*
 * Drives one complete rendering pass of a report and exposes small accessors over the resulting
 * page output. run sets the page limit, the output target and the per-group line states, then
 * hands control to RunPass and RunMainLoop, and afterwards renders the page header band and any
 * pending page layout. Failures are recorded on the shared engine instead of being thrown. The
 * finally block then publishes the result: a main report waits for its subreports, stores error
 * data or processes subreports, and wakes threads waiting on the engine, while a subreport bumps
 * its parent's layoutIndex and notifies on itself. The page accessors below read and write through
 * documentOutput, so they depend on run having assigned it.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;

using cytanor.lib.io;
using cytanor.lib.list;

using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;

using cytanor.report.cache;
using cytanor.report.cache.store;

using cytanor.report.layout;
using cytanor.report.renderer;

using cytanor.report.output;


using cytanor.report.statistic;
using cytanor.shared.utils;


namespace cytanor.report {
    public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable {

        /// <summary>
        /// Synchronized makes the whole method hold this renderer's monitor, so the lock (this) in
        /// the finally block re-enters it rather than blocking.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual void run()
        {
            Engine engine = getEngine();
            try
            {
                // The queue-time warning is computed only for the main report and only when
                // warning output is on, and a zero mark time is skipped. Example: a mark
                // 7,300,000,000 ns old gives 7300 ms, which passes the 5000 ms threshold and
                // reports 7 seconds.
                if (IsMainReport() && BaseUtils.isWarning())
                {
                    long queuedSince = layoutState.GetMarkNanoTime();
                    long waitedMillis = ((java.lang.System.nanoTime() - queuedSince) / 1000000L);
                    if (queuedSince != 0L && waitedMillis > 5000L)
                    {
                        BaseUtils.warning("Report has been in queue for " + waitedMillis / 1000L + " seconds. Currently " + cytanor.thread.ThreadPool.DEFAULT.getMainQueueSize() + " reports are in the queue.");
                    }
                }
                int pageLimit = ((java.lang.Number)pageCacheSize.get()).intValue();
                // A negative configured page cache size is treated as 0.
                if (pageLimit < 0)
                {
                    pageLimit = 0;
                }
                // reportFlags chooses the stop point: -1 sets none, 0 stops after pageLimit, and
                // any other value stops after the smaller of itself and pageLimit, but only when
                // pageLimit is nonzero. Example: reportFlags 3 with pageLimit 10 stops after page
                // 3; with pageLimit 0 no stop is set.
                switch (reportFlags)
                {
                    case -1:
                        break;
                    case 0:
                        engine.stopAfterPage(pageLimit);
                        break;
                    default:
                        if (pageLimit != 0)
                        {
                            engine.stopAfterPage(java.lang.Math.min(reportFlags, pageLimit));
                        }
                        break;
                }
                // Page breaks start empty on every run.
                pageBreaks = new IntList();
                // An output already attached to the engine is reused, and a cached one also
                // supplies the key later returned by GetCacheKey; otherwise a new in-memory output
                // is created and attached to the engine so both refer to the same object.
                if (engine.Output != null)
                {
                    documentOutput = engine.Output;
                    if (documentOutput is CachedOutput)
                    {
                        cacheKey = ((CachedOutput)documentOutput).getKey();
                    }
                }
                else
                {
                   engine.Output = documentOutput = new MemoryDocumentOutput();
                }
                // Only the main report wraps the output in a NotifyingPageOutput bound to this
                // renderer and runs translation, initialization and the data fetch; a subreport
                // instead clears the engine's last error and empties its existing output.
                if (IsMainReport())
                {
                    documentOutput = new NotifyingPageOutput(this, documentOutput);
                    ApplyTranslations();
                    OnInitialize();
                    InitializeRendering();
                    engine.CurrentPage = 0;
                    PrepareAndFetchData();
                }
                else
                {
                    engine.LastException = null;
                    documentOutput.clear();
                }
                // This is 1 when HasRootNode() is true and 0 otherwise. Each group state below takes it as
                // its line spacing.
                groupLevel = ((dataCursor.HasRootNode() ? 1 : 0) != 0) ? 1 : 0;
                // These fields are reset before each pass; printWidth is later published as the
                // engine's current page and the accumulated page count.
                groupTreeMarker = -1;
                printWidth = 0;
                dataCursor.SetRowCounter(1);
                waitRequested = false;
                // Multi-column layout is on only when the Ou property is positive and Xz is set.
                hasMultiColumn = (getReportProperties().Ou > 0 && getReportProperties().Xz);
                // The cursor is placed at row 0 and its row source advanced once before the writer
                // and widths are prepared.
                dataCursor.SetCurrentRow(0);
                dataCursor.GetRowSource().next();
                CreateElementWriter();
                ComputeWidths();
                // One state per group; slots below baseIndex stay null, and each created state
                // takes its own index as CurrentLine.
                groupStates = new renderer.@base.LineRenderState[GetGroups().Length];
                for (int i = baseIndex; i < groupStates.Length; i++)
                {
                    groupStates[i] = CreatePageStyle();
                    groupStates[i].CurrentLine = i;
                    groupStates[i].LineSpacing = groupLevel;
                }
                bodyEnd = baseIndex;
                pageCanvas = CreatePageStyle();
                // When empty results are suppressed, non-null areas are marked suppressed until
                // the engine's area count is used up; the counter drops only on non-null areas, so
                // null slots are stepped over.
                if (getReportProperties().isSuppressIfNoRows() && dataCursor.getRowCount() == 0)
                {
                    int areaCount = engine.getAreaCount();
                    for (int j = 0; areaCount > 0; j++)
                    {
                        Area area = engine.getArea(j);
                        if (area != null)
                        {
                            area.setSuppress(true);
                            areaCount--;
                        }
                    }
                }
                BaseUtils.debugMemory("beforeRendering");
                RunPass();
                RunMainLoop();
                BaseUtils.debugMemory("afterRendering");
                // After the main loop the row source is reset and the page header band is
                // rendered.
                dataCursor.GetRowSource().Reset();
                RenderArea(pageHeaderBand);
                if (needsFlush)
                {
                    FinishPass();
                }
                if (!layoutDeferred)
                {
                    // A pending row is laid out when printWidth is 1, currentY exceeds pageNumber,
                    // or currentX is positive; otherwise the page count drops by one and each
                    // stored node's minimums are updated to it. Example: printWidth 4 with none of
                    // those conditions becomes 3.
                    if (printWidth == 1 || currentY > pageNumber || currentX > 0)
                    {
                        isBreakingPage = false;
                        LayoutRow(false, false, false, false);
                    }
                    else
                    {
                        printWidth--;
                        for (int k = 0; k < elementStore.getLength(); k++)
                        {
                            GroupNode2 node = elementStore.GetNode(k);
                            node.UpdateMinimums(printWidth);
                        }
                    }
                }
                EvaluateFormulaField();
            }
            catch (CodedReportException)
            {
                // A CodedReportException closes the row source and marks the output as over its
                // page limit rather than recording an engine error.
                if (dataCursor.GetRowSource() != null)
                {
                    dataCursor.GetRowSource().close();
                }
                documentOutput.setPageLimitExceeded();
            }
            catch (System.Exception ex3)
            {
                // Only the first failure is kept on the engine; later ones are still logged and
                // replace the user-facing message.
                if (engine.LastException == null)
                {
                    engine.LastException = ex3;
                }
                BaseUtils.printStackTrace(ex3);
                engine.setErrorMsg(cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex3));
            }
            finally
            {
                SetPainting(true);
                if (IsMainReport())
                {
                    // The page count published to the engine and the accumulator is printWidth as
                    // the pass left it.
                    Engine engine2 = getEngine();
                    engine2.CurrentPage = printWidth;
                    Accumulator.incPageCount(printWidth);
                    // Subreports still running with an output attached are waited on, so the main
                    // report completes only after them.
                    if (subReports != null)
                    {
                        for (int index = 0; index < subReports.size(); index++)
                        {
                            ReportRendererBase subRenderer = (ReportRendererBase)subReports.get(index);
                            if (!subRenderer.isFinished() && subRenderer.documentOutput != null)
                            {
                                subRenderer.WaitUntilFinished();
                            }
                        }
                    }
                    // A recorded failure is serialized into the output's error data; only a run
                    // without one processes subreports and saves the error state.
                    if (engine.LastException != null)
                    {
                        ReportException result = ReportExceptionFactory.createReportExceptionWithCause(engine.LastException);
                        documentOutput.setErrorData(cytanor.lib.util.IOFunctions.serialize(result));
                    }
                    else
                    {
                        try
                        {
                            ProcessSubreports();
                        }
                        catch (System.Exception cause)
                        {
                            // As Java's catch of Exception, this takes the runtime's exceptions too (a NullReferenceException
                            // is Java's NullPointerException), so the waiting callers are woken below.
                            java.lang.Exception ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(cause, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                            // When no Java exception can be mapped, the original exception is
                            // rethrown unchanged.
                            if (ex == null)
                            {
                                throw;
                            }
                            BaseUtils.printStackTrace(ex);
                            if (engine.LastException == null)
                            {
                                engine.LastException = ex;
                            }
                        }
                        BaseUtils.info("engine isFinish");
                        SaveErrorState(true);
                    }
                    // Waiters are woken in two steps: one thread waiting on LockObject, then,
                    // after the execution phase switches, every thread waiting on the engine once
                    // rendering is released.
                    lock (engine2.LockObject)
                    {
                        java.lang.Object.instancehelper_notify(engine2.LockObject);
                    }
                    layoutState.SwitchExecutionPhase(true);
                    lock (engine2)
                    {
                        engine2.ReleaseRendering();
                        java.lang.Object.instancehelper_notifyAll(engine2);
                    }
                }
                else
                {
                    // A subreport advances its parent's layoutIndex and wakes one thread waiting
                    // on this renderer's monitor.
                    layoutState.SwitchExecutionPhase(false);
                    lock (this)
                    {
                        GetParentRenderer().layoutIndex = GetParentRenderer().layoutIndex + 1;
                        java.lang.Object.instancehelper_notify(this);
                    }
                }
            }
        }

        protected internal virtual bool IsRenderingSuspended()
        {
            // The suspended state is read straight from isRightToLeft.
            return isRightToLeft;
        }

        public virtual DocumentOutput GetDocumentOutput()
        {
            return documentOutput;
        }

        public virtual ReportCacheKey GetCacheKey()
        {
            return cacheKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void WritePageStream(cytanor.shared.utils.MemoryStream ms, int i)
        {
            // The stream's bytes are copied out and added as page i through AddPage.
            byte[] array = ms.toByteArray();
            AddPage(array, i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual byte[] GetPageData(int i)
        {
            return documentOutput.getPageData(i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void StorePageData(int i, cytanor.shared.utils.MemoryStream ms)
        {
            // Unlike WritePageStream, this stores the bytes through SetPageData for page i.
            SetPageData(i, ms.toByteArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual int GetNextPageNumber()
        {
            // Example: with 5 pages stored this returns 6.
            return documentOutput.getPageCount() + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool CanRender(AbstractValueElement ave)
        {
            return FormatFormulaResolver.GetAllowFieldClipping(ave);
        }

        internal int ComputeRatio()
        {
            int num = columnOffset;
            int num2 = clipWidth;
            int result;
            // A clipWidth of -1 yields the negated columnOffset instead of a quotient; otherwise
            // integer division truncates toward zero. Example: columnOffset 25 with clipWidth 10
            // gives 2, and with clipWidth -1 gives -25.
            if (num2 == -1)
            {
                result = -num;
            }
            else
            {
                result = num / num2;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.awt.FontMetrics GetFontMetrics(AbstractFontElement afe)
        {
            return afe.GetFontMetrics(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual cytanor.font.layout.FontMetrics CreateLayout(string str1, int i1, int i2, string str2)
        {
            // The family name is remapped through FontMapper unless native fonts are in use, then
            // the layout comes from a font cache made by the shared FontProvider2 instance.
            if (!ReportRuntimeSupport.UseNativeFonts())
            {
                str1 = FontMapper.ResolveFamily(str1);
            }
            return FontProvider2.GetInstance().CreateFontCache().GetFontLayout(str1, i1, i2, false);
        }

        protected internal virtual Element GetRootElement()
        {
            return currentElement;
        }

        public virtual void DrawText(int i1, int i2, int i3, int i4, string str1, string str2)
        {
        }

        protected internal virtual bool AllowsPageBreak()
        {
            return true;
        }
    }
}
