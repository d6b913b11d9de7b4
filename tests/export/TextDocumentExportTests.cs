/*
 * Renders the shared sales report in each text and document format and parses the output back into
 * a comparable form. For txt, csv and data this is joined lines; for rtf it is regex matches; for
 * xml it is XML elements. The htm and htm.zip formats are not read from the engine directly. They
 * go into the process-wide report cache under a key built from request-like properties and are
 * fetched back through the server's hand-out method. A proxy stands in for the servlet response
 * and only records the content type. Each cache entry is deleted in a finally block, so a throwing
 * hand-out leaves nothing behind for later tests.
 */
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using cytanor.report;
using cytanor.report.cache;
using tests.render;
using Xunit;

namespace tests.export
{
    // The sales report (header "Sales report", rows Alpha 12, Beta 30, Gamma 7) in the text and document formats,
    // read back from the rendered output; htm and htm.zip as the server hands them out of the report cache.
    public class TextDocumentExportTests
    {
        private static string Output(string format)
        {
            // Every page's bytes are decoded as UTF-8 and joined in page order, so a report that
            // spills onto a second page still reads as one text.
            var engine = ReportRun.Render(RenderTests.SalesReport(format));
            return string.Concat(Enumerable.Range(1, engine.getPageCount()).Select(i => System.Text.Encoding.UTF8.GetString(engine.getPageData(i))));
        }

        [Theory]
        [InlineData("txt", "Sales report|Alpha 12|Beta 30|Gamma 7")]
        [InlineData("csv", "\"Sales report\"|\"Alpha\",\"12\"|\"Beta\",\"30\"|\"Gamma\",\"7\"")]
        [InlineData("data", "\"Sales_name\",\"Sales_amount\"|\"Alpha\",\"12\"|\"Beta\",\"30\"|\"Gamma\",\"7\"")]
        public void TextFormatsHoldTheHeaderAndRowsAsLines(string format, string lines)
        {
            // The byte order mark is dropped, runs of whitespace become one space and blank lines
            // are removed, so column padding and line spacing in txt do not affect the comparison.
            var text = Output(format).TrimStart('\uFEFF').Split('\n').Select(l => Regex.Replace(l.Trim(), @"\s+", " ")).Where(l => l.Length > 0);
            Assert.Equal(lines, string.Join("|", text));
        }

        // The data export with the quotechar user property set to ': a value holding that quote character
        // has it doubled inside its quotes, while a double quote is written as it is.
        [Fact]
        public void DataExportDoublesTheConfiguredQuoteCharInValues()
        {
            var engine = RenderTests.SalesReport("data");
            engine.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                new object[] { "O'Neil", java.lang.Integer.valueOf(12) }, new object[] { "5\" wide", java.lang.Integer.valueOf(30) } });
            // The engine may have no user properties yet, so a new set is made before quotechar is
            // added. Render runs only after both data and properties are in place.
            var props = engine.getUserProperties() ?? new java.util.Properties();
            props.put("quotechar", "'");
            engine.setUserProperties(props);
            ReportRun.Render(engine);
            // Expected: "O'Neil" becomes 'O''Neil'. The double quote in 5" wide stays single,
            // because only the configured quote character is doubled. Field names appear with the
            // dot replaced by an underscore.
            var text = System.Text.Encoding.UTF8.GetString(engine.getPageData(1)).TrimStart('\uFEFF').Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0);
            Assert.Equal("'Sales_name','Sales_amount'|'O''Neil','12'|'5\" wide','30'", string.Join("|", text));
        }

        [Fact]
        public void RtfHoldsTheTextsInFrames()
        {
            // Each text is taken from just after a \cfN colour switch up to the next closing
            // brace, so the seven texts must come out in report order.
            var texts = Regex.Matches(Output("rtf"), @"\\cf\d+ ([^}]*)\}").Select(m => m.Groups[1].Value);
            Assert.Equal("Sales report|Alpha|12|Beta|30|Gamma|7", string.Join("|", texts));
        }

        // A picture given as GIF bytes: RTF readers take only PNG and JPEG data, so the picture goes out as PNG data
        // under its \pngblip.
        [Fact]
        public void RtfWritesAGifPictureAsPng()
        {
            var engine = RenderTests.SalesReport("rtf");
            var image = new java.awt.image.BufferedImage(20, 10, java.awt.image.BufferedImage.TYPE_INT_RGB);
            var gif = new java.io.ByteArrayOutputStream();
            javax.imageio.ImageIO.write(image, "gif", gif);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addPicture(0, 500, 1500, 750, gif.toByteArray());
            // Each match pairs the blip type with the first eight hex digits of its data.
            // Expecting one match, png with the PNG signature's first four bytes, shows there is
            // one picture and that it was converted from GIF.
            var blips = Regex.Matches(ReportRun.File(ReportRun.Render(engine)), @"\\(\w+)blip\s+([0-9A-F]{8})").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value);
            Assert.Equal(new[] { "png 89504E47" }, blips);
        }

        // A link target holding quotes: the field instruction, read as RTF and then as a field code, gives the target.
        [Fact]
        public void RtfHyperlinkInstructionHoldsTheWholeTarget()
        {
            const string url = "http://intranet/search?q=\"sales report\"";
            var engine = RenderTests.SalesReport("rtf");
            ((Text)engine.getArea(Engine.REPORT_HEADER).getSection(0).getElements()[0]).setHyperlinkUrl(url);
            // The instruction sits between \fldinst { and the }} that comes before \fldrslt. RTF
            // escapes of backslash and braces are undone first. Example: the quote in the URL
            // becomes \" in the field code, which RTF writes as \\".
            var instruction = Regex.Replace(Regex.Match(ReportRun.File(ReportRun.Render(engine)), @"\\fldinst \{(.*?)\}\}\n\{\\fldrslt", RegexOptions.Singleline).Groups[1].Value, @"\\([\\{}])", "$1");
            // The instruction must be exactly HYPERLINK plus one quoted argument, where quotes
            // inside are backslash-escaped. Undoing those escapes must give back the URL
            // unchanged.
            var target = Regex.Match(instruction, @"^ HYPERLINK ""((?:\\.|[^""\\])*)""$").Groups[1].Value;
            Assert.Equal(url, Regex.Replace(target, @"\\(.)", "$1"));
        }

        [Fact]
        public void XmlNamesTheFieldsOfItsTexts()
        {
            // The header text has no name attribute, so the null attribute joins as an empty name,
            // which gives "=Sales report".
            var texts = XDocument.Parse(Output("xml")).Descendants().Where(e => e.Name.LocalName == "text")
                .Select(e => (string)e.Attribute("name") + "=" + e.Value.Trim());
            Assert.Equal("=Sales report|Sales.name=Alpha|Sales.amount=12|Sales.name=Beta|Sales.amount=30|Sales.name=Gamma|Sales.amount=7",
                string.Join("|", texts));
        }

        // The server's hand-out (util.WebUtils, as ReportPluginServlet calls it) of a report rendered into its cache.
        private static (string content, byte[] body) HandOut(string format, string page)
        {
            var props = new java.util.Properties();
            props.put("report", "sales.rpt");
            props.put("init", format);
            if (page != null) props.put("page", page);
            // The format is resolved before createKey, so the key is built from the same
            // properties that are later passed to the hand-out.
            ReportRuntimeSupport.ResolveExportFormat(props);
            var cache = Cache.getCache();
            var key = cache.createKey(props, null, null);
            // The engine is added under the key the hand-out looks up, so the hand-out serves this
            // rendering and does not render the report itself.
            cache.addEngine(ReportRun.Render(RenderTests.SalesReport(format)), key);
            try
            {
                // The proxy implements the whole response interface but only keeps the content
                // type. The body is written to the separate stream.
                var res = DispatchProxy.Create<javax.servlet.http.HttpServletResponse, Response>();
                var body = new java.io.ByteArrayOutputStream();
                cytanor.report.util.WebUtils.a(null, res, body, props, null);
                return (((Response)(object)res).content, body.toByteArray());
            }
            finally
            {
                // Runs even when the hand-out throws (as for the png request below), so the shared
                // cache does not keep entries between tests.
                cache.delete(key);
            }
        }

        [Fact]
        public void HtmHandsOutTheHtmlPageThePageParameterNames()
        {
            var (content, body) = HandOut("htm", "1.html");
            Assert.Equal("text/html; charset=utf-8", content);
            var html = System.Text.Encoding.UTF8.GetString(body);
            Assert.StartsWith("<!DOCTYPE html>", html);
            var texts = Regex.Matches(html, @"<span[^>]*>([^<]*)</span>").Select(m => m.Groups[1].Value);
            Assert.Equal("Sales report|Alpha|12|Beta|30|Gamma|7", string.Join("|", texts));
            // A page name this htm output has no entry for throws FileNotFoundException, and the
            // cache entry is still removed.
            Assert.Throws<java.io.FileNotFoundException>(() => HandOut("htm", "1-1.png"));
        }

        [Fact]
        public void HtmZipHandsOutAZipOfThePages()
        {
            var (content, body) = HandOut("htm.zip", null);
            Assert.Equal("application/zip", content);
            using var zip = new ZipArchive(new System.IO.MemoryStream(body));
            // The zip holds exactly one entry, the single html page.
            Assert.Equal("1.html", string.Join("|", zip.Entries.Select(e => e.FullName)));
            using var page = new System.IO.StreamReader(zip.Entries[0].Open());
            Assert.Contains(">Gamma</span>", page.ReadToEnd());
        }

        /// <summary>
        /// DispatchProxy.Create needs a proxy type that is accessible and not sealed, and it
        /// creates the instance itself.
        /// </summary>
        public class Response : DispatchProxy
        {
            internal string content;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == "setContentType") content = (string)args[0];
                // Calls other than setContentType are ignored. A value-type result gets its
                // default, for example false or 0, because null cannot be unboxed to it; void and
                // reference results get null.
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? System.Activator.CreateInstance(method.ReturnType) : null;
            }
        }
    }
}
