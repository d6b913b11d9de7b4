/*
 * Loads a native report template on Windows by handing a file to an external reader program and
 * parsing what it returns into the renderer. LoadTemplate first gets a file: the report URL's own
 * local file, or a temporary copy of the given bytes. It then picks either a ReportReaderStart
 * service or a classic reportreader.exe process, and system properties can point to either
 * executable. A static flag moves later loads to the classic reader once the service has crashed,
 * and a shutdown hook stops the service when the JVM exits.
 */
namespace cytanor.report;

using cytanor.lib.core;
using cytanor.lib.util;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.report.reader;
using cytanor.report.util;
using java.io;
using java.lang;
using java.net;
using java.nio.charset;

/// <summary>
/// Class to use the reportreader.exe for reading.
/// </summary>
public class ReportTemplateLoader : Object
{
    /// <summary>
    /// Supplies the report URL, engine and summary info, and receives the parsed report from both
    /// reader paths.
    /// </summary>
    private ReportRendererBase renderer;
    /// <summary>
    /// Null until StartReader creates it through ReportSession, unless the constructor was given
    /// one; the shutdown hook reads it through the owner.
    /// </summary>
    private ReaderService reportReaderStart;
    /// <summary>
    /// Static, so one crash affects every instance; nothing shown resets it, and once set it skips
    /// the bundled ReportReaderStart.exe lookup for all later loads.
    /// </summary>
    private static bool useClassicReader;

    /// <summary>
    /// Create a new setup.
    /// </summary>
    /// <param name="renderer">the renderer that receives the report.</param>
    /// <param name="readerService">the reader service, can be null.</param>
    public ReportTemplateLoader(ReportRendererBase renderer, ReaderService readerService)
    {
        this.renderer = renderer;
        this.reportReaderStart = readerService;
    }

    /// <summary>
    /// Reads a native report.
    /// </summary>
    /// <param name="barr">the data.</param>
    /// <param name="i">the length of the data; not used.</param>
    public virtual void LoadTemplate(byte[] barr, int i)
    {
        // Checked before any file is touched, so other systems fail without creating a temporary
        // file.
        if (!OS.isWindows())
        {
            throw new ReportException("Crystal Reports templates can only be opened on Windows systems.", 0);
        }
        java.io.File file = null;
        bool cleanup = false;
        try
        {
            try
            {
                // An existing local file behind a file URL is read in place, and cleanup stays
                // false so the user's file is never deleted.
                URL u = this.renderer.reportUrl;
                if ("file".Equals(u.getProtocol()))
                {
                    file = IOFunctions.getFile(u);
                    if (!file.exists())
                    {
                        file = null;
                    }
                }
                if (file == null)
                {
                    // Any other URL, or a missing local file, gets the bytes written to a
                    // temporary file; cleanup is set so the finally block deletes it.
                    file = this.CreateTempFile();
                    cleanup = true;
                    var os = new java.io.FileOutputStream(file);
                    os.write(barr);
                    os.close();
                }
            }
            catch (IOException ioE)
            {
                // Both catch paths end in throwTempFileError, which always throws, so the code
                // below only runs with a usable file.
                BaseUtils.printStackTrace(ioE);
                this.throwTempFileError(file);
            }
            catch (SecurityException securityE)
            {
                BaseUtils.printStackTrace(securityE);
                this.throwTempFileError(file);
            }

            java.io.File reportReader = null;
            // The exe.reportreader override counts only if it names an existing regular file;
            // otherwise reportReader stays null and the classic path later uses the bundled
            // reportreader.exe.
            string property = java.lang.System.getProperty("exe.reportreader");
            if (property != null && property.Length > 0)
            {
                var file2 = new java.io.File(property);
                if (file2.isFile())
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(new StringBuilder().append("[ReportReader] found using property: ").append(file2.getAbsolutePath()).toString());
                    }
                    reportReader = file2;
                }
            }
            java.io.File reportReaderStartFile = null;
            // The service executable is looked up only when no classic override was given and no
            // crash was seen; a failed lookup is only logged and leaves null, which routes to the
            // classic reader.
            if (reportReader == null && !useClassicReader)
            {
                try
                {
                    reportReaderStartFile = ReportFileLocator.FindResource("ReportReaderStart.exe");
                }
                catch (ReportException e)
                {
                    BaseUtils.error(e.getMessage());
                }
            }
            // This override is applied even when the flag or a classic override is set, so it can
            // still select the service.
            string property2 = java.lang.System.getProperty("exe.reportreaderstart");
            if (property2 != null && property2.Length > 0)
            {
                var file3 = new java.io.File(property2);
                if (file3.isFile())
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(new StringBuilder().append("[ReportReaderStart] found using property: ").append(file3.getAbsolutePath()).toString());
                    }
                    reportReaderStartFile = file3;
                }
            }
            // The service path needs both its executable and an installed .NET Framework;
            // otherwise the classic reader handles this file.
            if (reportReaderStartFile != null && ReportLoaderHelper.IsNetFrameworkInstalled())
            {
                this.StartReader(reportReaderStartFile);
                byte[] array;
                try
                {
                    array = this.reportReaderStart.LoadFileBytes(file);
                }
                catch (ReportException re)
                {
                    // A failure that leaves the service not ready counts as a crash: the flag is
                    // set and this same file is retried with the classic reader. A failure while
                    // it is still ready is reported through TranslateError.
                    if (!this.reportReaderStart.IsReady())
                    {
                        BaseUtils.error("ReportReaderStart must have crashed! Using classic ReportReader from now on... caused by exception:");
                        BaseUtils.printStackTrace(re);
                        useClassicReader = true;
                        this.tryDefaultUsingClassicReader(file, reportReader, cleanup);
                        return;
                    }
                    throw this.TranslateError(re);
                }

                // The returned bytes are tested in order: a zip container is parsed as XML, output
                // with the error prefix becomes an error, and anything else is read as UTF-8 text
                // by ReportParser.
                var dataInputStream = new cytanor.lib.io.FastBufferedInputStream(new cytanor.lib.io.FastByteArrayInputStream(array));
                try
                {
                    if (IOFunctions.isZipFile(dataInputStream))
                    {
                        var reader = new RFReader(dataInputStream);
                        // The test accepts any mimetype that is a prefix of the fixed string: for
                        // example "application/crystalclear" passes, but "application/zip" throws.
                        if (!"application/crystalclear.report".StartsWith(reader.getMimetype(), global::System.StringComparison.Ordinal))
                        {
                            throw new ReportException(new StringBuilder().append("unknown mimetype: ").append(reader.getMimetype()).toString(), 0);
                        }
                        // The URL is saved and written back, so the renderer holds the same URL
                        // after InitializeReportLayout whatever that call does to it.
                        URL old = this.renderer.reportUrl;
                        RenderDataCache.InitializeReportLayout(this.renderer.getEngine());
                        this.renderer.reportUrl = old;
                        if (reader != null)
                        {
                            reader.initSummaryInfo(this.renderer.getSummaryInfo());
                            this.renderer.getEngine().setMetaProperties(reader.readMetaProperties());
                        }
                        // The RF reader is put into the handler's shared data under
                        // "KEY_RF_READER" before the container content is parsed as a Report tag.
                        var save = ReportXmlHandler.Create();
                        save.GetSharedData().put("KEY_RF_READER", reader);
                        save.Parse(this.renderer.getEngine(), XMLTag.Report, reader.getContent());
                        return;
                    }
                    if (IOFunctions.startsWith(dataInputStream, IOFunctions.PREFIX_ERROR))
                    {
                        // The bytes still available after the prefix check are decoded with the
                        // platform default encoding and passed as the argument of the fsl error.
                        var headerBuffer = new byte[dataInputStream.available()];
                        dataInputStream.read(headerBuffer);
                        throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, new object[] {
                            global::System.Text.Encoding.Default.GetString(headerBuffer)});
                    }
                    new ReportParser().Load(new BufferedReader(new InputStreamReader(dataInputStream, StandardCharsets.UTF_8)), this.renderer);
                    dataInputStream.close();
                }
                catch (IOException e4)
                {
                    // In debug mode the whole service output is logged as UTF-8 between separator
                    // lines before the wrapped exception is thrown.
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(new StringBuilder().append("===================\n").append(global::System.Text.Encoding.UTF8.GetString(array)).append("\n===================").toString());
                    }
                    throw ReportExceptionFactory.createReportExceptionWithCause(e4);
                }
            }
            else
            {
                this.tryDefaultUsingClassicReader(file, reportReader, cleanup);
            }
        }
        finally
        {
            // Runs on every exit path, including exceptions and the early returns, but deletes
            // only a file this method created.
            if (cleanup && file != null && file.exists())
            {
                file.delete();
            }
        }
    }

    /// <summary>
    /// Checks if the exception is a native exception that is original a java exception.
    /// In this case create a ReportException that can display this original java exception.
    /// </summary>
    /// <param name="x">the native exception.</param>
    /// <returns>the exception.</returns>
    internal virtual ReportException TranslateError(ReportException x)
    {
        // Example: for the message 'x Error message="couldn't load Crystal Reports Print Engine"
        // y' the text between the quotes is taken out, the install hint is added, and the new
        // exception keeps the error code with x as its cause. A null message or one without the
        // marker returns x unchanged.
        var reher = x;
        string message = x.getMessage();
        int start = (message == null) ? -1 : message.IndexOf("Error message=\"", global::System.StringComparison.Ordinal);
        if (start != -1)
        {
            var h = message.IndexOf("\"", start + "Error message=\"".Length, global::System.StringComparison.Ordinal);
            // With no closing quote, the extracted text runs to the end of the message.
            if (h == -1)
            {
                h = message.Length;
            }
            int textStart = start + "Error message=\"".Length;
            string text = message.Substring(textStart, h - textStart);
            string cause = "couldn't load Crystal Reports Print Engine";
            if (text.Contains(cause))
            {
                text = new StringBuilder().append(text).append(" - in order to read Crystal Reports templates, Crystal Reports must be installed on your system.").toString();
            }
            reher = (ReportException)new ReportException(text, x.getErrorCode()).initCause(x);
        }
        return reher;
    }

    /// <summary>
    /// Reports that the temporary file for the report data could not be created.
    /// </summary>
    /// <param name="file">the temporary file, can be null.</param>
    /// <throws>ReportException always.</throws>
    private void throwTempFileError(java.io.File file)
    {
        // The path stays null when no file exists yet, for example when CreateTempFile itself
        // failed, or when the canonical path cannot be resolved.
        string path = null;
        if (file != null)
        {
            try
            {
                path = file.getCanonicalPath();
            }
            catch (IOException)
            {
                // the path stays unknown
            }
            catch (SecurityException)
            {
                // the path stays unknown
            }
        }
        throw new ReportException(new StringBuilder().append("[ReportReader] Error creating temporary file ").append(path).append(".").toString(), 0);
    }

    /// <summary>
    /// Reads the report file with the classic reportreader.exe and parses its output.
    /// </summary>
    /// <param name="file">the report file.</param>
    /// <param name="exe">the executable to handle the reports, or null to use the bundled one.</param>
    /// <param name="cleanup">true, if the temp file should be deleted at the end.</param>
    /// <throws>ReportException if the process is terminated before all data are loaded or an error occure.</throws>
    private void tryDefaultUsingClassicReader(java.io.File file, java.io.File exe, bool cleanup)
    {
        // A null exe falls back to the bundled reportreader.exe; a file that still cannot be
        // found, or that is not a regular file, throws before any process starts.
        if (exe == null)
        {
            exe = ReportFileLocator.FindResource("reportreader.exe");
        }
        if (exe == null || !exe.isFile())
        {
            throw new ReportException(new StringBuilder().append(exe).append(" is not a valid file").toString(), 0);
        }
        Process process = null;
        try
        {
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append(exe).append(" -c ").append(file.toString()).toString());
            }
            // Runs the executable with "-c" and the report path; its standard output is parsed as
            // UTF-8 straight into the renderer.
            process = java.lang.Runtime.getRuntime().exec(new string[] {
                exe.getAbsolutePath(),
                "-c",
                file.toString()});
            // Standard error is collected by the started consumer while standard output is parsed.
            // Any text it collected counts as a failure, even when the exit code is zero.
            var err = new cytanor.lib.io.StreamConsumer(process.getErrorStream(), 0, "OldReportReaderStreamConsumer");
            err.start();
            var br = new java.io.BufferedInputStream(process.getInputStream());
            var r = new BufferedReader(new InputStreamReader(br, "UTF8"));
            new ReportParser().Load(r, this.renderer);
            r.close();
            string message = err.getStreamContents();
            if (message.Length > 0)
            {
                throw new ReportException(new StringBuilder().append("[ReportReader] Error executing reportreader: ").append(message).toString(), 0);
            }
            // A non-zero exit code is logged and also fails the load.
            if (process.waitFor() != 0)
            {
                BaseUtils.error(new StringBuilder().append("exitcode=").append(process.exitValue()).toString());
                throw new ReportException(new StringBuilder().append("[ReportReader] Error executing reportreader: ExitCode=").append(process.exitValue()).toString(), 0);
            }
        }
        catch (Exception e)
        {
            // Every exception in the block, including the ReportExceptions thrown above, is
            // wrapped again with the reportreader prefix and kept as the cause.
            throw (ReportException)new ReportException(new StringBuilder().append("[ReportReader] Error executing reportreader: ").append(e.getMessage()).toString(), 0).initCause(e);
        }
        finally
        {
            // The process is destroyed even after a normal exit, and a temporary file created by
            // the caller is deleted here, so the caller's later delete finds nothing.
            if (process != null)
            {
                process.destroy();
            }
            if (cleanup && file != null && file.exists())
            {
                file.delete();
            }
        }
    }

    /// <summary>
    /// Starts the reader service for the given executable if it is not running yet.
    /// </summary>
    /// <param name="x">the ReportReaderStart executable.</param>
    internal virtual void StartReader(java.io.File x)
    {
        // A service is created and registered with ReportSession only when the constructor got
        // none; later calls reuse it.
        if (this.reportReaderStart == null)
        {
            this.reportReaderStart = ReportSession.LoadReport(x);
            ReportSession.SetReport(this.reportReaderStart);
        }
        try
        {
            // The service is started only when it is not ready, and each successful start
            // registers one more shutdown hook.
            if (!this.reportReaderStart.IsReady())
            {
                try
                {
                    this.reportReaderStart.start();
                    java.lang.Runtime.getRuntime().addShutdownHook(new ReaderShutdownHook(this));
                }
                catch (IllegalStateException)
                {
                    // already started or shutting down
                }
            }
        }
        catch (IllegalStateException e2)
        {
            // An IllegalStateException from IsReady is only logged, while IOException is turned
            // into a ReportException.
            BaseUtils.error(e2.getMessage());
        }
        catch (IOException e3)
        {
            throw ReportExceptionFactory.createReportExceptionWithCause(e3);
        }
    }

    /// <summary>
    /// Create a temporary file.<br />
    /// A special subclass can overwrite this method to create the temporary file on a different way. Example: Create <br />
    /// the file in a Servlet without java.io.File access.<br />
    /// <b>Note</b>: The reader will delete the file. <br />
    /// </summary>
    /// <returns>a temporary file.</returns>
    protected internal virtual java.io.File CreateTempFile()
    {
        // Creates a file in the default temporary directory named with the "designer" prefix and
        // ".rpt" suffix; LoadTemplate sets cleanup for it, so it is deleted after reading.
        return java.io.File.createTempFile("designer", ".rpt");
    }

    /// <summary>
    /// Thread to kill all started sub-processes on shut down.
    /// </summary>
    internal class ReaderShutdownHook : Thread
    {
        /// <summary>
        /// Holds the loader rather than the service, so the service is read when the hook runs, not
        /// when it was registered.
        /// </summary>
        internal ReportTemplateLoader owner;

        internal ReaderShutdownHook(ReportTemplateLoader owner)
        {
            this.owner = owner;
        }

        public override void run()
        {
            // A loader whose service was never created has nothing to stop.
            if (this.owner.reportReaderStart != null)
            {
                this.owner.reportReaderStart.stop();
            }
        }
    }
}
