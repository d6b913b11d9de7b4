/*
 * Runs a report print job as a progress task. run() prepares the print attributes, registers this
 * object as the PrinterJob's Printable, and reports completion, cancellation or errors. The
 * printing system then calls print() once per sheet index. print() maps the sheet to its first
 * report page, and for each slot on the sheet it fetches that page's bytes from RenderData,
 * positions a fresh Graphics2D through ApplySheetTransform, and replays the bytes through a
 * PageRenderTask into the shared Graphics2DRenderer. The nested PrintPageHost is the host those
 * tasks call back to; it reads currentPage, printAttributes, pageFormat and the renderer straight
 * from the outer object, so print() must set them before each task runs.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ArrayList = java.util.ArrayList;
using Math = java.lang.Math;
namespace cytanor.viewer
{
    [Implements(new string[] { "java.awt.print.Printable" })]
    [SourceFile("SourceFile")]
    public class PrinterJobProgress : Progress, java.awt.print.Printable
    {
        // Returns 1 (Printable.NO_SUCH_PAGE) when the sheet has no page to draw and 0
        // (PAGE_EXISTS) when at least one slot was drawn. With N-up, one call draws up to
        // pagesPerSheet consecutive range pages. pageData caches the bytes of currentPage, so a
        // repeated call for the same page reuses them instead of fetching them again.
        [LineNumberTable(new byte[] { 159, 73, 98, 105, 104, 127, 67, 135, 136, 137, 110, 104, 165, 127, 29, 110, 104, 232, 70, 106, 104, 168, 110, 127, 1, 106, 110, 150, 137, 120, 105, 171, byte.MaxValue, 4, 72, byte.MaxValue, 41, 57, 99, 120, 147, 111, 107, 159, 17, 111, 109, 143, 238, 24, byte.MaxValue, 16, 106, 99, 99, 104, 105, 99, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.awt.print.PrinterException" })]
        public virtual int print(java.awt.Graphics g, java.awt.print.PageFormat currentPageFormat, int pageIndex)
        {
            try
            {
                // init runs once, on the first call, when the printer's PageFormat first becomes
                // available; init has already run once from initPrintRequestAttributes.
                if (firstPrint)
                {
                    firstPrint = false;
                    // PageFormat sizes are in 1/72 inch, so dividing by 72 and multiplying by 2.54
                    // gives centimetres; for example, 595 points is about 20.99 cm.
                    ViewerUtils.debug(new java.lang.StringBuilder().append("PageFormat:").append(currentPageFormat.getWidth() / 72.0 * 2.54).append(" * ").append(currentPageFormat.getHeight() / 72.0 * 2.54).toString());
                    init();
                }
                // Stored before any rendering because the GetPrintable* fallbacks and the host's
                // CanRenderItem read it; once it is non-null, CanRenderItem takes its scaling
                // branch instead of its attribute-adjusting branch.
                pageFormat = currentPageFormat;
                var pageNumber = GetFirstPageOfSheet(pageIndex);
                // A sheet whose first page is out of range, or is -1 from GetFirstPageOfSheet,
                // ends the job.
                if (pageNumber > lastPage || pageNumber <= 0)
                {
                    pageData = null;
                    return 1;
                }
                for (var i = 0; i < pagesPerSheet; i++)
                {
                    // A later slot has run past the last page; slot 0 was already drawn, so the
                    // sheet still counts as existing.
                    if (pageNumber > lastPage || pageNumber <= 0)
                    {
                        pageData = null;
                        return 0;
                    }
                    // The cached bytes belong to the previous page, so they are dropped when the
                    // page changes and fetched again below.
                    if (currentPage != pageNumber)
                    {
                        pageData = null;
                        currentPage = pageNumber;
                    }
                    // Each slot draws on its own copy of g, so the rotate, translate and scale
                    // done by ApplySheetTransform do not build up from one slot to the next.
                    var graphics2D = (java.awt.Graphics2D)g.create();
                    graphics2D.setClip(0, 0, (int)currentPageFormat.getWidth(), (int)currentPageFormat.getHeight());
                    ApplySheetTransform(graphics2D, i);
                    renderer.BeginPaint(graphics2D);
                    var renderTask = new PageRenderTask(renderer, pageHost, false, true);
                    try
                    {
                        if (pageData == null)
                        {
                            pageData = renderData.getPageData(currentPage);
                            if (pageData == null)
                            {
                                // No data for this page: on slot 0 the whole sheet is empty, so 1
                                // is returned; on a later slot the sheet already has content, so 0
                                // is returned.
                                return (i != 0) ? 0 : 1;
                            }
                        }
                        renderTask.ApplyData(pageData);
                    }
                    catch (java.lang.Exception ex)
                    {
                        // The host signals refusals as a RuntimeException that wraps a
                        // PrinterException, and that cause is rethrown as is. Any other failure is
                        // wrapped in a new PrinterException that keeps the original as its cause.
                        if (ex is java.lang.RuntimeException && ex.getCause() is java.awt.print.PrinterException)
                        {
                            throw (java.awt.print.PrinterException)ex.getCause();
                        }
                        var printerException = new java.awt.print.PrinterException(ex.toString());
                        printerException.initCause(ex);
                        throw printerException;
                    }
                    // Progress rises once per distinct page, even when the job calls print again
                    // for a sheet it has already drawn, because highestPrintedPage only grows.
                    if (highestPrintedPage < currentPage)
                    {
                        highestPrintedPage = currentPage;
                        setProgress(getProgress() + 1);
                    }
                    // PageRanges.next gives the next member above pageNumber, or -1 when there is
                    // none; the check at the top of the loop turns -1 into the end of the sheet.
                    pageNumber = pageRanges.next(pageNumber);
                }
                return 0;
            }
            catch (java.awt.print.PrinterException ex)
            {
                // Logged here and rethrown, so the job and then run() still see the exception.
                ViewerUtils.printStackTrace(ex);
                throw;
            }
            catch (java.lang.RuntimeException ex)
            {
                ViewerUtils.printStackTrace(ex);
                throw;
            }
        }

        // Converts the NumberUp attribute into a layout that ApplySheetTransform supports (1, 2,
        // 4, 8, 9 or 16), rounding down to the nearest one: 3 becomes 2, 5 to 7 become 4, 10 to 15
        // become 9, and anything not matched in the switch becomes 16. For example, NumberUp 6
        // gives a 2×2 grid. The attribute is removed from printAttributes, so printerJob.print
        // does not receive it, and any later call finds nothing and leaves pagesPerSheet as it is.
        [LineNumberTable(new byte[] { 159, 95, 66, 119, 100, 130, 110, 141, byte.MaxValue, 49, 72, 131, 104, 195, 104, 227, 71, 105, 163, 169 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyNumberUp()
        {
            var attributeSet = printAttributes;
            var category = ClassLiteral<javax.print.attribute.standard.NumberUp>.Value;
            var attributeValue = attributeSet.get(category);
            var numberUp = (javax.print.attribute.standard.NumberUp)attributeValue;
            if (numberUp == null)
            {
                return;
            }
            printAttributes.remove(numberUp);
            pagesPerSheet = numberUp.getValue();
            switch (pagesPerSheet)
            {
                case 1:
                case 2:
                case 4:
                case 8:
                case 9:
                case 16:
                    return;
                case 3:
                    pagesPerSheet = 2;
                    return;
                case 5:
                case 6:
                case 7:
                    pagesPerSheet = 4;
                    return;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    pagesPerSheet = 9;
                    return;
            }
            pagesPerSheet = 16;
        }

        // Only the landscape variants of OrientationRequested count as not portrait; a missing
        // attribute is treated as portrait.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 28, 130, 114 })]
        private bool IsPortrait()
        {
            var attributeSet = printAttributes;
            var category = ClassLiteral<javax.print.attribute.standard.OrientationRequested>.Value;
            var attributeValue = attributeSet.get(category);
            return (attributeValue == null || attributeValue == javax.print.attribute.standard.OrientationRequested.PORTRAIT || attributeValue == javax.print.attribute.standard.OrientationRequested.REVERSE_PORTRAIT);
        }

        // MediaPrintableArea values read with units of 25400 (micrometres per inch) come out in
        // inches, and multiplying by 72 gives PageFormat points; for example, 7.5 inches becomes
        // 540. The area is read as portrait, so in landscape its height serves as the width.
        // Without the attribute, the PageFormat's imageable width is used. The next three methods
        // follow the same pattern for the height and the origin.
        [LineNumberTable(new byte[] { 159, 25, 130, 119, 100, 105, 152, 184 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetPrintableWidth()
        {
            var attributeValue = printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value);
            var mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)attributeValue;
            if (mediaPrintableArea != null)
            {
                if (IsPortrait())
                {
                    return mediaPrintableArea.getWidth(25400) * 72.0;
                }
                return mediaPrintableArea.getHeight(25400) * 72.0;
            }

            return pageFormat.getImageableWidth();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 20, 66, 119, 100, 105, 152, 184
        })]
        private double GetPrintableHeight()
        {
            // Mirror of GetPrintableWidth: in landscape the area's width is returned as the
            // height.
            var attributeValue = printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value);
            var mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)attributeValue;
            if (mediaPrintableArea != null)
            {
                if (IsPortrait())
                {
                    return mediaPrintableArea.getHeight(25400) * 72.0;
                }

                return mediaPrintableArea.getWidth(25400) * 72.0;
            }

            return pageFormat.getImageableHeight();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 16, 130, 119, 100, 105, 152, 184
        })]
        private double GetPrintableX()
        {
            // In landscape the area's Y offset serves as the X origin, matching the swap of width
            // and height.
            var attributeValue = printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value);
            var mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)attributeValue;
            if (mediaPrintableArea != null)
            {
                if (IsPortrait())
                {
                    return mediaPrintableArea.getX(25400) * 72.0;
                }

                return mediaPrintableArea.getY(25400) * 72.0;
            }

            return pageFormat.getImageableX();
        }

        [LineNumberTable(new byte[]
        {
            159, 11, 66, 119, 100, 105, 152, 184
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetPrintableY()
        {
            // In landscape the area's X offset serves as the Y origin.
            var attributeValue = printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value);
            var mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)attributeValue;
            if (mediaPrintableArea != null)
            {
                if (IsPortrait())
                {
                    return mediaPrintableArea.getY(25400) * 72.0;
                }

                return mediaPrintableArea.getX(25400) * 72.0;
            }

            return pageFormat.getImageableY();
        }

        // Sets up gd so that slot i of the current sheet draws a scaled-down page in its grid
        // cell. With k cells in one direction, k-1 full page sizes plus one printable size must
        // fit into the printable size, which gives each factor. For example, 4-up on 595×842 paper
        // with a 540×780 printable area gives 540/1135≈0.476 and 780/1622≈0.481, so the scale is
        // 0.476. When pagesPerSheet is 1, the method returns before changing gd.
        [LineNumberTable(new byte[]
        {
            159, 54, 130, 240, 70, 100, 105, 105, 110, 145, 105, 105, 110, 175, 159, 48, 103, 105, 173, 112, 152, 111, 102, 166, 105, 106, 173, 111, 102, 166, 106, 115, 173, 112,
            184, 111, 102, 166, 115, 116, 141, 111, 102, 163, 115, 116, 141, 111, 102, 195, 130, 100, 101, 101, 197, 191, 12, 115, 48, 198, 205
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySheetTransform(java.awt.Graphics2D gd, int i)
        {
            // In PageFormat, orientation value 1 is PORTRAIT; for landscape, the printable and
            // paper sizes are swapped so that the grid formulas work along the page's own axes.
            var portrait = pageFormat.getOrientation() == 1;

            double printableWidth, printableHeight, paperWidth, paperHeight;
            if (portrait)
            {
                printableWidth = GetPrintableWidth();
                printableHeight = GetPrintableHeight();
                paperWidth = pageFormat.getWidth();
                paperHeight = pageFormat.getHeight();
            }
            else
            {
                printableWidth = GetPrintableHeight();
                printableHeight = GetPrintableWidth();
                paperWidth = pageFormat.getHeight();
                paperHeight = pageFormat.getWidth();
            }

            double scale;
            int column, row;
            switch (pagesPerSheet)
            {
                case 2:
                    {
                        var horizontal = printableWidth / printableHeight;
                        var vertical = printableHeight / (paperWidth + printableWidth);
                        scale = Math.min(horizontal, vertical);
                        // The 2-up and 8-up layouts turn the sheet a quarter turn and move the
                        // origin back by the page width, so the pages sit side by side along the
                        // long edge.
                        gd.rotate(Math.PI / 2.0);
                        gd.translate(0.0, -pageFormat.getWidth());
                        column = i % 2;
                        row = i / 2;
                        break;
                    }
                case 4:
                    {
                        var horizontal = printableWidth / (paperWidth + printableWidth);
                        var vertical = printableHeight / (paperHeight + printableHeight);
                        scale = Math.min(horizontal, vertical);
                        column = i % 2;
                        row = i / 2;
                        break;
                    }
                case 8:
                    {
                        var horizontal = printableWidth / (paperHeight + printableHeight);
                        var vertical = printableHeight / (3.0 * paperWidth + printableWidth);
                        scale = Math.min(horizontal, vertical);
                        gd.rotate(Math.PI / 2.0);
                        gd.translate(0.0, -pageFormat.getWidth());
                        // 8-up uses 4 columns and 2 rows; slot 5, for example, lands in column 1
                        // of row 1.
                        column = i % 4;
                        row = i / 4;
                        break;
                    }
                case 9:
                    {
                        var horizontal = printableWidth / (2.0 * paperWidth + printableWidth);
                        var vertical = printableHeight / (2.0 * paperHeight + printableHeight);
                        scale = Math.min(horizontal, vertical);
                        column = i % 3;
                        row = i / 3;
                        break;
                    }
                case 16:
                    {
                        var horizontal = printableWidth / (3.0 * paperWidth + printableWidth);
                        var vertical = printableHeight / (3.0 * paperHeight + printableHeight);
                        scale = Math.min(horizontal, vertical);
                        column = i % 4;
                        row = i / 4;
                        break;
                    }
                default:
                    return;
            }

            if (!portrait)
            {
                // In landscape, the column and the row swap, so slots fill along the other axis.
                var swap = column;
                column = row;
                row = swap;
            }

            // Each step in the grid moves by one full scaled page, measured with the PageFormat's
            // own width and height and not with the swapped paper sizes.
            gd.translate(column * pageFormat.getWidth() * scale, row * pageFormat.getHeight() * scale);

            // Moving by origin − origin×scale keeps the printable origin in place after scaling;
            // for example, with X=36 and scale 0.5 it moves by 18, and 36×0.5+18 = 36.
            gd.translate(GetPrintableX() - GetPrintableX() * scale, GetPrintableY() - GetPrintableY() * scale);

            // The scale comes last, so the translations above are in sheet units and not in scaled
            // units.
            gd.scale(scale, scale);
        }

        // When no page range was given, or lastPage is unusable (≤0 or int.MaxValue), lastPage and
        // totalPages both become the document's page count, and a range from firstPage to lastPage
        // is built, so print() can step through pages with pageRanges. It then sets the renderer
        // options and resolves N-up.
        [LineNumberTable(new byte[]
        {
            159, 99, 130, 127, 0, 125, 152, 127, 3, 141, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init()
        {
            if (pageRanges == null || lastPage <= 0 || lastPage == int.MaxValue)
            {
                this.lastPage = (this.totalPages = renderData.getPageCount());
                pageRanges = new javax.print.attribute.standard.PageRanges(firstPage, lastPage);
            }

            // Image transparency is enabled only when the job's attribute set holds a Transparency
            // entry.
            renderer.SetImageTransparency((printAttributes.get(ClassLiteral<cytanor.viewer.print.Transparency>.Value) != null) ? true : false);

            renderer.SetFastImageScaling(true);

            ApplyNumberUp();
        }

        // Called by run() before printerJob.print. It sets the progress total to totalPages. If
        // Media, OrientationRequested or MediaPrintableArea is missing, page 1 is run through a
        // render task while pageFormat is still null, so any CanRenderItem call from it takes the
        // branch that passes the layout metrics and the attribute set to
        // SwingReportView.ApplyPageAttributes and may clamp MediaPrintableArea.
        [LineNumberTable(new byte[]
                                                                                             {
                                                                                                 159, 110, 98, 103, 109, 159, 24, 117, 110,
                                                                                                 136, 105
                                                                                             })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void initPrintRequestAttributes()
        {
            init();
            setTotalProgress(totalPages);
            if (printAttributes.get(ClassLiteral<javax.print.attribute.standard.Media>.Value) == null ||
               printAttributes.get(ClassLiteral<javax.print.attribute.standard.OrientationRequested>.Value) == null ||
               printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value) == null)
            {
                var renderTask = new PageRenderTask(renderer, pageHost, false, true);

                // Page 1 is fetched directly, whatever the page ranges say.
                var bs = renderData.getPageData(1);

                renderTask.ApplyData(bs);
            }

            // Has an effect only if a NumberUp entry is back in printAttributes by this point,
            // because init already removed any earlier one.
            ApplyNumberUp();
        }

        // Maps a 0-based sheet index to the page that begins that sheet, or returns -1. With 1-up,
        // sheet k is page k+1 directly, and print() checks it against lastPage. Otherwise the
        // method finds page sheetIndex+1 among the range members, counting the members before it,
        // and then skips that count times (pagesPerSheet-1) more members. With ranges 1-10 and
        // 4-up: sheet 1 finds page 2 after 1 member and skips 3 to reach page 5; sheet 3 finds
        // page 4 and would skip 9 to reach page 13, which is past 10, so it returns -1.
        [LineNumberTable(new byte[]
        {
            159, 84, 162, 106, 197, 99, 131, 110, 103, 131, 101, 131, 167, 108, 103, 110,
            101, 227, 61, 231, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetFirstPageOfSheet(int sheetIndex)
        {
            if (pagesPerSheet == 1)
            {
                return sheetIndex + 1;
            }
            var page = 0;
            var precedingSheets = 0;
            for (; ; )
            {
                page = this.pageRanges.next(page);
                if (page == sheetIndex + 1)
                {
                    break;
                }
                // Page sheetIndex+1 is not a member of the ranges, so next has run out and
                // returned -1.
                if (page <= 0)
                {
                    return -1;
                }
                precedingSheets++;
            }
            var pagesToSkip = precedingSheets * (this.pagesPerSheet - 1);
            for (var j = 0; j < pagesToSkip; j++)
            {
                page = this.pageRanges.next(page);
                if (page == -1)
                {
                    return -1;
                }
            }
            return page;
        }

        // Reads PageRanges from the request: firstPage is the lower bound of the first member,
        // lastPage is the upper bound of the last member, and totalPages sums the lengths of all
        // members. For example, 2-4 and 7-9 give firstPage 2, lastPage 9 and totalPages 6. Without
        // ranges, firstPage is 1 and lastPage and totalPages are 0, and init later replaces those
        // zeros with the document's page count.
        [LineNumberTable(new byte[]
        {
            159, 125, 162, 235, 42, 108, 168, 108, 110, 136, 232, 79, 119, 104, 108, 109,
            104, 101, 100, 138, 119, 234, 58, 231, 73, 104, 104, 169, 103, 105, 127, 4,
            104, 109, 115, 217
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinterJobProgress(ReportView parent, java.awt.print.PrinterJob printerJob, javax.print.attribute.PrintRequestAttributeSet attributeSet, RenderData data) : base(parent, 1)
        {
            renderer = new Graphics2DRenderer();
            currentPage = 0;
            this.pendingItems = new ArrayList();
            pageHost = new PrintPageHost(this);
            firstPrint = true;
            pagesPerSheet = 1;
            var attributeValue = attributeSet.get(ClassLiteral<javax.print.attribute.standard.PageRanges>.Value);
            this.pageRanges = (javax.print.attribute.standard.PageRanges)attributeValue;
            this.firstPage = 1;
            if (pageRanges != null)
            {
                var members = this.pageRanges.getMembers();
                for (var i = 0; i < members.Length; i++)
                {
                    var array = members[i];
                    if (i == 0)
                    {
                        firstPage = array[0];
                    }
                    this.totalPages += array[1] - array[0] + 1;
                    this.lastPage = array[1];
                }
            }
            this.printerJob = printerJob;
            printAttributes = attributeSet;
            this.renderData = data;
            if (printerJob != null)
            {
                var printService = printerJob.getPrintService();
                // Only when resolution is supported by the service but neither the request nor the
                // service default supplies one, and only when the java.version property starts
                // with "9.", is 600×600 added in ResolutionSyntax.DPI units (100).
                if (this.printAttributes.get(ClassLiteral<javax.print.attribute.standard.PrinterResolution>.Value) == null && printService.isAttributeCategorySupported(ClassLiteral<javax.print.attribute.standard.PrinterResolution>.Value) && printService.getDefaultAttributeValue(ClassLiteral<javax.print.attribute.standard.PrinterResolution>.Value) == null)
                {
                    var property = java.lang.System.getProperty("java.version");
                    if (property != null && property.StartsWith("9.", System.StringComparison.Ordinal))
                    {
                        this.printAttributes.add(new javax.print.attribute.standard.PrinterResolution(600, 600, 100));
                    }
                }
            }
        }

        [LineNumberTable(109)]
        public sealed override string getName()
        {
            return "PrinterJobProgress";
        }

        // Cancels the printer job first, then marks the task as canceled, then interrupts the base
        // class's worker thread.
        [LineNumberTable(new byte[]
        {
            159, 113, 162, 108, 104, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void cancel()
        {
            printerJob.cancel();
            setStatus(STATUS_CANCELED);
            this.worker.interrupt();
        }

        // printerJob.print receives printAttributes after the changes made by
        // initPrintRequestAttributes and ApplyNumberUp. A RuntimeException that wraps a
        // PrinterException is unwrapped so that its message is the one reported. A
        // PrinterAbortException is only logged and sets the canceled status, and is not shown as
        // an error. flag stops the outer finally from clearing the listeners a second time once
        // the success path or the catch path has run.
        [LineNumberTable(new byte[]
        {
            159, 106, 130, 103, 109, 114, 245, 81, 103, 39, 103, 232, 48, 98, 118, 136,
            137, 245, 69, 108, 172, 103, 36, 99, 99
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void run()
        {
            var flag = false;
            try
            {
                initPrintRequestAttributes();
                printerJob.setPrintable(this);
                printerJob.print(printAttributes);
                setStatus(STATUS_COMPLETED);
                flag = true;
            }
            catch (System.Exception ex)
            {
                flag = true;
                try
                {
                    System.Exception error = ex;
                    if (error is java.lang.RuntimeException && java.lang.Throwable.instancehelper_getCause(error) is java.awt.print.PrinterException)
                    {
                        error = java.lang.Throwable.instancehelper_getCause(error);
                    }
                    if (!(error is java.awt.print.PrinterAbortException))
                    {
                        showError(new ViewerException(java.lang.Throwable.instancehelper_toString(error), error));
                    }
                    else
                    {
                        ViewerUtils.debug(java.lang.Throwable.instancehelper_toString(error));
                        setStatus(STATUS_CANCELED);
                    }
                }
                finally
                {
                    this.ClearPropertyChangeListeners();
                }
                return;
            }
            finally
            {
                if (!flag)
                {
                    this.ClearPropertyChangeListeners();
                }
            }
            this.ClearPropertyChangeListeners();
        }

        // Set of report pages to print, taken from the request or built by init; print() and
        // GetFirstPageOfSheet step through it with next.
        private javax.print.attribute.standard.PageRanges pageRanges;

        private int lastPage;

        private int firstPage;

        // Used as the progress total; it counts range pages, not sheets.
        private int totalPages;

        // Highest page counted so far, so that printing a sheet again does not raise progress
        // twice.
        private int highestPrintedPage;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.awt.print.PrinterJob printerJob;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private RenderData renderData;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Graphics2DRenderer renderer;

        // The page whose bytes are in pageData; the host's getPage reports it to the render task.
        private int currentPage;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private javax.print.attribute.PrintRequestAttributeSet printAttributes;

        // Null until the first print call; CanRenderItem uses null as the signal to adjust
        // attributes instead of drawing.
        private java.awt.print.PageFormat pageFormat;

        // Shared with ViewerUtils.GetFont and emptied by the host's Refresh.
        private ArrayList pendingItems;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private PrintPageHost pageHost;

        private bool firstPrint;

        // Serialized data of currentPage; it is cleared whenever the page changes or the range
        // ends.
        private byte[] pageData;

        // Number of report pages per physical sheet; it is 1 until ApplyNumberUp changes it, and
        // after that it is one of 1, 2, 4, 8, 9 or 16.
        private int pagesPerSheet;

        // The callback object given to every PageRenderTask this class creates; every member reads
        // or changes the state of the outer PrinterJobProgress.
        [InnerClass(null, Modifiers.Private)]
        internal class PrintPageHost : java.lang.Object, IPageHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(538)]
            internal PrintPageHost(PrinterJobProgress pjp)
            {
                printer = pjp;
            }

            [LineNumberTable(545)]
            public virtual void LoadData(byte[] barr)
            {
            }

            [LineNumberTable(554)]
            public virtual byte[] GetData()
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(559)]
            public virtual RenderData getReportData()
            {
                return printer.renderData;
            }

            [LineNumberTable(568)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int getPage()
            {
                // Reflects the page print() set before it created the current render task.
                return printer.currentPage;
            }

            /// <summary>
            /// Applies the job's attributes to the report settings, then refuses with a
            /// PrinterException wrapped in a RuntimeException when IsOptionI is set or IsOptionD is
            /// not set. print() and run() unwrap it, so the message reaches the user.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                158, 254, 98, 114, 105, 150, 105, 150
            })]
            public virtual bool CanRenderElement(ViewerSettings settings)
            {
                SwingReportView.ApplyJobAttributes(settings, printer.printAttributes);
                if (settings.IsOptionI)
                {
                    var ex = new java.awt.print.PrinterException("Report has no rows.");
                    throw new java.lang.RuntimeException(ex);
                }
                if (!settings.IsOptionD)
                {
                    var ex2 = new java.awt.print.PrinterException("Printing is disabled for this report template.");
                    throw new java.lang.RuntimeException(ex2);
                }
                return true;
            }

            /// <summary>
            /// With no PageFormat yet, it applies the report's page attributes to the request,
            /// clamps the requested printable area, and returns false. Once printing has started,
            /// it scales and moves the renderer's graphics into the printable area and returns
            /// true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                158, 250, 66, 209, 178, 127, 12, 127, 13, 126, 143, 124, 109, 110, 110, 142,
                110, 110, 110, 142, 132, 102, 100, 164, 103, 101, 164, 110, 108, 164, 111, 109,
                164, 101, byte.MaxValue, 4, 69, 227, 69, 127, 2, 127, 2, 173, 159, 55,
                116
            })]
            public virtual bool CanRenderItem(LayoutMetrics metrics)
            {
                if (printer.pageFormat == null)
                {
                    SwingReportView.ApplyPageAttributes(metrics, printer.printAttributes);
                    // Clamping is skipped when the request carries FormPrint; otherwise the first
                    // supported printable area for pageable output bounds the requested one.
                    if (printer.printerJob != null && printer.printAttributes.get(ClassLiteral<cytanor.viewer.print.FormPrint>.Value) == null)
                    {
                        var supportedAttributeValues = printer.printerJob.getPrintService().getSupportedAttributeValues(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value, javax.print.DocFlavor.SERVICE_FORMATTED.PAGEABLE, printer.printAttributes);
                        if (supportedAttributeValues is javax.print.attribute.standard.MediaPrintableArea[] && ((javax.print.attribute.standard.MediaPrintableArea[])supportedAttributeValues).Length > 0)
                        {
                            var supportedArea = ((javax.print.attribute.standard.MediaPrintableArea[])supportedAttributeValues)[0];
                            var requestedArea = (javax.print.attribute.standard.MediaPrintableArea)printer.printAttributes.get(ClassLiteral<javax.print.attribute.standard.MediaPrintableArea>.Value);
                            // Both areas are read in units of 1000 (MediaPrintableArea.MM,
                            // micrometres). For example, a requested x of 5000 with a width of
                            // 200000, against a supported x of 6350 with a width of 196850,
                            // becomes x 6350 and width 203200−6350 = 196850.
                            var x = requestedArea.getX(1000);
                            var y = requestedArea.getY(1000);
                            var width = requestedArea.getWidth(1000);
                            var height = requestedArea.getHeight(1000);
                            var supportedX = supportedArea.getX(1000);
                            var supportedY = supportedArea.getY(1000);
                            var supportedWidth = supportedArea.getWidth(1000);
                            var supportedHeight = supportedArea.getHeight(1000);
                            var changed = false;
                            if (x < supportedX)
                            {
                                x = supportedX;
                                changed = true;
                            }
                            if (y < supportedY)
                            {
                                y = supportedY;
                                changed = true;
                            }
                            if (x + width > supportedX + supportedWidth)
                            {
                                width = supportedX + supportedWidth - x;
                                changed = true;
                            }
                            if (y + height > supportedY + supportedHeight)
                            {
                                height = supportedY + supportedHeight - y;
                                changed = true;
                            }
                            if (changed)
                            {
                                // A new area is added only when a value had to change; it replaces
                                // the earlier MediaPrintableArea in the set.
                                printer.printAttributes.add(new javax.print.attribute.standard.MediaPrintableArea(x, y, width, height, 1000));
                            }
                        }
                    }
                    return false;
                }

                // Both ratios carry the same factor of 15 as the translation below, and the
                // smaller one is used, so the content fits in both directions; for example, a
                // printable width of 540 over a GetLeft of 8100 gives 540/8100×15 = 1.0.
                var scaleX = printer.GetPrintableWidth() / metrics.GetLeft() * 15.0;
                var scaleY = printer.GetPrintableHeight() / metrics.GetTop() * 15.0;
                var zoom = Math.min(scaleX, scaleY);
                printer.renderer.GetGraphics().translate(printer.GetPrintableX() * 15.0 - metrics.GetRight() * zoom, printer.GetPrintableY() * 15.0 - metrics.GetBottom() * zoom);
                printer.renderer.setZoomFactor((float)zoom);
                return true;
            }

            [LineNumberTable(666)]
            public virtual bool HasMorePages()
            {
                // Each render task covers exactly one page; print() moves between pages itself.
                return false;
            }

            [LineNumberTable(675)]
            public virtual void SetPrompts(PromptData[] pdarr)
            {
            }

            [LineNumberTable(678)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual java.awt.Font GetFont(int i1, int i2)
            {
                // Font lookup goes through the shared pendingItems list and the report data of the
                // outer object.
                return ViewerUtils.GetFont(printer.pendingItems, i1, i2, printer.renderData);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 158, 228, 162, 111 })]
            public virtual void showError(System.Exception th)
            {
                // Passes errors on to the outer progress object, which shows them.
                printer.showError(th);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 158, 226, 66, 115 })]
            public virtual void Refresh()
            {
                // Empties the list that GetFont reads from.
                printer.pendingItems.clear();
            }

            private readonly PrinterJobProgress printer;
        }
    }
}
