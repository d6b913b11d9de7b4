// Stand-in for java.awt.print: page geometry (Paper, PageFormat, Book) is real; PrinterJob finds no printer, so printing reports PrinterException.
namespace java.awt.print
{
    public partial interface Printable
    {
        int print(Graphics graphics, PageFormat pageFormat, int pageIndex);
        public static partial class __Fields { public const int PAGE_EXISTS = 0, NO_SUCH_PAGE = 1; }
    }
    public partial interface Pageable
    {
        int getNumberOfPages();
        PageFormat getPageFormat(int pageIndex);
        Printable getPrintable(int pageIndex);
        public static partial class __Fields { public const int UNKNOWN_NUMBER_OF_PAGES = -1; }
    }
    public partial interface PrinterGraphics { PrinterJob getPrinterJob(); }

    public partial class Paper : java.lang.Object, java.lang.Cloneable.__Interface
    {
        private double mHeight = 11 * 72, mWidth = 8.5 * 72;
        private geom.Rectangle2D mImageableArea;
        public Paper() { mImageableArea = new geom.Rectangle2D.Double(72, 72, mWidth - 144, mHeight - 144); }
        public virtual double getHeight() => mHeight;
        public virtual double getWidth() => mWidth;
        public virtual void setSize(double width, double height) { mWidth = width; mHeight = height; }
        public virtual void setImageableArea(double x, double y, double width, double height) => mImageableArea = new geom.Rectangle2D.Double(x, y, width, height);
        public virtual double getImageableX() => mImageableArea.getX();
        public virtual double getImageableY() => mImageableArea.getY();
        public virtual double getImageableWidth() => mImageableArea.getWidth();
        public virtual double getImageableHeight() => mImageableArea.getHeight();
        public override object clone() { var p = (Paper)MemberwiseClone(); p.mImageableArea = (geom.Rectangle2D)mImageableArea.clone(); return p; }
    }

    public partial class PageFormat : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public const int LANDSCAPE = 0, PORTRAIT = 1, REVERSE_LANDSCAPE = 2;
        private Paper mPaper = new Paper();
        private int mOrientation = PORTRAIT;
        public PageFormat() { }
        public override object clone() { var f = (PageFormat)MemberwiseClone(); f.mPaper = (Paper)mPaper.clone(); return f; }
        public virtual double getWidth() => mOrientation == PORTRAIT ? mPaper.getWidth() : mPaper.getHeight();
        public virtual double getHeight() => mOrientation == PORTRAIT ? mPaper.getHeight() : mPaper.getWidth();
        public virtual double getImageableX() => mOrientation switch
        {
            LANDSCAPE => mPaper.getHeight() - (mPaper.getImageableY() + mPaper.getImageableHeight()),
            PORTRAIT => mPaper.getImageableX(),
            _ => mPaper.getImageableY()
        };
        public virtual double getImageableY() => mOrientation switch
        {
            LANDSCAPE => mPaper.getImageableX(),
            PORTRAIT => mPaper.getImageableY(),
            _ => mPaper.getWidth() - (mPaper.getImageableX() + mPaper.getImageableWidth())
        };
        public virtual double getImageableWidth() => mOrientation == PORTRAIT ? mPaper.getImageableWidth() : mPaper.getImageableHeight();
        public virtual double getImageableHeight() => mOrientation == PORTRAIT ? mPaper.getImageableHeight() : mPaper.getImageableWidth();
        public virtual Paper getPaper() => (Paper)mPaper.clone();
        public virtual void setPaper(Paper paper) => mPaper = (Paper)paper.clone();
        public virtual void setOrientation(int orientation)
        {
            if (orientation != LANDSCAPE && orientation != PORTRAIT && orientation != REVERSE_LANDSCAPE) throw new java.lang.IllegalArgumentException();
            mOrientation = orientation;
        }
        public virtual int getOrientation() => mOrientation;
        public virtual double[] getMatrix() => mOrientation switch
        {
            LANDSCAPE => new double[] { 0, -1, 1, 0, 0, mPaper.getHeight() },
            PORTRAIT => new double[] { 1, 0, 0, 1, 0, 0 },
            _ => new double[] { 0, 1, -1, 0, mPaper.getWidth(), 0 }
        };
    }

    public partial class Book : java.lang.Object, Pageable
    {
        private readonly global::System.Collections.Generic.List<(Printable painter, PageFormat format)> pages = new();
        public Book() { }
        public virtual int getNumberOfPages() => pages.Count;
        private (Printable, PageFormat) Page(int i)
        {
            if (i < 0 || i >= pages.Count) throw new java.lang.IndexOutOfBoundsException(i);
            return pages[i];
        }
        public virtual PageFormat getPageFormat(int pageIndex) => Page(pageIndex).Item2;
        public virtual Printable getPrintable(int pageIndex) => Page(pageIndex).Item1;
        public virtual void setPage(int pageIndex, Printable painter, PageFormat page)
        {
            if (painter == null) throw new java.lang.NullPointerException("painter is null");
            if (page == null) throw new java.lang.NullPointerException("page is null");
            // An index outside the list throws the .NET ArgumentOutOfRangeException here, where
            // the JDK throws an IndexOutOfBoundsException.
            pages[pageIndex] = (painter, page);
        }
        /// <summary>
        /// Unlike the JDK, which throws NullPointerException for a null painter or page, this stub
        /// appends null entries without checking.
        /// </summary>
        public virtual void append(Printable painter, PageFormat page) => pages.Add((painter, page));
        public virtual void append(Printable painter, PageFormat page, int numPages) { for (int i = 0; i < numPages; i++) append(painter, page); }
    }

    public partial class PrinterException : java.lang.Exception
    {
        public PrinterException() { }
        public PrinterException(string msg) : base(msg) { }
    }
    public partial class PrinterAbortException : PrinterException
    {
        public PrinterAbortException() { }
        public PrinterAbortException(string msg) : base(msg) { }
    }
    public partial class PrinterIOException : PrinterException
    {
        private readonly java.io.IOException mException;
        public PrinterIOException(java.io.IOException exception) : base(exception?.getMessage()) { mException = exception; }
        public virtual java.io.IOException getIOException() => mException;
    }

    public abstract partial class PrinterJob : java.lang.Object
    {
        public PrinterJob() { }
        /// <summary>
        /// Always returns a job with no printer behind it, where the JDK returns a platform job
        /// that can print to installed services.
        /// </summary>
        public static PrinterJob getPrinterJob() => new NoPrinterJob();
        /// <summary>
        /// Always empty here, while the JDK lists the installed print services.
        /// </summary>
        public static javax.print.PrintService[] lookupPrintServices() => new javax.print.PrintService[0];
        public static javax.print.StreamPrintServiceFactory[] lookupStreamPrintServices(string mimeType) => new javax.print.StreamPrintServiceFactory[0];
        public virtual javax.print.PrintService getPrintService() => null;
        public virtual void setPrintService(javax.print.PrintService service) => throw new PrinterException("Setting a service is not supported on this class");
        public abstract void setPrintable(Printable painter);
        public abstract void setPrintable(Printable painter, PageFormat format);
        public abstract void setPageable(Pageable document);
        public abstract bool printDialog();
        public virtual bool printDialog(javax.print.attribute.PrintRequestAttributeSet attributes) { if (attributes == null) throw new java.lang.NullPointerException("attributes"); return printDialog(); }
        public abstract PageFormat pageDialog(PageFormat page);
        public virtual PageFormat pageDialog(javax.print.attribute.PrintRequestAttributeSet attributes) { if (attributes == null) throw new java.lang.NullPointerException("attributes"); return pageDialog(defaultPage()); }
        public abstract PageFormat defaultPage(PageFormat page);
        public virtual PageFormat defaultPage() => defaultPage(new PageFormat());
        /// <summary>
        /// The attributes are ignored here, whereas the JDK applies the requested media and
        /// orientation to the returned format.
        /// </summary>
        public virtual PageFormat getPageFormat(javax.print.attribute.PrintRequestAttributeSet attributes) => defaultPage();
        public abstract PageFormat validatePage(PageFormat page);
        public abstract void print();
        public virtual void print(javax.print.attribute.PrintRequestAttributeSet attributes) => print();
        public abstract void setCopies(int copies);
        public abstract int getCopies();
        public abstract string getUserName();
        public abstract void setJobName(string jobName);
        public abstract string getJobName();
        public abstract void cancel();
        public abstract bool isCancelled();

        private sealed class NoPrinterJob : PrinterJob
        {
            private int copies = 1; private string jobName = "Java Printing"; private bool cancelled;
            private Pageable document; private Printable painter;
            public override void setPrintable(Printable painter) => this.painter = painter;
            /// <summary>
            /// The format is dropped, and the stored painter is never printed because print always
            /// throws.
            /// </summary>
            public override void setPrintable(Printable painter, PageFormat format) => this.painter = painter;
            public override void setPageable(Pageable document) => this.document = document ?? throw new java.lang.NullPointerException();
            /// <summary>
            /// Always throws HeadlessException, where a real job shows a native dialog unless the
            /// environment is headless.
            /// </summary>
            public override bool printDialog() => throw new HeadlessException();
            public override PageFormat pageDialog(PageFormat page) => throw new HeadlessException();
            /// <summary>
            /// Returns an unchanged copy, where a real job sets the paper to the printer's default.
            /// </summary>
            public override PageFormat defaultPage(PageFormat page) => (PageFormat)page.clone();
            /// <summary>
            /// Also an unchanged copy, where a real job fits the imageable area to what the printer
            /// can print.
            /// </summary>
            public override PageFormat validatePage(PageFormat page) => (PageFormat)page.clone();
            public override void print() => throw new PrinterException("No print service found.");
            public override void setCopies(int copies) => this.copies = copies;
            public override int getCopies() => copies;
            public override string getUserName() => java.lang.System.getProperty("user.name");
            public override void setJobName(string jobName) => this.jobName = jobName;
            public override string getJobName() => jobName;
            public override void cancel() => cancelled = true;
            public override bool isCancelled() => cancelled;
        }
    }
}

namespace javax.print
{
    public abstract partial class StreamPrintServiceFactory : java.lang.Object
    {
        /// <summary>
        /// Always empty here, while the JDK finds installed factories, including one for PostScript
        /// output.
        /// </summary>
        public static StreamPrintServiceFactory[] lookupStreamPrintServiceFactories(DocFlavor flavor, string outputMimeType) => new StreamPrintServiceFactory[0];
        public abstract string getOutputFormat();
    }
}
