using java.io;
using java.util;
using javax.servlet.http;
using cytanor.report.cache;
using cytanor.report.cache.store;

namespace cytanor.report.util
{
    /// <summary>
    /// The work behind the /report servlet once the request has become report properties: write
    /// the HTML viewer page, run an export through the report cache and stream the document, answer
    /// the Java viewer's page requests from the cache, and send error pages.
    /// </summary>
    public class WebUtils : java.lang.Object
    {
        /// <summary>
        /// How long a request waits for a page of a report that is still rendering (ms).
        /// </summary>
        private const int PageTimeout = 600000;

        /// <summary>
        /// Writes the HTML viewer page for the report the properties name.
        /// </summary>
        public static void a(HttpServletRequest req, HttpServletResponse res, OutputStream @out, Properties props)
        {
            global::cytanor.report.renderer.html.viewer.DefaultHtmlViewer.GetInstance().sendHtmlViewer(req, res, @out, props);
        }

        /// <summary>
        /// Runs the export the properties ask for (rendering it once per cache key, the checker
        /// seeing the properties first) and writes the result: the whole document for an export
        /// format, or for the Java viewer (viewer=java2) the chunk its "cmd" asks for.
        /// </summary>
        public static void a(HttpServletRequest req, HttpServletResponse res, OutputStream @out, Properties props, PropertiesChecker checker)
        {
            if ("java2".Equals(props.getProperty("viewer")))
            {
                SendViewerChunk(req, res, @out, props, checker);
                return;
            }
            Cache cache = Cache.getCache();
            if ("rfsh".Equals(props.getProperty("cmd")))
            {
                ReportCacheKey old = cache.createKey((Properties)props.clone(), checker, req);
                if (cache.exists(old))
                {
                    cache.delete(old);
                }
            }
            ReportCacheKey key = cache.getKey(props, checker, Cache.getEngineFactory(), req);
            InputStream input;
            try
            {
                input = new ReportCacheInputStream(key, PageTimeout);
            }
            catch (global::cytanor.error.WrappedRuntimeException e)
            {
                throw java.lang.Throwable.instancehelper_getCause(e);
            }
            if (cache.isFailedReport(key))
            {
                System.Exception cause = cache.getFailureCause(key);
                if (cause != null)
                {
                    throw cause;
                }
            }
            res.setStatus(HttpServletResponse__Fields.SC_OK);
            res.setContentType(props.getProperty("content", "application/octet-stream"));
            byte[] buffer = new byte[8192];
            try
            {
                string format = java.lang.String.instancehelper_toLowerCase(props.getProperty("export_fmt", ""));
                if (format.StartsWith("htm", System.StringComparison.Ordinal))
                {
                    SendHtmlFiles(cache, key, input, @out, props, format);
                }
                else
                {
                    int n;
                    while ((n = input.read(buffer)) > 0)
                    {
                        @out.write(buffer, 0, n);
                    }
                }
            }
            catch (global::cytanor.error.WrappedRuntimeException e)
            {
                throw java.lang.Throwable.instancehelper_getCause(e);
            }
            finally
            {
                input.close();
            }
            @out.flush();
        }

        /// <summary>
        /// HTML output is files (pages N.html and their pictures N-i.png in page N, the group tree's
        /// 0.json and 0.js in chunk 0): htm.zip sends the pages' files as the entries of a zip, htm the
        /// one file its "page" names (the first page when it names none), from the chunk of the name's
        /// leading number.
        /// </summary>
        private static void SendHtmlFiles(Cache cache, ReportCacheKey key, InputStream input, OutputStream @out, Properties props, string format)
        {
            string[] name = new string[1];
            byte[] file;
            if (format.StartsWith("htm.zip", System.StringComparison.Ordinal))
            {
                java.util.zip.ZipOutputStream zip = new java.util.zip.ZipOutputStream(@out);
                DataInputStream files = new DataInputStream(input);
                while ((file = NextFile(files, name)) != null)
                {
                    zip.putNextEntry(new java.util.zip.ZipEntry(name[0]));
                    zip.write(file);
                    zip.closeEntry();
                }
                zip.finish();
                return;
            }
            string page = props.getProperty("page", "1.html");
            int digits = 0;
            while (digits < page.Length && char.IsDigit(page[digits]))
            {
                digits++;
            }
            int chunk = java.lang.Integer.parseInt(page.Substring(0, digits));
            byte[] data = chunk == 0 ? cache.getGroupTreeAndWait(key, -1, 3, PageTimeout) : cache.getPageAndWait(key, chunk, PageTimeout);
            DataInputStream pageFiles = new DataInputStream(new ByteArrayInputStream(data));
            while ((file = NextFile(pageFiles, name)) != null && !page.Equals(name[0]))
            {
            }
            if (file == null)
            {
                throw new FileNotFoundException(page);
            }
            @out.write(file);
        }

        /// <summary>
        /// The next file of HTML output (name length, UTF-8 name, data length, data, as
        /// RenderDataUtils.writeFileData writes them), its name in name[0]; null at the end or at a
        /// name length of -1.
        /// </summary>
        private static byte[] NextFile(DataInputStream input, string[] name)
        {
            byte[] length = new byte[4];
            int first = input.read();
            if (first < 0)
            {
                return null;
            }
            length[0] = (byte)first;
            input.readFully(length, 1, 3);
            int nameLength = ReadLittleEndianInt(length, 0);
            if (nameLength == -1)
            {
                return null;
            }
            byte[] nameData = new byte[nameLength];
            input.readFully(nameData);
            name[0] = global::cytanor.report.BaseUtils.getStringUTF8(nameData);
            input.readFully(length);
            byte[] data = new byte[ReadLittleEndianInt(length, 0)];
            input.readFully(data);
            return data;
        }

        /// <summary>
        /// The Java viewer's requests: get_pg (a page, or with export_fmt=font a font), rfsh (the
        /// page of a new rendering), get_pg_count (4-byte count), get_grouptree.
        /// </summary>
        private static void SendViewerChunk(HttpServletRequest req, HttpServletResponse res, OutputStream @out, Properties props, PropertiesChecker checker)
        {
            string cmd = props.getProperty("cmd", "get_pg");
            int page = java.lang.Integer.parseInt(props.getProperty("page", "1"));
            Properties reportProps = (Properties)props.clone();
            reportProps.remove("cmd");
            reportProps.remove("page");
            global::cytanor.report.CacheRenderData renderData = new global::cytanor.report.CacheRenderData(reportProps, checker, req);
            byte[] data;
            switch (cmd)
            {
                case "get_pg":
                    data = "font".Equals(props.getProperty("export_fmt")) ? renderData.getFontData(page) : renderData.getPageData(page);
                    break;
                case "rfsh":
                    data = renderData.refreshPageData(page);
                    break;
                case "get_pg_count":
                {
                    int count = renderData.getPageCount();
                    data = new byte[] { (byte)(count >> 24), (byte)(count >> 16), (byte)(count >> 8), (byte)count };
                    break;
                }
                case "get_grouptree":
                    data = renderData.getGroupTree();
                    break;
                default:
                    throw new java.lang.IllegalArgumentException("Unsupported viewer command: " + cmd);
            }
            if (data == null)
            {
                data = new byte[0];
            }
            SetResponseHeaders(req, res, props, HttpServletResponse__Fields.SC_OK, data.Length, "application/crystalclear");
            WriteAndFlush(@out, data, 0, data.Length);
        }

        /// <summary>
        /// Sets status, content type and length of a response.
        /// </summary>
        public static void SetResponseHeaders(HttpServletRequest req, HttpServletResponse res, Properties props, int status, int length, string contentType)
        {
            res.setStatus(status);
            res.setContentType(contentType);
            res.setContentLength(length);
        }

        public static void WriteAndFlush(OutputStream @out, byte[] data, int offset, int length)
        {
            @out.write(data, offset, length);
            @out.flush();
        }

        /// <summary>
        /// The report properties of a request: its parameters, decoded as the /report servlet
        /// decodes them.
        /// </summary>
        public static Properties GetReportProperties(HttpServletRequest req)
        {
            Properties props = global::cytanor.shared.servlet.ServletUtils.getAllParameters(req);
            try
            {
                global::cytanor.report.ReportKeyFactory.decodeProps(props);
            }
            catch (System.Exception e)
            {
                global::cytanor.report.BaseUtils.printStackTrace(e);
            }
            return props;
        }

        /// <summary>
        /// The properties as the script the viewer page reads after "var PROMPT = ": an array with
        /// one entry per property name.
        /// </summary>
        public static string ToPromptScript(Properties props)
        {
            java.lang.StringBuilder sb = new java.lang.StringBuilder("new Array();");
            Enumeration names = props.propertyNames();
            while (names.hasMoreElements())
            {
                string name = (string)names.nextElement();
                sb.append("PROMPT[").append(JsString(name)).append("]=").append(JsString(props.getProperty(name))).append(';');
            }
            return sb.toString();
        }

        private static string JsString(string s)
        {
            java.lang.StringBuilder sb = new java.lang.StringBuilder("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"':
                        sb.append("\\\"");
                        break;
                    case '\\':
                        sb.append("\\\\");
                        break;
                    case '\n':
                        sb.append("\\n");
                        break;
                    case '\r':
                        sb.append("\\r");
                        break;
                    case '<':
                        sb.append("\\x3c");
                        break;
                    default:
                        sb.append(c);
                        break;
                }
            }
            return sb.append('"').toString();
        }

        /// <summary>
        /// The int at offset, lowest byte first (as RenderDataUtils.intToByteArray and
        /// MemoryStream.writeInverseInt write the lengths of HTML output files).
        /// </summary>
        public static int ReadLittleEndianInt(byte[] data, int offset)
        {
            return (data[offset] & 0xFF) | ((data[offset + 1] & 0xFF) << 8) | ((data[offset + 2] & 0xFF) << 16) | ((data[offset + 3] & 0xFF) << 24);
        }

        /// <summary>
        /// Sends the error in the form the request's client reads (Java viewer data, JSON, script,
        /// HTML page or prompt page) with the HTTP status the error stands for.
        /// </summary>
        public static void sendErrorPage(HttpServletRequest req, HttpServletResponse res, System.Exception th)
        {
            Properties props = global::cytanor.shared.servlet.ServletUtils.getAllParameters(req);
            byte[] data = RuntimeUtilities.getErrorData(th, props);
            res.setStatus(global::cytanor.error.ErrorCodeHelper.getHttpStatusCode(th));
            res.setContentType(RuntimeUtilities.GetContentType(th, props));
            res.setContentLength(data.Length);
            OutputStream @out = res.getOutputStream();
            @out.write(data);
            @out.flush();
        }

        private WebUtils()
        {
        }
    }
}
