using System.Linq;
using System.Text.RegularExpressions;
using cytanor.report;
using Xunit;

namespace tests.html
{
    // A report field of HTML text (text interpretation 3) with author CSS, laid out by RichHtmlLayout at two widths and
    // exported to htm (tests/ReportRun.cs): the export carries the markup, styled by the CSS and the field's font.
    public class HtmlFieldTests
    {
        [Fact]
        public void HtmlFieldLaysOutWithItsCssAndExportsAsMarkup()
        {
            var engine = RenderDataCache.createEmptyEngine("htm");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("T", "T");
            table.addColumn("html", Field.STRING, null);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            foreach (var (x, width) in new[] { (0, 3000), (4000, 900) })
            {
                var field = detail.addFieldElement(table.getDatabaseField("html"), x, 0, width, 60);
                field.setTextInterpretation(3);
                field.setCanGrow(true);
                field.setFontSize(14);
            }
            engine.setData(new[] { "T.html" }, new object[][] { new object[] { "<style>p { margin: 0; color: #ff0000 }</style><p>Hello <b>world</b></p>" } });

            string page = System.Text.Encoding.UTF8.GetString(ReportRun.Render(engine).getPageData(1));

            var boxes = Regex.Matches(page, "<div class=\"as0\" style=\"[^\"]*height:(\\d+)px;\"><div>(.*?)</div></div>");
            Assert.Equal(2, boxes.Count);
            foreach (Match box in boxes)
            {
                string html = box.Groups[2].Value;
                Assert.Contains("font-size:14pt", html);
                Assert.Matches("<p style=\"color:#ff0000;[^\"]*\">Hello <b>world</b></p>", html);
            }
            // One line in the wide field, two in the narrow one.
            int wide = int.Parse(boxes[0].Groups[1].Value), narrow = int.Parse(boxes[1].Groups[1].Value);
            Assert.InRange(wide, 15, 30);
            Assert.Equal(2 * wide, narrow);
        }
    }
}
