using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using cytanor.report;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using Xunit;

namespace tests.render
{
    // The sales report with a centred header and a page-number field in the page footer (numbers are right-aligned),
    // exported as PDF and PostScript and read back out of the file.
    public class PdfPostScriptTests
    {
        private static readonly string[] Expected = { "Sales report", "Alpha", "12", "Beta", "30", "Gamma", "7", "1" };

        private static string Export(string format)
        {
            var engine = RenderTests.SalesReport(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).getElements()[0].setHorAlign(GeneralProperties.ALIGN_HORIZONTAL_CENTER);
            engine.getArea(Engine.PAGE_FOOTER).getSection(0)
                .addFieldElement(engine.getFields().getSpecialField(SpecialField.PAGE_NUMBER), 0, 0, 6000, 300);
            return ReportRun.File(ReportRun.Render(engine));
        }

        [Fact]
        public void PdfObjectsCrossReferencesAndTextsAgree()
        {
            var pdf = Export("pdf");
            int xref = int.Parse(Regex.Match(pdf, @"startxref\s+(\d+)\s+%%EOF\s*$").Groups[1].Value);
            var table = Regex.Match(pdf.Substring(xref), @"^xref\n0 (\d+)\n((?:\d{10} \d{5} [nf] ?\r?\n)+)trailer\s*<<(.*?)>>", RegexOptions.Singleline);
            int size = int.Parse(table.Groups[1].Value);
            var offsets = table.Groups[2].Value.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e.Substring(0, 10))).ToArray();
            Assert.Equal(size, offsets.Length);
            Assert.Contains("/Size " + size + " ", table.Groups[3].Value);
            for (int i = 1; i < size; i++) Assert.StartsWith(i + " 0 obj", pdf.Substring(offsets[i]));
            Assert.Equal(size - 1, Regex.Matches(pdf, @"(?m)^\d+ 0 obj").Count);
            foreach (Match reference in Regex.Matches(table.Groups[3].Value, @"/(?:Root|Info) (\d+) 0 R"))
                Assert.InRange(int.Parse(reference.Groups[1].Value), 1, size - 1);
            Assert.Contains("/Count 1 ", pdf);
            Assert.Contains("/MediaBox [0 0 612 792]", pdf);

            var texts = ReportRun.PdfTexts(pdf);
            foreach (var text in Expected) Assert.Contains(text, texts);
        }

        // The pdf's first stream (the first page's content), inflated.
        private static string FirstStream(string pdf)
        {
            int start = pdf.IndexOf("stream\n") + 7;
            using var inflater = new System.IO.Compression.ZLibStream(new System.IO.MemoryStream(System.Text.Encoding.Latin1.GetBytes(pdf.Substring(start))), System.IO.Compression.CompressionMode.Decompress);
            return new System.IO.StreamReader(inflater, System.Text.Encoding.Latin1).ReadToEnd();
        }

        // A page with a 1-inch left and a 2-inch top margin: the text of the report header's top-left corner starts
        // 72 pt from the left edge and its first line lies just under 144 pt from the top of the 792-pt page.
        [Fact]
        public void PdfPlacesTheFirstTextAtTheLeftAndTopMargins()
        {
            var engine = RenderDataCache.createEmptyEngine("pdf");
            engine.getReportProperties().setMarginLeft(1440);
            engine.getReportProperties().setMarginTop(2880);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Corner");
            var pdf = ReportRun.File(ReportRun.Render(engine));
            var content = FirstStream(pdf);
            var at = Regex.Match(content, @"([\d.]+) ([\d.]+) Tm\n\(Corner\) Tj");
            Assert.InRange(double.Parse(at.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 72, 76);
            Assert.InRange(double.Parse(at.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), 792 - 144 - 20, 792 - 144);
        }

        // Each level: one page, every font the text selects is defined in the file, and the page's operators
        // (run with their operand counts) leave the stack as they found it.
        [Theory]
        [InlineData("ps")]
        [InlineData("ps2")]
        [InlineData("ps3")]
        public void PostScriptPageDefinesItsFontsAndBalancesTheStack(string format)
        {
            var ps = Export(format);
            Assert.Single(Regex.Matches(ps, @"(?m)^%%Page: "));
            var defined = Regex.Matches(ps, @"/(\S+) /\S+ \S+ DF|%%BeginResource: font (\S+)").Select(m => m.Groups[1].Value + m.Groups[2].Value).ToHashSet();
            var used = Regex.Matches(ps, @"/(\S+) FF").Select(m => m.Groups[1].Value).ToList();
            Assert.NotEmpty(used);
            Assert.All(used, font => Assert.Contains(font, defined));

            var arity = new Dictionary<string, (int pop, int push)> {
                ["q"] = (0, 0), ["Q"] = (0, 0), ["n"] = (0, 0), ["h"] = (0, 0), ["W"] = (0, 0), ["W*"] = (0, 0), ["S"] = (0, 0),
                ["f"] = (0, 0), ["SP"] = (0, 0), ["m"] = (2, 0), ["l"] = (2, 0), ["w"] = (1, 0), ["d"] = (2, 0), ["g"] = (1, 0),
                ["rg"] = (3, 0), ["scale"] = (2, 0), ["translate"] = (2, 0), ["rotate"] = (1, 0), ["FF"] = (1, 1), ["F"] = (2, 0),
                ["show"] = (1, 0), ["dup"] = (1, 2), ["ex"] = (2, 2), ["sub"] = (2, 1), ["div"] = (2, 1), ["ul"] = (1, 1), ["sk"] = (1, 1) };
            var page = ps.Substring(ps.IndexOf("%%Page: "), ps.IndexOf("%%PageTrailer") - ps.IndexOf("%%Page: "));
            int depth = 0;
            var shown = new List<string>();
            foreach (Match token in Regex.Matches(Regex.Replace(page, @"(?m)^%.*$", ""), @"\((?:\\.|[^\\)])*\)|<[0-9a-fA-F ]*>|\S+"))
            {
                var t = token.Value;
                if (t[0] == '(' || t[0] == '<' || t[0] == '/' || double.TryParse(t, System.Globalization.CultureInfo.InvariantCulture, out _))
                {
                    if (t[0] == '(') shown.Add(t.Substring(1, t.Length - 2));
                    depth++;
                    continue;
                }
                Assert.True(arity.ContainsKey(t), "operator " + t);
                Assert.True(depth >= arity[t].pop, "stack underflow at " + t);
                depth += arity[t].push - arity[t].pop;
            }
            Assert.Equal(0, depth);
            foreach (var text in Expected) Assert.Contains(text, shown);
        }

        // Letters beyond ASCII reach the file one byte each, as the fonts' ISOLatin1Encoding reads them.
        [Theory]
        [InlineData("ps")]
        [InlineData("ps2")]
        [InlineData("ps3")]
        public void PostScriptWritesLatinLettersOneByteEach(string format)
        {
            var engine = RenderTests.SalesReport(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 400, 6000, 400).addParagraph().addTextPart("Grüße Ørsted café");
            Assert.Contains("(Grüße Ørsted café)", ReportRun.File(ReportRun.Render(engine)));
        }

        // Text stacked one character under the other (glyphs turned right) shows each character in a literal of its
        // own, the parentheses with their escape.
        [Fact]
        public void PostScriptStacksParenthesesInWellFormedLiterals()
        {
            var engine = RenderDataCache.createEmptyEngine("ps");
            var text = engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 400, 3000);
            text.addParagraph().addTextPart("f(x)");
            text.setGlyphOrientation(1);
            var ps = ReportRun.File(ReportRun.Render(engine));
            Assert.Equal(new[] { "f", @"\(", "x", @"\)" }, Regex.Matches(ps, @"q  \(((?:\\.|[^\\)])*)\) ").Select(m => m.Groups[1].Value));
        }

        // The sales report with a 3-D bar chart of the amounts by name in its report footer.
        private static (Engine engine, StandardPlot plot) ChartReport(string format)
        {
            var engine = RenderTests.SalesReport(format);
            var table = engine.getDatabaseTables().getDatasource(0).getTableSource(0);
            var chart = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addChart2(Chart3DStyle.BAR, 0, 0, 6000, 4000);
            var dataset = new OneGroupDataset(chart);
            dataset.addDataField(0, table.getDatabaseField("amount"), null, 0);
            dataset.setCategoryGroup(table.getDatabaseField("name"));
            var plot = (StandardPlot)chart.getPlot();
            plot.setDataset(dataset);
            return (engine, plot);
        }

        // A chart's category labels in bold Arial, a font not embedded: each level shows them (at 0 0 of their own matrix)
        // in the bold standard font that the prolog defines.
        [Theory]
        [InlineData("ps")]
        [InlineData("ps3")]
        public void PostScriptChartShowsBoldLabelsOfAFontNotEmbeddedInBold(string format)
        {
            var (engine, plot) = ChartReport(format);
            plot.getCategoryAxis().setTickLabelFont(new java.awt.Font("Arial", java.awt.Font.BOLD, 16));
            var ps = ReportRun.File(ReportRun.Render(engine));
            Assert.Equal("fHelvetica-Bold", Regex.Match(ps, @"\(Beta\) 0\.0 0\.0 m[^\n]* /(\S+) FF 240 F").Groups[1].Value);
        }

        // A list item (HTML text) below a chart whose outline, drawn last, is orange: the bullet is filled black and
        // the orange set before it is set again after it.
        [Fact]
        public void PostScriptSetsTheColourInEffectBeforeTheBulletsAgainAfterThem()
        {
            var (engine, plot) = ChartReport("ps");
            plot.setOutlineColor(cytanor.lib.util.ColorUtils.toCcColor(new java.awt.Color(200, 100, 0)));
            var list = engine.getArea(Engine.REPORT_FOOTER).getSection(0)
                .addFieldElement(engine.getFields().addFormulaField("list", "\"<ul><li>Item</li></ul>\"", 0), 0, 4200, 3000, 300);
            list.setTextInterpretation(2);
            var ps = ReportRun.File(ReportRun.Render(engine));
            Assert.Matches(@"0\.0 0\.0 0\.0 rg n [^\n]* ellipse f\n0\.78\d* 0\.39\d* 0\.0 rg ", ps);
        }

        // 20-pt struck-through text: the line lies about 0.28 of the size above the baseline, as the viewer draws it.
        [Fact]
        public void PdfStrikesHorizontalTextThroughItsLowerHalf()
        {
            var engine = RenderDataCache.createEmptyEngine("pdf");
            var part = engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Struck");
            part.setStrikeout(true);
            part.setFontSize(20);
            var pdf = ReportRun.File(ReportRun.Render(engine));
            var content = FirstStream(pdf);
            double Y(string pattern) => double.Parse(Regex.Match(content, pattern).Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            double above = Y(@"\S+ m\n\S+ ([\d.]+) l\nS") - Y(@"([\d.]+) Tm\n\(Struck\) Tj");
            Assert.InRange(above / 20, 0.25, 0.32);
        }
    }
}
