/*
 * Loads a report definition into the engine, passes user properties to it, stops a running render,
 * and builds engines for an export format. Each constructor picks the renderer held in ReportModel
 * and points EventHub at that renderer's render state, and every other method here reads that
 * shared ReportModel. setReportFile accepts a URL only once per model and loads the file bytes, or
 * a directory, into it. stop records an error if no page was produced, stops the output, and then
 * cancels the statements and row sources of the main renderer and its listed subreport renderers.
 */
using cytanor.lib.util;
using cytanor.permissions;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.output;
using cytanor.report.parser;
using cytanor.report.permissions;
using cytanor.report.renderer.doc.controller;
using cytanor.report.rowsource;
using java.io;
using java.lang;
using java.net;
using java.sql;
using java.util;
using ikvm.@internal;
namespace cytanor.report
{
    public partial class Engine : Object, ReportGenerator, NodeParser, Serializable.__Interface,
        System.Runtime.Serialization.ISerializable
    {
        /// <param name="url">
        ///  Report file url.
        ///  </param>
        /// <exception cref="ReportException">
        ///  </exception>
        public virtual void setReportFile(URL url)
        {
            EnsureNotDisposed();
            try
            {
                BaseUtils.info("setReportFile: " + url);
                // Each model accepts a report URL only once, so a second call raises fkt; the
                // general catch below rewraps it as a ReportException with a cause.
                if (ReportModel.reportUrl != null)
                {
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.fkt, new object[0]);
                }
                // The URL is stored before the permission checks, so it stays recorded even if a
                // check fails, and a later call then hits the once-only rule.
                ReportModel.reportUrl = url;
                try
                {
                    // If the location check throws AccessDeniedException, the execute-right check
                    // is tried instead, and anything that check throws goes to the general catch.
                    PermissionChecker.checkReportLocation(url);
                }
                catch (AccessDeniedException)
                {
                    PermissionChecker.checkExecuteRight(url);
                }
                setErrorMsg(null);
                // A directory is passed on with a null buffer, while a file is first read fully
                // into memory; LoadReport receives the same flag so it knows which case it has.
                bool cb_isDirectory = IOFunctions.isDirectory(url);
                byte[] bufferToAnalyze = cb_isDirectory
                    ? null
                    : IOFunctions.getFileBuffer(url);
                this.LoadReport(url, bufferToAnalyze, cb_isDirectory);
            }
            catch (FileNotFoundException fileNotFound)
            {
                // For a "file" URL the error names the local File, whose absolute path is also
                // logged in debug mode; for any other protocol the error names the URL itself.
                object reportFile;
                if (java.lang.String.instancehelper_equals("file", url.getProtocol()))
                {
                    reportFile = IOFunctions.getFile(url);
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(((File) reportFile).getAbsolutePath());
                    }
                }
                else
                {
                    reportFile = url;
                }
                ReportException reportException = ReportExceptionFactory.createReportExceptionWithCause(
                    fileNotFound,
                    ReportErrorCode.fel, new object[] {reportFile});
                // Only this file-not-found path records LastException before throwing; other
                // failures are only wrapped.
                LastException = reportException;
                throw reportException;
            }
            catch (System.Exception ex)
            {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
            finally
            {
                // This runs after success and after every failure, so the render state is marked
                // as done loading even when loading throws.
                ReportModel.GetRenderState().MarkLoadingComplete();
                BaseUtils.debugMemory("afterSetReportFile");
            }
        }

        /// <param name="props">
        ///  Report parameters.
        ///  </param>
        /// <exception cref="ReportException">
        ///  </exception>
        public virtual void setUserProperties(Properties props)
        {
            EnsureNotDisposed();
            // For a subreport, marked by a nonzero subreportId, the properties are forwarded to
            // the parent engine and also kept on this engine.
            if (ReportModel != null && ReportModel.subreportId != 0)
            {
                getParent().setUserProperties(props);
            }
            userProperties = props;
        }

        /// <summary>
        ///  Stops all active database actions.
        ///  Use this method to stop the rendering process.
        ///  </summary>
        /// <param name="message">
        ///  Optional stop message.
        ///  </param>
        public virtual void stop(string message)
        {
            try
            {
                // Both are read once into locals, so the null checks and the calls below use the
                // same objects even if the fields change.
                ReportRendererBase renderer = this.ReportModel;
                DocumentOutput output = this.Output;

                if (renderer != null)
                {
                    // A stop before any page exists counts as an error: LastException becomes fkq
                    // carrying the message, unless an earlier exception is already recorded, which
                    // is kept.
                    if (output == null || output.getPageCount() <= 0)
                    {
                        if (this.LastException == null)
                        {
                            this.LastException =
                                ReportExceptionFactory.createReportException(ReportErrorCode.fkq,
                                    new object[] {message});
                        }
                    }
                    // Called whenever a renderer exists, whether or not pages were produced.
                    renderer.SaveErrorState(true);
                }
                if (output != null)
                {
                    output.stop(message);
                }
                if (renderer != null)
                {
                    if (BaseUtils.isDebug())
                    {
                        // A null, empty or whitespace-only message logs a Throwable, so the debug
                        // output carries the stack trace of the caller.
                        if ((message == null) || (java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(message)) == 0))
                        {
                            BaseUtils.debug(new Throwable("stop engine " + this));
                        }
                        else
                        {
                            BaseUtils.debug("stop engine " + this + " because: " + message);
                        }
                    }
                    // The main renderer and each listed subreport renderer get reportFlags -1
                    // before their data access is cancelled.
                    renderer.reportFlags = -1;
                    CancelRenderer(renderer);
                    // Only renderers in this list are cancelled; the loop does not descend into
                    // their own subReports.
                    ArrayList subReportList = renderer.subReports;
                    if (subReportList != null)
                    {
                        for (int i = 0; i < subReportList.size(); i++)
                        {
                            ReportRendererBase subRenderer = (ReportRendererBase) subReportList.get(i);
                            subRenderer.reportFlags = -1;
                            CancelRenderer(subRenderer);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception raised while stopping ends up here and is only logged in debug
                // mode, so stop does not pass it on to its caller.
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(ex);
                }
            }
        }

        /// <summary>
        /// Cancels and then closes the renderer's statement, each in its own try block, so a
        /// failing cancel still lets close run. The row source is closed afterwards, and an
        /// exception from that close is not caught here but reaches the catch in stop.
        /// </summary>
        private static void CancelRenderer(ReportRendererBase renderer)
        {
            Statement statement = renderer.rowSourceSettings;
            if (statement != null)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("cancel " + java.lang.Object.instancehelper_toString(statement));
                }
                try
                {
                    statement.cancel();
                }
                catch (System.Exception ex)
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(ex);
                    }
                }
                try
                {
                    statement.close();
                }
                catch (System.Exception ex)
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(ex);
                    }
                }
            }
            IRowSource rowSource = renderer.GetDataSource().GetRowSource();
            if (rowSource != null)
            {
                rowSource.close();
            }
        }

        /// <summary>
        /// Returns Depth, which every constructor sets to -1, so the count stays -1 until other
        /// code assigns it.
        /// </summary>
        public virtual int getRecordCount()
        {
            return this.Depth;
        }

        public virtual void setDocumentOutput(DocumentOutput pages)
        {
            // A null argument is ignored and the previous output is kept.
            if (pages != null)
            {
                this.Output = pages;
            }
        }

        /// <summary>
        /// Public constructor: a null or empty format becomes NO_EXPORT and is lowercased before
        /// the switch. EXPORT_JPEG is stored as EXPORT_JPG, and all PostScript variants are stored
        /// as EXPORT_PS. Only the DocumentController branches call SetEngine here; the other
        /// renderers receive the engine through their constructors.
        /// </summary>
        public Engine(string export_fmt)
        {
            this.engineCache = new EngineCache(this, null);
            this.Depth = -1;
            this.LockObject = new java.lang.Integer(0);
            this.MetaProperties = new Properties();
            this.CloseConnectionOnFinishing = true;
            this.ReferenceState = 0;
            ResetStatus();
            this.IsSubReport = false;
            if ((export_fmt == null) || (java.lang.String.instancehelper_length(export_fmt) == 0))
            {
                export_fmt = NO_EXPORT;
            }
            string format = java.lang.String.instancehelper_toLowerCase(export_fmt);
            switch (format)
            {
                case EXPORT_JPEG:
                    this.ReportModel = new DocumentController(EXPORT_JPG);
                    this.ReportModel.SetEngine(this);
                    this.ExportFormat = EXPORT_JPG;
                    break;
                case NO_EXPORT:
                case EXPORT_PDF:
                case EXPORT_ODS:
                case EXPORT_HTML_ZIP:
                case EXPORT_RTF:
                case EXPORT_TXT:
                case EXPORT_XLSX:
                case EXPORT_PNG:
                case EXPORT_GIF:
                case EXPORT_JPG:
                case EXPORT_BMP:
                    this.ReportModel = new DocumentController(format);
                    this.ReportModel.SetEngine(this);
                    this.ExportFormat = format;
                    break;
                case EXPORT_PS:
                case EXPORT_PS2:
                case EXPORT_PS3:
                    this.ReportModel = new DocumentController(format);
                    this.ReportModel.SetEngine(this);
                    this.ExportFormat = EXPORT_PS;
                    break;
                case EXPORT_CSV:
                case "csv,":
                case "csv;":
                    // For the literal "csv;", the length is 4, which exceeds 3, so the text from
                    // index 3, ";", becomes the separator; a format of three characters or fewer
                    // uses the default CsvExport constructor.
                    if (java.lang.String.instancehelper_length(format) > 3)
                    {
                        string separator = java.lang.String.instancehelper_substring(format, 3,
                            java.lang.String.instancehelper_length(format));
                        this.ReportModel = new CsvExport(this, separator);
                    }
                    else
                    {
                        this.ReportModel = new CsvExport(this);
                    }
                    this.ExportFormat = EXPORT_CSV;
                    break;
                case EXPORT_XLS:
                    this.ReportModel = new CrossTabRenderer(this);
                    this.ExportFormat = EXPORT_XLS;
                    break;
                case EXPORT_XML:
                    this.ReportModel = new XmlReportWriter(this);
                    this.ExportFormat = EXPORT_XML;
                    break;
                case EXPORT_DATA:
                    this.ReportModel = new CsvExportRenderer(this);
                    this.ExportFormat = EXPORT_DATA;
                    break;
                case EXPORT_SVG:
                    this.ReportModel = new SvgReportRenderer(this);
                    this.ExportFormat = EXPORT_SVG;
                    break;
                case "database_report_data":
                    // This format uses its own renderer but reports itself as EXPORT_DATA.
                    this.ReportModel = new DatabaseReportData.ReportDataEngine(this);
                    this.ExportFormat = EXPORT_DATA;
                    break;
                default:
                    // For formats that start with EXPORT_HTML, the suffix is cut at index 3 from
                    // the original export_fmt rather than the lowercased copy, so the suffix keeps
                    // the caller's casing in ExportFormat.
                    if (java.lang.String.instancehelper_startsWith(format, EXPORT_HTML))
                    {
                        string suffix = java.lang.String.instancehelper_substring(export_fmt, 3);
                        this.ReportModel = new DocumentController(format);
                        this.ReportModel.SetEngine(this);
                        this.ExportFormat = EXPORT_HTML + suffix;
                        break;
                    }
                    // Any other format fails with fec, quoting the string as the caller passed it.
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.fec,
                        new object[] {export_fmt});
            }
            // Every branch that does not throw sets ReportModel, so EventHub can always be taken
            // from the chosen renderer here.
            this.EventHub = this.ReportModel.GetRenderState();
        }

        /// <summary>
        /// Sets the same defaults as the public constructor, but always uses a DocumentController
        /// built from the writer factory, and takes ExportFormat from that factory.
        /// </summary>
        internal Engine(DocumentFormat writerFactory, FormulaScopes references)
        {
            this.engineCache = new EngineCache(this, null);
            this.Depth = -1;
            this.LockObject = new java.lang.Integer(0);
            this.MetaProperties = new Properties();
            this.CloseConnectionOnFinishing = true;
            this.ReferenceState = 0;
            ResetStatus();
            this.IsSubReport = false;
            this.ReportModel = new DocumentController(writerFactory, references);
            this.ReportModel.SetEngine(this);
            this.ExportFormat = writerFactory.getFormat();
            this.EventHub = this.ReportModel.GetRenderState();
        }

        /// <summary>
        /// Wraps an existing subreport renderer, inherits ExportFormat from the engine of the
        /// parent renderer, and marks the engine as a subreport. Unlike the other constructors, it
        /// neither calls SetEngine nor sets IsSubReport to false.
        /// </summary>
        internal Engine(ReportRendererBase renderer)
        {
            this.engineCache = new EngineCache(this, null);
            this.Depth = -1;
            this.LockObject = new java.lang.Integer(0);
            this.MetaProperties = new Properties();
            this.CloseConnectionOnFinishing = true;
            this.ReferenceState = 0;
            ResetStatus();
            this.ReportModel = renderer;
            this.EventHub = renderer.GetRenderState();
            this.ExportFormat = renderer.GetParentRenderer().getEngine().ExportFormat;
            this.IsSubReport = true;
        }

        /// <summary>
        /// Locks on the Engine class object, so concurrent shutdown calls run one at a time.
        /// </summary>
        public static void shutdown()
        {
            lock (ClassLiteral<Engine>.Value)
            {
                ReportRuntimeSupport.Shutdown();
            }
        }

        /// <summary>
        /// The validation callback is registered with priority 0 before the default field read;
        /// Java serialization runs it only after the whole object graph has been read.
        /// </summary>
        private void readObject(ObjectInputStream @in)
        {
            @in.registerValidation(new EngineErrorHandler(this), 0);
            @in.defaultReadObject();

            return;
        }
    }
}
