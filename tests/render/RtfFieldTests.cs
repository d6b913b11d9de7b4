using System.Collections.Generic;
using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.render
{
    // A report field of RTF text (text interpretation 1), laid out by RtfParser and drawn in the java format
    // (tests/ReportRun.cs): the page holds the field's texts.
    public class RtfFieldTests
    {
        private static string[] Texts(string rtf) => Runs(rtf, 1, GeneralProperties.ALIGN_HORIZONTAL_DEFAULT).Select(t => t.text).ToArray();

        private static List<(int x, int y, string text)> Runs(string text, int interpretation, int alignment)
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("T", "T");
            table.addColumn("rtf", Field.STRING, null);
            var field = engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("rtf"), 0, 0, 3000, 300);
            field.setTextInterpretation(interpretation);
            field.setHorAlign(alignment);
            field.setCanGrow(true);
            engine.setData(new[] { "T.rtf" }, new object[][] { new object[] { text } });
            return ReportRun.Texts(ReportRun.Render(engine).getPageData(1));
        }

        // A font table that skips a number (f0, f2) and text that selects the missing f1: the text stays in the
        // font it had.
        [Fact]
        public void FontMissingFromTheTableKeepsTheText()
        {
            Assert.Equal(new[] { "one two" }, Texts("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}{\\f2 Courier New;}}\\f0 one \\f1 two}"));
        }

        // Text of code page 1251 given only as escaped bytes and ended without \par: the characters are shown.
        [Fact]
        public void EscapedCharactersAtTheEndAreShown()
        {
            Assert.Equal(new[] { "\u0430\u0431" }, Texts("{\\rtf1\\ansi\\ansicpg1251{\\fonttbl{\\f0 Arial;}}\\f0 \\'e0\\'e1}"));
        }

        // A numbered item of (simple) HTML text, interpretation 2, in a right-aligned field: the line is laid out from the
        // right edge, the item's text first and then its number, which stands just left of the text, as in a left-aligned one.
        [Fact]
        public void RightAlignedListItemHasItsNumberJustBeforeItsText()
        {
            var gaps = new[] { GeneralProperties.ALIGN_HORIZONTAL_LEFT, GeneralProperties.ALIGN_HORIZONTAL_RIGHT }.Select(alignment =>
            {
                var runs = Runs("<ol><li>Hello world</li></ol>", 2, alignment);
                return runs.Single(t => t.text == "Hello world").x - runs.Single(t => t.text == "1. ").x;
            }).ToArray();
            Assert.True(gaps[0] > 0);
            Assert.Equal(gaps[0], gaps[1]);
        }
    }
}
