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
