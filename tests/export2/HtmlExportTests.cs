using cytanor.report.renderer.html;
using ikvm.@internal;
using Xunit;

namespace tests.export2
{
    // The HTML export (htm): what each page is built from that can run while the export's session
    // classes still wait for the document framework.
    public class HtmlExportTests
    {
        // HtmlDocumentWriter inlines viewer/helper/events.js and viewer/page.js, looked up beside its
        // own package; both ship with the product and page.js uses the helper events.js defines.
        [Fact]
        public void PageScriptsAreFoundBesideTheHtmlPackage()
        {
            java.lang.Class html = ClassLiteral<CellBox>.Value;
            string events = Read(html.getResource("viewer/helper/events.js"));
            string page = Read(html.getResource("viewer/page.js"));
            Assert.Contains("function addEvent(", events);
            Assert.Contains("addEvent(window, \"load\"", page);
            Assert.Contains("permissions.allowprint", page);
            Assert.Null(html.getResource("viewer/missing.js"));
        }

        // Characters of symbol fonts are written as hexadecimal character references; codes
        // without a mapping give null so the caller keeps the character.
        [Fact]
        public void SymbolFontCharactersBecomeCharacterReferences()
        {
            Assert.Equal("&#x2713;", SymbolEntityTable.GetEntity(java.lang.Integer.valueOf(252)));
            Assert.Equal("&#x1F453;", SymbolEntityTable.GetEntity(java.lang.Integer.valueOf(36)));
            Assert.Null(SymbolEntityTable.GetEntity(java.lang.Integer.valueOf(39)));
        }

        // In the single-page layout the group tree gives the page's height in pixels and in
        // millimetres from the same content height: 15 twips to a pixel, 566.93 twips to a cm.
        [Fact]
        public void SinglePageHeightInPixelsMatchesItsPrintHeight()
        {
            var engine = cytanor.report.RenderDataCache.createEmptyEngine("htm");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("T", "T");
            table.addColumn("name", cytanor.report.Field.STRING, null);
            engine.getArea(cytanor.report.Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("name"), 0, 0, 3000, 300);
            var rows = new object[100][];
            for (int i = 0; i < rows.Length; i++) rows[i] = new object[] { "row " + i };
            engine.setData(new[] { "T.name" }, rows);
            var props = new java.util.Properties();
            props.setProperty("layout", "single");
            engine.setUserProperties(props);

            string tree = System.Text.Encoding.UTF8.GetString(tests.ReportRun.Render(engine).getGroupTree());
            var page = System.Text.RegularExpressions.Regex.Match(tree, "\"height\":\"(\\d+)\"");
            var print = System.Text.RegularExpressions.Regex.Match(tree, "\"height\":\"(\\d+)mm\"");
            Assert.True(page.Success && print.Success, tree);
            double pixels = int.Parse(page.Groups[1].Value), millimetres = int.Parse(print.Groups[1].Value);
            Assert.InRange(pixels, millimetres * 56.6929 / 15 * 0.98, millimetres * 56.6929 / 15 * 1.02);
        }

        internal static string Read(java.net.URL url)
        {
            Assert.NotNull(url);
            java.io.InputStream input = url.openStream();
            try
            {
                var bytes = new java.io.ByteArrayOutputStream();
                byte[] buffer = new byte[4096];
                int n;
                while ((n = input.read(buffer)) > 0)
                {
                    bytes.write(buffer, 0, n);
                }
                return System.Text.Encoding.UTF8.GetString(bytes.toByteArray());
            }
            finally
            {
                input.close();
            }
        }
    }
}
