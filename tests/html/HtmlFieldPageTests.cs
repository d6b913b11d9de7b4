using System.Collections.Generic;
using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.html
{
    // A report field of HTML text (text interpretation 3) in the page formats: RichHtmlLayout draws it onto the page
    // renderer's graphics, so the page holds its texts ("world" in the bold font), not the markup.
    public class HtmlFieldPageTests
    {
        private static Engine HtmlReport(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("T", "T");
            table.addColumn("html", Field.STRING, null);
            var field = engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("html"), 0, 0, 3000, 60);
            field.setTextInterpretation(3);
            field.setCanGrow(true);
            engine.setData(new[] { "T.html" }, new object[][] { new object[] { "<style>p { margin: 0 }</style><p>Hello <b>world</b></p>" } });
            return ReportRun.Render(engine);
        }

        [Fact]
        public void HtmlFieldIsDrawnAsTextInTheJavaFormat()
        {
            var page = new DrawnTexts { data = HtmlReport("java").getPageData(1) };
            page.Read();

            Assert.Empty(ReportRun.Texts(page.data)); // no text run of the markup (token 31)
            Assert.Equal(new[] { "Hello", "world" }, page.texts.Select(t => t.text.Trim()));
            Assert.Equal(new[] { 0, 1 }, page.texts.Select(t => page.runs[t.font].style & 1));
        }

        [Fact]
        public void HtmlFieldIsDrawnAsTextInThePdf()
        {
            var texts = ReportRun.PdfTexts(ReportRun.File(HtmlReport("pdf")));
            Assert.Equal(new[] { "Hello", "world" }, texts.Select(t => t.Trim()));
        }

        // Text drawn through the page's graphics (token 110) with the font run selected for it (token 16), and the
        // font runs (token 10: records of name, style, size, font id, glyph count).
        private sealed class DrawnTexts : cytanor.viewer.TokenReader
        {
            internal readonly List<(string text, int font)> texts = new List<(string, int)>();
            internal readonly List<(string name, int style)> runs = new List<(string, int)>();
            private int font;

            internal void Read() => readTokens();

            protected internal override bool load(int token)
            {
                if (token == 16) font = readInt();
                if (token == 110)
                {
                    readFloat(); readFloat(); readFloat();
                    texts.Add((readString(), font));
                }
                while (token == 10 && offset < oldOffset + tokenSize)
                {
                    readInt(); readInt();
                    runs.Add((readString(), readInt()));
                    readInt(); readInt(); readInt();
                }
                return true;
            }
        }
    }
}
