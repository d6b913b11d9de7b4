/*
 * Serves report pages, group trees, font data and export output to a viewer, using report engines
 * built from properties parsed out of a report location string. Executed engines are cached in a
 * hashtable under a key made from the sorted property set, so the same properties reuse one engine
 * until the cache is cleared. Exports are pulled in steps: getExportChunkCount merges the export
 * properties, sets the detailpage cursor and returns a count, and getNextExportChunk then advances
 * that cursor on each call. Multi-page image exports are zipped into a ChunkOutputStream whose
 * pieces are handed out one at a time. Failures become ViewerException instances that carry prompt
 * definitions or runtime diagnostics.
 */
using System;
using cytanor.error;
using cytanor.lib.util;
using cytanor.report.i18n;
using cytanor.report.renderer.paged;
using cytanor.report.svg;
using cytanor.report.util;
using cytanor.viewer;
using cytanor.viewer.archive.search;
using java.io;
using java.util;
using java.util.zip;

namespace cytanor.report
{
    public class EngineRenderData : java.lang.Object, RenderData
    {
        /// <summary>
        /// Base report properties parsed from the location; they are cleared and refilled by
        /// setReportLocation, and getCopy copies them into the new instance.
        /// </summary>
        private readonly Properties props;
        /// <summary>
        /// Base properties merged with export options; set only by getExportChunkCount, which must
        /// therefore run before getNextExportChunk.
        /// </summary>
        private Properties expProps;
        /// <summary>
        /// Maps the string from getKey to an Engine that has already been executed.
        /// </summary>
        private readonly Hashtable engines;
        private string url;
        private bool promptOnRefresh;
        /// <summary>
        /// Starts true; getKey clears it only when promptOnRefresh is set, and refreshPageData sets
        /// it again.
        /// </summary>
        protected internal bool isRefresh;
        private string rtitle;
        /// <summary>
        /// Export cursor: -1 means the HTML viewer file is next, 0 means the SVG package or group
        /// tree is next, and a positive value is the next 1-based page.
        /// </summary>
        private int detailpage = 1;
        private PropertiesChecker checker;

        /// <summary>
        /// Zip writer feeding chunkStream; it is non-null only during a multi-page image export,
        /// until the last page is written.
        /// </summary>
        private java.util.zip.ZipOutputStream zipStream;

        private ChunkOutputStream chunkStream;

        /// <summary>
        /// The parameter is a location string rather than a property set; the startup call runs
        /// before it is parsed, and the checker set here ignores every check.
        /// </summary>
        public EngineRenderData(string props)
        {

            this.props = new Properties();
            this.engines = new Hashtable();
            this.url = null;
            this.isRefresh = true;
            this.detailpage = 1;
            ReportRuntimeSupport.StartupLocked();
            this.setReportLocation(props);
            this.checker = new NullPropertiesChecker(this);
        }

        /// <summary>
        /// Three cases: a prompt request becomes a ViewerException holding one PromptData per
        /// prompt, an existing ViewerException is returned unchanged, and anything else is wrapped
        /// together with its error code and runtime details.
        /// </summary>
        private ViewerException CreateViewerException(string str2, Exception t, Properties p)
        {
            if (t is PromptRequestWarning)
            {
                var prompts = ((PromptRequestWarning)t).getPrompts();
                var array = new PromptData[prompts.Length];
                for (var i = 0; i < prompts.Length; i++)
                {
                    var prompt = prompts[i];
                    // A prompt marked as not used still takes its slot as a placeholder, so the
                    // array indexes match the prompt list.
                    if (prompts[i].isNotUsed())
                        array[i] = new PromptData(true);
                    else
                        array[i] = new PromptData(prompt.getName(), prompt.getDisplayName(),
                            prompt.getSubreportName(), prompt.getPromptText(),
                            prompt.getDefaultValues(), prompt.getDescs(), prompt.getValueTypeNewProt(),
                            prompt.isDiscrete(), prompt.isRange(), prompt.isMulti(), prompt.isEditable(),
                            prompt.isOnlyDescs(), prompt.isInformixPrompt(), prompt.getEditMask(),
                            prompt.getMinValue(), prompt.getMaxValue());
                    // The cascading parent is set on placeholders as well as on full entries.
                    array[i].setCascadingParent(prompt.getCascadingParent());
                }

                return new ViewerException(array);
            }

            if (t is ViewerException)
            {
                return (ViewerException)t;
            }

            var num = 0;
            var cache = cytanor.report.cache.Cache.getCache();
            // -1 stands for no cache being configured.
            var num2 = (cache == null) ? -1 : cache.getType();
            // Exceptions without an error code are reported with code 0.
            if (t is HasErrorCode)
            {
                num = ((HasErrorCode)t).getErrorCode();
            }

            return new ViewerException(num, str2, p.getProperty("export_fmt"), Engine.getVersion(),
                java.lang.System.getProperty("java.version", "") + "; " + java.lang.System.getProperty("java.vm.name", "") + "; " +
                java.lang.System.getProperty("java.vendor"), java.lang.System.getProperty("os.name", "") + " " +
                java.lang.System.getProperty("os.version", ""), num2, "2.1", t, ClearReportsUtils.getSupportEmail());
        }

        private ViewerException CreateViewerException(Exception t, Properties p)
        {
            return this.CreateViewerException(StringFunctions.getUserFriendlyErrorMessage(t), t, p);
        }

        protected internal virtual Engine checkEngine(Properties props)
        {
            Engine result;
            // Looking up and building inside one lock means two callers with the same key cannot
            // both build and execute an engine.
            lock (this.engines)
            {
                // Captured before getKey, because getKey may set isRefresh to false; the engine
                // built for this refresh still initialises its shared cache.
                var wasRefresh = this.isRefresh;
                var key = this.getKey(props);
                var engine = (Engine)this.engines.get(key);
                if (engine != null)
                {
                    result = engine;
                }
                else
                {
                    BaseUtils.info("new engine: " + key);
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug("props: " + props);
                    }

                    var engine2 = createEngine(props);
                    if (wasRefresh)
                    {
                        ReportRuntimeSupport.GetEngineHolder(engine2).GetDataSource().InitializeSharedCache();
                    }

                    // The engine is executed before it is stored, so if execution throws, nothing
                    // is cached for this key.
                    engine2.execute();
                    this.engines.put(key, engine2);
                    result = engine2;
                }
            }
            return result;
        }

        protected internal virtual Engine createEngine(Properties props)
        {
            Engine.GetCallerId();
            var engine = new Engine(props.getProperty("export_fmt"));
            setEngineParams(engine, props);
            return engine;
        }

        protected internal virtual Engine getEngine(string key)
        {
            return (Engine)this.engines.get(key);
        }

        /// <summary>
        /// Writes promptonrefresh into the given properties before building the key. With
        /// promptOnRefresh and isRefresh both true, the first call gets "1" and clears isRefresh;
        /// the next call gets "0", a different key, so a second engine is built.
        /// </summary>
        protected internal virtual string getKey(Properties props)
        {
            if (this.isRefresh && this.isPromptOnRefresh())
            {
                this.isRefresh = false;
                props.put("promptonrefresh", "1");
            }
            else
            {
                props.put("promptonrefresh", "0");
            }
            this.checker.checkProperties(props, null);
            // Sorting makes the key independent of the order in which properties were inserted.
            return ReportKeyFactory.BuildSortedParamString(props).toString();
        }

        public virtual byte[] getPageData(int page)
        {
            try
            {
                var engine = this.checkEngine(this.props);
                return engine.getPageData(page);
            }
            catch (Exception t)
            {
                throw this.CreateViewerException(t, this.props);
            }
        }

        public virtual Properties getProperties()
        {
            return this.props;
        }

        public virtual bool isPromptOnRefresh()
        {
            return this.promptOnRefresh;
        }

        protected internal virtual Engine setEngineParams(Engine engine, Properties props)
        {
            return this.setEngineParams(engine, props, false);
        }

        protected internal virtual Engine setEngineParams(Engine engine, Properties props, bool rdc)
        {
            // b only holds rdc as 0 or 1 for the call below.
            sbyte b = rdc ? (sbyte)1 : (sbyte)0;
            try
            {
                // Works on a clone, so the caller's properties, which give the cache key, are not
                // changed by applying them.
                props = (Properties)props.clone();
                ReportRuntimeSupport.ApplyReportProperties(null, engine, props, this.checker, null, b != 0);
            }
            catch (Exception ex)
            {
                // Errors carrying the ReportErrorCode.fjq code are rethrown at once and get no
                // retry without prompts.
                if (ex is ReportException && ((ReportException)ex).getErrorCode() == ReportErrorCode.fjq.getErrorCodeNumber())
                {
                    throw this.CreateViewerException(ex, props);
                }

                BaseUtils.printStackTrace(ex);
                try
                {
                    // With no area 0 the retry cannot succeed, so the error is raised here; a
                    // ReportException from getArea itself is only logged, and the retry goes
                    // ahead.
                    if (engine.getArea(0) == null)
                    {
                        throw this.CreateViewerException(ex, props);
                    }
                }
                catch (ReportException ex2)
                {
                    BaseUtils.printStackTrace(ex2);
                }
                var properties = new Properties();
                Iterator keys = props.keySet().iterator();
                while (keys.hasNext())
                {
                    var key = (string)keys.next();
                    // Keeps every key that does not start with "prompt" (case-sensitive), plus
                    // promptonrefresh; for example promptA is dropped, while export_fmt and
                    // promptonrefresh are kept.
                    if (!key.StartsWith("prompt", StringComparison.Ordinal) || string.Equals(key, "promptonrefresh", StringComparison.OrdinalIgnoreCase))
                    {
                        properties.put(key, props.get(key));
                    }
                }
                try
                {
                    engine.getArea(0);
                    // The retry always passes true for the flag that rdc sets on the first
                    // attempt.
                    ReportRuntimeSupport.ApplyReportProperties(null, engine, properties, this.checker, null, true);
                }
                catch (Exception ex3)
                {
                    BaseUtils.printStackTrace(ex3);
                    // Any failure of the retry reaches the caller as a ViewerException with this
                    // prefix added to the message.
                    throw this.CreateViewerException("Could not set engine properties, please check URL.\n" + ex3.Message, ex3, props);
                }
            }
            return engine;
        }

        public virtual void setReportLocation(string location)
        {
            // Cached engines are left alone; they stay under their old keys, and a changed
            // property set gets a new key.
            this.props.clear();
            // This default goes in before the location is parsed, so parsed parameters are added
            // after it.
            this.props.put("export_fmt", "java");
            ReportRuntimeSupport.ParseParameters(location, this.props, false);
            try
            {
                // A decoding failure is only logged; the properties keep their undecoded values,
                // and the location is still stored.
                ReportKeyFactory.decodeProps(this.props);
            }
            catch (Exception val)
            {
                BaseUtils.error("cannot decode props " + val);
            }
            this.url = location;
        }

        public virtual string getReportLocation()
        {
            return this.url;
        }

        public virtual void clearEngineCache()
        {
            // Drops the engines without stopping them, unlike stop().
            this.engines.clear();
        }

        public virtual void setPropertiesChecker(PropertiesChecker propChecker)
        {
            if (propChecker == null)
            {
                // Rejecting null means getKey and setEngineParams always have a checker to call.
                throw new java.lang.IllegalArgumentException();
            }

            this.checker = propChecker;
        }

        public virtual PropertiesChecker getPropertiesChecker()
        {
            return this.checker;
        }

        public virtual int getPageCount()
        {
            try
            {
                var engine = this.checkEngine(this.props);
                return engine.getPageCount();
            }
            catch (Exception t)
            {
                throw this.CreateViewerException(t, this.props);
            }
        }

        public virtual bool isPageLimitExceeded()
        {
            try
            {
                // Uses getEngine, so no engine is built and the answer is false until one exists;
                // getKey still runs and can use up the isRefresh flag.
                var engine = this.getEngine(this.getKey(this.props));
                return engine != null && engine.isPageLimitExceeded();
            }
            catch (Exception t)
            {
                throw this.CreateViewerException(t, this.props);
            }
        }

        public virtual byte[] getNextExportChunk()
        {
            try
            {
                var engine = this.checkEngine(this.expProps);
                var property = this.expProps.getProperty("export_fmt");
                switch (property)
                {
                    case "svg":
                        // The first SVG chunk is the viewer package sized by the page count; it is
                        // named after the part of the file value between its last '/' and its last
                        // '.', so "out/rep.svg" gives "rep".
                        if (this.detailpage == 0)
                        {
                            this.detailpage++;
                            var property2 = this.expProps.getProperty("file");
                            var start = property2.LastIndexOf('/') + 1;
                            var text2 = property2.Substring(start, property2.LastIndexOf('.') - start);
                            var autoRefresh = SVGUtils.getAutoRefresh(this.expProps);
                            return SVGUtils.getSvgViewerPackage(engine.Output.getPageCount(), true, text2, autoRefresh);
                        }

                        var byteArrayOutputStream = new ByteArrayOutputStream();
                        var fileName = this.detailpage + ".svg";
                        // Every later SVG call wraps one page as "N.svg" and moves the cursor on.
                        RenderDataUtils.writeFileData(byteArrayOutputStream, fileName, engine.getPageData(this.detailpage++));
                        return byteArrayOutputStream.toByteArray();
                    case "png":
                    case "jpeg":
                    case "jpg":
                    case "gif":
                    case "bmp":
                        if (this.chunkStream != null)
                        {
                            var length = engine.getPageCount();
                            // Pages are zipped until the buffered stream has passed at least one
                            // chunk through or every page is written, since a written page may
                            // still sit in the 4096-byte buffer.
                            while (this.chunkStream.ChunkCount() == 0 && this.detailpage <= length)
                            {
                                var zipEntry = new ZipEntry(this.detailpage + "." + property);
                                this.zipStream.putNextEntry(zipEntry);
                                this.zipStream.write(engine.getPageData(this.detailpage++));
                                this.zipStream.closeEntry();
                            }
                            if (this.detailpage > length && this.zipStream != null)
                            {
                                // Closing after the last page flushes the buffer and the zip
                                // trailer into chunkStream; later calls only drain the remaining
                                // chunks.
                                this.zipStream.close();
                                this.zipStream = null;
                            }
                            // Returns null once every chunk has been taken.
                            return this.chunkStream.TakeChunk();
                        }
                        // Single-page image exports have no chunkStream and fall through to plain
                        // page data.
                        break;
                }
                if (this.detailpage > 0)
                {
                    return engine.getPageData(this.detailpage++);
                }
                if (this.detailpage == 0)
                {
                    this.detailpage++;
                    return engine.getGroupTree();
                }
                // A negative cursor is used once: HTML exports receive the viewer file, and other
                // formats receive null.
                this.detailpage++;
                if (property.StartsWith("htm", StringComparison.Ordinal))
                {
                    var property3 = this.expProps.getProperty("file");
                    var fileName2 = property3.Substring(property3.LastIndexOf('/') + 1);
                    var byteArrayOutputStream3 = new ByteArrayOutputStream();
                    RenderDataUtils.writeFileData(byteArrayOutputStream3, fileName2, RenderDataUtils.getHtmlViewerData());
                    return byteArrayOutputStream3.toByteArray();
                }
            }
            catch (Exception t)
            {
                throw this.CreateViewerException(t, this.expProps);
            }
            return null;
        }

        /// <summary>
        /// Returns how many chunks getNextExportChunk will yield and sets the cursor to match, for
        /// example 3 pages in HTML give 5 chunks: the viewer file, the group tree, then pages 1 to
        /// 3.
        /// </summary>
        public virtual int getExportChunkCount(Properties expProps)
        {
            try
            {
                this.expProps = ReportRuntimeSupport.MergeProperties(this.props, expProps);
                var engine = this.checkEngine(this.expProps);
                var property = this.expProps.getProperty("export_fmt");
                switch (property)
                {
                    case "svg":
                        this.detailpage = 0;
                        // One package chunk plus one chunk per page.
                        return engine.getPageCount() + 1;
                    case "png":
                    case "jpeg":
                    case "jpg":
                    case "gif":
                    case "bmp":
                        var pageCount = engine.getPageCount();
                        if (pageCount > 1)
                        {
                            this.detailpage = 1;
                            this.chunkStream = new ChunkOutputStream();
                            this.zipStream = new ZipOutputStream(new BufferedOutputStream(this.chunkStream, 4096));
                            // The number of zip chunks is not known in advance, so 0 is returned
                            // and the caller reads chunks until null comes back.
                            return 0;
                        }
                        // Clearing it here stops a stream left from an earlier multi-page export
                        // from being used.
                        this.chunkStream = null;
                        break;
                }
                if (property.StartsWith("htm", StringComparison.Ordinal))
                {
                    this.detailpage = -1;
                    return engine.getPageCount() + 2;
                }
                this.detailpage = 1;
                return engine.getPageCount();
            }
            catch (Exception t)
            {
                throw this.CreateViewerException(t, this.expProps);
            }
        }

        public virtual byte[] getGroupTree()
        {
            try
            {
                var engine = this.checkEngine(this.props);
                return engine.getGroupTree();
            }
            catch (java.lang.Exception t)
            {
                throw this.CreateViewerException(t, this.props);
            }
        }

        public virtual byte[] refreshPageData(int page)
        {
            // The cache is cleared without stopping the engines, and the flag is set, so the next
            // lookup builds a fresh engine, initialises its shared cache and may prompt again.
            this.isRefresh = true;
            this.engines.clear();
            return this.getPageData(page);
        }

        public virtual void setReportProperty(string key, string value)
        {
            // A null value removes the key rather than storing null.
            if (value == null)
            {
                this.props.remove(key);
                return;
            }
            this.props.setProperty(key, value);
        }

        public string getReportProperty(string key)
        {
            return this.props.getProperty(key);
        }

        public virtual void setPromptOnRefresh(bool promptOnRefresh)
        {
            int flag = promptOnRefresh ? 1 : 0;
            this.promptOnRefresh = (flag != 0);
        }

        public virtual void setReportTitle(string title)
        {
            this.rtitle = title;
        }

        public virtual string getReportTitle()
        {
            return this.rtitle;
        }

        /// <summary>
        /// The copy parses the same location again, then takes the current properties on top of it,
        /// so setReportProperty changes carry over; cached engines, the checker, the title and
        /// promptOnRefresh do not.
        /// </summary>
        public virtual RenderData getCopy()
        {
            var engineRenderData = new EngineRenderData(this.url);
            engineRenderData.getProperties().putAll(this.getProperties());
            engineRenderData.isRefresh = this.isRefresh;
            return engineRenderData;
        }

        public virtual void stop()
        {
            // Every cached engine is stopped before the cache is emptied.
            var elements = this.engines.elements();
            while (elements.hasMoreElements())
            {
                var engine = (Engine)elements.nextElement();
                if (engine != null)
                {
                    engine.stop("API call EngineRenderData.stop()");
                }
            }
            this.engines.clear();
        }

        public virtual byte[] search(string phrase, int startPage, int flags)
        {
            try
            {
                var searchHandler = new SearchHandler(this);
                return searchHandler.search(phrase, startPage, flags);
            }
            catch (ViewerException t)
            {
                return ExportDataWriter.getErrorData(t, this.props);
            }
        }

        public virtual byte[] getFontData(int fontID)
        {
            try
            {
                var engine = this.checkEngine(this.props);
                return engine.getFontData(fontID);
            }
            catch (ReportException t)
            {
                return ExportDataWriter.getErrorData(t, this.props);
            }
        }

        public virtual void resetServerCacheTimeout()
        {
            // Always throws; this class has no server cache timeout to reset.
            throw new ViewerException("resetting does not work for EngineRenderData. You should not see this error.");
        }

        /// <summary>
        /// Default checker whose checks all do nothing, so every property set passes unchanged.
        /// </summary>
        internal class NullPropertiesChecker : java.lang.Object, PropertiesChecker
        {
            internal EngineRenderData owner;

            internal NullPropertiesChecker(EngineRenderData erd)
            {
                this.owner = erd;
            }

            public virtual void checkHtmlPageProperties(Properties prop)
            {
            }

            public virtual void checkProperties(Properties prop, object req)
            {
            }

            public virtual void checkProperties(Engine engine, Properties prop, object req)
            {
            }
        }

        /// <summary>
        /// Gathers written bytes as a FIFO list of separate arrays, one per write call, so the zip
        /// output can be handed out piece by piece.
        /// </summary>
        internal class ChunkOutputStream : OutputStream
        {
            private readonly java.util.ArrayList chunks;

            internal ChunkOutputStream()
            {
                this.chunks = new java.util.ArrayList();
            }

            internal virtual int ChunkCount()
            {
                return this.chunks.size();
            }

            internal virtual byte[] TakeChunk()
            {
                if (this.chunks.size() > 0)
                {
                    // Removes from the front, so chunks come out in the order they were written.
                    return (byte[])this.chunks.remove(0);
                }
                return null;
            }

            public override void write(int b)
            {
                this.chunks.add(new byte[]
                {
                    (byte)b
                });
            }

            public override void write(byte[] b, int off, int len)
            {
                // Copies only the given range, so the writer can reuse its buffer without changing
                // chunks already stored.
                var array = new byte[len];
                Array.Copy(b, off, array, 0, len);
                this.chunks.add(array);
            }
        }
    }
}
